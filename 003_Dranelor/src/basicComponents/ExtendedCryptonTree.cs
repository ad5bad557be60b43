/*
 * A TreeView that draws its own node text and labels each node from the itemNode object in its
 * Tag, using the short name, the Name, or both. changeDisplayType stores the chosen mode and
 * rewrites every label through the recursive ApplyDisplayChanges while drawing is paused.
 * TreeView_DrawNode paints each row as a white band, with a blue frame for the selected node and a
 * state icon at the right edge. It also paints an open or closed glyph for nodes with children.
 * Any failure while painting falls back to the default node drawing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using System.Reflection;
using ComponentFactory.Krypton.Toolkit;
using System.Drawing.Drawing2D;
namespace Dranelor.basicComponents
{
    class ExtendedCryptonTree : TreeView
    {
        public enum DisplayType { Name, ID, NameID }
        /// <summary>
        /// Starts as ID, so labels show the short-name field until another mode is chosen.
        /// </summary>
        private DisplayType _type = DisplayType.ID;
        public DisplayType displayType { get { return _type; } }
        public void changeDisplayType(DisplayType type) 
        {
            _type = type;
            // The selection is saved and cleared so it can be restored at the end, after the
            // collapse and relabelling.
            TreeNode c = this.SelectedNode;
            this.SelectedNode = null;
            this.SuspendLayout();
            this.CollapseAll();
            // The owner-draw handler is detached while labels are rewritten and attached again
            // afterwards.
            this.DrawNode -= new DrawTreeNodeEventHandler(TreeView_DrawNode);
            this.BeginUpdate();
            if (this.Nodes.Count > 0) 
            {
                // Only the first top-level node and its descendants are relabelled.
                ApplyDisplayChanges(Nodes[0]);
            }

            this.DrawNode += new DrawTreeNodeEventHandler(TreeView_DrawNode);
            this.EndUpdate();
            this.ResumeLayout();
            this.SelectedNode = c;
        }

        public void ApplyDisplayChanges(TreeNode root)
        {
            // Nodes without a Tag keep their text, but their children are still visited.
            if (root.Tag != null)
            {
                // For NameID a node with short name "A1" and Name "Pump" reads "A1 / Pump".
                if (_type == DisplayType.ID) root.Text = (root.Tag as Model.Obiekty.itemNode).getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName);
                else
                    if (_type == DisplayType.Name) root.Text = (root.Tag as Model.Obiekty.itemNode).Name;
                    else
                        root.Text = (root.Tag as Model.Obiekty.itemNode).getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName)
                            + " / " + (root.Tag as Model.Obiekty.itemNode).Name;
            }
            // Depth-first recursion, so the whole subtree under root is rewritten in one call.
            for (int i = 0; i < root.Nodes.Count; i++) ApplyDisplayChanges(root.Nodes[i]);
        }
        public ExtendedCryptonTree()
        {
            this.NodeMouseClick += new TreeNodeMouseClickEventHandler(TreeView_NodeMouseClick);
            this.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this.DrawNode += new DrawTreeNodeEventHandler(TreeView_DrawNode);
            ResizeRedraw = true;
            lineColor = Color.Gray;

            try
            {
                // Icons are keyed by itemNode.State and looked up when a row is drawn; if any
                // resource fails to load, the dictionary is set to null and no state icons are
                // drawn.
                stateIcons = new Dictionary<Model.Obiekty.itemNode.State, Image>();
                stateIcons.Add(Model.Obiekty.itemNode.State.Normal, new Bitmap(Assembly.GetEntryAssembly().GetManifestResourceStream("Dranelor.Resources.Normal_black.png")));
                stateIcons.Add(Model.Obiekty.itemNode.State.notification_send, new Bitmap(Assembly.GetEntryAssembly().GetManifestResourceStream("Dranelor.Resources.autoMailer_black.png")));
            }
            catch { stateIcons = null; }
        }

        void TreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeViewHitTestInfo HitTest = this.HitTest(e.Location);
            // Any mouse button selects the node under the pointer, so a right-click also moves the
            // selection.
            if (HitTest != null && HitTest.Node != null) this.SelectedNode = HitTest.Node;
        }
        Dictionary<Model.Obiekty.itemNode.State, Image> stateIcons;
        Color lineColor;
        public void setLineColor(Color color) { lineColor = color; }
        void TreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {

            try
            {
                // Rows with zero width or height are skipped.
                if (e.Bounds.Height < 1 || e.Bounds.Width < 1) return;

                // The white band runs from the node's left edge to 10 px short of the control
                // width, covering the old text before the new text is drawn.
                e.Graphics.FillRectangle(Brushes.White, new Rectangle(e.Node.Bounds.X, e.Bounds.Y, this.Width - e.Node.Bounds.X - 10, e.Bounds.Height - 1));
                if (e.Node != null && e.Node == this.SelectedNode)
                {
                    e.Graphics.DrawRectangle(Pens.Blue, new Rectangle(e.Node.Bounds.X, e.Bounds.Y, this.Width - e.Node.Bounds.X - 10, e.Bounds.Height - 1));
                }
                Model.Obiekty.itemNode node = e.Node.Tag as Model.Obiekty.itemNode;

                TreeNode n = e.Node.Parent;

                SizeF size = e.Graphics.MeasureString(e.Node.Text, Font);

                // Centres the text vertically in the row; with ItemHeight 20 and a text height of
                // 15, top is 2.5.
                float top = (ItemHeight - size.Height) / 2;

                if (top < 0 || Single.IsNaN(top)) 
                {
                    top = 0;
                }
                e.Graphics.DrawString(e.Node.Text, Font, Brushes.Black,
                   new PointF((float)e.Node.Bounds.X, e.Node.Bounds.Y + top));
                // Only states other than Normal get an icon. A state missing from the dictionary
                // throws and ends in the default drawing below. The icon is a square one pixel
                // smaller than the row height, placed two row-heights left of the control's right
                // edge.
                if (stateIcons != null  && e.Node.Tag != null 
                    && (e.Node.Tag as Model.Obiekty.itemNode).itemState != Model.Obiekty.itemNode.State.Normal)
                    e.Graphics.DrawImage(stateIcons[(e.Node.Tag as Model.Obiekty.itemNode).itemState],
                        new Rectangle(Bounds.Right - e.Node.Bounds.Height * 2, e.Node.Bounds.Top,
                            e.Node.Bounds.Height - 1, e.Node.Bounds.Height - 1));

                // A node whose Tag is not an itemNode makes node null here; the exception that
                // follows is caught below.
                if (node.HasChilds && !e.Node.IsSelected)
                {
                    VisualStyleElement element = e.Node.IsExpanded ?
                       VisualStyleElement.TreeView.Glyph.Opened :
                       VisualStyleElement.TreeView.Glyph.Closed;
                    VisualStyleRenderer renderer = new VisualStyleRenderer(element);
                    // The glyph sits 36 px left of the text bounds, in a 16×16 box 3 px below the
                    // row top.
                    renderer.DrawBackground(e.Graphics, new Rectangle(e.Bounds.X - 36, e.Bounds.Y + 3, 16, 16));
                }

            }
            catch (Exception)
            {
                // Any drawing exception hands the node back to the default TreeView drawing.
                e.DrawDefault = true;
            }
        }
    }
}
