/*
 * Prints each page as logo, master data table and one object taken from the end of printValues, so
 * objects come out last to first. An object that overruns a page is kept in currentObj and resumed
 * at the top of the next page. After that it is removed from printValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Printing;
using System.Drawing;
using Controler;
namespace Dranelor.Printing
{
    class PatDocument : ExpertDefClass
    {
        public PatDocument(Controler.Controler contr, PrintSettings settings)
            : base(contr, settings,settings.PrintableList)
        {

        }

        public PatDocument(Controler.Controler contr, PrintSettings settings,List<PrintableObject> obj)
            : base(contr, settings,obj)
        {

        }

        #region InternalEvents
        protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs e)
        {
            MarginsBounds = e.MarginBounds;
            // Keeps the bottom 10 units of the margin free for the footer.
            MarginsBounds.Height -= 10;
            X = MarginsBounds.X;
            Y = MarginsBounds.Y;
            if (currentObj != null)
            {
                Y += currentObj.ResumePrint(e.Graphics, new PointF(X, Y), MarginsBounds).Height;
                // Removes the resumed object so it is not printed again from the start.
                printValues.Remove(currentObj);
            }
            if (currentObj != null && false == (currentObj.Finished)) e.HasMorePages = true;

            if (printValues.Count > 0)
            {

                printLogo(e.Graphics);
                PrintMasterData(e.Graphics);
                currentObj = null;
                 

                PrintableObject o = (PrintableObject)printValues[printValues.Count - 1];
                currentObj = o;
                o.setFont(NormalText);
                
                SizeF printed = o.Print(e.Graphics, new PointF(X, Y), MarginsBounds);
                Y += printed.Height + 5;

                printFooter(e.Graphics, new RectangleF(e.MarginBounds.X, e.MarginBounds.Bottom - 10, e.MarginBounds.Width, 10));

                // The page is the last only when this object finished and no other remains. A
                // finished object with others left is removed and a new page requested; an
                // unfinished one stays in currentObj to be resumed.
                if (printValues.Count <= 1 && o.Finished)//if there are no more printable objects it`s the last page
                {
                    e.HasMorePages = false;
                }
                else if (o.Finished)//if there are more objects to print and this one is finished, drop it and go on
                {

                    currentObj = null;
                    printValues.RemoveAt(printValues.Count - 1);
                    e.HasMorePages = true;
                }
                else e.HasMorePages = true;

            }
            else printFooter(e.Graphics, new RectangleF(e.MarginBounds.X, e.MarginBounds.Bottom - 10, e.MarginBounds.Width, 10));
            if (Registration.IsDemo) printDemo(e);

        }

        #endregion
    }
}
