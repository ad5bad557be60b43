/*
 * Merges one customer's tree of nodes and test results into another customer's data. The form
 * shows a source tree and a destination tree; each TreeView's Tag holds the IDataSource behind it,
 * and each TreeNode's Tag holds its itemNode. Trees are filled on worker threads by
 * LoadItemNodesToTree, which sends every change to the tree controls through Invoke. Data moves
 * three ways: dragging one source node onto the destination, checking several source nodes for the
 * multi import, or the auto import, which matches nodes by ShortName. Every import copies the node
 * records and then their tests, values, other tests and medical results, with fresh IDs and
 * updated foreign keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Model.Obiekty;
using Model.DostawcyDanych;
using System.Threading;
using Model.Pomocnicze;
using Controler;
using ComponentFactory.Krypton.Toolkit;
using Model.Obiekty.TestsStructure.DFPlus;
using Dranelor.basicComponents;
using System.Drawing;

namespace Dranelor.MainControls
{
    public partial class frmDataMerge : KryptonForm
    {
        /// <summary>
        /// Chooses which side GetCustomer picks a customer for; for Source, the choice also depends
        /// on rbtnLocalLocal.
        /// </summary>
        enum CurrentTree
        {
            Source = 0,
            Destination =1
        }
        /// <summary>
        /// Save point names for btnRollBack_Click, which rolls the destination data source back to
        /// the last entry in this list.
        /// </summary>
        List<String> SavePoints;
        /// <summary>
        /// Only the constructor that takes a Controler sets this. The Disposed handler,
        /// GetCustomer, LoadItemNodesToTree and the import handlers all dereference it, so those
        /// paths need a form built with that constructor.
        /// </summary>
        private Controler.Controler _controler;
        /// <summary>
        /// default constructor
        /// </summary>
        public frmDataMerge()
        {
            // Must run first, because every line below attaches handlers to controls that
            // InitializeComponent creates.
            InitializeComponent();
            // Only the source tree gets check boxes; its checked nodes are the input to
            // OnMultiImportButtonClick.
            treeSource.CheckBoxes = true;
            treeSource.AfterCheck += new TreeViewEventHandler(treeSource_AfterCheck);
            SavePoints = new List<string>();
            this.Disposed += frmDataMerge_Disposed;
            
            
            // Drags start only in the source tree. Both trees share treeSource_DragEnter, which
            // selects the node under the cursor and allows a Move.
            treeSource.ItemDrag += new ItemDragEventHandler(treeSource_ItemDrag);
            treeSource.DragEnter += new DragEventHandler(treeSource_DragEnter);

            // Only the destination accepts drops: DragOver tracks and expands the node under the
            // cursor, and DragDrop runs the import.
            treeDestination.AllowDrop = true;
            treeDestination.DragEnter += new DragEventHandler(treeSource_DragEnter);
            treeDestination.DragDrop += new DragEventHandler(treeDestination_DragDrop);
            treeDestination.DragOver += new DragEventHandler(treeDestination_DragOver);
            // Stays disabled until LoadItemNodesToTree finds an AccessMdb provider with a loaded
            // source tree.
            btnAutoImport.Enabled = false;
        }
        /// <summary>
        /// Source-tree nodes that carry an itemNode and are currently ticked, in the order they
        /// were ticked. It is cleared after every drop and every multi import.
        /// </summary>
        List<TreeNode> CheckedNodes = new List<TreeNode>();
        void treeSource_AfterCheck(object sender, TreeViewEventArgs e)
        {

            // Nodes without a Tag never enter the list. A checked node that is not yet listed is
            // added; a node that is already listed is removed.
            if (e.Node.Tag != null && e.Node.Checked && !CheckedNodes.Contains(e.Node))
            {
                CheckedNodes.Add(e.Node);
            }
            else if (e.Node.Tag != null && CheckedNodes.Contains(e.Node))
            {
                CheckedNodes.Remove(e.Node);
            }
        }
        /// <summary>
        /// Unticks every node in the collection, depth first, so the tree's ticks match
        /// CheckedNodes once that list has been emptied.
        /// </summary>
        void ClearCheckedNodesFromTree(TreeNodeCollection Collection)
        {
            if (Collection != null)
            {
                for (int i = 0; i < Collection.Count; i++)
                {
                    Collection[i].Checked = false;
                    if (Collection[i].Nodes != null)
                        ClearCheckedNodesFromTree(Collection[i].Nodes);
                }
            }
        }

        /// <summary>
        /// The drop position arrives in screen coordinates, so it is converted to client
        /// coordinates before the hit test. The hovered node becomes selected and, if it has
        /// children, expands so the user can drop deeper. The effect is set to Move even over empty
        /// space, because the drop handler falls back to the root node there.
        /// </summary>
        void treeDestination_DragOver(object sender, DragEventArgs e)
        {
            ExtendedCryptonTree tmp = (ExtendedCryptonTree)sender;
            Point p = tmp.PointToClient(new Point(e.X, e.Y));
            TreeViewHitTestInfo tInfo = tmp.HitTest(p);

            if (tInfo != null && tInfo.Node != null)
            {
                tmp.SelectedNode = tInfo.Node;
                if (tInfo.Node.Nodes.Count > 0)
                {
                    tInfo.Node.Expand();
                }
            }
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Imports a dragged source node into the destination at the drop point. Check state is
        /// reset afterwards, and the wait form shown here closes in the finally block.
        /// </summary>
        void treeDestination_DragDrop(object sender, DragEventArgs e)
        {
            frmWaitForm.ShowForm("", "", this);
            // The format string matches the TreeNode payload that treeSource_ItemDrag passes to
            // DoDragDrop.
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                try
                {
                    Point p = ((ExtendedCryptonTree)sender).PointToClient(new Point(e.X, e.Y));
                    TreeNode DestinationNode = ((ExtendedCryptonTree)sender).GetNodeAt(p);
                    // Dropping on empty space targets the first root node, which
                    // LoadItemNodesToTree makes the customer.
                    if (DestinationNode == null)
                    {
                        DestinationNode = treeDestination.Nodes[0];
                    }
                    TreeNode NewNode;
                    NewNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");

                    // An import happens only across trees, so a drop whose node comes from the
                    // destination tree itself changes nothing. It also needs Settings.AllowAdd to
                    // permit the dragged node's type under the target's type, or both nodes to be
                    // Customer. Example: dropping the source customer on the destination customer
                    // takes the Customer-to-Customer case, and ImportNodes then brings over only
                    // its children.
                    if (DestinationNode.TreeView != NewNode.TreeView &&
                        (Settings.AllowAdd((DestinationNode.Tag as itemNode).type, (NewNode.Tag as itemNode).type) ||
                        (DestinationNode.Tag as itemNode).type == (NewNode.Tag as itemNode).type &&
                        (NewNode.Tag as itemNode).type == itemNode.NodeType.Customer))
                    {
                        // Passing true makes ImportNodes bring the node's whole subtree along with
                        // the node.
                        ImportNodes(NewNode, DestinationNode, true);// impoertując customer importujemy tylko jego kontut

                    }
                    else if (!Settings.AllowAdd((DestinationNode.Tag as itemNode).type, (NewNode.Tag as itemNode).type))
                    {//w przypadku niedozwolonego przeniesienia kopiujemy do głównego
                        // When the type pair is not allowed, the target is changed to the
                        // destination root customer and the node is imported there instead of
                        // being refused.
                        DestinationNode = treeDestination.Nodes[0];
                        ImportNodes(NewNode, DestinationNode, true);
                    }

                    // Both steps together leave no ticked nodes behind, so the next multi import
                    // starts from an empty selection.
                    CheckedNodes.Clear();
                    ClearCheckedNodesFromTree(treeSource.Nodes);
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    frmWaitForm.CloseForm();
                }
            }
        }
        /// <summary>
        /// Reads every node from the destination tree's data source and returns those whose parent
        /// ID equals destNode1's ID. ImportNodes uses it to find a name clash at the drop target.
        /// </summary>
        List<itemNode> FindChild(itemNode destNode1)
        {
            List<itemNode> ret = new List<itemNode>();
            IDataSource treeSourceDataProvider = treeDestination.Tag as IDataSource;
            List<itemNode> nodes = treeSourceDataProvider.getAllNodes();
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].getParentID == destNode1.getID)
                {
                    ret.Add(nodes[i]);
                    FindChild(nodes[i]);
                }
            }
            return ret;
        }
        /// <summary>
        /// Reads every node from the source tree's data source and returns those whose parent ID
        /// equals destNode1's ID.
        /// </summary>
        List<itemNode> FindChildSource(itemNode destNode1)
        {
            List<itemNode> ret = new List<itemNode>();
            IDataSource treeSourceDataProvider = treeSource.Tag as IDataSource;
            List<itemNode> nodes = treeSourceDataProvider.getAllNodes();
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].getParentID == destNode1.getID)
                {
                    ret.Add(nodes[i]);
                    FindChild(nodes[i]);
                }
            }
            return ret;
        }
        /// <summary>
        /// Imports one dragged node in one of two modes. If the drop target or one of its children
        /// already has the same ShortName and the user answers Yes, the node's tests are merged
        /// into that existing node. Otherwise the node record is copied under the target. In both
        /// modes, ImportChilds adds the subtree through ImportNodeChilds.
        /// </summary>
        void ImportNodes(TreeNode NewNode, TreeNode DestinationNode, Boolean ImportChilds)
        {
            itemNode nodeImported = NewNode.Tag as itemNode;
            itemNode nodeDesctination = DestinationNode.Tag as itemNode;
            Boolean existInDestination = false;
            Boolean ImportNodeWithTest = false;            
            itemNode nodeExistInDestination=null ;
            // The target is added to its own children, so dropping a node named "A" onto a node
            // named "A" also counts as a clash. If several candidates match, the last one in the
            // list is kept.
            List<itemNode> childs = FindChild(nodeDesctination);
            childs.Add(nodeDesctination);
            for (int i = 0; i < childs.Count; i++)
            {
                if (childs[i].ShortName == nodeImported.ShortName)
                {
                    existInDestination = true;
                    nodeExistInDestination = childs[i];
                }
            }
            if (existInDestination)
            {
                // Answering No, like finding no clash at all, leads to a plain copy that adds a
                // new node.
                DialogResult res = MessageBox.Show("Scalac", "Scalac", MessageBoxButtons.YesNo);
                if (res == DialogResult.No)
                {
                    ImportNodeWithTest = false;
                }
                else
                {
                    ImportNodeWithTest = true;
                }
            }
            
            if (!ImportNodeWithTest)
            {
                // Layout and painting are paused on both trees during the bulk change, and
                // LabelEdit is switched on; all of these are restored in the reverse steps at the
                // end of this branch.
                DestinationNode.TreeView.SuspendLayout();
                NewNode.TreeView.SuspendLayout();
                DestinationNode.TreeView.LabelEdit = true;
                NewNode.TreeView.LabelEdit = true;
                DestinationNode.TreeView.BeginUpdate();
                NewNode.TreeView.BeginUpdate();
                IDataSource source = treeSource.Tag as IDataSource;
                IDataSource destination = treeDestination.Tag as IDataSource;
                itemNode newNodeItem = NewNode.Tag as itemNode;
                
                // A dragged Customer is never copied as a node. Only its children are imported,
                // directly under the drop target's itemNode.
                if ((NewNode.Tag as itemNode).type == itemNode.NodeType.Customer & ImportChilds)
                {

                    ImportNodeChilds(NewNode, DestinationNode.Tag as itemNode);
                }
                else
                {
                    // The clone is added under the drop target so that the destination tree shows
                    // the new node straight away.
                    TreeNode newNode = (TreeNode)NewNode.Clone();
                    DestinationNode.Nodes.Add(newNode);

                    // Tests are read from the source before the node's parent and customer fields
                    // are rewritten below.
                    List<Test> tests = source.getTestForNode((itemNode)NewNode.Tag);

                    itemNode newNodeValue = ((itemNode)newNode.Tag);
                    // The copy is re-parented under the drop target, and its customer field takes
                    // the ID of the destination root customer. It is then inserted, and the tests
                    // below use getID as it stands after the insert.
                    newNodeValue.updateValue(itemNode.TREEFILED.TRE_ParentID, ((itemNode)DestinationNode.Tag).getID, true);
                    newNodeValue.ParentNode = (itemNode)DestinationNode.Tag;
                    newNodeValue.updateValue(itemNode.TREEFILED.TRE_CUSTOMERID, (treeDestination.Nodes[0].Tag as itemNode).getID, true);
                    destination.addNewItemNode(newNodeValue);
                    newNodeItem = newNodeValue;
                    if (tests != null)
                    {

                        for (int i = 0; i < tests.Count; i++)
                        {
                            // Values, other tests and medical results are read with the test's
                            // source IDs before addTest. After addTest, tests[i].ID is what links
                            // the copies, so this reading order must stay.
                            List<TestPrototype> values = source.getAsociatedTests(tests[i]);
                            List<OtherTest> otherTests = source.GetOtherTestForNode(newNodeValue, tests[i]);
                            List<MedicalTest> documentedTests = source.ReterviveMedicalResults(tests[i]);
                            tests[i].treID = newNodeValue.getID;
                            destination.addTest(tests[i]);

                            if (values != null && values.Count > 0)
                            {
                                for (int ct = 0; ct < values.Count; ct++)
                                {
                                    // Each value is linked to the new test, its ID is set to 0,
                                    // and a TestDate of DateTime.MinValue is replaced by the
                                    // test's Date; any other date is kept as it is.
                                    values[ct].TESTID = tests[i].ID;
                                    values[ct].ID = 0;
                                    values[ct].TestDate = values[ct].TestDate == DateTime.MinValue ? tests[i].Date : values[ct].TestDate;
                                    // Non-BLOB values are stored through addValue. BLOB values go
                                    // through addValueBinary with their file info and the test ID.
                                    if (values[ct].TestType != Settings.TestType.BLOB)
                                        destination.addValue(values[ct]);
                                    else if (values[ct].TestType == Settings.TestType.BLOB)
                                    {
                                        ((ValueBinary)values[ct]).fileInfo.blob = source.blobFromDB(values[ct].ID);
                                        destination.addValueBinary(((ValueBinary)values[ct]).fileInfo, tests[i].ID);
                                    }

                                }
                            }
                            if (otherTests != null)
                            {
                                for (int j = 0; j < otherTests.Count; j++)
                                {
                                    // Other tests get ID 0, and their Date is overwritten with the
                                    // parent test's Date whatever it was before.
                                    otherTests[j].ID = 0;
                                    otherTests[j].Date = tests[i].Date;
                                    destination.AddOtherTest(tests[i], otherTests[j]);
                                }
                            }
                            if (documentedTests != null)
                            {
                                for (int dt = 0; dt < documentedTests.Count; dt++)
                                {
                                    // Medical results get ID 0 and are linked to the test through
                                    // TestTableID.
                                    documentedTests[dt].ID = 0;
                                    documentedTests[dt].TestTableID = tests[i].ID;
                                    destination.AddMedicalResults(tests[i], documentedTests[dt]);
                                }
                            }
                        }
                    }
                    // Children are imported under the new node's itemNode, not under the original
                    // drop target.
                    if (ImportChilds)
                    {
                        ImportNodeChilds(NewNode, newNodeValue);
                    }
                }
                if (newNodeItem != null)
                {
                    // Appends, under the dragged tree node, one tree node for each child that the
                    // destination reports for newNodeItem, recursively.
                    UpdateTreeWithChilds(NewNode, newNodeItem, destination);
                }

                NewNode.Expand();

                treeDestination.SelectedNode = NewNode;
                // Undoes the suspend, LabelEdit and BeginUpdate steps from the start of this
                // branch, on both trees.
                DestinationNode.TreeView.ResumeLayout();
                NewNode.TreeView.ResumeLayout();
                DestinationNode.TreeView.LabelEdit = false;
                NewNode.TreeView.LabelEdit = false;
                DestinationNode.TreeView.EndUpdate();
                NewNode.TreeView.EndUpdate();
            }
            else
            {//jeśli node istnieje w docelowej bazie importujemy wyniki 
                // Merge mode: no node record is written. The dragged node's tests, with their
                // values, other tests and medical results, are attached to the existing node found
                // by ShortName.
                IDataSource source = treeSource.Tag as IDataSource;
                IDataSource destination = treeDestination.Tag as IDataSource;
                itemNode newNodeItem = NewNode.Tag as itemNode;
                List<Test> tests = source.getTestForNode((itemNode)NewNode.Tag);
                if(tests!=null)
                for (int i = 0; i < tests.Count; i++)
                {
                    List<TestPrototype> values = source.getAsociatedTests(tests[i]);
                    List<OtherTest> otherTests = source.GetOtherTestForNode(nodeExistInDestination, tests[i]);
                    List<MedicalTest> documentedTests = source.ReterviveMedicalResults(tests[i]);
                    // The test is moved onto the existing destination node before it is added.
                    tests[i].treID = nodeExistInDestination.getID;
                    destination.addTest(tests[i]);

                    if (values != null && values.Count > 0)
                    {
                        for (int v = 0; v < values.Count; v++)
                        {
                            values[v].TESTID = tests[i].ID;                            
                            values[v].ID = 0;

                            values[v].TestDate = values[v].TestDate == DateTime.MinValue ? tests[i].Date : values[v].TestDate;
                            if (values[v].TestType != Settings.TestType.BLOB)
                                destination.addValue(values[v]);
                            else if (values[v].TestType == Settings.TestType.BLOB)
                            {
                                ((ValueBinary)values[v]).fileInfo.blob = source.blobFromDB(values[v].ID);
                                destination.addValueBinary(((ValueBinary)values[v]).fileInfo, tests[i].ID);
                            }

                        }
                    }
                    if (otherTests != null)
                    {
                        for (int j = 0; j < otherTests.Count; j++)
                        {
                            otherTests[j].ID = 0;
                            otherTests[j].Date = tests[i].Date;
                            destination.AddOtherTest(tests[i], otherTests[j]);
                        }
                    }
                    if (documentedTests != null)
                    {
                        for (int dt = 0; dt < documentedTests.Count; dt++)
                        {
                            documentedTests[dt].ID = 0;
                            documentedTests[dt].TestTableID = tests[i].ID;
                            destination.AddMedicalResults(tests[i], documentedTests[dt]);
                        }
                    }
                }
                if (ImportChilds)
                {
                    // Children are resolved under the existing node, so a merged parent keeps its
                    // matching children merged as well.
                    ImportNodeChilds(NewNode, nodeExistInDestination);
                }
            }
        }
        /// <summary>
        /// dodaje rekurencyjnie do drzewa węzły potomne odczytane ze źródła danych
        /// </summary>
        void UpdateTreeWithChilds(TreeNode Root, itemNode parent, IDataSource context)
        {
            // Works depth first: each child is labelled "Name | ShortName" and added before its
            // own children. The icon index is the node type cast to int, so type 2 uses nodeIcons
            // entry 2; the image list order has to follow the type values.
            List<itemNode> childs = context.getChildNodes(parent);
            if (childs != null && childs.Count > 0)
            {
                foreach (itemNode child in childs)
                {
                    TreeNode newNode = new TreeNode(child.Name + " | " + child.ShortName);
                    newNode.Tag = child;
                    newNode.SelectedImageIndex = (int)child.type;
                    newNode.ImageIndex = (int)child.type;
                    Root.Nodes.Add(newNode);
                    UpdateTreeWithChilds(newNode, child, context);
                }
            }
        }
        /// <summary>
        /// Walks the direct tree children of SourceNode. For each, it searches the destination for
        /// a node with the same ShortName: on a hit, the first match is reused; otherwise the
        /// source itemNode is re-parented under NewNode and inserted. Tests are then copied onto
        /// the resolved node, and the method recurses with that node as the new parent.
        /// </summary>
        void ImportNodeChilds(TreeNode SourceNode, itemNode NewNode)
        {
            IDataSource destination = treeDestination.Tag as IDataSource;
            IDataSource source = treeSource.Tag as IDataSource;
            for (int i = 0; i < SourceNode.Nodes.Count; i++)
            {
                itemNode node = (itemNode)SourceNode.Nodes[i].Tag;

                List<Test> tests = source.getTestForNode(node);

                Dictionary<SearchSettings.searchOption, Object> srch = new Dictionary<SearchSettings.searchOption, object>();
                // The search key is the byID option, but the value passed is the node's ShortName,
                // so matching is done by short name.
                srch.Add(SearchSettings.searchOption.byID, node.ShortName);
                SearchSettings settings = new SearchSettings(srch);

                List<itemNode> testt = destination.search(settings);
                if (testt != null && testt.Count > 0)
                {
                    // The existing destination node takes the source node's place, so tests and
                    // grandchildren go under the record that is already there.
                    node = testt[0];
                }
                else
                {

                    // The source itemNode object itself is given the new parent and customer
                    // before it is inserted into the destination.
                    node.ParentNode = NewNode;
                    node.updateValue(itemNode.TREEFILED.TRE_ParentID, NewNode.getID, true);
                    node.updateValue(itemNode.TREEFILED.TRE_CUSTOMERID, (treeDestination.Nodes[0].Tag as itemNode).getID, true);
                    destination.addNewItemNode(node);
                }
                if (tests != null)
                {
                    for (int j = 0; j < tests.Count; j++)
                    {
                        List<TestPrototype> values = source.getAsociatedTests(tests[j]);
                        List<OtherTest> otherTests = source.GetOtherTestForNode(node, tests[j]);
                        List<MedicalTest> documentedTests = source.ReterviveMedicalResults(tests[j]);
                        // Same copying rules as in ImportNodes: children are read with source IDs
                        // first, then linked to the test ID after addTest.
                        tests[j].treID = node.getID;
                        destination.addTest(tests[j]);
                        for (int x = 0; x < values.Count; x++)
                        {
                            values[x].TESTID = tests[j].ID;
                            values[x].ID = 0;
                            // A value dated DateTime.MinValue takes the test date; BLOB values
                            // take the binary path, all others go through addValue.
                            values[x].TestDate = values[x].TestDate == DateTime.MinValue ? tests[j].Date : values[x].TestDate;
                            if (values[x].TestType != Settings.TestType.BLOB)
                                destination.addValue(values[x]);
                            else if (values[x].TestType == Settings.TestType.BLOB)
                            {
                                ((ValueBinary)values[x]).fileInfo.blob = source.blobFromDB(values[x].ID);
                                destination.addValueBinary(((ValueBinary)values[x]).fileInfo, tests[j].ID);
                            }

                        }
                        if (otherTests != null)
                        {
                            for (int x = 0; x < otherTests.Count; x++)
                            {
                                otherTests[x].ID = 0;
                                otherTests[x].Date = tests[j].Date;
                                destination.AddOtherTest(tests[j], otherTests[x]);
                            }
                        }
                        if (documentedTests != null)
                        {
                            for (int b = 0; b < documentedTests.Count; b++)
                            {
                                documentedTests[b].ID = 0;
                                documentedTests[b].TestTableID = tests[j].ID;
                                destination.AddMedicalResults(tests[j], documentedTests[b]);
                            }
                        }
                    }
                }
                // Recursion happens only for tree nodes that have children. The parent passed down
                // is the resolved node, whether it was found or newly inserted.
                if (SourceNode.Nodes[i].Nodes.Count > 0)
                    ImportNodeChilds(SourceNode.Nodes[i], node);
            }
        }

        /// <summary>
        /// Shared by both trees. It selects the node under the cursor and always offers Move; what
        /// the drop actually does is decided in treeDestination_DragDrop.
        /// </summary>
        void treeSource_DragEnter(object sender, DragEventArgs e)
        {
            ExtendedCryptonTree tmp = (ExtendedCryptonTree)sender;
            Point p = tmp.PointToClient(new Point(e.X, e.Y));
            TreeViewHitTestInfo tInfo = tmp.HitTest(p);

            if (tInfo != null && tInfo.Node != null)
            {
                tmp.SelectedNode = tInfo.Node;
            }
            e.Effect = DragDropEffects.Move;
        }

        void treeSource_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only nodes that carry an itemNode can be dragged, because the drop handler reads
            // itemNode.type from both ends.
            if (((TreeNode)e.Item).Tag != null)
            {
                // Set the drag node and initiate the DragDrop
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }
        /// <summary>
        /// constructor based on windows controler
        /// </summary>
        public frmDataMerge(Controler.Controler controler)
            : this()
        {
            // Language strings are applied to the controls under this form's Name before the tree
            // is loaded.
            _controler = controler;
            _controler.LoadLang(this.Controls, true, this.Name);
            
            rbtnLocalExternal.Enabled = true;
            rbtnLocalExternal.Enabled = true;

            // The current customer is read on the UI thread and captured, so the worker only
            // touches the tree through LoadItemNodesToTree's Invoke calls.
            itemNode tmp = _controler.CurrentCustomer;
            Thread destinationThread = new Thread(() =>
            {


                LoadItemNodesToTree(tmp, treeDestination);
                frmWaitForm.CloseForm();

            });
            destinationThread.Start();
        }

        void frmDataMerge_Disposed(object sender, EventArgs e)
        {
            // Only SQL providers are closed here; for other provider types, the data sources in
            // the trees' Tags are left as they are.
            if (treeSource.Tag != null && _controler.providerType == Model.ProgramData.DataProviderType.SQL)
            {
                (treeSource.Tag as IDataSource).Close();
            }
            if (treeDestination.Tag != null && _controler.providerType == Model.ProgramData.DataProviderType.SQL)
            {
                (treeDestination.Tag as IDataSource).Close();
            }
            treeDestination.Tag = null;
            treeDestination.Tag = null;
            _controler = null;
        }

        /// <summary>
        /// For Source with rbtnLocalLocal checked, the user chooses from the customers in local
        /// resources, and the result is null when there are none. In every other case a customer is
        /// picked through frmChangeCustomer and, if one is chosen, bound to the controller's
        /// DataSource.
        /// </summary>
        private itemNode GetCustomer(CurrentTree treeType)
        {
            if (treeType == CurrentTree.Source && rbtnLocalLocal.Checked)
            {
                List<itemNode> localCustomers = _controler.GetCustomersFromLocalResources();
                if (localCustomers != null && localCustomers.Count > 0)
                    return frmChangeCustomer.showWindow((KryptonForm)this, _controler, localCustomers);
                else
                    return null;
            }
            else if (treeType == CurrentTree.Source)
            {
                itemNode cst = frmChangeCustomer.showWindow(this, _controler);

                if (cst != null)
                    cst.setDataSource(_controler.DataSource);

                return cst;
            }
            else if (treeType == CurrentTree.Destination)
            {
                itemNode cst = frmChangeCustomer.showWindow(this, _controler);

                if (cst != null)
                    cst.setDataSource(_controler.DataSource);

                return cst;
            }
            return null;
        }

        private void btnSelectCustomerFrom_Click(object sender, EventArgs e)
        {
            // The previous source provider is closed and disposed before a new customer is picked.
            IDataSource oldDataSource = treeSource.Tag as IDataSource;
            if (oldDataSource != null)
            {
                oldDataSource.Close();
                oldDataSource.Dispose();
            }

            // If the result is null, LoadItemNodesToTree only clears the source tree.
            itemNode sourceCustomer = GetCustomer(CurrentTree.Source);

            frmWaitForm.ShowForm("", "", this);
            Thread soucreThread = new Thread(() =>
            {
                LoadItemNodesToTree(sourceCustomer, treeSource);
                frmWaitForm.CloseForm();

            });
            soucreThread.Start();
        }

        private void btnSelectCustomerTo_Click(object sender, EventArgs e)
        {
            // The destination always reloads the controller's current customer; no dialog is
            // shown.
            itemNode destinationCustomer = _controler.CurrentCustomer;

            Thread destinationThread = new Thread(() =>
                    {
                        LoadItemNodesToTree(destinationCustomer, treeDestination);
                        frmWaitForm.CloseForm();

                    });
            destinationThread.Start();
        }

        /// <summary>
        /// Can run on a worker thread: every change to the tree controls goes through Invoke when
        /// needed, while the data source calls run on the calling thread. A null customer leaves
        /// the tree empty. Otherwise the provider is opened if it is not open, stored in tree.Tag,
        /// and the customer becomes the only root node.
        /// </summary>
        private void LoadItemNodesToTree(itemNode customer, ExtendedCryptonTree tree)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    tree.Nodes.Clear();
                });
            }
            else
            {
                tree.Nodes.Clear();
            }


            if (customer != null)
            {
                IDataSource source = customer.nodeProvider;
                if (source != null && !(source.ConnState == ConnectionState.Open))
                    source.Open();

                tree.Tag = source;

                TreeNode t_node = null;
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                        t_node = InsertCustomerToTree(customer, tree);
                    });
                }
                else
                {
                    t_node = InsertCustomerToTree(customer, tree);
                }

                // Entry 0 of getAllNodes is skipped; the customer root inserted above stands in
                // its place.
                List<itemNode> nodes = source.getAllNodes();

                if (nodes != null && nodes.Count > 1)
                {
                    #region drzewo
                    // Each node goes under the tree node whose ID equals its parent ID, and a node
                    // whose parent is not in the tree yet is dropped. Example: for [C, A(parent
                    // C), B(parent A)], A goes under C and B under A; if B came before A, B would
                    // be left out.
                    for (int i = 1; i < nodes.Count; i++)
                    {
                        itemNode node = nodes[i];
                        AddNodeToTree(node, tree);

                    }
                    if (this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            t_node.Expand();
                        });
                    }
                    else
                    {
                        t_node.Expand();
                    }
                    #endregion drzewo
                }
                // Auto import is enabled only for the AccessMdb provider, and only after the
                // source tree has a data source, whichever tree is being loaded.
                if (_controler.providerType== Model.ProgramData.DataProviderType.AccessMdb  && treeSource.Tag !=null)
                {//przy pojedynczej bazie możemy próbować automatycznie zaimportować niektóre dane
                    if (this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            btnAutoImport.Enabled = true;
                        });
                    }
                    else
                    {
                        btnAutoImport.Enabled = true;
                    }
                }
            }
        }
        /// <summary>
        /// Adds a root node labelled "Name | ShortName", with the node's type as both the normal
        /// and the selected icon index.
        /// </summary>
        private static TreeNode InsertCustomerToTree(itemNode node, ExtendedCryptonTree tree)
        {
            TreeNode inserted = new TreeNode(node.Name + " | " + node.ShortName);
            inserted.Tag = node;
            tree.Nodes.Add(inserted);
            inserted.SelectedImageIndex = (int)node.type;
            inserted.ImageIndex = (int)node.type;
            return inserted;
        }

        /// <summary>
        /// Same as InsertCustomerToTree, but adds the node under Root instead of at tree level.
        /// </summary>
        private static TreeNode InsertNodeToTree(itemNode node, TreeNode Root)
        {
            TreeNode inserted = new TreeNode(node.Name + " | " + node.ShortName);
            inserted.Tag = node;
            Root.Nodes.Add(inserted);
            inserted.SelectedImageIndex = (int)node.type;
            inserted.ImageIndex = (int)node.type;
            return inserted;
        }

        /// <summary>
        /// Searches the tree depth first, pre-order, and returns the first node whose itemNode ID
        /// equals node's parent ID, or null. Nodes without a Tag are not matched, but their
        /// children are still searched.
        /// </summary>
        private TreeNode FindNodeByTag(itemNode node, TreeNodeCollection colection)
        {
            for (int i = 0; i < colection.Count; i++)
            {
                if (colection[i].Tag != null && (((itemNode)colection[i].Tag).getID) == node.getParentID)
                {
                    return colection[i];
                }
                else
                {
                    if (colection[i].Nodes != null && colection[i].Nodes.Count > 0)
                    {
                        TreeNode tmp = FindNodeByTag(node, colection[i].Nodes);
                        if (tmp != null) return tmp;
                    }
                }
            }
            return null;
        }

        private void AddNodeToTree(itemNode node, ExtendedCryptonTree tree)
        {
            // The parent is found before any Invoke, so the search runs on the calling thread and
            // only the insert runs on the UI thread.
            TreeNode treeNode = FindNodeByTag(node, tree.Nodes);
            TreeNode t_node = null;
            if (this.InvokeRequired && treeNode != null)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    t_node = InsertNodeToTree(node, treeNode);
                });
            }
            else if (treeNode != null)
            {
                t_node = InsertNodeToTree(node, treeNode);
            }
        }

        /// <summary>
        /// Rolls the destination data source back to the most recent save point and then reloads
        /// the destination tree from its root customer, all on the UI thread. With no save points,
        /// or no destination data source, the button is disabled.
        /// </summary>
        private void btnRollBack_Click(object sender, EventArgs e)
        {
            if (SavePoints.Count > 0 && treeDestination.Tag is IDataSource)
            {
                string savePoint = SavePoints[SavePoints.Count - 1];
                (treeDestination.Tag as IDataSource).RollBackToSavePoint(savePoint);

                LoadItemNodesToTree(treeDestination.Nodes[0].Tag as itemNode, treeDestination);
                if (SavePoints.Count < 1) btnRollBack.Enabled = false;
            }
            else
            {
                btnRollBack.Enabled = false;
            }
        }


        /// <summary>
        /// Compares the source data source's customer with each customer from the controller by
        /// lower-cased ShortName, so "ABC" matches "abc". Every match starts a separate
        /// BeginImport; if none matches, a localized message is shown.
        /// </summary>
        private void btnAutoImport_Click(object sender, EventArgs e)
        {
            if (treeSource.Tag != null)
            {
                IDataSource source = treeSource.Tag as IDataSource;
                IDataSource destination = _controler.DataSource;
                List<itemNode> customers = _controler.getCustomerList();
                itemNode SourceCustomer = source.getCustomer();
                Boolean exist = false;
                foreach (itemNode DestinationCustomer in customers)
                {
                    if (DestinationCustomer.ShortName.ToLower() == SourceCustomer.ShortName.ToLower())
                    {
                        exist = true;
                        BeginImport(source, destination, DestinationCustomer, SourceCustomer);//rozpoczynamy import
                    }
                }
                if (!exist)
                {
                    KryptonMessageBox.Show(this, _controler.readString("Dialogs", "AutoImportFails", "No customer with the same short name was found."), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        /// <summary>
        /// Runs the whole import on a worker thread while the wait form is shown. Each source node
        /// from index 1 on is placed in the first of four ways that applies: an existing node with
        /// the same ShortName gets its tests; or a copy goes under a destination node matching its
        /// source parent's ShortName; or it goes under the Import container already created in this
        /// run; or that container is created first.
        /// </summary>
        void BeginImport(IDataSource source, IDataSource destination, itemNode DestinationCustomer, itemNode SourceCustomer)
        {
            frmWaitForm.ShowForm("", "", this);
            // The destination customer is bound to the destination data source before the worker
            // starts.
            DestinationCustomer.setDataSource(destination);
            Thread importThread = new Thread(() =>
                {
                    List<itemNode> nodes = source.getAllNodes();
                    itemNode parent = null;
                    itemNode ImportNode = null;
                    for (int i = 1; i < nodes.Count; i++)
                    {

                        itemNode node = nodes[i];

                        Dictionary<SearchSettings.searchOption, Object> srch = new Dictionary<SearchSettings.searchOption, object>();
                        srch.Add(SearchSettings.searchOption.byID, node.ShortName);
                        SearchSettings settings = new SearchSettings(srch);

                        List<itemNode> testt = destination.search(settings);
                        if (testt != null && testt.Count > 0)
                        {
                            itemNode nodeA = testt[0];
                            // The existing node is given the destination customer's ID, and the
                            // source node's tests are copied onto it.
                            nodeA.updateValue(itemNode.TREEFILED.TRE_CUSTOMERID, DestinationCustomer.getID, true);
                            ImportTests(source, destination, node, nodeA);
                        }
                        else
                            if ((parent = ParentAvailable(node, source, destination)) != null)
                            {
                                // The new node is built from the source node's values, with parent
                                // and customer set before it is inserted; tests are attached after
                                // the insert.
                                itemNode NewChildNode = new itemNode(node.NodeValues);
                                NewChildNode.updateValue(itemNode.TREEFILED.TRE_ParentID, parent.getID, true);
                                NewChildNode.updateValue(itemNode.TREEFILED.TRE_CUSTOMERID, DestinationCustomer.getID, true);
                                destination.addNewItemNode(NewChildNode);
                                ImportTests(source, destination, node, NewChildNode);
                            }
                            else
                                if (ImportNode != null)
                                {
                                    itemNode NewChildNode = new itemNode(node.NodeValues);
                                    NewChildNode.updateValue(itemNode.TREEFILED.TRE_CUSTOMERID, DestinationCustomer.getID, true);
                                    NewChildNode.updateValue(itemNode.TREEFILED.TRE_ParentID, ImportNode.getID, true);
                                    destination.addNewItemNode(NewChildNode);
                                    ImportTests(source, destination, node, NewChildNode);
                                }
                                else
                                {
                                    // The container is created at most once per run and held in
                                    // ImportNode, so every later node without a matching parent
                                    // goes under the same container. Its Name and ShortName are
                                    // both "Import" followed by the current short date.
                                    Dictionary<string, object> importValues = new Dictionary<string, object>();
                                    importValues.Add(itemNode.TREEFILED.TRE_Name.ToString(), "Import" + DateTime.Now.ToShortDateString());
                                    importValues.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), "Import" + DateTime.Now.ToShortDateString());
                                    importValues.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), 4);
                                    importValues.Add(itemNode.TREEFILED.TRE_AUTOMAILER.ToString(), 0);
                                    ImportNode = new itemNode(importValues);
                                    // The container sits directly under the destination customer
                                    // and is inserted before its first child, because that child's
                                    // parent ID is read from ImportNode.getID.
                                    ImportNode.updateValue(itemNode.TREEFILED.TRE_ParentID, DestinationCustomer.getID, true);
                                    

                                    ImportNode.updateValue(itemNode.TREEFILED.TRE_CUSTOMERID, DestinationCustomer.getID, true);

                                    destination.addNewItemNode(ImportNode);

                                    itemNode NewChildNode = new itemNode(node.NodeValues);
                                    NewChildNode.updateValue(itemNode.TREEFILED.TRE_ParentID, ImportNode.getID, true);
                                    NewChildNode.updateValue(itemNode.TREEFILED.TRE_CUSTOMERID, DestinationCustomer.getID, true);
                                    destination.addNewItemNode(NewChildNode);
                                    ImportTests(source, destination, node, NewChildNode);
                                }
                    }
                    // BeginInvoke moves the wait form closing and the destination reload back onto
                    // the UI thread once every node has been processed.
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        frmWaitForm.CloseForm();
                        LoadItemNodesToTree(DestinationCustomer, treeDestination);
                    });
                });
            importThread.Start();
        }
        /// <summary>
        /// Copies every test of oldNode onto destinationNode. Values, other tests and medical
        /// results get ID 0 and are linked to the test's ID after addTest; a value dated
        /// DateTime.MinValue takes the test date; BLOB values go through addValueBinary.
        /// </summary>
        void ImportTests(IDataSource source, IDataSource destination, itemNode oldNode, itemNode destinationNode)
        {
            List<Test> tests = source.getTestForNode(oldNode);
            if (tests != null)
            {
                for (int i = 0; i < tests.Count; i++)
                {
                    List<TestPrototype> values = source.getAsociatedTests(tests[i]);
                    List<OtherTest> otherTests = source.GetOtherTestForNode(oldNode, tests[i]);
                    List<MedicalTest> documentedTests = source.ReterviveMedicalResults(tests[i]);
                    tests[i].treID = destinationNode.getID;
                    destination.addTest(tests[i]);
                    if (values != null)
                    {
                        for (int x = 0; x < values.Count; x++)
                        {
                            values[x].TESTID = tests[i].ID;
                            values[x].ID = 0;
                            values[x].TestDate = values[x].TestDate == DateTime.MinValue ? tests[i].Date : values[x].TestDate;
                            if (values[x].TestType != Settings.TestType.BLOB)
                                destination.addValue(values[x]);
                            else if (values[x].TestType == Settings.TestType.BLOB)
                            {
                                ((ValueBinary)values[x]).fileInfo.blob = source.blobFromDB(values[x].ID);
                                destination.addValueBinary(((ValueBinary)values[x]).fileInfo, tests[i].ID);
                            }

                        }
                    }
                    if (otherTests != null)
                    {
                        for (int x = 0; x < otherTests.Count; x++)
                        {
                            otherTests[x].ID = 0;
                            otherTests[x].Date = tests[i].Date;
                            destination.AddOtherTest(tests[i], otherTests[x]);
                        }
                    }
                    if (documentedTests != null)
                    {
                        for (int x = 0; x < documentedTests.Count; x++)
                        {
                            documentedTests[x].ID = 0;
                            documentedTests[x].TestTableID = tests[i].ID;
                            destination.AddMedicalResults(tests[i], documentedTests[x]);
                        }
                    }
                }
            }
        }

        itemNode ParentAvailable(itemNode node, IDataSource source, IDataSource destination)
        {
            // Looks up the source node's parent by ID, then searches the destination for that
            // parent's ShortName. Returns the first match, or null when there is none.
            itemNode parentNodeInSource = source.getNodeById(node.getParentID);
            Dictionary<SearchSettings.searchOption, Object> srch = new Dictionary<SearchSettings.searchOption, object>();
            srch.Add(SearchSettings.searchOption.byID, parentNodeInSource.ShortName);
            SearchSettings settings = new SearchSettings(srch);

            List<itemNode> testt = destination.search(settings);
            if (testt != null && testt.Count > 0)
            {
                return testt[0];
            }
            else
                return null;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Moves the ticked source nodes under the selected destination node. Both ParentID and
        /// CUSTOMERID of each node are set to the selected node's ID, and the node is saved through
        /// the destination's updateItemNode. Ticks are then cleared in both trees, and both trees
        /// are reloaded on the UI thread.
        /// </summary>
        private void OnMultiImportButtonClick(object sender, EventArgs e)
        {
            if (CheckedNodes != null && CheckedNodes.Count > 0 && treeDestination.SelectedNode != null)
            {

                var DestinationCustomerBefor = treeDestination.Nodes[0].Tag as itemNode;

                var SourceCustomerBefor = treeSource.Nodes[0].Tag as itemNode;

                // Refused when both root customers have the same ID, so that nodes are not moved
                // within one customer.
                if (!(DestinationCustomerBefor.getID == SourceCustomerBefor.getID))
                {
                    var DestinationCustomer = treeDestination.Nodes[0].Tag as itemNode;
                    var SourceCustomer = treeSource.Nodes[0].Tag as itemNode;
                    var dstNode = treeDestination.SelectedNode;
                    IDataSource destination = treeDestination.Tag as IDataSource;


                    for (int i = 0; i < CheckedNodes.Count; i++)
                    {
                        itemNode sourceItemNode = CheckedNodes[i].Tag as itemNode;
                        itemNode dItemNode = dstNode.Tag as itemNode;

                        sourceItemNode.updateValue(itemNode.TREEFILED.TRE_ParentID, dItemNode.getID, true);
                        sourceItemNode.updateValue(itemNode.TREEFILED.TRE_CUSTOMERID, dItemNode.getID, true);
                        destination.updateItemNode(sourceItemNode);

                    }
                    CheckedNodes.Clear();
                    ClearCheckedNodesFromTree(treeSource.Nodes);

                    ClearCheckedNodesFromTree(treeDestination.Nodes);

                    LoadItemNodesToTree(DestinationCustomer, treeDestination);
                    LoadItemNodesToTree(SourceCustomer, treeSource);
                }
                else
                {
                    KryptonMessageBox.Show("Choose diffrent element");
                }
            }
            else
            {
                // The prompt appears only when no destination node is selected; with a selection
                // but nothing ticked, the click does nothing.
                if (treeDestination.SelectedNode == null)
                    KryptonMessageBox.Show(
                        this
                        , _controler.readString("frmConfigWizard", "lblselectDir", "Select destination first")
                        , ""
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Asterisk);
            }
        }
    }
}
