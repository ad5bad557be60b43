using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model.DostawcyDanych;

namespace Dranelor
{
    /// <summary>
    /// First start (the controller's firstStart): where the PrivaRen engine is reached — on this
    /// computer over its named pipe, or a server over http at an address — and, for the engine on
    /// this computer, whether it keeps its data in a local database file (SQLite) or in SQL Server.
    /// The choice is written to BritelinSettings; the controller then goes on with it.
    /// </summary>
    public class frmConfigWizard : KryptonForm
    {
        private Controler.Controler _controler;

        private KryptonLabel lblInfo;
        private KryptonGroupBox groupEngine;
        private TableLayoutPanel tableEngine;
        private KryptonRadioButton rbLocalEngine;
        private KryptonRadioButton rbHttpEngine;
        private KryptonTextBox tbEngineUrl;
        private KryptonGroupBox groupDatabase;
        private FlowLayoutPanel panelDatabase;
        private KryptonRadioButton rbSqlite;
        private KryptonRadioButton rbSqlServer;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnOk;
        private KryptonButton btnCancel;

        public static void showForm(Form owner, Controler.Controler controler)
        {
            using (frmConfigWizard form = new frmConfigWizard(controler))
            {
                form.ShowDialog(owner);
            }
        }

        private frmConfigWizard(Controler.Controler controler)
        {
            InitializeComponent();
            _controler = controler;
            Text = _controler.readString(Name, "Title", "First start");
            foreach (Control control in new Control[] { lblInfo, rbLocalEngine, rbHttpEngine, rbSqlite, rbSqlServer, btnOk, btnCancel })
                control.Text = _controler.readString(Name, control.Name, control.Text);
            groupEngine.Values.Heading = _controler.readString(Name, "groupEngine", groupEngine.Values.Heading);
            groupDatabase.Values.Heading = _controler.readString(Name, "groupDatabase", groupDatabase.Values.Heading);

            rbHttpEngine.Checked = BritelinSettings.Default.UseHttpBinding;
            rbLocalEngine.Checked = !rbHttpEngine.Checked;
            if (rbHttpEngine.Checked)
                tbEngineUrl.Text = BritelinSettings.Default.EngineURL;
            rbSqlite.Checked = true;
            rbHttpEngine_CheckedChanged(null, EventArgs.Empty);

            rbHttpEngine.CheckedChanged += new EventHandler(rbHttpEngine_CheckedChanged);
            btnOk.Click += new EventHandler(btnOk_Click);
        }

        private void InitializeComponent()
        {
            lblInfo = new KryptonLabel();
            groupEngine = new KryptonGroupBox();
            tableEngine = new TableLayoutPanel();
            rbLocalEngine = new KryptonRadioButton();
            rbHttpEngine = new KryptonRadioButton();
            tbEngineUrl = new KryptonTextBox();
            groupDatabase = new KryptonGroupBox();
            panelDatabase = new FlowLayoutPanel();
            rbSqlite = new KryptonRadioButton();
            rbSqlServer = new KryptonRadioButton();
            panelButtons = new FlowLayoutPanel();
            btnOk = new KryptonButton();
            btnCancel = new KryptonButton();
            tableEngine.SuspendLayout();
            panelDatabase.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblInfo.AutoSize = false;
            lblInfo.Dock = DockStyle.Top;
            lblInfo.Height = 40;
            lblInfo.Name = "lblInfo";
            lblInfo.Text = "Choose the PrivaRen engine the program works with.";
            lblInfo.TextAlign = ContentAlignment.MiddleLeft;

            rbLocalEngine.Name = "rbLocalEngine";
            rbLocalEngine.Text = "PrivaRen on this computer";
            rbHttpEngine.Name = "rbHttpEngine";
            rbHttpEngine.Text = "PrivaRen server (http), address:";
            tbEngineUrl.Dock = DockStyle.Fill;
            tbEngineUrl.Name = "tbEngineUrl";
            tableEngine.ColumnCount = 2;
            tableEngine.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tableEngine.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableEngine.Controls.Add(rbLocalEngine, 0, 0);
            tableEngine.Controls.Add(rbHttpEngine, 0, 1);
            tableEngine.Controls.Add(tbEngineUrl, 1, 1);
            tableEngine.Dock = DockStyle.Fill;
            tableEngine.Name = "tableEngine";
            tableEngine.RowCount = 2;
            groupEngine.Dock = DockStyle.Top;
            groupEngine.Height = 90;
            groupEngine.Name = "groupEngine";
            groupEngine.Values.Heading = "Engine";
            groupEngine.Panel.Controls.Add(tableEngine);

            rbSqlite.Name = "rbSqlite";
            rbSqlite.Text = "Local database file (SQLite)";
            rbSqlServer.Name = "rbSqlServer";
            rbSqlServer.Text = "SQL Server on this computer";
            panelDatabase.Dock = DockStyle.Fill;
            panelDatabase.FlowDirection = FlowDirection.TopDown;
            panelDatabase.Name = "panelDatabase";
            panelDatabase.Controls.AddRange(new Control[] { rbSqlite, rbSqlServer });
            groupDatabase.Dock = DockStyle.Top;
            groupDatabase.Height = 80;
            groupDatabase.Name = "groupDatabase";
            groupDatabase.Values.Heading = "Database of the engine on this computer";
            groupDatabase.Panel.Controls.Add(panelDatabase);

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

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(480, 260);
            Controls.Add(panelButtons);
            Controls.Add(groupDatabase);
            Controls.Add(groupEngine);
            Controls.Add(lblInfo);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmConfigWizard";
            StartPosition = FormStartPosition.CenterScreen;
            tableEngine.ResumeLayout(false);
            tableEngine.PerformLayout();
            panelDatabase.ResumeLayout(false);
            panelDatabase.PerformLayout();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private void rbHttpEngine_CheckedChanged(object sender, EventArgs e)
        {
            tbEngineUrl.Enabled = rbHttpEngine.Checked;
            groupDatabase.Enabled = !rbHttpEngine.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string url = tbEngineUrl.Text.Trim();
            if (rbHttpEngine.Checked && !Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                KryptonMessageBox.Show(this, _controler.readString(Name, "WrongUrl", "Enter the address of the PrivaRen server."), Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The engine on this computer is reached at the default address (its named pipe).
            BritelinSettings.Default.EngineURL = rbHttpEngine.Checked ? url : (string)BritelinSettings.Default.Properties["EngineURL"].DefaultValue;
            BritelinSettings.Default.UseHttpBinding = rbHttpEngine.Checked;
            BritelinSettings.Default.Save();
            // Read by PrivaRenHandler.prepareStructure, which the controller runs next for the
            // engine on this computer: true makes the local database file, false looks for SQL Server.
            PrivaRenHandler.statusDB = rbSqlite.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
