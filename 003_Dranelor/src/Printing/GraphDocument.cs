/*
 * Prints a single page combining a header, a data block and a column of graphs. The logo comes
 * first, then printValues[0] across the full width and printValues[1] in the left half. Each
 * image, turned 90 degrees, is fitted into the space to the right of that block, and no further
 * pages are requested.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Dranelor.Properties;
using Model;
using Dranelor;
using Controler;
namespace Dranelor.Printing
{
    class GraphDocument : ExpertDefClass
    {
        private List<Image> imgList = null;
        public GraphDocument(Controler.Controler controler, PrintSettings settings, List<Image> imgList)
            : base(controler, settings)
        {
            this.imgList = imgList;
            // printValues is the settings list itself and ValuesHolder is a copy, so the base
            // OnEndPrint refills the settings list after each run.
            printValues = settings.PrintableList;
            ValuesHolder = new List<PrintableObject>();
            foreach (var item in settings.PrintableList)
            {
                ValuesHolder.Add(item);
            }
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            MarginsBounds = e.MarginBounds;

            X = MarginsBounds.Left;
            Y = MarginsBounds.Top;
            //Print the LogO
            SizeF read;
            read = new SizeF();
            printLogo(e.Graphics);

            //Print the hearder

            if (printValues != null && printValues.Count > 1)
            {
                printValues[0].setFont(NormalText);
                read += printValues[0].Print(e.Graphics, new PointF(X, Y), MarginsBounds);
            }
            Y += read.Height;

            printValues[1].setFont(NormalText);
            SizeF protSize = printValues[1].Print(e.Graphics, new PointF(X, Y), new RectangleF(X, Y, MarginsBounds.Width / 2f, MarginsBounds.Height));

            read += protSize;

            X += protSize.Width;


            foreach (var image in imgList)
            {
                // The rotation is applied to a clone, so the caller's images stay unrotated.
                Image rotImg = (Image)image.Clone();
                rotImg.RotateFlip(RotateFlipType.Rotate90FlipNone);

                PrintProporionalImage(e.Graphics, rotImg,new RectangleF(X,Y,protSize.Width,MarginsBounds.Height-Y));
                Y += image.Height;
            }

        }

        
    }
}
