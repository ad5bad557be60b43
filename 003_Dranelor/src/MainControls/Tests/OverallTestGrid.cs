/*
 * Shows a list of Test records in a read-only grid, one row per test, with each row's Tag holding
 * its Test so the other methods can read it back. loadLang must run first: it stores the
 * controller and builds the text table for evaluation results, and addTest, UpdateTest and the
 * menu handlers all use both. Clicks on the date, inspector and meter columns open small editors.
 * The edited Test is saved through the controller and its row is redrawn. Row selection and clicks
 * on other cells raise SelectedTestChanged with the Test itself as sender.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static Model.DostawcyDanych.Settings;
using Controler;
using Model.Obiekty;
using ComponentFactory.Krypton.Toolkit;

namespace Dranelor.MainControls.Tests
{
    public partial class OverallTestGrid : UserControl
    {
        /// <summary>
        /// Set only by loadLang and cleared on Dispose; every edit path saves through it with
        /// updateTest.
        /// </summary>
        private Controler.Controler _controler;
        /// <summary>
        /// Maps each Evaluate value to its display text; built in loadLang, so any Evaluate outside
        /// its four keys throws KeyNotFoundException when a row is filled.
        /// </summary>
        private Dictionary<Model.DostawcyDanych.Settings.Evaluate, string> EvalDict;

        /// <summary>
        /// Raised with the selected Test as sender, not this control, and EventArgs.Empty.
        /// </summary>
        public event EventHandler SelectedTestChanged;

        public OverallTestGrid()
        {
            InitializeComponent();
            this.Disposed += new EventHandler(OverallTestGrid_Disposed);

            //I have to hack a problem with define rows color properly
            this.kryptonDataGridView1.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.FromArgb(183, 219, 255);
            this.kryptonDataGridView1.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            // This assignment replaces the one two lines up, so selected rows draw black text.
            this.kryptonDataGridView1.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;

        }

        /// <summary>
        /// Drops the controller reference so a disposed grid no longer holds it.
        /// </summary>
        private void OverallTestGrid_Disposed(object sender, EventArgs e)
        {
            _controler = null;
        }

        /// <summary>
        /// Column headers are looked up in the "MainTable" section by column Name, falling back to
        /// the Name itself. A second call builds a fresh dictionary, so repeated calls do not hit
        /// duplicate keys.
        /// </summary>
        public void loadLang(Controler.Controler contr)
        {
            _controler = contr;
            foreach (DataGridViewColumn column in this.kryptonDataGridView1.Columns)
            {
                column.HeaderText = contr.readString("MainTable", column.Name, column.Name);
            }
            EvalDict = new Dictionary<Model.DostawcyDanych.Settings.Evaluate, string>();
            EvalDict.Add(Model.DostawcyDanych.Settings.Evaluate.FAIL, contr.readString("Evaluate", "eval-1", "Fail"));
            EvalDict.Add(Model.DostawcyDanych.Settings.Evaluate.OTHER, contr.readString("Evaluate", "eval2", "OTHER"));
            EvalDict.Add(Model.DostawcyDanych.Settings.Evaluate.PASS, contr.readString("Evaluate", "eval1", "PASS"));
            EvalDict.Add(Model.DostawcyDanych.Settings.Evaluate.SKIP, contr.readString("Evaluate", "eval0", "SKIP"));
            _controler.LoadLangForMenu(this.menuEval);
        }

        /// <summary>
        /// Rows without a Tag are skipped, so only rows filled by addTest are returned, in display
        /// order.
        /// </summary>
        public List<Test> getAllTests()
        {
            List<Test> list = new List<Test>();
            foreach(DataGridViewRow row in this.kryptonDataGridView1.Rows)
                if (row.Tag != null)
                    list.Add(row.Tag as Test);
            return list;
        }

        /// <summary>
        /// Order follows the grid's SelectedRows collection, which can differ from display order.
        /// </summary>
        public List<Test> getSelected()
        {
            List<Test> list = new List<Test>();
            foreach (DataGridViewRow row in this.kryptonDataGridView1.SelectedRows)
                if (row.Tag != null)
                    list.Add(row.Tag as Test);
            return list;
        }

        public void removeSelected()
        {
            // Walks from the last row down so each RemoveAt leaves the indices of rows not yet
            // visited unchanged.
            for(int i = this.kryptonDataGridView1.Rows.Count - 1; i >= 0; i--)
            {
                if (this.kryptonDataGridView1.Rows[i].Selected)
                    this.kryptonDataGridView1.Rows.RemoveAt(i);
            }
        }

        public void clearTable()
        {
            this.kryptonDataGridView1.Rows.Clear();
        }

        public void SelectFirstAvailable()
        {
            // On an empty grid nothing happens; otherwise only row 0 stays selected, which can
            // raise SelectionChanged.
            if (kryptonDataGridView1.Rows.Count > 0)
            {
                this.kryptonDataGridView1.ClearSelection();
                kryptonDataGridView1.Rows[0].Selected = true;
            }
        }

        /// <summary>
        /// Tests with the VIRTUAL tester model are never shown. Each cell is written to the row
        /// just added, found as Rows.Count - 1. Tester.Name is read without a null check, so Tester
        /// must be set. For example, a test whose tester has an empty name shows its TesterModel
        /// text in the meter column.
        /// </summary>
        public void addTest(Test test)
        {
            if (test.TesterModel == Model.DostawcyDanych.Settings.TesterModel.VIRTUAL) return;
            kryptonDataGridView1.Rows.Add();
            this.kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Cells[TAB_ID.Name].Value = test.ID;
            this.kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Cells[TAB_METER.Name].Value = (test.Tester.Name != null && test.Tester.Name != "") ? test.Tester.Name : test.TesterModel.ToString();
            this.kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Cells[TAB_TEST_DATE.Name].Value = test.Date;
            this.kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Cells[TAB_TESTER.Name].Value = test.USER;
            this.kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Cells[TAB_EVAL.Name].Value = EvalDict[test.Evaluate];
            // A null or empty Norm leaves the sequence cell blank.
            if (!String.IsNullOrEmpty(test.Norm))
                this.kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Cells[TAB_SEQUNAME.Name].Value = test.Norm;
            // The Tag is what getAllTests, getSelected, UpdateTest and the click handlers read
            // back.
            this.kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Tag = test;
        }

        public void ClearSelection()
        {
            kryptonDataGridView1.ClearSelection();
        }

        /// <summary>
        /// Attached to both CellClick and CellDoubleClick, so one click on the date, inspector or
        /// meter column opens its editor. Header clicks (RowIndex -1) and rows without a Tag fall
        /// through every branch.
        /// </summary>
        private void kryptonDataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && kryptonDataGridView1.Rows[e.RowIndex].Tag != null &&
                e.ColumnIndex == this.TAB_TEST_DATE.Index)
            {
                KryptonMonthCalendar cal = new KryptonMonthCalendar();
                // The calendar starts on the day part of the test's Date, with the time of day
                // dropped.
                cal.SelectionStart = (kryptonDataGridView1.Rows[e.RowIndex].Tag as Test).Date.Date;
                cal.SelectionEnd = (kryptonDataGridView1.Rows[e.RowIndex].Tag as Test).Date.Date;
                Form mainF = new Form();
                mainF.ShowInTaskbar = false;
                mainF.ShowIcon = false;
                mainF.AutoSize = true;
                mainF.FormBorderStyle = FormBorderStyle.None;
                mainF.AutoSizeMode = AutoSizeMode.GrowOnly;
                mainF.StartPosition = FormStartPosition.Manual;
                // The popup is borderless and placed at a point derived from the cursor position,
                // so it opens near the click.
                mainF.Location = frmMain.MainForm.PointToScreen(Cursor.Position);
                cal.Dock = DockStyle.Top;
                KryptonButton btnOk = new KryptonButton();
                btnOk.Text = "";
                btnOk.Values.Image = Properties.Resources.ok_24;
                btnOk.AutoSize = true;
                btnOk.Click += new EventHandler(btnApply_Click);
                KryptonButton btnAnuluj = new KryptonButton();
                btnAnuluj.Text = "";
                btnAnuluj.Values.Image = Properties.Resources.close24;
                btnAnuluj.AutoSize = true;
                // Both buttons carry the popup form in Tag so btnApply_Click and btnCancel_Click
                // can close it with the right DialogResult.
                btnAnuluj.Tag = mainF;
                btnAnuluj.Click += new EventHandler(btnCancel_Click);
                btnOk.Tag = mainF;
                btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)| AnchorStyles.Right)));
                btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left) | AnchorStyles.Right)));
                // Starts at the calendar's preferred size; with AutoSize and GrowOnly the form can
                // grow to fit the buttons but not shrink below this.
                mainF.Size = cal.GetPreferredSize(new Size());
                TableLayoutPanel tlp = new TableLayoutPanel();
                tlp.RowCount = 1;
                tlp.ColumnCount = 2;
                tlp.ColumnStyles.Clear();
                tlp.ColumnStyles.Add(new ColumnStyle());
                tlp.RowStyles.Clear();
                tlp.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                //add content
                tlp.ColumnStyles.Add(new ColumnStyle());
                tlp.ColumnStyles[0].SizeType = SizeType.Percent;
                tlp.ColumnStyles[0].Width = 50;
                tlp.ColumnStyles[1].SizeType = SizeType.Percent;
                tlp.ColumnStyles[1].Width = 50;
                // OK goes in the left cell and cancel in the right, each column taking 50 percent
                // of the width.
                tlp.Controls.Add(btnOk, 0, 0);
                tlp.Controls.Add(btnAnuluj, 1, 0);
                tlp.Dock = DockStyle.Top;
                tlp.AutoSize = true;
                tlp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                // The panel is added before the calendar; WinForms docks the last-added control
                // first, so the calendar sits at the top and the buttons below it.
                mainF.Controls.Add(tlp);
                mainF.Controls.Add(cal);
                DialogResult dr = mainF.ShowDialog(frmMain.MainForm);
                // Only OK changes data. The Test's Date becomes the calendar's SelectionStart, the
                // row is redrawn, the test is saved, and listeners are told.
                if (dr == DialogResult.OK)
                {
                    (kryptonDataGridView1.Rows[e.RowIndex].Tag as Test).Date = cal.SelectionStart;
                    UpdateTest(kryptonDataGridView1.Rows[e.RowIndex].Tag as Test);
                    _controler.updateTest(kryptonDataGridView1.Rows[e.RowIndex].Tag as Test);
                    if (SelectedTestChanged != null)
                    {
                        SelectedTestChanged(kryptonDataGridView1.Rows[e.RowIndex].Tag, EventArgs.Empty);
                    }
                }


            }
            else if (e.RowIndex >= 0 && e.ColumnIndex == this.TAB_TESTER.Index && kryptonDataGridView1.Rows[e.RowIndex].Tag != null)
            {
                // The result is read from SelectedInspector, not from the DialogResult; when it is
                // null nothing is changed.
                frmInspectorWindow inspectorWindow = new frmInspectorWindow(_controler);
                DialogResult dr = inspectorWindow.ShowDialog(this.ParentForm);
                if (inspectorWindow.SelectedInspector != null)
                {
                    Test t = kryptonDataGridView1.Rows[e.RowIndex].Tag as Test;
                    // Only the inspector's Name is stored, in USER, then saved and written
                    // straight into the clicked cell.
                    t.USER = inspectorWindow.SelectedInspector.Name;
                    _controler.updateTest(t);
                    inspectorWindow.Dispose();
                    kryptonDataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = t.USER;
                }
            }
            else if (e.RowIndex >= 0 && e.ColumnIndex == this.TAB_METER.Index &&
              kryptonDataGridView1.Rows[e.RowIndex].Tag != null)
            {//update device
                Test t = kryptonDataGridView1.Rows[e.RowIndex].Tag as Test;
                TestingDevice td;
                // A tester that is not FileOnly is not edited in place. The editor starts from
                // a blank device with model FileOnly instead.
                if (t.TesterModel != TesterModel.FileOnly)
                {
                    td = new TestingDevice();
                    td.Model = TesterModel.FileOnly;
                }
                else
                    td = t.Tester;

                // The editor works on td; the saved result is read back from meterInfo.Device.
                Dranelor.ImportView.frmMeterInfoEditor meterInfo = new Dranelor.ImportView.frmMeterInfoEditor(td, Properties.Resources.ExternalTester256);
                DialogResult dr = meterInfo.ShowDialog(this);
                if (dr == System.Windows.Forms.DialogResult.OK)
                {
                    // After saving, the model is always FileOnly. The cell therefore shows
                    // Tester.Name.
                    t.TesterModel = TesterModel.FileOnly;
                    t.Tester = meterInfo.Device;
                    _controler.updateTest(t);
                    kryptonDataGridView1.Rows[e.RowIndex].Cells[this.TAB_METER.Name].Value = (t.TesterModel == TesterModel.FileOnly)? t.Tester.Name : t.TesterModel.ToString();
                }
            }
            else if (e.RowIndex >= 0 && kryptonDataGridView1.Rows[e.RowIndex].Tag != null)
            {
                // Any other cell of a tagged row only announces the row's Test.
                if (SelectedTestChanged != null)
                {
                    SelectedTestChanged(kryptonDataGridView1.Rows[e.RowIndex].Tag, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Sets Cancel before closing so ShowDialog in the date editor returns Cancel and the test
        /// is left unchanged.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if((sender as KryptonButton).Tag != null)
            {
                ((sender as KryptonButton).Tag as Form).DialogResult = DialogResult.Cancel;
                ((sender as KryptonButton).Tag as Form).Close();
            }
        }

        /// <summary>
        /// Sets OK before closing; ShowDialog then returns OK and the date branch saves the
        /// calendar's selection.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if ((sender as KryptonButton).Tag != null)
            {
                ((sender as KryptonButton).Tag as Form).DialogResult = DialogResult.OK;
                ((sender as KryptonButton).Tag as Form).Close();
            }
        }

        private void kryptonDataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // With several rows selected, only the first entry of SelectedRows is reported; an
            // empty selection raises nothing.
            if (kryptonDataGridView1.SelectedRows.Count > 0 && kryptonDataGridView1.SelectedRows[0].Tag != null)
            {
                if (SelectedTestChanged != null)
                {
                    SelectedTestChanged(kryptonDataGridView1.SelectedRows[0].Tag, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Finds the row by Test ID, rewrites every cell from the given object and stops at the
        /// first match. A test with no row is ignored.
        /// </summary>
        public void UpdateTest(Test test)
        {
            foreach(DataGridViewRow row in this.kryptonDataGridView1.Rows)
            {
                if(row.Tag != null && (row.Tag as Test).ID == test.ID)
                {
                    row.Cells[TAB_ID.Name].Value = test.ID;
                    // Unlike addTest, a null Tester is handled here and falls back to the
                    // TesterModel text.
                    row.Cells[TAB_METER.Name].Value = (test.Tester != null && !String.IsNullOrEmpty(test.Tester.Name)) ? test.Tester.Name : test.TesterModel.ToString();
                    row.Cells[TAB_TEST_DATE.Name].Value = test.Date;
                    row.Cells[TAB_TESTER.Name].Value = test.USER;
                    row.Cells[TAB_EVAL.Name].Value = EvalDict[test.Evaluate];
                    // Written even when empty, so a cleared Norm also clears the sequence cell.
                    row.Cells[TAB_SEQUNAME.Name].Value = test.Norm;
                         
                    // Replaces the Tag so later reads get this object even if a different instance
                    // with the same ID was passed.
                    row.Tag = test;
                    this.kryptonDataGridView1.Refresh();
                    break;
                }
            }
        }

        /// <summary>
        /// Sets PASS on the first selected row's Test, saves it, then redraws its row with the
        /// localized text.
        /// </summary>
        private void menuPass_Click(object sender, EventArgs e)
        {
            if (this.kryptonDataGridView1.SelectedRows != null && this.kryptonDataGridView1.SelectedRows.Count > 0)
            {
                Test t = this.kryptonDataGridView1.SelectedRows[0].Tag as Test;
                t.setEvaluate(Evaluate.PASS);
                _controler.updateTest(t);
                UpdateTest(t);
            }
        }

        /// <summary>
        /// Same steps as menuPass_Click with FAIL.
        /// </summary>
        private void menuFail_Click(object sender, EventArgs e)
        {
            if (this.kryptonDataGridView1.SelectedRows != null && this.kryptonDataGridView1.SelectedRows.Count > 0)
            {
                Test t = this.kryptonDataGridView1.SelectedRows[0].Tag as Test;
                t.setEvaluate(Evaluate.FAIL);
                _controler.updateTest(t);
                UpdateTest(t);
            }
        }

        /// <summary>
        /// Same steps as menuPass_Click with SKIP.
        /// </summary>
        private void menuSkip_Click(object sender, EventArgs e)
        {
            if (this.kryptonDataGridView1.SelectedRows != null && this.kryptonDataGridView1.SelectedRows.Count > 0)
            {
                Test t = this.kryptonDataGridView1.SelectedRows[0].Tag as Test;
                t.setEvaluate(Evaluate.SKIP);
                _controler.updateTest(t);
                UpdateTest(t);
            }
        }

        private void kryptonDataGridView1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// A click with any mouse button on the evaluation column opens the evaluation menu, placed
        /// at the location of the cell's content bounds. The header row is excluded by RowIndex
        /// &gt;= 0.
        /// </summary>
        private void kryptonDataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == TAB_EVAL.Index && e.RowIndex >= 0)
            {
                this.menuEval.Show(kryptonDataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].GetContentBounds(e.RowIndex).Location);
            }
        }
    }
}
