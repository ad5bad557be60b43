// Stand-in for the DranelorFetcher meter library: one node of a meter's stored tree, and a test node.
using System.Collections.Generic;

namespace DranelorFetcher.Structures.Base
{
    public class MemoryNode
    {
        public MemoryStructure.NodeType NodeType { get; set; }
        public Dictionary<MemoryStructure.NodeParameter, string> NodeParameters { get; set; } = new Dictionary<MemoryStructure.NodeParameter, string>();
        public List<MemoryNode> ChildNodes { get; set; } = new List<MemoryNode>();
    }

    public class TestMemoryNode : MemoryNode
    {
        public MemoryStructure.TestType TestType { get; set; }
        public MemoryStructure.Evaluate Evaluation { get; set; }
        public Dictionary<MemoryStructure.ResultIdentificator, string> MeasurementResults { get; set; } = new Dictionary<MemoryStructure.ResultIdentificator, string>();
    }
}
