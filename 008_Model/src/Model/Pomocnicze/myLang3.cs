using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Model.Pomocnicze
{
    /// <summary>
    /// The translation file of one language (Data\&lt;LANG&gt;\lang.xml, a TelbeDex.Napisy file):
    /// a section per form or subject, a field per text. A text missing from the file reads as
    /// the default the caller gives.
    /// </summary>
    public class myLang3
    {
        public TelbeDex.Napisy langfile;

        private readonly string _path;

        public myLang3(string path)
        {
            _path = path;
            langfile = new TelbeDex.Napisy(path, false);
        }

        /// <summary>The language's code: the name of the folder that holds the file ("EN").</summary>
        public string WczytajJezyk()
        {
            string[] parts = _path.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            return parts.Length > 1 ? parts[parts.Length - 2] : string.Empty;
        }

        public string ReadString(string section, string name, string defaultValue)
        {
            return langfile.ReadString(section, name, defaultValue, true);
        }

        /// <summary>
        /// Translates the Text of every control in the collection and in their children, each
        /// read under its Name in the section nazwaFormy; for a form its own caption as well,
        /// under the form's name.
        /// </summary>
        public void WczytajAutoDlaKontenera(Control.ControlCollection Controls, bool czyToforma, string nazwaFormy)
        {
            if (czyToforma && Controls.Owner != null)
                Controls.Owner.Text = ReadString(nazwaFormy, nazwaFormy, Controls.Owner.Text);
            foreach (Control c in Controls)
            {
                if (!string.IsNullOrEmpty(c.Name))
                    c.Text = ReadString(nazwaFormy, c.Name, c.Text);
                if (c.Controls.Count > 0)
                    WczytajAutoDlaKontenera(c.Controls, false, nazwaFormy);
            }
        }

        /// <summary>
        /// Translates the items of a context menu, each read under its own text in the section
        /// named by the menu's Tag.
        /// </summary>
        public void ReadKryptonContextMenu(KryptonContextMenu menu)
        {
            if (menu == null || menu.Tag == null) return;
            readItems(menu.Items, menu.Tag.ToString());
        }

        private void readItems(KryptonContextMenuCollection items, string section)
        {
            foreach (KryptonContextMenuItemBase item in items)
            {
                if (item is KryptonContextMenuItems)
                    readItems(((KryptonContextMenuItems)item).Items, section);
                else if (item is KryptonContextMenuItem)
                {
                    KryptonContextMenuItem mi = (KryptonContextMenuItem)item;
                    mi.Text = ReadString(section, mi.Text, mi.Text);
                    readItems(mi.Items, section);
                }
                else if (item is KryptonContextMenuHeading)
                    ((KryptonContextMenuHeading)item).Text = ReadString(section, ((KryptonContextMenuHeading)item).Text, ((KryptonContextMenuHeading)item).Text);
            }
        }

        /// <summary>
        /// The toolkit's global texts (OK, Cancel, …) of the section. The stand-in toolkit has no
        /// global strings to set, so nothing is changed there.
        /// </summary>
        public void LoadGlobalString(KryptonManager manager, string section)
        {
        }
    }
}
