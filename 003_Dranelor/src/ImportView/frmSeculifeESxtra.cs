/*
 * A Windows Forms dialog that edits, sends and runs test procedures on one meter through a
 * SeculifeESxtraConfigurator, and saves the test results it gets back. One radio button per
 * ConfigurationButtons value picks the procedure, and picking one refills the parameter grid from
 * that procedure's configuration dictionaries. Clicking a value cell opens a context menu, either
 * a bounded number entry or a list of choices, and the chosen value is written both to the grid
 * and to the configurator's dictionary. The retrieve, send and download buttons open a shared wait
 * form, which is closed when the configurator raises its completed, error or results events; those
 * handlers marshal onto the UI thread first. Templates store and restore the dictionaries of the
 * selected procedure under its enum name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Model.Obiekty;
using Model;
using DranelorFetcher.Meters;
using DranelorFetcher.Meters.Extensions;
using DranelorFetcher.Structures.Base;
using ComponentFactory.Krypton.Toolkit;
using Dranelor.MainControls;

namespace Dranelor.ImportView
{
    public partial class frmSeculifeESxtra : frmConfigurableMeter
    {
        /// <summary>
        /// Selected procedure, set in rbtn_CheckedChanged and LoadTemplate; it picks which
        /// configurator call the run, retrieve and send buttons make, which dictionaries an edited
        /// value goes into, and the template name.
        /// </summary>
        private ConfigurationButtons _currentButton;
        /// <summary>
        /// True while this form has a wait form open; OnOperationSuccess closes the wait form only
        /// when this is set, then clears it, so later events cannot close it a second time.
        /// </summary>
        private bool WaitIsOpen = false;
        /// <summary>
        /// Set only by the constructor that takes a meter; the other two constructors leave it
        /// null.
        /// </summary>
        SeculifeESxtraConfigurator _esxtra;
       
        /// <summary>
        /// Constructor
        /// </summary>
        public frmSeculifeESxtra():base()
        {
            // Calls the base form's InitializeComponent, not the private one in the designer part
            // of this class.
            base.InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controler">Controler for the forms.</param>
        public frmSeculifeESxtra(Controler.Controler controler):base(controler)
        {
        }

        /// <summary>
        /// Opens the configuration of the given meter.
        /// </summary>
        /// <param name="controler">Controler for the forms.</param>
        /// <param name="ESxtra">Meter to configure</param>
        public frmSeculifeESxtra(Controler.Controler controler, Meter ESxtra):this(controler)
        {
            this.Text = ESxtra.Model.ToString();
            this._meter = ESxtra;
            // Must be created before AddRequiredControls below, because checking the first radio
            // there fills the grid from this configurator.
            this._esxtra = new SeculifeESxtraConfigurator(ESxtra);
            // Emptied so that AddRequiredControls can rely on index 0 being the download button
            // and index 1 the first radio button.
            this.groupTestProcedures.Panel.Controls.Clear();
            
            // The configurator's events can be raised off the UI thread, which is why each of
            // these handlers checks InvokeRequired.
            this._esxtra.OperationCompleted += new EventHandler<DranelorFetcher.Meters.OperationCompletedEventArg>(_esxtra_OperationCompleted);
            this._esxtra.OperationError += new EventHandler<OperationErrorEventArgs>(_esxtra_OperationError);
            this._esxtra.TestResultsRetrieved += new EventHandler<TestResultsRetrievedEventArgs>(_esxtra_TestResultsRetrieved);
            this.Disposed += new EventHandler(frmSeculifeESxtra_Disposed);
            this.AddRequiredControls();
            TableParams.CellClick += new DataGridViewCellEventHandler(TableParams_CellClick);
            btnGetLastData.Click += new EventHandler(btnGetLastData_Click);
            btnExecuteTest.Click += new EventHandler(btnExecuteTest_Click);
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            treeView1.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseClick);
            // Both captions are read from the "frmSeculifePS300" string section, with the current
            // caption as the fallback.
            btnExecuteTest.Text = _controler.readString("frmSeculifePS300", "btnExecuteTest", btnExecuteTest.Text);
            btnGetLastData.Text = _controler.readString("frmSeculifePS300", "btnGetLastData", btnGetLastData.Text);
            // Adds a "Run Test" button on the left of the parameters group header; it starts the
            // procedure picked by _currentButton.
            ButtonSpecHeaderGroup groupButtonRunTest = new ButtonSpecHeaderGroup();
            groupButtonRunTest.Text = "Run Test";
            groupButtonRunTest.Image = Properties.Resources.runTest;
            groupButtonRunTest.Click += new EventHandler(runTestBtn_Click);
            groupButtonRunTest.HeaderLocation = HeaderLocation.Left;
            this.groupParameters.ButtonSpecs.Add(groupButtonRunTest);
        }

        /// <summary>
        /// Starts the selected procedure on the meter. Unlike the other buttons it opens no wait
        /// form, so WaitIsOpen is left unchanged.
        /// </summary>
        private void runTestBtn_Click(object sender, EventArgs e)
        {
            switch (_currentButton)
            {
                case ConfigurationButtons.ControleQualityMonitor:
                    this._esxtra.StartCQM();
                    break;
                case ConfigurationButtons.RFLeakage:
                    this._esxtra.StartRFLeakage();
                    break;
                case ConfigurationButtons.RFMeasure:
                    this._esxtra.StartRFMeasure();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only right clicks on nodes tagged as a TestMemoryNode or an itemNode select the node and
        /// open dfTreeMenu; kryptonContextMenuItem3 is shown only for TestMemoryNode. All other
        /// clicks are ignored.
        /// </summary>
        void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.Node.Tag != null && e.Node.Tag is TestMemoryNode)
            {
                this.treeView1.SelectedNode = e.Node;
                kryptonContextMenuItem3.Visible = true;
                this.dfTreeMenu.Show(e.Node);
            }
            else if (e.Button == MouseButtons.Right && e.Node.Tag != null && e.Node.Tag is itemNode)
            {
                this.treeView1.SelectedNode = e.Node;
                kryptonContextMenuItem3.Visible = false;
                this.dfTreeMenu.Show(e.Node);
            }
        }

        /// <summary>
        /// Drops the test map and controller and, only when both the configurator and the meter are
        /// set, aborts their operations and closes meter communication. If any step throws, the
        /// catch still drops the configurator and controller and forces a garbage collection; a
        /// TestsMap that is already null ends up on this path.
        /// </summary>
        void frmSeculifeESxtra_Disposed(object sender, EventArgs e)
        {
            try
            {
                this.TestsMap.Clear();
                this.TestsMap = null;
                this._controler = null;
                if (this._esxtra != null && _meter != null)
                {
                    this._esxtra.AbortOperation();
                    this._esxtra = null;
                    this._meter.AbortOperation();
                    _meter.CloseCommunication();
                    this._meter = null;
                }
            }
            catch (Exception ex)
            {
                this._controler = null;
                this._esxtra = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Both BeginInvoke calls are queued on the UI thread and run in order, so the test is
        /// added to the tree before the wait form closes.
        /// </summary>
        void _esxtra_TestResultsRetrieved(object sender, TestResultsRetrievedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new frmConfigurableMeter.InvokeTestRecived(AddTestToTree), new object[] { e.TestMemoryNode });
                BeginInvoke(new MethodInvoker(OnOperationSuccess));
            }
            else
            {
                AddTestToTree(e.TestMemoryNode);
                OnOperationSuccess();
            }
        }

        /// <summary>
        /// Closes the wait form, then passes the error to the base handler. The base call runs at
        /// once on the raising thread, so when the close is marshalled the base handler may run
        /// before the wait form has closed.
        /// </summary>
        void _esxtra_OperationError(object sender, OperationErrorEventArgs e)
        {
            if (InvokeRequired)
                BeginInvoke((MethodInvoker)delegate { OnOperationSuccess(); });
            else
                OnOperationSuccess();
            base._seculife_OperationError(sender, e);
        }

        /// <summary>
        /// The RetriveResultData branch is empty, so every operation type ends up closing the wait
        /// form.
        /// </summary>
        private void OnOperationSuccess(OperationCompletedEventArg.OperationTypes e)
        {
            if (e == OperationCompletedEventArg.OperationTypes.RetriveResultData)
            {
                // Do nothing
            }
            OnOperationSuccess();
        }

        private void OnOperationSuccess()
        {
            if (this.WaitIsOpen)
            {
                frmWaitForm.CloseForm();
                this.WaitIsOpen = false;
            }
        }

        /// <summary>
        /// Marshals to the UI thread, because the wait form and the form's controls must be touched
        /// there.
        /// </summary>
        void _esxtra_OperationCompleted(object sender, OperationCompletedEventArg e)
        {
            if (InvokeRequired)
                BeginInvoke((MethodInvoker)delegate { OnOperationSuccess(e.OperationType); });
            else
                OnOperationSuccess(e.OperationType);
        }

        /// <summary>
        /// Returns the first pair in the dictionary's enumeration order, or a default pair (null
        /// key and value) when the dictionary is empty.
        /// </summary>
        private KeyValuePair<string, string> GetFirstElementFromDictionary(Dictionary<string, string> data)
        {
            foreach (KeyValuePair<string, string> kp in data)
                return kp;
            return default(KeyValuePair<string, string>);
        }

        /// <summary>
        /// Walks the whole enumeration and keeps the last pair seen; an empty dictionary gives the
        /// default pair.
        /// </summary>
        private KeyValuePair<string, string> GetLastElementFromDictionary(Dictionary<string, string> data)
        {
            var enumerator = data.GetEnumerator();
            var kp = default(KeyValuePair<string, string>);

            while (enumerator.MoveNext())
                kp = enumerator.Current;
            return kp;
        }

        /// <summary>
        /// Acts only on the value column and on data rows, since RowIndex -1 is the header. The
        /// menu depends on the parameter: range parameters get a bounds label, a text box and a
        /// Confirm button; UnitsForCurrent gets the same plus a default choice; all other
        /// parameters get one item per allowed value.
        /// </summary>
        void TableParams_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == this.TAB_VALUE.Index && e.RowIndex >= 0)
            {
                ContextMenuStrip strip = new ContextMenuStrip();
                DataGridViewRow row = TableParams.Rows[e.RowIndex];
                // The parameter enum was stored in the hidden TAB_PARAM cell's Tag when
                // rbtn_CheckedChanged built the row.
                SeculifeESxtraConfigurator.ConfigurableParameters param = (SeculifeESxtraConfigurator.ConfigurableParameters)row.Cells[TAB_PARAM.Index].Tag;
                Dictionary<string, string> vals = _esxtra.RetrieveListOfValues(param);
                if (param == SeculifeESxtraConfigurator.ConfigurableParameters.TimeIntervalForRecordingTest ||
                    param == SeculifeESxtraConfigurator.ConfigurableParameters.DurationTestLastEnteredByUser
                    || param == SeculifeESxtraConfigurator.ConfigurableParameters.DurationTestNotSetting
                    || param == SeculifeESxtraConfigurator.ConfigurableParameters.SequenceNumberForTest
                    || param == SeculifeESxtraConfigurator.ConfigurableParameters.CarrierFrequency
                    || param == SeculifeESxtraConfigurator.ConfigurableParameters.LoadResistance)
                {
                    // Min and max are the first and last values returned for the parameter, so
                    // they depend on the order in which that dictionary enumerates. For example,
                    // values enumerating as "10" … "200" give the label "Min:10 Max:200" and the
                    // Tag "10;200".
                    string min = GetFirstElementFromDictionary(vals).Value;
                    string max = GetLastElementFromDictionary(vals).Value;
                    strip.Items.Add(string.Format("Min:{0} Max:{1}", min, max));
                    var menuItem = strip.Items[strip.Items.Count - 1];
                    // ConfirmEnteredValue reads the bounds from item 0's Tag and the typed text
                    // from item 1, so this label and the text box must stay first and second.
                    menuItem.Tag = min + ";" + max;
                    ToolStripTextBox boxItem = new ToolStripTextBox();
                    boxItem.BorderStyle = BorderStyle.FixedSingle;
                    strip.Items.Add(boxItem);
                    ToolStripButton confirm = (new ToolStripButton()); confirm.Text = "Confirm";
                    strip.Items.Add(confirm);
                    confirm.Click += new EventHandler(ConfirmEnteredValue);

                }
                else if (param == SeculifeESxtraConfigurator.ConfigurableParameters.UnitsForCurrent)
                {
                    // Here the first entry is treated as the default value, the second as the
                    // minimum and the last as the maximum.
                    var enumerator = vals.GetEnumerator();

                    enumerator.MoveNext();
                    var defAmp = enumerator.Current;
                    enumerator.MoveNext();
                    var minAmp = enumerator.Current;
                    var maxAmp = GetLastElementFromDictionary(vals);
                    strip.Items.Add(string.Format("Min:{0} Max:{1}", minAmp.Value, maxAmp.Value));
                    var menuItem = strip.Items[strip.Items.Count - 1];
                    menuItem.Tag = minAmp.Value + ";" + maxAmp.Value;
                    ToolStripTextBox boxItem = new ToolStripTextBox();
                    boxItem.BorderStyle = BorderStyle.FixedSingle;
                    strip.Items.Add(boxItem);
                    ToolStripButton confirm = (new ToolStripButton()); confirm.Text = "Confirm";
                    strip.Items.Add(confirm);
                    confirm.Click += new EventHandler(ConfirmEnteredValue);
                    strip.Items.Add(new ToolStripSeparator());
                    // The default is offered as a separate pick after the separator; its Tag holds
                    // the dictionary key, which item_Click writes to the configurator.
                    strip.Items.Add(defAmp.Value);
                    var defItem = strip.Items[strip.Items.Count - 1];
                    defItem.Tag = defAmp.Key;
                    defItem.Click += new EventHandler(item_Click);
                }
                else
                {
                    // Each item shows the display value, and its Tag holds the key that item_Click
                    // stores in the configuration.
                    foreach (string key in vals.Keys)
                    {
                        strip.Items.Add(vals[key]);
                        var menuItem = strip.Items[strip.Items.Count - 1];
                        menuItem.Tag = key;
                        menuItem.Click += new EventHandler(item_Click);
                    }
                }
                // Lets the menu handlers recover which parameter is being edited through the
                // item's Owner.Tag.
                strip.Tag = param;
                // Places the menu at the cell's left edge, one cell height below the cell's top,
                // so it opens just under the clicked cell.
                Point p = TableParams.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true).Location;
                Rectangle r = TableParams.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                strip.Show(TableParams, new Point(p.X, p.Y + r.Height));

            }
        }

        /// <summary>
        /// Validates the typed value against the bounds stored in the menu and stores it. Any
        /// failure, whether a bound that is not an integer, text that is not an integer, a value
        /// out of range or no selected cell, ends in an error message box.
        /// </summary>
        private void ConfirmEnteredValue(object sender, EventArgs e)
        {
            try
            {
                // The Confirm button's Owner is the context menu built in TableParams_CellClick,
                // which also carries the parameter in its Tag.
                ContextMenuStrip strip = (sender as ToolStripButton).Owner as ContextMenuStrip;
                var item = strip.Items[0];
                if (item.Tag != null)
                {
                    string[] data = item.Tag.ToString().Split(';');
                    string min, max;
                    min = data[0]; max = data[1];
                    // Bounds are parsed as integers, so a bound such as "1.5" throws a
                    // FormatException, which is reported by the catch below.
                    int minInt = int.Parse(min);
                    int maxInt = int.Parse(max);

                    var box = strip.Items[1] as ToolStripTextBox;
                    string val = box.Text;
                    int num = -1;

                    // The range is inclusive. With Tag "10;200", entering "200" is accepted and
                    // "201" raises "Invalid value inputed".
                    if (int.TryParse(val, out num)
                        && TableParams.SelectedCells != null && TableParams.SelectedCells.Count > 0
                        && num <= maxInt && num >= minInt)
                    {
                        SeculifeESxtraConfigurator.ConfigurableParameters param = (SeculifeESxtraConfigurator.ConfigurableParameters)(strip.Tag);

                        // The target row is taken from the first selected cell rather than from
                        // the clicked cell.
                        DataGridViewRow row = TableParams.SelectedCells[0].OwningRow;
                        row.Cells[TAB_VALUE.Index].Value = val;
                        // The typed text, not the parsed number, is stored. For
                        // ControleQualityMonitor the value is written only if the key exists; for
                        // the RF procedures only the first dictionary that holds the parameter is
                        // changed.
                        if (_currentButton == ConfigurationButtons.ControleQualityMonitor && this._esxtra.CQMConfiguration.ContainsKey(param))
                        {
                            this._esxtra.CQMConfiguration[param] = val;
                        }
                        else if (_currentButton == ConfigurationButtons.RFLeakage)
                        {
                            foreach (Dictionary<SeculifeESxtraConfigurator.ConfigurableParameters, string> dic in this._esxtra.RFLConfiguration)
                                if (dic.ContainsKey(param))
                                {
                                    dic[param] = val;
                                    break;
                                }
                        }
                        else if (_currentButton == ConfigurationButtons.RFMeasure)
                        {
                            foreach (Dictionary<SeculifeESxtraConfigurator.ConfigurableParameters, string> dic in this._esxtra.RFConfiguration)
                                if (dic.ContainsKey(param))
                                {
                                    dic[param] = val;
                                    break;
                                }
                        }
                    }
                    else
                        throw new Exception("Invalid value inputed");
                }
            }
            catch (Exception ex)
            {
                KryptonMessageBox.Show(this, ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The grid shows the picked item's text, but the configurator gets the item's Tag, which
        /// is the value's key. Nothing happens if no cell is selected.
        /// </summary>
        void item_Click(object sender, EventArgs e)
        {
            if (TableParams.SelectedCells != null && TableParams.SelectedCells.Count > 0)
            {
                DataGridViewRow row = TableParams.SelectedCells[0].OwningRow;
                // The parameter comes from the owning menu's Tag, set at the end of
                // TableParams_CellClick.
                SeculifeESxtraConfigurator.ConfigurableParameters param = (SeculifeESxtraConfigurator.ConfigurableParameters)((sender as ToolStripMenuItem).Owner.Tag);
                row.Cells[TAB_VALUE.Index].Value = (sender as ToolStripMenuItem).Text;
                if (_currentButton == ConfigurationButtons.ControleQualityMonitor && this._esxtra.CQMConfiguration.ContainsKey(param))
                {
                    this._esxtra.CQMConfiguration[param] = (sender as ToolStripMenuItem).Tag.ToString();
                }
                else if (_currentButton == ConfigurationButtons.RFLeakage)
                {
                    foreach (Dictionary<SeculifeESxtraConfigurator.ConfigurableParameters, string> dic in this._esxtra.RFLConfiguration)
                        if (dic.ContainsKey(param))
                        {
                            dic[param] = (sender as ToolStripMenuItem).Tag.ToString();
                            break;
                        }
                }
                else if (_currentButton == ConfigurationButtons.RFMeasure)
                {
                    foreach (Dictionary<SeculifeESxtraConfigurator.ConfigurableParameters, string> dic in this._esxtra.RFConfiguration)
                        if (dic.ContainsKey(param))
                        {
                            dic[param] = (sender as ToolStripMenuItem).Tag.ToString();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Opens the wait form, then asks the meter for the stored settings of the selected
        /// procedure; one of the configurator event handlers closes the wait form later.
        /// </summary>
        void btnGetLastData_Click(object sender, EventArgs e)
        {
            this.WaitIsOpen = true;
            frmWaitForm.ShowForm(this._controler.readString("Dialogs", "ImportStart", "Please wait."), "", this);
            switch (_currentButton)
            {
                case ConfigurationButtons.ControleQualityMonitor:
                    _esxtra.RetrieveCurrentCQMConfiguration();
                    break;
                case ConfigurationButtons.RFLeakage:
                    _esxtra.RetrieveCurrentRFLeakageParameters();
                    break;
                case ConfigurationButtons.RFMeasure:
                    _esxtra.RetrieveCurrentRFMeasureParameters();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sends the edited dictionaries of the selected procedure to the meter, with the same wait
        /// form handling as retrieving.
        /// </summary>
        void btnExecuteTest_Click(object sender, EventArgs e)
        {
            this.WaitIsOpen = true;
            frmWaitForm.ShowForm(this._controler.readString("Dialogs", "ImportStart", "Please wait."), "", this);
            switch (_currentButton)
            {
                case ConfigurationButtons.ControleQualityMonitor:
                    _esxtra.SendCQMConfiguration();
                    break;
                case ConfigurationButtons.RFLeakage:
                    _esxtra.SendRFLeakageParameters();
                    break;
                case ConfigurationButtons.RFMeasure:
                    _esxtra.SendRFMeasureParameters();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the device record from the meter's reported information, with trailing newline
        /// and carriage return characters trimmed from the software version. It then saves the
        /// collected tests through the controller, reselects the current node and closes the form.
        /// This needs a meter, so it only works on a form built with the meter constructor.
        /// </summary>
        void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            TestingDevice device = new TestingDevice();
            device.Model = Model.DostawcyDanych.Settings.TesterModel.SeculifeESxtra;
            device.SoftwareVersion = this._meter.BasicInformation.SoftwareVersion.TrimEnd('\n', '\r');
            device.SerialNumber = this._meter.BasicInformation.SerialNumber;
            this._controler.SaveMedicalResults(this.TestsMap, device);
            this._controler.setSelectedNode(_controler.CurrentNode);
            this.Close();
        }

        /// <summary>
        /// Abort, rather than Cancel, is the result a caller sees when this dialog is dismissed.
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.Close();
        }

        /// <summary>
        /// Flattens the selected procedure's dictionaries into a map from parameter name to value
        /// and saves it under the procedure's enum name, which LoadTemplate parses back. Add throws
        /// on a repeated name, and that exception is swallowed, so when RF dictionaries share a
        /// parameter the first value is kept.
        /// </summary>
        protected override void SaveTemplate(string path)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            switch (this._currentButton)
            {
                case ConfigurationButtons.ControleQualityMonitor:
                    foreach (SeculifeESxtraConfigurator.ConfigurableParameters param in this._esxtra.CQMConfiguration.Keys)
                    {
                        try
                        {
                            data.Add(param.ToString(), this._esxtra.CQMConfiguration[param]);
                        }
                        catch (Exception ex)
                        { }
                    }
                    Controler.ConfigurableMetersManager.SaveAsTemplate(path, data, "ControleQualityMonitor");
                    break;
                case ConfigurationButtons.RFLeakage:
                    foreach (Dictionary<SeculifeESxtraConfigurator.ConfigurableParameters, string> dic in this._esxtra.RFLConfiguration)
                        try
                        {
                            foreach (SeculifeESxtraConfigurator.ConfigurableParameters param in dic.Keys)
                            {
                                try
                                {
                                    data.Add(param.ToString(), dic[param]);
                                }
                                catch (Exception exx)
                                { }
                            }
                        }
                        catch (Exception ex)
                        { }
                    Controler.ConfigurableMetersManager.SaveAsTemplate(path, data, "RFLeakage");
                    break;
                case ConfigurationButtons.RFMeasure:
                    foreach (Dictionary<SeculifeESxtraConfigurator.ConfigurableParameters, string> dic in this._esxtra.RFConfiguration)
                        try
                        {
                            foreach (SeculifeESxtraConfigurator.ConfigurableParameters param in dic.Keys)
                            {
                                try
                                {
                                    data.Add(param.ToString(), dic[param]);
                                }
                                catch (Exception exx)
                                { }
                            }
                        }
                        catch (Exception ex)
                        { }
                    Controler.ConfigurableMetersManager.SaveAsTemplate(path, data, "RFMeasure");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// TestName must be a ConfigurationButtons name and each key a ConfigurableParameters name;
        /// keys that do not parse are skipped. Only the first string in each value list is used.
        /// Any exception, such as an unknown TestName, is swallowed silently.
        /// </summary>
        protected override void LoadTemplate(Dictionary<string, List<string>> data, string TestName)
        {
            try
            {
                ConfigurationButtons btn = (ConfigurationButtons)Enum.Parse(typeof(ConfigurationButtons), TestName);
                this._currentButton = btn;
                KryptonRadioButton radioButton = null;
                // Finds the radio button by name, which works because AddRequiredControls names
                // each radio after its enum value.
                var controls = this.Controls.Find(btn.ToString(), true);
                if (controls != null && controls.Length > 0 && (radioButton = controls[0] as KryptonRadioButton) != null)
                {
                    // Setting Checked to true on a button that is already checked raises no event,
                    // so the button is unchecked first. Re-checking it at the end then always
                    // fires rbtn_CheckedChanged, which refills the grid with the loaded values.
                    radioButton.Checked = false;
                    var list = new List<SeculifeESxtraConfigurator.ConfigurableParameters>();
                    foreach (string key in data.Keys)
                    {
                        try
                        {
                            list.Add((SeculifeESxtraConfigurator.ConfigurableParameters)Enum.Parse
                                (typeof(SeculifeESxtraConfigurator.ConfigurableParameters), key));
                        }
                        catch (Exception ex)
                        { }
                    }
                    switch (this._currentButton)
                    {
                        case ConfigurationButtons.ControleQualityMonitor:
                            foreach (SeculifeESxtraConfigurator.ConfigurableParameters param in list)
                            {
                                if (this._esxtra.CQMConfiguration.ContainsKey(param))
                                    this._esxtra.CQMConfiguration[param] = data[param.ToString()][0];
                            }
                            break;
                        case ConfigurationButtons.RFLeakage:
                            foreach (SeculifeESxtraConfigurator.ConfigurableParameters param in list)
                            {
                                // For the RF procedures only the first two dictionaries are
                                // searched, and the first one that holds the parameter wins.
                                if (this._esxtra.RFLConfiguration[0].ContainsKey(param))
                                    this._esxtra.RFLConfiguration[0][param] = data[param.ToString()][0];
                                else if (this._esxtra.RFLConfiguration[1].ContainsKey(param))
                                    this._esxtra.RFLConfiguration[1][param] = data[param.ToString()][0];
                            }
                            break;
                        case ConfigurationButtons.RFMeasure:
                            foreach (SeculifeESxtraConfigurator.ConfigurableParameters param in list)
                            {
                                if (this._esxtra.RFConfiguration[0].ContainsKey(param))
                                    this._esxtra.RFConfiguration[0][param] = data[param.ToString()][0];
                                else if (this._esxtra.RFConfiguration[1].ContainsKey(param))
                                    this._esxtra.RFConfiguration[1][param] = data[param.ToString()][0];
                            }
                            break;
                        default:
                            break;
                    }
                    radioButton.Checked = true;
                }

            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Adds the download button, then one radio per ConfigurationButtons value, named, tagged
        /// and captioned with that enum name. It then checks Controls[1], the first radio
        /// (RFMeasure). That check raises CheckedChanged, which sets _currentButton and fills the
        /// grid for the first time.
        /// </summary>
        private void AddRequiredControls()
        {
            KryptonButton button = new KryptonButton();
            button.AutoSize = true;
            button.Text = _controler.readString("frmConfigurableMeter", "RetrCurVal", "Retervive current measurements");
            button.Dock = DockStyle.Top;
            button.Click += new EventHandler(DownloadCurrentValues_Click);
            button.Values.Image = global::Dranelor.Properties.Resources.download_meter;
            this.groupTestProcedures.Panel.Controls.Add(button);
            foreach (ConfigurationButtons conf in (ConfigurationButtons[])Enum.GetValues(typeof(ConfigurationButtons)))
            {
                KryptonRadioButton radio = new KryptonRadioButton();
                radio.Name = conf.ToString();
                radio.StateCommon.ShortText.Color1 = Color.White;
                radio.Tag = conf;
                radio.Text = conf.ToString();
                radio.Dock = DockStyle.Top;
                radio.CheckedChanged += new EventHandler(rbtn_CheckedChanged);
                this.groupTestProcedures.Panel.Controls.Add(radio);
            }
            (this.groupTestProcedures.Panel.Controls[1] as KryptonRadioButton).Checked = true;
        }

        /// <summary>
        /// Opens the wait form and asks the configurator for the meter's current values; the wait
        /// form stays open until one of the configurator event handlers closes it.
        /// </summary>
        private void DownloadCurrentValues_Click(object sender, EventArgs e)
        {
            this.WaitIsOpen = true;
            frmWaitForm.ShowForm(this._controler.readString("Dialogs", "ImportStart", "Please wait."), "", this);
            this._esxtra.RetrieveCurrentValues();
        }

        /// <summary>
        /// CheckedChanged fires both for the radio being checked and for the one being cleared, so
        /// only the newly checked radio is acted on.
        /// </summary>
        void rbtn_CheckedChanged(object sender, EventArgs e)
        {
            if (sender != null && sender is KryptonRadioButton)
            {
                KryptonRadioButton btn = (KryptonRadioButton)sender;
                if (btn.Checked)
                {
                    // Each parameter is inserted at row 0, so the grid lists parameters in the
                    // reverse of the dictionary's enumeration order. The hidden TAB_PARAM cell
                    // keeps the enum value for the click handlers. Names are looked up in the
                    // "DFPlus" string section, with the enum name as the fallback.
                    this.TableParams.Rows.Clear();
                    _currentButton = (ConfigurationButtons)btn.Tag;
                    switch (_currentButton)
                    {
                        case ConfigurationButtons.ControleQualityMonitor:
                            foreach (SeculifeESxtraConfigurator.ConfigurableParameters param in _esxtra.CQMConfiguration.Keys)
                            {
                                this.TableParams.Rows.Insert(0, 1);
                                var row = this.TableParams.Rows[0];
                                row.Cells[TAB_PARAM.Index].Tag = param;
                                row.Cells[TAB_PARAMNAME.Index].Value = _controler.readString("DFPlus", param.ToString(), param.ToString());
                                row.Cells[TAB_VALUE.Index].Value = _esxtra.CQMConfiguration[param];
                            }
                            break;
                        case ConfigurationButtons.RFMeasure:
                            // The RF procedures keep several dictionaries, and all their
                            // parameters are listed together in one grid.
                            foreach (Dictionary<SeculifeESxtraConfigurator.ConfigurableParameters, string> data in this._esxtra.RFConfiguration)
                            {
                                foreach (SeculifeESxtraConfigurator.ConfigurableParameters param in data.Keys)
                                {
                                    this.TableParams.Rows.Insert(0, 1);
                                    var row = this.TableParams.Rows[0];
                                    row.Cells[TAB_PARAM.Index].Tag = param;
                                    row.Cells[TAB_PARAMNAME.Index].Value = _controler.readString("DFPlus", param.ToString(), param.ToString());
                                    row.Cells[TAB_VALUE.Index].Value = data[param];
                                }
                            }
                            break;
                        case ConfigurationButtons.RFLeakage:
                            foreach (Dictionary<SeculifeESxtraConfigurator.ConfigurableParameters, string> data in this._esxtra.RFLConfiguration)
                            {
                                foreach (SeculifeESxtraConfigurator.ConfigurableParameters param in data.Keys)
                                {
                                    this.TableParams.Rows.Insert(0, 1);
                                    var row = this.TableParams.Rows[0];
                                    row.Cells[TAB_PARAM.Index].Tag = param;
                                    row.Cells[TAB_PARAMNAME.Index].Value = _controler.readString("DFPlus", param.ToString(), param.ToString());
                                    row.Cells[TAB_VALUE.Index].Value = data[param];
                                }
                            }
                            break;
                        default:
                            break;
                    }

                }
            }
        }
    }
}
