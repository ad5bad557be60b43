// Stands in for the Krypton toolkit (ComponentFactory.Krypton.Navigator): the navigator is a TabControl
// and each page a TabPage; pages made invisible leave the tab row.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Navigator
{
    public enum CloseButtonAction { None, RemovePage, RemovePageAndDispose, HidePage }
    public enum ButtonDisplay { Hide, ShowDisabled, ShowEnabled, Logic }

    /// <summary>The navigator's button settings (kept only).</summary>
    public class NavigatorButton
    {
        public CloseButtonAction CloseButtonAction { get; set; } = CloseButtonAction.RemovePageAndDispose;
        public ButtonDisplay CloseButtonDisplay { get; set; } = ButtonDisplay.Logic;
    }

    public class KryptonPageCollection : KryptonCollection<KryptonPage>
    {
        /// <summary>The page of that name (or unique name), null when there is none.</summary>
        public KryptonPage this[string name]
        {
            get
            {
                foreach (KryptonPage page in this)
                    if (page.Name == name) return page;
                foreach (KryptonPage page in this)
                    if (page.UniqueName == name) return page;
                return null;
            }
        }
    }

    public class KryptonPage : TabPage, ISupportInitialize
    {
        private bool _visible = true;

        internal KryptonNavigator Navigator { get; set; }

        public Size AutoHiddenSlideSize { get; set; } = new Size(200, 200);
        public int Flags { get; set; }
        public bool LastVisibleSet { get; set; }
        public string ToolTipTitle { get; set; }
        public string UniqueName { get; set; } = Guid.NewGuid().ToString("N").ToUpperInvariant();

        /// <summary>Whether the page has a tab in its navigator.</summary>
        public new bool Visible
        {
            get { return _visible; }
            set { _visible = value; Navigator?.SyncTabs(); }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class KryptonNavigator : TabControl, ISupportInitialize
    {
        private bool _syncing;
        private KryptonPage _lastSelected;

        public KryptonNavigator()
        {
            Pages = new KryptonPageCollection { Attached = p => p.Navigator = this, Changed = SyncTabs };
        }

        public KryptonPageCollection Pages { get; }
        public NavigatorButton Button { get; } = new NavigatorButton();
        public event EventHandler SelectedPageChanged;

        public KryptonPage SelectedPage
        {
            get { return SelectedTab as KryptonPage; }
            set { if (value != null && TabPages.Contains(value)) SelectedTab = value; }
        }

        internal void SyncTabs()
        {
            _syncing = true;
            try
            {
                KryptonPage keep = SelectedPage;
                TabPages.Clear();
                foreach (KryptonPage page in Pages)
                    if (page.Visible) TabPages.Add(page);
                if (keep != null && TabPages.Contains(keep)) SelectedTab = keep;
            }
            finally { _syncing = false; }
            RaiseIfChanged();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!_syncing) RaiseIfChanged();
        }

        private void RaiseIfChanged()
        {
            KryptonPage now = SelectedPage;
            if (now == _lastSelected) return;
            _lastSelected = now;
            SelectedPageChanged?.Invoke(this, EventArgs.Empty);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
