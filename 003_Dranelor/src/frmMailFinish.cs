using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model.Obiekty;

namespace Dranelor
{
    /// <summary>
    /// The nodes the auto mailer reported (a click on the main window's status label): short name,
    /// name, type and place in the tree of each.
    /// </summary>
    public class frmMailFinish : KryptonForm
    {
        private Controler.Controler _controler;

        private KryptonDataGridView gridNodes;
        private KryptonDataGridViewTextBoxColumn TAB_SHORTNAME;
        private KryptonDataGridViewTextBoxColumn TAB_NAME;
        private KryptonDataGridViewTextBoxColumn TAB_TYPE;
        private KryptonDataGridViewTextBoxColumn TAB_PATH;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnClose;

        public static void showForm(List<itemNode> list, Controler.Controler controler)
        {
            frmMailFinish form = new frmMailFinish(controler, list);
            form.Show();
        }

        private frmMailFinish(Controler.Controler controler, List<itemNode> list)
        {
            InitializeComponent();
            _controler = controler;
            Text = _controler.readString(Name, "Title", "Auto mailer");
            btnClose.Text = _controler.readString(Name, btnClose.Name, btnClose.Text);
            foreach (DataGridViewColumn column in new DataGridViewColumn[] { TAB_SHORTNAME, TAB_NAME, TAB_TYPE, TAB_PATH })
                column.HeaderText = _controler.readString(Name, column.Name, column.HeaderText);

            foreach (itemNode node in list)
            {
                gridNodes.Rows.Add(node.ShortName, node.Name,
                    _controler.readString("DefaultValues", node.type.ToString(), node.type.ToString()),
                    _controler.GenerateNodePath(node));
            }

            btnClose.Click += new EventHandler(btnClose_Click);
        }

        private void InitializeComponent()
        {
            gridNodes = new KryptonDataGridView();
            TAB_SHORTNAME = new KryptonDataGridViewTextBoxColumn();
            TAB_NAME = new KryptonDataGridViewTextBoxColumn();
            TAB_TYPE = new KryptonDataGridViewTextBoxColumn();
            TAB_PATH = new KryptonDataGridViewTextBoxColumn();
            panelButtons = new FlowLayoutPanel();
            btnClose = new KryptonButton();
            ((System.ComponentModel.ISupportInitialize)gridNodes).BeginInit();
            panelButtons.SuspendLayout();
            SuspendLayout();

            TAB_SHORTNAME.HeaderText = "Short name";
            TAB_SHORTNAME.Name = "TAB_SHORTNAME";
            TAB_NAME.HeaderText = "Name";
            TAB_NAME.Name = "TAB_NAME";
            TAB_TYPE.HeaderText = "Type";
            TAB_TYPE.Name = "TAB_TYPE";
            TAB_PATH.HeaderText = "Localisation";
            TAB_PATH.Name = "TAB_PATH";
            gridNodes.AllowUserToAddRows = false;
            gridNodes.AllowUserToDeleteRows = false;
            gridNodes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridNodes.Columns.AddRange(new DataGridViewColumn[] { TAB_SHORTNAME, TAB_NAME, TAB_TYPE, TAB_PATH });
            gridNodes.Dock = DockStyle.Fill;
            gridNodes.Name = "gridNodes";
            gridNodes.ReadOnly = true;
            gridNodes.RowHeadersVisible = false;
            gridNodes.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            btnClose.AutoSize = true;
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.Add(btnClose);

            ClientSize = new Size(600, 350);
            Controls.Add(gridNodes);
            Controls.Add(panelButtons);
            Name = "frmMailFinish";
            StartPosition = FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)gridNodes).EndInit();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
