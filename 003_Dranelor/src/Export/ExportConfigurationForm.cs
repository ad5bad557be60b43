using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model.ExportToCVS;
using Model.Obiekty;

namespace Dranelor.Export
{
    /// <summary>
    /// Choice of what the XLS export of the current node holds (the XlsExporterSettings tables)
    /// and, optionally, the date range of its tests; given tests are exported instead of the
    /// node's own. The controller runs the export and opens the file when it is written.
    /// </summary>
    public class ExportConfigurationForm : KryptonForm
    {
        private readonly Controler.Controler _controler;
        private readonly List<Test> _tests;

        private TableLayoutPanel layout;
        private FlowLayoutPanel tablesHolder;
        private KryptonCheckBox cbUseDate;
        private DateTimePicker dtFrom;
        private DateTimePicker dtTo;
        private KryptonButton btnExport;
        private KryptonButton btnCancel;

        public ExportConfigurationForm(Controler.Controler controler)
            : this(null, controler)
        {
        }

        public ExportConfigurationForm(List<Test> tests, Controler.Controler controler)
        {
            _controler = controler;
            _tests = tests;
            InitializeComponent();
            _controler.LoadLang(Controls, true, Name);
        }

        private void InitializeComponent()
        {
            layout = new TableLayoutPanel();
            tablesHolder = new FlowLayoutPanel();
            cbUseDate = new KryptonCheckBox();
            dtFrom = new DateTimePicker();
            dtTo = new DateTimePicker();
            btnExport = new KryptonButton();
            btnCancel = new KryptonButton();

            layout.Dock = DockStyle.Fill;
            layout.ColumnCount = 2;
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));

            tablesHolder.FlowDirection = FlowDirection.TopDown;
            tablesHolder.AutoSize = true;
            tablesHolder.Dock = DockStyle.Fill;
            foreach (XlsExporterSettings.Tables table in Enum.GetValues(typeof(XlsExporterSettings.Tables)))
            {
                KryptonCheckBox cb = new KryptonCheckBox();
                cb.Name = "cb" + table;
                cb.Text = table.ToString();
                cb.Tag = table;
                cb.Checked = true;
                cb.AutoSize = true;
                tablesHolder.Controls.Add(cb);
            }

            cbUseDate.Name = "cbUseDate";
            cbUseDate.Text = "Tests between";
            cbUseDate.AutoSize = true;
            cbUseDate.Enabled = _tests == null;
            cbUseDate.CheckedChanged += (s, e) => dtFrom.Enabled = dtTo.Enabled = cbUseDate.Checked;
            dtFrom.Value = DateTime.Today.AddYears(-1);
            dtTo.Value = DateTime.Today;
            dtFrom.Enabled = dtTo.Enabled = false;

            btnExport.Name = "btnExport";
            btnExport.Text = "Export";
            btnExport.AutoSize = true;
            btnExport.Click += new EventHandler(btnExport_Click);
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.AutoSize = true;
            btnCancel.DialogResult = DialogResult.Cancel;

            layout.Controls.Add(tablesHolder, 0, 0);
            layout.SetColumnSpan(tablesHolder, 2);
            layout.Controls.Add(cbUseDate, 0, 1);
            layout.SetColumnSpan(cbUseDate, 2);
            layout.Controls.Add(dtFrom, 0, 2);
            layout.Controls.Add(dtTo, 1, 2);
            layout.Controls.Add(btnExport, 0, 3);
            layout.Controls.Add(btnCancel, 1, 3);

            Name = "ExportConfigurationForm";
            Text = "Export";
            ClientSize = new Size(360, 300);
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = btnCancel;
            Controls.Add(layout);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (_controler.CurrentNode == null) return;
            string path;
            using (SaveFileDialog svf = new SaveFileDialog())
            {
                svf.Filter = "XLS Files |*.xls";
                if (svf.ShowDialog(this) != DialogResult.OK) return;
                path = svf.FileName;
            }
            XlsExporterSettings settings = new XlsExporterSettings(_controler.DataSource, _controler.CurrentNode, path);
            foreach (Control c in tablesHolder.Controls)
                if (((CheckBox)c).Checked)
                    settings.ToExport.Add((XlsExporterSettings.Tables)c.Tag);
            settings.UseDateInTest = cbUseDate.Checked;
            settings.DateFrom = dtFrom.Value.Date;
            settings.DateTo = dtTo.Value.Date.AddDays(1).AddSeconds(-1);
            if (_tests != null)
                settings.TestList = new List<Test>(_tests);
            _controler.ExportSelectedNode(settings);
            DialogResult = DialogResult.OK;
        }
    }
}
