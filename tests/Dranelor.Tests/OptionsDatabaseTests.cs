using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Microsoft.Win32;
using Model;
using Xunit;
using static Dranelor.Tests.Reach;

namespace Dranelor.Tests
{
    public sealed partial class InApp
    {
        /// <summary>
        /// Job 11: File > Options: reminder days 7, an e-mail address and server, language DE (a Data\DE folder beside
        /// the exe), OK (the "next start" note answered OK), then Options opened again.
        /// Returns "note|days stored in the engine|Lang node saved for the next start|days|mail|language label|language".
        /// </summary>
        public string OptionsSavedAndLanguageChanged()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "DE");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "lang.xml"), "<Napisy><Section name=\"frmOptions\"><Field name=\"lblLang\" value=\"Sprache\"/></Section></Napisy>");
            using (var flag = new Bitmap(16, 11)) flag.Save(Path.Combine(dir, "flag.png"), System.Drawing.Imaging.ImageFormat.Png);
            string r = null, before = null, exe = ProgramData.ExeDirectory;
            // The folder of the executable as a start of Dranelor.exe gives it (here the test host is the executable).
            ProgramData.ExeDirectory = AppDomain.CurrentDomain.BaseDirectory + "\\";
            try
            {
                Ui(() =>
                {
                    before = Ctl.getLang;
                    _onDialog = f =>
                    {
                        Field<NumericUpDown>(f, "numTestOffset").Value = 7;
                        Field<Control>(f, "tbMail").Text = "admin@example.com";
                        Field<Control>(f, "tbHost").Text = "smtp.example.com";
                        var item = Field<KryptonContextMenuItems>(f, "langItems").Items.OfType<KryptonContextMenuItem>().Single(i => i.Text == "DE");
                        f.GetType().GetMethod("langItem_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { item, EventArgs.Empty });
                        // OK after this tick: the note it opens is answered by a later tick.
                        _onDialog = note => { r = Said(note) + "|"; Click(note, "OK"); };
                        f.BeginInvoke(new MethodInvoker(() => Click(f, "OK")));
                    };
                    Call(frmMain.MainForm, "options");
                    // What a restarted program reads: the engine's setting through a new client, the saved Lang node.
                    var engine = new Model.DostawcyDanych.PrivaRenHandler(frmMain.MainForm.EngineUrl, frmMain.MainForm.UseHttpBinding, 0);
                    var settings = new System.Xml.XmlDocument();
                    settings.Load(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Dranelor", "Dranelor", "settingDranelor.xml"));
                    r += engine.getValue(ProgramData.SettingKeys.TestOffset.ToString()) + "|" + settings.SelectSingleNode("/Settings/Lang/@Current").Value + "|";

                    _onDialog = f =>
                    {
                        r += Field<NumericUpDown>(f, "numTestOffset").Value + "|" + Field<Control>(f, "tbMail").Text + "|"
                            + Field<Control>(f, "lblLang").Text + "|" + Field<Control>(f, "btnLang").Text;
                        Click(f, "Cancel");
                    };
                    Call(frmMain.MainForm, "options");
                });
            }
            finally
            {
                Ui(() => Ctl.changeLang(before));
                ProgramData.ExeDirectory = exe;
                Directory.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), true);
            }
            return r;
        }

        /// <summary>
        /// File > Help and File > Program log. Returns "what Help said|what opening the log threw".
        /// </summary>
        public string HelpAndProgramLog()
        {
            string r = null;
            Ui(() =>
            {
                _onDialog = f => { r = Said(f) + "|"; Click(f, "OK"); };
                Call(frmMain.MainForm, "kryptonContextMenuItem29_Click");
                try { Call(frmMain.MainForm, "kryptonContextMenuItem28_Click_1"); r += "opened"; }
                catch (TargetInvocationException e) { r += e.InnerException.GetType().Name + ": " + e.InnerException.Message; }
            });
            return r;
        }

        private const string EngineKey = "SOFTWARE\\WOW6432Node\\PrivaRen";

        /// <summary>
        /// Job 12: User > Backup (save dialog answered with the name), then User > Restore from that file. With
        /// withKey false the registry holds no engine connection string. Returns what the windows said.
        /// </summary>
        public string BackupAndRestore(string database, string backup, bool withKey)
        {
            _seen.Clear();
            string r = string.Empty;
            if (withKey)
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(EngineKey)) key.SetValue("ConnectionString", database);
            try
            {
                Ui(() =>
                {
                    // Each window in turn: a file dialog gets the name, a message is noted and answered OK.
                    Action<Form> answer = null;
                    answer = f => { _onDialog = answer; if (!Fill(f, backup)) { r += Said(f) + "|"; Click(f, "OK"); } };
                    _onDialog = answer;
                    Call(frmMain.MainForm, "btnBackup_Click");
                    Call(frmMain.MainForm, "btnRestore_Click");
                    _onDialog = null;
                });
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(EngineKey, false);
            }
            return r + _seen.Count;
        }

        /// <summary>User > repair button: the question answered with the given button. Returns what the click ended in.</summary>
        public string RepairDatabase(string button)
        {
            string r = "done";
            Ui(() =>
            {
                _answer = button;
                try { Call(frmMain.MainForm, "btnRepairDB_Click"); }
                catch (TargetInvocationException e) { r = e.InnerException.GetType().Name + ": " + e.InnerException.Message; }
                _answer = "OK";
            });
            return r;
        }
    }

    [Collection("tsa")]
    public class OptionsDatabaseTests
    {
        private readonly TsaApp _app;
        public OptionsDatabaseTests(TsaApp app) { _app = app; }

        private static string DataFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Dranelor", "Dranelor"); }
        }

        [Fact]
        public void Job11_OptionsSavedAndLanguageChangedForTheNextStart()
        {
            Assert.Equal("MessageBoxForm: The language is used from the next start of the program.|7|DE|7|admin@example.com|Sprache|DE",
                _app.App.OptionsSavedAndLanguageChanged());
        }

        [Fact]
        public void HelpFileAndProgramLog()
        {
            string r = _app.App.HelpAndProgramLog();
            // Help opens DATA\<lang>\help.pdf with the desktop's program: none is shipped, so the error is shown.
            Assert.StartsWith("MessageBoxForm: Cannot find the specified file|", r);
            // The log the program writes is opened with the desktop's program, which Mono can't hand a document to.
            Assert.EndsWith("|Win32Exception: Access denied", r);
            Assert.Contains("INFO: Starting Dranelor", File.ReadAllText(Path.Combine(DataFolder, "programlogger.log")));
        }

        [Fact]
        public void Job12_BackupCopiesTheLocalDatabaseAndRestoreFailsWithoutTheWindowsServiceManager()
        {
            string database = Path.Combine(Path.GetTempPath(), "BRITELINLocal.db");
            string backup = Path.Combine(Path.GetTempPath(), "tsa-backup.db");
            File.Delete(backup);
            byte[] before = File.ReadAllBytes(database);
            // The key where Windows keeps the 32-bit engine's settings (its registry redirection).
            Assert.Equal("MessageBoxForm: Done.|MessageBoxForm: Fail.|4", _app.App.BackupAndRestore(database, backup, true));
            Assert.Equal(before, File.ReadAllBytes(backup));
            // Restore stops the engine with "cmd.exe /C net stop": there is no cmd.exe, so nothing is replaced.
            Assert.Equal(before, File.ReadAllBytes(database));
        }

        [Fact]
        public void BackupAndRestoreDoNothingWithoutTheEngineConnectionString()
        {
            string backup = Path.Combine(Path.GetTempPath(), "tsa-nokey.db");
            File.Delete(backup);
            Assert.Equal("0", _app.App.BackupAndRestore(Path.Combine(Path.GetTempPath(), "BRITELINLocal.db"), backup, false));
            Assert.False(File.Exists(backup));
        }

        [Fact]
        public void RepairAsksFirstAndItsSqlServerStatementFailsOnTheSqliteStore()
        {
            Assert.Equal("done", _app.App.RepairDatabase("Cancel"));
            Assert.Contains("no such table: Trees", _app.App.RepairDatabase("OK"));
        }
    }
}
