/*
 * Prints one label per page: each page gets the logo, a master-data table and the first object
 * still in printValues, which is then removed, and pages continue while objects remain. Before
 * each page, OnQueryPageSettings runs the same layout on an offscreen bitmap to measure its height
 * and sets a custom paper size to fit. X, Y, MarginsBounds and currentObj are shared layout state
 * that each pass resets before drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Controler;

namespace Dranelor.Printing.LabelPrinting
{
    /// <summary>
    /// Die Label muss ein PapierSize von 24 mal 100 mm haben.
    /// </summary>
    class BrotherExpertDefClass : ExpertDefClass
    {
        /// <summary>
        /// Margins are in hundredths of an inch, so the left, right, top and bottom margins are 5,
        /// 13, 5 and 10. Unlike the other constructor, this one also applies the given paper size.
        /// </summary>
        public BrotherExpertDefClass(Controler.Controler contr, PrintSettings settings, List<PrintableObject> obj, String printerName, PaperSize paperSize) :
            base(contr, settings, obj)
        {
            NormalText = new Font("Arial", 4);
            SoftInfo = new Font("Arial", 3);
            PrinterSettings = new System.Drawing.Printing.PrinterSettings();

            PrinterSettings.PrinterName = printerName;
            DefaultPageSettings.PaperSize = paperSize;
            DefaultPageSettings.Margins = new Margins(5, 13, 5, 10);
            DefaultPageSettings.Landscape = false;
            // The handler sizes each page to its content before it prints.
            QueryPageSettings += new QueryPageSettingsEventHandler(OnQueryPageSettings);
        }

        public BrotherExpertDefClass(Controler.Controler contr, PrintSettings settings, List<PrintableObject> obj, String printerName) :
            base(contr, settings, obj)
        {
            NormalText = new Font("Arial", 4);
            SoftInfo = new Font("Arial", 3);
            PrinterSettings = new System.Drawing.Printing.PrinterSettings();

            PrinterSettings.PrinterName = printerName;
            DefaultPageSettings.Margins = new Margins(5, 13, 5, 10);
            DefaultPageSettings.Landscape = false;
            QueryPageSettings += new QueryPageSettingsEventHandler(OnQueryPageSettings);
        }


        /// <summary>
        /// Does a dry run of OnPrintPage's layout so Y ends at the content's bottom, then sets
        /// paper height to Y plus 30 with width unchanged. For example, content ending at Y=180
        /// gives a height of 210.
        /// </summary>
        private void OnQueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            // The measuring layout is done within fixed bounds of 244 by 1000 units, which match
            // the bitmap size.
            MarginsBounds = new RectangleF(0, 0, 244, 1000);
            Bitmap bitmap = new Bitmap(244, 1000);
            Graphics graph = Graphics.FromImage(bitmap);

            MarginsBounds.Height -= 10;//unterer Rand
            X = MarginsBounds.X;
            Y = MarginsBounds.Y;
            //PrintFace
            printLogo(graph);
            PrintMasterData(graph);

            currentObj = null;
            // Only measures printValues[0], the object OnPrintPage prints next, and does not
            // remove it.
            PrintableObject obj = printValues[0];
            currentObj = obj;
            obj.setFont(NormalText);
            SizeF size = obj.Print(graph, new PointF(X, Y), MarginsBounds);
            Y += size.Height + 5;

            e.PageSettings.PaperSize = new PaperSize("Custom", e.PageSettings.PaperSize.Width, (int)Y + 30);
            // RawKind 256 is the Windows value for a user-defined paper size.
            e.PageSettings.PaperSize.RawKind = 256;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // The 10-unit bottom reserve and 5-unit gaps match the measuring pass, so the measured
            // height fits.
            MarginsBounds = e.MarginBounds;
            MarginsBounds.Height -= 10;//unterer Rand
            X = MarginsBounds.X;
            Y = MarginsBounds.Y;
            //PrintFace
            //1. Print on the Face of the Label
            printLogo(e.Graphics);
            PrintMasterData(e.Graphics);
            currentObj = null;
            PrintableObject obj = printValues[0];
            currentObj = obj;
            obj.setFont(NormalText);
            SizeF size = obj.Print(e.Graphics, new PointF(X, Y), MarginsBounds);
            Y += size.Height + 5;
            // Removing the printed object lets the next page and its measuring pass use the
            // following one. HasMorePages stays false once the list is empty, which ends the job.
            printValues.RemoveAt(0);

            if (printValues.Count > 0)
                e.HasMorePages = true;
        }

        /// <summary>
        /// Builds a table with customer and registration columns and one data row, then draws it at
        /// X,Y and moves Y down by its height plus 5. The captions come from the "Printing"
        /// section, with an empty default. Returns whether the table finished printing.
        /// </summary>
        protected bool PrintMasterData(Graphics g)
        {
            PrintableTable masterData = new PrintableTable(_controler.readString("Printing", "MasterData", ""), NormalText);
            masterData.BorderStyle = PrintableTable.DrawCellBording.TableOnly;
            masterData.AddColumn(_controler.readString("Printing", "customer", ""), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
            masterData.AddColumn(_controler.readString("Printing", "regUserValue", ""), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
            masterData.PrintColumnHeaders = true;
            masterData.PrintHeadersOnResume = false;
            masterData.AddRow(new String[] { CustomerInfo(), RegistrationData() });
            currentObj = masterData;
            SizeF size = masterData.Print(g, X, Y, MarginsBounds);
            Y += size.Height + 5;
            return masterData.Finished;
        }
    }
}
