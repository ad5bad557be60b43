using System;
using System.Windows.Forms;

namespace Dranelor
{
    static class Program
    {
        /// <summary>
        /// The program variant, chosen from the registered user name once the registration check
        /// has run (frmMain); BaseControl shows the VW report only for VWGroup.
        /// </summary>
        public enum ProgramInstance { Default, VWGroup }

        private static ProgramInstance _instance = ProgramInstance.Default;

        public static ProgramInstance Instance
        {
            get { return _instance; }
        }

        public static void SetInstanceType(ProgramInstance instance)
        {
            _instance = instance;
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SplashScreen.ShowWindow();
            frmMain main = new frmMain();
            // The constructor closes (and so disposes) the window when no user is logged in while
            // the database is reachable; the program then ends.
            if (!main.IsDisposed)
                Application.Run(main);
        }
    }
}
