/*
 * Finds installed interface languages, each stored as a subfolder of the Data folder beside the
 * executable that holds lang.xml and flag.png. It fills a Krypton context menu with one item per
 * such folder, loads a language's flag, and resolves the path of a language file with fallbacks.
 */
using System;
using System.Windows.Forms;

namespace Model
{
    public class langSource
    {


        public enum typJezyka
        {
            Interfejs,
            Flag
        }

        static private string plik(typJezyka element)
        {
            switch (element)
            {
                case typJezyka.Interfejs: return "lang.xml";
                case typJezyka.Flag: return "flag.png";

            }

            return null;
        }

        /// <summary>
        /// Both kinds of file live in per-language subfolders of ExeDirectory plus "Data\\".
        /// </summary>
        static private string katalog(typJezyka element)
        {
            switch (element)
            {
                case typJezyka.Interfejs: 
                case typJezyka.Flag:   return ProgramData.ExeDirectory + "Data\\";
             
                
            }

            return null;
        }


        public delegate void FuncSelectLangWithMenuItemsDelegate(object sender, EventArgs e);


       static public void GenerateLangList(typJezyka element, ref ComponentFactory.Krypton.Toolkit.KryptonContextMenu menu, FuncSelectLangWithMenuItemsDelegate onClick)
        {
            var name = System.IO.Directory.GetDirectories(katalog(element));

            ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems menugroup = null;

            // The language items go into the first top-level entry whose Tag reads
            // "ItemsLangMenu"; without one, the menu is left unchanged.
            for (int i = 0; i < menu.Items.Count; i++)
            {
                if (menu.Items[i].Tag != null)
                {


                    if (menu.Items[i].Tag.ToString() == "ItemsLangMenu") { menugroup = (ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems)menu.Items[i]; break; }
                }


            }

            if (menugroup == null) return;



            // Old entries are cleared so repeated calls do not list a language twice.
            menugroup.Items.Clear();

            for (int i = 0; i < name.Length; i++)
            {
                // A folder is listed only if it has a flag and the file for the requested kind;
                // for Flag both checks test the same file.
                if (System.IO.File.Exists(name[i] + "\\flag.png") == false) continue;
                if (System.IO.File.Exists(name[i] + "\\" + plik(element)) == false) continue;



                ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem blue = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
                // The item text is the folder name, which is the form of language name that
                // GetLangFlag and PathToLangXML take.
                blue.Text = System.IO.Directory.GetParent(name[i] + "\\flag.png").Name;
                // The open stream keeps the file locked while the image is alive. Read through a
                // stream, not FromFile: Mono hands FromFile's path to native GDI+ as it is, and a
                // path with '\\' is not found there.
                blue.Image = System.Drawing.Bitmap.FromStream(System.IO.File.OpenRead(name[i] + "\\flag.png"));
                // The delegate is wrapped so that each item's Click calls onClick with that item
                // as the sender.
                if (onClick != null) blue.Click += new EventHandler(onClick.Invoke);


                menugroup.Items.Add(blue);
            }

        }


       static public System.Drawing.Image GetLangFlag(string lang)
       {

           if(System.IO.File.Exists(katalog(typJezyka.Flag) + lang + "\\" + plik(typJezyka.Flag)))  return System.Drawing.Bitmap.FromFile(katalog(typJezyka.Flag) + lang + "\\" + plik(typJezyka.Flag));

           return null;
       }

        internal static string PathToLangXML(string lang)
        {

            // Lookup order: first a language folder name such as "PL", then lang taken as a full
            // file path, then the PL folder's lang.xml, which is returned without checking that it
            // exists.
            if (System.IO.File.Exists(katalog(typJezyka.Interfejs) + lang + "\\" + plik(typJezyka.Interfejs)))
            {
                string path = katalog(typJezyka.Interfejs) + lang + "\\" + plik(typJezyka.Interfejs);

                return path;
            }

            else if (System.IO.File.Exists(lang))
            {
                return lang;
            }

            else
            {
                return katalog(typJezyka.Interfejs) + "PL\\" + plik(typJezyka.Interfejs);
            }



        }

         

    }
}
