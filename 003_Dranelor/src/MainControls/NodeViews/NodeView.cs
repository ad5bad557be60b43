using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Model.Obiekty;

namespace Dranelor.MainControls.NodeViews
{
    /// <summary>
    /// What the node views share: the node's name and id, its contact person and one row (label,
    /// editor) per value of its type, with Save and Delete. Texts are read from the language
    /// section named after the view (e.g. "CustomerNode", "lblContactPerson").
    /// </summary>
    public abstract class NodeView : UserControl, INodeView
    {
        private class Field
        {
            public string LabelName;
            public string DefaultText;
            public itemNode.TREEFILED Key;
            public KryptonLabel Label;
            public Control Editor;
            public Action<string> RememberNewValue;
        }

        protected Controler.Controler _controler;
        protected itemNode _node;
        private readonly itemNode.NodeType _viewType;
        private readonly List<Field> _fields = new List<Field>();
        private readonly TableLayoutPanel _table;
        private readonly FlowLayoutPanel _buttons;
        private readonly KryptonLabel lblContactPerson;
        private readonly KryptonLabel lblPerson;
        private readonly KryptonButton btnContactPerson;
        private readonly KryptonButton btnSave;
        private readonly KryptonButton btnDelete;

        public event EventHandler nodeUpdated;
        public event EventHandler nodeDeleted;

        protected NodeView(itemNode node, Controler.Controler controler, itemNode.NodeType viewType)
        {
            _controler = controler;
            _node = node;
            _viewType = viewType;
            Name = GetType().Name;

            _table = new TableLayoutPanel();
            _table.Dock = DockStyle.Fill;
            _table.AutoScroll = true;
            _table.ColumnCount = 2;
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            _buttons = new FlowLayoutPanel();
            _buttons.Dock = DockStyle.Bottom;
            _buttons.AutoSize = true;
            _buttons.FlowDirection = FlowDirection.RightToLeft;

            btnSave = AddButton("btnSave", "Save");
            btnSave.Click += new EventHandler(btnSave_Click);
            btnDelete = AddButton("btnDelete", "Delete");
            btnDelete.Click += (s, e) => DeleteNode();

            Controls.Add(_table);
            Controls.Add(_buttons);

            AddField("lblName", "Name", itemNode.TREEFILED.TRE_Name);
            AddField("lblShortName", "Id", itemNode.TREEFILED.TRE_ShortName);

            lblContactPerson = new KryptonLabel();
            lblContactPerson.Name = "lblContactPerson";
            lblContactPerson.Text = "Contact person";
            lblContactPerson.Anchor = AnchorStyles.Left;
            lblPerson = new KryptonLabel();
            lblPerson.Anchor = AnchorStyles.Left;
            btnContactPerson = new KryptonButton();
            btnContactPerson.Name = "btnContactPerson";
            btnContactPerson.Text = "...";
            btnContactPerson.AutoSize = true;
            btnContactPerson.Click += new EventHandler(btnContactPerson_Click);
            FlowLayoutPanel personHolder = new FlowLayoutPanel();
            personHolder.AutoSize = true;
            personHolder.Dock = DockStyle.Fill;
            personHolder.Controls.Add(lblPerson);
            personHolder.Controls.Add(btnContactPerson);
            _table.Controls.Add(lblContactPerson);
            _table.Controls.Add(personHolder);
        }

        /// <summary>
        /// A free text value of the node.
        /// </summary>
        protected void AddField(string labelName, string defaultText, itemNode.TREEFILED key)
        {
            KryptonTextBox box = new KryptonTextBox();
            box.Dock = DockStyle.Fill;
            AddRow(new Field { LabelName = labelName, DefaultText = defaultText, Key = key, Editor = box });
        }

        /// <summary>
        /// A value picked from the stored list (or typed); a typed value missing from the list is
        /// handed to rememberNewValue when the node is saved.
        /// </summary>
        protected void AddField(string labelName, string defaultText, itemNode.TREEFILED key, string[] values, Action<string> rememberNewValue)
        {
            KryptonComboBox box = new KryptonComboBox();
            box.Dock = DockStyle.Fill;
            box.DropDownStyle = ComboBoxStyle.DropDown;
            if (values != null) box.Items.AddRange(values);
            AddRow(new Field { LabelName = labelName, DefaultText = defaultText, Key = key, Editor = box, RememberNewValue = rememberNewValue });
        }

