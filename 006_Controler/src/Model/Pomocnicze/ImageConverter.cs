using System.Drawing;
using System.IO;

namespace Model.Pomocnicze
{
    /// <summary>
    /// Turns an image stored as bytes (a blob setting such as the logo) back into an image.
    /// </summary>
    public static class ImageConverter
    {
        public static Image byteArrayToImage(byte[] bytes)
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                return new Bitmap(Image.FromStream(stream));
            }
        }
    }
}
