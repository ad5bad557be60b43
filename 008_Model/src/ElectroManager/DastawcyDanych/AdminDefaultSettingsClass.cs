/*
 * Two-level admin settings. The outer object reads publicDataUse from its own settings file, which
 * is chosen by a directory location. From that value it derives the default data folder, either
 * all-users or current-user. In that folder it opens userMainConfig.xml as the second level, which
 * holds the language and a custom data location. Save and Dispose handle the second level first,
 * then the base.
 */
using System;
using System.IO;
using ProgramPLUS;

namespace ElectroManager.DastawcyDanych
{
    class adminDefaultSettinClassLevel2 : defaultSetting
    {
        public adminDefaultSettinClassLevel2(string customFile)
            : base(customFile)
        {
        }

        public string defaultLang
        {
            get
            {
                return Get("defaultLang", "PL");
            }
            set
            {
                Set("defaultLang", value);
            }
        }

    
        public string DataLocation
        {
            get
            {
                string tmpValue = Get("dataLocation","");

                // Null, not an empty string, signals an unset location, so callers can fall back
                // to the default.
                if (String.IsNullOrEmpty(tmpValue)) return null;//using default location instead

                if (!tmpValue.EndsWith("\\")) { tmpValue += "\\"; };//add back slach to path

                return tmpValue;
            }
            set
            {
                // Assigning null deletes the key, so the getter returns null afterwards.
                if (value == null) Delete("dataLocation");
                else Set("dataLocation", value);
            }

        }
    }


    class adminDefaultSettingClass : defaultSetting
    {

        internal static new string adminSettingFileLocalisation(defaultSetting.Directory lokalizacja)
        {
                 return defaultSetting.fileLocalisation(lokalizacja);
        }


        private adminDefaultSettinClassLevel2 poziom2 = null;


        public adminDefaultSettingClass(defaultSetting.Directory lokalizacja)
            : base(lokalizacja)
        {
            //ustawienia wyższego poziomu
            poziom2 = new adminDefaultSettinClassLevel2(defaultDataLocation + "userMainConfig.xml");

        }



        public bool publicDataUse
        {
            get
            {
                return Get("publicDataUse", true);
            }
            set
            {
                Set("publicDataUse", value);
            }
        }


        private string defaultDataLocation
        {
            get
            {

                //domyślna lokalizacja pliku z ustawieniami - default
                string defaultDataLocation;

                // True picks the all-users folder and false the current-user folder; when the key
                // is absent it defaults to true.
                if (publicDataUse) defaultDataLocation = defaultSetting.GeneratePath(Directory.AllUser);
                else defaultDataLocation = defaultSetting.GeneratePath(Directory.CurrentUser);

                if (!defaultDataLocation.EndsWith("\\")) { defaultDataLocation += "\\"; };//add back slach to path

                return defaultDataLocation;
            }
        }




        public string DataLocation
        {
            get
            {
                
                // A custom location wins; otherwise the default folder is used. Either way the
                // result ends with a backslash.
                string outValue = poziom2.DataLocation;

                if (String.IsNullOrEmpty(outValue)) outValue = defaultDataLocation;//jeżeli nie ustawiono używamy lokalizacji domyślnej

                if (!outValue.EndsWith("\\")) { outValue += "\\"; };//add back slach to path

                return outValue;
            }
            set
            {
                if (value == null) poziom2.DataLocation = null;
                else poziom2.DataLocation = value;
            }
        }

        /// <summary>
        /// True whenever no custom location is stored in the second level.
        /// </summary>
        public bool DataLocationIsDefault
        {
            get
            {
                return String.IsNullOrEmpty(poziom2.DataLocation); 
            }

        }




public string defaultLang
{
    get
    {
        return poziom2.defaultLang;
    }
    set
    {
        poziom2.defaultLang = value;
    }
}




        public override void Save()
        {
            if (poziom2 != null) poziom2.Save();
            base.Save();
        }




        /// <summary>
        /// After Dispose the second level is gone, so DataLocation and defaultLang can no longer be
        /// used.
        /// </summary>
        public override void Dispose()
        {
            poziom2.Dispose();
            poziom2 = null;
            base.Dispose();
        }



    }
}
