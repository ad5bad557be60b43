using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using DranelorFetcher.Meters;
using DranelorFetcher.Structures.Base;
using Model.Obiekty;

namespace Dranelor.ImportView
{
    /// <summary>
    /// Base window of a configurable meter: its test procedures on the left, the parameters of the
    /// chosen procedure in a table, and the results received from the meter in a tree grouped by
    /// the item that was current when they arrived. Subclasses fill the procedures and parameters
    /// and save/load them as templates.
    /// </summary>
    public class frmConfigurableMeter : KryptonForm
    {
        public delegate void InvokeTestRecived(TestMemoryNode test);

        protected Controler.Controler _controler;
        protected Meter _meter;
        /// <summary>Results per item, in arrival order; OK hands it to Controler.SaveMedicalResults.</summary>
        protected Dictionary<itemNode, Dictionary<TestMemoryNode, List<string>>> TestsMap = new Dictionary<itemNode, Dictionary<TestMemoryNode, List<string>>>();

        private TableLayoutPanel tableLayoutPanel1;
        protected KryptonGroupBox groupTestProcedures;
        protected KryptonHeaderGroup groupParameters;
        protected KryptonDataGridView TableParams;
        protected KryptonDataGridViewTextBoxColumn TAB_PARAM;
        protected KryptonDataGridViewTextBoxColumn TAB_PARAMNAME;
        protected KryptonDataGridViewTextBoxColumn TAB_VALUE;
        protected TreeView treeView1;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnSaveTemplate;
        private KryptonButton btnLoadTemplate;
        protected KryptonButton btnGetLastData;
        protected KryptonButton btnExecuteTest;
        protected KryptonButton btnOk;
        protected KryptonButton btnCancel;
        protected KryptonContextMenu dfTreeMenu;
        protected KryptonContextMenuItems kryptonContextMenuItems1;
        protected KryptonContextMenuItem kryptonContextMenuItem1;
        protected KryptonContextMenuItem kryptonContextMenuItem3;
        protected KryptonContextMenuItem kryptonContextMenuItem4;
        protected KryptonContextMenuItem kryptonContextMenuItem5;
        protected KryptonContextMenuItem kryptonContextMenuItem6;

        /// <summary>The subclass calls InitializeComponent itself.</summary>
        public frmConfigurableMeter()
        {
        }

        public frmConfigurableMeter(Controler.Controler controler)
        {
            InitializeComponent();
            _controler = controler;

            btnSaveTemplate.Text = _controler.readString("frmConfigurableMeter", "btnSaveTemplate", btnSaveTemplate.Text);
            btnLoadTemplate.Text = _controler.readString("frmConfigurableMeter", "btnLoadTemplate", btnLoadTemplate.Text);
            btnOk.Text = _controler.readString("frmConfigurableMeter", "btnOk", btnOk.Text);
            btnCancel.Text = _controler.readString("frmConfigurableMeter", "btnCancel", btnCancel.Text);
            groupTestProcedures.Values.Heading = _controler.readString("frmConfigurableMeter", "groupTestProcedures", groupTestProcedures.Values.Heading);
            TAB_PARAMNAME.HeaderText = _controler.readString("frmConfigurableMeter", "TAB_PARAMNAME", TAB_PARAMNAME.HeaderText);
            TAB_VALUE.HeaderText = _controler.readString("frmConfigurableMeter", "TAB_VALUE", TAB_VALUE.HeaderText);
            _controler.LoadLangForMenu(dfTreeMenu);

            btnSaveTemplate.Click += new EventHandler(btnSaveTemplate_Click);
            btnLoadTemplate.Click += new EventHandler(btnLoadTemplate_Click);
            kryptonContextMenuItem1.Click += new EventHandler(kryptonContextMenuItem1_Click);
            kryptonContextMenuItem4.Click += new EventHandler(kryptonContextMenuItem4_Click);
            kryptonContextMenuItem5.Click += new EventHandler(kryptonContextMenuItem5_Click);
            kryptonContextMenuItem6.Click += new EventHandler(kryptonContextMenuItem6_Click);
        }

