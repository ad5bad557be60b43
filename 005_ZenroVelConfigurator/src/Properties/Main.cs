using System.Configuration;

namespace ZenroVelConfigurator
{
    /// <summary>
    /// The importer's settings (ZenroVelConfigurator.exe.config).
    /// </summary>
    internal sealed class Main : ApplicationSettingsBase
    {
        private static Main defaultInstance = (Main)Synchronized(new Main());

        public static Main Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string DatabaseConnectionString
        {
            get { return (string)this["DatabaseConnectionString"]; }
        }
    }
}
