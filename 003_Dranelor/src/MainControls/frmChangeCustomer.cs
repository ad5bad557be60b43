/*
 * Shows a modal dialog where the user picks one customer, or several in multi-select mode, from a
 * grid of customer nodes. The static showWindow overloads build the dialog, run ShowDialog, and
 * read SelectedCustomer or SelectedCustomers once it closes. Each constructor localizes the
 * captions, equalizes the OK and Cancel widths, and hooks Shown to a fill routine. The
 * controller-only constructor fetches the list from the controller and preselects the current
 * customer. The list constructor shows the given list and hides the search controls. Every row
 * keeps its itemNode in Tag, and the OK and double-click handlers read that Tag from the selection
 * on the visible page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Dranelor.Properties;
using Controler;
using Model.Obiekty;
namespace Dranelor.MainControls
{
    /// <summary>
    /// frmChangeCustomer is a dialog window that offers the user to select a new current customer, replacing the old one.
    /// </summary>
    public partial class frmChangeCustomer : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        /// <summary>
        /// Snapshot of the full TableAllCustomers row set, taken on the first search so that
        /// clearing the search box can restore every row.
        /// </summary>
        private List<DataGridViewRow> tacrList;
        private Controler.Controler _controler;
        /// <summary>
        /// Holds either the caller's list from the list constructor or the controller's list loaded
        /// in prepareView(); it is cleared when the form is disposed.
        /// </summary>
        private List<itemNode> customerList;
        /// <summary>
        /// Issues a windows form, when the user can select a new customer
        /// </summary>
        /// <param name="caller">parent form</param>
        /// <param name="controler">The application controler object</param>
        /// <returns></returns>
        public static Model.Obiekty.itemNode showWindow(System.Windows.Forms.Form caller, Controler.Controler controler)
        {
            // Returns null when the dialog is closed by Cancel or the window's close box, or by OK
            // with no row selected, because only the OK and double-click handlers set
            // SelectedCustomer.
            frmChangeCustomer dialog = new frmChangeCustomer(controler);
            dialog.ShowDialog(caller);
            Model.Obiekty.itemNode retVal = dialog.SelectedCustomer;
            dialog.Dispose();
            return retVal;
        }
        /// <summary>
        /// Issues a windows form, when the user can select a new customer
        /// </summary>
        /// <param name="caller">parent form</param>
        /// <param name="controler">The application controler object</param>
        /// <param name="CustomerList">list of customers</param>
        /// <returns></returns>
        public static Model.Obiekty.itemNode showWindow(ComponentFactory.Krypton.Toolkit.KryptonForm caller, Controler.Controler controler, List<itemNode> CustomerList)
        {
            // The same round trip as the other overload, but the grid shows CustomerList instead
            // of the controller's list.
            frmChangeCustomer dialog = new frmChangeCustomer(controler, CustomerList);
            dialog.ShowDialog(caller);
            Model.Obiekty.itemNode retVal = dialog.SelectedCustomer;
            dialog.Dispose();
            return retVal;
        }
        /// <summary>
        /// Returns null if the dialog closes without OK. A double-click still runs the
        /// single-select handler, which sets SelectedCustomer, so it also leaves this list null.
        /// </summary>
        public static List<Model.Obiekty.itemNode>  showWindow(Controler.Controler controler)
        {
            frmChangeCustomer dialog = new frmChangeCustomer(controler);
            dialog.PrepareWindowForMultiSelect();
            // The first form in Application.OpenForms becomes the owner of the modal dialog.
            dialog.ShowDialog(Application.OpenForms[0]);
            List<Model.Obiekty.itemNode> retVal = dialog.SelectedCustomers;
            return retVal;
        }
        /// <summary>
        /// Get the selected item.
        /// </summary>
        public Model.Obiekty.itemNode SelectedCustomer { get; set; }
        /// <summary>
        /// Stays true until btnSearch_Click has taken the tacrList snapshot, so the snapshot is
        /// taken only once per dialog.
        /// </summary>
        bool store = true;

        /// <summary>
        /// Default constructor
        /// </summary>
        public frmChangeCustomer()
        {
            InitializeComponent();
            // The Disposed handler releases the list and the controller reference when the form is
            // disposed, including when showWindow disposes it.
            this.Disposed += new EventHandler(frmChangeCustomer_Disposed);
        }

        /// <summary>
        /// Must run before ShowDialog. It enables multi-row selection on both grids and swaps OK's
        /// handler, so OK fills SelectedCustomers instead of SelectedCustomer.
        /// </summary>
        private void PrepareWindowForMultiSelect()
        {
            this.TableAllCustomers.MultiSelect= true;
            this.kryptonDataGridView1.MultiSelect = true;
            this.btnOK.Click -= btnOK_Click;
            this.btnOK.Click += new EventHandler(PrepareListOfCustomers);
        }
        private List<itemNode> SelectedCustomers { get; set; }


        /// <summary>
        /// Collects the Tag of every selected row on the visible page only. The list ends up empty,
        /// not null, when nothing is selected. An entry can be null if a row's Tag is not an
        /// itemNode.
        /// </summary>
        private void PrepareListOfCustomers(object sender, EventArgs e)
        {
            SelectedCustomers = new List<itemNode>();
            if (kryptonNavigator1.SelectedPage == pageAllCustomers && TableAllCustomers.SelectedRows != null && TableAllCustomers.SelectedRows.Count > 0)
            {
                foreach(DataGridViewRow s in TableAllCustomers.SelectedRows)
                {
                    SelectedCustomers.Add(s.Tag as itemNode);
                }
            }
            else if (kryptonNavigator1.SelectedPage == pageSearch && kryptonDataGridView1.SelectedRows != null && kryptonDataGridView1.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow s in kryptonDataGridView1.SelectedRows)
                {
                    SelectedCustomers.Add(s.Tag as itemNode);
                }
            }
            this.Close();
        }



        private void frmChangeCustomer_Shown(object sender, EventArgs e)
        {
            // The wait cursor covers only the prepareView call, which returns as soon as its
            // thread starts, so the cursor is back to default before the grid is filled.
            this.Cursor = Cursors.WaitCursor;
            prepareView();
            this.Cursor = Cursors.Default;
        }

        void frmChangeCustomer_Disposed(object sender, EventArgs e)
        {
            // When the list constructor was used, this is the caller's own list object, so the
            // caller's list is emptied too.
            if (this.customerList != null)
                this.customerList.Clear();
            _controler = null;
        }

        /// <summary>
        /// Constructor used with a given list of customers
        /// </summary>
        /// <param name="controler">The application controler object</param>
        /// <param name="CustomerList">the list of customers to show</param>
        public frmChangeCustomer(Controler.Controler controler, List<itemNode> CustomerList):this()
        {
            this._controler = controler;
            this.customerList = CustomerList;
            _controler = controler;
            // Page captions and column headers are looked up by key under this form's name, with
            // an English text passed alongside each key.
            _controler.LoadLang(this.Controls, true, this.Name);
            (this.kryptonNavigator1.Pages["pageAllCustomers"] as ComponentFactory.Krypton.Navigator.KryptonPage).Text = _controler.readString(this.Name, "pageAllCustomers", "All Customers");
            (this.kryptonNavigator1.Pages["pageSearch"] as ComponentFactory.Krypton.Navigator.KryptonPage).Text =  _controler.readString(this.Name, "pageSearch", "Search result");
            this.TAB_ID.HeaderText = _controler.readString(this.Name, "TAB_ID", "ID");
            this.TAB_NAME.HeaderText = _controler.readString(this.Name, "TAB_NAME", "Name");
            this.TAB_INFO.HeaderText = _controler.readString(this.Name, "TAB_INFO", "Info");

            // The search grid has the same three columns in the same order, so it reuses the
            // localized headers.
            this.dataGridViewTextBoxColumn1.HeaderText = TAB_NAME.HeaderText;
            this.dataGridViewTextBoxColumn2.HeaderText = TAB_ID.HeaderText;
            this.dataGridViewTextBoxColumn3.HeaderText = TAB_INFO.HeaderText;

            // Whichever button is narrower loses AutoSize and takes the wider one's width. For
            // example, with Cancel 121 wide and OK 100, OK becomes 121 and keeps its own height.
            if (this.btnCancel.Width > this.btnOK.Width) 
            {
                this.btnOK.AutoSize = false;
                this.btnOK.Size = new Size(btnCancel.Width, this.btnOK.Size.Height);
            }
            else 
            {
                this.btnCancel.AutoSize = false;
                this.btnCancel.Size = new Size(btnOK.Width, this.btnCancel.Height);
            }
            // Only this constructor hooks Shown2, so a given list is never replaced by the
            // controller's list.
            this.Shown += new EventHandler(frmChangeCustomer_Shown2);
        }

        void frmChangeCustomer_Shown2(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            prepareView(customerList);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Constructor loading the customer list from the controler
        /// </summary>
        /// <param name="controler">The application controler object</param>
        public frmChangeCustomer(Controler.Controler controler):this()
        {
            this.Shown += new EventHandler(frmChangeCustomer_Shown);
            this._controler = controler;
            _controler.LoadLang(this.Controls, true, this.Name);
            (this.kryptonNavigator1.Pages["pageAllCustomers"] as ComponentFactory.Krypton.Navigator.KryptonPage).Text = _controler.readString(this.Name, "pageAllCustomers", "All Customers");
            (this.kryptonNavigator1.Pages["pageSearch"] as ComponentFactory.Krypton.Navigator.KryptonPage).Text =  _controler.readString(this.Name, "pageSearch", "Search result");
            this.TAB_ID.HeaderText = _controler.readString(this.Name, "TAB_ID", "ID");
            this.TAB_NAME.HeaderText = _controler.readString(this.Name, "TAB_NAME", "Name");
            this.TAB_INFO.HeaderText = _controler.readString(this.Name, "TAB_INFO", "Info");

            this.dataGridViewTextBoxColumn1.HeaderText = TAB_NAME.HeaderText;
            this.dataGridViewTextBoxColumn2.HeaderText = TAB_ID.HeaderText;
            this.dataGridViewTextBoxColumn3.HeaderText = TAB_INFO.HeaderText;
            if (this.btnCancel.Width > this.btnOK.Width)
            {
                this.btnOK.AutoSize = false;
                this.btnOK.Size = new Size(btnCancel.Width, this.btnOK.Size.Height);
            }
            else
            {
                this.btnCancel.AutoSize = false;
                this.btnCancel.Size = new Size(btnOK.Width, this.btnCancel.Height);
            }
        }

        /// <summary>
        /// Reads the customerList field set by the constructor. It hides the search page, box and
        /// button, since this mode only lists the given customers.
        /// </summary>
        private void prepareView(List<itemNode> CustomerList)
        {
            this.pageSearch.Visible = false;
            tbSearch.Visible = false;
            btnSearch.Visible = false;
            this.Cursor = Cursors.WaitCursor;


            frmWaitForm.ShowForm(_controler.readString("Dialogs", "ClosingWait", "Please wait..."), "", this);
            // The thread does nothing but Invoke back onto the UI thread. The grid is therefore
            // filled on the UI thread after this method has returned, while the worker waits for
            // that fill to end.
            Thread th = new Thread(delegate()
            {
                this.Invoke(new MethodInvoker(delegate()
                {
                    TableAllCustomers.Rows.Clear();
                    foreach (Model.Obiekty.itemNode iN in customerList)
                    {
                        try
                        {
                            // Each node is inserted at index 0, so the grid shows the list
                            // reversed: for [A, B, C] the rows read C, B, A.
                            this.TableAllCustomers.Rows.Insert(0, 1);
                            DataGridViewRow r = this.TableAllCustomers.Rows[0];
                            r.Tag = iN;
                            r.Cells[TAB_NAME.Index].Value = iN.Name;
                            r.Cells[TAB_ID.Index].Value = iN.ShortName;
                            // An exception while filling one row is swallowed and the loop moves
                            // on to the next node.
                            r.Cells[TAB_INFO.Index].Value = GenerateOtherData(iN);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Closes the wait form opened before the thread started, once all rows are in.
                    frmWaitForm.CloseForm();
                }));
            });
            th.Start();
            this.Cursor = Cursors.Default;
        }
        private void prepareView()
        {
            this.Cursor = Cursors.WaitCursor;
            frmWaitForm.ShowForm(_controler.readString("Dialogs", "ClosingWait", "Please wait..."), "", this);
            // The list is fetched on the calling thread before the fill is handed over, and it is
            // stored in the field that the Disposed handler later clears.
            customerList = _controler.getCustomerList();
            Thread th = new Thread(delegate()
            {
                this.Invoke(new MethodInvoker(delegate()
                {
                    TableAllCustomers.Rows.Clear();
                    foreach (Model.Obiekty.itemNode iN in customerList)
                    {
                        try
                        {
                            this.TableAllCustomers.Rows.Insert(0, 1);
                            DataGridViewRow r = this.TableAllCustomers.Rows[0];
                            r.Tag = iN;
                            r.Cells[TAB_NAME.Index].Value = iN.Name;
                            r.Cells[TAB_ID.Index].Value = iN.ShortName;
                            r.Cells[TAB_INFO.Index].Value = GenerateOtherData(iN);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Clears whatever the grid selected while rows were inserted, so only rows
                    // matching the current customer end up highlighted.
                    TableAllCustomers.ClearSelection();
                    foreach (DataGridViewRow g in this.TableAllCustomers.Rows)
                    {
                        // A row is selected when its node's ShortName equals the current
                        // customer's TRE_ShortName text. Several rows are selected if several
                        // nodes share that short name, and none if there is no current customer.
                        if (_controler.CurrentCustomer != null && g.Tag != null && (g.Tag as itemNode).ShortName.Equals(_controler.CurrentCustomer.getTextValue(itemNode.TREEFILED.TRE_ShortName)))
                        {
                            g.Selected = true;
                        }
                    }
                    frmWaitForm.CloseForm();
                }));
            });
            th.Start();
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Generete other data strings to be put in a key label
        /// </summary>
        /// <param name="node">a valid customer node</param>
        /// <returns>a multiline string with additional info.</returns>
        private string GenerateOtherData(itemNode node)
        {
            // Appends TRE_Value2, the "comments" value and TRE_Value3, each followed by a newline
            // and only when its getValue is not null. For example, Value2 "x", no comments and
            // Value3 "y" give "x\ny\n". With none of them set, the result is an empty string.
            // TAB_INFO wraps text, so each part shows on its own line.
            StringBuilder sb = new StringBuilder();
            if (node.getValue(itemNode.TREEFILED.TRE_Value2) != null)
                sb.Append(node.getTextValue(itemNode.TREEFILED.TRE_Value2) + "\n");
            if (node.getValue("comments") != null)
                sb.Append(node.getTextValue("comments") + "\n");
            if (node.getValue(itemNode.TREEFILED.TRE_Value3) != null)
                sb.Append(node.getTextValue(itemNode.TREEFILED.TRE_Value3) + "\n");
            return sb.ToString();
        }

        void c_view_customerSelected(object sender, EventArgs e)
        {
            // The cast expects sender to be an itemNode and throws otherwise. The customer change
            // is handed to the controller before the dialog closes.
            _controler.changeCustomer((itemNode)sender);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing leaves SelectedCustomer unset, so showWindow returns null.
            this.Close();
        }

        private void storeRows()
        {
            // Stores references to the existing row objects, so their Tags and cell values travel
            // with them when they are re-added.
            this.tacrList = new List<DataGridViewRow>();
            foreach (DataGridViewRow dgv in TableAllCustomers.Rows)
            {
                tacrList.Add(dgv);
            }
        }
        private void reloadTac()
        {
            // The rows must be removed from the grid before the same row objects can be added
            // back.
            this.TableAllCustomers.Rows.Clear();
            foreach (DataGridViewRow dgv in tacrList)
            {
                this.TableAllCustomers.Rows.Add(dgv);
            }
        }
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The snapshot is taken on the first search, before any filtering, so it holds the
            // full list.
            if (store)
            {
                storeRows();
                store = false;
            }
            // Whitespace-only text is not empty, so it still filters. Only an empty box restores
            // the snapshot.
            if (!string.IsNullOrEmpty(tbSearch.Text))
            {
                this.Cursor = Cursors.WaitCursor;
                DataGridView dgv = TableAllCustomers;
                List<DataGridViewRow> rows = new List<DataGridViewRow>();

                // Filters the rows currently in the grid, not the snapshot, so each keystroke
                // narrows the previous result. The match is a case-insensitive substring over
                // every non-blank cell: "ab" keeps a row named "Abbey". The break adds each row at
                // most once.
                foreach (DataGridViewRow dgvr in dgv.Rows)
                {
                    foreach (DataGridViewCell dgvc in dgvr.Cells)
                    {
                        if (dgvc.Value != null && !string.IsNullOrEmpty(dgvc.Value.ToString()) && !string.IsNullOrWhiteSpace(dgvc.Value.ToString()) && dgvc.Value.ToString().ToLower().Contains(tbSearch.Text.ToLower()))
                        {
                            rows.Add(dgvr);
                            break;
                        }
                    }
                }
                // Matching rows are removed and re-added as the same objects, so the grid keeps
                // only the hits, still carrying their Tags.
                dgv.Rows.Clear();
                foreach (DataGridViewRow dr in rows)
                {
                    dgv.Rows.Add(dr);
                }
                this.Cursor = Cursors.Default;
            }
            else
            {
                reloadTac();
            }
        }
        /// <summary>
        /// The method is used to add onto the search result window, the list of found custom objects, containing text typed by the user on the criteria text box.
        /// </summary>
        /// <param name="node">A List of repetue type itemNode</param>
        private void addSearchResult(List<itemNode> node)
        {
            // Uses the TAB_* column indices of TableAllCustomers, which match this grid's columns
            // because both grids define name, ID and info in the same order. Each node is inserted
            // at the top, so the nodes appear in reverse order.
            foreach (itemNode c in node)
            {
                this.kryptonDataGridView1.Rows.Insert(0, 1);
                DataGridViewRow w = this.kryptonDataGridView1.Rows[0];
                w.Tag = c;
                w.Cells[TAB_NAME.Index].Value = c.Name;
                w.Cells[TAB_ID.Index].Value = c.ShortName;
                w.Cells[TAB_INFO.Index].Value = GenerateOtherData(c);
            }

            // Clear empties the caller's list object. Setting the parameter to null changes only
            // the local copy.
            node.Clear();
            node = null;
        }

        /// <summary>
        /// Takes the first entry of SelectedRows on the visible page's grid. If nothing is
        /// selected, SelectedCustomer stays unset and the dialog still closes.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (kryptonNavigator1.SelectedPage == pageAllCustomers && TableAllCustomers.SelectedRows != null && TableAllCustomers.SelectedRows.Count > 0)
            {
                itemNode retVal = TableAllCustomers.SelectedRows[0].Tag as itemNode;
                this.SelectedCustomer = retVal;
            }
            else if (kryptonNavigator1.SelectedPage == pageSearch && kryptonDataGridView1.SelectedRows != null && kryptonDataGridView1.SelectedRows.Count > 0)
            {
                itemNode retVal = kryptonDataGridView1.SelectedRows[0].Tag as itemNode;
                this.SelectedCustomer = retVal;
            }
            this.Close();
        }

        /// <summary>
        /// Wired to both grids. It reads the current selection rather than e.RowIndex, so a
        /// double-click on a column header also closes the dialog with whichever row is selected.
        /// </summary>
        private void TableAllCustomers_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (kryptonNavigator1.SelectedPage == pageAllCustomers && TableAllCustomers.SelectedRows != null && TableAllCustomers.SelectedRows.Count>0)
            {
                itemNode retVal = TableAllCustomers.SelectedRows[0].Tag as itemNode;
                this.SelectedCustomer = retVal;
            }
            else if (kryptonNavigator1.SelectedPage == pageSearch && kryptonDataGridView1.SelectedRows != null && kryptonDataGridView1.SelectedRows.Count > 0)
            {
                itemNode retVal = kryptonDataGridView1.SelectedRows[0].Tag as itemNode;
                this.SelectedCustomer = retVal;
            }
            this.Close();
        }

        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            // Every edit of the search box reruns the filter, so the search button only repeats
            // what typing already did.
            this.btnSearch_Click(sender, e);
        }
    }
}
