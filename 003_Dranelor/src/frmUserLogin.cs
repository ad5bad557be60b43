using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor
{
    /// <summary>
    /// Login window the controller asks for (logUser) when no user is logged in: login, password
    /// and "remember me", checked by the controller's Login. Cancel leaves nobody logged in.
    /// </summary>
    public class frmUserLogin : KryptonForm
    {
        private Controler.Controler _controler;

        private TableLayoutPanel tableLayoutPanel1;
        private KryptonLabel lblLogin;
        private KryptonTextBox tbLogin;
        private KryptonLabel lblPW;
        private KryptonTextBox tbPW;
        private KryptonCheckBox cbRememberMe;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnOk;
        private KryptonButton btnCancel;

        public static void showWindow(Controler.Controler controler, Form owner)
        {
            using (frmUserLogin form = new frmUserLogin(controler))
            {
                form.ShowDialog(owner);
            }
        }

        private frmUserLogin(Controler.Controler controler)
        {
            InitializeComponent();
            _controler = controler;
            Text = _controler.readString(Name, "Title", "Login");
            foreach (Control control in new Control[] { lblLogin, lblPW, cbRememberMe, btnOk, btnCancel })
                control.Text = _controler.readString(Name, control.Name, control.Text);

            btnOk.Click += new EventHandler(btnOk_Click);
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            lblLogin = new KryptonLabel();
            tbLogin = new KryptonTextBox();
            lblPW = new KryptonLabel();
            tbPW = new KryptonTextBox();
            cbRememberMe = new KryptonCheckBox();
            panelButtons = new FlowLayoutPanel();
            btnOk = new KryptonButton();
            btnCancel = new KryptonButton();
            tableLayoutPanel1.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblLogin.Anchor = AnchorStyles.Left;
            lblLogin.Name = "lblLogin";
            lblLogin.Text = "Login";
            tbLogin.Dock = DockStyle.Fill;
            tbLogin.Name = "tbLogin";
            lblPW.Anchor = AnchorStyles.Left;
            lblPW.Name = "lblPW";
            lblPW.Text = "Password";
            tbPW.Dock = DockStyle.Fill;
            tbPW.Name = "tbPW";
            tbPW.UseSystemPasswordChar = true;
            cbRememberMe.Name = "cbRememberMe";
            cbRememberMe.Text = "Remember me";
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(lblLogin, 0, 0);
            tableLayoutPanel1.Controls.Add(tbLogin, 1, 0);
            tableLayoutPanel1.Controls.Add(lblPW, 0, 1);
            tableLayoutPanel1.Controls.Add(tbPW, 1, 1);
            tableLayoutPanel1.Controls.Add(cbRememberMe, 1, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new Padding(6);
            tableLayoutPanel1.RowCount = 3;

            btnOk.AutoSize = true;
            btnOk.Name = "btnOk";
            btnOk.Text = "OK";
            btnCancel.AutoSize = true;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(340, 150);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmUserLogin";
            StartPosition = FormStartPosition.CenterScreen;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (_controler.Login(tbLogin.Text, tbPW.Text, cbRememberMe.Checked))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                KryptonMessageBox.Show(this, _controler.readString("Dialogs", "loginFail", "Cannot login."), Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbPW.Text = string.Empty;
                tbPW.Focus();
            }
        }
    }
}
