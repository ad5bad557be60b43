/*
 * Lays out 12 mm tape labels, one per page. GenerateLabel runs for each page through the base
 * class and draws the icon, then only the first text line. In barcode mode the icon is turned a
 * quarter turn, fitted into the left half of the printable area and centred vertically, and the
 * text is written vertically beside it. Otherwise the icon fills the area's width and the text
 * sits underneath it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace Dranelor.Printing.LabelPrinting
{
    public class LabelDocumentGenerator_12mm : LabelDocumentGenerator
    {
        public LabelDocumentGenerator_12mm(bool IsBarcode)
            : base(IsBarcode)
        {
            _defaultMargins = new Margins(4, 4, 2, 4);
            if (IsBarcode)
            {
                // GenerateDocument builds the real page from this size with the height multiplied
                // by 1.75 and truncated, so the barcode page becomes 113 high and the text page
                // 52.
                _defaultPaperSize = new PaperSize("Custom", 41, 65);
            }
            else
            {
                _defaultPaperSize = new PaperSize("Custom", 41, 30);
            }
            _defaultPaperSize.RawKind = 256;
            _isLandscape = false;
            _isBarcode = IsBarcode;
            // Replaces the base class's 7-point font with a 3-point one.
            font = new Font("Lucida Console", 3);

        }

        protected override RectangleF GetImageRectangle(Rectangle bounds, int imageWidth, int imageHeight, PointF point)
        {
            // Fits the image into the full width and 90% of the height while keeping its aspect
            // ratio. For bounds 100 by 50 and a 200 by 40 image the factors are 0.5 and 1.125; the
            // smaller one, 0.5, gives 100 by 20.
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
                        // This first call only supplies the scaled height needed for centring.
                        // With an area 60 high and an icon 40 high, Y = 30 - 20 = 10, counted from
                        // zero rather than from the area's top. The second call then places the
                        // icon there at the same size.
                        iconRect = GetImageRectangle(new Rectangle(printableArea.X, printableArea.Y, printableArea.Width / 2, printableArea.Height), temp.Width, temp.Height, scalingPoint);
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
                            // The text starts at a fixed offset of 16 right and 3 down from the
                            // area's corner, whatever the icon's scaled width.
                            currentPosition = new PointF(currentPosition.X + 16, currentPosition.Y + 3); 
                            StringFormat str = new StringFormat(StringFormatFlags.DirectionVertical);

                            g.DrawString(s, font, brush, currentPosition.X, currentPosition.Y, str);
                        }
                        else
                        {
                            // The text begins right under the icon. Without an icon iconRect stays
                            // empty, so the text starts at the area's top.
                            currentPosition.Y += iconRect.Height;
                            g.DrawString(s, font, brush, new RectangleF(currentPosition, printableArea.Size), new StringFormat());
                        }
                    }
                }
            }
        }
    }
}
