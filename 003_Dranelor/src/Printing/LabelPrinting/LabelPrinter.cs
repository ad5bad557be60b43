/*
 * Abstract base for a supported label printer. It keeps the controller, model and printer name
 * given at construction and leaves building label and protocol documents to subclasses. Subclasses
 * also fill the initially empty list of paper sizes they handle.
 */
using System.Collections.Generic;
using System.Drawing.Printing;

namespace Dranelor.Printing.LabelPrinting
{
    public abstract class LabelPrinter
    {
        #region ENUMS
        /// <summary>
        /// The member names double as class names. LabelPrinterDetector creates a printer by
        /// looking up a type in this namespace named exactly like the member, so renaming one needs
        /// the matching class renamed.
        /// </summary>
        public enum SupportedPrinter
        {
            Unknown = 0,
            BrotherPT9700PC = 1,
            BrotherQL580N = 2,
            BrotherQL570 = 3,
            BrotherQL720NW = 4
        }

        public enum SupportedPaperSize
        {
            Default = 0,
            Width62mm = 1,
            Width36mm = 2,
            Width24mm = 3,
            Width18mm = 4,
            Width12mm = 5,
            Width9mm = 6
        }
        #endregion

        #region Fields
        protected Controler.Controler _controler;
        protected List<SupportedPaperSize> _supportedPaperSizes;
        protected SupportedPrinter _printerModel;
        protected string _printerName;
        #endregion

        #region Properties
        public bool IsBarcodeSelected
        {
            get; 
            set;
        }
        public List<SupportedPaperSize> SupportedPaperSizes
        {
            get { return _supportedPaperSizes; }
        }

        public SupportedPrinter PrinterModel
        {
            get { return _printerModel; }
        }

        public string PrinterName
        {
            get { return _printerName; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Subclasses need a public constructor with this same parameter order, because the
        /// detector creates them through Activator with these three arguments.
        /// </summary>
        public LabelPrinter(Controler.Controler controler, SupportedPrinter model, string printerName)
        {
            _controler = controler;
            _printerName = printerName;
            _printerModel = model;
            _supportedPaperSizes = new List<SupportedPaperSize>();
        }
        #endregion

        #region Public Methods
        public abstract PrintDocument GenerateLabelsDocument(List<DeviceLabelData> labels, SupportedPaperSize paperSize);
        public abstract PrintDocument GenerateProtocolDocument(SupportedPaperSize paperSize);
        #endregion
    }
}
