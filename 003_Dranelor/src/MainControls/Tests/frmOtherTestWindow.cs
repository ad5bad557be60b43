/*
 * Lets the user edit and pick "other test" templates in a modal dialog. The constructor loads
 * every template from the controler into _testList and shows their names, index for index, in
 * lvOtherTests. Selecting a name sets _currentTest and fills the grid from its sub-tests. Ending a
 * cell edit writes the value into an OtherSubTest through the column's Tag and rebuilds tmpList
 * from the grid rows. Save passes tmpList to the controler as an update or an insert. The static
 * showForm overloads open the dialog either just for editing or for returning the chosen template
 * with the dialog result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Model;
using Model.Obiekty;
using System.ServiceProcess;


namespace Dranelor.MainControls.Tests
{
    public class frmOtherTestWindow : ComponentFactory.Krypton.Toolkit.KryptonForm
    {


        #region Variables

        /// <summary>
        /// Template shown in the name box and grid; set by a list selection or by the add button,
        /// and cleared when the form is disposed.
        /// </summary>
        Model.Obiekty.OtherTest _currentTest;
        /// <summary>
        /// Item i of lvOtherTests shows entry i of this list, because the selection handler indexes
        /// this list by SelectedIndex; add, delete and rename each change both together.
        /// </summary>
        List<Model.Obiekty.OtherTest> _testList;
        Controler.Controler _controler;

        #endregion Variables

     
        #region Properties

        /// <summary>
        /// Property that stores selected Other Test
        /// </summary>
        public Model.Obiekty.OtherTest SelectedTest
        {
            // Holds whatever template was current when the dialog closed, even after Cancel, so
            // callers must check the result as well.
            get { return _currentTest; }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// This function is used to show only neccessery info for user
        /// </summary>
        /// <param name="controler"> Controler object</param>
        /// <param name="caller"> Caller form for blocking </param>
        public static void showForm(Controler.Controler controler, System.Windows.Forms.Form caller)
        {
            // Passing false keeps btnSelect hidden. The form is disposed explicitly because a form
            // shown with ShowDialog is only hidden when it closes.
            frmOtherTestWindow frm = new frmOtherTestWindow(controler, false);
            frm.ShowDialog(caller);
            frm.Dispose();
        }

        /// <summary>
        /// This function is used to get Test Template from user.
        /// </summary>
        /// <param name="controler">Controler object.</param>
        /// <param name="result">Out variable to specifie whether form was accepted with test (ok) or not</param>
        /// <returns> Other test from DB</returns>
        public static Model.Obiekty.OtherTest showForm(Controler.Controler controler,out DialogResult result)
        {
            // Passing true shows btnSelect; the form is left undisposed so SelectedTest can still
            // be read after ShowDialog returns.
            frmOtherTestWindow frm = new frmOtherTestWindow(controler, true);
       
            
            frm.ShowDialog();
            // Only btnSelect_Click sets OK, so any other way of closing never reports OK.
            result = frm.DialogResult;
            return frm.SelectedTest;
        }

        #endregion Public Methods



        #region Handling Events

        /// <summary>
        /// Subscribed only by the parameterized constructor; drops the controler and current
        /// template once the form is disposed.
        /// </summary>
        private void frmOtherTestWindow_Disposed(object sender, EventArgs e)
        {
            _controler = null;
            _currentTest = null;
        }

        #endregion Handling Events

        #region Controls Behaviour Events

        /// <summary>
        /// Snapshot of all grid rows, rebuilt on every cell edit; Save sends it to the controler,
        /// so if no cell was edited Save stores nothing.
        /// </summary>
        public List<TestClassBoPeldeliaZJEBAL> tmpList = new List<TestClassBoPeldeliaZJEBAL>();

        #endregion Controls Behaviour Events

        #region Loading Header Columns

        System.Windows.Forms.DataGridViewCellEventArgs tmp = new DataGridViewCellEventArgs(0, 0);
        #endregion

        /// <summary>
        /// Starts the result as Abort and keeps the designer size as the minimum size. Each column
        /// Tag holds the TreeField that column edits; CellEndEdit unboxes it, so every editable
        /// column needs one.
        /// </summary>
        public frmOtherTestWindow()
        {
            InitializeComponent();
            this.DialogResult = System.Windows.Forms.DialogResult.Abort;

            this.MinimumSize = this.Size;

            _testList = new List<OtherTest>();

            kryptonDataGridView1.Rows.Clear();

            TAB_DESCRIPTION.Tag = OtherSubTest.TreeField.MyST_Description;
            TAB_LIMIT.Tag = OtherSubTest.TreeField.MyST_Limit;
            TAB_NAME.Tag = OtherSubTest.TreeField.MyST_Name;

        }

        /// <summary>
        /// Runs after the default constructor. _controler must be set before LoadLang and
        /// LoadHeaderText use it. Setting SelectedIndex to 0 raises
        /// lvOtherTests_SelectedIndexChanged, which fills the grid and name box for the first
        /// template.
        /// </summary>
        public frmOtherTestWindow(Controler.Controler controler, bool ReturnOtherTest)
            : this()
        {
            _controler = controler;

            btnSelect.Visible = ReturnOtherTest;
            this.Disposed += new EventHandler(frmOtherTestWindow_Disposed);
            _controler.LoadLang(this.Controls, true, this.Name);
            // Editing starts off and is turned on only by the add or edit buttons.
            EnableProperControls(false);

            List<OtherTest> lsttmp = null;
            lsttmp = _controler.GetAllTemplates();
            // If the controler returns null, the empty list from the default constructor stays.
            if (lsttmp != null)
                _testList = lsttmp;


            foreach (var obj in _testList)
            {
                lvOtherTests.Items.Add(obj.Name);
            }

            if (lvOtherTests.Items.Count > 0)
                lvOtherTests.SelectedIndex = 0;

            btnCancel.AutoSize = false;
            btnSave.AutoSize = false;


            // The loop casts each column to DataGridViewTextBoxColumn, so a grid column of another
            // type would throw here.
            foreach (DataGridViewTextBoxColumn col in kryptonDataGridView1.Columns)
                LoadHeaderText(col);

        }


        #region Controls behaviour

        //Method for loading language to the columns header
        private void LoadHeaderText(DataGridViewTextBoxColumn col)
        {
            // The header text is looked up by the form name and the column name; the column name
            // is also passed as the third argument.
            col.HeaderText = _controler.readString(this.Name, col.Name, col.Name);
        }

        /// <summary>
        /// The new template is appended to both lists, so selecting Count-1 selects it; that
        /// selection raises the selection handler, which loads its empty grid and writes its name
        /// into tbOTName.
        /// </summary>
        private void AddOtherTest(OtherTest test)
        {
            if (_testList != null)
            {
                _testList.Add(test);
                lvOtherTests.Items.Add(test.Name);
                lvOtherTests.SelectedIndex = _testList.Count-1;
            }
        }


        /// <summary>
        /// SelectedIndex is -1 when nothing is selected, for example after a delete clears the
        /// list, and then nothing changes. TextChanged is detached while the name box is filled, so
        /// rename logic does not write the name straight back into the list.
        /// </summary>
        private void lvOtherTests_SelectedIndexChanged(object sender, EventArgs e)
        {
            

            if (lvOtherTests.SelectedIndex > -1)
            {
                _currentTest = _testList[lvOtherTests.SelectedIndex];
                EnableProperControls(false);
                PrepareDataForOtherTest();

                tbOTName.TextChanged -= new EventHandler(tbOTName_TextChanged);
                if (_currentTest != null &&_currentTest.Name != null)
                    tbOTName.Text = _currentTest.Name;
                tbOTName.TextChanged += new EventHandler(tbOTName_TextChanged);   
            }
        }
         

        /// <summary>
        /// AddOtherTest must come before EnableProperControls(true), because the selection it
        /// triggers disables editing again. The name box ends up showing "New Test", since the
        /// selection handler writes the new template's name into it.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            tbOTName.TextChanged -= new EventHandler(tbOTName_TextChanged);

            OtherTest test = new OtherTest();
            test.Name = "New Test";
            test.TestList = new List<OtherSubTest>();
            
            _currentTest = test;
            tbOTName.Focus();   
            tbOTName.Text = "";
          
            AddOtherTest(_currentTest);
            EnableProperControls(true);

            tbOTName.TextChanged += new EventHandler(tbOTName_TextChanged);
        }

        /// <summary>
        /// The controler deletes the template first, then the entry is removed from both lists at
        /// the same index. When only one entry is left, both lists are cleared instead.
        /// </summary>
        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            if (lvOtherTests.SelectedIndex > -1)
            {

                _controler.DeleteOtherTestTemplate(_currentTest);

                if (_testList.Count > 1)
                {
                    _testList.RemoveAt(lvOtherTests.SelectedIndex);
                    lvOtherTests.Items.RemoveAt(lvOtherTests.SelectedIndex);

                }
                else
                {
                   

                    lvOtherTests.Items.Clear();
                    _testList.Clear();
                }
            }
        }

        /// <summary>
        /// Only unlocks editing; changes reach the controler only through Save.
        /// </summary>
        private void kryptonButton3_Click(object sender, EventArgs e)
        {
            EnableProperControls(true);
        }

        /// <summary>
        /// The name box and all three grid columns are locked or unlocked together.
        /// </summary>
        private void EnableProperControls(bool Enable)
        {
            tbOTName.Enabled = Enable;
            kryptonDataGridView1.ReadOnly = !Enable;
            TAB_DESCRIPTION.ReadOnly = !Enable;
            TAB_NAME.ReadOnly = !Enable;
            TAB_LIMIT.ReadOnly = !Enable;
        }


        /// <summary>
        /// Copies the typed name into _currentTest and swaps the list item at the same index.
        /// SelectedIndexChanged is detached because removing and inserting items moves the
        /// selection, which would otherwise reload the grid and reset the name box. The old index
        /// is selected again at the end.
        /// </summary>
        void tbOTName_TextChanged(object sender, EventArgs e)
        {

            lvOtherTests.SelectedIndexChanged -= new EventHandler(lvOtherTests_SelectedIndexChanged);

            if (lvOtherTests.SelectedIndex > -1)
            {
                _currentTest.Name = tbOTName.Text;

                int idx = lvOtherTests.SelectedIndex;
                if (lvOtherTests.Items.Count > 1)
                {
                    lvOtherTests.Items.RemoveAt(idx);
                    lvOtherTests.Items.Insert(idx, _currentTest.Name);
                   
                }
                else
                {
                    lvOtherTests.Items.Clear();
                    lvOtherTests.Items.Add(_currentTest.Name);
                   
                }

                lvOtherTests.SelectedIndex = idx;
            }
            lvOtherTests.SelectedIndexChanged += new EventHandler(lvOtherTests_SelectedIndexChanged);
        }

     
        /// <summary>
        /// Returns the three cell values of row i in column order (name, description, limit), with
        /// "" for a null cell. For example, a row holding "A", nothing and 5 gives ["A", "", "5"].
        /// </summary>
        private List<string> checkValue(int i)
        {
            List<string> temporaryList = new List<string>(3);
            if (kryptonDataGridView1.Rows[i].Cells[0].Value == null)
                temporaryList.Add("");
            else
                temporaryList.Add(kryptonDataGridView1.Rows[i].Cells[0].Value.ToString());

            if (kryptonDataGridView1.Rows[i].Cells[1].Value == null)
                temporaryList.Add("");
            else
                temporaryList.Add(kryptonDataGridView1.Rows[i].Cells[1].Value.ToString());

            if (kryptonDataGridView1.Rows[i].Cells[2].Value == null)
                temporaryList.Add("");
            else
                temporaryList.Add(kryptonDataGridView1.Rows[i].Cells[2].Value.ToString());

            return temporaryList;
        }

        private void kryptonDataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = kryptonDataGridView1.Rows[e.RowIndex];
            int counter = kryptonDataGridView1.Rows.Count;
            object cell = kryptonDataGridView1.Columns[1].HeaderCell.Value;
            // Clearing first means the loop always rebuilds a full snapshot. It stops at
            // counter-1, leaving out the grid's last row.
            tmpList.Clear();
            if (tmpList.Count < counter)
            {
                int i = 0;
                if (tmpList.Count == 0)
                    i = 0;
                else
                    i = counter-tmpList.Count;
                i = 0;
                for (; i < counter-1; i++)
                {
                    List<string> tmp = checkValue(i);
                 
               // Each entry carries the current template's ID and Name, so Save can choose between
               // update and insert from the ID.
               tmpList.Add(new TestClassBoPeldeliaZJEBAL
                {name = tmp[0],
                 des = tmp[1],
                 limit = tmp[2],
                 ID = _currentTest.ID,
                 TESTNAME = _currentTest.Name,
                 TESTDESC = "ALEX"
               });
                }
            }

            // The row Tag links a grid row to its OtherSubTest. An untagged row gets a new
            // sub-test, which is appended to TestList and stored in the Tag, so later edits of
            // that row update the same object.
            if (row != null && _currentTest != null)
            {
                DataGridViewColumn col = kryptonDataGridView1.Columns[e.ColumnIndex];
                OtherSubTest.TreeField field = (OtherSubTest.TreeField)col.Tag;

                if (row.Tag != null)
                {
                    OtherSubTest subTest = (OtherSubTest)row.Tag;
                    UpdateSubTestInfo(subTest, field, kryptonDataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                }
                else
                {
                    OtherSubTest subTest = new OtherSubTest();
                    _currentTest.TestList.Add(subTest);
                    UpdateSubTestInfo(subTest, field, kryptonDataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                    row.Tag = subTest;
                }
            }
        }



        /// <summary>
        /// Stores the value under the given field through OtherSubTest.AddValue.
        /// </summary>
        private void UpdateSubTestInfo(OtherSubTest subTest, OtherSubTest.TreeField filed, object value)
        {
            subTest.AddValue(filed, value);
        }

        #endregion

        /// <summary>
        /// Function that cancel form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without calling the controler; edits already written into _currentTest and
            // its sub-tests stay in memory.
            this.Close();
        }

        /// <summary>
        /// Function that saves changes in form to database.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Save already closes the form, so the Close call that follows acts on a form that is
        /// already closing.
        /// </summary>
        private void btnSaveAndExit_Click(object sender, EventArgs e)
        {
            Save();
            this.Close();
        }

        public  struct tmpLisst
        {
             public string des { get; set; } 
             public string name { get; set; }
             public string limit { get; set; }
              public long id { get; set; }
        }

        /// <summary>
        /// Only the first entry is checked, because every entry carries the ID of _currentTest. An
        /// ID above 0 sends the whole list as an update; any other ID sends it as a new template.
        /// The form closes in every case.
        /// </summary>
        private void Save()
        {
            if (tmpList.Count != 0)
            {
                foreach (var a in tmpList)
                {
                    long fsd = a.ID;
                    if (a.ID > 0)
                    {
                        _controler.UpdateOtherTestTemplate(tmpList);
                        break;
                    }
                    else
                    {
                        _controler.AddNewOtherTestTemplate2(tmpList);
                        _currentTest.ID = a.ID;
                        break;
                    }
                }
            }
            this.Close();
        }

        /// <summary>
        /// Refills the grid with one row per sub-test of the current template, setting name,
        /// description and limit by column name. A field that returns null leaves its cell empty.
        /// Nothing is cleared if the template or its TestList is null.
        /// </summary>
        private void PrepareDataForOtherTest()
        {
            if (_currentTest != null && _currentTest.TestList != null)
            {
                kryptonDataGridView1.Rows.Clear();
                
                foreach (OtherSubTest test in _currentTest.TestList)
                {
                    kryptonDataGridView1.Rows.Add();
                    DataGridViewRow row = null;
                    if ( kryptonDataGridView1.Rows.Count > 1)
                        row = kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 2];
                    else
                        row = kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1];
                        
                    if (test.GetValue(OtherSubTest.TreeField.MyST_Description) != null)
                        row.Cells[TAB_DESCRIPTION.Name].Value = test.GetValue(OtherSubTest.TreeField.MyST_Description);

                    if (test.GetValue(OtherSubTest.TreeField.MyST_Limit) != null)
                        row.Cells[TAB_LIMIT.Name].Value = test.GetValue(OtherSubTest.TreeField.MyST_Limit);

                    if (test.GetValue(OtherSubTest.TreeField.MyST_Name) != null)
                        row.Cells[TAB_NAME.Name].Value =  test.GetValue(OtherSubTest.TreeField.MyST_Name );
                   
                }

            }
        }

      

        /// <summary>
        /// A template with an ID below 1 is saved first, and Save closes the form. Setting
        /// DialogResult afterwards is what makes showForm report OK.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (_currentTest.ID < 1)
            {
                Save();
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            
        }

        /// <summary>
        /// Marking Delete as handled stops the grid's own handling of that key, so rows are not
        /// removed with the keyboard.
        /// </summary>
        private void kryptonDataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            int index = kryptonDataGridView1.CurrentRow.Index;
           
           
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
        }

        private void kryptonDataGridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Handled suppresses the character, so a dot typed while the grid has focus is not
            // entered.
            if (e.KeyChar == '.')//если нажали точку
            {
                e.Handled = true;
                
            }
        }

        private void kryptonDataGridView1_KeyUp(object sender, KeyEventArgs e)
        {
            
        }

        private void kryptonDataGridView1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel mainMenu;
        private ComponentFactory.Krypton.Toolkit.KryptonListBox lvOtherTests;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblOtestsList;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton2;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton3;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox tbOTName;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblOTName;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnSave;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn TAB_NAME;
        private System.Windows.Forms.DataGridViewTextBoxColumn TAB_DESCRIPTION;
        private System.Windows.Forms.DataGridViewTextBoxColumn TAB_LIMIT;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnSelect;

        /// <summary>
        /// Disposes the components container, then the form. The Disposed event, which clears the
        /// controler and current template, fires from the base call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: mainMenu holds the name box, the template list, the add, delete and
        /// edit buttons and the hidden btnSelect. Below it are the grid with its three text
        /// columns, then Save and Cancel. All event handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.mainMenu = new System.Windows.Forms.TableLayoutPanel();
            this.tbOTName = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.lvOtherTests = new ComponentFactory.Krypton.Toolkit.KryptonListBox();
            this.lblOtestsList = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblOTName = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButton2 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonButton3 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnSelect = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonDataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.TAB_NAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TAB_DESCRIPTION = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TAB_LIMIT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSave = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.mainMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.Controls.Add(this.mainMenu, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.kryptonDataGridView1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnSave, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 2, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(527, 500);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // mainMenu
            // 
            this.mainMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainMenu.AutoSize = true;
            this.mainMenu.ColumnCount = 5;
            this.tableLayoutPanel1.SetColumnSpan(this.mainMenu, 3);
            this.mainMenu.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainMenu.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainMenu.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainMenu.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainMenu.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainMenu.Controls.Add(this.tbOTName, 1, 1);
            this.mainMenu.Controls.Add(this.lvOtherTests, 1, 3);
            this.mainMenu.Controls.Add(this.lblOtestsList, 1, 2);
            this.mainMenu.Controls.Add(this.lblOTName, 1, 0);
            this.mainMenu.Controls.Add(this.kryptonButton1, 4, 3);
            this.mainMenu.Controls.Add(this.kryptonButton2, 4, 4);
            this.mainMenu.Controls.Add(this.kryptonButton3, 4, 5);
            this.mainMenu.Controls.Add(this.btnSelect, 1, 7);
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Margin = new System.Windows.Forms.Padding(0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.RowCount = 9;
            this.mainMenu.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainMenu.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainMenu.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainMenu.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainMenu.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainMenu.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.mainMenu.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.mainMenu.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainMenu.Size = new System.Drawing.Size(527, 225);
            this.mainMenu.TabIndex = 0;
            // 
            // tbOTName
            // 
            this.tbOTName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbOTName.Location = new System.Drawing.Point(3, 29);
            this.tbOTName.Name = "tbOTName";
            this.tbOTName.Size = new System.Drawing.Size(454, 23);
            this.tbOTName.TabIndex = 1;
            this.tbOTName.TextChanged += new System.EventHandler(this.tbOTName_TextChanged);
            // 
            // lvOtherTests
            // 
            this.lvOtherTests.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvOtherTests.Location = new System.Drawing.Point(3, 81);
            this.lvOtherTests.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lvOtherTests.Name = "lvOtherTests";
            this.mainMenu.SetRowSpan(this.lvOtherTests, 3);
            this.lvOtherTests.Size = new System.Drawing.Size(457, 134);
            this.lvOtherTests.TabIndex = 3;
            this.lvOtherTests.SelectedIndexChanged += new System.EventHandler(this.lvOtherTests_SelectedIndexChanged);
            // 
            // lblOtestsList
            // 
            this.lblOtestsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOtestsList.Location = new System.Drawing.Point(3, 58);
            this.lblOtestsList.Name = "lblOtestsList";
            this.lblOtestsList.Size = new System.Drawing.Size(454, 20);
            this.lblOtestsList.TabIndex = 4;
            this.lblOtestsList.Values.Text = "kryptonLabel1";
            // 
            // lblOTName
            // 
            this.lblOTName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOTName.Location = new System.Drawing.Point(3, 3);
            this.lblOTName.Name = "lblOTName";
            this.lblOTName.Size = new System.Drawing.Size(454, 20);
            this.lblOTName.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.lblOTName.TabIndex = 2;
            this.lblOTName.Values.Text = "kryptonLabel1";
            // 
            // kryptonButton1
            // 
            this.kryptonButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonButton1.AutoSize = true;
            this.kryptonButton1.Location = new System.Drawing.Point(463, 84);
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.Size = new System.Drawing.Size(61, 22);
            this.kryptonButton1.TabIndex = 0;
            this.kryptonButton1.Values.Image = Dranelor.Properties.Resources.Add_New_x16;
            this.kryptonButton1.Values.Text = "";
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // kryptonButton2
            // 
            this.kryptonButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonButton2.AutoSize = true;
            this.kryptonButton2.Location = new System.Drawing.Point(463, 112);
            this.kryptonButton2.Name = "kryptonButton2";
            this.kryptonButton2.Size = new System.Drawing.Size(61, 22);
            this.kryptonButton2.TabIndex = 1;
            this.kryptonButton2.Values.Image = Dranelor.Properties.Resources.delete_16;
            this.kryptonButton2.Values.Text = "";
            this.kryptonButton2.Click += new System.EventHandler(this.kryptonButton2_Click);
            // 
            // kryptonButton3
            // 
            this.kryptonButton3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonButton3.AutoSize = true;
            this.kryptonButton3.Location = new System.Drawing.Point(463, 140);
            this.kryptonButton3.Name = "kryptonButton3";
            this.kryptonButton3.Size = new System.Drawing.Size(61, 22);
            this.kryptonButton3.TabIndex = 6;
            this.kryptonButton3.Values.Image = Dranelor.Properties.Resources.editTest;
            this.kryptonButton3.Values.Text = "";
            this.kryptonButton3.Click += new System.EventHandler(this.kryptonButton3_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnSelect.AutoSize = true;
            this.mainMenu.SetColumnSpan(this.btnSelect, 4);
            this.btnSelect.Location = new System.Drawing.Point(192, 220);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(143, 38);
            this.btnSelect.TabIndex = 7;
            this.btnSelect.Values.Image = Dranelor.Properties.Resources.spellcheck;
            this.btnSelect.Values.Text = "Select as template";
            this.btnSelect.Visible = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // kryptonDataGridView1
            // 
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Lime;
            this.kryptonDataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.kryptonDataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonDataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.kryptonDataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.kryptonDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.kryptonDataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TAB_NAME,
            this.TAB_DESCRIPTION,
            this.TAB_LIMIT});
            this.tableLayoutPanel1.SetColumnSpan(this.kryptonDataGridView1, 3);
            this.kryptonDataGridView1.Location = new System.Drawing.Point(0, 225);
            this.kryptonDataGridView1.Margin = new System.Windows.Forms.Padding(0);
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Lime;
            this.kryptonDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.kryptonDataGridView1.Size = new System.Drawing.Size(527, 239);
            this.kryptonDataGridView1.TabIndex = 3;
            this.kryptonDataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.kryptonDataGridView1_CellEndEdit);
            this.kryptonDataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.kryptonDataGridView1_KeyDown);
            this.kryptonDataGridView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.kryptonDataGridView1_KeyPress);
            this.kryptonDataGridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.kryptonDataGridView1_KeyUp);
            this.kryptonDataGridView1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.kryptonDataGridView1_PreviewKeyDown);
            // 
            // TAB_NAME
            // 
            this.TAB_NAME.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.TAB_NAME.HeaderText = "TAB_NAME";
            this.TAB_NAME.Name = "TAB_NAME";
            this.TAB_NAME.Width = 96;
            // 
            // TAB_DESCRIPTION
            // 
            this.TAB_DESCRIPTION.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.TAB_DESCRIPTION.HeaderText = "TAB_DESCRIPTION";
            this.TAB_DESCRIPTION.Name = "TAB_DESCRIPTION";
            // 
            // TAB_LIMIT
            // 
            this.TAB_LIMIT.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.TAB_LIMIT.HeaderText = "TAB_LIMIT";
            this.TAB_LIMIT.Name = "TAB_LIMIT";
            this.TAB_LIMIT.Width = 92;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.AutoSize = true;
            this.btnSave.Location = new System.Drawing.Point(51, 467);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(121, 30);
            this.btnSave.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnSave.TabIndex = 4;
            this.btnSave.Values.Image = Dranelor.Properties.Resources.save_24;
            this.btnSave.Values.Text = "kryptonButton4";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(353, 467);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(121, 30);
            this.btnCancel.StateCommon.Content.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Values.Image = Dranelor.Properties.Resources.close24;
            this.btnCancel.Values.Text = "kryptonButton4";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmOtherTestWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(527, 500);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "frmOtherTestWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmOtherTestWindow";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
