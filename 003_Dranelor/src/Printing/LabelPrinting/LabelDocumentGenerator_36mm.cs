/*
 * Lays out 36 mm tape labels, one per page, drawing the icon and then only the first text line. No
 * font is set here, so the base class's 7-point Lucida Console applies. In barcode mode a rotated
 * copy of the icon goes into the left half of the printable area, vertically centred, and the text
 * is drawn vertically. Otherwise the icon spans the area's width and the text is placed under it
 * inside a rectangle that stops at the area's bottom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Dranelor.Printing.LabelPrinting
{
    public class LabelDocumentGenerator_36mm : LabelDocumentGenerator
    {
        public LabelDocumentGenerator_36mm(bool IsBarcode)
            : base(IsBarcode)
        {
            _defaultMargins = new Margins(8, 8, 5, 8);

            if (!IsBarcode)
            {
                _defaultPaperSize = new PaperSize("Custom", 122, 70);
            }
            else
            {
                // Barcode labels get a square size. After GenerateDocument's 1.75 stretch the page
                // is 213 high, against 122 for text labels.
                _defaultPaperSize = new PaperSize("Custom", 122, 122);
            }
            _isBarcode = IsBarcode;
            _defaultPaperSize.RawKind = 256;
            _isLandscape = false;
        }

        protected override RectangleF GetImageRectangle(Rectangle bounds, int imageWidth, int imageHeight, PointF point)
        {
            // Scaling uses the smaller of two factors, full width against 90% height. Bounds 120
            // by 100 and a 40 by 200 image give factors 3 and 0.45, so the icon becomes 18 by 90.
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
                        // The rotation works on a copy built from the icon's bitmap handle. A
                        // landscape barcode becomes portrait before it is fitted into half the
                        // area's width.
                        temp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        PointF scalingPoint = currentPosition;
                        iconRect = GetImageRectangle(new Rectangle(printableArea.X, printableArea.Y, printableArea.Width / 2, printableArea.Height), temp.Width, temp.Height, scalingPoint);
                        // Centring uses half of the area height, rounded down, minus half the icon
                        // height. For 110 and 60 that gives 55 - 30 = 25; the second call keeps
                        // the size and moves the icon to that Y.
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
                            // The text starts 60 right and 8 down from the area's corner, whatever
                            // the icon's size.
                            currentPosition = new PointF(currentPosition.X + 60, currentPosition.Y + 8);
                            StringFormat str =  new StringFormat(StringFormatFlags.DirectionVertical);
                            
                            g.DrawString(s, font, brush, currentPosition.X, currentPosition.Y, str);
                        }
                        else
                        {
                            currentPosition.Y += iconRect.Height; 
                            // GetTextLineRectangle limits the layout height to what remains down
                            // to the area's bottom, so text below it is clipped.
                            g.DrawString(s, font, brush, GetTextLineRectangle(currentPosition, printableArea), new StringFormat());
                        }
                    }
                }
            }
        }
    }
}
