namespace Dranelor.Printing.LabelPrinting
{
    partial class BrotherPrintSettings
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
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.detectedPrintersLabel = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.paperSizesLabel = new ComponentFactory.Krypton.Toolkit.KryptonWrapLabel();
            this.availablePrintersComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.supportedPaperSizesComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.btnPrintProtocols = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnPrintLabels = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.printQRCodeRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.printBarcodeRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.btnLoadTemplateFile = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButton2 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.availablePrintersComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supportedPaperSizesComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.tableLayoutPanel1);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(468, 344);
            this.kryptonPanel.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.95279F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.04721F));
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.detectedPrintersLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.paperSizesLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.availablePrintersComboBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.supportedPaperSizesComboBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnPrintProtocols, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnPrintLabels, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.printQRCodeRadioButton, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.printBarcodeRadioButton, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.btnLoadTemplateFile, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.kryptonButton1, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.kryptonButton2, 0, 7);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(468, 344);
            this.tableLayoutPanel1.TabIndex = 0;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::Dranelor.Properties.Resources.printer;
            this.pictureBox1.InitialImage = global::Dranelor.Properties.Resources.printer;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(227, 110);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // detectedPrintersLabel
            // 
            this.detectedPrintersLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.detectedPrintersLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.detectedPrintersLabel.ForeColor = System.Drawing.Color.FromArgb(76, 83, 92);
            this.detectedPrintersLabel.Location = new System.Drawing.Point(3, 116);
            this.detectedPrintersLabel.Name = "detectedPrintersLabel";
            this.detectedPrintersLabel.Size = new System.Drawing.Size(227, 27);
            this.detectedPrintersLabel.Tag = "detectedPrintersLabel";
            this.detectedPrintersLabel.Text = "detectedPrintersLabel";
            this.detectedPrintersLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // paperSizesLabel
            // 
            this.paperSizesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.paperSizesLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.paperSizesLabel.ForeColor = System.Drawing.Color.FromArgb(76, 83, 92);
            this.paperSizesLabel.Location = new System.Drawing.Point(3, 143);
            this.paperSizesLabel.Name = "paperSizesLabel";
            this.paperSizesLabel.Size = new System.Drawing.Size(227, 27);
            this.paperSizesLabel.Tag = "paperSizesLabel";
            this.paperSizesLabel.Text = "paperSizesLabel";
            this.paperSizesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // availablePrintersComboBox
            // 
            this.availablePrintersComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.availablePrintersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.availablePrintersComboBox.DropDownWidth = 188;
            this.availablePrintersComboBox.Location = new System.Drawing.Point(236, 119);
            this.availablePrintersComboBox.Name = "availablePrintersComboBox";
            this.availablePrintersComboBox.Size = new System.Drawing.Size(229, 21);
            this.availablePrintersComboBox.TabIndex = 4;
            this.availablePrintersComboBox.SelectedValueChanged += new System.EventHandler(this.availablePrintersComboBox_SelectedValueChanged);
            // 
            // supportedPaperSizesComboBox
            // 
            this.supportedPaperSizesComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.supportedPaperSizesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.supportedPaperSizesComboBox.DropDownWidth = 188;
            this.supportedPaperSizesComboBox.Location = new System.Drawing.Point(236, 146);
            this.supportedPaperSizesComboBox.Name = "supportedPaperSizesComboBox";
            this.supportedPaperSizesComboBox.Size = new System.Drawing.Size(229, 21);
            this.supportedPaperSizesComboBox.TabIndex = 5;
            // 
            // btnPrintProtocols
            // 
            this.btnPrintProtocols.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnPrintProtocols.Location = new System.Drawing.Point(236, 173);
            this.btnPrintProtocols.Name = "btnPrintProtocols";
            this.btnPrintProtocols.Size = new System.Drawing.Size(137, 32);
            this.btnPrintProtocols.TabIndex = 11;
            this.btnPrintProtocols.Tag = "btnPrintProtocols";
            this.btnPrintProtocols.Values.Text = "btnPrintProtocols";
            this.btnPrintProtocols.Click += new System.EventHandler(this.OnPrintProtocolsButtonClick);
            // 
            // btnPrintLabels
            // 
            this.btnPrintLabels.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnPrintLabels.Location = new System.Drawing.Point(91, 174);
            this.btnPrintLabels.Name = "btnPrintLabels";
            this.btnPrintLabels.Size = new System.Drawing.Size(139, 30);
            this.btnPrintLabels.TabIndex = 8;
            this.btnPrintLabels.Tag = "btnPrintLabels";
            this.btnPrintLabels.Values.Text = "btnPrintLabels";
            this.btnPrintLabels.Click += new System.EventHandler(this.OnPrintLabelsButtonClick);
            // 
            // printQRCodeRadioButton
            // 
            this.printQRCodeRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.printQRCodeRadioButton.Checked = true;
            this.printQRCodeRadioButton.Location = new System.Drawing.Point(69, 211);
            this.printQRCodeRadioButton.Name = "printQRCodeRadioButton";
            this.printQRCodeRadioButton.Size = new System.Drawing.Size(161, 20);
            this.printQRCodeRadioButton.TabIndex = 13;
            this.printQRCodeRadioButton.Tag = "printQRCodeRadioButton";
            this.printQRCodeRadioButton.Values.Text = "printQRCodeRadioButton";
            // 
            // printBarcodeRadioButton
            // 
            this.printBarcodeRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.printBarcodeRadioButton.Location = new System.Drawing.Point(70, 237);
            this.printBarcodeRadioButton.Name = "printBarcodeRadioButton";
            this.printBarcodeRadioButton.Size = new System.Drawing.Size(160, 20);
            this.printBarcodeRadioButton.TabIndex = 12;
            this.printBarcodeRadioButton.Tag = "printBarcodeRadioButton";
            this.printBarcodeRadioButton.Values.Text = "printBarcodeRadioButton";
            // 
            // btnLoadTemplateFile
            // 
            this.btnLoadTemplateFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoadTemplateFile.AutoSize = true;
            this.btnLoadTemplateFile.Location = new System.Drawing.Point(95, 263);
            this.btnLoadTemplateFile.Name = "btnLoadTemplateFile";
            this.btnLoadTemplateFile.Size = new System.Drawing.Size(135, 30);
            this.btnLoadTemplateFile.TabIndex = 14;
            this.btnLoadTemplateFile.Values.Image = global::Dranelor.Properties.Resources.list_definition_16;
            this.btnLoadTemplateFile.Values.Text = "Load from template";
            this.btnLoadTemplateFile.Click += new System.EventHandler(this.btnLoadTemplateFile_Click);
            // 
            // kryptonButton1
            // 
            this.kryptonButton1.AutoSize = true;
            this.kryptonButton1.Location = new System.Drawing.Point(236, 263);
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.Size = new System.Drawing.Size(57, 30);
            this.kryptonButton1.TabIndex = 15;
            this.kryptonButton1.Values.Image = global::Dranelor.Properties.Resources.info_box_blue;
            this.kryptonButton1.Values.Text = "Info";
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // kryptonButton2
            // 
            this.kryptonButton2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.kryptonButton2.Location = new System.Drawing.Point(3, 304);
            this.kryptonButton2.Name = "Brady";
            this.kryptonButton2.Size = new System.Drawing.Size(137, 32);
            this.kryptonButton2.TabIndex = 11;
            this.kryptonButton2.Tag = "Brady";
            this.kryptonButton2.Values.Text = "Brady";
            this.kryptonButton2.Click += new System.EventHandler(this.kryptonButton2_Click);
            // 
            // BrotherPrintSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(468, 344);
            this.Controls.Add(this.kryptonPanel);
            this.Name = "BrotherPrintSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BrotherPrintSettings";
            this.Load += new System.EventHandler(this.OnFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.availablePrintersComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supportedPaperSizesComboBox)).EndInit();
            this.ResumeLayout(false);

        }

        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel detectedPrintersLabel;
        private ComponentFactory.Krypton.Toolkit.KryptonWrapLabel paperSizesLabel;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox availablePrintersComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox supportedPaperSizesComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnPrintLabels;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnPrintProtocols;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton printQRCodeRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton printBarcodeRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnLoadTemplateFile;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton2;
    }
}
