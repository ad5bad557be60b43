namespace Dranelor.basicComponents
{
    partial class SystemTypeControl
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

        #region Kod generowany przez Projektanta składników

        /// <summary> 
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ColumnStyle columnStyle5 = new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F);
            System.Windows.Forms.ColumnStyle columnStyle6 = new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.TN_C = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.TN_S = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.TN_C_S = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.TT = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.IT = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(columnStyle5);
            this.tableLayoutPanel1.ColumnStyles.Add(columnStyle6);
            this.tableLayoutPanel1.Controls.Add(this.TN_C, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.TN_S, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.TN_C_S, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.TT, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.IT, 4, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(265, 26);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // TN_C
            // 
            this.TN_C.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.TN_C.Location = new System.Drawing.Point(3, 3);
            this.TN_C.Name = "TN_C";
            this.TN_C.Size = new System.Drawing.Size(52, 20);
            this.TN_C.TabIndex = 0;
            this.TN_C.Text = "TN-C";
            this.TN_C.Values.Text = "TN-C";
            // 
            // TN_S
            // 
            this.TN_S.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.TN_S.Location = new System.Drawing.Point(61, 3);
            this.TN_S.Name = "TN_S";
            this.TN_S.Size = new System.Drawing.Size(51, 20);
            this.TN_S.TabIndex = 1;
            this.TN_S.Text = "TN-S";
            this.TN_S.Values.Text = "TN-S";
            // 
            // TN_C_S
            // 
            this.TN_C_S.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.TN_C_S.Location = new System.Drawing.Point(118, 3);
            this.TN_C_S.Name = "TN_C_S";
            this.TN_C_S.Size = new System.Drawing.Size(63, 20);
            this.TN_C_S.TabIndex = 2;
            this.TN_C_S.Text = "TN-C-S";
            this.TN_C_S.Values.Text = "TN-C-S";
            // 
            // TT
            // 
            this.TT.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.TT.Location = new System.Drawing.Point(187, 3);
            this.TT.Name = "TT";
            this.TT.Size = new System.Drawing.Size(36, 20);
            this.TT.TabIndex = 2;
            this.TT.Text = "TT";
            this.TT.Values.Text = "TT";
            // 
            // IT
            // 
            this.IT.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.NormalControl;
            this.IT.Location = new System.Drawing.Point(229, 3);
            this.IT.Name = "IT";
            this.IT.Size = new System.Drawing.Size(33, 20);
            this.IT.TabIndex = 2;
            this.IT.Text = "IT";
            this.IT.Values.Text = "IT";
            // 
            // SystemTypeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SystemTypeControl";
            this.Size = new System.Drawing.Size(265, 26);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox TN_C;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox TN_S;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox TN_C_S;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox TT;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox IT;

    }
}
