using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor.MainControls
{
    /// <summary>
    /// "Please wait" window shown while a long operation runs. One window at a time: ShowForm opens
    /// it (or changes its text when it is already open) and CloseForm closes it, also when called
    /// from a worker thread.
    /// </summary>
    public class frmWaitForm : KryptonForm
    {
        private static frmWaitForm _form;

        private KryptonLabel lblText;
        private ProgressBar progressBar;

        public static void ShowForm(string text, string title, Form owner)
        {
            if (_form == null)
            {
                _form = new frmWaitForm();
                _form.Show(owner);
            }
            _form.Text = title;
            _form.lblText.Text = text;
            // The caller usually goes on working on the UI thread: paint the window now.
            _form.Refresh();
        }

        public static void CloseForm()
        {
            frmWaitForm form = _form;
            _form = null;
            if (form == null)
                return;
            if (form.InvokeRequired)
                form.BeginInvoke(new MethodInvoker(form.Close));
            else
                form.Close();
        }

        private frmWaitForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblText = new KryptonLabel();
            progressBar = new ProgressBar();
            SuspendLayout();

            lblText.AutoSize = false;
            lblText.Dock = DockStyle.Fill;
            lblText.Name = "lblText";
            lblText.TextAlign = ContentAlignment.MiddleCenter;

            progressBar.Dock = DockStyle.Bottom;
            progressBar.MarqueeAnimationSpeed = 30;
            progressBar.Name = "progressBar";
            progressBar.Style = ProgressBarStyle.Marquee;

            ClientSize = new Size(360, 100);
            Controls.Add(lblText);
            Controls.Add(progressBar);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "frmWaitForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
