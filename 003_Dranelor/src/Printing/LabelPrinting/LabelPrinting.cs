/*
 * Holds the data for one label and the base code that turns a list of labels into a PrintDocument.
 * GenerateDocument stores the labels, builds the page from fields that subclass constructors
 * filled in, and wires the print events. The print system then raises BeginPrint once, which
 * records preview mode, and QueryPageSettings and PrintPage for each page. OnPrintPage hands one
 * label per page to GenerateLabel, which subclasses may override; GetPrintableBounds,
 * GetImageRectangle and GetTextLineRectangle supply the geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Dranelor.Printing.LabelPrinting
{
    public class DeviceLabelData
    {
        #region Private Fields
        private List<string> _textLines;
        private Bitmap _icon;
        #endregion

        #region Properties
        public List<string> TextLines
        {
            get { return _textLines; }
            set { _textLines = value; }
        }

        public Bitmap Icon
        {
            get { return _icon; }
            set { _icon = value; }
        } 
        #endregion
    
        #region Constructor
        public DeviceLabelData()
        {
            // A new label starts with an empty list rather than null, though the setter can still
            // replace it with null.
            _textLines = new List<string>();
        }
        #endregion
    }

    public abstract class LabelDocumentGenerator
    {
        #region Private Fields
        /// <summary>
        /// These carry state between PrintPage events: the list set by GenerateDocument and the
        /// index of the next label to print.
        /// </summary>
        private List<DeviceLabelData> _labels;
        private int _currentPage;
        #endregion

        #region Protected Fields
        protected bool _isPreviewMode;
        protected Margins _defaultMargins;
        protected PaperSize _defaultPaperSize;
        protected bool _isLandscape = false;
        protected Font font = new Font("Lucida Console", 7);
        protected bool _isBarcode = false;
        #endregion

        #region Constructor
        public LabelDocumentGenerator(bool IsBarcode)
        {

        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Resets the page index and returns a document whose events all call back into this
        /// instance. A second call replaces _labels for every document this generator has produced.
        /// </summary>
        public PrintDocument GenerateDocument(List<DeviceLabelData> labels, string printerName)
        {
            _labels = labels;
            _currentPage = 0;
            PrintDocument result = new PrintDocument();
            result.PrinterSettings.PrinterName = printerName;
            result.DefaultPageSettings.Margins = _defaultMargins;
            // Only the page height is changed, multiplied by 1.75 and truncated: 50 becomes 87 and
            // 65 becomes 113; the width is kept.
            PaperSize paperSize = new PaperSize(_defaultPaperSize.PaperName, _defaultPaperSize.Width, (int)(_defaultPaperSize.Height * 1.75));
            paperSize.RawKind = 256;
            result.DefaultPageSettings.PaperSize = paperSize;
            result.BeginPrint += new PrintEventHandler(OnBeginPrint);
            result.PrintPage += new PrintPageEventHandler(OnPrintPage);
            result.QueryPageSettings += new QueryPageSettingsEventHandler(OnQueryPageSettings);
            return result;
        }
        #endregion

        #region Protected Methods
        protected virtual void OnQueryPageSettings(object obj, QueryPageSettingsEventArgs e)
        {
            // Orientation is forced to _isLandscape only when the printer reports a non-zero
            // landscape angle; otherwise the page settings are left alone.
            if (e.PageSettings.PrinterSettings.LandscapeAngle != 0)//for Brother
            {
                e.PageSettings.Landscape = _isLandscape;
            }
        }
        
        protected virtual void OnBeginPrint(object sender, PrintEventArgs e)
        {
            _isPreviewMode = e.PrintAction == PrintAction.PrintToPreview;
        }

        protected virtual void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            // Prints the label at _currentPage and requests another page while labels remain.
            // After the last label the index returns to 0, so the same document can be printed
            // again, for example after a preview. Any exception is caught and ignored, including
            // an out-of-range index from an empty list, and the job then ends because HasMorePages
            // stays false.
            try
            {
                GenerateLabel(_labels[_currentPage], e);
                _currentPage++;
                if (_currentPage < _labels.Count)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    _currentPage = 0;
                }
            }
            catch (Exception){ }
        }

        /// <summary>
        /// Draws the icon at the top of the area. When _isBarcode is false it draws only the first
        /// text line; otherwise it draws every line, each below the previous by its measured
        /// height.
        /// </summary>
        protected virtual void GenerateLabel(DeviceLabelData label, PrintPageEventArgs e)
        {
            using (Graphics g = e.Graphics)
            {
                Rectangle printableArea = GetPrintableBounds(e, _isPreviewMode);
                PointF currentPosition = printableArea.Location;
                List<string> textLines = label.TextLines;


                RectangleF iconRect = new RectangleF();



                if (label.Icon != null)
                {
                    iconRect = GetImageRectangle(printableArea, label.Icon.Width, label.Icon.Height, currentPosition);
                    g.DrawImage(label.Icon, iconRect);
                }
                //draw text
                if (!_isBarcode && textLines != null && textLines.Count > 0)
                {
                    string s = textLines[0];
                    using (Brush brush = new SolidBrush(Color.Black))
                    {
                        SizeF size = g.MeasureString(s, font, printableArea.Width);
                        // This sets an absolute Y rather than an offset from the area's top: a
                        // 40-high icon puts the text at Y = 45.
                        currentPosition.Y = iconRect.Height + 5;

                        g.DrawString(s, font, brush, GetTextLineRectangle(currentPosition, printableArea), new StringFormat());
                        
                    }
                }
                else if (textLines != null)
                {
                    using (Brush brush = new SolidBrush(Color.Black))
                    {
                        currentPosition.Y += iconRect.Height;
                        foreach (string s in textLines)
                        {
                            SizeF size = g.MeasureString(s, font, printableArea.Width); 
                            g.DrawString(s, font, brush, GetTextLineRectangle(currentPosition, printableArea), new StringFormat());
                            currentPosition = new PointF(currentPosition.X, currentPosition.Y + size.Height);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Text gets the area's full width and the height left down to the area's bottom. Point
        /// (10, 30) in an area whose bottom is 105 gives a rectangle 75 high, and text beyond it is
        /// clipped.
        /// </summary>
        protected virtual RectangleF GetTextLineRectangle(PointF point, Rectangle r)
        {
            RectangleF result = new RectangleF(point.X, point.Y, r.Width, r.Bottom - point.Y);
            return result;
        }

        protected virtual RectangleF GetImageRectangle(Rectangle bounds, int imageWidth, int imageHeight, PointF point)
        {
            // Scales the image to 80% of the bounds height, then rescales it to the full width if
            // it came out too wide. Bounds 200 by 100 and a 400 by 50 image give factor 1.6 and
            // width 640, so the factor becomes 0.5 and the result is 200 by 25.
            int printableHeight = (int)(bounds.Height * 0.8);
            int printableWidth = (int)(bounds.Width); 
            double factor = (double)printableHeight / (double)imageHeight;
            int scaledWidth = (int)(imageWidth * factor);
            int scaledHeight = (int)(imageHeight * factor);
            if (scaledHeight > printableHeight)
            {
                factor = (double)printableWidth / (double)imageWidth;
                scaledWidth = Convert.ToInt32(factor * imageWidth);
                scaledHeight = Convert.ToInt32(factor * imageHeight);
            }
            else if (scaledWidth > printableWidth)
            {
                factor = (double)printableWidth / (double)imageWidth;
                scaledWidth = printableWidth;
                scaledHeight = Convert.ToInt32(factor * imageHeight);
                // This width-limited case also sets _isBarcode, which the base GenerateLabel reads
                // next and which makes it draw every text line instead of only the first.
                _isBarcode = true;
            }
            RectangleF result = new RectangleF(bounds.X, (int)point.Y, scaledWidth, scaledHeight);
            return result;
        }

        /// <summary>
        /// This variant sits at the bounds' top-left and caps the width at three sevenths of the
        /// bounds. For 140 by 100 bounds and a 100 by 50 image, a height of 80 would need width
        /// 160, so the width becomes 60 and the height 30.
        /// </summary>
        protected virtual RectangleF GetImageRectangle(Rectangle bounds, int imageWidth, int imageHeight)
        {
            int printableHeight = (int)(bounds.Height * 0.8);
            int printableWidth = 3 * bounds.Width / 7;
            double factor = (double)printableHeight / (double)imageHeight;
            int scaledWidth = (int)(imageWidth * factor);
            int scaledHeight = printableHeight;
            if (scaledWidth > printableWidth)
            {
                factor = (double)printableWidth / (double)imageWidth;
                scaledWidth = printableWidth;
                scaledHeight = (int)(imageHeight * factor);
            }
            RectangleF result = new RectangleF(bounds.X, bounds.Y, scaledWidth, scaledHeight);
            return result;
        }

        /// <summary>
        /// In preview the margin bounds are used as they are. For printing, the origin moves 2 left
        /// and 3 up, and the size is the page's printable area minus 1 each way.
        /// </summary>
        protected virtual Rectangle GetPrintableBounds(PrintPageEventArgs e, bool isPreview)
        {
            Rectangle result;
            Graphics g = e.Graphics;
            if (isPreview)
            {
                result = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, e.MarginBounds.Width, e.MarginBounds.Height);
            }
            else
            {
                result = new Rectangle(e.MarginBounds.X - 2, e.MarginBounds.Y - 3, (int)(e.PageSettings.PrintableArea.Width - 1), (int)(e.PageSettings.PrintableArea.Height - 1));
            }

            return result;
        } 
        #endregion

        #region Helpers
        /// <summary>
        /// Each value is cast to int, which truncates toward zero, so 3.9 becomes 3 and -1.5
        /// becomes -1.
        /// </summary>
        protected Rectangle RectangleFtoRectangle(RectangleF rectangleF)
        {
            return new Rectangle((int)rectangleF.X, (int)rectangleF.Y, (int)rectangleF.Width, (int)rectangleF.Height);
        } 
        #endregion
    }
}
