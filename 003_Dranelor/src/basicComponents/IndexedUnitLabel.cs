/*
 * Paints label text of the form "value unit^exponent" with the exponent raised and in a smaller
 * font; text without '^' is drawn by the base label. Such text must contain a space before the
 * unit part, otherwise t[1] is out of range.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor.basicComponents
{
    class IndexedUnitLabel : KryptonLabel
    {
        public IndexedUnitLabel()
        {

        }

        private int offsetX(string text, Font font, Graphics g)
        {
            SizeF offsetFF = g.MeasureString(text, font);

            int offsetF = Convert.ToInt32(offsetFF.Width);
            return offsetF;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.Text.IndexOf("^") != -1)
            {
                Graphics g = e.Graphics;

                string valueStr = "";
                string[] indexedPart;
                string[] t = this.Text.Split(' ');

                valueStr = t[0];
                indexedPart = t[1].Split('^');

                Point p = new Point();
                p.X = 0;
                p.Y = 6;
                
               
               
                Font f = this.Font;
                g.DrawString(valueStr, f, System.Drawing.Brushes.Black, p);

                p.X += offsetX(valueStr, f, g);
               
                g.DrawString(indexedPart[0], f, System.Drawing.Brushes.Black, p);

                // The exponent moves up 5 pixels, tucks 1 pixel left and uses a font 2 points
                // smaller. For "5 m^2" the "2" is drawn at x = width("5") + width("m") - 1, y = 1.
                p.Y-=5;
                p.X += offsetX(indexedPart[0],f,g)-1;
                f = new System.Drawing.Font(f.Name, f.Size - 2);
                g.DrawString(indexedPart[1], f, System.Drawing.Brushes.Black, p);
               

            }
            else
                base.OnPaint(e);

        }
    }
}
