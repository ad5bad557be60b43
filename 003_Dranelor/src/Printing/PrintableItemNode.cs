/*
 * Prints a node heading followed by a measurement table supplied through setTable. The heading is
 * the node type's text from DefaultValues, the node name and, on the next line, the node's path.
 * Print draws the heading only when it fits, then starts the table if enough space remains.
 * ResumePrint draws the heading if it is still missing and continues the table, and Finished
 * follows the table's own Finished. setTable must be called before printing and before setFont,
 * because both use the table.
 */
using System;
using Model.Obiekty;
using System.Drawing;

using Controler;
using Model.DostawcyDanych;

namespace Dranelor.Printing
{
   class PrintableItemNode:PrintableObject
    {
        itemNode node = null;
        string path = null;
        private bool NodeInfoPrinted = false;
        private PrintableTable measurments=null;
        private System.Drawing.Font font;
        private Controler.Controler _controler;

        public bool PrintOnNewPage = false;
        public PrintableItemNode(itemNode node,string path,Controler.Controler controler)
        {
            this.node = node;
            this.path = path;
            _controler = controler;
        }

        public void setTable(PrintableTable table)
        {
            measurments = table;
        }
        public override SizeF GetSize(RectangleF MarginBounds, PointF CurrentPoint)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override SizeF Print(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            SizeF partSize = new SizeF();
          
            // Measures the heading wrapped to the margin width, so a long path counts as several
            // lines of height.
            partSize = g.MeasureString(_controler.readString("DefaultValues", node.type.ToString(), node.type.ToString()) + " " + node.Name+"\n"+_controler.GenerateNodePath(node), font, Convert.ToInt32(MarginBounds.Width));
            // The heading is drawn only when its measured height fits below StartPoint; otherwise
            // nothing is drawn and Finished is false.
            if ((MarginBounds.Bottom - StartPoint.Y) >partSize.Height)
            {
                NodeInfoPrinted = true;
                g.DrawString(_controler.readString("DefaultValues", node.type.ToString(), node.type.ToString()) + " " + node.Name+"\n"+_controler.GenerateNodePath(node), font, Brushes.Black, StartPoint);

                StartPoint.Y += partSize.Height;
                // More than 25 units must remain under the heading before the table is started.
                if ((MarginBounds.Bottom - StartPoint.Y) > 25)
                {
                    partSize.Height = partSize.Height + measurments.Print(g, StartPoint, MarginBounds).Height;
                    partSize.Width = MarginBounds.Width;
                    printingFinished = measurments.Finished;


                }
                else printingFinished = false;
            }
            else
                printingFinished = false;
             return partSize;
        }

        public override SizeF ResumePrint(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            SizeF partSize = new SizeF();


            // On resume, a heading not drawn before is drawn without a fit check.
            if (!NodeInfoPrinted)
            {
                NodeInfoPrinted = true;
                partSize = g.MeasureString(_controler.readString("DefaultValues", node.type.ToString(), node.type.ToString()) + " " + node.Name+"\n"+_controler.GenerateNodePath(node), font, Convert.ToInt32(MarginBounds.Width));

                    g.DrawString(_controler.readString("DefaultValues", node.type.ToString(), node.type.ToString()) + " " + node.Name+"\n"+_controler.GenerateNodePath(node), font, Brushes.Black, StartPoint);

                StartPoint.Y += partSize.Height;
            }
            partSize.Height = partSize.Height + measurments.ResumePrint(g, StartPoint, MarginBounds).Height;
            partSize.Width = MarginBounds.Width;
            printingFinished = measurments.Finished;

            return partSize;
        }

        public override void setFont(System.Drawing.Font font)
        {
            // Only a table that is already set receives the font; a table set afterwards does not
            // get it from here.
            if(measurments!=null)measurments.setFont(font);
            this.font = font;
        }
    }
}
