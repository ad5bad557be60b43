/*
 * Builds a text export of a node subtree as newline-separated lines. It writes the customer node
 * first, then the given parent node, then the values attached to the parent and, recursively, to
 * every descendant. Node lines come from ValueBinaryToCVS.getNodeRepresentation, file lines from
 * getFileRepresentation, and test lines from TestToCvs. ExportSettings chooses whether each node
 * contributes its files, its tests, or both.
 */
using System.Collections.Generic;
using Model.DostawcyDanych;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty;
using System.Text;
using Model.Obiekty.TestsStructure.DFPlus;

namespace Model.ExportToCVS
{
    public class TreeNodesToCVS
    {
        public static string Export(MyLang lang, ExportSettings settings, itemNode parentNode, IDataSource source)
        {
            itemNode customer = source.getCustomer();
            StringBuilder builder = new StringBuilder();
            builder.Append(ValueBinaryToCVS.getNodeRepresentation(customer, lang) + "\n");
            builder.Append(ValueBinaryToCVS.getNodeRepresentation(parentNode, lang) + "\n");
            builder.Append(AsociatedValues(settings,source, parentNode, lang)+"\n");
            return builder.ToString();

        }
        /// <summary>
        /// Recurses depth first: the node's own output is written before that of each child, and
        /// every child's block is followed by an extra newline. A settings value outside the three
        /// cases writes nothing for the node itself but still descends into its children.
        /// </summary>
        private static string AsociatedValues(ExportSettings settings, IDataSource source, itemNode node, MyLang lang)
        {
            StringBuilder builder = new StringBuilder();
            List<Test> tests = null;
            
                tests = source.getTestForNode(node);
                switch (settings)
                {
                    // Only associated entries of type BLOB are written, each as a file line. A
                    // Files heading is added whenever the test has any associated entries, even if
                    // none of them is a BLOB.
                    case ExportSettings.docsOnly:
                        foreach (Test test in tests)
                        {
                            List<TestPrototype> assoTest = source.getAsociatedTests(test);
                            if (assoTest.Count > 0)
                                builder.Append("Files\n");
                            foreach (TestPrototype t in assoTest)
                            {
                                if (t != null)
                                    if (t.TestType == TestType.BLOB)
                                        builder.Append(ValueBinaryToCVS.getFileRepresentation((ValueBinary)t, source) + "\n");
                            }

                        }
                        break;
                    case ExportSettings.testsOnly:
                        foreach (Test test in tests)
                        {
                            builder.Append(TestToCvs.getTestCVSRepresentation(test, lang, source, TestType.Unknown) + "\n");
                        }
                        break;
                    // For each test the file lines come first, prefixed with FILE:. A Tests
                    // heading follows when there were associated entries, then the test's own
                    // line.
                    case ExportSettings.includeAll:
                        foreach (Test test in tests)
                        {
                            List<TestPrototype> assoTest = source.getAsociatedTests(test);
                            foreach (TestPrototype t in assoTest)
                            {
                                if (t != null)
                                    if (t.TestType == TestType.BLOB)
                                        builder.Append("FILE: " + ValueBinaryToCVS.getFileRepresentation((ValueBinary)t, source) + "\n");
                            }
                            if (assoTest.Count > 0)
                                builder.Append("Tests\n");
                            builder.Append(TestToCvs.getTestCVSRepresentation(test, lang, source, TestType.Unknown) + "\n");
                        }
                        break;
                }
           // A null or empty child list ends the recursion at this node.
           List<itemNode> child = source.getChildNodes(node);
            if (child != null)
                if (child.Count > 0)
                {
                    foreach (itemNode n in child)
                    {

                        builder.Append(AsociatedValues(settings, source, n, lang) + "\n");
                    }
                }
            return builder.ToString();
        }
    }
}
