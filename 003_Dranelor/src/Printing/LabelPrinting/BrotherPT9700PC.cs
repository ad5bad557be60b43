/*
 * Adapts the PT9700PC model to the shared LabelPrinter base. The constructor registers the tape
 * widths it offers. Label printing picks a generator for the chosen width and hands it the labels
 * and the printer name. Protocol printing builds a document from the Brother protocol settings.
 * Both methods return a PrintDocument for the caller to print, and neither prints anything itself.
 */
using System.Drawing.Printing;
using System.Collections.Generic;

using Controler;
using Model;


namespace Dranelor.Printing.LabelPrinting
{
    public class BrotherPT9700PC : LabelPrinter
    {
        #region Constructor + getters & setters

        public BrotherPT9700PC(Controler.Controler controler, SupportedPrinter printerModel, string printerName)
            : base(controler, printerModel, printerName)
        {
            // Adds the widths to the base class list from widest to narrowest. Default is not
            // added here, although GenerateLabelsDocument still accepts it.
            _supportedPaperSizes.Add(SupportedPaperSize.Width36mm);
            _supportedPaperSizes.Add(SupportedPaperSize.Width24mm);
            _supportedPaperSizes.Add(SupportedPaperSize.Width18mm);
            _supportedPaperSizes.Add(SupportedPaperSize.Width12mm);
            _supportedPaperSizes.Add(SupportedPaperSize.Width9mm);
        }

        #endregion

        #region public methods

        public override PrintDocument GenerateLabelsDocument(List<DeviceLabelData> labels, SupportedPaperSize paperSize)
        {
            LabelDocumentGenerator labelDocGen = null;

            // Each case creates a new generator set up with the base class barcode flag, so the
            // flag is read at the moment the document is generated. Default falls back to the 36
            // mm layout, the same as Width36mm. Any width not listed, such as 62 mm, returns null,
            // so callers must check the result.
            switch (paperSize)
            {
                case SupportedPaperSize.Default:
                    labelDocGen = new LabelDocumentGenerator_36mm(this.IsBarcodeSelected);
                    return labelDocGen.GenerateDocument(labels, _printerName);
                case SupportedPaperSize.Width24mm:
                    labelDocGen = new LabelDocumentGenerator_24mm(this.IsBarcodeSelected);
                    return labelDocGen.GenerateDocument(labels, _printerName);
                case SupportedPaperSize.Width18mm:
                    labelDocGen = new LabelDocumentGenerator_18mm(this.IsBarcodeSelected);
                    return labelDocGen.GenerateDocument(labels, _printerName);
                case SupportedPaperSize.Width12mm:
                    labelDocGen = new LabelDocumentGenerator_12mm(this.IsBarcodeSelected);
                    return labelDocGen.GenerateDocument(labels, _printerName);
                case SupportedPaperSize.Width9mm:
                    labelDocGen = new LabelDocumentGenerator_9mm(this.IsBarcodeSelected);
                    return labelDocGen.GenerateDocument(labels, _printerName);
                case SupportedPaperSize.Width36mm:
                    labelDocGen = new LabelDocumentGenerator_36mm(this.IsBarcodeSelected);
                    return labelDocGen.GenerateDocument(labels, _printerName);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Does not use paperSize. The layout comes entirely from the protocol settings and the
        /// PrintableList they expose.
        /// </summary>
        public override PrintDocument GenerateProtocolDocument(SupportedPaperSize paperSize)
        {
            PrintSettings settings = PrintSettings.settingsForBrotherProtocols(_controler);
            PT9700PCExpertDefClass document = new PT9700PCExpertDefClass(_controler, settings, settings.PrintableList, _printerName);
            return document;
        }

        #endregion

    }
}
