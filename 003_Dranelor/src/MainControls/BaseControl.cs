/*
 * Shows a tree of item nodes beside tabbed panes for the selected node's tests, attachments,
 * graphs, details, documents and photos, and gets all of its data, localized text and saved layout
 * from a Controler.Controler. Most handlers dereference _controler, which only the controller
 * overload assigns; that overload first chains to the parameterless constructor, which wires tree,
 * menu and navigator events. It then localizes pages and grid columns, restores the saved layout
 * and gives the controller its delete and refresh callbacks. Showing a node goes through
 * prepareView, which selects the node in the tree, rebuilds a missing branch if needed and refills
 * the grids. On dispose, the same four layout keys that LoadInterfaceState reads are written back
 * through the controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Dranelor.basicComponents;
using ZedGraph;
using System.Runtime.InteropServices;
using Dranelor.MainControls.NodeViews;
using Dranelor.MainControls.Tests;
using Controler;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Navigator;

namespace Dranelor.MainControls
{
    public partial class BaseControl : UserControl
    {
        #region API
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd,
        int wMsg, Int32 wParam, Int32 lParam);
        #endregion

        #region fields
        /// <summary>
        /// Assigned only in the controller constructor and set to null in BaseControl_Disposed once
        /// the layout has been saved.
        /// </summary>
        private Controler.Controler _controler;
        private INodeView nodeView;
        NodeSorter Sorter = new NodeSorter();
        bool _treeAfterCollapse = false;

        private System.ComponentModel.IContainer components = null;
        private ExtendedCryptonTree tree;
        private KryptonDropButton btnAdd;
        private KryptonButton btnDelete;
        private KryptonButton btnUpdate;
        private KryptonDropButton menuViewDetails;
        private TableLayoutPanel tableLayoutPanel2;
        private KryptonSplitContainer kryptonSplitContainer1;
        private TableLayoutPanel tableLayoutPanel1;
        private KryptonButton btnOverAllTestDelete;
        private KryptonDropButton btnReport;
        private KryptonDropButton btnExportToCSV;
        private OverallTestGrid overallTestGrid1;
        private KryptonSplitContainer kryptonSplitContainer2;
        private KryptonNavigator bottomNavigator;
        private KryptonPage pageTests;
        private KryptonPage pageDocs;
        private KryptonPage pageOtherTests;
        private ImageList nodeIcons;
        private KryptonContextMenu menuTree;
        private KryptonContextMenuItems kryptonContextMenuItems2;
        private KryptonContextMenuItem menuAdd;
        private KryptonContextMenuItem menuEdit;
        private KryptonContextMenuItem menuChangeState;
        private KryptonContextMenuItem kryptonContextMenuItem3;
        private KryptonContextMenuItem menuDelete;
        private KryptonContextMenu menuView;
        private KryptonContextMenuHeading kryptonContextMenuHeading3;
        private KryptonContextMenuItems kryptonContextMenuItems12;
        private KryptonContextMenuItem menuShowName;
        private KryptonContextMenuItem menuShowIDAndName;
        private KryptonContextMenuItem menuShowID;
        private TableLayoutPanel tableLayoutPanel3;
        private TestsView testsView1;
        private KryptonDropButton btnFilter;
        private KryptonButton btnClearFilter;
        private KryptonButton btnDelTest;
        private TableLayoutPanel tableLayoutPanel4;
        private KryptonButton btnAddFile;
        private KryptonButton btnDelFiles;
        private TestsView tableFiles;
        private ContextMenuStrip menuFilter;
        private ContextMenuStrip menuGraph;
        private KryptonContextMenu menuReport;
        private KryptonContextMenuItems kryptonContextMenuItems9;
        private KryptonContextMenuItem kryptonContextMenuItem22;
        private KryptonContextMenu menuExport;
        private KryptonContextMenuItems kryptonContextMenuItems6;
        private KryptonContextMenuItem kryptonContextMenuItem16;
        private KryptonContextMenuItem kryptonContextMenuItem17;
        private KryptonPage pageGraph;
        private TableLayoutPanel tableLayoutPanel6;
        private KryptonDropButton btnGraphType;
        private ZedGraphControl display;
        private KryptonButton btnClearGraphFilter;
        private KryptonButton btnGraphPrint;
        private ImageList menuGraphIcons;
        private TableLayoutPanel tableLayoutPanel5;
        private KryptonButton btnOtherTestsTemplate;
        private KryptonButton btnAddOtherTest;
        private KryptonDataGridView OtherTestsTable;
        private KryptonButton btnDeleteOtherTest;
        private KryptonPage pageDFplus;
        private TableLayoutPanel tableLayoutPanel7;
        private KryptonDataGridView MetersTable;
        private DataGridViewTextBoxColumn DF_Type;
        private DataGridViewTextBoxColumn DF_Evaluate;
        private DataGridViewTextBoxColumn DF_Info;
        private KryptonButton btnDeleteDfPlusTest;
        private KryptonContextMenuItem kryptonContextMenuItem1;
        private KryptonContextMenuItems kryptonContextMenuItems1;
        private KryptonContextMenuItem menuPATLastTest;
        private KryptonContextMenuItem menuPatChildrenTest;
        private KryptonContextMenuItem kryptonContextMenuItem2;
        private KryptonButton btnDetails;
        private KryptonNavigator kryptonNavigator1;
        private KryptonPage pageOverAllTests;
        private KryptonPage pageNodeDocs;
        private TableLayoutPanel tableLayoutPanel8;
        private KryptonButton kryptonButton1;
        private KryptonButton kryptonButton2;
        private KryptonDataGridView TableNodeFiles;
        private KryptonPage pageNodeDetails;
        private KryptonPage pageNodePhoto;
        private PictureBox pictureBox1;
        private TableLayoutPanel tableLayoutPanel9;
        private PhotoControl photoControl1;
        private KryptonContextMenuItem menuItemReport;
        private KryptonContextMenuItems kryptonContextMenuItems3;
        private KryptonContextMenuItem menuOnlyItem;
        private KryptonContextMenuItem menuChildsToo;
        private DataGridViewImageColumn TAB_FILE_ICON;
        private DataGridViewTextBoxColumn TAB_FILE_NAME;
        private DataGridViewTextBoxColumn TAB_FILE_TYPE;
        private PictureBox pictureBox2;
        private ImageList imageList1;
        private KryptonContextMenuItem kryptonContextMenuItem4;
        private KryptonContextMenuItem kryptonContextMenuItem5;
        private KryptonContextMenuItem menuVWReport;
        private DataGridViewTextBoxColumn OTHERTEST_NAME;
        private KryptonDataGridViewDateTimePickerColumn OTHERTEST_DATE;
        private KryptonDataGridViewCheckBoxColumn OTHERTEST_EVAL;
        #endregion

        #region constructor & destructor
        public BaseControl()
        {
            // Must come first, because every control field used below is null until
            // InitializeComponent creates it.
            InitializeComponent();
            this.SuspendLayout();

            kryptonContextMenuItem5.Click += new EventHandler(kryptonContextMenuItem5_Click);

            this.Disposed += new EventHandler(BaseControl_Disposed);

            tree.SuspendLayout();
            tree.Scrollable = true;
            // AllowDrop lets the drag handlers wired below receive drops. LabelEdit allows
            // in-place renaming. HideSelection false keeps the selected node highlighted while
            // focus is in the grids.
            tree.AllowDrop = true;
            tree.LabelEdit = true;
            tree.HideSelection = false;

            tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
            tree.MouseClick += new MouseEventHandler(TreeView_MouseClick);
            tree.ItemDrag += new ItemDragEventHandler(tree_ItemDrag);
            tree.DragDrop += new DragEventHandler(tree_DragDrop);
            tree.DragEnter += new DragEventHandler(tree_DragEnter);
            tree.DragOver += new DragEventHandler(tree_DragOver);

            tree.ResumeLayout();


            // Both views are TestsView instances restricted to different content: meter tests in
            // the tests page, file-only entries in the attachments page.
            testsView1.allowTest(TestsView.AllowTestType.tests_from_meter);
            tableFiles.allowTest(TestsView.AllowTestType.files_only);

            testsView1.testUpdated += new EventHandler<TestUpdatedEventArgs>(testsView1_testUpdated);

            menuFilter.Closed += new ToolStripDropDownClosedEventHandler(menuFilter_Closed);
            menuFilter.Closing += new ToolStripDropDownClosingEventHandler(menuFilter_Closing);

            menuFilter.Closed += new ToolStripDropDownClosedEventHandler(menuFilter_Closed);
            menuFilter.Closing += new ToolStripDropDownClosingEventHandler(menuFilter_Closing);

            menuGraph.Closed += new ToolStripDropDownClosedEventHandler(menuGraph_Closed);
            // The graph menu has its own Closed handler but shares menuFilter_Closing with the
            // filter menu.
            menuGraph.Closing += new ToolStripDropDownClosingEventHandler(menuFilter_Closing);

            menuEdit.Click += new EventHandler(menuEdit_Click);
            menuDelete.Click += new EventHandler(menuDelete_Click);

            OtherTestsTable.CellDoubleClick += new DataGridViewCellEventHandler(OtherTestsTable_CellDoubleClick);

            kryptonNavigator1.SelectedPageChanged +=new EventHandler(kryptonNavigator1_SelectedPageChanged);

            menuVWReport.Click += new EventHandler(menuVWReport_Click);

            this.ResumeLayout();
        }

        void menuVWReport_Click(object sender, EventArgs e)
        {
            // The export goes ahead only when the dialog returns OK or Yes; cancelling leaves
            // everything unchanged. The chosen path goes straight to the controller after the wait
            // form is shown.
            SaveFileDialog chooser = new SaveFileDialog();
            chooser.Filter = "xls | *.xls";
            DialogResult answer = chooser.ShowDialog();
            if ((answer == DialogResult.OK) || (answer == DialogResult.Yes))
            {
                frmWaitForm.ShowForm("", "", frmMain.MainForm);
                _controler.PrepareVWReport(chooser.FileName);
            }
        }

        private void kryptonContextMenuItem5_Click(object sender, EventArgs e)
        {
            // Delegates entirely to the controller; this item's caption is set at the end of the
            // controller constructor.
            _controler.SendCurrentNode();
        }
        void kryptonNavigator1_SelectedPageChanged(object sender, EventArgs e)
        {
            // The details tab is refreshed only while it is the selected page, but the gallery is
            // prepared on every page change.
            if (kryptonNavigator1.SelectedPage == pageNodeDetails)
                UpdateNodeDetailsTab();

            PrepareGalery();
        }

        private void ClearTableViews()
        {
            // Empties all six grids so that a newly shown node starts with no rows left over from
            // the previous one.
            tableFiles.clearTable();
            OtherTestsTable.Rows.Clear();
            testsView1.clearTable();
            overallTestGrid1.clearTable();
            MetersTable.Rows.Clear();
            TableNodeFiles.Rows.Clear();
        }

        /// <summary>
        /// Page names are each followed by " nxt ", so two pages give "pageTests nxt pageDocs nxt
        /// ", with a trailing separator that LoadInterfaceState relies on.
        /// </summary>
        private String PrepareTabOrder()
        {
            String res = String.Empty;
            foreach (var page in bottomNavigator.Pages)
            {
                res += page.Name + " nxt ";
            }
            return res;
        }
        private void LoadInterfaceState()
        {
            try
            {
                String prop = _controler.GetLocalInterface("TAB_ORDER");
                if (!String.IsNullOrEmpty(prop))
                {
                    // Each separator is replaced with the single character 1 before splitting, so
                    // one split yields names. For example, "pageTests nxt pageDocs nxt " becomes
                    // ["pageTests", "pageDocs", ""].
                    String[] tabs = prop.Replace(" nxt ", ((Char)1).ToString()).Split((Char)1);

                    // The pages are copied aside before Clear so that they can be looked up again
                    // by name and re-added in the saved order.
                    KryptonPageCollection coll = new KryptonPageCollection();
                    foreach (var page in bottomNavigator.Pages)
                        coll.Add(page);
                    bottomNavigator.Pages.Clear();

                    // Stopping at Length - 1 skips the empty element left by the trailing
                    // separator. Pages whose names are not in the saved list are not re-added.
                    for (int i = 0; i < tabs.Length - 1; i++)
                    {
                        bottomNavigator.Pages.Add(coll[tabs[i]]);
                    }
                    prop = null;
                }

                prop = _controler.GetLocalInterface("SPLIT1");
                if (!String.IsNullOrEmpty(prop))
                {
                    int res = 0;
                    // The stored distance is scaled before it is applied; for example, a saved 700
                    // gives (int)(700 * 0.57) = 399.
                    if (int.TryParse(prop, out res))
                        kryptonSplitContainer1.SplitterDistance = (int)(res * 0.57);
                }

                prop = _controler.GetLocalInterface("SPLIT2");
                if (!String.IsNullOrEmpty(prop))
                {
                    int res = 0;
                    // Same pattern with a 0.67 factor; for example, a saved 600 gives 402.
                    if (int.TryParse(prop, out res))
                        kryptonSplitContainer2.SplitterDistance = (int)(res * 0.67);
                }


                prop = _controler.GetLocalInterface("TREEVIEW");
                if (!String.IsNullOrEmpty(prop))
                {
                    // The value is the enum name written by BaseControl_Disposed; Enum.Parse
                    // throws for any other text.
                    tree.changeDisplayType((ExtendedCryptonTree.DisplayType)Enum.Parse(typeof(ExtendedCryptonTree.DisplayType), prop));
                }
            }
            catch (Exception e)
            {
                // Any failure is only logged, and any setting after the failing one in this try
                // block is not applied.
                Model.ProgramData.LogError("Cannot load interface settings\n"
                    + e.Message + "\n" + e.Source);
            }
        }

        private void BaseControl_Disposed(object sender, EventArgs e)
        {
            // These keys must match the ones read in LoadInterfaceState. The controller reference
            // is dropped only after the save call has used it.
            Dictionary<string, string> to_save = new Dictionary<string, string>();

            to_save.Add("TAB_ORDER", PrepareTabOrder());
            to_save.Add("SPLIT1", kryptonSplitContainer1.SplitterDistance.ToString());
            to_save.Add("SPLIT2", kryptonSplitContainer2.SplitterDistance.ToString());
            to_save.Add("TREEVIEW", tree.displayType.ToString());

            _controler.SaveLocalInterface(to_save);
            _controler = null;
        }

        public BaseControl(Controler.Controler controler)
             : this()
        {
            // The MELLETOR report item is shown only for that program instance.
            menuVWReport.Visible = Program.Instance == Program.ProgramInstance.VWGroup;

            // The controller has to be assigned before LoadLang and LoadInterfaceState, because
            // both read through it.
            _controler = controler;
            // Lets the controller push state changes for a node into the tree, handled by
            // _controler_RequestChangeStatus.
            _controler.RequestChangeStatus += new EventHandler<Model.AutoMailer.ItemNodeStatusChangedEventArg>(_controler_RequestChangeStatus);
            _controler.LoadLang(this.Controls, false, "BaseControl");
            LoadInterfaceState();

            #region controls
            // Each readString call passes a section, a key and a default text, which is the text
            // shown when no translation is provided.
            this.pageTests.Text = _controler.readString("BaseControl", "pageTests", "Electric tests");

            this.pageGraph.Text = _controler.readString("BaseControl", "pageGraph", "Graphs");

            this.pageDocs.Text = _controler.readString("BaseControl", "pageDocs", "Attachments");

            this.pageOtherTests.Text = _controler.readString("BaseControl", "pageOtherTests", "Attachments");

            this.pageDFplus.Text = _controler.readString("BaseControl", "pageDFplus", "Seculife results");

            this.pageNodeDetails.Text = _controler.readString("BaseControl", "pageNodeDetails", "Details");
            this.pageNodeDocs.Text = _controler.readString("BaseControl", "pageNodeDocs", "Documents");
            this.pageOverAllTests.Text = _controler.readString("BaseControl", "pageOverAllTests", "Tests");

            this.pageNodePhoto.Text = _controler.readString("BaseControl", "pageNodePhoto", "Galery");
            #endregion

            #region localize data grid views

            TAB_FILE_ICON.HeaderText = _controler.readString("BaseControl", "TAB_FILE_ICON", "");
            TAB_FILE_NAME.HeaderText = _controler.readString("BaseControl", "TAB_FILE_NAME", "Name");
            TAB_FILE_TYPE.HeaderText = _controler.readString("BaseControl", "TAB_FILE_TYPE", "Type");
            OTHERTEST_NAME.HeaderText = _controler.readString("BaseControl", "OTHERTEST_NAME", "Name");
            OTHERTEST_DATE.HeaderText = _controler.readString("BaseControl", "OTHERTEST_DATE", "Date");
            OTHERTEST_EVAL.HeaderText = _controler.readString("BaseControl", "OTHERTEST_EVAL", "Evaluate");
            DF_Type.HeaderText = _controler.readString("BaseControl", "DF_Type", "Type");
            DF_Evaluate.HeaderText = _controler.readString("BaseControl", "DF_Evaluate", "Evaluate");
            DF_Info.HeaderText = _controler.readString("BaseControl", "DF_Info", "Information");
            #endregion

            // These are plain assignments, not +=, so any delegate set earlier is replaced and the
            // controller calls back into this instance for deletions and tree refreshes.
            _controler.nodeDeleted = new Controler.Controler.autoDeleteNode(deleteNode);
            _controler.refreshTree = new Controler.Controler.updateView(updateTree);
            overallTestGrid1.loadLang(_controler);
            overallTestGrid1.SelectedTestChanged += new EventHandler(overallTestGrid1_SelectedTestChanged);

            // Both TestsView instances need the controller before ApplyStyle and before any tests
            // are added in prepareView.
            tableFiles.setControler(_controler);
            testsView1.setControler(_controler);

            tableFiles.ApplyStyle();
            testsView1.ApplyStyle();

            // Every test type gets a filter entry and a graph entry; graph entries start hidden.
            foreach (Model.DostawcyDanych.Settings.TestType tt in (Model.DostawcyDanych.Settings.TestType[])Enum.GetValues(typeof(Model.DostawcyDanych.Settings.TestType)))
            {
                // Each item's Tag holds its TestType value, so handlers can tell which type a
                // checked entry stands for. Filter entries stay visible, while graph entries are
                // hidden when created.
                IndexedContextMenuCB item = new IndexedContextMenuCB(_controler.readString("TestType", tt.ToString(), tt.ToString()), menuFilter);
                item.Tag = tt;
                menuFilter.Items.Add(item);

                item = new IndexedContextMenuCB(_controler.readString("TestType", tt.ToString(), tt.ToString()), menuGraph);
                item.Tag = tt;
                menuGraph.Items.Add(item);
                item.Visible = false;

                this.tree.HideSelection = false;
            }

            _controler.LoadLangForMenu(menuReport);
            _controler.LoadLangForMenu(menuView);
            _controler.LoadLangForMenu(menuExport);

            // Each drop-down menu keeps the button it belongs to in its Tag.
            this.menuFilter.Tag = btnFilter;
            this.menuGraph.Tag = this.btnGraphType;

            this.display.ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);

            //menu items
            this.photoControl1.ClearText();
            // The photo control raises events for every gallery action, and this view handles
            // them. ConfirmAction lets the control ask the user through UserConfirmation before it
            // acts.
            this.photoControl1.PhotoAdded += new EventHandler(photoControl1_PhotoAdded);
            this.photoControl1.PhotoDeleted += new EventHandler(photoControl1_PhotoDeleted);
            this.photoControl1.PhotoSetAsDefault += new EventHandler(photoControl1_PhotoSetAsDefault);
            this.photoControl1.OpenPhoto += new EventHandler(photoControl1_OpenPhoto);
            this.photoControl1.RequestPhotoChanged += new EventHandler(photoControl1_RequestPhotoChanged);
            this.photoControl1.DefaultPhotoDisplayed += new EventHandler(photoControl1_DefaultPhotoDisplayed);
            this.photoControl1.ConfirmAction = new PhotoControl.UserConfirmation(UserConfirmation);

            this.kryptonContextMenuItem5.Text = _controler.readString("frmDranelorMeters", "btnUpload", "Send structure");
            //end menu items
        }

        void _controler_RequestChangeStatus(object sender, Model.AutoMailer.ItemNodeStatusChangedEventArg e)
        {
            try
            {
                // The lookup starts at the root tree node. If the node is not in the tree or the
                // tree is empty, the dereference throws and the empty catch ignores the change.
                TreeNode node = findNodeByTag(e.Node.getID, tree.Nodes[0]);
                Model.Obiekty.itemNode mym = node.Tag as Model.Obiekty.itemNode;
                if (mym != null)
                {
                    // The third argument to updateValue is passed as true; the state value comes
                    // from the controller's event args.
                    mym.updateValue(Model.Obiekty.itemNode.TREEFILED.TRE_State, e.NewState, true);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Walks up the ancestors of NodeId until one is found in the tree, reloads that ancestor's
        /// children from the controller, then calls itself to search again. For example, with node
        /// 30 under 20 under root 10, and only 10 shown: 20 is missing, so the search moves up; 10
        /// is found and its children (including 20) are added; the recursive call finds 20, adds
        /// its children (including 30), and the next call finds and returns 30.
        /// </summary>
        private TreeNode RebuildTreeForNode(long NodeId)
        {
            TreeNode pTreeNode = findNodeByTag(NodeId, tree.Nodes[0]);
            Model.Obiekty.itemNode pItemNode = _controler.getNodeById(NodeId);
            while (pTreeNode == null)
            {
                pTreeNode = findNodeByTag(pItemNode.getParentID, tree.Nodes[0]);

                if (pTreeNode != null)
                {
                    pTreeNode.Nodes.Clear();
                    List<Model.Obiekty.itemNode> pItemNodeChild = _controler.getChilds(pTreeNode.Tag as Model.Obiekty.itemNode);
                    foreach (var pItmNd in pItemNodeChild)
                    {
                        addNodeToParent(pItmNd, pItmNd.getParentID, pTreeNode);
                    }

                    // After the recursive call returns a non-null node, the while condition ends
                    // the loop; the parent lookup below still runs once more before the loop
                    // exits.
                    pTreeNode = RebuildTreeForNode(NodeId);
                }
                pItemNode = _controler.getNodeById(pItemNode.getParentID);
            }
            return pTreeNode;
        }

        public void prepareView(Model.Obiekty.itemNode node)
        {
            if (node != null)
            {
                // Requires the control to be hosted on a form, since ParentForm is dereferenced
                // for the wait cursor.
                this.ParentForm.Cursor = Cursors.WaitCursor;
                this.SuspendLayout();
                // The PAT last-test item is enabled only when the node is a Device.
                menuPATLastTest.Enabled = (node.type == Model.Obiekty.itemNode.NodeType.Device);

                // The handler is detached while SelectedNode is set in code, so this selection
                // does not raise tree_AfterSelect and re-enter the view update. It is attached
                // again once the selection is settled.
                tree.AfterSelect -= new TreeViewEventHandler(tree_AfterSelect);
                tree.SelectedNode = findNodeByTag(node.getID, tree.Nodes[0]);
                if(tree.SelectedNode != null)
                    tree.SelectedNode.Expand();
                else
                {
                    // If the node is not yet in the tree, its branch is rebuilt from the
                    // controller and the rebuilt node is selected and expanded.
                    tree.SelectedNode = RebuildTreeForNode(node.getID);
                    tree.SelectedNode.Expand();
                }

                // SetLayoutStatus(true) and SetLayoutStatus(false) bracket the bulk clear-and-add
                // work below, matching the SuspendLayout/ResumeLayout pair on this control.
                testsView1.SetLayoutStatus(true);
                tableFiles.SetLayoutStatus(true);

                tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);

                testsView1.clearTable();
                tableFiles.clearTable();
                overallTestGrid1.clearTable();

                // Tests for the node go to the attachments table and the overall grid; testsView1
                // is only cleared here. A null list adds nothing.
                List<Model.Obiekty.Test> tests = _controler.getTestsForNode(node);

                if (tests != null)
                {
                    foreach (var pTest in tests)
                    {
                        tableFiles.addTest(pTest);
                        overallTestGrid1.addTest(pTest);
                    }
                }

                // Selecting a row in the overall grid can raise SelectedTestChanged, which is
                // wired to overallTestGrid1_SelectedTestChanged in the controller constructor.
                overallTestGrid1.SelectFirstAvailable();

                // Calls the filter menu's Closed handler directly with null event args, so the
                // freshly loaded tests get the same handling as when a user closes the filter
                // menu.
                menuFilter_Closed(menuFilter, null);

                this.ResumeLayout();
                testsView1.SetLayoutStatus(false);
                tableFiles.SetLayoutStatus(false);

                //show node files
                List<Model.Pomocnicze.FileSettings> node_files = _controler.GetNodeFiles(node);
                // Node-level files are listed through AddFileToTable; a null or empty list adds
                // nothing.
                if (node_files != null && node_files.Count > 0)
                {
                    foreach (Model.Pomocnicze.FileSettings fs in node_files)
                        AddFileToTable(fs);
                }

                // The details tab is refreshed only when it is visible. Otherwise,
                // kryptonNavigator1_SelectedPageChanged refreshes it when the user opens it.
                if (kryptonNavigator1.SelectedPage == pageNodeDetails)
                    UpdateNodeDetailsTab();

                this.ParentForm.Cursor = Cursors.Default;
            }
        }

        public void addNewNode(Model.Obiekty.itemNode.NodeType type)
        {
            //dodaj przez zaznaczenie node
            tree.SuspendLayout();
            // The new node's parent is the selected tree node, or the root if nothing is selected;
            // it stays null when the tree is empty.
            Model.Obiekty.itemNode pSelectedNode = null;
            if (tree.SelectedNode != null)
            {
                pSelectedNode = (Model.Obiekty.itemNode)tree.SelectedNode.Tag;
            }
            else if (tree.Nodes.Count > 0)
            {
                pSelectedNode = (Model.Obiekty.itemNode)tree.Nodes[0].Tag;
            }
            // The first branch runs when Settings allows the new type under the chosen parent. If
            // not, the node is added as a sibling under the parent of the selected node. If that
            // node has no parent, the user sees a refusal message.
            if (pSelectedNode != null && Model.DostawcyDanych.Settings.AllowAdd(pSelectedNode.type,type))
            {
                // Seeding from the millisecond only gives 1000 possible seeds, so two nodes can
                // get the same TRE_ShortName. The value is a hex string below 9999999.
                Random rnd = new Random(System.DateTime.Now.Millisecond);
                Dictionary<string, object> props = new Dictionary<string, object>();
                // For example, if Next returns 255, the short name is "FF".
                props.Add(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName.ToString(), rnd.Next(9999999).ToString("X"));
                props.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Name.ToString(), _controler.readString("DefaultValues", type.ToString(), type.ToString()));
                props.Add(Model.Obiekty.itemNode.TREEFILED.TRE_ElementType.ToString(), (int)type);
                props.Add(Model.Obiekty.itemNode.TREEFILED.TRE_State.ToString(), 0);
                props.Add(Model.Obiekty.itemNode.TREEFILED.TRE_ParentID.ToString(), pSelectedNode.getID);
                props.Add(Model.Obiekty.itemNode.TREEFILED.TRE_CODE.ToString(), 0);
                if (type == Model.Obiekty.itemNode.NodeType.Device)
                {
                    // Meters always get a 12-month test cycle (TRE_Value14) at creation.
                    props.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Value14.ToString(), 12);
                }
                Model.Obiekty.itemNode pNewItem = new Model.Obiekty.itemNode(props);
                // The new item is flagged IsNew and linked to its parent object before it goes to
                // the controller, which adds it. The tree node is then looked up by the new item's
                // ID under the selected node.
                pNewItem.IsNew = true;
                pNewItem.ParentNode = pSelectedNode;
                tree.SelectedNode.Expand();

                _controler.AddNewNode(pNewItem);

                tree.SelectedNode = findNodeByTag(pNewItem.getID, tree.SelectedNode);
                // Switches to the details tab so that the new node's fields are shown for editing
                // straight away.
                kryptonNavigator1.SelectedPage = pageNodeDetails;
            }
            else if (tree.SelectedNode.Parent != null)
            {//dodaj jako node wyżej
                // This is the sibling branch: the parent of the selected tree node becomes the new
                // node's parent, and the lookup afterwards searches under that parent. Unlike the
                // first branch, this one sets no TRE_CODE.
                pSelectedNode = tree.SelectedNode.Parent.Tag as Model.Obiekty.itemNode;
                Random rnd = new Random(System.DateTime.Now.Millisecond);
                Dictionary<string, object> props = new Dictionary<string, object>();
                props.Add(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName.ToString(), rnd.Next(9999999).ToString("X"));
                props.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Name.ToString(), _controler.readString("DefaultValues", type.ToString(), type.ToString()));
                props.Add(Model.Obiekty.itemNode.TREEFILED.TRE_ElementType.ToString(), (int)type);
                props.Add(Model.Obiekty.itemNode.TREEFILED.TRE_State.ToString(), 0);
                props.Add(Model.Obiekty.itemNode.TREEFILED.TRE_ParentID.ToString(), pSelectedNode.getID);
                if (type == Model.Obiekty.itemNode.NodeType.Device)
                {
                    props.Add(Model.Obiekty.itemNode.TREEFILED.TRE_Value14.ToString(), 12);
                }
                Model.Obiekty.itemNode pNewItem = new Model.Obiekty.itemNode(props);
                pNewItem.ParentNode = pSelectedNode;
                tree.SelectedNode.Expand();
                pNewItem.IsNew = true;

                _controler.AddNewNode(pNewItem);
                tree.SelectedNode = findNodeByTag(pNewItem.getID, tree.SelectedNode.Parent);
                kryptonNavigator1.SelectedPage = pageNodeDetails;
            }
            else if (pSelectedNode != null)
            {
                // The %child% and %parent% placeholders in the localized text are replaced with
                // the localized names of the two node types.
                String pErro = _controler.readString("Dialogs", "disAllow", "Cannot add type %child%, to %parent%");
                pErro = pErro.Replace("%child%", _controler.readString("DefaultValues", type.ToString(), type.ToString()));
                pErro = pErro.Replace("%parent%", _controler.readString("DefaultValues", pSelectedNode.type.ToString(), pSelectedNode.type.ToString()));
                String pCaption = _controler.readString("Dialogs", "disAllowC", "Permission denied");

                ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(this.ParentForm,
                    pErro, pCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            tree.ResumeLayout();
        }
        public void addItemToTree(Model.Obiekty.itemNode item)
        {
            // When the tree is empty, the first item added becomes the root, labelled according to
            // the current display type. Every later item is attached by parent ID, starting the
            // search at that root.
            if (tree.Nodes.Count < 1)
            {
                TreeNode mynode = null;
                switch (tree.displayType)
                {
                    case ExtendedCryptonTree.DisplayType.ID:
                        mynode = new TreeNode(item.ShortName);
                        break;
                    case ExtendedCryptonTree.DisplayType.Name:
                        mynode = new TreeNode(item.Name);
                        break;
                    case ExtendedCryptonTree.DisplayType.NameID:
                        mynode = new TreeNode(
                            item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName) + " / " +
                            item.Name);
                        break;
                }
                // The icon index is the numeric NodeType value, so the order of the tree's image
                // list has to follow the NodeType enum.
                mynode.ImageIndex = (int)item.type;
                mynode.SelectedImageIndex = (int)item.type;
                mynode.Tag = item;
                tree.Nodes.Add(mynode);
                mynode.Expand();
            }
            else
            {
                addNodeToParent(item, item.getParentID, tree.Nodes[0]);
            }
        }

        #endregion

        #region onMy

        /// <summary>
        /// Checks only the direct children of Root, not deeper levels, and compares them by item
        /// ID. A root with no children gives false.
        /// </summary>
        private bool IsNodeInserted(TreeNode Root, Model.Obiekty.itemNode Node)
        {
            foreach (TreeNode pNode in Root.Nodes)
            {
                if ((pNode.Tag as Model.Obiekty.itemNode).getID == Node.getID)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
