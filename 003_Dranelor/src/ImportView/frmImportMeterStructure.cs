/*
 * Shows the memory nodes read from a meter or an XML export file, one grid row per node, and lets
 * the user pick for each row where its data goes: an automatically created customer, the current
 * customer, a customer chosen in a dialog, or nowhere. On OK, PrepareCustomerData groups the rows
 * by destination. MulTiThreadParser then imports each group, either on the UI thread for two meter
 * models or on a background thread per group through a GFManager. ThreadWaiter joins those threads
 * and hands control back to the UI thread for ImportFinish. The constructors with arguments all
 * chain to the parameterless one, so the controls and event handlers exist before they fill labels
 * and rows.
 */
#region Using directives

using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;

using Model;
using Model.Obiekty;
using static Model.ProgramData;
using Contrtoler.Parsers;
using Dranelor.MainControls;
using Dranelor.Properties;
using Controler;
using Model.DostawcyDanych;
using static Model.DostawcyDanych.Settings;
using ComponentFactory.Krypton.Toolkit;
using DranelorFetcher.Meters;
using DranelorFetcher.Structures.Base;
using NodeParameter = DranelorFetcher.Structures.Base.MemoryStructure.NodeParameter;
using TreeField = Model.Obiekty.itemNode.TREEFILED;
#endregion

