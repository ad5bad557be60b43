/*
 * Krypton label that draws text with <sub>…</sub> markup, lowering and slightly shrinking the
 * marked segments. OnTextChanged parses Text into the _texts blocks and keeps a tag-free copy in
 * normalText. OnPaint measures the blocks through CalculateSize, places them according to the two
 * alignment properties and draws them left to right. GetPreferredSize measures only the tag-free
 * text at the full font, so the size reported to layout can differ from the width painted. The
 * constructor copies the font and color from frmMain.BasicPallete when that is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor.basicComponents
{
    public class indexedLabel : KryptonLabel
    {
        private struct BlockText
        {
            internal string text;
            internal float sizeModife;
            internal StringAlignment positionModife;
        }
        /// <summary>
        /// Segments in display order; empty until Text changes, so until then OnPaint draws no
        /// text.
        /// </summary>
        private BlockText[] _texts = new BlockText[0];
        private string normalText;
        private Size preferedSize;
        private const string subStart = "<sub>";
        private const string subEnd = "</sub>";


        public indexedLabel()
        {
            ApplyStyle();
        }

        private HorizontalAlignment textHorisontalAlign = HorizontalAlignment.Left;
        public HorizontalAlignment TextHorisontalAlign
        {
            get { return textHorisontalAlign; }
            set { textHorisontalAlign = value; }
        }
        private StringAlignment textVerticalAlign = StringAlignment.Near;
        public StringAlignment TextVerticalAlign
        {
            get { return textVerticalAlign; }
            set { textVerticalAlign = value; }
        }

        /// <summary>
        /// Height is twice the font size; width is each block's rounded measured width plus 2
        /// pixels. Blocks of 30.4 and 8.7 give 32 + 11 = 43. Unlike IndexedContextMenuCB, no icon
        /// space is added and nothing is cached or resized here.
        /// </summary>
        private Size CalculateSize(Graphics gg)
        {
            Size size = new Size(0, Convert.ToInt32(this.Font.Size * 2));
            for (int i = 0; i < _texts.Length; i++)
            {
                BlockText text = _texts[i];
                Font font = new Font(this.Font.Name, this.Font.Size * text.sizeModife, this.Font.Style);
                SizeF textMeasure = gg.MeasureString(text.text, font);
                size.Width += Convert.ToInt32(textMeasure.Width) + 2;
            }
            return size;
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            preferedSize = CalculateSize(e.Graphics);
            // ClientRectangle starts at (0,0), so Left alignment with Far vertical alignment draws
            // from the top-left corner.
            Point point = this.ClientRectangle.Location;

            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            if (textHorisontalAlign == HorizontalAlignment.Center)
                point.X = (this.ClientSize.Width - preferedSize.Width) / 2;
            else if (textHorisontalAlign == HorizontalAlignment.Right)
                point.X = this.ClientSize.Width - preferedSize.Width;

            // With font size 9 the computed height is 18. In a 30-pixel-high client area, Near
            // sets Y to 12 and Center sets it to 6, while Far keeps 0.
            if (textVerticalAlign == StringAlignment.Center)
                point.Y = (this.ClientSize.Height - preferedSize.Height) / 2;
            else if (textVerticalAlign == StringAlignment.Near)
                point.Y = (this.ClientSize.Height - preferedSize.Height);
            


            for (int i = 0; i < _texts.Length; i++)
            {
                BlockText text = _texts[i];

                Font font = new Font(this.Font.Name, this.Font.Size * text.sizeModife, this.Font.Style);
                SizeF textMeasure = e.Graphics.MeasureString(text.text, font);
                int pointY = point.Y;

                // Subscript blocks drop by 0.55 of the base font size; 9pt gives
                // Convert.ToInt32(4.95) = 5 pixels.
                if (text.positionModife == StringAlignment.Far)
                {
                    pointY += Convert.ToInt32( Font.Size * 0.55f);
                }
                
                
                e.Graphics.DrawString(text.text, font, new SolidBrush(this.ForeColor), point.X, pointY);
                // The 2-pixel gap matches CalculateSize, so the drawn run ends at the width used
                // for alignment.
                point.X += Convert.ToInt32(textMeasure.Width) + 2;

            }

            
        }



        /// <summary>
        /// Measures normalText at the full font, ignoring the smaller subscript size and the gaps
        /// added in painting. The Graphics comes from the control's Handle, so asking for the size
        /// creates the handle if it does not exist yet.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Graphics g = Graphics.FromHwnd(Handle);
            Size s = g.MeasureString(normalText, Font).ToSize();
            g.Dispose();

            return s;
        }

        public void ApplyStyle()
        {


            // Without a palette, the label keeps its default font and color.
            if (frmMain.BasicPallete != null)
            {
                // Takes a bold version of the palette's normal label font. ForeColor is set as
                // well, because OnPaint draws with ForeColor, not the Krypton state color.
                Font = new System.Drawing.Font(frmMain.BasicPallete.GetContentShortTextFont(PaletteContentStyle.LabelNormalControl, PaletteState.Normal).FontFamily,
                        frmMain.BasicPallete.GetContentShortTextFont(PaletteContentStyle.LabelNormalControl, PaletteState.Normal).Size, FontStyle.Bold);

                StateCommon.ShortText.Color1 = frmMain.BasicPallete.GetContentShortTextColor1(PaletteContentStyle.LabelNormalControl, PaletteState.Normal);
                ForeColor = frmMain.BasicPallete.GetContentShortTextColor1(PaletteContentStyle.LabelNormalControl, PaletteState.Normal);
                StateCommon.ShortText.Font = Font;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            string text = base.Text;
            // Tags are stripped for GetPreferredSize: "CO<sub>2</sub>" becomes "CO2".
            normalText = base.Text.Replace(subEnd,"").Replace(subStart,"");
            List<BlockText> list = new List<BlockText>();


            // Alternates normal and subscript segments, and a missing tag ends the loop on a final
            // segment. "CO<sub>2</sub>" gives "CO" as normal and "2" as subscript; the loop then
            // stops because the remaining text is empty.
            while (text.Length > 0)
            {
                int index = text.IndexOf(subStart);
                if (index > 0)
                {
                    BlockText bt = new BlockText();
                    bt.text = text.Substring(0, index);
                    bt.sizeModife = 1f;
                    bt.positionModife = StringAlignment.Near;
                    list.Add(bt);
                    text = text.Substring(index + subStart.Length);
                }
                else if (index == -1)
                {
                    BlockText bt = new BlockText();
                    bt.text = text;
                    bt.sizeModife = 1f;
                    // Center only marks a closing normal segment; OnPaint treats it like Near.
                    bt.positionModife = StringAlignment.Center;
                    list.Add(bt);
                    break;
                }

                index = text.IndexOf(subEnd);
                if (index > 0)
                {
                    BlockText bt = new BlockText();
                    bt.text = text.Substring(0, index);
                    bt.sizeModife = 0.95f;
                    bt.positionModife = StringAlignment.Far;
                    list.Add(bt);
                    text = text.Substring(index + subEnd.Length);
                }
                else if (index == -1)
                {
                    // An unclosed <sub> makes all remaining text subscript.
                    BlockText bt = new BlockText();
                    bt.text = text;
                    bt.sizeModife = 0.95f;
                    bt.positionModife = StringAlignment.Far;
                    list.Add(bt);

                    break;

                }
            }
            _texts = list.ToArray();

        } 
    }
}
