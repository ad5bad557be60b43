using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model.Obiekty;
using Model.Pomocnicze;

namespace Dranelor.MainControls
{
    /// <summary>
    /// Search window (not modal): finds nodes by short name, name, serial number or any text, in the
    /// current customer or in all customers, and opens a found node in the main view
    /// (RequestTabChanged asks the main window to show the node's first tab).
    /// </summary>
    public class frmSearch : KryptonForm
    {
        public event EventHandler RequestTabChanged;

        private Controler.Controler _controler;
        private List<itemNode> _result = new List<itemNode>();

        private FlowLayoutPanel panelSearch;
        private KryptonComboBox cbOption;
        private KryptonTextBox tbPhrase;
        private KryptonCheckBox cbAllCustomers;
        private KryptonButton btnSearch;
        private KryptonDataGridView gridResult;
        private KryptonDataGridViewTextBoxColumn TAB_SHORTNAME;
        private KryptonDataGridViewTextBoxColumn TAB_NAME;
        private KryptonDataGridViewTextBoxColumn TAB_TYPE;
        private KryptonDataGridViewTextBoxColumn TAB_PATH;
        private FlowLayoutPanel panelButtons;
        private KryptonLabel lblCount;
        private KryptonButton btnExport;
        private KryptonButton btnClose;

        public frmSearch(Controler.Controler controler)
        {
            InitializeComponent();
            _controler = controler;

            Text = _controler.readString(Name, "Title", "Search");
            cbOption.Items.Add(new SearchItem(SearchSettings.searchOption.byPhrase, _controler.readString(Name, "byPhrase", "Any text")));
            cbOption.Items.Add(new SearchItem(SearchSettings.searchOption.byID, _controler.readString(Name, "byID", "Short name")));
            cbOption.Items.Add(new SearchItem(SearchSettings.searchOption.byName, _controler.readString(Name, "byName", "Name")));
            cbOption.Items.Add(new SearchItem(SearchSettings.searchOption.bySn, _controler.readString(Name, "bySn", "Serial number")));
            cbOption.SelectedIndex = 0;
            cbAllCustomers.Text = _controler.readString(Name, "cbAllCustomers", cbAllCustomers.Text);
            btnSearch.Text = _controler.readString(Name, "btnSearch", btnSearch.Text);
            btnExport.Text = _controler.readString(Name, "btnExport", btnExport.Text);
            btnClose.Text = _controler.readString(Name, "btnClose", btnClose.Text);
            TAB_SHORTNAME.HeaderText = _controler.readString(Name, "TAB_SHORTNAME", TAB_SHORTNAME.HeaderText);
            TAB_NAME.HeaderText = _controler.readString(Name, "TAB_NAME", TAB_NAME.HeaderText);
            TAB_TYPE.HeaderText = _controler.readString(Name, "TAB_TYPE", TAB_TYPE.HeaderText);
            TAB_PATH.HeaderText = _controler.readString(Name, "TAB_PATH", TAB_PATH.HeaderText);

            btnSearch.Click += new EventHandler(btnSearch_Click);
            btnExport.Click += new EventHandler(btnExport_Click);
            btnClose.Click += new EventHandler(btnClose_Click);
            tbPhrase.KeyDown += new KeyEventHandler(tbPhrase_KeyDown);
            gridResult.CellDoubleClick += new DataGridViewCellEventHandler(gridResult_CellDoubleClick);
            FormClosed += new FormClosedEventHandler(frmSearch_FormClosed);
        }

        /// <summary>Quick search: looks for the phrase at once.</summary>
        public frmSearch(Controler.Controler controler, string phrase)
            : this(controler)
        {
            tbPhrase.Text = phrase;
            Shown += new EventHandler(btnSearch_Click);
        }

        private void InitializeComponent()
        {
            panelSearch = new FlowLayoutPanel();
            cbOption = new KryptonComboBox();
            tbPhrase = new KryptonTextBox();
            cbAllCustomers = new KryptonCheckBox();
            btnSearch = new KryptonButton();
            gridResult = new KryptonDataGridView();
            TAB_SHORTNAME = new KryptonDataGridViewTextBoxColumn();
            TAB_NAME = new KryptonDataGridViewTextBoxColumn();
            TAB_TYPE = new KryptonDataGridViewTextBoxColumn();
            TAB_PATH = new KryptonDataGridViewTextBoxColumn();
            panelButtons = new FlowLayoutPanel();
            lblCount = new KryptonLabel();
            btnExport = new KryptonButton();
            btnClose = new KryptonButton();
            panelSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridResult).BeginInit();
            panelButtons.SuspendLayout();
            SuspendLayout();

