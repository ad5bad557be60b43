/*
 * Writes and reads XML template files that map section names to values, in two layouts. In the
 * list layout, a "Template" element holds one element named by the caller's root name, and that
 * element holds the sections; each section holds "parameter" elements carrying a "value"
 * attribute. The single-string save overload turns each value into a one-item list and writes this
 * layout, and the loader with an out root name reads it back. In the keyed layout, sections sit
 * directly under "Template", and each child element is named after its key and carries a "value"
 * attribute. Both loaders return null on any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Controler
{ 
    public class ConfigurableMetersManager
    {
        public static void SaveAsTemplate(String path, Dictionary<String, String> data,String rootName)
        {
            Dictionary<String, List<String>> auxData = new Dictionary<String, List<String>>();
            foreach (String key in data.Keys)
            {
                try
                {
                    // Each value becomes a one-element list, e.g. {"A":"1"} becomes {"A":["1"]}.
                    auxData.Add(key, new List<String> { data[key] });
                }
                catch (Exception)
                {
                }
            }
            SaveAsTemplate(path, auxData, rootName);
        }

        public static void SaveAsTemplate(String path, Dictionary<String, Dictionary<String, String>> data)
        {
            XmlDocument xd = new XmlDocument();
            xd.AppendChild(xd.CreateNode(XmlNodeType.Element, "Template", ""));
            XmlNode contentTag = xd.ChildNodes[0];
            foreach (String key in data.Keys)
            {
                // Section keys become element names outside the try, so an invalid XML name aborts
                // the whole save, while an invalid inner key only skips that entry.
                XmlElement TagSection = xd.CreateElement(key);
                foreach (String attributeKey in data[key].Keys)
                {
                    try
                    {
                        XmlElement Tag = xd.CreateElement(attributeKey);
                        Tag.Attributes.Append(xd.CreateAttribute("value"));
                        // Attributes[0] is the "value" attribute appended on the line above.
                        Tag.Attributes[0].Value = data[key][attributeKey];
                        TagSection.AppendChild(Tag);
                    }
                    catch (Exception)
                    {
                    }
                }
                contentTag.AppendChild(TagSection);
            }
            // Save writes the file at path, replacing any existing content.
            xd.Save(path);
        }

        public static void SaveAsTemplate(String path, Dictionary<String, List<String>> data, String rootName)
        {
            XmlDocument xd = new XmlDocument();
            xd.AppendChild(xd.CreateNode(XmlNodeType.Element, "Template", ""));
            XmlNode contentTag = xd.ChildNodes[0];
            

            XmlElement rootTag = xd.CreateElement(rootName);
            contentTag.AppendChild(rootTag);
            // Later sections nest under the root-name element instead of directly under
            // "Template".
            contentTag = rootTag;

            foreach (String key in data.Keys)
            {
                XmlElement TagSection = xd.CreateElement(key);
                foreach (String attributeKey in data[key])
                {
                    try
                    {
                        // Each list entry gets its own "parameter" element, so list order and
                        // duplicate values carry into the file.
                        XmlElement Tag = xd.CreateElement("parameter");
                        Tag.Attributes.Append(xd.CreateAttribute("value"));
                        Tag.Attributes[0].Value = attributeKey;
                        TagSection.AppendChild(Tag);
                    }
                    catch (Exception)
                    {
                    }
                }
                contentTag.AppendChild(TagSection);
            }
            xd.Save(path);
        }

        public static Dictionary<String, List<String>> LoadTemplate(String path, out String RootName)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                // A null resolver stops the document from fetching external resources such as DTDs
                // while loading.
                xd.XmlResolver = null;
                xd.Load(path);
                // Only the first child of "Template" is read as the root, and its name is returned
                // through RootName.
                XmlNode rootTag = xd.DocumentElement.ChildNodes[0];
                RootName = rootTag.Name;
                Dictionary<String, List<String>> retVal = new Dictionary<string, List<string>>();
                foreach (XmlNode node in rootTag.ChildNodes)
                {
                    // A repeated section name makes Add throw, so the whole load returns null.
                    retVal.Add(node.Name, new List<string>());
                    
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        // Values come from each child's first attribute, whatever its name, so a
                        // child with no attributes makes the whole load fail.
                        retVal[node.Name].Add(childNode.Attributes[0].Value.ToString());
                    }
                }
                return retVal;
            }
            catch (Exception)
            {
                // On failure RootName is empty and null is returned, so callers must check for
                // null.
                RootName = String.Empty;
                return null;
            }
        }

        public static Dictionary<String, Dictionary<String, String>> LoadTemplate(String path)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;
                xd.Load(path);
                Dictionary<String, Dictionary<String, String>> retVal = new Dictionary<string, Dictionary<string, string>>();
                foreach (XmlNode node in xd.DocumentElement.ChildNodes)
                {
                    retVal.Add(node.Name, new Dictionary<string, string>());
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        // Each child's element name is its key, so two children with the same name
                        // in one section make the load return null.
                        retVal[node.Name].Add(childNode.Name, childNode.Attributes[0].Value.ToString());
                    }
                }
                return retVal;
            }
            catch (Exception)
            {
                return null;
            }
        }
        

    }

    public class ConfigurablePS300
    {

    }
}
