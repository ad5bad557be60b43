// Stand-in for the Brother b-PAC label printing SDK (COM, Windows only): no label printer and no
// b-PAC runtime are present here, so a template is not read and nothing is printed.
using System;

namespace bpac
{
    [Flags]
    public enum PrintOptionConstants
    {
        bpoDefault = 0,
        bpoAutoCut = 0x1,
        bpoQuality = 0x10000
    }

    public interface IObject
    {
        string Text { get; set; }
    }

    public class Document
    {
        /// <summary>False: the template can't be read without the b-PAC runtime.</summary>
        public bool Open(string filePath) { return false; }

        /// <summary>Null: no template is open, so it holds no objects.</summary>
        public IObject GetObject(string name) { return null; }

        /// <summary>False: no label printer.</summary>
        public bool StartPrint(string docName, PrintOptionConstants option) { return false; }
        public bool PrintOut(int copyCount, PrintOptionConstants option) { return false; }
        public bool EndPrint() { return false; }
        public bool Close() { return false; }
    }
}
