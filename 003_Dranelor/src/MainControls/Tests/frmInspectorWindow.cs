using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model.Obiekty;

namespace Dranelor.MainControls.Tests
{
    /// <summary>
    /// Inspectors (the people who carry out and sign the tests): add, rename and delete them through
    /// the controller, mark one as the default (the controller's current inspector), and choose one.
    /// SelectedInspector is the one chosen with OK (or a double click); it stays null otherwise.
    /// </summary>
    public class frmInspectorWindow : KryptonForm
    {
        private Controler.Controler _controler;

        private KryptonListBox lbInspectors;
        private TableLayoutPanel tableLayoutPanel1;
        private KryptonLabel lblInspectorName;
        private KryptonTextBox tbInspectorName;
        private KryptonCheckBox cbDefault;
        private FlowLayoutPanel panelEdit;
        private KryptonButton btnAdd;
        private KryptonButton btnSave;
        private KryptonButton btnDelete;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnOk;
        private KryptonButton btnCancel;

        public Inspector SelectedInspector { get; private set; }

        public frmInspectorWindow(Controler.Controler controler)
        {
            InitializeComponent();
            _controler = controler;
            Text = _controler.readString(Name, Name, "Inspectors");
            lblInspectorName.Text = _controler.readString(Name, "lblInspectorName", lblInspectorName.Text);
            cbDefault.Text = _controler.readString(Name, "cbDefault", cbDefault.Text);
            btnAdd.Text = _controler.readString(Name, "btnAdd", btnAdd.Text);
            btnSave.Text = _controler.readString(Name, "btnSave", btnSave.Text);
            btnDelete.Text = _controler.readString(Name, "btnDelete", btnDelete.Text);
            btnOk.Text = _controler.readString(Name, "btnOk", btnOk.Text);
            btnCancel.Text = _controler.readString(Name, "btnCancel", btnCancel.Text);

            lbInspectors.SelectedIndexChanged += new EventHandler(lbInspectors_SelectedIndexChanged);
            lbInspectors.DoubleClick += new EventHandler(btnOk_Click);
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnSave.Click += new EventHandler(btnSave_Click);
            btnDelete.Click += new EventHandler(btnDelete_Click);
            btnOk.Click += new EventHandler(btnOk_Click);
            LoadInspectors();
        }

        private void InitializeComponent()
        {
            lbInspectors = new KryptonListBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            lblInspectorName = new KryptonLabel();
            tbInspectorName = new KryptonTextBox();
            cbDefault = new KryptonCheckBox();
            panelEdit = new FlowLayoutPanel();
            btnAdd = new KryptonButton();
            btnSave = new KryptonButton();
            btnDelete = new KryptonButton();
            panelButtons = new FlowLayoutPanel();
            btnOk = new KryptonButton();
            btnCancel = new KryptonButton();
            tableLayoutPanel1.SuspendLayout();
            panelEdit.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lbInspectors.DisplayMember = "Name";
            lbInspectors.Dock = DockStyle.Fill;
            lbInspectors.Name = "lbInspectors";

            lblInspectorName.Anchor = AnchorStyles.Left;
            lblInspectorName.Name = "lblInspectorName";
            lblInspectorName.Text = "Name";
            tbInspectorName.Dock = DockStyle.Fill;
            tbInspectorName.Name = "tbInspectorName";
            cbDefault.AutoSize = true;
            cbDefault.Name = "cbDefault";
            cbDefault.Text = "Default inspector";
            btnAdd.AutoSize = true;
            btnAdd.Name = "btnAdd";
            btnAdd.Text = "Add";
            btnSave.AutoSize = true;
            btnSave.Name = "btnSave";
            btnSave.Text = "Save";
            btnDelete.AutoSize = true;
            btnDelete.Name = "btnDelete";
            btnDelete.Text = "Delete";
            panelEdit.AutoSize = true;
            panelEdit.Dock = DockStyle.Fill;
            panelEdit.Name = "panelEdit";
            panelEdit.Controls.AddRange(new Control[] { btnAdd, btnSave, btnDelete });

            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.Controls.Add(lblInspectorName, 0, 0);
            tableLayoutPanel1.Controls.Add(tbInspectorName, 1, 0);
            tableLayoutPanel1.Controls.Add(cbDefault, 1, 1);
            tableLayoutPanel1.Controls.Add(panelEdit, 0, 2);
            tableLayoutPanel1.SetColumnSpan(panelEdit, 2);
            tableLayoutPanel1.Dock = DockStyle.Bottom;
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            btnOk.AutoSize = true;
            btnOk.Name = "btnOk";
            btnOk.Text = "OK";
            btnCancel.AutoSize = true;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            CancelButton = btnCancel;
            ClientSize = new Size(360, 360);
            Controls.Add(lbInspectors);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(panelButtons);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmInspectorWindow";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panelEdit.ResumeLayout(false);
            panelEdit.PerformLayout();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private void LoadInspectors()
        {
            lbInspectors.Items.Clear();
            foreach (Inspector inspector in _controler.GetAllInspectors())
            {
                lbInspectors.Items.Add(inspector);
            }
        }

        private void lbInspectors_SelectedIndexChanged(object sender, EventArgs e)
        {
            Inspector inspector = lbInspectors.SelectedItem as Inspector;
            if (inspector != null)
            {
                tbInspectorName.Text = inspector.Name;
                cbDefault.Checked = inspector.IsDefault;
            }
        }

        /// <summary>
        /// Only one inspector is the default: marking one clears the mark on the others, and the
        /// default becomes the controller's current inspector.
        /// </summary>
        private void ApplyDefault(Inspector inspector)
        {
            if (!inspector.IsDefault)
                return;
            foreach (Inspector other in _controler.GetAllInspectors())
            {
                if (other.IsDefault && other.ID != inspector.ID)
                {
                    other.IsDefault = false;
                    _controler.UpdateInspector(other);
                }
            }
            _controler.CurrentInspector = inspector;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (tbInspectorName.Text.Trim().Length == 0)
                return;
            Inspector inspector = new Inspector(tbInspectorName.Text.Trim());
            inspector.IsDefault = cbDefault.Checked;
            // The new inspector has no ID yet (0), so every stored default is cleared.
            ApplyDefault(inspector);
            _controler.AddNewInspector(inspector);
            LoadInspectors();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Inspector inspector = lbInspectors.SelectedItem as Inspector;
            if (inspector == null || tbInspectorName.Text.Trim().Length == 0)
                return;
            inspector.Name = tbInspectorName.Text.Trim();
            inspector.IsDefault = cbDefault.Checked;
            _controler.UpdateInspector(inspector);
            ApplyDefault(inspector);
            LoadInspectors();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            Inspector inspector = lbInspectors.SelectedItem as Inspector;
            if (inspector == null)
                return;
            _controler.DeleteInspector(inspector);
            tbInspectorName.Text = string.Empty;
            cbDefault.Checked = false;
            LoadInspectors();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (lbInspectors.SelectedItem == null)
                return;
            SelectedInspector = lbInspectors.SelectedItem as Inspector;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
