// Stand-in for the DranelorFetcher meter library: event arguments of meter operations.
using System;
using DranelorFetcher.Structures.Base;

namespace DranelorFetcher.Meters
{
    public class OperationErrorEventArgs : EventArgs { }

    public class OperationProgressEventArgs : EventArgs
    {
        public int ProgressValue { get; set; }
    }

    public class StructureReadEventArgs : EventArgs
    {
        public MemoryStructure Structure { get; set; }
    }

    public class TestResultsRetrievedEventArgs : EventArgs
    {
        public TestMemoryNode TestMemoryNode { get; set; }
    }

    public class OperationCompletedEventArg : EventArgs
    {
        public enum OperationTypes { RetriveResultData }

        public OperationTypes OperationType { get; set; }
    }
}
