/*
 * A photo gallery control that holds images keyed by a long id and shows one of them in a picture
 * box. The host fills it through addImg or Images, sets DefaultPhotoId, then calls AddReady to
 * sort the keys and show the default photo. Prev and Next move _currentPhoto to the nearest lower
 * or higher id and raise the private ChangePhoto event, which repaints the picture. The add,
 * remove, show and set-default buttons do not load or store files themselves; they raise public
 * events for the host to handle. An id of -1 means no photo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using ComponentFactory.Krypton.Toolkit;
namespace Dranelor.basicComponents
{
    public partial class GaleryControl : UserControl
    {
        private long _currentPhoto;
        private long _defaultPhotoId;
        private Dictionary<long, Image> _images;
        public GaleryControl()
        {
            InitializeComponent();
            _images = new Dictionary<long, Image>();
            ChangePhoto += new EventHandler(GaleryControl_ChangePhoto);
            _defaultPhotoId = -1;
            _currentPhoto = -1;
        }

        public void ApplyColor(System.Drawing.Color c)
        {
            this.tableLayoutPanel1.BackColor = c;
            this.BackColor = c;
        }
        /// <summary>
        /// Copies the entries into a new dictionary in ascending key order, which is the order Next
        /// and Prev walk.
        /// </summary>
        public void AddReady()
        {
            if (_images != null)
            {
                var l = new List<long>();
                foreach (var i in _images.Keys)
                {
                    l.Add(i);
                }
                l.Sort();
                var dic = new Dictionary<long, Image>();
                foreach (var i in l)
                {
                    dic.Add(i, _images[i]);
                }
                _images = dic;


                DisplayDefaultPhoto();
            }
        }

        private void DisplayDefaultPhoto()
        {
            if (_defaultPhotoId >= 0)
            {
                _currentPhoto = _defaultPhotoId;
                // The default id must be a key in _images, or the indexer throws.
                pictureBox1.Image = _images[_defaultPhotoId];
            }
        }

        void GaleryControl_ChangePhoto(object sender, EventArgs e)
        {
            // _currentPhoto must be a key in _images when this runs.
            pictureBox1.Image = _images[_currentPhoto];
        }
        private event EventHandler ChangePhoto;
        public long DefaultPhotoId { get { return _defaultPhotoId; } set { _defaultPhotoId = value; } }
        /// <summary>
        /// Setting null is ignored, so _images is never null.
        /// </summary>
        public Dictionary<long, Image> Images { get { return _images; } set { if (value != null) _images = value; } }
        public void addImg(long id, Image img)
        {
            addImg(id, img, false);
        }

        public void addImg(long id, Image img, bool setAsCurrent)
        {
            // Adding an id that is already present throws. setAsCurrent makes the new image
            // visible at once.
            _images.Add(id, img);
            if (setAsCurrent)
            {
                _currentPhoto = id;
                ChangePhoto(null, null);
            }
        }
        public event EventHandler PhotoDeleted;
        private void btnRemovePhoto_Click(object sender, EventArgs e)
        {
            if (_images != null && _images.Keys.Count > 0)
            {
                var res = KryptonMessageBox.Show("", "",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation);
                if (res == DialogResult.Yes)
                {
                    _images.Remove(_currentPhoto);
                    // After removal the default photo is shown if it is still present; otherwise
                    // the picture is cleared.
                    pictureBox1.Image = _images.ContainsKey(_defaultPhotoId) ? _images[_defaultPhotoId] : null;
                    // The sender is the removed id, which _currentPhoto still holds.
                    if (PhotoDeleted != null) PhotoDeleted(_currentPhoto, null);
                }
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            var idx = 0;
            foreach (var i in _images.Keys)
            {
                // With keys 3, 5 and 9 and the current id at 5, this picks 9. At the highest id
                // nothing changes.
                if (i > _currentPhoto && idx < _images.Keys.Count)
                {
                    _currentPhoto = i;
                    ChangePhoto(null, null);
                    break;
                }
                idx++;
            }
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            var ln = _images.Keys.Count;
            var list = new List<long>();
            foreach (var i in _images.Keys)
            {
                list.Add(i);
            }
            // Reversed order makes the first key below the current one the nearest lower id: with
            // keys 3, 5, 9 and current 5, this picks 3.
            list.Reverse();
            for (int i = 0; i < ln; i++)
            {
                if (list[i] < _currentPhoto)
                {
                    _currentPhoto = list[i];
                    ChangePhoto.Invoke(null, null);
                    break;
                }
            }
            list.Clear();
            list = null;
        }

        private void btnSetAsDefault_Click(object sender, EventArgs e)
        {
            // Runs only when the current id is above zero, so with no photo shown (-1) the default
            // is unchanged.
            if (_currentPhoto > 0)
            {
                _defaultPhotoId = _currentPhoto;
                if (DefaultPhotoChanged != null) DefaultPhotoChanged(_defaultPhotoId, EventArgs.Empty);
            }
        }

        public event EventHandler DefaultPhotoChanged;
        public event EventHandler PhotoAdded;
        private void btnAddPhoto_Click(object sender, EventArgs e)
        {
            var ofd = new OpenFileDialog();
            ofd.Filter = "Images|*.jpeg;*.png;*.jpg;*.gif";
            // The sender of PhotoAdded is the chosen file path. The host is expected to load the
            // file and call addImg.
            var res = ofd.ShowDialog(Parent);
            if (res == System.Windows.Forms.DialogResult.OK && PhotoAdded != null)
            {
                PhotoAdded(ofd.FileName, null);
            }
        }

        public event EventHandler ShowImage;
        private void btnShowPhoto_Click(object sender, EventArgs e)
        {
            if (_images.ContainsKey(_currentPhoto) && ShowImage != null)
            {
                // The sender is the Image object itself.
                ShowImage(_images[_currentPhoto], null);
            }

        }
    }
}
