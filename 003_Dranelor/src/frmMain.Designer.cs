namespace Dranelor
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.kryptonPalette1 = new ComponentFactory.Krypton.Toolkit.KryptonPalette(this.components);
            this.kryptonManager1 = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this.kryptonRibbon1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbon();
            this.kryptonContextMenuItem1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem2 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem3 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem14 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem29 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem28 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonRibbonTab1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonTab();
            this.groupCustomer = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            this.kryptonRibbonGroupTriple1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            this.btnNewCustomer = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.btnOpen = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.btnMerge = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.groupSearch = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            this.kryptonRibbonGroupTriple5 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            this.btnSearch = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.kryptonRibbonGroupSeparator2 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupSeparator();
            this.kryptonRibbonGroupLines1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines();
            this.fastSearchTextBox = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTextBox();
            this.fastSearchButton = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.clearFastTestButton = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.groupEdit = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            this.kryptonRibbonGroupTriple3 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            this.btnAddNewNode = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.menuBtnAdd = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuItems1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kryptonContextMenuItem30 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem5 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem31 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem10 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem7 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuSeparator1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuSeparator();
            this.kryptonContextMenuItem6 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem32 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem8 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem9 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem11 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem12 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem13 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.groupPrint = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            this.kryptonRibbonGroupTriple7 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            this.btnPrint = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.menuPrint = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuItems3 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kryptonContextMenuItem16 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItems5 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kryptonContextMenuItem23 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem24 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem17 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItems6 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kryptonContextMenuItem25 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem27 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.btnBrotherPrint = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.kryptonRibbonGroup1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            this.kryptonRibbonGroupTriple9 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            this.btnBRITELINInfo = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.kryptonRibbonTab2 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonTab();
            this.groupDane = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            this.kryptonRibbonGroupTriple2 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            this.btnDownloadFromMeter = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.btnSendToMeter = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.btnImportFromFile = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.kryptonRibbonGroupTriple6 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            this.btnImportFromPATDb = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.tabUserManagment = new ComponentFactory.Krypton.Ribbon.KryptonRibbonTab();
            this.groupUser = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            this.kryptonRibbonGroupLines3 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines();
            this.lblLogin = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel();
            this.lblPW = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel();
            this.kryptonRibbonGroupLines2 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines();
            this.tbLogin = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTextBox();
            this.tbPW = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTextBox();
            this.kryptonRibbonGroupLines4 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines();
            this.btnLogin = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.btnLogout = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.cbRememberMe = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupCheckBox();
            this.kryptonRibbonGroupSeparator1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupSeparator();
            this.kryptonRibbonGroupTriple4 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            this.btnUserManagment = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.btnParseXML = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.groupDB = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            this.kryptonRibbonGroupTriple8 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            this.btnBackup = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.btnRestore = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.btnRepairDB = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.mainHolder = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripLabel();
            this.userMenu = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuItems2 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kryptonContextMenuItem4 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem18 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuHeading1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading();
            this.kryptonContextMenuItems4 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kryptonContextMenuItem19 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuCheckBox1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuCheckBox();
            this.kryptonContextMenuCheckButton1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuCheckButton();
            this.kryptonContextMenuItem20 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem15 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem21 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem22 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem26 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonRibbon1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainHolder)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPalette1
            // 
            this.kryptonPalette1.BasePaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Office2010Black;
            // 
            // kryptonManager1
            // 
            this.kryptonManager1.GlobalPaletteMode = ComponentFactory.Krypton.Toolkit.PaletteModeManager.Office2010Black;
            // 
            // kryptonRibbon1
            // 
            this.kryptonRibbon1.AllowMinimizedChange = false;
            this.kryptonRibbon1.InDesignHelperMode = true;
            this.kryptonRibbon1.Name = "kryptonRibbon1";
            resources.ApplyResources(this.kryptonRibbon1, "kryptonRibbon1");
            this.kryptonRibbon1.RibbonAppButton.AppButtonBaseColorDark = System.Drawing.Color.FromArgb(((int)(((byte)(79)))), ((int)(((byte)(148)))), ((int)(((byte)(205)))));
            this.kryptonRibbon1.RibbonAppButton.AppButtonBaseColorLight = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(79)))), ((int)(((byte)(139)))));
            this.kryptonRibbon1.RibbonAppButton.AppButtonMenuItems.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItem1,
            this.kryptonContextMenuItem2,
            this.kryptonContextMenuItem3,
            this.kryptonContextMenuItem14,
            this.kryptonContextMenuItem29,
            this.kryptonContextMenuItem28});
            this.kryptonRibbon1.RibbonAppButton.AppButtonShowRecentDocs = false;
            this.kryptonRibbon1.RibbonAppButton.AppButtonText = resources.GetString("kryptonRibbon1.RibbonAppButton.AppButtonText");
            this.kryptonRibbon1.RibbonTabs.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonTab[] {
            this.kryptonRibbonTab1,
            this.kryptonRibbonTab2,
            this.tabUserManagment});
            this.kryptonRibbon1.SelectedContext = null;
            this.kryptonRibbon1.SelectedTab = this.kryptonRibbonTab2;
            this.kryptonRibbon1.ShowMinimizeButton = false;
            this.kryptonRibbon1.TabStop = false;
            // 
            // kryptonContextMenuItem1
            // 
            this.kryptonContextMenuItem1.Image = global::Dranelor.Properties.Resources.info_box_blue;
            this.kryptonContextMenuItem1.Tag = "menuAbout";
            resources.ApplyResources(this.kryptonContextMenuItem1, "kryptonContextMenuItem1");
            this.kryptonContextMenuItem1.Click += new System.EventHandler(this.kryptonContextMenuItem1_Click);
            // 
            // kryptonContextMenuItem2
            // 
            this.kryptonContextMenuItem2.Image = global::Dranelor.Properties.Resources.locker;
            this.kryptonContextMenuItem2.Tag = "menuRegister";
            resources.ApplyResources(this.kryptonContextMenuItem2, "kryptonContextMenuItem2");
            this.kryptonContextMenuItem2.Click += new System.EventHandler(this.kryptonContextMenuItem2_Click);
            // 
            // kryptonContextMenuItem3
            // 
            this.kryptonContextMenuItem3.Image = global::Dranelor.Properties.Resources.agt_update_drivers;
            this.kryptonContextMenuItem3.Tag = "menuUpdate";
            resources.ApplyResources(this.kryptonContextMenuItem3, "kryptonContextMenuItem3");
            this.kryptonContextMenuItem3.Click += new System.EventHandler(this.kryptonContextMenuItem3_Click);
            // 
            // kryptonContextMenuItem14
            // 
            this.kryptonContextMenuItem14.Image = global::Dranelor.Properties.Resources.config_tools;
            this.kryptonContextMenuItem14.Tag = "menuOptions";
            resources.ApplyResources(this.kryptonContextMenuItem14, "kryptonContextMenuItem14");
            this.kryptonContextMenuItem14.Click += new System.EventHandler(this.options);
            // 
            // kryptonContextMenuItem29
            // 
            this.kryptonContextMenuItem29.Image = global::Dranelor.Properties.Resources.help;
            resources.ApplyResources(this.kryptonContextMenuItem29, "kryptonContextMenuItem29");
            this.kryptonContextMenuItem29.Click += new System.EventHandler(this.kryptonContextMenuItem29_Click);
            // 
            // kryptonContextMenuItem28
            // 
            this.kryptonContextMenuItem28.Image = global::Dranelor.Properties.Resources.ProgramLog;
            resources.ApplyResources(this.kryptonContextMenuItem28, "kryptonContextMenuItem28");
            this.kryptonContextMenuItem28.Click += new System.EventHandler(this.kryptonContextMenuItem28_Click_1);
            // 
            // kryptonRibbonTab1
            // 
            this.kryptonRibbonTab1.Groups.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup[] {
            this.groupCustomer,
            this.groupSearch,
            this.groupEdit,
            this.groupPrint,
            this.kryptonRibbonGroup1});
            resources.ApplyResources(this.kryptonRibbonTab1, "kryptonRibbonTab1");
            this.kryptonRibbonTab1.Tag = "kryptonRibbonTab1";
            // 
            // groupCustomer
            // 
            this.groupCustomer.AllowCollapsed = false;
            this.groupCustomer.DialogBoxLauncher = false;
            this.groupCustomer.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupTriple1});
            this.groupCustomer.Tag = "groupCustomer";
            // 
            // kryptonRibbonGroupTriple1
            // 
            this.kryptonRibbonGroupTriple1.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.btnNewCustomer,
            this.btnOpen,
            this.btnMerge});
            // 
            // btnNewCustomer
            // 
            this.btnNewCustomer.ImageLarge = global::Dranelor.Properties.Resources.addCustomer;
            this.btnNewCustomer.ImageSmall = global::Dranelor.Properties.Resources.addCustomer;
            resources.ApplyResources(this.btnNewCustomer, "btnNewCustomer");
            this.btnNewCustomer.Tag = "btnNewCustomer";
            this.btnNewCustomer.Click += new System.EventHandler(this.btnNewCustomer_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.ImageLarge = global::Dranelor.Properties.Resources.changeCustomerr;
            this.btnOpen.ImageSmall = global::Dranelor.Properties.Resources.changeCustomerr;
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Tag = "btnOpen";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnMerge
            // 
            this.btnMerge.ImageLarge = global::Dranelor.Properties.Resources.merge;
            this.btnMerge.ImageSmall = global::Dranelor.Properties.Resources.merge;
            this.btnMerge.Tag = "btnMerge";
            resources.ApplyResources(this.btnMerge, "btnMerge");
            this.btnMerge.Click += new System.EventHandler(this.btnMerge_Click);
            // 
            // groupSearch
            // 
            this.groupSearch.DialogBoxLauncher = false;
            this.groupSearch.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupTriple5,
            this.kryptonRibbonGroupSeparator2,
            this.kryptonRibbonGroupLines1});
            this.groupSearch.Tag = "groupSearch";
            // 
            // kryptonRibbonGroupTriple5
            // 
            this.kryptonRibbonGroupTriple5.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.btnSearch});
            // 
            // btnSearch
            // 
            this.btnSearch.ImageLarge = global::Dranelor.Properties.Resources.Data_Find;
            this.btnSearch.ImageSmall = global::Dranelor.Properties.Resources.Data_Find;
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Tag = "btnSearch";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // kryptonRibbonGroupLines1
            // 
            this.kryptonRibbonGroupLines1.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.fastSearchTextBox,
            this.fastSearchButton,
            this.clearFastTestButton});
            // 
            // fastSearchTextBox
            // 
            this.fastSearchTextBox.Text = "";
            // 
            // fastSearchButton
            // 
            this.fastSearchButton.ImageLarge = global::Dranelor.Properties.Resources.Search;
            this.fastSearchButton.ImageSmall = global::Dranelor.Properties.Resources.Search;
            this.fastSearchButton.Click += new System.EventHandler(this.fastSearchButton_Click);
            // 
            // clearFastTestButton
            // 
            this.clearFastTestButton.ImageLarge = global::Dranelor.Properties.Resources.delete_16;
            this.clearFastTestButton.ImageSmall = global::Dranelor.Properties.Resources.delete_16;
            this.clearFastTestButton.Click += new System.EventHandler(this.clearFastTestButton_Click);
            // 
            // groupEdit
            // 
            this.groupEdit.AllowCollapsed = false;
            this.groupEdit.DialogBoxLauncher = false;
            this.groupEdit.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupTriple3});
            this.groupEdit.Tag = "groupEdit";
            this.groupEdit.Visible = false;
            // 
            // kryptonRibbonGroupTriple3
            // 
            this.kryptonRibbonGroupTriple3.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.btnAddNewNode});
            // 
            // btnAddNewNode
            // 
            this.btnAddNewNode.ButtonType = ComponentFactory.Krypton.Ribbon.GroupButtonType.DropDown;
            this.btnAddNewNode.ImageLarge = global::Dranelor.Properties.Resources.Add_New;
            this.btnAddNewNode.ImageSmall = global::Dranelor.Properties.Resources.Add_New;
            resources.ApplyResources(this.btnAddNewNode, "btnAddNewNode");
            this.btnAddNewNode.KryptonContextMenu = this.menuBtnAdd;
            this.btnAddNewNode.Tag = "btnAddNewNode";
            // 
            // menuBtnAdd
            // 
            this.menuBtnAdd.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems1});
            this.menuBtnAdd.Tag = "menuBtnAdd";
            // 
            // kryptonContextMenuItems1
            // 
            this.kryptonContextMenuItems1.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItem30,
            this.kryptonContextMenuItem5,
            this.kryptonContextMenuItem31,
            this.kryptonContextMenuItem10,
            this.kryptonContextMenuItem7,
            this.kryptonContextMenuSeparator1,
            this.kryptonContextMenuItem6,
            this.kryptonContextMenuItem32,
            this.kryptonContextMenuItem8,
            this.kryptonContextMenuItem9,
            this.kryptonContextMenuItem11,
            this.kryptonContextMenuItem12,
            this.kryptonContextMenuItem13});
            this.kryptonContextMenuItems1.Tag = "menuBtnAdd";
            // 
            // kryptonContextMenuItem30
            // 
            this.kryptonContextMenuItem30.Image = global::Dranelor.Properties.Resources.prop_16;
            this.kryptonContextMenuItem30.Tag = "addProperty";
            resources.ApplyResources(this.kryptonContextMenuItem30, "kryptonContextMenuItem30");
            this.kryptonContextMenuItem30.Click += new System.EventHandler(this.kryptonContextMenuItem30_Click);
            // 
            // kryptonContextMenuItem5
            // 
            this.kryptonContextMenuItem5.Image = global::Dranelor.Properties.Resources.obj_16;
            this.kryptonContextMenuItem5.Tag = "addObject";
            resources.ApplyResources(this.kryptonContextMenuItem5, "kryptonContextMenuItem5");
            this.kryptonContextMenuItem5.Click += new System.EventHandler(this.kryptonContextMenuItem5_Click);
            // 
            // kryptonContextMenuItem31
            // 
            this.kryptonContextMenuItem31.Image = global::Dranelor.Properties.Resources.plane_16;
            this.kryptonContextMenuItem31.Tag = "addPlane";
            resources.ApplyResources(this.kryptonContextMenuItem31, "kryptonContextMenuItem31");
            this.kryptonContextMenuItem31.Click += new System.EventHandler(this.kryptonContextMenuItem31_Click);
            // 
            // kryptonContextMenuItem10
            // 
            this.kryptonContextMenuItem10.Image = global::Dranelor.Properties.Resources.room_16;
            this.kryptonContextMenuItem10.Tag = "addRoom";
            resources.ApplyResources(this.kryptonContextMenuItem10, "kryptonContextMenuItem10");
            this.kryptonContextMenuItem10.Click += new System.EventHandler(this.kryptonContextMenuItem10_Click);
            // 
            // kryptonContextMenuItem7
            // 
            this.kryptonContextMenuItem7.Image = global::Dranelor.Properties.Resources.group_16;
            this.kryptonContextMenuItem7.Tag = "addGroup";
            resources.ApplyResources(this.kryptonContextMenuItem7, "kryptonContextMenuItem7");
            this.kryptonContextMenuItem7.Visible = false;
            this.kryptonContextMenuItem7.Click += new System.EventHandler(this.kryptonContextMenuItem7_Click);
            // 
            // kryptonContextMenuItem6
            // 
            this.kryptonContextMenuItem6.Image = global::Dranelor.Properties.Resources.dev_16;
            this.kryptonContextMenuItem6.Tag = "addDevice";
            resources.ApplyResources(this.kryptonContextMenuItem6, "kryptonContextMenuItem6");
            this.kryptonContextMenuItem6.Click += new System.EventHandler(this.kryptonContextMenuItem6_Click);
            // 
            // kryptonContextMenuItem32
            // 
            this.kryptonContextMenuItem32.Image = global::Dranelor.Properties.Resources.cabinet;
            this.kryptonContextMenuItem32.Tag = "addCabinet";
            resources.ApplyResources(this.kryptonContextMenuItem32, "kryptonContextMenuItem32");
            this.kryptonContextMenuItem32.Click += new System.EventHandler(this.kryptonContextMenuItem32_Click);
            // 
            // kryptonContextMenuItem8
            // 
            this.kryptonContextMenuItem8.Image = global::Dranelor.Properties.Resources.mes_point_16;
            this.kryptonContextMenuItem8.Tag = "addMesPoint";
            resources.ApplyResources(this.kryptonContextMenuItem8, "kryptonContextMenuItem8");
            this.kryptonContextMenuItem8.Click += new System.EventHandler(this.kryptonContextMenuItem8_Click);
            // 
            // kryptonContextMenuItem9
            // 
            this.kryptonContextMenuItem9.Image = global::Dranelor.Properties.Resources.rcd;
            this.kryptonContextMenuItem9.Tag = "addRcd";
            resources.ApplyResources(this.kryptonContextMenuItem9, "kryptonContextMenuItem9");
            this.kryptonContextMenuItem9.Click += new System.EventHandler(this.kryptonContextMenuItem9_Click);
            // 
            // kryptonContextMenuItem11
            // 
            this.kryptonContextMenuItem11.Image = global::Dranelor.Properties.Resources.ec;
            this.kryptonContextMenuItem11.Tag = "addElCirc";
            resources.ApplyResources(this.kryptonContextMenuItem11, "kryptonContextMenuItem11");
            this.kryptonContextMenuItem11.Click += new System.EventHandler(this.kryptonContextMenuItem11_Click);
            // 
            // kryptonContextMenuItem12
            // 
            this.kryptonContextMenuItem12.Image = global::Dranelor.Properties.Resources.machine;
            this.kryptonContextMenuItem12.Tag = "addMachine";
            resources.ApplyResources(this.kryptonContextMenuItem12, "kryptonContextMenuItem12");
            this.kryptonContextMenuItem12.Click += new System.EventHandler(this.kryptonContextMenuItem12_Click);
            // 
            // kryptonContextMenuItem13
            // 
            this.kryptonContextMenuItem13.Image = global::Dranelor.Properties.Resources.gnd;
            this.kryptonContextMenuItem13.Tag = "addGnd";
            resources.ApplyResources(this.kryptonContextMenuItem13, "kryptonContextMenuItem13");
            this.kryptonContextMenuItem13.Click += new System.EventHandler(this.kryptonContextMenuItem13_Click);
            // 
            // groupPrint
            // 
            this.groupPrint.DialogBoxLauncher = false;
            this.groupPrint.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupTriple7});
            this.groupPrint.Tag = "groupPrint";
            resources.ApplyResources(this.groupPrint, "groupPrint");
            // 
            // kryptonRibbonGroupTriple7
            // 
            this.kryptonRibbonGroupTriple7.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.btnPrint,
            this.btnBrotherPrint});
            // 
            // btnPrint
            // 
            this.btnPrint.ButtonType = ComponentFactory.Krypton.Ribbon.GroupButtonType.DropDown;
            this.btnPrint.ImageLarge = global::Dranelor.Properties.Resources.Printer_Green;
            this.btnPrint.ImageSmall = global::Dranelor.Properties.Resources.Printer_Green;
            this.btnPrint.KryptonContextMenu = this.menuPrint;
            this.btnPrint.Tag = "btnPrint";
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Visible = false;
            // 
            // menuPrint
            // 
            this.menuPrint.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems3});
            this.menuPrint.Tag = "menuPrint";
            // 
            // kryptonContextMenuItems3
            // 
            this.kryptonContextMenuItems3.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItem16,
            this.kryptonContextMenuItem17});
            // 
            // kryptonContextMenuItem16
            // 
            this.kryptonContextMenuItem16.Image = global::Dranelor.Properties.Resources.document_list;
            this.kryptonContextMenuItem16.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems5});
            this.kryptonContextMenuItem16.Tag = "menuList";
            resources.ApplyResources(this.kryptonContextMenuItem16, "kryptonContextMenuItem16");
            // 
            // kryptonContextMenuItems5
            // 
            this.kryptonContextMenuItems5.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItem23,
            this.kryptonContextMenuItem24});
            this.kryptonContextMenuItems5.Tag = "menuList";
            // 
            // kryptonContextMenuItem23
            // 
            this.kryptonContextMenuItem23.Image = global::Dranelor.Properties.Resources.edit_list;
            this.kryptonContextMenuItem23.Tag = "menuShort";
            resources.ApplyResources(this.kryptonContextMenuItem23, "kryptonContextMenuItem23");
            this.kryptonContextMenuItem23.Click += new System.EventHandler(this.kryptonContextMenuItem23_Click);
            // 
            // kryptonContextMenuItem24
            // 
            this.kryptonContextMenuItem24.Image = global::Dranelor.Properties.Resources.list_definition_16;
            this.kryptonContextMenuItem24.Tag = "menuExtended";
            resources.ApplyResources(this.kryptonContextMenuItem24, "kryptonContextMenuItem24");
            this.kryptonContextMenuItem24.Click += new System.EventHandler(this.kryptonContextMenuItem24_Click);
            // 
            // kryptonContextMenuItem17
            // 
            this.kryptonContextMenuItem17.Image = global::Dranelor.Properties.Resources.Report;
            this.kryptonContextMenuItem17.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems6});
            this.kryptonContextMenuItem17.Tag = "menuFullReport";
            resources.ApplyResources(this.kryptonContextMenuItem17, "kryptonContextMenuItem17");
            // 
            // kryptonContextMenuItems6
            // 
            this.kryptonContextMenuItems6.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItem25,
            this.kryptonContextMenuItem27});
            this.kryptonContextMenuItems6.Tag = "menuReportSelector";
            // 
            // kryptonContextMenuItem25
            // 
            this.kryptonContextMenuItem25.Image = global::Dranelor.Properties.Resources.ec;
            this.kryptonContextMenuItem25.Tag = "menuPAT";
            resources.ApplyResources(this.kryptonContextMenuItem25, "kryptonContextMenuItem25");
            this.kryptonContextMenuItem25.Click += new System.EventHandler(this.kryptonContextMenuItem25_Click);
            // 
            // kryptonContextMenuItem27
            // 
            this.kryptonContextMenuItem27.Image = global::Dranelor.Properties.Resources.PE;
            this.kryptonContextMenuItem27.Tag = "menuPE";
            resources.ApplyResources(this.kryptonContextMenuItem27, "kryptonContextMenuItem27");
            this.kryptonContextMenuItem27.Click += new System.EventHandler(this.kryptonContextMenuItem27_Click);
            // 
            // btnBrotherPrint
            // 
            this.btnBrotherPrint.ImageLarge = global::Dranelor.Properties.Resources.printer;
            this.btnBrotherPrint.ImageSmall = global::Dranelor.Properties.Resources.printer;
            this.btnBrotherPrint.Tag = "btnBrotherPrint";
            resources.ApplyResources(this.btnBrotherPrint, "btnBrotherPrint");
            this.btnBrotherPrint.Click += new System.EventHandler(this.OnBrotherPrintButtonClick);
            // 
            // kryptonRibbonGroup1
            // 
            this.kryptonRibbonGroup1.AllowCollapsed = false;
            this.kryptonRibbonGroup1.DialogBoxLauncher = false;
            this.kryptonRibbonGroup1.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupTriple9});
            resources.ApplyResources(this.kryptonRibbonGroup1, "kryptonRibbonGroup1");
            // 
            // kryptonRibbonGroupTriple9
            // 
            this.kryptonRibbonGroupTriple9.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.btnBRITELINInfo});
            // 
            // btnBRITELINInfo
            // 
            this.btnBRITELINInfo.ImageLarge = global::Dranelor.Properties.Resources.network_server_database__1_;
            this.btnBRITELINInfo.ImageSmall = global::Dranelor.Properties.Resources.network_server_database__1_;
            resources.ApplyResources(this.btnBRITELINInfo, "btnBRITELINInfo");
            this.btnBRITELINInfo.Click += new System.EventHandler(this.btnBRITELINInfo_Click);
            // 
            // kryptonRibbonTab2
            // 
            this.kryptonRibbonTab2.Groups.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup[] {
            this.groupDane});
            this.kryptonRibbonTab2.Tag = "kryptonRibbonTab2";
            // 
            // groupDane
            // 
            this.groupDane.AllowCollapsed = false;
            this.groupDane.DialogBoxLauncher = false;
            this.groupDane.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupTriple2,
            this.kryptonRibbonGroupTriple6});
            this.groupDane.Tag = "groupDane";
            // 
            // kryptonRibbonGroupTriple2
            // 
            this.kryptonRibbonGroupTriple2.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.btnDownloadFromMeter,
            this.btnSendToMeter,
            this.btnImportFromFile});
            // 
            // btnDownloadFromMeter
            // 
            this.btnDownloadFromMeter.ImageLarge = global::Dranelor.Properties.Resources.s4;
            this.btnDownloadFromMeter.ImageSmall = global::Dranelor.Properties.Resources.s4;
            this.btnDownloadFromMeter.Tag = "btnDownloadFromMeter";
            resources.ApplyResources(this.btnDownloadFromMeter, "btnDownloadFromMeter");
            this.btnDownloadFromMeter.Click += new System.EventHandler(this.btnDownloadFromMeter_Click);
            // 
            // btnSendToMeter
            // 
            this.btnSendToMeter.Enabled = false;
            this.btnSendToMeter.ImageLarge = global::Dranelor.Properties.Resources.btnSend;
            this.btnSendToMeter.ImageSmall = global::Dranelor.Properties.Resources.btnSend;
            this.btnSendToMeter.Tag = "btnSendToMeter";
            resources.ApplyResources(this.btnSendToMeter, "btnSendToMeter");
            this.btnSendToMeter.Click += new System.EventHandler(this.btnSendToMeter_Click);
            // 
            // btnImportFromFile
            // 
            this.btnImportFromFile.ImageLarge = global::Dranelor.Properties.Resources.import_ff32a;
            this.btnImportFromFile.ImageSmall = global::Dranelor.Properties.Resources.import_ff32a;
            this.btnImportFromFile.Tag = "btnImportFromFile";
            resources.ApplyResources(this.btnImportFromFile, "btnImportFromFile");
            this.btnImportFromFile.Click += new System.EventHandler(this.btnImportFromFile_Click);
            // 
            // kryptonRibbonGroupTriple6
            // 
            this.kryptonRibbonGroupTriple6.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.btnImportFromPATDb});
            this.kryptonRibbonGroupTriple6.Tag = "kryptonRibbonGroupTriple6";
            // 
            // btnImportFromPATDb
            // 
            this.btnImportFromPATDb.ImageLarge = global::Dranelor.Properties.Resources.PATManager;
            this.btnImportFromPATDb.ImageSmall = global::Dranelor.Properties.Resources.PATManager;
            this.btnImportFromPATDb.Tag = "btnImportFromPATDb";
            resources.ApplyResources(this.btnImportFromPATDb, "btnImportFromPATDb");
            this.btnImportFromPATDb.Click += new System.EventHandler(this.btnImportFromPATDb_Click);
            // 
            // tabUserManagment
            // 
            this.tabUserManagment.Groups.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup[] {
            this.groupUser,
            this.groupDB});
            this.tabUserManagment.Tag = "tabUserManagment";
            resources.ApplyResources(this.tabUserManagment, "tabUserManagment");
            // 
            // groupUser
            // 
            this.groupUser.AllowCollapsed = false;
            this.groupUser.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupLines3,
            this.kryptonRibbonGroupLines2,
            this.kryptonRibbonGroupLines4,
            this.kryptonRibbonGroupSeparator1,
            this.kryptonRibbonGroupTriple4});
            resources.ApplyResources(this.groupUser, "groupUser");
            this.groupUser.Tag = "groupUser";
            this.groupUser.DialogBoxLauncherClick += new System.EventHandler(this.groupUser_DialogBoxLauncherClick);
            // 
            // kryptonRibbonGroupLines3
            // 
            this.kryptonRibbonGroupLines3.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.lblLogin,
            this.lblPW});
            // 
            // lblLogin
            // 
            this.lblLogin.Tag = "lblLogin";
            // 
            // lblPW
            // 
            this.lblPW.Tag = "lblPW";
            // 
            // kryptonRibbonGroupLines2
            // 
            this.kryptonRibbonGroupLines2.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.tbLogin,
            this.tbPW});
            // 
            // tbLogin
            // 
            this.tbLogin.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("tbLogin.AutoCompleteCustomSource"),
            resources.GetString("tbLogin.AutoCompleteCustomSource1"),
            resources.GetString("tbLogin.AutoCompleteCustomSource2"),
            resources.GetString("tbLogin.AutoCompleteCustomSource3"),
            resources.GetString("tbLogin.AutoCompleteCustomSource4"),
            resources.GetString("tbLogin.AutoCompleteCustomSource5"),
            resources.GetString("tbLogin.AutoCompleteCustomSource6"),
            resources.GetString("tbLogin.AutoCompleteCustomSource7"),
            resources.GetString("tbLogin.AutoCompleteCustomSource8")});
            this.tbLogin.Tag = "tbLogin";
            this.tbLogin.Text = "";
            this.tbLogin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbLogin_KeyDown);
            this.tbLogin.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tbLogin_PreviewKeyDown_1);
            // 
            // tbPW
            // 
            this.tbPW.Tag = "tbPW";
            this.tbPW.Text = "";
            this.tbPW.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbPW_KeyDown);
            // 
            // kryptonRibbonGroupLines4
            // 
            this.kryptonRibbonGroupLines4.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.btnLogin,
            this.btnLogout,
            this.cbRememberMe});
            // 
            // btnLogin
            // 
            this.btnLogin.ImageLarge = global::Dranelor.Properties.Resources.login;
            this.btnLogin.ImageSmall = global::Dranelor.Properties.Resources.login;
            resources.ApplyResources(this.btnLogin, "btnLogin");
            this.btnLogin.Tag = "btnLogin";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btnLogout
            // 
            this.btnLogout.ImageLarge = global::Dranelor.Properties.Resources.Logout;
            this.btnLogout.ImageSmall = global::Dranelor.Properties.Resources.Logout;
            resources.ApplyResources(this.btnLogout, "btnLogout");
            this.btnLogout.Tag = "btnLogout";
            this.btnLogout.Click += new System.EventHandler(this.btnLogout_Click);
            // 
            // cbRememberMe
            // 
            resources.ApplyResources(this.cbRememberMe, "cbRememberMe");
            this.cbRememberMe.Tag = "cbRememberMe";
            // 
            // kryptonRibbonGroupTriple4
            // 
            this.kryptonRibbonGroupTriple4.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.btnUserManagment,
            this.btnParseXML});
            // 
            // btnUserManagment
            // 
            this.btnUserManagment.ImageLarge = global::Dranelor.Properties.Resources.userManage;
            this.btnUserManagment.ImageSmall = global::Dranelor.Properties.Resources.userManage;
            resources.ApplyResources(this.btnUserManagment, "btnUserManagment");
            this.btnUserManagment.Tag = "btnUserManagment";
            this.btnUserManagment.Click += new System.EventHandler(this.btnUserManagment_Click);
            // 
            // btnParseXML
            // 
            this.btnParseXML.ImageLarge = global::Dranelor.Properties.Resources.merge;
            this.btnParseXML.Tag = "btnParseXML";
            this.btnParseXML.Visible = false;
            this.btnParseXML.Click += new System.EventHandler(this.btnParseXML_Clikc);
            // 
            // groupDB
            // 
            this.groupDB.AllowCollapsed = false;
            this.groupDB.DialogBoxLauncher = false;
            this.groupDB.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupTriple8});
            this.groupDB.Tag = "groupDB";
            // 
            // kryptonRibbonGroupTriple8
            // 
            this.kryptonRibbonGroupTriple8.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.btnBackup,
            this.btnRestore,
            this.btnRepairDB});
            // 
            // btnBackup
            // 
            this.btnBackup.ImageLarge = global::Dranelor.Properties.Resources.BACKUP;
            this.btnBackup.Tag = "btnBackup";
            resources.ApplyResources(this.btnBackup, "btnBackup");
            this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.ImageLarge = global::Dranelor.Properties.Resources.import_ff32a;
            this.btnRestore.Tag = "btnRestore";
            resources.ApplyResources(this.btnRestore, "btnRestore");
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnRepairDB
            // 
            this.btnRepairDB.ImageLarge = global::Dranelor.Properties.Resources.Add_New;
            this.btnRepairDB.Tag = "btnRepairDB";
            this.btnRepairDB.Click += new System.EventHandler(this.btnRepairDB_Click);
            // 
            // mainHolder
            // 
            resources.ApplyResources(this.mainHolder, "mainHolder");
            this.tableLayoutPanel1.SetColumnSpan(this.mainHolder, 2);
            this.mainHolder.Name = "mainHolder";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.mainHolder);
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.tableLayoutPanel1.SetColumnSpan(this.toolStrip1, 2);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // lblStatus
            // 
            this.lblStatus.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lblStatus.Image = global::Dranelor.Properties.Resources.autoMailer;
            this.lblStatus.Name = "lblStatus";
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Click += new System.EventHandler(this.lblStatus_Click);
            // 
            // userMenu
            // 
            this.userMenu.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems2});
            this.userMenu.Tag = "userMenu";
            // 
            // kryptonContextMenuItems2
            // 
            this.kryptonContextMenuItems2.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItem4});
            this.kryptonContextMenuItems2.Tag = "userMenu";
            // 
            // kryptonContextMenuItem4
            // 
            this.kryptonContextMenuItem4.Image = global::Dranelor.Properties.Resources.Lock_Open;
            this.kryptonContextMenuItem4.Tag = "resetPw";
            resources.ApplyResources(this.kryptonContextMenuItem4, "kryptonContextMenuItem4");
            this.kryptonContextMenuItem4.Click += new System.EventHandler(this.kryptonContextMenuItem4_Click);
            // 
            // kryptonContextMenuItem18
            // 
            resources.ApplyResources(this.kryptonContextMenuItem18, "kryptonContextMenuItem18");
            // 
            // kryptonContextMenuHeading1
            // 
            resources.ApplyResources(this.kryptonContextMenuHeading1, "kryptonContextMenuHeading1");
            // 
            // kryptonContextMenuItems4
            // 
            this.kryptonContextMenuItems4.Tag = "menu";
            // 
            // kryptonContextMenuItem19
            // 
            resources.ApplyResources(this.kryptonContextMenuItem19, "kryptonContextMenuItem19");
            // 
            // kryptonContextMenuCheckBox1
            // 
            resources.ApplyResources(this.kryptonContextMenuCheckBox1, "kryptonContextMenuCheckBox1");
            // 
            // kryptonContextMenuCheckButton1
            // 
            resources.ApplyResources(this.kryptonContextMenuCheckButton1, "kryptonContextMenuCheckButton1");
            // 
            // kryptonContextMenuItem20
            // 
            resources.ApplyResources(this.kryptonContextMenuItem20, "kryptonContextMenuItem20");
            // 
            // kryptonContextMenuItem15
            // 
            resources.ApplyResources(this.kryptonContextMenuItem15, "kryptonContextMenuItem15");
            // 
            // kryptonContextMenuItem21
            // 
            resources.ApplyResources(this.kryptonContextMenuItem21, "kryptonContextMenuItem21");
            // 
            // kryptonContextMenuItem22
            // 
            resources.ApplyResources(this.kryptonContextMenuItem22, "kryptonContextMenuItem22");
            // 
            // kryptonContextMenuItem26
            // 
            resources.ApplyResources(this.kryptonContextMenuItem26, "kryptonContextMenuItem26");
            // 
            // webBrowser1
            // 
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.Name = "webBrowser1";
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.kryptonRibbon1);
            this.Name = "frmMain";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.kryptonRibbon1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainHolder)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonPalette kryptonPalette1;
        private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager1;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbon kryptonRibbon1;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonTab kryptonRibbonTab1;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonTab kryptonRibbonTab2;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel mainHolder;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup groupCustomer;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple1;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnNewCustomer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnOpen;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup groupDane;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple2;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnDownloadFromMeter;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnSendToMeter;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup groupEdit;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple3;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnAddNewNode;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem2;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem3;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenu menuBtnAdd;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem5;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem6;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem7;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem8;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem10;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup groupUser;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines kryptonRibbonGroupLines2;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTextBox tbLogin;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTextBox tbPW;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines kryptonRibbonGroupLines3;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel lblLogin;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLabel lblPW;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines kryptonRibbonGroupLines4;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnLogin;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnLogout;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple4;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnUserManagment;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupSeparator kryptonRibbonGroupSeparator1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenu userMenu;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems2;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem4;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem9;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem11;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem12;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem13;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnImportFromFile;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupCheckBox cbRememberMe;
        private System.Windows.Forms.ToolStripLabel lblStatus;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem14;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup groupSearch;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple5;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnSearch;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonTab tabUserManagment;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnMerge;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple6;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnImportFromPATDb;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup groupPrint;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple7;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnPrint;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnBrotherPrint;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem18;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading kryptonContextMenuHeading1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems4;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem19;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuCheckBox kryptonContextMenuCheckBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuCheckButton kryptonContextMenuCheckButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem20;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenu menuPrint;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems3;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem16;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems5;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem23;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem24;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem17;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem15;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem21;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem22;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem26;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup groupDB;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple8;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnBackup;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnRestore;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnRepairDB;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnParseXML;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems6;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem25;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem27;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem28;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuSeparator kryptonContextMenuSeparator1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem29;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem30;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem31;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem32;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup kryptonRibbonGroup1;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple9;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnBRITELINInfo;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupSeparator kryptonRibbonGroupSeparator2;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines kryptonRibbonGroupLines1;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTextBox fastSearchTextBox;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton fastSearchButton;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton clearFastTestButton;
    }
}
