/*
 * Lays out 62 mm labels using one page size for both modes and the base 7-point font. Every text
 * line is stacked from the top of the printable area, and the icon is drawn under the last line.
 * The icon is sized by the base class's GetImageRectangle.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Dranelor.Printing.LabelPrinting
{
    public class LabelDocumentGenerator_62mm : LabelDocumentGenerator
    {
        public LabelDocumentGenerator_62mm(bool IsBarcode)
            : base(IsBarcode)
        {
            _defaultMargins = new Margins(10, 10, 5, 10);
            // The same size is used whether or not IsBarcode is set, and _isBarcode is not
            // assigned in this constructor.
            _defaultPaperSize = new PaperSize("Custom", 244, 150);
            _defaultPaperSize.RawKind = 256;
            _isLandscape = false;
        }

        protected override void GenerateLabel(DeviceLabelData label, PrintPageEventArgs e)
        {
            using (Graphics g = e.Graphics)
            {
                Rectangle printableArea = GetPrintableBounds(e, _isPreviewMode);
                PointF currentPosition = printableArea.Location;
                List<string> textLines = label.TextLines;

                //draw text
                foreach (string s in textLines)
                {
                    using (Brush brush = new SolidBrush(Color.Black))
                    {
                        SizeF size = g.MeasureString(s, font, printableArea.Width);
                        g.DrawString(s, font, brush, GetTextLineRectangle(currentPosition, printableArea), new StringFormat());
                        // Each line moves down by its measured height. MeasureString wraps at the
                        // area width, so a wrapped line pushes the next one down by several rows.
                        currentPosition = new PointF(currentPosition.X, currentPosition.Y + size.Height);
                    }
                }

                if (label.Icon != null)
                {
                    // The icon's top is wherever the text stopped, or the area's top if there are
                    // no lines.
                    g.DrawImage(label.Icon, GetImageRectangle(printableArea, label.Icon.Width, label.Icon.Height, currentPosition));
                }
            }
        }
    }
}
