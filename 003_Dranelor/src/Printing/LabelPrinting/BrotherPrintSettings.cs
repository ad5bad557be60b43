/*
 * Shows a dialog for choosing a detected label printer and one of its paper sizes, then previewing
 * either device labels or protocols built by that printer object. OnFormLoad and the printer
 * combo's change handler create _selectedPrinter and fill the paper-size combo from it, and the
 * print, preview and label-building code reads that shared state afterwards. The QR/barcode radio
 * buttons steer both the label images built in RetrieveDeviceLabelData and a direct-print path
 * that sends one job per tree node through Pd_PrintPage. A separate button opens an .lbx template
 * in BrotherTemplatePrinting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Controler;
using Model.Obiekty;
using Model.Pomocnicze;
using Dranelor.Properties;

namespace Dranelor.Printing.LabelPrinting
{
    /// <summary>
    /// Dialog ułatwiający wydruk danych na drukarce Brothera
    /// </summary>
    public partial class BrotherPrintSettings : KryptonForm
    {
        /// <summary>
        /// Printer object for the name selected in availablePrintersComboBox. It is set on form
        /// load and on each selection change, and stays null when no printer is detected or
        /// CreatePrinterObject returns null. The label and protocol actions need it to be set.
        /// </summary>
        private LabelPrinter _selectedPrinter;
        private Controler.Controler _controler;

        public BrotherPrintSettings(Controler.Controler controler)
        {
            _controler = controler;
            // Controls must exist before LoadLang walks this.Controls to apply translations.
            InitializeComponent();
            _controler.LoadLang(this.Controls, true, this.Name);

            // These assignments run after LoadLang, so these two texts replace whatever LoadLang
            // set for the form title and the template button.
            this.Text = _controler.readString("BrotherPrintSettings", "formTitleText", "Print options");
            btnLoadTemplateFile.Text = _controler.readString("BrotherTemplatePrinting", "TemplateButton", "Load from template");
        }

        /// <summary>
        /// PrintPage handler for the direct-print path. The text to encode comes from the sender's
        /// DocumentName, which kryptonButton2_Click sets for each node before calling Print.
        /// </summary>
        private void Pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                System.Drawing.Bitmap image;
                var docName = "";

                docName = (sender as PrintDocument).DocumentName;
                // The QR image is stretched into a rectangle 15 units down and 50 units shorter
                // than the image. For example, a 200x200 QR image is drawn into (0, 15, 200, 150),
                // so it is squeezed vertically.
                if (printQRCodeRadioButton.Checked)
                {
                    image = (Bitmap)BarcodeGenerator.GenerateQRCode(docName.ToString());
                    System.Drawing.Image drawImage = image;
                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(
                    0,
                    15,
                    image.Width,
                    image.Height - 50);
                    using (System.Drawing.Font drawFont = new System.Drawing.Font("Computer Modern", 10))
                    {
                        e.Graphics.DrawImage(drawImage, rect);
                    }
                }
                else
                {
                    docName = (sender as PrintDocument).DocumentName;
                    image = (Bitmap)BarcodeGenerator.GenerateBarcode(docName.ToString());
                    System.Drawing.Image drawImage = image;
                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(
                    0,
                    15,
                    image.Width,
                    image.Height - 50);


                    using (System.Drawing.Font drawFont = new System.Drawing.Font("Computer Modern", 10))
                    {
                        // The barcode is drawn at its own size with its top-left corner at (10,
                        // 10).
                        e.Graphics.DrawImage(drawImage, 10, 10);
                    }
                }

            }
            catch (Exception er)
            {
            }
        }

        /// <summary>
        /// Sprawdza, czy zainstalowana jest jakakolwiek drukarka marki Brother
        /// </summary>
        /// <returns>true jeśli istnieje zainstalowana drukarka marki Brother, w przeciwnym razie false</returns>
        public static bool IsAnyBrotherPrinterInstalled()
        {
            // Reports true exactly when the detector returns at least one printer name.
            LabelPrinterDetector detector = new LabelPrinterDetector();
            List<string> availablePrinters = detector.DetectAvailablePrinters();

            if (availablePrinters.Count == 0)
                return false;
            else return true;
        }

        public static void ShowForm(KryptonForm parent, Controler.Controler controler)
        {
            BrotherPrintSettings dialog = new BrotherPrintSettings(controler);
            // The dialog is modal and owned by parent, so the call returns only after the dialog
            // closes.
            dialog.ShowDialog(parent);
        }

        private void OnPrintLabelsButtonClick(object sender, EventArgs e)
        {
            PrintLabels();
        }

        private void OnPrintProtocolsButtonClick(object sender, EventArgs e)
        {
            PrintProtocols();
        }

        /// <summary>
        /// Collects children of the current node in a fixed order: Device, Object, Machine.
        /// Label order follows this list. A null result for a type is treated
        /// as empty.
        /// </summary>
        private List<itemNode> PrepareList()
        {
            List<itemNode> device = _controler.getAllChilds(_controler.CurrentNode, itemNode.NodeType.Device);
            if (device == null)
            {
                device = new List<itemNode>();
            }

            List<itemNode> objList = _controler.getAllChilds(_controler.CurrentNode, itemNode.NodeType.Object);
            // Object and Machine children are appended only when their lookup returns a non-empty
            // list, after the Device children.
            if (objList != null && objList.Count > 0)
            {
                device.AddRange(objList);
            }

            objList = _controler.getAllChilds(_controler.CurrentNode, itemNode.NodeType.Machine);
            if (objList != null && objList.Count > 0)
            {
                device.AddRange(objList);
            }

            return device;
        }


        private List<DeviceLabelData> RetrieveDeviceLabelData()
        {
            List<DeviceLabelData> deviceLabels = new List<DeviceLabelData>();
            string measurementDate = _controler.readString("BrotherPrintSettings", "measurementDate", "measurementDate: ");
            string nextMeasurement = _controler.readString("BrotherPrintSettings", "nextMeasurement", "nextMeasurement: ");
            string userNameText = _controler.readString("BrotherPrintSettings", "userName", "userName: ");
            string userName = Registration.UserName;
            string esterVal = _controler.readString("BrotherPrintSettings", "evaluation", "evaluation: ");

            string barcodeString = string.Empty;


            List<itemNode> nodes;
            // A Device node gets a label only for itself. Any other node gets labels for its
            // Device, Object and Machine children, in the order PrepareList gives.
            if (_controler.CurrentNode.type == itemNode.NodeType.Device)
            {
                nodes = new List<itemNode>();
                nodes.Add(_controler.CurrentNode);
            }
            else
            {
                nodes = PrepareList();
            }



            // Each node yields at most one DeviceLabelData. A node whose processing throws is left
            // out, and the loop goes on with the rest.
            foreach (itemNode temp in nodes)
            {
                try
                {
                    DeviceLabelData deviceLabelData = new DeviceLabelData();
                    string lastMeasurementDateValue;
                    string nextMeasurementDateVal;
                    string estimationVal;

                    Test t = _controler.getLastTestForNode(temp);


                    // Every label starts with the node's TRE_ShortName as its Id line, whether or
                    // not a test exists.
                    deviceLabelData.TextLines.Add("Id: " + temp.getTextValue(itemNode.TREEFILED.TRE_ShortName));


                    if (t != null)
                    {
                        lastMeasurementDateValue = t.Date.ToShortDateString();
                        int monthOffset = _controler.getTestOffset(temp);
                        // The next date is the last test date moved forward by the node's month
                        // offset, with the offset in parentheses. For example, an offset of 12
                        // gives the same day one year later followed by " (12)".
                        nextMeasurementDateVal = t.Date.AddMonths(monthOffset).ToShortDateString() + " (" + monthOffset + ")";

                        deviceLabelData.TextLines.Add(nextMeasurement);
                        deviceLabelData.TextLines.Add(nextMeasurementDateVal);
                    }
                    else
                    {
                        lastMeasurementDateValue = "---";
                        nextMeasurementDateVal = "---";
                    }

                    // Only FAIL adds lines to the label: the last measurement date and
                    // the evaluation text. Other evaluated results set estimationVal but print
                    // nothing extra.
                    if (t != null && t.Evaluate != Model.DostawcyDanych.Settings.Evaluate.SKIP)
                    {
                        // The translation key is "eval" plus the enum's numeric value, and the
                        // enum name is the fallback text.
                        estimationVal = _controler.readString("Evaluate", "eval" + ((int)t.Evaluate), t.Evaluate.ToString());

                        if (t.Evaluate == Model.DostawcyDanych.Settings.Evaluate.FAIL)
                        {
                            deviceLabelData.TextLines.Add(measurementDate + " " + lastMeasurementDateValue);
                            deviceLabelData.TextLines.Add(esterVal + " " + estimationVal);
                        }
                    }
                    else
                    {
                        estimationVal = "---";
                    }

                    // Ustawiamy wartość barcode'a zgodnie z danymi z drzewa
                    var objText = "";
                    // CurrentCustomer is dereferenced for every node, so a customer must be
                    // selected before labels are built.
                    var child = _controler.CurrentCustomer;
                    objText += child.ShortName + ";" + child.Name + ";" + temp.ShortName + ";" + temp.Name;
                    if (objText == null)
                    {
                        objText = temp.getTextValue(itemNode.TREEFILED.TRE_Value3);

                    }
                    else
                    {
                        objText = temp.getTextValue(itemNode.TREEFILED.TRE_ShortName);

                    }

                    System.Drawing.Bitmap image;
                    // Before this choice, objText already holds the node's TRE_ShortName text, so
                    // the QR code and the barcode encode the same value here. The printer's
                    // IsBarcodeSelected flag is set to match, and the value from the last node
                    // processed stays in effect for GenerateLabelsDocument.
                    if (printQRCodeRadioButton.Checked)
                    {
                        image = (Bitmap)BarcodeGenerator.GenerateQRCode(objText.ToString());
                        _selectedPrinter.IsBarcodeSelected = false;
                    }
                    else
                    {
                        objText = temp.getTextValue(itemNode.TREEFILED.TRE_ShortName);
                        image = (Bitmap)BarcodeGenerator.GenerateBarcode(objText.ToString());
                        _selectedPrinter.IsBarcodeSelected = true;
                    }

                    deviceLabelData.Icon = image;



                    deviceLabels.Add(deviceLabelData);
                }
                catch (Exception)
                {
                }
            }
            return deviceLabels;

        }

        private void PrintLabels()
        {
            // Registration is awaited before the label data is built.
            _controler.waitForRegistration();
            List<DeviceLabelData> deviceLabels = RetrieveDeviceLabelData();
            // SelectedValue is the dictionary Key bound in OnFormLoad, so it casts to
            // SupportedPaperSize.
            PrintDocument doc = _selectedPrinter.GenerateLabelsDocument(deviceLabels, (LabelPrinter.SupportedPaperSize)this.supportedPaperSizesComboBox.SelectedValue);
            PrintPreviewDialog ppd = new PrintPreviewDialog();
            ppd.Document = doc;
            ppd.WindowState = FormWindowState.Maximized;
            // The preview runs modally without an owner, unlike the protocol preview, which is
            // owned by this dialog.
            ppd.ShowDialog();
        }

        private void PrintProtocols()
        {
            _controler.waitForRegistration();
            PrintPreviewDialog ppd = new PrintPreviewDialog();
            // Protocols depend only on the selected printer and paper size, not on the current
            // node.
            ppd.Document = _selectedPrinter.GenerateProtocolDocument((LabelPrinter.SupportedPaperSize)this.supportedPaperSizesComboBox.SelectedValue);
            ppd.WindowState = FormWindowState.Maximized;
            ppd.ShowDialog(this);
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            LabelPrinterDetector detector = new LabelPrinterDetector();
            List<string> availablePrinters = detector.DetectAvailablePrinters();

            // The printer names become the combo items, and the first one is selected explicitly
            // below.
            this.availablePrintersComboBox.DataSource = availablePrinters;

            if (availablePrintersComboBox.Items != null && availablePrintersComboBox.Items.Count > 0)
            {
                availablePrintersComboBox.SelectedItem = availablePrintersComboBox.Items[0];
                _selectedPrinter = detector.CreatePrinterObject(_controler, (string)this.availablePrintersComboBox.SelectedValue);

                if (_selectedPrinter != null)
                {
                    // Each supported size maps to its translated name, looked up under "paperSize"
                    // plus the enum name with the enum name as fallback. SupportedPaperSizes must
                    // not repeat a size, since Dictionary.Add throws on a duplicate key.
                    Dictionary<LabelPrinter.SupportedPaperSize, string> sizes = new Dictionary<LabelPrinter.SupportedPaperSize, string>();
                    foreach (LabelPrinter.SupportedPaperSize paperSize in _selectedPrinter.SupportedPaperSizes)
                    {
                        string paperSizeTranslation = _controler.readString("BrotherPrintSettings", "paperSize" + paperSize.ToString(), paperSize.ToString());
                        sizes.Add(paperSize, paperSizeTranslation);
                    }
                    // A BindingSource over a dictionary lists KeyValuePair items, so "Key" becomes
                    // the SelectedValue and "Value" the text shown.
                    supportedPaperSizesComboBox.DisplayMember = "Value";
                    supportedPaperSizesComboBox.ValueMember = "Key";
                    supportedPaperSizesComboBox.DataSource = new BindingSource(sizes, null);

                    if (supportedPaperSizesComboBox.Items != null && supportedPaperSizesComboBox.Items.Count > 0)
                    {
                        supportedPaperSizesComboBox.SelectedItem = supportedPaperSizesComboBox.Items[0];
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds _selectedPrinter and the paper-size list for the newly chosen printer name.
        /// Unlike OnFormLoad, this handler does not pick the first paper size explicitly.
        /// </summary>
        private void availablePrintersComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            LabelPrinterDetector detector = new LabelPrinterDetector();
            _selectedPrinter = detector.CreatePrinterObject(_controler, (string)this.availablePrintersComboBox.SelectedValue);
            if (_selectedPrinter != null)
            {
                Dictionary<LabelPrinter.SupportedPaperSize, string> sizes = new Dictionary<LabelPrinter.SupportedPaperSize, string>();
                foreach (LabelPrinter.SupportedPaperSize paperSize in _selectedPrinter.SupportedPaperSizes)
                {
                    string paperSizeTranslation = _controler.readString("BrotherPrintSettings", "paperSize" + paperSize.ToString(), paperSize.ToString());
                    sizes.Add(paperSize, paperSizeTranslation);
                }
                supportedPaperSizesComboBox.DisplayMember = "Value";
                supportedPaperSizesComboBox.ValueMember = "Key";
                supportedPaperSizesComboBox.DataSource = new BindingSource(sizes, null);
            }
        }

        private void btnLoadTemplateFile_Click(object sender, EventArgs e)
        {

            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Brother template .lbx|*.lbx";


            DialogResult result = openFileDialog.ShowDialog(); // Show the dialog.
            if (result == DialogResult.OK) // Test result.
            {
                // The settings dialog stays disabled while the template dialog is open and is
                // enabled again when that dialog closes.
                this.Enabled = false;
                BrotherTemplatePrinting brotherTemplatePrinting = new BrotherTemplatePrinting(_controler, openFileDialog.FileName);
                brotherTemplatePrinting.StartPosition = FormStartPosition.CenterParent;
                result = brotherTemplatePrinting.ShowDialog(this);
                this.Enabled = true;
            }
        }

        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            // Shows the translated hint text for template printing.
            KryptonMessageBox.Show(this, _controler.readString("BrotherTemplatePrinting", "Hint", "Hint"), "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Prints each node directly as a separate print job. The standard print dialog and
        /// page-setup dialog run first, and the printer settings from the print dialog are given to
        /// a PrintDocument whose PrintPage is Pd_PrintPage.
        /// </summary>
        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            try
            {
                PrinterSettings prtset = new PrinterSettings();
                PageSettings temp = new PageSettings();
                PrintDialog pd = new PrintDialog();
                PrintDocument pdoc = new PrintDocument();


                pd.PrinterSettings = prtset;
                pd.ShowDialog();
                prtset = pd.PrinterSettings;
                PageSetupDialog psd = new PageSetupDialog();
                psd.Document = new PrintDocument();
                psd.PrinterSettings = prtset;
                if (temp != null)
                {
                    psd.PageSettings = temp;
                }
                psd.ShowDialog();
                temp = psd.PageSettings;
                pdoc = new PrintDocument();
                pdoc.PrintPage += new PrintPageEventHandler(Pd_PrintPage);
                pd.Document = pdoc;
                pd.PrinterSettings = prtset;

                string n = "";

                // Node selection follows the same rule as RetrieveDeviceLabelData: a Device node
                // alone, or else the children from PrepareList.
                List<itemNode> nodes;
                if (_controler.CurrentNode.type == itemNode.NodeType.Device)
                {
                    nodes = new List<itemNode>();
                    nodes.Add(_controler.CurrentNode);
                }
                else
                {
                    nodes = PrepareList();
                }



                pdoc.PrinterSettings = pd.PrinterSettings;
                foreach (itemNode temp1 in nodes)
                {
                    try
                    {
                        if (printQRCodeRadioButton.Checked)
                        {
                            var child = _controler.CurrentCustomer;
                            // The QR payload is the customer's short name and name followed by the
                            // node's ShortName and Name, separated by semicolons. For example, it
                            // may look like "C1;Customer;D7;Drill".
                            n = child.ShortName + ";" + child.Name + ";" + temp1.ShortName + ";" + temp1.Name;
                            pdoc.DocumentName = n;
                        }
                        else
                        {
                            // The barcode payload is just the node's TRE_ShortName value.
                            n = temp1.getTextValue(itemNode.TREEFILED.TRE_ShortName);
                            pdoc.DocumentName = n;
                        }
                        // Each Print call sends one job whose page is drawn from the DocumentName
                        // set just above. A node that throws is skipped, and the remaining nodes
                        // still print.
                        pdoc.Print();

                    }
                    catch (Exception)
                    {
                    }
                }


            }
            catch (Exception er)
            {
            }
        }

        /// <summary>
        /// The designer subscribes this handler to the table layout's Paint event, and it draws
        /// nothing.
        /// </summary>
        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
