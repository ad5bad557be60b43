/*
 * Connects the model's data-source and settings interfaces to a remote engine service over WCF,
 * using either basic HTTP or named pipes. Most members convert model objects (tree nodes, tests,
 * measurements, persons, users, templates, files) into the service's structures. They then make
 * one or more calls through the lazily built Service channel and convert the replies back, mostly
 * turning a null reply into an empty list, a null or a sentinel id. A factory fault or Dispose
 * clears _service, and the next Service read rebuilds the channel from ServiceUrl and
 * IsHttpProtocol, so those two must stay set. Tree and test queries are scoped by the CustomerId
 * fixed at construction. First-start setup either creates a local SQLite file or finds a SQL
 * Server instance with an external tool, provisions a login and database, and points the service
 * at the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using PrivaRen.Communication;
using PrivaRen.Database.Structure;
using Model.Obiekty;
using Model.Obiekty.TestsStructure.DFPlus;
using Model.Pomocnicze;
using static Model.DostawcyDanych.Settings;
using System.Data.SQLite;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using Test = Model.Obiekty.Test;
using Inspector = Model.Obiekty.Inspector;
using SearchSettings = Model.Pomocnicze.SearchSettings;

namespace Model.DostawcyDanych
{
    /// <summary>
    /// Each instance holds one service channel and one customer id. clone and customerFromXml hand
    /// out new instances, for the same customer or for a matched one.
    /// </summary>
    public class PrivaRenHandler : IDataSource, ISettings, IDisposable
    {
        /// <summary>
        /// Static, so one value is shared by every handler in the process. On first start
        /// prepareStructure reads it to choose the local SQLite file (true) over SQL Server
        /// discovery (false).
        /// </summary>
        public static bool statusDB = false;

        /// <summary>
        /// Channel to the service. The constructor creates it eagerly, and Service creates it again
        /// on demand after OnFactoryFault or Dispose has set it to null.
        /// </summary>
        private IGMSTService _service;

        /// <summary>
        /// The service itself judges its configured connection string; any communication exception
        /// from the call reaches the caller unchanged.
        /// </summary>
        public bool IsDatabaBaseConnectionValid()
        {
            return Service.IsConnectionStringValid();
        }

        /// <summary>
        /// Builds the client proxy for Uri. The HTTP branch returns the raw channel of a streamed
        /// MTOM binding, while the pipe branch wraps its channel in a PipeCallRetry transparent
        /// proxy, so only pipe calls pass through that wrapper. Both factories report faults to
        /// OnFactoryFault.
        /// </summary>
        private IGMSTService CreateCommunicationHandler(string Uri, bool UseHttpBinding)
        {
            IGMSTService ret = null;
            if (UseHttpBinding)
            {
                BasicHttpBinding b = new BasicHttpBinding();
                // Streamed transfer with MTOM lets backups and files travel as streams. The
                // int.MaxValue limits lift WCF's default 64 KB cap on received messages, which
                // would otherwise reject large replies.
                b.TransferMode = TransferMode.Streamed;
                b.MessageEncoding = WSMessageEncoding.Mtom;
                b.MaxReceivedMessageSize = int.MaxValue;
                b.MaxBufferPoolSize = int.MaxValue;
                b.MaxBufferSize = int.MaxValue;
                // One hour each way, so a long call such as a backup transfer can run that long
                // before WCF aborts it.
                b.SendTimeout = new TimeSpan(1, 0, 0);
                b.ReceiveTimeout = new TimeSpan(1, 0, 0);
                ChannelFactory<IGMSTService> command =
                    new ChannelFactory<IGMSTService>(b, new System.ServiceModel.EndpointAddress(Uri));
                command.Faulted += OnFactoryFault;
                ret = command.CreateChannel();
            }
            else
            {
                // Named-pipe binding with every reader quota raised to int.MaxValue, so large
                // arrays, strings and deep XML in replies pass the reader checks. MaxConnections
                // is 10 and transactions are not flowed.
                ChannelFactory<IGMSTService> command =
                    new ChannelFactory<IGMSTService>(
                        new NetNamedPipeBinding()
                        {
                            ReaderQuotas = new System.Xml.XmlDictionaryReaderQuotas()
                            {
                                MaxArrayLength = int.MaxValue,
                                MaxStringContentLength = int.MaxValue,
                                MaxDepth = int.MaxValue,
                                MaxBytesPerRead = int.MaxValue,
                                MaxNameTableCharCount = int.MaxValue
                            },
                            MaxReceivedMessageSize = int.MaxValue,
                            MaxBufferPoolSize = int.MaxValue,
                            MaxBufferSize = int.MaxValue,
                            TransferMode = TransferMode.Streamed,
                            MaxConnections = 10,
                            TransactionFlow = false,
                            SendTimeout = new TimeSpan(1, 0, 0),
                            ReceiveTimeout = new TimeSpan(1, 0, 0)
                        }, new System.ServiceModel.EndpointAddress(Uri));
                command.Faulted += OnFactoryFault;
                // GetTransparentProxy returns an object that implements IGMSTService and routes
                // each call through PipeCallRetry before it reaches the channel.
                ret = (IGMSTService)new PipeCallRetry(command).GetTransparentProxy();
            }

            return ret;
        }

        /// <summary>
        /// Clearing _service makes the next Service read build a new factory and channel instead of
        /// reusing the faulted one.
        /// </summary>
        private void OnFactoryFault(object sender, EventArgs e)
        {
            Logger.LogError("WCF Factory Fault");
            _service = null;
        }

        /// <summary>
        /// Every service call in this class goes through this accessor. A rebuild depends on
        /// ServiceUrl and IsHttpProtocol, which the constructor sets before the object is returned.
        /// </summary>
        public IGMSTService Service
        {
            get
            {
                if (_service == null)
                {
                    _service = CreateCommunicationHandler(ServiceUrl, IsHttpProtocol);
                }

                return _service;
            }
        }

        /// <summary>
        /// Remembered so that Service can rebuild the channel and clones can reach the same
        /// endpoint with the same binding.
        /// </summary>
        internal string ServiceUrl { get; set; }
        internal bool IsHttpProtocol { get; set; }

        /// <summary>
        /// The first channel is built straight from the arguments. The URL and protocol are stored
        /// afterwards for later rebuilds and clones.
        /// </summary>
        public PrivaRenHandler(string Url, bool UseHttpBinding, long CurrentCustomerId)
        {
            _service = CreateCommunicationHandler(Url, UseHttpBinding);
            ServiceUrl = Url;
            IsHttpProtocol = UseHttpBinding;
            this.CustomerId = CurrentCustomerId;
        }

        /// <summary>
        /// True when the service reports a null or empty local connection string, and also when the
        /// call throws, so an unreachable service reads as not configured.
        /// </summary>
        public bool IsLocalConnectionStringEmpty
        {
            get
            {
                try
                {
                    return string.IsNullOrEmpty(Service.GetLocalConnectionString());
                }
                catch
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// True only when both the database name and the user name are empty. A failed call also
        /// gives true.
        /// </summary>
        public bool IsMainConnectionStringEmpty
        {
            get
            {
                try
                {
                    return (string.IsNullOrEmpty(Service.GetDatabaseName()) &&
                            string.IsNullOrEmpty(Service.GetDatabaseUserName()));
                }
                catch
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Succeeds when the service lists at least one endpoint. A null array, an empty array or
        /// any exception gives false.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                string[] test = Service.GetAllEndpoints();
                return test != null && test.Length > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Set only by the constructor. It scopes test queries and searches and is passed into
        /// every node conversion sent to the service.
        /// </summary>
        public long CustomerId { get; private set; }

        /// <summary>
        /// Returns an independent handler with its own channel for the same endpoint and customer;
        /// ISettings.clone does the same.
        /// </summary>
        public IDataSource clone()
        {
            return new PrivaRenHandler(ServiceUrl, IsHttpProtocol, CustomerId);
        }

        /// <summary>
        /// Writes the service's backup stream to the path DB, replacing any existing file there.
        /// Nothing is written when the service returns null.
        /// </summary>
        public void backUP(string DB)
        {
            WCFFileHandler a = Service.CreateBackup();
            if (a != null)
            {
                using (FileStream file = new FileStream(DB, FileMode.Create, FileAccess.ReadWrite))
                {
                    a.FileByteStream.CopyTo(file);
                }
            }
        }

        /// <summary>
        /// Runs net stop through cmd with the runas verb, which asks for elevation when the shell
        /// starts the process. It blocks until the command has exited.
        /// </summary>
        private void StopPrivaRen()
        {
            Process process = new Process();
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            process.StartInfo.FileName = "CMD.exe";
            process.StartInfo.Arguments = "/c net stop PrivaRen";
            process.StartInfo.Verb = "runas";

            process.Start();
            process.WaitForExit();
        }

        /// <summary>
        /// Counterpart of StopPrivaRen: net start through an elevated cmd, blocking until the
        /// command has exited.
        /// </summary>
        private void StartPrivaRen()
        {
            Process process = new Process();
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            process.StartInfo.FileName = "CMD.exe";
            process.StartInfo.Arguments = "/c net start PrivaRen";
            process.StartInfo.Verb = "runas";

            process.Start();
            process.WaitForExit();
        }

        /// <summary>
        /// Stop must complete before start; both helpers wait for their cmd process, so the order
        /// holds.
        /// </summary>
        private void RestartPrivaRen()
        {
            StopPrivaRen();
            StartPrivaRen();
        }

        /// <summary>
        /// Uploads the backup file at DB, then in every case re-binds the database user and
        /// restarts the Windows service. An exception from the upload is caught and dropped, so the
        /// caller sees a failure only if a step in the finally block throws.
        /// </summary>
        public void restore(string DB)
        {
            try
            {
                WCFFileHandler file = Service.LoadBackup(new WCFFileHandler()
                {
                    FileByteStream = new FileStream(DB, FileMode.Open, FileAccess.Read)
                });
            }
            catch (Exception)
            {
                
            }
            finally
            {
                // The connection string, database name and user name are read from the service
                // right after the upload attempt and handed to ReAssignUserToDatabase before the
                // restart.
                var currentConnectionString = Service.GetLocalConnectionString();

                DatabaseTools.ReAssignUserToDatabase(
                            currentConnectionString, Service.GetDatabaseName(), Service.GetDatabaseUserName());
                RestartPrivaRen();
            }

        }

        /// <summary>
        /// Runs one service query per Evaluate value and concatenates the results. An empty eval
        /// gives an empty list, and a repeated value returns its tests twice.
        /// </summary>
        public List<Test> SearchForTests(DateTime from, DateTime to, List<Evaluate> eval)
        {
            List<Test> resultTests = new List<Test>();
            foreach (Evaluate e in eval)
            {
                PrivaRen.Database.Structure.Test[] tests = Service.SearchForTests(from, to, (int)e, CustomerId);
                if (tests != null && tests.Length > 0)
                {
                    foreach (PrivaRen.Database.Structure.Test testSt in tests)
                    {
                        Model.Obiekty.Test test = testSt.ConvertToBRITELINTest();
                        // Each converted test gets its parent node, which costs one extra
                        // GetTreeById round trip per test.
                        test.SetParentNode(getNodeById(test.treID));
                        resultTests.Add(test);
                    }
                }
            }

            return resultTests;
        }

        public void Repair()
        {
            Service.RepairDB();
        }

        public void TestsColumnTypeToDatetime2()
        {
            Service.TestsColumnTypeToDatetime2();
        }

        /// <summary>
        /// Returns nodes not yet tested for the customer given by id, not for this handler's
        /// CustomerId. The request sets only ChechNotYetTested and CustomerId, and a null reply
        /// gives null.
        /// </summary>
        public List<itemNode> search2(SearchSettings settings, long id)
        {
            Tree[] nodes =
                Service.SearchForNodes2(new PrivaRen.Communication.SearchSettings()
                {
                    ChechNotYetTested = true,
                    CustomerId = id
                });


            if (nodes != null)
            {
                return nodes.ToList().Select(s => s.ConvertToItemNode(this)).ToList();
            }
            else return null;
        }

        /// <summary>
        /// Maps the UI filters to a single service search. The branches are checked in order:
        /// direct search by ID, expiry search, general phrase search, then the contact-person
        /// filter alone, which loads the whole tree. Null comes back when no branch applies (for
        /// example no filters) or when the service returns null.
        /// </summary>
        public List<itemNode> search(SearchSettings settings)
        {
            // Direct search sends only the ID text and matches short names only; From and To are
            // both the current time.
            if (settings != null && settings.UseDirectSearch && settings.ContainsFilter(SearchSettings.searchOption.byID))
            {
                Tree[] nodes = Service.SearchForNodes(new PrivaRen.Communication.SearchSettings()
                {
                    CheckShortNameOnly = true,
                    Phrase = settings.getTextValue(SearchSettings.searchOption.byID),
                    DateTo = DateTime.Now,
                    DateFrom = DateTime.Now,
                    CustomerId = CustomerId

                });

                if (nodes != null)
                {
                    return nodes.ToList().Select(s => s.ConvertToItemNode(this)).ToList();
                }
            }
            else
            {
                // && binds tighter than ||, so the test reads: exactly Expired and Upcoming, or
                // Expired alone, or Upcoming alone. In each of these cases both CheckExpires and
                // CheckUpcomming are sent as true, whatever values the filters hold.
                if (settings.ContainsFilter(SearchSettings.searchOption.Expired) &&
             settings.ContainsFilter(SearchSettings.searchOption.Upcoming) && settings.filtersCount == 2 ||
             (settings.ContainsFilter(SearchSettings.searchOption.Expired) && settings.filtersCount == 1) ||
             (settings.ContainsFilter(SearchSettings.searchOption.Upcoming) && settings.filtersCount == 1)) // EXPIRES WITH OTHER
                {
                    object value = settings.getValue(SearchSettings.searchOption.Upcoming);
                    Tree[] nodes = Service.SearchForNodes(new PrivaRen.Communication.SearchSettings()
                    {
                        CheckShortNameOnly = false,
                        Phrase = settings.getTextValue(SearchSettings.searchOption.byPhrase),
                        DateFrom = DateTime.Now,
                        DateTo = DateTime.Now,
                        CustomerId = CustomerId,
                        CheckUpcomming = true,
                        CheckExpires = true
                    });

                    if (nodes != null)
                    {
                        return nodes.ToList().Select(s => s.ConvertToItemNode(this)).ToList();
                    }
                }
                else if ((settings.filtersCount > 0
                              && (!settings.ContainsFilter(SearchSettings.searchOption.byContactPersons)))
                             || (settings.ContainsFilter(SearchSettings.searchOption.byContactPersons) && settings.filtersCount > 1))
                {
                    string phrase = settings.getTextValue(SearchSettings.searchOption.byPhrase);

                    PrivaRen.Communication.SearchSettings searchSettings = new PrivaRen.Communication.SearchSettings()
                    {
                        CheckShortNameOnly = false,
                        Phrase = phrase,
                        DateFrom = DateTime.Now,
                        DateTo = DateTime.Now,
                        CustomerId = CustomerId,
                        CheckContactPerson = false
                    };

                    // Without a phrase, the ID text is sent and only short names are searched.
                    // With a phrase, other values are searched as well.
                    if (string.IsNullOrEmpty(phrase))
                    {
                        phrase = settings.getTextValue(SearchSettings.searchOption.byID);
                        searchSettings.CheckShortName = true;
                    }
                    else
                    {
                        searchSettings.CheckShortName = true;
                        searchSettings.CheckOtherValues = true;
                    }

                    searchSettings.Phrase = phrase;

                    // When present, the Expired and Upcoming filter values must be bools for these
                    // casts. An absent filter short-circuits to false without reading its value.
                    searchSettings.CheckExpires = settings.ContainsFilter(SearchSettings.searchOption.Expired)
                        && (bool)settings.getValue(SearchSettings.searchOption.Expired);
                    searchSettings.CheckUpcomming = settings.ContainsFilter(SearchSettings.searchOption.Upcoming)
                         && (bool)settings.getValue(SearchSettings.searchOption.Upcoming);

                    Tree[] nodes = Service.SearchForNodes(searchSettings);

                    if (nodes != null)
                    {
                        return nodes.ToList().Select(s => s.ConvertToItemNode(this)).ToList();
                    }
                }
                else if (settings.ContainsFilter(SearchSettings.searchOption.byContactPersons))
                {
                    return getAllNodes();
                }
            }



            return null;
        }

        /// <summary>
        /// The save-point and transaction members have empty bodies, so calls to them change
        /// nothing and each service call stands on its own. The parameterless CreateSavePoint
        /// returns a fixed name.
        /// </summary>
        public void CreateSavePoint(string pointName)
        {
        }

        public string CreateSavePoint()
        {
            return "a";
        }

        public void ReleaseSavePoint(string pointName)
        {
        }

        public void RollBackToSavePoint(string pointName)
        {
        }

        public void OpenTransaction()
        {
        }

        public void CloseTransaction()
        {
        }

        public void RollBack()
        {
        }

        public void Open()
        {
        }

        public void Close()
        {
        }

        /// <summary>
        /// Drops only the channel reference; a later Service read would create a new channel.
        /// </summary>
        public void Dispose()
        {
            _service = null;
        }

        /// <summary>
        /// Creates a SQLite file in the user's temp folder with the full schema, then points the
        /// service at the file path. The CREATE TABLE statements have no IF NOT EXISTS, so running
        /// this against a file that already holds these tables throws. prepareStructure therefore
        /// calls it only when the file is missing.
        /// </summary>
        public void prepareSqLiteDB()
        {
            string f = System.IO.Path.GetTempPath() + "BRITELINLocal.db";
            // Opening a SQLite connection creates the file when it does not exist yet.
            SQLiteConnection con = new SQLiteConnection("Data Source=" + f + ";Version=3;");
            con.Open();


            SQLiteCommand command = con.CreateCommand();

            // A table whose single-column PRIMARY KEY is declared INTEGER makes that column
            // SQLite's rowid alias, so an insert without an id gets one assigned.
            command.CommandText = "CREATE TABLE 'Limit'(" +
                                  "LimitId INTEGER not null," +
                                  "Key text," +
                                  "Value text," +
                                  "PRIMARY KEY(LimitId))";

            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'Setting'(" +
                                  "SettingId INTEGER not null, " +
                                  "Key Text," +
                                  "Value text," +
                                  "BinaryContent BLOB," +
                                  "PRIMARY KEY(SettingId))";

            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'Inspector'(" +
                                  "InspectorId INTEGER not null, " +
                                  "Name Text, " +
                                  "IsDefault integer not null," +
                                  "PRIMARY KEY(InspectorId))";

            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'BRITELINUser'( " +
                                  "BRITELINUserId INTEGER not null, " +
                                  "Type integer not null," +
                                  "Email text," +
                                  "EmailLogin text," +
                                  "EmailPassword text," +
                                  "EmailHost text," +
                                  "EmailPort integer not null," +
                                  "Login text," +
                                  "Password text," +
                                  "EnableSsl integer not null," +
                                  "PRIMARY KEY(BRITELINUserId))";

            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'MailLog'(" +
                                  "MailLogId INTEGER not null, " +
                                  "Date text not null, " +
                                  "PersonId integer not null," +
                                  "Value text, " +
                                  "PRIMARY KEY(MailLogId))";

            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'BRITELINLog'(" +
                                  "BRITELINLogId INTEGER not null, " +
                                  "CallerId integer not null," +
                                  "Type integer not null," +
                                  "LogDate text not null, " +
                                  "Key text,Value text, " +
                                  "PRIMARY KEY(BRITELINLogId))";

            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'AdditionalValue'(" +
                                  "AdditionalValueId INTEGER not null, " +
                                  "Type integer not null,Key text, " +
                                  "Value text,PRIMARY KEY(AdditionalValueId))";

            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'Template'(" +
                                  "TemplateId INTEGER not null,Type integer not null, " +
                                  "Selector integer not null,Name text, " +
                                  "Description text, " +
                                  "PRIMARY KEY(TemplateId))";

            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'TemplateValue'(" +
                                  "TemplateValueId INTEGER not null," +
                                  "TemplateId integer not null,Key text," +
                                  "Value text,SubValue text,Description text," +
                                  "SubType integer not null, " +
                                  "PRIMARY KEY(TemplateValueId), " +
                                  "CONSTRAINT 'FK_TemplateValues_Templates_TemplateId' foreign key(TemplateId) references Template(TemplateId) on delete cascade)";

            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'Person'(" +
                                  " PersonId INTEGER not null," +
                                  " Name text,Email text," +
                                  "Surrname text, PhoneNumber text, " +
                                  "PRIMARY KEY(PersonId))";
            command.ExecuteNonQuery();

            // Index is bracket-quoted because INDEX is an SQL keyword. ParentId has no foreign
            // key, while Tree_TreeId and Customer_TreeId reference Tree itself and PersonId
            // references Person.
            command.CommandText = "CREATE TABLE 'Tree'( " +
                                  "TreeId INTEGER not null," +
                                  "Type INTEGER not null," +
                                  "CustomerId INTEGER not null, " +
                                  "ParentId integer, " +
                                  "State integer not null," +
                                  "[Index] integer not null, ShortName text, " +
                                  "Name text, " +
                                  "AddDate text not null, " +
                                  "PersonId INTEGER, " +
                                  "Customer_TreeId INTEGER, " +
                                  "Parent_TreeId INTEGER," +
                                  "Tree_TreeId INTEGER," +
                                  "PRIMARY KEY(TreeId), " +
                                  "CONSTRAINT 'FK_dbo.Trees_dbo.Trees_Tree_TreeId' FOREIGN KEY(Tree_TreeId) REFERENCES  Tree(TreeId)," +
                                  "CONSTRAINT 'FK_dbo.Trees_dbo.Trees_Customer_TreeId' FOREIGN KEY(Customer_TreeId) REFERENCES Tree(TreeId), " +
                                  "CONSTRAINT 'FK_dbo.Trees_dbo.People_PersonId' FOREIGN KEY(PersonId) REFERENCES Person(PersonId))";
            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'CustomerSetting'( " +
                                  "CustomerSettingsId integer NOT NULL, " +
                                  "CustomerId integer NOT NULL," +
                                  "Value text NULL," +
                                  "Key text NULL," +
                                  "Customer_TreeId integer NULL, " +
                                  "PRIMARY KEY (CustomerSettingsId), " +
                                  "CONSTRAINT 'FK_dbo.CustomerSettings_dbo.Trees_Customer_TreeId' FOREIGN KEY(Customer_TreeId) REFERENCES Tree(TreeId) on delete  cascade)";
            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'TreeValue'( " +
                                  "TreeValueId integer NOT NULL," +
                                  "TreeId integer NOT NULL," +
                                  "Key text NULL," +
                                  "Value text NULL, " +
                                  "PRIMARY KEY (TreeValueId), " +
                                  "CONSTRAINT 'FK_dbo.TreeValues_dbo.Trees_TreeId' FOREIGN KEY(TreeId) REFERENCES Tree(TreeId) on delete  cascade)";
            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'TreeFile'( " +
                                  "TreeFileId integer NOT NULL, " +
                                  "Type integerNOT NULL,TreeId integer NOT NULL," +
                                  "FilePath text NULL,FileDate text NOT NULL," +
                                  "PRIMARY KEY(TreeFileId)," +
                                  "CONSTRAINT 'FK_dbo.TreeFiles_dbo.Trees_TreeId' FOREIGN KEY(TreeId) REFERENCES Tree(TreeId) on delete  cascade)";
            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'Test'(" +
                                  "TestId integer NOT NULL," +
                                  "TreeId integer NOT NULL," +
                                  "TestDate text NOT NULL, " +
                                  "Evaluation integer NOT NULL," +
                                  "Inspector text NULL," +
                                  "SequenceName text NULL," +
                                  "ProtectionCLass text NULL," +
                                  "TesterSoftware text NULL," +
                                  "TesterSerialNumber text NULL," +
                                  "Tester text NULL,TesterUsed integer NOT NULL, BRITELINUser integer NOT NULL," +
                                  "PRIMARY KEY (TestId)," +
                                  "CONSTRAINT 'FK_dbo.Tests_dbo.Trees_TreeId' FOREIGN KEY(TreeId) REFERENCES Tree(TreeId) on delete  cascade)";


            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'Measurment'(" +
                                  "MeasurmentId integer NOT NULL," +
                                  "TestId integer NOT NULL," +
                                  "Date text NOT NULL, " +
                                  "Type integer NOT NULL," +
                                  "Evaluate integer NOT NULL, " +
                                  "SubType text NULL, " +
                                  "Description text NULL, PRIMARY KEY(MeasurmentId), " +
                                  "CONSTRAINT 'FK_dbo.Measurments_dbo.Tests_TestId' FOREIGN KEY(TestId) REFERENCES Test(TestId) ON DELETE CASCADE)";

            command.ExecuteNonQuery();

            command.CommandText = "CREATE TABLE 'MeasurmentValue'(" +
                                  "MeasurmentValueId integer NOT NULL, " +
                                  "MeasurmentId integer NOT NULL,Key text NULL," +
                                  "Value text NULL,SubValue text NULL,Description text NULL," +
                                  "Evaluate integer NOT NULL," +
                                  "PRIMARY KEY(MeasurmentValueId), " +
                                  "CONSTRAINT 'FK_dbo.MeasurmentValues_dbo.Measurments_MeasurmentId' FOREIGN KEY(MeasurmentId) REFERENCES Measurment(MeasurmentId) ON DELETE CASCADE)";

            command.ExecuteNonQuery();

            // The service receives the file path; prepareStructure passes the same path to it
            // again after this returns.
            Service.RefreshDatabaseSettings(f);
        }

        /// <summary>
        /// Asks the service whether this is the first start and prepares storage only in that case.
        /// </summary>
        public void prepareStructure()
        {
            prepareStructure(isFirstStart());
        }

        /// <summary>
        /// Does nothing unless IsFirstStart is true. With statusDB set, a local SQLite file is
        /// created if missing and handed to the service. Otherwise SQL Server instances are found
        /// with an external finder program, and the first one reporting a valid connection string
        /// is provisioned with a login and a database.
        /// </summary>
        public void prepareStructure(bool IsFirstStart)
        {
            if (IsFirstStart)
            {
                if (statusDB)
                {
                    var path = System.IO.Path.GetTempPath();
                    var pathToDBFile = path + "\\" + "BRITELINLocal.db";
                    if (!File.Exists(pathToDBFile))
                        prepareSqLiteDB();

                    var Local_Connection_String = System.IO.Path.GetTempPath() + "BRITELINLocal.db";
                    Service.RefreshDatabaseSettings(Local_Connection_String);
                }
                else
                {
                    // Runs the finder without a window and with redirected standard output;
                    // UseShellExecute must be false for the redirection to work.
                    Process findInstances = new Process();

                    findInstances.StartInfo.FileName = "MSSQLFinder.exe";
                    findInstances.StartInfo.RedirectStandardOutput = true;
                    findInstances.StartInfo.CreateNoWindow = true;
                    findInstances.StartInfo.UseShellExecute = false;
                    findInstances.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    string val = string.Empty;

                    findInstances.Start();
                    StreamReader sr = findInstances.StandardOutput;

                    List<String> list = new List<string>();

                    int Line = 0;
                    Thread.Sleep(1000);
                    // ReadToEnd returns only once the finder has closed its output, so the whole
                    // report is read in one piece before it is split into lines.
                    string toProc = sr.ReadToEnd();
                    string[] outs = toProc.Split('\n');
                    Dictionary<string, List<string>> discInst = new Dictionary<string, List<string>>();

                    // Parses blocks separated by lines containing '-----'. Line counts lines
                    // within the current block, and the block's second line becomes its key in
                    // discInst. Example: 'HOST', 'INST', a connection string, 'True', '-----'
                    // gives key 'INST' mapped to those four values. A later block with the same
                    // second line is not registered again.
                    foreach (string s in outs)
                    {
                        Line++;

                        val = s.Replace("\r", "").Trim();

                        // The list registered here is the same object that later lines of the
                        // block are added to, so the dictionary entry fills up after it has been
                        // added.
                        if (Line == 2)
                        {
                            if (!discInst.ContainsKey(val))
                            {
                                discInst.Add(val, list);
                            }
                        }

                        if (!string.IsNullOrEmpty(val) && val.Contains("-----"))
                        {
                            // A new list leaves the previous block's list in the dictionary
                            // untouched. Resetting Line makes the next line count as 1 of the new
                            // block.
                            list = new List<string>();
                            Line = 0;
                        }
                        else if (!string.IsNullOrEmpty(val))
                        {
                            list.Add(val);
                        }
                    }

                    findInstances.Dispose();
                    sr.Dispose();

                    //POznwij tworzymy instancje znalezionych serverów mssql-a 
                    List<MsSQLInstance> instances = new List<MsSQLInstance>();

                    // Each block is read by position: first value server, second instance name,
                    // next-to-last connection string, last a bool flag. A block too short for
                    // these indexes, or whose last value bool.Parse cannot read, throws and is
                    // skipped.
                    foreach (string key in discInst.Keys)
                    {
                        List<string> values = discInst[key];
                        MsSQLInstance instance = null;
                        try
                        {
                            instance = new MsSQLInstance()
                            {
                                ConnectionString = values[values.Count - 2],
                                InstanceName = values[1],
                                InstanceServer = values[0],
                                IsConnectionStringValid =
                                    bool.Parse(values[values.Count - 1])
                            };
                            instances.Add(instance);
                        }
                        catch
                        {
                            continue;
                        }
                    }

                    // Only the first instance whose flag is true is provisioned; any other
                    // instances are ignored.
                    if ((instances != null && instances.Where(i => i.IsConnectionStringValid).Count() > 0))
                    {
                        MsSQLInstance ms = instances.Where(i => i.IsConnectionStringValid).FirstOrDefault();
                        // The same user name and password go to the login creation and into the
                        // connection string built below, so they must change together.
                        string username = "PrivaRenUser";
                        string password = "DB_USER_PASSWORD_PLACEHOLDER";
                        Logger.LogInfo("Preparing Mixed Authentication Mode");
                        // SQL Server accepts the User Id and Password connection string built
                        // below only in mixed authentication mode, so the mode is set before the
                        // login is created.
                        DatabaseTools.PrepareMixedAuthenticationMode(ms.ConnectionString, ms.InstanceName);
                        Logger.LogInfo("Creating Database User");
                        Thread.Sleep(1000);
                        // Database creation and the service settings update happen only when the
                        // user step reports true.
                        if (DatabaseTools.CreateDatabaseUserIfNotExists(username, password, ms.ConnectionString))
                        {
                            Logger.LogInfo("User created with success!");
                            Logger.LogInfo("Creating Database");

                            bool result = DatabaseTools.CreateDatabaseIfNotExists(ms.ConnectionString, "PrivaRenDb",
                                username);

                            Logger.LogInfo("Db result: " + result.ToString());
                            // The service keeps the instance's discovered connection string as its
                            // local connection string, while the database settings get the
                            // login-based string built next.
                            Service.SetLocalConnectionString(ms.ConnectionString);
                            // Example: server HOST and instance INST give 'Server=HOST\INST;'
                            // followed by the user, password and the database name created above.
                            string dbURI = string.Format("Server=" + ms.InstanceServer + "\\" + ms.InstanceName + ";User Id={0};Password={1};Database=PrivaRenDb;", username, password);
                            // The service is pointed at the new database only when this string
                            // actually connects; otherwise its database settings stay unchanged.
                            if (DatabaseTools.IsMsSQLConnectionStringValid(dbURI))
                            {
                                Service.RefreshDatabaseSettings(dbURI);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the service reports an exactly empty local connection string. It writes a
        /// temporary non-empty value, logs what the service then returns, and writes the empty
        /// string back. Errors are logged and rethrown, and the method otherwise always returns
        /// false.
        /// </summary>
        public bool CheckConnectionString()
        {
            try
            {
                if (Service.GetLocalConnectionString() == "")
                {
                    Service.SetLocalConnectionString("1@1");
                    Logger.LogInfo("CheckConnectionStrin - Save - " + Service.GetLocalConnectionString());
                    Service.SetLocalConnectionString("");
                }
            }
            catch (Exception e)
            {
                Logger.LogInfo("CheckConnectionString!!!!");
                Logger.LogError(e);
                throw e;
            }


            return false;
        }

        /// <summary>
        /// Always reports Open, since this class keeps no open or closed state of its own.
        /// </summary>
        public ConnectionState ConnState
        {
            get { return ConnectionState.Open; }
        }

        public ProgramData.DataProviderType ProviderType
        {
            get { return ProgramData.DataProviderType.PrivaRen; }
        }

        /// <summary>
        /// Looks the tree up with isCustomer false and returns null when the service finds nothing.
        /// </summary>
        public itemNode getNodeById(long Tree_ID)
        {
            Tree tree = Service.GetTreeById(Tree_ID, false);
            return tree != null ? tree.ConvertToItemNode(this) : null; 
        }

        /// <summary>
        /// Passes isCustomer through; getCustomerList calls it with true for every customer id.
        /// </summary>
        public itemNode getNodeById(long Tree_ID, bool isCustomer)
        {
            Tree tree = Service.GetTreeById(Tree_ID, isCustomer);
            return tree.ConvertToItemNode(this);
        }

        /// <summary>
        /// The customer is itself a tree node with id CustomerId, fetched with isCustomer true. It
        /// is the root that getAllNodes starts from.
        /// </summary>
        public itemNode getCustomer()
        {
            Tree tree = Service.GetTreeById(CustomerId, true);
            return tree.ConvertToItemNode(this);
        }

        /// <summary>
        /// Formats 'Name | ShortName'. Example: name 'Plant' with short name 'P1' gives 'Plant |
        /// P1'; an empty name with short name 'P1' gives ' | P1'.
        /// </summary>
        public string getCustomerInfo()
        {

            itemNode w_node = getCustomer();
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrEmpty(w_node.Name)) sb.Append(w_node.Name);
            if (!string.IsNullOrEmpty(w_node.getValue(itemNode.TREEFILED.TRE_ShortName).ToString()))
                sb.Append(" | " + w_node.getValue(itemNode.TREEFILED.TRE_ShortName));

            return sb.ToString();
        }

        /// <summary>
        /// Sends the whole node converted with this handler's CustomerId; there is no partial
        /// update.
        /// </summary>
        public void updateItemNode(itemNode item)
        {
            Service.UpdateItem(item.ConvertToTree(CustomerId));
        }

        /// <summary>
        /// After the service adds the node, its new id and parent id are copied back, with a null
        /// parent becoming -1. The provider is set to this handler even when the service returns
        /// null, and in that case the ids keep their old values.
        /// </summary>
        public void addNewItemNode(itemNode item)
        {
            Tree tree = Service.AddTreeItem(item.ConvertToTree(CustomerId));
            item.nodeProvider = this;
            if (tree != null)
            {
                item.getParentID = tree.ParentId == null ? -1 : tree.ParentId.Value;
                item.getID = tree.TreeId;
            }
        }

        public void deleteItemNode(itemNode item)
        {
            bool success = Service.DeleteItemNode(item.getID);
        }

        /// <summary>
        /// The new state is set on the caller's object before the full node is sent, so the object
        /// has changed even if the update call throws.
        /// </summary>
        public void changeItemNodeState(itemNode item, itemNode.State newState)
        {
            item.itemState = newState;
            updateItemNode(item);
        }

        /// <summary>
        /// The engine keeps no automailer flag on its nodes (its reminder works from the node
        /// state), so there is nothing to reset.
        /// </summary>
        public void clearMailerFlag(itemNode node)
        {
        }

        /// <summary>
        /// Returns the customer node first, then every descendant in depth-first pre-order.
        /// Example: customer C with children A (which has child A1) and B gives C, A, A1, B.
        /// </summary>
        public List<itemNode> getAllNodes()
        {
            List<itemNode> resultOutput = new List<itemNode>();

            itemNode customer = getCustomer();
            resultOutput.Add(customer);

            var resultPrepare = GetAllNodeHelper(customer);

            if (resultPrepare != null)
            {
                resultOutput.AddRange(resultPrepare);
            }
            return resultOutput;
        }

        /// <summary>
        /// Makes one GetNodeChilds call per visited node and recurses once per tree level, so the
        /// recursion depth equals the height of the tree.
        /// </summary>
        private List<itemNode> GetAllNodeHelper(itemNode Root)
        {
            List<itemNode> resultOutput = new List<itemNode>();

            Tree[] childs = Service.GetNodeChilds(Root.getID);

            if (childs != null)
            {
                foreach (Tree child in childs)
                {
                    itemNode item = child.ConvertToItemNode(this);

                    resultOutput.Add(item);

                    var resultPrepare = GetAllNodeHelper(item);

                    if (resultPrepare != null)
                    {
                        resultOutput.AddRange(resultPrepare);
                    }
                }
            }

            return resultOutput;
        }

        /// <summary>
        /// Returns direct children only, without recursion, and an empty list when the service
        /// returns null.
        /// </summary>
        public List<itemNode> getChildNodes(itemNode parent)
        {
            List<itemNode> resultOutput = new List<itemNode>();

            Tree[] childs = Service.GetNodeChilds(parent.getID);

            if (childs != null)
            {
                foreach (Tree child in childs)
                {
                    resultOutput.Add(child.ConvertToItemNode(this));
                }
            }

            return resultOutput;
        }

        /// <summary>
        /// The service does the filtering by type, using the enum's integer value.
        /// </summary>
        public List<itemNode> getChildNodes(itemNode parent, itemNode.NodeType type)
        {
            List<itemNode> resultOutput = new List<itemNode>();

            Tree[] childs = Service.GetNodeChildsByType(parent.getID, (int)type);

            if (childs != null)
            {
                foreach (Tree child in childs)
                {
                    resultOutput.Add(child.ConvertToItemNode(this));
                }
            }

            return resultOutput;
        }


        /// <summary>
        /// The key stored is the enum member's name from ToString, so renaming a SettingKeys member
        /// changes which stored value LoadCustomerSettings reads back.
        /// </summary>
        public void SaveCustomerSettings(itemNode customer, ProgramData.SettingKeys key, string value)
        {
            Service.SaveCustomerSettings(customer.getID, key.ToString(), value);
        }

        /// <summary>
        /// Returns an empty string, not null, when the customer has no setting under this key.
        /// </summary>
        public string LoadCustomerSettings(itemNode customer, ProgramData.SettingKeys key)
        {
            CustomerSetting setting = Service.LoadCustomerSetting(customer.getID, key.ToString());
            if (setting != null)
            {
                return setting.Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Identifies the data source by a fixed prefix followed by the customer id; for id 42 the
        /// text ends in '42'.
        /// </summary>
        public string DBinfo()
        {
            return "PrivaRen" + CustomerId;
        }

        /// <summary>
        /// Builds the path of ancestor names above node, excluding the node's own name. It stops
        /// after the first Customer-type ancestor, which is included, or when a parent id is 0 or
        /// less, and makes one getNodeById call per step. Any exception is logged and yields an
        /// empty string.
        /// </summary>
        public string GenerateNodePath(itemNode node)
        {
            try
            {
                string output = string.Empty;

                List<string> parents = new List<string>();

                itemNode parent = node;


                OpenTransaction();
                // Example: Room with parent 3, node 3 'Building' with parent 2, node 2 'Site' of
                // type Customer. The loop adds Building, then Site, then stops on the Customer
                // type, so parents is [Building, Site].
                while (parent.getParentID > 0 && parent.type != itemNode.NodeType.Customer)
                {
                    parent = getNodeById(parent.getParentID);
                    if (parent != null)
                        parents.Add(parent.Name);
                }
                CloseTransaction();

                // Walks the list backwards so the outermost ancestor comes first, with ' / '
                // between names but not after the last. The example above gives 'Site / Building'.
                for (int i = parents.Count - 1; i >= 0; i--)
                {
                    output += parents[i];
                    if (i > 0) output += " / ";
                }

                return output;
            }

            catch (Exception q)
            {
                Logger.WriteError("PrivaRenClient GenerateNodePath \n" + q.Message + "\n" + q.Source);
                return string.Empty;
            }
        }

        /// <summary>
        /// Uploads an existing file as a node photo with FileType 1, the type GetAllImagesForNode
        /// reads as ordinary photos. Returns the new file id, or -1 when the path does not exist or
        /// the service returns null. The file stream stays open until the upload call has returned.
        /// </summary>
        public long AddPhoto(itemNode node, string PhotoPath)
        {
            if (File.Exists(PhotoPath))
            {
                var fileName = Path.GetFileName(PhotoPath);
   
                using (var file = new FileStream(PhotoPath, FileMode.Open, FileAccess.Read))
                    {
                        WCFFileHandler handler = Service.AddFileToNode(new WCFFileHandler()
                        {
                            FileByteStream = file,
                            TreeId = node.getID,
                            FileName = fileName,
                            Length = file.Length,
                            FileType = 1,
                            Date = DateTime.Now

                        });

                        return handler != null ? handler.Id : -1;
                    }
            }
            else
            {
                return -1;
            }
        }

        public void DeletePhoto(itemNode node, long PhotoId)
        {
            Service.DeleteItemFile(node.getID, PhotoId);
        }

        public void SetPhotoAsDefault(itemNode node, long PhotoId)
        {
            Service.SetPhotoAsDefault(node.getID, PhotoId);
        }

        /// <summary>
        /// Downloads a file by id, copies the reply into a MemoryStream and decodes it as an image.
        /// Null when there is no reply or the stream holds no bytes. The MemoryStream is left open,
        /// as Image.FromStream needs its stream for the image's lifetime.
        /// </summary>
        public Image GetImageForNode(itemNode node, long PhotoId)
        {
            WCFFileHandler fileHandler = Service.DownloadFile(new WCFFileHandler()
            {
                Id = PhotoId,
                FileByteStream = new MemoryStream(),
                Date = DateTime.Now
            });

            if (fileHandler != null)
            {
                MemoryStream stream = new MemoryStream();
                fileHandler.FileByteStream.CopyTo(stream);

                if (stream.Length > 0)
                {
                    Image output = Image.FromStream(stream);

                    return output;
                }
                else return null;


            }
            else return null;
        }

        /// <summary>
        /// Collects the default photo (file type 2, first id only) and then the ordinary photos
        /// (type 1) into one dictionary keyed by file id, downloading each. Images that fail to
        /// load are left out. An id must not come back under both types, because Dictionary.Add
        /// rejects a duplicate key.
        /// </summary>
        public Dictionary<long, Image> GetAllImagesForNode(itemNode node)
        {
            Dictionary<long, Image> dic = new Dictionary<long, Image>();

            long[] defaultPhoto = Service.GetFilesForNode(node.getID, 2);

            if (defaultPhoto != null && defaultPhoto.Length > 0)
            {
                Image defaultPhotoImage = GetImageForNode(node, defaultPhoto[0]);
                if (defaultPhotoImage != null)
                {
                    dic.Add(defaultPhoto[0], defaultPhotoImage);
                }
            }

            long[] photo = Service.GetFilesForNode(node.getID, 1);

            if (photo != null && photo.Length > 0)
            {
                foreach (long foto in photo)
                {
                    Image fotoImage = GetImageForNode(node, foto);
                    if (fotoImage != null)
                    {
                        dic.Add(foto, fotoImage);
                    }
                }
            }

            return dic;
        }

        /// <summary>
        /// Returns the first type-2 file as the default photo together with its id. When there is
        /// none or it cannot be loaded, id is -1 and the result is null.
        /// </summary>
        public Image GetDefaultPhotoForNode(itemNode node, out long id)
        {
            long[] defaultPhoto = Service.GetFilesForNode(node.getID, 2);

            if (defaultPhoto != null && defaultPhoto.Length > 0)
            {
                Image defaultPhotoImage = GetImageForNode(node, defaultPhoto[0]);
                if (defaultPhotoImage != null)
                {
                    id = defaultPhoto[0];
                    return defaultPhotoImage;

                }
            }

            id = -1;
            return null;
        }

        /// <summary>
        /// Converts every test of the customer to a model test. Conversions that return null are
        /// dropped, and a null reply gives an empty list.
        /// </summary>
        public List<Test> getAllTests()
        {
            PrivaRen.Database.Structure.Test[] tests = Service.GetAllTests(CustomerId);

            List<Test> testsList = new List<Test>();

            if (tests != null && tests.Length > 0)
            {
                foreach (PrivaRen.Database.Structure.Test test in tests)
                {
                    Model.Obiekty.Test ta = test.ConvertToBRITELINTest();
                    if (ta != null)
                    {
                        testsList.Add(ta);
                    }
                }
            }

            return testsList;
        }

        /// <summary>
        /// Tests of one node, with the same null handling as getAllTests.
        /// </summary>
        public List<Test> getTestForNode(itemNode node)
        {
            PrivaRen.Database.Structure.Test[] tests = Service.GetItemTests(node.getID);

            List<Test> testsList = new List<Test>();

            if (tests != null && tests.Length > 0)
            {
                foreach (PrivaRen.Database.Structure.Test test in tests)
                {
                    Model.Obiekty.Test ta = test.ConvertToBRITELINTest();
                    if (ta != null)
                    {
                        testsList.Add(ta);
                    }
                }
            }

            return testsList;
        }

        /// <summary>
        /// Fetches the date range from the service, then keeps only tests whose TesterUsed equals
        /// the model's integer value, so this filter runs on the client.
        /// </summary>
        public List<Test> getTestForNode(itemNode node, DateTime from, DateTime to, TesterModel model)
        {
            PrivaRen.Database.Structure.Test[] tests = Service.GetTestForItemByRange(node.getID, from, to);

            List<Test> testsList = new List<Test>();

            if (tests != null && tests.Length > 0)
            {
                foreach (PrivaRen.Database.Structure.Test test in tests)
                {
                    if (test.TesterUsed == (int)model)
                    {
                        Model.Obiekty.Test ta = test.ConvertToBRITELINTest();
                        if (ta != null)
                        {
                            testsList.Add(ta);
                        }
                    }

                }
            }

            return testsList;
        }

        public List<Test> getTestForNode(itemNode node, DateTime from, DateTime to)
        {
            PrivaRen.Database.Structure.Test[] tests = Service.GetTestForItemByRange(node.getID, from, to);

            List<Test> testsList = new List<Test>();

            if (tests != null && tests.Length > 0)
            {
                foreach (PrivaRen.Database.Structure.Test test in tests)
                {
                    Model.Obiekty.Test ta = test.ConvertToBRITELINTest();
                    if (ta != null)
                    {
                        testsList.Add(ta);
                    }
                }
            }

            return testsList;
        }

        /// <summary>
        /// Null when the node has no tests.
        /// </summary>
        public Test getLastTestForNode(itemNode node)
        {
            PrivaRen.Database.Structure.Test test = Service.GetLastTestForNode(node.getID);


            return test != null ? test.ConvertToBRITELINTest() : null;
        }

        public void updateTest(Test test)
        {
            Service.UpdateTest(test.ConvertToEngineTest());
        }

        public void updateValue(TestPrototype test)
        {
            Service.UpdateMeasurment(test.ConvertToEngineMeasurment());
        }

        /// <summary>
        /// Finds the test that owns a measurement id by trying measurement type 1 first and type 4
        /// second. getAsociatedTests reads these types as electrical tests and as measurement
        /// files. Null when neither query finds a test.
        /// </summary>
        public Test getTestForValue(TestPrototype test)
        {
            PrivaRen.Database.Structure.Test result = Service.GetTestForMeasurmentByType(test.ID, 1);

            if (result != null)
            {
                return result.ConvertToBRITELINTest();
            }
            else if ((result = Service.GetTestForMeasurmentByType(test.ID, 4)) != null)
            {
                return result.ConvertToBRITELINTest();
            }
            else
                return null;
        }

        public void prepareValueBinary()
        {
            
        }
        /// <summary>
        /// Returns DateTime.MaxValue when the node has no test, so an untested node sorts after
        /// every tested one in an ascending comparison. getTestDate uses MinValue for its own
        /// missing case.
        /// </summary>
        public DateTime getLastTestDate(itemNode node)
        {
            Test test = getLastTestForNode(node);

            if (test != null)
            {
                return test.Date;
            }

            return DateTime.MaxValue;
        }

        public void addTest(Test test)
        {
            long value = Service.AddTest(test.ConvertToEngineTest());
            test.ID = value;
        }

        /// <summary>
        /// Removes all tests of the node whose id is given, through RemoveAllNodeTests; deleteTestT
        /// removes a single test by its own id.
        /// </summary>
        public void deleteTest(long itemNodeID)
        {
            Service.RemoveAllNodeTests(itemNodeID);
        }

        public void deleteTestT(long TESk_1_ID)
        {
            Service.RemoveTest(TESk_1_ID);
        }

        public void deleteTestValues(TestPrototype test)
        {
            Service.RemoveMeasurments(test.ID);
        }

        /// <summary>
        /// Returns DateTime.MinValue when no owning test is found.
        /// </summary>
        public DateTime getTestDate(TestPrototype test)
        {
            Test testOut = getTestForValue(test);

            if (testOut != null)
            {
                return testOut.Date;
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Looks up the test that owns this measurement and reports whether it has more than one
        /// associated measurement, counting electrical tests and measurement files together.
        /// TESk_1_ID receives that test's id, or -1 together with false when no test is found.
        /// </summary>
        public bool checkForMoreTests(TestPrototype test, out long TESk_1_ID)
        {
            Test tmpTest = getTestForValue(test);

            if (tmpTest != null)
            {
                TESk_1_ID = tmpTest.ID;

                List<TestPrototype> check = getAsociatedTests(tmpTest);

                return check != null && check.Count > 1;
            }

            TESk_1_ID = -1;
            return false;
        }

        /// <summary>
        /// Uploads the blob as an external file of test testID, named fileName and fileType joined
        /// by a dot; 'scan' and 'png' give 'scan.png'. The new id, or -1 when the service returns
        /// null, is written to fileInfo.ID.
        /// </summary>
        public void addValueBinary(FileSettings fileInfo, long testID)
        {
            using (MemoryStream blob = new MemoryStream(fileInfo.blob))
            {
                blob.Seek(0, SeekOrigin.Begin);
                WCFFileHandler handler = Service.AddExternalFile(new WCFFileHandler()
                {
                    FileByteStream = blob,
                    TestId = testID,
                    FileName = fileInfo.fileName + "." + fileInfo.fileType,
                    Length = blob.Length,
                    Date = fileInfo.creationTime
                });

                fileInfo.ID = handler != null ? handler.Id : -1;
            }


        }

        /// <summary>
        /// The measurement id assigned by the service is written back into test.ID.
        /// </summary>
        public void addValue(TestPrototype test)
        {

            long value = Service.AddMeasurment(test.ConvertToEngineMeasurment());
            test.ID = value;
        }

        /// <summary>
        /// Gathers type-1 measurements converted as electrical tests, then type-4 measurements
        /// converted as measurement files, into one list in that order. Null conversions are left
        /// out.
        /// </summary>
        public List<TestPrototype> getAsociatedTests(Test test)
        {
            PrivaRen.Database.Structure.Measurment[] elecTests = Service.GetMeasurmentsForTest(test.ID, 1);

            List<TestPrototype> Output = new List<TestPrototype>();

            if (elecTests != null)
            {
                foreach (PrivaRen.Database.Structure.Measurment external in elecTests)
                {
                    Model.Obiekty.TestPrototype britelin = external.ConvertToBRITELINElectricalTest();
                    if (britelin != null)
                    {
                        Output.Add(britelin);
                    }
                }
            }

            elecTests = null;
            elecTests = Service.GetMeasurmentsForTest(test.ID, 4);

            if (elecTests != null)
            {
                foreach (PrivaRen.Database.Structure.Measurment x in elecTests)
                {
                    ValueBinary vb;
                    if ((vb = x.ConvertToBRITELINMeasurmentFile()) != null)
                    {
                        Output.Add(vb);
                    }
                }
            }
            return Output;
        }

        /// <summary>
        /// Fetches an external file's bytes by id. Null when the service returns nothing or reports
        /// a Length of 0, so the result depends on the service filling Length.
        /// </summary>
        public byte[] blobFromDB(long id)
        {
            WCFFileHandler a = new WCFFileHandler()
            {
                Id = id,
                Date = DateTime.Now,
                FileByteStream = new MemoryStream(),
                Length = 0
            };

            WCFFileHandler handler = Service.GetExternalFile(a);

            if (handler != null)
            {
                if (handler.Length > 0)
                {
                    MemoryStream ms = new MemoryStream();
                    // 512 is the copy buffer size in bytes; it affects only the chunk size, not
                    // the result.
                    handler.FileByteStream.CopyTo(ms, 512);
                    byte[] blob = ms.ToArray();
                    ms.Dispose();

                    return blob;
                }
            }

            return null;
        }

        /// <summary>
        /// Stamps the other test with the current time before conversion, so the stored date is the
        /// moment of this call. Nothing is sent when conversion returns null.
        /// </summary>
        public void AddOtherTest(Test test, OtherTest otherTest)
        {
            otherTest.Date = DateTime.Now;
            Measurment engineMeasurment = otherTest.ConvertoToPrivaRenMeasurment(test.ID);
            if (engineMeasurment != null)
            {
                Service.AddMeasurment(engineMeasurment);
            }

        }

        public void DeleteOtherTest(Test test, OtherTest otherTest)
        {
            Service.RemoveMeasurments(otherTest.ID);
        }

        /// <summary>
        /// Converts using the test id the other test already holds, then updates; nothing is sent
        /// when conversion returns null.
        /// </summary>
        public void UpdateOtherTest(OtherTest test)
        {
            Measurment engineMeasurment = test.ConvertoToPrivaRenMeasurment(test.TestId);
            if (engineMeasurment != null)
            {
                Service.UpdateMeasurment(engineMeasurment);
            }
        }

        public List<OtherTest> GetOtherTestForNode(itemNode node, Test test)
        {
            List<OtherTest> retVal = new List<OtherTest>();
            Measurment[] measurments = Service.GetMeasurmentsForTest(test.ID, 3);
            if (measurments != null)
            {
                foreach (Measurment meas in measurments)
                {
                    OtherTest ot = meas.ConvertoToBRITELINOtherTest();
                    if (ot != null)
                    {
                        retVal.Add(ot);
                    }
                }

            }

            return retVal;
        }

        /// <summary>
        /// Links the result to the test before conversion and stores the service's new id in
        /// result.ID. Medical results are read back as type-2 measurements.
        /// </summary>
        public void AddMedicalResults(Test test, MedicalTest result)
        {
            result.TestTableID = test.ID;
            long value = Service.AddMeasurment(result.ConvertToEngineMedicalTest(test));
            result.ID = value;
        }

        public List<MedicalTest> ReterviveMedicalResults(Test test)
        {
            List<MedicalTest> OutVaule = new List<MedicalTest>();
            Measurment[] med =
                Service.GetMeasurmentsForTest(test.ID, 2);
            if (med != null)
            {
                foreach (Measurment meas in med)
                {
                    MedicalTest medTest = meas.ConvertToBRITELINMedicalTest();
                    if (medTest != null)
                    {
                        OutVaule.Add(medTest);
                    }
                }
            }

            return OutVaule;
        }
        
        /// <summary>
        /// Reads the test's medical results and removes each one by id, one service call per
        /// result.
        /// </summary>
        public void DeleteMedicalResults(Test test)
        {
            List<MedicalTest> OutVaule = ReterviveMedicalResults(test);

            if (OutVaule != null)
            {
                foreach (MedicalTest t in OutVaule)
                {
                    Service.RemoveMeasurments(t.ID);
                }
            }
        }

        public void DeleteMedicalResults(MedicalTest test)
        {
            Service.RemoveMeasurments(test.ID);
        }

        /// <summary>
        /// Uploads a blob as a node attachment with FileType 3, the type GetNodeFiles lists; the
        /// name joins fileName and fileType with a dot. The new id, or -1, is written to file.ID.
        /// </summary>
        public void AddFileToNode(itemNode node, FileSettings file)
        {
            using (MemoryStream blob = new MemoryStream(file.blob))
            {
                blob.Seek(0, SeekOrigin.Begin);
                WCFFileHandler handler = Service.AddFileToNode(new WCFFileHandler()
                {
                    TreeId = node.getID,
                    FileByteStream = blob,
                    FileName = file.fileName + "." + file.fileType,
                    Length = blob.Length,
                    FileType = 3,
                    Date = DateTime.Now
                });
                file.ID = handler != null ? handler.Id : -1;
            }
               
        }

        public void UpdateFileName(FileSettings file)
        {
        }

        public void DeleteFileFromNode(itemNode node, FileSettings file)
        {
            Service.DeleteItemFile(node.getID, file.ID);
        }

        /// <summary>
        /// Lists the node's type-3 files and asks the service for each file's description, one call
        /// per id. Path.GetExtension keeps the dot, so a stored 'report.pdf' gives fileName
        /// 'report' and fileType '.pdf'. Files whose description is null are left out.
        /// </summary>
        public List<FileSettings> GetNodeFiles(itemNode node)
        {
            List<FileSettings> output = new List<FileSettings>();
            var files = Service.GetFilesForNode(node.getID, 3);

            if (files != null)
            {
                foreach (var fileId in files)
                {
                    WCFFileHandler fileHandler  = Service.GetFileDescription(new WCFFileHandler()
                    {
                        Id = fileId,
                        FileByteStream = new MemoryStream(),
                        Date =DateTime.Now
                    });

                    if (fileHandler != null)
                    {
                        output.Add(new FileSettings()
                        {
                            ID = fileId,
                            fileType = Path.GetExtension(fileHandler.FileName),
                            fileName = Path.GetFileNameWithoutExtension(fileHandler.FileName)
                        });
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Downloads a file's bytes by id and disposes the reply stream after copying. Null when
        /// the service returns nothing; an empty file gives an empty array.
        /// </summary>
        public byte[] GetBlobData(FileSettings file)
        {
            WCFFileHandler fileHandler = Service.DownloadFile(new WCFFileHandler()
            {
                Id = file.ID,
                FileByteStream = new MemoryStream(),
                Date = DateTime.Now
            });

            if (fileHandler != null)
            {
                MemoryStream ms = new MemoryStream();
                byte[] output;
                using (var stream  = fileHandler.FileByteStream)
                {
                    stream.CopyTo(ms);
                }

                output =ms.ToArray();
                ms.Dispose();
                return output;
            }


            return null;
        }

        /// <summary>
        /// One converted entry per measurement of the RCD node, in the order the service returns
        /// them.
        /// </summary>
        public List<TestPrototype> GetRCDValues(long RcdNodeId)
        {
            Measurment[] measurments = Service.GetRCDValues(RcdNodeId);

            List<TestPrototype> returnList = new List<TestPrototype>();

            foreach (Measurment measurment in measurments)
            {
                returnList.Add(measurment.ConvertToBRITELINElectricalTest());
            }

            return returnList;
        }

        /// <summary>
        /// The service is asked twice: once to test for null and once for the value that is
        /// converted.
        /// </summary>
        public TestPrototype GetDCUValue(long DCMeasuringPointId)
        {
            if (Service.GetDCUValue(DCMeasuringPointId) != null)
            {
                return Service.GetDCUValue(DCMeasuringPointId).ConvertToBRITELINElectricalTest();
            }

            return null;
        }

        public List<TestPrototype> GetACValues(long ACMeasuringPointId)
        {
            Measurment[] measurments = Service.GetACMeasurmentValues(ACMeasuringPointId);

            List<TestPrototype> returnList = new List<TestPrototype>();

            foreach (Measurment measurment in measurments)
            {
                returnList.Add(measurment.ConvertToBRITELINElectricalTest());
            }

            return returnList;
        }

        /// <summary>
        /// Same two-call pattern as GetDCUValue, for a plug.
        /// </summary>
        public TestPrototype GetPlugUValue(long PlugId)
        {
            if (Service.GetPlugUValue(PlugId) != null)
            {
                return Service.GetPlugUValue(PlugId).ConvertToBRITELINElectricalTest();
            }

            return null;
        }

        public List<TestPrototype> GetGroundingValues(long GroundingId)
        {
            Measurment[] measurments = Service.GetGroundingValues(GroundingId);

            List<TestPrototype> returnList = new List<TestPrototype>();

            foreach (Measurment measurment in measurments)
            {
                returnList.Add(measurment.ConvertToBRITELINElectricalTest());
            }

            return returnList;
        }

        /// <summary>
        /// Explicit ISettings implementation that behaves exactly like clone().
        /// </summary>
        ISettings ISettings.clone()
        {
            return new PrivaRenHandler(ServiceUrl, IsHttpProtocol, CustomerId);
        }

        /// <summary>
        /// Each call asks the service; prepareStructure() relies on this answer to decide whether
        /// to set up storage.
        /// </summary>
        public bool isFirstStart()
        {
            bool result = Service.IsFirstStart();
            return result;
        }

        public void prepareForData()
        {
        }

        public string getSettingsLocalization()
        {
            return string.Empty;
        }

        /// <summary>
        /// Stores a text setting with no binary content; setBlobValue stores binary content with an
        /// empty text value.
        /// </summary>
        public void setValue(string key, string value)
        {
            Service.SetGlobalSettings(key, value, null);
        }

        /// <summary>
        /// Returns the stored value, or an empty string when the key does not exist.
        /// </summary>
        public object getValue(string key)
        {
            Setting setting;
            if ((setting = Service.GetGlobalSettings(key)) != null)
            {

                return setting.Value;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// getValue(key) returns an empty string for a missing key, so defaultValue is used only
        /// when a stored setting has a null value. Example: a missing key with default '7' gives
        /// ''.
        /// </summary>
        public string getValue(string key, string defaultValue)
        {
            object val = getValue(key);

            return val != null ? val.ToString() : defaultValue;
        }

        /// <summary>
        /// Null when the key does not exist.
        /// </summary>
        public byte[] getBlobValue(string key)
        {
            Setting setting = Service.GetGlobalSettings(key);
            return setting != null ? setting.BinaryContent : null;
        }

        public void setBlobValue(string key, byte[] blob)
        {
            Service.SetGlobalSettings(key, string.Empty, blob);
        }

        public ProgramData.DataProviderType providerType()
        {
            return ProgramData.DataProviderType.PrivaRen;
        }

        public string getLastDatabase()
        {
            return string.Empty;
        }

        /// <summary>
        /// Reads the key 'lastDB_' followed by the user id; user 3 reads 'lastDB_3'.
        /// </summary>
        public string getLastDatabase(long userID)
        {
            return getValue("lastDB_" + userID, string.Empty);
        }

        public void prepareNewDataBase(string db)
        {
        }

        /// <summary>
        /// Returns a handler for the engine customer that matches the customer of the meter file
        /// (type, name, short name and Value1..Value5, as ProgramSettings compares them), or null.
        /// </summary>
        public IDataSource customerFromXml(string xmlPath)
        {
            try
            {
                itemNode customerNode = Settings.customerFromXml(xmlPath);
                if (customerNode != null)
                {
                    itemNode.TREEFILED[] fields = { itemNode.TREEFILED.TRE_ShortName, itemNode.TREEFILED.TRE_Value1, itemNode.TREEFILED.TRE_Value2,
                        itemNode.TREEFILED.TRE_Value3, itemNode.TREEFILED.TRE_Value4, itemNode.TREEFILED.TRE_Value5 };
                    foreach (itemNode customer in getCustomerList())
                    {
                        if (customer != null && customer.type == customerNode.type && customer.Name == customerNode.Name &&
                            fields.All(f => customer.getTextValue(f) == customerNode.getTextValue(f)))
                        {
                            // The first customer that matches on type, name and all six fields
                            // wins, and the new handler shares this endpoint and protocol.
                            return new PrivaRenHandler(ServiceUrl, IsHttpProtocol, customer.getID);
                        }
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.WriteError("customerFromXml fail\n" + ex.Message + "\nSource\n" + ex.Source);
                return null;
            }
        }

        /// <summary>
        /// One GetTreeById call with isCustomer true per customer id; an empty list when the
        /// service returns null.
        /// </summary>
        public List<itemNode> getCustomerList()
        {
            var customers = Service.GetCustomerList();
            List<itemNode> output = new List<itemNode>();

            if (customers != null)
            {
                foreach (long customer in customers)
                {
                    output.Add(getNodeById(customer, true));
                }

            }

            return output;

        }

        /// <summary>
        /// Each stored person is converted to a contact person; a null reply gives an empty list.
        /// </summary>
        public List<ContactPerson> getAllPersons()
        {
            PrivaRen.Database.Structure.Person[] resultAsString = Service.GetAllPersons();

            List<ContactPerson> list = new List<ContactPerson>();

            if (resultAsString != null)
            {
                resultAsString.ToList().ForEach(x => { list.Add(x.ConvertToBRITELINPerson()); });
            }

            return list;
        }
    
        public ContactPerson getAsociatedPerson(itemNode node)
        {
            PrivaRen.Database.Structure.Person person = Service.GetNodePersons(node.getID);

            if (person != null)
            {
                return person.ConvertToBRITELINPerson();
            }

            return null;

        }

        /// <summary>
        /// A null node id adds the person without linking them to any node; the overload below
        /// links the new person to node.
        /// </summary>
        public void addNewContactPerson(ContactPerson person)
        {
            person.ID = Service.AddPerson(person.ConvertToEnginePerson(), null);
        }

        public void addNewContactPerson(ContactPerson person, itemNode node)
        {
            person.ID = Service.AddPerson(person.ConvertToEnginePerson(), node.getID);
        }

        public void deleteContactPerson(ContactPerson person)
        {
            Service.DeletePerson(person.ID);
        }

        public void updateContactPerson(ContactPerson person)
        {
            Service.UpdatePerson(person.ConvertToEnginePerson());
        }

        /// <summary>
        /// Updates the person's data first, then links them to node with the same call and flag as
        /// assignPersonToNode.
        /// </summary>
        public void updateContactPerson(ContactPerson person, itemNode node)
        {
            updateContactPerson(person);
            Service.AddOrRemovePersonToNode(person.ID, node.getID, false);
        }

        public void assignPersonToNode(ContactPerson person, itemNode node)
        {
            Service.AddOrRemovePersonToNode(person.ID, node.getID, false);
        }

        public void removePersonFromNode(itemNode node)
        {
            Service.RemovePersonFromNode(node.getID);
        }

        /// <summary>
        /// Removes the customer's tree node through deleteItemNode.
        /// </summary>
        public void deleteCustomer(itemNode Customer, string DB)
        {
            deleteItemNode(Customer);
        }

        /// <summary>
        /// The log entry is written before the deletion, so it is recorded even if the delete call
        /// then fails.
        /// </summary>
        public void deleteUser(User caller, User userToDelete)
        {
            logOperations(OperationType.delete, caller, userToDelete);
            Service.DeleteBRITELINUser(userToDelete.userID);
        }

        /// <summary>
        /// Creates the user, logs, then stores the new id on newUser. The log is written before
        /// that assignment, so its Key holds the id newUser had before creation. Returns true only
        /// for a positive id.
        /// </summary>
        public bool createUser(User caller, User newUser)
        {
            long resultAsID = Service.CreateBRITELINUser(newUser.ConvertToEngineUser());
            logOperations(OperationType.add, caller, newUser);
            newUser.userID = resultAsID;
            return resultAsID > 0;
        }

        /// <summary>
        /// Logs with the user as both caller and target, then sends the converted user.
        /// </summary>
        public void updateUser(User user, string host, int port, bool ssl)
        {
            logOperations(OperationType.update, user, user);
            Service.UpdateBritelinUser(user.ConvertToEngineUser());
        }

        /// <summary>
        /// Looks the user up by login and accepts the password when the stored value equals either
        /// the uppercase hex MD5 of its ASCII bytes or the password text itself. Null for an
        /// unknown login or when neither matches.
        /// </summary>
        public User login(string login, string password)
        {
            User user = getUserByLogin(login);

            if (user == null)
            {
                return null;
            }

            // Encoding.ASCII turns every non-ASCII character into '?', so passwords that differ
            // only in such characters hash alike.
            byte[] byteArray = Encoding.ASCII.GetBytes(password);
            MD5 md5CryproService = MD5.Create();
            byte[] hash = md5CryproService.ComputeHash(byteArray);

            StringBuilder sb = new StringBuilder();
            // X2 gives two uppercase hex digits per byte, for example 0x0A becomes '0A', so the
            // 16-byte hash becomes 32 characters.
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }

            if (user.userPW == sb.ToString() || user.userPW == password)
            {
                return user;
            }

            return null;
        }

        public User getUserByLogin(string login)
        {
            BRITELINUser britelinUser = Service.GetUserByLogin(login);

            if (britelinUser != null)
            {
                return britelinUser.ConvertToBritelinUser();
            }

            return null;
        }

        /// <summary>
        /// Returns every user except those of the autoMailer type; null, not an empty list, when
        /// the service returns null.
        /// </summary>
        public List<User> getAllUsers()
        {
            BRITELINUser[] resultAsString = Service.GetAllUsers();

            if (resultAsString != null)
            {
                List<User> output = new List<User>();
                foreach (var user in resultAsString)
                {
                    User usr = user.ConvertToBritelinUser();
                    if (usr.uType != User.userType.autoMailer)
                    {
                        output.Add(usr);
                    }
                }

                return output; 
            }

            return null;


        }

        /// <summary>
        /// Builds a log value from customer id, node id and name separated by char 1. Example:
        /// customer 5, node 12, name 'Hall' gives '5__12', char 1, 'Hall', char 1, 'itemNode'.
        /// </summary>
        public string generateKey(itemNode node)
        {
            string key = CustomerId + "__" + node.getID + (char)1 + node.Name + (char)1 + "itemNode";

            return key;
        }

        /// <summary>
        /// Starts with ID + 1 rather than the ID, then the name and surname, each followed by char
        /// 1 when present. Example: ID 7, 'Ann', 'Lee' gives '8Ann', char 1, 'Lee', char 1.
        /// </summary>
        public string generateKey(ContactPerson person)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(person.ID + 1);
            if (!string.IsNullOrEmpty(person.Name)) sb.Append(person.Name + ((char)1));
            if (!string.IsNullOrEmpty(person.Surrname)) sb.Append(person.Surrname + ((char)1));

            return sb.ToString();
        }

        public string generateKey(User usr)
        {
            return usr.LOGIN + (char)1 + usr.Name;
        }

        /// <summary>
        /// Each logOperations overload writes one log row with the caller id, a key for the object,
        /// the current time and the operation type. Every exception is swallowed, so logging never
        /// stops the calling operation.
        /// </summary>
        public void logOperations(OperationType type, User user, itemNode node)
        {
            try
            {
                Service.AppendLog(new BRITELINLog() { CallerId = user.userID, Key = node.DBkey,LogDate =DateTime.Now, Type = (int)type, Value = generateKey(node)});
            }
            catch (Exception)
            {
            }
        }

        public void logOperations(OperationType type, User user, ContactPerson node)
        {
            try
            {
                Service.AppendLog(new BRITELINLog() { CallerId = user.userID, Key = node.ID.ToString(), LogDate =DateTime.Now, Type = (int)type, Value = generateKey(node)});
            }
            catch (Exception)
            {
            }
        }

        public void logOperations(OperationType type, User caller, User edited)
        {
            try
            {
                Service.AppendLog(new BRITELINLog() { CallerId = caller.userID, Key = edited.userID.ToString(), LogDate =DateTime.Now, Type = (int)type, Value = generateKey(edited)});
            }
            catch (Exception)
            {
            }
        }

        public User getUserById(long userID)
        {
            BRITELINUser user = Service.GetUserById(userID);
            if (user != null)
            {
                return user.ConvertToBritelinUser();
            }
            else return null;
        }

        /// <summary>
        /// Fetches the user's own log first; for any user type other than normal, it is replaced by
        /// the full log. Rows are copied into a DataTable whose columns are added in the order that
        /// r[0] to r[5] fill.
        /// </summary>
        public DataTable getLogForUser(User usr)
        {
            BRITELINLog[] logs = Service.GetLogForUser(usr.userID);
            if (usr.uType != User.userType.normal)
            {
                logs = Service.GetAllLogs();
            }

            DataTable outputTable = new DataTable();

            outputTable.Columns.Add("LOGk_1_ID");
            outputTable.Columns.Add("L_USR");
            outputTable.Columns.Add("L_OPType");
            outputTable.Columns.Add("L_Value");
            outputTable.Columns.Add("L_Key");
            outputTable.Columns.Add("L_DateTime");

            if(logs != null)
            foreach (BRITELINLog log in logs)
            {
                DataRow r = outputTable.NewRow();
                r[0] = log.BRITELINLogId;
                r[1] = log.CallerId;
                r[2] = (OperationType)log.Type;
                r[3] = log.Value;
                r[4] = log.Key;
                r[5] = log.LogDate;
                outputTable.Rows.Add(r);
            }
            return outputTable;
        }

        /// <summary>
        /// IdeltaN holds the RCD values from the service, or a single empty string when there are
        /// none. Type, Char and NomCurr come from Settings.
        /// </summary>
        public Dictionary<string, string[]> getRCDValues()
        {
            // Idelta N
            Dictionary<string, string[]> toRet = new Dictionary<string, string[]>();

            AdditionalValue[] test = Service.GetValueByType(AdditionalValue.ValueType.RCD);
            if (test != null)
            {
                string[] paths = new string[test.Count()];
                int Index = 0;
                foreach (AdditionalValue val in test)
                {
                    paths[Index] = val.Value;
                    Index++;
                }
                toRet.Add("IdeltaN", paths);
            }
            else
                toRet.Add("IdeltaN", new string[] { "" });


            toRet.Add("Type", Settings.RCDDefType());
            toRet.Add("Char", Settings.RCDCharacteristic());
            toRet.Add("NomCurr", Settings.RCDNominalCurrent());

            return toRet;
        }

        /// <summary>
        /// Stored as value and unit joined by a space; 30 with 'mA' gives '30 mA'.
        /// </summary>
        public void insertRCDnoninalResidual(int value, string unit)
        {
            Service.AddAdditionalValue(new AdditionalValue()
                {
                    Key = "IdeltaN",
                    Type = AdditionalValue.ValueType.RCD,
                    Value = value.ToString() + " " + unit
                });
        }

        /// <summary>
        /// Each key is added only when its service query returns an array, so callers must not
        /// assume all five keys exist.
        /// </summary>
        public Dictionary<string, string[]> getCircuitValues()
        {
            Dictionary<string, string[]> toRet = new Dictionary<string, string[]>();

            AdditionalValue[] test = Service.GetValueByType(AdditionalValue.ValueType.Circuit_Cables);
            if (test != null)
            {
                string[] paths = new string[test.Count()];
                int Index = 0;
                foreach (AdditionalValue val in test)
                {
                    paths[Index] = val.Value;
                    Index++;
                }
                toRet.Add("Cable_Type", paths);
            }

            test = Service.GetValueByType(AdditionalValue.ValueType.Circuit_Wires_Count);
            if (test != null)
            {
                string[] paths = new string[test.Count()];
                int Index = 0;
                foreach (AdditionalValue val in test)
                {
                    paths[Index] = val.Value;
                    Index++;
                }
                toRet.Add("Wires_Count", paths);
            }

            test = Service.GetValueByType(AdditionalValue.ValueType.Circuit_Conductor);
            if (test != null)
            {
                string[] paths = new string[test.Count()];
                int Index = 0;
                foreach (AdditionalValue val in test)
                {
                    paths[Index] = val.Value;
                    Index++;
                }
                toRet.Add("Conductor", paths);
            }

            test = Service.GetValueByType(AdditionalValue.ValueType.Circuit_Characteristic);
            if (test != null)
            {
                string[] paths = new string[test.Count()];
                int Index = 0;
                foreach (AdditionalValue val in test)
                {
                    paths[Index] = val.Value;
                    Index++;
                }
                toRet.Add("Characteristic", paths);
            }

            test = Service.GetValueByType(AdditionalValue.ValueType.Circuit_Nominal_Current);
            if (test != null)
            {
                string[] paths = new string[test.Count()];
                int Index = 0;
                foreach (AdditionalValue val in test)
                {
                    paths[Index] = val.Value;
                    Index++;
                }
                toRet.Add("Nominal_Current", paths);
            }

            return toRet;
        }

        /// <summary>
        /// The stored key is the enum member's name; an EC_Fileds value outside these five cases
        /// adds nothing.
        /// </summary>
        public void insertCircuitValues(EC_Fileds table, string value)
        {
            switch (table)
            {
                case EC_Fileds.Circuit_CablesType:
                    Service.AddAdditionalValue(new AdditionalValue() { Key = table.ToString(), Value = value, Type = AdditionalValue.ValueType.Circuit_Cables });
                        break;
                case EC_Fileds.Circuit_Characteristic:
                    Service.AddAdditionalValue(new AdditionalValue() { Key = table.ToString(), Value = value, Type = AdditionalValue.ValueType.Circuit_Characteristic });
                        break;
                case EC_Fileds.Circuit_Conductor:
                    Service.AddAdditionalValue(new AdditionalValue() { Key = table.ToString(), Value = value, Type = AdditionalValue.ValueType.Circuit_Conductor });
                        break;
                case EC_Fileds.Circuit_Nominal_Current:
                    Service.AddAdditionalValue(new AdditionalValue() { Key = table.ToString(), Value = value, Type = AdditionalValue.ValueType.Circuit_Nominal_Current });
                        break;
                case EC_Fileds.Circuit_Wires_Count:
                    Service.AddAdditionalValue(new AdditionalValue() { Key = table.ToString(), Value = value, Type = AdditionalValue.ValueType.Circuit_Wires_Count });
                        break;
            }
        }

        /// <summary>
        /// Reuses the circuit lists for wires, conductor and cable type, which requires those three
        /// keys from getCircuitValues; a missing key makes the indexer throw KeyNotFoundException.
        /// Socket type and localization values are translated through LANG when it is set, with the
        /// stored value used otherwise.
        /// </summary>
        public Dictionary<string, string[]> getSocketValues()
        {
            Dictionary<string, string[]> newList = new Dictionary<string, string[]>();
            
            Dictionary<string, string[]> old = getCircuitValues();


            newList.Add("Wires_Count", old["Wires_Count"]);
            newList.Add("Conductor", old["Conductor"]);
            newList.Add("Cable_Type", old["Cable_Type"]);

            AdditionalValue[] test = Service.GetValueByType(AdditionalValue.ValueType.Socket);
            if (test != null)
            {
                string[] paths = new string[test.Count()];
                int Index = 0;
                foreach (AdditionalValue val in test)
                {
                    if (ProgramData.LANG != null)
                    {
                        paths[Index] = ProgramData.LANG.ReadString("MesPointType", val.Value, val.Value);
                    }
                    else
                    {
                        paths[Index] = val.Value;
                    }
                    Index++;
                }
                newList.Add("SocketType", paths);
            }

            test = Service.GetValueByType(AdditionalValue.ValueType.Socket_Localization);
            if (test != null)
            {
                string[] paths = new string[test.Count()];
                int Index = 0;
                foreach (AdditionalValue val in test)
                {
                    if (ProgramData.LANG != null)
                    {
                        paths[Index] = ProgramData.LANG.ReadString("MesPointsLocalization", val.Value, val.Value);
                    }
                    else
                    {
                        paths[Index] = val.Value;
                    }

                    Index++;
                }
                newList.Add("MESPOINTLocalization", paths);
            }

            return newList;
        }

        /// <summary>
        /// Conductor, cable type and wire count are stored under the circuit types and keys, so
        /// sockets and circuits share those lists. Only type and localization get socket-specific
        /// types.
        /// </summary>
        public void insertSocketValues(SocketFields field, string value)
        {
            switch (field)
            {
                case SocketFields.SOC_Type:
                    Service.AddAdditionalValue(new AdditionalValue() { Key = field.ToString(), Value = value, Type = AdditionalValue.ValueType.Socket });
                        break;
                case SocketFields.SOC_Conductor:
                        Service.AddAdditionalValue(new AdditionalValue() { Key = EC_Fileds.Circuit_Conductor.ToString(), Value = value, Type = AdditionalValue.ValueType.Circuit_Conductor });
                    break;
                case SocketFields.SOC_Cable_type:
                        Service.AddAdditionalValue(new AdditionalValue() { Key = EC_Fileds.Circuit_CablesType.ToString(), Value = value, Type = AdditionalValue.ValueType.Circuit_Cables });
                     break;
                case SocketFields.SOC_WiresNo:
                        Service.AddAdditionalValue(new AdditionalValue() { Key = EC_Fileds.Circuit_Wires_Count.ToString(), Value = value, Type = AdditionalValue.ValueType.Circuit_Wires_Count });
                    break;
                case SocketFields.SOC_Localization:
                        Service.AddAdditionalValue(new AdditionalValue() { Key = field.ToString(), Value = value, Type = AdditionalValue.ValueType.Socket_Localization });
                    break;
            }
        }

        public void saveMail(long contact_person_id, string mailbody)
        {
            Service.AddMailLog(mailbody, contact_person_id);
        }

        /// <summary>
        /// Builds one row per mail with the person's details joined on PersonId; each person column
        /// does its own scan of persons. A mail whose person is missing gets default values (0 or
        /// null) in those columns. searchMailByDate and searchMailByEmail build the same table from
        /// their own queries.
        /// </summary>
        public DataTable getMailList()
        {
            MailLog[] test = Service.GetMailList();
            Person[] persons = Service.GetAllPersons();

            DataTable output = new DataTable();

            output.Columns.Add("MAk_1_ID");
            output.Columns.Add("MA_Person");
            output.Columns.Add("MA_DATE");
            output.Columns.Add("MA_TEXT");
            output.Columns.Add("CPk_1_ID");
            output.Columns.Add("CP_Name");
            output.Columns.Add("CP_SurrName");
            output.Columns.Add("CP_EMail");
            output.Columns.Add("CP_Phone");

            if (test != null)
            {
                foreach (MailLog mail in test)
                {
                    output.Rows.Add(
                        mail.MailLogId, // ID
                        mail.PersonId, // Person ID
                        mail.Date,
                        mail.Value,
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.PersonId).FirstOrDefault(),
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.Name).FirstOrDefault(),
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.Surrname).FirstOrDefault(),
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.Email).FirstOrDefault(),
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.PhoneNumber).FirstOrDefault());
                }
            }

            return output;
        }

        public DataTable searchMailByDate(DateTime time)
        {
            MailLog[] test = Service.GetMailByDate(time);
            Person[] persons = Service.GetAllPersons();

            DataTable output = new DataTable();

            output.Columns.Add("MAk_1_ID");
            output.Columns.Add("MA_Person");
            output.Columns.Add("MA_DATE");
            output.Columns.Add("MA_TEXT");
            output.Columns.Add("CPk_1_ID");
            output.Columns.Add("CP_Name");
            output.Columns.Add("CP_SurrName");
            output.Columns.Add("CP_EMail");
            output.Columns.Add("CP_Phone");

            if (test != null)
            {
                foreach (MailLog mail in test)
                {
                    output.Rows.Add(
                        mail.MailLogId, // ID
                        mail.PersonId, // Person ID
                        mail.Date,
                        mail.Value,
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.PersonId).FirstOrDefault(),
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.Name).FirstOrDefault(),
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.Surrname).FirstOrDefault(),
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.Email).FirstOrDefault(),
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.PhoneNumber).FirstOrDefault());
                }
            }

            return output;
        }

        public DataTable searchMailByEmail(string e_mail)
        {
            MailLog[] test = Service.GetMailByAddress(e_mail);
            Person[] persons = Service.GetAllPersons();

            DataTable output = new DataTable();

            output.Columns.Add("MAk_1_ID");
            output.Columns.Add("MA_Person");
            output.Columns.Add("MA_DATE");
            output.Columns.Add("MA_TEXT");
            output.Columns.Add("CPk_1_ID");
            output.Columns.Add("CP_Name");
            output.Columns.Add("CP_SurrName");
            output.Columns.Add("CP_EMail");
            output.Columns.Add("CP_Phone");

            if (test != null)
            {
                foreach (MailLog mail in test)
                {
                    output.Rows.Add(
                        mail.MailLogId, // ID
                        mail.PersonId, // Person ID
                        mail.Date,
                        mail.Value,
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.PersonId).FirstOrDefault(),
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.Name).FirstOrDefault(),
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.Surrname).FirstOrDefault(),
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.Email).FirstOrDefault(),
                        persons.Where(p => p.PersonId == mail.PersonId).Select(p => p.PhoneNumber).FirstOrDefault());
                }
            }

            return output;
        }

        /// <summary>
        /// The mailer account is the user with the fixed login 'mailer'; null when no such user
        /// exists.
        /// </summary>
        public User getMailerAccout()
        {
            BRITELINUser user = Service.GetUserByLogin("mailer");

            if (user != null)
            {
                return user.ConvertToBritelinUser();
            }

            return null;
        }

        /// <summary>
        /// Loads lang.xml for the selected language (EN when none is set) from the Data folder
        /// under the executable directory. It returns one row per child of /Settings/PrintInsp,
        /// taking each child's first attribute, so attribute order in the file matters.
        /// </summary>
        public DataTable printingInspection()
        {
            string SelectedLanguage = ProgramData.LANG.ReadString("Lang", "Lang", "EN");
            XmlDocument documentINSP = new XmlDocument();
            documentINSP.Load(ProgramData.ExeDirectory + @"Data\" + SelectedLanguage + @"\" + "lang.xml");
            XmlNode list = documentINSP.SelectSingleNode("/Settings/PrintInsp");
            DataTable dt = new DataTable();
            dt.Columns.Add("PRI_VALUE");
            foreach (XmlNode p in list.ChildNodes)
            {
                dt.Rows.Add(p.Attributes[0].Value);
            }
            return dt;
        }

        /// <summary>
        /// Same as printingInspection, but reads /Settings/PrintTesting.
        /// </summary>
        public DataTable printingTesting()
        {
            string SelectedLanguage = ProgramData.LANG.ReadString("Lang", "Lang", "EN");
            XmlDocument documentINSP = new XmlDocument();
            documentINSP.Load(ProgramData.ExeDirectory + @"Data\" + SelectedLanguage + @"\" + "lang.xml");
            XmlNode list = documentINSP.SelectSingleNode("/Settings/PrintTesting");
            DataTable dt = new DataTable();
            dt.Columns.Add("PRI_VALUE");
            foreach (XmlNode p in list.ChildNodes)
            {
                dt.Rows.Add(p.Attributes[0].Value);
            }
            return dt;
        }

        public void CreateOtherTestTemplate(OtherTest template)
        {
            Template toUpdate = template.ConvertToEngineTemplate();
            long result = Service.AddNewTemplate(toUpdate);
            toUpdate.TemplateId = result;
        }

        /// <summary>
        /// Builds one template from a list of rows, and every element adds a value. The header
        /// fields come from the first element with a non-zero ID, since earlier zero-ID elements
        /// are overwritten, or from the last element when all IDs are 0. The type is set to 2 and
        /// the description to a fixed text, and the id returned by the service is written to every
        /// element.
        /// </summary>
        public void CreateOtherTestTemplate2(List<TestClassBoPeldeliaZJEBAL> template)
        {
            Template toUpdate = new Template();

            foreach (var e in template)
            {
                if (toUpdate.TemplateId == 0)
                {
                    toUpdate.TemplateId = e.ID;
                    toUpdate.Name = e.TESTNAME;
                    toUpdate.Type = 2;
                    toUpdate.Description = "PELDELIA";
                }
                toUpdate.TemplateValues.Add(new TemplateValue()
                    {Description = e.des, Key = e.name, SubValue = e.limit});
            }

            long id = Service.AddNewTemplate(toUpdate);
            foreach (var e in template) e.ID = id;
        }
        
        public void UpdateOtherTestTemplate(OtherTest template)
        {
            Template toUpdate = template.ConvertToEngineTemplate();
            Service.UpdateTemplate(toUpdate);
        }

        /// <summary>
        /// Same header rule as CreateOtherTestTemplate2, except that Type keeps the value a new
        /// Template starts with; the rebuilt template is then sent to UpdateTemplate.
        /// </summary>
        public void UpdateOtherTestTemplate2(List<TestClassBoPeldeliaZJEBAL> template)
        {
            Template toUpdate = new Template();

            foreach (var e in template)
            {
                if (toUpdate.TemplateId == 0)
                {
                    toUpdate.TemplateId = e.ID;
                    toUpdate.Name = e.TESTNAME;
                    toUpdate.Type = toUpdate.Type;
                    toUpdate.Description = "PELDELIA";
                }
                toUpdate.TemplateValues.Add(new TemplateValue()
                    {Description = e.des, Key = e.name, SubValue = e.limit});
            }

            Service.UpdateTemplate(toUpdate);
        }

        public void DeleteTemplate(OtherTest template)
        {
            Service.DeleteTemplate(template.ID);
        }

        /// <summary>
        /// Appends the sub-test's name, description and limit as a value of the converted template,
        /// then sends the whole template.
        /// </summary>
        public void CreateOtherSubTest(OtherTest template, OtherSubTest subTest)
        {
            Template toUpdate = template.ConvertToEngineTemplate();
            toUpdate.TemplateValues.Add(new TemplateValue
            {
                Description = subTest.GetTextValue(OtherSubTest.TreeField.MyST_Description), Key = subTest.Name,
                SubValue = subTest.GetTextValue(OtherSubTest.TreeField.MyST_Limit)
            });
            Service.UpdateTemplate(toUpdate);
        }

        /// <summary>
        /// The engine stores a template's values as a whole, so the owning template is sent again
        /// with the changed sub-test in its list.
        /// </summary>
        public void UpdateOtherSubTest(OtherSubTest subTest)
        {
            Template toUpdate = subTest.Owner.ConvertToEngineTemplate();
            Service.UpdateTemplate(toUpdate);
        }

        /// <summary>
        /// Removes only the first value whose key equals the sub-test name. When none matches, the
        /// template is sent unchanged.
        /// </summary>
        public void DeleteOtherSubTest(OtherSubTest subTest)
        {
            Template toUpdate = subTest.Owner.ConvertToEngineTemplate();
            TemplateValue toDelete = toUpdate.TemplateValues.FirstOrDefault(v => v.Key == subTest.Name);
            if (toDelete != null)
                toUpdate.TemplateValues.Remove(toDelete);
            Service.UpdateTemplate(toUpdate);
        }

        public void AssignNodeToTemplate(itemNode node, OtherTest Template)
        {
            Template toUpdate = Template.ConvertToEngineTemplate();
            // Selector carries the node id; GetNodeTemplate later looks templates up by node id
            // and the DeviceTemplate type.
            toUpdate.Selector = node.getID;
            // A described template keeps its type (a node template); one without a description is taken for a project.
            toUpdate.Description = Template.Name;
            Service.UpdateTemplate(toUpdate);
        }

        /// <summary>
        /// Null when the node has no device template.
        /// </summary>
        public OtherTest GetNodeTemplate(itemNode node)
        {
            Template test = Service.GetTemplate(node.getID, Template.TemplateType.DeviceTemplate);
            if (test != null)
            {
                return test.ConvertToBRITELINTemplate();
            }
            else return null;
        }

        /// <summary>
        /// An empty list, not null, when the service returns null.
        /// </summary>
        public List<OtherTest> GetAllTemplates()
        {
            Template[] test = Service.GetAllTemplates();
            if (test != null)
            {
                List<OtherTest> output = new List<OtherTest>();
                foreach (Template t in test)
                {
                    output.Add(t.ConvertToBRITELINTemplate());
                }
                return output;
            }
            else return new List<OtherTest>();
        }

        /// <summary>
        /// Null when no template has that id.
        /// </summary>
        public OtherTest GetTestsById(long id)
        {
            Template sss = Service.GetTemplateById(id);
            if (sss != null)
            {
                return sss.ConvertToBRITELINTemplate();
            }

            return null;
        }

        public void AddLimit(string key, string value)
        {
            Service.AddLimit(key, value);
        }

        public void RemoveLimit(string key, string value)
        {
            Service.RemoveLimit(key, value);
        }

        /// <summary>
        /// Returns only the Value of each limit stored under the key, or an empty list when there
        /// are none.
        /// </summary>
        public List<string> GetLimits(string key)
        {
            Limit[] test = Service.GetLimits(key);
            if (test != null)
            {
                return test.Select(s => s.Value).ToList();
            }

            return new List<string>();
        }

        /// <summary>
        /// New inspectors are sent with only the default flag and name set.
        /// </summary>
        public void AddNewInspector(Inspector inspector)
        {
            Service.AddInspector(new PrivaRen.Database.Structure.Inspector()
            {
                IsDefault = inspector.IsDefault,
                Name = inspector.Name
            });
        }

        /// <summary>
        /// Maps each stored inspector to the model type with its id, default flag and name; an
        /// empty list on a null reply.
        /// </summary>
        public List<Inspector> GetInspectors()
        {
            PrivaRen.Database.Structure.Inspector[] res = Service.GetInspectors();
            List<Inspector> list = new List<Inspector>();

            if (res != null)
            {     
                foreach (var v in res)
                {
                    Inspector toRet = new Inspector()
                    {
                        ID = v.InspectorId,
                        IsDefault = v.IsDefault,
                        Name = v.Name
                    };
                    list.Add(toRet);
                }
            }

            return list;
        }

        /// <summary>
        /// Sends the model's name and default flag together with its id, which identifies the
        /// inspector to update.
        /// </summary>
        public void UpdateInspector(Inspector inspector)
        {
            Service.UpdateInspector(new PrivaRen.Database.Structure.Inspector()
            {
                IsDefault = inspector.IsDefault,
                Name = inspector.Name,
                InspectorId = inspector.ID
            });
        }

        /// <summary>
        /// Removal sends the full inspector, including its id.
        /// </summary>
        public void RemoveInspector(Inspector inspector)
        {
            Service.RemoveInspector(new PrivaRen.Database.Structure.Inspector()
            {
                 IsDefault = inspector.IsDefault,
                 Name = inspector.Name,
                 InspectorId = inspector.ID
            });
        }

        /// <summary>
        /// Null when the service reports no default inspector.
        /// </summary>
        public Inspector GetDefaultInspector()
        {
            PrivaRen.Database.Structure.Inspector res = Service.GetDefaultInspector();

            if (res != null)
            {
                Inspector toRet = new Inspector()
                {
                    ID = res.InspectorId,
                    IsDefault = res.IsDefault,
                    Name = res.Name
                };

                return toRet;
            }

            return null;
        }

        public Inspector GetInspectorById(long id)
        {
            PrivaRen.Database.Structure.Inspector res = Service.GetInspectorById(id);

            if (res != null)
            {
                Inspector toRet = new Inspector()
                {
                    ID = res.InspectorId,
                    IsDefault = res.IsDefault,
                    Name = res.Name
                };

                return toRet;
            }

            return null;
        }


        /// <summary>
        /// Type is cast unchecked to AdditionalValue.ValueType, so an integer with no matching
        /// member still passes the cast.
        /// </summary>
        public void RemoveAdditionalValues(string Key, string Value, int Type)
        {
            Service.RemoveSingleValue(Key, Value, (AdditionalValue.ValueType)Type);
        }
    }
}
