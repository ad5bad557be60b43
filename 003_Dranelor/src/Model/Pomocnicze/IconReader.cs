using System.Drawing;
using System.Windows.Forms;

namespace Model.Pomocnicze
{
    /// <summary>
    /// The icon shown beside a stored file (node files, test files). The file itself is not on disk
    /// (only its name and extension are known), and there is no shell here to give the icon
    /// associated with an extension, so every file gets the plain system icon at the size asked.
    /// </summary>
    public static class IconReader
    {
        public enum IconSize
        {
            Large = 0,
            Small = 1
        }

        /// <summary>
        /// name is the file name with its extension. linkOverlay (a shortcut arrow) has no
        /// meaning for the plain icon.
        /// </summary>
        public static Icon GetFileIcon(string name, IconSize size, bool linkOverlay)
        {
            return new Icon(SystemIcons.WinLogo, size == IconSize.Small ? SystemInformation.SmallIconSize : SystemInformation.IconSize);
        }
    }
}
