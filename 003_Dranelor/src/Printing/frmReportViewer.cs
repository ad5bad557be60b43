using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model.Obiekty;

namespace Dranelor.Printing
{
    /// <summary>
    /// Preview and print of a report on the given nodes: their information (NodeInfoOnly), with
    /// their child nodes (ChildNodesInfo), or their given tests (NormalReport) with the parts
    /// picked in the options. The electrical installation option (the "PE" controls) prints the
    /// tests of each node as one installation table.
    /// </summary>
    class frmReportViewer : KryptonForm
    {
        private readonly Controler.Controler _controler;
        private readonly Dictionary<itemNode, List<Test>> _data;
        private MestDocument _document;

        private FlowLayoutPanel optionsHolder;
        private KryptonCheckBox cbNodeInfo;
        private KryptonCheckBox cbOtherTests;
        private KryptonCheckBox cbAttachments;
        private KryptonCheckBox cbElectricalInstalation;
        private KryptonButton btnRefresh;
        private KryptonButton btnPrint;
        private PrintPreviewControl preview;

        public ReportsSettings.PrintType PrintType { get; set; }

        public frmReportViewer(Controler.Controler controler, Dictionary<itemNode, List<Test>> data)
        {
            _controler = controler;
            _data = data;
            PrintType = ReportsSettings.PrintType.NormalReport;
            InitializeComponent();
            _controler.LoadLang(Controls, true, Name);
        }

        private void InitializeComponent()
        {
            optionsHolder = new FlowLayoutPanel();
            cbNodeInfo = new KryptonCheckBox();
            cbOtherTests = new KryptonCheckBox();
            cbAttachments = new KryptonCheckBox();
            cbElectricalInstalation = new KryptonCheckBox();
            btnRefresh = new KryptonButton();
            btnPrint = new KryptonButton();
            preview = new PrintPreviewControl();

            optionsHolder.Dock = DockStyle.Top;
            optionsHolder.AutoSize = true;
            cbNodeInfo.Name = "cbNodeInfo";
            cbNodeInfo.Text = "Node information";
            cbNodeInfo.AutoSize = true;
            cbOtherTests.Name = "cbOtherTests";
            cbOtherTests.Text = "Other tests";
            cbOtherTests.AutoSize = true;
            cbAttachments.Name = "cbAttachments";
            cbAttachments.Text = "Attachments";
            cbAttachments.AutoSize = true;
            cbElectricalInstalation.Name = "cbElectricalInstalation";
            cbElectricalInstalation.Text = "Electrical installation";
            cbElectricalInstalation.AutoSize = true;
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Text = "Refresh";
            btnRefresh.AutoSize = true;
            btnRefresh.Click += (s, e) => PrepareDocument();
            btnPrint.Name = "btnPrint";
            btnPrint.Text = "Print";
            btnPrint.AutoSize = true;
            btnPrint.Click += new EventHandler(btnPrint_Click);
            optionsHolder.Controls.AddRange(new Control[] { cbNodeInfo, cbOtherTests, cbAttachments, cbElectricalInstalation, btnRefresh, btnPrint });

            preview.Dock = DockStyle.Fill;
            preview.Zoom = 1;

            Name = "frmReportViewer";
            Text = "Report";
            ClientSize = new Size(800, 700);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(preview);
            Controls.Add(optionsHolder);
        }

        /// <summary>
        /// Shows or hides the electrical installation option.
        /// </summary>
        public void SetPEControlsVisibility(bool visible)
        {
            cbElectricalInstalation.Visible = visible;
            if (!visible) cbElectricalInstalation.Checked = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The test options only matter for a report on tests.
            cbOtherTests.Visible = cbAttachments.Visible = cbNodeInfo.Visible = PrintType == ReportsSettings.PrintType.NormalReport;
            if (PrintType != ReportsSettings.PrintType.NormalReport) SetPEControlsVisibility(false);
            PrepareDocument();
        }

        private void PrepareDocument()
        {
            ReportsSettings settings = new ReportsSettings();
            settings.controler = _controler;
            settings.PrintList = new List<PrintableObject>();
            // The logo and the customer's master data head the report, as in the other printouts.
            settings.PrintList.Add(new PrintableMasterData());
            foreach (KeyValuePair<itemNode, List<Test>> entry in _data)
            {
                switch (PrintType)
                {
                    case ReportsSettings.PrintType.NodeInfoOnly:
                        settings.GenerateDeviceInfoReport(entry.Key, _controler);
                        break;
                    case ReportsSettings.PrintType.ChildNodesInfo:
                        settings.GenerateDeviceInfoReport(entry.Key, _controler);
                        List<itemNode> childs = _controler.getAllChilds(entry.Key);
                        if (childs != null)
                            foreach (itemNode child in childs)
                                settings.GenerateDeviceInfoReport(child, _controler);
                        break;
                    default:
                        if (cbNodeInfo.Checked)
                            settings.GenerateDeviceInfoReport(entry.Key, _controler);
                        if (entry.Value == null)
                            break;
                        if (cbElectricalInstalation.Checked)
                        {
                            settings.GenerateElecricalInstalation(entry.Key, entry.Value, _controler);
                            break;
                        }
                        foreach (Test test in entry.Value)
                        {
                            settings.GenerateElecricalTestsLabel(entry.Key, test, _controler);
                            if (cbOtherTests.Checked)
                                settings.GenerateOtherTestsLabel(entry.Key, test, _controler);
                            if (cbAttachments.Checked)
                                settings.GenerateAttachmentsLabel(entry.Key, test, _controler);
                        }
                        break;
                }
            }
            _document = new MestDocument(_controler, settings);
            preview.Document = _document;
            preview.InvalidatePreview();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.Document = _document;
                dialog.UseEXDialog = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _document.Print();
            }
        }
    }
}
