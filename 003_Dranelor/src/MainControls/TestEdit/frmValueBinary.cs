using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;

namespace Dranelor.MainControls.TestEdit
{
    /// <summary>
    /// A file kept as a test value (ValueBinary): shows its type and date and lets the user rename
    /// it. OK puts the new name into the value and sets UpdateView; the caller saves it.
    /// </summary>
    public class frmValueBinary : KryptonForm, ITestView
    {
        private Controler.Controler _controler;
        private TestPrototype _test;
        private bool _updateView;

        private TableLayoutPanel tableLayoutPanel1;
        private KryptonLabel lblFileName;
        private KryptonTextBox tbFileName;
        private KryptonLabel lblFileType;
        private KryptonLabel lblFileTypeValue;
        private KryptonLabel lblCreationTime;
        private KryptonLabel lblCreationTimeValue;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnOk;
        private KryptonButton btnCancel;

        public frmValueBinary(Controler.Controler controler, TestPrototype test)
        {
            InitializeComponent();
            _controler = controler;
            _test = test;
            Text = _controler.readString(Name, "Title", "File");
            lblFileName.Text = _controler.readString(Name, "lblFileName", lblFileName.Text);
            lblFileType.Text = _controler.readString(Name, "lblFileType", lblFileType.Text);
            lblCreationTime.Text = _controler.readString(Name, "lblCreationTime", lblCreationTime.Text);
            btnOk.Text = _controler.readString(Name, "btnOk", btnOk.Text);
            btnCancel.Text = _controler.readString(Name, "btnCancel", btnCancel.Text);
            btnOk.Click += new EventHandler(btnOk_Click);
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            lblFileName = new KryptonLabel();
            tbFileName = new KryptonTextBox();
            lblFileType = new KryptonLabel();
            lblFileTypeValue = new KryptonLabel();
            lblCreationTime = new KryptonLabel();
            lblCreationTimeValue = new KryptonLabel();
            panelButtons = new FlowLayoutPanel();
            btnOk = new KryptonButton();
            btnCancel = new KryptonButton();
            tableLayoutPanel1.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblFileName.Anchor = AnchorStyles.Left;
            lblFileName.Name = "lblFileName";
            lblFileName.Text = "Name";
            tbFileName.Dock = DockStyle.Fill;
            tbFileName.Name = "tbFileName";
            lblFileType.Anchor = AnchorStyles.Left;
            lblFileType.Name = "lblFileType";
            lblFileType.Text = "Type";
            lblFileTypeValue.Anchor = AnchorStyles.Left;
            lblFileTypeValue.Name = "lblFileTypeValue";
            lblCreationTime.Anchor = AnchorStyles.Left;
            lblCreationTime.Name = "lblCreationTime";
            lblCreationTime.Text = "Created";
            lblCreationTimeValue.Anchor = AnchorStyles.Left;
            lblCreationTimeValue.AutoSize = true;
            lblCreationTimeValue.Name = "lblCreationTimeValue";

            btnOk.AutoSize = true;
            btnOk.Name = "btnOk";
            btnOk.Text = "OK";
            btnCancel.AutoSize = true;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Fill;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.Controls.Add(lblFileName, 0, 0);
            tableLayoutPanel1.Controls.Add(tbFileName, 1, 0);
            tableLayoutPanel1.Controls.Add(lblFileType, 0, 1);
            tableLayoutPanel1.Controls.Add(lblFileTypeValue, 1, 1);
            tableLayoutPanel1.Controls.Add(lblCreationTime, 0, 2);
            tableLayoutPanel1.Controls.Add(lblCreationTimeValue, 1, 2);
            tableLayoutPanel1.Controls.Add(panelButtons, 0, 3);
            tableLayoutPanel1.SetColumnSpan(panelButtons, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(380, 130);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmValueBinary";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Opens the dialog for the file value; true when the user renamed it with OK, so the
        /// caller saves the value and refreshes its row.
        /// </summary>
        public static bool showForm(Controler.Controler controler, TestPrototype test, KryptonForm caller)
        {
            frmValueBinary form = new frmValueBinary(controler, test);
            form.prepareLayout(test);
            form.ShowDialog(caller);
            bool ret = form.UpdateView;
            form.Dispose();
            return ret;
        }

        public TestType type
        {
            get { return TestType.BLOB; }
        }

        public TestPrototype editedTest
        {
            get { return _test; }
        }

        public bool UpdateView
        {
            get { return _updateView; }
        }

        public void prepareLayout(TestPrototype test)
        {
            _test = test;
            ValueBinary value = test as ValueBinary;
            tbFileName.Text = value.fileInfo.fileName;
            lblFileTypeValue.Text = value.fileInfo.fileType;
            lblCreationTimeValue.Text = value.fileInfo.creationTime.ToString();
        }

        public void updateTest(TestPrototype test)
        {
            (test as ValueBinary).fileInfo.fileName = tbFileName.Text;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            updateTest(_test);
            _updateView = true;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
