using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor
{
    /// <summary>
    /// Shown when the controller finds no connection to the PrivaRen engine (disconnectedFromSerwer):
    /// says so and lets the user try again (the controller's reconnect) or close the window.
    /// </summary>
    public class frmDisconnected : KryptonForm
    {
        private Controler.Controler _controler;

        private KryptonLabel lblInfo;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnReconnect;
        private KryptonButton btnClose;

        public static void showForm(Controler.Controler controler, Form owner)
        {
            using (frmDisconnected form = new frmDisconnected(controler))
            {
                form.ShowDialog(owner);
            }
        }

        private frmDisconnected(Controler.Controler controler)
        {
            InitializeComponent();
            _controler = controler;
            Text = _controler.readString(Name, "Title", "No connection");
            foreach (Control control in new Control[] { lblInfo, btnReconnect, btnClose })
                control.Text = _controler.readString(Name, control.Name, control.Text);

            btnReconnect.Click += new EventHandler(btnReconnect_Click);
        }

        private void InitializeComponent()
        {
            lblInfo = new KryptonLabel();
            panelButtons = new FlowLayoutPanel();
            btnReconnect = new KryptonButton();
            btnClose = new KryptonButton();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblInfo.AutoSize = false;
            lblInfo.Dock = DockStyle.Fill;
            lblInfo.Name = "lblInfo";
            lblInfo.Padding = new Padding(6);
            lblInfo.Text = "There is no connection to the PrivaRen engine.";
            lblInfo.TextAlign = ContentAlignment.MiddleCenter;

            btnReconnect.AutoSize = true;
            btnReconnect.Name = "btnReconnect";
            btnReconnect.Text = "Reconnect";
            btnClose.AutoSize = true;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.AddRange(new Control[] { btnClose, btnReconnect });

            AcceptButton = btnReconnect;
            CancelButton = btnClose;
            ClientSize = new Size(380, 130);
            Controls.Add(lblInfo);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmDisconnected";
            StartPosition = FormStartPosition.CenterScreen;
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private void btnReconnect_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            bool connected = _controler.reconnect();
            Cursor = Cursors.Default;
            if (connected)
            {
                // The main window cleared its view when the connection was lost; an open data
                // source is shown again. (At start there is none yet: the controller goes on.)
                if (_controler.DataSource != null)
                    _controler.PrepareView();
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                lblInfo.Text = _controler.readString(Name, "StillDisconnected", "Still no connection to the PrivaRen engine.");
            }
        }
    }
}
