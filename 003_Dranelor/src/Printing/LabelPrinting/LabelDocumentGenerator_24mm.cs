/*
 * Lays out 24 mm tape labels in a 5-point font, printing one label per page. The icon comes first,
 * then only the first text line. Barcode labels use a clockwise-rotated copy of the icon, scaled
 * into the left half of the printable area and centred top to bottom, with the text drawn
 * vertically beside it. Text labels get the icon at full area width and the text directly below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Dranelor.Printing.LabelPrinting
{
    public class LabelDocumentGenerator_24mm : LabelDocumentGenerator
    {
        public LabelDocumentGenerator_24mm(bool IsBarcode)
            : base(IsBarcode)
        {
            _defaultMargins = new Margins(8, 8, 5, 8);
            if (IsBarcode)
            {
                // These heights are multiplied by 1.75 in GenerateDocument, so the page printed is
                // 157 high for barcodes and 87 for text.
                _defaultPaperSize = new PaperSize("Custom", 82, 90);
            }
            else
            {
                _defaultPaperSize = new PaperSize("Custom", 82, 50);
            }
            _isBarcode = IsBarcode;
            _defaultPaperSize.RawKind = 256;
            _isLandscape = false;
            font = new Font("Lucida Console", 5);
        }

        protected override RectangleF GetImageRectangle(Rectangle bounds, int imageWidth, int imageHeight, PointF point)
        {
            // The image may fill the whole width but only 90% of the height, and the aspect ratio
            // is kept. Bounds 80 by 60 and a 160 by 20 image give factors 0.5 and 2.7, so the icon
            // becomes 80 by 10.
            int printableHeight = (int)(bounds.Height * 0.9);
            int printableWidth = bounds.Width;
            double widthFactor = (double)printableWidth / (double)imageWidth;
            double heightFactor = (double)printableHeight / (double)imageHeight;
            double scaleFactor = Math.Min(widthFactor, heightFactor);
            int scaledWidth = (int)(imageWidth * scaleFactor);
            int scaledHeight = (int)(imageHeight * scaleFactor);
            RectangleF result = new RectangleF();
            result = new RectangleF(bounds.X, (int)point.Y, scaledWidth, scaledHeight);
            return result;
        }

        protected override void GenerateLabel(DeviceLabelData label, PrintPageEventArgs e)
        {
            using (Graphics g = e.Graphics)
            {
                Rectangle printableArea = GetPrintableBounds(e, _isPreviewMode);
                RectangleF iconRect = new Rectangle();
                PointF currentPosition = printableArea.Location;
                List<string> textLines = label.TextLines;

                if (label.Icon != null)
                {
                    iconRect = GetImageRectangle(printableArea, label.Icon.Width, label.Icon.Height, currentPosition);
                    Bitmap iconToPrint = new Bitmap(label.Icon);
                    if (_isBarcode)
                    {
                        // temp is a separate Image built from a GDI bitmap handle, so rotating it
                        // leaves label.Icon as it is.
                        Image temp = Image.FromHbitmap(label.Icon.GetHbitmap());
                        temp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        PointF scalingPoint = currentPosition;
                        iconRect = GetImageRectangle(new Rectangle(printableArea.X, printableArea.Y, printableArea.Width / 2, printableArea.Height), temp.Width, temp.Height, scalingPoint);
                        // The centre line is half the area height minus half the scaled icon
                        // height, both from zero. For 70 and 44 that is 35 - 22 = 13; the
                        // recomputed rectangle keeps the size and takes this Y.
                        scalingPoint.Y = printableArea.Height / 2 - iconRect.Height / (float)2;
                        iconRect = GetImageRectangle(new Rectangle(printableArea.X, printableArea.Y, printableArea.Width / 2, printableArea.Height), temp.Width, temp.Height, scalingPoint);
                        iconToPrint = new Bitmap(temp);
                    }

                    g.DrawImage(iconToPrint, iconRect);
                }

                //draw text
                if (textLines != null && textLines.Count > 0)
                {
                    string s = textLines[0];
                    using (Brush brush = new SolidBrush(Color.Black))
                    {
                        SizeF size = g.MeasureString(s, font, printableArea.Width);
                        if (_isBarcode)
                        {
                            // The vertical text begins 50 right and 5 down from the area's corner,
                            // a fixed offset that does not follow the icon's scaled width.
                            currentPosition = new PointF(currentPosition.X + 50, currentPosition.Y + 5);
                            StringFormat str = new StringFormat(StringFormatFlags.DirectionVertical);

                            g.DrawString(s, font, brush, currentPosition.X, currentPosition.Y, str);
                        }
                        else
                        {
                            // The text is pushed down by the icon's height, which is 0 when there
                            // is no icon because iconRect starts empty.
                            currentPosition.Y += iconRect.Height;
                            g.DrawString(s, font, brush, new RectangleF(currentPosition, printableArea.Size), new StringFormat());
                        }
                    }
                }
            }
        }
    }
}
