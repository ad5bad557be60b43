using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using DranelorFetcher.Structures.SecuLife_SR;

namespace Dranelor.ImportView.SequenceView
{
    /// <summary>
    /// One test of a configurable sequence: its name, an entry box per field of the test (with the
    /// meter's options for the field) and an Add button. Add asks the owner to validate every value
    /// and, when all are valid, raises RequestAdd so the owner appends the test to the sequence.
    /// </summary>
    public class SequenceItem : UserControl
    {
        public delegate List<SeculifeSR.OptionItem> RequestFieldOptions(string test, string field);
        public delegate bool ValidateFieldValue(string test, string field, string value);

        public event EventHandler RequestAdd;
        public ValidateFieldValue RequestValidate;

        private readonly string _test;
        private readonly RequestFieldOptions _requestOptions;
        private readonly Dictionary<string, KryptonComboBox> _fields = new Dictionary<string, KryptonComboBox>();
        private readonly Dictionary<string, KryptonLabel> _labels = new Dictionary<string, KryptonLabel>();
        private FlowLayoutPanel panel;
        private KryptonLabel lblTest;
        private KryptonButton btnAdd;

        public SequenceItem(string test, List<string> fields, RequestFieldOptions requestOptions)
        {
            _test = test;
            _requestOptions = requestOptions;
            InitializeComponent();
            lblTest.Text = test;
            foreach (string field in fields)
            {
                KryptonLabel label = new KryptonLabel();
                label.Text = field;
                label.Margin = new Padding(8, 6, 0, 0);
                KryptonComboBox box = new KryptonComboBox();
                box.Name = field;
                box.Width = 90;
                box.DropDown += new EventHandler(box_DropDown);
                _labels.Add(field, label);
                _fields.Add(field, box);
                panel.Controls.Add(label);
                panel.Controls.Add(box);
            }
            panel.Controls.Add(btnAdd);
        }

        private void InitializeComponent()
        {
            panel = new FlowLayoutPanel();
            lblTest = new KryptonLabel();
            btnAdd = new KryptonButton();
            panel.SuspendLayout();
            SuspendLayout();

            lblTest.Font = new Font(Font, FontStyle.Bold);
            lblTest.MinimumSize = new Size(50, 0);
            lblTest.Margin = new Padding(3, 6, 3, 0);
            lblTest.Name = "lblTest";

            btnAdd.AutoSize = true;
            btnAdd.Name = "btnAdd";
            btnAdd.Text = "Add";
            btnAdd.Click += new EventHandler(btnAdd_Click);

            panel.AutoSize = true;
            panel.Dock = DockStyle.Fill;
            panel.Name = "panel";
            panel.WrapContents = true;
            panel.Controls.Add(lblTest);

            AutoSize = true;
            Controls.Add(panel);
            Name = "SequenceItem";
            panel.ResumeLayout(false);
            panel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        public void LoadLang(Controler.Controler controler)
        {
            btnAdd.Text = controler.readString("SequenceItem", "btnAdd", btnAdd.Text);
            foreach (KeyValuePair<string, KryptonLabel> label in _labels)
                label.Value.Text = controler.readString("SequenceItem", label.Key, label.Key);
        }

        /// <summary>The test this item adds (its AvailableTests name).</summary>
        public string Type()
        {
            return _test;
        }

        /// <summary>Field name -> entered value.</summary>
        public Dictionary<string, string> GetValues()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (KeyValuePair<string, KryptonComboBox> field in _fields)
                values.Add(field.Key, field.Value.Text);
            return values;
        }

        /// <summary>Puts the given values (field name -> value) into the boxes of those fields.</summary>
        public void RefreshSettings(Dictionary<string, string> values)
        {
            foreach (KeyValuePair<string, string> value in values)
                if (_fields.ContainsKey(value.Key))
                    _fields[value.Key].Text = value.Value;
        }

        /// <summary>The options of a field are asked for the first time its list opens.</summary>
        private void box_DropDown(object sender, EventArgs e)
        {
            KryptonComboBox box = (KryptonComboBox)sender;
            if (box.Items.Count == 0 && _requestOptions != null)
            {
                List<SeculifeSR.OptionItem> options = _requestOptions(_test, box.Name);
                if (options != null)
                    foreach (SeculifeSR.OptionItem option in options)
                        box.Items.Add(option);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            bool valid = true;
            foreach (KeyValuePair<string, KryptonComboBox> field in _fields)
            {
                bool ok = RequestValidate == null || RequestValidate(_test, field.Key, field.Value.Text);
                field.Value.BackColor = ok ? SystemColors.Window : Color.MistyRose;
                valid &= ok;
            }
            if (valid && RequestAdd != null)
                RequestAdd(this, EventArgs.Empty);
        }
    }
}
