namespace Dranelor.basicComponents
{
    partial class GaleryControl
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnAddPhoto = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnRemovePhoto = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnShowPhoto = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnSetAsDefault = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnPrev = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnNext = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnAddPhoto, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnRemovePhoto, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnShowPhoto, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnSetAsDefault, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnPrev, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnNext, 2, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(399, 146);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnAddPhoto
            // 
            this.btnAddPhoto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddPhoto.AutoSize = true;
            this.btnAddPhoto.Location = new System.Drawing.Point(275, 3);
            this.btnAddPhoto.Name = "btnAddPhoto";
            this.btnAddPhoto.Size = new System.Drawing.Size(121, 30);
            this.btnAddPhoto.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnAddPhoto.TabIndex = 1;
            this.btnAddPhoto.Values.Image = global::Dranelor.Properties.Resources.Camera_Photo;
            this.btnAddPhoto.Values.Text = "Add photo";
            this.btnAddPhoto.Click += new System.EventHandler(this.btnAddPhoto_Click);
            // 
            // btnRemovePhoto
            // 
            this.btnRemovePhoto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemovePhoto.AutoSize = true;
            this.btnRemovePhoto.Location = new System.Drawing.Point(275, 39);
            this.btnRemovePhoto.Name = "btnRemovePhoto";
            this.btnRemovePhoto.Size = new System.Drawing.Size(121, 30);
            this.btnRemovePhoto.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnRemovePhoto.TabIndex = 2;
            this.btnRemovePhoto.Values.Image = global::Dranelor.Properties.Resources.Recycle_Bin;
            this.btnRemovePhoto.Values.Text = "kryptonButton2";
            this.btnRemovePhoto.Click += new System.EventHandler(this.btnRemovePhoto_Click);
            // 
            // btnShowPhoto
            // 
            this.btnShowPhoto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowPhoto.AutoSize = true;
            this.btnShowPhoto.Location = new System.Drawing.Point(275, 75);
            this.btnShowPhoto.Name = "btnShowPhoto";
            this.btnShowPhoto.Size = new System.Drawing.Size(121, 30);
            this.btnShowPhoto.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowPhoto.TabIndex = 3;
            this.btnShowPhoto.Values.Image = global::Dranelor.Properties.Resources.Zoom_in;
            this.btnShowPhoto.Values.Text = "kryptonButton3";
            this.btnShowPhoto.Click += new System.EventHandler(this.btnShowPhoto_Click);
            // 
            // btnSetAsDefault
            // 
            this.btnSetAsDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetAsDefault.AutoSize = true;
            this.btnSetAsDefault.Location = new System.Drawing.Point(275, 111);
            this.btnSetAsDefault.Name = "btnSetAsDefault";
            this.btnSetAsDefault.Size = new System.Drawing.Size(121, 30);
            this.btnSetAsDefault.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnSetAsDefault.TabIndex = 4;
            this.btnSetAsDefault.Values.Image = global::Dranelor.Properties.Resources.star;
            this.btnSetAsDefault.Values.Text = "kryptonButton4";
            this.btnSetAsDefault.Click += new System.EventHandler(this.btnSetAsDefault_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrev.AutoSize = true;
            this.btnPrev.Location = new System.Drawing.Point(3, 60);
            this.btnPrev.Name = "btnPrev";
            this.tableLayoutPanel1.SetRowSpan(this.btnPrev, 2);
            this.btnPrev.Size = new System.Drawing.Size(51, 24);
            this.btnPrev.TabIndex = 5;
            this.btnPrev.Values.Image = global::Dranelor.Properties.Resources.navigate_preview_16;
            this.btnPrev.Values.Text = "Prev";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.AutoSize = true;
            this.btnNext.Location = new System.Drawing.Point(216, 60);
            this.btnNext.Name = "btnNext";
            this.tableLayoutPanel1.SetRowSpan(this.btnNext, 2);
            this.btnNext.Size = new System.Drawing.Size(53, 24);
            this.btnNext.TabIndex = 6;
            this.btnNext.Values.Image = global::Dranelor.Properties.Resources.navigate_next_16;
            this.btnNext.Values.Text = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(60, 3);
            this.pictureBox1.MinimumSize = new System.Drawing.Size(150, 140);
            this.pictureBox1.Name = "pictureBox1";
            this.tableLayoutPanel1.SetRowSpan(this.pictureBox1, 5);
            this.pictureBox1.Size = new System.Drawing.Size(150, 140);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // GaleryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "GaleryControl";
            this.Size = new System.Drawing.Size(399, 146);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnAddPhoto;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnRemovePhoto;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnShowPhoto;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnSetAsDefault;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnPrev;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnNext;
    }
}
