/*
 * Part of the main user control: it handles the node tree, the details panel for the selected
 * node, and the test graph. The tree holds itemNode objects in each TreeNode's Tag. Selecting a
 * node passes it to _controler, which then drives the details view, the gallery and the graph.
 * Dragging a node onto another node asks for confirmation, rewrites the parent ID, saves through
 * _controler and moves the tree branch. Node views report edits and deletions back through events,
 * and the handlers re-sort, relabel or remove tree nodes. The graph data is rebuilt from every
 * test in overallTestGrid1, and the context menus then show only the test types that data
 * contains.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.Generic;
using Model.Obiekty;
using ComponentFactory.Krypton.Toolkit;
using System.Drawing.Imaging;
using System.Drawing;
using Controler;
using Model.DostawcyDanych;
using ZedGraph;
using Dranelor.basicComponents;
using Dranelor.MainControls.Tests;
using Dranelor.MainControls.NodeViews;
using Model;
using ComponentFactory.Krypton.Ribbon;
using System.Drawing.Printing;
using Dranelor.Printing;
namespace Dranelor.MainControls
{
    public partial class BaseControl : UserControl
    {        
        #region trees

        /// <summary>
        /// Depth-first search from startNode for the node whose itemNode ID equals parent_id; the
        /// new child is attached to the first match and the search stops. It returns true once the
        /// parent is found, even when the item is already a child and nothing is added. It returns
        /// false only when no node in the branch matches, so the caller can try other roots.
        /// </summary>
        private bool addNodeToParent(itemNode item, long parent_id, TreeNode startNode)
        {
            // Every TreeNode reached here must carry an itemNode in Tag; the cast throws on any
            // other object.
            itemNode managed=(itemNode)startNode.Tag;
            if (managed.getID == parent_id)
            {
                // Returning true here ends the whole search, so the existing child is kept and no
                // duplicate TreeNode is created.
                if (IsNodeInserted(startNode, item)) return true; //we do not allow addid one item two times
                TreeNode newNode=null;
                // The label follows the tree's current display mode: short name, full name, or
                // short name and name joined by " / ".
                switch (tree.displayType)
                {
                    case ExtendedCryptonTree.DisplayType.ID:
                        newNode = new TreeNode(item.ShortName);
                         break; 
                    case ExtendedCryptonTree.DisplayType.Name:
                        newNode = new TreeNode(item.Name);
                         break; 
                    case ExtendedCryptonTree.DisplayType.NameID:
                         newNode = new TreeNode(item.getTextValue(itemNode.TREEFILED.TRE_ShortName) + " / " + item.Name);                        
                         break;
                }                              
                              
                // The node type's enum value is used directly as the image index, so the tree's
                // image list must follow the NodeType order.
                newNode.ImageIndex = (int)item.type;
                newNode.SelectedImageIndex = (int)item.type;                
                newNode.Tag = item;
                startNode.Nodes.Add(newNode);
                // Links the model object to its parent's itemNode, so the model's parent matches
                // the tree position.
                item.ParentNode = managed;
                
                return true;
            }
            else
            {
                // Children are searched in display order; the first branch that reports success
                // stops the loop.
                for (int i = 0; i < startNode.Nodes.Count; i++)
                    if (addNodeToParent(item, parent_id, startNode.Nodes[i])) return true;
                return false;
            }
        }
       
        /// <summary>
        /// Treeview selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Layout is suspended while the tables are cleared and the views rebuilt, so the
            // control is laid out once at ResumeLayout.
            this.SuspendLayout();
            ClearTableViews();
            // _treeAfterCollapse lets one selection change pass without reloading views. The flag
            // is cleared below whatever the outcome, so only the next selection is skipped.
            if (!_treeAfterCollapse)
            {
                // The controller may return a different itemNode instance as CurrentNode. Writing
                // it back into Tag keeps the tree and the controller on the same object for later
                // edits.
                _controler.setSelectedNode(tree.SelectedNode.Tag as itemNode);
                tree.SelectedNode.Tag = _controler.CurrentNode;
                // The details tab, the gallery and the graph all read _controler.CurrentNode, so
                // they must run after setSelectedNode.
                UpdateNodeDetailsTab();
                PrepareGalery();
                prepareDataForGraph();
                tree.SelectedNode.Expand();
                // This context menu entry is enabled only for nodes that can hold children; a
                // Device node or a null Tag disables it.
                kryptonContextMenuItem5.Enabled = IsContainerNode(tree.SelectedNode.Tag as itemNode);
            }
            _treeAfterCollapse = false;
            this.ResumeLayout();
        }

        private bool IsContainerNode(itemNode Node)
        {
            // Any non-null node except Device counts as a container.
            return (Node != null && Node.type != itemNode.NodeType.Device);
        }



        private void TreeView_MouseClick(object sender, MouseEventArgs e)
        {            
            // A right click first selects the node under the cursor, which goes through
            // tree_AfterSelect. The menu then opens at that node, so menu commands act on the
            // clicked node. A right click on empty space does nothing.
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = tree.GetNodeAt(new Point(e.X,e.Y));
                if (node != null)
                {
                    tree.SelectedNode = node;
                    menuTree.Show(node);
                }                
            }
            // Clears the skip flag so the next selection change reloads the views.
            _treeAfterCollapse = false;
        }
                
        private void tree_DragOver(object sender, DragEventArgs e)
        {
            // Auto-scrolls the tree while the cursor is held near its top or bottom edge during a
            // drag.
            DragScroll(sender,e);
            
        }

        
        private void tree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            //prepare to drop item with drag and drop
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Moves a dropped tree node under the node under the cursor, after checking the type rules
        /// and the tree's shape and getting the user's confirmation. If a check fails, it explains
        /// why.
        /// </summary>
        private void tree_DragDrop(object sender, DragEventArgs e)
        {            
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode newNode;
                // Both texts come from the language settings, with English defaults. %what% and
                // %to% are placeholders filled with the node names below.
                string changeParent = _controler.readString("Dialogs", "changeParent", "Are you sure that you want to move %what% to %to%");
                string confirmation = _controler.readString("Dialogs", "confirmation", "Confirm");
                // Abort marks that the confirmation box was never shown. The error branch uses it
                // to tell a failed check apart from a user who clicked No.
                DialogResult r = DialogResult.Abort;
                // Drag coordinates are screen coordinates, so they are converted to tree client
                // coordinates before hit testing.
                Point p = tree.PointToClient(new Point(e.X, e.Y));
                TreeNode dragNode = tree.GetNodeAt(p);
                
                newNode = (TreeNode)(e.Data.GetData(typeof(TreeNode)));
                // Dropping on empty space gives a null destination, which fails the checks below.
                itemNode destNode = dragNode != null ? dragNode.Tag as itemNode : null;
                itemNode srcNode = newNode.Tag as itemNode;
                if (destNode != null && srcNode != null)
                {
                    changeParent = changeParent.Replace("%what%", srcNode.Name);
                    changeParent = changeParent.Replace("%to%", destNode.Name);
                }
                // Conditions are checked left to right and stop at the first failure. The message
                // box appears only when the type rule allows the child type, the target is not
                // inside the dragged branch, and the target is not the dragged node. The result is
                // assigned to r inside the condition, so r changes only if the box was shown.
                if ((destNode != null && srcNode != null) && Settings.AllowAdd(destNode.type, srcNode.type) && checkNodeConstraint(dragNode,newNode) && !destNode.Compare(srcNode)
                    && (r = KryptonMessageBox.Show(this,changeParent, confirmation, MessageBoxButtons.YesNo,MessageBoxIcon.Question)) == DialogResult.Yes)
                {                    
                    // A clone of the dragged node, with its subtree, is added under the target
                    // before the original is removed, so the branch is never missing from the
                    // tree.
                    dragNode.Nodes.Add((TreeNode)newNode.Clone());
                    dragNode.Expand();
                    //storage node ID                    
                    srcNode.updateValue(itemNode.TREEFILED.TRE_ParentID, destNode.getID, true);
                    // The parent ID change is made on the model object and then saved through the
                    // controller; the tree move alone does not store anything.
                    _controler.UpdateNode(srcNode);
                    // Removing the original after cloning means the Tag objects are now referenced
                    // by the clone.
                    newNode.Remove();                    
                }
                else
                {
                    // When the user answered No, nothing more is shown. Otherwise a failed type
                    // rule gets the detailed permission message, and any other failure gets the
                    // generic parent-to-child message. Examples of other failures are a drop on
                    // empty space, a drop onto the dragged node itself, or a drop into its own
                    // subtree.
                    if (r != DialogResult.No)
                        if (destNode != null && srcNode != null && !Settings.AllowAdd(destNode.type, srcNode.type))
                        {
                            string ShowMessage = _controler.readString("Dialogs", "disAllow", "Cannot add type %child%, to %parent%");
                            // Type names are looked up as translated labels in DefaultValues,
                            // falling back to the raw enum name.
                            ShowMessage = ShowMessage.Replace("%child%", _controler.readString("DefaultValues", srcNode.type.ToString(), srcNode.type.ToString()));
                            ShowMessage = ShowMessage.Replace("%parent%", _controler.readString("DefaultValues", destNode.type.ToString(), destNode.type.ToString()));
                            string sCaption = _controler.readString("Dialogs", "disAllowC", "Permission denied");
                            KryptonMessageBox.Show(this.ParentForm, ShowMessage, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else KryptonMessageBox.Show(_controler.readString("Dialogs", "parentTochildError", ""));
                    
                }
            }            
        }

        private void tree_DragEnter(object sender, DragEventArgs e)
        {
            // Every drag entering the tree is shown as a move; the real checks happen only on
            // drop.
            e.Effect = DragDropEffects.Move;
            DragScroll(sender, e);            
        }

        /// <summary>
        /// Sends the tree a window message with argument 1 when the cursor is within 20 pixels of
        /// the tree's bottom edge, and argument 0 when it is near the top. For example, with a tree
        /// height of 300, a cursor at y 290 gives 310 &gt; 300, so 1 is sent. The cursor position
        /// is read directly, so the event arguments are not used.
        /// </summary>
        private void DragScroll(object sender, DragEventArgs e)
        {
            // Cursor.Position is in screen coordinates; PointToClient makes it relative to the
            // tree, to match tree.Height.
            Point pt = tree.PointToClient(Cursor.Position);

            if (pt.Y + 20 > tree.Height)
                SendMessage(tree.Handle, 0x115, 1, 0);
            else if (pt.Y < tree.Top + 20)
                SendMessage(tree.Handle, 0x115, 0, 0);
        }

        /// <summary>
        /// Check for ascendants and descendants
        /// </summary>
        /// <param name="nodeToCheck"></param>
        private bool checkNodeConstraint(TreeNode destNode, TreeNode newNode)
        {
            //add functionality to prevent from creating descendant as ascendant
            if (newNode.Nodes.Count > 0)
            { 
                // Returns false when destNode is any descendant of newNode, checked depth first.
                // Without this check a node could be moved under its own child, which would cut
                // the branch off the tree. newNode itself is not compared here; the caller checks
                // that with Compare.
                bool state= true;   
                foreach (TreeNode child in newNode.Nodes)
                {
                    // Each direct child is compared by reference against the drop target before
                    // any deeper search.
                    if (child == destNode)
                    { 
                        return false;
                    }
                    // Once a deeper branch has found the target, state stays false and later
                    // grandchildren are not searched. Direct children are still compared, and
                    // false is returned at the end.
                    if (state && child.Nodes.Count > 0) state=checkNodeConstraint(destNode, child);                             
                }
               return state;
            }
            return true;
        }

        #endregion
        /// <summary>
        /// Makes btnAdd open the same Krypton context menu object as the given ribbon button, so
        /// both show the same add choices.
        /// </summary>
        public void AssingAddButtonMenu(KryptonRibbonGroupButton btn)
        {            
            btnAdd.KryptonContextMenu = btn.KryptonContextMenu;
        }
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Only switches tabs. The details view is built by UpdateNodeDetailsTab, which runs
            // only while this page is selected.
            kryptonNavigator1.SelectedPage = pageNodeDetails;
        }


         #region nodeDetailsView
       

        /// <summary>
        /// Prepares a view for given node
        /// </summary>
        private void UpdateNodeDetailsTab()
        {
            // Runs only when a node is current and the details page is visible, so switching nodes
            // on other tabs does not rebuild the panel.
            if (_controler.CurrentNode != null && _controler!=null  && kryptonNavigator1.SelectedPage== pageNodeDetails)
            {
                itemNode item = _controler.CurrentNode;                
                // Every case follows one pattern: if the existing nodeView already has the right
                // type, updateView refreshes it in place. Otherwise the old view releases its
                // resources, a view of the matching type is created, its events are wired to this
                // control, and its language texts are loaded. Node types with no case keep the
                // previous nodeView, which is then added back to the page.
                switch (item.type)
                { 
                    case itemNode.NodeType.Customer: 
                        if (nodeView != null)
                        {                            
                            // The customer view is given the item only through its constructor. It
                            // gets no updateView call and is wired only to nodeUpdated, unlike the
                            // other node types.
                            if (nodeView.getViewType() != itemNode.NodeType.Customer)
                            {                                
                                // FreeResource is called before the field is overwritten; after
                                // that the old view is no longer referenced here.
                                nodeView.FreeResource();                                
                                nodeView = new NodeViews.CustomerNode(item,_controler);
                                nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                                ((nodeView as NodeViews.CustomerNode)).Dock = DockStyle.Fill;
                                nodeView.loadLang();                                                                
                            }
                            else nodeView.updateView(item);
                        }
                        else
                        {                            
                            nodeView = new NodeViews.CustomerNode(item, _controler);
                            (nodeView as NodeViews.CustomerNode).Dock = DockStyle.Fill;
                            nodeView.loadLang();
                            nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
   
                        }
                        break;
                    
                    case itemNode.NodeType.Object:
                       
                        if (nodeView != null)
                        {
                            if (nodeView.getViewType() != itemNode.NodeType.Object)
                            {
                                nodeView.FreeResource();
                                nodeView = new NodeViews.ObjectNode(item,_controler);
                                nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                                nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);
                                (nodeView as NodeViews.ObjectNode).Dock = DockStyle.Fill;
                                nodeView.loadLang();
                                nodeView.updateView(item);
                            }
                            else nodeView.updateView(item);
                        }
                        else
                        {                            
                            nodeView = new NodeViews.ObjectNode(item,_controler);
                            (nodeView as NodeViews.ObjectNode).Dock = DockStyle.Fill;
                            nodeView.loadLang();
                            nodeView.updateView(item);
                            nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                            nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);      

                        }
                        break;
                    // A Group node reuses the group view when getViewType is already Group.
                    case itemNode.NodeType.Group:
           
                        if (nodeView != null)
                        {
                            if (nodeView.getViewType() != itemNode.NodeType.Group)
                            {
                                nodeView.FreeResource();
                                nodeView = new NodeViews.GroupNode(item,_controler);
                                nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                                nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);

                                ((nodeView as NodeViews.GroupNode)).Dock = DockStyle.Fill;
                                nodeView.loadLang();
                                nodeView.updateView(item);
                            }
                            else nodeView.updateView(item);
                        }
                        else
                        {                            
                            nodeView = new NodeViews.GroupNode(item, _controler);
                            (nodeView as NodeViews.GroupNode).Dock = DockStyle.Fill;
                            nodeView.loadLang();
                            nodeView.updateView(item);
                            nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                            nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);
                        }
                        break;
                    case itemNode.NodeType.RCD:
                      
                        if (nodeView != null)
                        {
                            if (nodeView.getViewType() != itemNode.NodeType.RCD)
                            {                                
                                nodeView.FreeResource();
                                nodeView = new NodeViews.RcdNode(item,_controler);
                                (nodeView as NodeViews.RcdNode).RequestNewChild += new EventHandler(BaseControl_RequestNewChild);
                                nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                                nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);
                                (nodeView as NodeViews.RcdNode).Dock = DockStyle.Fill;
                                nodeView.loadLang();
                                nodeView.updateView(item);
                            }
                            else nodeView.updateView(item);
                        }
                        else
                        {                            
                            nodeView = new NodeViews.RcdNode(item,_controler);
                            (nodeView as NodeViews.RcdNode).RequestNewChild += new EventHandler(BaseControl_RequestNewChild);
                            (nodeView as NodeViews.RcdNode).Dock = DockStyle.Fill;
                            nodeView.loadLang();
                            nodeView.updateView(item);
                            nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                            nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);
                        }
                        break;
                    case itemNode.NodeType.EL_Circuit:
              
                        if (nodeView != null)
                        {
                            if (nodeView.getViewType() != itemNode.NodeType.EL_Circuit)
                            {                                
                                nodeView.FreeResource();
                                nodeView = new NodeViews.CircuitNode(item,_controler);
                                nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                                nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);
                                (nodeView as NodeViews.CircuitNode).Dock = DockStyle.Fill;
                                nodeView.loadLang();
                                nodeView.updateView(item);
                            }
                            else nodeView.updateView(item);
                        }
                        else
                        {                            
                            nodeView = new NodeViews.CircuitNode(item,_controler);
                            (nodeView as NodeViews.CircuitNode).Dock = DockStyle.Fill;
                            nodeView.loadLang();
                            nodeView.updateView(item);
                            nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                            nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);       
                        }
                        break;
                    case itemNode.NodeType.Mesuring_Point:
                        
                        if (nodeView != null)
                        {
                            if (nodeView.getViewType() != itemNode.NodeType.Mesuring_Point)
                            {
                                nodeView.FreeResource();
                                nodeView = new NodeViews.SocketNode(item,_controler);
                                nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                                nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);
                                (nodeView as NodeViews.SocketNode).Dock = DockStyle.Fill;
                                nodeView.loadLang();
                                nodeView.updateView(item);
                            }
                            else nodeView.updateView(item);
                        }
                        else
                        {                            
                            nodeView = new NodeViews.SocketNode(item, _controler);
                            (nodeView as NodeViews.SocketNode).Dock = DockStyle.Fill;
                            nodeView.loadLang();
                            nodeView.updateView(item);
                            nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                            nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);       
                        }
                        break;
                    
                    case itemNode.NodeType.Machine:
                        
                        if (nodeView != null)
                        {
                            if (nodeView.getViewType() != itemNode.NodeType.Machine)
                            {
                               
                                    nodeView.FreeResource();
                                    nodeView = new NodeViews.MachineNode(item,_controler);
                                    nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                                    nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);
                                    (nodeView as NodeViews.MachineNode).Dock = DockStyle.Fill;
                                    nodeView.loadLang();
                                    nodeView.updateView(item);
                            }
                            else nodeView.updateView(item);
                        }
                        else
                        {                            
                            nodeView = new NodeViews.MachineNode(item,_controler);
                            (nodeView as NodeViews.MachineNode).Dock = DockStyle.Fill;
                            nodeView.loadLang();
                            nodeView.updateView(item);
                            nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                            nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);
                        }
                        break;
                    case itemNode.NodeType.Ground:
                       
                        if (nodeView != null)
                        {
                            if (nodeView.getViewType() != itemNode.NodeType.Ground)
                            {
                                nodeView.FreeResource();
                                nodeView = new NodeViews.GroundNode(item,_controler);
                                nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                                nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);
                                (nodeView as NodeViews.GroundNode).Dock = DockStyle.Fill;
                                nodeView.loadLang();
                                nodeView.updateView(item);
                            }
                            else nodeView.updateView(item);
                        }
                        else
                        {                            
                            nodeView = new NodeViews.GroundNode(item,_controler);
                            (nodeView as NodeViews.GroundNode).Dock = DockStyle.Fill;
                            nodeView.loadLang();
                            nodeView.updateView(item);
                            nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                            nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);       
                        }
                        break;
                    case itemNode.NodeType.Room:
                        
                        if (nodeView != null)
                        {
                            if (nodeView.getViewType() != itemNode.NodeType.Room)
                            {
                                nodeView.FreeResource();
                                nodeView = new NodeViews.RoomNode(item,_controler);
                                nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                                nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);
                                (nodeView as NodeViews.RoomNode).Dock = DockStyle.Fill;
                                nodeView.loadLang();
                                nodeView.updateView(item);
                            }
                            else nodeView.updateView(item);
                            
                        }
                        else
                        {                            
                            nodeView = new NodeViews.RoomNode(item,_controler);
                            (nodeView as NodeViews.RoomNode).Dock = DockStyle.Fill;
                            nodeView.loadLang();
                            nodeView.updateView(item);
                            nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                            nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);
                        }
                        break;
                        
                    case itemNode.NodeType.Device:
                        
                        if (nodeView != null)
                        {
                            if (nodeView.getViewType() != itemNode.NodeType.Device)
                            {                                                                                            
                                nodeView.FreeResource();
                                nodeView = new NodeViews.DeviceNode(item,_controler);
                                nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                                nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);
                                (nodeView as NodeViews.DeviceNode).Dock = DockStyle.Fill;
                                nodeView.loadLang();
                                nodeView.updateView(item);
                            }
                            else nodeView.updateView(item);
                        }
                        else
                        {                            
                            nodeView = new NodeViews.DeviceNode(item,_controler);                            
                            (nodeView as NodeViews.DeviceNode).Dock = DockStyle.Fill;
                            nodeView.loadLang();
                            nodeView.updateView(item);
                            nodeView.nodeUpdated += new EventHandler(nodeView_nodeUpdated);
                            nodeView.nodeDeleted += new EventHandler(nodeView_nodeDeleted);       
                        }
                        break;
                }
                // The page holds just this one control. Clearing it first removes the previous
                // view before the current one is docked to fill the page.
                pageNodeDetails.Controls.Clear();
                ((Control)nodeView).Dock = DockStyle.Fill;
                pageNodeDetails.Controls.Add((Control)nodeView);
                // Assumes a tree node is selected; this runs during tree selection and after the
                // details tab is shown.
                tree.SelectedNode.Expand();
            }
        }

        void BaseControl_RequestNewChild(object sender, EventArgs e)
        {
            // The RCD view must pass the itemNode as sender; any other sender is ignored. The new
            // child is always created as an electrical circuit node.
            itemNode temp = sender as itemNode;
            if (temp != null)
            {
                addNewNode(itemNode.NodeType.EL_Circuit);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // The tree node is removed only when the controller reports that the delete
                // succeeded. The IsDisposed check skips the tree update if the control was
                // disposed while the delete ran.
                if (_controler.CurrentNode != null && _controler!=null && _controler.DeleteNode(_controler.CurrentNode))
                    if (!IsDisposed)
                        tree.SelectedNode.Remove(); 
            }
            catch (Exception exp)
            {
                // Failures are logged with the message and source and are not shown to the user.
                ProgramData.LogError("BaseControl, btnDelete\n" + exp.Message + "\n" + exp.Source);                
            }
        }
        /// <summary>
        /// Sorts a node's child nodes
        /// </summary>        
        private void SortNodes(TreeNode Parent)
        {
            // TreeNodeCollection cannot be sorted in place, so the children are copied out, the
            // collection is cleared, the list is sorted with the Sorter comparison, and the nodes
            // are added back in the new order.
            TreeNode[] nodes = new TreeNode[Parent.Nodes.Count];
            Parent.Nodes.CopyTo(nodes, 0);
            Parent.Nodes.Clear();
            List<TreeNode> ListNodes = new List<TreeNode>(nodes);
            ListNodes.Sort(Sorter);
            foreach (TreeNode node in ListNodes)
            {
                Parent.Nodes.Add(node);
            }
        }
       
        #endregion

        #region Node Show/hide Events for nodeviews

        /// <summary>
        /// Refreshes the tree after a node view saves an edit. The edited node's siblings are
        /// re-sorted, because the new name may change its place. Its Tag and label are refreshed,
        /// and its string values are stored as defaults for the next node of that type. Any
        /// exception stops the rest silently.
        /// </summary>
        void nodeView_nodeUpdated(object sender, EventArgs e)
        {           
            if (tree.SelectedNode != null)
            {
                try
                {
                    this.SuspendLayout();
                    //store selected node                                    
                    TreeNode selectedNode = tree.SelectedNode;
                    // Collapsing and BeginUpdate stop the tree from redrawing while the sibling
                    // nodes are removed and added again during sorting.
                    tree.CollapseAll();
                    tree.BeginUpdate();
                    //generic treeview refreshing after edit
                    //fetch parent node to work on
                    if (selectedNode != null && selectedNode.Parent != null)
                    {
                        // Only the edited node's siblings are re-sorted. A root node has no Parent
                        // and is not sorted.
                        SortNodes(selectedNode.Parent);
                    }                    
                    selectedNode.BeginEdit();
                    // The sender must be the edited itemNode; it replaces the Tag so the tree
                    // shows the saved object.
                    selectedNode.Tag = (sender as itemNode);
                    // Recomputes the node label from the new Tag under the tree's display mode.
                    tree.ApplyDisplayChanges(selectedNode);
                    selectedNode.EndEdit(false);
                    tree.EndUpdate();
                    //setting a selected node
                    tree.SelectedNode = selectedNode;
                    (sender as itemNode).IsNew = false;
                    // Each remaining string value is saved under "lastValue" + node type + key.
                    // For example, a Room node with key K is saved as "lastValueRoom" followed by
                    // K. Identity, parent, state, type and index keys are skipped, so only
                    // descriptive fields are stored. Values that are not strings are not saved.
                    foreach (string key in (sender as itemNode).NodeValues.Keys)
                    {
                        if (key == "TRE_ShortName" || key=="TRE_State" || key=="TRE_ParentID" || key=="TRE_ElementType" || key=="TREk_1_ID" || key=="TRE_Index")
                        continue;                    
                    if ((sender as itemNode).NodeValues[key] is string) 
                        {
                            _controler.SetSetting("lastValue"+(sender as itemNode).type.ToString()+key, (sender as itemNode).NodeValues[key].ToString());                            
                        }
                    }
                    this.ResumeLayout();
                }                
                catch (Exception)
                {
                }
            }
        }

        void nodeView_nodeDeleted(object sender, EventArgs e)
        {
            if (tree.SelectedNode != null)
            {
                // Removes the selected tree node only if its itemNode equals the deleted one, so a
                // deletion for a different node leaves the tree unchanged.
                if (tree.SelectedNode.Tag != null && (tree.SelectedNode.Tag as itemNode).Equals(sender as itemNode))
                    tree.SelectedNode.Remove();
            }
        }
        #endregion


     

        #region Node searcher
        /// <summary>
        /// Depth-first search for the TreeNode whose itemNode ID matches, starting with startNode
        /// itself. It returns the first match in display order, or null if none is found. Every
        /// visited Tag must be an itemNode; any other Tag makes np null and the ID read throws.
        /// </summary>
        private TreeNode findNodeByTag(long itemNodeID, TreeNode startNode)
        {            
            itemNode np = (startNode).Tag as itemNode;
            if (np.getID == itemNodeID) return startNode;
            else
            {                
                foreach (TreeNode nd in startNode.Nodes)
                {
                    np = nd.Tag as itemNode;
                    // Each child is compared before its subtree is searched. The recursive call
                    // checks that child again as its own start node, which gives the same result.
                    if (np.getID == itemNodeID) return nd;                    
                    if (nd.Nodes.Count > 0)
                    {
                        TreeNode temp=findNodeByTag(itemNodeID, nd);
                        if (temp != null) return temp;                       
                    }
                }
                return null;
            }
            
        }

        #endregion
        #region Update test tables

        private void bottomNavigator_OnPageChanged(object sender, EventArgs e)
        {
            // On the other-tests page the grid selection is cleared, so no test is preselected on
            // that page.
            if (bottomNavigator.SelectedPage == pageOtherTests)
            {
                overallTestGrid1.ClearSelection();
            }
            
            List<Test> selected = overallTestGrid1.getSelected();
            // Only the first selected test feeds prepareData. The graph is rebuilt on every page
            // change whether or not a test is selected.
            if (selected != null && selected.Count > 0) prepareData(selected[0]);
            prepareDataForGraph();

        }


        #endregion

        #region Graph stuff

        /// <summary>
        /// Builds a print report of the current node: master data, a node label, and a one-column
        /// table holding an image of the current graph. It then opens the report in a print preview
        /// dialog. A current node is required; CurrentNode is read without a null check.
        /// </summary>
        private void btnGraphPrint_Click(object sender, EventArgs e)
        {
            ReportsSettings repSettings = new ReportsSettings();
            repSettings.controler = _controler;            
            repSettings.PrintList = new List<PrintableObject>();
            repSettings.PrintList.Add(new PrintableMasterData());
            // Device nodes use a separate label generator; all other types use the general node
            // label with an empty extra list.
            if (_controler.CurrentNode.type == itemNode.NodeType.Device)
                repSettings.GenerateDeviceNodeLabel(_controler.CurrentNode, _controler);
            else
                repSettings.GenerateNodeLabel(_controler.CurrentNode, _controler, new List<PrintableObject>());
            PrintableTable newTable = new PrintableTable(pageGraph.Text);
            newTable.AddColumn("", PrintableTable.ElementType.Image, PrintableTable.Orientation.Horizontal);
            List<PrintableCell> newRow=new List<PrintableCell>();
            // The graph is captured as an image at click time. The new row's first cell is marked
            // as an image so the printer draws it instead of text.
            newTable.AddRow(new object[] { display.GetImage() }, out newRow);
            newRow[0].ValueType = PrintableTable.ElementType.Image;
            repSettings.PrintList.Add(newTable);
              MestDocument doc = new MestDocument(_controler, repSettings);
              var p = new PrintPreviewDialog();
              p.Document = doc;
              p.ShowDialog();
        }

        /// <summary>
        /// Rebuilds the graph inputs for the current node. All tests in the grid are sorted oldest
        /// first, each is expanded into its single tests through the controller, and the result is
        /// stored in display.Tag as PatGraphData. The two menus are then limited to the test types
        /// found, and the curves are redrawn through the menu close handler. Any exception, such as
        /// one with no current node, leaves the graph as it was up to that point.
        /// </summary>
        private void prepareDataForGraph()
        {
            try
            {
                GraphPane myPane = display.GraphPane;
                // The title has two lines: the node name, then its short name.
                myPane.Title.Text = _controler.CurrentNode.Name + "\n" + _controler.CurrentNode.getTextValue(itemNode.TREEFILED.TRE_ShortName);
                myPane.YAxis.Title.Text = "";
                myPane.XAxis.Title.Text = "";

                PatGraphData Data = new PatGraphData();
                Data.Node = _controler.CurrentNode;

                Dictionary<Test, List<TestPrototype>> testsList = new Dictionary<Test, List<TestPrototype>>();
                List<Settings.TestType> testsAvailableForGraph = new List<Settings.TestType>();
                List<Test> allTests = overallTestGrid1.getAllTests();
                // Sorting by date ascending gives the graph its time order; Dictionary insertion
                // order follows this sort.
                allTests.Sort((t1, t2) => t1.Date.CompareTo(t2.Date));
                foreach (Test t in allTests)
                {
                    // Tests for which the controller returns null are left out of both the data
                    // and the type list.
                    List<TestPrototype> singleTests = _controler.getTests(t);
                    if (singleTests != null)
                    {
                        // Dictionary.Add throws on a Test key it already holds; the catch below
                        // then stops the rebuild.
                        testsList.Add(t, singleTests);
                        foreach (TestPrototype pt in singleTests)
                        {
                            // Each test type is recorded once, so the menus get a list of distinct
                            // types.
                            if (!testsAvailableForGraph.Contains(pt.TestType))
                                testsAvailableForGraph.Add(pt.TestType);
                        }
                    }
                }
                Data.TestsList = testsList;
                // The graph data is stored on the graph control, so other handlers can read it
                // from the control after the menus close.
                display.Tag = Data;



                // Old curves are removed before the menu handler redraws from the new data.
                display.GraphPane.CurveList.Clear();
                PrepareMenu(menuGraph, testsAvailableForGraph);
                PrepareMenu(menuFilter, testsAvailableForGraph);
                testsAvailableForGraph.Clear();
                // The close handler is called directly with null arguments, so it must not use its
                // sender or event args.
                menuGraph_Closed(null,null);
            }
            catch (Exception)
            { }            
        }

        private void PrepareMenu(ContextMenuStrip menu, List<Settings.TestType> availableTestTypes)
        {
            // menu.Tag is expected to hold the control that opens the menu. With no available test
            // types, that control and the graph page are disabled; otherwise both are enabled. If
            // Tag is not a Control, the enabled state is left unchanged.
            if (availableTestTypes.Count < 1 && menu.Tag != null && menu.Tag is Control) //there are no available tests... disable menu and graph tabpage
            {
                ((Control)menu.Tag).Enabled = false;
                pageGraph.Enabled = false;
            }
            else if (menu.Tag != null && menu.Tag is Control)
            {
                ((Control)menu.Tag).Enabled = true;
                pageGraph.Enabled = true;
            }
            // Every item in the menu must be an IndexedContextMenuCB; any other item type throws
            // from the foreach cast.
            foreach (IndexedContextMenuCB item in menu.Items)
            {
                // An item is visible only when its Tag names an available test type. For example,
                // with only type A available, an item tagged B is hidden, and an item with no Tag
                // is always hidden.
                if (item.Tag != null && availableTestTypes.Contains((Settings.TestType)item.Tag))
                    item.Visible = true;
                else item.Visible = false;
            }
        }
        #endregion
    }
}
