using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model;

namespace Dranelor
{
    /// <summary>
    /// Program options: the interface language (the languages found in the program's Data folder),
    /// the days before a retest date that reminders are sent, and the e-mail account of the logged
    /// user that mails are sent from.
    /// </summary>
    public class frmOptions : KryptonForm
    {
        private Controler.Controler _controler;
        private string _lang;

        private TableLayoutPanel tableLayoutPanel1;
        private KryptonLabel lblLang;
        private KryptonDropButton btnLang;
        private KryptonContextMenu langMenu;
        private KryptonContextMenuItems langItems;
        private KryptonLabel lblTestOffset;
        private NumericUpDown numTestOffset;
        private KryptonGroupBox groupMail;
        private TableLayoutPanel tableMail;
        private KryptonLabel lblMail;
        private KryptonTextBox tbMail;
        private KryptonLabel lblMailPW;
        private KryptonTextBox tbMailPW;
        private KryptonLabel lblHost;
        private KryptonTextBox tbHost;
        private KryptonLabel lblPort;
        private NumericUpDown numPort;
        private KryptonCheckBox cbSSL;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnOk;
        private KryptonButton btnCancel;

        private frmOptions(Controler.Controler controler)
        {
            InitializeComponent();
            _controler = controler;
            Text = _controler.readString(Name, "Title", "Options");
            foreach (Control control in new Control[] { lblLang, lblTestOffset, lblMail, lblMailPW, lblHost, lblPort, cbSSL, btnOk, btnCancel })
                control.Text = _controler.readString(Name, control.Name, control.Text);
            groupMail.Values.Heading = _controler.readString(Name, "groupMail", groupMail.Values.Heading);

            _lang = _controler.getLang;
            btnLang.Text = _lang;
            try
            {
                langSource.GenerateLangList(langSource.typJezyka.Interfejs, ref langMenu, langItem_Click);
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                // No Data folder: no language to choose from.
            }

            int offset;
            object value = _controler.getSetting(ProgramData.SettingKeys.TestOffset);
            if (value != null && int.TryParse(value.ToString(), out offset))
                numTestOffset.Value = Math.Max(numTestOffset.Minimum, Math.Min(numTestOffset.Maximum, offset));

            Model.Obiekty.User user = _controler.USER;
            groupMail.Enabled = user != null;
            if (user != null)
            {
                tbMail.Text = user.MailAddress;
                tbHost.Text = user.emailHost;
                if (user.emailPort > 0) numPort.Value = user.emailPort;
                cbSSL.Checked = user.emailSSL;
            }

            btnOk.Click += new EventHandler(btnOk_Click);
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            lblLang = new KryptonLabel();
            btnLang = new KryptonDropButton();
            langMenu = new KryptonContextMenu();
            langItems = new KryptonContextMenuItems();
            lblTestOffset = new KryptonLabel();
            numTestOffset = new NumericUpDown();
            groupMail = new KryptonGroupBox();
            tableMail = new TableLayoutPanel();
            lblMail = new KryptonLabel();
            tbMail = new KryptonTextBox();
            lblMailPW = new KryptonLabel();
            tbMailPW = new KryptonTextBox();
            lblHost = new KryptonLabel();
            tbHost = new KryptonTextBox();
            lblPort = new KryptonLabel();
            numPort = new NumericUpDown();
            cbSSL = new KryptonCheckBox();
            panelButtons = new FlowLayoutPanel();
            btnOk = new KryptonButton();
            btnCancel = new KryptonButton();
            ((System.ComponentModel.ISupportInitialize)numTestOffset).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numPort).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            tableMail.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblLang.Name = "lblLang";
            lblLang.Text = "Language";
            // GenerateLangList fills the group tagged "ItemsLangMenu".
            langItems.Tag = "ItemsLangMenu";
            langMenu.Items.Add(langItems);
            btnLang.KryptonContextMenu = langMenu;
            btnLang.Name = "btnLang";
            btnLang.Width = 120;
            lblTestOffset.Name = "lblTestOffset";
            lblTestOffset.Text = "Reminder days before the retest";
            numTestOffset.Maximum = 365;
            numTestOffset.Name = "numTestOffset";
            numTestOffset.Value = 1;

