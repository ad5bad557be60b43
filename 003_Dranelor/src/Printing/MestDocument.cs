/*
 * Splits a list of printable objects across printed pages. OnPrintPage walks printableList from
 * Position and draws each entry at a shared X/Y cursor inside the page margins. It first resumes
 * any object carried over from the previous page in currentObj. Before printing an ordinary entry,
 * AllowPrint estimates whether it fits the remaining height; when it does not, the page is closed
 * with a footer and another page is requested. Master data entries draw a logo and a
 * customer/registration table instead. BeginPrint rewinds Position, and EndPrint saves the page
 * count so that later runs can show "n / total" in the footer.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using Dranelor.Printing;
using Controler;

namespace Dranelor.Printing
{
    internal class MestDocument : PrintDocument
    {
        /// <summary>
        /// Margin rectangle of the page being printed, refreshed at the start of each OnPrintPage
        /// and read by printLogo, PrintMasterData and one printString overload.
        /// </summary>
        protected RectangleF MarginsBounds;
        /// <summary>
        /// Drawing cursor, reset to the top-left margin corner on every page and moved down by each
        /// printed block plus a 5-unit gap.
        /// </summary>
        protected float X, Y;
        protected Font NormalText;
        protected Font SoftInfo;
        private List<PrintableObject> printableList;
        /// <summary>
        /// Object that did not finish on the previous page, resumed first on the next one;
        /// PrintMasterData also stores its table here.
        /// </summary>
        protected PrintableObject currentObj;
        private Controler.Controler _controler;
        /// <summary>
        /// Total from the last completed print run; it is 0 until EndPrint has fired once.
        /// </summary>
        public long PagesCount { get { return totalPages; } }

        /// <summary>
        /// Incremented by every printFooter call, so it counts pages within the current run.
        /// </summary>
        protected long pageCount = 0;
        protected long totalPages = 0;
        /// <summary>
        /// Index into printableList of the entry the next page starts from.
        /// </summary>
        protected int Position = 0;

        /// <summary>
        /// The controller used for texts and settings is taken from settings.controler, not from
        /// the controler argument; body text is 7 pt and footer text 4 pt.
        /// </summary>
        public MestDocument(Controler.Controler controler, ReportsSettings settings)
            : base()
        {
            _controler = settings.controler;
            printableList = settings.PrintList;
            NormalText = new Font("Arial", 7);
            SoftInfo = new Font("Arial", 4);
            this.BeginPrint += new PrintEventHandler(MestDocument_BeginPrint);
            this.EndPrint += new PrintEventHandler(MestDocument_EndPrint);
        }

        /// <summary>
        /// Each page draws exactly one footer, so pageCount equals the number of pages; resetting
        /// it lets the next run number from 1 while showing the saved total.
        /// </summary>
        void MestDocument_EndPrint(object sender, PrintEventArgs e)
        {
            totalPages = pageCount;
            pageCount = 0;
        }

        /// <summary>
        /// Only Position is rewound here; currentObj and pageCount are left as they are.
        /// </summary>
        void MestDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            Position = 0;
        }

        /// <summary>
        /// Runs once per page: it resumes the carried-over object, then prints list entries until
        /// one does not fit, one does not finish, or one is followed by a PageBreaker. Every return
        /// path draws the footer, which also counts the page.
        /// </summary>
        protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs e)
        {
            MarginsBounds = e.MarginBounds;
            X = MarginsBounds.X;
            Y = MarginsBounds.Y;
            SizeF currentTotalSize = new Size();
            if (currentObj != null)
            {

                // The resumed object starts at the top margin; Position still points at it, so
                // Position only advances once it reports Finished.
                currentTotalSize = currentObj.ResumePrint(e.Graphics, new PointF(X, Y), MarginsBounds);
                Y += currentTotalSize.Height + 5;
                if (currentObj.Finished)
                {
                    Position++;
                    currentObj = null;
                }
                else e.HasMorePages = true;
                
            }

            // HasMorePages is still false here only when nothing was resumed or the resumed object
            // completed; otherwise the rest of this page belongs to that object.
            if (false==(e.HasMorePages)) //if the current element has been finished...
                while (Position < printableList.Count)
                {
                    PrintableObject po = (PrintableObject)printableList[Position];
                    // A PageBreaker reached directly, such as at list start, after master data, or
                    // at the start of a page after a look-ahead break, is simply stepped over.
                    if (po is PageBreaker)
                    {
                    }
                    else if (po is PrintableMasterData)
                    { //master data            

                        // Master data is drawn without a fit check.
                        printLogo(e.Graphics);
                        PrintMasterData(e.Graphics);

                    }
                    else
                    {
                        // Precondition: the entry just before a ContinuedTable must be a
                        // PrintableTable, whose columns it copies.
                        if (po is ContinuedTable)
                        {
                            ((ContinuedTable)po).RecalculateColumns(((PrintableTable)printableList[Position - 1]).Columns);
                        }
                        po.setFont(NormalText);
                        //check to see if the region is printable...
                        if (false == (AllowPrint(po, MarginsBounds, new PointF(X, Y))))
                        {
                            // Position is not advanced, so the entry that did not fit starts the
                            // next page from scratch.
                            e.HasMorePages = true; //we must get more pages
                            //printing footer...
                            printFooter(e.Graphics, new RectangleF(e.MarginBounds.X, e.MarginBounds.Bottom - 10, e.MarginBounds.Width, 10));
                            if (Registration.IsDemo) printDemo(e);
                            return; //stop printing now
                        }
                        currentTotalSize = po.Print(e.Graphics, new PointF(X, Y), MarginsBounds);
                        Y += currentTotalSize.Height + 5;
                        // Position stays on the unfinished entry; the next page resumes it through
                        // currentObj and advances Position only when it finishes.
                        if (false == (po.Finished))
                        {
                            e.HasMorePages = true; //we must get more pages...
                            currentObj = po;
                            break;
                        }
                        else if (Position < printableList.Count - 1 && printableList[Position + 1] is PageBreaker)
                        {


                            // Another page is requested only if something follows the PageBreaker.
                            // With 5 entries, an object at 2 and a break at 3 gives 3 < 4, so more
                            // pages follow; an object at 3 and a break at 4 gives 4 < 4, which is
                            // false, so printing ends.
                            if (Position + 1 < printableList.Count - 1) e.HasMorePages = true;
                            else e.HasMorePages = false;
                            // Position moves onto the PageBreaker and break skips the increment
                            // below, so the next page begins at the break and steps over it.
                            Position++;
                            currentObj = null;
                            break;
                        }
                        else
                        {
                            currentObj = null;
                        }
                    }
                    Position++;
                }

            // Reached when the list is exhausted or an entry spilled over; the footer still closes
            // the page.
            printFooter(e.Graphics, new RectangleF(e.MarginBounds.X, e.MarginBounds.Bottom - 10, e.MarginBounds.Width, 10));
            if (Registration.IsDemo) printDemo(e);
        }


        /// <summary>
        /// Tables are estimated from CurrentRowSize plus 10 for each enabled header line (column
        /// headers, description). Any other object is measured by calling its Print on a 1x1
        /// scratch bitmap. A non-table that reports Finished afterwards is allowed regardless of
        /// height. Otherwise the height is compared with bounds.Height minus StartPoint.Y; for
        /// example, a height of 120 with bounds.Height 900 and Y 800 is refused because 120 &gt;
        /// 100.
        /// </summary>
        private bool AllowPrint(PrintableObject o, RectangleF bounds, PointF StartPoint)
        {

            Bitmap bmo = new Bitmap(1, 1);
            Graphics g = Graphics.FromImage(bmo);
            SizeF size = new SizeF();
            if (o is PrintableTable)
            {
                int corec = 0;
                if (((PrintableTable)o).PrintColumnHeaders && ((PrintableTable)o).PrintTableDescription)
                {
                    corec = 20;
                }
                else if (((PrintableTable)o).PrintColumnHeaders || ((PrintableTable)o).PrintTableDescription)
                {
                    corec = 10;
                }
                size = new SizeF(bounds.Width, ((PrintableTable)o).CurrentRowSize + corec);
            }
            else
            {
                size = o.Print(g, StartPoint, bounds);
            }
            bmo.Dispose();
            if (o.Finished && false == (o is PrintableTable)) return true;
            else if (size.Height > bounds.Height - StartPoint.Y)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Scales by the smaller of the width and height ratios so the image keeps its aspect
        /// ratio, then centres it along the axis with spare room. Example: a 200x100 image in a
        /// 400x64 area gives ratios 2 and 0.64; scale 0.64 yields 128x64, shifted right by
        /// (400-128)/2 = 136. A null image becomes a blank bitmap the size of the area.
        /// </summary>
        internal void PrintProporionalImage(Graphics gg, Image obrazek, RectangleF obszar)
        {
            if (obrazek == null)
            {
                obrazek = new Bitmap(Convert.ToInt32(obszar.Width), Convert.ToInt32(obszar.Height));

            }
           
            
            float skalax = obszar.Width / (float)obrazek.Width;
            float skalay = obszar.Height / (float)obrazek.Height;
            float skala;
            if (skalax < skalay) skala = skalax;
            else skala = skalay;
            RectangleF nowyobszar = obszar;
            nowyobszar.Width = obrazek.Width * skala;
            nowyobszar.Height = obrazek.Height * skala;
            if (!(nowyobszar.Width == obszar.Width)) nowyobszar.X = nowyobszar.X + (obszar.Width - nowyobszar.Width) / 2;
            if (!(nowyobszar.Height == obszar.Height)) nowyobszar.Y = nowyobszar.Y + (obszar.Height - nowyobszar.Height) / 2;
            gg.DrawImage(obrazek, nowyobszar);
        }

        /// <summary>
        /// Subtracts half the measured size, so the text is centred on (X+offsetX, Y+offsetY);
        /// addX/addY advance the cursor by the text size plus the offset.
        /// </summary>
        protected SizeF printString(Brush brush, Graphics gfx, string stringToPrint, Font font, System.Drawing.Size MarginBounds, bool addY, bool addX, float offsetX, float offsetY)
        {
            int charactersOnPage = 0;
            int linesPerPage = 0;
            SizeF tWidth = gfx.MeasureString(stringToPrint, font, MarginBounds, StringFormat.GenericTypographic,
                          out charactersOnPage, out linesPerPage);
            gfx.DrawString(stringToPrint, font, brush,
                             X + (offsetX - tWidth.Width / 2), Y + (offsetY - tWidth.Height / 2));

            if (addX) X += tWidth.ToPointF().X + offsetX;
            if (addY) Y += tWidth.ToPointF().Y + offsetY;


            return tWidth;
        }

        /// <summary>
        /// Rounds the size of the current MarginsBounds field to whole units and delegates to the
        /// centred overload.
        /// </summary>
        protected SizeF printString(Brush brush, Graphics gfx, string stringToPrint, Font font, SizeF MarginBounds, bool addY, bool addX, float offsetX, float offsetY)
        {
            System.Drawing.Size m = new Size(Convert.ToInt32(MarginsBounds.Width), Convert.ToInt32(MarginsBounds.Height));

            return printString(brush, gfx, stringToPrint, font, m, addY, addX, offsetX, offsetY);
        }


        /// <summary>
        /// Draws with its top-left at the cursor; the size only limits measuring, not drawing.
        /// </summary>
        protected SizeF printString(Brush brush, Graphics gfx, string stringToPrint, Font font, SizeF MarginBounds, bool addY, bool addX)
        {
            int charactersOnPage = 0;
            int linesPerPage = 0;

            SizeF tWidth = gfx.MeasureString(stringToPrint, font, MarginBounds, StringFormat.GenericTypographic,
                          out charactersOnPage, out linesPerPage);
            gfx.DrawString(stringToPrint, font, brush,
                             X, Y);
            if (addX) X += tWidth.ToPointF().X;
            if (addY) Y += tWidth.ToPointF().Y;

            return tWidth;
        }

        /// <summary>
        /// Draws at the corner of area rather than at the cursor, but addX/addY still move the
        /// shared cursor.
        /// </summary>
        protected SizeF printString(Brush brush, Graphics gfx, string stringToPrint, Font font, RectangleF area, bool addY, bool addX)
        {
            int charactersOnPage = 0;
            int linesPerPage = 0;

            SizeF tofPrint = gfx.MeasureString(stringToPrint, font, area.Size, StringFormat.GenericTypographic,
                          out charactersOnPage, out linesPerPage);
            gfx.DrawString(stringToPrint, font, brush,
                             area.X, area.Y);
            if (addX) X += tofPrint.ToPointF().X;
            if (addY) Y += tofPrint.ToPointF().Y;

            return tofPrint;
        }

        /// <summary>
        /// Draws a grey rule, then the product and registrant line on the left and the page number
        /// on the right. It increments pageCount, so it must run exactly once per page. Exceptions
        /// are swallowed and true is always returned.
        /// </summary>
        protected bool printFooter(Graphics g, RectangleF Margins)
        {
            try
            {
                g.DrawLine(Pens.LightGray, new PointF(Margins.X, Margins.Y), new PointF(Margins.X + Margins.Width, Margins.Y));
                Margins.Y += 1;
                printString(Brushes.Gray, g, Application.ProductName + " ver. " + Application.ProductVersion + " " + _controler.readString("Printing","RegisterFor","Registern for:") + Registration.UserName + " " + Registration.Address.Replace("\n", " | ") + " ☎" + Registration.PhoneNumber, SoftInfo, Margins, false, false);
                string pagesno = string.Empty;
                pageCount++;
                pagesno = pageCount.ToString();
                // The total exists only after one run has ended, giving for example "3 / 7"; on
                // the first run just "3" is shown.
                if (totalPages > 0) pagesno += " / " + totalPages.ToString();
                SizeF pagenrsize = g.MeasureString(pagesno, SoftInfo);
                // Right-aligns the number by placing a box of its measured width 1 unit inside the
                // right edge.
                printString(Brushes.Gray, g, pagesno, SoftInfo, new RectangleF(Margins.Right - pagenrsize.Width - 1, Margins.Y, pagenrsize.Width, pagenrsize.Height), false, false);
            }
            catch (Exception)
            {
            }
            return true;
        }


        /// <summary>
        /// Uses the stored logo setting unless it is null or DBNull, otherwise the built-in
        /// resource. The logo is fitted into a strip 64 high across the margin width, then the
        /// cursor moves down 69.
        /// </summary>
        protected bool printLogo(Graphics g)
        {

            object logo = _controler.getSetting(Model.ProgramData.SettingKeys.Logo);            
            Image logoImg = null;
            if (logo != null && logo.GetType() != typeof(DBNull))
                logoImg = (Image)logo;
            else
                       {
                logoImg = Dranelor.Properties.Resources.DalmedorLOGO;
            }


            RectangleF prim = new RectangleF(X, Y, MarginsBounds.Width, 64);

            PrintProporionalImage(g, logoImg, prim);
            Y += prim.Height + 5;
            return true;
        }

        /// <summary>
        /// Builds a one-row table with four columns: customer label, customer details, registration
        /// label and registration details. It is stored as currentObj and printed at the cursor.
        /// </summary>
        protected bool PrintMasterData(Graphics g)
        {

            PrintableTable pt = new PrintableTable(_controler.readString("Printing","MasterData",""), NormalText);
            pt.BorderStyle = PrintableTable.DrawCellBording.TableOnly;
            pt.AddColumn(_controler.readString("Printing","customer",""), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
            pt.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);

            pt.AddColumn(_controler.readString("Printing","regUserValue",""), PrintableTable.ElementType.Text, PrintableTable.Orientation.Horizontal);
            pt.AddColumn("", PrintableTable.ElementType.Text, PrintableTable.Orientation.Vertical);
            pt.PrintColumnHeaders = true;
            pt.PrintHeadersOnResume = false;
            pt.AddRow(new object[] { "", CustomerInfo(), "", this.RegistrationData() });
            currentObj = pt;
            SizeF size = pt.Print(g, X, Y, MarginsBounds);
            Y += size.Height + 5;
            return pt.Finished;
        }

        /// <summary>
        /// Moves the origin to the bottom-left page corner and rotates towards the top-right
        /// diagonal. It then tiles the user name in 200 pt bold at alpha 100. The start points 2x
        /// left and -5x top push tiling outside the margins, so the rotated text still covers the
        /// page. It changes the Graphics transform and the shared cursor, so OnPrintPage calls it
        /// last.
        /// </summary>
        protected void printDemo(PrintPageEventArgs e)
        {
            X = (e.MarginBounds.Left) * 2;
            Y = (e.MarginBounds.Top) * -5;

            e.Graphics.TranslateTransform(e.PageBounds.Left, e.PageBounds.Bottom);
            e.Graphics.RotateTransform(Convert.ToInt32((Math.Atan2(-e.PageBounds.Height, e.PageBounds.Width)) * (180 / Math.PI)));
            SizeF size = new SizeF();
            for (; X < e.MarginBounds.Right; )
            {
                for (; Y < e.MarginBounds.Bottom; )
                {

                    size = e.Graphics.MeasureString(Registration.UserName, new Font("Arial", 200, FontStyle.Bold));
                    e.Graphics.DrawString(Registration.UserName, new Font("Arial", 200, FontStyle.Bold), new SolidBrush(Color.FromArgb(100, Color.Black)), new PointF(X, Y));
                    Y += size.Height;
                }
                X += size.Width;
            }
        }

        protected string RegistrationData()
        {
            string s = Registration.GetFullInfo();
            return s;
        }

        /// <summary>
        /// Joins the current customer's fields with newlines; optional fields are added only when
        /// not null, while the element type is always appended.
        /// </summary>
        protected string CustomerInfo()
        {
            StringBuilder sb = new StringBuilder();
            Model.Obiekty.itemNode cu = _controler.CurrentCustomer;
            sb.Append(cu.Name + "\n");
            sb.Append(cu.getValue(Model.Obiekty.itemNode.TREEFILED.TRE_ElementType).ToString() + "\n");
            if (cu.getValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value1) != null)
            {
                sb.Append(cu.getValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value1).ToString() + "\n");
            }
            if (cu.getValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value3) != null)
            {
                sb.Append(cu.getValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value3).ToString() + "\n");
            }
            if (cu.getValue("Kraj") != null)
            {
                sb.Append(cu.getValue("Kraj").ToString() + "\n");
            }
            if (cu.getValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value4) != null)
            {
                sb.Append("☎ " + cu.getValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value4).ToString() + "\n");
            }
            if (cu.getValue("WWW") != null)
            {
                sb.Append(cu.getValue("WWW").ToString() + "\n");
            }
            string s = sb.ToString();
            char[] tmp = s.ToCharArray();
            // Strips trailing newlines by scanning back from the end, so "A\nB\n" becomes "A\nB".
            for (int i = tmp.Length - 1; i >= 0; i--)
            {
                if (tmp[i] == '\n') s = s.Remove(i);
                else break;
            }
            return s;
        }

    }

    /// <summary>
    /// Zero-sized marker that draws nothing; OnPrintPage uses it to end the page after the entry
    /// before it.
    /// </summary>
    class PageBreaker : PrintableObject
    {
        public override SizeF Print(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            return SizeF.Empty;
        }

        public override SizeF ResumePrint(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            return SizeF.Empty;
        }

        public override SizeF GetSize(RectangleF MarginBounds, PointF CurrentPoint)
        {
            return SizeF.Empty;
        }

        public override void setFont(Font font)
        {
        }
    }
}
