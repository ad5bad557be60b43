using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model.Obiekty;

namespace Dranelor
{
    /// <summary>
    /// User management: the program's users in a list, with a form to add a user, change the
    /// selected one or delete it, all through the controller (which checks the logged user's
    /// rights). One window at a time: allowShow is false while it is open.
    /// </summary>
    public class frmUserManagment : KryptonForm
    {
        private static frmUserManagment _form;

        private Controler.Controler _controler;
        private User _user;

        private KryptonDataGridView gridUsers;
        private KryptonDataGridViewTextBoxColumn TAB_LOGIN;
        private KryptonDataGridViewTextBoxColumn TAB_NAME;
        private KryptonDataGridViewTextBoxColumn TAB_TYPE;
        private KryptonDataGridViewTextBoxColumn TAB_MAIL;
        private TableLayoutPanel panelEdit;
        private KryptonLabel lblLogin;
        private KryptonTextBox tbLogin;
        private KryptonLabel lblName;
        private KryptonTextBox tbName;
        private KryptonLabel lblPassword;
        private KryptonTextBox tbPassword;
        private KryptonLabel lblMail;
        private KryptonTextBox tbMail;
        private KryptonLabel lblType;
        private KryptonComboBox cbType;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnNew;
        private KryptonButton btnSave;
        private KryptonButton btnDelete;
        private KryptonButton btnClose;

        public static bool allowShow
        {
            get { return _form == null; }
        }

        public static void showForm(Form owner, Controler.Controler controler)
        {
            _form = new frmUserManagment(controler);
            _form.Show(owner);
        }

        private frmUserManagment(Controler.Controler controler)
        {
            InitializeComponent();
            _controler = controler;
            Text = _controler.readString(Name, "Title", "Users");
            foreach (Control control in new Control[] { lblLogin, lblName, lblPassword, lblMail, lblType, btnNew, btnSave, btnDelete, btnClose })
                control.Text = _controler.readString(Name, control.Name, control.Text);
            TAB_LOGIN.HeaderText = lblLogin.Text;
            TAB_NAME.HeaderText = lblName.Text;
            TAB_TYPE.HeaderText = lblType.Text;
            TAB_MAIL.HeaderText = lblMail.Text;
            foreach (User.userType type in Enum.GetValues(typeof(User.userType)))
                cbType.Items.Add(type);
            cbType.SelectedItem = User.userType.normal;

            gridUsers.SelectionChanged += new EventHandler(gridUsers_SelectionChanged);
            btnNew.Click += new EventHandler(btnNew_Click);
            btnSave.Click += new EventHandler(btnSave_Click);
            btnDelete.Click += new EventHandler(btnDelete_Click);
            btnClose.Click += new EventHandler(btnClose_Click);
            FormClosed += new FormClosedEventHandler(frmUserManagment_FormClosed);
            LoadUsers();
        }

