// Stands in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): the context menu and its items,
// shown as a WinForms ContextMenuStrip built from the items when the menu is shown.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>A collection with AddRange that tells its owner of every change.</summary>
    public class KryptonCollection<T> : Collection<T>
    {
        internal Action<T> Attached;
        internal Action Changed;

        public void AddRange(T[] items)
        {
            foreach (T item in items)
                Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Attached?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            Attached?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke();
        }
    }

    public class KryptonContextMenuCollection : KryptonCollection<KryptonContextMenuItemBase>
    {
        /// <summary>Adds the ToolStrip items of these menu items to target (groups are split by separators).</summary>
        internal void Build(ToolStripItemCollection target)
        {
            bool lastWasGroup = false;
            foreach (KryptonContextMenuItemBase item in this)
            {
                if (!item.Visible) continue;
                bool isGroup = item is KryptonContextMenuItems || item is KryptonContextMenuHeading;
                if (isGroup && lastWasGroup && target.Count > 0)
                    target.Add(new ToolStripSeparator());
                item.Build(target);
                lastWasGroup = isGroup;
            }
        }
    }

    public abstract class KryptonContextMenuItemBase : Component
    {
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        internal abstract void Build(ToolStripItemCollection target);
    }

    /// <summary>A group of menu items.</summary>
    public class KryptonContextMenuItems : KryptonContextMenuItemBase
    {
        public KryptonContextMenuCollection Items { get; } = new KryptonContextMenuCollection();
        internal override void Build(ToolStripItemCollection target) { Items.Build(target); }
    }

    public class KryptonContextMenuItem : KryptonContextMenuItemBase
    {
        public string Text { get; set; } = "Menu Item";
        public Image Image { get; set; }
        public bool Enabled { get; set; } = true;
        public KryptonContextMenuCollection Items { get; } = new KryptonContextMenuCollection();
        public event EventHandler Click;

        internal override void Build(ToolStripItemCollection target)
        {
            ToolStripMenuItem mi = new ToolStripMenuItem(Text, Image) { Enabled = Enabled };
            Items.Build(mi.DropDownItems);
            mi.Click += (s, e) => Click?.Invoke(this, e);
            target.Add(mi);
        }
    }

    public class KryptonContextMenuSeparator : KryptonContextMenuItemBase
    {
        internal override void Build(ToolStripItemCollection target) { target.Add(new ToolStripSeparator()); }
    }

    public class KryptonContextMenuHeading : KryptonContextMenuItemBase
    {
        public string Text { get; set; } = "Heading";

        internal override void Build(ToolStripItemCollection target)
        {
            target.Add(new ToolStripMenuItem(Text) { Enabled = false, Font = new Font(SystemFonts.MenuFont, FontStyle.Bold) });
        }
    }

    public class KryptonContextMenuCheckBox : KryptonContextMenuItemBase
    {
        public string Text { get; set; } = "CheckBox";
        public bool Checked { get; set; }

        internal override void Build(ToolStripItemCollection target)
        {
            ToolStripMenuItem mi = new ToolStripMenuItem(Text) { Checked = Checked, CheckOnClick = true };
            mi.CheckedChanged += (s, e) => Checked = mi.Checked;
            target.Add(mi);
        }
    }

    public class KryptonContextMenuCheckButton : KryptonContextMenuItemBase
    {
        public string Text { get; set; } = "CheckButton";
        public bool Checked { get; set; }

        internal override void Build(ToolStripItemCollection target)
        {
            ToolStripMenuItem mi = new ToolStripMenuItem(Text) { Checked = Checked, CheckOnClick = true };
            mi.CheckedChanged += (s, e) => Checked = mi.Checked;
            target.Add(mi);
        }
    }

    /// <summary>The context menu: built into a ContextMenuStrip each time it is shown.</summary>
    public class KryptonContextMenu : Component
    {
        private ContextMenuStrip _strip;

        public KryptonContextMenuCollection Items { get; } = new KryptonContextMenuCollection();
        public object Tag { get; set; }
        public event CancelEventHandler Opening;

        public bool Show(object caller) { return Show(caller, Cursor.Position); }

        public bool Show(object caller, Point screenPt)
        {
            CancelEventArgs cea = new CancelEventArgs();
            Opening?.Invoke(this, cea);
            if (cea.Cancel) return false;

            if (_strip == null)
                _strip = new ContextMenuStrip();
            _strip.Items.Clear();
            Items.Build(_strip.Items);
            if (_strip.Items.Count == 0) return false;
            _strip.Show(screenPt);
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _strip?.Dispose();
            base.Dispose(disposing);
        }
    }
}
