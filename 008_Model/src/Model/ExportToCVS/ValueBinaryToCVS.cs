/*
 * Formats nodes and stored files as semicolon-separated rows of eight fields, with headings taken
 * from the language file. saveTestsAsCVS assembles a complete block in this order: customer
 * heading and row, node-type heading, column headings, the node row, a files heading, file column
 * headings, and one row per BLOB entry in the list. getNodeRepresentation and
 * getFileRepresentation fill fixed templates by replacing the placeholders %1 to %8, and
 * TreeNodesToCVS reuses both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Model.Obiekty;
using Model.DostawcyDanych;
using static Model.DostawcyDanych.Settings;
using Model.Obiekty.TestsStructure.DFPlus;
using DranelorFetcher;

namespace Model.ExportToCVS
{
    public class ValueBinaryToCVS
    {
        public static string saveTestsAsCVS(itemNode node, List<TestPrototype> list,
            IDataSource source, MyLang lang)
        {
            // Any exception while building the text is logged and turned into an empty string, so
            // callers never receive partial output.
            try
            {
                StringBuilder build = new StringBuilder();
                // Heading rows carry a label in the first field followed by seven empty ones,
                // matching the eight-field width of the data rows.
                build.Append(lang.ReadString("DefaultValues", "Customer", "") + ";;;;;;;" + System.Environment.NewLine);
                build.Append(getNodeRepresentation(source.getCustomer(), lang) + System.Environment.NewLine);
                build.Append(lang.ReadString("DefaultValues", node.type.ToString(), "") + ";;;;;;;" + System.Environment.NewLine);
                build.Append(
                   lang.ReadString("CVSExport", "Type", "Type") + ";" +
                   lang.ReadString("CVSExport", "Name", "Name") + ";" +
                   lang.ReadString("CVSExport", "id", "ID") + ";" +
                   lang.ReadString("CVSExport", "Model", "Model|Type") + ";" +
                   lang.ReadString("CVSExport", "Manufacturer", "Manufacturer") + ";;;" + System.Environment.NewLine);
                build.Append(getNodeRepresentation(node, lang) + System.Environment.NewLine);
                build.Append(lang.ReadString("CVSExport", "files", "") + ";;;;;;;" + System.Environment.NewLine);
                build.Append(
                   lang.ReadString("CVSExport", "fName", "") + ";" +
                   lang.ReadString("CVSExport", "fType", "") + ";" +
                   lang.ReadString("CVSExport", "fDate", "") + ";" +
                   lang.ReadString("CVSExport", "fDate2", "") + ";;;;" + System.Environment.NewLine);
                // Only entries whose TestType is BLOB produce a file row; all other entries in the
                // list are skipped.
                foreach (TestPrototype proto in list)
                {
                    if (proto.TestType == TestType.BLOB)
                        build.Append(getFileRepresentation(proto as ValueBinary, source) + System.Environment.NewLine);                        
                }
                return build.ToString();
            }
            catch (Exception e)
            {
                Logger.WriteError("ValueBinaryToCVS fail\n" + e.Message + "\n" + e.Source);
                return string.Empty;
            }
        }
        /// <summary>
        /// The fields are the file name, the file type with every dot removed (".pdf" becomes
        /// "pdf"), the file creation time and the test date from the data source, followed by four
        /// empty fields.
        /// </summary>
        public static string getFileRepresentation(ValueBinary binary, IDataSource source)
        {
            string proto = "%1;%2;%3;%4;;;;";
            proto = proto.Replace("%1", binary.fileInfo.fileName);
            proto = proto.Replace("%2", binary.fileInfo.fileType.Replace(".", string.Empty));
            proto = proto.Replace("%3", binary.fileInfo.creationTime.ToString());
            proto = proto.Replace("%4", source.getTestDate(binary).ToString());
            return proto;
        }
        /// <summary>
        /// The first three fields are the translated node type (falling back to the type name), the
        /// node name and its short name. The remaining fields depend on the node type.
        /// </summary>
        public static string getNodeRepresentation(itemNode node, MyLang lang)
        {
            string proto = "%1;%2;%3;%4;%5;%6;%7;%8";
            object ret = null;
            proto = proto.Replace("%1",
                       lang.ReadString("DefaultValues", node.type.ToString(), node.type.ToString()));
            proto = proto.Replace("%2", node.Name);
            proto = proto.Replace("%3", node.getValue(itemNode.TREEFILED.TRE_ShortName).ToString());
            switch (node.type)
            {
                // A customer fills fields four to eight from Value1 to Value5, and each field is
                // left empty when its stored value is null.
                case itemNode.NodeType.Customer:
                    ret = node.getValue(itemNode.TREEFILED.TRE_Value1);
                    if (ret != null)
                        proto = proto.Replace("%4", ret.ToString());
                    else
                        proto = proto.Replace("%4", string.Empty);

                    ret = node.getValue(itemNode.TREEFILED.TRE_Value2);
                    if (ret != null)
                        proto = proto.Replace("%5", ret.ToString());
                    else
                        proto = proto.Replace("%5", string.Empty);

                    ret = node.getValue(itemNode.TREEFILED.TRE_Value3);
                    if (ret != null)
                        proto = proto.Replace("%6", ret.ToString());
                    else
                        proto = proto.Replace("%6", string.Empty);

                    ret = node.getValue(itemNode.TREEFILED.TRE_Value4);
                    if (ret != null)
                        proto = proto.Replace("%7", ret.ToString());
                    else
                        proto = proto.Replace("%7", string.Empty);

                    ret = node.getValue(itemNode.TREEFILED.TRE_Value5);
                    if (ret != null)
                        proto = proto.Replace("%8", ret.ToString());
                    else
                        proto = proto.Replace("%8", string.Empty);
                    break;
                // A device fills fields four to six from Value2, Value3 and Value6, and fields
                // seven and eight stay empty.
                case itemNode.NodeType.Device:
                    ret = node.getValue(itemNode.TREEFILED.TRE_Value2);
                    if (ret != null)
                        proto = proto.Replace("%4", ret.ToString());
                    else
                        proto = proto.Replace("%4", string.Empty);

                    ret = node.getValue(itemNode.TREEFILED.TRE_Value3);
                    if (ret != null)
                        proto = proto.Replace("%5", ret.ToString());
                    else
                        proto = proto.Replace("%5", string.Empty);

                    ret = node.getValue(itemNode.TREEFILED.TRE_Value6);
                    if (ret != null)
                        proto = proto.Replace("%6", ret.ToString());
                    else
                        proto = proto.Replace("%6", string.Empty);

                    proto = proto.Replace("%7", string.Empty);
                    proto = proto.Replace("%8", string.Empty);
                    break;
                // Other node types replace the whole %4;%5;%6;%7;%8 tail in one call with a run of
                // semicolons, so no value after the short name is written.
                default:
                    proto = proto.Replace("%4;%5;%6;%7;%8", ";;;;;");
                    break;
            }
            return proto;
        }
    }
}