            lblMail.Name = "lblMail";
            lblMail.Text = "E-mail address";
            tbMail.Name = "tbMail";
            lblMailPW.Name = "lblMailPW";
            lblMailPW.Text = "E-mail password";
            tbMailPW.Name = "tbMailPW";
            tbMailPW.UseSystemPasswordChar = true;
            lblHost.Name = "lblHost";
            lblHost.Text = "SMTP server";
            tbHost.Name = "tbHost";
            lblPort.Name = "lblPort";
            lblPort.Text = "Port";
            numPort.Maximum = 65535;
            numPort.Name = "numPort";
            numPort.Value = 25;
            cbSSL.Name = "cbSSL";
            cbSSL.Text = "SSL";
            tableMail.ColumnCount = 2;
            tableMail.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tableMail.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableMail.Dock = DockStyle.Fill;
            tableMail.Name = "tableMail";
            AddRow(tableMail, lblMail, tbMail);
            AddRow(tableMail, lblMailPW, tbMailPW);
            AddRow(tableMail, lblHost, tbHost);
            AddRow(tableMail, lblPort, numPort);
            AddRow(tableMail, new Label(), cbSSL);
            groupMail.Dock = DockStyle.Fill;
            groupMail.Height = 180;
            groupMail.Name = "groupMail";
            groupMail.Values.Heading = "E-mail";
            groupMail.Panel.Controls.Add(tableMail);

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
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            AddRow(tableLayoutPanel1, lblLang, btnLang);
            AddRow(tableLayoutPanel1, lblTestOffset, numTestOffset);
            tableLayoutPanel1.RowCount++;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 180F));
            tableLayoutPanel1.Controls.Add(groupMail, 0, tableLayoutPanel1.RowCount - 1);
            tableLayoutPanel1.SetColumnSpan(groupMail, 2);
            tableLayoutPanel1.RowCount++;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.Controls.Add(panelButtons, 0, tableLayoutPanel1.RowCount - 1);
            tableLayoutPanel1.SetColumnSpan(panelButtons, 2);

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(420, 300);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmOptions";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)numTestOffset).EndInit();
            ((System.ComponentModel.ISupportInitialize)numPort).EndInit();
            tableMail.ResumeLayout(false);
            tableMail.PerformLayout();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        private static void AddRow(TableLayoutPanel table, Control label, Control value)
        {
            table.RowCount++;
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            label.Anchor = AnchorStyles.Left;
            value.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            table.Controls.Add(label, 0, table.RowCount - 1);
            table.Controls.Add(value, 1, table.RowCount - 1);
        }

        public static void showForm(Controler.Controler controler, Form owner)
        {
            frmOptions form = new frmOptions(controler);
            form.ShowDialog(owner);
            form.Dispose();
        }

        private void langItem_Click(object sender, EventArgs e)
        {
            _lang = ((KryptonContextMenuItem)sender).Text;
            btnLang.Text = _lang;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (_lang != _controler.getLang)
            {
                _controler.changeLang(_lang);
                KryptonMessageBox.Show(this, _controler.readString(Name, "LangChanged", "The language is used from the next start of the program."), Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            _controler.saveSettings(ProgramData.SettingKeys.TestOffset, (int)numTestOffset.Value);
            if (_controler.USER != null)
            {
                _controler.setMail(tbMail.Text, cbSSL.Checked, tbMailPW.Text.Length > 0 ? tbMailPW.Text : _controler.USER.EPassword, tbHost.Text, (int)numPort.Value);
                _controler.updateUser(_controler.USER);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
