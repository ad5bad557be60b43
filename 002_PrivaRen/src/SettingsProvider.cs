/*
 * Keeps the program's settings as registry values: the main and local connection strings, an
 * output directory, a stored version number, and named endpoints in an Endpoints subkey. Every
 * getter and setter goes straight to the registry with no caching, so a change is seen by the next
 * read. When no output directory is stored, a BRITELINFiles folder beside the entry assembly is
 * used instead.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace PrivaRen
{
    /// <summary>
    /// Stores settings under HKLM\Software\PrivaRen. Each access opens Software for writing and
    /// creates the subkey if it is missing, so reads also need write access to HKLM.
    /// </summary>
    class SettingsProvider
    {

        /// <summary>
        /// Compiled-in version number, kept separate from the CurrentVersion value stored in the
        /// registry.
        /// </summary>
        internal readonly static int Version = 1;
        const string SubKeyName = "PrivaRen";
        /// <summary>
        /// Returns the BRITELINFiles folder next to the entry assembly, always ending in a
        /// backslash, and creates the folder if it does not exist.
        /// </summary>
        private static string GetDefultOutputDirectory()
        {
            string defaultDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            if (!defaultDir.EndsWith("\\"))
            {
                defaultDir += "\\";
            }
            defaultDir += @"BRITELINFiles\";

            if (!Directory.Exists(defaultDir))
            {
                Directory.CreateDirectory(defaultDir);
            }

            return defaultDir;
        }

        public static string DefaultFileOutput
        {
            get
            {
                // Prefers the stored DefaultOutputDirectory, otherwise uses the default folder,
                // creating it if needed. A stored path without a trailing backslash gets one
                // appended, so callers can concatenate file names directly.
                var val = !string.IsNullOrEmpty(DefaultOutputDirectory) ? DefaultOutputDirectory : GetDefultOutputDirectory();
                if (!val.EndsWith("\\"))
                {
                    val += "\\";
                }

                return val;
            }
            internal set
            {
                // Writes straight to the registry value; storing an empty string makes the getter
                // fall back to the default folder.
                DefaultOutputDirectory = value;
            }
        }

        public static string ConnectionString
        {
            get
            {
                RegistryKey rk = Registry.LocalMachine;
                var temp = rk.OpenSubKey("Software", true);
                // Returns null when the value is absent or is not stored as a string.
                return temp.CreateSubKey(SubKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree).GetValue("ConnectionString") as string;
            }
            set
            {
                RegistryKey rk = Registry.LocalMachine;
                var temp = rk.OpenSubKey("Software", true);
                // Like the getters, the setters create the PrivaRen key on first use; here
                // CreateSubKey is called without a permission-check argument.
                temp.CreateSubKey(SubKeyName).SetValue("ConnectionString", value);

            }
        }

        public static string DefaultOutputDirectory
        {
            get
            {
                RegistryKey rk = Registry.LocalMachine;
                var temp = rk.OpenSubKey("Software", true);
                return temp.CreateSubKey(SubKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree).GetValue("DefaultOutputDirectory") as string;
            }
            set
            {
                RegistryKey rk = Registry.LocalMachine;
                var temp = rk.OpenSubKey("Software", true);
                temp.CreateSubKey(SubKeyName).SetValue("DefaultOutputDirectory", value);

            }
        }

        public static string LocalConnectionString
        {
            get
            {
                RegistryKey rk = Registry.LocalMachine;
                var temp = rk.OpenSubKey("Software", true);
                return temp.CreateSubKey(SubKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree).GetValue("LocalConnectionString") as string;
            }
            set
            {
                RegistryKey rk = Registry.LocalMachine;
                var temp = rk.OpenSubKey("Software", true);
                temp.CreateSubKey(SubKeyName).SetValue("LocalConnectionString", value);

            }
        }

        public static int CurrentVersion
        {
            get
            {
                RegistryKey rk = Registry.LocalMachine;
                var temp = rk.OpenSubKey("Software", true);
                var val = temp.CreateSubKey(SubKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree).GetValue("Version");
                int vrs = 1;
                // Only a string value that parses as an integer is returned. A missing value, any
                // other stored type or unparseable text gives 1.
                if (!int.TryParse(val as string, out vrs))
                {
                    return 1;
                }
                return vrs;
            }
            set
            {
                RegistryKey rk = Registry.LocalMachine;
                var temp = rk.OpenSubKey("Software", true);
                temp.CreateSubKey(SubKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree).SetValue("Version", value);
            }
        }

        public static void AddEndpoint(string Name, string Url, string Port)
        {
            RegistryKey rk = Registry.LocalMachine;
            var temp = rk.OpenSubKey("Software", true);
            // Stores "Url:Port" under a value named Name in the Endpoints subkey, and reusing a
            // name overwrites it. Example: Name "api", Url "host" and Port "8080" store
            // "host:8080".
            temp.CreateSubKey(SubKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree).CreateSubKey("Endpoints").SetValue(Name, string.Format("{0}:{1}", Url,Port));
        }

        public static Dictionary<string,string> GetEndpoints()
        {
            RegistryKey rk = Registry.LocalMachine;
            var temp = rk.OpenSubKey("Software", true);
            RegistryKey global = temp.CreateSubKey(SubKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            
             // Creates Endpoints if it is missing, so with no endpoints the result is an empty
             // dictionary.
             global= global.CreateSubKey("Endpoints");
            Dictionary<string, string> mEndpoints = new Dictionary<string, string>();
            foreach (string endpointName in global.GetValueNames())
            {
                 object endpointValue = global.GetValue(endpointName);
                 // Registry value names are unique within a key, so Add cannot hit a duplicate key
                 // here.
                 mEndpoints.Add(endpointName, endpointValue.ToString());

            }
            return mEndpoints;
        }

    }
}
