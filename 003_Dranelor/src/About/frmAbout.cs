using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace About
{
    /// <summary>
    /// About window: program name, version and the registration info (the demo placeholder while
    /// the program is not registered).
    /// </summary>
    public class frmAbout : KryptonForm
    {
        private KryptonLabel lblProgram;
        private KryptonLabel lblVersion;
        private KryptonLabel lblInfo;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnOk;

        public frmAbout(About.Programs program, string version, string registrationInfo)
        {
            InitializeComponent();
            Text = "About " + program;
            lblProgram.Text = program + Registration.Dopisek;
            lblVersion.Text = "Version " + version + (Registration.IsDemo ? " (demo)" : string.Empty);
            lblInfo.Text = "Registered for:\n" + registrationInfo;
        }

        private void InitializeComponent()
        {
            lblProgram = new KryptonLabel();
            lblVersion = new KryptonLabel();
            lblInfo = new KryptonLabel();
            panelButtons = new FlowLayoutPanel();
            btnOk = new KryptonButton();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblProgram.AutoSize = false;
            lblProgram.Dock = DockStyle.Top;
            lblProgram.Font = new Font(Font.FontFamily, 14F, FontStyle.Bold);
            lblProgram.Height = 36;
            lblProgram.Name = "lblProgram";
            lblProgram.TextAlign = ContentAlignment.MiddleCenter;
            lblVersion.AutoSize = false;
            lblVersion.Dock = DockStyle.Top;
            lblVersion.Height = 24;
            lblVersion.Name = "lblVersion";
            lblVersion.TextAlign = ContentAlignment.MiddleCenter;
            lblInfo.AutoSize = false;
            lblInfo.Dock = DockStyle.Fill;
            lblInfo.Name = "lblInfo";
            lblInfo.Padding = new Padding(12, 6, 12, 6);

            btnOk.AutoSize = true;
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Name = "btnOk";
            btnOk.Text = "OK";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.Add(btnOk);

            AcceptButton = btnOk;
            CancelButton = btnOk;
            ClientSize = new Size(360, 260);
            Controls.Add(lblInfo);
            Controls.Add(lblVersion);
            Controls.Add(lblProgram);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAbout";
            StartPosition = FormStartPosition.CenterScreen;
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
