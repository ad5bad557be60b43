/*
 * A TestPrototype of type BLOB that carries an attached file as a FileSettings record with name,
 * extension, creation time and contents. It can wrap an existing record, read a file from disk, or
 * rebuild the file metadata from a database row without the contents.
 */
using System;
using System.Data;
using System.IO;
using ETCXmlParser;
using System.Windows.Forms;
using Model.Pomocnicze;
using static Model.DostawcyDanych.Settings;

namespace Model.Obiekty
{
    public class ValueBinary:TestPrototype
    {
        private FileSettings info;
        
        /// <summary>
        /// These names match the columns read by the row constructor.
        /// </summary>
        public enum tableFields:int {VALk_1_ID  = 1,VAL_TESID = 2,VAL_BLOB=3,VAL_FileName = 4,VAL_CreationTime= 5,VAL_FileExt = 6 }

        public override string mainLimit
        {
            get { return string.Empty; }
        }

        public override string mainMeasure
        {
            get { return string.Empty; }
        }

        public ValueBinary(FileSettings fileInfo)
        {
            this.info = fileInfo;
        }

        public ValueBinary(string FilePath)
        {
            FileInfo fileInfo = new FileInfo(FilePath);

            info = new FileSettings();
            // For report.pdf this gives fileName report and fileType .pdf.
            info.fileName = string.IsNullOrEmpty(fileInfo.Extension) ? fileInfo.Name : fileInfo.Name.Replace(fileInfo.Extension, "");
            info.fileType = fileInfo.Extension;
            
            // Keeps the earlier of the last-write and creation times.
            if (fileInfo.LastWriteTime < fileInfo.CreationTime)
            {
                info.creationTime = fileInfo.LastWriteTime;
            }
            else info.creationTime = fileInfo.CreationTime;

            System.IO.FileStream stream = null;
                stream = System.IO.File.OpenRead(FilePath);
                byte[] blob = new byte[stream.Length];

                // The whole file is read in a single call. Convert.ToInt32 throws
                // OverflowException for files longer than int.MaxValue bytes.
                stream.Read(blob, 0, Convert.ToInt32(stream.Length));

                info.blob = blob;

            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
            }
        }

        public ValueBinary(DataRow row)
        {
            info = new FileSettings();
            info.creationTime = (DateTime)row["VAL_CreationTime"];
            info.fileName = row["VAL_FileName"].ToString();
            info.fileType = row["VAL_FileExt"].ToString();

            // Only the ID and file metadata come from the row. blob stays unset and TESTID is not
            // read.
            this._id = (long)row["VALk_1_ID"];
        }

        public override TestType TestType
        {
            get { return TestType.BLOB; }
        }

        public FileSettings fileInfo
        {
            get { return info; }
        }
    }
}