namespace Dranelor.ImportView
{
    /// <summary>
    /// Each grid row keeps its MemoryNode in Row.Tag. Its destination sits in the Tag of the hidden
    /// TAB_DESTINATION cell, and that cell's ValueType marks the kind: itemNode for a fixed
    /// customer, string with "Auto" for automatic creation, DBNull for an ignored row.
    /// </summary>
    public class frmImportMeterStructure : KryptonForm
    {
        #region fields & constructors
        /// <summary>
        /// Each construction overwrites this with the newest instance, and nothing in this class
        /// clears it.
        /// </summary>
        public static frmImportMeterStructure OldReading;
        /// <summary>
        /// Supplies localized strings, the current customer and inspector, and the calls that store
        /// customers and tests; the Disposed handler sets it to null.
        /// </summary>
        private Controler.Controler _controler;
        /// <summary>
        /// Top-level nodes to import. prepareView turns each one into a row, so it must be assigned
        /// before prepareView runs.
        /// </summary>
        private List<MemoryNode> _nodeList;
        /// <summary>
        /// Set only by the meter overload. When it is null, MulTiThreadParser takes the generic
        /// threaded path and passes no device string.
        /// </summary>
        private Meter _meter;
        /// <summary>
        /// Created fresh in btnOk_Click before any parsing starts; MulTiThreadParser adds threads
        /// to it, and ThreadWaiter joins them and then clears it.
        /// </summary>
        private List<Thread> _ThreadList;
        private static Test testS;
        /// <summary>
        /// Overload for nodes that have no meter or file. lblInfo keeps its designer text, and the
        /// current customer's names are appended to the menuCurrent caption.
        /// </summary>
        public frmImportMeterStructure(Controler.Controler controler, List<MemoryNode> recivedNodes)
            : this()
        {
            _controler = controler;
            _nodeList = recivedNodes;
            //varables
            _controler.LoadLang(this.Controls, true, this.Name);
            _controler.LoadLangForMenu(buttonMenu);
            try
            {
                // If the current customer or its names cannot be read, the exception is swallowed
                // and the caption stays as localized.
                menuCurrent.Text += " " + _controler.CurrentCustomer.Name + " " + _controler.CurrentCustomer.ShortName;
            }
            catch (Exception)
            { }
            //grif
            TAB_ID.HeaderText = _controler.readString(this.Name, "TAB_ID", "ID");
            // Headers are read from the localization store under this form's name, with English
            // fallbacks. TAB_DESTINATION gets no header because it is never shown.
            TAB_MENU.HeaderText = _controler.readString(this.Name, "TAB_MENU", "Import options");
            TAB_Name.HeaderText = _controler.readString(this.Name, "TAB_Name", "Name");
            TAB_OTHERDATA.HeaderText = _controler.readString(this.Name, "TAB_OTHERDATA", "Other information");
            // Runs last because it reads _nodeList and the menuAuto text that LoadLangForMenu may
            // have changed.
            prepareView();
        }
        /// <summary>
        /// Overload used after reading a meter directly. It keeps the meter for MulTiThreadParser
        /// and PrepareCustomerData and shows its model, plus its serial number when one is present.
        /// </summary>
        public frmImportMeterStructure(Controler.Controler controler, List<MemoryNode> recivedNodes, Meter meter)
            : this()
        {
            _meter = meter;
            _controler = controler;
            _nodeList = recivedNodes;
            //varables
            _controler.LoadLang(this.Controls, true, this.Name);
            _controler.LoadLangForMenu(buttonMenu);
            //grif
            PrepareCustomerInfo();
            TAB_ID.HeaderText = _controler.readString(this.Name, "TAB_ID", "ID");
            TAB_MENU.HeaderText = _controler.readString(this.Name, "TAB_MENU", "Import options");
            TAB_Name.HeaderText = _controler.readString(this.Name, "TAB_Name", "Name");
            TAB_OTHERDATA.HeaderText = _controler.readString(this.Name, "TAB_OTHERDATA", "Other information");
            prepareView();
            // Assigned after prepareView, so the label shows the model even though prepareView
            // does not touch it; the serial number goes on a second line only when it is
            // non-empty.
            lblInfo.Text = meter.Model.ToString();
            if (meter.BasicInformation != null && !string.IsNullOrEmpty(meter.BasicInformation.SerialNumber))
                lblInfo.Text += "\n" + meter.BasicInformation.SerialNumber;
        }
        /// <summary>
        /// Overload for an imported XML file. Before the usual setup runs, it tries to identify the
        /// tester from the file's root element and TESTDEVICE element, then calls AssignTester. Any
        /// failure in that part is swallowed, so the form still opens, with Device left unset.
        /// </summary>
        public frmImportMeterStructure(Controler.Controler controler, List<MemoryNode> recivedNodes, string filePath)
            : this()
        {
            try
            {
                #region try to find source file and stracture
                if (File.Exists(filePath))
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external DTDs and entities named in the file are not
                    // fetched while it loads.
                    doc.XmlResolver = null;
                    doc.Load(filePath);
                    if (doc != null)
                    {
                        TestingDevice device = new TestingDevice();
                        // The root element name selects the tester model. A root name not listed
                        // here leaves Model as TestingDevice constructs it.
                        switch (doc.DocumentElement.Name)
                        {
                            case "GMSTsmart": device.Model = TesterModel.GMSTsmart;
                                break;
                            case "PROFITEST_M": device.Model = TesterModel.Profitest;
                                break;
                            case "SECUTEST_PSI": device.Model = TesterModel.SecutestPSI;
                                break;
                            case "SECULIFE_ST": device.Model = TesterModel.SeculifeST;
                                break;
                            // For this root, the TESTDEVICE type attribute decides the model. The
                            // first substring test is case-sensitive and the second ignores case.
                            // An empty type, or no TESTDEVICE element at all, gives the same model
                            // as the second test, and any other type gives Unknown.
                            case "SECUTEST":
                                XmlNode aNode = doc.DocumentElement.SelectSingleNode("/" + doc.DocumentElement.Name + "/TESTDEVICE");
                                if (aNode != null)
                                {
                                    // A TESTDEVICE element without a type attribute throws here,
                                    // and the outer catch absorbs the exception.
                                    if (aNode.Attributes["type"].Value.Contains("Secutest S2"))
                                        device.Model = TesterModel.SecutestS2;
                                    else
                                    {
                                        if (aNode.Attributes["type"].Value.ToLower().Contains("SecuTest S4".ToLower()))
                                            device.Model = TesterModel.SecutestS4;
                                        else
                                            if (aNode.Attributes["type"].Value.Equals(String.Empty))
                                                device.Model = TesterModel.SecutestS4;
                                            else
                                                device.Model = TesterModel.Unknown;
                                    }
                                }
                                else
                                    device.Model = TesterModel.SecutestS4;
                                break;

                            case "SECULIFE_SR": device.Model = TesterModel.SeculifeSR;
                                break;
                        }
                        // For Unknown, nothing further is read and AssignTester is not called, so
                        // Device stays null and lblInfo keeps its designer text.
                        if (device.Model != TesterModel.Unknown)
                        {
                            XmlNode TESTDEVICE = doc.DocumentElement.SelectSingleNode("/" + doc.DocumentElement.Name + "/TESTDEVICE");
                            if (TESTDEVICE != null)
                            {
                                // If type, serialno or firmware is missing, an exception is thrown
                                // before AssignTester, so a partly read device is never assigned.
                                device.Name = TESTDEVICE.Attributes["type"].Value;
                                device.SerialNumber = TESTDEVICE.Attributes["serialno"].Value;
                                device.SoftwareVersion = TESTDEVICE.Attributes["firmware"].Value;

                                AssignTester(device);
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception) { }

            // From here on the setup matches the first overload. _controler is only assigned now,
            // and that works because AssignTester uses Device and lblInfo but not the controller.
            _controler = controler;
            _nodeList = recivedNodes;
            //varables
            _controler.LoadLang(this.Controls, true, this.Name);
            _controler.LoadLangForMenu(buttonMenu);
            try
            {
                menuCurrent.Text += " " + _controler.CurrentCustomer.Name + " " + _controler.CurrentCustomer.ShortName;
            }
            catch (Exception)
            { }
            //grif
            TAB_ID.HeaderText = _controler.readString(this.Name, "TAB_ID", "ID");
            TAB_MENU.HeaderText = _controler.readString(this.Name, "TAB_MENU", "Import options");
            TAB_Name.HeaderText = _controler.readString(this.Name, "TAB_Name", "Name");
            TAB_OTHERDATA.HeaderText = _controler.readString(this.Name, "TAB_OTHERDATA", "Other information");
            prepareView();
        }
        /// <summary>
        /// Tester identified from an XML file. It is handed to GFManager on both threaded import
        /// paths and is null when no tester was recognized.
        /// </summary>
        private TestingDevice Device { get; set; }

        /// <summary>
        /// Replaces whatever lblInfo held with the tester model and, on a second line, its serial
        /// number.
        /// </summary>
        public void AssignTester(TestingDevice device)
        {
            Device = device;
            lblInfo.Text = device.Model.ToString();
            lblInfo.Text += "\n" + device.SerialNumber;
        }
        #endregion

        #region Dispose
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Disposes designer components only when called from Dispose(), not from a finalizer, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer

        #region InitializeComponent
        /// <summary>
        /// Lays out four rows: the info label, the new-download button, the grid (the only row that
        /// stretches) spanning both columns, and the OK and Cancel buttons. The grid is read-only
        /// and selects whole rows, which the menu handlers rely on to find the clicked row through
        /// SelectedRows.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblInfo = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonDataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.TAB_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TAB_DESTINATION = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TAB_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TAB_OTHERDATA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TAB_MENU = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.btnOk = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnNewDownload = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.buttonMenu = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuItems1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.menuAuto = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuCurrent = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuSelect = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuIgnore = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblInfo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.kryptonDataGridView1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnOk, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnNewDownload, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(751, 479);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfo.Location = new System.Drawing.Point(3, 3);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(369, 19);
            this.lblInfo.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.lblInfo.StateCommon.ShortText.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Values.Text = "kryptonLabel1";
            // 
            // kryptonDataGridView1
            // 
            this.kryptonDataGridView1.AllowUserToAddRows = false;
            this.kryptonDataGridView1.AllowUserToDeleteRows = false;
            this.kryptonDataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonDataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.kryptonDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.kryptonDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TAB_Name,
            this.TAB_DESTINATION,
            this.TAB_ID,
            this.TAB_OTHERDATA,
            this.TAB_MENU});
            this.tableLayoutPanel1.SetColumnSpan(this.kryptonDataGridView1, 2);
            this.kryptonDataGridView1.Location = new System.Drawing.Point(3, 64);
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.ReadOnly = true;
            this.kryptonDataGridView1.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LawnGreen;
            this.kryptonDataGridView1.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.kryptonDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.kryptonDataGridView1.Size = new System.Drawing.Size(745, 376);
            this.kryptonDataGridView1.TabIndex = 1;
            // 
            // TAB_Name
            // 
            this.TAB_Name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.TAB_Name.HeaderText = "TAB_Name";
            this.TAB_Name.Name = "TAB_Name";
            this.TAB_Name.ReadOnly = true;
            // 
            // TAB_DESTINATION
            // 
            this.TAB_DESTINATION.HeaderText = "TAB_DESTINATION";
            this.TAB_DESTINATION.Name = "TAB_DESTINATION";
            this.TAB_DESTINATION.ReadOnly = true;
            this.TAB_DESTINATION.Visible = false;
            // 
            // TAB_ID
            // 
            this.TAB_ID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.TAB_ID.HeaderText = "TAB_ID";
            this.TAB_ID.Name = "TAB_ID";
            this.TAB_ID.ReadOnly = true;
            this.TAB_ID.Width = 74;
            // 
            // TAB_OTHERDATA
            // 
            this.TAB_OTHERDATA.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.TAB_OTHERDATA.HeaderText = "TAB_OTHERDATA";
            this.TAB_OTHERDATA.Name = "TAB_OTHERDATA";
            this.TAB_OTHERDATA.ReadOnly = true;
            this.TAB_OTHERDATA.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // TAB_MENU
            // 
            this.TAB_MENU.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.TAB_MENU.HeaderText = "TAB_MENU";
            this.TAB_MENU.Name = "TAB_MENU";
            this.TAB_MENU.ReadOnly = true;
            this.TAB_MENU.Width = 78;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnOk.AutoSize = true;
            this.btnOk.Location = new System.Drawing.Point(127, 446);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(121, 30);
            this.btnOk.TabIndex = 2;
            this.btnOk.Values.Image = global::Dranelor.Properties.Resources.ok_24;
            this.btnOk.Values.Text = "kryptonButton1";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(502, 446);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(121, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Values.Image = global::Dranelor.Properties.Resources.close24;
            this.btnCancel.Values.Text = "kryptonButton1";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNewDownload
            // 
            this.btnNewDownload.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNewDownload.AutoSize = true;
            this.btnNewDownload.Location = new System.Drawing.Point(3, 28);
            this.btnNewDownload.Name = "btnNewDownload";
            this.btnNewDownload.Size = new System.Drawing.Size(118, 30);
            this.btnNewDownload.TabIndex = 3;
            this.btnNewDownload.Values.Image = global::Dranelor.Properties.Resources.s4_small;
            this.btnNewDownload.Values.Text = "New download";
            this.btnNewDownload.Click += new System.EventHandler(this.btnNewDownload_Click);
            // 
            // buttonMenu
            // 
            this.buttonMenu.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems1});
            this.buttonMenu.Tag = "buttonMenu";
            // 
            // kryptonContextMenuItems1
            // 
            this.kryptonContextMenuItems1.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.menuAuto,
            this.menuCurrent,
            this.menuSelect,
            this.menuIgnore});
            this.kryptonContextMenuItems1.Tag = "buttonMenu";
            // 
            // menuAuto
            // 
            this.menuAuto.Tag = "menuAuto";
            this.menuAuto.Text = "menuAuto";
            // 
            // menuCurrent
            // 
            this.menuCurrent.Tag = "menuCurrent";
            this.menuCurrent.Text = "menuCurrent";
            // 
            // menuSelect
            // 
            this.menuSelect.Tag = "menuSelect";
            this.menuSelect.Text = "menuSelect";
            // 
            // menuIgnore
            // 
            this.menuIgnore.Tag = "menuIgnore";
            this.menuIgnore.Text = "menuIgnore";
            // 
            // frmImportMeterStructure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(751, 479);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "frmImportMeterStructure";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmImportMeterStructure";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblInfo;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn TAB_Name;
        /// <summary>
        /// Hidden column. Its cell Tag holds the row's destination, and its ValueType tells
        /// PrepareCustomerData how to read that Tag.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn TAB_DESTINATION;
        private System.Windows.Forms.DataGridViewTextBoxColumn TAB_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn TAB_OTHERDATA;
        /// <summary>
        /// Button column that opens buttonMenu; the menu handlers write the chosen option's text
        /// into its cell value.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewButtonColumn TAB_MENU;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenu buttonMenu;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem menuAuto;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem menuCurrent;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem menuSelect;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem menuIgnore;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnOk;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnCancel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnNewDownload;

        #endregion

        #region constructor
        /// <summary>
        /// Every other constructor chains here, so InitializeComponent and the handler wiring
        /// always come before their own work.
        /// </summary>
        public frmImportMeterStructure()
        {
            InitializeComponent();

            menuAuto.Click += new EventHandler(menuAuto_Click);
            menuCurrent.Click += new EventHandler(menuCurrent_Click);
            menuIgnore.Click += new EventHandler(menuIgnore_Click);
            menuSelect.Click += new EventHandler(menuSelect_Click);
            kryptonDataGridView1.CellClick += new DataGridViewCellEventHandler(kryptonDataGridView1_CellClick);
            this.Disposed += new EventHandler(frmImportMeterStructure_Disposed);
            // Registers this form as the most recent instance.
            OldReading = this;
        }


        #endregion

        #region Events
        #region grid & menuItem
        /// <summary>
        /// Reacts only to the menu column; RowIndex is -1 for the header, so header clicks are
        /// ignored.
        /// </summary>
        private void kryptonDataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == TAB_MENU.Index && e.RowIndex >= 0)
            {
                // Opens the option menu at the clicked cell. The item the user then picks works on
                // SelectedRows[0], which with full-row selection is the row just clicked.
                buttonMenu.Show(kryptonDataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex]);
            }
        }

        /// <summary>
        /// Lets the user pick any customer. If the dialog returns null, the row keeps its previous
        /// destination.
        /// </summary>
        private void menuSelect_Click(object sender, EventArgs e)
        {
            itemNode customer = frmChangeCustomer.showWindow(this, _controler);
            if (customer != null)
            {
                if (kryptonDataGridView1.SelectedRows != null)
                {
                    // The Tag and ValueType itemNode together mark a fixed destination;
                    // PrepareCustomerData groups these rows by the customer's ShortName and Name.
                    kryptonDataGridView1.SelectedRows[0].Cells[TAB_DESTINATION.Index].Tag = customer;
                    kryptonDataGridView1.SelectedRows[0].Cells[TAB_DESTINATION.Index].ValueType = typeof(itemNode);
                    kryptonDataGridView1.SelectedRows[0].Cells[TAB_MENU.Index].Value = customer.Name;
                }
            }

        }

        /// <summary>
        /// A DBNull ValueType matches neither branch in PrepareCustomerData, so the row is left out
        /// of the import.
        /// </summary>
        private void menuIgnore_Click(object sender, EventArgs e)
        {
            if (kryptonDataGridView1.SelectedRows != null)
            {
                kryptonDataGridView1.SelectedRows[0].Cells[TAB_DESTINATION.Index].Tag = null;
                kryptonDataGridView1.SelectedRows[0].Cells[TAB_DESTINATION.Index].ValueType = typeof(DBNull);
                kryptonDataGridView1.SelectedRows[0].Cells[TAB_MENU.Index].Value = menuIgnore.Text;
            }

        }

        /// <summary>
        /// Stores the current customer as it is at the time of the click. A later change of
        /// customer does not affect rows that were already assigned.
        /// </summary>
        private void menuCurrent_Click(object sender, EventArgs e)
        {
            if (kryptonDataGridView1.SelectedRows != null)
            {
                kryptonDataGridView1.SelectedRows[0].Cells[TAB_DESTINATION.Index].Tag = _controler.CurrentCustomer;
                kryptonDataGridView1.SelectedRows[0].Cells[TAB_DESTINATION.Index].ValueType = typeof(itemNode);
                kryptonDataGridView1.SelectedRows[0].Cells[TAB_MENU.Index].Value = _controler.CurrentCustomer.Name + " " + _controler.CurrentCustomer.ShortName;
            }
        }

        /// <summary>
        /// Returns the row to the default state that prepareView gives it: "Auto" text in the Tag,
        /// with string as ValueType.
        /// </summary>
        private void menuAuto_Click(object sender, EventArgs e)
        {
            if (kryptonDataGridView1.SelectedRows != null)
            {
                kryptonDataGridView1.SelectedRows[0].Cells[TAB_DESTINATION.Index].Tag = "Auto";
                kryptonDataGridView1.SelectedRows[0].Cells[TAB_DESTINATION.Index].ValueType = typeof(string);
                kryptonDataGridView1.SelectedRows[0].Cells[TAB_MENU.Index].Value = menuAuto.Text;
            }
        }
        #endregion
        #region customer event

        /// <summary>
        /// Appends the current customer's name and short name to the menuCurrent caption. If the
        /// customer cannot be read, the caption stays as it was.
        /// </summary>
        private void PrepareCustomerInfo()
        {
            try
            {
                menuCurrent.Text += " " + _controler.CurrentCustomer.Name + " " + _controler.CurrentCustomer.ShortName;
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Drops the references to the controller and nodes once the form is disposed.
        /// </summary>
        private void frmImportMeterStructure_Disposed(object sender, EventArgs e)
        {
            _controler = null;
            _nodeList = null;
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Builds the text for the other-data column: node type, meter type and import date, each
        /// on its own line when present, then the test-count line. For a node that has only a node
        /// type, the result is, for example, "X\nTest count: 4".
        /// </summary>
        private string GenerateCustomerData(MemoryNode node)
        {
            StringBuilder ret = new StringBuilder();
            if (node.NodeParameters.ContainsKey(NodeParameter.NodeType))
                ret.Append(node.NodeParameters[NodeParameter.NodeType] + "\n");
            if (node.NodeParameters.ContainsKey(NodeParameter.MeterType))
                ret.Append(node.NodeParameters[NodeParameter.MeterType] + "\n");
            if (node.NodeParameters.ContainsKey(NodeParameter.ImportDate))
                ret.Append(node.NodeParameters[NodeParameter.ImportDate] + "\n");
            ret.Append(GenerateTestCountField(node, 0));
            return ret.ToString();
        }

        /// <summary>
        /// Recursive count of tests below parent. A Site child adds its number of children
        /// directly. Any other child that has children is counted by a recursive call, and the
        /// number is read back out of the returned text. The result is the localized prefix
        /// followed by the count.
        /// </summary>
        private string GenerateTestCountField(MemoryNode parent, int count)
        {
            foreach (MemoryNode node in parent.ChildNodes)
            {
                if (node.NodeType == MemoryStructure.NodeType.Site)
                    count += node.ChildNodes.Count;
                else if (node.ChildNodes != null && node.ChildNodes.Count > 0)
                {
                    string resString = GenerateTestCountField(node, count);
                    int retvalue = 0;
                    // Drops everything up to and including the first ':' and parses the rest.
                    // int.TryParse accepts leading spaces, so "Test count: 5" gives 5. If the
                    // localized prefix has no ':', IndexOf returns -1 and the whole string is
                    // tried, which fails. The second attempt then drops one more character.
                    if (int.TryParse(resString.Remove(0, resString.IndexOf(":") + 1), out retvalue))
                    {
                        count += retvalue;
                    }
                    else if (int.TryParse(resString.Remove(0, resString.IndexOf(":") + 2), out retvalue))
                    {
                        count += retvalue;
                    }
                }
            }

            return _controler.readString(this.Name, "TestsCount", "Test count: ") + count.ToString();
        }

        /// <summary>
        /// Rebuilds the grid from _nodeList. The loop runs backwards and always inserts at the top,
        /// so the rows end up in list order: for nodes A, B, C it inserts C, then B above it, then
        /// A.
        /// </summary>
        private void prepareView()
        {
            kryptonDataGridView1.Rows.Clear();
            if (_nodeList != null)
            {
                for (int i = _nodeList.Count - 1; i >= 0; i--)
                {
                    kryptonDataGridView1.Rows.Insert(0, 1);
                    DataGridViewRow dgvRow = kryptonDataGridView1.Rows[0];
                    MemoryNode node = _nodeList[i];
                    if (node.NodeParameters.ContainsKey(NodeParameter.Name))
                        dgvRow.Cells[TAB_Name.Index].Value = node.NodeParameters[NodeParameter.Name];
                    if (node.NodeParameters.ContainsKey(NodeParameter.Id))
                        dgvRow.Cells[TAB_ID.Index].Value = node.NodeParameters[NodeParameter.Id];
                    dgvRow.Cells[TAB_OTHERDATA.Index].Value = GenerateCustomerData(node);

                    // Every row starts out as "Auto", so a row the user never touches gets an
                    // automatically created customer.
                    DataGridViewButtonCell dgvBR = dgvRow.Cells[TAB_MENU.Index] as DataGridViewButtonCell;
                    dgvBR.UseColumnTextForButtonValue = true;
                    dgvBR.Value = menuAuto.Text;
                    dgvRow.Cells[TAB_DESTINATION.Index].Tag = "Auto";
                    dgvRow.Cells[TAB_DESTINATION.Index].ValueType = typeof(string);
                    // PrepareCustomerData reads the node back from this Tag.
                    dgvRow.Tag = node;
                }
            }
        }
        /// <summary>
        /// Imports the nodes of one destination through that destination's data source. Two meter
        /// models are handled at once on the calling UI thread, reopening the source before each
        /// node, and add no thread to _ThreadList. All other cases start one background thread with
        /// its own GFManager.
        /// </summary>
        private void MulTiThreadParser(IDataSource source, List<MemoryNode> customers)
        {
            if (_meter != null)
            {
                if (_meter.Model.ToString() == "MRU200")
                {

                    for (int i = 0; i < customers.Count; i++)
                    {
                        // The source is reopened whenever an earlier step has left it closed.
                        if (source.ConnState != ConnectionState.Open)
                            source.Open();
                        DodajPomiary(customers[i], source);
                    }
                    return;
                }
                if (_meter.Model.ToString() == "MIC10k1")
                {

                    for (int i = 0; i < customers.Count; i++)
                    {
                        if (source.ConnState != ConnectionState.Open)
                            source.Open();
                        DodajPomiaryMIC10K1(customers[i], source);
                    }
                    return;
                }

                // The thread captures source, customers, _meter and Device. Threads for different
                // destinations run at the same time, each with its own GFManager.
                Thread newThread = new Thread(() =>
                {
                    GFManager manager = new GFManager(_controler);
                    manager.SelectedMeter = _meter;
                    string device = _meter.Model.ToString();
                    manager.Device = Device;
                    if (source.ConnState != ConnectionState.Open)
                    {
                        source.Open();
                    }
                    for (int i = 0; i < customers.Count; i++)
                    {
                        if (source.ConnState != ConnectionState.Open)
                        {
                            source.Open();
                        }
                        manager.BeginParse(customers[i], source, device);
                    }
                    // Only MSSQL sources are closed at the end; sources of other provider types
                    // stay open.
                    if (_controler.providerType == DataProviderType.MSSQL)
                        source.Close();
                }
                );
                newThread.Start();
                // The thread is added after it has started. This is enough because ThreadWaiter
                // only starts after every group has been handed out.
                _ThreadList.Add(newThread);
                return;
            }
            // With no meter, BeginParse gets a null device string, and SelectedMeter is set to
            // null.
            Thread newThread1 = new Thread(() =>
            {
                GFManager manager = new GFManager(_controler);
                manager.SelectedMeter = _meter;
                manager.Device = Device;
                if (source.ConnState != ConnectionState.Open)
                {
                    source.Open();
                }
                for (int i = 0; i < customers.Count; i++)
                {
                    if (source.ConnState != ConnectionState.Open)
                    {
                        source.Open();
                    }
                    manager.BeginParse(customers[i], source, null);
                }
                if (_controler.providerType == DataProviderType.MSSQL)
                    source.Close();
            }
            );
            newThread1.Start();
            _ThreadList.Add(newThread1);
        }
        /// <summary>
        /// Builds the GMG tree. Each boule under each site becomes a new Device node under the
        /// provider's current customer, with one Test and one OtherTest.
        /// </summary>
        private void DodajPomiary(MemoryNode node, IDataSource source)
        {
            // Seeded with the current millisecond, so the seed lies between 0 and 999.
            Random rnd = new Random(DateTime.Now.Millisecond);
            //create FV
            Dictionary<string, object> daneFV = new Dictionary<string, object>() { { TreeField.TRE_ElementType.ToString(), 0 }, { TreeField.TRE_AUTOMAILER.ToString(), 0 }, { TreeField.TRE_Name.ToString(), "GMG" }, { TreeField.TRE_ParentID.ToString(), -1L }, { TreeField.TRE_ShortName.ToString(), "DefaultCustomer" }, { TreeField.TRE_State.ToString(), 0 } };
            //create customer dto
            itemNode customerDTO = new itemNode(daneFV);
            // source is already an IDataSource, so this cast yields the same object.
            var dataProvider = source as IDataSource;
            // The provider's customer becomes the parent of every Device node created below. When
            // its ShortName contains "DefaultCustomer", only the Name of this in-memory object is
            // changed.
            itemNode currentTreeId = dataProvider.getCustomer();
            if (currentTreeId.ShortName.Contains("DefaultCustomer"))
                currentTreeId.Name = "GMG";
            // Walks two levels: each site's children ("boules") become Device nodes, and their
            // children supply the sub-tests.
            foreach (MemoryNode site in node.ChildNodes)
            {
                foreach (MemoryNode boule in site.ChildNodes)
                {

                    // The ShortName is a random number below 9999999 written in uppercase hex;
                    // 255, for example, becomes "FF".
                    Dictionary<string, object> newCustomerNT = new Dictionary<string, object>() { { TreeField.TRE_ElementType.ToString(), (int)itemNode.NodeType.Device }, { TreeField.TRE_AUTOMAILER.ToString(), 0 }, { TreeField.TRE_Name.ToString(), _controler.readString("DefaultValues", itemNode.NodeType.Device.ToString(), itemNode.NodeType.Device.ToString()) }, { TreeField.TRE_ParentID.ToString(), currentTreeId.getID }, { TreeField.TRE_ShortName.ToString(), rnd.Next(9999999).ToString("X") }, { TreeField.TRE_State.ToString(), 0 } };
                    itemNode newCustomer = new itemNode(newCustomerNT);
                    // The node is added before its getID is read for testFM.treID, so the test is
                    // linked to the node as it is after being added.
                    _controler.AddNewCustomer(newCustomer);
                    //create test
                    Test testFM = new Test();
                    testFM.Date = DateTime.Now;
                    testFM.TesterModel = TesterModel.GMG;
                    testFM.Inspector = _controler.CurrentInspector;
                    testFM.Tester = new TestingDevice() { Model = TesterModel.GMG, Name = "GMG", SoftwareVersion = "1.01" };

                    testFM.treID = newCustomer.getID;
                    // The test is dated now at first; a TIME sub-test read below can replace this
                    // date and store it again.
                    _controler.addNewTest(testFM);
                    _controler.updateTest(testFM);

                    //create other

                    OtherTest gmgTest = new OtherTest();
                    gmgTest.Eval = Evaluate.SKIP;
                    gmgTest.Name = "GMG";
                    // Makes sure only the first sub-node that has a fourth parameter sets the name
                    // of the other test.
                    bool first = true;
                    foreach (MemoryNode bURT in boule.ChildNodes)
                    {
                        OtherSubTest os = new OtherSubTest();
                        int i = 0;
                        // Parameters are mapped by enumeration position, not by key: first to
                        // MyST_Description, second to MyST_Name, third to MyST_Value. The fourth sets the test
                        // name once, using the text before the first '_'. For example, "ABC_1"
                        // gives "ABC".
                        foreach (KeyValuePair<NodeParameter, string> nodeParam in bURT.NodeParameters)
                        {
                            switch (i)
                            {
                                case 0: os.AddValue(OtherSubTest.TreeField.MyST_Description, nodeParam.Value);
                                    i++;
                                    break;
                                case 1: os.AddValue(OtherSubTest.TreeField.MyST_Name, nodeParam.Value);
                                    i++;
                                    break;
                                case 2: os.AddValue(OtherSubTest.TreeField.MyST_Value, nodeParam.Value);
                                    i++;
                                    break;

                                case 3: if (first)
                                    {
                                        string[] spilt = nodeParam.Value.Split('_');
                                        gmgTest.Name = spilt[0];
                                        first = false;
                                    }
                                    break;
                            }
                        }
                        // A sub-test whose value contains "function" is dropped. A name containing
                        // "TIME" is kept, and unless it is the impulse time its value becomes the
                        // test date, so the last such value wins. Every other sub-test is kept. A
                        // value that Convert.ToDateTime cannot parse throws out of this method.
                        if (os.GetValue(OtherSubTest.TreeField.MyST_Value).ToString().Contains("function"))
                        {
                        }
                        else if (os.GetValue(OtherSubTest.TreeField.MyST_Name).ToString().Contains("TIME"))
                        {
                            if (os.GetValue(OtherSubTest.TreeField.MyST_Name).ToString() != "RE_IMPACT_PULSE_TIME")
                            {
                                testFM.Date = Convert.ToDateTime(os.GetValue(OtherSubTest.TreeField.MyST_Value));
                                _controler.updateTest(testFM);
                            }
                            gmgTest.TestList.Add(os);
                        }
                        else
                        {
                            gmgTest.TestList.Add(os);
                        }
                    }
                    // The other test is attached only after all its sub-tests have been collected.
                    _controler.AddOtherTestToNode(gmgTest, testFM);
                }
            }

        }



        /// <summary>
        /// Renames a default provider customer in memory, then builds the node's subtree beneath it
        /// through AddTree.
        /// </summary>
        private void DodajPomiaryMIC10K1(MemoryNode node, IDataSource source)
        {
            itemNode currentTreeId = source.getCustomer();
            if (currentTreeId.ShortName.Contains("DefaultCustomer"))
                currentTreeId.Name = "GMC_MP10";
            AddTree(currentTreeId.getID, node.ChildNodes);
        }

        /// <summary>
        /// Recursive import of the tree. A Test node with children becomes a Test plus one
        /// OtherTest made from its children. Any other node with children becomes a customer node,
        /// and its children are added beneath it. A childless node becomes a customer node only. An
        /// exception ends the loop at the level where it occurs, but the caller's loop carries on.
        /// </summary>
        private void AddTree(long id, List<MemoryNode> node)
        {
            long fatherId = -1;
            try
            {
                foreach (MemoryNode snode in node)
                {
                    if (snode.ChildNodes.Count != 0)
                    {
                        if (snode.NodeType == MemoryStructure.NodeType.Test)
                        {
                            var test = AddTest(id, snode.NodeParameters);
                            //create other
                            OtherTest otherTest = new OtherTest();
                            otherTest.Eval = Evaluate.SKIP;
                            otherTest.Name = "GMC_MP10";
                            foreach (MemoryNode node1 in snode.ChildNodes)
                            {
                                OtherSubTest os = new OtherSubTest();
                                int i = 0;
                                // Unlike in DodajPomiary, the third case does not advance i. Every
                                // parameter after the second therefore writes MyST_Value again,
                                // and the last one enumerated is kept: with four parameters, the
                                // fourth value replaces the third.
                                foreach (KeyValuePair<NodeParameter, string> nodeParam in node1.NodeParameters)
                                {
                                    switch (i)
                                    {
                                        case 0: os.AddValue(OtherSubTest.TreeField.MyST_Description, nodeParam.Value);
                                            i++;
                                            break;
                                        case 1: os.AddValue(OtherSubTest.TreeField.MyST_Name, nodeParam.Value);
                                            i++;
                                            break;
                                        case 2: os.AddValue(OtherSubTest.TreeField.MyST_Value, nodeParam.Value);
                                            break;
                                    }
                                }
                                if (os.GetValue(OtherSubTest.TreeField.MyST_Value).ToString().Contains("function"))
                                {
                                }
                                else if (os.GetValue(OtherSubTest.TreeField.MyST_Name).ToString().Contains("TIME"))
                                {
                                    if (os.GetValue(OtherSubTest.TreeField.MyST_Name).ToString() != "RE_IMPACT_PULSE_TIME")
                                    {
                                        test.Date = Convert.ToDateTime(os.GetValue(OtherSubTest.TreeField.MyST_Value));
                                        _controler.updateTest(test);
                                    }
                                    otherTest.TestList.Add(os);
                                }
                                else if (os.GetValue(OtherSubTest.TreeField.MyST_Name).ToString().Contains("DESCRIPTION"))
                                {
                                    otherTest.Name = os.GetValue(OtherSubTest.TreeField.MyST_Value).ToString();
                                    if (otherTest.Name == "")
                                    {
                                        otherTest.Name = _controler.readString("DefaultValues", itemNode.NodeType.Property.ToString(), itemNode.NodeType.Property.ToString());
                                    }
                                }
                                else
                                {
                                    otherTest.TestList.Add(os);
                                }
                            }
                            _controler.AddOtherTestToNode(otherTest, test);
                        }
                        else
                        {
                            // For Test, Measurement and Boule types, AddObject creates nothing and
                            // returns -1, and the children are then added with -1 as their parent
                            // id.
                            fatherId = AddObject(snode.NodeType, id, snode.NodeParameters);
                            AddTree(fatherId, snode.ChildNodes);
                        }
                    }
                    else
                    {
                        AddObject(snode.NodeType, id, snode.NodeParameters);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Turns a memory node into a tree node: Group becomes Group, Factory becomes Object, Site
        /// becomes Property. Other types create nothing and return -1.
        /// </summary>
        private long AddObject(MemoryStructure.NodeType type, long id, Dictionary<NodeParameter, string> nodeparameter)
        {
            long fatherId = -1;
            switch (type)
            {
                case MemoryStructure.NodeType.Group: fatherId = AddCustomer(id, itemNode.NodeType.Group, nodeparameter);
                    break;
                case MemoryStructure.NodeType.Factory: fatherId = AddCustomer(id, itemNode.NodeType.Object, nodeparameter);
                    break;
                case MemoryStructure.NodeType.Site: fatherId = AddCustomer(id, itemNode.NodeType.Property, nodeparameter);
                    break;
                case MemoryStructure.NodeType.Test:
                    break;
                case MemoryStructure.NodeType.Measurement:
                    break;
                case MemoryStructure.NodeType.Boule:

                    break;
            }
            return fatherId;
        }

        /// <summary>
        /// Creates a tree node under parentId with a localized default name. Its ShortName is the
        /// value of the last parameter enumerated, or a random hex number when there are no
        /// parameters. Returns the new node's id after it has been added.
        /// </summary>
        private long AddCustomer(long parentId, itemNode.NodeType type, Dictionary<NodeParameter, string> nodeparameter)
        {
            string Id = null;
            Random rnd = new Random(DateTime.Now.Millisecond);
            if (nodeparameter.Count != 0)
            {
                foreach (KeyValuePair<NodeParameter, string> param in nodeparameter)
                {
                    Id = param.Value;
                }
            }
            if (Id == null)
            {
                Id = rnd.Next(9999999).ToString("X");
            }
            Dictionary<string, object> newCustomerNT = new Dictionary<string, object>() { { TreeField.TRE_ElementType.ToString(), (int)type }, { TreeField.TRE_AUTOMAILER.ToString(), 0 }, { TreeField.TRE_Name.ToString(), _controler.readString("DefaultValues", type.ToString(), type.ToString()) }, { TreeField.TRE_ParentID.ToString(), parentId }, { TreeField.TRE_ShortName.ToString(), Id }, { TreeField.TRE_State.ToString(), 0 } };

            itemNode newCustomer = new itemNode(newCustomerNT);
            _controler.AddNewCustomer(newCustomer);
            return newCustomer.getID;
        }

        /// <summary>
        /// Creates and stores a test under parentId with a fixed tester description and the current
        /// time, which a TIME sub-test read in AddTree may later replace.
        /// </summary>
        private Test AddTest(long parentId, Dictionary<NodeParameter, string> nodeparameter)
        {
            Test newTest = new Test();
            newTest.Date = DateTime.Now;
            newTest.TesterModel = TesterModel.GMC_MP10;
            newTest.Inspector = _controler.CurrentInspector;
            newTest.Tester = new TestingDevice() { Model = TesterModel.GMC_MP10, Name = "GMC_MP10", SoftwareVersion = "1.01" };
            newTest.treID = parentId;
            _controler.addNewTest(newTest);
            return newTest;
        }

        private void AddMeasurment(long parentId, Dictionary<NodeParameter, string> nodeparameter)
        {
            OtherTest otherTest = new OtherTest();
            otherTest.Eval = Evaluate.SKIP;
            otherTest.Name = "GMC_MP10";
            foreach (KeyValuePair<NodeParameter, string> param in nodeparameter)
            {
                OtherSubTest os = new OtherSubTest();
                int i = 0;
            }
        }

        #region parsser

        /// <summary>
        /// Linear search that matches keys by ShortName and Name instead of by reference. Two
        /// different itemNode objects with the same names therefore share one group, and the key
        /// already stored is returned.
        /// </summary>
        private bool HasKey(Dictionary<itemNode, List<MemoryNode>> data, itemNode compare, out itemNode NodeFromDictionary)
        {
            bool ret = false;
            NodeFromDictionary = null;
            foreach (itemNode value in data.Keys)
            {
                if (value.ShortName == compare.ShortName && value.Name == compare.Name)
                {
                    NodeFromDictionary = value;
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Groups the grid rows into destination → nodes, keeping row order inside each group and
        /// leaving out ignored rows. It also sets SelectedMeter on the controller's shared
        /// CommunicationHandler before any customer is created.
        /// </summary>
        private Dictionary<itemNode, List<MemoryNode>> PrepareCustomerData()
        {
            GFManager manager = _controler.CommunicationHandler;
            manager.SelectedMeter = _meter;
            Dictionary<itemNode, List<MemoryNode>> parseData = new Dictionary<itemNode, List<MemoryNode>>();
            //parse DATA
            for (int i = 0; i < kryptonDataGridView1.Rows.Count; i++)
            {
                var dgvRow = kryptonDataGridView1.Rows[i];
                var node = dgvRow.Tag as MemoryNode;
                itemNode compareNode = null;
                if (dgvRow.Cells[TAB_DESTINATION.Index].ValueType != null && dgvRow.Cells[TAB_DESTINATION.Index].ValueType == (typeof(itemNode)))
                {
                    if (HasKey(parseData, dgvRow.Cells[TAB_DESTINATION.Index].Tag as itemNode, out compareNode))
                    {
                        parseData[compareNode].Add(node);
                    }
                    else
                    {
                        // The same cell Tag object is used both as the new key and to look the key
                        // up again.
                        parseData.Add(dgvRow.Cells[TAB_DESTINATION.Index].Tag as itemNode, new List<MemoryNode>());
                        parseData[dgvRow.Cells[TAB_DESTINATION.Index].Tag as itemNode].Add(node);
                    }
                }
                else if (dgvRow.Cells[TAB_DESTINATION.Index].ValueType != null && dgvRow.Cells[TAB_DESTINATION.Index].ValueType == (typeof(string)) && dgvRow.Cells[TAB_DESTINATION.Index].Tag.ToString().ToLower() == "auto")
                {
                    // For an "Auto" row, a customer is created from the node and the data source
                    // for it is returned; that source's customer is then the group key.
                    var dataProvider = manager.CreateCustomer(node);
                    if (dataProvider.ConnState != ConnectionState.Open)
                        dataProvider.Open();
                    var n2 = dataProvider.getCustomer();
                    if (HasKey(parseData, n2, out compareNode))
                    {
                        parseData[compareNode].Add(node);
                    }
                    else
                    {
                        parseData.Add(n2, new List<MemoryNode>() { node });
                    }
                    // As in MulTiThreadParser, only MSSQL sources are closed again.
                    if (_controler.providerType == DataProviderType.MSSQL)
                        dataProvider.Close();
                }
            }
            return parseData;
        }
        #endregion
        #endregion

        #region btn buttons
        /// <summary>
        /// Shows a wait form, builds the groups on the UI thread, starts one import per destination
        /// through that customer's nodeProvider, then hands the waiting to a separate thread so the
        /// UI stays responsive. _ThreadList has to be created before MulTiThreadParser adds threads
        /// to it.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            Dranelor.MainControls.frmWaitForm.ShowForm(_controler.readString("Dialogs", "ImportStart", "Import data.Please wait"), "", this);
            _ThreadList = new List<Thread>();
            Dictionary<itemNode, List<MemoryNode>> parseData = PrepareCustomerData();

            foreach (itemNode destination in parseData.Keys)
            {
                MulTiThreadParser(destination.nodeProvider, parseData[destination]);
            }
            // Started only after every group has been dispatched, so it joins every thread that
            // was created. The synchronous model paths have already finished by this point.
            Thread ThreadWairter = new Thread(ThreadWaiter);
            ThreadWairter.Start();
        }

        /// <summary>
        /// Runs on its own thread: blocks until all import threads end, then moves ImportFinish
        /// onto the UI thread.
        /// </summary>
        private void ThreadWaiter()
        {
            foreach (Thread thread in _ThreadList)
                thread.Join();
            _ThreadList.Clear();
            // On this worker thread InvokeRequired is true, so ImportFinish is posted to the
            // form's thread with BeginInvoke.
            if (this.InvokeRequired)
            {
                Invoker fileDecompressed = new Invoker(() =>
                    {
                        ImportFinish();
                    });
                this.BeginInvoke(fileDecompressed);
            }
            else
            {
                ImportFinish();
            }
        }

        /// <summary>
        /// Reports OK, closes the wait form and hides this one, then asks the user to pick the
        /// customer to switch to, with the main form as owner. If the picker returns null, the
        /// current customer stays.
        /// </summary>
        private void ImportFinish()
        {
            this.Cursor = Cursors.Default;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Dranelor.MainControls.frmWaitForm.CloseForm();
            this.Visible = false;
            itemNode customer = frmChangeCustomer.showWindow(frmMain.MainForm, _controler);
            if (customer != null)
                _controler.changeCustomer(customer);
            Close();
        }

        /// <summary>
        /// Reports Abort, not Cancel, to the caller.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }

        /// <summary>
        /// Hides this form while the download dialog runs modally, passes that dialog's result on
        /// as this form's own result, then closes this form.
        /// </summary>
        private void btnNewDownload_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            frmDranelorMeters downloader = new frmDranelorMeters(_controler);
            DialogResult = downloader.ShowDialog();
            this.Visible = true;
            this.Close();
        }

        /// <summary>
        /// Parameterless delegate that ThreadWaiter uses to post ImportFinish with BeginInvoke.
        /// </summary>
        private delegate void Invoker();

        #endregion
    }
}
