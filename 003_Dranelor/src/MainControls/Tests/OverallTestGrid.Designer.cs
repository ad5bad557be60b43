namespace Dranelor.MainControls.Tests
{
    partial class OverallTestGrid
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

        private void InitializeComponent()
        {
            this.kryptonDataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.TAB_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TAB_EVAL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TAB_TEST_DATE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TAB_TESTER = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TAB_METER = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TAB_SEQUNAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.menuEval = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuItems1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.menuPass = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuFail = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.menuSkip = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonDataGridView1
            // 
            this.kryptonDataGridView1.AllowUserToAddRows = false;
            this.kryptonDataGridView1.AllowUserToDeleteRows = false;
            this.kryptonDataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.kryptonDataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.kryptonDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.kryptonDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TAB_ID,
            this.TAB_EVAL,
            this.TAB_TEST_DATE,
            this.TAB_TESTER,
            this.TAB_METER,
            this.TAB_SEQUNAME});
            this.kryptonDataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonDataGridView1.Location = new System.Drawing.Point(0, 0);
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.ReadOnly = true;
            this.kryptonDataGridView1.RowHeadersWidth = 20;
            this.kryptonDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.kryptonDataGridView1.Size = new System.Drawing.Size(719, 473);
            this.kryptonDataGridView1.TabIndex = 0;
            this.kryptonDataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.kryptonDataGridView1_CellDoubleClick);
            this.kryptonDataGridView1.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.kryptonDataGridView1_CellContentDoubleClick);
            this.kryptonDataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.kryptonDataGridView1_CellDoubleClick);
            this.kryptonDataGridView1.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.kryptonDataGridView1_CellMouseClick);
            this.kryptonDataGridView1.SelectionChanged += new System.EventHandler(this.kryptonDataGridView1_SelectionChanged);
            // 
            // TAB_ID
            // 
            this.TAB_ID.HeaderText = "TAB_ID";
            this.TAB_ID.Name = "TAB_ID";
            this.TAB_ID.ReadOnly = true;
            this.TAB_ID.Width = 74;
            // 
            // TAB_EVAL
            // 
            this.TAB_EVAL.HeaderText = "TAB_EVAL";
            this.TAB_EVAL.Name = "TAB_EVAL";
            this.TAB_EVAL.ReadOnly = true;
            this.TAB_EVAL.Width = 90;
            // 
            // TAB_TEST_DATE
            // 
            this.TAB_TEST_DATE.HeaderText = "TAB_TEST_DATE";
            this.TAB_TEST_DATE.Name = "TAB_TEST_DATE";
            this.TAB_TEST_DATE.ReadOnly = true;
            this.TAB_TEST_DATE.Width = 123;
            // 
            // TAB_TESTER
            // 
            this.TAB_TESTER.HeaderText = "TAB_TESTER";
            this.TAB_TESTER.Name = "TAB_TESTER";
            this.TAB_TESTER.ReadOnly = true;
            this.TAB_TESTER.Width = 102;
            // 
            // TAB_METER
            // 
            this.TAB_METER.HeaderText = "TAB_METER";
            this.TAB_METER.Name = "TAB_METER";
            this.TAB_METER.ReadOnly = true;
            // 
            // TAB_SEQUNAME
            // 
            this.TAB_SEQUNAME.HeaderText = "Sequence";
            this.TAB_SEQUNAME.Name = "TAB_SEQUNAME";
            this.TAB_SEQUNAME.ReadOnly = true;
            this.TAB_SEQUNAME.Width = 87;
            // 
            // menuEval
            // 
            this.menuEval.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems1});
            this.menuEval.Tag = "menuEval";
            // 
            // kryptonContextMenuItems1
            // 
            this.kryptonContextMenuItems1.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.menuPass,
            this.menuFail,
            this.menuSkip});
            this.kryptonContextMenuItems1.Tag = "menuEval";
            // 
            // menuPass
            // 
            this.menuPass.Image = global::Dranelor.Properties.Resources.eval_pass;
            this.menuPass.Tag = "menuPass";
            this.menuPass.Text = "menuPass";
            this.menuPass.Click += new System.EventHandler(this.menuPass_Click);
            // 
            // menuFail
            // 
            this.menuFail.Image = global::Dranelor.Properties.Resources.eval_fail;
            this.menuFail.Tag = "menuFail";
            this.menuFail.Text = "menuFail";
            this.menuFail.Click += new System.EventHandler(this.menuFail_Click);
            // 
            // menuSkip
            // 
            this.menuSkip.Image = global::Dranelor.Properties.Resources.eval_skip;
            this.menuSkip.Tag = "menuSkip";
            this.menuSkip.Text = "menuSkip";
            this.menuSkip.Click += new System.EventHandler(this.menuSkip_Click);
            // 
            // OverallTestGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonDataGridView1);
            this.Name = "OverallTestGrid";
            this.Size = new System.Drawing.Size(719, 473);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn TAB_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn TAB_EVAL;
        private System.Windows.Forms.DataGridViewTextBoxColumn TAB_TEST_DATE;
        private System.Windows.Forms.DataGridViewTextBoxColumn TAB_TESTER;
        private System.Windows.Forms.DataGridViewTextBoxColumn TAB_METER;
        private System.Windows.Forms.DataGridViewTextBoxColumn TAB_SEQUNAME;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenu menuEval;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem menuPass;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem menuFail;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem menuSkip;
    }
}
