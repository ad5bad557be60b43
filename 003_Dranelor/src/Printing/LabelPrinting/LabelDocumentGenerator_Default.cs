/*
 * Generic generator for printers without a tape-specific layout. It sets only the margins and
 * changes how printable bounds are found, while the base class keeps drawing the labels.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;

namespace Dranelor.Printing.LabelPrinting
{
    public class LabelDocumentGenerator_Default : LabelDocumentGenerator
    {
        public LabelDocumentGenerator_Default(bool IsBarcode)
            : base(IsBarcode)
        {
            _defaultMargins = new Margins(3, 3, 3, 3);
        }

        protected override Rectangle GetPrintableBounds(PrintPageEventArgs e, bool isPreview)
        {
            Rectangle result;
            Graphics g = e.Graphics;
            if (isPreview)
            {
                // Preview bounds come from the visible clip, shifted by the page's printable-area
                // offset.
                result = RectangleFtoRectangle(g.VisibleClipBounds);
                result.Location = new Point((int)(result.Location.X + e.PageSettings.PrintableArea.X), (int)(result.Location.Y + e.PageSettings.PrintableArea.Y));
            }
            else
            {
                result = new Rectangle(e.MarginBounds.X - 2, e.MarginBounds.Y - 3, (int)(e.PageSettings.PrintableArea.Width - 1), (int)(e.PageSettings.PrintableArea.Height - 1));
                // For one printer model, matched by a substring of its name, a landscape page gets
                // its width and height swapped.
                if (e.PageSettings.PrinterSettings.PrinterName.Contains("Brother PT-9700PC") && e.PageSettings.Landscape)
                {
                    result = new Rectangle(result.X, result.Y, result.Height, result.Width);
                }
            }

            return result;
        }

        protected override void OnBeginPrint(object sender, PrintEventArgs e)
        {
            _isPreviewMode = e.PrintAction == PrintAction.PrintToPreview;
        }

        /// <summary>
        /// Left empty, so the base class's landscape forcing does not run and the page orientation
        /// stays as configured.
        /// </summary>
        protected override void OnQueryPageSettings(object obj, QueryPageSettingsEventArgs e)
        {
        }
    }
}
