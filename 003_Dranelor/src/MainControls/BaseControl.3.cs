/*
 * Fills the lower detail pages, the graph and the context menus of the BaseControl user control
 * for the tree node and test that the controller has selected. When a test is picked in the
 * overall grid, prepareData checks which bottom navigator page is open and fills only that page:
 * the test table, the file table, the other-tests grid or the meter results grid. Tree changes
 * made by other users arrive through deleteNode and updateTree, which find the tree node by ID and
 * then remove or rebuild it. Report menus build a dictionary from item node to test list and pass
 * it to frmReportViewer. The filter and graph menus collect the checked test types and redraw.
 * Most handlers read the controller's CurrentNode, so it must be set before they run.
 */
namespace Dranelor.MainControls
{
    using Bitmap = System.Drawing.Bitmap;
    using Model;
    using Dranelor;
    using System.Drawing;
    using System;
    using System.Text;
    using System.Reflection;
    using Model.Obiekty;
    using System.Windows.Forms;
    using Dranelor.basicComponents;
    using Model.Obiekty.TestsStructure.DFPlus;
    using Model.DostawcyDanych;
    using static Model.DostawcyDanych.Settings;
    using ComponentFactory.Krypton.Toolkit;
    using ComponentFactory.Krypton.Ribbon;

    using System.Collections.Generic;
    using ZedGraph;
    using Dranelor.MainControls.Tests;
    using static Dranelor.Printing.ReportsSettings;
    using Dranelor.Printing;

