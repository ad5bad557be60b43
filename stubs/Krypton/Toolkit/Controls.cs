// Stands in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): its controls, each the WinForms
// control it behaves like, with the Krypton members the program uses (Values, StateCommon, Panel, ...).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>Values.Text / Values.Image of a control: its own Text and Image.</summary>
    public class ContentValues
    {
        private readonly Control _owner;
        internal ContentValues(Control owner) { _owner = owner; }
        public string Text { get { return _owner.Text; } set { _owner.Text = value; } }
        public Image Image
        {
            get { return (_owner as ButtonBase)?.Image ?? (_owner as Label)?.Image; }
            set
            {
                if (_owner is ButtonBase b) b.Image = value;
                else if (_owner is Label l) l.Image = value;
            }
        }
    }

    /// <summary>Values.Heading of a group box: its Text.</summary>
    public class GroupBoxValues
    {
        private readonly Control _owner;
        internal GroupBoxValues(Control owner) { _owner = owner; }
        public string Heading { get { return _owner.Text; } set { _owner.Text = value; } }
    }

    public class KryptonForm : Form
    {
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            Values = new ContentValues(this);
            StateCommon = new PaletteStyle(ApplyStyle);
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        public ContentValues Values { get; }
        public PaletteStyle StateCommon { get; }
        public KryptonContextMenu KryptonContextMenu { get; set; }

        private void ApplyStyle()
        {
            PaletteContentText t = StateCommon.Content.ShortText;
            if (!t.Color1.IsEmpty) ForeColor = t.Color1;
            if (t.Font != null) Font = t.Font;
            PaletteContentImage i = StateCommon.Content.Image;
            ImageAlign = StyleHelper.Align(i.ImageH, i.ImageV, ImageAlign);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            if (mevent.Button == MouseButtons.Right && KryptonContextMenu != null)
                KryptonContextMenu.Show(this, PointToScreen(mevent.Location));
        }
    }

    /// <summary>A button whose click drops down its context menu.</summary>
    public class KryptonDropButton : KryptonButton
    {
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            KryptonContextMenu?.Show(this, PointToScreen(new Point(0, Height)));
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (mevent.Button != MouseButtons.Right) base.OnMouseUp(mevent);
        }
    }

    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            AutoSize = true;
            Values = new ContentValues(this);
            StateCommon = new PaletteStyle(ApplyStyle);
        }

        public ContentValues Values { get; }
        public PaletteStyle StateCommon { get; }
        public LabelStyle LabelStyle { get; set; }

        private void ApplyStyle()
        {
            PaletteContentText t = StateCommon.ShortText;
            if (!t.Color1.IsEmpty) ForeColor = t.Color1;
            if (t.Font != null && !ReferenceEquals(t.Font, Font)) Font = t.Font;
            TextAlign = StyleHelper.Align(t.TextH, t.TextV, TextAlign);
            AutoEllipsis = t.Trim == PaletteTextTrim.EllipsisCharacter || t.Trim == PaletteTextTrim.EllipsisWord || t.Trim == PaletteTextTrim.EllipsisPath;
        }
    }

    public class KryptonWrapLabel : Label
    {
        public KryptonWrapLabel() { AutoSize = true; }
    }

    public class KryptonCheckBox : CheckBox
    {
        public KryptonCheckBox()
        {
            AutoSize = true;
            Values = new ContentValues(this);
            StateCommon = new PaletteStyle(ApplyStyle);
        }

        public ContentValues Values { get; }
        public PaletteStyle StateCommon { get; }
        public LabelStyle LabelStyle { get; set; }

        private void ApplyStyle()
        {
            PaletteContentText t = StateCommon.ShortText;
            if (!t.Color1.IsEmpty) ForeColor = t.Color1;
            if (t.Font != null) Font = t.Font;
        }
    }

    public class KryptonRadioButton : RadioButton
    {
        public KryptonRadioButton()
        {
            AutoSize = true;
            Values = new ContentValues(this);
            StateCommon = new PaletteStyle(ApplyStyle);
        }

        public ContentValues Values { get; }
        public PaletteStyle StateCommon { get; }
        public LabelStyle LabelStyle { get; set; }

        private void ApplyStyle()
        {
            PaletteContentText t = StateCommon.ShortText;
            if (!t.Color1.IsEmpty) ForeColor = t.Color1;
            if (t.Font != null) Font = t.Font;
        }
    }

    public class KryptonTextBox : TextBox
    {
        public TextBox TextBox { get { return this; } }
    }

    public class KryptonComboBox : ComboBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class KryptonListBox : ListBox
    {
    }

    public class KryptonMonthCalendar : MonthCalendar
    {
    }

    /// <summary>The inner panel of a group, group box or header group.</summary>
    public class KryptonGroupPanel : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class KryptonGroup : Panel, ISupportInitialize
    {
        public KryptonGroup()
        {
            StateCommon = new PaletteStyle(ApplyStyle);
            Panel = new KryptonGroupPanel { Dock = DockStyle.Fill };
            Controls.Add(Panel);
        }

        public KryptonGroupPanel Panel { get; }
        public PaletteStyle StateCommon { get; }

        private void ApplyStyle()
        {
            if (!StateCommon.Back.Color1.IsEmpty) Panel.BackColor = StateCommon.Back.Color1;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class KryptonGroupBox : GroupBox, ISupportInitialize
    {
        public KryptonGroupBox()
        {
            Values = new GroupBoxValues(this);
            StateCommon = new PaletteStyle(ApplyStyle);
            StateNormal = new PaletteStyle(ApplyStyle);
            Panel = new KryptonGroupPanel { Dock = DockStyle.Fill };
            Controls.Add(Panel);
        }

        public KryptonGroupPanel Panel { get; }
        public GroupBoxValues Values { get; }
        public PaletteStyle StateCommon { get; }
        public PaletteStyle StateNormal { get; }

        private void ApplyStyle()
        {
            if (StateNormal != null && !StateNormal.Back.Color1.IsEmpty) BackColor = StateNormal.Back.Color1;
            else if (!StateCommon.Back.Color1.IsEmpty) BackColor = StateCommon.Back.Color1;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A button shown in the header of a KryptonHeaderGroup.</summary>
    public class ButtonSpecHeaderGroup : Component
    {
        internal readonly ToolStripButton Item = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };

        public ButtonSpecHeaderGroup() { Item.Click += (s, e) => Click?.Invoke(this, e); }

        public string Text { get { return Item.Text; } set { Item.Text = value; } }
        public Image Image { get { return Item.Image; } set { Item.Image = value; } }
        public HeaderLocation HeaderLocation { get; set; }
        public event EventHandler Click;
    }

    /// <summary>A panel with a header line that shows its button specs.</summary>
    public class KryptonHeaderGroup : Panel, ISupportInitialize
    {
        private readonly ToolStrip _header = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };

        public KryptonHeaderGroup()
        {
            Panel = new KryptonGroupPanel { Dock = DockStyle.Fill };
            Controls.Add(Panel);
            Controls.Add(_header);
            ButtonSpecs = new KryptonCollection<ButtonSpecHeaderGroup> { Changed = RebuildHeader };
            RebuildHeader();
        }

        public KryptonGroupPanel Panel { get; }
        public KryptonCollection<ButtonSpecHeaderGroup> ButtonSpecs { get; }

        private void RebuildHeader()
        {
            _header.Items.Clear();
            foreach (ButtonSpecHeaderGroup spec in ButtonSpecs)
                _header.Items.Add(spec.Item);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>Panel1/Panel2 of a KryptonSplitContainer: a panel filling the split side.</summary>
    public class KryptonSplitterPanel : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class KryptonSplitContainer : SplitContainer
    {
        public KryptonSplitContainer()
        {
            Panel1 = new KryptonSplitterPanel { Dock = DockStyle.Fill };
            Panel2 = new KryptonSplitterPanel { Dock = DockStyle.Fill };
            base.Panel1.Controls.Add(Panel1);
            base.Panel2.Controls.Add(Panel2);
        }

        public new KryptonSplitterPanel Panel1 { get; }
        public new KryptonSplitterPanel Panel2 { get; }
    }

    public class KryptonDataGridView : DataGridView
    {
    }

    public class KryptonDataGridViewTextBoxColumn : DataGridViewTextBoxColumn
    {
    }

    public class KryptonDataGridViewButtonColumn : DataGridViewButtonColumn
    {
    }

    public class KryptonDataGridViewCheckBoxColumn : DataGridViewCheckBoxColumn
    {
    }

    /// <summary>A column of date values, edited as text.</summary>
    public class KryptonDataGridViewDateTimePickerColumn : DataGridViewColumn
    {
        public KryptonDataGridViewDateTimePickerColumn() : base(new DataGridViewTextBoxCell()) { ValueType = typeof(DateTime); }
    }

    /// <summary>Krypton's message box: the WinForms message box.</summary>
    public static class KryptonMessageBox
    {
        public static DialogResult Show(string text) { return MessageBox.Show(text); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(text, caption, buttons, icon, defaultButton); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(owner, text, caption, buttons); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
    }
}
