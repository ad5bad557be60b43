/*
 * Lays out a list of printable objects across printed pages through the PrintDocument events.
 * ExpertDefClass keeps a working queue, printValues, and a full list, ValuesHolder. OnPrintPage
 * draws the logo and master data on the first page, then prints and removes objects until one
 * needs another page. OnEndPrint refills the queue and remembers the page count for the next run.
 * X and Y form a shared drawing cursor that the print helpers read and advance;
 * BrotherProtocolItemNode renders one device's tables, and ListDocument feeds the base class from
 * PrintSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Model.Obiekty;
using Dranelor.Properties;
using Model;
using Dranelor;
using Controler;
using static Model.DostawcyDanych.Settings;

namespace Dranelor.Printing
{
    class ExpertDefClass : PrintDocument
    {
        /// <summary>
        /// Set in both constructors and cleared when the document is disposed; used for localized
        /// strings, settings and customer data.
        /// </summary>
        protected Controler.Controler _controler;

        /// <summary>
        /// Margin rectangle of the current page, shortened by 10 units in OnPrintPage so the footer
        /// strip stays free.
        /// </summary>
        protected RectangleF MarginsBounds;

        /// <summary>
        /// Horizontal cursor shared by the print helpers; reset to the left margin at the start of
        /// each page.
        /// </summary>
        protected float X;

        /// <summary>
        /// Vertical cursor; each printed block adds its height, so later blocks start below earlier
        /// ones.
        /// </summary>
        protected float Y;

        protected Font NormalText, SoftInfo;

        /// <summary>
        /// Object whose printing carries over a page break; OnPrintPage calls ResumePrint on it at
        /// the start of the next page.
        /// </summary>
        protected PrintableObject currentObj;

        /// <summary>
        /// Working queue consumed by OnPrintPage; ValuesHolder keeps the full list so OnEndPrint
        /// can rebuild the queue for another print or preview run.
        /// </summary>
        protected List<PrintableObject> printValues;
        protected List<PrintableObject> ValuesHolder;

        public bool IsPreview { get { return isPreview; } }

        /// <summary>
        /// Incremented by printFooter once per page, so it also tells OnPrintPage whether it is on
        /// the first page.
        /// </summary>
        protected long pageCount = 0; 
        /// <summary>
        /// Page count of the previous completed run, 0 until one has finished; shown as the page
        /// total in the footer.
        /// </summary>
        protected long totalPages = 0;

        private bool isPreview = false;
       

        #region Constructors


        /// <summary>
        /// Leaves printValues and ValuesHolder unset, so a subclass using this constructor must
        /// assign both before printing.
        /// </summary>
        public ExpertDefClass(Controler.Controler contr,PrintSettings settings)
        {
            _controler = contr;
            this.Disposed += new EventHandler(ExpertDefClass_Disposed);
          
            NormalText = new Font("Arial", 7f);
            SoftInfo = new Font("Arial", 4f);

        }

        /// <summary>
        /// Copies obj into a fresh printValues list while ValuesHolder keeps the caller's list, so
        /// consuming pages does not empty obj.
        /// </summary>
        public ExpertDefClass(Controler.Controler contr, PrintSettings settings, List<PrintableObject> obj)
        { _controler = contr;
        this.Disposed += new EventHandler(ExpertDefClass_Disposed);
        NormalText = new Font("Arial", 7f);
        SoftInfo = new Font("Arial", 4f);
        printValues = new List<PrintableObject>();
        ValuesHolder = obj;

        printValues.AddRange(obj);
        }
        #endregion

        void ExpertDefClass_Disposed(object sender, EventArgs e)
        {
            _controler = null;
        }


        #region itsMethods

        /// <summary>
        /// Records whether this run goes to a print preview, exposed through IsPreview.
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            if (e.PrintAction == PrintAction.PrintToPreview) isPreview = true;
            else isPreview = false;
            base.OnBeginPrint(e);
        }

        /// <summary>
        /// Definiuje wygląd przesyłanej strony i który element protokołu powinien (można) być wydrukowany
        /// </summary>
        /// <param name="e">argumenty ze zdarzenia drukowania</param>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // The height is reduced by 10 to leave room for the footer, which is drawn in the
            // bottom 10 units of the margin area.
            MarginsBounds = e.MarginBounds;
            MarginsBounds.Height -= 10;
            X = MarginsBounds.X;


            Y = MarginsBounds.Y;


            //Jeżeli pierwsza strona, drukuj master data
            if (pageCount < 1)
            {
                printLogo(e.Graphics);
                PrintMasterData(e.Graphics);
                // PrintMasterData leaves its table in currentObj; clearing it stops the table from
                // being resumed below.
                currentObj = null;
            }


            // An object left unfinished or deferred on the previous page continues here through
            // ResumePrint and is then dropped from the queue.
            if (currentObj != null)
            {
                Y += currentObj.ResumePrint(e.Graphics, new PointF(X, Y), MarginsBounds).Height;
                printValues.Remove(currentObj);
            }

            if (currentObj != null && !(currentObj.Finished)) e.HasMorePages = true;


            // Items are always taken from the front: a printed item is removed and i is stepped
            // back, so i stays 0. The loop stops when an item is deferred to a new page, runs out
            // of space, or once HasMorePages is set.
            for (int i = 0; i <= printValues.Count - 1; i++)
            {
                PrintableObject item = printValues[i];

                currentObj = item;
                item.setFont(NormalText);
                // A node marked PrintOnNewPage ends the page before it is printed; it stays in
                // currentObj, so the next page hands it to ResumePrint.
                if (item is PrintableItemNode && (item as PrintableItemNode).PrintOnNewPage)
                {
                    e.HasMorePages = (item as PrintableItemNode).PrintOnNewPage;
                    break;
                }
                else if (item.FinishCurrentPage)
                {
                    // FinishCurrentPage lets this item print but makes it the last one on the
                    // page.
                    e.HasMorePages = true;
                }
                SizeF protSize = item.Print(e.Graphics, new PointF(X, Y), MarginsBounds);

                // Adds 5 units of spacing between consecutive objects.
                Y += protSize.Height + 5;
                // An item that ran out of space stays queued and in currentObj, so it is resumed
                // on the next page.
                if (!item.Finished)
                {
                    e.HasMorePages = true;
                    break;
                }
                // HasMorePages was already set, either by FinishCurrentPage or by a resumed object
                // that is still unfinished, so the page ends after this finished item and nothing
                // carries over.
                if (e.HasMorePages)
                {
                    printValues.RemoveAt(i);
                    currentObj = null;
                    break; ;
                }
                printValues.RemoveAt(i);
                i--;
            }

            // The footer goes into the 10-unit strip reserved above; printFooter also advances the
            // page counter.
            printFooter(e.Graphics, new RectangleF(e.MarginBounds.X, e.MarginBounds.Bottom - 10, e.MarginBounds.Width, 10));
            if (Registration.IsDemo) printDemo(e);
        }


        /// <summary>
        /// Stores this run's page count as the total for the next run and refills the queue.
        /// Printing after a preview therefore starts again from the first object and shows "page /
        /// total".
        /// </summary>
        protected override void OnEndPrint(PrintEventArgs e)
        {
            totalPages = pageCount;
            pageCount = 0;
            currentObj = null;
            printValues.Clear();
            printValues.AddRange(ValuesHolder);
            base.OnEndPrint(e);
        }
        /// <summary>
        /// Drawing Image with care of proportions
        /// </summary>
        /// <param name="gg">     
        /// Graphis used for paint
        /// </param>
        internal void PrintProporionalImage(System.Drawing.Graphics gg, System.Drawing.Image obrazek, RectangleF obszar)
        {
            // A missing image becomes a blank bitmap the size of the area, so the scaling below
            // always has an image to work on.
            if (obrazek == null)
            {
                obrazek = new System.Drawing.Bitmap(Convert.ToInt32(obszar.Width), Convert.ToInt32(obszar.Height));
            }
            float ratioX = obszar.Width / obrazek.Width;

            float ratioY = obszar.Height / obrazek.Height;

            float ratioIns;

            // The smaller ratio keeps the whole image inside the area without distortion. Example:
            // a 400×100 image in a 200×64 area gives ratios 0.5 and 0.64, so it is drawn 200×50.
            if (ratioX < ratioY)
                ratioIns = ratioX;
            else
                ratioIns = ratioY;

            System.Drawing.RectangleF pozycja = obszar;
            pozycja.Width = obrazek.Width * ratioIns;
            pozycja.Height = obrazek.Height * ratioIns;

            // Leftover space is split evenly on both sides; in the example above, Y moves down by
            // (64 − 50) / 2 = 7.
            if (!(pozycja.Width == obszar.Width))
                pozycja.X = pozycja.X + ((obszar.Width - pozycja.Width) / 2);

            if (!(pozycja.Height == obszar.Height))
                pozycja.Y = pozycja.Y + ((obszar.Height - pozycja.Height) / 2);


            gg.DrawImage(obrazek, pozycja);
        }

        /// <summary>
        /// Measures the text within the given layout size and draws it centred on the point (X +
        /// offsetX, Y + offsetY). Example: text 40 wide and 10 high with offsets 100 and 20 is
        /// drawn from X + 80, Y + 15. With addX or addY set, the cursor moves by the measured size
        /// plus the offset.
        /// </summary>
        protected SizeF printString(Brush brush, Graphics gfx, string stringToPrint, Font font, Size MarginBounds, bool addY, bool addX, float offsetX, float offsetY)
        {
            int charactersOnPage = 0;
            int linesPerPage = 0;
            SizeF printedSize = gfx.MeasureString(stringToPrint, font, MarginBounds, StringFormat.GenericTypographic, out charactersOnPage, out linesPerPage);

            gfx.DrawString(stringToPrint, font, brush, this.X + (offsetX - printedSize.Width / 2), Y + (offsetY - printedSize.Height / 2));
            if (addX)
                X = X + printedSize.ToPointF().X + offsetX;

            if (addY)
                Y = Y + printedSize.ToPointF().Y + offsetY;

            return printedSize;
        }

        protected SizeF printString(Brush brush, Graphics gfx, string stringToPrint, Font font, SizeF MarginBounds, bool addY, bool addX, float offsetX, float offsetY)
        {
            // The layout size comes from the MarginsBounds field, rounded to whole units, and the
            // call is handed to the Size overload.
            Size margin = new Size(Convert.ToInt32(MarginsBounds.Width), Convert.ToInt32(MarginsBounds.Height));
            return printString(brush, gfx, stringToPrint, font, margin, addY, addX, offsetX, offsetY);
        }
        /// <summary>
        /// Draws with its top-left corner at the current cursor and, when requested, advances the
        /// cursor by the measured width or height.
        /// </summary>
        protected SizeF printString(Brush brush, Graphics gfx, string stringToPrint, Font font, SizeF MarginBounds, bool addY, bool addX)
        {
            int charactersOnPage = 0;
            int linesPerPage = 0;
            SizeF printedSize = gfx.MeasureString(stringToPrint, font, MarginBounds, StringFormat.GenericTypographic, out charactersOnPage, out linesPerPage);

            gfx.DrawString(stringToPrint, font, brush, this.X, Y);

            if (addX)
                X = X + printedSize.ToPointF().X;

            if (addY)
                Y = Y + printedSize.ToPointF().Y;

            return printedSize;
        }
        /// <summary>
        /// Draws at the area's corner instead of the cursor, but addX and addY still move the
        /// shared cursor by the measured size.
        /// </summary>
        protected SizeF printString(Brush brush, Graphics gfx, string stringToPrint, Font font, RectangleF area, bool addY, bool addX)
        {
            int charactersOnPage = 0;
            int linesPerPage = 0;
            SizeF printedSize = gfx.MeasureString(stringToPrint, font, area.Size, StringFormat.GenericTypographic, out charactersOnPage, out linesPerPage);

            gfx.DrawString(stringToPrint, font, brush, area.X, area.Y);

            if (addX)
                X = X + printedSize.ToPointF().X;

            if (addY)
                Y = Y + printedSize.ToPointF().Y;

            return printedSize;
        }




        /// <summary>
        /// Draws a gray rule along the top of Margins, then the product and registration line, then
        /// the page number at the right edge. Any exception inside is caught, and the method
        /// returns true either way.
        /// </summary>
        protected bool printFooter(Graphics g, RectangleF Margins)
        {

            try
            {
                g.DrawLine(Pens.LightGray, new PointF(Margins.X, Margins.Y), new PointF(Margins.X + Margins.Width, Margins.Y));
                Margins.Y += 1;
                // Line breaks in the registered address are turned into " | " so the address fits
                // on one footer line.
                printString(Brushes.Gray, g, Application.ProductName + " ver. " + Application.ProductVersion + " " +
                    _controler.readString("Printing","RegisterFor","Registern for:") + Registration.UserName + " " + Registration.Address.Replace("\n", " | ") + " ☎" + Registration.PhoneNumber, SoftInfo, Margins, false, false);
                
 string str = string.Empty;
                // The counter is increased here, so printFooter must run exactly once per page for
                // the page numbers and the first-page check to be right.
                pageCount++;
                str = pageCount.ToString() ;
                // On the first run the total is unknown and only "3" is shown; after a completed
                // run it reads, for example, "3 / 7".
                if (totalPages > 0)
                    str += " / " + totalPages;

                SizeF szPageNumber = g.MeasureString(str, SoftInfo);
                // The number's box is placed so its right edge sits 1 unit inside the right
                // margin.
                printString(Brushes.Gray, g, str, SoftInfo, new RectangleF(Margins.Right - szPageNumber.Width - 1, Margins.Y, szPageNumber.Width, szPageNumber.Height), false, false);

            }
            catch (Exception)
            { }
            return true;
        }

        protected bool printLogo(Graphics g)
        {
            // A stored logo is used when the setting holds a value; null or a database null falls
            // back to the built-in resource image.
            object imgobj = _controler.getSetting(ProgramData.SettingKeys.Logo);
             Image dalmedorLogo=null;
             if (imgobj != null && imgobj.GetType() != typeof(System.DBNull))
                 dalmedorLogo = (Image)imgobj;
             else
             {
                  dalmedorLogo = Resources.DalmedorLOGO;
             }
            

            // The logo is fitted into a full-width band 64 units high, and the cursor then moves
            // 69 units down.
            RectangleF logoArea = new RectangleF(X, Y, MarginsBounds.Width,64);
            PrintProporionalImage(g, dalmedorLogo, logoArea);
            Y += logoArea.Height + 5;
            return true;
        }

        protected bool PrintMasterData(Graphics g)
        {
            // One-row table: columns 0 and 2 carry only header labels, and columns 1 and 3 hold
            // the customer block and the registration block.
            PrintableTable table = new PrintableTable(_controler.readString("Printing","MasterData",""), NormalText);
            table.BorderStyle = PrintableTable.DrawCellBording.TableOnly;

            table.AddColumn(_controler.readString("Printing", "customer", ""), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
            table.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);

            table.AddColumn(_controler.readString("Printing","regUserValue",""), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);

            table.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Vertical);

            table.PrintColumnHeaders = true;
            table.PrintHeadersOnResume = false;
            table.AddRow(new object[] { "", CustomerInfo(), "", RegistrationData() });
            // Leaves the table in currentObj; OnPrintPage clears it right after this call.
            currentObj = table;
            SizeF read = table.Print(g, X, Y, MarginsBounds);



            // Moves the cursor below the table with 5 units of spacing and reports whether the
            // table fit.
            Y += read.Height + 5;
            return table.Finished;

        }

        protected void printDemo(PrintPageEventArgs e)
        {
        }

        protected string RegistrationData()
        {
           string toOutput= Registration.GetFullInfo();
           return toOutput;
        }
        /// <summary>
        /// Builds a multi-line address block. The name and Value1 are always added; country and
        /// Value2–Value5 are added only when not null, with a phone sign before Value4. A null
        /// Value1 still yields an empty line.
        /// </summary>
        protected string CustomerInfo()
        {
            StringBuilder sb = new StringBuilder();
            itemNode group = _controler.CurrentCustomer;
            sb.Append(group.Name + "\n");
            sb.Append(group.getValue(itemNode.TREEFILED.TRE_Value1) + "\n"); 
            if (group.getValue("COUNTRY") != null)
            {
                sb.Append(group.getValue("COUNTRY") + "\n");
            }
            if (group.getValue(itemNode.TREEFILED.TRE_Value2) != null)
            {
                sb.Append(group.getValue(itemNode.TREEFILED.TRE_Value2) + "\n");
            }
            if (group.getValue(itemNode.TREEFILED.TRE_Value3) != null)
            {
                sb.Append(group.getValue(itemNode.TREEFILED.TRE_Value3) + "\n");
            }
            if (group.getValue(itemNode.TREEFILED.TRE_Value4) != null)
            {
                sb.Append("☎ " + group.getValue(itemNode.TREEFILED.TRE_Value4) + "\n");
            }
            if (group.getValue(itemNode.TREEFILED.TRE_Value5) != null)
            {
                sb.Append(group.getValue(itemNode.TREEFILED.TRE_Value5) + "\n");
            }

            string returning = sb.ToString();
            char[] chars = returning.ToCharArray();
            // Strips newlines from the end only, e.g. "Name\nStreet\n" becomes "Name\nStreet";
            // inner line breaks are kept because the loop stops at the first other character.
            for (int i = chars.Length - 1; i >= 0; i--)
            {
                if (chars[i] == '\n')
                    returning = returning.Remove(i);
                else
                    break;
            }
            return returning;
        }




        #endregion
    }

    /// <summary>
    /// Printable block for one device: a device info table, then for each test in the dictionary a
    /// measurement table and a signature box. It relies on setFont having been called before Print,
    /// because the bold cells are derived from font.
    /// </summary>
    class BrotherProtocolItemNode : PrintableObject
    {
        Font font;
        itemNode node;
        Dictionary<Test, List<TestPrototype>> values;
        Controler.Controler _controler;
        PrintableObject currentObj;

        public BrotherProtocolItemNode(itemNode node, Dictionary<Test, List<TestPrototype>> tests, Controler.Controler contr)
        {
            this.node = node;
            this.values = tests;
            _controler = contr;
        }

        /// <summary>
        /// Returns the first visual inspection prototype in the list, or null when there is none.
        /// </summary>
        private ETCXmlParser.TestsStructure.ValueVisualInspection VisualTest(List<TestPrototype> testList)
        {
            foreach (TestPrototype item in testList)
            {
                if (item.TestType == TestType.VisualInspection) return (ETCXmlParser.TestsStructure.ValueVisualInspection)item;
            }
            return null;
        }

        public override SizeF GetSize(RectangleF MarginBounds, PointF CurrentPoint)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override SizeF Print(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            SizeF deviceInfoSize = new SizeF();

            // The device info table is drawn only if more than 50 units remain below StartPoint;
            // otherwise its height stays 0.
            if (MarginBounds.Bottom - StartPoint.Y > 50)
            {
                PrintableTable deviceInfo = new PrintableTable(_controler.readString("Printing", "PAT_device", "Device Info"));
                deviceInfo.BorderStyle = PrintableTable.DrawCellBording.All;
                deviceInfo.PrintColumnHeaders = false;
                deviceInfo.PrintHeadersOnResume = false;
                deviceInfo.BorderPen = new Pen(Brushes.Black, 0);

                deviceInfo.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                deviceInfo.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                deviceInfo.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                deviceInfo.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                List<PrintableCell> PrCells;
                // The row's cells come back through PrCells so the label cells in columns 0 and 2
                // can be made bold.
                deviceInfo.AddRow(new object[] { _controler.readString("DefaultValues", "Device", "Device"), node.Name, 
                            _controler.readString("DeviceNode", "lblShortName", "Id"), node.getTextValue(itemNode.TREEFILED.TRE_ShortName) }, out PrCells);
                PrCells[0].font = new Font(font, FontStyle.Bold);
                PrCells[2].font = new Font(font, FontStyle.Bold);



                Test last = _controler.getLastTestForNode(node);

                if (last != null)
                {
                    // Value14 holds the test interval in months, 0 if absent. The next test date
                    // is the last date plus that many months, so 12 gives the same day one year
                    // later.
                    object nextT = node.getValue(itemNode.TREEFILED.TRE_Value14);
                    int nextTest = 0;
                    if (nextT != null)
                    {
                        nextTest = int.Parse(nextT.ToString());
                    }
                    List<PrintableCell> prCells;
                    deviceInfo.AddRow(new object[] { 
                         _controler.readString("Printing", "PAT_lastTest", "Last test date"),last.Date.ToShortDateString(),
                         _controler.readString("Printing", "PAT_NextTest", "Next test date"),last.Date.AddMonths(nextTest).Date.ToShortDateString() }, out prCells);

                    prCells[0].font = new Font(font, FontStyle.Bold);
                    prCells[2].font = new Font(font, FontStyle.Bold);


                                    
                                  List<TestPrototype> testList = _controler.getTests(last);
                          ETCXmlParser.TestsStructure.ValueVisualInspection vTest = VisualTest(testList);
                          // Without a visual inspection the row has three cells, so the evaluation
                          // lands in column 2. In both cases the last cell gets an Eval tag and is
                          // drawn as an evaluation.
                          if (vTest != null) {
            deviceInfo.AddRow(new object[] {  _controler.readString("Printing", "PrintVisual", "Visual inspection"), vTest.Evaluation.ToString(),
                                           _controler.readString("Printing","Evalute", "Evaluate"), last.Evaluate.ToString() },out PrCells); }
                          else {
                              deviceInfo.AddRow(new object[] { _controler.readString("Printing", "PrintVisual", "Visual inspection"), "---"
                                           , last.Evaluate.ToString() }, out PrCells);
                            
                          }
                            Eval ev = new Eval();
                            ev.Text = last.Evaluate.ToString();
                            ev.Evaluate = last.Evaluate;
                            PrCells[PrCells.Count - 1].TAG = ev;
                            PrCells[PrCells.Count -1].ValueType = PrintableTable.ElementType.Evaluate;
                            PrCells[0].font = new Font(font, FontStyle.Bold);
                            PrCells[2].font = new Font(font, FontStyle.Bold);
                        

                }

                deviceInfo.setFont(font);
                deviceInfoSize = deviceInfo.Print(g, StartPoint, MarginBounds);


            }
            // The following tables start below the device info, or at StartPoint itself when the
            // device info was skipped.
            StartPoint.Y += deviceInfoSize.Height;

            foreach (Test item in values.Keys)
            {
                List<TestPrototype> list = values[item];
                
                PrintableTable pTable = new PrintableTable(_controler.readString("Printing", "PAT_Measurments", "Measurments"));
                pTable.AddColumn(_controler.readString("Printing", "Print_TestType", "Test type"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                pTable.AddColumn(_controler.readString("Printing", "Evalute", "Evalute"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                pTable.AddColumn(_controler.readString("Printing", "Print_Limit", "Limit"), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
                pTable.AddColumn(_controler.readString("Printing", "Print_Note", "Test evaluate"), PrintableTable.ElementType.Evaluate, PrintableTable.Orientation.Horizontal);

                pTable.BorderStyle = PrintableTable.DrawCellBording.All;
                pTable.PrintColumnHeaders = true;
                pTable.PrintHeadersOnResume = true;

                bool funcionalTest = false;
                ETCXmlParser.TestsStructure.ValueFunctionalTest func = null;

                foreach (TestPrototype tp in list)
                {
                    // Visual inspection and functional tests get no row here; every other
                    // prototype adds its type, measured value, limit and evaluation.
                    if (tp.TestType !=  TestType.VisualInspection && tp.TestType != TestType.FunctionalTest)
                        {
                            List<PrintableCell> PrCells;
                            Eval ev = new Eval();
                            ev.Text = tp.Evaluation.ToString();
                            ev.Evaluate = tp.Evaluation;
                            pTable.AddRow(new object[] { tp.TestType.ToString(), ValueOperation.ParseToAwesomeValue(tp.mainMeasure), 
                                                ValueOperation.ParseToAwesomeValue(tp.mainLimit), ev}, out PrCells);

                            PrCells[1].aligment = StringAlignment.Center;
                            PrCells[2].aligment = StringAlignment.Center;
                            PrCells[3].aligment = StringAlignment.Center;
                        }
                        else if (tp.TestType == TestType.FunctionalTest)
                        {
                            funcionalTest = true; 
                            func = (ETCXmlParser.TestsStructure.ValueFunctionalTest)tp;
                            
                        }
                }
                pTable.setFont(font);
                SizeF pTableSize = pTable.Print(g, StartPoint, MarginBounds);
                // The returned height accumulates every table drawn for all tests.
                deviceInfoSize.Height += pTableSize.Height;

                StartPoint.Y += pTableSize.Height;

                PrintableTable signature = new PrintableTable(_controler.readString("Printing", "BrotherProtocolSignature", "Signature"), font);
                signature.BorderStyle = PrintableTable.DrawCellBording.TableOnly;
                signature.PrintColumnHeaders = false;
                signature.PrintHeadersOnResume = false;
                signature.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);

                // Five blank rows leave room for a handwritten signature.
                signature.AddRow(new object[] { " " });
                signature.AddRow(new object[] { " " });
                signature.AddRow(new object[] { " " });
                signature.AddRow(new object[] { " " });
                signature.AddRow(new object[] { " " });
                pTableSize = signature.Print(g, StartPoint, MarginBounds);
                deviceInfoSize.Height += pTableSize.Height;
            }

            return deviceInfoSize;
        }

        public override SizeF ResumePrint(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            return new SizeF();
        }

        public override void setFont(Font font)
        {
            this.font = font;
        }
    }
    /// <summary>
    /// Takes the controller and the printable list from the settings and keeps the settings object.
    /// </summary>
    class ListDocument : ExpertDefClass
    {
        private PrintSettings settings;

        public ListDocument(PrintSettings settings)
            : base(settings.Controler, settings, settings.PrintableList)
        {
            this.settings = settings;



        }
    }
}
