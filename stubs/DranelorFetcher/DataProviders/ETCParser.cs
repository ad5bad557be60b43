// Stand-in for the DranelorFetcher meter library: its parser of the library's own export formats.
// Those formats are unknown here, so no file is recognised.
using DranelorFetcher.Meters;
using DranelorFetcher.Structures.Base;

namespace DranelorFetcher.DataProviders
{
    public class ETCParser
    {
        public Meter.ProvideLanguageData ProvideLanguageDataHandler { get; set; }

        /// <summary>Returns null: an unknown (unsupported) file.</summary>
        public MemoryStructure ParseFile(string filePath)
        {
            return null;
        }
    }
}
