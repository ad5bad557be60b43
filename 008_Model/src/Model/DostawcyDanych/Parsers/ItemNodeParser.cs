/*
 * Converts a tree of itemNode objects into a MemoryNode tree, mapping node types, field keys and
 * field text through an embedded XML settings resource. The constructor loads that resource once.
 * Parse converts a node and then recurses over the children fetched from the data source.
 * GetNodeFromItemNode finds the node type's mapping and turns each key that has a "<type>_<key>"
 * entry into a NodeParameter. Values are translated through "Type…" or "Characteristic…" entries,
 * falling back to the raw text.
 */
using System;
using System.Collections.Generic;
using DranelorFetcher.Structures.Base;
using System.Xml;
using Model.Obiekty;

namespace Model.DostawcyDanych.Parsers
{
   public class ItemNodeParser
    {
        XmlDocument _linksDoc;
        IDataSource _source;
        public ItemNodeParser(IDataSource source)
        {
            _linksDoc = new XmlDocument();
            // The resource name is the namespace prefix plus the file name; if no such resource
            // exists, no stream comes back and loading fails, so construction fails.
            _linksDoc.Load(GetType().Module.Assembly.GetManifestResourceStream("Model.DostawcyDanych.Parsers."+"itemNodeToMemmoryNode.xml"));
            _source = source;
        }

        string GetLinkedValue(string key)
        {
            // The path is relative to the document, so Settings must be the root element; the
            // value is the element's first attribute, whatever its name.
            XmlNode node = _linksDoc.SelectSingleNode("./Settings/" + key);
            if (node != null)
            {
                return node.Attributes[0].Value;
            }
            else return null;
        }
        /// <summary>
        /// Like GetLinkedValue, but a missing element or any exception, such as a key that does not
        /// form a valid XPath step, returns Default.
        /// </summary>
        private string GetLinkedValueOrDefault(string Key, string Default)
        {
            try
            {
                XmlNode node = _linksDoc.SelectSingleNode("./Settings/" + Key);
                if (node != null)
                {
                    return node.Attributes[0].Value;
                }
                return Default;
            }
            catch
            {
                return Default;
            }
        }
       /// <summary>
       /// A node whose type has no mapping returns null, and then neither it nor any of its
       /// descendants appears in the result.
       /// </summary>
       public MemoryNode Parse(itemNode root)
       {
           MemoryNode currentNode = GetNodeFromItemNode(root);

           if (currentNode != null)
           {
               currentNode.ChildNodes = new List<MemoryNode>();
               List<itemNode> children = _source.getChildNodes(root);
               if (children != null && children.Count>0)
               {
                   for (int i = 0; i < children.Count; i++)
                   {
                       MemoryNode child = Parse(children[i]);
                       if (child != null)
                           currentNode.ChildNodes.Add(child);
                   
                   }
               }
           }
           return currentNode;
           
       }
       

       public MemoryNode GetNodeFromItemNode(itemNode node)
       {
           try
           {

               // The node type's name is used as the element name; without a mapping the method
               // returns null rather than throwing.
               string linked = GetLinkedValue(node.type.ToString());
               MemoryNode currentNode = null;
               if (!string.IsNullOrEmpty(linked))
               {
                   currentNode = new MemoryNode();
                   // A mapped name that is not a NodeType member makes Enum.Parse throw, which the
                   // catch turns into a null node.
                   currentNode.NodeType = (MemoryStructure.NodeType)Enum.Parse(typeof(MemoryStructure.NodeType), linked);
                  
                    // Department and CostCenter are always present; if a key later maps to either
                    // one, or two keys map to the same parameter, Add throws and the node becomes
                    // null.
                    currentNode.NodeParameters= new Dictionary<MemoryStructure.NodeParameter, string>() 
                   {
                       {MemoryStructure.NodeParameter.Department,node.Department},
                       {MemoryStructure.NodeParameter.CostCenter,node.Cost}
                   };
                   foreach(string key in node.keys)
                   {
                       // For example, a Mesuring_Point node with key TRE_Value1 looks up the
                       // element Mesuring_Point_TRE_Value1.
                       string path = GetLinkedValue(node.type.ToString()+"_"+ key);
                       MemoryStructure.NodeParameter value;
                       if(!string.IsNullOrEmpty(path)&& EnumTryParse(path,out value))
                       {
                           string convertedValue=string.Empty;
                           if(node.type == itemNode.NodeType.Mesuring_Point && key=="TRE_Value1")
                           {
                               convertedValue = GetLinkedValueOrDefault("Type"+node.getTextValue(key), node.getTextValue(key));
                           }
                           else
                           {
                              // Spaces, '<', '.' and '/' are removed so the text can form part of
                              // an element name; for example "1.5 mA" looks up Characteristic15mA.
                              convertedValue = GetLinkedValueOrDefault("Characteristic"+node.getTextValue(key).Replace(" ","").Replace("<","").Replace(".","").Replace("/",""), node.getTextValue(key));
                           }

                           currentNode.NodeParameters.Add(value,convertedValue);
                       }
                   }
               }
               return currentNode;
           }
           catch (Exception ex)
           {
               Logger.WriteError("GetNodeFromItemNode fail for" + node.type.ToString());
               return null;
           }
           
       }
       /// <summary>
       /// Enum.Parse here is case-sensitive; on failure Name is assigned only to satisfy the out
       /// parameter, and false tells the caller to skip the key.
       /// </summary>
       bool EnumTryParse(string value, out MemoryStructure.NodeParameter param)
       {
           try
           {
               param = (MemoryStructure.NodeParameter)Enum.Parse(typeof(MemoryStructure.NodeParameter), value);
               return true;
           }
           catch (Exception ex)
           {
               param = MemoryStructure.NodeParameter.Name;
               return false;
           }
       }
       /// <summary>
       /// Clears both references; Parse or any lookup after this call fails on the null fields.
       /// </summary>
       public void Dispose()
       {
           _source = null;
           _linksDoc = null;   

       }
    }
}
