using System.Configuration;

namespace Dranelor
{
    /// <summary>
    /// The user's settings of the program: where PrivaRen (the engine) is reached and the one-off
    /// flags of the start. The defaults are the DefaultSettingValue attributes below: Mono's settings
    /// provider saves nothing while the exe.config holds a userSettings section, so App.config has none.
    /// </summary>
    internal sealed class BritelinSettings : ApplicationSettingsBase
    {
        private static BritelinSettings defaultInstance = (BritelinSettings)Synchronized(new BritelinSettings());

        public static BritelinSettings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>True only in a fresh settings version, until frmMain has run Upgrade once.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool IsUpdateRequired
        {
            get { return (bool)this["IsUpdateRequired"]; }
            set { this["IsUpdateRequired"] = value; }
        }

        /// <summary>The engine address: PrivaRen's named pipe on this machine, or its http address.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("net.pipe://localhost/BRITELINPipe")]
        public string EngineURL
        {
            get { return (string)this["EngineURL"]; }
            set { this["EngineURL"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseHttpBinding
        {
            get { return (bool)this["UseHttpBinding"]; }
            set { this["UseHttpBinding"] = value; }
        }

        /// <summary>Set once the files of the older local version have been imported.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool LocalFilesImported
        {
            get { return (bool)this["LocalFilesImported"]; }
            set { this["LocalFilesImported"] = value; }
        }

        public override void Save()
        {
            // Mono's settings provider writes every value, and one that was never assigned as an
            // empty text; assigning each value to itself gives it its text.
            foreach (SettingsPropertyValue value in PropertyValues)
                value.PropertyValue = value.PropertyValue;
            base.Save();
        }
    }
}