            cbOption.DropDownStyle = ComboBoxStyle.DropDownList;
            cbOption.Name = "cbOption";
            cbOption.Width = 130;
            tbPhrase.Name = "tbPhrase";
            tbPhrase.Width = 220;
            cbAllCustomers.Margin = new Padding(3, 6, 3, 0);
            cbAllCustomers.Name = "cbAllCustomers";
            cbAllCustomers.Text = "All customers";
            btnSearch.AutoSize = true;
            btnSearch.Name = "btnSearch";
            btnSearch.Text = "Search";
            panelSearch.AutoSize = true;
            panelSearch.Dock = DockStyle.Top;
            panelSearch.Name = "panelSearch";
            panelSearch.Controls.AddRange(new Control[] { cbOption, tbPhrase, cbAllCustomers, btnSearch });

            TAB_SHORTNAME.HeaderText = "Short name";
            TAB_SHORTNAME.Name = "TAB_SHORTNAME";
            TAB_NAME.HeaderText = "Name";
            TAB_NAME.Name = "TAB_NAME";
            TAB_TYPE.HeaderText = "Type";
            TAB_TYPE.Name = "TAB_TYPE";
            TAB_PATH.HeaderText = "Localisation";
            TAB_PATH.Name = "TAB_PATH";
            gridResult.AllowUserToAddRows = false;
            gridResult.AllowUserToDeleteRows = false;
            gridResult.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridResult.Columns.AddRange(new DataGridViewColumn[] { TAB_SHORTNAME, TAB_NAME, TAB_TYPE, TAB_PATH });
            gridResult.Dock = DockStyle.Fill;
            gridResult.Name = "gridResult";
            gridResult.ReadOnly = true;
            gridResult.RowHeadersVisible = false;
            gridResult.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            lblCount.Margin = new Padding(3, 6, 20, 0);
            lblCount.Name = "lblCount";
            btnExport.AutoSize = true;
            btnExport.Enabled = false;
            btnExport.Name = "btnExport";
            btnExport.Text = "Export";
            btnClose.AutoSize = true;
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.AddRange(new Control[] { btnClose, btnExport, lblCount });

            ClientSize = new Size(700, 450);
            Controls.Add(gridResult);
            Controls.Add(panelButtons);
            Controls.Add(panelSearch);
            Name = "frmSearch";
            StartPosition = FormStartPosition.CenterParent;
            panelSearch.ResumeLayout(false);
            panelSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)gridResult).EndInit();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private void tbPhrase_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                btnSearch_Click(sender, e);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tbPhrase.Text)) return;
            Cursor = Cursors.WaitCursor;
            Dictionary<SearchSettings.searchOption, object> filters = new Dictionary<SearchSettings.searchOption, object>();
            filters.Add(((SearchItem)cbOption.SelectedItem).Option, tbPhrase.Text);
            _result = _controler.Search(new SearchSettings(filters), cbAllCustomers.Checked) ?? new List<itemNode>();

            gridResult.Rows.Clear();
            foreach (itemNode node in _result)
            {
                int row = gridResult.Rows.Add(node.ShortName, node.Name,
                    _controler.readString("DefaultValues", node.type.ToString(), node.type.ToString()),
                    cbAllCustomers.Checked ? string.Empty : _controler.GenerateNodePath(node));
                gridResult.Rows[row].Tag = node;
            }
            lblCount.Text = _controler.readString(Name, "lblCount", "Found:") + " " + _result.Count;
            btnExport.Enabled = _result.Count > 0;
            Cursor = Cursors.Default;
        }

        /// <summary>Opens the found node in the main view (the controller changes customer when needed).</summary>
        private void gridResult_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            itemNode node = gridResult.Rows[e.RowIndex].Tag as itemNode;
            if (node != null)
            {
                _controler.setSelectedNode(node);
                if (RequestTabChanged != null)
                    RequestTabChanged(this, EventArgs.Empty);
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Excel (*.xls)|*.xls";
            if (dialog.ShowDialog(this) == DialogResult.OK)
                _controler.ExportSearchToXls(dialog.FileName, _result);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmSearch_FormClosed(object sender, FormClosedEventArgs e)
        {
            _result = null;
            _controler = null;
        }

        private class SearchItem
        {
            public readonly SearchSettings.searchOption Option;
            private readonly string _text;

            public SearchItem(SearchSettings.searchOption option, string text)
            {
                Option = option;
                _text = text;
            }

            public override string ToString()
            {
                return _text;
            }
        }
    }
}
