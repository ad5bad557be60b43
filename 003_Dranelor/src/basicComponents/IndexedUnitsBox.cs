/*
 * Combo box that owner-draws every item as "value unit^exponent", with the exponent raised 5
 * pixels and drawn 2 points smaller. The string comes from the item itself or from the Key of a
 * KeyValuePair<string,string>. The constructor switches to owner drawing, hooks the draw handler
 * and adds 5 pixels to ItemHeight to make room for the raised text. BeginInit and EndInit suspend
 * and resume layout around designer initialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor.basicComponents
{
    class IndexedUnitsBox : ComboBox, ISupportInitialize
    {
        public IndexedUnitsBox()
        {
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            
            this.DrawItem += new DrawItemEventHandler(ComboBox_DrawItem);

            this.ItemHeight += 5;
        }

        private int offsetX(string text, Font font, Graphics g)
        {
            SizeF offsetFF = g.MeasureString(text, font);
         
            int offsetF = Convert.ToInt32(offsetFF.Width);
            return offsetF;
        }

        private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // While the list is closed, the selected item is not drawn at all; index -1 (no item)
            // is skipped as well.
            if (this.DroppedDown == false && e.Index == this.SelectedIndex)
            {
                return;
            }
            if (e.Index < 0)
                return;

            e.DrawBackground();
            Graphics g = e.Graphics;

            string valueStr = "";
            string[] indexedPart;
            string[] t=null;
            if(this.Items[e.Index] is KeyValuePair<string,string>)
            {
                t = ((KeyValuePair<string, string>)this.Items[e.Index]).Key.Split(' ');
            }
            else
            {
                t = ((string)this.Items[e.Index]).Split(' ');
            }
            
            valueStr = t[0];
            // Every item must contain a space with a '^' after it, or t[1] or indexedPart[1] is
            // out of range. Unlike IndexedUnitLabel, there is no fallback for plain text.
            indexedPart = t[1].Split('^');

            Point p = new Point();
            p.X = e.Bounds.Location.X;
            p.Y = e.Bounds.Location.Y + 6;

            Font f = this.Font;
            g.DrawString(valueStr, f, System.Drawing.Brushes.Black, p);
            p.X += offsetX(valueStr, f, g);
            g.DrawString(indexedPart[0], f, System.Drawing.Brushes.Black, p);
            p.Y -= 5;
            p.X += offsetX(indexedPart[0], f, g)-1; 
            f = new System.Drawing.Font(f.Name, f.Size - 2);
            g.DrawString(indexedPart[1], f, System.Drawing.Brushes.Black, p);
        }

        #region ISupportInitialize Members

        public void BeginInit()
        {
            this.SuspendLayout();
        }

        public void EndInit()
        {
            this.ResumeLayout();
        }

        #endregion
    }
}
