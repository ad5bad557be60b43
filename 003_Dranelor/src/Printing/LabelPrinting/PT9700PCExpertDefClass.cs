/*
 * Prints one label per queued printable object on a tape printer. Before each page,
 * OnQueryPageSettings draws the logo, master data and the first queued object onto a 122x300
 * bitmap and then sets a custom paper size. OnPrintPage then draws the master data and the same
 * object on the real page, removes that object from printValues and asks for another page while
 * any remain. Both handlers share the X/Y cursor, MarginsBounds and currentObj, and they run in
 * that order for each page.
 */
#pragma warning disable 1591

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Collections.Generic;
using Model;
using Controler;
using System.Drawing.Text;

namespace Dranelor.Printing.LabelPrinting
{
    class PT9700PCExpertDefClass : ExpertDefClass
    {
        public PT9700PCExpertDefClass(Controler.Controler contr, PrintSettings settings, List<PrintableObject> obj, string printerName, PaperSize paperSize) : base(contr, settings, obj)
        {
            // Both fonts are 3 points; NormalText is used for the master data table and each
            // printed object.
            NormalText = new Font("Arial", 3f, FontStyle.Bold);
            SoftInfo = new Font("Arial", 3f);
            this.PrinterSettings = new System.Drawing.Printing.PrinterSettings()
            {
                PrinterName = printerName
            };
            this.DefaultPageSettings.PaperSize = paperSize;
            // Margins are in hundredths of an inch: 0.25 inch on the right and 0.05 inch at the
            // bottom.
            this.DefaultPageSettings.Margins = new Margins(0, 25, 0, 5);
            this.DefaultPageSettings.Landscape = false;
            // PrintDocument raises QueryPageSettings before every PrintPage, so each page gets its
            // size set here.
            this.QueryPageSettings += OnQueryPageSettings;
        }

        public PT9700PCExpertDefClass(Controler.Controler contr, PrintSettings settings, List<PrintableObject> obj, string printerName) : base(contr, settings, obj)
        {
            NormalText = new Font("Arial", 3f, FontStyle.Bold);
            SoftInfo = new Font("Arial", 3f);
            this.PrinterSettings = new System.Drawing.Printing.PrinterSettings()
            {
                PrinterName = printerName
            };
            this.DefaultPageSettings.Margins = new Margins(0, 25, 0, 5);
            this.DefaultPageSettings.Landscape = false;
            this.QueryPageSettings += OnQueryPageSettings;
        }

        private void OnQueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            // Uses a fixed 122x300 area instead of the printer's margin bounds, because this pass
            // only draws to an offscreen bitmap.
            MarginsBounds = new RectangleF(0, 0, 122, 300);

            Bitmap bm = new Bitmap(122, 300);
            Graphics g = Graphics.FromImage(bm);

            //remove wiper tape width
            MarginsBounds.Height -= 10;
            // Resets the cursor to the top-left corner so the drawing does not continue from the
            // previous page's Y.
            X = MarginsBounds.X;
            Y = MarginsBounds.Y;

            printLogo(g);
            //print masterdata
            PrintMasterData(g);

            currentObj = null;
            //printableobj will be printed. 
            PrintableObject obj = printValues[0];
            currentObj = obj;
            obj.setFont(NormalText);
            //print all other data
            var size = obj.Print(g, new PointF(X, Y), MarginsBounds);
            Y += (size.Height + (float)5);

            //define size of label
            e.PageSettings.PaperSize = new PaperSize("Custom", e.PageSettings.PaperSize.Width, 100);
            // RawKind 256 marks the paper as a user-defined size, and the height of 100 is in
            // hundredths of an inch.
            e.PageSettings.PaperSize.RawKind = 256;

        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // The real page uses the printer's margin bounds, and the wiper tape height is then
            // taken off them.
            MarginsBounds = e.MarginBounds;
            //remove wiper tape width
            MarginsBounds.Height -= 10;
            X = MarginsBounds.X;
            Y = MarginsBounds.Y;

            //print masterdata
            PrintMasterData(e.Graphics);

            currentObj = null;
            //printableobj will be printed. 
            PrintableObject obj = printValues[0];
            // printValues must not be empty, or the indexer throws.
            currentObj = obj;
            obj.setFont(NormalText);
            //print all other data
            var size = obj.Print(e.Graphics, new PointF(X, Y), MarginsBounds);
            Y += (size.Height + (float)5);

            //more pages only while objects are left
            printValues.RemoveAt(0);
            // With three objects queued, the first two pages leave 2 and then 1 object, so they
            // request more pages; the third leaves 0 and ends the job.
            if (printValues.Count > 0)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }

        }

        protected bool PrintMasterData(Graphics g)
        {
            
                // Builds a bordered two-column table whose title and headers are read from the
                // Printing settings.
                PrintableTable masterdata = new PrintableTable(_controler.readString("Printing", "MasterData", ""), NormalText);
                masterdata.BorderStyle = PrintableTable.DrawCellBording.TableOnly;
                masterdata.AddColumn(_controler.readString("Printing", "customer", ""), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
                masterdata.AddColumn(_controler.readString("Printing", "regUserValue", ""), Dranelor.Printing.PrintableTable.ElementType.Text, Dranelor.Printing.PrintableTable.Orientation.Horizontal);
                masterdata.PrintColumnHeaders = true;
                masterdata.PrintHeadersOnResume = false;
                masterdata.AddRow(new string[] { CustomerInfo(), RegistrationData() });
                currentObj = masterdata;
                SizeF size = masterdata.Print(g, X, Y, MarginsBounds);
                // Moves Y down by the table height plus a 5-unit gap, so the object is drawn below
                // the table.
                Y += size.Height + 5;
                return masterdata.Finished;
        }
    }
}
