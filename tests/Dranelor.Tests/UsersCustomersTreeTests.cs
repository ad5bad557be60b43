using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dranelor.MainControls;
using Model.Obiekty;
using PrivaRen.Tests;
using Xunit;
using static Dranelor.Tests.Reach;

namespace Dranelor.Tests
{
    /// <summary>The program on a first start (DranelorApp), driven by UctInApp.</summary>
    public sealed class UctApp : DranelorApp<UctInApp>
    {
        public UctApp() : base("uct") { }
    }

    /// <summary>
    /// Runs in the program's domain and on its UI thread: calls the handlers the clicks call. Each modal window that
    /// opens is given to the next queued answer (which may return false to be asked again on the next tick, e.g.
    /// until a grid is filled); without one, "Yes" or "OK" is pressed.
    /// </summary>
    public sealed class UctInApp : MarshalByRefObject, IInApp
    {
        private static readonly Queue<Func<Form, bool>> _answers = new Queue<Func<Form, bool>>();
        private static readonly Dictionary<Form, Func<Form, bool>> _bound = new Dictionary<Form, Func<Form, bool>>();
        private static readonly HashSet<Form> _active = new HashSet<Form>();
        private static readonly List<string> _said = new List<string>();
        private static System.Windows.Forms.Timer _closer;
        private static bool _hung;
        private static readonly Dictionary<Form, int> _ticks = new Dictionary<Form, int>();

        public override object InitializeLifetimeService() { return null; }

        public void WaitForMainWindow()
        {
            for (int i = 0; i < 600 && (frmMain.MainForm == null || !frmMain.MainForm.IsHandleCreated || !frmMain.MainForm.Visible); i++)
            {
                Form wizard = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f is frmConfigWizard);
                if (wizard != null && wizard.IsHandleCreated) wizard.BeginInvoke(new MethodInvoker(() => Press(wizard, "OK")));
                Thread.Sleep(200);
            }
            if (frmMain.MainForm == null) throw new InvalidOperationException("no main window");
            Ui(() =>
            {
                _closer = new System.Windows.Forms.Timer { Interval = 300 };
                _closer.Tick += Answer;
                _closer.Start();
            });
        }

        /// <summary>
        /// Answers the modal windows. Mono fires no timer again while its Tick runs, so a second timer answers the
        /// windows an answer opens; a window whose answer is running is skipped.
        /// </summary>
        private static void Answer(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                if (f != frmMain.MainForm && f.Modal && f.Visible && !f.IsDisposed && !_active.Contains(f))
                {
                    Func<Form, bool> answer;
                    if (!_bound.TryGetValue(f, out answer) && _answers.Count > 0)
                        _bound[f] = answer = _answers.Dequeue();
                    int ticks;
                    _ticks[f] = ticks = _ticks.TryGetValue(f, out ticks) ? ticks + 1 : 1;
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    string said = f.GetType().Name + (text != null ? ": " + text.GetValue(f) : "");
                    var inner = new System.Windows.Forms.Timer { Interval = 300 };
                    inner.Tick += Answer;
                    inner.Start();
                    _active.Add(f);
                    try
                    {
                        if (answer == null) { if (!Press(f, "Yes") && !Press(f, "OK")) f.Close(); }
                        else if (!answer(f))
                        {
                            if (ticks < 100) continue;
                            _said.Add("gave up on " + f.GetType().Name);
                            f.Close();
                        }
                        _bound.Remove(f);
                        _said.Add(said);
                    }
                    finally
                    {
                        _active.Remove(f);
                        inner.Stop();
                        inner.Dispose();
                    }
                }
        }

        public void CloseMainWindow()
        {
            if (frmMain.MainForm != null && !frmMain.MainForm.IsDisposed)
                frmMain.MainForm.BeginInvoke(new MethodInvoker(frmMain.MainForm.Close));
        }