        /// <summary>
        /// The named list of a controller's value dictionary (e.g. getSocketValues()["SocketType"]),
        /// or none.
        /// </summary>
        protected static string[] ValuesOf(Dictionary<string, string[]> values, string key)
        {
            string[] list;
            return values != null && values.TryGetValue(key, out list) ? list : null;
        }

        protected KryptonButton AddButton(string name, string defaultText)
        {
            KryptonButton button = new KryptonButton();
            button.Name = name;
            button.Text = defaultText;
            button.AutoSize = true;
            _buttons.Controls.Add(button);
            return button;
        }

        private void AddRow(Field field)
        {
            field.Label = new KryptonLabel();
            field.Label.Name = field.LabelName;
            field.Label.Text = field.DefaultText;
            field.Label.Anchor = AnchorStyles.Left;
            _table.Controls.Add(field.Label);
            _table.Controls.Add(field.Editor);
            _fields.Add(field);
        }

        public void updateView(itemNode node)
        {
            _node = node;
            if (node == null) { clearView(); return; }
            foreach (Field field in _fields)
                field.Editor.Text = node.getTextValue(field.Key);
            ContactPerson person = _controler.asociatedPerson(node);
            lblPerson.Text = person != null ? (person.Name + " " + person.Surrname).Trim() : string.Empty;
        }

        public void updateNode()
        {
            foreach (Field field in _fields)
                _node.updateValue(field.Key, field.Editor.Text, true);
        }

        public void FreeResource()
        {
            Dispose();
        }

        /// <summary>
        /// The controller asks the user to confirm; listeners hear of the node only once it is
        /// deleted.
        /// </summary>
        public void DeleteNode()
        {
            if (_node != null && _controler.DeleteNode(_node) && nodeDeleted != null)
                nodeDeleted(_node, EventArgs.Empty);
        }

        public itemNode.NodeType getViewType()
        {
            return _viewType;
        }

        public virtual void loadLang()
        {
            foreach (Field field in _fields)
                field.Label.Text = _controler.readString(Name, field.LabelName, field.DefaultText);
            lblContactPerson.Text = _controler.readString(Name, lblContactPerson.Name, lblContactPerson.Text);
            foreach (Control button in _buttons.Controls)
                button.Text = _controler.readString(Name, button.Name, button.Text);
        }

        public void clearView()
        {
            foreach (Field field in _fields)
                field.Editor.Text = string.Empty;
            lblPerson.Text = string.Empty;
        }

        /// <summary>
        /// A node needs a name and an id that no other node of its type uses.
        /// </summary>
        public bool IsNodeValuesValid()
        {
            string name = FieldText(itemNode.TREEFILED.TRE_Name);
            string shortName = FieldText(itemNode.TREEFILED.TRE_ShortName);
            return _node != null && !string.IsNullOrEmpty(name.Trim()) && _controler.ValidateNodeShortName(_node, shortName);
        }

        private string FieldText(itemNode.TREEFILED key)
        {
            foreach (Field field in _fields)
                if (field.Key == key) return field.Editor.Text;
            return string.Empty;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!IsNodeValuesValid())
            {
                KryptonMessageBox.Show(this, _controler.readString("Dialogs", "nodeValuesInvalid", "Enter a name and an id that is not used yet."), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            foreach (Field field in _fields)
            {
                ComboBox box = field.Editor as ComboBox;
                if (field.RememberNewValue != null && box != null && box.Text.Length > 0 && !box.Items.Contains(box.Text))
                {
                    field.RememberNewValue(box.Text);
                    box.Items.Add(box.Text);
                }
            }
            updateNode();
            _controler.UpdateNode(_node);
            if (nodeUpdated != null)
                nodeUpdated(_node, EventArgs.Empty);
        }

        private void btnContactPerson_Click(object sender, EventArgs e)
        {
            ContactPerson person = frmCPerson.showWindow(FindForm() as KryptonForm, _controler);
            if (person != null && _node != null)
            {
                _controler.assignPersonToNode(person, _node);
                lblPerson.Text = (person.Name + " " + person.Surrname).Trim();
            }
        }
    }
}
