/*
 * Shows one medical test's result values in a read-only three-column grid, with an ok or fail icon
 * beside a caption naming the test type. The parameterised constructor first chains to the
 * parameterless one, which builds the controls and hooks Disposed. It then localises the captions
 * and stores the test and controller. Only after that does PrepareView fill the grid, because it
 * reads the stored test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Controler;
using Model.Obiekty;
using Model.Obiekty.TestsStructure.DFPlus;

namespace Dranelor.MainControls.Tests
{
    public class frmDfPlusResultsView : KryptonForm
    {
        private MedicalTest _test;
        private Controler.Controler _controler;
        private TableLayoutPanel tableLayoutPanel1;
        private KryptonDataGridView kryptonDataGridView1;
        private KryptonLabel kryptonLabel1;
        private KryptonButton btnClose;
        private PictureBox pictureBox1;
        private DataGridViewTextBoxColumn TAB_NAME;
        private DataGridViewTextBoxColumn TAB_VALUE;
        private DataGridViewTextBoxColumn TAB_SET;
        private IContainer components = null;

        public frmDfPlusResultsView()
        {
            InitializeComponent();
            // The handler releases the controller and test references once the form is disposed.
            Disposed += frmDfPlusResultsView_Disposed;
        }

        void frmDfPlusResultsView_Disposed(object sender, EventArgs e)
        {
            _controler = null;
            _test = null;
        }

        public frmDfPlusResultsView(Controler.Controler controler, MedicalTest test)
            : this()
        {
            // The captions must be localised before the next line, because the designer text
            // "kryptonLabel1" holds no %test% placeholder for Replace to substitute.
            controler.LoadLang(Controls, true, Name);
            kryptonLabel1.Text = kryptonLabel1.Text.Replace("%test%", test.Result.TestType.ToString());
            TAB_VALUE.HeaderText = controler.readString(Name, "TAB_VALUE", "Value");
            TAB_NAME.HeaderText = controler.readString(Name, "TAB_NAME", "Name");
            TAB_SET.HeaderText = controler.readString(Name, "TAB_SET", "Set");
            // These fields are set before PrepareView because it reads _test.
            _test = test;
            _controler = controler;
            PrepareView();
        }

        private void PrepareView()
        {
            // Clearing first keeps the grid from duplicating rows if the view is prepared again.
            kryptonDataGridView1.Rows.Clear();
            // Only FAIL switches to the fail icon; every other evaluation keeps the ok
            // icon set in InitializeComponent.
            if (_test.Evaluation == Model.DostawcyDanych.Settings.Evaluate.FAIL)
            {
                pictureBox1.Image = Properties.Resources.close24;
            }

            foreach (DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator id in _test.ResultsValues.Keys)
            {
                // Inserting at index 0 puts each new row on top, so the grid lists the keys in
                // reverse enumeration order.
                kryptonDataGridView1.Rows.Insert(0, 1);
                DataGridViewRow row = kryptonDataGridView1.Rows[0];

                // Every occurrence of the test type plus underscore is removed, not just a leading
                // one: for a type printing "DF", a key "DF_Speed" shows as "Speed".
                row.Cells[TAB_NAME.Index].Value = id.ToString().Replace(_test.Result.TestType.ToString() + "_", "");
                row.Cells[TAB_VALUE.Index].Value = _test.ResultsValues[id];
                row.Cells[TAB_SET.Index].Value = _test.GetDescriptionForField(id);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            kryptonDataGridView1 = new KryptonDataGridView();
            kryptonLabel1 = new KryptonLabel();
            btnClose = new KryptonButton();
            pictureBox1 = new PictureBox();
            TAB_NAME = new DataGridViewTextBoxColumn();
            TAB_VALUE = new DataGridViewTextBoxColumn();
            TAB_SET = new DataGridViewTextBoxColumn();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)kryptonDataGridView1).BeginInit();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(kryptonDataGridView1, 0, 1);
            tableLayoutPanel1.Controls.Add(kryptonLabel1, 0, 0);
            tableLayoutPanel1.Controls.Add(btnClose, 0, 2);
            tableLayoutPanel1.Controls.Add(pictureBox1, 1, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(462, 412);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // kryptonDataGridView1
            // 
            kryptonDataGridView1.AllowUserToAddRows = false;
            kryptonDataGridView1.AllowUserToDeleteRows = false;
            kryptonDataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            kryptonDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            kryptonDataGridView1.Columns.AddRange(new DataGridViewColumn[] { TAB_NAME, TAB_VALUE, TAB_SET });
            tableLayoutPanel1.SetColumnSpan(kryptonDataGridView1, 2);
            kryptonDataGridView1.Location = new Point(0, 30);
            kryptonDataGridView1.Margin = new Padding(0);
            kryptonDataGridView1.Name = "kryptonDataGridView1";
            kryptonDataGridView1.ReadOnly = true;
            kryptonDataGridView1.RowHeadersVisible = false;
            kryptonDataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            kryptonDataGridView1.Size = new Size(462, 338);
            kryptonDataGridView1.TabIndex = 0;
            // 
            // kryptonLabel1
            // 
            kryptonLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            kryptonLabel1.Location = new Point(3, 3);
            kryptonLabel1.Name = "kryptonLabel1";
            kryptonLabel1.Size = new Size(225, 24);
            kryptonLabel1.TabIndex = 1;
            kryptonLabel1.Values.Text = "kryptonLabel1";
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            btnClose.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(btnClose, 2);
            btnClose.Location = new Point(166, 371);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(129, 38);
            btnClose.TabIndex = 2;
            btnClose.Values.Image = Properties.Resources.close2_32;
            btnClose.Values.Text = "kryptonButton1";
            btnClose.Click += btnClose_Click;
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pictureBox1.Image = Properties.Resources.ok_24;
            pictureBox1.Location = new Point(234, 3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(225, 24);
            pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 3;
            pictureBox1.TabStop = false;
            // 
            // TAB_NAME
            // 
            TAB_NAME.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            TAB_NAME.HeaderText = "TAB_NAME";
            TAB_NAME.Name = "TAB_NAME";
            TAB_NAME.ReadOnly = true;
            TAB_NAME.Resizable = DataGridViewTriState.False;
            // 
            // TAB_VALUE
            // 
            TAB_VALUE.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            TAB_VALUE.HeaderText = "TAB_VALUE";
            TAB_VALUE.Name = "TAB_VALUE";
            TAB_VALUE.ReadOnly = true;
            TAB_VALUE.Resizable = DataGridViewTriState.False;
            // 
            // TAB_SET
            // 
            TAB_SET.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            TAB_SET.HeaderText = "TAB_SET";
            TAB_SET.Name = "TAB_SET";
            TAB_SET.ReadOnly = true;
            // 
            // frmDfPlusResultsView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(462, 412);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "frmDfPlusResultsView";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "frmDfPlusResultsView";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)kryptonDataGridView1).EndInit();
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
