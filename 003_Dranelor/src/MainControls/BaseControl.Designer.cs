namespace Dranelor.MainControls
{
    partial class BaseControl
    {
        #region Component Designer generated code

        /// <summary>
        /// The node tree on the left; on the right the node's tabs (tests, details, documents,
        /// photos) above the tabs of the selected test (electric tests, attachments, other tests,
        /// graphs, Seculife results).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnAdd = new ComponentFactory.Krypton.Toolkit.KryptonDropButton();
            this.btnDelete = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnUpdate = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.menuViewDetails = new ComponentFactory.Krypton.Toolkit.KryptonDropButton();
            this.menuView = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuHeading3 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading();
            this.kryptonContextMenuItems12 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.menuShowName = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuShowIDAndName = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuShowID = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.tree = new Dranelor.basicComponents.ExtendedCryptonTree();
            this.nodeIcons = new System.Windows.Forms.ImageList(this.components);
            this.kryptonSplitContainer2 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
            this.kryptonNavigator1 = new ComponentFactory.Krypton.Navigator.KryptonNavigator();
            this.pageOverAllTests = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOverAllTestDelete = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnReport = new ComponentFactory.Krypton.Toolkit.KryptonDropButton();
            this.menuReport = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuItems9 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kryptonContextMenuItem22 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.btnExportToCSV = new ComponentFactory.Krypton.Toolkit.KryptonDropButton();
            this.menuExport = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuItems6 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kryptonContextMenuItem16 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem17 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.overallTestGrid1 = new Dranelor.MainControls.Tests.OverallTestGrid();
            this.pageNodeDetails = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.pageNodeDocs = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButton2 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.TableNodeFiles = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.TAB_FILE_ICON = new System.Windows.Forms.DataGridViewImageColumn();
            this.TAB_FILE_NAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TAB_FILE_TYPE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pageNodePhoto = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.photoControl1 = new Dranelor.basicComponents.PhotoControl();
            this.bottomNavigator = new ComponentFactory.Krypton.Navigator.KryptonNavigator();
            this.pageTests = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnFilter = new ComponentFactory.Krypton.Toolkit.KryptonDropButton();
            this.menuFilter = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnClearFilter = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnDelTest = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnDetails = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.testsView1 = new Dranelor.MainControls.Tests.TestsView();
            this.pageDocs = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnAddFile = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnDelFiles = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.tableFiles = new Dranelor.MainControls.Tests.TestsView();
            this.pageOtherTests = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOtherTestsTemplate = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnAddOtherTest = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnDeleteOtherTest = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.OtherTestsTable = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.OTHERTEST_NAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OTHERTEST_DATE = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewDateTimePickerColumn();
            this.OTHERTEST_EVAL = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewCheckBoxColumn();
            this.pageGraph = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.btnGraphType = new ComponentFactory.Krypton.Toolkit.KryptonDropButton();
            this.menuGraph = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnClearGraphFilter = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnGraphPrint = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.display = new ZedGraph.ZedGraphControl();
            this.menuGraphIcons = new System.Windows.Forms.ImageList(this.components);
            this.pageDFplus = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.btnDeleteDfPlusTest = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.MetersTable = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.DF_Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DF_Evaluate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DF_Info = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.menuTree = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuItems2 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.menuAdd = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuEdit = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuChangeState = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem3 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItems1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.menuPATLastTest = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuPatChildrenTest = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuItemReport = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItems3 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.menuOnlyItem = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuChildsToo = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem4 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuVWReport = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonContextMenuItem5 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuDelete = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.kryptonSplitContainer1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.kryptonSplitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonNavigator1)).BeginInit();
            this.kryptonNavigator1.SuspendLayout();
            this.pageOverAllTests.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pageNodeDocs.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TableNodeFiles)).BeginInit();
            this.pageNodePhoto.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomNavigator)).BeginInit();
            this.bottomNavigator.SuspendLayout();
            this.pageTests.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.pageDocs.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.pageOtherTests.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OtherTestsTable)).BeginInit();
            this.pageGraph.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.pageDFplus.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MetersTable)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonSplitContainer1
            // 
            this.kryptonSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
            this.kryptonSplitContainer1.Panel1.Controls.Add(this.tableLayoutPanel2);
            this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonSplitContainer2);
            this.kryptonSplitContainer1.Size = new System.Drawing.Size(1000, 600);
            this.kryptonSplitContainer1.SplitterDistance = 300;
            this.kryptonSplitContainer1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 5;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.btnAdd, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnDelete, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnUpdate, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.menuViewDetails, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.tree, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(300, 600);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.AutoSize = true;
            this.btnAdd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Tag = "btnAdd";
            this.btnAdd.Text = "Add";
            // 
            // btnDelete
            // 
            this.btnDelete.AutoSize = true;
            this.btnDelete.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Tag = "btnDelete";
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.AutoSize = true;
            this.btnUpdate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Tag = "btnUpdate";
            this.btnUpdate.Text = "Edit";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // menuViewDetails
            // 
            this.menuViewDetails.AutoSize = true;
            this.menuViewDetails.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.menuViewDetails.KryptonContextMenu = this.menuView;
            this.menuViewDetails.Name = "menuViewDetails";
            this.menuViewDetails.TabIndex = 3;
            this.menuViewDetails.Tag = "menuViewDetails";
            this.menuViewDetails.Text = "View";
            // 
            // menuView
            // 
            this.menuView.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuHeading3,
            this.kryptonContextMenuItems12});
            this.menuView.Tag = "menuView";
            // 
            // kryptonContextMenuHeading3
            // 
            this.kryptonContextMenuHeading3.Text = "Show";
            // 
            // kryptonContextMenuItems12
            // 
            this.kryptonContextMenuItems12.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.menuShowName,
            this.menuShowIDAndName,
            this.menuShowID});
            this.kryptonContextMenuItems12.Tag = "menuView";
            // 
            // menuShowName
            // 
            this.menuShowName.Tag = "menuShowName";
            this.menuShowName.Text = "Name";
            this.menuShowName.Click += new System.EventHandler(this.menuShowName_Click);
            // 
            // menuShowIDAndName
            // 
            this.menuShowIDAndName.Tag = "menuShowIDAndName";
            this.menuShowIDAndName.Text = "ID and name";
            this.menuShowIDAndName.Click += new System.EventHandler(this.menuShowIDAndName_Click);
            // 
            // menuShowID
            // 
            this.menuShowID.Tag = "menuShowID";
            this.menuShowID.Text = "ID";
            this.menuShowID.Click += new System.EventHandler(this.menuShowID_Click);
            // 
            // tree
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.tree, 5);
            this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree.ImageIndex = 0;
            this.tree.ImageList = this.nodeIcons;
            this.tree.Name = "tree";
            this.tree.SelectedImageIndex = 0;
            this.tree.TabIndex = 4;
            this.tree.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.tree_BeforeCollapse);
            this.tree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tree_AfterCollapse);
            // 
            // nodeIcons
            // 
            // One image per node type, in the order of itemNode.NodeType (the image index is the
            // type's number).
            this.nodeIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.nodeIcons.ImageSize = new System.Drawing.Size(16, 16);
            this.nodeIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.nodeIcons.Images.Add("customer_small.png", global::Dranelor.Properties.Resources.customer_small);
            this.nodeIcons.Images.Add("obj_16.png", global::Dranelor.Properties.Resources.obj_16);
            this.nodeIcons.Images.Add("dev_16.png", global::Dranelor.Properties.Resources.dev_16);
            this.nodeIcons.Images.Add("room_16.png", global::Dranelor.Properties.Resources.room_16);
            this.nodeIcons.Images.Add("group_16.png", global::Dranelor.Properties.Resources.group_16);
            this.nodeIcons.Images.Add("mes_point_16.png", global::Dranelor.Properties.Resources.mes_point_16);
            this.nodeIcons.Images.Add("rcd.png", global::Dranelor.Properties.Resources.rcd);
            this.nodeIcons.Images.Add("ec.png", global::Dranelor.Properties.Resources.ec);
            this.nodeIcons.Images.Add("machine.png", global::Dranelor.Properties.Resources.machine);
            this.nodeIcons.Images.Add("gnd.png", global::Dranelor.Properties.Resources.gnd);
            this.nodeIcons.Images.Add("prop_16.png", global::Dranelor.Properties.Resources.prop_16);
            this.nodeIcons.Images.Add("plane_16.png", global::Dranelor.Properties.Resources.plane_16);
            this.nodeIcons.Images.Add("cabinet.png", global::Dranelor.Properties.Resources.cabinet);
            // 
            // kryptonSplitContainer2
            // 
            this.kryptonSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonSplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.kryptonSplitContainer2.Name = "kryptonSplitContainer2";
            this.kryptonSplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.kryptonSplitContainer2.Panel1.Controls.Add(this.kryptonNavigator1);
            this.kryptonSplitContainer2.Panel2.Controls.Add(this.bottomNavigator);
            this.kryptonSplitContainer2.Size = new System.Drawing.Size(696, 600);
            this.kryptonSplitContainer2.SplitterDistance = 300;
            this.kryptonSplitContainer2.TabIndex = 0;
            // 
            // kryptonNavigator1
            // 
            this.kryptonNavigator1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonNavigator1.Name = "kryptonNavigator1";
            this.kryptonNavigator1.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] {
            this.pageOverAllTests,
            this.pageNodeDetails,
            this.pageNodeDocs,
            this.pageNodePhoto});
            this.kryptonNavigator1.TabIndex = 0;
            // 
            // pageOverAllTests
            // 
            this.pageOverAllTests.Controls.Add(this.tableLayoutPanel1);
            this.pageOverAllTests.Name = "pageOverAllTests";
            this.pageOverAllTests.Tag = "pageOverAllTests";
            this.pageOverAllTests.Text = "Tests";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.btnOverAllTestDelete, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnReport, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnExportToCSV, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.overallTestGrid1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnOverAllTestDelete
            // 
            this.btnOverAllTestDelete.AutoSize = true;
            this.btnOverAllTestDelete.Name = "btnOverAllTestDelete";
            this.btnOverAllTestDelete.TabIndex = 0;
            this.btnOverAllTestDelete.Tag = "btnOverAllTestDelete";
            this.btnOverAllTestDelete.Text = "Delete";
            this.btnOverAllTestDelete.Click += new System.EventHandler(this.btnOverAllTestDelete_Click);
            // 
            // btnReport
            // 
            this.btnReport.AutoSize = true;
            this.btnReport.KryptonContextMenu = this.menuReport;
            this.btnReport.Name = "btnReport";
            this.btnReport.TabIndex = 1;
            this.btnReport.Tag = "btnReport";
            this.btnReport.Text = "Report";
            // 
            // menuReport
            // 
            this.menuReport.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems9});
            this.menuReport.Tag = "menuReport";
            // 
            // kryptonContextMenuItems9
            // 
            this.kryptonContextMenuItems9.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItem22});
            this.kryptonContextMenuItems9.Tag = "menuReport";
            // 
            // kryptonContextMenuItem22
            // 
            this.kryptonContextMenuItem22.Tag = "kryptonContextMenuItem22";
            this.kryptonContextMenuItem22.Text = "Selected tests";
            this.kryptonContextMenuItem22.Click += new System.EventHandler(this.kryptonContextMenuItem22_Click);
            // 
            // btnExportToCSV
            // 
            this.btnExportToCSV.AutoSize = true;
            this.btnExportToCSV.KryptonContextMenu = this.menuExport;
            this.btnExportToCSV.Name = "btnExportToCSV";
            this.btnExportToCSV.TabIndex = 2;
            this.btnExportToCSV.Tag = "btnExportToCSV";
            this.btnExportToCSV.Text = "Export";
            // 
            // menuExport
            // 
            this.menuExport.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems6});
            this.menuExport.Tag = "menuExport";
            // 
            // kryptonContextMenuItems6
            // 
            this.kryptonContextMenuItems6.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItem16,
            this.kryptonContextMenuItem17});
            this.kryptonContextMenuItems6.Tag = "menuExport";
            // 
            // kryptonContextMenuItem16
            // 
            this.kryptonContextMenuItem16.Tag = "kryptonContextMenuItem16";
            this.kryptonContextMenuItem16.Text = "All tests";
            this.kryptonContextMenuItem16.Click += new System.EventHandler(this.kryptonContextMenuItem16_Click);
            // 
            // kryptonContextMenuItem17
            // 
            this.kryptonContextMenuItem17.Tag = "kryptonContextMenuItem17";
            this.kryptonContextMenuItem17.Text = "Selected tests";
            this.kryptonContextMenuItem17.Click += new System.EventHandler(this.kryptonContextMenuItem17_Click);
            // 
            // overallTestGrid1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.overallTestGrid1, 4);
            this.overallTestGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.overallTestGrid1.Name = "overallTestGrid1";
            this.overallTestGrid1.TabIndex = 3;
            // 
            // pageNodeDetails
            // 
            this.pageNodeDetails.Name = "pageNodeDetails";
            this.pageNodeDetails.Tag = "pageNodeDetails";
            this.pageNodeDetails.Text = "Details";
            // 
            // pageNodeDocs
            // 
            this.pageNodeDocs.Controls.Add(this.tableLayoutPanel8);
            this.pageNodeDocs.Name = "pageNodeDocs";
            this.pageNodeDocs.Tag = "pageNodeDocs";
            this.pageNodeDocs.Text = "Documents";
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.ColumnCount = 3;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.Controls.Add(this.kryptonButton1, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.kryptonButton2, 1, 0);
            this.tableLayoutPanel8.Controls.Add(this.TableNodeFiles, 0, 1);
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 2;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.TabIndex = 0;
            // 
            // kryptonButton1
            // 
            this.kryptonButton1.AutoSize = true;
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.TabIndex = 0;
            this.kryptonButton1.Tag = "kryptonButton1";
            this.kryptonButton1.Text = "Add file";
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // kryptonButton2
            // 
            this.kryptonButton2.AutoSize = true;
            this.kryptonButton2.Name = "kryptonButton2";
            this.kryptonButton2.TabIndex = 1;
            this.kryptonButton2.Tag = "kryptonButton2";
            this.kryptonButton2.Text = "Delete file";
            this.kryptonButton2.Click += new System.EventHandler(this.kryptonButton2_Click);
            // 
            // TableNodeFiles
            // 
            this.TableNodeFiles.AllowUserToAddRows = false;
            this.TableNodeFiles.AllowUserToDeleteRows = false;
            this.TableNodeFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TableNodeFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TAB_FILE_ICON,
            this.TAB_FILE_NAME,
            this.TAB_FILE_TYPE});
            this.tableLayoutPanel8.SetColumnSpan(this.TableNodeFiles, 3);
            this.TableNodeFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableNodeFiles.Name = "TableNodeFiles";
            this.TableNodeFiles.RowHeadersVisible = false;
            this.TableNodeFiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.TableNodeFiles.TabIndex = 2;
            this.TableNodeFiles.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.TableNodeFiles_CellDoubleClick);
            this.TableNodeFiles.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.TableNodeFiles_CellEndEdit);
            // 
            // TAB_FILE_ICON
            // 
            this.TAB_FILE_ICON.HeaderText = "";
            this.TAB_FILE_ICON.Name = "TAB_FILE_ICON";
            this.TAB_FILE_ICON.ReadOnly = true;
            this.TAB_FILE_ICON.Width = 30;
            // 
            // TAB_FILE_NAME
            // 
            this.TAB_FILE_NAME.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.TAB_FILE_NAME.HeaderText = "Name";
            this.TAB_FILE_NAME.Name = "TAB_FILE_NAME";
            // 
            // TAB_FILE_TYPE
            // 
            this.TAB_FILE_TYPE.HeaderText = "Type";
            this.TAB_FILE_TYPE.Name = "TAB_FILE_TYPE";
            this.TAB_FILE_TYPE.ReadOnly = true;
            // 
            // pageNodePhoto
            // 
            this.pageNodePhoto.Controls.Add(this.tableLayoutPanel9);
            this.pageNodePhoto.Name = "pageNodePhoto";
            this.pageNodePhoto.Tag = "pageNodePhoto";
            this.pageNodePhoto.Text = "Galery";
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.ColumnCount = 2;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel9.Controls.Add(this.pictureBox2, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.pictureBox1, 1, 0);
            this.tableLayoutPanel9.Controls.Add(this.photoControl1, 0, 1);
            this.tableLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 2;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel9.TabIndex = 0;
            // 
            // pictureBox2
            // 
            // Marks the photo shown as the node's default photo.
            this.pictureBox2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pictureBox2.Image = global::Dranelor.Properties.Resources.star;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(24, 24);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // photoControl1
            // 
            this.tableLayoutPanel9.SetColumnSpan(this.photoControl1, 2);
            this.photoControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.photoControl1.Name = "photoControl1";
            this.photoControl1.TabIndex = 2;
            // 
            // bottomNavigator
            // 
            this.bottomNavigator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomNavigator.Name = "bottomNavigator";
            this.bottomNavigator.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] {
            this.pageTests,
            this.pageDocs,
            this.pageOtherTests,
            this.pageGraph,
            this.pageDFplus});
            this.bottomNavigator.TabIndex = 0;
            this.bottomNavigator.SelectedPageChanged += new System.EventHandler(this.bottomNavigator_OnPageChanged);
            // 
            // pageTests
            // 
            this.pageTests.Controls.Add(this.tableLayoutPanel3);
            this.pageTests.Name = "pageTests";
            this.pageTests.Tag = "pageTests";
            this.pageTests.Text = "Electric tests";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 5;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.btnFilter, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnClearFilter, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnDelTest, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnDetails, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.testsView1, 0, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // btnFilter
            // 
            // The test-type filter drops down from this button; the menu's items are added by the
            // constructor.
            this.btnFilter.AutoSize = true;
            this.btnFilter.ContextMenuStrip = this.menuFilter;
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.TabIndex = 0;
            this.btnFilter.Tag = "btnFilter";
            this.btnFilter.Text = "Filter";
            // 
            // menuFilter
            // 
            this.menuFilter.Name = "menuFilter";
            // 
            // btnClearFilter
            // 
            this.btnClearFilter.AutoSize = true;
            this.btnClearFilter.Name = "btnClearFilter";
            this.btnClearFilter.TabIndex = 1;
            this.btnClearFilter.Tag = "btnClearFilter";
            this.btnClearFilter.Text = "Clear filter";
            this.btnClearFilter.Click += new System.EventHandler(this.btnClearFilter_Click);
            // 
            // btnDelTest
            // 
            this.btnDelTest.AutoSize = true;
            this.btnDelTest.Name = "btnDelTest";
            this.btnDelTest.TabIndex = 2;
            this.btnDelTest.Tag = "btnDelTest";
            this.btnDelTest.Text = "Delete";
            this.btnDelTest.Click += new System.EventHandler(this.btnDelTest_Click);
            // 
            // btnDetails
            // 
            this.btnDetails.AutoSize = true;
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.TabIndex = 3;
            this.btnDetails.Tag = "btnDetails";
            this.btnDetails.Text = "Details";
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // testsView1
            // 
            this.tableLayoutPanel3.SetColumnSpan(this.testsView1, 5);
            this.testsView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.testsView1.Name = "testsView1";
            this.testsView1.TabIndex = 4;
            // 
            // pageDocs
            // 
            this.pageDocs.Controls.Add(this.tableLayoutPanel4);
            this.pageDocs.Name = "pageDocs";
            this.pageDocs.Tag = "pageDocs";
            this.pageDocs.Text = "Attachments";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.btnAddFile, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnDelFiles, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.tableFiles, 0, 1);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // btnAddFile
            // 
            this.btnAddFile.AutoSize = true;
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.TabIndex = 0;
            this.btnAddFile.Tag = "btnAddFile";
            this.btnAddFile.Text = "Add file";
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // btnDelFiles
            // 
            this.btnDelFiles.AutoSize = true;
            this.btnDelFiles.Name = "btnDelFiles";
            this.btnDelFiles.TabIndex = 1;
            this.btnDelFiles.Tag = "btnDelFiles";
            this.btnDelFiles.Text = "Delete";
            this.btnDelFiles.Click += new System.EventHandler(this.btnDelFiles_Click);
            // 
            // tableFiles
            // 
            this.tableLayoutPanel4.SetColumnSpan(this.tableFiles, 3);
            this.tableFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableFiles.Name = "tableFiles";
            this.tableFiles.TabIndex = 2;
            // 
            // pageOtherTests
            // 
            this.pageOtherTests.Controls.Add(this.tableLayoutPanel5);
            this.pageOtherTests.Name = "pageOtherTests";
            this.pageOtherTests.Tag = "pageOtherTests";
            this.pageOtherTests.Text = "Other tests";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 4;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.btnOtherTestsTemplate, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.btnAddOtherTest, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.btnDeleteOtherTest, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.OtherTestsTable, 0, 1);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // btnOtherTestsTemplate
            // 
            this.btnOtherTestsTemplate.AutoSize = true;
            this.btnOtherTestsTemplate.Name = "btnOtherTestsTemplate";
            this.btnOtherTestsTemplate.TabIndex = 0;
            this.btnOtherTestsTemplate.Tag = "btnOtherTestsTemplate";
            this.btnOtherTestsTemplate.Text = "Template";
            this.btnOtherTestsTemplate.Click += new System.EventHandler(this.btnOtherTestsTemplate_Click);
            // 
            // btnAddOtherTest
            // 
            this.btnAddOtherTest.AutoSize = true;
            this.btnAddOtherTest.Name = "btnAddOtherTest";
            this.btnAddOtherTest.TabIndex = 1;
            this.btnAddOtherTest.Tag = "btnAddOtherTest";
            this.btnAddOtherTest.Text = "Add";
            this.btnAddOtherTest.Click += new System.EventHandler(this.btnAddOtherTest_Click);
            // 
            // btnDeleteOtherTest
            // 
            this.btnDeleteOtherTest.AutoSize = true;
            this.btnDeleteOtherTest.Name = "btnDeleteOtherTest";
            this.btnDeleteOtherTest.TabIndex = 2;
            this.btnDeleteOtherTest.Tag = "btnDeleteOtherTest";
            this.btnDeleteOtherTest.Text = "Delete";
            this.btnDeleteOtherTest.Click += new System.EventHandler(this.btnDeleteOtherTest_Click);
            // 
            // OtherTestsTable
            // 
            this.OtherTestsTable.AllowUserToAddRows = false;
            this.OtherTestsTable.AllowUserToDeleteRows = false;
            this.OtherTestsTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.OtherTestsTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.OTHERTEST_NAME,
            this.OTHERTEST_DATE,
            this.OTHERTEST_EVAL});
            this.tableLayoutPanel5.SetColumnSpan(this.OtherTestsTable, 4);
            this.OtherTestsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OtherTestsTable.Name = "OtherTestsTable";
            this.OtherTestsTable.ReadOnly = true;
            this.OtherTestsTable.RowHeadersVisible = false;
            this.OtherTestsTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.OtherTestsTable.TabIndex = 3;
            // 
            // OTHERTEST_NAME
            // 
            this.OTHERTEST_NAME.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.OTHERTEST_NAME.HeaderText = "Name";
            this.OTHERTEST_NAME.Name = "OTHERTEST_NAME";
            this.OTHERTEST_NAME.ReadOnly = true;
            // 
            // OTHERTEST_DATE
            // 
            this.OTHERTEST_DATE.HeaderText = "Date";
            this.OTHERTEST_DATE.Name = "OTHERTEST_DATE";
            this.OTHERTEST_DATE.ReadOnly = true;
            this.OTHERTEST_DATE.Width = 150;
            // 
            // OTHERTEST_EVAL
            // 
            this.OTHERTEST_EVAL.HeaderText = "Evaluate";
            this.OTHERTEST_EVAL.Name = "OTHERTEST_EVAL";
            this.OTHERTEST_EVAL.ReadOnly = true;
            // 
            // pageGraph
            // 
            this.pageGraph.Controls.Add(this.tableLayoutPanel6);
            this.pageGraph.Name = "pageGraph";
            this.pageGraph.Tag = "pageGraph";
            this.pageGraph.Text = "Graphs";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 4;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Controls.Add(this.btnGraphType, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.btnClearGraphFilter, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.btnGraphPrint, 2, 0);
            this.tableLayoutPanel6.Controls.Add(this.display, 0, 1);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.TabIndex = 0;
            // 
            // btnGraphType
            // 
            // The test types drawn on the graph drop down from this button; the menu's items are
            // added by the constructor.
            this.btnGraphType.AutoSize = true;
            this.btnGraphType.ContextMenuStrip = this.menuGraph;
            this.btnGraphType.Name = "btnGraphType";
            this.btnGraphType.TabIndex = 0;
            this.btnGraphType.Tag = "btnGraphType";
            this.btnGraphType.Text = "Graph";
            // 
            // menuGraph
            // 
            this.menuGraph.Name = "menuGraph";
            // 
            // btnClearGraphFilter
            // 
            this.btnClearGraphFilter.AutoSize = true;
            this.btnClearGraphFilter.Name = "btnClearGraphFilter";
            this.btnClearGraphFilter.TabIndex = 1;
            this.btnClearGraphFilter.Tag = "btnClearGraphFilter";
            this.btnClearGraphFilter.Text = "Clear";
            this.btnClearGraphFilter.Click += new System.EventHandler(this.btnClearGraphFilter_Click);
            // 
            // btnGraphPrint
            // 
            this.btnGraphPrint.AutoSize = true;
            this.btnGraphPrint.Name = "btnGraphPrint";
            this.btnGraphPrint.TabIndex = 2;
            this.btnGraphPrint.Tag = "btnGraphPrint";
            this.btnGraphPrint.Text = "Print";
            this.btnGraphPrint.Click += new System.EventHandler(this.btnGraphPrint_Click);
            // 
            // display
            // 
            this.tableLayoutPanel6.SetColumnSpan(this.display, 4);
            this.display.Dock = System.Windows.Forms.DockStyle.Fill;
            this.display.Name = "display";
            this.display.TabIndex = 3;
            // 
            // menuGraphIcons
            // 
            // Icons of the graph's own context menu, taken in order by its visible items (copy,
            // save as, show values, unzoom, undo all, set default).
            this.menuGraphIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.menuGraphIcons.ImageSize = new System.Drawing.Size(16, 16);
            this.menuGraphIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.menuGraphIcons.Images.Add("Picture.png", global::Dranelor.Properties.Resources.Picture);
            this.menuGraphIcons.Images.Add("save.png", global::Dranelor.Properties.Resources.save);
            this.menuGraphIcons.Images.Add("View.png", global::Dranelor.Properties.Resources.View);
            this.menuGraphIcons.Images.Add("Zoom_out.png", global::Dranelor.Properties.Resources.Zoom_out);
            this.menuGraphIcons.Images.Add("back.png", global::Dranelor.Properties.Resources.back);
            this.menuGraphIcons.Images.Add("Symbol_Refresh.png", global::Dranelor.Properties.Resources.Symbol_Refresh);
            // 
            // pageDFplus
            // 
            this.pageDFplus.Controls.Add(this.tableLayoutPanel7);
            this.pageDFplus.Name = "pageDFplus";
            this.pageDFplus.Tag = "pageDFplus";
            this.pageDFplus.Text = "Seculife results";
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Controls.Add(this.btnDeleteDfPlusTest, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.MetersTable, 0, 1);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 2;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.TabIndex = 0;
            // 
            // btnDeleteDfPlusTest
            // 
            this.btnDeleteDfPlusTest.AutoSize = true;
            this.btnDeleteDfPlusTest.Name = "btnDeleteDfPlusTest";
            this.btnDeleteDfPlusTest.TabIndex = 0;
            this.btnDeleteDfPlusTest.Tag = "btnDeleteDfPlusTest";
            this.btnDeleteDfPlusTest.Text = "Delete";
            this.btnDeleteDfPlusTest.Click += new System.EventHandler(this.btnDeleteDfPlusTest_Click);
            // 
            // MetersTable
            // 
            this.MetersTable.AllowUserToAddRows = false;
            this.MetersTable.AllowUserToDeleteRows = false;
            this.MetersTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MetersTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DF_Type,
            this.DF_Evaluate,
            this.DF_Info});
            this.tableLayoutPanel7.SetColumnSpan(this.MetersTable, 2);
            this.MetersTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MetersTable.Name = "MetersTable";
            this.MetersTable.ReadOnly = true;
            this.MetersTable.RowHeadersVisible = false;
            this.MetersTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.MetersTable.TabIndex = 1;
            this.MetersTable.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.MetersTable_CellClick);
            // 
            // DF_Type
            // 
            this.DF_Type.HeaderText = "Type";
            this.DF_Type.Name = "DF_Type";
            this.DF_Type.ReadOnly = true;
            // 
            // DF_Evaluate
            // 
            this.DF_Evaluate.HeaderText = "Evaluate";
            this.DF_Evaluate.Name = "DF_Evaluate";
            this.DF_Evaluate.ReadOnly = true;
            // 
            // DF_Info
            // 
            this.DF_Info.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DF_Info.HeaderText = "Information";
            this.DF_Info.Name = "DF_Info";
            this.DF_Info.ReadOnly = true;
            // 
            // menuTree
            // 
            // The tree's right-click menu (TreeView_MouseClick). Add and Change state are filled by
            // setMenu.
            this.menuTree.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems2});
            this.menuTree.Tag = "menuTree";
            // 
            // kryptonContextMenuItems2
            // 
            this.kryptonContextMenuItems2.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.menuAdd,
            this.menuEdit,
            this.menuChangeState,
            this.kryptonContextMenuItem3,
            this.kryptonContextMenuItem1,
            this.kryptonContextMenuItem5,
            this.menuDelete});
            this.kryptonContextMenuItems2.Tag = "menuTree";
            // 
            // menuAdd
            // 
            this.menuAdd.Tag = "menuAdd";
            this.menuAdd.Text = "Add";
            // 
            // menuEdit
            // 
            this.menuEdit.Tag = "menuEdit";
            this.menuEdit.Text = "Edit";
            // 
            // menuChangeState
            // 
            this.menuChangeState.Tag = "changeState";
            this.menuChangeState.Text = "Change state";
            // 
            // kryptonContextMenuItem3
            // 
            this.kryptonContextMenuItem3.Tag = "menuExport";
            this.kryptonContextMenuItem3.Text = "Export";
            this.kryptonContextMenuItem3.Click += new System.EventHandler(this.kryptonContextMenuItem3_Click);
            // 
            // kryptonContextMenuItem1
            // 
            this.kryptonContextMenuItem1.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems1});
            this.kryptonContextMenuItem1.Tag = "menuReport";
            this.kryptonContextMenuItem1.Text = "Report";
            // 
            // kryptonContextMenuItems1
            // 
            this.kryptonContextMenuItems1.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.menuPATLastTest,
            this.menuPatChildrenTest,
            this.menuItemReport,
            this.kryptonContextMenuItem4,
            this.menuVWReport});
            this.kryptonContextMenuItems1.Tag = "menuReport";
            // 
            // menuPATLastTest
            // 
            this.menuPATLastTest.Tag = "menuPATLastTest";
            this.menuPATLastTest.Text = "PAT report for last test";
            this.menuPATLastTest.Click += new System.EventHandler(this.menuPATLastTest_Click);
            // 
            // menuPatChildrenTest
            // 
            this.menuPatChildrenTest.Tag = "menuPatChildrenTest";
            this.menuPatChildrenTest.Text = "Last test PAT report for all childs";
            this.menuPatChildrenTest.Click += new System.EventHandler(this.menuPatChildrenTest_Click);
            // 
            // menuItemReport
            // 
            this.menuItemReport.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems3});
            this.menuItemReport.Tag = "menuItemReport";
            this.menuItemReport.Text = "Items info";
            // 
            // kryptonContextMenuItems3
            // 
            this.kryptonContextMenuItems3.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.menuOnlyItem,
            this.menuChildsToo});
            this.kryptonContextMenuItems3.Tag = "menuItemReport";
            // 
            // menuOnlyItem
            // 
            this.menuOnlyItem.Tag = "menuOnlyItem";
            this.menuOnlyItem.Text = "Selected item";
            this.menuOnlyItem.Click += new System.EventHandler(this.menuOnlyItem_Click);
            // 
            // menuChildsToo
            // 
            this.menuChildsToo.Tag = "menuChildsToo";
            this.menuChildsToo.Text = "Child items";
            this.menuChildsToo.Click += new System.EventHandler(this.menuChildsToo_Click);
            // 
            // kryptonContextMenuItem4
            // 
            this.kryptonContextMenuItem4.Tag = "kryptonContextMenuItem4";
            this.kryptonContextMenuItem4.Text = "Electric installation report";
            this.kryptonContextMenuItem4.Click += new System.EventHandler(this.kryptonContextMenuItem4_Click);
            // 
            // menuVWReport
            // 
            this.menuVWReport.Tag = "menuVWReport";
            this.menuVWReport.Text = "VW report";
            // 
            // kryptonContextMenuItem5
            // 
            this.kryptonContextMenuItem5.Tag = "kryptonContextMenuItem5";
            this.kryptonContextMenuItem5.Text = "Send structure";
            // 
            // menuDelete
            // 
            this.menuDelete.Tag = "menuDel";
            this.menuDelete.Text = "Delete node";
            // 
            // BaseControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonSplitContainer1);
            this.Name = "BaseControl";
            this.Size = new System.Drawing.Size(1000, 600);
            this.kryptonSplitContainer1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.kryptonSplitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonNavigator1)).EndInit();
            this.kryptonNavigator1.ResumeLayout(false);
            this.pageOverAllTests.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pageNodeDocs.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TableNodeFiles)).EndInit();
            this.pageNodePhoto.ResumeLayout(false);
            this.tableLayoutPanel9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomNavigator)).EndInit();
            this.bottomNavigator.ResumeLayout(false);
            this.pageTests.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.pageDocs.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.pageOtherTests.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OtherTestsTable)).EndInit();
            this.pageGraph.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.pageDFplus.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MetersTable)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
