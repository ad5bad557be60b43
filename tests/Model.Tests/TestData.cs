using System;
using System.IO;
using Model;
using Xunit;

// The model keeps program-wide state in statics (ProgramData.LANG, SettingsDirectory), so the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Model.Tests
{
    /// <summary>Fresh folders for the tests and the one ProgramData the model's statics need.</summary>
    internal static class TestData
    {
        private static ProgramData _program;

        /// <summary>The program's start, once (ProgramSettings reads ProgramData.LANG).</summary>
        public static ProgramData Program
        {
            get { return _program ?? (_program = new ProgramData()); }
        }

        /// <summary>A new empty folder, returned with a trailing separator as the code expects.</summary>
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "model-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir + "/";
        }

        public static string Sample(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }
    }
}
