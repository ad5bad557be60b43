using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Controler;
using Dranelor.MainControls;
using Dranelor.MainControls.Tests;
using Model.Obiekty;
using PrivaRen.Tests;
using Xunit;
using static Dranelor.Tests.Reach;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dranelor.Tests
{
    /// <summary>
    /// Dranelor.exe started as a user starts it (its Main, in an application domain of its own so that
    /// Assembly.GetEntryAssembly() is Dranelor, as the program's resource reads need), against PrivaRen
    /// under mono-service on a fresh registry: the first-start wizard is answered OK from code by the driver
    /// T, which runs inside the program's domain.
    /// </summary>
    public abstract class DranelorApp<T> : IDisposable where T : MarshalByRefObject, IInApp
    {
        private readonly MonoService _engine;
        private readonly AppDomain _domain;
        private readonly Thread _main;
        public readonly T App;

        protected DranelorApp(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "dranelor-" + name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "reg"));
            // The program's data folder (Mono's CommonApplicationData): a first start has none.
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Dranelor", "Dranelor");
            if (Directory.Exists(data)) Directory.Delete(data, true);
            File.Delete(Path.Combine(Path.GetTempPath(), "BRITELINLocal.db"));
            _engine = new MonoService(dir, Path.Combine(dir, "reg"));

            string bin = AppDomain.CurrentDomain.BaseDirectory;
            _domain = AppDomain.CreateDomain("Dranelor-" + name, null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = Path.Combine(bin, "Dranelor.exe.config") });
            App = (T)_domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
            _main = new Thread(() => { try { _domain.ExecuteAssembly(Path.Combine(bin, "Dranelor.exe")); } catch (Exception) { } }) { IsBackground = true };
            _main.Start();
            App.WaitForMainWindow();
        }

        public void Dispose()
        {
            App.CloseMainWindow();
            _main.Join(60000);
            try { AppDomain.Unload(_domain); } catch (Exception) { }
            _engine.Dispose();
        }
    }

    /// <summary>How the drivers reach into the program's windows: fields, the handlers clicks call, controls.</summary>
    internal static class Reach
    {
        public static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in Find<T>(c)) yield return t;
            }
        }

        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Calls the handler a click calls.</summary>
        public static void Call(object o, string handler, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (m == null) continue;
                m.Invoke(o, args.Length > 0 ? args : new object[] { null, EventArgs.Empty });
                return;
            }
            throw new MissingMethodException(handler);
        }
    }

    /// <summary>What a driver in the program's domain does for DranelorApp.</summary>
    public interface IInApp
    {
        void WaitForMainWindow();
        void CloseMainWindow();
    }

    /// <summary>The program with customer "Acme Works" open and a device under it.</summary>
    public sealed class TsaApp : DranelorApp<InApp>
    {
        public TsaApp() : base("tsa")
        {
            Device = App.OpenCustomerWithDevice();
        }

        /// <summary>Type and short name of the device the jobs work on.</summary>
        public readonly string Device;
    }

    /// <summary>Runs inside the program's domain: drives frmMain/BaseControl on their UI thread.</summary>
    public sealed partial class InApp : MarshalByRefObject, IInApp
    {
        // What the next modal window gets: a button to press, a file name for a file dialog, or an action.
        private static string _answer = "OK";
        private static string _file;
        private static Action<Form> _onDialog;
        private static readonly List<string> _seen = new List<string>();
        private static readonly HashSet<Form> _handled = new HashSet<Form>();
        private static System.Windows.Forms.Timer _closer;

        public override object InitializeLifetimeService() { return null; }

        public void WaitForMainWindow()
        {
            for (int i = 0; i < 600 && (frmMain.MainForm == null || !frmMain.MainForm.IsHandleCreated || !frmMain.MainForm.Visible); i++)
            {
                // First start: the wizard (PrivaRen on this computer, SQLite) is confirmed with its OK button.
                Form wizard = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f is frmConfigWizard);
                if (wizard != null && wizard.IsHandleCreated) wizard.BeginInvoke(new MethodInvoker(() => Click(wizard, "OK")));
                Thread.Sleep(200);
            }
            Assert.NotNull(frmMain.MainForm);
            Ui(() =>
            {
                _closer = new System.Windows.Forms.Timer { Interval = 300 };
                _closer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (f != frmMain.MainForm && f.Modal && f.Visible && _handled.Add(f))
                        {
                            _seen.Add(f.GetType().Name + ": " + f.Text + " " + Texts(f));
                            if (_onDialog != null) { var a = _onDialog; _onDialog = null; a(f); }
                            else if (_file != null && Fill(f, _file)) _file = null;
                            else if (!Click(f, _answer)) f.Close();
                        }
                };
                _closer.Start();
            });
        }

        public void CloseMainWindow()
        {
            if (frmMain.MainForm != null && !frmMain.MainForm.IsDisposed)
                frmMain.MainForm.BeginInvoke(new MethodInvoker(frmMain.MainForm.Close));
        }

        private static string Texts(Control parent)
        {
            return string.Join(" ", parent.Controls.Cast<Control>().Select(c => c.Text + " " + Texts(c)).Where(t => t.Trim().Length > 0));
        }

        private static bool Click(Control parent, string text)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is IButtonControl && c.Text.Replace("&", "") == text && c.Enabled && c.Visible) { ((IButtonControl)c).PerformClick(); return true; }
                if (Click(c, text)) return true;
            }
            return false;
        }

        /// <summary>A file dialog: the name goes in its file name box, then Save/Open.</summary>
        private static bool Fill(Control parent, string file)
        {
            ComboBox name = Find<ComboBox>(parent).FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            if (name == null) return false;
            name.Text = file;
            return Click(parent, "Save") || Click(parent, "Open");
        }

        private static void Ui(Action a)
        {
            Exception error = null;
            frmMain.MainForm.Invoke(new MethodInvoker(() => { try { a(); } catch (Exception e) { error = e; } }));
            if (error != null) throw new Exception(error.ToString());
        }

        private static Controler.Controler Ctl { get { return frmMain.MainForm.GetControler; } }
        private static BaseControl View { get { return Field<BaseControl>(frmMain.MainForm, "MainControl"); } }

        private static void Wait(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(200);
        }

        /// <summary>A customer (new-customer dialog's controller call) opened as the change-customer dialog does, with a device under it.</summary>
        public string OpenCustomerWithDevice()
        {
            string text = null;
            Ui(() =>
            {
                var values = new Dictionary<string, object>
                {
                    { itemNode.TREEFILED.TRE_ParentID.ToString(), -1L },
                    { itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Customer },
                    { itemNode.TREEFILED.TRE_Name.ToString(), "Acme Works" },
                    { itemNode.TREEFILED.TRE_ShortName.ToString(), "ACME" },
                    { itemNode.TREEFILED.TRE_State.ToString(), (int)itemNode.State.Normal },
                };
                Ctl.AddNewCustomer(new itemNode(values));
                Ctl.changeCustomer(Ctl.getCustomerList().First(c => c.Name == "Acme Works"));
                TreeView tree = Field<TreeView>(View, "tree");
                tree.SelectedNode = tree.Nodes[0];
                View.addNewNode(itemNode.NodeType.Device);
                text = Ctl.CurrentNode.type + " " + Ctl.CurrentNode.ShortName;
            });
            return text;
        }

        private static DataGridView Grid(object view) { return Field<DataGridView>(view, "kryptonDataGridView1"); }

        /// <summary>Selects the newest test in the tests grid, as a click on its row does.</summary>
        private static void SelectNewest(OverallTestGrid grid)
        {
            DataGridView g = Grid(grid);
            DataGridViewRow newest = g.Rows.Cast<DataGridViewRow>().OrderBy(row => ((Test)row.Tag).ID).Last();
            g.ClearSelection();
            newest.Selected = true;
        }

        /// <summary>
        /// Job 4: a file added as a test (what "Add file" does after its file dialog),
        /// seen on the attachments page, the value deleted ("Delete", Yes), then the test deleted (tests grid "Delete",
        /// Yes). Returns "rows|rows|values|tests".
        /// </summary>
        public string FileTestAddViewDelete(string file)
        {
            string r = null;
            Ui(() =>
            {
                Test test = Ctl.addNewTest(Ctl.CurrentNode, DateTime.Now, new List<TestPrototype> { new ValueBinary(file) });
                var grid = Field<OverallTestGrid>(View, "overallTestGrid1");
                grid.addTest(test);
                Field<ComponentFactory.Krypton.Navigator.KryptonNavigator>(View, "bottomNavigator").SelectedPage = Field<ComponentFactory.Krypton.Navigator.KryptonPage>(View, "pageDocs");
                SelectNewest(grid);
                var files = Field<TestsView>(View, "tableFiles");
                r = files.rowCount + "|";
                _answer = "Yes";
                Grid(files).Rows[0].Selected = true;
                Call(View, "btnDelFiles_Click");
                r += files.rowCount + "|" + Ctl.getTests(test).Count + "|";
                SelectNewest(grid);
                Call(View, "btnOverAllTestDelete_Click");
                _answer = "OK";
                r += grid.getAllTests().Count;
            });
            return r;
        }

        /// <summary>
        /// Job 4, other tests: "Template" (frmOtherTestWindow: new template with one sub-test, "Select as template"),
        /// "Add" (frmOtherTerstManagment, Save), edit (double click: "Mark/Unmark All", Save), "Delete" (Yes).
        /// Returns "node's template|rows|passed|rows|stored".
        /// </summary>
        public string OtherTestTemplateAddEditDelete()
        {
            string r = null;
            Ui(() =>
            {
                _onDialog = f =>
                {
                    Call(f, "kryptonButton1_Click");
                    Field<Control>(f, "tbOTName").Text = "Visual check";
                    DataGridView g = Grid(f);
                    int row = g.Rows.Add();
                    g.Rows[row].Cells[0].Value = "Housing";
                    f.GetType().GetMethod("kryptonDataGridView1_CellEndEdit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { g, new DataGridViewCellEventArgs(0, row) });
                    Call(f, "btnSelect_Click");
                };
                Call(View, "btnOtherTestsTemplate_Click");
                OtherTest template = Ctl.GetOtherTestsTemplateForNode(Ctl.CurrentNode);
                r = (template == null ? "no template" : template.Name) + "|";

                Field<OverallTestGrid>(View, "overallTestGrid1").ClearSelection();
                _onDialog = f => { if (f is frmOtherTerstManagment) Call(f, "kryptonButton1_Click"); else f.Close(); };
                Call(View, "btnAddOtherTest_Click");
                DataGridView others = Field<DataGridView>(View, "OtherTestsTable");
                r += others.Rows.Count + "|";

                _onDialog = f => { if (f is frmOtherTerstManagment) { Call(f, "kryptonButton3_Click"); Call(f, "kryptonButton1_Click"); } else f.Close(); };
                View.GetType().GetMethod("OtherTestsTable_CellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(View, new object[] { others, new DataGridViewCellEventArgs(0, 0) });
                r += others.Rows[0].Cells["OTHERTEST_EVAL"].Value + "|";

                var grid = Field<OverallTestGrid>(View, "overallTestGrid1");
                SelectNewest(grid);
                Test owner = grid.getSelected()[0];
                others.Rows[0].Selected = true;
                _answer = "Yes";
                Call(View, "btnDeleteOtherTest_Click");
                _answer = "OK";
                r += others.Rows.Count + "|" + Ctl.GetOtherTestsForNode(Ctl.CurrentNode, owner).Count;
            });
            return r;
        }

        /// <summary>
        /// Job 4, DF Plus: a result saved as a meter download saves it (controller's SaveMedicalResults), shown on the
        /// "Seculife results" page, opened (click: frmDfPlusResultsView) and deleted ("Delete", Yes).
        /// Returns "rows|window|rows|results".
        /// </summary>
        public string DfPlusResultViewDelete()
        {
            string r = null;
            Ui(() =>
            {
                var result = new DranelorFetcher.Structures.Base.TestMemoryNode { TestType = DranelorFetcher.Structures.Base.MemoryStructure.TestType.Pulse, Evaluation = DranelorFetcher.Structures.Base.MemoryStructure.Evaluate.Pass };
                result.MeasurementResults[DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator.PULSE_TEST_CHANNEL_K3] = "1000";
                var data = new Dictionary<itemNode, Dictionary<DranelorFetcher.Structures.Base.TestMemoryNode, List<string>>>
                {
                    { Ctl.CurrentNode, new Dictionary<DranelorFetcher.Structures.Base.TestMemoryNode, List<string>> { { result, new List<string> { "imp/kWh" } } } }
                };
                Ctl.SaveMedicalResults(data, new TestingDevice { Name = "Seculife", SerialNumber = "1" });
                View.prepareView(Ctl.CurrentNode);
                var grid = Field<OverallTestGrid>(View, "overallTestGrid1");
                Field<ComponentFactory.Krypton.Navigator.KryptonNavigator>(View, "bottomNavigator").SelectedPage = Field<ComponentFactory.Krypton.Navigator.KryptonPage>(View, "pageDFplus");
                SelectNewest(grid);
                DataGridView meters = Field<DataGridView>(View, "MetersTable");
                r = meters.Rows.Count + "|";
                _seen.Clear();
                View.GetType().GetMethod("MetersTable_CellClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(View, new object[] { meters, new DataGridViewCellEventArgs(0, 0) });
                r += string.Join(",", _seen.Select(t => t.Split(':')[0])) + "|";
                _answer = "Yes";
                meters.Rows[0].Selected = true;
                Call(View, "btnDeleteDfPlusTest_Click");
                _answer = "OK";
                r += meters.Rows.Count + "|" + Ctl.DFResultsForTest(grid.getSelected()[0]).Count;
            });
            return r;
        }

        /// <summary>Job 5: ribbon "Search" (frmSearch, phrase typed, Search) and the quick search box, then "Clear filter".</summary>
        public string SearchAndQuickSearch(string phrase)
        {
            string result = null;
            Ui(() =>
            {
                Call(frmMain.MainForm, "btnSearch_Click");
                frmSearch search = Application.OpenForms.OfType<frmSearch>().Single();
                Field<Control>(search, "tbPhrase").Text = phrase;
                Call(search, "btnSearch_Click");
                int found = Field<DataGridView>(search, "gridResult").Rows.Count;
                search.Close();

                var box = Field<ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTextBox>(frmMain.MainForm, "fastSearchTextBox");
                box.Text = phrase;
                Call(frmMain.MainForm, "fastSearchButton_Click");
                Application.DoEvents();
                frmSearch quick = Application.OpenForms.OfType<frmSearch>().Single();
                int quickFound = Field<DataGridView>(quick, "gridResult").Rows.Count;
                quick.Close();
                Call(frmMain.MainForm, "clearFastTestButton_Click");
                result = found + "|" + quickFound + "|" + box.Text;
            });
            return result;
        }

        /// <summary>
        /// Search rules: a second ribbon Search brings back the one window it tracks; "All customers" searches every
        /// customer and leaves the localisation empty; an empty quick search opens nothing.
        /// Returns "windows|found|localisation|windows after empty quick search".
        /// </summary>
        public string SearchRules(string phrase)
        {
            string r = null;
            Ui(() =>
            {
                Call(frmMain.MainForm, "btnSearch_Click");
                Call(frmMain.MainForm, "btnSearch_Click");
                r = Application.OpenForms.OfType<frmSearch>().Count() + "|";
                frmSearch search = Application.OpenForms.OfType<frmSearch>().Single();
                Field<Control>(search, "tbPhrase").Text = phrase;
                Field<CheckBox>(search, "cbAllCustomers").Checked = true;
                Call(search, "btnSearch_Click");
                DataGridView grid = Field<DataGridView>(search, "gridResult");
                r += grid.Rows.Count + "|" + grid.Rows[0].Cells["TAB_PATH"].Value + "|";
                search.Close();
                Field<ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTextBox>(frmMain.MainForm, "fastSearchTextBox").Text = string.Empty;
                Call(frmMain.MainForm, "fastSearchButton_Click");
                r += Application.OpenForms.OfType<frmSearch>().Count();
            });
            return r;
        }

        /// <summary>
        /// Job 10: the search window's Export (file dialog answered with the name). The tests grid's Export goes through
        /// ExportConfigurationForm to the OleDb/Jet exporter, a Windows component: followed through the code, not run.
        /// </summary>
        public string ExportSearch(string file, string phrase)
        {
            string opened = "opened";
            Ui(() =>
            {
                Call(frmMain.MainForm, "btnSearch_Click");
                frmSearch search = Application.OpenForms.OfType<frmSearch>().Single();
                Field<Control>(search, "tbPhrase").Text = phrase;
                Call(search, "btnSearch_Click");
                _file = file;
                try { Call(search, "btnExport_Click"); }
                catch (TargetInvocationException e) { opened = e.InnerException.GetType().Name; }
                search.Close();
            });
            return opened;
        }

        /// <summary>Job 13: Help/About and Register. Returns what the windows said and whether the program is still a demo.</summary>
        public string AboutAndRegister()
        {
            _seen.Clear();
            Ui(() =>
            {
                Call(frmMain.MainForm, "kryptonContextMenuItem1_Click");
                Call(frmMain.MainForm, "kryptonContextMenuItem2_Click");
            });
            return string.Join("\n", _seen) + "\ndemo=" + Registration.IsDemo + "\ntitle=" + frmMain.MainForm.Text;
        }
    }

    [CollectionDefinition("tsa")]
    public class TsaCollection : ICollectionFixture<TsaApp> { }

    [Collection("tsa")]
    public class TestsSearchExportAboutTests
    {
        private readonly TsaApp _app;
        public TestsSearchExportAboutTests(TsaApp app) { _app = app; }

        [Fact]
        public void Job4_TestsAndOtherTests()
        {
            Assert.StartsWith("Device", _app.Device);
            string file = Path.Combine(Path.GetTempPath(), "tsa-protocol.txt");
            File.WriteAllText(file, "protocol");
            Assert.Equal("1|0|0|0", _app.App.FileTestAddViewDelete(file));
            Assert.Equal("Visual check|1|True|0|0", _app.App.OtherTestTemplateAddEditDelete());
            Assert.Equal("1|frmDfPlusResultsView|0|0", _app.App.DfPlusResultViewDelete());
        }

        [Fact]
        public void Job5_SearchAndQuickSearch()
        {
            Assert.StartsWith("Device", _app.Device);
            Assert.Equal("1|1|", _app.App.SearchAndQuickSearch(_app.Device.Split(' ')[1]));
        }

        [Fact]
        public void SearchWindowRules()
        {
            Assert.StartsWith("Device", _app.Device);
            Assert.Equal("1|1||0", _app.App.SearchRules(_app.Device.Split(' ')[1]));
        }

        [Fact]
        public void Job10_SearchResultExportedToXls()
        {
            Assert.StartsWith("Device", _app.Device);
            string file = Path.Combine(Path.GetTempPath(), "tsa-search.xls");
            File.Delete(file);
            // The controller then opens the file with the desktop's program; Mono cannot hand a document to one
            // (Process.Start of a non-executable file: Win32Exception), so the click ends there (README).
            Assert.Equal("Win32Exception", _app.App.ExportSearch(file, _app.Device.Split(' ')[1]));
            // An .xls (BIFF in an OLE2 compound file) starts with the compound file signature.
            Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, File.ReadAllBytes(file).Take(4).ToArray());
        }

        [Fact]
        public void Job13_AboutAndRegisterStayDemo()
        {
            string said = _app.App.AboutAndRegister();
            Assert.Contains("frmAbout", said);
            Assert.Contains("(demo)", said);
            Assert.Contains("Registration", said);
            Assert.Contains("demo=True", said);
        }
    }
}
