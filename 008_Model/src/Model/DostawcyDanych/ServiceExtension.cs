/*
 * Converts between the application's own objects and the PrivaRen.Database.Structure records, with
 * one extension method for each direction of each pair. Tree nodes map to Tree rows whose extra
 * fields become key/value TreeValues, and the node type picks which TRE_Value slots go under which
 * key. Tests, measurements, people, users and templates are copied field by field, with enums
 * stored as their integer values. Measurement Type 2 marks a medical test and Type 3 an other
 * test, and the reading methods return null for any other Type. The class keeps no state of its
 * own; only ConvertToItemNode calls outside itself, to the IDataSource it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrivaRen.Database.Structure;
using Model.Obiekty;
using System.IO;

namespace Model.DostawcyDanych
{
    /// <summary>
    /// Klasa statyczna odpowiedzialna za konwersję obiektów aplikacji do obiektów EngineDatabase
    /// Dzięki temu będziej możliwe ujednolicenie danych tworzonych w oparciu o obiekty BRITELIN oraz z usług EngineUsługi
    /// </summary>
    internal static class ServiceExtension
    {
        /// <summary>
        /// Metoda konwertująca obiekt gałęzi drzewa na obiekt Engine Tree
        /// </summary>
        /// <param name="node">instancja klasy itemNode</param>
        /// <param name="CustomerId">Id klienta</param>
        /// <returns>Instancja klasy PrivaRen.Database.Structure.Tree</returns>
        internal static Tree ConvertToTree(this itemNode node, Int64 CustomerId)
        {
            // The header fields are copied first. State and Type are stored as the integer values
            // of itemNode.itemState and itemNode.type, and ConvertToItemNode casts them back, so
            // both enums must keep the numbering used by stored rows.
            Tree tree = new Tree {ShortName =  node.ShortName, Name = node.Name, ParentId = node.getParentID, State = ((Int32)node.itemState), Index = node.Index, Type = (Int32)(node.type)};
            // CustomerId comes from the caller and not from the node, so the same node would be
            // written under whichever customer the caller passes.
            tree.CustomerId = CustomerId;
            DateTime date = DateTime.Now;
            // AddDate is set only when the node's stored date text parses as a DateTime under the
            // current culture. Otherwise the Tree keeps whatever AddDate it was constructed with.
            if (DateTime.TryParse(node.getTextValue(itemNode.TREEFILED.TRE_ADD_Date), out date))
                tree.AddDate = date;
            // TreeId has to be set before the switch, because every TreeValue below copies
            // tree.TreeId when it is created. If this line moved after the switch, the values
            // would carry the Tree's earlier id.
            tree.TreeId = node.getID;
            // Each case writes a fixed list of TRE_Value slots under fixed key strings.
            // ConvertToItemNode reads them back by the same strings into the same slots. Any node
            // type without a case gets a Tree with no TreeValues.
            switch (node.type)
            {
                case itemNode.NodeType.Customer:
                    // For Customer, slots Value1 to Value5 become Address, ZipCode, City, Phone
                    // and Email.
                    tree.TreeValues.Add(new PrivaRen.Database.Structure.TreeValue { Key = "Address", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value1) });
                    tree.TreeValues.Add(new TreeValue { Key = "ZipCode", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value2) });
                    tree.TreeValues.Add(new TreeValue { Key = "City", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value3) });
                    tree.TreeValues.Add(new TreeValue { Key = "Phone", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value4) });
                    tree.TreeValues.Add(new TreeValue { Key = "Email", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value5) });
                    break;
                // Object uses the same first five keys as Customer in the same slots, then adds
                // Mains, Voltage, Frequency, meter data and Description in Value6 to Value11.
                case itemNode.NodeType.Object:
                    tree.TreeValues.Add(new TreeValue { Key = "Address", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value1) });
                    tree.TreeValues.Add(new TreeValue { Key = "ZipCode", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value2) });
                    tree.TreeValues.Add(new TreeValue { Key = "City", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value3) });
                    tree.TreeValues.Add(new TreeValue { Key = "Phone", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value4) });
                    tree.TreeValues.Add(new TreeValue { Key = "Email", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value5) });
                    tree.TreeValues.Add(new TreeValue { Key = "Mains", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value6) });
                    tree.TreeValues.Add(new TreeValue { Key = "Voltage", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value7) });
                    tree.TreeValues.Add(new TreeValue { Key = "Frequency", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value8) });
                    tree.TreeValues.Add(new TreeValue { Key = "MeterSerialNumber", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value9) });
                    tree.TreeValues.Add(new TreeValue { Key = "MeterReadingValue", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value10) });
                    tree.TreeValues.Add(new TreeValue { Key = "Description", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value11) });
                    break;
                // The Room keys are compared as exact strings when read back, so a spelling such
                // as "Lenght" or "FloorClasyfication" has to match in both methods or the value
                // comes back missing.
                case itemNode.NodeType.Room:
                    tree.TreeValues.Add(new TreeValue { Key = "Lenght", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value1) });
                    tree.TreeValues.Add(new TreeValue { Key = "Width", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value2) });
                    tree.TreeValues.Add(new TreeValue { Key = "Height", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value3) });
                    tree.TreeValues.Add(new TreeValue { Key = "UsageArea", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value4) });
                    tree.TreeValues.Add(new TreeValue { Key = "UsageVolume", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value5) });
                    tree.TreeValues.Add(new TreeValue { Key = "FloorType", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value6) });
                    tree.TreeValues.Add(new TreeValue { Key = "FloorManufacturer", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value7) });
                    tree.TreeValues.Add(new TreeValue { Key = "FloorClasyfication", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value8) });
                    tree.TreeValues.Add(new TreeValue { Key = "FloorColor", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value9) });
                    break;
                // Mesuring_Point uses Value1 to Value5. Type and WireType here sit in the same
                // slots as in Machine, but the fifth slot is Localization and not NominalCurrent.
                case itemNode.NodeType.Mesuring_Point:
                    tree.TreeValues.Add(new TreeValue { Key = "Type", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value1) });
                    tree.TreeValues.Add(new TreeValue { Key = "WireType", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value2) });
                    tree.TreeValues.Add(new TreeValue { Key = "WireCount", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value3) });
                    tree.TreeValues.Add(new TreeValue { Key = "CrossSection", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value4) });
                    tree.TreeValues.Add(new TreeValue { Key = "Localization", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value5) });
                    break;
                // RCD writes four keys, with Characteristic in Value1. The same key name can sit
                // in a different slot for another node type (Machine keeps Characteristic in
                // Value6), because the mapping is set per type.
                case itemNode.NodeType.RCD:
                    tree.TreeValues.Add(new TreeValue { Key = "Characteristic", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value1) });
                    tree.TreeValues.Add(new TreeValue { Key = "Type", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value2) });
                    tree.TreeValues.Add(new TreeValue { Key = "IdN", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value3) });
                    tree.TreeValues.Add(new TreeValue { Key = "IN", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value4) });
                    break;
                // EL_Circuit shares Characteristic, Type, WireCount and CrossSection with other
                // types but puts NominalCurrent in Value5.
                case itemNode.NodeType.EL_Circuit:
                    tree.TreeValues.Add(new TreeValue { Key = "Characteristic", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value1) });
                    tree.TreeValues.Add(new TreeValue { Key = "Type", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value2) });
                    tree.TreeValues.Add(new TreeValue { Key = "WireCount", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value3) });
                    tree.TreeValues.Add(new TreeValue { Key = "CrossSection", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value4) });
                    tree.TreeValues.Add(new TreeValue { Key = "NominalCurrent", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value5) });
                    break;
                // Machine uses six slots. Characteristic is last here, so the slot must be looked
                // up by node type and never by key alone.
                case itemNode.NodeType.Machine:
                    tree.TreeValues.Add(new TreeValue { Key = "Type", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value1) });
                    tree.TreeValues.Add(new TreeValue { Key = "WireType", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value2) });
                    tree.TreeValues.Add(new TreeValue { Key = "WireCount", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value3) });
                    tree.TreeValues.Add(new TreeValue { Key = "CrossSection", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value4) });
                    tree.TreeValues.Add(new TreeValue { Key = "NominalCurrent", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value5) });
                    tree.TreeValues.Add(new TreeValue { Key = "Characteristic", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value6) });
                    break;
                // Device skips Value7 and Value15 and jumps from Value14 to Value16. Those slots
                // are not written to the database by this method.
                case itemNode.NodeType.Device:
                    tree.TreeValues.Add(new TreeValue { Key = "NominalVoltage", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value1) });
                    tree.TreeValues.Add(new TreeValue { Key = "Type", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value2) });
                    tree.TreeValues.Add(new TreeValue { Key = "SerialNumber", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value3) });
                    tree.TreeValues.Add(new TreeValue { Key = "NominalPower", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value4) });
                    tree.TreeValues.Add(new TreeValue { Key = "NominalCurrent", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value5) });
                    tree.TreeValues.Add(new TreeValue { Key = "Manufacturer", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value6) });
                    tree.TreeValues.Add(new TreeValue { Key = "Description", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value8) });
                    tree.TreeValues.Add(new TreeValue { Key = "ProtectionClass", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value9) });
                    tree.TreeValues.Add(new TreeValue { Key = "Phase", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value10) });
                    tree.TreeValues.Add(new TreeValue { Key = "Certyficates", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value11) });
                    tree.TreeValues.Add(new TreeValue { Key = "AppliedParts", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value12) });
                    tree.TreeValues.Add(new TreeValue { Key = "TouchableParts", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value13) });
                    tree.TreeValues.Add(new TreeValue { Key = "Cycle", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value14) });
                    tree.TreeValues.Add(new TreeValue { Key = "ProductionYear", TreeId = tree.TreeId, Value = node.getTextValue(itemNode.TREEFILED.TRE_Value16) });
                    // Department and Cost come from node properties rather than TRE slots, and
                    // ConvertToItemNode assigns them back to the same properties.
                    tree.TreeValues.Add(new TreeValue { Key = "Department", TreeId = tree.TreeId, Value = node.Department });
                    tree.TreeValues.Add(new TreeValue { Key = "Cost", TreeId = tree.TreeId, Value = node.Cost });
                    break;
            }
            // The Tree is only built and returned here; nothing in this method saves it.
            return tree;
        }

        /// <summary>
        /// Metoda konwertująca obiekt PrivaRen.Treee do instancji klasy itemNode
        /// </summary>
        /// <param name="treeItem">instancja PrivaRen.Tree</param>
        /// <returns>instancja klasy itemNode</returns>
        internal static itemNode ConvertToItemNode(this Tree treeItem, IDataSource source)
        {
            // The constructor gets element type, state and parent id in a dictionary keyed by the
            // TREEFILED enum names, because ToString turns each enum value into its name.
            Dictionary<string, object> loadValues = new Dictionary<string, object>();
            loadValues.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), treeItem.Type);
            loadValues.Add(itemNode.TREEFILED.TRE_State.ToString(), treeItem.State);
            loadValues.Add(itemNode.TREEFILED.TRE_ParentID.ToString(), treeItem.ParentId);
            // IsNew is false because the node is rebuilt from a stored row. ID and names are set
            // in the initializer, so they are already in place when the lines below run.
            itemNode node = new itemNode(loadValues, source) { IsNew = false, getID = treeItem.TreeId, ShortName = treeItem.ShortName, Name = treeItem.Name };
            // The node type is set again from the stored integer by a direct cast. The switch
            // below relies on it, and an integer with no matching NodeType falls through with no
            // extra fields loaded.
            node.type = (itemNode.NodeType)(treeItem.Type);
            // The id and parent id are also written into the node's field storage with
            // updateValue, so they sit both in properties and in the TREEFILED slots. Every
            // updateValue call in this method passes true.
            node.updateValue(itemNode.TREEFILED.TREk_1_ID, treeItem.TreeId, true);
            node.updateValue(itemNode.TREEFILED.TRE_ParentID, treeItem.ParentId, true);
            node.itemState = (itemNode.State)treeItem.State;
            // AddDate goes in as a DateTime, while ConvertToTree reads the same slot back as text
            // with getTextValue and parses it.
            node.updateValue(itemNode.TREEFILED.TRE_ADD_Date, treeItem.AddDate, true);
            node.Index = treeItem.Index;
            // This switch mirrors the one in ConvertToTree case for case, reading each key into
            // the slot it came from.
            switch (node.type)
            {
                case itemNode.NodeType.Customer:
                    // Each lookup takes the first TreeValue whose Key matches exactly, so a
                    // duplicate key later in the list is ignored. A missing key yields the default
                    // of the Value type, and that default is still passed to updateValue. Every
                    // lookup scans the whole TreeValues list.
                    node.updateValue(itemNode.TREEFILED.TRE_Value1, treeItem.TreeValues.Where(t => t.Key == "Address").Select(t => t.Value).FirstOrDefault(),true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value2, treeItem.TreeValues.Where(t => t.Key == "ZipCode").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value3, treeItem.TreeValues.Where(t => t.Key == "City").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value4, treeItem.TreeValues.Where(t => t.Key == "Phone").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value5, treeItem.TreeValues.Where(t => t.Key == "Email").Select(t => t.Value).FirstOrDefault(), true);
                    break;
                // Object reads the same five keys as Customer, then the six Object-only keys into
                // Value6 to Value11.
                case itemNode.NodeType.Object:
                    node.updateValue(itemNode.TREEFILED.TRE_Value1, treeItem.TreeValues.Where(t => t.Key == "Address").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value2, treeItem.TreeValues.Where(t => t.Key == "ZipCode").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value3, treeItem.TreeValues.Where(t => t.Key == "City").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value4, treeItem.TreeValues.Where(t => t.Key == "Phone").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value5, treeItem.TreeValues.Where(t => t.Key == "Email").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value6, treeItem.TreeValues.Where(t => t.Key == "Mains").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value7, treeItem.TreeValues.Where(t => t.Key == "Voltage").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value8, treeItem.TreeValues.Where(t => t.Key == "Frequency").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value9, treeItem.TreeValues.Where(t => t.Key == "MeterSerialNumber").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value10, treeItem.TreeValues.Where(t => t.Key == "MeterReadingValue").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value11, treeItem.TreeValues.Where(t => t.Key == "Description").Select(t => t.Value).FirstOrDefault(), true);
                    break;
                // The Room lookups use the same exact strings written by ConvertToTree, including
                // their spelling.
                case itemNode.NodeType.Room:
                    node.updateValue(itemNode.TREEFILED.TRE_Value1, treeItem.TreeValues.Where(t => t.Key == "Lenght").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value2, treeItem.TreeValues.Where(t => t.Key == "Width").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value3, treeItem.TreeValues.Where(t => t.Key == "Height").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value4, treeItem.TreeValues.Where(t => t.Key == "UsageArea").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value5, treeItem.TreeValues.Where(t => t.Key == "UsageVolume").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value6, treeItem.TreeValues.Where(t => t.Key == "FloorType").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value7, treeItem.TreeValues.Where(t => t.Key == "FloorManufacturer").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value8, treeItem.TreeValues.Where(t => t.Key == "FloorClasyfication").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value9, treeItem.TreeValues.Where(t => t.Key == "FloorColor").Select(t => t.Value).FirstOrDefault(), true);
                    break;
                // Mesuring_Point reads Localization back into Value5, the slot where ConvertToTree
                // took it from.
                case itemNode.NodeType.Mesuring_Point:
                    node.updateValue(itemNode.TREEFILED.TRE_Value1, treeItem.TreeValues.Where(t => t.Key == "Type").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value2, treeItem.TreeValues.Where(t => t.Key == "WireType").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value3, treeItem.TreeValues.Where(t => t.Key == "WireCount").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value4, treeItem.TreeValues.Where(t => t.Key == "CrossSection").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value5, treeItem.TreeValues.Where(t => t.Key == "Localization").Select(t => t.Value).FirstOrDefault(), true);
                    break;
                // RCD reads four keys. Keys that the row holds for any other type are ignored.
                case itemNode.NodeType.RCD:
                    node.updateValue(itemNode.TREEFILED.TRE_Value1, treeItem.TreeValues.Where(t => t.Key == "Characteristic").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value2, treeItem.TreeValues.Where(t => t.Key == "Type").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value3, treeItem.TreeValues.Where(t => t.Key == "IdN").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value4, treeItem.TreeValues.Where(t => t.Key == "IN").Select(t => t.Value).FirstOrDefault(), true);
                    break;
                // EL_Circuit reads NominalCurrent into Value5, matching the write side.
                case itemNode.NodeType.EL_Circuit:
                    node.updateValue(itemNode.TREEFILED.TRE_Value1, treeItem.TreeValues.Where(t => t.Key == "Characteristic").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value2, treeItem.TreeValues.Where(t => t.Key == "Type").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value3, treeItem.TreeValues.Where(t => t.Key == "WireCount").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value4, treeItem.TreeValues.Where(t => t.Key == "CrossSection").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value5, treeItem.TreeValues.Where(t => t.Key == "NominalCurrent").Select(t => t.Value).FirstOrDefault(), true);
                    break;
                // Machine reads Characteristic into Value6, not Value1 as RCD and EL_Circuit do.
                case itemNode.NodeType.Machine:
                    node.updateValue(itemNode.TREEFILED.TRE_Value1, treeItem.TreeValues.Where(t => t.Key == "Type").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value2, treeItem.TreeValues.Where(t => t.Key == "WireType").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value3, treeItem.TreeValues.Where(t => t.Key == "WireCount").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value4, treeItem.TreeValues.Where(t => t.Key == "CrossSection").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value5, treeItem.TreeValues.Where(t => t.Key == "NominalCurrent").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value6, treeItem.TreeValues.Where(t => t.Key == "Characteristic").Select(t => t.Value).FirstOrDefault(), true);
                    break;
                // Device fills the same slots ConvertToTree wrote from, leaving Value7 and Value15
                // untouched.
                case itemNode.NodeType.Device:
                    node.updateValue(itemNode.TREEFILED.TRE_Value1, treeItem.TreeValues.Where(t => t.Key == "NominalVoltage").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value2, treeItem.TreeValues.Where(t => t.Key == "Type").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value3, treeItem.TreeValues.Where(t => t.Key == "SerialNumber").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value4, treeItem.TreeValues.Where(t => t.Key == "NominalPower").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value5, treeItem.TreeValues.Where(t => t.Key == "NominalCurrent").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value6, treeItem.TreeValues.Where(t => t.Key == "Manufacturer").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value8, treeItem.TreeValues.Where(t => t.Key == "Description").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value9, treeItem.TreeValues.Where(t => t.Key == "ProtectionClass").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value10, treeItem.TreeValues.Where(t => t.Key == "Phase").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value11, treeItem.TreeValues.Where(t => t.Key == "Certyficates").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value12, treeItem.TreeValues.Where(t => t.Key == "AppliedParts").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value13, treeItem.TreeValues.Where(t => t.Key == "TouchableParts").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value14, treeItem.TreeValues.Where(t => t.Key == "Cycle").Select(t => t.Value).FirstOrDefault(), true);
                    node.updateValue(itemNode.TREEFILED.TRE_Value16, treeItem.TreeValues.Where(t => t.Key == "ProductionYear").Select(t => t.Value).FirstOrDefault(), true);
                    // Department and Cost go to properties and not to TRE slots, mirroring how
                    // ConvertToTree took them.
                    node.Department = treeItem.TreeValues.Where(t => t.Key == "Department").Select(t => t.Value).FirstOrDefault();
                    node.Cost = treeItem.TreeValues.Where(t => t.Key == "Cost").Select(t => t.Value).FirstOrDefault();
                    break;
                    
            }
            // The last test date is looked up through the supplied data source only after every
            // field is set, so the node passed in already carries its id and type. A null source
            // would throw here.
            node.LastTest = source.getLastTestDate(node);
            return node;
        }

       

        /// <summary>
        /// Metoda konwertująca obiekt testu EngineDatabase na obiekt testu BritelinDatabase
        /// </summary>
        internal static Model.Obiekty.Test ConvertToBRITELINTest(this PrivaRen.Database.Structure.Test dbTest)
        {
            // A null input gives a null result and nothing else is read.
            if (dbTest != null)
            {                
                // The constructor receives dbTest.Inspector, but Inspector is then replaced by one
                // that holds only the BRITELINUser id. The inspector text survives in USER. Evaluation
                // and TesterUsed are cast by integer value, so Settings.Evaluate and
                // Settings.TesterModel must keep the numbering that stored records use.
                Model.Obiekty.Test test = new Model.Obiekty.Test(dbTest.TestId, dbTest.TreeId, dbTest.TestDate, dbTest.Inspector, (Settings.Evaluate)dbTest.Evaluation);
                // The stored sequence name becomes the test's Norm, and ConvertToEngineTest writes
                // Norm back into SequenceName.
                test.Norm = dbTest.SequenceName;
                test.Inspector = new Model.Obiekty.Inspector() { ID = dbTest.BRITELINUser };
                test.ProtectionClass = dbTest.ProtectionCLass;
                // TesterModel must be set before the next line, because the TestingDevice built
                // there copies test.TesterModel into its Model.
                test.TesterModel = (Settings.TesterModel)dbTest.TesterUsed;
                // The device is rebuilt only from the four stored tester fields: serial number,
                // software version, name and model.
                test.Tester = new TestingDevice() { SerialNumber = dbTest.TesterSerialNumber, SoftwareVersion = dbTest.TesterSoftware , Model =  test.TesterModel , Name = dbTest.Tester};
                test.USER = dbTest.Inspector;
                return test;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Metoda konwertująca obiekt testu BritelinDatabase do obiektu EngineDatabase
        /// </summary>
        /// <param name="britelinTest">test pochodzący z BritelinDatabase</param>
        /// <returns>test Engine</returns>
        internal static PrivaRen.Database.Structure.Test ConvertToEngineTest(this Model.Obiekty.Test britelinTest)
        {
            // A null input gives null. Otherwise a new engine Test is filled from the application
            // test, as the reverse of ConvertToBRITELINTest.
            if (britelinTest != null)
            {
                // With no Inspector, BRITELINUser is written as -1. ConvertToBRITELINTest then builds an
                // Inspector with ID -1, not a null one. With no Tester, the Tester text is the
                // TesterModel enum name and the serial number and software are empty strings.
                // Reading it back yields a TestingDevice with that name and empty fields.
                PrivaRen.Database.Structure.Test test = new PrivaRen.Database.Structure.Test()
                {
                    Evaluation = (Int32)britelinTest.Evaluate,
                    BRITELINUser = britelinTest.Inspector != null ? britelinTest.Inspector.ID : -1,
                    Inspector = britelinTest.USER,
                    ProtectionCLass = britelinTest.ProtectionClass,
                    SequenceName = britelinTest.Norm,
                    TestDate = britelinTest.Date,
                    Tester = britelinTest.Tester != null ? britelinTest.Tester.Name : britelinTest.TesterModel.ToString(),
                    TesterSerialNumber = britelinTest.Tester != null ? britelinTest.Tester.SerialNumber : string.Empty,
                    TesterSoftware = britelinTest.Tester != null ? britelinTest.Tester.SoftwareVersion : string.Empty,
                    TesterUsed = (Int32)britelinTest.TesterModel,
                    TestId = britelinTest.ID,
                    TreeId = britelinTest.treID
                };
                // Evaluation and TesterUsed are written as the integer values of their enums,
                // which ConvertToBRITELINTest casts back.
                return test;
            }
            else
            {
                // This null result matches the null-in, null-out rule of ConvertToBRITELINTest.
                return null;
            }
        }


        /// <summary>
        /// Metoda konwertująca obiekt pomiaru elektrycznego EngineDatabase do obiektu BritelinDatabase
        /// </summary>
        /// <param name="measurment">Pomiar elektryczny pochodzący z EngineDatabase</param>
        /// <returns>TestPrototype</returns>
        internal static TestPrototype ConvertToBRITELINElectricalTest(this PrivaRen.Database.Structure.Measurment measurment)
        {
            // The whole mapping for electrical measurements is delegated to
            // TestPrototype.TestFromEngineMeasrument, so any change to it belongs there.
            return Model.Obiekty.TestPrototype.TestFromEngineMeasrument(measurment);
        }

        /// <summary>
        /// Builds a file record from a measurement, treating Description as a file path. For
        /// example, Description "C:\data\scan.pdf" gives fileName "scan.pdf" and fileType ".pdf",
        /// with the dot kept. A Description with no extension gives an empty fileType.
        /// </summary>
        internal static ValueBinary ConvertToBRITELINMeasurmentFile(this PrivaRen.Database.Structure.Measurment measurment)
        {
            // creationTime is the measurement date and not a file-system time. The measurement id
            // is reused as the file id.
            var FileData = new Model.Pomocnicze.FileSettings(){
                creationTime = measurment.Date,
                fileName = Path.GetFileName(measurment.Description),
                fileType = Path.GetExtension(measurment.Description),
                ID = measurment.MeasurmentId,
            };
            // Only metadata is passed to ValueBinary here; no file content is read from the
            // measurement.
            Model.Obiekty.ValueBinary File = new ValueBinary(FileData);

            // The id is set on the ValueBinary as well as on its FileSettings, so both carry
            // MeasurmentId.
            File.ID = measurment.MeasurmentId;
            return File;
        }
        /// <summary>
        /// Metoda konwertująca obiekt BritelinDatabaseTestPrototype do obiektu Engine.Measurment
        /// </summary> 
        /// <param name="prototype">obiekt pochodzący z BritelinDatabase</param>
        /// <returns>Pomiar</returns>
        internal static PrivaRen.Database.Structure.Measurment ConvertToEngineMeasurment(this Model.Obiekty.TestPrototype prototype)
        {
            // The reverse of ConvertToBRITELINElectricalTest, also delegated entirely to
            // TestPrototype.
            return Model.Obiekty.TestPrototype.MeasrumentFromTestPrototype(prototype);
        }


        /// <summary>
        /// Metoda konwertująca obiekt pomiaru EngineDatabase do obiektu BritelinDatabase
        /// </summary>
        /// <returns>OtherTest</returns>
        internal static OtherTest ConvertoToBRITELINOtherTest(this PrivaRen.Database.Structure.Measurment measurment)
        {
            // Only Type 3 is read as an OtherTest. Null or any other type gives null, the same
            // pattern as ConvertToBRITELINMedicalTest with Type 2.
            if (measurment != null && measurment.Type == 3)
            {
                // The measurement's own TestId and MeasurmentId become the OtherTest's TestId and
                // ID, and SubType becomes its Name.
                OtherTest other = new OtherTest();
                other.TestId = measurment.TestId;
                other.ID = measurment.MeasurmentId;
                other.Name = measurment.SubType;
                other.Date = measurment.Date;
                // The stored integer is cast to Settings.Evaluate by value, matching the (Int32)
                // cast in ConvertoToPrivaRenMeasurment.
                other.Eval = (Settings.Evaluate)measurment.Evaluate;
                // A new list is used, so the result holds exactly one sub-test per
                // MeasurmentValue, in stored order.
                other.TestList = new List<OtherSubTest>();
                foreach (PrivaRen.Database.Structure.MeasurmentValue measVal in measurment.MeasurmentValues)
                {
                    OtherSubTest sub = new OtherSubTest();
                    // Each sub-test points back to its parent OtherTest through Owner.
                    sub.Owner = other;
                    sub.Name = measVal.Key;
                    // SubValue carries the limit and Value the reading.
                    // ConvertoToPrivaRenMeasurment writes them back from MyST_Limit and
                    // MyST_Value into the same two fields.
                    sub.AddValue(OtherSubTest.TreeField.MyST_Limit, measVal.SubValue);
                    sub.AddValue(OtherSubTest.TreeField.MyST_Value, measVal.Value);
                    // Every sub-test gets the parent measurement's id and not an id of its own, so
                    // all sub-tests of one OtherTest share an ID.
                    sub.ID = other.ID;
                    // Evaluate is stored as the raw integer. ConvertoToPrivaRenMeasurment writes
                    // it from TryGetEvaluate cast to Int32.
                    Int32 eval =measVal.Evaluate;
                    sub.AddValue(OtherSubTest.TreeField.MyST_Evaluate, eval);
                    // The description is stored last. ConvertoToPrivaRenMeasurment reads it from
                    // MyST_Description into the value's Description.
                    sub.AddValue(OtherSubTest.TreeField.MyST_Description, measVal.Description);
                    other.TestList.Add(sub);
                }
                // The OtherTest is returned with Eval taken from the measurement and not
                // recomputed from its sub-tests.
                return other;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Metoda konwertująca obiekt BritelinDatabase.OtherTest do Engine.Measurment
        /// </summary>
        /// <param name="otherTest">Obiekt pochodzący z BritelinDatabase</param>
        /// <returns>Pomiar</returns>
        internal static PrivaRen.Database.Structure.Measurment ConvertoToPrivaRenMeasurment(this OtherTest otherTest, Int64 testId)
        {
            // The measurement is tagged Type 3 so ConvertoToBRITELINOtherTest accepts it on the way
            // back. TestId comes from the testId argument, not from otherTest.TestId, so the
            // caller decides which test it belongs to.
            PrivaRen.Database.Structure.Measurment measurment = new PrivaRen.Database.Structure.Measurment
            {
                MeasurmentId = otherTest.ID,
                SubType = otherTest.Name,
                Date = otherTest.Date,

                Type = 3,
                TestId = testId,
                Evaluate = (Int32)otherTest.Eval
            };
            // MeasurmentValues keep the order of TestList, and each sub-test's Name becomes the
            // Key that ConvertoToBRITELINOtherTest turns back into the sub-test name.
            for (Int32 index = 0; index < otherTest.TestList.Count; index++)
                measurment.MeasurmentValues.Add(new PrivaRen.Database.Structure.MeasurmentValue { Description = otherTest.TestList[index].GetTextValue(OtherSubTest.TreeField.MyST_Description), Evaluate = (Int32)otherTest.TestList[index].TryGetEvaluate(), Key = otherTest.TestList[index].Name, SubValue = otherTest.TestList[index].GetTextValue(OtherSubTest.TreeField.MyST_Limit), Value = otherTest.TestList[index].GetTextValue(OtherSubTest.TreeField.MyST_Value) });

            // Unlike the reverse method, nothing here checks for null, so a null otherTest or a
            // null TestList throws before this point.
            return measurment;
        }

        /// <summary>
        /// Metoda konwertująca obiekt PrivaRen.Measurment do obiektu BritelinDatabase.TestsStructure.DFPlus.MedicalTest
        /// </summary>
        /// <param name="measurment">Pomiar EngineDatabase</param>
        /// <returns>Obiekt BritelinDatabase.TestsStructure.DFPlus.MedicalTest</returns>
        internal static Model.Obiekty.TestsStructure.DFPlus.MedicalTest ConvertToBRITELINMedicalTest(this PrivaRen.Database.Structure.Measurment measurment)
        {
            // Only Type 2 is read as a medical test. Null or any other type returns null.
            if (measurment != null && measurment.Type == 2)
            {
                // The measurement id and its TestId map to the medical test's ID and TestTableID,
                // which ConvertToEngineMedicalTest writes back into the same two fields.
                Model.Obiekty.TestsStructure.DFPlus.MedicalTest df = new Model.Obiekty.TestsStructure.DFPlus.MedicalTest();
                df.ID = measurment.MeasurmentId;
                df.TestTableID = measurment.TestId;
                // SubType must be the exact name of a TestType member, as written by
                // ConvertToEngineMedicalTest through ToString. Enum.Parse is case-sensitive here
                // and throws on an unknown name or null, so renaming a TestType member breaks
                // reading of stored rows.
                df.Result.TestType = (DranelorFetcher.Structures.Base.MemoryStructure.TestType)Enum.Parse(typeof(DranelorFetcher.Structures.Base.MemoryStructure.TestType), measurment.SubType);
                // The results dictionary is replaced with an empty one before AddResult fills it,
                // so nothing from the default-constructed result remains.
                df.Result.MeasurementResults = new Dictionary<DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator, String>();
                // The engine integer is cast to the DranelorFetcher Evaluate enum by value,
                // mirroring the (Int32) cast in ConvertToEngineMedicalTest.
                df.Result.Evaluation = (DranelorFetcher.Structures.Base.MemoryStructure.Evaluate)measurment.Evaluate;
                // Each stored value is passed back with its Key as text. Turning that text into a
                // ResultIdentificator is left to AddResult.
                foreach (PrivaRen.Database.Structure.MeasurmentValue measV in measurment.MeasurmentValues)
                    df.AddResult(measV.Key, measV.Value, measV.Description);
                // The per-value Evaluate stored on each MeasurmentValue is not read; only the
                // measurement-level Evaluation is restored.
                return df;
            }
            else
            {
                // Returning null lets callers try the other converters on the same measurement.
                return null;
            }
        }


        /// <summary>
        /// Metoda konwertująca BritelinDatabase.TestsStructure.DFPlus.MedicalTest do PrivaRen.Measurment
        /// </summary>
        /// <param name="medicalTest">Obiekt BritelinDatabase.TestsStructure.DFPlus.MedicalTest</param>
        /// <returns>PrivaRen.Database.Structure.Measurment</returns>
        internal static PrivaRen.Database.Structure.Measurment ConvertToEngineMedicalTest(this Model.Obiekty.TestsStructure.DFPlus.MedicalTest medicalTest, Model.Obiekty.Test RootTest)
        {
            // RootTest must not be null, because the measurement date is taken from it and not
            // from medicalTest. Type 2 is the value ConvertToBRITELINMedicalTest checks on the way
            // back, and Description is always empty.
            PrivaRen.Database.Structure.Measurment measurment = new Measurment
            {
                MeasurmentId = medicalTest.ID,
                TestId = medicalTest.TestTableID,
                SubType =  medicalTest.Result.TestType.ToString(),
                Evaluate = (Int32)medicalTest.Result.Evaluation,
                Date = RootTest.Date,
                Type = 2,
                Description = string.Empty
            };
            // Every stored value carries the measurement-level Evaluate, so per-field evaluation
            // is not kept. Key is the ResultIdentificator name, and ConvertToBRITELINMedicalTest hands
            // it back to AddResult as text.
            foreach(KeyValuePair<DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator ,string> kvp in medicalTest.ResultsValues)
            {
                // The key is kept as a ResultIdentificator and only turned into its name when the
                // value is stored.
                DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator key = kvp.Key;
                String Value = kvp.Value;
                // The description is looked up for each field from the medical test and not stored
                // in ResultsValues itself.
                String Description = medicalTest.GetDescriptionForField(kvp.Key);
                // Each value also carries the parent's MeasurmentId, which is already set in the
                // initializer above.
                measurment.MeasurmentValues.Add(new PrivaRen.Database.Structure.MeasurmentValue()
                {
                    MeasurmentId =  measurment.MeasurmentId,
                    Description = Description,
                    Key = key.ToString(),
                    Value = Value,
                    Evaluate = measurment.Evaluate
                });

            }
            // The measurement is returned unsaved, with one MeasurmentValue per entry in
            // ResultsValues.
            return measurment;
        }


        /// <summary>
        /// Metoda konwertująca PrivaRen.Person do Model.Obiekty.ContactPerson
        /// </summary>
        /// <param name="person">Osoba z EngineDatabase</param>
        /// <returns>ContactPerson</returns>
        internal static ContactPerson ConvertToBRITELINPerson(this PrivaRen.Database.Structure.Person person)
        {
            // The mapping is a straight copy of five fields, with no checks. A null person throws
            // NullReferenceException.
            ContactPerson contact = new ContactPerson {eMail = person.Email, ID = person.PersonId, Name = person.Name, PhoneNo = person.PhoneNumber, Surrname = person.Surrname };
            return contact;
        }

        /// <summary>
        /// Metoda konwertująca instancję ContactPerson do instancji PrivaRen.Database.Structure.Person
        /// </summary>
        /// <param name="contactPerson">instancja BritelinDatabaseContactPerson</param>
        /// <returns>instancja PrivaRen.Database.Structure.Person</returns>
        internal static PrivaRen.Database.Structure.Person ConvertToEnginePerson(this ContactPerson contactPerson)
        {
            // Each field is copied directly with no checks, the reverse of ConvertToBRITELINPerson. A
            // null contactPerson throws NullReferenceException.
            PrivaRen.Database.Structure.Person person = new Person { Email = contactPerson.eMail, Name = contactPerson.Name, PersonId = contactPerson.ID, PhoneNumber = contactPerson.PhoneNo, Surrname = contactPerson.Surrname };
            return person;
        }

        /// <summary>
        /// Metoda konwertująca obiekt Model.Obiekty.User do instancji PrivaRen.Database.Structure.BRITELINUser
        /// </summary>
        /// <param name="User">obiekt instancji Model.Obiekty.User</param>
        /// <returns>obiekt instancji PrivaRen.Database.Structure.BRITELINUser</returns>
        internal static PrivaRen.Database.Structure.BRITELINUser ConvertToEngineUser(this Model.Obiekty.User User)
        {
            // Email and EmailLogin both take MailAddress, and ConvertToBritelinUser passes EmailLogin
            // to setMail. EmailHost and EmailPassword go through StringCipher.Encrypt.
            // ConvertToBritelinUser decrypts them with the same passphrase, and the two must stay
            // identical or stored values cannot be read back.
            PrivaRen.Database.Structure.BRITELINUser gmstuser = new PrivaRen.Database.Structure.BRITELINUser()
            {
                Email = User.MailAddress,
                EmailHost = Model.Pomocnicze.StringCipher.Encrypt(User.emailHost,"<cipher-passphrase>"),
                EmailLogin = User.MailAddress,
                EmailPassword = Model.Pomocnicze.StringCipher.Encrypt(User.EPassword, "<cipher-passphrase>"),
                EmailPort = User.emailPort,
                EnableSsl = User.emailSSL,
                BRITELINUserId = User.userID,
                Login = User.LOGIN,
                Password = User.userPW,
                Type = (Int32)User.uType
            };
            // The user record is returned unsaved; Login and Password are copied as they are, and
            // Type holds the integer value of uType.
            return gmstuser;
        }

        /// <summary>
        /// Metoda konwertująca object instancji  PrivaRen.Database.Structure.BRITELINUser do obiektu BritelinDatabase.User.User
        /// </summary>
        /// <param name="EngineUser">obiekt instancji PrivaRen.Database.Structure.GSMTUser</param>
        /// <returns>object instancji BritelinDatabase.User.User</returns>
        internal static Model.Obiekty.User ConvertToBritelinUser(this PrivaRen.Database.Structure.BRITELINUser EngineUser)
        {
            // The constructor gets login, password, the decrypted email password and the user type
            // cast back from its stored integer. Decryption uses the same passphrase as
            // ConvertToEngineUser.
            Model.Obiekty.User user = new Model.Obiekty.User(EngineUser.Login, EngineUser.Password, Model.Pomocnicze.StringCipher.Decrypt(EngineUser.EmailPassword, "<cipher-passphrase>"), (Model.Obiekty.User.userType)EngineUser.Type);
            // setMail runs after the constructor and takes the login address, the decrypted host,
            // the port and the SSL flag.
            user.setMail(EngineUser.EmailLogin, Model.Pomocnicze.StringCipher.Decrypt(EngineUser.EmailHost, "<cipher-passphrase>"), EngineUser.EmailPort, EngineUser.EnableSsl);
            // userID is set after construction, so the value from the stored record is the one
            // that remains.
            user.userID = EngineUser.BRITELINUserId;
            // Name is filled from Login, because the engine user record carries no separate name.
            user.Name = EngineUser.Login;
            return user;
        }


        /// <summary>
        /// Metoda konwertujaca Model.Obiekty.OtherTest do obiektu PrivaRen.Database.Structure.Template
        /// </summary>
        internal static Template ConvertToEngineTemplate(this OtherTest template)
        {
            // A template is stored with Type 1. Its id and name come straight from the OtherTest.
            PrivaRen.Database.Structure.Template eTemplate = new Template
            {
                Name = template.Name,
                TemplateId = template.ID,
                Type = 1
            };
            // A null TestList gives a template with no values. Each sub-test stores only its name,
            // description and limit, and any reading or evaluation is left out.
            if (template.TestList != null)
                foreach (OtherSubTest tVal in template.TestList)
                    eTemplate.TemplateValues.Add(new TemplateValue { Description = tVal.GetTextValue(OtherSubTest.TreeField.MyST_Description), Key = tVal.Name, SubValue = tVal.GetTextValue(OtherSubTest.TreeField.MyST_Limit) });

            return eTemplate;
        }

        /// <summary>
        /// Metoda konwertuąca obiekt PrivaRen.Database.Structure.Template do Model.Obiekty.OtherTest
        /// </summary>
        internal static OtherTest ConvertToBRITELINTemplate(this PrivaRen.Database.Structure.Template template)
        {
            // The reverse of ConvertToEngineTemplate. It starts with an empty sub-test list
            // assigned to _TestList, while the loop below adds through TestList.
            OtherTest OtherTemplate = new OtherTest
            {
                ID = template.TemplateId,
                Name = template.Name,
                _TestList = new List<OtherSubTest>()
            };
            // Each TemplateValue becomes one sub-test, in stored order, named after its Key.
            foreach (PrivaRen.Database.Structure.TemplateValue tVal in template.TemplateValues)
            {
                OtherSubTest subTest = new OtherSubTest { Name = tVal.Key };
                subTest.AddValue(OtherSubTest.TreeField.MyST_Description, tVal.Description);
                // SubValue goes back into MyST_Limit, the field ConvertToEngineTemplate read it
                // from. No MyST_Value or MyST_Evaluate is set.
                subTest.AddValue(OtherSubTest.TreeField.MyST_Limit, tVal.SubValue);
                OtherTemplate.TestList.Add(subTest);
            }
            // The result has no date, test id or evaluation set here, since a template carries
            // none.
            return OtherTemplate;
        }
    }
}