    public partial class BaseControl : UserControl
    {
        /// <summary>
        /// Adds one curve for the given test type to the chart, using the PatGraphData kept in
        /// display.Tag. Values and dates come back as parallel arrays, so dates[i] must exist for
        /// every index of the value array. When there are no values, no curve is added and the pane
        /// styling is left unchanged.
        /// </summary>
        private void prepareDataForGraph(TestType type)
        {
            Random color = new Random(DateTime.Now.Millisecond);
            // The curve colour comes from Printing.Helper.randomColor.
            Color c3 = Printing.Helper.randomColor;
            GraphPane pane = display.GraphPane;
            PatGraphData data = (PatGraphData)display.Tag;
            PointPairList list = new PointPairList();
            double[] numArray = data.getValues(type);
            DateTime[] dates = data.getDateValues(type);
            if ((numArray != null) && (numArray.Length != 0))
            {
                for (int i = 0; i < numArray.Length; i++)
                {
                    // Each point pairs an XDate built from the matching date with its value, which
                    // is why the X axis is switched to a date axis below.
                    list.Add(new XDate(dates[i]), numArray[i]);
                }
                // The legend label is the type name followed by the current unit in brackets, for
                // example "Type[unit]".
                LineItem item = pane.AddCurve(type.ToString() + "[" + data.CurrentUnit + "]", list, c3, SymbolType.Circle);
                item.Symbol.Fill = new Fill(Color.White);
                pane.Chart.Fill = new Fill(Color.White, Color.LightGoldenrodYellow, 45f);
                pane.Fill = new Fill(Color.White, Color.FromArgb(220, 220, 255), 45f);
                // The date axis shows day-month-year labels with one major step per day.
                pane.XAxis.Type = AxisType.Date;
                pane.XAxis.Scale.Format = "dd-MMM-yy";
                pane.XAxis.Scale.MajorUnit = DateUnit.Day;
            }
        }
        /// <summary>
        /// Returns the earliest date in the array, but the search starts from DateTime.Now. Only
        /// dates earlier than the current time can replace it. For example, [yesterday, tomorrow]
        /// gives yesterday, while an empty array or one holding only future dates gives the current
        /// time.
        /// </summary>
        private DateTime GetMinData(DateTime[] array)
        {
            DateTime now = DateTime.Now;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] < now)
                {
                    now = array[i];
                }
            }
            return now;
        }

        /// <summary>
        /// Returns the latest date cut to midnight. The search starts from DateTime.MinValue, so an
        /// empty array returns MinValue. Later entries are compared with the truncated value: with
        /// two entries on the same day at 10:00 and 15:00, both replace it and the result is that
        /// day at midnight.
        /// </summary>
        private DateTime GetMaxData(DateTime[] array)
        {
            DateTime minValue = DateTime.MinValue;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] > minValue)
                {
                    minValue = array[i].Date;
                }
            }
            return minValue;
        }

        /// <summary>
        /// Sends the test to the filler of whichever bottom page is currently selected. Nothing
        /// happens when there is no current node, when the test is null, or when some other page is
        /// shown. Any exception is logged with its type, message and source and then shown as a
        /// localized message box, so the grid selection handler never receives it.
        /// </summary>
        private void prepareData(Model.Obiekty.Test test)
        {
            try
            {
                if ((this._controler.CurrentNode != null) && (test != null))
                {
                    if (this.bottomNavigator.SelectedPage == this.pageTests)
                    {
                        // Each filler rebuilds its table from scratch, so switching tests never
                        // leaves rows from the previous test behind.
                        this.prepareTestsData(test);
                    }
                    else if (this.bottomNavigator.SelectedPage == this.pageDocs)
                    {
                        this.prepareDocs(test);
                    }
                    else if (this.bottomNavigator.SelectedPage == this.pageOtherTests)
                    {
                        this.prepareOtherTests(test);
                    }
                    else
                    {
                        if (this.bottomNavigator.SelectedPage == this.pageDFplus)
                        {
                            this.prepareMeterData(test);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Model.ProgramData.LogError("Error while processing view for Test.\n" + exc.GetType().ToString() + "\n" + exc.Message + "\nSource:\n" + exc.Source);
                KryptonMessageBox.Show(this, this._controler.readString("Dialogs", "MailTestFail", "Error while processing view for Test"), "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Clears the tests view before adding, so the view holds only the given test.
        /// </summary>
        private void prepareTestsData(Model.Obiekty.Test test)
        {
            if (test != null)
            {
                this.testsView1.clearTable();
                this.testsView1.addTest(test);
            }
        }

        /// <summary>
        /// Clears the file table before adding, so only the given test's documents are listed.
        /// </summary>
        private void prepareDocs(Model.Obiekty.Test test)
        {
            if (test != null)
            {
                this.tableFiles.clearTable();
                this.tableFiles.addTest(test);
            }
        }

        /// <summary>
        /// Fills the other-tests grid with the entries the controller returns for the current node
        /// and this test. Each row is inserted at index 0, so the grid shows them in reverse list
        /// order. A null list leaves the grid empty.
        /// </summary>
        private void prepareOtherTests(Model.Obiekty.Test test)
        {
            List<OtherTest> otherTestsForNode = this._controler.GetOtherTestsForNode(this._controler.CurrentNode, test);
            this.OtherTestsTable.Rows.Clear();
            if (otherTestsForNode != null)
            {
                foreach (OtherTest otherTest in otherTestsForNode)
                {
                    this.OtherTestsTable.Rows.Insert(0, 1);
                    DataGridViewRow row = this.OtherTestsTable.Rows[0];
                    row.Cells[this.OTHERTEST_NAME.Name].Value = otherTest.Name;
                    row.Cells[this.OTHERTEST_DATE.Name].Value = otherTest.Date;
                    Model.DostawcyDanych.Settings.Evaluate evaluate = otherTest.RecalculateEvaluate();
                    // The evaluation column is a plain true or false: only PASS shows true, and
                    // every other result, SKIP included, shows false.
                    if (evaluate == Model.DostawcyDanych.Settings.Evaluate.PASS)
                    {
                        row.Cells[this.OTHERTEST_EVAL.Name].Value = true;
                    }
                    else
                    {
                        row.Cells[this.OTHERTEST_EVAL.Name].Value = false;
                    }
                    // The row keeps its OtherTest in Tag so later row actions can reach the
                    // object.
                    row.Tag = otherTest;
                }
            }
        }

        /// <summary>
        /// Fills the meter results grid with the DF results of the test. As in the other-tests
        /// grid, inserting at index 0 reverses the list order. Cells are addressed by column index
        /// here rather than by column name.
        /// </summary>
        private void prepareMeterData(Model.Obiekty.Test test)
        {
            List<MedicalTest> testDF = this._controler.DFResultsForTest(test);
            this.MetersTable.Rows.Clear();
            for (int i = 0; i < testDF.Count; i++)
            {
                MedicalTest test2 = testDF[i];
                this.MetersTable.Rows.Insert(0, 1);
                DataGridViewRow row = this.MetersTable.Rows[0];
                row.Cells[this.DF_Type.Index].Value = test2.Result.TestType.ToString();
                row.Cells[this.DF_Evaluate.Index].Value = test2.Evaluation.ToString();
                row.Cells[this.DF_Info.Index].Value = this.GetDfPlusInfo(test2);
                // Tag keeps the MedicalTest; btnDeleteDfPlusTest_Click reads it to know what to
                // delete.
                row.Tag = test2;
            }
        }

        /// <summary>
        /// Builds one summary line from all result values, one "key: value | " segment per entry,
        /// and strips the test type name plus underscore from each key. For a type X with key text
        /// "X_Voltage" and value 5 the segment is "Voltage: 5 | ". The final separator is kept.
        /// </summary>
        private string GetDfPlusInfo(MedicalTest test)
        {
            StringBuilder builder = new StringBuilder();
            foreach (DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator obj2 in test.ResultsValues.Keys)
            {
                builder.Append(obj2.ToString().Replace(test.Result.TestType.ToString() + "_", "") + ": " + test.ResultsValues[obj2] + " | ");
            }
            return builder.ToString();
        }

        private void testsView1_testUpdated(object sender, TestUpdatedEventArgs e)
        {
            // Edits made in the tests view are mirrored into the matching row of the overall grid.
            this.overallTestGrid1.UpdateTest(e.Owner);
        }

        private void overallTestGrid1_SelectedTestChanged(object sender, EventArgs e)
        {
            // The grid raises this event with the selected test itself as sender. Any other sender
            // is ignored.
            Model.Obiekty.Test test = sender as Model.Obiekty.Test;
            if (test != null)
            {
                this.prepareData(test);
            }
        }

        /// <summary>
        /// Reacts to a node that another user removed from the database, searching for it from the
        /// first root of the tree. Removing a customer clears the whole tree, shows a message and
        /// disposes this control. Any other node type removes only that tree node. If the node is
        /// not found in the tree, nothing happens.
        /// </summary>
        private void deleteNode(Model.Obiekty.itemNode node)
        {
            TreeNode node2 = this.findNodeByTag(node.getID, this.tree.Nodes[0]);
            if (node2 != null)
            {
                if (node.type == Model.Obiekty.itemNode.NodeType.Customer)
                {
                    this.tree.Nodes.Clear();
                    KryptonMessageBox.Show(this, this._controler.readString("Dialogs", "otherUserCustomerDeletion", "This Customer has been removed from database by other user."), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    base.Dispose();
                }
                else
                {
                    node2.Remove();
                    KryptonMessageBox.Show(this, this._controler.readString("Dialogs", "otherUserAction", "This element has been removed from database by other user."), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Refreshes a tree node from fresh data. The list must hold at least one element: list[0]
        /// is the node itself and the rest are its children. With a single element only the tag is
        /// replaced and the existing children stay. BeginUpdate and EndUpdate keep the tree from
        /// repainting during the rebuild.
        /// </summary>
        private void updateTree(List<Model.Obiekty.itemNode> list)
        {
            TreeNode node = this.findNodeByTag(list[0].getID, this.tree.Nodes[0]);
            if (node != null)
            {
                node.Tag = list[0];
                this.tree.BeginUpdate();
                if (list.Count > 1)
                {
                    node.Nodes.Clear();
                    for (int i = 1; i < list.Count; i++)
                    {
                        this.addNodeToParent(list[i], list[i].getParentID, node);
                    }
                    // After the rebuild, each child is checked again against the list. A matching
                    // ID gets the fresh item and a missing one is removed.
                    foreach (TreeNode node2 in node.Nodes)
                    {
                        this.compareTagAndDbNode(node2, list);
                    }
                }
                this.tree.EndUpdate();
            }
        }

        /// <summary>
        /// Looks for the tree node's item in the list by ID with a linear search, and the first
        /// match wins. A node with no itemNode tag, or one with no match in the list, is removed
        /// from the tree.
        /// </summary>
        private void compareTagAndDbNode(TreeNode node, List<Model.Obiekty.itemNode> Lnode)
        {
            Model.Obiekty.itemNode tag = node.Tag as Model.Obiekty.itemNode;
            if (tag != null)
            {
                foreach (Model.Obiekty.itemNode node3 in Lnode)
                {
                    if (node3.getID == tag.getID)
                    {
                        node.Tag = node3;
                        return;
                    }
                }
                node.Remove();
            }
            else
            {
                node.Remove();
            }
        }

        /// <summary>
        /// Opens the report viewer for the current node with a null test list and the
        /// ChildNodesInfo print type, modally and with no owner.
        /// </summary>
        private void menuChildsToo_Click(object sender, EventArgs e)
        {
            Dictionary<Model.Obiekty.itemNode, List<Model.Obiekty.Test>> Ldata = new Dictionary<Model.Obiekty.itemNode, List<Model.Obiekty.Test>>();
            Ldata.Add(this._controler.CurrentNode, null);
            frmReportViewer viewer = new frmReportViewer(this._controler, Ldata);
            viewer.PrintType = PrintType.ChildNodesInfo;
            viewer.ShowDialog();
        }

        /// <summary>
        /// Same as the child report, but with the NodeInfoOnly print type, so only the selected
        /// item is reported.
        /// </summary>
        private void menuOnlyItem_Click(object sender, EventArgs e)
        {
            Dictionary<Model.Obiekty.itemNode, List<Model.Obiekty.Test>> Ldata = new Dictionary<Model.Obiekty.itemNode, List<Model.Obiekty.Test>>();
            Ldata.Add(this._controler.CurrentNode, null);
            frmReportViewer viewer = new frmReportViewer(this._controler, Ldata);
            viewer.PrintType = PrintType.NodeInfoOnly;
            viewer.ShowDialog();
        }

        private void ShowNoDataDialog()
        {
            KryptonMessageBox.Show(this, this._controler.readString("Dialogs", "SearchNoDataToPrint", "There is no data"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Collects every Device below the current node and reports each one's last test. Devices
        /// with no test are left out, so the dictionary can be empty and the viewer still opens.
        /// The no-data dialog appears only when the controller returns null for the child list.
        /// </summary>
        private void menuPatChildrenTest_Click(object sender, EventArgs e)
        {
            if (this._controler.CurrentNode != null)
            {
                List<Model.Obiekty.itemNode> allChilds = this._controler.getAllChilds(this._controler.CurrentNode, Model.Obiekty.itemNode.NodeType.Device);
                if (allChilds == null)
                {
                    this.ShowNoDataDialog();
                }
                else
                {
                    Dictionary<Model.Obiekty.itemNode, List<Model.Obiekty.Test>> data = new Dictionary<Model.Obiekty.itemNode, List<Model.Obiekty.Test>>();
                    for (int i = 0; i < allChilds.Count; i++)
                    {
                        Model.Obiekty.Test lastTestForNode = this._controler.getLastTestForNode(allChilds[i]);
                        if (lastTestForNode != null)
                        {
                            data.Add(allChilds[i], new List<Model.Obiekty.Test> { lastTestForNode });
                        }
                    }
                    frmReportViewer viewer = new frmReportViewer(this._controler, data);
                    // Passes false to SetPEControlsVisibility before the viewer is shown.
                    viewer.SetPEControlsVisibility(false);
                    viewer.ShowDialog(frmMain.MainForm);
                }
            }
        }

        /// <summary>
        /// Works only when the current node is a Device. For any other node type the click does
        /// nothing, without any message.
        /// </summary>
        private void menuPATLastTest_Click(object sender, EventArgs e)
        {
            if ((this._controler.CurrentNode != null) && (this._controler.CurrentNode.type == Model.Obiekty.itemNode.NodeType.Device))
            {
                Model.Obiekty.Test lastTestForNode = this._controler.getLastTestForNode(this._controler.CurrentNode);
                if (lastTestForNode == null)
                {
                    this.ShowNoDataDialog();
                }
                else
                {
                    Dictionary<Model.Obiekty.itemNode, List<Model.Obiekty.Test>> data = new Dictionary<Model.Obiekty.itemNode, List<Model.Obiekty.Test>>();
                    data.Add(this._controler.CurrentNode, new List<Model.Obiekty.Test> { lastTestForNode });
                    frmReportViewer viewer = new frmReportViewer(this._controler, data);
                    viewer.ShowDialog(frmMain.MainForm);
                }
            }
        }

        /// <summary>
        /// Redraws the graph from scratch each time the graph menu closes. All curves are removed,
        /// then one curve is added for each checked test type. AxisChange recalculates the scales
        /// for the new curves before Refresh. Without it, the axes would keep the ranges of the
        /// previous curves. Nothing happens while no graph data is attached.
        /// </summary>
        private void menuGraph_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (display.Tag != null)
            {
                display.GraphPane.CurveList.Clear();
                this.Cursor = Cursors.WaitCursor;
                foreach (IndexedContextMenuCB item in this.menuGraph.Items)
                {
                    if (((item.Tag != null) && (item.Tag is TestType)) && (item != null))
                    {
                        TestType type = (TestType)item.Tag;
                        if (item.Checked)
                        {
                            this.prepareDataForGraph(type);
                        }
                    }
                }
                display.AxisChange();
                display.Refresh();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Hides the chart's page setup and print entries. Every other entry is localized from the
        /// "graphMenu" section, keyed by its tag, and gets the next image index. The icon order in
        /// menuGraphIcons therefore has to follow the order of the visible entries.
        /// </summary>
        private void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            display.ContextMenuStrip.ImageList = this.menuGraphIcons;
            int index = 0;
            foreach (ToolStripItem item in display.ContextMenuStrip.Items)
            {
                if ((item.Tag == "page_setup") || (item.Tag == "print"))
                {
                    item.Visible = false;
                }
                else
                {
                    item.Text = this._controler.readString("graphMenu", item.Tag.ToString(), item.Text);
                    item.ImageIndex = index;
                    index++;
                }
            }
        }

        private void menuDelete_Click(object sender, EventArgs e)
        {
            // Reuses the toolbar delete handler, passing null for both arguments.
            this.btnDelete_Click(null, null);
        }

        private void menuEdit_Click(object sender, EventArgs e)
        {
            // Reuses the toolbar update handler, passing null for both arguments.
            this.btnUpdate_Click(null, null);
        }

        /// <summary>
        /// After the tree's label mode changes, the current node is selected again through the
        /// controller so the views refresh. The two handlers below do the same for the other
        /// display modes.
        /// </summary>
        private void menuShowName_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            this.tree.changeDisplayType(ExtendedCryptonTree.DisplayType.Name);
            this._controler.setSelectedNode(this._controler.CurrentNode);
            this.Cursor = Cursors.Default;
        }

        private void menuShowIDAndName_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            this.tree.changeDisplayType(ExtendedCryptonTree.DisplayType.NameID);
            this._controler.setSelectedNode(this._controler.CurrentNode);
            this.Cursor = Cursors.Default;
        }

        private void menuShowID_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            this.tree.changeDisplayType(ExtendedCryptonTree.DisplayType.ID);
            this._controler.setSelectedNode(this._controler.CurrentNode);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Reports only the tests selected in the overall grid, under the current node.
        /// </summary>
        private void kryptonContextMenuItem22_Click(object sender, EventArgs e)
        {
            Dictionary<Model.Obiekty.itemNode, List<Model.Obiekty.Test>> data = new Dictionary<Model.Obiekty.itemNode, List<Model.Obiekty.Test>>();
            data.Add(this._controler.CurrentNode, this.overallTestGrid1.getSelected());
            frmReportViewer viewer = new frmReportViewer(this._controler, data);
            viewer.ShowDialog(frmMain.MainForm);
        }

        private void kryptonContextMenuItem4_Click(object sender, EventArgs e)
        {
            // Opens the installation report form modally over the main form.
            frmInstalationReport report = new frmInstalationReport(this._controler);
            report.ShowDialog(frmMain.MainForm);
        }

        /// <summary>
        /// Keeps the filter menu open when an item is clicked, so several types can be toggled
        /// before the filter is applied on close.
        /// </summary>
        private void menuFilter_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Applies the type filter when the menu closes, but only if the tests view has rows. The
        /// list holds every checked TestType item and may be empty.
        /// </summary>
        private void menuFilter_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if ((this.testsView1 != null) && (this.testsView1.rowCount > 0L))
            {
                this.Cursor = Cursors.WaitCursor;
                List<TestType> types = new List<TestType>();
                foreach (IndexedContextMenuCB item in this.menuFilter.Items)
                {
                    if (((item.Tag != null) && (item.Tag is TestType)) && (item != null))
                    {
                        TestType type = (TestType)item.Tag;
                        if (item.Checked)
                        {
                            types.Add(type);
                        }
                    }
                }
                this.testsView1.showOnlyTypes(types);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Localizes the node context menu and builds the change-state submenu. The first three
        /// texts are read from the "BaseControl" section, and the rest from a section named after
        /// this control's Name. The first item of the given menu is moved under menuAdd.
        /// </summary>
        public void setMenu(KryptonContextMenu menu)
        {
            this.menuItemReport.Text = this._controler.readString("BaseControl", "menuItemReport", "Items info");
            this.menuOnlyItem.Text = this._controler.readString("BaseControl", "menuOnlyItem", "Selected item");
            this.menuChildsToo.Text = this._controler.readString("BaseControl", "menuChildsToo", "Child items");

            this.menuAdd.Items.Add(menu.Items[0]);
            this.menuAdd.Text = this._controler.readString(base.Name, "menuAdd", "Add");
            this.menuChangeState.Text = this._controler.readString(base.Name, "changeState", "Change state");
            this.menuDelete.Text = this._controler.readString(base.Name, "menuDel", "Delete node");
            this.menuEdit.Text = this._controler.readString(base.Name, "menuEdit", "Edit");
            this.kryptonContextMenuItem3.Text = this._controler.readString(base.Name, "menuExport", "Export");
            this.kryptonContextMenuItem1.Text = this._controler.readString(base.Name, "menuReport", "Report");
            this.menuPatChildrenTest.Text = this._controler.readString(base.Name, "menuPatChildrenTest", "Last test PAT report for all childs");
            this.menuPATLastTest.Text = this._controler.readString(base.Name, "menuPATLastTest", "PAT report for last test");
            KryptonContextMenuItems items = new KryptonContextMenuItems();
            this.menuChangeState.Items.Add(items);
            // Creates one submenu item per State value. Only Normal and notification_send get an
            // icon, loaded from the entry assembly's embedded resources; other states have no
            // image. Each item's Tag holds its state for item_Click.
            foreach (Model.Obiekty.itemNode.State state in (Model.Obiekty.itemNode.State[])Enum.GetValues(typeof(Model.Obiekty.itemNode.State)))
            {
                System.Drawing.Image image = null;
                KryptonContextMenuItem item = new KryptonContextMenuItem();
                switch (state)
                {
                    case Model.Obiekty.itemNode.State.Normal:
                        image = new System.Drawing.Bitmap(Assembly.GetEntryAssembly().GetManifestResourceStream("Dranelor.Resources.Normal_black.png"));
                        break;

                    case Model.Obiekty.itemNode.State.notification_send:
                        image = new System.Drawing.Bitmap(Assembly.GetEntryAssembly().GetManifestResourceStream("Dranelor.Resources.autoMailer_black.png"));
                        break;
                }
                item.Image = image;
                item.Text = this._controler.readString("nodeState", state.ToString(), state.ToString());
                item.Tag = state;
                item.Click += new EventHandler(this.item_Click);
                items.Items.Add(item);
            }
        }

        /// <summary>
        /// Writes the chosen state into the selected tree node's item as an int, then has the
        /// controller save the node. The selected node's Tag is expected to be an itemNode.
        /// </summary>
        private void item_Click(object sender, EventArgs e)
        {
            Model.Obiekty.itemNode.State state = (Model.Obiekty.itemNode.State)(sender as KryptonContextMenuItem).Tag;
            if (this.tree.SelectedNode != null)
            {
                Model.Obiekty.itemNode tag = this.tree.SelectedNode.Tag as Model.Obiekty.itemNode;
                tag.updateValue(Model.Obiekty.itemNode.TREEFILED.TRE_State, (int)state, true);
                this._controler.UpdateNode(tag);
            }
        }

        public void setButtonProperty(KryptonRibbonGroupButton btn)
        {
            // The add button shares the ribbon button's context menu, so both show the same add
            // options.
            this.btnAdd.KryptonContextMenu = btn.KryptonContextMenu;
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            this.testsView1.ShowDetails();
        }

        /// <summary>
        /// Unchecks every test type in the filter menu and passes null to showOnlyTypes to clear
        /// the filter.
        /// </summary>
        private void btnClearFilter_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            foreach (IndexedContextMenuCB item in this.menuFilter.Items)
            {
                if (((item.Tag != null) && (item.Tag is TestType)) && (item != null))
                {
                    item.Checked = false;
                }
            }
            this.testsView1.showOnlyTypes(null);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Unchecks every graph type, redraws with the parameterless prepareDataForGraph, and then
        /// forces a garbage collection.
        /// </summary>
        private void btnClearGraphFilter_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            foreach (IndexedContextMenuCB item in this.menuGraph.Items)
            {
                if (((item.Tag != null) && (item.Tag is TestType)) && (item != null))
                {
                    item.Checked = false;
                }
            }
            this.prepareDataForGraph();
            GC.Collect();
            this.Cursor = Cursors.Default;
        }

        public void SetFocusOnFirstTab()
        {
            // Switches kryptonNavigator1 to the overall tests page.
            this.kryptonNavigator1.SelectedPage = this.pageOverAllTests;
        }

        /// <summary>
        /// Attaches the chosen files to a test, wrapping each file as a ValueBinary. If tests are
        /// selected in the overall grid, the files go to the first selected one. Otherwise a new
        /// test is created for the current node with the current time and added to the grid. The
        /// documents page is refreshed in both cases. Cancelling the dialog adds nothing.
        /// </summary>
        private void btnAddFile_Click(object sender, EventArgs e)
        {
            List<Model.Obiekty.Test> selected = this.overallTestGrid1.getSelected();
            if ((selected != null) && (selected.Count > 0))
            {
                Model.Obiekty.Test test = selected[0];
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Multiselect = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    List<TestPrototype> valuesList = new List<TestPrototype>();
                    foreach (string str in dialog.FileNames)
                    {
                        ValueBinary binary = new ValueBinary(str);
                        valuesList.Add(binary);
                    }
                    this._controler.addNewTest(test, valuesList);
                    this.prepareDocs(test);
                }
            }
            else
            {
                OpenFileDialog dialog2 = new OpenFileDialog();
                dialog2.Multiselect = true;
                if (dialog2.ShowDialog() == DialogResult.OK)
                {
                    List<TestPrototype> list2 = new List<TestPrototype>();
                    foreach (string str2 in dialog2.FileNames)
                    {
                        ValueBinary item = new ValueBinary(str2);
                        list2.Add(item);
                    }
                    Model.Obiekty.Test test2 = this._controler.addNewTest(this._controler.CurrentNode, DateTime.Now, list2);
                    this.overallTestGrid1.addTest(test2);
                    this.prepareDocs(test2);
                }
            }
        }

        private void btnDeleteDfPlusTest_Click(object sender, EventArgs e)
        {
            // The confirmation is asked before the selection is checked, so it appears even when
            // no rows are selected.
            DialogResult result = KryptonMessageBox.Show(frmMain.MainForm, this._controler.readString("Dialogs", "TestsDeletion", "Are you sure that you want to delete this items?"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (((this.MetersTable.SelectedRows != null) && (this.MetersTable.SelectedRows.Count > 0)) && (result == DialogResult.Yes))
            {
                List<MedicalTest> tests = new List<MedicalTest>();
                // Walks the selection backwards because each removed row also leaves SelectedRows.
                // Going down from the end keeps the remaining indexes valid.
                for (int i = this.MetersTable.SelectedRows.Count - 1; i >= 0; i--)
                {
                    DataGridViewRow row = this.MetersTable.SelectedRows[i];
                    if ((row.Tag != null) && (row.Tag is MedicalTest))
                    {
                        tests.Add(row.Tag as MedicalTest);
                        this.MetersTable.Rows.Remove(row);
                    }
                }
                // The controller receives the whole batch in one call, after the rows have left
                // the grid.
                this._controler.RemoveDfTest(tests);
            }
        }

        private void btnDelFiles_Click(object sender, EventArgs e)
        {
            this.tableFiles.deleteSelected();
        }

        private void btnDelTest_Click(object sender, EventArgs e)
        {
            this.testsView1.deleteSelected();
        }

        private void btnOtherTestsTemplate_Click(object sender, EventArgs e)
        {
            DialogResult result;
            OtherTest item = frmOtherTestWindow.showForm(this._controler, out result);
            // The template is assigned only when the dialog returns OK or Yes and an object came
            // back.
            if ((result == DialogResult.OK || result == DialogResult.Yes) && item != null)
            {
                _controler.AssignTemplateToNode(item, _controler.CurrentNode);
            }
        }

        /// <summary>
        /// Starts a new other-test run from the current node's template. With a template and a
        /// selected test, the run is attached to the first selected test. Without a template, a
        /// warning is shown, even if tests are selected. With a template but no selection, a new
        /// test is created and saved first.
        /// </summary>
        private void btnAddOtherTest_Click(object sender, EventArgs e)
        {
            List<Model.Obiekty.Test> selected = this.overallTestGrid1.getSelected();
            OtherTest test2 = this._controler.GetOtherTestsTemplateForNode(_controler.CurrentNode);
            if ((selected != null) && (selected.Count > 0) && test2 != null)
            {
                Model.Obiekty.Test test = selected[0];
                PrepareViewForNewOtherTest(test, test2);
            }
            else if (test2 == null)
            {
                KryptonMessageBox.Show(frmMain.MainForm, _controler.readString("Dialogs", "NoTemplate", "No test template found."), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                string p1 = string.Empty;
                if (_controler.USER != null)
                {
                    p1 = _controler.USER.Name;
                }

                // The new test starts with ID -1, the logged-in user's name (empty if there is
                // none) and a SKIP evaluation, and it is added to the grid before the run.
                Model.Obiekty.Test test = new Model.Obiekty.Test(-1, _controler.CurrentNode.getID, DateTime.Now, p1, Evaluate.SKIP);
                this._controler.addNewTest(test);
                overallTestGrid1.addTest(test);
                PrepareViewForNewOtherTest(test, test2);
            }
        }

        /// <summary>
        /// Shows the management dialog for the template. On OK, it stores the results under the
        /// test and evaluates them. The verdict starts as PASS, and the first sub-test that is not
        /// PASS turns it to FAIL, which is saved at once before the loop stops. For example,
        /// sub-tests PASS, SKIP, PASS give FAIL at the second one. The dialog is disposed whatever
        /// the result.
        /// </summary>
        private void PrepareViewForNewOtherTest(Model.Obiekty.Test test, OtherTest template)
        {
            frmOtherTerstManagment managment = new frmOtherTerstManagment(this._controler, template);
            DialogResult result = managment.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                this._controler.AddOtherTestToNode(template, test);
                Evaluate eValue = Evaluate.PASS;
                foreach (Model.Obiekty.OtherSubTest subTest in template.TestList)
                {
                    if (subTest.TryGetEvaluate() != Evaluate.PASS || subTest.TryGetEvaluate() == Evaluate.SKIP)
                    {
                        eValue = Evaluate.FAIL;
                        test.setEvaluate(eValue);
                        _controler.updateTest(test);
                        overallTestGrid1.UpdateTest(test);
                        break;
                    }
                }
                // For the CEE tester model, the final verdict (PASS or FAIL) and the template name
                // as Norm are saved again.
                if (test.TesterModel == Model.DostawcyDanych.Settings.TesterModel.CEE)
                {
                    test.setEvaluate(eValue);
                    test.Norm = template.Name;
                    _controler.updateTest(test);
                    overallTestGrid1.UpdateTest(test);
                }

                // Refills the other-tests grid so the new results appear immediately.
                this.prepareOtherTests(test);
            }
            managment.Dispose();
        }
    }
}
