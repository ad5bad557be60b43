namespace Dranelor.Printing.LabelPrinting
{
    partial class BrotherTemplatePrinting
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.kryptonGroupBox1 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.cbOnlyDevices = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.cbIncludeChilds = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonGroupBox2 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.cbIncludeNextTest = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.cbIncludeDeviceName = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.cbIncludeDeviceId = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.cbIncludeInspector = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.cbIncludeTesterSn = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.cbInludeLastTestDate = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.cbIncludeLastTestEvaluation = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.btnPrint = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.bntCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.cbIncludeDeviceSerialNumber = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1.Panel)).BeginInit();
            this.kryptonGroupBox1.Panel.SuspendLayout();
            this.kryptonGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2.Panel)).BeginInit();
            this.kryptonGroupBox2.Panel.SuspendLayout();
            this.kryptonGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.kryptonGroupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.kryptonGroupBox2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnPrint, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.bntCancel, 1, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(349, 327);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // kryptonGroupBox1
            // 
            this.kryptonGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonGroupBox1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.kryptonGroupBox1, 2);
            this.kryptonGroupBox1.Location = new System.Drawing.Point(3, 3);
            this.kryptonGroupBox1.Name = "kryptonGroupBox1";
            // 
            // kryptonGroupBox1.Panel
            // 
            this.kryptonGroupBox1.Panel.Controls.Add(this.cbOnlyDevices);
            this.kryptonGroupBox1.Panel.Controls.Add(this.cbIncludeChilds);
            this.kryptonGroupBox1.Size = new System.Drawing.Size(343, 66);
            this.kryptonGroupBox1.TabIndex = 0;
            this.kryptonGroupBox1.Text = "NodeOptons";
            this.kryptonGroupBox1.Values.Heading = "NodeOptons";
            // 
            // cbOnlyDevices
            // 
            this.cbOnlyDevices.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbOnlyDevices.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.cbOnlyDevices.Location = new System.Drawing.Point(0, 20);
            this.cbOnlyDevices.Name = "cbOnlyDevices";
            this.cbOnlyDevices.Size = new System.Drawing.Size(339, 20);
            this.cbOnlyDevices.StateCommon.ShortText.Color1 = System.Drawing.Color.White;
            this.cbOnlyDevices.TabIndex = 1;
            this.cbOnlyDevices.Text = "OnlyDevices";
            this.cbOnlyDevices.Values.Text = "OnlyDevices";
            // 
            // cbIncludeChilds
            // 
            this.cbIncludeChilds.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbIncludeChilds.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.cbIncludeChilds.Location = new System.Drawing.Point(0, 0);
            this.cbIncludeChilds.Name = "cbIncludeChilds";
            this.cbIncludeChilds.Size = new System.Drawing.Size(339, 20);
            this.cbIncludeChilds.StateCommon.ShortText.Color1 = System.Drawing.Color.White;
            this.cbIncludeChilds.TabIndex = 0;
            this.cbIncludeChilds.Text = "IncludeChilds";
            this.cbIncludeChilds.Values.Text = "IncludeChilds";
            // 
            // kryptonGroupBox2
            // 
            this.kryptonGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonGroupBox2.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.kryptonGroupBox2, 2);
            this.kryptonGroupBox2.Location = new System.Drawing.Point(3, 75);
            this.kryptonGroupBox2.Name = "kryptonGroupBox2";
            // 
            // kryptonGroupBox2.Panel
            // 
            this.kryptonGroupBox2.Panel.Controls.Add(this.cbIncludeDeviceSerialNumber);
            this.kryptonGroupBox2.Panel.Controls.Add(this.cbIncludeNextTest);
            this.kryptonGroupBox2.Panel.Controls.Add(this.cbIncludeDeviceName);
            this.kryptonGroupBox2.Panel.Controls.Add(this.cbIncludeDeviceId);
            this.kryptonGroupBox2.Panel.Controls.Add(this.cbIncludeInspector);
            this.kryptonGroupBox2.Panel.Controls.Add(this.cbIncludeTesterSn);
            this.kryptonGroupBox2.Panel.Controls.Add(this.cbInludeLastTestDate);
            this.kryptonGroupBox2.Panel.Controls.Add(this.cbIncludeLastTestEvaluation);
            this.kryptonGroupBox2.Size = new System.Drawing.Size(343, 186);
            this.kryptonGroupBox2.TabIndex = 1;
            this.kryptonGroupBox2.Text = "DataOptions";
            this.kryptonGroupBox2.Values.Heading = "DataOptions";
            // 
            // cbIncludeNextTest
            // 
            this.cbIncludeNextTest.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbIncludeNextTest.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.cbIncludeNextTest.Location = new System.Drawing.Point(0, 120);
            this.cbIncludeNextTest.Name = "cbIncludeNextTest";
            this.cbIncludeNextTest.Size = new System.Drawing.Size(339, 20);
            this.cbIncludeNextTest.StateCommon.ShortText.Color1 = System.Drawing.Color.White;
            this.cbIncludeNextTest.TabIndex = 7;
            this.cbIncludeNextTest.Text = "IncludeNextTest";
            this.cbIncludeNextTest.Values.Text = "IncludeNextTest";
            // 
            // cbIncludeDeviceName
            // 
            this.cbIncludeDeviceName.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbIncludeDeviceName.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.cbIncludeDeviceName.Location = new System.Drawing.Point(0, 100);
            this.cbIncludeDeviceName.Name = "cbIncludeDeviceName";
            this.cbIncludeDeviceName.Size = new System.Drawing.Size(339, 20);
            this.cbIncludeDeviceName.StateCommon.ShortText.Color1 = System.Drawing.Color.White;
            this.cbIncludeDeviceName.TabIndex = 6;
            this.cbIncludeDeviceName.Text = "IncludeDeviceName";
            this.cbIncludeDeviceName.Values.Text = "IncludeDeviceName";
            // 
            // cbIncludeDeviceId
            // 
            this.cbIncludeDeviceId.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbIncludeDeviceId.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.cbIncludeDeviceId.Location = new System.Drawing.Point(0, 80);
            this.cbIncludeDeviceId.Name = "cbIncludeDeviceId";
            this.cbIncludeDeviceId.Size = new System.Drawing.Size(339, 20);
            this.cbIncludeDeviceId.StateCommon.ShortText.Color1 = System.Drawing.Color.White;
            this.cbIncludeDeviceId.TabIndex = 5;
            this.cbIncludeDeviceId.Text = "IncludeDeviceId";
            this.cbIncludeDeviceId.Values.Text = "IncludeDeviceId";
            // 
            // cbIncludeInspector
            // 
            this.cbIncludeInspector.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbIncludeInspector.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.cbIncludeInspector.Location = new System.Drawing.Point(0, 60);
            this.cbIncludeInspector.Name = "cbIncludeInspector";
            this.cbIncludeInspector.Size = new System.Drawing.Size(339, 20);
            this.cbIncludeInspector.StateCommon.ShortText.Color1 = System.Drawing.Color.White;
            this.cbIncludeInspector.TabIndex = 4;
            this.cbIncludeInspector.Text = "IncludeInspector";
            this.cbIncludeInspector.Values.Text = "IncludeInspector";
            // 
            // cbIncludeTesterSn
            // 
            this.cbIncludeTesterSn.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbIncludeTesterSn.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.cbIncludeTesterSn.Location = new System.Drawing.Point(0, 40);
            this.cbIncludeTesterSn.Name = "cbIncludeTesterSn";
            this.cbIncludeTesterSn.Size = new System.Drawing.Size(339, 20);
            this.cbIncludeTesterSn.StateCommon.ShortText.Color1 = System.Drawing.Color.White;
            this.cbIncludeTesterSn.TabIndex = 3;
            this.cbIncludeTesterSn.Text = "IncludeTesterSn";
            this.cbIncludeTesterSn.Values.Text = "IncludeTesterSn";
            // 
            // cbInludeLastTestDate
            // 
            this.cbInludeLastTestDate.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbInludeLastTestDate.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.cbInludeLastTestDate.Location = new System.Drawing.Point(0, 20);
            this.cbInludeLastTestDate.Name = "cbInludeLastTestDate";
            this.cbInludeLastTestDate.Size = new System.Drawing.Size(339, 20);
            this.cbInludeLastTestDate.StateCommon.ShortText.Color1 = System.Drawing.Color.White;
            this.cbInludeLastTestDate.TabIndex = 2;
            this.cbInludeLastTestDate.Text = "InludeLastTestDate";
            this.cbInludeLastTestDate.Values.Text = "InludeLastTestDate";
            // 
            // cbIncludeLastTestEvaluation
            // 
            this.cbIncludeLastTestEvaluation.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbIncludeLastTestEvaluation.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.cbIncludeLastTestEvaluation.Location = new System.Drawing.Point(0, 0);
            this.cbIncludeLastTestEvaluation.Name = "cbIncludeLastTestEvaluation";
            this.cbIncludeLastTestEvaluation.Size = new System.Drawing.Size(339, 20);
            this.cbIncludeLastTestEvaluation.StateCommon.ShortText.Color1 = System.Drawing.Color.White;
            this.cbIncludeLastTestEvaluation.TabIndex = 1;
            this.cbIncludeLastTestEvaluation.Text = "IncludeLastTestEvaluation";
            this.cbIncludeLastTestEvaluation.Values.Text = "IncludeLastTestEvaluation";
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnPrint.AutoSize = true;
            this.btnPrint.Location = new System.Drawing.Point(56, 287);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(61, 30);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Values.Image = global::Dranelor.Properties.Resources.print;
            this.btnPrint.Values.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // bntCancel
            // 
            this.bntCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.bntCancel.AutoSize = true;
            this.bntCancel.Location = new System.Drawing.Point(225, 287);
            this.bntCancel.Name = "bntCancel";
            this.bntCancel.Size = new System.Drawing.Size(72, 30);
            this.bntCancel.TabIndex = 3;
            this.bntCancel.Values.Image = global::Dranelor.Properties.Resources.close24;
            this.bntCancel.Values.Text = "Cancel";
            this.bntCancel.Click += new System.EventHandler(this.bntCancel_Click);
            // 
            // cbIncludeDeviceSerialNumber
            // 
            this.cbIncludeDeviceSerialNumber.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbIncludeDeviceSerialNumber.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.cbIncludeDeviceSerialNumber.Location = new System.Drawing.Point(0, 140);
            this.cbIncludeDeviceSerialNumber.Name = "cbIncludeDeviceSerialNumber";
            this.cbIncludeDeviceSerialNumber.Size = new System.Drawing.Size(339, 20);
            this.cbIncludeDeviceSerialNumber.StateCommon.ShortText.Color1 = System.Drawing.Color.White;
            this.cbIncludeDeviceSerialNumber.TabIndex = 8;
            this.cbIncludeDeviceSerialNumber.Text = "IncludeDeviceSerialNumber";
            this.cbIncludeDeviceSerialNumber.Values.Text = "IncludeDeviceSerialNumber";
            // 
            // BrotherTemplatePrinting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(349, 327);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "BrotherTemplatePrinting";
            this.Text = "BrotherTemplatePrinting";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1.Panel)).EndInit();
            this.kryptonGroupBox1.Panel.ResumeLayout(false);
            this.kryptonGroupBox1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).EndInit();
            this.kryptonGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2.Panel)).EndInit();
            this.kryptonGroupBox2.Panel.ResumeLayout(false);
            this.kryptonGroupBox2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).EndInit();
            this.kryptonGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cbOnlyDevices;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cbIncludeChilds;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox2;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cbIncludeTesterSn;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cbInludeLastTestDate;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cbIncludeLastTestEvaluation;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnPrint;
        private ComponentFactory.Krypton.Toolkit.KryptonButton bntCancel;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cbIncludeInspector;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cbIncludeDeviceName;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cbIncludeDeviceId;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cbIncludeNextTest;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox cbIncludeDeviceSerialNumber;
    }
}
