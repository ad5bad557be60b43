using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Model;

namespace Controler
{
    /// <summary>
    /// Tells a backup of the old local program (a zip archive of its customer files) from an engine
    /// backup.
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// For an old backup, unpacks it and returns in <paramref name="folder"/> the folder that holds
        /// its customer files, as ProgramData.ImportOldBRITELINData reads them.
        /// </summary>
        public static bool IsOldBackupFile(string path, out string folder)
        {
            folder = string.Empty;
            using (FileStream file = File.OpenRead(path))
            {
                if (file.ReadByte() != 'P' || file.ReadByte() != 'K')
                    return false;
            }

            string target = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(path) + "_" + DateTime.Now.Ticks);
            ZipFile.ExtractToDirectory(path, target);
            string customerFile = Directory.GetFiles(target, "*" + ProgramData.Extension, SearchOption.AllDirectories).FirstOrDefault();
            folder = customerFile != null ? Path.GetDirectoryName(customerFile) : target;
            return true;
        }
    }
}
