/*
 * Turns a file into a list of MemoryNode trees. Parse first loads the file as XML. If the root is
 * a DATABASE element with version, level, size, language and country attributes, it walks the
 * document recursively into a new MemoryStructure of customer nodes, with circuits, equipment,
 * breakers and RCDs beneath them. Otherwise it hands the path to ETCParser, which looks up text
 * keys through GetTextFromLang. Failures are swallowed at each level, so a bad file yields null
 * and a bad element drops only its own subtree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DranelorFetcher.DataProviders;
using DranelorFetcher.Structures.Base;
using System.Xml;

namespace Controler
{
    public class EtcImporter
    {
        /// <summary>
        /// Created in the constructor and wired to GetTextFromLang there; used only for files that
        /// fail the epINSTROM check.
        /// </summary>
        ETCParser parser;
        Controler _controler;
        /// <summary>
        /// Replaced by a new MemoryStructure each time a file passes the epINSTROM check; Parse
        /// then returns its node list.
        /// </summary>
        MemoryStructure EPINSTROMStructure;

        public EtcImporter(Controler controler)
        {
            this.parser = new ETCParser();
            _controler = controler;
            // Set before any ParseFile call, so the parser can resolve text keys through the
            // controller's translations.
            parser.ProvideLanguageDataHandler = GetTextFromLang;
        }

        /// <summary>
        /// Returns the top-level nodes of the parsed file, or null when an exception escapes either
        /// branch. Example: a plain-text file makes XmlDocument.Load throw inside
        /// CheckForepINSTROM, which returns false, so the path goes on to ETCParser.
        /// </summary>
        public List<MemoryNode> Parse(string filePath)
        {
            try
            {
                if (CheckForepINSTROM(filePath))
                {
                    return EPINSTROMStructure.MemoryNodes;
                }
                var structure = parser.ParseFile(filePath);
                return structure.MemoryNodes;
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Passes the key itself as the default, so an untranslated key comes back unchanged; that
        /// equality is how a missing entry is detected and logged with the controller's current
        /// language. Example: key "X" absent from TRANSLATIONS returns "X" and logs one error.
        /// </summary>
        private string GetTextFromLang(string key)
        {
            string text = _controler.readString("TRANSLATIONS", key, key);
            if (key == text) Model.ProgramData.LogError("Translation Need for: " + key + "\n Lang version: " + _controler.getLang);
            return text;
        }

        /// <summary>
        /// Drops the controller and parser references. Later Parse calls still handle epINSTROM
        /// files, which need neither; other files reach the null parser, the exception is caught
        /// and Parse returns null.
        /// </summary>
        public void Dispose()
        {
            this._controler = null;
            this.parser = null;
        }


        #region EPINSTROM
        /// <summary> Method to check if file is epINSTROM type </summary>
        private bool CheckForepINSTROM(string FilePath)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched during Load.
                xDoc.XmlResolver = null;
                xDoc.Load(FilePath);

                //Check if document contains epINSTROM file structure
                if (   xDoc.DocumentElement.Name == "DATABASE"
                        && xDoc.DocumentElement.HasAttribute("version")
                        && xDoc.DocumentElement.HasAttribute("level")
                        && xDoc.DocumentElement.HasAttribute("size")
                        && xDoc.DocumentElement.HasAttribute("language")
                        && xDoc.DocumentElement.HasAttribute("country")
                    )
                {
                    EPINSTROMStructure = new MemoryStructure();
                    ParseEPInstromFile(xDoc);
                    xDoc = null;

                    // Forces a collection and waits for finalizers once the loaded XmlDocument is
                    // released, before reporting the match.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    return true;
                }

                return false;
            }
            catch (Exception) { }
            // Reached when Load or the root check throws, for example on a missing file or non-XML
            // content, so such files fall through to ETCParser.
            return false;
        }

        /// <summary> Method to transform epINSTROM file into our memory structure </summary>
        /// <param name="Document">Loaded document file</param>
        private void ParseEPInstromFile(XmlDocument Document)
        {
            // Each direct child of the root is treated as a customer. Children lacking any of the
            // seven required attributes, and non-element nodes, make GetCustomerNode return null
            // and are skipped together with their contents.
            foreach (XmlNode Node in Document.DocumentElement.ChildNodes)
            {
                MemoryNode Parent = GetCustomerNode(Node);

                if (Parent != null)
                {
                    EPINSTROMStructure.MemoryNodes.Add(Parent);
                    // The same XML node is passed on, so a CUSTOMER or PROJECT element maps back
                    // onto Parent and its children attach directly under the customer.
                    ParseNode(Node, Parent);
                }
            }
        }

        /// <summary> Method to get customer from epINSTROM file </summary>
        /// <param name="Node">Customer node</param>
        private MemoryNode GetCustomerNode(XmlNode Node)
        {
            try
            {
                // A missing attribute makes its indexer return null and the .Value access throw.
                // The catch turns that into a null result, so a customer is returned only when all
                // seven attributes exist.
                MemoryNode customerNode = new MemoryNode();
                customerNode.NodeType = MemoryStructure.NodeType.Customer;

                customerNode.NodeParameters.Add(MemoryStructure.NodeParameter.Hash, Node.Attributes["id"].Value);
                customerNode.NodeParameters.Add(MemoryStructure.NodeParameter.Name, Node.Attributes["Name1"].Value);
                customerNode.NodeParameters.Add(MemoryStructure.NodeParameter.Address, Node.Attributes["Address_Line1"].Value);
                customerNode.NodeParameters.Add(MemoryStructure.NodeParameter.Zip, Node.Attributes["Zip"].Value);
                customerNode.NodeParameters.Add(MemoryStructure.NodeParameter.City, Node.Attributes["City"].Value);
                customerNode.NodeParameters.Add(MemoryStructure.NodeParameter.Phone, Node.Attributes["Phone_No"].Value);

                customerNode.NodeParameters.Add(MemoryStructure.NodeParameter.Email, Node.Attributes["E-Mail"].Value);

                return customerNode;
            }
            catch (Exception) { }

            return null;
        }

        /// <summary> Method to parse epINSTROM node </summary>
        /// <param name="Node">Node to parse</param>
        /// <param name="Parent">Parent node</param>
        private void ParseNode(XmlNode Node, MemoryNode Parent)
        {
            try
            {
                MemoryNode CurrentNode = null;
                // Element names are matched upper-cased, so "Circuit" and "CIRCUIT" take the same
                // branch.
                switch (Node.Name.ToUpper())
                {
                    case "PROJECT":
                    case "CUSTOMER":
                        {
                            // These container elements create no node of their own; their
                            // descendants are attached to the current parent.
                            CurrentNode = Parent;
                            break;
                        }
                    case "CIRCUIT":
                        {
                            CurrentNode = new MemoryNode();
                            CurrentNode.NodeType = MemoryStructure.NodeType.Circuit;

                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.CircuitHash, Node.Attributes["id"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.CircuitName, Node.Attributes["Name"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.CircuitNominalCurrent, Node.Attributes["nominalcurrent"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.CircuitCharacteristic, Node.Attributes["characteristic"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.CircuitCrossection, Node.Attributes["crosssection"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.CircuitNumberOfConduction, Node.Attributes["numberofconduction"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.CircuitTypeOfConduction, Node.Attributes["typeofconduction"].Value);

                            break;
                        }
                    case "ELECTRICALEQUIPMENT":
                        {
                            CurrentNode = new MemoryNode();
                            CurrentNode.NodeType = MemoryStructure.NodeType.ElectricalEquipment;

                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.EquipmentHash, Node.Attributes["id"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.EquipmentName, Node.Attributes["id"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.EquipmentType, Node.Attributes["type"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.EquipmentNumberOfConduction, Node.Attributes["numberofconduction"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.EquipmentTypeOfConduction, Node.Attributes["typeofconduction"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.EquipmentCrossection, Node.Attributes["crosssection"].Value);

                            break;
                        }
                    case "DISTRIBUTIONCABINET":
                    // Both element kinds become circuit-breaker nodes carrying only id and Name.
                    case "SUPPLY_METER":
                        {
                            CurrentNode = new MemoryNode();
                            CurrentNode.NodeType = MemoryStructure.NodeType.CircuitBreaker;

                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.CircuitBreakerHash, Node.Attributes["id"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.CircuitBreakerName, Node.Attributes["Name"].Value);

                            break;
                        }
                    case "RCD":
                        {
                            CurrentNode = new MemoryNode();
                            CurrentNode.NodeType = MemoryStructure.NodeType.RCD;

                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.RcdHash, Node.Attributes["id"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.RcdText, Node.Attributes["Text"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.RcdNominalCurrent, Node.Attributes["nominalcurrent"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.RcdNominalFaultCurrent, Node.Attributes["nominalfaultcurrent"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.RcdType, Node.Attributes["type"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.RcdCharacteristic, Node.Attributes["Characteristic"].Value);

                            break;
                        }
                    // Any other name lands here, including "#text" or "#comment" for non-element
                    // nodes. Such nodes have no attributes, so reading "id" throws and the node is
                    // skipped.
                    default:
                        {
                            CurrentNode = new MemoryNode();
                            CurrentNode.NodeType = MemoryStructure.NodeType.ElectricalEquipment;

                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.CircuitBreakerHash, Node.Attributes["id"].Value);
                            CurrentNode.NodeParameters.Add(MemoryStructure.NodeParameter.EquipmentName, Node.Name);
                            break;
                        }
                }

                if (CurrentNode != null)
                {
                    // Keeps the customer node, reached through PROJECT or CUSTOMER, out of its own
                    // child list.
                    if (CurrentNode.NodeType != MemoryStructure.NodeType.Customer)
                        Parent.ChildNodes.Add(CurrentNode);

                    // Recursion depth follows the XML nesting. Each child call has its own catch,
                    // so one malformed child is dropped while its siblings are still parsed.
                    foreach (XmlNode node in Node.ChildNodes)
                        ParseNode(node, CurrentNode);
                }

            }
            catch (Exception) { }
        }
        #endregion
    }
}
