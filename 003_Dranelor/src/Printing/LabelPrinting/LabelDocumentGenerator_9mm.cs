/*
 * Lays out 9 mm tape labels in a 2-point font, one label per page: the icon is drawn first and the
 * first text line goes beneath it. In barcode mode the icon is rotated a quarter turn and fitted
 * to the whole printable area, without the half-width limit or vertical centring the wider tapes
 * use. The text is always horizontal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Dranelor.Printing.LabelPrinting
{
    public class LabelDocumentGenerator_9mm : LabelDocumentGenerator
    {
        public LabelDocumentGenerator_9mm(bool IsBarcode)
            : base(IsBarcode)
        {
            _defaultMargins = new Margins(3, 3, 3, 5);
            if (IsBarcode)
            {
                // After GenerateDocument multiplies the height by 1.75, these pages print 96 high
                // for barcodes and 35 for text, in hundredths of an inch.
                _defaultPaperSize = new PaperSize("Custom", 31, 55);
            }
            else
            {
                _defaultPaperSize = new PaperSize("Custom", 31, 20);
            }
            _defaultPaperSize.RawKind = 256;
            _isLandscape = false;
            _isBarcode = IsBarcode;
            font = new Font("Lucida Console", 2);

        }

        protected override RectangleF GetImageRectangle(Rectangle bounds, int imageWidth, int imageHeight, PointF point)
        {
            // Keeps the aspect ratio and uses the smaller of the full-width factor and the
            // 90%-height factor. Bounds 30 by 40 and a 10 by 60 image give factors 3 and 0.6, so
            // the icon becomes 6 by 36.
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
                        Image temp = Image.FromHbitmap(label.Icon.GetHbitmap());
                        temp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        PointF scalingPoint = currentPosition;
                        // The rotated icon is sized against the full printable area and keeps the
                        // area's top edge.
                        iconRect = GetImageRectangle(new Rectangle(printableArea.X, printableArea.Y, printableArea.Width, printableArea.Height), temp.Width, temp.Height, scalingPoint);
                        iconRect = GetImageRectangle(new Rectangle(printableArea.X, printableArea.Y, printableArea.Width, printableArea.Height), temp.Width, temp.Height, scalingPoint);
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
                        // In both modes the text is moved down by the icon's height. The layout
                        // rectangle keeps the full area size from that point.
                        currentPosition.Y += iconRect.Height;
                        g.DrawString(s, font, brush, new RectangleF(currentPosition, printableArea.Size), new StringFormat());
                    }
                }
            }
        }
    }
}
