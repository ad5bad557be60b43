/*
 * Imports customers, departments, devices and measurement records from Access .mdb files into the
 * program's data source as a tree of nodes with tests and measured values. StartImport reads the
 * company list and turns each row into a customer node. PrepareDatabase writes that node and binds
 * _dataSource to the customer. Import then walks the customer's subfolder: departments and their
 * devices from the structure file, and each device's measurement rows from the tests file. One
 * counter gives IDs to every node and test, and each child stores its parent's ID. ParseTests
 * turns a measurement row into value objects judged by CheckResult and ParseEvaluation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Model;
using Model.DostawcyDanych;
using Model.Obiekty;
using ETCXmlParser.TestsStructure;
using System.Globalization;

namespace ETCXmlParser.Parsers
{
    /// <summary>
    /// An instance keeps state between calls: _dataSource is replaced for every customer and
    /// _lastID only grows, so IDs handed out by one instance do not repeat across customers within
    /// a run.
    /// </summary>
    public class MdbImporter
    {
        /// <summary>
        /// Bare file name of the per-customer structure database; Import joins it with the base
        /// folder and the customer's subfolder.
        /// </summary>
        string _structureDatabasePath;
        string _testsDatabasePath;

        /// <summary>
        /// Full path of the company list database, built once in the constructor; it is the only
        /// file IsDatabasePathCorrect looks for.
        /// </summary>
        string _firmyDateBasePath;
        string _pathDateBase;
        /// <summary>
        /// Store that receives every department, device, test and value; PrepareDatabase replaces
        /// it for each customer, so it is not the constructor's argument once a customer has been
        /// prepared.
        /// </summary>
        Model.DostawcyDanych.IDataSource _dataSource = null;
        Model.ProgramData _programData = null;
        /// <summary>
        /// Starts at -1 because GenerateTreeID pre-increments, making the first ID 0; customers,
        /// departments, devices and tests all draw from this one sequence.
        /// </summary>
        long _lastID = -1;
        /// <summary>
        /// pathToDatabase is the folder that holds Firmy.mdb and one subfolder per customer;
        /// nothing is opened or checked here.
        /// </summary>
        public MdbImporter(string pathToDatabase,
                            Model.DostawcyDanych.IDataSource dataSource,
                            Model.ProgramData programData)
        {

            // Relative names only; e.g. with base folder B and customer folder F, Import opens
            // B\F\Struktura.mdb and B\F\N00.mdb.
            _structureDatabasePath = "Struktura.mdb";
            _testsDatabasePath = "N00.mdb";
            _firmyDateBasePath = pathToDatabase+"\\Firmy.mdb";
            _pathDateBase = pathToDatabase;
            _dataSource = dataSource;
            _programData = programData;                    
        }
        /// <summary>
        /// After StartImport this returns the handler bound to the last customer processed, if any
        /// customer was prepared.
        /// </summary>
        public IDataSource DataSource
        {
            get{ return _dataSource;}
        }
        /// <summary>
        /// Adds the customer node through the handler kept in program settings, then builds a new
        /// handler from the same service URL and protocol flag but bound to the customer's ID. The
        /// department, device, test and value writes that Import makes afterwards go to that new
        /// handler, so this must run before Import for the same customer. The cast throws if
        /// settings is not a PrivaRenHandler.
        /// </summary>
        public void PrepareDatabase(itemNode customer)
        {
            PrivaRenHandler settings = ((PrivaRenHandler)_programData.settings);
            
            settings.addNewItemNode(customer);

            _dataSource = new PrivaRenHandler(settings.ServiceUrl, settings.IsHttpProtocol, customer.getID);
        }

        /// <summary>
        /// Checks only the company list file; the per-customer structure and test files in the
        /// subfolders are not looked at, so true does not mean Import will find them.
        /// </summary>
        public bool IsDatabasePathCorrect()
        {
            if (System.IO.File.Exists(_firmyDateBasePath))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true once the company table has been read and every row walked, whatever each
        /// Import call returned, since those results are not checked. An exception escaping the
        /// loop, for example from CreateCustomer or PrepareDatabase, stops the remaining customers
        /// and gives false.
        /// </summary>
        public bool StartImport()
        {
            try
            {
                DataTable departmentsTable = null;

                string querryText = "SELECT * FROM `Firmy`;";
                // Jet 4.0 is the OLE DB provider for .mdb files and is available only to 32-bit
                // processes.
                string companiesConnectionText = "Provider = Microsoft.Jet.OLEDB.4.0; Data Source =" + _firmyDateBasePath;
                using (OleDbConnection companiesConnection = new OleDbConnection(companiesConnectionText))
                {
                    companiesConnection.Open();
                    using (OleDbCommand getCompanies = new OleDbCommand(querryText, companiesConnection))
                    {
                        using (OleDbDataAdapter departmentsTableAdapter = new OleDbDataAdapter(getCompanies))
                        {
                            DataSet departmentsSet = new DataSet();
                            // The table name passed to Fill is only the key used to fetch it from
                            // the DataSet below; the rows come from the Firmy table.
                            departmentsTableAdapter.Fill(departmentsSet, "Wydzialy");
                            // All company rows are now in memory, so the connection is closed
                            // before the slower per-customer imports run.
                            companiesConnection.Close();
                            departmentsTable = departmentsSet.Tables["Wydzialy"];
                        }
                    } //using (Jet.OleDbCommand

                    if (departmentsTable != null)
                    {
                        foreach (DataRow departmentRow in departmentsTable.Rows)
                        {
                            itemNode customer = CreateCustomer(departmentRow);
                            // Order matters: the customer must exist and _dataSource must be bound
                            // to it before Import writes children that carry its ID.
                            PrepareDatabase(customer);
                            
                            // The customer's FIRk_1_ID value is used as the subfolder name holding
                            // that customer's structure and tests databases.
                            Import(departmentRow["FIRk_1_ID"].ToString(), customer);
                        }

                        return true;
                    }
                } //using (Jet.OleDbConnection
            }
            catch (Exception)
            {
                return false;
            }
            // Reached only when the DataSet had no table under the expected key.
            return false;
        }

        /// <summary>
        /// Imports one customer folder: each department row becomes a child of parent, each device
        /// a child of its department, and each measurement row a test on its device with its parsed
        /// values. Parents are always written before their children because every child is built
        /// from its parent's ID. Any exception aborts the rest of the folder, is logged, and gives
        /// false; rows already written stay written.
        /// </summary>
        bool Import(string folderName, itemNode parent)
        {
            try
            {
                DataTable departmentsTable = null;

                string querryText = "SELECT * FROM `Wydzialy`;";
                // Builds base\folderName\Struktura.mdb; the tests connection on the next line
                // points to N00.mdb in the same subfolder.
                string structureConnectionText = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + _pathDateBase +@"\"+ folderName+@"\" + _structureDatabasePath;
                string testsConnectionText = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + _pathDateBase + @"\" + folderName +@"\"+ _testsDatabasePath;
 
                using (OleDbConnection structureConnection = new OleDbConnection(structureConnectionText))
                {
                    using (OleDbConnection testsConnection = new OleDbConnection(testsConnectionText))
                    {

                        // The tests connection stays open for the whole loop, while the structure
                        // connection is closed after the department fill and reused by GetDevices.
                        structureConnection.Open();
                        testsConnection.Open();
                        using (OleDbCommand getDepartments = new OleDbCommand(querryText, structureConnection))
                        {
                            using (OleDbDataAdapter departmentsTableAdapter = new OleDbDataAdapter(getDepartments))
                            {
                                DataSet departmentsSet = new DataSet();
                                departmentsTableAdapter.Fill(departmentsSet, "Wydzialy");
                                // Closing here does not break GetDevices: DataAdapter.Fill opens a
                                // closed connection for the duration of the fill and closes it
                                // again.
                                structureConnection.Close();
                                departmentsTable = departmentsSet.Tables["Wydzialy"];
                            }
                        } //using (Jet.OleDbCommand

                        foreach (DataRow departmentRow in departmentsTable.Rows)
                        {
                            itemNode department = CreateObject(departmentRow, parent);
                            // The department is written before its devices are read, so the device
                            // nodes below can reference its ID.
                            _dataSource.addNewItemNode(department);

                            // If the device query fails, GetDevices returns null and reading Rows
                            // throws, which sends control to the catch below and ends this
                            // folder's import.
                            DataTable devicesTable = GetDevices(structureConnection, departmentRow["WYDk_1_ID"].ToString());
                            foreach (DataRow deviceRow in devicesTable.Rows)
                            {
                                itemNode device = CreateDeviceNode(deviceRow, department);

                                _dataSource.addNewItemNode(device);

                                // Device rows are matched to measurement rows through the device's
                                // NAZk_1_ID against the NAZ_ID column in the tests file.
                                DataTable testsTble = GetTests(testsConnection, deviceRow["NAZk_1_ID"].ToString());

                                foreach (DataRow testRw in testsTble.Rows)
                                {
                                    Test test = CreateTest(testRw, device);
                                    // CreateTest returns null when reading the row throws; that
                                    // row is skipped and the next one is processed.
                                    if (test == null)
                                        continue;


                                    // ParseTests runs only after the test has been passed to
                                    // addTest, so a FAIL it sets on the test happens after that
                                    // call.
                                    _dataSource.addTest(test);
                                                                        
                                    // Values are stored one by one after their test, each already
                                    // stamped by ParseTests with the test's ID, date and user.
                                    List<TestPrototype> tests = ParseTests(testRw, test);

                                    foreach (TestPrototype prototype in tests)
                                    {
                                        _dataSource.addValue(prototype);
                                    }
                                }
                            }
                        }
                        // Explicit close of both connections; the using blocks would dispose them
                        // anyway.
                        structureConnection.Close();
                        testsConnection.Close();
                    } //using (Jet.OleDbConnection
                } //using (Jet.OleDbConnection


                return true;

            }
            catch (Exception e)
            {
                // For the local provider the data source's transaction is closed before logging,
                // so the failed folder does not leave it open.
                if (_programData.providerType == ProgramData.DataProviderType.Local)
                    _dataSource.CloseTransaction();

                Logger.WriteError(
                    "MdbImporter\nImport\n" + e.Message + "\n" + e.Source);
                return false;
            }
        }
        /// <summary>
        /// Pre-increment on the shared counter: IDs run 0, 1, 2 and so on across every kind of node
        /// and test, in creation order.
        /// </summary>
        long GenerateTreeID()
        {
            return ++_lastID;
        }
        /// <summary>
        /// Builds a top-level customer node: parent ID -1, name and short name both from FIR_Nazwa,
        /// and the five address and contact columns in Value1 to Value5. The ID is assigned after
        /// construction with the next counter value.
        /// </summary>
        itemNode CreateCustomer(DataRow departmentRow)
        {
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add(itemNode.TREEFILED.TRE_ParentID.ToString(), (long)(-1));
            args.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Customer);
            args.Add(itemNode.TREEFILED.TRE_State.ToString(), (int)itemNode.State.Normal);
            args.Add(itemNode.TREEFILED.TRE_Name.ToString(), departmentRow["FIR_Nazwa"].ToString());
            args.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), departmentRow["FIR_Nazwa"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value1.ToString(), departmentRow["FIR_Ulica"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value2.ToString(), departmentRow["FIR_Kod"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value3.ToString(), departmentRow["FIR_Miasto"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value4.ToString(), departmentRow["FIR_Telefon"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value5.ToString(), departmentRow["FIR_Email"].ToString());

            itemNode customer = new itemNode(args);
            customer.updateValue(itemNode.TREEFILED.TREk_1_ID, GenerateTreeID(), true);
    
            return customer;
        }

        /// <summary>
        /// Builds a department node under parent from the WYD_ columns, laid out like a customer's
        /// fields, and also links the parent object through ParentNode, which customers do not get.
        /// </summary>
        itemNode CreateObject(DataRow departmentRow, itemNode parent)
        {
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add(itemNode.TREEFILED.TRE_ParentID.ToString(), parent.getID);
            args.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Object);
            args.Add(itemNode.TREEFILED.TRE_State.ToString(), (int)itemNode.State.Normal);
            args.Add(itemNode.TREEFILED.TRE_Name.ToString(), departmentRow["WYD_Nazwa"].ToString());
            args.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), departmentRow["WYD_Nazwa"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value1.ToString(), departmentRow["WYD_Ulica"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value2.ToString(), departmentRow["WYD_Kod"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value3.ToString(), departmentRow["WYD_Miasto"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value4.ToString(), departmentRow["WYD_Telefon"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value5.ToString(), departmentRow["WYD_Email"].ToString());

            itemNode department = new itemNode(args);
            department.updateValue(itemNode.TREEFILED.TREk_1_ID, GenerateTreeID(), true);
            department.ParentNode = parent;

            return department;
        }
        /// <summary>
        /// Builds a device node under the department. Value3 holds NAZ_NumerEwidencyjny when it is
        /// non-empty and otherwise NAZ_NumerSeryjny; e.g. an empty first column and serial "123"
        /// gives Value3 "123", while ShortName always holds the serial column.
        /// </summary>
        itemNode CreateDeviceNode(DataRow deviceRow, itemNode parent)
        {

            string SN = string.IsNullOrEmpty(deviceRow["NAZ_NumerEwidencyjny"].ToString()) ?
                        deviceRow["NAZ_NumerSeryjny"].ToString() : deviceRow["NAZ_NumerEwidencyjny"].ToString();

            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add(itemNode.TREEFILED.TRE_ParentID.ToString(), parent.getID);
            args.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), (int)itemNode.NodeType.Device);
            args.Add(itemNode.TREEFILED.TRE_State.ToString(), (int)itemNode.State.Normal);
            args.Add(itemNode.TREEFILED.TRE_Name.ToString(), deviceRow["NAZ_Nazwa"].ToString());
            args.Add(itemNode.TREEFILED.TRE_ShortName.ToString(), deviceRow["NAZ_NumerSeryjny"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value1.ToString(), deviceRow["NAZ_NapZnam"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value2.ToString(), deviceRow["NAZ_Typ"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value3.ToString(), SN);
            args.Add(itemNode.TREEFILED.TRE_Value4.ToString(), deviceRow["NAZ_MocZnam"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value5.ToString(), deviceRow["NAZ_PradZnam"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value6.ToString(), deviceRow["NAZ_Producent"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value8.ToString(), deviceRow["NAZ_Uwagi"].ToString());
            args.Add(itemNode.TREEFILED.TRE_Value14.ToString(), deviceRow["NAZ_Cykl"].ToString());

            // The same protection-class cell feeds two fields: Settings parses it once into the
            // class for Value9 and once into appliance parts for Value12.
            string protectionClassParsedData = deviceRow["NAZ_KlasaBezpieczenstwa"].ToString();
            args.Add(itemNode.TREEFILED.TRE_Value9.ToString(), Settings.ParseProtectionClass(protectionClassParsedData));
            args.Add(itemNode.TREEFILED.TRE_Value12.ToString(), Settings.ParseApplianceParts(protectionClassParsedData));

            itemNode device = new itemNode(args);
            device.updateValue(itemNode.TREEFILED.TREk_1_ID, GenerateTreeID(), true);
            device.ParentNode = parent;

            return device;
        }

        /// <summary>
        /// Builds a Test from one measurement row, taking the date from the first non-empty of the
        /// two date columns and adding the clock time from the matching time columns. The tester
        /// model and serial are read from POM_MIERNIK. The test starts as PASS; ParseTests may
        /// later set FAIL. Any exception while reading the row gives null.
        /// </summary>
        Test CreateTest(DataRow testRow, itemNode parent)
        {
            try
            {
                // Falls back to the current moment when neither date column has a value.
                DateTime testDate = DateTime.Now;

                if (!string.IsNullOrEmpty(testRow["POM_DataPomiaru2"].ToString()))
                {
                    // A non-empty date that fails to parse leaves testDate at DateTime.MinValue,
                    // because TryParse sets its out value to default on failure.
                    DateTime.TryParse(testRow["POM_DataPomiaru2"].ToString(), out testDate);
                }
                else if (testRow.Table.Columns.Contains("POM_DataPomiaru"))
                {
                    // The older column is read only when it exists, since indexing a missing
                    // column throws.
                    if (!string.IsNullOrEmpty(testRow["POM_DataPomiaru"].ToString()))
                        DateTime.TryParse(testRow["POM_DataPomiaru"].ToString(), out testDate);
                }
                
                // The time is added to the date rather than replacing its time part, so it is
                // exact only when the date parsed to midnight; with the current-moment fallback
                // the clock time is added on top of the present time.
                if (!string.IsNullOrEmpty(testRow["POM_CzasPomiaru2"].ToString()))
                {
                    DateTime testTime;
                    if (DateTime.TryParse(testRow["POM_CzasPomiaru2"].ToString(), out testTime))
                    {
                        // e.g. a date-only value parsed to midnight plus a time of 14:05:30 gives
                        // that day at 14:05:30.
                        testDate = testDate.AddHours(testTime.Hour);
                        testDate = testDate.AddMinutes(testTime.Minute);
                        testDate = testDate.AddSeconds(testTime.Second);
                    }
                }
                else if (testRow.Table.Columns.Contains("POM_CzasPomiaru"))
                {
                    if (!string.IsNullOrEmpty(testRow["POM_CzasPomiaru"].ToString()))
                    {
                        DateTime testTime;
                        if (DateTime.TryParse(testRow["POM_CzasPomiaru"].ToString(), out testTime))
                        {
                            testDate = testDate.AddHours(testTime.Hour);
                            testDate = testDate.AddMinutes(testTime.Minute);
                            testDate = testDate.AddSeconds(testTime.Second);
                        }
                    }
                }

                // Each test takes the next tree ID and records the device's ID as its parent.
                Test test = new Test(
                                                GenerateTreeID(),
                                                parent.getID,
                                                testDate,
                                                testRow["POM_Pomiarowiec"].ToString(),
                                                Settings.Evaluate.PASS);

                string normStr = testRow["POM_Norma"].ToString();

                if (!string.IsNullOrEmpty(normStr))
                {
                    // The norm code is translated through the language file; if no text is found,
                    // the code itself may come back.
                    test.Norm = GetTranslation(normStr);
                }

                // A DBNull cell skips tester detection, so TesterModel and Tester keep their
                // initial values.
                if (testRow["POM_MIERNIK"] != null && !(testRow["POM_MIERNIK"] is DBNull) && test!=null)
                {
                    // Lowercasing makes the matches below case-insensitive.
                    string tests_device = testRow["POM_MIERNIK"].ToString().ToLower();

                    // Checks run in order s2, s3, then si; "psi" also contains "si", so both
                    // spellings lead to SecutestPSI unless s2 or s3 appears earlier in the text.
                    if (tests_device.Contains("secutest"))
                    {
                        if (tests_device.Contains("s2"))
                        {
                            test.TesterModel = Settings.TesterModel.SecutestS2;
                        }
                        else if (tests_device.Contains("s3"))
                        {
                            test.TesterModel = Settings.TesterModel.SecutestS3;
                        }
                        else if (tests_device.Contains("si"))
                        {
                            test.TesterModel = Settings.TesterModel.SecutestPSI;
                        }
                    }

                    // A Tester object is created only when one of the checks above recognised a
                    // model.
                    if (test.TesterModel != Settings.TesterModel.Unknown)
                    {
                        // The serial number is what remains after removing the model words, e.g.
                        // "secutest s3 12345" becomes " 12345"; spaces are not trimmed.
                        test.Tester = new TestingDevice()
                        {
                            Model = test.TesterModel,
                            SerialNumber = tests_device.Replace(test.TesterModel.ToString(), "").Replace("secutest","").Replace("s2","").Replace("s3", "").Replace("psi","").Replace("si","")
                        };
                    }
                }
                return test;
            }
            catch (Exception)
            {
                // Any failure while reading the row yields null, which Import treats as a row to
                // skip.
                return null;
            }
        }

        /// <summary>
        /// Reads the devices of one department from the Narzedzia table; returns null when the
        /// query throws.
        /// </summary>
        DataTable GetDevices(OleDbConnection structureConnection, string departmentId)
        {
            try
            {
                // The OLE DB provider binds parameters by position, so the order of Parameters.Add
                // matters and the @ name is only a label.
                string querryText = "SELECT * FROM `Narzedzia` WHERE `WYD_ID`=@departmentId;";
                using (OleDbCommand getDevices = new OleDbCommand(querryText, structureConnection))
                {
                    OleDbParameter departmentIdParametr = new OleDbParameter();
                    // The ID is sent as text, matching the string taken from the department row.
                    departmentIdParametr.OleDbType = OleDbType.VarChar;
                    departmentIdParametr.ParameterName = "@departmentId";
                    departmentIdParametr.Value = departmentId;

                    getDevices.Parameters.Add(departmentIdParametr);
                    using (OleDbDataAdapter devicesTableAdapter = new OleDbDataAdapter(getDevices))
                    {
                        DataSet devicesSet = new DataSet();
                        devicesTableAdapter.Fill(devicesSet, "Narzedzia");

                        return devicesSet.Tables["Narzedzia"];
                    }
                } //using (Jet.OleDbCommand
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the measurement rows of one device from the Pomiary table in the tests file;
        /// returns null when the query throws.
        /// </summary>
        DataTable GetTests(OleDbConnection testsConnection, string deviceId)
        {
            try
            {
                string querryText = "SELECT * FROM `Pomiary` WHERE `NAZ_ID`=@deviceId;";
                using (OleDbCommand getTests = new OleDbCommand(querryText, testsConnection))
                {
                    OleDbParameter idParametr = new OleDbParameter();
                    idParametr.OleDbType = OleDbType.VarChar;
                    idParametr.ParameterName = "@deviceId";
                    idParametr.Value = deviceId;

                    getTests.Parameters.Add(idParametr);
                    using (OleDbDataAdapter testsTableAdapter = new OleDbDataAdapter(getTests))
                    {
                        DataSet testsSet = new DataSet();
                        testsTableAdapter.Fill(testsSet, "Pomiary");

                        return testsSet.Tables["Pomiary"];
                    }
                }
            } //using (Jet.OleDbCommand
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Turns one measurement row into a list of value objects. Each block reads a measured
        /// column (POM_MW_) and usually a limit column (POM_GW_), fills the object and adds it only
        /// past its Results.Count check. Missing or empty cells read as "" and are left out. At the
        /// end each kept value is stamped with the parent test's date, ID and user, and any
        /// non-PASS value sets the parent test to FAIL.
        /// </summary>
        List<TestPrototype> ParseTests(DataRow testRow, Test parentTest)
        {
            List<TestPrototype> values = new List<TestPrototype>();

            string value = string.Empty;
            string limit = string.Empty;

            #region Oględziny
            ValueVisualInspection visual = new ValueVisualInspection();
            // The overall inspection result comes from POM_WO_INNE alone: "True" gives PASS,
            // "False" gives FAIL, empty gives SKIP, anything else gives OTHER.
            visual.Evaluation = ParseEvaluation(GetValue(testRow, "POM_WO_INNE"));

            // The order of these names is the order of the entries in the two joined strings built
            // below.
            string[] tests = {
                                           "POM_WO_SZBZ",
                                           "POM_WO_OIEUBZ",
                                           "POM_WO_SIBZ",
                                           "POM_WO_SPWOGBZ",
                                           "POM_WO_SPWOGBZ_1",
                                           "POM_WO_SIBZ_1",
                                       };

            string results_test = string.Empty;
            string results = string.Empty;
            // For norm N6 each name gets the suffix "_6"; e.g. POM_WO_SZBZ holding "True" adds
            // "POM_WO_SZBZ_6" to the names and "True" to the results.
            if (GetValue(testRow, "POM_Norma") == "N6")
            {

                foreach (string testResult in tests)
                {

                    string result = GetValue(testRow, testResult);
                    if (!string.IsNullOrEmpty(result))
                    {
                        // Character code 1 ends each entry, keeping names and results aligned
                        // position by position in the two strings.
                        results_test += testResult + "_6" + Convert.ToChar(1);
                        results += result + Convert.ToChar(1);
                    }
                }
            }
            else
            {
                foreach (string testResult in tests)
                {
                    string result = GetValue(testRow, testResult);
                    if (!string.IsNullOrEmpty(result))
                    {
                        results_test += testResult  + Convert.ToChar(1);
                        results += result + Convert.ToChar(1);
                    }
                }
            }

            if (!string.IsNullOrEmpty(GetValue(testRow, "POM_WO_IKOWPOT")))
            {
                // This last entry gets no terminating separator, unlike the ones above.
                results_test += "POM_WO_IKOWPOT" ;
                results += GetValue(testRow, "POM_WO_IKOWPOT");
            }

            // The inspection is kept only if both strings are longer than one character; e.g. a
            // one-character POM_WO_IKOWPOT result such as "1" as the only entry leaves results at
            // length 1, and the inspection is dropped.
            if ((results_test.Length > 1) && (results.Length > 1))
            {
                visual.SetResult(ValueVisualInspection.TableField.Checked, results_test);
                visual.SetResult(ValueVisualInspection.TableField.Results, results); 
                values.Add(visual);
            }
            #endregion

            #region Rezystancja Izolacji RPE
            // Protective conductor resistance: measured POM_MW_RSL against limit POM_GW_RSL.
            ValueRPE rpe_value = new ValueRPE();
            value = GetValue(testRow, "POM_MW_RSL");
            limit = GetValue(testRow, "POM_GW_RSL");
            if (!string.IsNullOrEmpty(value))
            {
                rpe_value.SetResult(ValueRPE.TableField.RPE, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                rpe_value.SetResult(ValueRPE.TableField.RPE_Max, limit);
            }
            if (rpe_value.Results.Count > 1)
            {
                // CheckResult compares the measured text with the limit text and returns "True",
                // "False" or ""; ParseEvaluation maps these to PASS, FAIL or SKIP.
                rpe_value.Evaluation = ParseEvaluation(CheckResult(value, limit));
                values.Add(rpe_value);
            }
            #endregion

            #region Rezystancja Izolacji RPE DELTA
            ValueRPEDELTA rpedelta_value = new ValueRPEDELTA();
            value = GetValue(testRow, "POM_MW_RDIFFSL");
            limit = GetValue(testRow, "POM_GW_RDIFFSL");
            if (!string.IsNullOrEmpty(value))
            {
                rpedelta_value.SetResult(ValueRPEDELTA.TableField.RPEDELTA, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                rpedelta_value.SetResult(ValueRPEDELTA.TableField.RPEDELTA_Max, limit);
            }
            if (rpedelta_value.Results.Count > 1)
            {
                rpedelta_value.Evaluation = ParseEvaluation(CheckResult(value, limit));
                values.Add(rpedelta_value);
            }
            #endregion

            # region RISO
            // Insulation resistance differs from the other blocks: its evaluation is set only when
            // a limit exists, and the test voltage, its minimum and the nominal-voltage resistance
            // can be added to the same object.
            ValueRINS riso = new ValueRINS();

            value = GetValue(testRow, "POM_MW_RISO");
            limit = GetValue(testRow, "POM_GW_RISO");
            if (!string.IsNullOrEmpty(value))
            {
                riso.SetResult(ValueRINS.TableField.RISO, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                riso.SetResult(ValueRINS.TableField.RISO_Min, limit);
                riso.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }

            value = GetValue(testRow, "POM_MW_UISO");
            if (!string.IsNullOrEmpty(value))
            {
                riso.SetResult(ValueRINS.TableField.UISO, value);
            }
            limit = GetValue(testRow, "POM_GW_UISO");
            if (!string.IsNullOrEmpty(limit))
            {
                riso.SetResult(ValueRINS.TableField.UISO_Min, limit);
            }

            value = GetValue(testRow, "POM_MW_RISO_UNOM");
            if (!string.IsNullOrEmpty(value))
            {
                riso.SetResult(ValueRINS.TableField.RISO_UN, value);
            }

            // Without a limit the evaluation keeps the object's initial value, and that value is
            // what the final loop checks.
            if (riso.Results.Count > 1)
            {
                values.Add(riso);
            }

            #endregion

            #region IDELTA
            ValueIDELTA id_value = new ValueIDELTA();
            value = GetValue(testRow, "POM_MW_IDIFF");
            limit = GetValue(testRow, "POM_GW_IDIFF");
            if (!string.IsNullOrEmpty(value))
            {
                id_value.SetResult(ValueIDELTA.TableField.IDELTA, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                id_value.SetResult(ValueIDELTA.TableField.IDELTA_Max, limit);
            }
            if (id_value.Results.Count > 1)
            {
                id_value.Evaluation = ParseEvaluation(CheckResult(value, limit));
                values.Add(id_value);
            }
            #endregion

            #region U

            // Three voltage readings share ValueU and are told apart by U_TYP, set after the
            // Results.Count check so it never counts toward keeping the entry.
            ValueU u_value = new ValueU();
            value = GetValue(testRow, "POM_MW_UAC1");
            limit = GetValue(testRow, "POM_GW_UAC1");
            if (!string.IsNullOrEmpty(value))
            {
                u_value.SetResult(ValueU.TableField.U, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                u_value.SetResult(ValueU.TableField.U_Min, limit);
            }
            if (u_value.Results.Count > 1)
            {
                u_value.Evaluation = ParseEvaluation(CheckResult(value, limit));
                u_value.SetResult(ValueU.TableField.U_TYP,  GetTranslation("U_TYPE_AC"));
                values.Add(u_value);
            }

            ValueU n_value = new ValueU();
            value = GetValue(testRow, "POM_MW_UAC2");
            limit = GetValue(testRow, "POM_GW_UAC2");
            if (!string.IsNullOrEmpty(value))
            {
                n_value.SetResult(ValueU.TableField.U, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                n_value.SetResult(ValueU.TableField.U_Min, limit);
            }
            if (n_value.Results.Count > 1)
            {
                n_value.Evaluation = ParseEvaluation(CheckResult(value, limit));
                n_value.SetResult(ValueU.TableField.U_TYP,  GetTranslation("U_TYPE_DC"));
                values.Add(n_value);
            }

            ValueU v_value = new ValueU();
            value = GetValue(testRow, "POM_MW_VDC");
            limit = GetValue(testRow, "POM_GW_VDC");
            if (!string.IsNullOrEmpty(value))
            {
                v_value.SetResult(ValueU.TableField.U, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                v_value.SetResult(ValueU.TableField.U_Min, limit);
            }
            if (v_value.Results.Count > 1)
            {
                v_value.Evaluation = ParseEvaluation(CheckResult(value, limit));
                v_value.SetResult(ValueU.TableField.U_TYP,  GetTranslation("U_TYPE_VDC"));
                values.Add(v_value);
            }
            #endregion

            #region IPE1-3
            ValueIPE speIpe = null;
            // The same helper builds all three entries; passing the value column as modeID makes
            // the translated column name the mode label.
            speIpe = CreateIPEMeasurement(testRow, "POM_MW_IPESPAWARKI1", "POM_GW_IPESPAWARKI1", "POM_MW_IPESPAWARKI1");
            if (speIpe != null)
                values.Add(speIpe);

            speIpe = CreateIPEMeasurement(testRow, "POM_MW_IPESPAWARKI2", "POM_GW_IPESPAWARKI2", "POM_MW_IPESPAWARKI2");
            if (speIpe != null)
                values.Add(speIpe);

            speIpe = CreateIPEMeasurement(testRow, "POM_MW_IPESPAWARKI3", "POM_GW_IPESPAWARKI3", "POM_MW_IPESPAWARKI3");
            if (speIpe != null)
                values.Add(speIpe);
            #endregion

            #region IPADC/IPAAC

            ValueIPA ipa = new ValueIPA();
            value = GetValue(testRow, "POM_MW_IPANC");
            limit = GetValue(testRow, "POM_GW_IPANC");
            if (!string.IsNullOrEmpty(value))
            {
                ipa.SetResult(ValueIPA.TableField.IPA, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                ipa.SetResult(ValueIPA.TableField.IPA_Max, limit);
            }
            if (ipa.Results.Count > 1)
            {
                ipa.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }

            #endregion

            #region IPADC / IPAAC
            ValueIPE ipe = new ValueIPE();
            value = GetValue(testRow, "POM_MW_IEANC");
            limit = GetValue(testRow, "POM_GW_IEANC");
            if (!string.IsNullOrEmpty(value))
            {
                ipe.SetResult(ValueIPE.TableField.IPE, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                ipe.SetResult(ValueIPE.TableField.IPE_Max, limit);
            }
            if (ipe.Results.Count > 1)
            {
                ipe.SetResult(ValueIPE.TableField.Mode, GetTranslation("POM_MW_IEANC"));
                ipe.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }
            #endregion

            #region IPADCPOM / IPAACPOM
            ValueILC ipadcpom = new ValueILC();
            value = GetValue(testRow, "POM_MW_IEASFC");
            limit = GetValue(testRow, "POM_GW_IEASFC");
            if (!string.IsNullOrEmpty(value))
            {
                ipadcpom.SetResult(ValueILC.TableField.ILC, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                ipadcpom.SetResult(ValueILC.TableField.ILC_MAX, limit);
            }
            if (ipadcpom.Results.Count > 1)
            {
                ipadcpom.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }
            #endregion

            #region IGNO / IGSO

            ValueILC igno = new ValueILC();
            value = GetValue(testRow, "POM_MW_IGNC");
            limit = GetValue(testRow, "POM_GW_IGNC");
            if (!string.IsNullOrEmpty(value))
            {
                igno.SetResult(ValueILC.TableField.ILC, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                igno.SetResult(ValueILC.TableField.ILC_MAX, limit);
            }
            if (igno.Results.Count > 1)
            {
                igno.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }

            ValueILC igso = new ValueILC();
            value = GetValue(testRow, "POM_MW_IGSFC");
            limit = GetValue(testRow, "POM_GW_IGSFC");
            if (!string.IsNullOrEmpty(value))
            {
                igso.SetResult(ValueILC.TableField.ILC, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                igso.SetResult(ValueILC.TableField.ILC_MAX, limit);
            }
            if (igso.Results.Count > 1)
            {
                igso.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }
            #endregion

            #region IPADC/IPAAC 


            ValueIPL iaanc = new ValueIPL();
            value = GetValue(testRow, "POM_MW_IPAACNC");
            limit = GetValue(testRow, "POM_GW_IPAACNC");
            if (!string.IsNullOrEmpty(value))
            {
                iaanc.SetResult(ValueIPL.TableField.IPL, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                iaanc.SetResult(ValueIPL.TableField.IPL_MAX, limit);
            }
            if (iaanc.Results.Count > 1)
            {
                iaanc.SetResult(ValueIPL.TableField.Mode, GetTranslation("POM_MW_IPAACNC"));
                iaanc.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }


            ValueIPL iaasfc = new ValueIPL();
            value = GetValue(testRow, "POM_MW_IPAACSFC");
            limit = GetValue(testRow, "POM_GW_IPAACSFC");
            if (!string.IsNullOrEmpty(value))
            {
                iaasfc.SetResult(ValueIPL.TableField.IPL, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                iaasfc.SetResult(ValueIPL.TableField.IPL_MAX, limit);
            }
            if (iaasfc.Results.Count > 1)
            {
                iaasfc.SetResult(ValueIPL.TableField.Mode, GetTranslation("POM_MW_IPAACSFC"));
                iaasfc.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }


            ValueIPL idcnc = new ValueIPL();
            value = GetValue(testRow, "POM_MW_IPADCNC");
            limit = GetValue(testRow, "POM_GW_IPADCNC");
            if (!string.IsNullOrEmpty(value))
            {
                idcnc.SetResult(ValueIPL.TableField.IPL, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                idcnc.SetResult(ValueIPL.TableField.IPL_MAX, limit);
            }
            if (idcnc.Results.Count > 1)
            {
                idcnc.SetResult(ValueIPL.TableField.Mode, GetTranslation("POM_MW_IPADCNC"));
                idcnc.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }

            ValueIPL idcsfc = new ValueIPL();
            value = GetValue(testRow, "POM_MW_IPADCSFC");
            limit = GetValue(testRow, "POM_GW_IPADCSFC");
            if (!string.IsNullOrEmpty(value))
            {
                idcsfc.SetResult(ValueIPL.TableField.IPL, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                idcsfc.SetResult(ValueIPL.TableField.IPL_MAX, limit);
            }
            if (idcsfc.Results.Count > 1)
            {
                idcsfc.SetResult(ValueIPL.TableField.Mode, GetTranslation("POM_MW_IPADCSFC"));
                idcsfc.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }

            #endregion

            #region IPHAC IPHDC

            ValueIPL ihacnc = new ValueIPL();
            value = GetValue(testRow, "POM_MW_IPHACNC");
            limit = GetValue(testRow, "POM_GW_IPHACNC");
            if (!string.IsNullOrEmpty(value))
            {
                ihacnc.SetResult(ValueIPL.TableField.IPL, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                ihacnc.SetResult(ValueIPL.TableField.IPL_MAX, limit);
            }
            if (ihacnc.Results.Count > 1)
            {
                ihacnc.SetResult(ValueIPL.TableField.Mode, GetTranslation("POM_MW_IPHACNC"));
                ihacnc.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }

            ValueIPL ihacsfc = new ValueIPL();
            value = GetValue(testRow, "POM_MW_IPHACSFC");
            limit = GetValue(testRow, "POM_GW_IPHACSFC");
            if (!string.IsNullOrEmpty(value))
            {
                ihacsfc.SetResult(ValueIPL.TableField.IPL, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                ihacsfc.SetResult(ValueIPL.TableField.IPL_MAX, limit);
            }
            if (ihacsfc.Results.Count > 1)
            {
                ihacsfc.SetResult(ValueIPL.TableField.Mode, GetTranslation("POM_MW_IPHACSFC"));
                ihacsfc.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }

            ValueIPL ihdcnc = new ValueIPL();
            value = GetValue(testRow, "POM_MW_IPHDCNC");
            limit = GetValue(testRow, "POM_GW_IPHDCNC");
            if (!string.IsNullOrEmpty(value))
            {
                ihdcnc.SetResult(ValueIPL.TableField.IPL, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                ihdcnc.SetResult(ValueIPL.TableField.IPL_MAX, limit);
            }
            if (ihdcnc.Results.Count > 1)
            {
                ihdcnc.SetResult(ValueIPL.TableField.Mode, GetTranslation("POM_MW_IPHDCNC"));
                ihdcnc.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }

            ValueIPL ihdcsfc = new ValueIPL();
            value = GetValue(testRow, "POM_MW_IPHDCSFC");
            limit = GetValue(testRow, "POM_GW_IPHDCSFC");
            if (!string.IsNullOrEmpty(value))
            {
                ihdcsfc.SetResult(ValueIPL.TableField.IPL, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                ihdcsfc.SetResult(ValueIPL.TableField.IPL_MAX, limit);
            }
            if (ihdcsfc.Results.Count > 1)
            {
                ihdcsfc.SetResult(ValueIPL.TableField.Mode, GetTranslation("POM_MW_IPHDCSFC"));
                ihdcsfc.Evaluation = ParseEvaluation(CheckResult(value, limit));
            }
            #endregion

            #region RISO500 RISO1000
            // The 500 and 1000 readings are stored in two different value classes, RISO500 as
            // ValueRSPE and RISO1000 as ValueRLNS, each with a minimum limit.
            ValueRSPE rspe_value = new ValueRSPE();
            value = GetValue(testRow, "POM_MW_RISO500");
            limit = GetValue(testRow, "POM_GW_RISO500");
            if (!string.IsNullOrEmpty(value))
            {
                rspe_value.SetResult(ValueRSPE.TableField.RSPE, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                rspe_value.SetResult(ValueRSPE.TableField.RSPE_Min, limit);
            }
            if (rspe_value.Results.Count > 1)
            {
                rspe_value.Evaluation = ParseEvaluation(CheckResult(value, limit));
                values.Add(rspe_value);
            }

            ValueRLNS rlns_value = new ValueRLNS();
            value = GetValue(testRow, "POM_MW_RISO1000");
            limit = GetValue(testRow, "POM_GW_RISO1000");
            if (!string.IsNullOrEmpty(value))
            {
                rlns_value.SetResult(ValueRLNS.TableField.RLNS, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                rlns_value.SetResult(ValueRLNS.TableField.RLNS_Min, limit);
            }
            if (rlns_value.Results.Count > 1)
            {
                rlns_value.Evaluation = ParseEvaluation(CheckResult(value, limit));
                values.Add(rlns_value);
            }

            #endregion

            #region IT
            // Touch current: the measured reading goes to the rms field and the limit to its
            // maximum.
            ValueIT it_value = new ValueIT();
            value = GetValue(testRow, "POM_MW_IT");
            limit = GetValue(testRow, "POM_GW_IT");
            if (!string.IsNullOrEmpty(value))
            {
                it_value.SetResult(ValueIT.TableField.IT_rms, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                it_value.SetResult(ValueIT.TableField.IT_rms_Max, limit);
            }
            if (it_value.Results.Count > 1)
            {
                it_value.Evaluation = ParseEvaluation(CheckResult(value, limit));
                values.Add(it_value);
            }
            #endregion

            #region ISUB
            // The EGA columns are stored as ValueISUB.
            ValueISUB isub_value = new ValueISUB();
            value = GetValue(testRow, "POM_MW_EGA");
            limit = GetValue(testRow, "POM_GW_EGA");
            if (!string.IsNullOrEmpty(value))
            {
                isub_value.SetResult(ValueISUB.TableField.ISUB, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                isub_value.SetResult(ValueISUB.TableField.ISUB_Max, limit);
            }
            if (isub_value.Results.Count > 1)
            {
                isub_value.Evaluation = ParseEvaluation(CheckResult(value, limit));
                values.Add(isub_value);
            }
            #endregion

            #region HVTest
            // High-voltage test: measured POM_MW_TWN and limit POM_GW_TWN are stored as voltage
            // and minimum.
            ValueHVTest hv_value = new ValueHVTest();
            value = GetValue(testRow, "POM_MW_TWN");
            limit = GetValue(testRow, "POM_GW_TWN");
            if (!string.IsNullOrEmpty(value))
            {
                hv_value.SetResult(ValueHVTest.TableField.U, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                hv_value.SetResult(ValueHVTest.TableField.U_Min, limit);
            }
            if (hv_value.Results.Count > 1)
            {
                hv_value.Evaluation = ParseEvaluation(CheckResult(value, limit));
                values.Add(hv_value);
            }
            #endregion

            #region Functional Test
            // The functional readings have no limit columns; each non-empty reading fills one
            // field.
            ValueFunctionalTest ft_value = new ValueFunctionalTest();
            value = GetValue(testRow, "POM_MW_PMAX");
            if (!string.IsNullOrEmpty(value)) ft_value.SetResult(ValueFunctionalTest.TableField.P, value);

            value = GetValue(testRow, "POM_MW_PF");
            if (!string.IsNullOrEmpty(value)) ft_value.SetResult(ValueFunctionalTest.TableField.PF, value);

            value = GetValue(testRow, "POM_MW_IMAX");
            if (!string.IsNullOrEmpty(value)) ft_value.SetResult(ValueFunctionalTest.TableField.I, value);

            value = GetValue(testRow, "POM_MW_ZE");
            if (!string.IsNullOrEmpty(value)) ft_value.SetResult(ValueFunctionalTest.TableField.W, value);

            value = GetValue(testRow, "POM_MW_T");
            if (!string.IsNullOrEmpty(value)) ft_value.SetResult(ValueFunctionalTest.TableField.Time, value);

            value = GetValue(testRow, "POM_MW_VA");
            if (!string.IsNullOrEmpty(value)) ft_value.SetResult(ValueFunctionalTest.TableField.S, value);

            if (ft_value.Results.Count > 1)
            {
                // Functional entries are always OTHER, so keeping one sets the parent test to FAIL
                // in the loop below.
                ft_value.Evaluation = Settings.Evaluate.OTHER;
                values.Add(ft_value);
            }
            #endregion
            // Stamping happens after all blocks so every kept entry gets the same date, test ID
            // and user as its test.
            foreach (TestPrototype prototype in values)
            {
                prototype.TestDate = parentTest.Date;
                prototype.TESTID = parentTest.ID;
                prototype.Tester = parentTest.USER;
                // Any evaluation other than PASS, including SKIP and OTHER, marks the whole test
                // FAIL; nothing here sets it back to PASS.
                if (prototype.Evaluation !=Settings.Evaluate.PASS)
                {
                    parentTest.Evaluate = Settings.Evaluate.FAIL;
                }
            }

            return values;
        }

        /// <summary>
        /// Builds a protective conductor current entry from the given value and limit columns and
        /// labels it with the translation of modeID. Returns null when the Results.Count check
        /// fails, so callers add only non-null results.
        /// </summary>
        ValueIPE CreateIPEMeasurement(DataRow testRow, string valueID, string limitID, string modeID)
        {
            ValueIPE speIpe = new ValueIPE();
            string value = GetValue(testRow, valueID);
            string limit = GetValue(testRow, limitID);
            if (!string.IsNullOrEmpty(value))
            {
                speIpe.SetResult(ValueIPE.TableField.IPE, value);
            }
            if (!string.IsNullOrEmpty(limit))
            {
                speIpe.SetResult(ValueIPE.TableField.IPE_Max, limit);
            }
            if (speIpe.Results.Count > 1)
            {
                speIpe.Evaluation = ParseEvaluation(CheckResult(value, limit));
                speIpe.SetResult(ValueIPE.TableField.Mode, GetTranslation(modeID));
                return speIpe;
            }
            return null;
        }

        bool IsTestInformationAvailable(string[] fields)
        {
            try
            {
                foreach (string field in fields)
                {
                    if (!string.IsNullOrEmpty(field))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// Maps CheckResult's text to an evaluation: empty or null gives SKIP, text bool.TryParse
        /// accepts gives PASS or FAIL, any other text gives OTHER.
        /// </summary>
        Settings.Evaluate ParseEvaluation(string data)
        {
            Settings.Evaluate evaluation = Settings.Evaluate.SKIP;

            bool value = false;

            string valueStr = data;
            if (string.IsNullOrEmpty(valueStr))
            {
                evaluation = Settings.Evaluate.SKIP;
            }
            else
            {
                // bool.TryParse ignores case, so the "True" and "False" produced by bool.ToString
                // in CheckResult are read back directly.
                if (bool.TryParse(valueStr, out value))
                {
                    if (value == true)
                    {
                        evaluation = Settings.Evaluate.PASS;
                    }
                    else
                    {
                        evaluation = Settings.Evaluate.FAIL;
                    }
                }
                else
                {
                    evaluation = Settings.Evaluate.OTHER;
                }
            }
            return evaluation;
        }


        /// <summary>
        /// A missing column throws inside the indexer and a DBNull cell converts to "", so both
        /// come back as an empty string and the callers treat them as absent.
        /// </summary>
        string GetValue(DataRow row, string columnName)
        {
            try
            {
                return row[columnName].ToString();
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }
    
        /// <summary>
        /// Looks up identificator in the "MdbImporter" section of the language data, passing the
        /// identifier both as the key and as the third argument.
        /// </summary>
        string GetTranslation(string identificator)
        {
            return _programData.lang.ReadString("MdbImporter", identificator, identificator);
        }

        #region COMPARE
        /// <summary>
        /// Compares measured text with limit text, e.g. "250 MΩ" against "&gt; 1 MΩ": the
        /// comparator is '&gt;', both end in 'Ω', which is stripped to leave "250 M" and " 1 M";
        /// 'M' scales each by 10^6, and 2.5e8 &gt; 1e6 gives "True". The result is "True", "False",
        /// or "" when either side is empty.
        /// </summary>
        string CheckResult(string result, string limit)
        {
            //result= WARTOSC POMIARU
            //limit= WARTOSC GraniczNA
            //Format oceny wartości zmierzonej i normatywnej:
            //RISO - "TRUE"-istotność mniejszej, "FALSE"-istotność większej
            //U - "TRUE"-różnica mniejsza od 1V, "FALSE"-różnica większa od 1V
            if (result == null || limit == null) return "";
            // An empty side gives "", which ParseEvaluation turns into SKIP; in ParseTests a kept
            // SKIP entry fails the parent test.
            if (result.Length == 0 || limit.Length == 0) return "";
            //czy sa wartosci puste
            if (result.Length == 0 || limit.Length == 0) return "";

            string rcompar = null;
            //zamiana na kropki
            result = result.Replace(',', '.');
            // Commas become dots so decimal commas parse with the '.' separator set below.
            limit = limit.Replace(',', '.');

            //usuwanie początków <,> bądź +
            result = result.Replace("+", null);
            result = result.Replace(">", null);
            // Comparator and sign characters are dropped from the measured value; only the limit's
            // comparator decides the direction.
            result = result.Replace("<", null);
            //usuwanie znaków z tyłu
            result = result.TrimEnd();
            // Trailing spaces are trimmed so the last character checked below is the unit.
            limit = limit.TrimEnd();
            //usuwanie początków z granicz- <,> bądź +
            limit = limit.Replace("+", null);

            // If the limit holds both signs, '>' wins and '<' stays in the text, so the later
            // number parse fails and the result is "False".
            if (limit.IndexOf('<') >= 0) rcompar = "<";
            if (limit.IndexOf('>') >= 0) rcompar = ">";

            // A limit with no comparator makes the result "True" before units or numbers are
            // examined, so any measured text passes.
            if (rcompar == null) return true.ToString();
            else limit = limit.Replace(rcompar, null);

            char unitL = limit[limit.Length - 1];
            char unitG = result[result.Length - 1];

            // The limit must end in a unit character that also ends the measured value; a missing
            // or different unit gives "False", e.g. "5 V" against "< 10 A".
            if (HasUnit(unitL))
            {
                //sprawdzanie jednostek czy
                if (unitL == unitG)
                {
                    //usuwanie jednostek
                    result = result.Replace(unitG.ToString(), null);
                    // Replace removes every occurrence of the unit character, not only the last
                    // one.
                    limit = limit.Replace(unitL.ToString(), null);
                }
                else return false.ToString();
            }
            else return false.ToString();

            // After the unit is gone, the last character may be a metric prefix; e.g. "0.12 Ω"
            // becomes "0.12 ", whose last character is a space, so the multiplier stays 1.
            string resMax = result[result.Length - 1].ToString();
            double mpos1 = 0;

            switch (resMax)
            {
                case "n":
                    result = result.Replace(resMax, null);
                    mpos1 = Math.Pow(10, -9);
                    break;
                case "μ":  //u tildą
                    result = result.Replace(resMax, null);
                    mpos1 = Math.Pow(10, -6);
                    break;
                case "u":  //u normalą
                    result = result.Replace(resMax, null);
                    mpos1 = Math.Pow(10, -6);
                    break;
                case "m":
                    result = result.Replace(resMax, null);
                    mpos1 = Math.Pow(10, -3);
                    break;
                case "k":
                    result = result.Replace(resMax, null);
                    mpos1 = Math.Pow(10, 3);
                    break;
                case "K":
                    result = result.Replace(resMax, null);
                    mpos1 = Math.Pow(10, 3);
                    break;
                case "M":
                    result = result.Replace(resMax, null);
                    mpos1 = Math.Pow(10, 6);
                    break;
                case "G":
                    result = result.Replace(resMax, null);
                    mpos1 = Math.Pow(10, 9);
                    break;
                // No recognised prefix: the number is used as it stands.
                default:
                    resMax = null;
                    mpos1 = 1;
                    break;
            }

            // The limit gets the same prefix handling, scaled separately, so "1500 mA" against "<
            // 2 A" compares 1.5 with 2.
            string limMax = limit[limit.Length - 1].ToString();
            double mpos2 = 0;
            switch (limMax)
            {
                case "n":
                    limit = limit.Replace(limMax, null);
                    mpos2 = Math.Pow(10, -9);
                    break;
                case "μ":  //u tildą
                    limit = limit.Replace(limMax, null);
                    mpos2 = Math.Pow(10, -6);
                    break;
                case "u":  //u normalą
                    limit = limit.Replace(limMax, null);
                    mpos2 = Math.Pow(10, -6);
                    break;
                case "m":
                    limit = limit.Replace(limMax, null);
                    mpos2 = Math.Pow(10, -3);
                    break;
                case "k":
                    limit = limit.Replace(limMax, null);
                    mpos2 = Math.Pow(10, 3);
                    break;
                case "K":
                    limit = limit.Replace(limMax, null);
                    mpos2 = Math.Pow(10, 3);
                    break;
                case "M":
                    limit = limit.Replace(limMax, null);
                    mpos2 = Math.Pow(10, 6);
                    break;
                case "G":
                    limit = limit.Replace(limMax, null);
                    mpos2 = Math.Pow(10, 9);
                    break;
                default:
                    limMax = null;
                    mpos2 = 1;
                    break;
            }


            // A fixed '.' separator makes parsing independent of the current culture;
            // NumberStyles.Float also accepts the leading and trailing spaces left by the
            // stripping above.
            NumberFormatInfo provider = new NumberFormatInfo();
            provider.NumberDecimalSeparator = ".";
            double d1 = 0;
            // Text that does not parse as a number gives "False", which ParseEvaluation maps to
            // FAIL.
            if (double.TryParse(result, NumberStyles.Float, provider, out d1) == false) return false.ToString();
            double d2 = 0;
            if (double.TryParse(limit, NumberStyles.Float, provider, out d2) == false) return false.ToString();
            // Both sides are brought to base units before comparing, e.g. 250 with multiplier 10^6
            // becomes 2.5e8.
            d1 *= mpos1;
            d2 *= mpos2;
            // Both comparisons are strict: a value equal to its limit gives "False" whether the
            // limit is '<' or '>'.
            if (rcompar == ">")
            {
                if (d1 > d2)
                    return true.ToString();
            }
            else
            {
                if (d1 < d2)
                    return true.ToString();
            }
            return false.ToString();
        }

        /// <summary>
        /// Only these characters count as a unit; a limit ending in anything else gives "False" in
        /// CheckResult.
        /// </summary>
        bool HasUnit(char unitG)
        {
            return unitG == 'A' || unitG == 'V' || unitG == 'Ω' || unitG == 'Ω' || unitG == 'S' || unitG == 's';
        }
        #endregion
    }
}