        private void InitializeComponent()
        {
            gridUsers = new KryptonDataGridView();
            TAB_LOGIN = new KryptonDataGridViewTextBoxColumn();
            TAB_NAME = new KryptonDataGridViewTextBoxColumn();
            TAB_TYPE = new KryptonDataGridViewTextBoxColumn();
            TAB_MAIL = new KryptonDataGridViewTextBoxColumn();
            panelEdit = new TableLayoutPanel();
            lblLogin = new KryptonLabel();
            tbLogin = new KryptonTextBox();
            lblName = new KryptonLabel();
            tbName = new KryptonTextBox();
            lblPassword = new KryptonLabel();
            tbPassword = new KryptonTextBox();
            lblMail = new KryptonLabel();
            tbMail = new KryptonTextBox();
            lblType = new KryptonLabel();
            cbType = new KryptonComboBox();
            panelButtons = new FlowLayoutPanel();
            btnNew = new KryptonButton();
            btnSave = new KryptonButton();
            btnDelete = new KryptonButton();
            btnClose = new KryptonButton();
            ((System.ComponentModel.ISupportInitialize)gridUsers).BeginInit();
            panelEdit.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            TAB_LOGIN.Name = "TAB_LOGIN";
            TAB_NAME.Name = "TAB_NAME";
            TAB_TYPE.Name = "TAB_TYPE";
            TAB_MAIL.Name = "TAB_MAIL";
            gridUsers.AllowUserToAddRows = false;
            gridUsers.AllowUserToDeleteRows = false;
            gridUsers.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridUsers.Columns.AddRange(new DataGridViewColumn[] { TAB_LOGIN, TAB_NAME, TAB_TYPE, TAB_MAIL });
            gridUsers.Dock = DockStyle.Fill;
            gridUsers.MultiSelect = false;
            gridUsers.Name = "gridUsers";
            gridUsers.ReadOnly = true;
            gridUsers.RowHeadersVisible = false;
            gridUsers.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            lblLogin.Name = "lblLogin";
            lblLogin.Text = "Login";
            lblName.Name = "lblName";
            lblName.Text = "Name";
            lblPassword.Name = "lblPassword";
            lblPassword.Text = "Password";
            lblMail.Name = "lblMail";
            lblMail.Text = "E-mail";
            lblType.Name = "lblType";
            lblType.Text = "Type";
            tbLogin.Name = "tbLogin";
            tbName.Name = "tbName";
            tbPassword.Name = "tbPassword";
            tbPassword.UseSystemPasswordChar = true;
            tbMail.Name = "tbMail";
            cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbType.Name = "cbType";

            panelEdit.ColumnCount = 2;
            panelEdit.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panelEdit.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            panelEdit.Dock = DockStyle.Right;
            panelEdit.Name = "panelEdit";
            panelEdit.Width = 280;
            Control[] labels = { lblLogin, lblName, lblPassword, lblMail, lblType };
            Control[] boxes = { tbLogin, tbName, tbPassword, tbMail, cbType };
            panelEdit.RowCount = labels.Length + 1;
            for (int i = 0; i < labels.Length; i++)
            {
                panelEdit.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                labels[i].Anchor = AnchorStyles.Left;
                boxes[i].Dock = DockStyle.Fill;
                panelEdit.Controls.Add(labels[i], 0, i);
                panelEdit.Controls.Add(boxes[i], 1, i);
            }
            panelEdit.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            btnNew.AutoSize = true;
            btnNew.Name = "btnNew";
            btnNew.Text = "New";
            btnSave.AutoSize = true;
            btnSave.Name = "btnSave";
            btnSave.Text = "Save";
            btnDelete.AutoSize = true;
            btnDelete.Name = "btnDelete";
            btnDelete.Text = "Delete";
            btnClose.AutoSize = true;
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.AddRange(new Control[] { btnClose, btnDelete, btnSave, btnNew });

            ClientSize = new Size(720, 360);
            Controls.Add(gridUsers);
            Controls.Add(panelEdit);
            Controls.Add(panelButtons);
            Name = "frmUserManagment";
            StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)gridUsers).EndInit();
            panelEdit.ResumeLayout(false);
            panelEdit.PerformLayout();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private void LoadUsers()
        {
            gridUsers.Rows.Clear();
            List<User> users = _controler.getAllUsers();
            if (users != null)
                foreach (User user in users)
                {
                    int row = gridUsers.Rows.Add(user.LOGIN, user.Name, user.uType, user.MailAddress);
                    gridUsers.Rows[row].Tag = user;
                }
            gridUsers.ClearSelection();
            btnNew_Click(null, null);
        }

        private void gridUsers_SelectionChanged(object sender, EventArgs e)
        {
            if (gridUsers.SelectedRows.Count == 0) return;
            _user = gridUsers.SelectedRows[0].Tag as User;
            if (_user == null) return;
            tbLogin.Text = _user.LOGIN;
            tbName.Text = _user.Name;
            tbPassword.Text = string.Empty;
            tbMail.Text = _user.MailAddress;
            cbType.SelectedItem = _user.uType;
            btnDelete.Enabled = true;
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            _user = null;
            gridUsers.ClearSelection();
            tbLogin.Text = tbName.Text = tbPassword.Text = tbMail.Text = string.Empty;
            cbType.SelectedItem = User.userType.normal;
            btnDelete.Enabled = false;
        }

        /// <summary>Adds a new user, or stores the changes of the selected one (an empty password keeps the old one).</summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (tbLogin.Text.Trim().Length == 0 || (_user == null && tbPassword.Text.Length == 0))
            {
                KryptonMessageBox.Show(this, _controler.readString(Name, "MissingData", "Enter the login and the password."), Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (_user == null)
            {
                User user = new User(tbLogin.Text.Trim(), tbPassword.Text, string.Empty, (User.userType)cbType.SelectedItem);
                user.Name = tbName.Text;
                user.MailAddress = tbMail.Text;
                if (!_controler.addUser(user))
                {
                    KryptonMessageBox.Show(this, _controler.readString(Name, "AddFailed", "The user could not be added."), Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                _user.LOGIN = tbLogin.Text.Trim();
                _user.Name = tbName.Text;
                _user.MailAddress = tbMail.Text;
                _user.uType = (User.userType)cbType.SelectedItem;
                if (tbPassword.Text.Length > 0)
                    _user.userPW = tbPassword.Text;
                _controler.updateUser(_user);
            }
            LoadUsers();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The controller asks for confirmation and checks the logged user's rights.
            if (_user != null && _controler.deleteUser(_user))
                LoadUsers();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmUserManagment_FormClosed(object sender, FormClosedEventArgs e)
        {
            _form = null;
            _controler = null;
        }
    }
}
