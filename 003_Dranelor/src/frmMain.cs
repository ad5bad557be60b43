/*
 * Main application window and the controller's IUserView. The constructor builds the controller,
 * wires its callbacks, loads localized captions and starts a background registration check whose
 * result comes back through invokeMethod on the UI thread. Ribbon and menu handlers pass most work
 * to the controller or to MainControl, the BaseControl hosted in mainHolder. Long work either runs
 * on worker threads that return through Invoke or BeginInvoke, or runs on the UI thread between
 * frmWaitForm.ShowForm and CloseForm. Backup and restore read a connection string from the
 * registry and pick between copying a file directly and calling the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Controler;
using ComponentFactory.Krypton.Toolkit;
using Dranelor.ImportView;
using Dranelor.MainControls;
using Dranelor.MainControls.Tests;
using Model;
using Model.Obiekty;
using DranelorFetcher.Structures.Base;
using Model.Pomocnicze;
using Dranelor.Printing.LabelPrinting;
using static Model.DostawcyDanych.Settings;
using System.Xml;
using System.IO;
using System.Threading;
using System.Net;
using System.Diagnostics;
using System.ServiceProcess;

namespace Dranelor
{
    public partial class frmMain : KryptonForm, IUserView
    {
        /// <summary>
        /// Only loadFailView sets this to true, when an error view replaces the main control. The
        /// constructor reads it right after prepareControler to choose between closing, a normal
        /// start and an offline start.
        /// </summary>
        private bool IsDatabaseOffline = false;

        /// <summary>
        /// Controller used by every handler in this form. The constructor creates it, and
        /// setControler replaces it and rebuilds MainControl.
        /// </summary>
        private Controler.Controler _controler;

        /// <summary>
        /// Static handle to the open form. Both starting branches of the constructor set it near
        /// their end, so it stays null when the form closes at once for lack of a user.
        /// </summary>
        public static frmMain MainForm;
        public Controler.Controler GetControler
        {
            get { return _controler; }
        }
        #region variables
        /// <summary>
        /// BaseControl docked in mainHolder. It is null until setControler runs, which is why most
        /// handlers test it before forwarding a call.
        /// </summary>
        private Dranelor.MainControls.BaseControl MainControl;

        /// <summary>
        /// Runs loadRegistration. It is marked as a background thread, so it does not keep the
        /// process alive after the window closes.
        /// </summary>
        private Thread loadSettingsThread;
        /// <summary>
        /// Hides the status label 10000 ms after the latest setStatus call.
        /// </summary>
        private System.Timers.Timer status_timer;
        /// <summary>
        /// Global palette, stored once the imported palette has been applied. It is static so other
        /// code can reach it without a form reference.
        /// </summary>
        public static IPalette BasicPallete;
        #endregion

        public frmMain()
        {

            // Upgrade copies settings from a previous install. The flag is then cleared and saved
            // so the copy does not repeat on later starts.
            if (BritelinSettings.Default.IsUpdateRequired)
            {
                BritelinSettings.Default.Upgrade();
                BritelinSettings.Default.IsUpdateRequired = false;
                BritelinSettings.Default.Save();
            }
            // The interval is in milliseconds, so status messages stay visible for 10 seconds.
            status_timer = new System.Timers.Timer(10000);
            status_timer.Elapsed += new System.Timers.ElapsedEventHandler(status_timer_Elapsed);
            // The thread is only created here. It is started in the online and offline branches
            // below and never in the branch that closes the form.
            loadSettingsThread = new Thread(new ThreadStart(loadRegistration));
            loadSettingsThread.IsBackground = true;
            loadSettingsThread.Priority = ThreadPriority.Highest;
            // InitializeComponent must run before anything below uses kryptonManager1, the ribbon
            // items or the menus.
            InitializeComponent();
            this.FormClosed += new FormClosedEventHandler(frmMain_FormClosed);
            // KeyPreview makes the form receive key presses before the focused control, so
            // frmMain_KeyDown can catch F7 anywhere.
            KeyPreview = true;
            this.KeyDown += new KeyEventHandler(frmMain_KeyDown);
            #region Krypton set palette loading
            KryptonPalette pal = new KryptonPalette();
            // The palette is imported from a resource embedded in this assembly and installed as
            // the global palette, replacing the palette mode set in InitializeComponent.
            pal.Import(this.GetType().Assembly.GetManifestResourceStream("Dranelor.kryptonPallleta.xml"));
            this.kryptonManager1.GlobalPalette = pal;
            BasicPallete = this.kryptonManager1.GlobalPalette;
            #endregion
            this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            // The about and register items stay disabled until invokeMethod runs after the
            // registration check, so they cannot be used while it is still in progress.
            kryptonContextMenuItem2.Enabled = false;
            kryptonContextMenuItem1.Enabled = false;

            #region Initialse controler

            // All four callbacks are assigned before prepareControler(this), so they are already
            // in place for any call it makes while preparing. The form itself is passed in as the
            // controller's view.
            _controler = new Controler.Controler();
            _controler.logUser = new Controler.Controler.RequestModal(showLogInForm);
            _controler.firstStart = new Controler.Controler.RequestModal(firstStart);
            _controler.disconnectedFromSerwer = new Controler.Controler.disconnected(disconnected);
            _controler.autoMailerSystem = new Controler.Controler.mailer(autoMailer);
            _controler.prepareControler(this);

            // Three outcomes. With no user while online, the window closes. While online with a
            // user, the normal start fills the login fields. In the offline case, after
            // loadFailView, startup skips the user fields and shows the database group only for
            // the local provider.
            if (_controler.USER == null && !IsDatabaseOffline)
            {
                // NO database connection
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                GC.Collect();
                GC.WaitForPendingFinalizers();
                this.Close();
            }
            else if (!IsDatabaseOffline)
            {
                // Localization covers the form's controls, the ribbon through kryptonManager1 and
                // the three context menus. It runs after InitializeComponent so the designer
                // captions are replaced.
                loadSettingsThread.Start();
                _controler.LoadLang(this.Controls, true, this.Name);
                _controler.LoadKryptonLang(kryptonManager1, "Ribbon");
                _controler.LoadLangForMenu(menuBtnAdd);
                _controler.LoadLangForMenu(userMenu);
                _controler.LoadLangForMenu(menuPrint);

                if (_controler.USER != null)
                {
                    // The login name comes from the controller's user. The password box gets a
                    // fixed mask rather than any stored password.
                    tbLogin.Text = _controler.USER.LOGIN;
                    tbPW.Text = "**********";
                    tbPW.UseSystemPasswordChar = true;
                }
                else
                {
                    btnLogout_Click(null, EventArgs.Empty);
                }
                // While the password box has focus, TextBox_Enter clears TabStop on every control
                // in the form. TextBox_Leave sets it back on all of them.
                tbPW.TextBox.Leave += TextBox_Leave;
                tbPW.TextBox.Enter += TextBox_Enter;
                BasicPallete = this.kryptonManager1.GlobalPalette;
                // The splash screen closes only after the icon, handlers and captions are set up.
                SplashScreen.CloseWindow();
                this.Icon = Dranelor.Properties.Resources.MEST;
                frmMain.MainForm = this;

                ProgramData.LogInfo("Starting " + Application.ProductName + " v " + Application.ProductVersion);
            }
            else
            {
                // The offline start repeats the language loading and password-box wiring, but
                // leaves the login fields empty.
                loadSettingsThread.Start();
                _controler.LoadLang(this.Controls, true, this.Name);
                _controler.LoadKryptonLang(kryptonManager1, "Ribbon");
                _controler.LoadLangForMenu(menuBtnAdd);
                _controler.LoadLangForMenu(userMenu);
                _controler.LoadLangForMenu(menuPrint);

                tbPW.TextBox.Leave += TextBox_Leave;
                tbPW.TextBox.Enter += TextBox_Enter;
                // Enable local DB only if type there is local sql database used
                groupDB.Visible = (_controler.providerType == ProgramData.DataProviderType.Local);
                BasicPallete = this.kryptonManager1.GlobalPalette;
                SplashScreen.CloseWindow();
                this.Icon = Dranelor.Properties.Resources.MEST;
                frmMain.MainForm = this;
                ProgramData.LogInfo("Starting " + Application.ProductName + " v " + Application.ProductVersion);

            }
            // These lines copy the localized search caption onto the quick-search button. They
            // must come after LoadLang so that the translated text, not the designer text, is
            // copied. The clear-filter caption is read with a fallback default.
            fastSearchButton.TextLine1 = btnSearch.TextLine1;
                clearFastTestButton.TextLine1 = _controler.readString("BaseControl", "btnClearFilter", "Clear filter");

            #endregion
        }
        
        #region Close form codes
        /// <summary>
        /// The disconnect callback is cleared first, so a disconnect raised while closeApplication
        /// releases resources finds no handler and does not open the disconnected window on a
        /// closing form.
        /// </summary>
        void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            _controler.disconnectedFromSerwer = null;
            Dranelor.MainControls.frmWaitForm.ShowForm(_controler.readString("Dialogs","Closing", "Please wait. Waiting for the release of resources"), _controler.readString("Dialogs", "ClosingWait", "Wait"), this);
            _controler.closeApplication();
			Dranelor.MainControls.frmWaitForm.CloseForm();
        }
        #endregion

        #region Status and connection status
        /// <summary>
        /// Fires on a timer thread. It only hides the label, so later firings before the next
        /// message change nothing.
        /// </summary>
        void status_timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lblStatus.Visible = false;
        }
        /// <summary>
        /// Controller callback that may arrive off the UI thread. The message goes to setStatus
        /// through toolStrip1.Invoke, and the data is kept in lblStatus.Tag for lblStatus_Click.
        /// </summary>
        void autoMailer(string msg, Dictionary<itemNode, List<itemNode>> data)
        {
            if (toolStrip1.InvokeRequired)
            {
                toolStrip1.Invoke(new InvokeDelegate(setStatus), new object[] { msg });
            }
            else
            {
                setStatus(msg);
            }
            lblStatus.Tag = data;
        }
        /// <summary>
        /// Flattens the value lists of the stored dictionary into one list for frmMailFinish; the
        /// keys are not added. Example: {A: [x, y], B: [z]} gives [x, y, z]. A null Tag or a Tag of
        /// another type does nothing.
        /// </summary>
        private void lblStatus_Click(object sender, EventArgs e)
        {
            if (lblStatus.Tag != null)
            {
                Dictionary<itemNode, List<itemNode>> data = lblStatus.Tag as Dictionary<itemNode, List<itemNode>>;
                if (data != null)
                {
                    List<itemNode> list = new List<itemNode>();
                    foreach (var key in data.Keys)
                    {
                        list.AddRange(data[key]);
                    }
                    frmMailFinish.showForm(list, _controler);
                }
            }
        }
        /// <summary>
        /// Calling Stop and then Start resets the countdown, so each new message stays visible for
        /// the full 10 seconds.
        /// </summary>
        void setStatus(string msg)
        {
            status_timer.Stop();
            status_timer.Start();
            lblStatus.Text = msg;
            lblStatus.Visible = true;
        }
        #endregion
        /// <summary>
        /// Controller callback for a lost connection. It empties the main area and opens the
        /// disconnected dialog with this form as owner.
        /// </summary>
        void disconnected()
        {
            clearView();
            clearTree();
            frmDisconnected.showForm(_controler, this);
        }
        #region Load settigns from file or incert into db
        /// <summary>
        /// Controller callback that asks for a modal login, with this form as owner.
        /// </summary>
        void showLogInForm()
        {
            frmUserLogin.showWindow(_controler, this);
        }
        /// <summary>
        /// Controller callback that opens the configuration wizard on the first start.
        /// </summary>
        void firstStart()
        {
            frmConfigWizard.showForm(this, _controler);
        }

        #endregion
        /// <summary>
        /// Runs on loadSettingsThread. It initializes registration, builds the window title, tells
        /// the controller registration is done, then passes the title to invokeMethod. The Invoke
        /// blocks until the UI thread has applied it.
        /// </summary>
        private void loadRegistration()
        {
            Registration.Initialise(1048576, false, _controler.getLang);
            String title = Registration.CheckRegisterData(_controler.readString("frmMain", "RegisterFor", "RegisterFor"), true);
            _controler.regDone();
            if (InvokeRequired)
                Invoke(new InvokeDelegate(invokeMethod), new object[] { title });
            else
                invokeMethod(title);
        }

        /// <summary>
        /// Signature shared by setStatus and invokeMethod, so both can be called through Invoke.
        /// </summary>
        private delegate void InvokeDelegate(string text);

        #region STA  methods
        /// <summary>
        /// UI-thread half of the registration check. It sets the title, enables the about and
        /// register items, subscribes to the demo event, tells MainControl whether the copy is not
        /// a demo, and picks the program instance type.
        /// </summary>
        private void invokeMethod(string title)
        {
            if (this != null)
            if (!this.IsDisposed)
            {
                this.Text = title;
                kryptonContextMenuItem1.Enabled = true;
                kryptonContextMenuItem2.Enabled = true;
                RegistrationChecker.demoDetected += new EventHandler(RegistrationChecker_demoDetected);
            }

            if (MainControl != null)
            {
                MainControl.PerformDemoUI(Registration.IsDemo == false);
            }

            // The instance type depends on whether the lowercased registered user name contains
            // the fixed substring. Lowercasing first makes the match ignore case.
            if (Registration.UserName.ToLower().Contains("teltara"))
            {
                Dranelor.Program.SetInstanceType(Program.ProgramInstance.VWGroup);
            }
            else
            {
                Dranelor.Program.SetInstanceType(Program.ProgramInstance.Default);
            }
        }
        
        /// <summary>
        /// The event may be raised off the UI thread, so the demo form is marshalled through Invoke
        /// when needed.
        /// </summary>
        private void RegistrationChecker_demoDetected(object sender, EventArgs e)
        {
            if (!InvokeRequired) showDemoForm(); else Invoke(new DemoDelegate(showDemoForm));
        }

        /// <summary>
        /// Parameterless delegate used only to marshal showDemoForm.
        /// </summary>
        private delegate void DemoDelegate();
        private void showDemoForm()
        {
            frmDemoDetected.showForm(_controler, this);
        }
        #endregion

        
        #region IVIEW

        /// <summary>
        /// StopLayout and StartLayout bracket view rebuilds so the form lays out once at the end.
        /// They must be called as a pair.
        /// </summary>
        public void StopLayout()
        {
            this.SuspendLayout();
        }

        public void StartLayout()
        {
            this.ResumeLayout();
        }

        /// <summary>
        /// Replaces the controller and rebuilds the main control. The old control is removed from
        /// mainHolder first. The new BaseControl is then docked and given the add menu and the add
        /// button, which exist once InitializeComponent has run.
        /// </summary>
        public void setControler(Controler.Controler controler)
        {
            _controler = controler;

            if (MainControl != null)
            {
                this.mainHolder.Controls.Clear();
                GC.Collect();
                System.Threading.Thread.Sleep(50);
            }

            MainControl = new BaseControl(_controler);
            MainControl.Dock = DockStyle.Fill;
            this.mainHolder.Controls.Add(MainControl);
            MainControl.setMenu(menuBtnAdd);
            MainControl.setButtonProperty(btnAddNewNode);
        }

        /// <summary>
        /// Disposes the main control, empties the holder and shows all three ribbon tabs again,
        /// undoing what loadFailView hides.
        /// </summary>
        public void clearView()
        {
            if (MainControl != null) MainControl.Dispose();
            this.mainHolder.Controls.Clear();
            kryptonRibbonTab1.Visible = true;
            kryptonRibbonTab2.Visible = true;
            tabUserManagment.Visible = true;
        }
        /// <summary>
        /// Shows an ErrorView localized for the error type in place of the main control. It hides
        /// all three ribbon tabs and marks the database as offline. The view's RequestLocalDb event
        /// is routed to error_RequestLocalDb.
        /// </summary>
        public void loadFailView(ViewErrorType type)
        {
            if (MainControl != null) MainControl.Dispose();
            ErrorView error = new ErrorView();
            error.RequestLocalDb += new EventHandler(error_RequestLocalDb);
            error.loadLang(type, _controler);
            error.Dock = DockStyle.Fill;
            this.mainHolder.Controls.Add(error);
            kryptonRibbonTab1.Visible = false;
            kryptonRibbonTab2.Visible = false;
            tabUserManagment.Visible = false;
            IsDatabaseOffline = true;
        }
        /// <summary>
        /// Switches the controller to a local database and then opens the new-customer dialog
        /// straight away. With no controller it does nothing.
        /// </summary>
        void error_RequestLocalDb(object sender, EventArgs e)
        {
            if (_controler != null)
            {
                _controler.PrepareLocalDB();
                btnNewCustomer_Click(null, null);
            }
        }
        /// <summary>
        /// This and the other empty IUserView members below have no body, so calls to them through
        /// the interface have no effect in this form.
        /// </summary>
        public void clearTreeChilds()
        {
        }
        public void clearTree()
        {
        }
        public void addSearchResult(List<itemNode> list)
        {
        }
        /// <summary>
        /// Forwards to MainControl without a null test, so setControler must have run first.
        /// </summary>
        public void AddTreeNodeToView(itemNode item)
        {
            MainControl.addItemToTree(item);
        }
        /// <summary>
        /// Layout is suspended around prepareView so the rebuilt view is laid out once. Without a
        /// main control only the suspend and resume happen.
        /// </summary>
        public void UpdateViewWithCurrentNodeItem(itemNode item)
        {
            StopLayout();
            if (MainControl != null) MainControl.prepareView(item);
            StartLayout();
        }
        public void RemoveNode(itemNode item)
        {
        }
        /// <summary>
        /// Returns the node's own ID; the form's state plays no part.
        /// </summary>
        public long getIdOfSelectedItem(itemNode item)
        {
            return item.getID;
        }
        public void setSelectedItem(itemNode item)
        {
        }
        public void setAllInfo(int hidden, int canceled, long total)
        {
        }
        #endregion

        /// <summary>
        /// Imports a meter structure file chosen by the user. Parsing runs on a worker thread, and
        /// the resulting nodes go to frmImportMeterStructure on the UI thread.
        /// </summary>
        private void btnImportFromFile_Click(object sender, EventArgs e)
        {
            if (_controler != null)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    OpenFileDialog dlg = new OpenFileDialog();
                    // The filter lists both the .etc and .xml extensions under one entry.
                    dlg.Filter = "ETC files | *.etc;*.xml";        
                    DialogResult result = dlg.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        MainControls.frmWaitForm.ShowForm(_controler.readString("Dialogs", "ImportStart", "Please wait"), "", this);
                        // Parsing runs on a new thread so the UI thread stays free while the wait
                        // form is shown. The result comes back through BeginInvoke because the
                        // wait form, the import dialog and the message boxes belong to the UI
                        // thread.
                        Thread thr = new Thread(new ThreadStart(() =>
                        {
                            EtcImporter import = new EtcImporter(_controler);
                            List<MemoryNode> memList = import.Parse(dlg.FileName);
                            this.BeginInvoke(new MethodInvoker(() =>
                            {

                                Dranelor.MainControls.frmWaitForm.CloseForm();
                                    // A null or empty list is reported as a wrong file version. If
                                    // the import dialog returns OK, the current customer is
                                    // reloaded so the imported data appears.
                                    if (memList != null && memList.Count > 0)
                                    {
                                        frmImportMeterStructure dialog = new frmImportMeterStructure(_controler, memList, dlg.FileName);
                                        if (dialog.ShowDialog(this) == DialogResult.OK)
                                        {
                                            if (_controler.CurrentCustomer != null)
                                            {
                                                _controler.changeCustomer(_controler.CurrentCustomer);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        KryptonMessageBox.Show(this, _controler.readString("Dialogs", "ImportFails", "Incorrect file version. Could not import."), "",
                                               MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                            }));

                        }));
                        thr.Start();
                    }
                }
                catch (Exception)
                {
                    KryptonMessageBox.Show(this, _controler.readString("Dialogs", "ImportFails", ""), "",
                               MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The cursor resets as soon as the thread starts, not when parsing ends. Until
                // then the wait form marks the work in progress.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Imports tests from the folder picked in the dialog. The import runs on the UI thread
        /// between showing and closing the wait form.
        /// </summary>
        private void btnImportFromPATDb_Click(object sender, EventArgs e)
        {
            if (_controler != null)
            {
                this.Cursor = Cursors.WaitCursor;
                var waitTitle = _controler.readString("frmWait", "importPatTitle", "Import");
                var waitMessage = _controler.readString("frmWait", "importText", "Please wait.");
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                DialogResult result = dlg.ShowDialog();
                Dranelor.MainControls.frmWaitForm.ShowForm(waitMessage, waitTitle, this);
                _controler.importTestsFromPATDb(dlg.SelectedPath);
                this.Cursor = Cursors.Default;
                Dranelor.MainControls.frmWaitForm.CloseForm();
            }
        }
        

        #region Buttons from ribbon functionality
        #region User controls
        /// <summary>
        /// Opens user management only when a user is logged in and frmUserManagment.allowShow
        /// permits another window.
        /// </summary>
        private void btnUserManagment_Click(object sender, EventArgs e)
        {
            if (_controler.USER != null)
                if(frmUserManagment.allowShow)
                    frmUserManagment.showForm(this, _controler);
        }




        #region user login stuff

        /// <summary>
        /// On success the password is masked, the group's dialog launcher is hidden and the editing
        /// controls are enabled. On failure only a warning is shown, and the fields keep what was
        /// typed.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
			if (!_controler.Login(tbLogin.Text, tbPW.Text, cbRememberMe.Checked))
			   KryptonMessageBox.Show(_controler.readString("Dialogs", "loginFail", "Cannot login."), "",
				   MessageBoxButtons.OK, MessageBoxIcon.Warning);
			else
			{
				tbPW.UseSystemPasswordChar = true;
				KryptonMessageBox.Show(_controler.readString("Dialogs", "loginOK", "Login succesfull."), "",
					MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				groupUser.DialogBoxLauncher = false;
				changeControlsStatus(true);
			}
        }

        /// <summary>
        /// Pressing Enter in the password box acts like clicking login.
        /// </summary>
        private void tbPW_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnLogin_Click(sender, EventArgs.Empty);
            }
            
        }

        /// <summary>
        /// Recursively sets TabStop to false on the control and every descendant.
        /// </summary>
        void DisableTabIndex(Control ctrl)
        {
            ctrl.TabStop = false;
            foreach (Control control in ctrl.Controls)
            {
                DisableTabIndex(control);
            }
        }

        /// <summary>
        /// Recursively sets TabStop to true on every descendant, whatever value each had before
        /// TextBox_Enter ran.
        /// </summary>
        void EnableTabIndex(Control ctrl)
        {
            ctrl.TabStop = true;
            foreach (Control control in ctrl.Controls)
            {
                EnableTabIndex(control);
            }
        }


        /// <summary>
        /// Tab in the login box selects the whole password so that typing replaces it.
        /// </summary>
        private void tbLogin_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                tbPW.SelectionStart = 0;
                tbPW.SelectionLength = tbPW.Text.Length;
            }
        }

        /// <summary>
        /// Handles Tab at the preview stage, before normal focus handling. It selects all of the
        /// password and moves focus there directly.
        /// </summary>
        private void tbLogin_PreviewKeyDown_1(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                tbPW.TextBox.SelectAll();
                tbPW.TextBox.Focus();
            }
        }
        void TextBox_Enter(object sender, EventArgs e)
        {
            DisableTabIndex(this);
        }
        void TextBox_Leave(object sender, EventArgs e)
        {
            EnableTabIndex(this);
        }

        #endregion
        /// <summary>
        /// Switches the editing buttons, user management, MainControl and mainHolder together.
        /// Login passes true and logout passes false.
        /// </summary>
        private void changeControlsStatus(bool enabled)
        {
            if (MainControl != null) MainControl.Enabled = enabled;

            btnNewCustomer.Enabled = enabled;
            btnOpen.Enabled = enabled;
            btnSearch.Enabled = enabled;
            btnUserManagment.Enabled = enabled;
            btnAddNewNode.Enabled = enabled;

            if (mainHolder != null) mainHolder.Enabled = enabled;
        }
        /// <summary>
        /// Acts only when a user is logged in. It clears both fields, logs out and shows the
        /// group's dialog launcher, which opens userMenu for password reset. It then disables
        /// editing.
        /// </summary>
        private void btnLogout_Click(object sender, EventArgs e)
        {
            if (_controler.USER != null)
            {
                btnLogin.Enabled = true;
                tbLogin.Text = "";
                tbPW.Text = "";
                _controler.Logout();

                KryptonMessageBox.Show(_controler.readString("Dialogs", "loggedOut", "Succesfully logged out"), "",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                groupUser.DialogBoxLauncher = true;
                changeControlsStatus(false);
            }
        }


        #endregion

        #region customer view stuff

        /// <summary>
        /// Opens the add-customer dialog with this form as owner. error_RequestLocalDb also calls
        /// this after switching to a local database.
        /// </summary>
        private void btnNewCustomer_Click(object sender, EventArgs e)
        {
            frmAddCustomer.showWindow(this, _controler);
        }
        /// <summary>
        /// A null result means no customer was chosen, so the current one stays loaded.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            itemNode item = frmChangeCustomer.showWindow(this, _controler);
            if (item != null)
            {
                _controler.changeCustomer(item);
            }
        }
        #endregion

        #region instalation view stuff
        /// <summary>
        /// Each add-menu handler below passes one node type to MainControl.addNewNode and does
        /// nothing before MainControl exists. This one is the item tagged addProperty in
        /// InitializeComponent.
        /// </summary>
        private void kryptonContextMenuItem30_Click(object sender, EventArgs e)
        {
            if (MainControl != null) MainControl.addNewNode(itemNode.NodeType.Property);
        }

        /// <summary>
        /// Item tagged addCabinet. PerformStructureGuard disables it.
        /// </summary>
        private void kryptonContextMenuItem32_Click(object sender, EventArgs e)
        {
            if (MainControl != null) MainControl.addNewNode(itemNode.NodeType.Cabinet);
        }

        /// <summary>
        /// Item tagged addPlane. The XTra and Profitest guards disable it.
        /// </summary>
        private void kryptonContextMenuItem31_Click(object sender, EventArgs e)
        {
            if (MainControl != null) MainControl.addNewNode(itemNode.NodeType.Plane);
        } 

        /// <summary>
        /// Item tagged addObject. None of the three guard methods changes it.
        /// </summary>
        private void kryptonContextMenuItem5_Click(object sender, EventArgs e)
        {
            if (MainControl != null) MainControl.addNewNode(itemNode.NodeType.Object);
        }

        /// <summary>
        /// Item tagged addGroup. InitializeComponent makes it invisible, and all three guards can
        /// disable it.
        /// </summary>
        private void kryptonContextMenuItem7_Click(object sender, EventArgs e)
        {
            if (MainControl != null) MainControl.addNewNode(itemNode.NodeType.Group);
        }


        /// <summary>
        /// Item tagged addRoom. The XTra and Profitest guards disable it.
        /// </summary>
        private void kryptonContextMenuItem10_Click(object sender, EventArgs e)
        {
            if (MainControl != null) MainControl.addNewNode(itemNode.NodeType.Room);
        }

        /// <summary>
        /// Item tagged addDevice. The XTra and Profitest guards disable it.
        /// </summary>
        private void kryptonContextMenuItem6_Click(object sender, EventArgs e)
        {
            if (MainControl != null) MainControl.addNewNode(itemNode.NodeType.Device);
        }

        /// <summary>
        /// Item tagged addMesPoint. PerformStructureGuard and the Profitest guard disable it.
        /// </summary>
        private void kryptonContextMenuItem8_Click(object sender, EventArgs e)
        {
            if (MainControl != null) MainControl.addNewNode(itemNode.NodeType.Mesuring_Point);
        }

        /// <summary>
        /// Item tagged addRcd. Only PerformStructureGuard disables it.
        /// </summary>
        private void kryptonContextMenuItem9_Click(object sender, EventArgs e)
        {
            if (MainControl != null) MainControl.addNewNode(itemNode.NodeType.RCD);
        }

        /// <summary>
        /// Item tagged addElCirc. Only PerformStructureGuard disables it.
        /// </summary>
        private void kryptonContextMenuItem11_Click(object sender, EventArgs e)
        {
            if (MainControl != null) MainControl.addNewNode(itemNode.NodeType.EL_Circuit);
        }

        /// <summary>
        /// Item tagged addMachine. PerformStructureGuard and the Profitest guard disable it.
        /// </summary>
        private void kryptonContextMenuItem12_Click(object sender, EventArgs e)
        {
            if (MainControl != null) MainControl.addNewNode(itemNode.NodeType.Machine);
        }

        /// <summary>
        /// Item tagged addGnd. All three guard methods disable it.
        /// </summary>
        private void kryptonContextMenuItem13_Click(object sender, EventArgs e)
        {
            if (MainControl != null) MainControl.addNewNode(itemNode.NodeType.Ground);
        }

        #endregion
        #region User controls

        /// <summary>
        /// The launcher is visible only while logged out, as btnLogin_Click and btnLogout_Click
        /// arrange. Clicking it opens userMenu at the sender.
        /// </summary>
        private void groupUser_DialogBoxLauncherClick(object sender, EventArgs e)
        {
            userMenu.Show(sender);
        }

        /// <summary>
        /// Asks the controller to reset the password for the name in the login box. Names of zero
        /// or one character are ignored.
        /// </summary>
        private void kryptonContextMenuItem4_Click(object sender, EventArgs e)
        {
            if (tbLogin.Text.Length > 1)
            {
                _controler.resetUserPw(tbLogin.Text);
            }
        }


        
        #endregion
        
       
        #region Group help stuff
        /// <summary>
        /// Opens the options form with the controller and this form as owner.
        /// </summary>
        private void options(object sender, EventArgs e)
        {
            frmOptions.showForm(_controler, this);

        }

        /// <summary>
        /// Shows the about window with the product version and the full registration information.
        /// </summary>
        private void kryptonContextMenuItem1_Click(object sender, EventArgs e)
        {
            About.About.RunFrmAbout(_controler.getLang, About.About.Programs.BRITELIN, Application.ProductVersion, Registration.GetFullInfo());
        }

        /// <summary>
        /// If the update window returns true, the main window closes.
        /// </summary>
        private void kryptonContextMenuItem3_Click(object sender, EventArgs e)
        {
            if (About.About.RunFrmUpdate(_controler.getLang, About.About.Programs.BRITELIN, Application.ProductVersion)) this.Close();
        }

        /// <summary>
        /// Shows the registration form, then repeats the check with the localized title prefix.
        /// Unlike loadRegistration, this runs on the UI thread under a wait cursor.
        /// </summary>
        private void kryptonContextMenuItem2_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            Registration.ShowRegistrationForm();
            Registration.CheckRegisterData(_controler.readString("frmMain", "RegisterFor", "RegisterFor"));
            this.Cursor = Cursors.Default;
        }

        #endregion

        #endregion

        /// <summary>
        /// Does the same as tbLogin_KeyDown on Tab. The designer wires tbLogin_PreviewKeyDown_1,
        /// not this method, to the login box.
        /// </summary>
        private void tbLogin_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                tbPW.SelectionStart = 0;
                tbPW.SelectionLength = tbPW.Text.Length;
            }
        }

        /// <summary>
        /// The Tag holds the open search window, so a second click restores it from minimized
        /// instead of opening another. A new window is created only if the controller allows
        /// searching; otherwise an error box is shown.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (btnSearch.Tag != null && btnSearch.Tag is frmSearch)
            {
                (btnSearch.Tag as frmSearch).WindowState = FormWindowState.Normal;
            }
            else if (_controler.AllowSearch())
            {
                // FormClosed clears the Tag again. RequestTabChanged lets the window move focus to
                // the first tab of MainControl.
                frmSearch okno = new frmSearch(_controler);
                okno.FormClosed += new FormClosedEventHandler(okno_FormClosed);
                okno.RequestTabChanged += new EventHandler(okno_RequestTabChanged);
                okno.Show(this);
                btnSearch.Tag = okno;
            }
            else if (!_controler.AllowSearch())
            {
                KryptonMessageBox.Show(this,_controler.readString("Dialogs", "NoDataToSearch", ""), "",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// With no main control yet, the request is ignored.
        /// </summary>
        void okno_RequestTabChanged(object sender, EventArgs e)
        {
            if (MainControl != null)
            {
                MainControl.SetFocusOnFirstTab();
            }
        }

        /// <summary>
        /// For the local provider, the data source is closed while the merge dialog runs and
        /// reopened after it closes. The current customer is then reloaded so merged data shows.
        /// </summary>
        private void btnMerge_Click(object sender, EventArgs e)
        {
            if (_controler.providerType == ProgramData.DataProviderType.Local) _controler.closeDataSource();
            frmDataMerge merge = new frmDataMerge(_controler);
            merge.ShowDialog();
            merge.Dispose();
            if (_controler.providerType == ProgramData.DataProviderType.Local) _controler.openDataSource();
            if (_controler.CurrentCustomer != null) _controler.changeCustomer(_controler.CurrentCustomer);
            GC.Collect();

        }



        /// <summary>
        /// Clearing the Tag lets the next search click create a fresh window.
        /// </summary>
        private void okno_FormClosed(object sender, FormClosedEventArgs e)
        {
            btnSearch.Tag = null;
        }


        #region reports stuff

        /// <summary>
        /// Short list printing needs a current customer and a current node. settingsForList gets
        /// false here and true for the extended list.
        /// </summary>
        private void kryptonContextMenuItem23_Click(object sender, EventArgs e)
        {
            if (mainHolder != null && _controler.CurrentCustomer != null && _controler.CurrentNode != null)
            {
                setCursor(Cursors.WaitCursor);
                Printing.PrintSettings settings = Printing.PrintSettings.settingsForList(_controler, false);
                settings.type = Dranelor.Printing.frmPrintAsist.PrintType.short_list;
                Printing.frmPrintAsist.showForm(_controler, settings);
                setCursor(Cursors.Default);
            }

        }

        /// <summary>
        /// Extended list: the same checks as the short list, with settingsForList(true) and the
        /// long_list type.
        /// </summary>
        private void kryptonContextMenuItem24_Click(object sender, EventArgs e)
        {
            if (mainHolder != null && _controler.CurrentCustomer != null && _controler.CurrentNode != null)
            {
                setCursor(Cursors.WaitCursor);
                Printing.PrintSettings settings = Printing.PrintSettings.settingsForList(_controler, true);
                settings.type = Dranelor.Printing.frmPrintAsist.PrintType.long_list;
                Printing.frmPrintAsist.showForm(_controler, settings);
                setCursor(Cursors.Default);
            }
        }

        /// <summary>
        /// Opens the label printer settings only if such a printer is installed. Otherwise it shows
        /// an information box whose text is read under this form's name.
        /// </summary>
        private void OnBrotherPrintButtonClick(object sender, EventArgs e)
        {
            if (Printing.LabelPrinting.BrotherPrintSettings.IsAnyBrotherPrinterInstalled())
            {
                Printing.LabelPrinting.BrotherPrintSettings.ShowForm(this, _controler);
            }
            else
            {
                KryptonMessageBox.Show(this, _controler.readString(Name, "noBrotherPrinterFound", "No Brother printers available"), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Used by the print handlers to show a wait cursor around building the print assistant.
        /// </summary>
        private void setCursor(Cursor cursor)
        {
            this.Cursor = cursor;
        }
        #endregion


        #region DataBase manipulation

        /// <summary>
        /// Repair runs only after the user confirms with OK; Cancel leaves the database untouched.
        /// </summary>
        private void btnRepairDB_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Attempt to repair the database. Repair may damage the data, please make a backup before the repair!", "Info", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                _controler.RepairDB();
            }
        }

        /// <summary>
        /// Reads an XML file and, for each element named wiersz, finds or creates a customer by
        /// name and adds one device node under it. Each row's attributes are read fresh into the
        /// string locals.
        /// </summary>
        private void btnParseXML_Clikc(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "XML|*.xml;";        
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                string path = dlg.FileName;
                XmlTextReader xml = new XmlTextReader(path);
                // With XmlResolver set to null, the reader does not fetch external resources
                // referenced by the file.
                xml.XmlResolver = null;
                string opis = null;
                string klasa = null;
                string rok = null;
                string numer = null;
                string typ = null;
                string prod = null;
                string nazwaU = null;
                string email = null;
                string telefon = null;
                string miasto = null;
                string kod = null;
                string adres = null;
                string nazwaK = null;
                string NIP = null;
                Dictionary<string, object> customer = new Dictionary<string, object>();
                Dictionary<string, object> device = new Dictionary<string, object>();
                // The seed is the current millisecond (0 to 999), used only for the random device
                // codes below.
                Random r = new Random(DateTime.Now.Millisecond);
                while (xml.Read())
                {
                    if (xml.Name == "wiersz")
                    {
                        customer = new Dictionary<string, object>();
                        device = new Dictionary<string, object>();

                        //device parameters
                        bool isContained = false;
                        Model.Obiekty.itemNode parentNode = null;

                        opis = xml.GetAttribute("Opis");
                        klasa = xml.GetAttribute("Klasa_bezpieczeństwa");
                        rok = xml.GetAttribute("Rok_produkcji");
                        numer = xml.GetAttribute("Numer_seryjny");
                        typ = xml.GetAttribute("Typ");
                        prod = xml.GetAttribute("Producent");
                        nazwaU = xml.GetAttribute("Nazwa_urządzenia");
                        email = xml.GetAttribute("Email");
                        miasto = xml.GetAttribute("Miasto");
                        kod = xml.GetAttribute("Kod_pocztowy");
                        adres = xml.GetAttribute("Adres");
                        nazwaK = xml.GetAttribute("Nazwa_kontrahenta");

                        NIP=xml.GetAttribute("NIP");
                        telefon = xml.GetAttribute("Telefon");
                        //Checkin exist
                        List<itemNode> exist_customers = _controler.GetCustomersFromLocalResources();
                        foreach (itemNode stronger in exist_customers)
                        {
                            if (stronger.Name == nazwaK)
                            {
                                //customer exist
                                parentNode = stronger;
                                isContained = true;
                                break;
                            }
                            else
                                isContained = false;
                        }
                        
                        //I dont know about customer with that name
                        if (!isContained)
                        {
                            // A new customer gets element type 0 and parent ID -1, with NIP as its
                            // code. Address, postal code, city, phone and email go to Value1 to
                            // Value5.
                            customer.Add(Model.Obiekty.itemNode.TREEFILED.TRE_ElementType.ToString(), 0);
                            customer.Add(Model.Obiekty.itemNode.TREEFILED.TRE_CODE.ToString(), NIP);
                            customer.Add(Model.Obiekty.itemNode.TREEFILED.TRE_ParentID.ToString(), -1L);
                            customer.Add(Model.Obiekty.itemNode.TREEFILED.TRE_State.ToString(), 0);
                            customer.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Name.ToString(), nazwaK);

                            customer.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Value1.ToString(), adres);
                            customer.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Value2.ToString(), kod);
                            customer.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Value3.ToString(), miasto);
                            customer.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Value4.ToString(), telefon);
                            customer.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Value5.ToString(), email);

                            parentNode = new Model.Obiekty.itemNode(customer);
                            _controler.AddNewCustomer(parentNode);

                        }
                        

                          // An empty year attribute skips the date. Otherwise the text must match
                          // yyyy-MM-dd exactly, so 2015-03-07 parses and 2015-3-7 throws.
                          DateTime? date = null;
                          if (rok != "")
                          {
                              date = DateTime.ParseExact(rok, "yyyy-MM-dd",System.Globalization.CultureInfo.InvariantCulture);
                              device.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Value16.ToString(), date);
                          }

                          // The code is a random number below 9999999 in uppercase hex, for
                          // example 255 gives FF. The device gets element type 2 and its parent's
                          // ID.
                          device.Add(Model.Obiekty.itemNode.TREEFILED.TRE_CODE.ToString(), r.Next(9999999).ToString("X"));
                          device.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Name.ToString(), nazwaU);
                          device.Add(Model.Obiekty.itemNode.TREEFILED.TRE_ElementType.ToString(), 2);
                          device.Add(Model.Obiekty.itemNode.TREEFILED.TRE_State.ToString(), 0);
                          device.Add(Model.Obiekty.itemNode.TREEFILED.TRE_ParentID.ToString(), parentNode.getID);
                          device.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Value6.ToString(), prod);
                          device.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Value8.ToString(), opis);
                          device.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Value2.ToString(), typ);
                          device.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Value3.ToString(), numer);
 
                          // The node's ParentNode is set in addition to the ParentID field before
                          // the controller stores it.
                          Model.Obiekty.itemNode kolejnyWezel = new Model.Obiekty.itemNode(device);
                          kolejnyWezel.ParentNode = parentNode;
                          _controler.AddNewNode(kolejnyWezel);
                    }
                }
            }
        }

       
        /// <summary>
        /// Reads ConnectionString from a fixed key under the 32-bit LocalMachine registry view. A
        /// missing key, a missing value or any exception all give an empty string.
        /// </summary>
        private string GetConnectionStringIfExist()
        {
            try
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\PrivaRen", false);
                if (key != null)
                {
                    var val = key.GetValue("ConnectionString");
                    if (val != null)
                    {
                        return (val.ToString());
                    }
                }
            }
            catch (Exception)
            {
            }
            return "";
        }
        /// <summary>
        /// An empty connection string aborts with no message. A string containing the local
        /// database file name is copied directly to a .db file. Any other string goes through the
        /// controller's BackUp to a .gdbc file.
        /// </summary>
        private void btnBackup_Click(object sender, EventArgs e)
        {
            string connString = GetConnectionStringIfExist();
            if (String.Empty == connString)
            {
                // do nothing
                return;
            }
          
            if (connString.Contains("BRITELINLocal.db"))
            {
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.Filter = "BackUP|*.db";
                fileDialog.InitialDirectory = Path.GetTempPath();
                DialogResult result = fileDialog.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    string v = string.Empty;
                    try
                    {
                        // The connection string is used as the file path here. File.Copy without
                        // overwrite fails if the target exists, and the catch then reports the
                        // failure.
                        File.Copy(connString, fileDialog.FileName);
                        v = _controler.readString("Dialogs", "Backup", "Done.");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Something went wrong! " + ex.Message);
                        v = _controler.readString("Dialogs", "BackupFail", "Unable to create backup file. Check your system permissions.");
                    }
                    KryptonMessageBox.Show(this, v, "",
                               MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.Filter = "BackUP|*.gdbc";
                fileDialog.InitialDirectory = Path.GetTempPath();
                DialogResult result = fileDialog.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    string v = string.Empty;
                    if (_controler.BackUp(fileDialog.FileName))
                    {
                        v = _controler.readString("Dialogs", "Backup", "Done.");
                    }
                    else
                    {
                        v = _controler.readString("Dialogs", "BackupFail", "Unable to create backup file. Check your system permissions.");                        
                    }
                    KryptonMessageBox.Show(this, v, "",
                               MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Adds an allow rule for the World SID with full control, inherited by child containers
        /// and objects, to the given path's access list.
        /// </summary>
        private void GrantAccess(string fullPath)
        {
            DirectoryInfo dInfo = new DirectoryInfo(fullPath);
            System.Security.AccessControl.DirectorySecurity dSecurity = dInfo.GetAccessControl();

            dSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null),
            System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.InheritanceFlags.ContainerInherit |
            System.Security.AccessControl.InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.NoPropagateInherit,
            System.Security.AccessControl.AccessControlType.Allow));
            dInfo.SetAccessControl(dSecurity);

        }
        /// <summary>
        /// Mirror of btnBackup_Click: it uses the same registry string and the same choice between
        /// the local file and the controller's Restore. An empty string does nothing.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            string connString = GetConnectionStringIfExist();
			if (String.Empty == connString)
			{
				// do nothing
				return;
			}

			if (connString.Contains("BRITELINLocal.db"))
			{
				OpenFileDialog fileDialog = new OpenFileDialog();
				fileDialog.Filter = "BackUP|*.db";
				fileDialog.InitialDirectory = Path.GetTempPath();
				DialogResult result = fileDialog.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					// The service named in the code holds the database file. Its status is checked
					// after the stop command, before the file is replaced.
					ServiceController controller = new ServiceController("PrivaRen");
					TimeSpan timeout = TimeSpan.FromMilliseconds(5000);

					string v = _controler.readString("Dialogs", "RestoreFail", "Fail.");
					// The fail message is the default, so any exception in the steps below leaves
					// it in place.
					Dranelor.MainControls.frmWaitForm.ShowForm(_controler.readString("Dialogs", "ClosingWait", "Please wait..."), "", this);
					try
					{
                        // The order is fixed: stop the service, wait 5 s, check that it stopped,
                        // delete the old file, wait 1 s, copy the backup in, grant access, start
                        // the service and wait 3 s. Each command runs through cmd with the runas
                        // verb and a hidden window.
                        Process p = new Process();
                        ProcessStartInfo inf = new ProcessStartInfo();
                        inf.WindowStyle = ProcessWindowStyle.Hidden;
                        inf.FileName = @"cmd.exe";
                        inf.Arguments = "/C net stop PrivaRen";
                        inf.Verb = "runas";
                        p.StartInfo = inf;
                        p.Start();
                        System.Threading.Thread.Sleep(5000);
                        // If the service has not stopped after 5 seconds, throwing skips the
                        // delete and copy and goes straight to the fail message.
                        if (controller.Status != ServiceControllerStatus.Stopped) throw new Exception("Service not stopped!");
						p = new Process();
						inf = new ProcessStartInfo();
						inf.WindowStyle = ProcessWindowStyle.Hidden;
						inf.FileName = @"cmd.exe";
						inf.Arguments = "/C del \"" + connString + "\"";
						inf.Verb = "runas";
						p.StartInfo = inf;
						p.Start();
						System.Threading.Thread.Sleep(1000);

						// File.Copy without overwrite needs the deleted file to be gone. The 1
						// second sleep gives the del command time to finish.
						File.Copy(fileDialog.FileName, connString);
						
						// Access is granted on the new copy before the service starts again.
						GrantAccess(connString);

						p = new Process();
						inf = new ProcessStartInfo();
						inf.WindowStyle = ProcessWindowStyle.Hidden;
						inf.FileName = @"cmd.exe";
						inf.Arguments = "/C net start PrivaRen";
						inf.Verb = "runas";
						p.StartInfo = inf;
						p.Start();
						System.Threading.Thread.Sleep(3000);

						v = _controler.readString("Dialogs", "Restore", "Done.");
					}
					catch (Exception)
					{
						v = _controler.readString("Dialogs", "RestoreFail", "Fail.");
					}
					Dranelor.MainControls.frmWaitForm.CloseForm();

					KryptonMessageBox.Show(this, v, "",
							   MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			else
			{
				OpenFileDialog fileDialog = new OpenFileDialog();
				fileDialog.Filter = "BackUP|*.gdbc";
				fileDialog.InitialDirectory = Path.GetTempPath();
				DialogResult result = fileDialog.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					string v = string.Empty;
					// The non-local restore goes through the controller. Afterwards the result
					// message is shown, then two garbage collections run with a 100 ms pause and
					// pending UI messages processed.
					if (_controler.Restore(fileDialog.FileName))
					{
						v = _controler.readString("Dialogs", "Restore", "Done.");
					}
					else
					{
						v = _controler.readString("Dialogs", "RestoreFail", "Fail.");
					}
					KryptonMessageBox.Show(this, v, "",
							   MessageBoxButtons.OK, MessageBoxIcon.Information);
					GC.Collect();
					Application.DoEvents();
					System.Threading.Thread.Sleep(100);
					GC.Collect();
				}
			}
        }
        #endregion
        /// <summary>
        /// PAT-only report of the current node's last test, available whenever a current node
        /// exists.
        /// </summary>
        private void kryptonContextMenuItem25_Click(object sender, EventArgs e)
        {
            if (_controler.CurrentNode != null)
            {
                setCursor(Cursors.WaitCursor);
                Printing.PrintSettings settings = Printing.PrintSettings.settingsForLastTest(_controler);
                settings.type = Dranelor.Printing.frmPrintAsist.PrintType.PAT_tests_only;
                Printing.frmPrintAsist.showForm(_controler, settings);
                setCursor(Cursors.Default);
            }
        }

        /// <summary>
        /// The installation report is offered for any current node except a Device, and uses the
        /// showForm overload that takes the node.
        /// </summary>
        private void kryptonContextMenuItem27_Click(object sender, EventArgs e)
        {

            if (_controler.CurrentNode != null)
                if(_controler.CurrentNode.type != itemNode.NodeType.Device)
                Printing.frmPrintAsist.showForm(_controler,Printing.frmPrintAsist.PrintType.ElectricInstalation_only,this,_controler.CurrentNode);
        }

        /// <summary>
        /// Reuses the reading form stored in frmImportMeterStructure.OldReading when there is one;
        /// otherwise a new meter form is created.
        /// </summary>
        private void btnDownloadFromMeter_Click(object sender, EventArgs e)
        {
            DialogResult result = DialogResult.None;

            // use old version to import data
            if (frmImportMeterStructure.OldReading != null)
            {
                result = frmImportMeterStructure.OldReading.ShowDialog(this);
            }
            else
            {
                frmDranelorMeters frm = new frmDranelorMeters(_controler);
                result = frm.ShowDialog();
            }


            // On OK the local data source is closed, the code waits 1 s and the current customer
            // is reloaded so changes written by the meter form are read back. Both branches do
            // this; the first marshals it to the UI thread.
            if (result == DialogResult.OK)
            {
                // refresh data source for local DB ( to load all changes )
                if (InvokeRequired)
                {
                    VoidInvoker inv = new VoidInvoker(() =>
                    {
                        if (_controler.DataSource != null && _controler.providerType == ProgramData.DataProviderType.Local) _controler.DataSource.Close();
                        System.Threading.Thread.Sleep(1000);
                        if (_controler.CurrentCustomer != null)
                        {
                            _controler.changeCustomer(_controler.CurrentCustomer);
                        }
                    });

                    this.BeginInvoke(inv);
                }
                else
                {
                    // close data source for local db
                    if (_controler.DataSource != null && _controler.providerType == ProgramData.DataProviderType.Local) _controler.DataSource.Close();
                    System.Threading.Thread.Sleep(1000);
                    if (_controler.CurrentCustomer != null) _controler.changeCustomer(_controler.CurrentCustomer);
                }
            }
        }
        /// <summary>
        /// Parameterless delegate used to pass the refresh lambda to BeginInvoke.
        /// </summary>
        private delegate void VoidInvoker();

        /// <summary>
        /// Opens the program log through the controller.
        /// </summary>
        private void kryptonContextMenuItem28_Click_1(object sender, EventArgs e)
        {
            _controler.ShowProgramLog();
        }

        #region Externals tests

        /// <summary>
        /// Opens the other-tests window with the controller and this form as owner.
        /// </summary>
        private void btnOtherTests_Click(object sender, EventArgs e)
        {
            frmOtherTestWindow.showForm(_controler,this);
        }
        #endregion

        /// <summary>
        /// F7 opens or restores search, but only while a customer is loaded.
        /// </summary>
        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (_controler != null && _controler.CurrentCustomer != null)
            {
                if (e.KeyCode == Keys.F7)
                {
                    this.btnSearch_Click(null, null);
                }
            }
        }

        /// <summary>
        /// Opens the help file through the controller, if one exists.
        /// </summary>
        private void kryptonContextMenuItem29_Click(object sender, EventArgs e)
        {
            if (_controler != null)
            {
                _controler.OpenHelpFile();
            }
        }


        /// <summary>
        /// With true it disables the group, measuring point, RCD, circuit, machine, ground and
        /// cabinet items; false enables them. The guards never touch items outside their own list,
        /// so after two guards are called with true the disabled sets add up.
        /// </summary>
        public void PerformStructureGuard(bool Enable)
        {
            
            kryptonContextMenuItem7.Enabled = !Enable;
            kryptonContextMenuItem8.Enabled = !Enable;
            kryptonContextMenuItem9.Enabled = !Enable;
            kryptonContextMenuItem11.Enabled = !Enable;
            kryptonContextMenuItem12.Enabled = !Enable;
            kryptonContextMenuItem13.Enabled = !Enable;
            kryptonContextMenuItem32.Enabled = !Enable;
        }

        /// <summary>
        /// With true it disables the property, plane, room, group, device and ground items. Object,
        /// cabinet, measuring point, RCD, circuit and machine stay as they were.
        /// </summary>
        public void PerformXTraStructureGuard(bool Enable)
        {
            kryptonContextMenuItem30.Enabled = !Enable;
            kryptonContextMenuItem31.Enabled = !Enable;
            kryptonContextMenuItem10.Enabled = !Enable;
            kryptonContextMenuItem7.Enabled = !Enable;
            kryptonContextMenuItem6.Enabled = !Enable;
            kryptonContextMenuItem13.Enabled = !Enable;
        }

        /// <summary>
        /// With true it disables every add item except object, cabinet, RCD and circuit.
        /// </summary>
        public void PerformProfitestStructureGuard(bool Enable)
        {
            kryptonContextMenuItem30.Enabled = !Enable;
            kryptonContextMenuItem31.Enabled = !Enable;
            kryptonContextMenuItem10.Enabled = !Enable;
            kryptonContextMenuItem7.Enabled = !Enable;
            kryptonContextMenuItem6.Enabled = !Enable;
            kryptonContextMenuItem8.Enabled = !Enable;
            kryptonContextMenuItem12.Enabled = !Enable;
            kryptonContextMenuItem13.Enabled = !Enable;

        }

        /// <summary>
        /// Enables or disables the send button, marshalling with BeginInvoke when called off the UI
        /// thread.
        /// </summary>
        public void AllowSendStructure(bool Allow)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    btnSendToMeter.Enabled = Allow;
                }));
            }
            else
            {
                btnSendToMeter.Enabled = Allow;
            }
        }

        /// <summary>
        /// The send runs on a new thread. The wait form is opened on the UI thread through
        /// BeginInvoke while RequestSendStructure runs on the worker. ShowHideForm closes the wait
        /// form later. Without a current customer the thread does nothing.
        /// </summary>
        private void btnSendToMeter_Click(object sender, EventArgs e)
        {
            Thread th = new Thread(new ThreadStart(() =>
            {
                if (_controler.CurrentCustomer != null)
                {
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        Dranelor.MainControls.frmWaitForm.ShowForm(_controler.readString("Dialogs", "ClosingWait", "Sending.Please wait"), "", this);
                    }));

                    _controler.RequestSendStructure();
                }
            }));

            th.Start();
        }

        /// <summary>
        /// Always closes the wait form through BeginInvoke, whatever value holds.
        /// </summary>
        public void ShowHideForm(bool value)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                Dranelor.MainControls.frmWaitForm.CloseForm();
            }));
        }

        /// <summary>
        /// A background thread sends the registered user name in an HTTP request and closes the
        /// response without reading it. Only errors while creating or starting that thread are
        /// caught here; the dialog below runs regardless.
        /// </summary>
        private void btnBRITELINInfo_Click(object sender, EventArgs e)
        {
        #region STATS CODE
        try
        {
            Thread stats = new Thread(new ThreadStart(() =>
            {
                string url = String.Format("http://www.brirodor.pl:8050/Home/IncrementStatistic?Name={0}",
                    Registration.UserName);
                System.Net.HttpWebRequest client = (HttpWebRequest)System.Net.WebRequest.Create(url);
                client.Credentials = System.Net.CredentialCache.DefaultCredentials;
                System.Net.HttpWebResponse response = (HttpWebResponse)client.GetResponse();
                System.IO.Stream respStream = response.GetResponseStream();
                System.IO.StreamReader reader = new StreamReader(respStream, Encoding.UTF8);
                response.Close();
                reader.Close();
                reader.Dispose();
            }));

            stats.Start();
        }
        catch (Exception) { }
        #endregion
            // The language code picks the message: PL and DE have their own text, and any other
            // code falls back to English.
            string lang = _controler.readString("Lang", "Lang", "EN");
            string txt = string.Empty;
            if (lang == "PL")
            {
                txt = @"Czy potrzebujesz systemu centralnie zarządzanego z opcją wielu użytkowników? Dostępu do jednej bazy danych z różnych pc? Mamy gotowe rozwiązanie! Nasza wersja BRITELIN Serwer jest gotowa. Chcesz więcej informacji? Odwiedź www.britelin.eu lub zapytaj swojego partnera sprzedaży.";
            }
            else if (lang == "DE")
            {
                txt = @"Benötigen Sie Multi-Benutzer und zentrales Management-System? Der Zugriff auf einer Datenbank von verschiedenen PC-? Wir haben fertige Lösung! Unsere BRITELIN Server-Edition ist bereit. Wünschen Sie mehr Informationen? Besuchen Sie www.britelin.eu  oder fragen Sie Ihren Vertriebspartner.";
            }
            else
            {
                txt = @"Do you need multi user and central management system? Access to one database from various pc? We have ready to go solution! Our BRITELIN Server edition is ready. Want more information? Visit www.britelin.eu or ask your sales partner.";
            }
            // Yes opens the web page for the lowercased language code, for example DE gives the
            // path segment de.
            DialogResult result = KryptonMessageBox.Show(this, txt, "BRITELIN Server", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            if (result == DialogResult.Yes)
            {
                System.Diagnostics.Process.Start(String.Format("http://www.britelin.eu/{0}", lang.ToLower()));
            }
        }


        #region IView properities
        /// <summary>
        /// Engine address read from the saved settings each time it is asked for.
        /// </summary>
        public string EngineUrl
        {
            get
            {
                return BritelinSettings.Default.EngineURL;
            }
        }

        /// <summary>
        /// Binding choice read from the saved settings each time it is asked for.
        /// </summary>
        public bool UseHttpBinding
        {
            get
            {
                return BritelinSettings.Default.UseHttpBinding;
            }
        }

        /// <summary>
        /// Asks the user to confirm clearing the tester's data and returns true on OK. Off the UI
        /// thread, a blocking Invoke shows the box and the captured answer is returned after it.
        /// </summary>
        public bool CanEraseTesterMemmory()
        {
            if (this.InvokeRequired)
            {
                bool respond = false;
                this.Invoke(new MethodInvoker(() =>
                {
                    DialogResult result = KryptonMessageBox.Show(this, _controler.readString("Dialogs", "CanErase", "Data transfer will clear all data. The program will send only the structure of the tree. Do you want to continue?"),
               _controler.readString("Dialogs", "confirmation", "Confirm required"), MessageBoxButtons.OKCancel);
                    respond = (result == DialogResult.OK || result == DialogResult.Yes);
                }));
                return respond;
            }
            else
            {
                DialogResult result = KryptonMessageBox.Show(this, _controler.readString("Dialogs", "CanErase", "Data transfer will clear all data. The program will send only the structure of the tree. Do you want to continue?"),
                _controler.readString("Dialogs", "confirmation", "Confirm required"), MessageBoxButtons.OKCancel);
                return (result == DialogResult.OK || result == DialogResult.Yes);
            }
        }


        #endregion

        /// <summary>
        /// Empties only the quick-search text; windows that are already open keep their results.
        /// </summary>
        private void clearFastTestButton_Click(object sender, EventArgs e)
        {
            fastSearchTextBox.Text = string.Empty;
        }

        /// <summary>
        /// Opens a new search window with the typed text each time. These windows are not kept in
        /// btnSearch.Tag, so several can be open at once. Empty text does nothing.
        /// </summary>
        private void fastSearchButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(fastSearchTextBox.Text))
            {
               frmSearch okno = new frmSearch(_controler, fastSearchTextBox.Text); 
               okno.Show(this);
            }
        }


        /// <summary>
        /// Settings flag read each time, set by SetLocalFilesImportedFlag.
        /// </summary>
        public bool LocalFilesImported
        {
            get
            {
                return BritelinSettings.Default.LocalFilesImported;
            }
        }

        /// <summary>
        /// Sets the flag and saves the settings so it persists across restarts.
        /// </summary>
        public void SetLocalFilesImportedFlag()
        {
            BritelinSettings.Default.LocalFilesImported = true;
            BritelinSettings.Default.Save();
        }
    }
    
}
