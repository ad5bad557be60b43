using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace About
{
    /// <summary>
    /// Update window: the installed version of the program. No update source is known here, so it
    /// offers no newer version.
    /// </summary>
    public class frmUpdate : KryptonForm
    {
        private KryptonLabel lblInfo;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnClose;

        public frmUpdate(About.Programs program, string version)
        {
            InitializeComponent();
            Text = "Update " + program;
            lblInfo.Text = "Installed version: " + version + "\nNo newer version is offered.";
        }

        private void InitializeComponent()
        {
            lblInfo = new KryptonLabel();
            panelButtons = new FlowLayoutPanel();
            btnClose = new KryptonButton();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblInfo.AutoSize = false;
            lblInfo.Dock = DockStyle.Fill;
            lblInfo.Name = "lblInfo";
            lblInfo.TextAlign = ContentAlignment.MiddleCenter;

            btnClose.AutoSize = true;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.Add(btnClose);

            CancelButton = btnClose;
            ClientSize = new Size(340, 120);
            Controls.Add(lblInfo);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmUpdate";
            StartPosition = FormStartPosition.CenterScreen;
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
