using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dranelor.MainControls;
using PrivaRen.Tests;
using Xunit;
using static Dranelor.Tests.Reach;

namespace Dranelor.Tests
{
    /// <summary>
    /// The program's start as a user has it: Dranelor.exe's Main (in an application domain of its own, so
    /// that Assembly.GetEntryAssembly() is Dranelor) on a first start (no data folder). The modal windows
    /// it opens are answered from code as a user would answer them.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsWizardLogsNewAdminInShowsCustomerTreeAndEndsOnClose()
        {
            string dir = FirstStartFolder();
            using (new MonoService(dir, Path.Combine(dir, "reg")))
            {
                var run = new StartRun();
                // The wizard only: the controller logs the admin it has just made in (no login window).
                Assert.Equal(new[] { "frmConfigWizard", "frmMain" }, run.App.WaitForMainWindow());
                Assert.Equal("admin", run.App.Read("USER"));
                Assert.Equal("True True True", run.App.Read("Tabs"));

                // Home > New customer: the dialog gets a name and OK; the customer opens as the tree's root
                // (shown by its short name).
                Assert.Equal("ACME", run.App.AddCustomer("Acme Works", "ACME"));
                Assert.True(run.Close());
            }
        }

        [Fact]
        public void EngineDownShowsDisconnectedThenFailViewAndEndsOnClose()
        {
            FirstStartFolder();
            var run = new StartRun();
            Assert.Equal(new[] { "frmDisconnected", "frmMain" }, run.App.WaitForMainWindow());
            Assert.Equal("ErrorView False False False", run.App.Read("View") + " " + run.App.Read("Tabs"));
            Assert.True(run.Close());
        }

        /// <summary>A first start: the program's data folder (Mono's CommonApplicationData) removed.</summary>
        private static string FirstStartFolder()
        {
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Dranelor", "Dranelor");
            if (Directory.Exists(data)) Directory.Delete(data, true);
            File.Delete(Path.Combine(Path.GetTempPath(), "BRITELINLocal.db"));
            string dir = Path.Combine(Path.GetTempPath(), "dranelor-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "reg"));
            return dir;
        }
    }

    /// <summary>Dranelor.exe's Main on a thread of its own, in its own application domain.</summary>
    sealed class StartRun
    {
        private readonly AppDomain _domain;
        private readonly Thread _main;
        private Exception _error;
        public readonly StartDriver App;

        public StartRun()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            _domain = AppDomain.CreateDomain("Dranelor-start", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = Path.Combine(bin, "Dranelor.exe.config") });
            App = (StartDriver)_domain.CreateInstanceAndUnwrap(typeof(StartDriver).Assembly.FullName, typeof(StartDriver).FullName);
            _main = new Thread(() => { try { _domain.ExecuteAssembly(Path.Combine(bin, "Dranelor.exe")); } catch (Exception e) { _error = e; } });
            _main.SetApartmentState(ApartmentState.STA);
            _main.Start();
        }

        /// <summary>Closes the main window as its close box does; true when Main has returned without an error.</summary>
        public bool Close()
        {
            App.CloseMainWindow();
            bool ended = _main.Join(60000);
            try { AppDomain.Unload(_domain); } catch (Exception) { }
            if (_error != null) throw new Exception("Main failed", _error);
            return ended;
        }
    }

    /// <summary>Runs inside the program's domain: answers its modal windows and reads its main window.</summary>
    public sealed class StartDriver : MarshalByRefObject
    {
        private readonly HashSet<Form> _answered = new HashSet<Form>();

        public override object InitializeLifetimeService() { return null; }

        /// <summary>Answers the modal windows of the start until the main window shows; returns the type names of the windows seen.</summary>
        public List<string> WaitForMainWindow()
        {
            var seen = new List<string>();
            for (int i = 0; i < 300 && (frmMain.MainForm == null || !frmMain.MainForm.Visible); i++)
            {
                seen.AddRange(Answer(f => Press(f, "btnOk")));
                Thread.Sleep(200);
            }
            if (frmMain.MainForm != null && frmMain.MainForm.Visible) seen.Add("frmMain");
            return seen;
        }

        /// <summary>The wizard and the new-customer dialog get OK, any other window its close/cancel button.</summary>
        private IEnumerable<string> Answer(Action<Form> onCustomer)
        {
            List<Form> open;
            try { open = Application.OpenForms.Cast<Form>().ToList(); } catch (InvalidOperationException) { yield break; }
            foreach (Form f in open.Where(f => f.Modal && f.IsHandleCreated && f.Visible && _answered.Add(f)))
            {
                yield return f.GetType().Name;
                if (f is frmConfigWizard) f.BeginInvoke(new MethodInvoker(() => Press(f, "btnOk")));
                else if (f is frmAddCustomer) f.BeginInvoke(new MethodInvoker(() => onCustomer(f)));
                else f.BeginInvoke(new MethodInvoker(() => { if (!Press(f, "btnClose") && !Press(f, "btnCancel")) f.Close(); }));
            }
        }

        /// <summary>Home &gt; New customer, as its click does; returns the tree's top node once it shows.</summary>
        public string AddCustomer(string name, string shortName)
        {
            frmMain.MainForm.BeginInvoke(new MethodInvoker(() => Call(frmMain.MainForm, "btnNewCustomer_Click")));
            var seen = new List<string>();
            for (int i = 0; i < 150 && !seen.Contains("frmAddCustomer"); i++, Thread.Sleep(200))
                seen.AddRange(Answer(f =>
                {
                    Find(f, "tbName").Text = name;
                    Find(f, "tbShortName").Text = shortName;
                    Press(f, "btnOk");
                }));
            string top = null;
            for (int i = 0; i < 150 && top == null; i++, Thread.Sleep(200))
                top = Ui(() =>
                {
                    BaseControl view = Field<BaseControl>(frmMain.MainForm, "MainControl");
                    TreeView tree = view == null || view.IsDisposed ? null : Field<TreeView>(view, "tree");
                    return tree != null && tree.Nodes.Count > 0 ? tree.Nodes[0].Text : null;
                });
            return top;
        }

        public string Read(string what)
        {
            return Ui(() =>
            {
                frmMain main = frmMain.MainForm;
                switch (what)
                {
                    case "USER": return main.GetControler.USER == null ? null : main.GetControler.USER.LOGIN;
                    case "Tabs": return string.Join(" ", new[] { "kryptonRibbonTab1", "kryptonRibbonTab2", "tabUserManagment" }
                        .Select(t => Field<ComponentFactory.Krypton.Ribbon.KryptonRibbonTab>(main, t).Visible));
                    default: return string.Join(" ", Field<Control>(main, "mainHolder").Controls.Cast<Control>().Select(c => c.GetType().Name));
                }
            });
        }

        public void CloseMainWindow()
        {
            frmMain.MainForm.BeginInvoke(new MethodInvoker(frmMain.MainForm.Close));
        }

        private static string Ui(Func<string> read)
        {
            string value = null;
            frmMain.MainForm.Invoke(new MethodInvoker(() => value = read()));
            return value;
        }

        private static bool Press(Form f, string button)
        {
            Control c = Find(f, button);
            if (c == null || !c.Enabled) return false;
            ((IButtonControl)c).PerformClick();
            return true;
        }

        private static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).FirstOrDefault();
        }

    }
}
