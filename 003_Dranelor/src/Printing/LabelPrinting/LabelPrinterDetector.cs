/*
 * Lists installed printers and builds the LabelPrinter for a chosen one. The model is read from
 * substrings of the printer name. The matching subclass is then created by reflection, using the
 * model's enum name as its class name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dranelor.Printing.LabelPrinting
{
    public class LabelPrinterDetector
    {
        #region Private Methods
        private LabelPrinter.SupportedPrinter ParsePrinterModel(string printerInfo)
        {
            // The checks run in order and the first match wins; a name containing neither
            // substring yields Unknown.
            if (printerInfo.Contains("QL-720NW"))
            {
                return LabelPrinter.SupportedPrinter.BrotherQL720NW;
            }
            else if (printerInfo.Contains("PT-9700PC"))
            {
                return LabelPrinter.SupportedPrinter.BrotherPT9700PC;
            }
            else
            {
                return LabelPrinter.SupportedPrinter.Unknown;
            }
        }

        public LabelPrinter CreatePrinterObject(Controler.Controler controler, string printerInfo)
        {
            LabelPrinter.SupportedPrinter printerModel = ParsePrinterModel(printerInfo);
            if (printerModel == LabelPrinter.SupportedPrinter.Unknown)
            {
                // Callers get null for any printer name the parser does not recognise.
                return null;
            }
            else
            {
                // GetType returns null when no class of that exact name exists in this assembly,
                // and Activator.CreateInstance then throws. The full printer name is passed on as
                // the printer object's name.
                Type labelPrinterType = System.Reflection.Assembly.GetExecutingAssembly().GetType("Dranelor.Printing.LabelPrinting." + printerModel.ToString());
                object result = Activator.CreateInstance(labelPrinterType, new object[] { controler, printerModel, printerInfo });
                return (LabelPrinter)result;
            }
        }

        private bool IsPrinterSupported(string printerInfo)
        {
            // Accepts every name, so DetectAvailablePrinters returns all installed printers
            // unfiltered.
            return true;
        } 
        #endregion
        
        #region Public Methods
        public List<string> DetectAvailablePrinters()
        {
            List<string> printers = new List<string>();
            // Enumerated directly: Mono's InstalledPrinters has no CopyTo (NotImplementedException).
            foreach (string printerInfo in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                if (IsPrinterSupported(printerInfo))
                {
                    printers.Add(printerInfo);
                }
            }
            return printers;
        }
        #endregion
    }
}
