using System.Drawing;
using System.Windows.Forms;

namespace Dranelor
{
    /// <summary>
    /// The window shown while the main window starts. It is shown by Program.Main on the UI thread
    /// and closed by frmMain once the view is ready.
    /// </summary>
    public class SplashScreen : Form
    {
        private static SplashScreen _window;

        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 200);
            BackColor = Color.White;
            Label title = new Label();
            title.Dock = DockStyle.Fill;
            title.TextAlign = ContentAlignment.MiddleCenter;
            title.Font = new Font(FontFamily.GenericSansSerif, 20F, FontStyle.Bold);
            title.Text = Application.ProductName;
            Controls.Add(title);
        }

        public static void ShowWindow()
        {
            if (_window != null)
                return;
            _window = new SplashScreen();
            _window.Show();
            _window.Update();
        }

        public static void CloseWindow()
        {
            if (_window == null)
                return;
            _window.Close();
            _window = null;
        }
    }
}
