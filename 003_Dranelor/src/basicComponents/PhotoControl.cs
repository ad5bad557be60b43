using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Dranelor.Properties;

namespace Dranelor.basicComponents
{
    /// <summary>
    /// The buttons of the node's photo gallery (previous, next, add, delete, set as default,
    /// open). The photo itself is shown by the owner: each event carries its payload as sender —
    /// RequestPhotoChanged and OpenPhoto the Image, PhotoDeleted and PhotoSetAsDefault the photo
    /// id, PhotoAdded the chosen file path. DefaultPhotoDisplayed tells that the photo shown is
    /// the default one.
    /// </summary>
    public class PhotoControl : UserControl
    {
        public delegate bool UserConfirmation();

        private readonly FlowLayoutPanel buttonsHolder;

        public event EventHandler PhotoAdded;
        public event EventHandler PhotoDeleted;
        public event EventHandler PhotoSetAsDefault;
        public event EventHandler OpenPhoto;
        public event EventHandler RequestPhotoChanged;
        public event EventHandler DefaultPhotoDisplayed;

        /// <summary>
        /// Asked before a photo is deleted; without it the photo is deleted at once.
        /// </summary>
        public UserConfirmation ConfirmAction { get; set; }

        public Dictionary<long, Image> Photos { get; set; }
        public long CurrentPhotoId { get; set; }
        public long DefaultPhotoId { get; set; }

        public PhotoControl()
        {
            buttonsHolder = new FlowLayoutPanel();
            buttonsHolder.Dock = DockStyle.Fill;
            AddButton("btnPrev", "Prev", Resources.navigate_preview_16, btnPrev_Click);
            AddButton("btnNext", "Next", Resources.navigate_next_16, btnNext_Click);
            AddButton("btnAddPhoto", "Add photo", Resources.Camera_Photo, btnAddPhoto_Click);
            AddButton("btnRemovePhoto", "Delete photo", Resources.Recycle_Bin, btnRemovePhoto_Click);
            AddButton("btnSetAsDefault", "Set as default", Resources.star, btnSetAsDefault_Click);
            AddButton("btnShowPhoto", "Open", Resources.Zoom_in, btnShowPhoto_Click);
            Controls.Add(buttonsHolder);
            Height = 40;
            DefaultPhotoId = -1;
        }

        private void AddButton(string name, string text, Image image, EventHandler click)
        {
            KryptonButton button = new KryptonButton();
            button.Name = name;
            button.Text = text;
            button.Image = image;
            button.AutoSize = true;
            button.Click += click;
            buttonsHolder.Controls.Add(button);
        }

        /// <summary>
        /// Leaves only the icons on the buttons.
        /// </summary>
        public void ClearText()
        {
            foreach (Control button in buttonsHolder.Controls)
                button.Text = string.Empty;
        }

        /// <summary>
        /// Adds a photo just stored for the node and shows it.
        /// </summary>
        public void AddPhoto(long id, Image image)
        {
            if (Photos == null) Photos = new Dictionary<long, Image>();
            Photos[id] = image;
            ShowPhoto(id);
        }

        private void ShowPhoto(long id)
        {
            CurrentPhotoId = id;
            if (RequestPhotoChanged != null) RequestPhotoChanged(Photos[id], EventArgs.Empty);
            if (id == DefaultPhotoId && DefaultPhotoDisplayed != null) DefaultPhotoDisplayed(this, EventArgs.Empty);
        }

        private List<long> SortedIds()
        {
            List<long> ids = Photos != null ? new List<long>(Photos.Keys) : new List<long>();
            ids.Sort();
            return ids;
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            List<long> ids = SortedIds();
            int index = ids.IndexOf(CurrentPhotoId);
            if (index > 0) ShowPhoto(ids[index - 1]);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            List<long> ids = SortedIds();
            int index = ids.IndexOf(CurrentPhotoId);
            if (index >= 0 && index < ids.Count - 1) ShowPhoto(ids[index + 1]);
            else if (index < 0 && ids.Count > 0) ShowPhoto(ids[0]);
        }

        private void btnAddPhoto_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "Images|*.jpeg;*.png;*.jpg;*.gif;*.bmp";
                if (ofd.ShowDialog(this) == DialogResult.OK && PhotoAdded != null)
                    PhotoAdded(ofd.FileName, EventArgs.Empty);
            }
        }

        /// <summary>
        /// After a delete the default photo is shown, or the first one, or the empty picture when
        /// none is left.
        /// </summary>
        private void btnRemovePhoto_Click(object sender, EventArgs e)
        {
            if (Photos == null || !Photos.ContainsKey(CurrentPhotoId)) return;
            if (ConfirmAction != null && !ConfirmAction()) return;
            long deleted = CurrentPhotoId;
            Photos.Remove(deleted);
            if (PhotoDeleted != null) PhotoDeleted(deleted, EventArgs.Empty);
            if (deleted == DefaultPhotoId) DefaultPhotoId = -1;
            List<long> ids = SortedIds();
            if (Photos.ContainsKey(DefaultPhotoId)) ShowPhoto(DefaultPhotoId);
            else if (ids.Count > 0) ShowPhoto(ids[0]);
            else if (RequestPhotoChanged != null) RequestPhotoChanged(Resources.ImageNewBlack, EventArgs.Empty);
        }

        private void btnSetAsDefault_Click(object sender, EventArgs e)
        {
            if (Photos == null || !Photos.ContainsKey(CurrentPhotoId)) return;
            DefaultPhotoId = CurrentPhotoId;
            if (PhotoSetAsDefault != null) PhotoSetAsDefault(DefaultPhotoId, EventArgs.Empty);
            if (DefaultPhotoDisplayed != null) DefaultPhotoDisplayed(this, EventArgs.Empty);
        }

        private void btnShowPhoto_Click(object sender, EventArgs e)
        {
            if (Photos != null && Photos.ContainsKey(CurrentPhotoId) && OpenPhoto != null)
                OpenPhoto(Photos[CurrentPhotoId], EventArgs.Empty);
        }
    }
}
