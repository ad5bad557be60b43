/*
 * Follows the same pattern as the other QL adapters. Default is the only registered size, and
 * labels go through the 62 mm generator using the current barcode choice. Protocol printing builds
 * a Brother protocol document from the controller's protocol settings.
 */
using System.Drawing.Printing;
using System.Collections.Generic;

using Controler;

namespace Dranelor.Printing.LabelPrinting
{
    public class BrotherQL580N : LabelPrinter
    {
        public BrotherQL580N(Controler.Controler controler, SupportedPrinter printerModel, string printerName)
            : base(controler, printerModel, printerName)
        {
            _supportedPaperSizes.Add(SupportedPaperSize.Default);
        }
        #region public methods

        public override PrintDocument GenerateLabelsDocument(List<DeviceLabelData> labels, SupportedPaperSize paperSize)
        {
            // Any size other than Default leaves the switch and the method returns null, so
            // callers need a null check.
            switch(paperSize)
            {
                case SupportedPaperSize.Default:
                    LabelDocumentGenerator_62mm labelDocumentGenerator_24mm = new LabelDocumentGenerator_62mm(IsBarcodeSelected);
                    return labelDocumentGenerator_24mm.GenerateDocument(labels, _printerName);
            }
            return null;
        }
        /// <summary>
        /// Does not read paperSize. The settings object supplies both the document settings and the
        /// list of printable entries.
        /// </summary>
        public override PrintDocument GenerateProtocolDocument(SupportedPaperSize paperSize)
        {
            PrintSettings settings = PrintSettings.settingsForBrotherProtocols(_controler);
            BrotherExpertDefClass document = new BrotherExpertDefClass(_controler, settings, settings.PrintableList, _printerName);
            return document;
        }
        #endregion
    }
}