        protected void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            groupTestProcedures = new KryptonGroupBox();
            groupParameters = new KryptonHeaderGroup();
            TableParams = new KryptonDataGridView();
            TAB_PARAM = new KryptonDataGridViewTextBoxColumn();
            TAB_PARAMNAME = new KryptonDataGridViewTextBoxColumn();
            TAB_VALUE = new KryptonDataGridViewTextBoxColumn();
            treeView1 = new TreeView();
            panelButtons = new FlowLayoutPanel();
            btnSaveTemplate = new KryptonButton();
            btnLoadTemplate = new KryptonButton();
            btnGetLastData = new KryptonButton();
            btnExecuteTest = new KryptonButton();
            btnOk = new KryptonButton();
            btnCancel = new KryptonButton();
            dfTreeMenu = new KryptonContextMenu();
            kryptonContextMenuItems1 = new KryptonContextMenuItems();
            kryptonContextMenuItem1 = new KryptonContextMenuItem();
            kryptonContextMenuItem3 = new KryptonContextMenuItem();
            kryptonContextMenuItem4 = new KryptonContextMenuItem();
            kryptonContextMenuItem5 = new KryptonContextMenuItem();
            kryptonContextMenuItem6 = new KryptonContextMenuItem();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)TableParams).BeginInit();
            panelButtons.SuspendLayout();
            SuspendLayout();

            // tableLayoutPanel1: procedures | parameters | results, buttons below
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.Controls.Add(groupTestProcedures, 0, 0);
            tableLayoutPanel1.Controls.Add(groupParameters, 1, 0);
            tableLayoutPanel1.Controls.Add(treeView1, 2, 0);
            tableLayoutPanel1.Controls.Add(panelButtons, 0, 1);
            tableLayoutPanel1.SetColumnSpan(panelButtons, 3);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            groupTestProcedures.Dock = DockStyle.Fill;
            groupTestProcedures.Name = "groupTestProcedures";
            groupTestProcedures.Values.Heading = "Test procedures";

            groupParameters.Dock = DockStyle.Fill;
            groupParameters.Name = "groupParameters";
            groupParameters.Panel.Controls.Add(TableParams);

            TAB_PARAM.Name = "TAB_PARAM";
            TAB_PARAM.Visible = false;
            TAB_PARAMNAME.HeaderText = "Parameter";
            TAB_PARAMNAME.Name = "TAB_PARAMNAME";
            TAB_PARAMNAME.ReadOnly = true;
            TAB_VALUE.HeaderText = "Value";
            TAB_VALUE.Name = "TAB_VALUE";
            TAB_VALUE.ReadOnly = true;
            TableParams.AllowUserToAddRows = false;
            TableParams.AllowUserToDeleteRows = false;
            TableParams.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            TableParams.Columns.AddRange(new DataGridViewColumn[] { TAB_PARAM, TAB_PARAMNAME, TAB_VALUE });
            TableParams.Dock = DockStyle.Fill;
            TableParams.MultiSelect = false;
            TableParams.Name = "TableParams";
            TableParams.RowHeadersVisible = false;

            treeView1.Dock = DockStyle.Fill;
            treeView1.Name = "treeView1";

            btnSaveTemplate.AutoSize = true;
            btnSaveTemplate.Name = "btnSaveTemplate";
            btnSaveTemplate.Text = "Save template";
            btnLoadTemplate.AutoSize = true;
            btnLoadTemplate.Name = "btnLoadTemplate";
            btnLoadTemplate.Text = "Load template";
            btnGetLastData.AutoSize = true;
            btnGetLastData.Name = "btnGetLastData";
            btnGetLastData.Text = "Get settings";
            btnExecuteTest.AutoSize = true;
            btnExecuteTest.Name = "btnExecuteTest";
            btnExecuteTest.Text = "Send settings";
            btnOk.AutoSize = true;
            btnOk.Name = "btnOk";
            btnOk.Text = "OK";
            btnCancel.AutoSize = true;
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Fill;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.AddRange(new Control[] { btnSaveTemplate, btnLoadTemplate, btnGetLastData, btnExecuteTest, btnOk, btnCancel });

            // dfTreeMenu: delete, set evaluation (pass / fail / skip)
            kryptonContextMenuItem1.Text = "menuDelete";
            kryptonContextMenuItem4.Text = "menuEvalPass";
            kryptonContextMenuItem5.Text = "menuEvalFail";
            kryptonContextMenuItem6.Text = "menuEvalSkip";
            kryptonContextMenuItem3.Text = "menuSetEval";
            kryptonContextMenuItem3.Items.AddRange(new KryptonContextMenuItemBase[] { kryptonContextMenuItem4, kryptonContextMenuItem5, kryptonContextMenuItem6 });
            kryptonContextMenuItems1.Items.AddRange(new KryptonContextMenuItemBase[] { kryptonContextMenuItem1, kryptonContextMenuItem3 });
            dfTreeMenu.Items.AddRange(new KryptonContextMenuItemBase[] { kryptonContextMenuItems1 });

            ClientSize = new Size(900, 600);
            Controls.Add(tableLayoutPanel1);
            Name = "frmConfigurableMeter";
            StartPosition = FormStartPosition.CenterParent;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)TableParams).EndInit();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
        }

        #region results

        /// <summary>
        /// Files the result under the current item and shows it in the tree under that item, one
        /// line per measured value.
        /// </summary>
        protected void AddTestToTree(TestMemoryNode test)
        {
            itemNode item = _controler.CurrentNode;
            if (!TestsMap.ContainsKey(item))
                TestsMap.Add(item, new Dictionary<TestMemoryNode, List<string>>());
            TestsMap[item][test] = new List<string>();

            TreeNode node = null;
            foreach (TreeNode t in treeView1.Nodes)
                if (t.Tag == item)
                    node = t;
            if (node == null)
            {
                node = treeView1.Nodes.Add(item.Name + " | " + item.ShortName);
                node.Tag = item;
            }
            TreeNode tNode = node.Nodes.Add(test.TestType + " (" + test.Evaluation + ")");
            foreach (KeyValuePair<MemoryStructure.ResultIdentificator, string> value in test.MeasurementResults)
                tNode.Nodes.Add(value.Key + ": " + value.Value);
            tNode.Tag = test;
            node.Expand();
        }

        protected void _seculife_OperationError(object sender, OperationErrorEventArgs e)
        {
            // Raised off the UI thread by the meter.
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(ShowErrorDialog));
            else
                ShowErrorDialog();
        }

        private void ShowErrorDialog()
        {
            KryptonMessageBox.Show(this,
                _controler.readString("frmConfigurableMeter", "DfError", "Error occurred. Please check tester indication"), "",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>Removes the selected result, or the selected item with all its results.</summary>
        private void kryptonContextMenuItem1_Click(object sender, EventArgs e)
        {
            TreeNode selected = treeView1.SelectedNode;
            if (selected == null) return;
            if (KryptonMessageBox.Show(this, _controler.readString("Dialogs", "TestsDeletion", ""), "",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            if (selected.Tag is TestMemoryNode)
                TestsMap[(itemNode)selected.Parent.Tag].Remove((TestMemoryNode)selected.Tag);
            else if (selected.Tag is itemNode)
                TestsMap.Remove((itemNode)selected.Tag);
            selected.Remove();
        }

        private void kryptonContextMenuItem4_Click(object sender, EventArgs e)
        {
            SetEvaluation(MemoryStructure.Evaluate.Pass);
        }

        private void kryptonContextMenuItem5_Click(object sender, EventArgs e)
        {
            SetEvaluation(MemoryStructure.Evaluate.Fail);
        }

        private void kryptonContextMenuItem6_Click(object sender, EventArgs e)
        {
            SetEvaluation(MemoryStructure.Evaluate.Skip);
        }

        private void SetEvaluation(MemoryStructure.Evaluate evaluation)
        {
            TreeNode selected = treeView1.SelectedNode;
            if (selected != null && selected.Tag is TestMemoryNode)
            {
                TestMemoryNode test = (TestMemoryNode)selected.Tag;
                test.Evaluation = evaluation;
                selected.Text = test.TestType + " (" + test.Evaluation + ")";
            }
        }

        #endregion

        #region templates

        private void btnSaveTemplate_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "XML files (*.xml)|*.xml";
            if (dialog.ShowDialog(this) == DialogResult.OK)
                SaveTemplate(dialog.FileName);
        }

        private void btnLoadTemplate_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "XML files (*.xml)|*.xml";
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                string testName;
                Dictionary<string, List<string>> data = Controler.ConfigurableMetersManager.LoadTemplate(dialog.FileName, out testName);
                if (data != null)
                    LoadTemplate(data, testName);
            }
        }

        /// <summary>Writes the parameters of the current procedure to path.</summary>
        protected virtual void SaveTemplate(string path)
        {
        }

        /// <summary>Applies a template's parameters (name -> values) of the procedure TestName.</summary>
        protected virtual void LoadTemplate(Dictionary<string, List<string>> data, string TestName)
        {
        }

        #endregion
    }
}
