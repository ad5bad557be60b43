/*
 * Maps device-specific measurement ids to test types and table field names, using an XML table
 * embedded in the assembly. The constructor loads that table and keeps the first root child whose
 * type attribute equals the tester model's enum name. Both lookup methods then scan only that kept
 * element, so the constructor must have found a match before they are called. Each lookup is a
 * linear scan over XML nodes on every call, with nothing cached.
 */
using System;
using System.Xml;
using System.IO;
using System.Reflection;
using static Model.DostawcyDanych.Settings;

namespace ETCXmlParser.Parsers
{
    public class FieldIdLinker
    {
        public FieldIdLinker(TesterModel model)
        {
            XmlDocument doc = new XmlDocument();
            // The table is read from the assembly's manifest resources, not from disk. If no
            // resource has this name, the stream is null and Load throws.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Model.DostawcyDanych.Parsers.TableFieldLinks.xml");
            doc.Load(stream);
            XmlNode root = doc.DocumentElement;
            foreach (XmlNode testerNode in root)
            {
                // Every root child must carry a type attribute. For example,
                // TesterModel.SeculifeST matches type="SeculifeST". If no child matches,
                // _testerNode is left null.
                if (testerNode.Attributes["type"].Value == model.ToString())
                {
                    _testerNode = testerNode;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the type of the first tester child whose id attribute equals id. The type text
        /// must be an exact, case-sensitive TestType name. An unknown id, or a text such as "rpe",
        /// gives TestType.Unknown instead of an exception.
        /// </summary>
        public TestType GetMeasurementType(string id)
        {
            foreach (XmlNode node in _testerNode)
            {
                if (node.Attributes["id"].Value == id)
                {
                    string type = node.Attributes["type"].Value;
                    if (!Enum.IsDefined(typeof(TestType), type))
                    {
                        return TestType.Unknown;
                    }
                    return (TestType)Enum.Parse(typeof(TestType), type);
                }
            }
            return TestType.Unknown;
        }

        /// <summary>
        /// Searches the tester children whose type attribute is the test type's name. It returns
        /// the field attribute of the first child element below them with a matching id, or an
        /// empty string when none matches.
        /// </summary>
        public string GetTableField(TestType testType, string id)
        {
            foreach (XmlNode node in _testerNode)
            {
                if (node.Attributes["type"].Value == testType.ToString())
                {
                    // Each child is cast to XmlElement, so every child of a matching entry must be
                    // an element.
                    foreach (XmlElement childNode in node.ChildNodes)
                    {
                        if (childNode.Attributes["id"].Value == id)
                        {
                            return childNode.Attributes["field"].Value;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Set only by the constructor and only read afterwards. It is the one tester section that
        /// every lookup searches.
        /// </summary>
        private XmlNode _testerNode;
    }
}
