using System;
using System.Windows.Forms;

namespace Dranelor
{
    /// <summary>
    /// Shown when the controller finds no connection to the PrivaRen engine (disconnectedFromSerwer):
    /// says so and lets the user try again (the controller's reconnect) or close the window.
    /// </summary>
    public class frmDisconnected : frmNotice
    {
        public static void showForm(Controler.Controler controler, Form owner)
        {
            using (frmDisconnected form = new frmDisconnected(controler))
            {
                form.ShowDialog(owner);
            }
        }

        private frmDisconnected(Controler.Controler controler)
            : base(controler, "frmDisconnected", "No connection", "There is no connection to the PrivaRen engine.", "btnReconnect", "Reconnect")
        {
            AcceptButton = btnAction;
            btnAction.Click += new EventHandler(btnReconnect_Click);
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
