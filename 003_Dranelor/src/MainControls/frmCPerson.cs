/*
 * Shows a modal dialog in which the user manages contact persons and picks one of them. The
 * persons come from the controller and are shown in a grid. The user can add, delete, edit, search
 * and select. showWindow builds the form with a controller and blocks while it is shown. The
 * constructor then loads localized captions and calls prepareView. prepareView builds the columns,
 * fills one row per person and stores each person in its row's Tag. The grid handlers read the
 * person back from that Tag to edit, delete or select it. Selection keeps _person and the lblCP
 * label in step, and Person hands _person back to the caller after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Controler;
using Model.Obiekty;

namespace Dranelor.MainControls
{
    public class frmCPerson : KryptonForm
    {
        private Controler.Controler _controler;
        /// <summary>
        /// The chosen contact. It starts as the first loaded person, is replaced on every grid
        /// selection, and is returned by showWindow. It is set to null when the form is disposed.
        /// </summary>
        private ContactPerson _person;
        /// <summary>
        /// The localized caption put into the last (button) column of every row. This includes rows
        /// added later by btnAddCPerson_Click.
        /// </summary>
        private String buttonCaption;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridView kryptonDataGridView1;
        private System.Windows.Forms.TableLayoutPanel MenuHolder;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnAddCPerson;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnDelCPerson;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblSearch;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox kryptonTextBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel2;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnSelectCP;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblCurrentCP;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel lblCP;
        private ComponentFactory.Krypton.Toolkit.KryptonButton kryptonButton1;

        /// <summary>
        /// Person is read before Dispose because the Disposed handler nulls _person. Any way of
        /// closing the dialog returns the current _person, not only btnSelectCP.
        /// </summary>
        public static ContactPerson showWindow(KryptonForm caller, Controler.Controler controler)
        {

            ContactPerson out_person;

            frmCPerson f = new frmCPerson(controler);
            f.ShowDialog(caller);
            out_person = f.Person;
            f.Dispose();

            return out_person;
        }

        #region Public Methods
        // Release all resources used by this control
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code
        // Required method for Designer support - do not modify the contents of this method with the code editor
        private void InitializeComponent()
        {
            this.kryptonDataGridView1 = new ComponentFactory.Krypton.Toolkit.KryptonDataGridView();
            this.MenuHolder = new System.Windows.Forms.TableLayoutPanel();
            this.btnAddCPerson = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnDelCPerson = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.lblSearch = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.kryptonPanel2 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.kryptonTextBox1 = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.btnSelectCP = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.lblCurrentCP = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.lblCP = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonButton1 = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).BeginInit();
            this.MenuHolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonDataGridView1
            // 
            this.kryptonDataGridView1.AllowUserToAddRows = false;
            this.kryptonDataGridView1.AllowUserToDeleteRows = false;
            this.kryptonDataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.kryptonDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.kryptonDataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonDataGridView1.Location = new System.Drawing.Point(0, 76);
            this.kryptonDataGridView1.Name = "kryptonDataGridView1";
            this.kryptonDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.kryptonDataGridView1.Size = new System.Drawing.Size(815, 395);
            this.kryptonDataGridView1.TabIndex = 1;
            // 
            // MenuHolder
            // 
            this.MenuHolder.AutoSize = true;
            this.MenuHolder.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.MenuHolder.ColumnCount = 7;
            this.MenuHolder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.MenuHolder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.MenuHolder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.MenuHolder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.MenuHolder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.MenuHolder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.MenuHolder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MenuHolder.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.MenuHolder.Controls.Add(this.btnAddCPerson, 0, 0);
            this.MenuHolder.Controls.Add(this.btnDelCPerson, 0, 1);
            this.MenuHolder.Controls.Add(this.lblSearch, 2, 0);
            this.MenuHolder.Controls.Add(this.kryptonPanel1, 1, 0);
            this.MenuHolder.Controls.Add(this.kryptonPanel2, 4, 0);
            this.MenuHolder.Controls.Add(this.kryptonTextBox1, 3, 0);
            this.MenuHolder.Controls.Add(this.btnSelectCP, 5, 0);
            this.MenuHolder.Controls.Add(this.lblCurrentCP, 6, 0);
            this.MenuHolder.Controls.Add(this.lblCP, 6, 1);
            this.MenuHolder.Controls.Add(this.kryptonButton1, 2, 1);
            this.MenuHolder.Dock = System.Windows.Forms.DockStyle.Top;
            this.MenuHolder.Location = new System.Drawing.Point(0, 0);
            this.MenuHolder.Name = "MenuHolder";
            this.MenuHolder.RowCount = 2;
            this.MenuHolder.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MenuHolder.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.MenuHolder.Size = new System.Drawing.Size(815, 76);
            this.MenuHolder.TabIndex = 2;
            // 
            // btnAddCPerson
            // 
            this.btnAddCPerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btnAddCPerson.AutoSize = true;
            this.btnAddCPerson.Location = new System.Drawing.Point(3, 3);
            this.btnAddCPerson.Name = "btnAddCPerson";
            this.btnAddCPerson.Size = new System.Drawing.Size(123, 30);
            this.btnAddCPerson.TabIndex = 0;
            this.btnAddCPerson.Values.Image = global::Dranelor.Properties.Resources.addPerson;
            this.btnAddCPerson.Values.Text = "kryptonButton1";
            this.btnAddCPerson.Click += new System.EventHandler(this.btnAddCPerson_Click);
            // 
            // btnDelCPerson
            // 
            this.btnDelCPerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btnDelCPerson.AutoSize = true;
            this.btnDelCPerson.Location = new System.Drawing.Point(3, 39);
            this.btnDelCPerson.Name = "btnDelCPerson";
            this.btnDelCPerson.Size = new System.Drawing.Size(123, 34);
            this.btnDelCPerson.TabIndex = 1;
            this.btnDelCPerson.Values.Image = global::Dranelor.Properties.Resources.delPerson;
            this.btnDelCPerson.Values.Text = "kryptonButton1";
            this.btnDelCPerson.Click += new System.EventHandler(this.btnDelCPerson_Click);
            // 
            // lblSearch
            // 
            this.lblSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblSearch.Location = new System.Drawing.Point(137, 3);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(88, 30);
            this.lblSearch.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.lblSearch.StateCommon.ShortText.TextV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.lblSearch.TabIndex = 2;
            this.lblSearch.Values.Text = "kryptonLabel1";
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.kryptonPanel1.Location = new System.Drawing.Point(132, 3);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.MenuHolder.SetRowSpan(this.kryptonPanel1, 2);
            this.kryptonPanel1.Size = new System.Drawing.Size(1, 70);
            this.kryptonPanel1.TabIndex = 3;
            // 
            // kryptonPanel2
            // 
            this.kryptonPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.kryptonPanel2.Location = new System.Drawing.Point(388, 3);
            this.kryptonPanel2.Name = "kryptonPanel2";
            this.MenuHolder.SetRowSpan(this.kryptonPanel2, 2);
            this.kryptonPanel2.Size = new System.Drawing.Size(1, 70);
            this.kryptonPanel2.TabIndex = 3;
            // 
            // kryptonTextBox1
            // 
            this.kryptonTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonTextBox1.Location = new System.Drawing.Point(231, 8);
            this.kryptonTextBox1.Name = "kryptonTextBox1";
            this.kryptonTextBox1.Size = new System.Drawing.Size(151, 20);
            this.kryptonTextBox1.TabIndex = 4;
            // 
            // btnSelectCP
            // 
            this.btnSelectCP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCP.AutoSize = true;
            this.btnSelectCP.Location = new System.Drawing.Point(393, 10);
            this.btnSelectCP.Name = "btnSelectCP";
            this.MenuHolder.SetRowSpan(this.btnSelectCP, 2);
            this.btnSelectCP.Size = new System.Drawing.Size(147, 56);
            this.btnSelectCP.TabIndex = 7;
            this.btnSelectCP.Values.Image = global::Dranelor.Properties.Resources.selectCP;
            this.btnSelectCP.Values.Text = "kryptonButton1";
            this.btnSelectCP.Click += new System.EventHandler(this.btnSelectCP_Click);
            // 
            // lblCurrentCP
            // 
            this.lblCurrentCP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblCurrentCP.Location = new System.Drawing.Point(546, 3);
            this.lblCurrentCP.Name = "lblCurrentCP";
            this.lblCurrentCP.Size = new System.Drawing.Size(266, 30);
            this.lblCurrentCP.TabIndex = 8;
            this.lblCurrentCP.Values.Text = "kryptonLabel1";
            // 
            // lblCP
            // 
            this.lblCP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblCP.Location = new System.Drawing.Point(546, 39);
            this.lblCP.Name = "lblCP";
            this.lblCP.Size = new System.Drawing.Size(266, 34);
            this.lblCP.StateCommon.ShortText.Trim = ComponentFactory.Krypton.Toolkit.PaletteTextTrim.EllipsisCharacter;
            this.lblCP.TabIndex = 9;
            this.lblCP.Values.Text = "";
            // 
            // kryptonButton1
            // 
            this.kryptonButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonButton1.AutoSize = true;
            this.kryptonButton1.Location = new System.Drawing.Point(191, 39);
            this.kryptonButton1.Name = "kryptonButton1";
            this.kryptonButton1.Size = new System.Drawing.Size(34, 34);
            this.kryptonButton1.TabIndex = 10;
            this.kryptonButton1.Values.Image = Dranelor.Properties.Resources.Search;
            this.kryptonButton1.Values.Text = "";
            this.kryptonButton1.Click += new System.EventHandler(this.kryptonButton1_Click);
            // 
            // frmCPerson
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(815, 471);
            this.Controls.Add(this.kryptonDataGridView1);
            this.Controls.Add(this.MenuHolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCPerson";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmCPerson";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonDataGridView1)).EndInit();
            this.MenuHolder.ResumeLayout(false);
            this.MenuHolder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components = null;


        public frmCPerson()
        {
            InitializeComponent();

            MenuHolder.BackColor = Color.LightGray;


            // Drops the references to the controller, the person and the caption once the form is
            // disposed.
            this.Disposed += new EventHandler(frmCPerson_Disposed);

        }

        void frmCPerson_Disposed(object sender, EventArgs e)
        {
            buttonCaption = null;
            _controler = null;
            _person = null;
        }

        public ContactPerson Person
        {
            get { return _person; }

        }

        /// <summary>
        /// Chaining to this() creates the controls first, so LoadLang can walk the filled Controls
        /// collection using the form's Name as its key. _controler must be set before prepareView,
        /// because prepareView reads strings and persons from it.
        /// </summary>
        public frmCPerson(Controler.Controler controler)
            : this()
        {
            _controler = controler;


            _controler.LoadLang(this.Controls, true, Name);
            prepareView();
        }

        /// <summary>
        /// Columns 0 to 3 hold the name, surname, phone and e-mail, and column 4 is the update
        /// button. The cell handlers depend on these positions.
        /// </summary>
        private void prepareView()
        {
            this.Cursor = Cursors.WaitCursor;
            kryptonDataGridView1.Columns.Clear();

            kryptonDataGridView1.Columns.Add("Name", _controler.readString(this.Name, "colName", "Name"));
            kryptonDataGridView1.Columns.Add("Surrname", _controler.readString(this.Name, "colSurrName", "Surrname"));
            kryptonDataGridView1.Columns.Add("Phone", _controler.readString(this.Name, "colPhone", "Phone no."));
            kryptonDataGridView1.Columns.Add("Email", _controler.readString(this.Name, "colEmail", "E-mail"));


            // The button column is added last, so its index is Columns.Count - 1, which
            // CellContentClick tests for.
            KryptonDataGridViewButtonColumn but = new KryptonDataGridViewButtonColumn();
            but.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            but.Width = 100;

            kryptonDataGridView1.Columns.Add(but);

            kryptonDataGridView1.CellContentClick += new DataGridViewCellEventHandler(kryptonDataGridView1_CellContentClick);
            kryptonDataGridView1.SelectionChanged += new EventHandler(kryptonDataGridView1_SelectionChanged);
            buttonCaption = _controler.readString(this.Name, "colUpdate", "Update");
            List<ContactPerson> cps = _controler.getCPersons();

            // With an empty list, _person stays null, so btnSelectCP only shows a prompt until a
            // row exists and is selected.
            if (cps.Count > 0)
            {
                _person = cps[0];
                setCPinfo(_person);

            }

            foreach (ContactPerson person in cps)
            {
                kryptonDataGridView1.Rows.Add(person.Name, person.Surrname, person.PhoneNo, person.eMail, buttonCaption);
                // The Tag links the row to its ContactPerson object. The update, selection, delete
                // and search handlers all read it back from there.
                kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Tag = person;

            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Reacts only to clicks in the button column of a data row; header clicks have RowIndex
        /// -1. The four text cells are copied back into the tagged person, which is then passed to
        /// updateCPerson. A cell whose value is not a string gives null through the as cast.
        /// </summary>
        void kryptonDataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == kryptonDataGridView1.Columns.Count - 1)
            {
                DataGridViewRow row = kryptonDataGridView1.Rows[e.RowIndex];
                ContactPerson person = row.Tag as ContactPerson;
                person.Name = row.Cells[0].Value as String;
                person.Surrname = row.Cells[1].Value as String;
                person.PhoneNo = row.Cells[2].Value as String;
                person.eMail = row.Cells[3].Value as String;
                _controler.updateCPerson(person);
            }
        }

        /// <summary>
        /// Builds the label from the parts that are present. Name "A" and surname "B" give "A B",
        /// only the surname gives "B", and only the name gives "A " with a trailing space.
        /// </summary>
        private void setCPinfo(ContactPerson person)
        {
            lblCP.Text = "";
            if (!String.IsNullOrEmpty(person.Name))
                lblCP.Text += person.Name + " ";
            if (!String.IsNullOrEmpty(person.Surrname))
                lblCP.Text += person.Surrname;
        }

        void kryptonDataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // Only the row of the first selected cell decides which person becomes current.
            if (kryptonDataGridView1.SelectedCells.Count > 0)
            {
                object tmp;
                tmp = kryptonDataGridView1.Rows[kryptonDataGridView1.SelectedCells[0].RowIndex].Tag;
                // Rows without a ContactPerson tag leave _person and the label unchanged.
                if (tmp != null && tmp is ContactPerson)
                {
                    _person = tmp as ContactPerson;
                    setCPinfo(_person);
                }
            }
        }

        /// <summary>
        /// The new person shows in the grid with whatever default field values ContactPerson has,
        /// and is registered through addNewCPerson. It does not become _person until it is
        /// selected.
        /// </summary>
        private void btnAddCPerson_Click(object sender, EventArgs e)
        {
            ContactPerson person = new ContactPerson();
            kryptonDataGridView1.Rows.Add(person.Name, person.Surrname, person.PhoneNo, person.eMail, buttonCaption);
            kryptonDataGridView1.Rows[kryptonDataGridView1.Rows.Count - 1].Tag = person;
            _controler.addNewCPerson(person);
        }

        private void btnDelCPerson_Click(object sender, EventArgs e)
        {

            // Each selected text or button cell leads to three steps on its row. The tagged person
            // is deleted through the controller, the row is removed and the person is disposed.
            // Other cell types are skipped.
            if (kryptonDataGridView1.SelectedCells.Count > 0)
            {
                foreach (object item in kryptonDataGridView1.SelectedCells)
                {
                    int prevRowIndex = -1;
                    if (item is DataGridViewTextBoxCell)
                    {
                        if ((item as DataGridViewTextBoxCell).RowIndex == prevRowIndex) continue;

                        prevRowIndex = (item as DataGridViewTextBoxCell).RowIndex;
                        ContactPerson person = kryptonDataGridView1.Rows[(item as DataGridViewTextBoxCell).RowIndex].Tag as ContactPerson;
                        _controler.deleteCPerson(person);
                        kryptonDataGridView1.Rows.RemoveAt(prevRowIndex);
                        person.Dispose();

                    }
                    else if (item is DataGridViewButtonCell)
                    {
                        if ((item as DataGridViewButtonCell).RowIndex == prevRowIndex) continue;

                        prevRowIndex = (item as DataGridViewButtonCell).RowIndex;
                        ContactPerson person = kryptonDataGridView1.Rows[(item as DataGridViewButtonCell).RowIndex].Tag as ContactPerson;
                        _controler.deleteCPerson(person);
                        kryptonDataGridView1.Rows.RemoveAt(prevRowIndex);
                        person.Dispose();
                    }

                }
            }
            else
            {
                // With nothing selected, the user gets the localized prompt from the "Dialogs"
                // section instead.
                ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(_controler.readString("Dialogs", "cpSelectPerson", "Select person first"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Closes the dialog only once a person is current, so showWindow then returns that person.
        /// </summary>
        private void btnSelectCP_Click(object sender, EventArgs e)
        {
            if (_person != null)
                this.Close();
            else
                ComponentFactory.Krypton.Toolkit.KryptonMessageBox.Show(_controler.readString("Dialogs", "cpSelectPerson", "Select person first"), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Clears the selection, then selects every cell of each row whose surname or e-mail
        /// contains the search text. IndexOf(string) is case-sensitive, so "ab" matches "Kabat" but
        /// not "KAB". Empty text selects nothing.
        /// </summary>
        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            kryptonDataGridView1.ClearSelection();

            String toFind = kryptonTextBox1.Text;
            foreach (DataGridViewRow row in kryptonDataGridView1.Rows)
            {
                if (row.Tag != null)
                {
                    ContactPerson person = row.Tag as ContactPerson;
                    // The surname is tested first and the e-mail only if the surname does not
                    // match.
                    if (!String.IsNullOrEmpty(person.Surrname) && !String.IsNullOrEmpty(toFind) && person.Surrname.IndexOf(toFind) != -1)
                    {
                        foreach (DataGridViewCell item in row.Cells)
                            item.Selected = true;

                        // Skips the e-mail test for a row already selected through its surname, so
                        // each row is handled once.
                        continue;
                    }
                    if (!String.IsNullOrEmpty(person.eMail) && !String.IsNullOrEmpty(toFind) && person.eMail.IndexOf(toFind) != -1)
                    {
                        foreach (DataGridViewCell item in row.Cells)
                            item.Selected = true;

                        continue;
                    }
                }
            }

            this.Cursor = Cursors.Default;
        }
    }
}
