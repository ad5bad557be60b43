using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor
{
    /// <summary>
    /// The layout frmDemoDetected and frmDisconnected share: a message, the window's own action button
    /// and Close; every text is read from the language file under the window's name.
    /// </summary>
    public class frmNotice : KryptonForm
    {
        protected Controler.Controler _controler;

        protected KryptonLabel lblInfo;
        private FlowLayoutPanel panelButtons;
        protected KryptonButton btnAction;
        private KryptonButton btnClose;

        protected frmNotice(Controler.Controler controler, string name, string title, string info, string actionName, string actionText)
        {
            InitializeComponent(name, info, actionName, actionText);
            _controler = controler;
            Text = _controler.readString(Name, "Title", title);
            foreach (Control control in new Control[] { lblInfo, btnAction, btnClose })
                control.Text = _controler.readString(Name, control.Name, control.Text);
        }

        private void InitializeComponent(string name, string info, string actionName, string actionText)
        {
            lblInfo = new KryptonLabel();
            panelButtons = new FlowLayoutPanel();
            btnAction = new KryptonButton();
            btnClose = new KryptonButton();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblInfo.AutoSize = false;
            lblInfo.Dock = DockStyle.Fill;
            lblInfo.Name = "lblInfo";
            lblInfo.Padding = new Padding(6);
            lblInfo.Text = info;
            lblInfo.TextAlign = ContentAlignment.MiddleCenter;

            btnAction.AutoSize = true;
            btnAction.Name = actionName;
            btnAction.Text = actionText;
            btnClose.AutoSize = true;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.AddRange(new Control[] { btnClose, btnAction });

            CancelButton = btnClose;
            ClientSize = new Size(380, 130);
            Controls.Add(lblInfo);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = name;
            StartPosition = FormStartPosition.CenterScreen;
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
