/*
 * Lets the user build a sequence of meter tests, run it on the meter through a
 * SeculifeSRConfigurator, review and re-evaluate the results, and pass them to a GFManager parser.
 * PrepareView fills the left panel with one SequenceItem per AvailableTests value, and adding an
 * item queues a SequenceView in kryptonGroupBox2's panel. Run reads those views in panel order,
 * sets their parameters and starts the sequence. Each result that arrives is checked against its
 * view's "Limit", stored in TestMap under the controller's current node and mirrored in treeView1.
 * OK sends TestMap to the parser, and closing aborts any running operation and unhooks from the
 * controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ComponentFactory.Krypton.Toolkit;
using Contrtoler.Parsers;
using Controler;
using Controler.Interfaces;
using Dranelor.ImportView.SequenceView;
using DranelorFetcher.Meters;
using DranelorFetcher.Meters.Extensions;
using DranelorFetcher.Structures.Base;
using Dranelor.Properties;
using DranelorFetcher.Structures.SecuLife_SR;
using Model;
using Model.Obiekty;

namespace Dranelor.ImportView
{
    /// <summary>
    /// Formularz autokonfigurowalnej sekwencji testów dla ICTesterów
    /// </summary>
    public class frmConfigurableSequencesMeter : KryptonForm
    {
        /// <summary>
        /// Supplies localized strings, the CurrentNode used as the TestMap key, and the DataSource
        /// for parsing; it is set to null when the form closes.
        /// </summary>
        private Controler.Controler _controler;
        private SeculifeSRConfigurator _seculife;
        /// <summary>
        /// Results grouped by the item node that was current when each arrived. Each key matches
        /// one top-level tree node whose child Tags are that key's list entries, and deletions
        /// update both, so OK parses exactly what the tree shows.
        /// </summary>
        private Dictionary<itemNode, List<TestMemoryNode>> TestMap;
        /// <summary>
        /// Built in the full constructor with the meter's device data; it receives TestMap only
        /// when OK is pressed.
        /// </summary>
        private GFManager _parser;
        private TableLayoutPanel tableLayoutPanel1;
        protected TreeView treeView1;
        protected KryptonGroupBox groupTestProcedures;
        private TableLayoutPanel tableLayoutPanel2;
        private KryptonLabel lblTests;
        private KryptonButton btnDelete;
        private TableLayoutPanel tableLayoutPanel3;
        protected KryptonButton btnOk;
        protected KryptonButton btnCancel;
        private KryptonGroupBox kryptonGroupBox1;
        private TableLayoutPanel tableLayoutPanel4;
        private KryptonButton btnRun;
        private KryptonButton btnAbort;
        private KryptonButton btnSaveSequence;
        private KryptonButton btnLoadSequence;
        private KryptonButton btnClearSequence;
        private KryptonGroupBox kryptonGroupBox2;
        private KryptonButton btnEvaluate;
        protected KryptonContextMenu dfTreeMenu;
        protected KryptonContextMenuItems kryptonContextMenuItems1;
        protected KryptonContextMenuItem kryptonContextMenuItem1;
        protected KryptonContextMenuItem kryptonContextMenuItem3;
        protected KryptonContextMenuItems kryptonContextMenuItems2;
        protected KryptonContextMenuItem kryptonContextMenuItem4;
        protected KryptonContextMenuItem kryptonContextMenuItem5;
        protected KryptonContextMenuItem kryptonContextMenuItem6;
        private KryptonButton btnEditSequence;
        private IContainer components = null;

        /// <summary>
        /// Builds the controls and switches the tree to full owner draw, so treeView1_DrawNode
        /// paints every node; the working constructor chains to this one.
        /// </summary>
        public frmConfigurableSequencesMeter()
        {
            InitializeComponent();

            treeView1.DrawNode += treeView1_DrawNode;
            treeView1.NodeMouseClick+=treeView1_NodeMouseClick;
            treeView1.DrawMode = TreeViewDrawMode.OwnerDrawAll;
        }
        /// <summary>
        /// Only right clicks on tagged nodes open the menu. The clicked node is selected first
        /// because the menu handlers act on SelectedNode. The evaluation submenu is hidden for item
        /// nodes, since evaluations are stored on tests.
        /// </summary>
        void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button==MouseButtons.Right &&
                e.Node.Tag!=null &&
                e.Node.Tag is TestMemoryNode)
            {
                treeView1.SelectedNode = e.Node;
                kryptonContextMenuItem3.Visible = true;
                dfTreeMenu.Show(e.Node);
            }
            else if (e.Button==MouseButtons.Right &&
                e.Node.Tag!=null &&
                e.Node.Tag is itemNode)
            {
                treeView1.SelectedNode = e.Node;
                kryptonContextMenuItem3.Visible=false;
                dfTreeMenu.Show(e.Node);
            }
        }

        /// <summary>
        /// The configurator may raise this off the UI thread; BeginInvoke posts the dialog without
        /// blocking the raising thread.
        /// </summary>
        protected void _seculife_OperationError(object sender, OperationErrorEventArgs e)
        {
            if(InvokeRequired)
                BeginInvoke(new MethodInvoker(ShowErrorDialog));
            else
                ShowErrorDialog();
        }

        private void ShowErrorDialog()
        {
            KryptonMessageBox.Show(this,
                                   _controler.readString(Name, "DfError",
                                                         "Error occurred. Please check tester indication"), "",
                                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Shared by the delete menu item and btnDelete. After a Yes answer, a test node is removed
        /// from its parent's list in TestMap and from the tree, and an item node is removed as a
        /// key together with its whole subtree. Any other selection does nothing.
        /// </summary>
        private void kryptonContextMenuItem1_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode!=null && treeView1.SelectedNode.Tag!=null && treeView1.SelectedNode.Tag is TestMemoryNode)
            {
                DialogResult result = KryptonMessageBox.Show(this,
                                                             _controler.readString("Dialogs",
                                                                                   "TestsDeletion", ""), "",
                                                             MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result==DialogResult.Yes)
                {
                    //usuwamy testy z mapy
                    var testNode = treeView1.SelectedNode.Tag as TestMemoryNode;

                    // AddTestToTree always puts test nodes directly under an item node, so the
                    // parent's Tag is the TestMap key that holds this test.
                    var root = treeView1.SelectedNode.Parent;
                    var valNode = root.Tag as itemNode;

                    var tests = TestMap[valNode];

                    tests.Remove(testNode);
                    treeView1.SelectedNode.Remove();
                }
            }
            else if (treeView1.SelectedNode!=null && treeView1.SelectedNode.Tag!=null && treeView1.SelectedNode.Tag is itemNode)
            {
                DialogResult result=KryptonMessageBox.Show(this,"","",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                if(result==DialogResult.Yes)
                {
                    var valNode = treeView1.SelectedNode.Tag as itemNode;
                    TestMap.Remove(valNode);
                    treeView1.SelectedNode.Remove();
                }
            }
        }
        /// <summary>
        /// Manual override to Pass; Invalidate repaints the tree because DrawNode reads Evaluation
        /// to pick the icon.
        /// </summary>
        private void kryptonContextMenuItem4_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag != null && treeView1.SelectedNode.Tag is TestMemoryNode)
            {
                var test = treeView1.SelectedNode.Tag as TestMemoryNode;
                test.Evaluation = MemoryStructure.Evaluate.Pass;

                treeView1.Invalidate();
            }
        }
        /// <summary>
        /// Manual override to Fail, repainted the same way as the Pass override.
        /// </summary>
        private void kryptonContextMenuItem5_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag != null && treeView1.SelectedNode.Tag is TestMemoryNode)
            {
                var test = treeView1.SelectedNode.Tag as TestMemoryNode;
                test.Evaluation = MemoryStructure.Evaluate.Fail;

                treeView1.Invalidate();
            }
        }
        /// <summary>
        /// Manual override to Skip, repainted the same way as the Pass override.
        /// </summary>
        private void kryptonContextMenuItem6_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag != null && treeView1.SelectedNode.Tag is TestMemoryNode)
            {
                var test = treeView1.SelectedNode.Tag as TestMemoryNode;
                test.Evaluation = MemoryStructure.Evaluate.Skip;

                treeView1.Invalidate();
            }
        }
        /// <summary>
        /// Item nodes are painted by hand: highlight, expand glyph, bold "Name | ShortName" and a
        /// dotted frame when selected. Test nodes are drawn by the system with an evaluation icon
        /// added right of the label. All other nodes, such as measurement lines, are drawn by the
        /// system only.
        /// </summary>
        private void treeView1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e.Node != null && e.Node.Tag != null && e.Node.Tag is itemNode)
            {
                // The highlight extends 4 px left of and 35 px right of the node bounds. For
                // example, X=20 and Width=100 give a band from 16 to 155 px, two pixels shorter
                // than the row.
                Rectangle rec = new Rectangle(e.Node.Bounds.X - 4, e.Node.Bounds.Y,
                                              e.Node.Bounds.Width + 35, e.Node.Bounds.Height - 2);
                if (e.Node.IsSelected)
                {
                    SolidBrush sb = new SolidBrush(SystemColors.MenuHighlight);
                    e.Graphics.FillRectangle(sb, rec);
                }

                Font f = new Font("Arial", 10, FontStyle.Bold);

                // The glyph sits at a fixed x of 5 px regardless of indent; this suits item nodes,
                // which are always added at the root.
                var r = new Rectangle(5, e.Bounds.Location.Y, 16, 16);

                var elem = e.Node.IsExpanded
                               ? VisualStyleElement.TreeView.Glyph.Opened
                               : VisualStyleElement.TreeView.Glyph.Closed;

                var renderer = new VisualStyleRenderer(elem);
                renderer.DrawBackground(e.Graphics, r);


                var n = e.Node.Tag as itemNode;
                // The text starts 16 px past the node's X so it clears the glyph drawn at the left
                // edge.
                var pt = new Point(e.Bounds.Location.X + 16, e.Bounds.Location.Y);
                e.Graphics.DrawString(n.Name + " | " + n.ShortName, f,
                                      Brushes.Black, pt);


                if (e.Node.IsSelected)
                {
                    SizeF size = e.Graphics.MeasureString(e.Node.Text, f);
                    size.Width = ClientRectangle.Width - 2 - e.Node.Bounds.X;
                    size.Height = size.Height + 1;

                    var pen = new Pen(Color.FromArgb(128, 128, 128));
                    pen.DashStyle = DashStyle.Dot;
                    e.Graphics.DrawRectangle(pen, rec);
                }
            }
            else if (e.Node != null && e.Node.Tag != null && e.Node.Tag is TestMemoryNode)
            {
                // The system draws the label, and the icon goes just past the label's right edge,
                // so the two do not overlap.
                e.DrawDefault = true;
                var test = e.Node.Tag as TestMemoryNode;
                
                // Fail and Skip icons are scaled to 14x14, while Pass is drawn at the image's own
                // size. Any other Evaluation value gets no icon.
                if (test.Evaluation == MemoryStructure.Evaluate.Fail)
                    e.Graphics.DrawImage(Resources.eval_fail, new Rectangle(new Point(e.Node.Bounds.X+e.Node.Bounds.Width, e.Bounds.Y), new Size(14, 14)));
                else if (test.Evaluation == MemoryStructure.Evaluate.Pass)
                    e.Graphics.DrawImage(Resources.eval_pass, new Point(e.Node.Bounds.X+e.Node.Bounds.Width, e.Bounds.Y));
                else if (test.Evaluation == MemoryStructure.Evaluate.Skip)
                    e.Graphics.DrawImage(Resources.eval_skip, new Rectangle(new Point(e.Node.Bounds.X+e.Node.Bounds.Width, e.Bounds.Y), new Size(14, 14)));
            }
            else
                e.DrawDefault = true;
        }

        /// <summary>
        /// The order of these steps matters. _seculife must exist before PrepareView, which asks it
        /// for each test's fields. The language is loaded for existing controls before PrepareView,
        /// so the new SequenceItems load their own text through s.LoadLang.
        /// </summary>
        public frmConfigurableSequencesMeter(Controler.Controler controler, Meter meter)
            : this()
        {
            _seculife = new SeculifeSRConfigurator(meter);
            TestMap = new Dictionary<itemNode, List<TestMemoryNode>>();

            _seculife.TestResultsRetrieved += _seculife_TestResultsRetrieved;

            _controler = controler;
            _controler.ItemNodeChanged += _controler_ItemNodeChanged;
            FormClosing += frmConfigurableSequencesMeter_FormClosing;

            //nagłówek
            Text = meter.Model.ToString() + " SN: " + meter.BasicInformation.SerialNumber;

            _controler.LoadLang(Controls, true, Name);
            _controler.LoadLangForMenu(dfTreeMenu);

            PrepareView();
            _seculife.OperationError += _seculife_OperationError;

            _parser = new GFManager(_controler);
            // The parser's device uses the import model from ImportSupport together with the
            // meter's serial number and software version.
            _parser.Device = new TestingDevice
            {
                Model =  Controler.Interfaces.ImportSupport.Model,
                SerialNumber = meter.BasicInformation.SerialNumber,
                SoftwareVersion = meter.BasicInformation.SoftwareVersion
            };
            _parser.SelectedMeter = meter;


            // btnEvaluate gets its own context menu that reuses the Pass/Fail/Skip items, so the
            // same handlers apply to the selected tree node.
            btnEvaluate.KryptonContextMenu = new KryptonContextMenu();
            btnEvaluate.KryptonContextMenu.Items.Add(kryptonContextMenuItems2);
            
        }
        /// <summary>
        /// May run off the UI thread. TestMap is updated on the caller's thread, and the tree
        /// update is marshalled with the synchronous Invoke. Any exception is only logged; one
        /// thrown in ValidateTest happens before TestMap is touched, so that result is dropped.
        /// </summary>
        void _seculife_TestResultsRetrieved(object sender, TestResultsRetrievedEventArgs e)
        {
            try
            {

                //validate
                ValidateTest(e.TestMemoryNode);

                // The key is whatever node the controller holds when the result arrives. If the
                // current node changes during a run, later results are filed under the new node.
                if (TestMap.ContainsKey(_controler.CurrentNode))
                {
                    TestMap[_controler.CurrentNode].Add(e.TestMemoryNode);
                }
                else
                {
                    TestMap.Add(_controler.CurrentNode, new List<TestMemoryNode> { e.TestMemoryNode });
                }

                if(InvokeRequired)
                {
                    Invoke(new MethodInvoker(() =>
                                                 {
                                                     AddTestToTree(e.TestMemoryNode);
                                                 }));
                }
                else
                {
                    AddTestToTree(e.TestMemoryNode);
                }

            }
            catch(Exception exc)
            {
                ProgramData.LogInfo("seculifeSR form.+\n" + exc.Message + "\nSource:\n" + exc.Source);
            }
        }

        /// <summary>
        /// MinMaxAndAverage results keep the evaluation they arrived with. Otherwise every queued
        /// view whose name equals the test type, ignoring case, and that has a "Limit" value sets
        /// Pass or Fail; if several match, the last one wins. With no matching view the evaluation
        /// is left unchanged.
        /// </summary>
        private void ValidateTest(TestMemoryNode test)
        {
            if(test.TestType==MemoryStructure.TestType.MinMaxAndAverage) return;

            var cnt = kryptonGroupBox2.Panel;
            if(cnt.Controls.Count>0)
            {
                foreach(Control item in cnt.Controls)
                {
                    if(item is SequenceView.SequenceView )
                    {
                        var t = item as SequenceView.SequenceView;
                        if(t.Values.ContainsKey("Limit"))
                        {
                            if(t.GetName.ToLower()==test.TestType.ToString().ToLower())
                            {
                                var limit = t.Values["Limit"];
                                double l = -1;
                                double r = -1;
                                // The measured value chosen by GetDefaultValue and the limit are
                                // both converted to their default unit, so the two are compared on
                                // the same scale.
                                ValueOperation.ParseToDefaultUnit(GetDefaultValue(test),out r );
                                ValueOperation.ParseToDefaultUnit(limit, out l);
                                var unit = ValueOperation.ParseUnitFromValue(limit);

                                test.Evaluation = MemoryStructure.Evaluate.Skip;

                                if(test.TestType!=MemoryStructure.TestType.MinMaxAndAverage && IsValid(r, l, test.TestType))
                                    test.Evaluation = MemoryStructure.Evaluate.Pass;
                                else if (test.TestType!=MemoryStructure.TestType.MinMaxAndAverage)
                                    test.Evaluation = MemoryStructure.Evaluate.Fail;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// CtRatio passes when the result is at or above the limit, and every other type passes
        /// when at or below it. For example, result 0.5 with limit 1 fails for CtRatio and passes
        /// for Pulse; equality passes both ways.
        /// </summary>
        private bool IsValid(double result, double limit, MemoryStructure.TestType type)
        {
            bool t=false;
            if(type==MemoryStructure.TestType.CtRatio)
            {
                t = result >= limit;
            }
            else
            {
                t = result <= limit;
            }
            return t;
        }
        /// <summary>
        /// Picks the one measurement compared with the limit. Pulse, PhaseAngleError and Test_LCD
        /// prefer a first key and fall back to a second when the first is absent or empty: K3 then
        /// K4, element 1 then 2, LCD B then A. Test types not listed return an empty string.
        /// </summary>
        private string GetDefaultValue(TestMemoryNode test)
        {
            switch (test.TestType)
            {
                case MemoryStructure.TestType.KfactorCalculation:
                    return test.MeasurementResults[MemoryStructure.ResultIdentificator.KFACTOR_TEST_ABSOLUTE_ERROR];
                case MemoryStructure.TestType.CtRatio:
                    return test.MeasurementResults[MemoryStructure.ResultIdentificator.CTRATIO_TEST_PHASE_ERROR];
                case MemoryStructure.TestType.Pulse:
                    return test.MeasurementResults.ContainsKey(MemoryStructure.ResultIdentificator.PULSE_TEST_CHANNEL_K3) &&
                        !string.IsNullOrEmpty(test.MeasurementResults[MemoryStructure.ResultIdentificator.PULSE_TEST_CHANNEL_K3])
                        ? test.MeasurementResults[MemoryStructure.ResultIdentificator.PULSE_TEST_CHANNEL_K3]
                        : test.MeasurementResults[MemoryStructure.ResultIdentificator.PULSE_TEST_CHANNEL_K4];
                case MemoryStructure.TestType.PhaseAngleError:
                    return test.MeasurementResults.ContainsKey(MemoryStructure.ResultIdentificator.PHASE_ERROR_ELEMENT_1) &&
                        !string.IsNullOrEmpty(test.MeasurementResults[MemoryStructure.ResultIdentificator.PHASE_ERROR_ELEMENT_1])
                        ? test.MeasurementResults[MemoryStructure.ResultIdentificator.PHASE_ERROR_ELEMENT_1]
                        : test.MeasurementResults[MemoryStructure.ResultIdentificator.PHASE_ERROR_ELEMENT_2];
                case MemoryStructure.TestType.Test_LED:
                    return test.MeasurementResults[MemoryStructure.ResultIdentificator.LED_TEST_CONSTANT_ACTIVE];
                case MemoryStructure.TestType.Test_LCD:
                    return test.MeasurementResults.ContainsKey(MemoryStructure.ResultIdentificator.DISPLAY_TEST_LCD_B) &&
                        !string.IsNullOrEmpty(test.MeasurementResults[MemoryStructure.ResultIdentificator.DISPLAY_TEST_LCD_B])
                        ? test.MeasurementResults[MemoryStructure.ResultIdentificator.DISPLAY_TEST_LCD_B]
                        : test.MeasurementResults[MemoryStructure.ResultIdentificator.DISPLAY_TEST_LCD_A];
            }
            return string.Empty;
        }

        /// <summary>
        /// Searches only top-level nodes and matches by reference on Tag; returns null when the
        /// item has no node yet.
        /// </summary>
        private TreeNode FindNodeByTag(itemNode node)
        {
            foreach (TreeNode t in treeView1.Nodes)
            {
                if(t.Tag==node)
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// Files the result under the node for the controller's current item, creating that root
        /// node when missing. The test child shows the TestType name, and each measurement becomes
        /// a grandchild "key: value". A key that starts with the type name plus "_" loses that
        /// prefix, and the match is case-sensitive.
        /// </summary>
        private void AddTestToTree(TestMemoryNode test)
        {
            var n = _controler.CurrentNode;

            var node = FindNodeByTag(n);
            TreeNode tNode = null;
            
            if (node!=null)
                tNode = node.Nodes.Add(test.TestType.ToString());
            else
            {
                node=treeView1.Nodes.Add(n.Name+" | "+n.ShortName);
                node.Tag = n;
                tNode = node.Nodes.Add(test.TestType.ToString());
            }

            foreach (var item in test.MeasurementResults.Keys)
            {
                // "E" is lowered to "e" before formatting, and "NaN" is removed from the formatted
                // text, so a NaN measurement shows as an empty value.
                string value = ValueOperation.
                    ParseToAwesomeValue(test.MeasurementResults[item].Replace("E","e")).
                    Replace("NaN","");
                var tt = tNode.Nodes.Add(
                    item.ToString().Replace(test.TestType.ToString() + "_", "")
                    + ": " + value);
            }
            // The Tag marks this node as a test for the click menu, the delete handler and
            // DrawNode.
            tNode.Tag = test;
            node.Expand();
            tNode.Expand();
        }

        /// <summary>
        /// Stops any running operation, releases the meter from the parser and detaches from the
        /// controller. Both fields are nulled afterwards, so handlers that use them must not run
        /// after the form closes.
        /// </summary>
        void frmConfigurableSequencesMeter_FormClosing(object sender, FormClosingEventArgs e)
        {
            _seculife.AbortOperation();
            _seculife = null;

            _parser.SelectedMeter = null;

            _controler.ItemNodeChanged -= _controler_ItemNodeChanged;
            _controler = null;
        }

        void _controler_ItemNodeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds one SequenceItem row per AvailableTests value to tableLayoutPanel2, below lblTests
        /// in row 0. Each item gets its fields from _seculife, callbacks for options and
        /// validation, and a RequestAdd handler. Name is set to the enum name so btnEditSequence
        /// can find the item by it.
        /// </summary>
        private void PrepareView()
        {
            var t=(SeculifeSRConfigurator.AvailableTests[])Enum.GetValues(typeof(SeculifeSRConfigurator.AvailableTests));
            var o = new List<SeculifeSRConfigurator.AvailableTests>(t);

            tableLayoutPanel2.RowStyles.Clear();
            tableLayoutPanel2.RowStyles.Add(new RowStyle {SizeType = SizeType.AutoSize});

            foreach(var item in o)
            {
                // RowCount grows before the add, so the first test lands in row 1 and the n-th
                // test in row n.
                tableLayoutPanel2.RowCount++;
                tableLayoutPanel2.RowStyles.Add(new RowStyle { SizeType = SizeType.AutoSize });

                var f = new SequenceItem.RequestFieldOptions(GetOptiosFor);
                var s = new SequenceItem(item.ToString(), _seculife.GetFieldsFor(item),f);
                s.Name = item.ToString();
                s.LoadLang(_controler);
                s.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                tableLayoutPanel2.Controls.Add(s,0,tableLayoutPanel2.RowCount-1);

                s.RequestAdd+=SequenceItemRequestAdd;
                s.RequestValidate = ValidateValue;
            }
        }

        /// <summary>
        /// Copies the values of each queued SequenceView back into the left-panel SequenceItem of
        /// the same name; the search covers nested controls. Views with no matching item are
        /// skipped.
        /// </summary>
        private void btnEditSequence_Click(object sender, EventArgs e)
        {
            var cnt = kryptonGroupBox2.Panel;
            if (cnt.Controls.Count > 0)
            {
                foreach (Control item in cnt.Controls)
                {
                    if (item is SequenceView.SequenceView)
                    {
                        var t = (SequenceView.SequenceView) item;
                        var ctrl = tableLayoutPanel2.Controls.Find(t.GetName, true);
                        if (ctrl != null && ctrl.Length > 0)
                        {
                            var a = (SequenceItem)ctrl[0];
                            a.RefreshSettings(t.Values);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// test must be an AvailableTests name; Enum.Parse throws ArgumentException for any other
        /// string.
        /// </summary>
        private bool ValidateValue(string test,string field, string value)
        {
            var a = (SeculifeSRConfigurator.AvailableTests) Enum.Parse(typeof (SeculifeSRConfigurator.AvailableTests), test);
            return _seculife.ValidateField(a, field, value);
        }

        private List<SeculifeSR.OptionItem> GetOptiosFor(string test, string field)
        {
            var a = (SeculifeSRConfigurator.AvailableTests) Enum.Parse(typeof (SeculifeSRConfigurator.AvailableTests), test);
            return _seculife.GetAvailableOptionsFor(a, field);
        }

        /// <summary>
        /// Queues a view holding the item's type and current values. Views are placed in one row,
        /// each 7 px right of the last control, and the first keeps its default location.
        /// </summary>
        void SequenceItemRequestAdd(object sender, EventArgs e)
        {
            var t = sender as SequenceItem;
            var s = new SequenceView.SequenceView(t.Type(), t.GetValues());
            
            var cnt = kryptonGroupBox2.Panel;

            if (cnt.Controls.Count > 0)
            {
                var lastLocation = cnt.Controls[cnt.Controls.Count-1].Location;
                if(cnt.Width-lastLocation.X+s.Width+7>0)
                {
                    s.Location = new Point(lastLocation.X + cnt.Controls[cnt.Controls.Count-1].Width + 7, lastLocation.Y);
                    cnt.Controls.Add(s);
                }
            }
            else
            {
                cnt.Controls.Add(s);
            }
        }

        /// <summary>
        /// Does nothing when no view is queued. Each view contributes its test, in panel order, and
        /// its parameters by name. SequenceFinished is subscribed before StartSequence so an early
        /// finish is not missed.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            var cnt=kryptonGroupBox2.Panel;
            if(cnt.Controls.Count>0)
            {
                List<SeculifeSRConfigurator.AvailableTests> testList = new List<SeculifeSRConfigurator.AvailableTests>();
                foreach(Control item in cnt.Controls)
                {
                    if(item is SequenceView.SequenceView)
                    {
                        testList.Add((SeculifeSRConfigurator.AvailableTests) Enum.Parse(typeof (SeculifeSRConfigurator.AvailableTests), ((SequenceView.SequenceView) item).GetName));
                        _seculife.SetParameters(((SequenceView.SequenceView)item).GetName, ((SequenceView.SequenceView)item).Values);
                    }
                }

                // Subscribed on every run and removed inside the handler itself, so repeated runs
                // do not stack handlers.
                frmAbortableWaitForm.RequestAbort += frmAbortableWaitForm_RequestAbort;
                frmAbortableWaitForm.ShowForm(this, _controler.readString("Dialogs", "ImportStart", "Please wait"), "",
                                              _controler);
                
                _seculife.SequenceFinished += _seculife_SequenceFinished;
                _seculife.StartSequence(testList);
            }
        }

        /// <summary>
        /// Handles both a user abort and a normal finish. It unsubscribes, aborts and closes the
        /// wait form on the UI thread, and any exception is swallowed.
        /// </summary>
        void frmAbortableWaitForm_RequestAbort(object sender, EventArgs e)
        {
            frmAbortableWaitForm.RequestAbort -= frmAbortableWaitForm_RequestAbort;
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() =>
                                                 {
                                                     btnAbort_Click(null, null);
                                                     frmAbortableWaitForm.CloseForm();
                                                 }));
                }
                else
                {
                    btnAbort_Click(null, null);
                    frmAbortableWaitForm.CloseForm();
                }

                
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// A finished sequence reuses the abort path to close the wait form. _seculife is null
        /// after the form closes, hence the check before unsubscribing.
        /// </summary>
        void _seculife_SequenceFinished(object sender, EventArgs e)
        {
            frmAbortableWaitForm_RequestAbort(null,null);
            if (_seculife!=null)
                _seculife.SequenceFinished -= _seculife_SequenceFinished;
        }
        
        /// <summary>
        /// Exceptions from aborting are swallowed, so this can be called from the finish path
        /// without a live operation.
        /// </summary>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            try
            {
                _seculife.AbortOperation();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Parses every result still in TestMap against the controller's DataSource, reselects the
        /// current node and closes, which triggers the closing cleanup.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            _parser.BeginParse(TestMap, _controler.DataSource);
            _controler.setSelectedNode(_controler.CurrentNode);
            Close();
        }
        
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Clears only the queued sequence; TestMap and the result tree keep their entries.
        /// </summary>
        private void btnClearSequence_Click(object sender, EventArgs e)
        {
            var panel=kryptonGroupBox2.Panel;
            panel.Controls.Clear();
        }

        private void btnSaveSequence_Click(object sender, EventArgs e)
        {
            SaveFileDialog s=new SaveFileDialog();
            s.Filter = "XML files (*.xml)|*.xml";
            DialogResult dr = s.ShowDialog();

            if (dr == DialogResult.OK)
                SaveTemplate(s.FileName);
        }

        /// <summary>
        /// Nothing is saved when no view is queued. The template is keyed by view name, and
        /// Dictionary.Add throws ArgumentException if two queued views share a name.
        /// </summary>
        private void SaveTemplate(string path)
        {
            var cnt = kryptonGroupBox2.Panel;
            if (cnt.Controls.Count > 0)
            {
                var dict = new Dictionary<string, Dictionary<string, string>>();
                foreach (Control item in cnt.Controls)
                {
                    if (item is SequenceView.SequenceView)
                    {
                        var t = item as SequenceView.SequenceView;
                        dict.Add(t.GetName,t.Values);
                    }
                }
                Controler.ConfigurableMetersManager.SaveAsTemplate(path, dict);
            }
        }

        /// <summary>
        /// Each template entry becomes a SequenceView appended after any already queued, using the
        /// same placement as SequenceItemRequestAdd; existing views are kept.
        /// </summary>
        private void btnLoadSequence_Click(object sender, EventArgs e)
        {
            Dictionary<string, Dictionary<string, string>> data = null;
            OpenFileDialog s=new OpenFileDialog();
            s.Filter = "XML files (*.xml)|*.xml";
            DialogResult dr = s.ShowDialog();

            if (dr == DialogResult.OK)
            {
                data = Controler.ConfigurableMetersManager.LoadTemplate(s.FileName);

                if (data != null && data.Keys.Count > 0)
                {
                    foreach (var item in data.Keys)
                    {
                        var sv = new SequenceView.SequenceView(item, data[item]);
                        var cnt = kryptonGroupBox2.Panel;

                        if (cnt.Controls.Count > 0)
                        {
                            var lastLocation = cnt.Controls[cnt.Controls.Count - 1].Location;
                            if (cnt.Width - lastLocation.X + sv.Width + 7 > 0)
                            {
                                sv.Location = new Point(lastLocation.X + cnt.Controls[cnt.Controls.Count - 1].Width + 7,
                                                        lastLocation.Y);
                                cnt.Controls.Add(sv);
                            }
                        }
                        else
                        {
                            cnt.Controls.Add(sv);
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Opens the Pass/Fail/Skip menu attached in the constructor, anchored at the button.
        /// </summary>
        private void btnEvaluate_Click(object sender, EventArgs e)
        {
            btnEvaluate.KryptonContextMenu.Show(btnEvaluate);
        }

        /// <summary>
        /// Disposes the designer container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the tree in column 3 spanning four columns, the test list in column 0 over rows 0
        /// and 1, the sequence group in row 2 and OK/Cancel in row 3. btnDelete is wired to the
        /// same handler as the delete menu item, so both act on the selected node.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.treeView1 = new TreeView();
            this.groupTestProcedures = new KryptonGroupBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.lblTests = new KryptonLabel();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.btnOk = new KryptonButton();
            this.btnCancel = new KryptonButton();
            this.kryptonGroupBox1 = new KryptonGroupBox();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.btnRun = new KryptonButton();
            this.btnAbort = new KryptonButton();
            this.btnSaveSequence = new KryptonButton();
            this.btnLoadSequence = new KryptonButton();
            this.btnClearSequence = new KryptonButton();
            this.kryptonGroupBox2 = new KryptonGroupBox();
            this.btnEditSequence = new KryptonButton();
            this.btnDelete = new KryptonButton();
            this.btnEvaluate = new KryptonButton();
            this.dfTreeMenu = new KryptonContextMenu();
            this.kryptonContextMenuItems1 = new KryptonContextMenuItems();
            this.kryptonContextMenuItem1 = new KryptonContextMenuItem();
            this.kryptonContextMenuItem3 = new KryptonContextMenuItem();
            this.kryptonContextMenuItems2 = new KryptonContextMenuItems();
            this.kryptonContextMenuItem4 = new KryptonContextMenuItem();
            this.kryptonContextMenuItem5 = new KryptonContextMenuItem();
            this.kryptonContextMenuItem6 = new KryptonContextMenuItem();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.groupTestProcedures)).BeginInit();
            ((ISupportInitialize)(this.groupTestProcedures.Panel)).BeginInit();
            this.groupTestProcedures.Panel.SuspendLayout();
            this.groupTestProcedures.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)(this.kryptonGroupBox1)).BeginInit();
            ((ISupportInitialize)(this.kryptonGroupBox1.Panel)).BeginInit();
            this.kryptonGroupBox1.Panel.SuspendLayout();
            this.kryptonGroupBox1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((ISupportInitialize)(this.kryptonGroupBox2)).BeginInit();
            ((ISupportInitialize)(this.kryptonGroupBox2.Panel)).BeginInit();
            this.kryptonGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.White;
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
            this.tableLayoutPanel1.Controls.Add(this.treeView1, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupTestProcedures, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.kryptonGroupBox1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnDelete, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnEvaluate, 4, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(801, 704);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // treeView1
            // 
            this.treeView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.treeView1, 4);
            this.treeView1.Location = new Point(246, 33);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new Size(552, 414);
            this.treeView1.TabIndex = 12;
            // 
            // groupTestProcedures
            // 
            this.groupTestProcedures.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupTestProcedures.AutoSize = true;
            this.groupTestProcedures.AutoSizeMode = AutoSizeMode.GrowOnly;
            this.tableLayoutPanel1.SetColumnSpan(this.groupTestProcedures, 3);
            this.groupTestProcedures.Location = new Point(3, 0);
            this.groupTestProcedures.Margin = new Padding(3, 0, 3, 3);
            this.groupTestProcedures.Name = "groupTestProcedures";
            this.groupTestProcedures.Panel.Controls.Add(this.tableLayoutPanel2);
            this.tableLayoutPanel1.SetRowSpan(this.groupTestProcedures, 2);
            this.groupTestProcedures.Size = new Size(237, 447);
            this.groupTestProcedures.StateNormal.Back.Color1 = Color.DarkGray;
            this.groupTestProcedures.StateNormal.Content.ShortText.Color1 = Color.Black;
            this.groupTestProcedures.StateNormal.Content.ShortText.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.groupTestProcedures.TabIndex = 13;
            this.groupTestProcedures.Values.Heading = "";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoScroll = true;
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.BackColor = Color.LightGray;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.lblTests, 0, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 441F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 441F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 441F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 441F));
            this.tableLayoutPanel2.Size = new Size(233, 441);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // lblTests
            // 
            this.lblTests.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblTests.Location = new Point(3, 3);
            this.lblTests.Name = "lblTests";
            this.lblTests.Size = new Size(227, 435);
            this.lblTests.TabIndex = 10;
            this.lblTests.Values.Text = "kryptonLabel1";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel3, 7);
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.btnOk, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnCancel, 1, 0);
            this.tableLayoutPanel3.Location = new Point(0, 668);
            this.tableLayoutPanel3.Margin = new Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new Size(801, 36);
            this.tableLayoutPanel3.TabIndex = 16;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.btnOk.AutoSize = true;
            this.btnOk.Location = new Point(139, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(121, 30);
            this.btnOk.TabIndex = 0;
            this.btnOk.Values.Image = Resources.ok_24;
            this.btnOk.Values.Text = "kryptonButton1";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new Point(540, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(121, 30);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Values.Image = Resources.close24;
            this.btnCancel.Values.Text = "kryptonButton2";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // kryptonGroupBox1
            // 
            this.kryptonGroupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.kryptonGroupBox1, 7);
            this.kryptonGroupBox1.Location = new Point(3, 453);
            this.kryptonGroupBox1.Name = "kryptonGroupBox1";
            this.kryptonGroupBox1.Panel.Controls.Add(this.tableLayoutPanel4);
            this.kryptonGroupBox1.Size = new Size(795, 212);
            this.kryptonGroupBox1.TabIndex = 17;
            this.kryptonGroupBox1.Values.Heading = "";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.BackColor = SystemColors.Control;
            this.tableLayoutPanel4.ColumnCount = 6;
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 156F));
            this.tableLayoutPanel4.Controls.Add(this.btnRun, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnAbort, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnSaveSequence, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnLoadSequence, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnClearSequence, 5, 0);
            this.tableLayoutPanel4.Controls.Add(this.kryptonGroupBox2, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.btnEditSequence, 4, 0);
            this.tableLayoutPanel4.Dock = DockStyle.Fill;
            this.tableLayoutPanel4.Location = new Point(0, 0);
            this.tableLayoutPanel4.Margin = new Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Size = new Size(791, 206);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // btnRun
            // 
            this.btnRun.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnRun.AutoSize = true;
            this.btnRun.Location = new Point(3, 3);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(121, 30);
            this.btnRun.TabIndex = 0;
            this.btnRun.Values.Image = Resources.agt_update_drivers;
            this.btnRun.Values.Text = "kryptonButton1";
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            // 
            // btnAbort
            // 
            this.btnAbort.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnAbort.AutoSize = true;
            this.btnAbort.Location = new Point(130, 3);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new Size(121, 30);
            this.btnAbort.TabIndex = 1;
            this.btnAbort.Values.Image = Resources.close24;
            this.btnAbort.Values.Text = "kryptonButton2";
            this.btnAbort.Click += new EventHandler(this.btnAbort_Click);
            // 
            // btnSaveSequence
            // 
            this.btnSaveSequence.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnSaveSequence.AutoSize = true;
            this.btnSaveSequence.Location = new Point(257, 3);
            this.btnSaveSequence.Name = "btnSaveSequence";
            this.btnSaveSequence.Size = new Size(121, 30);
            this.btnSaveSequence.TabIndex = 2;
            this.btnSaveSequence.Values.Image = Resources.save_exit;
            this.btnSaveSequence.Values.Text = "kryptonButton3";
            this.btnSaveSequence.Click += new EventHandler(this.btnSaveSequence_Click);
            // 
            // btnLoadSequence
            // 
            this.btnLoadSequence.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnLoadSequence.AutoSize = true;
            this.btnLoadSequence.Location = new Point(384, 3);
            this.btnLoadSequence.Name = "btnLoadSequence";
            this.btnLoadSequence.Size = new Size(121, 30);
            this.btnLoadSequence.TabIndex = 3;
            this.btnLoadSequence.Values.Image = Resources.openDoc;
            this.btnLoadSequence.Values.Text = "kryptonButton4";
            this.btnLoadSequence.Click += new EventHandler(this.btnLoadSequence_Click);
            // 
            // btnClearSequence
            // 
            this.btnClearSequence.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnClearSequence.AutoSize = true;
            this.btnClearSequence.Location = new Point(573, 3);
            this.btnClearSequence.Name = "btnClearSequence";
            this.btnClearSequence.Size = new Size(121, 30);
            this.btnClearSequence.TabIndex = 4;
            this.btnClearSequence.Values.Image = Resources.reconnect;
            this.btnClearSequence.Values.Text = "kryptonButton5";
            this.btnClearSequence.Click += new EventHandler(this.btnClearSequence_Click);
            // 
            // kryptonGroupBox2
            // 
            this.kryptonGroupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.kryptonGroupBox2.AutoSize = true;
            this.tableLayoutPanel4.SetColumnSpan(this.kryptonGroupBox2, 6);
            this.kryptonGroupBox2.Location = new Point(3, 39);
            this.kryptonGroupBox2.Name = "kryptonGroupBox2";
            this.kryptonGroupBox2.Size = new Size(785, 164);
            this.kryptonGroupBox2.TabIndex = 5;
            this.kryptonGroupBox2.Values.Heading = "";
            // 
            // btnEditSequence
            // 
            this.btnEditSequence.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnEditSequence.AutoSize = true;
            this.btnEditSequence.Location = new Point(511, 3);
            this.btnEditSequence.Name = "btnEditSequence";
            this.btnEditSequence.Size = new Size(56, 30);
            this.btnEditSequence.TabIndex = 6;
            this.btnEditSequence.Values.Image = Resources.config_tools;
            this.btnEditSequence.Values.Text = "Edit";
            this.btnEditSequence.Click += new EventHandler(this.btnEditSequence_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.AutoSize = true;
            this.btnDelete.Location = new Point(246, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(62, 24);
            this.btnDelete.TabIndex = 15;
            this.btnDelete.Values.Image = Resources.delete_16;
            this.btnDelete.Values.Text = "Export";
            this.btnDelete.Click += new EventHandler(this.kryptonContextMenuItem1_Click);
            // 
            // btnEvaluate
            // 
            this.btnEvaluate.AutoSize = true;
            this.btnEvaluate.Location = new Point(314, 3);
            this.btnEvaluate.Name = "btnEvaluate";
            this.btnEvaluate.Size = new Size(62, 24);
            this.btnEvaluate.TabIndex = 15;
            this.btnEvaluate.Values.Image = Resources.nodeState;
            this.btnEvaluate.Values.Text = "Export";
            this.btnEvaluate.Click += new EventHandler(this.btnEvaluate_Click);
            // 
            // dfTreeMenu
            // 
            this.dfTreeMenu.Items.AddRange(new KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems1});
            this.dfTreeMenu.Tag = "dfTreeMenu";
            // 
            // kryptonContextMenuItems1
            // 
            this.kryptonContextMenuItems1.Items.AddRange(new KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItem1,
            this.kryptonContextMenuItem3});
            this.kryptonContextMenuItems1.Tag = "dfTreeMenu";
            // 
            // kryptonContextMenuItem1
            // 
            this.kryptonContextMenuItem1.Image = Resources.delete_16;
            this.kryptonContextMenuItem1.Tag = "menuDelete";
            this.kryptonContextMenuItem1.Text = "menuDelete";
            this.kryptonContextMenuItem1.Click += new EventHandler(this.kryptonContextMenuItem1_Click);
            // 
            // kryptonContextMenuItem3
            // 
            this.kryptonContextMenuItem3.Image = Resources.nodeState;
            this.kryptonContextMenuItem3.Items.AddRange(new KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems2});
            this.kryptonContextMenuItem3.Tag = "menuSetEval";
            this.kryptonContextMenuItem3.Text = "menuSetEval";
            // 
            // kryptonContextMenuItems2
            // 
            this.kryptonContextMenuItems2.Items.AddRange(new KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItem4,
            this.kryptonContextMenuItem5,
            this.kryptonContextMenuItem6});
            this.kryptonContextMenuItems2.Tag = "menuSetEval";
            // 
            // kryptonContextMenuItem4
            // 
            this.kryptonContextMenuItem4.Image = Resources.eval_pass;
            this.kryptonContextMenuItem4.Tag = "menuEvalPass";
            this.kryptonContextMenuItem4.Text = "menuEvalPass";
            this.kryptonContextMenuItem4.Click += new EventHandler(this.kryptonContextMenuItem4_Click);
            // 
            // kryptonContextMenuItem5
            // 
            this.kryptonContextMenuItem5.Image = Resources.eval_fail;
            this.kryptonContextMenuItem5.Tag = "menuEvalFail";
            this.kryptonContextMenuItem5.Text = "menuEvalFail";
            this.kryptonContextMenuItem5.Click += new EventHandler(this.kryptonContextMenuItem5_Click);
            // 
            // kryptonContextMenuItem6
            // 
            this.kryptonContextMenuItem6.Image = Resources.eval_skip;
            this.kryptonContextMenuItem6.Tag = "menuEvalSkip";
            this.kryptonContextMenuItem6.Text = "menuEvalSkip";
            this.kryptonContextMenuItem6.Click += new EventHandler(this.kryptonContextMenuItem6_Click);
            // 
            // frmConfigurableSequencesMeter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(801, 704);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimizeBox = false;
            this.Name = "frmConfigurableSequencesMeter";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "frmConfigurableSequencesMeter";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.groupTestProcedures.Panel)).EndInit();
            this.groupTestProcedures.Panel.ResumeLayout(false);
            this.groupTestProcedures.Panel.PerformLayout();
            ((ISupportInitialize)(this.groupTestProcedures)).EndInit();
            this.groupTestProcedures.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((ISupportInitialize)(this.kryptonGroupBox1.Panel)).EndInit();
            this.kryptonGroupBox1.Panel.ResumeLayout(false);
            ((ISupportInitialize)(this.kryptonGroupBox1)).EndInit();
            this.kryptonGroupBox1.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((ISupportInitialize)(this.kryptonGroupBox2.Panel)).EndInit();
            ((ISupportInitialize)(this.kryptonGroupBox2)).EndInit();
            this.kryptonGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