        private static bool Press(Control parent, string text)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is IButtonControl && c.Text.Replace("&", "") == text && c.Enabled && c.Visible) { ((IButtonControl)c).PerformClick(); return true; }
                if (Press(c, text)) return true;
            }
            return false;
        }

        /// <summary>A file dialog: the name in its file name box, then Open.</summary>
        private static Func<Form, bool> OpenFile(string file)
        {
            return f =>
            {
                ComboBox name = Find<ComboBox>(f).First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                name.Text = file;
                return Press(f, "Open");
            };
        }

        private static void Ui(Action a)
        {
            Exception error = null;
            if (_hung) throw new InvalidOperationException("the program stopped answering in an earlier test");
            IAsyncResult done = frmMain.MainForm.BeginInvoke(new MethodInvoker(() => { try { a(); } catch (Exception e) { error = e; } }));
            _hung = !done.AsyncWaitHandle.WaitOne(TimeSpan.FromMinutes(2));
            if (_hung) throw new InvalidOperationException("the program did not answer; so far: " + Said);
            if (error != null) throw new Exception(error.ToString());
        }

        /// <summary>Runs on the UI thread, then lets the closer answer until no answer is left.</summary>
        private static string Run(Func<string> a)
        {
            string r = null;
            _said.Clear();
            _answers.Clear();
            _bound.Clear();
            Ui(() => r = a());
            if (_answers.Count + _bound.Count > 0) throw new InvalidOperationException("a window expected was not shown; so far: " + Said);
            return r;
        }

        private static Controler.Controler Ctl { get { return frmMain.MainForm.GetControler; } }
        private static BaseControl View { get { return Field<BaseControl>(frmMain.MainForm, "MainControl"); } }

        private static void Type(Control form, string box, string text) { Field<Control>(form, box).Text = text; }

        private static string Said { get { return string.Join("; ", _said); } }

        private static bool Has(string user)
        {
            return Ctl.getAllUsers().Any(u => u.LOGIN + ":" + u.uType == user);
        }

        /// <summary>Users window (ribbon "Users"): the row of the login selected as a click selects it.</summary>
        private static frmUserManagment UsersWindow(string select)
        {
            frmUserManagment users = Application.OpenForms.OfType<frmUserManagment>().SingleOrDefault();
            if (users == null)
            {
                Call(frmMain.MainForm, "btnUserManagment_Click");
                users = Application.OpenForms.OfType<frmUserManagment>().Single();
            }
            if (select != null)
                Field<DataGridView>(users, "gridUsers").Rows.Cast<DataGridViewRow>().Single(r => ((User)r.Tag).LOGIN == select).Selected = true;
            return users;
        }

        /// <summary>Ribbon login: login and password typed, "Log in".</summary>
        private static void LogIn(string login, string password)
        {
            Field<ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTextBox>(frmMain.MainForm, "tbLogin").Text = login;
            Field<ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTextBox>(frmMain.MainForm, "tbPW").Text = password;
            Call(frmMain.MainForm, "btnLogin_Click");
        }

        /// <summary>
        /// Job 1: Users — New, login/password typed, Save; the row selected, login and mail changed, Save; "Log out",
        /// log in as that user, "Log out", log in as admin; the row selected, "Delete", Yes.
        /// Returns "after add|after edit|user after login|logged after logout|after delete".
        /// </summary>
        public string UsersAddEditLogInOutDelete()
        {
            return Run(() =>
            {
                frmUserManagment users = UsersWindow(null);
                Call(users, "btnNew_Click");
                Type(users, "tbLogin", "jank");
                Type(users, "tbPassword", "pw1");
                Call(users, "btnSave_Click");
                string r = Has("jank:normal") + "|";
                users = UsersWindow("jank");
                Type(users, "tbLogin", "jan");
                Type(users, "tbMail", "jan@example.com");
                Call(users, "btnSave_Click");
                r += (Has("jan:normal") && !Has("jank:normal")) + "," + Ctl.getAllUsers().Single(u => u.LOGIN == "jan").MailAddress + "|";
                users.Close();

                Call(frmMain.MainForm, "btnLogout_Click");
                LogIn("jan", "pw1");
                r += Ctl.USER.LOGIN + "|";
                Call(frmMain.MainForm, "btnLogout_Click");
                r += (Ctl.USER == null) + "|";
                LogIn("admin", "admin");

                users = UsersWindow("jan");
                Call(users, "btnDelete_Click");
                users.Close();
                return r + Has("jan:normal");
            });
        }

        /// <summary>
        /// Rules the user jobs rest on: Save with an empty login is refused with a message; a wrong password logs
        /// nobody in; a user who is not an admin can't delete a user (the controller asks, then refuses); answering No
        /// keeps the user. Returns "users|messages|after wrong password|after delete by normal user|after No".
        /// </summary>
        public string UserRules()
        {
            return Run(() =>
            {
                frmUserManagment users = UsersWindow(null);
                Call(users, "btnNew_Click");
                Type(users, "tbPassword", "pw2");
                int before = Ctl.getAllUsers().Count;
                Call(users, "btnSave_Click");
                string r = (Ctl.getAllUsers().Count == before) + "|" + Said + "|";
                Type(users, "tbLogin", "ewa");
                Call(users, "btnSave_Click");
                users.Close();

                Call(frmMain.MainForm, "btnLogout_Click");
                LogIn("ewa", "wrong");
                r += (Ctl.USER == null) + "|";
                LogIn("ewa", "pw2");
                users = UsersWindow("admin");
                Call(users, "btnDelete_Click");
                r += Has("admin:admin") + "|";
                users.Close();
                Call(frmMain.MainForm, "btnLogout_Click");
                LogIn("admin", "admin");

                _answers.Enqueue(f => Press(f, "No"));
                users = UsersWindow("ewa");
                Call(users, "btnDelete_Click");
                users.Close();
                return r + Has("ewa:normal");
            });
        }

        private static string Tree()
        {
            Func<TreeNode, string> text = null;
            text = n => ((itemNode)n.Tag).type + (n.Nodes.Count > 0 ? "(" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(text)) + ")" : "");
            return string.Join(",", Field<TreeView>(View, "tree").Nodes.Cast<TreeNode>().Select(text));
        }

        /// <summary>
        /// Job 2: "New customer" (name and short name, OK) opens the new customer; an object added to it; another
        /// customer added; "Change customer" (the first customer's row, OK) opens the first again.
        /// Returns "tree after add|customer after change".
        /// </summary>
        public string CustomersAddChange()
        {
            return Run(() =>
            {
                AddCustomer("Gamma Sp. z o.o.", "GAMMA");
                string r = Ctl.CurrentCustomer.Name + ":" + Tree() + "|";
                Field<TreeView>(View, "tree").SelectedNode = Field<TreeView>(View, "tree").Nodes[0];
                View.addNewNode(itemNode.NodeType.Object);
                AddCustomer("Delta", "DELTA");

                _answers.Enqueue(PickCustomer("Gamma Sp. z o.o."));
                Call(frmMain.MainForm, "btnOpen_Click");
                return r + Ctl.CurrentCustomer.Name + ":" + Tree();
            });
        }

        /// <summary>
        /// Job 2, "Merge data" (local to local): source customer picked ("Select from", its row, OK), destination the
        /// current one ("Select to"), the source's object dropped on the destination. Returns the destination's tree.
        /// </summary>
        public string MergeData()
        {
            return Run(() =>
            {
                AddCustomer("Sigma", "SIGMA");
                Field<TreeView>(View, "tree").SelectedNode = Field<TreeView>(View, "tree").Nodes[0];
                View.addNewNode(itemNode.NodeType.Object);
                AddCustomer("Omega", "OMEGA");
                int step = 0;
                _answers.Enqueue(f =>
                {
                    var source = Field<TreeView>(f, "treeSource");
                    var destination = Field<TreeView>(f, "treeDestination");
                    if (step == 0) { step++; _answers.Enqueue(PickCustomer("Sigma")); Call(f, "btnSelectCustomerFrom_Click"); }
                    if (step == 1 && source.Nodes.Count > 0) { step++; Call(f, "btnSelectCustomerTo_Click"); }
                    if (step == 2 && destination.Nodes.Count > 0 && source.Nodes[0].Nodes.Count > 0)
                    {
                        var drop = new DragEventArgs(new DataObject(source.Nodes[0].Nodes[0]), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
                        Call(f, "treeDestination_DragDrop", destination, drop);
                        f.Close();
                        return true;
                    }
                    return false;
                });
                Call(frmMain.MainForm, "btnMerge_Click");
                return Ctl.CurrentCustomer.Name + ":" + Tree();
            });
        }

        private static void AddCustomer(string name, string shortName)
        {
            _answers.Enqueue(f =>
            {
                Type(f, "tbName", name);
                Type(f, "tbShortName", shortName);
                Call(f, "btnOk_Click");
                return true;
            });
            Call(frmMain.MainForm, "btnNewCustomer_Click");
        }

        /// <summary>frmChangeCustomer: once its grid is filled, the customer's row and OK.</summary>
        private static Func<Form, bool> PickCustomer(string name)
        {
            return f =>
            {
                if (!(f is frmChangeCustomer)) return false;
                DataGridView grid = Field<DataGridView>(f, "TableAllCustomers");
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(x => x.Tag != null && ((itemNode)x.Tag).Name == name);
                if (row == null) return false;
                grid.ClearSelection();
                row.Selected = true;
                Call(f, "btnOK_Click");
                return true;
            };
        }

        /// <summary>
        /// Rule: "New customer" with an empty name is refused with a message, and no customer is added.
        /// Returns "customers before|customers after|messages".
        /// </summary>
        public string CustomerNeedsName()
        {
            return Run(() =>
            {
                int before = Ctl.getCustomerList().Count;
                _answers.Enqueue(f =>
                {
                    Call(f, "btnOk_Click");
                    f.Close();
                    return true;
                });
                Call(frmMain.MainForm, "btnNewCustomer_Click");
                return before + "|" + Ctl.getCustomerList().Count + "|" + Said;
            });
        }

        /// <summary>The editor beside a node view's label.</summary>
        private static Control Editor(string label)
        {
            Control table = Field<Control>(Field<object>(View, "nodeView"), "_table");
            return table.Controls[table.Controls.IndexOfKey(label) + 1];
        }

        /// <summary>
        /// Job 3 on a new customer: Add Object (name and address typed, Save), Add RCD under it (a new IΔn typed,
        /// Save), the RCD view's "Add circuit", Add Device under the circuit, then the circuit deleted (Delete, Yes).
        /// Returns "tree|object|rcd value|tree after delete".
        /// </summary>
        public string TreeNodes()
        {
            return Run(() =>
            {
                AddCustomer("Tree Test", "TT");
                TreeView tree = Field<TreeView>(View, "tree");
                tree.SelectedNode = tree.Nodes[0];
                View.addNewNode(itemNode.NodeType.Object);
                itemNode obj = Ctl.CurrentNode;
                Editor("lblName").Text = "Hall A";
                Editor("lblAddress").Text = "Main St 1";
                Call(Field<object>(View, "nodeView"), "btnSave_Click");
                View.addNewNode(itemNode.NodeType.RCD);
                Editor("lblIdN").Text = "30 mA";
                Call(Field<object>(View, "nodeView"), "btnSave_Click");
                itemNode rcd = Ctl.CurrentNode;
                Find<Button>((Control)Field<object>(View, "nodeView")).Single(b => b.Name == "btnNewChild").PerformClick();
                View.addNewNode(itemNode.NodeType.Device);
                string r = Tree() + "|" + Ctl.getNodeById(obj.getID).Name + "," + Ctl.getNodeById(obj.getID).getTextValue(itemNode.TREEFILED.TRE_Value1)
                    + "|" + Ctl.getNodeById(rcd.getID).getTextValue(itemNode.TREEFILED.TRE_Value3) + "|";
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0].Nodes[0];
                Call(View, "btnDelete_Click");
                return r + Tree();
            });
        }

        /// <summary>
        /// Job 3 on a new customer's object: its contact person ("...": Add, fields typed, Update, Select). The new
        /// person gets the engine's id, so Update and Select reach it. Returns the node's person.
        /// </summary>
        public string ContactPerson()
        {
            return Run(() =>
            {
                AddCustomer("Person Test", "PT");
                TreeView tree = Field<TreeView>(View, "tree");
                tree.SelectedNode = tree.Nodes[0];
                View.addNewNode(itemNode.NodeType.Object);
                itemNode obj = Ctl.CurrentNode;
                _answers.Enqueue(f =>
                {
                    Call(f, "btnAddCPerson_Click");
                    DataGridView grid = Field<DataGridView>(f, "kryptonDataGridView1");
                    int row = grid.Rows.Count - 1;
                    grid.Rows[row].SetValues("Anna", "Nowak", "123456789", "anna@example.com");
                    Call(f, "kryptonDataGridView1_CellContentClick", grid, new DataGridViewCellEventArgs(grid.Columns.Count - 1, row));
                    grid.CurrentCell = grid.Rows[row].Cells[0];
                    Call(f, "btnSelectCP_Click");
                    return true;
                });
                Call(Field<object>(View, "nodeView"), "btnContactPerson_Click");
                ContactPerson person = Ctl.asociatedPerson(Ctl.getNodeById(obj.getID));
                return person.Name + " " + person.Surrname + " " + person.PhoneNo;
            });
        }

        /// <summary>
        /// Rules of the tree: a type its parent can't hold goes under the parent's parent (a device on a device
        /// becomes its sibling); a type no node can hold (a customer) is refused with a message; a node view's Save
        /// with an empty name is refused with a message and stores nothing. Returns "tree|messages|stored name".
        /// </summary>
        public string TreeRules()
        {
            return Run(() =>
            {
                AddCustomer("Rules", "RL");
                TreeView tree = Field<TreeView>(View, "tree");
                tree.SelectedNode = tree.Nodes[0];
                View.addNewNode(itemNode.NodeType.Device);
                View.addNewNode(itemNode.NodeType.Device);
                tree.SelectedNode = tree.Nodes[0];
                View.addNewNode(itemNode.NodeType.Customer);
                string r = Tree() + "|";
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                itemNode device = Ctl.CurrentNode;
                Editor("lblName").Text = " ";
                Call(Field<object>(View, "nodeView"), "btnSave_Click");
                return r + Said + "|" + Ctl.getNodeById(device.getID).Name;
            });
        }
    }

    [CollectionDefinition("uct")]
    public class UctCollection : ICollectionFixture<UctApp> { }

    [Collection("uct")]
    public class UsersCustomersTreeTests
    {
        private readonly UctApp _app;
        public UsersCustomersTreeTests(UctApp app) { _app = app; }

        [Fact]
        public void Job1_UsersAndLogInOut()
        {
            Assert.Equal("True|True,jan@example.com|jan|True|False", _app.App.UsersAddEditLogInOutDelete());
        }

        [Fact]
        public void UserRules_EmptyLoginWrongPasswordRightsAndNo()
        {
            Assert.Equal("True|MessageBoxForm: Enter the login and the password.|True|True|True", _app.App.UserRules());
        }

        [Fact]
        public void Job2_CustomersAddChange()
        {
            Assert.Equal("Gamma Sp. z o.o.:Customer|Gamma Sp. z o.o.:Customer(Object)", _app.App.CustomersAddChange());
        }

        [Fact]
        public void Job2_MergeData()
        {
            Assert.Equal("Omega:Customer(Object)", _app.App.MergeData());
        }

        [Fact]
        public void CustomerNeedsName()
        {
            string r = _app.App.CustomerNeedsName();
            string[] parts = r.Split('|');
            Assert.Equal(parts[0], parts[1]);
            Assert.Contains("Enter the customer's name.", parts[2]);
        }

        [Fact]
        public void Job3_TreeNodesAddEditDelete()
        {
            Assert.Equal("Customer(Object(RCD(EL_Circuit(Device))))|Hall A,Main St 1|30 mA|Customer(Object(RCD))", _app.App.TreeNodes());
        }

        [Fact]
        public void Job3_ContactPerson()
        {
            Assert.Equal("Anna Nowak 123456789", _app.App.ContactPerson());
        }

        [Fact]
        public void TreeRules_ParentsChildrenAndName()
        {
            string r = _app.App.TreeRules();
            Assert.StartsWith("Customer(Device,Device)|", r);
            Assert.Contains("MessageBoxForm: Cannot add type Customer, to Customer; MessageBoxForm: ", r);
            Assert.EndsWith("|Device", r);
        }
    }
}
