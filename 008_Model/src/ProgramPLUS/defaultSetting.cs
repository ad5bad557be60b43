using System;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Collections.Generic;

namespace ProgramPLUS
{
    /// <summary>
    /// Plik setting pobiera domysle ustawienie z katalogu bazowego aplikacji lub z katalogu APPDATA
    /// </summary>
    internal class defaultSetting : IDisposable
    {
        /// <summary>
        /// type of injectiion file location
        /// </summary>
        public enum Directory
        {
            /// <summary>
            /// in root of application
            /// </summary>
            Application,
            /// <summary>
            /// in appdata for all user
            /// </summary>
            AllUser,
            /// <summary>
            /// in current user appdata directory
            /// </summary>
            CurrentUser
        }

        public static string GenerateFilesettingName()
        {
            return "setting" + Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath) + ".xml"; 
        }


        /// <summary>
        /// pobiera plik z katalogu aplikacji
        /// </summary>
        public defaultSetting()
            : this(Directory.Application)
        {}

        /// <summary>
        /// generuje sciezke
        /// </summary>
        protected static string GeneratePath(Directory lokalizacja)
        {
            string path;

            switch (lokalizacja)
            {
                case Directory.AllUser: path = System.IO.Path.GetFullPath(System.Windows.Forms.Application.CommonAppDataPath + "\\..\\");
                    break;
                case Directory.CurrentUser: path = System.IO.Path.GetFullPath(System.Windows.Forms.Application.UserAppDataPath + "\\..\\");
                    break;
                case Directory.Application:
                default: path = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                    break;
            }
            return path;
        }

        /// <summary>
        /// bierze pod uwage wskazany plik
        /// </summary>
        /// <param name="customFile"></param>
        public defaultSetting(string customFile)
        {
            //ustawiam pliki na bazowe katalogi aplikacji
            plik = customFile;
            plikXML = new TelbeDex.Napisy(plik, true);
        }


        /// <summary>
        /// general settings surface for application
        /// </summary>
        /// <param name="lokalziacja">position of setting in disc</param>
        public defaultSetting(Directory lokalziacja)
        {
            plik = GeneratePath(lokalziacja) + GenerateFilesettingName();
            plikXML = new TelbeDex.Napisy(plik, true);
        }


        internal static string fileLocalisation(Directory lokalziacja)
        {
            return GeneratePath(lokalziacja) + GenerateFilesettingName();
        }

        /// <summary>
        /// plik dla domyślnych ustawień
        /// </summary>
        private TelbeDex.Napisy plikXML = null;
        /// <summary>
        /// Nazwa/Sekcja w której przechowujemy ustawienia
        /// </summary>
        private string section = "default";
        /// <summary>
        /// Wskazuje ścieżkę do pliku
        /// </summary>
        string plik = "";

        protected void Delete(string name)
        {
            plikXML.DeletePoleWSekcji(section, name);
        }
        /// <summary>
        /// Ustawia pole
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        protected void Set(string name, string value)
        {
            plikXML.WriteString(section, name, value);
        }

