/*
 * Prints RTF text across pages by remembering the index of the next character to print. Each Print
 * renders from that index into the space between StartPoint and the bottom margin. ResumePrint
 * simply calls Print again, so it continues where the previous call stopped.
 */
using System;

using System.Drawing;
using BraroRa.Wydruki;

namespace Dranelor.Printing
{
    class PrintableRTF:PrintableObject
    {

        RichTextImager rtf;
        /// <summary>
        /// Index where printing continues; e.g. with 1000 characters, a first page ending at 400
        /// stores 400, and the next call starts there.
        /// </summary>
        int lastPrintedChar=0;
        public PrintableRTF()
        {
            rtf = new RichTextImager();

        }

        public void setText(string rtfText)
        {
            rtf.Rtf = rtfText;
        }

        public override SizeF GetSize(RectangleF MarginBounds, PointF CurrentPoint)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override SizeF Print(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            SizeF size = new SizeF();
            int height = Convert.ToInt32(MarginBounds.Bottom - StartPoint.Y);
            // The value returned by rtf.Print becomes the next start index, and Finished turns
            // true once it reaches TextLength.
            lastPrintedChar = 
            rtf.Print(false, g, new Rectangle(Convert.ToInt32(StartPoint.X), Convert.ToInt32(StartPoint.Y), Convert.ToInt32(MarginBounds.Width), height), lastPrintedChar, rtf.TextLength);
            printingFinished = (lastPrintedChar == rtf.TextLength);
            if (lastPrintedChar < rtf.TextLength)
            {
                RichTextImager rti = new RichTextImager();
                string a = rtf.Text.Substring(0, lastPrintedChar).Trim();
                // While text remains, the height is measured on a copy whose RTF has the first
                // occurrence of the printed, trimmed text removed; the copy is disposed
                // afterwards.
                rti.Rtf = rtf.Rtf.Remove(
                    rtf.Rtf.IndexOf(a),a.Length);
                size.Height = (float)rti.TotalHeight(g, Convert.ToInt32(MarginBounds.Width));
                rti.Dispose();
            }
            else
            {
                size.Height = (float)rtf.TotalHeight(g, Convert.ToInt32(MarginBounds.Width));

            }
            size.Width = MarginBounds.Width;
            return size;
        }

        public override SizeF ResumePrint(Graphics g, PointF StartPoint, RectangleF MarginBounds)
        {
            SizeF size = new SizeF();


            size = Print(g, StartPoint, MarginBounds);
                printingFinished = (lastPrintedChar == rtf.TextLength);
                    return size;

        }

        #region PrintableObject Members


        public override void setFont(Font font)
        {
        }

        #endregion
    }
}
