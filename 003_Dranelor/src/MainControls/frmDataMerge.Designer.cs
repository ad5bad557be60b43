namespace Dranelor.MainControls
{
    partial class frmDataMerge
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataMerge));
            this.kryptonRibbon1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbon();
            this.kryptonRibbonTab1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonTab();
            this.groupMain = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup();
            this.kryptonRibbonGroupLines1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines();
            this.rbtnLocalLocal = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupRadioButton();
            this.rbtnLocalExternal = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupRadioButton();
            this.kryptonRibbonGroupTriple1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple();
            this.btnAutoImport = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.btnRollBack = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.kryptonRibbonGroupButton1 = new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSelectCustomerFrom = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.treeSource = new Dranelor.basicComponents.ExtendedCryptonTree();
            this.nodeIcons = new System.Windows.Forms.ImageList(this.components);
            this.treeDestination = new Dranelor.basicComponents.ExtendedCryptonTree();
            this.btnSelectCustomerTo = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnClose = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonRibbon1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonRibbon1
            // 
            this.kryptonRibbon1.InDesignHelperMode = true;
            this.kryptonRibbon1.Name = "kryptonRibbon1";
            this.kryptonRibbon1.RibbonAppButton.AppButtonShowRecentDocs = false;
            this.kryptonRibbon1.RibbonAppButton.AppButtonVisible = false;
            this.kryptonRibbon1.RibbonTabs.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonTab[] {
            this.kryptonRibbonTab1});
            this.kryptonRibbon1.SelectedTab = this.kryptonRibbonTab1;
            this.kryptonRibbon1.ShowMinimizeButton = false;
            this.kryptonRibbon1.Size = new System.Drawing.Size(665, 115);
            this.kryptonRibbon1.TabIndex = 0;
            // 
            // kryptonRibbonTab1
            // 
            this.kryptonRibbonTab1.Groups.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup[] {
            this.groupMain});
            this.kryptonRibbonTab1.Text = " ";
            // 
            // groupMain
            // 
            this.groupMain.DialogBoxLauncher = false;
            this.groupMain.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupContainer[] {
            this.kryptonRibbonGroupLines1,
            this.kryptonRibbonGroupTriple1});
            this.groupMain.Tag = "groupMain";
            // 
            // kryptonRibbonGroupLines1
            // 
            this.kryptonRibbonGroupLines1.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.rbtnLocalLocal,
            this.rbtnLocalExternal});
            // 
            // rbtnLocalLocal
            // 
            this.rbtnLocalLocal.Checked = true;
            this.rbtnLocalLocal.Tag = "rbtnLocalLocal";
            // 
            // rbtnLocalExternal
            // 
            this.rbtnLocalExternal.Tag = "rbtnLocalExternal";
            // 
            // kryptonRibbonGroupTriple1
            // 
            this.kryptonRibbonGroupTriple1.Items.AddRange(new ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupItem[] {
            this.btnAutoImport,
            this.btnRollBack,
            this.kryptonRibbonGroupButton1});
            // 
            // btnAutoImport
            // 
            this.btnAutoImport.ImageLarge = global::Dranelor.Properties.Resources.agt_update_drivers;
            this.btnAutoImport.ImageSmall = global::Dranelor.Properties.Resources.agt_update_drivers;
            this.btnAutoImport.Tag = "btnAutoImport";
            this.btnAutoImport.Click += new System.EventHandler(this.btnAutoImport_Click);
            // 
            // btnRollBack
            // 
            this.btnRollBack.ImageLarge = global::Dranelor.Properties.Resources.undo_square_24;
            this.btnRollBack.ImageSmall = global::Dranelor.Properties.Resources.undo_square_24;
            this.btnRollBack.Tag = "btnRollBack";
            this.btnRollBack.Visible = false;
            this.btnRollBack.Click += new System.EventHandler(this.btnRollBack_Click);
            // 
            // kryptonRibbonGroupButton1
            // 
            this.kryptonRibbonGroupButton1.ImageLarge = global::Dranelor.Properties.Resources.Check_List_WF;
            this.kryptonRibbonGroupButton1.ImageSmall = global::Dranelor.Properties.Resources.Check_List_WF;
            this.kryptonRibbonGroupButton1.TextLine1 = "Multi";
            this.kryptonRibbonGroupButton1.TextLine2 = "Import";
            this.kryptonRibbonGroupButton1.Click += new System.EventHandler(this.OnMultiImportButtonClick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.btnSelectCustomerFrom, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.treeSource, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.treeDestination, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnSelectCustomerTo, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 115);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(665, 402);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // btnSelectCustomerFrom
            // 
            this.btnSelectCustomerFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectCustomerFrom.AutoSize = true;
            this.btnSelectCustomerFrom.Location = new System.Drawing.Point(3, 3);
            this.btnSelectCustomerFrom.Name = "btnSelectCustomerFrom";
            this.btnSelectCustomerFrom.Size = new System.Drawing.Size(121, 30);
            this.btnSelectCustomerFrom.TabIndex = 5;
            this.btnSelectCustomerFrom.Values.Image = global::Dranelor.Properties.Resources.customer_red;
            this.btnSelectCustomerFrom.Values.Text = "kryptonButton1";
            this.btnSelectCustomerFrom.Click += new System.EventHandler(this.btnSelectCustomerFrom_Click);
            // 
            // treeSource
            // 
            this.treeSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeSource.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeSource.ImageIndex = 0;
            this.treeSource.ImageList = this.nodeIcons;
            this.treeSource.ItemHeight = 21;
            this.treeSource.Location = new System.Drawing.Point(3, 39);
            this.treeSource.Name = "treeSource";
            this.treeSource.SelectedImageIndex = 0;
            this.treeSource.Size = new System.Drawing.Size(316, 324);
            this.treeSource.TabIndex = 7;
            // 
            // nodeIcons
            // 
            this.nodeIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("nodeIcons.ImageStream")));
            this.nodeIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.nodeIcons.Images.SetKeyName(0, "customer_small.png");
            this.nodeIcons.Images.SetKeyName(1, "obj_16.png");
            this.nodeIcons.Images.SetKeyName(2, "dev_16.png");
            this.nodeIcons.Images.SetKeyName(3, "room_16.png");
            this.nodeIcons.Images.SetKeyName(4, "group_16.png");
            this.nodeIcons.Images.SetKeyName(5, "mes_point_16.png");
            this.nodeIcons.Images.SetKeyName(6, "rcd.png");
            this.nodeIcons.Images.SetKeyName(7, "ec.png");
            this.nodeIcons.Images.SetKeyName(8, "machine.png");
            this.nodeIcons.Images.SetKeyName(9, "gnd.png");
            // 
            // treeDestination
            // 
            this.treeDestination.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeDestination.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeDestination.ImageIndex = 0;
            this.treeDestination.ImageList = this.nodeIcons;
            this.treeDestination.ItemHeight = 21;
            this.treeDestination.Location = new System.Drawing.Point(345, 39);
            this.treeDestination.Name = "treeDestination";
            this.treeDestination.SelectedImageIndex = 0;
            this.treeDestination.Size = new System.Drawing.Size(317, 324);
            this.treeDestination.TabIndex = 8;
            // 
            // btnSelectCustomerTo
            // 
            this.btnSelectCustomerTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectCustomerTo.AutoSize = true;
            this.btnSelectCustomerTo.Location = new System.Drawing.Point(345, 3);
            this.btnSelectCustomerTo.Name = "btnSelectCustomerTo";
            this.btnSelectCustomerTo.Size = new System.Drawing.Size(113, 30);
            this.btnSelectCustomerTo.TabIndex = 6;
            this.btnSelectCustomerTo.Values.Image = global::Dranelor.Properties.Resources.customer_small;
            this.btnSelectCustomerTo.Values.Text = "kryptonButton2";
            this.btnSelectCustomerTo.Click += new System.EventHandler(this.btnSelectCustomerTo_Click);
            this.btnSelectCustomerTo.Visible = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnClose.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.btnClose, 3);
            this.btnClose.Location = new System.Drawing.Point(272, 369);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(121, 30);
            this.btnClose.TabIndex = 9;
            this.btnClose.Values.Image = global::Dranelor.Properties.Resources.close24;
            this.btnClose.Values.Text = "kryptonButton1";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmDataMerge
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(665, 517);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.kryptonRibbon1);
            this.Name = "frmDataMerge";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmDataMerge";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonRibbon1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ComponentFactory.Krypton.Ribbon.KryptonRibbon kryptonRibbon1;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonTab kryptonRibbonTab1;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroup groupMain;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupLines kryptonRibbonGroupLines1;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupRadioButton rbtnLocalLocal;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupRadioButton rbtnLocalExternal;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupTriple kryptonRibbonGroupTriple1;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnAutoImport;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton btnRollBack;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnSelectCustomerFrom;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnSelectCustomerTo;
        private Dranelor.basicComponents.ExtendedCryptonTree treeSource;
        private Dranelor.basicComponents.ExtendedCryptonTree treeDestination;
        private System.Windows.Forms.ImageList nodeIcons;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnClose;
        private ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton kryptonRibbonGroupButton1;
    }
}
