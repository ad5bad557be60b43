using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model.Obiekty;

namespace Dranelor.ImportView
{
    /// <summary>
    /// Describes a meter that the program does not read itself (name, serial number, software
    /// version), beside the meter's picture. OK writes the fields into the device; Device gives it
    /// back to the caller.
    /// </summary>
    public class frmMeterInfoEditor : KryptonForm
    {
        private TestingDevice _device;

        private PictureBox pictureMeter;
        private TableLayoutPanel tableLayoutPanel1;
        private KryptonLabel lblName;
        private KryptonTextBox tbName;
        private KryptonLabel lblSerialNumber;
        private KryptonTextBox tbSerialNumber;
        private KryptonLabel lblSoftwareVersion;
        private KryptonTextBox tbSoftwareVersion;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnOk;
        private KryptonButton btnCancel;

        public frmMeterInfoEditor(TestingDevice device, Image picture)
        {
            InitializeComponent();
            _device = device;
            pictureMeter.Image = picture;
            tbName.Text = device.Name;
            tbSerialNumber.Text = device.SerialNumber;
            tbSoftwareVersion.Text = device.SoftwareVersion;
            btnOk.Click += new EventHandler(btnOk_Click);
        }

        public TestingDevice Device
        {
            get { return _device; }
        }

        private void InitializeComponent()
        {
            pictureMeter = new PictureBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            lblName = new KryptonLabel();
            tbName = new KryptonTextBox();
            lblSerialNumber = new KryptonLabel();
            tbSerialNumber = new KryptonTextBox();
            lblSoftwareVersion = new KryptonLabel();
            tbSoftwareVersion = new KryptonTextBox();
            panelButtons = new FlowLayoutPanel();
            btnOk = new KryptonButton();
            btnCancel = new KryptonButton();
            ((System.ComponentModel.ISupportInitialize)pictureMeter).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            pictureMeter.Dock = DockStyle.Left;
            pictureMeter.Name = "pictureMeter";
            pictureMeter.Size = new Size(128, 128);
            pictureMeter.SizeMode = PictureBoxSizeMode.Zoom;

            lblName.Anchor = AnchorStyles.Left;
            lblName.Name = "lblName";
            lblName.Text = "Name";
            tbName.Dock = DockStyle.Fill;
            tbName.Name = "tbName";
            lblSerialNumber.Anchor = AnchorStyles.Left;
            lblSerialNumber.Name = "lblSerialNumber";
            lblSerialNumber.Text = "Serial number";
            tbSerialNumber.Dock = DockStyle.Fill;
            tbSerialNumber.Name = "tbSerialNumber";
            lblSoftwareVersion.Anchor = AnchorStyles.Left;
            lblSoftwareVersion.Name = "lblSoftwareVersion";
            lblSoftwareVersion.Text = "Software version";
            tbSoftwareVersion.Dock = DockStyle.Fill;
            tbSoftwareVersion.Name = "tbSoftwareVersion";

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
            tableLayoutPanel1.Controls.Add(lblName, 0, 0);
            tableLayoutPanel1.Controls.Add(tbName, 1, 0);
            tableLayoutPanel1.Controls.Add(lblSerialNumber, 0, 1);
            tableLayoutPanel1.Controls.Add(tbSerialNumber, 1, 1);
            tableLayoutPanel1.Controls.Add(lblSoftwareVersion, 0, 2);
            tableLayoutPanel1.Controls.Add(tbSoftwareVersion, 1, 2);
            tableLayoutPanel1.Controls.Add(panelButtons, 0, 3);
            tableLayoutPanel1.SetColumnSpan(panelButtons, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(460, 140);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(pictureMeter);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMeterInfoEditor";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Meter";
            ((System.ComponentModel.ISupportInitialize)pictureMeter).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            _device.Name = tbName.Text.Trim();
            _device.SerialNumber = tbSerialNumber.Text.Trim();
            _device.SoftwareVersion = tbSoftwareVersion.Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
