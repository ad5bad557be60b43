/*
 * Adapts the QL720NW to LabelPrinter. It accepts both Default and explicit 62 mm paper for labels
 * and gives its protocol document a fixed custom page size.
 */
using System.Drawing.Printing;
using System.Collections.Generic;

using Controler;

namespace Dranelor.Printing.LabelPrinting
{
    public class BrotherQL720NW : LabelPrinter
    {
        public BrotherQL720NW(Controler.Controler controler, SupportedPrinter printerModel, string printerName)
            : base(controler, printerModel, printerName)
        {
            _supportedPaperSizes.Add(SupportedPaperSize.Default);
            _supportedPaperSizes.Add(SupportedPaperSize.Width62mm);
        }

        public override PrintDocument GenerateLabelsDocument(List<DeviceLabelData> labels, SupportedPaperSize paperSize)
        {
            switch(paperSize)
            {
                // Default and Width62mm share one case, so both produce the same 62 mm label
                // document. Other sizes return null.
                case SupportedPaperSize.Default:
                case SupportedPaperSize.Width62mm:
                    LabelDocumentGenerator_62mm labelDocumentGenerator_24mm = new LabelDocumentGenerator_62mm(IsBarcodeSelected);
                    return labelDocumentGenerator_24mm.GenerateDocument(labels, _printerName);
            }
            return null;
        }
        public override PrintDocument GenerateProtocolDocument(SupportedPaperSize paperSize)
        {
            // PaperSize dimensions are in hundredths of an inch, so this page is 2.44 × 5.00
            // inches, about 62 × 127 mm. It is passed to the document whatever paperSize is given.
            PaperSize tempSize = new PaperSize("Custom", 244, 500);
            PrintSettings settings = PrintSettings.settingsForBrotherProtocols(_controler);
            BrotherExpertDefClass document = new BrotherExpertDefClass(_controler, settings, settings.PrintableList,_printerName, tempSize);
            return document;
        }
    }
}
