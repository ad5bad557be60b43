/*
 * Draws a context-menu item as a checkbox followed by text in which <sub>…</sub> marks lowered,
 * slightly smaller segments. The constructor stores the markup in mainText and fills the real Text
 * with one space per visible character. OnTextChanged parses mainText into the _texts blocks.
 * CalculateSize measures those blocks and caches the size that GetPreferredSize returns, and
 * OnPaint draws the checkbox and then each block in turn. MouseEnter and MouseLeave flip
 * _MouseDown and refresh the parent strip, whose Paint handler then fills an orange band behind
 * this item's row; clicking toggles Checked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Dranelor.basicComponents
{
    class IndexedContextMenuCB : ToolStripMenuItem
    {
        /// <summary>
        /// Set on MouseEnter and cleared on MouseLeave; while it is true, the parent's Paint
        /// handler highlights this item's row.
        /// </summary>
        private bool _MouseDown = false;

        public IndexedContextMenuCB()
        {

        }

        public IndexedContextMenuCB(string Text, ToolStrip parent)
            : this()
        {
            // Parent must be non-null here, because its Handle supplies the Graphics used for
            // measuring below.
            this.Parent = parent;
            // mainText has to be set before Text changes, because every Text change runs
            // OnTextChanged, which parses mainText rather than Text.
            mainText = Text;
            // Counts visible characters with the tags removed: "H<sub>2</sub>O" gives 3, so Text
            // holds three spaces while OnPaint draws the real glyphs.
            int count = Text.Replace(subEnd, "").Replace(subStart, "").Length;
            for (int i = 0; i < count; i++)
            {
                this.Text += " ";
            }
            // Explicit call so the blocks are parsed even when count is 0 and Text never changed.
            OnTextChanged(EventArgs.Empty);
            CalculateSize(Graphics.FromHwnd(this.Parent.Handle));
            MouseEnter += new EventHandler(IndexedContextMenuCB_MouseEnter);
            MouseLeave += new EventHandler(IndexedContextMenuCB_MouseLeave);
            Click += new EventHandler(IndexedContextMenuCB_Click);

            if (Parent != null)
                Parent.Paint += new PaintEventHandler(Parent_Paint);

            Checked = false;

        }

        /// <summary>
        /// Runs on every repaint of the parent strip. All rows are taken to share this item's
        /// Height, so the band starts at index × Height + 2; the fourth item (index 3) with Height
        /// 22 gets posY 68.
        /// </summary>
        private void Parent_Paint(object sender, PaintEventArgs e)
        {
            if (_MouseDown)
            {
                if (Parent != null)
                {
                    int posY = 0;
                    int index = Parent.Items.IndexOf(this);
                    posY = index * Height + 2;
                    Rectangle rct = new Rectangle(e.ClipRectangle.X, posY, Parent.Width, Height);
                    e.Graphics.FillRectangle(Brushes.Orange, rct);
                }
            }
        }

        private void IndexedContextMenuCB_Click(object sender, EventArgs e)
        {
            Checked = !Checked;
        }

        /// <summary>
        /// Refresh makes the parent repaint at once, so Parent_Paint stops drawing the band.
        /// </summary>
        private void IndexedContextMenuCB_MouseLeave(object sender, EventArgs e)
        {
            _MouseDown = false;
            Parent.Refresh();

        }

        private void IndexedContextMenuCB_MouseEnter(object sender, EventArgs e)
        {
            _MouseDown = true;
            Parent.Refresh();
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

        private struct BlockText
        {
            internal string text;
            internal float sizeModife;
            internal StringAlignment positionModife;
        }
        /// <summary>
        /// Parsed segments of mainText in display order; empty until OnTextChanged runs.
        /// </summary>
        private BlockText[] _texts = new BlockText[0];
        private string normalText;
        private string mainText;
        /// <summary>
        /// Cached by CalculateSize and returned unchanged by GetPreferredSize.
        /// </summary>
        private Size preferedSize;
        private const string subStart = "<sub>";
        private const string subEnd = "</sub>";
        /// <summary>
        /// Width in pixels reserved at the left for the checkbox, added to every measured width.
        /// </summary>
        private int iconOffset = 25;

        public override Size GetPreferredSize(Size constrainingSize)
        {
            return preferedSize;
        }

        /// <summary>
        /// Height is twice the font size. Width is the sum of each block's measured width, rounded
        /// to int, plus a 2-pixel gap per block, then plus iconOffset; blocks measuring 40.3 and
        /// 12.6 give 42 + 15 + 25 = 82. It also assigns Size, so the item resizes on every call.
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
            size.Width += iconOffset;
            preferedSize = size;
            this.Size = preferedSize;
            return size;
        }



        protected override void OnPaint(PaintEventArgs e)
        {

            // Re-measured on every paint with the paint Graphics.
            preferedSize = CalculateSize(e.Graphics);

            Point point = this.ContentRectangle.Location;
            System.Windows.Forms.VisualStyles.CheckBoxState state = System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal;
            if (!this.Checked)
                state = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
            point.X += 4;
            point.Y += 2;
            CheckBoxRenderer.DrawCheckBox(e.Graphics, point, state);

            // Text starts iconOffset past the content edge: the +4 above plus 21 here.
            point.X += iconOffset - 4;



            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // Center and Right replace X outright, measuring from the item's full width, so the
            // checkbox offset is not kept for them.
            if (textHorisontalAlign == HorizontalAlignment.Center)
                point.X = (this.Size.Width - preferedSize.Width) / 2;
            else if (textHorisontalAlign == HorizontalAlignment.Right)
                point.X = this.Size.Width - preferedSize.Width;

            // Near puts Y at the whole leftover height and Center at half of it; Far leaves Y at
            // the checkbox's +2 offset.
            if (textVerticalAlign == StringAlignment.Center)
                point.Y = (this.Size.Height - preferedSize.Height) / 2;
            else if (textVerticalAlign == StringAlignment.Near)
                point.Y = (this.Size.Height - preferedSize.Height);

            for (int i = 0; i < _texts.Length; i++)
            {
                BlockText text = _texts[i];
                Font font = new Font(this.Font.Name, this.Font.Size * text.sizeModife, this.Font.Style);
                SizeF textMeasure = e.Graphics.MeasureString(text.text, font);
                int pointY = point.Y;

                // Subscript blocks drop by 0.55 of the base font size; 10pt gives
                // Convert.ToInt32(5.5) = 6 pixels.
                if (text.positionModife == StringAlignment.Far)
                {
                    pointY += Convert.ToInt32(Font.Size * 0.55f);
                }

                e.Graphics.DrawString(text.text, font, new SolidBrush(this.ForeColor), point.X, pointY);
                // Advances by the measured width only; unlike CalculateSize, no 2-pixel gap is
                // added.
                point.X += Convert.ToInt32(textMeasure.Width);

            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            string text = mainText;
            normalText = mainText.Replace(subEnd, "").Replace(subStart, "");
            List<BlockText> list = new List<BlockText>();


            // Each pass takes a normal segment up to <sub>, then a subscript segment up to </sub>;
            // a missing tag makes the rest one final segment. "H<sub>2</sub>O" yields "H" (Near,
            // 1.0), "2" (Far, 0.95) and "O" (Center, 1.0).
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
                    // OnPaint shifts only Far blocks, so Center draws like Near.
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
                    // An unclosed <sub> turns all remaining text into subscript.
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
