using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model.Obiekty;

namespace Dranelor.MainControls
{
    /// <summary>
    /// New customer: asks for the customer's name and short name and adds the customer through the
    /// controller, which makes it the current customer.
    /// </summary>
    public class frmAddCustomer : KryptonForm
    {
        private Controler.Controler _controler;

        private TableLayoutPanel tableLayoutPanel1;
        private KryptonLabel lblName;
        private KryptonTextBox tbName;
        private KryptonLabel lblShortName;
        private KryptonTextBox tbShortName;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnOk;
        private KryptonButton btnCancel;

        private frmAddCustomer(Controler.Controler controler)
        {
            InitializeComponent();
            _controler = controler;
            Text = _controler.readString(Name, "Title", "New customer");
            lblName.Text = _controler.readString(Name, "lblName", lblName.Text);
            lblShortName.Text = _controler.readString(Name, "lblShortName", lblShortName.Text);
            btnOk.Text = _controler.readString(Name, "btnOk", btnOk.Text);
            btnCancel.Text = _controler.readString(Name, "btnCancel", btnCancel.Text);
            btnOk.Click += new EventHandler(btnOk_Click);
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            lblName = new KryptonLabel();
            tbName = new KryptonTextBox();
            lblShortName = new KryptonLabel();
            tbShortName = new KryptonTextBox();
            panelButtons = new FlowLayoutPanel();
            btnOk = new KryptonButton();
            btnCancel = new KryptonButton();
            tableLayoutPanel1.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblName.Anchor = AnchorStyles.Left;
            lblName.Name = "lblName";
            lblName.Text = "Name";
            tbName.Dock = DockStyle.Fill;
            tbName.Name = "tbName";
            lblShortName.Anchor = AnchorStyles.Left;
            lblShortName.Name = "lblShortName";
            lblShortName.Text = "Short name";
            tbShortName.Dock = DockStyle.Fill;
            tbShortName.Name = "tbShortName";

            btnOk.AutoSize = true;
            btnOk.Name = "btnOk";
            btnOk.Text = "OK";
            btnCancel.AutoSize = true;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Fill;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.AddRange(new Control[] { btnCancel, btnOk });

            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tableLayoutPanel1.Controls.Add(lblName, 0, 0);
            tableLayoutPanel1.Controls.Add(tbName, 1, 0);
            tableLayoutPanel1.Controls.Add(lblShortName, 0, 1);
            tableLayoutPanel1.Controls.Add(tbShortName, 1, 1);
            tableLayoutPanel1.Controls.Add(panelButtons, 0, 2);
            tableLayoutPanel1.SetColumnSpan(panelButtons, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(380, 110);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAddCustomer";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
        }

        public static void showWindow(Form owner, Controler.Controler controler)
        {
            frmAddCustomer form = new frmAddCustomer(controler);
            form.ShowDialog(owner);
            form.Dispose();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (tbName.Text.Trim().Length == 0)
            {
                KryptonMessageBox.Show(this, _controler.readString(Name, "NoName", "Enter the customer's name."), Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add(itemNode.TREEFILED.TRE_ParentID.ToString(), -1L);
            values.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Customer);
            values.Add(itemNode.TREEFILED.TRE_Name.ToString(), tbName.Text.Trim());
            values.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), tbShortName.Text.Trim());
            values.Add(itemNode.TREEFILED.TRE_State.ToString(), (int)itemNode.State.Normal);
            itemNode customer = new itemNode(values);

            Cursor = Cursors.WaitCursor;
            _controler.AddNewCustomer(customer);
            Cursor = Cursors.Default;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
