using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model.Obiekty;

namespace Dranelor.Printing
{
    /// <summary>
    /// Print assistant: shows the preview of a report and prints it. The lists and the PAT
    /// protocols come ready in a PrintSettings; the electric-installation report of a node is built
    /// here from the date range and the parts the user picks.
    /// </summary>
    public class frmPrintAsist : KryptonForm
    {
        public enum PrintType { short_list, long_list, PAT_tests_only, ElectricInstalation_only }

        private Controler.Controler _controler;
        private itemNode _node;
        private PrintDocument _document;

        private FlowLayoutPanel panelOptions;
        private KryptonLabel lblFrom;
        private DateTimePicker dtFrom;
        private KryptonLabel lblTo;
        private DateTimePicker dtTo;
        private KryptonCheckBox cbChilds;
        private KryptonCheckBox cbAttachments;
        private KryptonCheckBox cbOtherTests;
        private KryptonButton btnGenerate;
        private PrintPreviewControl preview;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnPrint;
        private KryptonButton btnClose;

        private frmPrintAsist(Controler.Controler controler)
        {
            InitializeComponent();
            _controler = controler;
            Text = _controler.readString(Name, "Title", "Print");
            lblFrom.Text = _controler.readString(Name, "lblFrom", lblFrom.Text);
            lblTo.Text = _controler.readString(Name, "lblTo", lblTo.Text);
            cbChilds.Text = _controler.readString(Name, "cbChilds", cbChilds.Text);
            cbAttachments.Text = _controler.readString(Name, "cbAttachments", cbAttachments.Text);
            cbOtherTests.Text = _controler.readString(Name, "cbOtherTests", cbOtherTests.Text);
            btnGenerate.Text = _controler.readString(Name, "btnGenerate", btnGenerate.Text);
            btnPrint.Text = _controler.readString(Name, "btnPrint", btnPrint.Text);
            btnClose.Text = _controler.readString(Name, "btnClose", btnClose.Text);
            btnGenerate.Click += new EventHandler(btnGenerate_Click);
            btnPrint.Click += new EventHandler(btnPrint_Click);
            btnClose.Click += new EventHandler(btnClose_Click);
            FormClosed += new FormClosedEventHandler(frmPrintAsist_FormClosed);
        }

        private void InitializeComponent()
        {
            panelOptions = new FlowLayoutPanel();
            lblFrom = new KryptonLabel();
            dtFrom = new DateTimePicker();
            lblTo = new KryptonLabel();
            dtTo = new DateTimePicker();
            cbChilds = new KryptonCheckBox();
            cbAttachments = new KryptonCheckBox();
            cbOtherTests = new KryptonCheckBox();
            btnGenerate = new KryptonButton();
            preview = new PrintPreviewControl();
            panelButtons = new FlowLayoutPanel();
            btnPrint = new KryptonButton();
            btnClose = new KryptonButton();
            panelOptions.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblFrom.Margin = new Padding(3, 6, 3, 0);
            lblFrom.Name = "lblFrom";
            lblFrom.Text = "From";
            dtFrom.Format = DateTimePickerFormat.Short;
            dtFrom.Name = "dtFrom";
            dtFrom.Width = 110;
            dtFrom.Value = DateTime.Today.AddYears(-1);
            lblTo.Margin = new Padding(3, 6, 3, 0);
            lblTo.Name = "lblTo";
            lblTo.Text = "To";
            dtTo.Format = DateTimePickerFormat.Short;
            dtTo.Name = "dtTo";
            dtTo.Width = 110;
            cbChilds.Checked = true;
            cbChilds.Margin = new Padding(8, 6, 3, 0);
            cbChilds.Name = "cbChilds";
            cbChilds.Text = "Include child nodes";
            cbAttachments.Margin = new Padding(3, 6, 3, 0);
            cbAttachments.Name = "cbAttachments";
            cbAttachments.Text = "Attachments";
            cbOtherTests.Margin = new Padding(3, 6, 3, 0);
            cbOtherTests.Name = "cbOtherTests";
            cbOtherTests.Text = "Other tests";
            btnGenerate.AutoSize = true;
            btnGenerate.Name = "btnGenerate";
            btnGenerate.Text = "Generate";
            panelOptions.AutoSize = true;
            panelOptions.Dock = DockStyle.Top;
            panelOptions.Name = "panelOptions";
            panelOptions.Visible = false;
            panelOptions.Controls.AddRange(new Control[] { lblFrom, dtFrom, lblTo, dtTo, cbChilds, cbAttachments, cbOtherTests, btnGenerate });

            preview.Dock = DockStyle.Fill;
            preview.Name = "preview";
            preview.Zoom = 1.0;

            btnPrint.AutoSize = true;
            btnPrint.Enabled = false;
            btnPrint.Name = "btnPrint";
            btnPrint.Text = "Print";
            btnClose.AutoSize = true;
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.AddRange(new Control[] { btnClose, btnPrint });

            ClientSize = new Size(900, 700);
            Controls.Add(preview);
            Controls.Add(panelButtons);
            Controls.Add(panelOptions);
            Name = "frmPrintAsist";
            StartPosition = FormStartPosition.CenterParent;
            panelOptions.ResumeLayout(false);
            panelOptions.PerformLayout();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>Previews the lists or PAT protocols prepared in settings (settings.type picks the layout).</summary>
        public static void showForm(Controler.Controler controler, PrintSettings settings)
        {
            frmPrintAsist form = new frmPrintAsist(controler);
            if (settings.type == PrintType.PAT_tests_only)
                form.SetDocument(new PatDocument(controler, settings));
            else
                form.SetDocument(new ListDocument(settings));
            form.ShowDialog(frmMain.MainForm);
            form.Dispose();
        }

        /// <summary>Opens the assistant for a report of node; the report is built on Generate.</summary>
        public static void showForm(Controler.Controler controler, PrintType type, Form owner, itemNode node)
        {
            frmPrintAsist form = new frmPrintAsist(controler);
            form._node = node;
            form.panelOptions.Visible = type == PrintType.ElectricInstalation_only;
            form.ShowDialog(owner);
            form.Dispose();
        }

        private void SetDocument(PrintDocument document)
        {
            if (_document != null) _document.Dispose();
            _document = document;
            preview.Document = document;
            btnPrint.Enabled = document != null;
        }

        private void btnGenerate_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            ReportsSettings settings = new ReportsSettings();
            settings.controler = _controler;
            settings.GenerateElectricalInstalationProtocol(_node, dtFrom.Value.Date, dtTo.Value.Date.AddDays(1).AddTicks(-1),
                cbChilds.Checked, cbAttachments.Checked, cbOtherTests.Checked, null);
            SetDocument(new MestDocument(_controler, settings));
            Cursor = Cursors.Default;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintDialog dialog = new PrintDialog();
            dialog.Document = _document;
            dialog.UseEXDialog = true;
            if (dialog.ShowDialog(this) == DialogResult.OK)
                _document.Print();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmPrintAsist_FormClosed(object sender, FormClosedEventArgs e)
        {
            preview.Document = null;
            if (_document != null) _document.Dispose();
            _document = null;
            _controler = null;
        }
    }
}
