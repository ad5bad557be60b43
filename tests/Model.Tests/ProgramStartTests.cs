using System.Collections.Generic;
using System.IO;
using System.Xml;
using Xunit;

namespace Model.Tests
{
    /// <summary>Job 4: the program's start (data folder, mainSettings.xml, settingDranelor.xml, language).</summary>
    public class ProgramStartTests
    {
        [Fact]
        public void StartWritesSettingsFilesReadsThemBackAndLoadsLanguage()
        {
            ProgramData program = new ProgramData();
            string location = program.DataLocation;
            Assert.True(File.Exists(location + "mainSettings.xml"));
            Assert.True(File.Exists(location + "settingDranelor.xml"));

            program.SaveLocalInterfaceStyle("Tree", new Dictionary<string, string> { { "Width", "240" } });
            Assert.Equal("240", new ProgramData().GetLocalINterfaceStyle("Tree", "Width"));

            // a language is a Data\<LANG>\lang.xml file: sections of texts, missing ones read as the default
            string langFile = TestData.NewFolder() + "XX/lang.xml";
            Directory.CreateDirectory(Path.GetDirectoryName(langFile));
            File.WriteAllText(langFile, "<Napisy><Section name=\"Main\"><Field name=\"hello\" value=\"Hallo\" /></Section></Napisy>");
            program.changeLang(langFile);
            Assert.Equal("Hallo", program.lang.ReadString("Main", "hello", "Hello"));
            Assert.Equal("Bye", program.lang.ReadString("Main", "bye", "Bye"));

            XmlDocument saved = new XmlDocument();
            saved.Load(location + "settingDranelor.xml");
            Assert.Equal("XX", saved.SelectSingleNode("/Settings/Lang").Attributes["Current"].Value);
        }
    }
}
