using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model;
using Model.Obiekty;

namespace Dranelor.MainControls.Tests
{
    /// <summary>
    /// Details of one measured value (read only): its type, date, tester, evaluation, main limit and
    /// measurement, and every result it holds.
    /// </summary>
    public class frmTestPrototypeView : KryptonForm
    {
        private Controler.Controler _controler;

        private TableLayoutPanel tableLayoutPanel1;
        private KryptonLabel lblType;
        private KryptonLabel lblTypeValue;
        private KryptonLabel lblDate;
        private KryptonLabel lblDateValue;
        private KryptonLabel lblTester;
        private KryptonLabel lblTesterValue;
        private KryptonLabel lblEvaluation;
        private KryptonLabel lblEvaluationValue;
        private KryptonLabel lblLimit;
        private KryptonLabel lblLimitValue;
        private KryptonLabel lblMeasure;
        private KryptonLabel lblMeasureValue;
        private KryptonDataGridView gridResults;
        private KryptonDataGridViewTextBoxColumn TAB_KEY;
        private KryptonDataGridViewTextBoxColumn TAB_VALUE;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnClose;

        private frmTestPrototypeView(Controler.Controler controler, TestPrototype test)
        {
            InitializeComponent();
            _controler = controler;
            Text = _controler.readString(Name, "Title", "Measurement");
            foreach (KryptonLabel label in new KryptonLabel[] { lblType, lblDate, lblTester, lblEvaluation, lblLimit, lblMeasure })
            {
                label.Text = _controler.readString(Name, label.Name, label.Text);
            }
            TAB_KEY.HeaderText = _controler.readString(Name, "TAB_KEY", TAB_KEY.HeaderText);
            TAB_VALUE.HeaderText = _controler.readString(Name, "TAB_VALUE", TAB_VALUE.HeaderText);
            btnClose.Text = _controler.readString(Name, "btnClose", btnClose.Text);

            lblTypeValue.Text = _controler.readString("TestType", test.TestType.ToString(), test.TestType.ToString()) + " " + test.DisplayText.Replace(test.TestType.ToString(), "");
            lblDateValue.Text = test.TestDate.ToString();
            lblTesterValue.Text = test.Tester;
            lblEvaluationValue.Text = _controler.readString("Evaluate", "eval" + ((int)test.Evaluation), test.Evaluation.ToString());
            lblLimitValue.Text = ValueOperation.ParseToAwesomeValue(test.mainLimit);
            lblMeasureValue.Text = ValueOperation.ParseToAwesomeValue(test.mainMeasure);
            foreach (string key in test.Results.Keys)
            {
                gridResults.Rows.Add(key, ValueOperation.ParseToAwesomeValue(test.Results[key]));
            }
        }

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            lblType = new KryptonLabel();
            lblTypeValue = new KryptonLabel();
            lblDate = new KryptonLabel();
            lblDateValue = new KryptonLabel();
            lblTester = new KryptonLabel();
            lblTesterValue = new KryptonLabel();
            lblEvaluation = new KryptonLabel();
            lblEvaluationValue = new KryptonLabel();
            lblLimit = new KryptonLabel();
            lblLimitValue = new KryptonLabel();
            lblMeasure = new KryptonLabel();
            lblMeasureValue = new KryptonLabel();
            gridResults = new KryptonDataGridView();
            TAB_KEY = new KryptonDataGridViewTextBoxColumn();
            TAB_VALUE = new KryptonDataGridViewTextBoxColumn();
            panelButtons = new FlowLayoutPanel();
            btnClose = new KryptonButton();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridResults).BeginInit();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblType.Name = "lblType";
            lblType.Text = "Type";
            lblDate.Name = "lblDate";
            lblDate.Text = "Date";
            lblTester.Name = "lblTester";
            lblTester.Text = "Tester";
            lblEvaluation.Name = "lblEvaluation";
            lblEvaluation.Text = "Evaluation";
            lblLimit.Name = "lblLimit";
            lblLimit.Text = "Limit";
            lblMeasure.Name = "lblMeasure";
            lblMeasure.Text = "Value";

            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Dock = DockStyle.Top;
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            KryptonLabel[] names = { lblType, lblDate, lblTester, lblEvaluation, lblLimit, lblMeasure };
            KryptonLabel[] values = { lblTypeValue, lblDateValue, lblTesterValue, lblEvaluationValue, lblLimitValue, lblMeasureValue };
            tableLayoutPanel1.RowCount = names.Length;
            for (int i = 0; i < names.Length; i++)
            {
                names[i].AutoSize = true;
                values[i].AutoSize = true;
                values[i].Name = names[i].Name + "Value";
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                tableLayoutPanel1.Controls.Add(names[i], 0, i);
                tableLayoutPanel1.Controls.Add(values[i], 1, i);
            }

            TAB_KEY.HeaderText = "Result";
            TAB_KEY.Name = "TAB_KEY";
            TAB_VALUE.HeaderText = "Value";
            TAB_VALUE.Name = "TAB_VALUE";
            gridResults.AllowUserToAddRows = false;
            gridResults.AllowUserToDeleteRows = false;
            gridResults.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridResults.Columns.AddRange(new DataGridViewColumn[] { TAB_KEY, TAB_VALUE });
            gridResults.Dock = DockStyle.Fill;
            gridResults.Name = "gridResults";
            gridResults.ReadOnly = true;
            gridResults.RowHeadersVisible = false;
            gridResults.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            btnClose.AutoSize = true;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.Add(btnClose);

            CancelButton = btnClose;
            ClientSize = new Size(420, 420);
            Controls.Add(gridResults);
            Controls.Add(panelButtons);
            Controls.Add(tableLayoutPanel1);
            MinimizeBox = false;
            Name = "frmTestPrototypeView";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)gridResults).EndInit();
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        public static void showForm(Controler.Controler controler, KryptonForm owner, TestPrototype test)
        {
            frmTestPrototypeView form = new frmTestPrototypeView(controler, test);
            form.ShowDialog(owner);
            form.Dispose();
        }
    }
}
