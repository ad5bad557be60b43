using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor.ImportView
{
    /// <summary>
    /// "Please wait" window of a running meter sequence with an Abort button. One at a time:
    /// ShowForm opens it over its owner, CloseForm closes it, Abort raises RequestAbort.
    /// </summary>
    public class frmAbortableWaitForm : KryptonForm
    {
        public static event EventHandler RequestAbort;

        private static frmAbortableWaitForm _form;

        private KryptonLabel lblText;
        private ProgressBar progressBar;
        private KryptonButton btnAbort;

        private frmAbortableWaitForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblText = new KryptonLabel();
            progressBar = new ProgressBar();
            btnAbort = new KryptonButton();
            SuspendLayout();

            lblText.AutoSize = false;
            lblText.Dock = DockStyle.Fill;
            lblText.Name = "lblText";
            lblText.TextAlign = ContentAlignment.MiddleCenter;

            progressBar.Dock = DockStyle.Bottom;
            progressBar.Name = "progressBar";
            progressBar.Style = ProgressBarStyle.Marquee;

            btnAbort.Dock = DockStyle.Bottom;
            btnAbort.Name = "btnAbort";
            btnAbort.Text = "Abort";
            btnAbort.Click += new EventHandler(btnAbort_Click);

            ClientSize = new Size(320, 120);
            ControlBox = false;
            Controls.Add(lblText);
            Controls.Add(progressBar);
            Controls.Add(btnAbort);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "frmAbortableWaitForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        public static void ShowForm(Form owner, string text, string title, Controler.Controler controler)
        {
            CloseForm();
            _form = new frmAbortableWaitForm();
            _form.Text = title;
            _form.lblText.Text = text;
            _form.btnAbort.Text = controler.readString("frmAbortableWaitForm", "btnAbort", _form.btnAbort.Text);
            _form.StartPosition = FormStartPosition.Manual;
            _form.Location = new Point(owner.Left + (owner.Width - _form.Width) / 2, owner.Top + (owner.Height - _form.Height) / 2);
            _form.Show(owner);
        }

        public static void CloseForm()
        {
            if (_form != null)
            {
                _form.Close();
                _form.Dispose();
                _form = null;
            }
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            if (RequestAbort != null)
                RequestAbort(this, EventArgs.Empty);
        }
    }
}
