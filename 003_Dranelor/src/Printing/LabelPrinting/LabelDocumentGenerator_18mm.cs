/*
 * Lays out 18 mm tape labels with a 4-point font, one label per page: GenerateLabel draws the icon
 * and then only the first text line. When IsBarcode is set, a rotated copy of the icon is fitted
 * to the left half of the printable area and centred vertically, and the text runs vertically at a
 * fixed offset. Otherwise the unrotated icon is fitted to the whole area and the text follows
 * below it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace Dranelor.Printing.LabelPrinting
{
    public class LabelDocumentGenerator_18mm : LabelDocumentGenerator
    {
        public LabelDocumentGenerator_18mm(bool IsBarcode)
            : base(IsBarcode)
        {
            _defaultMargins = new Margins(5, 5, 3, 5);
            if (IsBarcode)
            {
                // GenerateDocument stretches the height by 1.75 before printing, so 71 becomes 124
                // and 50 becomes 87, in hundredths of an inch.
                _defaultPaperSize = new PaperSize("Custom", 61, 71);
            }
            else
            {
                _defaultPaperSize = new PaperSize("Custom", 61, 50);
            }
            _defaultPaperSize.RawKind = 256;
            _isLandscape = false;
            _isBarcode = IsBarcode;
            font = new Font("Lucida Console", 4);
        }

        protected override RectangleF GetImageRectangle(Rectangle bounds, int imageWidth, int imageHeight, PointF point)
        {
            // The scale is the smaller of the width factor and the height factor, with the height
            // allowed 90% of the bounds. For bounds 60 by 80 and a 30 by 90 image, the height
            // budget is 72, the factors are 2 and 0.8, and the result is 24 by 72.
            int printableHeight = (int)(bounds.Height * 0.9);
            int printableWidth = bounds.Width;
            double widthFactor = (double)printableWidth / (double)imageWidth;
            double heightFactor = (double)printableHeight / (double)imageHeight;
            double scaleFactor = Math.Min(widthFactor, heightFactor);
            int scaledWidth = (int)(imageWidth * scaleFactor);
            int scaledHeight = (int)(imageHeight * scaleFactor);
            RectangleF result = new RectangleF();
            // The left edge comes from the bounds and the top from point.Y, truncated. The scaled
            // sizes are truncated as well, so the result can be up to a unit short of the exact
            // fit.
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
                        // Rotate90FlipNone turns the copy clockwise, so a wide barcode becomes
                        // tall and narrow before it is fitted into half the area's width.
                        temp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        PointF scalingPoint = currentPosition;
                        iconRect = GetImageRectangle(new Rectangle(printableArea.X, printableArea.Y, printableArea.Width / 2, printableArea.Height), temp.Width, temp.Height, scalingPoint);
                        // Integer halving of the area height: an area 81 high gives 40; with an
                        // icon 50 high, Y is 40 - 25 = 15, measured from zero.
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
                            // The vertical text starts 30 right and 5 down from the area's corner
                            // and reads from top to bottom.
                            currentPosition = new PointF(currentPosition.X + 30, currentPosition.Y + 5);
                            StringFormat str = new StringFormat(StringFormatFlags.DirectionVertical);

                            g.DrawString(s, font, brush, currentPosition.X, currentPosition.Y, str);
                        }
                        else
                        {
                            // The layout rectangle keeps the whole area's size while starting
                            // lower, so it reaches past the area's bottom by the icon's height.
                            currentPosition.Y += iconRect.Height;
                            g.DrawString(s, font, brush, new RectangleF(currentPosition, printableArea.Size), new StringFormat());
                        }
                    }
                }
            }
        }
    }
}
