/*
 * Thin wrapper that passes language loading, string lookup and control translation through to a
 * myLang3 instance built from a file path. It adds one thing of its own: a reverse lookup from
 * translated text back to key name.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace Model
{
    public class MyLang
    {

        private Model.Pomocnicze.myLang3 lang;

        public MyLang(string path)
        {



            lang = new Pomocnicze.myLang3(path);

        }



        public string WczytajJezyk()
        {
            return lang.WczytajJezyk();
        }



        public string ReadString(string section, string name, string defaultValue)
        {
            return lang.ReadString(section, name, defaultValue);
        }


        /// <summary>
        /// Scans every key of the section in order and returns the first whose translated text
        /// equals TranslatedValue exactly. With no match the result is an empty string.
        /// </summary>
        public string GetDefaultValue(string Section, string TranslatedValue)
        {

            List<string> names = lang.langfile.ReadAllSectionName(Section);

            foreach (string name in names)
            {

                string value = ReadString(Section, name, "");

                if (value == TranslatedValue)
                {
                    return name;
                }

            }


            return string.Empty;


        }


        public void WczytajAutoDlaKontenera(System.Windows.Forms.Control.ControlCollection Controls, bool czyToforma, string nazwaFormy)
        {
            lang.WczytajAutoDlaKontenera(Controls, czyToforma, nazwaFormy);
        }


        public void ReadKryptonContextMenu(KryptonContextMenu menu)
        {
            lang.ReadKryptonContextMenu(menu);
        }


        public void LoadGlobalString(KryptonManager manager, string section)
        {

            lang.LoadGlobalString(manager, section);

        }

		public void ToolTipForButton(KryptonButton btn, string holderName)
		{

		}
    }
}
