using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor.Printing
{
    /// <summary>
    /// The electrical installation protocol of the current node: the tests between two dates,
    /// with or without its child nodes, attachments and other tests, shown in a print preview.
    /// </summary>
    class frmInstalationReport : KryptonForm
    {
        private readonly Controler.Controler _controler;

        private TableLayoutPanel layout;
        private KryptonLabel lblFrom;
        private KryptonLabel lblTo;
        private DateTimePicker dtFrom;
        private DateTimePicker dtTo;
        private KryptonCheckBox cbIncludeChilds;
        private KryptonCheckBox cbAttachments;
        private KryptonCheckBox cbOtherTests;
        private KryptonButton btnPreview;
        private KryptonButton btnCancel;

        public frmInstalationReport(Controler.Controler controler)
        {
            _controler = controler;
            InitializeComponent();
            _controler.LoadLang(Controls, true, Name);
        }

        private void InitializeComponent()
        {
            layout = new TableLayoutPanel();
            lblFrom = new KryptonLabel();
            lblTo = new KryptonLabel();
            dtFrom = new DateTimePicker();
            dtTo = new DateTimePicker();
            cbIncludeChilds = new KryptonCheckBox();
            cbAttachments = new KryptonCheckBox();
            cbOtherTests = new KryptonCheckBox();
            btnPreview = new KryptonButton();
            btnCancel = new KryptonButton();

            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 2;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            lblFrom.Name = "lblFrom";
            lblFrom.Text = "From";
            lblTo.Name = "lblTo";
            lblTo.Text = "To";
            dtFrom.Value = DateTime.Today.AddYears(-1);
            dtTo.Value = DateTime.Today;
            cbIncludeChilds.Name = "cbIncludeChilds";
            cbIncludeChilds.Text = "Include child nodes";
            cbIncludeChilds.Checked = true;
            cbIncludeChilds.AutoSize = true;
            cbAttachments.Name = "cbAttachments";
            cbAttachments.Text = "Attachments";
            cbAttachments.AutoSize = true;
            cbOtherTests.Name = "cbOtherTests";
            cbOtherTests.Text = "Other tests";
            cbOtherTests.AutoSize = true;
            btnPreview.Name = "btnPreview";
            btnPreview.Text = "Preview";
            btnPreview.AutoSize = true;
            btnPreview.Click += new EventHandler(btnPreview_Click);
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.AutoSize = true;
            btnCancel.DialogResult = DialogResult.Cancel;

            layout.Controls.Add(lblFrom, 0, 0);
            layout.Controls.Add(dtFrom, 1, 0);
            layout.Controls.Add(lblTo, 0, 1);
            layout.Controls.Add(dtTo, 1, 1);
            layout.Controls.Add(cbIncludeChilds, 1, 2);
            layout.Controls.Add(cbAttachments, 1, 3);
            layout.Controls.Add(cbOtherTests, 1, 4);
            layout.Controls.Add(btnPreview, 0, 5);
            layout.Controls.Add(btnCancel, 1, 5);

            Name = "frmInstalationReport";
            Text = "Electrical installation report";
            ClientSize = new Size(360, 220);
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = btnCancel;
            Controls.Add(layout);
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (_controler.CurrentNode == null) return;
            ReportsSettings settings = new ReportsSettings();
            settings.controler = _controler;
            settings.PrintList = new List<PrintableObject>();
            settings.GenerateElectricalInstalationProtocol(_controler.CurrentNode, dtFrom.Value.Date, dtTo.Value.Date.AddDays(1).AddSeconds(-1),
                cbIncludeChilds.Checked, cbAttachments.Checked, cbOtherTests.Checked, null);
            MestDocument document = new MestDocument(_controler, settings);
            using (PrintPreviewDialog preview = new PrintPreviewDialog())
            {
                preview.Document = document;
                preview.ShowDialog(this);
            }
        }
    }
}
