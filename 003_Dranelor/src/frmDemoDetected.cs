using System;
using System.Windows.Forms;

namespace Dranelor
{
    /// <summary>
    /// Shown when the periodic registration check (RegistrationChecker.demoDetected) finds that the
    /// program now runs as a demo: says so, and offers the registration window.
    /// </summary>
    public class frmDemoDetected : frmNotice
    {
        public static void showForm(Controler.Controler controler, Form owner)
        {
            using (frmDemoDetected form = new frmDemoDetected(controler))
            {
                form.ShowDialog(owner);
            }
        }

        private frmDemoDetected(Controler.Controler controler)
            : base(controler, "frmDemoDetected", "Demo version", "The program is not registered and now works as a demo version.", "btnRegister", "Register")
        {
            btnAction.Click += new EventHandler(btnRegister_Click);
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