        protected void Set(string name, int value)
        {
            Set(name, value.ToString());
        }
        protected void Set(string name, double value)
        {
            Set(name, value.ToString());
        }
        protected void Set(string name, float value)
        {
            Set(name, value.ToString());
        }
        protected void Set(string name, bool value)
        {
            Set(name, value.ToString());
        }
        protected void Set(string name, Dictionary<string, string> value)
        {
            if (value != null && value.Count > 0)
            {
                foreach (string key in value.Keys)
                {
                    plikXML.WriteExString(section, name, key, value[key]);
                }
            }
        }
        /// <summary>
        /// Pobiera wartość z jako obiekt typu Dictionary gdzie string1 to pole w pliku z customowym zakresem (eq. Color_0), a string2 z value (State.Active).
        /// Jeśli nie znalazł to zwraca keyAndDefalutValue
        /// </summary>
        protected Dictionary<string, string> Get(string name, Dictionary<string, string> keyAndDefalutValue)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string key in keyAndDefalutValue.Keys)
            {
                string readValue;
                if (name == "ReportStyleTableDetails" && keyAndDefalutValue[key].StartsWith("=IIf"))
                {
                    string replacingValue1 = null;
                    string replacingValue2 = null;
                    readValue = keyAndDefalutValue[key];
                    switch (key)
                    {
                        case "Color":
                            replacingValue1 = plikXML.ReadStringExactValue(section, name, key + "_0", "Black");
                            replacingValue2 = plikXML.ReadStringExactValue(section, name, key + "_1", "Red");
                            break;
                        case "FontWeight":
                            replacingValue1 = plikXML.ReadStringExactValue(section, name, key + "_0", "Normal");
                            replacingValue2 = plikXML.ReadStringExactValue(section, name, key + "_1", "Normal");
                            break;
                        case "FontStyle":
                            replacingValue1 = plikXML.ReadStringExactValue(section, name, key + "_0", "Normal");
                            replacingValue2 = plikXML.ReadStringExactValue(section, name, key + "_1", "Normal");
                            break;

                    }
                    if (replacingValue1 != null && replacingValue2 != null)
                        result.Add(key, readValue.Replace("%STYL_0%", replacingValue1).Replace("%STYL_1%", replacingValue2));
                }
                else
                {
                    readValue = plikXML.ReadStringExactValue(section, name, key, keyAndDefalutValue[key]);
                    result.Add(key, readValue);
                }
            }
            return result;
        }
        /// <summary>
        /// Pobiera konfigurację jako string
        /// </summary>
        protected string Get(string name, string defaultValue)
        {
                return plikXML.ReadString(section, name, defaultValue, false);
        }
        /// <summary>
        /// Pobiera konfigurację jako string z użyciem formatu
        /// </summary>
        protected string Get(string name, string defaultValue, bool format)
        {
            return plikXML.ReadString(section, name, defaultValue, format);

        }
        /// <summary>
        /// Pobiera konfigurację jako int
        /// </summary>
        protected int Get(string name, int defaultValue)
        {
            string val = Get(name, "");
            int retVal;
            if (int.TryParse(val, out retVal))
            {
                return retVal;
            }
            else
            {
                return defaultValue;
            }
        }
        /// <summary>
        /// Pobiera konfigurację jako double
        /// </summary>
        protected double Get(string name, double defaultValue)
        {
            string val = Get(name, "");
            double retVal;
            if (double.TryParse(val, out retVal))
            {
                return retVal;
            }
            else
            {
                return defaultValue;
            }
        }
        /// <summary>
        /// Pobiera konfigurację jako float
        /// </summary>
        protected float Get(string name, float defaultValue)
        {
            string val = Get(name, "");
            float retVal;
            if (float.TryParse(val, out retVal))
            {
                return retVal;
            }
            else
            {
                return defaultValue;
            }
        }
        /// <summary>
        /// Pobiera konfigurację jako bool
        /// </summary>
        protected bool Get(string name, bool defaultValue)
        {
            string val = Get(name, "");
            bool retVal;
            if (bool.TryParse(val, out retVal))
            {
                return retVal;
            }
            else
            {
                return defaultValue;
            }
        }


        public Dictionary<string, string> GetAllValues(string section, string field)
        {
               return plikXML.ReadeAllValues(section, field);
        }

        /// <summary>
        /// Pobiera wszystkie wartości z pola field z section default (ze slotów)
        /// </summary>
        /// <param name="field"></param>
        public Dictionary<string, string> GetAllValues(string field)
        {
                return plikXML.ReadeAllValues(field);

        }
        public void SetAllValues(string section, string field, List<string> values)
        {
            plikXML.WriteAllValues(section, field, values);
        }

        public void SetAllValues(string field, List<string> values)
        {
            plikXML.WriteAllValues(field, values,true);
        }



        public virtual void Save()
        {
            bool isNew = !File.Exists(plik);
            plikXML.Save();
            if (isNew) ApplicationDataAndAccesInSystem.SetFileAttributes(plik);
        }



        /// <summary>
        /// destruktor 
        /// </summary>
        public virtual void Dispose()
        {
            if (plikXML != null)
            {
                Save();
            plikXML = null;
}
        }
    }//fa klasy default_setting
}
