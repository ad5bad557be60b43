/*
 * Edits the sub-test results of one OtherTest template in a grid where each row's Tag holds its
 * OtherSubTest. The constructor fills only the name, limit and description columns.
 * PopulateGridWithAllValues loads the value and pass checkbox columns. Cell edits and the mark-all
 * button write straight into the tagged sub-tests: 1 means pass and -1 means fail. Save sets
 * DialogResult to OK and has the template recalculate its evaluation. Cancel sets Abort but leaves
 * sub-test values that were already written in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Controler;
using Model.Obiekty;

namespace Dranelor.MainControls.Tests
{
    public class frmOtherTerstManagment : KryptonForm
    {
        private Controler.Controler _controler;
        private OtherTest _template;
        private TableLayoutPanel tableLayoutPanel1;
        private KryptonButton kryptonButton1;
        private KryptonButton kryptonButton2;
        private KryptonDataGridView kryptonDataGridView1;
        private DataGridViewTextBoxColumn TAB_NAME;
        private DataGridViewTextBoxColumn TAB_DESCRIPTION;
        private DataGridViewTextBoxColumn TAB_VALUE;
        private DataGridViewTextBoxColumn TAB_LIMIT;
        private DataGridViewCheckBoxColumn TAB_EVALUATE;
        private KryptonButton kryptonButton3;
        /// <summary>
        /// Holds the state of the mark-all toggle. It starts false, so the first click marks every
        /// row as passed.
        /// </summary>
        private bool isAllSelected = false;
        private IContainer components = null;

        public frmOtherTerstManagment()
        {
            InitializeComponent();
            // The result stays None until Save or Cancel sets it, so closing the window another
            // way reports neither.
            DialogResult = System.Windows.Forms.DialogResult.None;
            Disposed += frmOtherTerstManagment_Disposed;
            kryptonDataGridView1.CellEndEdit += kryptonDataGridView1_CellEndEdit;
        }

        void frmOtherTerstManagment_Disposed(object sender, EventArgs e)
        {
            _controler = null;
        }

        public frmOtherTerstManagment(Controler.Controler controler, OtherTest template)
            :this()
        {
            _controler = controler;
            _template = template;
            _controler.LoadLang(Controls, true, Name);

            kryptonDataGridView1.Rows.Clear();
            TAB_EVALUATE.HeaderText = _controler.readString(Name, "TAB_EVALUATE", "Evaluate");
            TAB_LIMIT.HeaderText = _controler.readString(Name, "TAB_LIMIT", "Limit");
            TAB_NAME.HeaderText = _controler.readString(Name, "TAB_NAME", "Name");
            TAB_VALUE.HeaderText = _controler.readString(Name, "TAB_VALUE", "Value");
            // The description header is read from the shared "BaseControl" section rather than
            // this form's own section.
            TAB_DESCRIPTION.HeaderText = _controler.readString("BaseControl", "OT_DESC", "Description");

            foreach (OtherSubTest subtest in template.TestList)
            {
                // Each row is inserted at the top, so the rows appear in reverse order of
                // TestList.
                kryptonDataGridView1.Rows.Insert(0, 1);
                DataGridViewRow row = kryptonDataGridView1.Rows[0];
                row.Cells[TAB_NAME.Name].Value = subtest.Name;
                row.Cells[TAB_LIMIT.Name].Value = subtest.GetValue(OtherSubTest.TreeField.MyST_Limit);
                row.Cells[TAB_DESCRIPTION.Name].Value = subtest.GetValue(OtherSubTest.TreeField.MyST_Description);
                // The Tag is how SetTests, PopulateGridWithAllValues and the edit handler find the
                // sub-test behind a row. Rows without it are skipped.
                row.Tag = subtest;
            }
        }

        /// <summary>
        /// Sets the checkbox on every tagged row and writes 1 for true or -1 for false to the
        /// sub-test's evaluate field. The cell is read back right after being set to a bool, so
        /// exactly one branch runs.
        /// </summary>
        public void SetTests(bool isPassed)
        {
            foreach (DataGridViewRow row in kryptonDataGridView1.Rows)
            {
                OtherSubTest subtest = row.Tag as OtherSubTest;
                if (subtest != null)
                {
                    row.Cells[TAB_EVALUATE.Name].Value = isPassed;
                    object o = row.Cells[TAB_EVALUATE.Index].Value;
                    if (o != null && o is bool && (bool)o)
                    {
                        subtest.AddValue(OtherSubTest.TreeField.MyST_Evaluate, 1);
                    }
                    else if(o != null && o is bool && !(bool)o)
                    {
                        subtest.AddValue(OtherSubTest.TreeField.MyST_Evaluate, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Any evaluation other than PASS, including one never set, shows unchecked.
        /// </summary>
        public void PopulateGridWithAllValues()
        {
            // The constructor leaves the value and evaluate columns empty, so they stay blank
            // until this runs.
            foreach (DataGridViewRow row in kryptonDataGridView1.Rows)
            {
                OtherSubTest subtest = row.Tag as OtherSubTest;
                if (subtest != null)
                {
                    if (subtest.TryGetEvaluate() == Model.DostawcyDanych.Settings.Evaluate.PASS)
                        row.Cells[TAB_EVALUATE.Name].Value = true;
                    else
                        row.Cells[TAB_EVALUATE.Name].Value = false;

                    row.Cells[TAB_VALUE.Name].Value = subtest.GetValue(OtherSubTest.TreeField.MyST_Value);
                }
            }
        }

        /// <summary>
        /// Only TAB_VALUE and TAB_EVALUATE can be edited, as the other columns are read-only. Each
        /// edit is saved to the sub-test when the cell edit ends.
        /// </summary>
        private void kryptonDataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = kryptonDataGridView1.Rows[e.RowIndex];
            if (row != null && row.Tag != null)
            {
                OtherSubTest subtest = row.Tag as OtherSubTest;
                if (subtest == null)
                    return;

                if (e.ColumnIndex == TAB_VALUE.Index)
                {
                    // Convert.ToString turns an emptied cell (null) into an empty string, so a
                    // string is always stored.
                    subtest.AddValue(OtherSubTest.TreeField.MyST_Value, Convert.ToString(row.Cells[TAB_VALUE.Index].Value));
                }
                if (e.ColumnIndex == TAB_EVALUATE.Index)
                {
                    // A checkbox value that is not a bool writes nothing, which leaves the earlier
                    // evaluation in place.
                    object o = row.Cells[TAB_EVALUATE.Index].Value;
                    if (o != null && o is bool && (bool)o)
                    {
                        subtest.AddValue(OtherSubTest.TreeField.MyST_Evaluate, 1);
                    }
                    else if (o != null && o is bool && !(bool)o)
                    {
                        subtest.AddValue(OtherSubTest.TreeField.MyST_Evaluate, -1);
                    }
                }
            }
        }

        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Abort;
            Close();
        }

        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            // DialogResult is set before Close so the caller sees OK. The template recalculates
            // from the sub-test values already updated by edits.
            _template.RecalculateEvaluate();
            Close();
        }

        private void kryptonButton3_Click(object sender, EventArgs e)
        {
            // The flag is flipped after use, so clicks alternate: the first passes every row and
            // the second fails every row.
            SetTests(!isAllSelected);
            isAllSelected = !isAllSelected;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// TAB_VALUE and TAB_EVALUATE are the only columns left editable, and the grid allows no
        /// added rows.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            kryptonButton1 = new KryptonButton();
            kryptonButton2 = new KryptonButton();
            kryptonDataGridView1 = new KryptonDataGridView();
            TAB_NAME = new DataGridViewTextBoxColumn();
            TAB_DESCRIPTION = new DataGridViewTextBoxColumn();
            TAB_VALUE = new DataGridViewTextBoxColumn();
            TAB_LIMIT = new DataGridViewTextBoxColumn();
            TAB_EVALUATE = new DataGridViewCheckBoxColumn();
            kryptonButton3 = new KryptonButton();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)kryptonDataGridView1).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(kryptonButton1, 0, 2);
            tableLayoutPanel1.Controls.Add(kryptonButton2, 1, 2);
            tableLayoutPanel1.Controls.Add(kryptonDataGridView1, 0, 1);
            tableLayoutPanel1.Controls.Add(kryptonButton3, 1, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new Size(662, 529);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // kryptonButton1
            // 
            kryptonButton1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            kryptonButton1.AutoSize = true;
            kryptonButton1.Location = new Point(135, 496);
            kryptonButton1.Name = "kryptonButton1";
            kryptonButton1.Size = new Size(61, 30);
            kryptonButton1.TabIndex = 0;
            kryptonButton1.Values.Image = Properties.Resources.save_24;
            kryptonButton1.Values.Text = "Save";
            kryptonButton1.Click += kryptonButton1_Click;
            // 
            // kryptonButton2
            // 
            kryptonButton2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            kryptonButton2.AutoSize = true;
            kryptonButton2.Location = new Point(460, 496);
            kryptonButton2.Name = "kryptonButton2";
            kryptonButton2.Size = new Size(72, 30);
            kryptonButton2.TabIndex = 0;
            kryptonButton2.Values.Image = Properties.Resources.close24;
            kryptonButton2.Values.Text = "Cancel";
            kryptonButton2.Click += kryptonButton2_Click;
            // 
            // kryptonDataGridView1
            // 
            kryptonDataGridView1.AllowUserToAddRows = false;
            kryptonDataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            kryptonDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            kryptonDataGridView1.Columns.AddRange(new DataGridViewColumn[] { TAB_NAME, TAB_DESCRIPTION, TAB_VALUE, TAB_LIMIT, TAB_EVALUATE });
            tableLayoutPanel1.SetColumnSpan(kryptonDataGridView1, 2);
            kryptonDataGridView1.Location = new Point(0, 40);
            kryptonDataGridView1.Margin = new Padding(0);
            kryptonDataGridView1.Name = "kryptonDataGridView1";
            kryptonDataGridView1.Size = new Size(662, 453);
            kryptonDataGridView1.TabIndex = 1;
            // 
            // TAB_NAME
            // 
            TAB_NAME.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            TAB_NAME.HeaderText = "TAB_NAME";
            TAB_NAME.Name = "TAB_NAME";
            TAB_NAME.ReadOnly = true;
            TAB_NAME.Width = 96;
            // 
            // TAB_DESCRIPTION
            // 
            TAB_DESCRIPTION.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            TAB_DESCRIPTION.HeaderText = "TAB_DESCRIPTION";
            TAB_DESCRIPTION.Name = "TAB_DESCRIPTION";
            TAB_DESCRIPTION.ReadOnly = true;
            // 
            // TAB_VALUE
            // 
            TAB_VALUE.HeaderText = "TAB_VALUE";
            TAB_VALUE.Name = "TAB_VALUE";
            // 
            // TAB_LIMIT
            // 
            TAB_LIMIT.HeaderText = "TAB_LIMIT";
            TAB_LIMIT.Name = "TAB_LIMIT";
            TAB_LIMIT.ReadOnly = true;
            // 
            // TAB_EVALUATE
            // 
            TAB_EVALUATE.HeaderText = "TAB_EVALUATE";
            TAB_EVALUATE.Name = "TAB_EVALUATE";
            TAB_EVALUATE.Resizable = DataGridViewTriState.True;
            TAB_EVALUATE.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // kryptonButton3
            // 
            kryptonButton3.AccessibleDescription = "setAll";
            kryptonButton3.AccessibleName = "setAll";
            kryptonButton3.AccessibleRole = AccessibleRole.PushButton;
            kryptonButton3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            kryptonButton3.AutoSize = true;
            kryptonButton3.Location = new Point(428, 3);
            kryptonButton3.Name = "kryptonButton3";
            kryptonButton3.Size = new Size(136, 34);
            kryptonButton3.TabIndex = 2;
            kryptonButton3.Values.Image = Properties.Resources.Symbol_Refresh;
            kryptonButton3.Values.Text = "Mark/Unmark All";
            kryptonButton3.Click += kryptonButton3_Click;
            // 
            // frmOtherTerstManagment
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(662, 529);
            Controls.Add(tableLayoutPanel1);
            Name = "frmOtherTerstManagment";
            Text = "frmOtherTerstManagment";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)kryptonDataGridView1).EndInit();
            ResumeLayout(false);
        }
    }
}
