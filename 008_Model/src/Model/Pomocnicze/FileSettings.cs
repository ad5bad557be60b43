using System;
using System.IO;

namespace Model.Pomocnicze
{
    /// <summary>
    /// A file attached to a node or test: its name, type (extension), date and contents.
    /// </summary>
    public class FileSettings
    {
        public FileSettings()
        {
        }

        /// <summary>Reads the file at path: name, extension, creation time and bytes.</summary>
        public FileSettings(string path)
        {
            fileName = Path.GetFileName(path);
            fileType = Path.GetExtension(path);
            creationTime = File.GetCreationTime(path);
            blob = File.ReadAllBytes(path);
        }

        public long ID { get; set; }

        public string fileName { get; set; }

        public string fileType { get; set; }

        public DateTime creationTime { get; set; }

        public byte[] blob { get; set; }
    }
}
