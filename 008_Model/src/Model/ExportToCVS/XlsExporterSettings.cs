/*
 * Holds the options for an Excel export of a node tree and performs it through the Jet OLE DB
 * provider. The caller constructs it with a data source, root node and output path, fills ToExport
 * and the date options, calls SetLang, and then calls BeginExport. BeginExport copies an embedded
 * workbook template to the output path and continues on a background thread. There PrepareFile
 * writes one header row from the chosen tables, and Export walks the tree depth first, writing
 * rows into the BRITELIN$ sheet; ExportTests and its helpers add a row per test, sub-test or
 * result. Every insert is padded to 127 values by ApplyRestOfEmptyData, and ExportFinished reports
 * completion from the worker thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Model.DostawcyDanych;
using Model.Obiekty;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Reflection;
using Model.Obiekty.TestsStructure.DFPlus;
using Model.Obiekty.TestsStructure;

namespace Model.ExportToCVS
{
    public class XlsExporterSettings : IDisposable
    {
        /// <summary>
        /// Each value stands for a group of header columns: BasicNodeInfo three, ExtendedItemInfo
        /// one, OverallTestInfo two, TestTypes two, FullTestTypes two and TesterInformation three.
        /// </summary>
        public enum Tables { BasicNodeInfo, ExtendedItemInfo, OverallTestInfo, TestTypes, FullTestTypes, TesterInformation}

        /// <summary>
        /// _root, _source and _lang are read on the export thread. The parameterless constructor
        /// leaves _root and _source null, and _lang stays null until SetLang is called.
        /// </summary>
        itemNode _root = null;
        IDataSource _source = null;
        MyLang _lang = null;

        string _outputPath;
        public string OutputPath
        {
            get { return _outputPath; }
            set { _outputPath = value; }
        }
        /// <summary>
        /// The order of this list decides the order of the header columns in PrepareFile and of the
        /// node columns in ExportBasicInformation.
        /// </summary>
        List<Tables> _toExport = null;
        public List<Tables> ToExport
        {
            get { return _toExport; }
            set { _toExport = value; }
        }
        
        /// <summary>
        /// DateFrom and DateTo bound the tests fetched for each node, but only when UseDateInTest
        /// is true.
        /// </summary>
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public bool UseDateInTest { get; set; }
        public bool UseDateInNodes { get; set; }

        /// <summary>
        /// When set and non-empty, this list is used for the first node exported only. Export
        /// clears it and sets it to null after each node, so later nodes fetch their own tests.
        /// </summary>
        public List<Test> TestList { get; set; }

        public XlsExporterSettings()
        {
            ToExport = new List<Tables>();
        }

        public XlsExporterSettings(IDataSource Source, itemNode Root,string OutputPath)
            : this()
        {
            _outputPath = OutputPath;
            _root = Root;
            _source = Source;
        }

        public void SetLang(MyLang Lang)
        {
            _lang = Lang;
        }

        /// <summary>
        /// Copies the stream in 16 KB chunks until Read returns 0, so it works on streams of
        /// unknown length. An empty stream gives an empty array.
        /// </summary>
        public static byte[] ReadFully(System.IO.Stream input)
        {
            byte[] buffer = new byte[16*1024];
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        public event EventHandler ExportFinished = null;

        /// <summary>
        /// Runs synchronously up to the template copy, then returns once the worker thread has
        /// started. The language must already be set, because PrepareFile reads _lang on that
        /// thread.
        /// </summary>
        public void BeginExport()
        {
            Assembly resources = Assembly.GetExecutingAssembly();
            string resourcePath = "Model.PureAwesomeEpicXLS.xls";
            string connectionString = "Provider = Microsoft.Jet.OLEDB.4.0;Data Source='" + _outputPath + "';Extended Properties='Excel 8.0;HDR=YES'";
            
            using (System.IO.Stream xlsTemplate = resources.GetManifestResourceStream(resourcePath))
            {
                // FileMode.Create overwrites an existing file, so each export starts from a clean
                // copy of the template.
                using (System.IO.FileStream fToSave = new System.IO.FileStream(_outputPath, System.IO.FileMode.Create))
                {
                    byte[] readedXls = ReadFully(xlsTemplate);
                    fToSave.Write(readedXls, 0, readedXls.Length);
                    fToSave.Close();
                }
                xlsTemplate.Close();
            }
            // A full collection runs and pending finalizers finish before the worker opens the
            // copied file, and the same happens again after the connection is closed.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            System.Threading.Thread thread = new System.Threading.Thread(() => 
            {
                using (OleDbConnection Connection = new OleDbConnection(connectionString))
                {
                    Connection.Open();
                    PrepareFile(Connection);
                    Export(_root, Connection);
                    Connection.Close();
                    Connection.Dispose();
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // Handlers run on the worker thread, with this settings object as sender.
                if(ExportFinished!=null)
                    ExportFinished(this, EventArgs.Empty);
            });
            thread.Start();
        }

        public static string ApplyRestOfEmptyData(int LastColumnIndex, string Command)
        {
            if (!Command.EndsWith(",")) Command += ",";
            // Carriage returns serve only as markers, one per missing column, and the next line
            // swaps them for blank values.
            string empties = new string('\r', 127 - LastColumnIndex);
                        Command += empties.Replace("\r", "' ',");
                        Command = Command.Substring(0, Command.Length - 1);
                        Command += ");";
            return Command;
        }

        /// <summary>
        /// Writes the header row: each selected table adds its translated labels as quoted
        /// literals, and iteration counts the columns written so the rest can be padded.
        /// </summary>
        private void PrepareFile(OleDbConnection Connection)
        {
            using (OleDbCommand Cmd = Connection.CreateCommand())
            {
                Cmd.CommandText = "Insert into `BRITELIN$` Values(";
                int iteration = 0;
                // Data rows place the node columns first, then date and evaluation, the tester
                // columns, the type columns and the result columns. The headers therefore line up
                // with the data only when _toExport lists the tables in that order.
                foreach (Tables table in _toExport)
                {
                    switch (table)
                    {
                        case Tables.BasicNodeInfo:
                            Cmd.CommandText += "'ID','" + _lang.ReadString("DeviceNode", "lblName", "Name") + 
                                "','" + _lang.ReadString("frmSearch", "node_type", "Type") + "',";
                            iteration += 3;
                            break;
                        case Tables.ExtendedItemInfo:
                            Cmd.CommandText += "'" + _lang.ReadString("frmImportMeterStructure", "TAB_OTHERDATA", 
                                "Additional information") + "',";
                            iteration++;
                            break;
                        case Tables.OverallTestInfo:
                            Cmd.CommandText += "'" + _lang.ReadString("frmSearch", "TAB_TEST_DATE", "Test date") +
                                "','" + _lang.ReadString("Printing", "Evalute", "Evaluate") + "',";
                            iteration += 2;
                            break;
                        case Tables.TestTypes:
                            Cmd.CommandText += "'Test " + _lang.ReadString("CVSExport", "CVSExport", "type").ToLower() +
                                "','" + _lang.ReadString("frmOtherTestWindow", "lblOTName", "Test name") + "',";
                            iteration += 2;
                            break;
                        case Tables.TesterInformation:
                            Cmd.CommandText += "'" + _lang.ReadString("Printing", "PAT_usedMeter", "Tester") + "','" +
                                _lang.ReadString("DeviceNode", "lblSN", "Sn") + "','" +
                                _lang.ReadString("frmInspectorWindow", "frmInspectorWindow", "Inspektoren") + "',";
                            iteration += 3;
                            break;
                        case Tables.FullTestTypes:
                            Cmd.CommandText += "'" + _lang.ReadString("Printing", "Measurments", "Results") +
                                "','Limit',";
                            iteration+=2;
                            break;
                    }
                }
                Cmd.CommandText = ApplyRestOfEmptyData(iteration, Cmd.CommandText);
                Cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Looks up the label under a key formed by the node type name followed by the field name,
        /// falling back to the raw field name.
        /// </summary>
        private string GetItemFieldDescription(itemNode.NodeType Type, string Field)
        {
            return _lang.ReadString(
                "NodeTranslations",
                Type.ToString() + Field,
                Field);
        }

        /// <summary>
        /// Returns a clone of the node's base command. Each test row then gets its own parameter
        /// collection while keeping the node columns already placed in the prototype.
        /// </summary>
        private OleDbCommand GetCommandForTest(Test Test, OleDbCommand Prototype, Dictionary<Test, OleDbCommand> CommandHolder)
        {
            OleDbCommand returnCommand = null;
            returnCommand = Prototype.Clone();
            return returnCommand;
        }

        /// <summary>
        /// Writes the rows for one node, then recurses into its children depth first. The base
        /// command holds the node columns. If the tests produce commands, only those clones are
        /// executed, each repeating the node columns; otherwise the base command is padded and
        /// written as a single node-only row.
        /// </summary>
        private void Export(itemNode Node, OleDbConnection Connection)
        {
            StringBuilder sb = new StringBuilder();
            List<OleDbCommand> toExecute = new List<OleDbCommand>();
            using (OleDbCommand cmd = Connection.CreateCommand())
            {
                int iteration = 0;
                cmd.CommandText = "Insert into `BRITELIN$` Values(";
                iteration = ExportBasicInformation(Node, sb, cmd, iteration);

                cmd.CommandText += sb.ToString();
                sb = new StringBuilder();
                Dictionary<Test, OleDbCommand> commandDick = new Dictionary<Test, OleDbCommand>();

                // Without a preset list, tests come from the date range when UseDateInTest is set;
                // otherwise the list starts empty.
                if (TestList == null || TestList.Count == 0)
                {
                    TestList = UseDateInTest ? _source.getTestForNode(Node, DateFrom, DateTo) : new List<Test>();
                }
                // If no tests were found, the node's last test is used instead, so a node with any
                // test gets at least one test row. This step is skipped when the data source
                // returned null.
                Test lastTest = _source.getLastTestForNode(Node);
                if(TestList!=null && TestList.Count==0 && lastTest != null )
                {
                    TestList.Add(lastTest);
                }
                // Tests are exported only when OverallTestInfo is selected; without it,
                // TesterInformation, TestTypes and FullTestTypes have no effect.
                if (_toExport.Contains(Tables.OverallTestInfo))
                {
                    ExportTests(Node, toExecute, cmd, iteration, commandDick, TestList);
                }

                // The Count check decides between writing the per-test rows and writing the single
                // node row.
                if (toExecute != null && toExecute.Count > 0)
                {
                    foreach (OleDbCommand item in toExecute)
                    {
                        item.ExecuteNonQuery();
                    }
                }
                else
                {
                    cmd.CommandText = ApplyRestOfEmptyData(iteration, cmd.CommandText);
                    cmd.ExecuteNonQuery();
                }
            }

            // Clearing and nulling the list here makes the next node, including each child, fetch
            // its own tests.
            if (TestList != null)
            {
                TestList.Clear();
            }
            TestList = null;

            List<itemNode> childNodes = _source.getChildNodes(Node);
            if (childNodes != null)
            {
                foreach (itemNode item in childNodes)
                {
                    Export(item, Connection);
                }
            }
        }

        /// <summary>
        /// Appends placeholders to commandBuilder and adds the matching parameters to cmd in the
        /// same order, since OLE DB binds parameters by position. It returns the incoming count
        /// plus the columns added; for example, 0 becomes 4 when both node tables are selected.
        /// </summary>
        private int ExportBasicInformation(itemNode Node, StringBuilder commandBuilder, OleDbCommand cmd, int iteration)
        {
            foreach (Tables table in _toExport)
            {
                switch (table)
                {
                    case Tables.BasicNodeInfo:
                        commandBuilder.Append("@id,@name,@type,");
                        cmd.Parameters.Add("@id", OleDbType.VarChar, -1).Value = Node.ShortName;
                        cmd.Parameters.Add("@name", OleDbType.VarChar, -1).Value = Node.Name;
                        cmd.Parameters.Add("@type", OleDbType.VarChar, -1).Value =
                            _lang.ReadString("DefaultValues", Node.type.ToString(), Node.type.ToString());
                        iteration += 3;
                        break;
                    case Tables.ExtendedItemInfo:
                        StringBuilder ext = new StringBuilder();
                        // Every node value except the listed keys and empty values goes into one
                        // cell as lines of " label: value". Labels are translated per node type
                        // and field through GetItemFieldDescription.
                        foreach (string nodeParam in Node.NodeValues.Keys)
                        {
                            string value = Node.getTextValue(nodeParam);
                            if (nodeParam != "TREk_1_ID" && 
                                nodeParam != "TRE_ParentID" && 
                                nodeParam != "TRE_ShortName" && 
                                nodeParam != "TRE_ElementType" && 
                                nodeParam != "TRE_Index" && 
                                nodeParam != "TRE_State" &&
                                nodeParam != "TRE_Name" && 
                                nodeParam != "TRE_CODE" && 
                                nodeParam != "TRE_CUSTOMERID" && 
                                nodeParam != "TRE_AUTOMAILER" && 
                                nodeParam != "TRE_FOTO" && 
                                nodeParam != "TRE_ADD_Date" &&
                                !String.IsNullOrEmpty(value))
                            {
                                ext.Append(" " + GetItemFieldDescription(Node.type, nodeParam) + ": " + value +"\n\r");
                            }
                        }
                        
                        commandBuilder.Append("@ExtendedItemInfo,");
                        cmd.Parameters.Add("@ExtendedItemInfo", OleDbType.VarChar, -1).Value = 
                            ext.ToString();
                        iteration++;
                        break;
                }
            }
            return iteration;
        }

        /// <summary>
        /// For every test, a clone of the node command gets date and evaluation columns. It also
        /// gets three tester columns when TesterInformation is selected; these are empty when the
        /// test has no tester. If TestTypes or FullTestTypes is selected, the helpers queue rows
        /// for the electrical, medical and other tests, and a test with none of these queues no
        /// row. Otherwise each test yields a single padded row.
        /// </summary>
        private void ExportTests(itemNode Node, List<OleDbCommand> toExecute, OleDbCommand cmd, int iteration, 
            Dictionary<Test, OleDbCommand> commandDick, List<Test> TestList)
        {
            foreach (Test test in TestList)
            {
                int testIteration = 0;
                OleDbCommand insertCmd = null;
                StringBuilder testCommands = new StringBuilder();

                insertCmd = GetCommandForTest(test, cmd, commandDick);
                testCommands.Append("@date,@eval,");
                insertCmd.Parameters.Add("@date", OleDbType.VarChar,-1).Value = 
                    test.Date.ToString();
                // The evaluation label is read under "eval" plus the enum's integer value, falling
                // back to the enum name.
                insertCmd.Parameters.Add("@eval", OleDbType.VarChar, -1).Value = 
                    _lang.ReadString("Evaluate", "eval" + ((int) test.Evaluate).ToString(), 
                    test.Evaluate.ToString());
                testIteration += 2;

                if (_toExport.Contains(Tables.TesterInformation))
                {
                    if (test.Tester != null)
                    {
                        testCommands.Append("@tester,@testerSN,@inspektoren,");
                        insertCmd.Parameters.Add("@tester", OleDbType.VarChar, -1).Value =
                            test.Tester.Model.ToString();
                        insertCmd.Parameters.Add("@testerSN", OleDbType.VarChar, -1).Value =
                            (string.IsNullOrEmpty(test.Tester.SerialNumber) ? "" : test.Tester.SerialNumber);
                        insertCmd.Parameters.Add("@inspektoren", OleDbType.VarChar, -1).Value =
                            (test.USER != null ? test.USER : "");
                        testIteration += 3;
                    }
                    else
                    {
                        testCommands.Append("@tester,@testerSN,@inspektoren,");
                        insertCmd.Parameters.Add("@tester", OleDbType.VarChar, -1).Value = string.Empty;
                        insertCmd.Parameters.Add("@testerSN", OleDbType.VarChar, -1).Value = string.Empty;
                        insertCmd.Parameters.Add("@inspektoren", OleDbType.VarChar, -1).Value = string.Empty;
                        testIteration += 3;
                    }
                }

                
                List<TestPrototype> electricalTests = _source.getAsociatedTests(test);
                List<MedicalTest> medicalTest = _source.ReterviveMedicalResults(test);
                List<OtherTest> otherTests = _source.GetOtherTestForNode(Node, test);
                
                // The test placeholders are appended to the clone's text only after all of its
                // parameters are added, which keeps placeholders and parameters in the same order.
                insertCmd.CommandText += testCommands.ToString();
                if (_toExport.Contains(Tables.TestTypes) || _toExport.Contains(Tables.FullTestTypes))
                {
                    if (electricalTests != null && electricalTests.Count > 0)
                    {
                        ElectricalTestExport(toExecute, iteration, testIteration, insertCmd, electricalTests);
                    }
                    if(medicalTest!=null && medicalTest.Count > 0)
                    {
                        MedicalTestExport(toExecute, iteration, testIteration, insertCmd, medicalTest);
                    }
                    if(otherTests !=null && otherTests.Count > 0)
                    {
                        OtherTestExport(toExecute, iteration, testIteration, insertCmd, otherTests);
                    }
                }
                else if (insertCmd != null)
                {
                    insertCmd.CommandText = ApplyRestOfEmptyData(iteration + testIteration, insertCmd.CommandText);
                    toExecute.Add(insertCmd);
                }
            }
        }

        /// <summary>
        /// Each electrical test gets its own clone of the test command, with type and name first,
        /// then main measure and limit. The padding count is the sum of all three levels. For
        /// example, both node tables (4), date, evaluation and tester (5) and both type tables (4)
        /// fill 13 values, so 114 blanks are added.
        /// </summary>
        private void ElectricalTestExport(List<OleDbCommand> toExecute, int iteration, int testIteration, 
            OleDbCommand insertCmd, List<TestPrototype> electricalTests)
        {
            foreach (TestPrototype electrical in electricalTests)
            {
                int elTestIteration = 0;
                OleDbCommand toExec = insertCmd.Clone();
                StringBuilder taste = new StringBuilder();
                
                if (_toExport.Contains(Tables.TestTypes))
                {
                    taste.Append("@elTestType,@elTestName,");
                    toExec.Parameters.Add("@elTestType", OleDbType.VarChar, -1).Value = "Electrical";
                    string dispText = electrical.DisplayText;
                    if (string.IsNullOrEmpty(dispText))
                    {
                        // When the test has no display text, the translated test type name is used
                        // with <sub> and </sub> tags stripped, so a label like X<sub>1</sub>
                        // becomes X1.
                        dispText = _lang.ReadString("Printing",
                            electrical.TestType.ToString(),
                            electrical.TestType.ToString()).Replace("<sub>","").Replace("</sub>","");
                    }
                    toExec.Parameters.Add("@elTestName", OleDbType.VarChar, -1).Value = dispText;
                    elTestIteration += 2;
                }
                if (_toExport.Contains(Tables.FullTestTypes))
                {
                    taste.Append("@val,@limit,");
                    toExec.Parameters.Add("@val", OleDbType.VarChar, -1).Value =
                        electrical.mainMeasure;
                    toExec.Parameters.Add("@limit", OleDbType.VarChar, -1).Value =
                        electrical.mainLimit;
                    elTestIteration += 2;
                }
                toExec.CommandText = ApplyRestOfEmptyData(
                    iteration + testIteration + elTestIteration,
                    toExec.CommandText + taste.ToString());
                toExecute.Add(toExec);
            }
        }

        /// <summary>
        /// With FullTestTypes, produces one row per result key, each adding name, value and
        /// description columns after the type columns. With only TestTypes, it produces one row per
        /// medical test. Every per-result clone inherits the type placeholders already in toExec.
        /// </summary>
        private void MedicalTestExport(List<OleDbCommand> toExecute, int iteration, int testIteration, OleDbCommand insertCmd, List<MedicalTest> medicalTests)
        {
            foreach (MedicalTest medical in medicalTests)
            {
                int medTestIteration = 0;
                OleDbCommand toExec = insertCmd.Clone();
                StringBuilder medCmd = new StringBuilder();
                if (_toExport.Contains(Tables.TestTypes))
                {
                    medCmd.Append("@elTestType,@elTestName,");
                    toExec.Parameters.Add("@elTestType", OleDbType.VarChar, -1).Value = "Medical";
                    toExec.Parameters.Add("@elTestName", OleDbType.VarChar, -1).Value = medical.Type.ToString();
                    medTestIteration += 2;
                    toExec.CommandText += medCmd.ToString();
                }
                if (_toExport.Contains(Tables.FullTestTypes))
                {
                    foreach (DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator res in medical.ResultsValues.Keys)
                    {
                        OleDbCommand toCommandExec = toExec.Clone();
                        toCommandExec.CommandText += "@txt,@val,@limit,";
                        toCommandExec.Parameters.Add("@txt", OleDbType.VarChar, -1).Value = res.ToString();
                        toCommandExec.Parameters.Add("@val", OleDbType.VarChar, -1).Value = medical.ResultsValues[res];
                        toCommandExec.Parameters.Add("@limit", OleDbType.VarChar, -1).Value = medical.GetDescriptionForField(res);
                        
                        // The extra 3 counts the result name, value and description columns just
                        // added.
                        toCommandExec.CommandText = ApplyRestOfEmptyData(
                            iteration + testIteration + medTestIteration + 3,
                            toCommandExec.CommandText);
                        toExecute.Add(toCommandExec);
                    }
                }
                else if(medTestIteration > 0)
                {
                    toExec.CommandText = ApplyRestOfEmptyData(
                              iteration + testIteration + medTestIteration,
                              toExec.CommandText);
                    toExecute.Add(toExec);
                }
            }
        }

        /// <summary>
        /// Works like MedicalTestExport, except that FullTestTypes rows carry four columns per
        /// sub-test: name, value, limit and description.
        /// </summary>
        private void OtherTestExport(List<OleDbCommand> toExecute, 
            int iteration, int testIteration, OleDbCommand insertCmd, List<OtherTest> otherTests)
        {
            foreach (OtherTest other in otherTests)
            {
                int otherTestIteration = 0;
                OleDbCommand toExec = insertCmd.Clone();
                StringBuilder otherCmd = new StringBuilder();
                if (_toExport.Contains(Tables.TestTypes))
                {
                    otherCmd.Append("@elTestType,@elTestName,");
                    toExec.Parameters.Add("@elTestType", OleDbType.VarChar, -1).Value = "Other";
                    toExec.Parameters.Add("@elTestName", OleDbType.VarChar, -1).Value = other.Name;
                    otherTestIteration += 2;
                    toExec.CommandText += otherCmd.ToString();
                }
                if (_toExport.Contains(Tables.FullTestTypes))
                {
                    foreach (OtherSubTest item in other.TestList)
                    {
                        OleDbCommand toCommandExec = toExec.Clone();
                        // This text has no trailing comma; ApplyRestOfEmptyData adds one before
                        // padding.
                        toCommandExec.CommandText += "@txt,@val,@limit,@description";
                        toCommandExec.Parameters.Add("@txt", OleDbType.VarChar, -1).Value = item.GetValue(OtherSubTest.TreeField.MyST_Name);
                        toCommandExec.Parameters.Add("@val", OleDbType.VarChar, -1).Value = item.GetValue(OtherSubTest.TreeField.MyST_Value);
                        toCommandExec.Parameters.Add("@limit", OleDbType.VarChar, -1).Value = item.GetValue(OtherSubTest.TreeField.MyST_Limit);
                        toCommandExec.Parameters.Add("@description", OleDbType.VarChar, -1).Value = item.GetValue(OtherSubTest.TreeField.MyST_Description);

                        toCommandExec.CommandText = ApplyRestOfEmptyData(
                            iteration + testIteration + otherTestIteration + 4,
                            toCommandExec.CommandText);
                        toExecute.Add(toCommandExec);
                    }
                }
                else if (otherTestIteration > 0)
                    {
                        toExec.CommandText = ApplyRestOfEmptyData(
                                  iteration + testIteration + otherTestIteration,
                                  toExec.CommandText);
                        toExecute.Add(toExec);
                    }
            }
        }

        /// <summary>
        /// Drops the references to the language, source and table list and blanks the output path.
        /// _root, TestList and any running export thread are left as they are.
        /// </summary>
        public void Dispose()
        {
            _lang = null;
            _outputPath = string.Empty;
            _source = null;
            _toExport = null;
        }
    }
}
