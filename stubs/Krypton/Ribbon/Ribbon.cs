// Stands in for the Krypton toolkit (ComponentFactory.Krypton.Ribbon): the ribbon is shown as an
// application menu (MenuStrip) above a TabControl with one ToolStrip per tab; groups are runs of
// tool strip items split by separators, so the buttons' Click handlers fire as on the real ribbon.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Ribbon
{
    public enum GroupButtonType { Push, Check, DropDown, Split }

    /// <summary>The application button: a menu at the ribbon's top left.</summary>
    public class RibbonAppButton
    {
        private readonly Action _changed;
        private string _text = "File";
        private bool _visible = true;

        internal RibbonAppButton(Action changed)
        {
            _changed = changed;
            AppButtonMenuItems.Changed = changed;
        }

        public Color AppButtonBaseColorDark { get; set; }
        public Color AppButtonBaseColorLight { get; set; }
        public bool AppButtonShowRecentDocs { get; set; } = true;
        public KryptonContextMenuCollection AppButtonMenuItems { get; } = new KryptonContextMenuCollection();
        public string AppButtonText { get { return _text; } set { _text = value; _changed(); } }
        public bool AppButtonVisible { get { return _visible; } set { _visible = value; _changed(); } }
    }

    public class KryptonRibbon : Control, ISupportInitialize
    {
        private const int TabsHeight = 118, MenuHeight = 24;
        private readonly MenuStrip _appMenu = new MenuStrip { Dock = DockStyle.Top };
        private readonly ToolStripMenuItem _appItem = new ToolStripMenuItem();
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };
        private KryptonRibbonTab _selected;
        private bool _building;

        public KryptonRibbon()
        {
            _appMenu.Items.Add(_appItem);
            _appItem.DropDownOpening += (s, e) => UpdateAppButton();
            Controls.Add(_tabs);
            Controls.Add(_appMenu);
            RibbonAppButton = new RibbonAppButton(UpdateAppButton);
            RibbonTabs = new KryptonCollection<KryptonRibbonTab> { Attached = t => t.Ribbon = this, Changed = RebuildTabs };
            _tabs.SelectedIndexChanged += (s, e) =>
            {
                if (_building) return;
                _selected = _tabs.SelectedTab?.Tag as KryptonRibbonTab;
            };
            Dock = DockStyle.Top;
            UpdateAppButton();
        }

        internal bool Initializing { get; private set; }

        public bool AllowMinimizedChange { get; set; } = true;
        public bool InDesignHelperMode { get; set; }
        public bool ShowMinimizeButton { get; set; } = true;
        public string SelectedContext { get; set; }
        public RibbonAppButton RibbonAppButton { get; }
        public KryptonCollection<KryptonRibbonTab> RibbonTabs { get; }

        public KryptonRibbonTab SelectedTab
        {
            get { return _selected; }
            set
            {
                _selected = value;
                if (value != null && _tabs.TabPages.Contains(value.Page))
                    _tabs.SelectedTab = value.Page;
            }
        }

        private int RibbonHeight { get { return TabsHeight + (RibbonAppButton != null && RibbonAppButton.AppButtonVisible ? MenuHeight : 0); } }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, RibbonHeight, specified);
        }

        private void UpdateAppButton()
        {
            if (RibbonAppButton == null) return;
            _appItem.Text = RibbonAppButton.AppButtonText;
            _appMenu.Visible = RibbonAppButton.AppButtonVisible;
            _appItem.DropDownItems.Clear();
            RibbonAppButton.AppButtonMenuItems.Build(_appItem.DropDownItems);
            Height = RibbonHeight;
        }

        internal void RebuildTabs()
        {
            if (Initializing) return;
            _building = true;
            try
            {
                KryptonRibbonTab keep = _selected;
                _tabs.TabPages.Clear();
                foreach (KryptonRibbonTab tab in RibbonTabs)
                {
                    if (!tab.Visible) continue;
                    tab.Rebuild();
                    _tabs.TabPages.Add(tab.Page);
                }
                if (keep != null && _tabs.TabPages.Contains(keep.Page))
                    _tabs.SelectedTab = keep.Page;
                _selected = _tabs.SelectedTab?.Tag as KryptonRibbonTab;
            }
            finally { _building = false; }
        }

        void ISupportInitialize.BeginInit() { Initializing = true; }

        void ISupportInitialize.EndInit()
        {
            Initializing = false;
            RebuildTabs();
        }
    }

    public class KryptonRibbonTab : Component
    {
        internal readonly TabPage Page = new TabPage("Tab");
        private readonly ToolStrip _strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, AutoSize = false };
        private bool _visible = true;

        public KryptonRibbonTab()
        {
            Page.Tag = this;
            Page.Controls.Add(_strip);
            Groups = new KryptonCollection<KryptonRibbonGroup> { Attached = g => g.Tab = this, Changed = Rebuild };
        }

        internal KryptonRibbon Ribbon { get; set; }

        public string Text { get { return Page.Text; } set { Page.Text = value; } }
        public object Tag { get; set; }
        public KryptonCollection<KryptonRibbonGroup> Groups { get; }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Ribbon?.RebuildTabs(); }
        }

        internal void Rebuild()
        {
            if (Ribbon == null || Ribbon.Initializing) return;
            _strip.SuspendLayout();
            _strip.Items.Clear();
            foreach (KryptonRibbonGroup group in Groups)
            {
                if (!group.Visible) continue;
                if (_strip.Items.Count > 0) _strip.Items.Add(new ToolStripSeparator());
                group.AddItems(_strip.Items);
            }
            _strip.ResumeLayout();
        }
    }

    public class KryptonRibbonGroup : Component
    {
        private readonly ToolStripButton _launcher = new ToolStripButton("...") { DisplayStyle = ToolStripItemDisplayStyle.Text };
        private bool _visible = true, _launcherOn = true;

        public KryptonRibbonGroup()
        {
            _launcher.Click += (s, e) => DialogBoxLauncherClick?.Invoke(this, e);
            Items = new KryptonCollection<KryptonRibbonGroupContainer> { Attached = c => c.Group = this, Changed = Changed };
        }

        internal KryptonRibbonTab Tab { get; set; }

        public string TextLine1 { get; set; } = "Group";
        public string TextLine2 { get; set; } = "";
        public object Tag { get; set; }
        public bool AllowCollapsed { get; set; } = true;
        public KryptonCollection<KryptonRibbonGroupContainer> Items { get; }
        public event EventHandler DialogBoxLauncherClick;

        public bool Visible { get { return _visible; } set { _visible = value; Changed(); } }
        public bool DialogBoxLauncher { get { return _launcherOn; } set { _launcherOn = value; Changed(); } }

        internal void Changed() { Tab?.Rebuild(); }

        internal void AddItems(ToolStripItemCollection target)
        {
            foreach (KryptonRibbonGroupContainer container in Items)
                if (container.Visible) container.AddItems(target, true);
            if (_launcherOn)
            {
                _launcher.ToolTipText = TextLine1;
                target.Add(_launcher);
            }
        }
    }

    /// <summary>Anything placed in a group or a group container.</summary>
    public abstract class KryptonRibbonGroupItem : Component
    {
        internal KryptonRibbonGroupContainer Container { get; set; }
        public object Tag { get; set; }
        public abstract bool Visible { get; set; }
        internal abstract void AddItems(ToolStripItemCollection target, bool large);
    }

    /// <summary>Triple, lines and separator: the items placed directly in a group.</summary>
    public abstract class KryptonRibbonGroupContainer : KryptonRibbonGroupItem
    {
        private bool _visible = true;
        internal KryptonRibbonGroup Group { get; set; }
        public override bool Visible { get { return _visible; } set { _visible = value; Changed(); } }
        internal void Changed() { Group?.Changed(); }
    }

    /// <summary>A container of items; a triple shows large buttons, lines show small ones.</summary>
    public abstract class KryptonRibbonGroupItemContainer : KryptonRibbonGroupContainer
    {
        protected KryptonRibbonGroupItemContainer()
        {
            Items = new KryptonCollection<KryptonRibbonGroupItem> { Attached = i => i.Container = this, Changed = Changed };
        }

        public KryptonCollection<KryptonRibbonGroupItem> Items { get; }
        protected abstract bool Large { get; }

        internal override void AddItems(ToolStripItemCollection target, bool large)
        {
            foreach (KryptonRibbonGroupItem item in Items)
                item.AddItems(target, Large);
        }
    }

    public class KryptonRibbonGroupTriple : KryptonRibbonGroupItemContainer
    {
        protected override bool Large { get { return true; } }
    }

    public class KryptonRibbonGroupLines : KryptonRibbonGroupItemContainer
    {
        protected override bool Large { get { return false; } }
    }

    public class KryptonRibbonGroupSeparator : KryptonRibbonGroupContainer
    {
        internal override void AddItems(ToolStripItemCollection target, bool large) { target.Add(new ToolStripSeparator()); }
    }

    /// <summary>A group item shown by one tool strip item that it keeps for its life.</summary>
    public abstract class KryptonRibbonGroupSingle<T> : KryptonRibbonGroupItem where T : ToolStripItem
    {
        internal readonly T Item;
        private bool _visible = true;

        protected KryptonRibbonGroupSingle(T item) { Item = item; }

        public override bool Visible { get { return _visible; } set { _visible = value; Item.Available = value; } }
        public bool Enabled { get { return Item.Enabled; } set { Item.Enabled = value; } }

        internal override void AddItems(ToolStripItemCollection target, bool large)
        {
            target.Add(Item);
            Layout(large);
            Item.Available = _visible;
        }

        internal virtual void Layout(bool large) { }
    }

    public class KryptonRibbonGroupButton : KryptonRibbonGroupSingle<ToolStripButton>
    {
        private string _line1 = "Button", _line2 = "";
        private Image _large, _small;
        private bool _isLarge = true;

        public KryptonRibbonGroupButton() : base(new ToolStripButton())
        {
            Item.Click += OnItemClick;
            Layout(true);
        }

        public string TextLine1 { get { return _line1; } set { _line1 = value; Layout(_isLarge); } }
        public string TextLine2 { get { return _line2; } set { _line2 = value; Layout(_isLarge); } }
        public Image ImageLarge { get { return _large; } set { _large = value; Layout(_isLarge); } }
        public Image ImageSmall { get { return _small; } set { _small = value; Layout(_isLarge); } }
        public GroupButtonType ButtonType { get; set; }
        public KryptonContextMenu KryptonContextMenu { get; set; }
        public event EventHandler Click;

        internal override void Layout(bool large)
        {
            _isLarge = large;
            Item.Text = string.IsNullOrEmpty(_line2) ? _line1 : _line1 + (large ? "\n" : " ") + _line2;
            Item.Image = large ? (_large ?? _small) : (_small ?? _large);
            Item.ImageScaling = large ? ToolStripItemImageScaling.None : ToolStripItemImageScaling.SizeToFit;
            Item.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            Item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        }

        private void OnItemClick(object sender, EventArgs e)
        {
            if (ButtonType == GroupButtonType.DropDown && KryptonContextMenu != null)
            {
                ToolStrip owner = Item.Owner;
                Point pt = owner != null ? owner.PointToScreen(new Point(Item.Bounds.Left, Item.Bounds.Bottom)) : Cursor.Position;
                KryptonContextMenu.Show(this, pt);
            }
            else
                Click?.Invoke(this, e);
        }
    }

    public class KryptonRibbonGroupLabel : KryptonRibbonGroupSingle<ToolStripLabel>
    {
        private string _line1 = "Label", _line2 = "";

        public KryptonRibbonGroupLabel() : base(new ToolStripLabel("Label")) { }

        public string TextLine1 { get { return _line1; } set { _line1 = value; Update(); } }
        public string TextLine2 { get { return _line2; } set { _line2 = value; Update(); } }

        private void Update() { Item.Text = string.IsNullOrEmpty(_line2) ? _line1 : _line1 + " " + _line2; }
    }

    public class KryptonRibbonGroupCheckBox : KryptonRibbonGroupSingle<ToolStripControlHost>
    {
        private string _line1 = "CheckBox", _line2 = "";

        public KryptonRibbonGroupCheckBox() : base(new ToolStripControlHost(new CheckBox { AutoSize = false, Text = "CheckBox" })) { Update(); }

        private CheckBox Box { get { return (CheckBox)Item.Control; } }
        public string TextLine1 { get { return _line1; } set { _line1 = value; Update(); } }
        public string TextLine2 { get { return _line2; } set { _line2 = value; Update(); } }
        public bool Checked { get { return Box.Checked; } set { Box.Checked = value; } }

        private void Update()
        {
            Box.Text = string.IsNullOrEmpty(_line2) ? _line1 : _line1 + " " + _line2;
            Font font = Item.Owner?.Font ?? Box.Font;
            Item.AutoSize = false;
            Item.Size = new Size(TextRenderer.MeasureText(Box.Text, font).Width + 24, Box.PreferredSize.Height);
        }

        internal override void Layout(bool large) { Update(); }
    }

    public class KryptonRibbonGroupRadioButton : KryptonRibbonGroupSingle<ToolStripControlHost>
    {
        private string _line1 = "RadioButton", _line2 = "";

        public KryptonRibbonGroupRadioButton() : base(new ToolStripControlHost(new RadioButton { AutoSize = false, AutoCheck = false, Text = "RadioButton" }))
        {
            Button.Click += (s, e) => Checked = true;
            Update();
        }

        private RadioButton Button { get { return (RadioButton)Item.Control; } }
        public string TextLine1 { get { return _line1; } set { _line1 = value; Update(); } }
        public string TextLine2 { get { return _line2; } set { _line2 = value; Update(); } }

        /// <summary>Checking one radio button unchecks the others of the same container.</summary>
        public bool Checked
        {
            get { return Button.Checked; }
            set
            {
                Button.Checked = value;
                if (value && Container is KryptonRibbonGroupItemContainer c)
                    foreach (KryptonRibbonGroupItem other in c.Items)
                        if (other != this && other is KryptonRibbonGroupRadioButton rb) rb.Button.Checked = false;
            }
        }

        private void Update()
        {
            Button.Text = string.IsNullOrEmpty(_line2) ? _line1 : _line1 + " " + _line2;
            Font font = Item.Owner?.Font ?? Button.Font;
            Item.AutoSize = false;
            Item.Size = new Size(TextRenderer.MeasureText(Button.Text, font).Width + 24, Button.PreferredSize.Height);
        }

        internal override void Layout(bool large) { Update(); }
    }

    public class KryptonRibbonGroupTextBox : KryptonRibbonGroupSingle<ToolStripTextBox>
    {
        // Mono's tool strip lays a ToolStripTextBox out by its preferred size (0 wide) even with AutoSize off.
        private class FixedTextBox : ToolStripTextBox
        {
            public override Size GetPreferredSize(Size constrainingSize) { return AutoSize ? base.GetPreferredSize(constrainingSize) : Size; }
        }

        public KryptonRibbonGroupTextBox() : base(new FixedTextBox { AutoSize = false, Width = 130 })
        {
            TextBox.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
            TextBox.PreviewKeyDown += (s, e) => PreviewKeyDown?.Invoke(this, e);
        }

        public TextBox TextBox { get { return Item.TextBox; } }
        public string Text { get { return TextBox.Text; } set { TextBox.Text = value; } }
        public int SelectionStart { get { return TextBox.SelectionStart; } set { TextBox.SelectionStart = value; } }
        public int SelectionLength { get { return TextBox.SelectionLength; } set { TextBox.SelectionLength = value; } }
        public bool UseSystemPasswordChar { get { return TextBox.UseSystemPasswordChar; } set { TextBox.UseSystemPasswordChar = value; } }
        public AutoCompleteStringCollection AutoCompleteCustomSource { get { return TextBox.AutoCompleteCustomSource; } set { TextBox.AutoCompleteCustomSource = value; } }
        public event KeyEventHandler KeyDown;
        public event PreviewKeyDownEventHandler PreviewKeyDown;
    }
}
