/*
 * Describes one file transfer as a WCF message contract: the file's metadata travel as message
 * headers while the Stream is the single body member, and Dispose releases that stream.
 */
using System;
using System.IO;
using System.ServiceModel;

namespace PrivaRen.Communication {
    [MessageContract]
    public class WCFFileHandler: IDisposable
    {
        [MessageHeader]
        public String FileName { get; set; }
        [MessageHeader]
        public long Id { get; set; }
        [MessageBodyMember]
        public System.IO.Stream FileByteStream { get; set; }
        [MessageHeader]
        public long Length { get; set; }
        [MessageHeader]
        public long TreeId { get; set; }
        [MessageHeader]
        public long TestId { get; set; }
        [MessageHeader]
        public int FileType { get; set; }
        [MessageHeader]
        public DateTime Date { get; set; }

        public void Dispose()
        {
            if (this.FileByteStream != null)
            {
                this.FileByteStream.Close();
                this.FileByteStream.Dispose();
                // Setting the property to null makes a second Dispose call skip the block instead
                // of touching the released stream.
                this.FileByteStream = null;
            }
        }
    }
}
