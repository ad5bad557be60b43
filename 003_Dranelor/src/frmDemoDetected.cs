using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor
{
    /// <summary>
    /// Shown when the periodic registration check (RegistrationChecker.demoDetected) finds that the
    /// program now runs as a demo: says so, and offers the registration window.
    /// </summary>
    public class frmDemoDetected : KryptonForm
    {
        private Controler.Controler _controler;

        private KryptonLabel lblInfo;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnRegister;
        private KryptonButton btnClose;

        public static void showForm(Controler.Controler controler, Form owner)
        {
            using (frmDemoDetected form = new frmDemoDetected(controler))
            {
                form.ShowDialog(owner);
            }
        }

        private frmDemoDetected(Controler.Controler controler)
        {
            InitializeComponent();
            _controler = controler;
            Text = _controler.readString(Name, "Title", "Demo version");
            foreach (Control control in new Control[] { lblInfo, btnRegister, btnClose })
                control.Text = _controler.readString(Name, control.Name, control.Text);

            btnRegister.Click += new EventHandler(btnRegister_Click);
        }

        private void InitializeComponent()
        {
            lblInfo = new KryptonLabel();
            panelButtons = new FlowLayoutPanel();
            btnRegister = new KryptonButton();
            btnClose = new KryptonButton();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblInfo.AutoSize = false;
            lblInfo.Dock = DockStyle.Fill;
            lblInfo.Name = "lblInfo";
            lblInfo.Padding = new Padding(6);
            lblInfo.Text = "The program is not registered and now works as a demo version.";
            lblInfo.TextAlign = ContentAlignment.MiddleCenter;

            btnRegister.AutoSize = true;
            btnRegister.Name = "btnRegister";
            btnRegister.Text = "Register";
            btnClose.AutoSize = true;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.AddRange(new Control[] { btnClose, btnRegister });

            CancelButton = btnClose;
            ClientSize = new Size(380, 130);
            Controls.Add(lblInfo);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmDemoDetected";
            StartPosition = FormStartPosition.CenterScreen;
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>The same as the main window's Register menu: the registration window, then the check again.</summary>
        private void btnRegister_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            Registration.ShowRegistrationForm();
            Registration.CheckRegisterData(_controler.readString("frmMain", "RegisterFor", "RegisterFor"));
            Cursor = Cursors.Default;
            Close();
        }
    }
}
