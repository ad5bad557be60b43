using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraroRa.Wydruki
{
    /// <summary>
    /// Holds rich text (Rtf) and draws it onto a Graphics page by page. The text is laid out by
    /// GDI+ (Graphics.MeasureString/DrawString) in the control's font, so it works where no
    /// native rich-edit printing is available; RTF character formatting is not drawn.
    /// </summary>
    public class RichTextImager : RichTextBox
    {
        /// <summary>
        /// Draws (or with measureOnly only measures) the characters from charFrom up to charTo
        /// that fit into rect, breaking at words. Returns the index of the first character that
        /// did not fit (charTo when all fitted).
        /// </summary>
        public int Print(bool measureOnly, Graphics g, Rectangle rect, int charFrom, int charTo)
        {
            string text = Text;
            if (charTo > text.Length) charTo = text.Length;
            if (charFrom >= charTo || rect.Width <= 0 || rect.Height <= 0) return charTo;
            string part = text.Substring(charFrom, charTo - charFrom);
            using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
            {
                format.Trimming = StringTrimming.Word;
                format.FormatFlags |= StringFormatFlags.LineLimit;
                int charsFitted, linesFilled;
                g.MeasureString(part, Font, new SizeF(rect.Width, rect.Height), format, out charsFitted, out linesFilled);
                if (!measureOnly)
                    g.DrawString(part.Substring(0, charsFitted), Font, Brushes.Black, rect, format);
                return charFrom + charsFitted;
            }
        }

        /// <summary>
        /// Height the whole text needs at the given width.
        /// </summary>
        public float TotalHeight(Graphics g, int width)
        {
            using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
            {
                return g.MeasureString(Text, Font, width, format).Height;
            }
        }
    }
}
