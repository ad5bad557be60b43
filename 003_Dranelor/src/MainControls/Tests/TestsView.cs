/*
 * Shows the sub-tests (TestPrototype objects) of one Test in a grid, with one row per prototype
 * and the prototype kept in the row's Tag. setControler translates the column headers and builds
 * the evaluation lookup table, allowTest picks which kinds of prototype are accepted, and addTest
 * then asks the controller for the prototypes and fills rows. Changing the evaluation combo box
 * saves the prototype, recomputes the owner test's evaluation through CheckTestEvaluate and raises
 * testUpdated. Custom painting draws gradient headers, type text with <sub> subscripts and file
 * icons in the row header of binary rows. clearTable detaches the value-changed handler and
 * addTest attaches it again after filling.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ComponentFactory.Krypton.Toolkit;
using Controler;
using Dranelor.Properties;
using Model;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;
using Model.Pomocnicze;

#endregion

namespace Dranelor.MainControls.Tests
{
    public class TestsView : UserControl
    {
        #region Public Types

        /// <summary>
        /// Numbering starts at 1, so an unset field of this type holds 0, which matches no member
        /// and lets addTest accept neither binary nor measured rows.
        /// </summary>
        public enum AllowTestType
        {
            all = 1,
            files_only,
            tests_from_meter
        }

        #endregion

        #region Private Types

        /// <summary>
        /// One run of type-column text as split by CalculateOffsets: the text, a multiplier for the
        /// control's font size, and Near, Center or Far, where Far marks a subscript that the
        /// painter lowers.
        /// </summary>
        private struct BlockText
        {
            internal string text;
            internal float sizeModife;
            internal StringAlignment positionModife;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Markup recognised inside the type-column value; the text between these tags is painted
        /// smaller and lower.
        /// </summary>
        private const string subStart = "<sub>";
        private const string subEnd = "</sub>";
        /// <summary>
        /// The Test last passed to addTest; CheckTestEvaluate writes the combined evaluation back
        /// into it.
        /// </summary>
        private Test _currentTest;
        private Controler.Controler _controler;

        /// <summary>
        /// Set by allowTest; read by addTest to decide whether BLOB rows, other rows or both are
        /// added.
        /// </summary>
        private AllowTestType allow_to_add;

        /// <summary>
        /// Built in setControler: column Eval holds the Evaluate value as an integer string and
        /// column Translation holds its localized name; every non-BLOB evaluation combo cell is
        /// bound to it.
        /// </summary>
        private DataTable EvaluateSource;

        private HorizontalAlignment textHorisontalAlign = HorizontalAlignment.Left;
        private StringAlignment textVerticalAlign = StringAlignment.Near;

        #endregion

        #region Public Properties

        public HorizontalAlignment TextHorisontalAlign
        {
            get { return textHorisontalAlign; }
            set
            {
                textHorisontalAlign = value;
            }
        }

        public StringAlignment TextVerticalAlign
        {
            get { return textVerticalAlign; }
            set
            {
                textVerticalAlign = value;
            }
        }
        #endregion

        #region Public Events

        /// <summary>
        /// Raised after the user changes a sub-test's evaluation and it has been saved; the
        /// arguments carry the owner test and the changed prototype.
        /// </summary>
        public event EventHandler<TestUpdatedEventArgs> testUpdated;

        #endregion

        #region Constructors

        public TestsView()
        {
            InitializeComponent();
            Disposed += TestsView_Disposed;
            // This runs after InitializeComponent, so it replaces the designer's LightSteelBlue
            // selection colour for rows created from the template.
            this.kryptonDataGridView1.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.FromArgb(183, 219, 255);
            this.kryptonDataGridView1.RowTemplate.DefaultCellStyle.ForeColor = Color.Black;
            this.kryptonDataGridView1.RowTemplate.DefaultCellStyle.SelectionForeColor = Color.Black;
            this.kryptonDataGridView1.CellPainting += kryptonDataGridView1_CellPainting;
        }

        /// <summary>
        /// Handles two cases: header cells (row index -1) get a horizontal gradient from the
        /// current Krypton palette, and data cells of the type column are drawn block by block so
        /// that &lt;sub&gt; parts appear as subscripts. Setting Handled stops the grid from drawing
        /// these cells itself.
        /// </summary>
        void kryptonDataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                var backColor1 = KryptonManager.CurrentGlobalPalette.GetBackColor1(PaletteBackStyle.InputControlRibbon, PaletteState.Normal);
                var backColor2 = KryptonManager.CurrentGlobalPalette.GetBackColor2(PaletteBackStyle.InputControlRibbon, PaletteState.Normal);
                // Angle 0 makes the gradient run left to right across the header cell.
                LinearGradientBrush backbrush = new LinearGradientBrush(e.CellBounds, backColor1, backColor2, 0, false);
                backbrush.GammaCorrection = true;

                e.Handled = true;

                e.Graphics.FillRectangle(backbrush, e.CellBounds);
                e.PaintContent(e.CellBounds);
                // The border rectangle starts one pixel to the left and is one pixel shorter, so
                // neighbouring header borders overlap instead of doubling.
                e.Graphics.DrawRectangle(Pens.Gray, new Rectangle(e.CellBounds.X - 1, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height - 1));
            }

            if (e.RowIndex >= 0 && e.ColumnIndex == TAB_TYPE.Index)
            {
                // Paint the backgournd
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
                e.PaintBackground(e.CellBounds, e.State > DataGridViewElementStates.Selected);

                // only paint if we know WHAT to paint . . . 
                // (what if it doesn't 'feed' through as  you think it might?)
                if (e.Value is String)
                {
                    // Drawing starts at the cell's left edge; X advances by each block's measured
                    // width so the blocks sit side by side.
                    Point position = new Point(e.CellBounds.X, e.CellBounds.Y);
                    string normalText;
                    var blocks = CalculateOffsets(e.Value.ToString(), out normalText);
                    SizeF sizeNormal = e.Graphics.MeasureString(normalText, kryptonDataGridView1.Font, e.CellBounds.Size, StringFormat.GenericDefault);
                    for (int i = 0; i < blocks.Length; i++)
                    {
                        var block = blocks[i];
                        // Size is scaled from the control's font, while the normal-text
                        // measurement above uses the grid's font.
                        Font tempFont = new Font(Font.Name, Font.Size * block.sizeModife, Font.Style);
                        SizeF size = e.Graphics.MeasureString(block.text, tempFont);
                        // Each block is centred vertically on its own height; for a 22-pixel cell
                        // and a 13-pixel text, (22 - 13) / 2 = 4.5 and Convert.ToInt32 rounds to
                        // the even value 4.
                        int corectPosition = Convert.ToInt32((e.CellBounds.Height - size.Height) / 2);
                        int posY = position.Y + corectPosition;
                        if (block.positionModife == StringAlignment.Far)
                        {
                            // Subscript blocks move down by 0.55 of the font size; for an
                            // 8.25-point font that is 4.54, rounded to 5 pixels.
                            posY += Convert.ToInt32(this.Font.Size * .55F);
                        }
                        e.Graphics.DrawString(block.text, tempFont, new SolidBrush(this.ForeColor), position.X , posY);
                        position.X += Convert.ToInt32(size.Width);
                    }
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Splits a value into plain and subscript blocks, scanning left to right and alternating
        /// between looking for the opening tag and the closing tag. For
        /// "R&lt;sub&gt;ISO&lt;/sub&gt;" it yields "R" at full size and then "ISO" at 0.95 size
        /// marked Far; for "R&lt;sub&gt;a&lt;/sub&gt;b" a third block "b" follows, marked Center.
        /// An empty value yields an empty array; normalText receives the value with both tags
        /// removed.
        /// </summary>
        private BlockText[] CalculateOffsets(string value, out string normalText)
        {
            var tempValue = value;
            BlockText[] result = null;
            normalText = value.Replace(subEnd, "").Replace(subStart, "");
            List<BlockText> blocks = new List<BlockText>();

            // Each pass consumes text up to and including one tag; the loop ends when the
            // remainder is empty or a tag is not found.
            while (tempValue.Length > 0)
            {
                var index = tempValue.IndexOf(subStart);
                // simple part, start is not the letter
                if (index > 0)
                {
                    BlockText block = new BlockText();
                    block.text = tempValue.Substring(0, index);
                    block.sizeModife = 1F;
                    block.positionModife = StringAlignment.Near;
                    blocks.Add(block);
                    tempValue = tempValue.Substring(index + subStart.Length);
                }
                else if (index == -1)
                {
                    BlockText block = new BlockText();
                    block.text = tempValue;
                    block.sizeModife = 1F;
                    block.positionModife = StringAlignment.Center;
                    blocks.Add(block);
                    break;
                }
                // The remainder now begins just after an opening tag, so the next closing tag ends
                // the subscript.
                index = tempValue.IndexOf(subEnd);
                if (index > 0)
                {
                    BlockText block = new BlockText();
                    block.text = tempValue.Substring(0, index);
                    block.sizeModife = .95F;
                    block.positionModife = StringAlignment.Far;
                    blocks.Add(block);
                    tempValue = tempValue.Substring(index + subEnd.Length);
                }
                else if (index == -1)
                {
                    BlockText block = new BlockText();
                    block.text = tempValue;
                    block.sizeModife = .95F;
                    block.positionModife = StringAlignment.Far;
                    blocks.Add(block);
                    break;
                }

            }

            return result = blocks.ToArray();
        }

        /// <summary>
        /// Drops the controller and the current test when the control is disposed.
        /// </summary>
        void TestsView_Disposed(object sender, EventArgs e)
        {
            _controler = null;
            _currentTest = null;
        }

        /// <summary>
        /// Stores the controller only; header translations, the evaluation lookup table and the
        /// icon painting hook are set up only by setControler.
        /// </summary>
        public TestsView(Controler.Controler controler)
            : this()
        {
            _controler = controler;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Counts every row in the grid, including rows hidden by showOnlyTypes.
        /// </summary>
        public long rowCount
        {
            get { return kryptonDataGridView1.Rows.Count; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Call before addTest, because addTest reads the stored value to decide which rows to add.
        /// files_only hides the meter, limit and value columns; all and tests_from_meter both hide
        /// the ID, user, meter and name columns.
        /// </summary>
        public void allowTest(AllowTestType type)
        {
            allow_to_add = type;
            if (type == AllowTestType.files_only)
            {
                TAB_METER.Visible = false;
                TAB_LIMIT.Visible = false;
                TAB_VALUE.Visible = false;
            }
            else
            {
                TAB_ID.Visible = false;
                TAB_USER.Visible = false;
                TAB_METER.Visible = false;
                TAB_NAME.Visible = false;
            }
        }

        /// <summary>
        /// With a non-empty list, rows whose prototype type is not listed are hidden and listed
        /// rows keep their current visibility; a null or empty list makes every tagged row visible
        /// again. Rows with a null Tag are left unchanged in both cases.
        /// </summary>
        public void showOnlyTypes(List<TestType> types)
        {
            if (types != null && types.Count > 0)
            {
                foreach (DataGridViewRow row in this.kryptonDataGridView1.Rows)
                {
                    // not for addresses.
                    if (row.Tag != null)
                    {
                        // A Tag that is not a TestPrototype makes the as-cast return null, so
                        // reading TestType would throw here.
                        TestType type = (row.Tag as TestPrototype).TestType;
                        if (!types.Contains(type))
                            row.Visible = false;
                    }
                }
            }
            else
            {
                foreach (DataGridViewRow row in this.kryptonDataGridView1.Rows)
                {
                    // not for addresses.
                    if (row.Tag != null)
                    {
                        row.Visible = true;
                    }
                    
                }
            }
        }

        /// <summary>
        /// For rows whose Tag is a ValueBinary, paints a 32-pixel grey strip over the row header
        /// area and draws the small shell icon for the file's name plus type. The icon sits 4
        /// pixels in and 2 down, 26 pixels wide and 8 pixels shorter than the row. Other rows are
        /// left as the grid drew them.
        /// </summary>
        void kryptonDataGridView1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (e.RowIndex >= 0 && this.kryptonDataGridView1.Rows[e.RowIndex].Tag != null)
            {
                Rectangle r = new Rectangle(e.RowBounds.X + 4, e.RowBounds.Y + 2, 26, e.RowBounds.Height - 8);
                var val = this.kryptonDataGridView1.Rows[e.RowIndex].Tag as ValueBinary;
                if (val != null)
                {
                    // The name and type are joined so the icon lookup can use the file's
                    // extension; a null icon only skips DrawIcon, and the grey strip is still
                    // drawn.
                    var ico = IconReader.GetFileIcon(val.fileInfo.fileName + val.fileInfo.fileType, IconReader.IconSize.Small, false);
                    e.Graphics.FillRectangle(Brushes.Gray, new Rectangle(r.X - 4, r.Y - 2, 32, r.Height + 8));
                    e.Graphics.DrawLine(Pens.LightGray, new Point(r.X - 4, e.RowBounds.Y + e.RowBounds.Height - 1), new Point(r.X - 4 + 32, e.RowBounds.Y + e.RowBounds.Height - 1));
                    if (ico != null)
                        e.Graphics.DrawIcon(ico, r);
                }
            }
        }
        /// <summary>
        /// Must run before addTest adds measured rows, because it builds EvaluateSource, which
        /// those rows' combo boxes bind to. Header texts come from the "MainTable" section keyed by
        /// column name, with the name itself as the fallback. It also hooks the file-icon painting.
        /// </summary>
        public void setControler(Controler.Controler contr)
        {
            _controler = contr;

            TAB_DATE.HeaderText = _controler.readString("MainTable", TAB_DATE.Name, TAB_DATE.Name);
            TAB_EVALUATE.HeaderText = _controler.readString("MainTable", TAB_EVALUATE.Name, TAB_EVALUATE.Name);
            TAB_ID.HeaderText = _controler.readString("MainTable", TAB_ID.Name, TAB_ID.Name);
            TAB_LIMIT.HeaderText = _controler.readString("MainTable", TAB_LIMIT.Name, TAB_LIMIT.Name);
            TAB_METER.HeaderText = _controler.readString("MainTable", TAB_METER.Name, TAB_METER.Name);
            TAB_TYPE.HeaderText = _controler.readString("MainTable", TAB_TYPE.Name, TAB_TYPE.Name);
            TAB_USER.HeaderText = _controler.readString("MainTable", TAB_USER.Name, TAB_USER.Name);
            TAB_VALUE.HeaderText = _controler.readString("MainTable", TAB_VALUE.Name, TAB_VALUE.Name);
            TAB_NAME.HeaderText = _controler.readString("MainTable", TAB_NAME.Name, TAB_NAME.Name);
            _controler.LoadLangForMenu(menuTable);

            EvaluateSource = new DataTable();
            EvaluateSource.Columns.Add("Eval");
            EvaluateSource.Columns.Add("Translation");

            // One lookup row per Evaluate member; its translation key is "eval" plus the member's
            // integer value, and its fallback is the member name.
            var evals = (Evaluate[])Enum.GetValues(typeof(Evaluate));
            foreach (var eval in evals)
            {
                DataRow row = EvaluateSource.NewRow();
                row["Eval"] = (int)eval;
                row["Translation"] = _controler.readString("Evaluate", "eval" + ((int)eval), eval.ToString());
                EvaluateSource.Rows.Add(row);
            }
            // This adds one more handler on each call to this method.
            kryptonDataGridView1.RowPostPaint += kryptonDataGridView1_RowPostPaint;
        }

        /// <summary>
        /// Fires for every changed cell once addTest has attached it, but acts only on the
        /// evaluation column. The cell value is the Eval string chosen from the combo box; it is
        /// parsed back into an Evaluate value and compared with the row's prototype.
        /// </summary>
        void kryptonDataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = kryptonDataGridView1[e.ColumnIndex, e.RowIndex];

            if (e.RowIndex >= 0 && e.ColumnIndex == TAB_EVALUATE.Index && cell.Value != null)
            {
                // was modyfied by user
                Evaluate ustawiona = (Evaluate)int.Parse(cell.Value.ToString());

                TestPrototype test = (TestPrototype)kryptonDataGridView1.Rows[e.RowIndex].Tag;

                // Saving happens only when the evaluation actually differs, so the combo box value
                // that was written back does not save again.
                if (ustawiona != test.Evaluation)
                {
                    test.Evaluation = ustawiona;
                    _controler.updateTestValue(test);
                    // The owner is recomputed after the sub-test is saved, because
                    // CheckTestEvaluate reads the evaluations held in the row Tags.
                    CheckTestEvaluate();
                    if (testUpdated != null)
                        testUpdated(this, new TestUpdatedEventArgs() { Owner = this._currentTest, SubTest = test });
                }
            }
        }

        /// <summary>
        /// The owner test is FAIL if any listed sub-test is FAIL, and PASS otherwise, including when
        /// the list is empty. It is saved only when this changes its value.
        /// </summary>
        public void CheckTestEvaluate()
        {
            var sourceData = getList(false);
            Evaluate newEval = Evaluate.PASS;
            foreach (var single in sourceData)
            {
                if (single.Evaluation == Evaluate.FAIL)
                {
                    newEval = Evaluate.FAIL;
                    break;
                }
            }
            // _currentTest is the Test from the latest addTest call; calling this before any
            // addTest dereferences null.
            if (_currentTest.Evaluate != newEval)
            {
                _currentTest.Evaluate = newEval;
                _controler.updateTest(_currentTest);
            }
        }

        /// <summary>
        /// Detaches the value-changed handler before clearing the rows, so that rows are removed
        /// and the next addTest fills new rows without triggering saves; addTest attaches it again
        /// at the end.
        /// </summary>
        public void clearTable()
        {
            kryptonDataGridView1.CellValueChanged -= new DataGridViewCellEventHandler(kryptonDataGridView1_CellValueChanged);
            kryptonDataGridView1.Rows.Clear();
        }

        /// <summary>
        /// Pass true, then false, around bulk row additions so that layout is done once when
        /// ResumeLayout runs.
        /// </summary>
        public void SetLayoutStatus(bool suspend)
        {
            if (suspend)
                SuspendLayout();
            else
                ResumeLayout();
        }

        /// <summary>
        /// Gets the prototypes for the test from the controller, skips null entries and adds one
        /// row per prototype that allow_to_add accepts. Rows are appended, so the newest row is
        /// always Rows.Count - 1, which every assignment below addresses. When the controller
        /// returns null, only the handler is attached again.
        /// </summary>
        public void addTest(Test test)
        {
            List<TestPrototype> _possibles = _controler.getTests(test);
            _currentTest = test;
            if (_possibles != null)
            {
                foreach (TestPrototype t in _possibles)
                {
                    if (t == null)
                        continue;

                    switch (t.TestType)
                    {
                        case TestType.BLOB:
                            {
                                if (allow_to_add == AllowTestType.all || allow_to_add == AllowTestType.files_only)
                                {
                                    kryptonDataGridView1.Rows.Add();
                                    kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Tag = t;
                                    kryptonDataGridView1[TAB_DATE.Index, kryptonDataGridView1.Rows.Count - 1].Value = test.Date;
                                    // The evaluation column holds combo boxes, so binary rows
                                    // replace their cell with a plain text cell showing a
                                    // translated word instead of a selectable value.
                                    kryptonDataGridView1[TAB_EVALUATE.Index, kryptonDataGridView1.Rows.Count - 1] = new DataGridViewTextBoxCell();

                                    try
                                    {
                                        // Shows the owner test's evaluation, not the prototype's;
                                        // any exception from the lookup is swallowed and the cell
                                        // stays empty.
                                        kryptonDataGridView1[TAB_EVALUATE.Index, kryptonDataGridView1.Rows.Count - 1].Value =
                                                                    _controler.readString("Evaluate", "eval" + Convert.ToString((int)test.Evaluate), "Error");
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    kryptonDataGridView1[TAB_ID.Index, kryptonDataGridView1.Rows.Count - 1].Value = test.ID;
                                    kryptonDataGridView1[TAB_LIMIT.Index, kryptonDataGridView1.Rows.Count - 1].Value = "---";
                                    kryptonDataGridView1[TAB_METER.Index, kryptonDataGridView1.Rows.Count - 1].Value = "---";
                                    kryptonDataGridView1[TAB_VALUE.Index, kryptonDataGridView1.Rows.Count - 1].Value = "---";
                                    kryptonDataGridView1[TAB_TYPE.Index, kryptonDataGridView1.Rows.Count - 1].Value = _controler.readString("TestType", t.TestType.ToString(), t.TestType.ToString());
                                    // The cast assumes every BLOB prototype is a ValueBinary;
                                    // RowPostPaint and the tooltip below rely on the same
                                    // fileInfo.
                                    kryptonDataGridView1[TAB_NAME.Index, kryptonDataGridView1.Rows.Count - 1].Value = (t as ValueBinary).fileInfo.fileName;
                                    kryptonDataGridView1[TAB_USER.Index, kryptonDataGridView1.Rows.Count - 1].Value = test.USER;
                                    kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Tag = t;
                                    foreach (DataGridViewColumn c in kryptonDataGridView1.Columns)
                                    {
                                        // Every cell in the row gets the same tooltip, the file
                                        // name with its type appended.
                                        kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Cells[c.Name].ToolTipText = (t as ValueBinary).fileInfo.fileName + (t as ValueBinary).fileInfo.fileType;
                                    }
                                }
                                break;
                            }
                        default:
                            {
                                if (allow_to_add == AllowTestType.all || allow_to_add == AllowTestType.tests_from_meter)
                                {
                                    kryptonDataGridView1.Rows.Add();
                                    kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Tag = t;
                                    kryptonDataGridView1[TAB_DATE.Index, kryptonDataGridView1.Rows.Count - 1].Value = test.Date;

                                    // Default cells in this column are combo boxes, so the cast
                                    // holds for rows that were not given a text cell above.
                                    DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)kryptonDataGridView1[TAB_EVALUATE.Index, kryptonDataGridView1.Rows.Count - 1];
                                    // Each cell gets its own BindingSource over the shared table,
                                    // so selecting in one combo box does not move the others'
                                    // position.
                                    cell.DataSource = new BindingSource() { DataSource = EvaluateSource };
                                    cell.DisplayMember = EvaluateSource.Columns[1].ColumnName;
                                    cell.ValueMember = EvaluateSource.Columns[0].ColumnName;
                                    // Columns added to a DataTable by name alone are string
                                    // columns, so the integer is written as a string to match the
                                    // Eval values.
                                    cell.Value = ((int)t.Evaluation).ToString();

                                    kryptonDataGridView1[TAB_ID.Index, kryptonDataGridView1.Rows.Count - 1].Value = test.ID;
                                    kryptonDataGridView1[TAB_LIMIT.Index, kryptonDataGridView1.Rows.Count - 1].Value = ValueOperation.ParseToAwesomeValue(t.mainLimit);
                                    kryptonDataGridView1[TAB_USER.Index, kryptonDataGridView1.Rows.Count - 1].Value = t.Tester != null ? t.Tester : string.Empty;
                                    kryptonDataGridView1[TAB_VALUE.Index, kryptonDataGridView1.Rows.Count - 1].Value = ValueOperation.ParseToAwesomeValue(t.mainMeasure);
                                    // The translated type name is followed by the display text
                                    // with the raw type name removed; for a display text "X 2"
                                    // with type X this gives the translation followed by "  2".
                                    kryptonDataGridView1[TAB_TYPE.Index, kryptonDataGridView1.Rows.Count - 1].Value = _controler.readString("TestType", t.TestType.ToString(), t.TestType.ToString()) + " " + t.DisplayText.Replace(t.TestType.ToString(), "");
                                    // This overwrites the tester name written into the same column
                                    // a few lines above, so the column ends up showing the owner
                                    // test's USER.
                                    kryptonDataGridView1[TAB_USER.Index, kryptonDataGridView1.Rows.Count - 1].Value = test.USER;
                                    System.Text.StringBuilder tip = new System.Text.StringBuilder();
                                    // ContinuityTest tests show their translated evaluation as the
                                    // tooltip. Other tests list each non-empty result as "key:
                                    // value", one per line.
                                    if (t.TestType != TestType.ContinuityTest)
                                    {
                                         foreach (string key in t.Results.Keys)
                                         {
                                             if (!string.IsNullOrEmpty(t.Results[key]))
                                                tip.Append(key + ": " + t.Results[key] + "\n");
                                         }
                                    }
                                    else
                                    {
                                        tip.Append(_controler.readString("Evaluate", "eval" + ((int)t.Evaluation), "Error"));
                                    }
                                    // The tooltip is applied to every cell of the row so it shows
                                    // wherever the pointer rests.
                                    foreach (DataGridViewColumn c in kryptonDataGridView1.Columns)
                                    {
                                        kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Cells[c.Name].ToolTipText = tip.ToString();
                                    }
                                }
                                break;
                            }
                    }
                } // kaŜdy test Prototyp
            } // wynik testów nie jest pusty.
            // Attached only after all rows are filled, so the values written while filling are not
            // treated as user edits.
            kryptonDataGridView1.CellValueChanged += new DataGridViewCellEventHandler(kryptonDataGridView1_CellValueChanged);
        }

        /// <summary>
        /// For binary rows, a double-click on the name column opens the binary value form; if that
        /// form returns true the value is saved and the name cell refreshed. Any other column, or
        /// that form returning false, starts the controller's blob process instead. Other rows open
        /// the prototype view, which needs the parent form to be a KryptonForm.
        /// </summary>
        private void kryptonDataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1)
            {
                switch ((kryptonDataGridView1.Rows[e.RowIndex].Tag as TestPrototype).TestType)
                {
                    case TestType.BLOB:
                        var val = kryptonDataGridView1.Rows[e.RowIndex].Tag as Model.Obiekty.TestPrototype;
                        if (e.ColumnIndex == TAB_NAME.Index && Dranelor.MainControls.TestEdit.frmValueBinary.showForm(_controler, val, frmMain.MainForm))
                        {
                            _controler.updateTestValue(val);
                            kryptonDataGridView1.Rows[e.RowIndex].Cells[TAB_NAME.Index].Value = (kryptonDataGridView1.Rows[e.RowIndex].Tag as ValueBinary).fileInfo.fileName;
                        }
                        else
                        {
                            _controler.startBlobProcess(kryptonDataGridView1.Rows[e.RowIndex].Tag as Model.Obiekty.TestPrototype);
                        }
                        break;
                    default:
                        {
                            frmTestPrototypeView.showForm(_controler, (KryptonForm)this.ParentForm, kryptonDataGridView1.Rows[e.RowIndex].Tag as TestPrototype);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Does what a double-click does for the first selected row, except that binary rows always
        /// start the blob process and never open the edit form.
        /// </summary>
        public void ShowDetails()
        {
            if (kryptonDataGridView1.SelectedRows != null && kryptonDataGridView1.SelectedRows.Count > 0)
            {
                switch ((kryptonDataGridView1.SelectedRows[0].Tag as TestPrototype).TestType)
                {
                    case TestType.BLOB:
                    _controler.startBlobProcess(kryptonDataGridView1.SelectedRows[0].Tag as TestPrototype);
                        break;
                    default:
                        {
                            frmTestPrototypeView.showForm(_controler, (KryptonForm)this.ParentForm, kryptonDataGridView1.SelectedRows[0].Tag as TestPrototype);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes each selected row's prototype through the controller
        /// once per row. Grid rows are removed only after the loop, so the SelectedCells collection
        /// is not changed while it is being enumerated.
        /// </summary>
        public void deleteSelected()
        {
            if (kryptonDataGridView1.SelectedCells != null && kryptonDataGridView1.SelectedCells.Count > 0)
            {
                DialogResult res = KryptonMessageBox.Show(this, _controler.readString("Dialogs", "DeleteFile", "Are you sure that you want to delete selected tests?"), _controler.readString("Dialogs", "Warning", "Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (res == DialogResult.Yes)
                {
                    List<DataGridViewRow> rows = new List<DataGridViewRow>();

                    foreach (DataGridViewCell c in kryptonDataGridView1.SelectedCells)
                    {
                        // With full-row selection every cell of a row is selected, so this check
                        // keeps one entry and one delete per row.
                        if (!rows.Contains(kryptonDataGridView1.Rows[c.RowIndex]))
                        {
                            rows.Add(kryptonDataGridView1.Rows[c.RowIndex]);
                            _controler.deleteTestValue(kryptonDataGridView1.Rows[c.RowIndex].Tag as TestPrototype);
                        }
                    }

                    // Removes the collected rows last first, in reverse order of collection.
                    for (int c = rows.Count; c > 0; c--)
                    {
                        kryptonDataGridView1.Rows.Remove(rows[c - 1]);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the prototypes of one type, either from the selected rows in the order their
        /// cells are enumerated or from all rows in grid order. Rows with a null Tag are skipped;
        /// hidden rows are still included.
        /// </summary>
        public List<TestPrototype> getList(bool selectedOnly, TestType type)
        {
            List<TestPrototype> res = new List<TestPrototype>();
            if (selectedOnly)
            {
                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                foreach (DataGridViewCell c in kryptonDataGridView1.SelectedCells)
                {
                    if (!rows.Contains(kryptonDataGridView1.Rows[c.RowIndex]))
                    {
                        rows.Add(kryptonDataGridView1.Rows[c.RowIndex]);
                        // not for addresses.
                        if (kryptonDataGridView1.Rows[c.RowIndex].Tag != null &&
                            (kryptonDataGridView1.Rows[c.RowIndex].Tag as TestPrototype).TestType == type)
                            res.Add(kryptonDataGridView1.Rows[c.RowIndex].Tag as TestPrototype);
                    }
                }
                // The temporary list is only used to keep each row once.
                rows.Clear();
                rows = null;
            }
            else
            {
                foreach (DataGridViewRow row in kryptonDataGridView1.Rows)
                {
                    // not for addresses.
                    if (row.Tag != null &&
                        (row.Tag as TestPrototype).TestType == type)
                        res.Add(row.Tag as TestPrototype);
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the prototypes without filtering by type, so a row whose Tag is null or not a
        /// TestPrototype adds a null entry. CheckTestEvaluate uses the all-rows form.
        /// </summary>
        public List<TestPrototype> getList(bool selectedOnly)
        {
            List<TestPrototype> res = new List<TestPrototype>();
            if (selectedOnly)
            {
                List<DataGridViewRow> rows = new List<DataGridViewRow>();
                foreach (DataGridViewCell c in kryptonDataGridView1.SelectedCells)
                {
                    if (!rows.Contains(kryptonDataGridView1.Rows[c.RowIndex]))
                    {
                        rows.Add(kryptonDataGridView1.Rows[c.RowIndex]);
                            res.Add(kryptonDataGridView1.Rows[c.RowIndex].Tag as TestPrototype);
                    }
                }
                rows.Clear();
                rows = null;
            }
            else
            {
                foreach (DataGridViewRow row in kryptonDataGridView1.Rows)
                {
                            res.Add(row.Tag as TestPrototype);
                    
                }
            }

            return res;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The Delete key goes through the same confirmation and deletion as deleteSelected.
        /// </summary>
        private void kryptonDataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                deleteSelected();
            }
        }

        /// <summary>
        /// A right-click clears the selection and, if the row holds a prototype, selects that row
        /// alone and opens the context menu for it. A left-click in the evaluation column selects
        /// the row and, for combo box cells, the cell itself.
        /// </summary>
        private void kryptonDataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
                {
                    TestPrototype test = (TestPrototype)kryptonDataGridView1.Rows[e.RowIndex].Tag;
                    kryptonDataGridView1.ClearSelection();
                    if (test != null)
                    {
                        kryptonDataGridView1.Rows[e.RowIndex].Selected = true;
                        menuTable.Show(kryptonDataGridView1.Rows[e.RowIndex]);
                    }
                }
            }
            else if (e.Button == MouseButtons.Left && e.ColumnIndex == TAB_EVALUATE.Index && e.RowIndex >= 0)
            {
                kryptonDataGridView1.Rows[e.RowIndex].Selected = true;
                if (kryptonDataGridView1[TAB_EVALUATE.Index, e.RowIndex] is DataGridViewComboBoxCell)
                {
                    DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)kryptonDataGridView1[TAB_EVALUATE.Index, e.RowIndex];
                    cell.Selected = true;
                }
            }
        }

        /// <summary>
        /// Opens the edit form for the first selected row; when the form returns true, the owner
        /// test is fetched again through the controller and its date written into the row.
        /// </summary>
        private void kryptonContextMenuItem1_Click(object sender, EventArgs e)
        {

            if (kryptonDataGridView1.SelectedRows != null && kryptonDataGridView1.SelectedRows.Count > 0)
            {
                if (Dranelor.MainControls.TestEdit.OpenForm.showForm(_controler, kryptonDataGridView1.SelectedRows[0].Tag as Model.Obiekty.TestPrototype, this.ParentForm as KryptonForm))
                {
                    var selectedTest = (kryptonDataGridView1.SelectedRows[0].Tag as Model.Obiekty.TestPrototype);
                    var selectedOwner = _controler.getTestForValue(selectedTest);
                    kryptonDataGridView1.SelectedRows[0].Cells[TAB_DATE.Index].Value = selectedOwner.Date;
                }
            }
        }

        /// <summary>
        /// The edit item is enabled only when the first selected row's Tag is a BLOB prototype or
        /// not a TestPrototype at all; with no selected row it keeps its last state.
        /// </summary>
        private void menuTable_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (kryptonDataGridView1.SelectedRows != null && kryptonDataGridView1.SelectedRows.Count > 0)
            {
                var val = (kryptonDataGridView1.SelectedRows[0].Tag as Model.Obiekty.TestPrototype);
                if (val != null && val.TestType != TestType.BLOB)
                    kryptonContextMenuItem1.Enabled = false;
                else
                    kryptonContextMenuItem1.Enabled = true;
            }
        }

        /// <summary>
        /// Replaces the grid background colour set in InitializeComponent.
        /// </summary>
        public void ApplyStyle()
        {
            kryptonDataGridView1.BackgroundColor = Color.FromArgb(183, 195, 208);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Holds designer components for disposal; Dispose frees them only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DataGridView kryptonDataGridView1;
        private KryptonContextMenu menuTable;
        private KryptonContextMenuItems kryptonContextMenuItems1;
        private KryptonContextMenuItem kryptonContextMenuItem1;
        private DataGridViewTextBoxColumn TAB_ID;
        private DataGridViewTextBoxColumn TAB_TYPE;
        private DataGridViewTextBoxColumn TAB_NAME;
        private KryptonDataGridViewTextBoxColumn TAB_DATE;
        private KryptonDataGridViewTextBoxColumn TAB_USER;
        private KryptonDataGridViewTextBoxColumn TAB_VALUE;
        private KryptonDataGridViewTextBoxColumn TAB_LIMIT;
        private DataGridViewComboBoxColumn TAB_EVALUATE;
        private KryptonDataGridViewTextBoxColumn TAB_METER;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid and its nine columns in display order; only the evaluation column is
        /// editable. AllowUserToAddRows is off, so there is no trailing new-row placeholder and
        /// Rows.Count - 1 in addTest is always the last data row.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.kryptonDataGridView1 = new DataGridView();
            this.menuTable = new KryptonContextMenu();
            this.kryptonContextMenuItems1 = new KryptonContextMenuItems();
            this.kryptonContextMenuItem1 = new KryptonContextMenuItem();
            this.TAB_ID = new DataGridViewTextBoxColumn();
            this.TAB_TYPE = new DataGridViewTextBoxColumn();
            this.TAB_NAME = new DataGridViewTextBoxColumn();
            this.TAB_DATE = new KryptonDataGridViewTextBoxColumn();
            this.TAB_USER = new KryptonDataGridViewTextBoxColumn();
            this.TAB_VALUE = new KryptonDataGridViewTextBoxColumn();
            this.TAB_LIMIT = new KryptonDataGridViewTextBoxColumn();
            this.TAB_EVALUATE = new DataGridViewComboBoxColumn();
            this.TAB_METER = new KryptonDataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonDataGridView1
            // 
            this.kryptonDataGridView1.AllowUserToAddRows = false;
            this.kryptonDataGridView1.AllowUserToDeleteRows = false;
            this.kryptonDataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.kryptonDataGridView1.BackgroundColor = Color.DimGray;
            this.kryptonDataGridView1.BorderStyle = BorderStyle.None;
            this.kryptonDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.kryptonDataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.TAB_ID,
            this.TAB_TYPE,
            this.TAB_NAME,
            this.TAB_DATE,
            this.TAB_USER,
            this.TAB_VALUE,
            this.TAB_LIMIT,
            this.TAB_EVALUATE,
            this.TAB_METER});
            this.kryptonDataGridView1.Dock = DockStyle.Fill;
            this.kryptonDataGridView1.Location = new Point(0, 0);
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.RowHeadersWidth = 35;
            this.kryptonDataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.kryptonDataGridView1.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.LightSteelBlue;
            this.kryptonDataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.kryptonDataGridView1.Size = new Size(921, 540);
            this.kryptonDataGridView1.TabIndex = 0;
            this.kryptonDataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.kryptonDataGridView1_CellDoubleClick);
            this.kryptonDataGridView1.CellMouseDown += new DataGridViewCellMouseEventHandler(this.kryptonDataGridView1_CellMouseDown);
            this.kryptonDataGridView1.KeyDown += new KeyEventHandler(this.kryptonDataGridView1_KeyDown);
            // 
            // menuTable
            // 
            this.menuTable.Items.AddRange(new KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItems1});
            this.menuTable.Tag = "menuTable";
            this.menuTable.Opening += new System.ComponentModel.CancelEventHandler(this.menuTable_Opening);
            // 
            // kryptonContextMenuItems1
            // 
            this.kryptonContextMenuItems1.Items.AddRange(new KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItem1});
            this.kryptonContextMenuItems1.Tag = "menuTable";
            // 
            // kryptonContextMenuItem1
            // 
            this.kryptonContextMenuItem1.Image = Resources.editTest;
            this.kryptonContextMenuItem1.Tag = "menuEdit";
            this.kryptonContextMenuItem1.Text = "menuEdit";
            this.kryptonContextMenuItem1.Click += new EventHandler(this.kryptonContextMenuItem1_Click);
            // 
            // TAB_ID
            // 
            this.TAB_ID.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.TAB_ID.HeaderText = "TAB_ID";
            this.TAB_ID.Name = "TAB_ID";
            this.TAB_ID.ReadOnly = true;
            this.TAB_ID.Resizable = DataGridViewTriState.True;
            this.TAB_ID.Width = 70;
            // 
            // TAB_TYPE
            // 
            this.TAB_TYPE.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.TAB_TYPE.HeaderText = "TAB_TYPE";
            this.TAB_TYPE.Name = "TAB_TYPE";
            this.TAB_TYPE.ReadOnly = true;
            this.TAB_TYPE.Resizable = DataGridViewTriState.True;
            this.TAB_TYPE.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.TAB_TYPE.Width = 68;
            // 
            // TAB_NAME
            // 
            this.TAB_NAME.HeaderText = "TAB_NAME";
            this.TAB_NAME.Name = "TAB_NAME";
            this.TAB_NAME.ReadOnly = true;
            // 
            // TAB_DATE
            // 
            this.TAB_DATE.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.TAB_DATE.HeaderText = "TAB_DATE";
            this.TAB_DATE.Name = "TAB_DATE";
            this.TAB_DATE.ReadOnly = true;
            this.TAB_DATE.Resizable = DataGridViewTriState.True;
            this.TAB_DATE.Width = 88;
            // 
            // TAB_USER
            // 
            this.TAB_USER.HeaderText = "TAB_USER";
            this.TAB_USER.Name = "TAB_USER";
            this.TAB_USER.ReadOnly = true;
            this.TAB_USER.Resizable = DataGridViewTriState.True;
            this.TAB_USER.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.TAB_USER.Width = 100;
            // 
            // TAB_VALUE
            // 
            this.TAB_VALUE.HeaderText = "TAB_VALUE";
            this.TAB_VALUE.Name = "TAB_VALUE";
            this.TAB_VALUE.ReadOnly = true;
            this.TAB_VALUE.Resizable = DataGridViewTriState.True;
            this.TAB_VALUE.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.TAB_VALUE.Width = 100;
            // 
            // TAB_LIMIT
            // 
            this.TAB_LIMIT.HeaderText = "TAB_LIMIT";
            this.TAB_LIMIT.Name = "TAB_LIMIT";
            this.TAB_LIMIT.ReadOnly = true;
            this.TAB_LIMIT.Resizable = DataGridViewTriState.True;
            this.TAB_LIMIT.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.TAB_LIMIT.Width = 100;
            // 
            // TAB_EVALUATE
            // 
            this.TAB_EVALUATE.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.TAB_EVALUATE.DefaultCellStyle = dataGridViewCellStyle1;
            this.TAB_EVALUATE.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            this.TAB_EVALUATE.DropDownWidth = 100;
            this.TAB_EVALUATE.FlatStyle = FlatStyle.Popup;
            this.TAB_EVALUATE.HeaderText = "TAB_EVALUATE";
            this.TAB_EVALUATE.Name = "TAB_EVALUATE";
            this.TAB_EVALUATE.Resizable = DataGridViewTriState.True;
            this.TAB_EVALUATE.SortMode = DataGridViewColumnSortMode.Automatic;
            this.TAB_EVALUATE.Width = 115;
            // 
            // TAB_METER
            // 
            this.TAB_METER.HeaderText = "TAB_METER";
            this.TAB_METER.Name = "TAB_METER";
            this.TAB_METER.ReadOnly = true;
            this.TAB_METER.Resizable = DataGridViewTriState.True;
            this.TAB_METER.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.TAB_METER.Width = 100;
            // 
            // TestsView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.kryptonDataGridView1);
            this.Name = "TestsView";
            this.Size = new Size(921, 540);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
