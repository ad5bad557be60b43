/*
 * Keeps a tree of nodes (the customer at ID 1, devices and other element types), their tests,
 * per-type measurement value rows, photos, attached files, other tests and medical results in one
 * local SQLite file reached over a single shared connection. The constructor opens the file,
 * creates the full schema when the TREE table is missing, and then runs numbered migrations keyed
 * on a version string stored in the Config table. Nearly every method creates a command on that
 * connection, builds SQL from field enum names, and on an exception logs it and returns null, -1,
 * an empty string, a sentinel date or nothing instead of throwing. Transactions are plain BEGIN,
 * COMMIT and ROLLBACK statements on the same connection, so a caller must close one before another
 * method begins its own. Value rows sit in tables named "Value" plus the test type, or ValueBinary
 * for BLOB, and readers find them by listing sqlite_master.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using DranelorFetcher;

namespace Model.DostawcyDanych
{
    /// <summary>
    /// Local data source: all reads and writes go straight to the SQLite file named in the
    /// constructor, through the one connection held in _connection.
    /// </summary>
    public class DataBaseManagment : IDataSource
    {
        /// <summary>
        /// The only connection used by every method; opened by the constructor or by clone and
        /// closed by Dispose or Close. A command created on it sees any transaction begun through
        /// OpenTransaction.
        /// </summary>
        private SQLiteConnection _connection;
        /// <summary>
        /// File path of the database; DBinfo returns it and clone opens a second connection on it.
        /// </summary>
        private string _basePath;

        /// <summary>
        /// Always reports the local provider type, whatever file is open.
        /// </summary>
        public ProgramData.DataProviderType ProviderType
        {
            get { return ProgramData.DataProviderType.Local; }
        }

        #region INITIALIZE, CREATE STRUCTURE

        /// <summary>
        /// Schema version this code expects. prepareStructure writes it into Config for a new file,
        /// and update() walks an older file step by step up to it; the last step handled moves 18
        /// to 19.
        /// </summary>
        private int _dbVersion = 19;

        /// <summary>
        /// Used by clone, which fills _basePath and _connection itself. An instance made this way
        /// has no connection until those fields are set.
        /// </summary>
        public DataBaseManagment() { }

        /// <summary>
        /// Order matters: the connection must be open before prepareStructure, and prepareStructure
        /// must run before update. A new file gets the complete schema stamped with _dbVersion, so
        /// update then finds nothing to migrate; an existing file skips prepareStructure and is
        /// migrated. Open is not wrapped in try, so a file that cannot be opened throws to the
        /// caller.
        /// </summary>
        public DataBaseManagment(string path)
        {
            _basePath = path;
            _connection = new SQLiteConnection();
            _connection.ConnectionString = "Data Source=" + path + ";Version=3;" + "PRAGMA count_changes=OFF;" + "PRAGMA temp_store=MEMORY;" + "PRAGMA encoding = \"UTF-8\";";
            _connection.Open();
            prepareStructure();
            update();
        }

        /// <summary>
        /// Exposes the state of the shared connection, for example Closed after Close and Open
        /// again after Open.
        /// </summary>
        public System.Data.ConnectionState ConnState
        {
            get
            {
                return _connection.State;
            }
        }

        /// <summary>
        /// Opens a second connection on the same file with the same connection string. Neither
        /// prepareStructure nor update runs here, since the instance being cloned already ran them
        /// on this file. Returns null after logging when the open fails.
        /// </summary>
        public IDataSource clone()
        {
            try
            {
                DataBaseManagment db = new DataBaseManagment();
                db._basePath = DBinfo();
                db._connection = new SQLiteConnection();
                db._connection.ConnectionString = "Data Source=" + db._basePath + ";Version=3;" + "PRAGMA count_changes=OFF;" + "PRAGMA temp_store=MEMORY;" + "PRAGMA encoding = \"UTF-8\";";
                db._connection.Open();
                return db;
            }
            catch (Exception err)
            {
                Logger.WriteError(err);
                return null;
            }
        }


        /// <summary>
        /// Sets TRE_AUTOMAILER to false for the node's TREE row. addTest sets the same column to
        /// true after every insert, so the flag is true when a test was added after the last call
        /// to this method.
        /// </summary>
        public void clearMailerFlag(Model.Obiekty.itemNode node)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "UPDATE TREE SET `" + Model.Obiekty.itemNode.TREEFILED.TRE_AUTOMAILER.ToString() + "` = " + "@flag WHERE `" + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + "` = @treID ;";
                cmd.Parameters.Add("@flag", DbType.Boolean).Value = false;
                cmd.Parameters.Add("@treID", DbType.Int64).Value = node.getID;
                cmd.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                Logger.WriteError("DBM clearMailerFlag \n" + err.Message + "\n" + err.Source);
            }
        }

        /// <summary>
        /// Rewrites date, tester model, result and norm of the TESTS row whose ID is test.ID. The
        /// result is written into the SQL text as the integer of the enum, the other values go in
        /// as typed parameters. importer calls this when any value of a new test failed.
        /// </summary>
        public void updateTest(Model.Obiekty.Test test)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Update `TESTS` SET `" + Model.Obiekty.Test.TestField.TES_DATETIME.ToString() + "` = " + "@date ," + "`" + Model.Obiekty.Test.TestField.TES_METERUSED.ToString() + "` = " + "@tester , "+ "`" + Model.Obiekty.Test.TestField.TES_RESULT.ToString() + "` =" + ((int)test.Evaluate).ToString() + ", " + "`" + Model.Obiekty.Test.TestField.TES_NORM.ToString() + "` = " + "@norm " + " where `" + Model.Obiekty.Test.TestField.TESk_1_ID.ToString() + "` = " + test.ID;
                cmd.Parameters.Add("@date", DbType.DateTime).Value = test.Date;
                cmd.Parameters.Add("@tester", DbType.Int32).Value = (int)test.TesterModel;
                cmd.Parameters.Add("@norm", DbType.String).Value = test.Norm;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception err)
            {
                Logger.WriteError("DBM updateTest \n" + err.Message + "\n" + err.Source);
            }
        }

        /// <summary>
        /// Writes changed values of one value row identified by test.ID. BLOB rows only get a new
        /// file name and creation time; for every other type each key of test.Results is written to
        /// the column of the same name, so the keys must match the columns that prepareValueTable
        /// created.
        /// </summary>
        public void updateValue(Model.Obiekty.TestPrototype test)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                switch (test.TestType)
                {
                    case Settings.TestType.BLOB:
                        // BLOB rows store their file metadata in ValueBinary; the path column and
                        // the file on disk are left as they are.
                        cmd.CommandText = "Update `" + TableName(Settings.TestType.BLOB) + "` SET " + "`" + Model.Obiekty.ValueBinary.tableFields.VAL_CreationTime.ToString() + "` = " + "@date ," + "`" + Model.Obiekty.ValueBinary.tableFields.VAL_FileName.ToString() + "` = " + "@name" + " where `" + Model.Obiekty.ValueBinary.tableFields.VALk_1_ID.ToString() + "` =" + test.ID;
                        cmd.Parameters.Add("@name", DbType.String).Value = ((Model.Obiekty.ValueBinary)test).fileInfo.fileName;
                        cmd.Parameters.Add("@date", DbType.DateTime).Value = ((Model.Obiekty.ValueBinary)test).fileInfo.creationTime;
                        break;
                    default:
                        // Builds the SET list one key at a time. Example: Results {"R": "0.5"}
                        // gives "Update `ValueX` SET  `R` =@R,`VAL_EVALUATE` =@eval where
                        // `VALk_1_ID` =7" for a row with ID 7.
                        cmd.CommandText = "Update `" + TableName(test.TestType) + "` SET ";
                        foreach (string key in test.Results.Keys)
                        {
                            // Each key becomes both the column name and the parameter name, so a
                            // key must be a valid identifier.
                            cmd.CommandText += " `" + key + "` =@" + key + ",";
                            cmd.Parameters.AddWithValue("@" + key, test.Results[key]);
                        }
                        // The trailing comma left by the loop is followed by this last assignment,
                        // so no comma needs to be removed; with an empty Results only the
                        // evaluation is written.
                        cmd.CommandText += "`VAL_EVALUATE` =@eval";
                        cmd.Parameters.AddWithValue("@eval", (int)test.Evaluation);
                        // Every value table keys its rows on VALk_1_ID, as created by
                        // prepareValueTable and prepareValueBinary, so the binary enum name works
                        // as the key column for all types.
                        cmd.CommandText += " where `" + Model.Obiekty.ValueBinary.tableFields.VALk_1_ID.ToString() + "` =" + test.ID;
                        break;
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();

            }
            catch (Exception err)
            {
                Logger.WriteError("DBM updateValue \n" + err.Message + "\n" + err.Source);
            }
        }

        /// <summary>
        /// Finds the TESTS row that owns a value row by joining TESTS with the value table on
        /// TESk_1_ID = VAL_TESID and filtering to this value's ID. The first matching row is turned
        /// into a Test; null when there is no match or the query or a cast fails.
        /// </summary>
        public Model.Obiekty.Test getTestForValue(Model.Obiekty.TestPrototype test)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand() ;
                cmd.CommandText = "select TESTS.* ,ValueBinary.VALk_1_ID from  `TESTS`,`" + TableName(test.TestType) + "` where `TESk_1_ID` = `VAL_TESID` AND `VALk_1_ID` =" + test.ID + " ;";

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);

                DataTable dataTable = new DataTable();

                adapter.Fill(dataTable);

                // Only the first row is used; a value row has one VAL_TESID, so at most one test
                // matches.
                if (dataTable.Rows.Count > 0)
                {
                    Model.Obiekty.Test t = new Model.Obiekty.Test((long)dataTable.Rows[0][Model.Obiekty.Test.TestField.TESk_1_ID.ToString()], (long)dataTable.Rows[0][Model.Obiekty.Test.TestField.TES_TRE_ID.ToString()], (DateTime)dataTable.Rows[0][Model.Obiekty.Test.TestField.TES_DATETIME.ToString()], (string)dataTable.Rows[0][Model.Obiekty.Test.TestField.TES_USER.ToString()], (Settings.Evaluate)((int)dataTable.Rows[0][Model.Obiekty.Test.TestField.TES_RESULT.ToString()]));
                    dataTable.Dispose();
                    adapter.Dispose();
                    cmd.Dispose();
                    return t;

                }
                dataTable.Dispose();
                adapter.Dispose();
                cmd.Dispose();
                return null;

            }
            catch (Exception err)
            {
                Logger.WriteError("DBM getTestForValue \n" + err.Message + "\n" + err.Source);
                return null;
            }
        }

        /// <summary>
        /// Builds a readable path of the node's ancestors, root first, separated by " / ". It walks
        /// ParentID upwards with getNodeById; the node itself is not included, and the walk stops
        /// after a Customer node has been added or when a ParentID is 0 or below. Example: device
        /// under room "R" under customer "C" collects [R, C] and returns "C / R"; a node without a
        /// parent returns an empty string.
        /// </summary>
        public string GenerateNodePath(Model.Obiekty.itemNode node)
        {
            try
            {
                string full = string.Empty;
                List<string> parents = new List<string>();
                Model.Obiekty.itemNode current = node;
                // All ancestor lookups run inside one transaction, so this must not be called
                // while another transaction from OpenTransaction is still open.
                OpenTransaction();
                while (current.getParentID > 0 && current.type != Model.Obiekty.itemNode.NodeType.Customer)
                {
                    current = getNodeById(current.getParentID);
                    if(current != null)
                        parents.Add(current.Name);
                }
                CloseTransaction();
                // parents was filled child to root, so it is read backwards; the separator is
                // added after every name except the last one read.
                for (int i = parents.Count - 1; i >= 0; i--)
                {
                    full += parents[i];
                    if (i > 0)
                        full += " / ";
                }
                return full;
            }
            catch (Exception err)
            {
                Logger.WriteError("DBM GenerateNodePath \n" + err.Message + "\n" + err.Source);
                return null;
            }
        }

        /// <summary>
        /// Maps a test type to its value table: BLOB to ValueBinary and any other type to "Value"
        /// plus the enum name, for example IA gives ValueIA. prepareValueTable and
        /// prepareValueBinary use the same names.
        /// </summary>
        private string TableName(Settings.TestType type)
        {
            string Name = "";
            switch (type)
            {
                case Settings.TestType.BLOB:
                    Name = "ValueBinary";
                    break;
                default:
                    Name = "Value" + type.ToString() ;
                    break;
            }
            return Name;
        }

        /// <summary>
        /// Returns the date of the test that owns the value row, from the same TESTS and value
        /// table join as getTestForValue. ExecuteScalar yields the first column of the first row,
        /// which is TES_DATETIME; DateTime.MinValue when there is no match or on error.
        /// </summary>
        public DateTime getTestDate(Model.Obiekty.TestPrototype test)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "select `TES_DATETIME` ,`VALk_1_ID` from  `TESTS`,`" + TableName(test.TestType) + "` where `TESk_1_ID` = `VAL_TESID` AND `VALk_1_ID` =" + test.ID + " ;";

                object res = cmd.ExecuteScalar();

                if (res != null)
                    return (DateTime)res;
                return DateTime.MinValue;

            }
            catch (Exception err)
            {
                Logger.WriteError("DBM getTestDate \n" + err.Message + "\n" + err.Source);
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Lists tests dated within whole days from 'from' to 'to', optionally limited to some
        /// evaluation results. Returns null after logging on any error.
        /// </summary>
        public List<Model.Obiekty.Test> SearchForTests(DateTime from, DateTime to, List<Settings.Evaluate> eval)
        {
            try
            {


                // Widens the range to whole days: a 'from' at 15:30 becomes midnight of that day
                // and 'to' becomes 23:59:59 of its day, so BETWEEN includes every test on both end
                // days.
                from = from.Date;
                to = to.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

                List<Model.Obiekty.Test> res = new List<Model.Obiekty.Test>();

                SQLiteCommand cmd = _connection.CreateCommand();
                string evaluate = string.Empty;
                // A null list means no result filter. Otherwise the clause is built as "AND
                // (`TES_RESULT` = a OR `TES_RESULT` =b OR `TES_RESULT` =" and the last "OR
                // `TES_RESULT` =" is cut off, leaving "AND (`TES_RESULT` = a OR `TES_RESULT` =b )
                // ". An empty list leaves no "OR" to find, so Remove gets -1, throws, and the
                // method returns null.
                if (eval != null)
                {
                    evaluate += "AND (`TES_RESULT` = ";
                    foreach (Settings.Evaluate e in eval)
                    {
                        evaluate += ((int)e).ToString() + " OR `TES_RESULT` =";
                    }
                    evaluate = evaluate.Remove(evaluate.LastIndexOf("OR `TES_RESULT` ="));
                    evaluate += ") ";
                }
                cmd.CommandText = "Select * from `TESTS` WHERE `TES_DATETIME` BETWEEN @from and @to " + evaluate;
                cmd.Parameters.AddWithValue("@from", from);
                // The DbType is set after AddWithValue so the dates are sent as DateTime values
                // that BETWEEN compares with TES_DATETIME.
                cmd.Parameters["@from"].DbType = DbType.DateTime;
                cmd.Parameters.AddWithValue("@to", to);
                cmd.Parameters["@to"].DbType = DbType.DateTime;

                DataTable dt = new DataTable();



                SQLiteDataAdapter dap = new SQLiteDataAdapter(cmd);
                dap.Fill(dt);



                // Each row becomes a Test through direct casts, so the key, node ID, date, user
                // and result columns must hold non-null values of those types or the whole call
                // returns null.
                for (int t = 0; t < dt.Rows.Count; t++)
                {
                    Model.Obiekty.Test tnext = new Model.Obiekty.Test((long)dt.Rows[t][Model.Obiekty.Test.TestField.TESk_1_ID.ToString()], (long)dt.Rows[t][Model.Obiekty.Test.TestField.TES_TRE_ID.ToString()], (DateTime)dt.Rows[t][Model.Obiekty.Test.TestField.TES_DATETIME.ToString()], (string)dt.Rows[t][Model.Obiekty.Test.TestField.TES_USER.ToString()], (Settings.Evaluate)((int)dt.Rows[t][Model.Obiekty.Test.TestField.TES_RESULT.ToString()]));

                    // TES_NORM and TES_METERUSED were added by migrations, so older rows can hold
                    // DBNull; those rows keep the Test's own defaults for norm and tester model.
                    if(dt.Rows[t]["TES_NORM"] != null && !(dt.Rows[t]["TES_NORM"] is DBNull))
                        tnext.Norm = dt.Rows[t]["TES_NORM"].ToString();

                    if (dt.Rows[t]["TES_METERUSED"] != null && !(dt.Rows[t]["TES_METERUSED"] is DBNull))
                        tnext.TesterModel = (Settings.TesterModel)((int)dt.Rows[t]["TES_METERUSED"]);

                    res.Add(tnext);
                }
                dt.Dispose();
                dap.Dispose();
                cmd.Dispose();
                return res;
            }
            catch (Exception er)
            {
                Logger.WriteError(er);
                return null;
            }
        }

        /// <summary>
        /// Runs one of four searches picked in this order: an exact short-name lookup, an in-memory
        /// due-date filter over all devices, a SQL query built from the filters, or the full node
        /// list for a search by contact persons alone. Returns null when no branch applies or on
        /// any error, including a null settings object, which fails at the second check.
        /// </summary>
        public List<Model.Obiekty.itemNode> search(Model.Pomocnicze.SearchSettings settings)
        {
            try
            {
                // Direct search matches TRE_ShortName exactly, unlike the LIKE match the SQL
                // branch uses for the same filter.
                if (settings != null && settings.UseDirectSearch && settings.ContainsFilter(Model.Pomocnicze.SearchSettings.searchOption.byID))
                {
                    SQLiteCommand cmd = _connection.CreateCommand();

                    cmd.CommandText = "Select `" + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + "` from `TREE` where `" + Model.Obiekty.itemNode.TREEFILED.TRE_ShortName.ToString() + "` = @shortName";
                    cmd.Parameters.AddWithValue("@shortName", settings.getTextValue(Model.Pomocnicze.SearchSettings.searchOption.byID));

                    object res = cmd.ExecuteScalar();


                    List<Model.Obiekty.itemNode> nodes = new List<Model.Obiekty.itemNode>();
                    // The same command is run again through an adapter to fetch every matching ID;
                    // each ID is loaded with getNodeById, and IDs that fail to load are left out.
                    // No match returns null, not an empty list.
                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                    DataTable d = new DataTable();
                    adapter.Fill(d);
                    if (d.Rows.Count > 0)
                    {

                        foreach (DataRow r in d.Rows)
                        {
                            Model.Obiekty.itemNode it = getNodeById((long)r[0]);
                            if (it != null)
                            {
                                nodes.Add(it);
                            }
                        }
                        return nodes;
                    }
                    return null;
                }



                // True when the only filters are Expired and Upcoming together, Expired alone or
                // Upcoming alone. These are answered by date arithmetic over the whole tree
                // instead of SQL.
                if ((settings.ContainsFilter(Model.Pomocnicze.SearchSettings.searchOption.Expired) && settings.ContainsFilter(Model.Pomocnicze.SearchSettings.searchOption.Upcoming) && settings.filtersCount == 2) || (settings.ContainsFilter(Model.Pomocnicze.SearchSettings.searchOption.Expired) && settings.filtersCount == 1 || (settings.ContainsFilter(Model.Pomocnicze.SearchSettings.searchOption.Upcoming) && settings.filtersCount == 1)))
                {
                    // Iterates backwards so RemoveAt does not shift nodes still to be visited.
                    // Non-device nodes are always dropped.
                    List<Model.Obiekty.itemNode> nodes = getAllNodes();
                    object testDateOffset = null;
                    int nNodes = nodes.Count;
                    bool Remove = false;
                    for (int i = nNodes - 1; i >= 0; i--)
                    {
                        Remove = false;
                        Model.Obiekty.itemNode item = nodes[i];

                        if (item.type != Model.Obiekty.itemNode.NodeType.Device)
                        {
                            nodes.RemoveAt(i);
                            continue;
                        }

                        // The Upcoming value is a number of days. A device with no tests
                        // (getLastTestDate returns MaxValue) is removed.
                        testDateOffset = settings.getValue(Model.Pomocnicze.SearchSettings.searchOption.Upcoming);
                        if (testDateOffset != null)
                        {
                            DateTime lastDate = getLastTestDate(item);
                            if (lastDate == DateTime.MaxValue)
                            {
                                Remove = true;
                            }


                            if (!Remove)
                            {
                                item.LastTest = lastDate;
                                
                                // Due date = last test plus GetTestsOffset months. A device is
                                // kept when today - offset <= due - offset <= now, which means the
                                // due date lies between today and offset days ahead. Example with
                                // offset 30: due in 10 days gives a check date 20 days ago, not
                                // before the 30-day minimum, so it is kept; due in 40 days gives a
                                // check date 10 days ahead, past now, so it is removed.
                                int months = item.GetTestsOffset();
                                lastDate = lastDate.AddMonths(months);
                                // The value is parsed as an integer, so a non-numeric value throws
                                // and the whole search returns null.
                                int offset = (testDateOffset != null ? int.Parse(testDateOffset.ToString()) : 0);
                                DateTime dateToBeChecked = (lastDate.Subtract(new TimeSpan(offset, 0, 0, 0))).Date;
                                DateTime minDate = DateTime.Now.Date.AddDays(-1 * offset);

                                if (minDate <= dateToBeChecked && dateToBeChecked <= DateTime.Now)
                                {
                                    Remove = false;
                                }
                                else
                                {
                                    Remove = true;
                                }
                            }
                        }

                        // Expired keeps devices whose due date (last test plus GetTestsOffset
                        // months) is today or earlier. This date test only runs while Remove is
                        // still false, so a node already marked by the Upcoming block stays
                        // marked.
                        testDateOffset = settings.getValue(Model.Pomocnicze.SearchSettings.searchOption.Expired);
                        if (testDateOffset != null)
                        {
                            DateTime lastDate = getLastTestDate(item);
                            if (lastDate == DateTime.MaxValue)
                            {
                                Remove = true;
                            }


                            if (!Remove)
                            {
                                item.LastTest = lastDate;
                                int months = item.GetTestsOffset();
                                lastDate = lastDate.AddMonths(months);
                                if (DateTime.Now.Date >= lastDate.Date)
                                {
                                    Remove = false;
                                }
                                else if (!Remove && (settings.getValue(Model.Pomocnicze.SearchSettings.searchOption.Upcoming)) == null)
                                {
                                    Remove = true;
                                }
                            }
                        }
                        if (Remove)
                        {
                            nodes.RemoveAt(i);
                            Remove = false;
                        }
                    }
                    return nodes;
                }




                // SQL branch: runs when there is any filter other than byContactPersons alone.
                // Every condition below is joined with " AND " only when cmd.Parameters already
                // holds something, so the parameter count is what tells whether a condition was
                // written before.
                if ((settings.filtersCount > 0 && !settings.ContainsFilter(Model.Pomocnicze.SearchSettings.searchOption.byContactPersons)) || (settings.ContainsFilter(Model.Pomocnicze.SearchSettings.searchOption.byContactPersons) && settings.filtersCount > 1))
                {
                    SQLiteCommand cmd = _connection.CreateCommand();

                    cmd.CommandText = "Select DISTINCT * from `TREE`";
                    object filter = null;
                    object testDateOffset = null;
                    filter = settings.getDateValues(Model.Pomocnicze.SearchSettings.searchOption.byTestDate);

                    // A test date range joins TESTS on the node ID, so a node appears once per
                    // test in the range; the duplicates are removed later through the ids list.
                    // Without this filter the text continues with " where ".
                    if (filter != null)
                    {
                        cmd.CommandText += " JOIN `TESTS` ON `" + Model.Obiekty.Test.TestField.TES_TRE_ID.ToString() + "` = `" + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + "` AND `" + Model.Obiekty.Test.TestField.TES_DATETIME.ToString() + "` BETWEEN @testFrom AND @testTo ORDER BY `" + Model.Obiekty.Test.TestField.TES_DATETIME.ToString() + "` DESC ";
                        cmd.Parameters.Add("@testFrom", DbType.DateTime).Value = ((DateTime[])filter)[0];
                        cmd.Parameters.Add("@testTo", DbType.DateTime).Value = ((DateTime[])filter)[1];
                    }
                    else
                        cmd.CommandText += " where ";

                    filter = settings.getDateValues(Model.Pomocnicze.SearchSettings.searchOption.byAddDate);
                    if (filter != null)
                    {
                        if (cmd.Parameters.Count > 0)
                            cmd.CommandText += " AND ";

                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_ADD_Date.ToString() + "`  BETWEEN @dateFrom AND @dateTo ";
                        cmd.Parameters.Add("@dateFrom", DbType.DateTime).Value = ((DateTime[])filter)[0];
                        cmd.Parameters.Add("@dateTo", DbType.DateTime).Value = ((DateTime[])filter)[1];
                    }

                    // Here the short name is a substring match, e.g. "12" finds "A12B", unlike the
                    // exact match of the direct search.
                    filter = settings.getTextValue(Model.Pomocnicze.SearchSettings.searchOption.byID);
                    if (filter != null)
                    {
                        if (cmd.Parameters.Count > 0)
                            cmd.CommandText += " AND ";

                        cmd.CommandText += " `" + Model.Obiekty.itemNode.TREEFILED.TRE_ShortName.ToString() + "` like @shortName ";
                        cmd.Parameters.Add("@shortName", DbType.String).Value = "%" + filter.ToString() + "%";
                    }

                    filter = settings.getTextValue(Model.Pomocnicze.SearchSettings.searchOption.byType);
                    if (filter != null)
                    {
                        if (cmd.Parameters.Count > 0)
                            cmd.CommandText += " AND ";

                        cmd.CommandText += " `" + Model.Obiekty.itemNode.TREEFILED.TRE_ElementType.ToString() + "` = @elType ";
                        cmd.Parameters.Add("@elType", DbType.String).Value = filter.ToString();
                    }

                    filter = settings.getTextValue(Model.Pomocnicze.SearchSettings.searchOption.byName);
                    if (filter != null)
                    {
                        if (cmd.Parameters.Count > 0)
                            cmd.CommandText += " AND ";

                        cmd.CommandText += " `" + Model.Obiekty.itemNode.TREEFILED.TRE_Name.ToString() + "` like @Name ";
                        cmd.Parameters.Add("@Name", DbType.String).Value = "%" + filter.ToString() + "%";
                    }

                    // A serial number filter searches TRE_Value3 and limits results to rows whose
                    // element type is Device.
                    filter = settings.getTextValue(Model.Pomocnicze.SearchSettings.searchOption.bySn);
                    if (filter != null)
                    {
                        if (cmd.Parameters.Count > 0)
                            cmd.CommandText += " AND ";

                        cmd.CommandText += " `" + Model.Obiekty.itemNode.TREEFILED.TRE_Value3.ToString() + "` like @SN " +
                                           " AND `" + Model.Obiekty.itemNode.TREEFILED.TRE_ElementType.ToString() + "`=" +
                                           ((int)Model.Obiekty.itemNode.NodeType.Device) + " ";
                        cmd.Parameters.Add("@SN", DbType.String).Value = "%" + filter.ToString() + "%";
                    }

                    // The phrase is matched as a substring against Name, ShortName and Value1 to
                    // Value15. Each column has its own parameter, all 17 holding the same
                    // "%phrase%" text.
                    filter = settings.getTextValue(Model.Pomocnicze.SearchSettings.searchOption.byPhrase);
                    if (filter != null)
                    {
                        if (cmd.Parameters.Count > 0)
                            cmd.CommandText += " AND ";

                        cmd.CommandText += " (`" + Model.Obiekty.itemNode.TREEFILED.TRE_Name.ToString() + "` like @Phrase OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_ShortName.ToString() + "` like @Phrase2 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value1.ToString() + "` like @Phrase3 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value2.ToString() + "` like @Phrase4 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value3.ToString() + "` like @Phrase5 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value4.ToString() + "` like @Phrase6 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value5.ToString() + "` like @Phrase7 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value6.ToString() + "` like @Phrase8 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value7.ToString() + "` like @Phrase9 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value8.ToString() + "` like @Phrase10 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value9.ToString() + "` like @Phrase11 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value10.ToString() + "` like @Phrase12 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value11.ToString() + "` like @Phrase13 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value12.ToString() + "` like @Phrase14 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value13.ToString() + "` like @Phrase15 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value14.ToString() + "` like @Phrase16 OR ";
                        cmd.CommandText += "`" + Model.Obiekty.itemNode.TREEFILED.TRE_Value15.ToString() + "` like @Phrase17) ";
                        cmd.Parameters.Add("@Phrase", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase2", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase3", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase4", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase5", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase6", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase7", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase8", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase9", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase10", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase11", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase12", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase13", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase14", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase15", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase16", DbType.String).Value = "%" + filter.ToString() + "%";
                        cmd.Parameters.Add("@Phrase17", DbType.String).Value = "%" + filter.ToString() + "%";
                    }

                    // State values are OR'd inside parentheses and the last "OR" is cut off.
                    // Example [1, 3] gives " ( `TRE_State` =1 OR  `TRE_State` =3 ) ". The filter
                    // object must be a List<int>, and this clause adds no parameter.
                    filter = settings.getStateValues();
                    if (filter != null)
                    {
                        if (cmd.Parameters.Count > 0)
                            cmd.CommandText += " AND ";

                        cmd.CommandText += " (";
                        foreach (int e in filter as List<int>)
                        {
                            cmd.CommandText += " `" + Model.Obiekty.itemNode.TREEFILED.TRE_State.ToString() + "` =" + e.ToString() + " OR ";
                        }
                        cmd.CommandText = cmd.CommandText.Remove(cmd.CommandText.LastIndexOf("OR"), 2);
                        cmd.CommandText += ") ";
                    }


                    // With Expired also set, another TESTS join ranged by @testFrom and @testTo,
                    // newest first, is appended, and the Expired value is read as a two-element
                    // DateTime array.
                    testDateOffset = settings.getValue(Model.Pomocnicze.SearchSettings.searchOption.Expired);
                    if (testDateOffset != null)
                    {

                        cmd.CommandText += " JOIN `TESTS` ON `" + Model.Obiekty.Test.TestField.TES_TRE_ID.ToString() + "` = `" + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + "` AND `" + Model.Obiekty.Test.TestField.TES_DATETIME.ToString() + "` BETWEEN @testFrom AND @testTo ORDER BY `" + Model.Obiekty.Test.TestField.TES_DATETIME.ToString() + "` DESC Limit 1;";
                        cmd.Parameters.Add("@testFrom", DbType.DateTime).Value = ((DateTime[])testDateOffset)[0];
                        cmd.Parameters.Add("@testTo", DbType.DateTime).Value = ((DateTime[])testDateOffset)[1];
                    }

                    List<Model.Obiekty.itemNode> nodes = new List<Model.Obiekty.itemNode>();
                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                    DataTable d = new DataTable();
                    adapter.Fill(d);

                    List<long> ids = new List<long>();

                    // A TREE row can appear once per joined test, so ids keeps the first row of
                    // each node and skips the rest. Each kept node gets its last test date and
                    // this object as its data source.
                    foreach (DataRow r in d.Rows)
                    {
                        Model.Obiekty.itemNode it = new Model.Obiekty.itemNode(r);

                        if (ids.Contains(it.getID))
                        {
                            continue;
                        }
                        ids.Add(it.getID);
                        bool add = true;

                        it.LastTest = getLastTestDate(it);
                        it.setDataSource(this);


                        // In this branch Upcoming keeps a node when its due date lies from offset
                        // days before now up to today. Example with offset 7: due 3 days ago is
                        // kept, due tomorrow is dropped.
                        testDateOffset = settings.getValue(Model.Pomocnicze.SearchSettings.searchOption.Upcoming);
                        if (testDateOffset != null)
                        {
                            DateTime lastDate = getLastTestDate(it);
                            int tOffset = it.GetTestsOffset();
                            lastDate = lastDate.AddMonths(tOffset);
                            int offset = (testDateOffset != null ? int.Parse(testDateOffset.ToString()) : 0);
                            if (lastDate.Date >= (DateTime.Now.Subtract(new TimeSpan(offset, 0, 0, 0))).Date
                               && lastDate.Date <= DateTime.Now.Date)
                            {
                                add = true;
                            }
                            else
                                add = false;
                        }

                        // When both filters are present, the Expired test runs last and its answer
                        // replaces the Upcoming one, because each block sets add outright.
                        testDateOffset = settings.getValue(Model.Pomocnicze.SearchSettings.searchOption.Expired);

                        if (testDateOffset != null)
                        {
                            DateTime lastDate = getLastTestDate(it);
                            int months = it.GetTestsOffset();
                            lastDate = lastDate.AddMonths(months);
                            if (DateTime.Now.Date >= lastDate.Date)
                            {
                                add = true;
                            }
                            else
                                add = false;
                        }


                        if (add)
                            nodes.Add(it);
                    }
                    ids.Clear();
                    ids = null;
                    cmd.Dispose();
                    adapter.Dispose();
                    d.Dispose();

                    return nodes;
                }

                // byContactPersons alone returns the whole tree; the contact person filtering
                // itself is not done here.
                if (settings.ContainsFilter(Model.Pomocnicze.SearchSettings.searchOption.byContactPersons))
                {
                    return getAllNodes();
                }

                // No filters at all returns null, not an empty list.
                return null;
            }
            catch (Exception ex)
            {
                Logger.WriteError("DBM Error, search fail\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }

        /// <summary>
        /// Creates ValueBinary if it does not exist and does nothing when it does. Unlike most
        /// methods this rethrows after logging, so addValueBinary's own handler sees the failure.
        /// </summary>
        public void prepareValueBinary()
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' and name = 'ValueBinary';";

                object res = cmd.ExecuteScalar();
                if (res != null)
                {
                    cmd.Dispose();
                    return;
                }



                // The bytes live in a file whose path is stored in VAL_PATH; the table holds only
                // that path and the file's metadata.
                cmd.CommandText = "CREATE TABLE `ValueBinary` (`VALk_1_ID` INTEGER PRIMARY KEY, `VAL_TESID` INTEGER, `VAL_PATH` TEXT, `VAL_FileName` TEXT, `VAL_CreationTime` DATETIME,`VAL_FileExt` TEXT);";
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("DatabaseManagment IDATASOURCE!\nprepareValueBinary\n" + ex.Message + "\n" + ex.Source);
                throw ex;
            }
        }


        /// <summary>
        /// Creates the value table for a test type if missing. Column names come by reflection from
        /// the public static fields of the nested TableField type of the type named here; each
        /// becomes a TEXT column, followed by VAL_EVALUATE, TXT and VAL_TESID. Failures are logged
        /// and rethrown.
        /// </summary>
        public void prepareValueTable(Settings.TestType type)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' and name = 'Value" + type.ToString() + "';";

                object res = cmd.ExecuteScalar();
                if (res != null)
                {
                    cmd.Dispose();
                    return;
                }



                // The "+" joins a nested type name to its outer type in reflection names.
                // Type.GetType with a name that has no assembly part searches only the calling
                // assembly and the core library and returns null if not found, which makes
                // GetFields throw.
                Type t = Type.GetType("ETCXmlParser.TestsStructure.Value" + type.ToString() + "+TableField");
                System.Reflection.FieldInfo[] flds = t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

                // VALk_1_ID is the integer primary key, so SQLite assigns it on insert and every
                // value table can be read and deleted by it.
                cmd.CommandText = "CREATE TABLE '" + "Value" + type.ToString() + "' (`VALk_1_ID` INTEGER PRIMARY KEY,";

                foreach (System.Reflection.FieldInfo s in flds)
                {
                    cmd.CommandText += "`" + s.Name.ToString() + "` TEXT,";
                }
                cmd.CommandText += "`VAL_EVALUATE` INT,";


                cmd.CommandText += "`TXT` TEXT,";
                cmd.CommandText += "`VAL_TESID` INTEGER);";





                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("DatabaseManagment IDATASOURCE!\n" + type.ToString() + "\n" + ex.Message + "\n" + ex.Source);
                throw ex;
            }
        }

        /// <summary>
        /// Saves a binary result as a file under the settings Files folder and inserts a
        /// ValueBinary row pointing at it for test testID. Errors are logged and not rethrown.
        /// </summary>
        public void addValueBinary(Model.Pomocnicze.FileSettings file, long testID)
        {
            try
            {
                prepareValueBinary();
                byte[] blob = file.blob;
                string path = String.Empty;
                // Tries candidate names built from the file name, a counter and a five-character
                // random suffix until no file of that name exists.
                int i = 1;
                 do
                 {
                     path = (ProgramData.SettingsDirectory + "Files\\" + file.fileName + i.ToString()).Replace((i-1).ToString(),i.ToString()) + Model.Pomocnicze.StringOperations.RandomString(5);
                     i++;
                 }
                 while (File.Exists(path));
                

                 // The file is written before the row is inserted, so a failing insert is logged
                 // while the written file stays on disk.
                 File.WriteAllBytes(path, blob);
                 ApplicationDataAndAccesInSystem.SetFileAttributes(path);
                SQLiteCommand cmd = _connection.CreateCommand();

                // @blob carries the file path, not the bytes, matching the VAL_PATH column.
                cmd.CommandText = "INSERT INTO `ValueBinary` (`VAL_TESID`,`VAL_PATH`, `VAL_FileName`,`VAL_CreationTime`,`VAL_FileExt`)VALUES (@tesID,@blob,@fileName,@date,@EXT);";


                cmd.Parameters.Add("@tesID", DbType.Int64).Value = testID;
                cmd.Parameters.Add("@blob", DbType.String).Value = path;
                cmd.Parameters.Add("@fileName", DbType.String).Value = file.fileName;
                cmd.Parameters.Add("@date", DbType.DateTime).Value = file.creationTime;
                cmd.Parameters.Add("@EXT", DbType.String).Value = file.fileType;
                cmd.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                Logger.WriteError("DatabaseManagment IDATASOURCE!\naddValueBinary\n" + err.Message + "\n" + err.Source);
            }
        }
        public void addValue(Model.Obiekty.TestPrototype test)
        {
            try
            {
                // A failure in prepareValueTable is rethrown there and caught below, so that value
                // is logged and skipped.
                prepareValueTable(test.TestType);   //zawsze sprawdza czy tablica wynikowa istnieje, jezeli nie globalny blad
                SQLiteCommand cmd = _connection.CreateCommand();



                switch (test.TestType)
                {
                    default:
                        cmd.CommandText = "INSERT INTO `Value" + test.TestType.ToString() + "`(";
                        // Column list and values list are built by two loops over the same Results
                        // keys, so names and placeholders stay in the same order.
                        foreach (string key in test.Results.Keys)
                        {
                            cmd.CommandText += "`" + key + "`,";
                        }
                        cmd.CommandText += "`VAL_TESID`,";
                        cmd.CommandText += "`VAL_EVALUATE`,";
                        cmd.CommandText += "`TXT`";
                        cmd.CommandText += ") Values (";
                        foreach (string key in test.Results.Keys)
                        {
                            cmd.CommandText += "@" + key + ",";
                            // Every result is bound as a string, matching the TEXT columns that
                            // prepareValueTable creates.
                            cmd.Parameters.Add("@" + key, DbType.String).Value = test.Results[key];
                        }
                        // TESTID is written into the SQL text as a number, so it must already be
                        // set, as importer does after addTest.
                        cmd.CommandText += test.TESTID;
                        cmd.CommandText += " , @VAL_EVAL";
                        cmd.CommandText += " , @TXT";
                        cmd.CommandText += ");";
                        cmd.Parameters.Add("@VAL_EVAL", DbType.Int32).Value = (int)test.Evaluation;
     
                        // A null or empty display text is stored as an empty string.
                        cmd.Parameters.Add("@TXT", DbType.String).Value = string.IsNullOrEmpty(test.DisplayText) ? string.Empty : test.DisplayText;
                        break;
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("DatabaseManagment IDATASOURCE!\naddValue\n" + test.TestType.ToString() + "\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Newest TES_DATETIME among the node's tests. DateTime.MaxValue means no test or an error;
        /// the search code treats that value as a device that was never tested.
        /// </summary>
        public DateTime getLastTestDate(Model.Obiekty.itemNode node)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select `" + Model.Obiekty.Test.TestField.TES_DATETIME.ToString() + "` from `TESTS` where `" + Model.Obiekty.Test.TestField.TES_TRE_ID.ToString() + "` = @usrID ORDER BY `" + Model.Obiekty.Test.TestField.TES_DATETIME.ToString() + "` DESC Limit 1;";
                cmd.Parameters.Add("@usrID", DbType.Int64).Value = node.getID;
                object res = cmd.ExecuteScalar();
                if (res != null)
                    return (DateTime)res;
                return DateTime.MaxValue;
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM getLastTestDate \n" + er.Message + "\n" + er.Source);
                return DateTime.MaxValue;
            }
        }
        /// <summary>
        /// Inserts a TESTS row, copies the new row ID into the test, then sets the node's
        /// automailer flag to true. Errors are logged and not rethrown, so on failure the test
        /// keeps its old ID.
        /// </summary>
        public void addTest(Model.Obiekty.Test test)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "INSERT INTO `TESTS` " +
                                  "(`" + Model.Obiekty.Test.TestField.TES_DATETIME.ToString() + "`," +
                                  "`" + Model.Obiekty.Test.TestField.TES_RESULT.ToString() + "`," +
                                  "`" + Model.Obiekty.Test.TestField.TES_USER.ToString() + "`," +
                                  "`" + Model.Obiekty.Test.TestField.TES_TRE_ID.ToString() + "`," +
                                  "`" + Model.Obiekty.Test.TestField.TES_NORM.ToString() + "`," +
                                  "`TES_METERSN`," +
                                  "`TES_METERSoftware`," +
                                  "`TES_METER`," +
                                  "`TES_Inspector`," +
                                  "`" + Model.Obiekty.Test.TestField.TES_METERUSED.ToString() + "`)" +
                                  "VALUES (@date , @eval , @usr , @treID ,@Norm,@MSN,@MSOFT,@MMETER,@INSP,@METER);";


                // A date whose day equals that of DateTime.MinValue or MaxValue is treated as
                // unset and replaced by the current time.
                if (test.Date.Date != DateTime.MinValue.Date && test.Date.Date != DateTime.MaxValue.Date)
                    cmd.Parameters.Add("@date", DbType.DateTime).Value = test.Date;
                else
                    cmd.Parameters.Add("@date", DbType.DateTime).Value = DateTime.Now;
                cmd.Parameters.Add("@eval", DbType.Int32).Value = (int)test.Evaluate;
                cmd.Parameters.Add("@usr", DbType.String).Value = test.USER;
                cmd.Parameters.Add("@treID", DbType.Int64).Value = test.treID;

                cmd.Parameters.Add("@Norm", DbType.String).Value = test.Norm;
                // Missing tester data is stored as empty strings, and a missing inspector or one
                // with ID 0 or below as -1.
                cmd.Parameters.Add("@MSN", DbType.String).Value = (test.Tester != null && test.Tester.SerialNumber != null ? test.Tester.SerialNumber : string.Empty);
                cmd.Parameters.Add("@MSOFT", DbType.String).Value = (test.Tester != null && test.Tester.SoftwareVersion != null ? test.Tester.SoftwareVersion : string.Empty);
                cmd.Parameters.Add("@MMETER", DbType.String).Value = (test.Tester != null ? test.Tester.Model.ToString() : string.Empty);
                cmd.Parameters.Add("@INSP", DbType.Int64).Value = (test.Inspector != null && test.Inspector.ID > 0 ? test.Inspector.ID : -1);
                cmd.Parameters.Add("@METER", DbType.Int64).Value = (int)test.TesterModel;

                cmd.ExecuteNonQuery();

                // Clears the insert parameters before the command is reused for other statements.
                cmd.Parameters.Clear();

                // last_insert_rowid is per connection, so it must be read on this connection
                // before any other insert runs on it.
                cmd.CommandText = "SELECT last_insert_rowid();";

                object res = cmd.ExecuteScalar();
                if (res != null)
                    test.setID((long)res);


                // Sets TRE_AUTOMAILER to true for the node that got the test; clearMailerFlag sets
                // it back to false.
                cmd.Parameters.Clear();
                cmd.CommandText = "UPDATE TREE SET `" + Model.Obiekty.itemNode.TREEFILED.TRE_AUTOMAILER.ToString() + "` = " + "@flag WHERE `" + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + "` = @treID ;";
                cmd.Parameters.Add("@flag", DbType.Boolean).Value = true;
                cmd.Parameters.Add("@treID", DbType.Int64).Value = test.treID;
                cmd.ExecuteNonQuery();

                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("DatabaseManagment IDATASOURCE!\nAdd test\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Reads every test through Test.objectFromRow. SQLite table names are case-insensitive, so
        /// `Tests` and `TESTS` name the same table.
        /// </summary>
        public List<Model.Obiekty.Test> getAllTests()
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select * From `Tests`;";
                SQLiteDataAdapter data = new SQLiteDataAdapter(cmd);
                DataTable dt = new DataTable();
                data.Fill(dt);
                List<Model.Obiekty.Test> list = new List<Model.Obiekty.Test>();
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(Model.Obiekty.Test.objectFromRow(row));
                }

                return list;
            }
            catch (Exception err)
            {
                Logger.WriteError("DatabaseManagment IDATASOURCE!\nFailed to get allTests\n" + err.Message + "\n" + err.Source);
                return null;
            }
        }

        /// <summary>
        /// All tests of one node, in the order SQLite returns them. On error the log names the node
        /// ID, or "NULL NODE!" when the node itself was null, and null is returned.
        /// </summary>
        public List<Model.Obiekty.Test> getTestForNode(Model.Obiekty.itemNode node)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select * From `Tests` where `" + Model.Obiekty.Test.TestField.TES_TRE_ID.ToString() + "` = @treid ;";
                cmd.Parameters.Add("@treid", DbType.Int64).Value = node.getID;
                SQLiteDataAdapter data = new SQLiteDataAdapter(cmd);
                DataTable dt = new DataTable();
                data.Fill(dt);
                List<Model.Obiekty.Test> list = new List<Model.Obiekty.Test>();
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(Model.Obiekty.Test.objectFromRow(row));
                }

                return list;
            }
            catch (Exception err)
            {
                string nodeID = string.Empty;
                if (node != null)
                    nodeID = node.getID.ToString();
                else
                    nodeID = "NULL NODE!";
                Logger.WriteError("DatabaseManagment IDATASOURCE!\nFailed to get Tests for node: ID:" + nodeID + "\n" + err.Message + "\n" + err.Source);
                return null;
            }
        }
        /// <summary>
        /// The newest test of a node by TES_DATETIME, or null when it has none or on error.
        /// </summary>
        public Model.Obiekty.Test getLastTestForNode(Model.Obiekty.itemNode node)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select * From `Tests` where `" + Model.Obiekty.Test.TestField.TES_TRE_ID.ToString() + "` = " + node.getID.ToString() + " ORDER BY `" + Model.Obiekty.Test.TestField.TES_DATETIME.ToString() + "` DESC Limit 1;";
                SQLiteDataAdapter data = new SQLiteDataAdapter(cmd);
                DataTable dt = new DataTable();
                data.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    return Model.Obiekty.Test.objectFromRow(dt.Rows[0]);
                }

                return null;
            }
            catch (Exception err)
            {
                string nodeID = string.Empty;
                if (node != null)
                    nodeID = node.getID.ToString();
                else
                    nodeID = "NULL NODE!";
                Logger.WriteError("DatabaseManagment IDATASOURCE!\ngetLastTestForNode for node: ID:" + nodeID + "\n" + err.Message + "\n" + err.Source);
                return null;
            }
        }

        /// <summary>
        /// Tests of one node made with the given tester model, with dates between from and to;
        /// BETWEEN includes both ends. The model is written into the SQL as its enum integer.
        /// </summary>
        public List<Model.Obiekty.Test> getTestForNode(Model.Obiekty.itemNode node, DateTime from, DateTime to, Settings.TesterModel model)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select * From `Tests` where `" + Model.Obiekty.Test.TestField.TES_TRE_ID.ToString() + "` = @treid AND `" + Model.Obiekty.Test.TestField.TES_METERUSED.ToString() + "` = " + ((int)model).ToString() + " AND `" + Model.Obiekty.Test.TestField.TES_DATETIME.ToString() + "` BETWEEN @from AND @to ;";
                cmd.Parameters.Add("@treid", DbType.Int64).Value = node.getID;
                cmd.Parameters.Add("@from", DbType.DateTime).Value = from;
                cmd.Parameters.Add("@to", DbType.DateTime).Value = to;
                SQLiteDataAdapter data = new SQLiteDataAdapter(cmd);
                DataTable dt = new DataTable();
                data.Fill(dt);
                List<Model.Obiekty.Test> list = new List<Model.Obiekty.Test>();
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(Model.Obiekty.Test.objectFromRow(row));
                }

                return list;
            }
            catch (Exception err)
            {
                Logger.WriteError("DatabaseManagment IDATASOURCE!\nFailed to get Tests for node: ID:" + node.getID + "\n" + err.Message + "\n" + err.Source);
                return null;
            }
        }

        /// <summary>
        /// Same as the overload above without the tester model condition.
        /// </summary>
        public List<Model.Obiekty.Test> getTestForNode(Model.Obiekty.itemNode node, DateTime from, DateTime to)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select * From `Tests` where `" + Model.Obiekty.Test.TestField.TES_TRE_ID.ToString() + "` = @treid AND `" + Model.Obiekty.Test.TestField.TES_DATETIME.ToString() + "` BETWEEN @from AND @to ;";
                cmd.Parameters.Add("@treid", DbType.Int64).Value = node.getID;
                cmd.Parameters.Add("@from", DbType.DateTime).Value = from;
                cmd.Parameters.Add("@to", DbType.DateTime).Value = to;
                SQLiteDataAdapter data = new SQLiteDataAdapter(cmd);
                DataTable dt = new DataTable();
                data.Fill(dt);
                List<Model.Obiekty.Test> list = new List<Model.Obiekty.Test>();
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(Model.Obiekty.Test.objectFromRow(row));
                }

                return list;
            }
            catch (Exception err)
            {
                Logger.WriteError("DatabaseManagment IDATASOURCE!\nFailed to get Tests for node: ID:" + node.getID + "\n" + err.Message + "\n" + err.Source);
                return null;
            }
        }


        /// <summary>
        /// Collects every value row of a test from all value tables. Tables are found by name
        /// through sqlite_master, where LIKE 'Value%' also matches names such as VALUEx since LIKE
        /// ignores ASCII case. Binary rows read only ID, file name, date and extension; other rows
        /// are built by TestPrototype.objectFromRow and get the test's date.
        /// </summary>
        public List<Model.Obiekty.TestPrototype> getAsociatedTests(Model.Obiekty.Test test)
        {
            try
            {
                List<Model.Obiekty.TestPrototype> list = new List<Model.Obiekty.TestPrototype>();
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' and name like 'Value%';";
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                DataTable typeTable = new DataTable();
                adapter.Fill(typeTable);
                SQLiteDataAdapter valueTable = null;
                DataTable tab = null;
                foreach (DataRow r in typeTable.Rows)
                {
                    switch (r["name"].ToString())
                    {
                        case "ValueBinary":
                            cmd.CommandText = "Select VALk_1_ID,VAL_FileName,VAL_CreationTime,VAL_FileExt from ValueBinary where VAL_TESID = " + test.ID;
                            valueTable = new SQLiteDataAdapter(cmd);
                            tab = new DataTable();
                            valueTable.Fill(tab);
                            foreach (DataRow re in tab.Rows)
                            {
                                list.Add(new Model.Obiekty.ValueBinary(re));
                            }
                            break;
                        default:
                            // The table name is set on the DataTable before its rows are
                            // converted.
                            cmd.CommandText = "Select * from `" + r["name"].ToString() + "` where VAL_TESID = " + test.ID;
                            valueTable = new SQLiteDataAdapter(cmd);
                            tab = new DataTable();
                            valueTable.Fill(tab);
                            tab.TableName = r["name"].ToString();
                            foreach (DataRow re in tab.Rows)
                            {
                                Model.Obiekty.TestPrototype t = Model.Obiekty.TestPrototype.objectFromRow(re);
                                t.TestDate = test.Date;
                                list.Add(t);
                            }
                            break;
                    }
                }
                if(valueTable != null)
                valueTable.Dispose();
                if(tab != null)
                tab.Dispose();
                adapter.Dispose();
                typeTable.Dispose();

                cmd.Dispose();
                return list;
            }
            catch (Exception err)
            {
                Logger.WriteError("DatabaseManagment IDATASOURCE!\ngetAsociatedTests for  ID: " + test.ID + "\n" + err.Message + "\n" + err.Source);
                return null;
            }
        }

        /// <summary>
        /// Same as the overload taking a Test, but by ID and without copying a test date onto the
        /// values; used by checkForMoreTests and the delete methods.
        /// </summary>
        public List<Model.Obiekty.TestPrototype> getAsociatedTests(long testID)
        {
            try
            {
                List<Model.Obiekty.TestPrototype> list = new List<Model.Obiekty.TestPrototype>();
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' and name like 'Value%';";
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                DataTable typeTable = new DataTable();
                adapter.Fill(typeTable);
                SQLiteDataAdapter valueTable = null;
                DataTable tab = null;
                foreach (DataRow r in typeTable.Rows)
                {
                    switch (r["name"].ToString())
                    {
                        case "ValueBinary":
                            cmd.CommandText = "Select VALk_1_ID,VAL_FileName,VAL_CreationTime,VAL_FileExt from ValueBinary where VAL_TESID = " + testID;
                            valueTable = new SQLiteDataAdapter(cmd);
                            tab = new DataTable();
                            valueTable.Fill(tab);
                            foreach (DataRow re in tab.Rows)
                            {
                                list.Add(new Model.Obiekty.ValueBinary(re));
                            }
                            break;
                        default:
                            cmd.CommandText = "Select * from `" + r["name"].ToString() + "` where VAL_TESID = " + testID;
                            valueTable = new SQLiteDataAdapter(cmd);
                            tab = new DataTable();
                            valueTable.Fill(tab);
                            tab.TableName = r["name"].ToString();
                            foreach (DataRow re in tab.Rows)
                            {

                                list.Add(Model.Obiekty.TestPrototype.objectFromRow(re));
                            }
                            break;
                    }
                }
                if (valueTable != null)
                    valueTable.Dispose();
                if (tab != null)
                    tab.Dispose();
                adapter.Dispose();
                typeTable.Dispose();

                cmd.Dispose();
                return list;
            }
            catch (Exception err)
            {
                Logger.WriteError("DatabaseManagment IDATASOURCE!\ngetAsociatedTests for  ID: " + testID + "\n" + err.Message + "\n" + err.Source);
                return null;
            }
        }




        /// <summary>
        /// Returns the bytes of a binary value by reading the file whose path is stored in
        /// VAL_PATH. null when the row is missing; a missing or unreadable file ends in the handler
        /// and also returns null.
        /// </summary>
        public byte[] blobFromDB(long id)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand() ;
                cmd.CommandText = "Select VAL_PATH from ValueBinary where VALk_1_ID =" + id;
                object res = cmd.ExecuteScalar();
                if (res != null)
                    return File.ReadAllBytes(res.ToString());
                return null;
            }
            catch (Exception err)
            {
                Logger.WriteError("DatabaseManagment IDATASOURCE!\nget Blob: \n" + err.Message + "\n" + err.Source);
                return null;
            }
        }

        /// <summary>
        /// Path given to the constructor, also used by clone.
        /// </summary>
        public string DBinfo()
        {
            return _basePath;
        }

        /// <summary>
        /// Adds a column with ALTER TABLE. There is no try here: SQLite rejects a column name that
        /// already exists, and that exception reaches the caller, which is why some migration steps
        /// wrap the call.
        /// </summary>
        private void UpdateTable(string tableName, string AddColumn, string DataType)
        {
            SQLiteCommand cmd = _connection.CreateCommand();
            cmd.CommandText = "ALTER TABLE `" + tableName + "` ADD `" + AddColumn + "` " + DataType + ";";
            cmd.ExecuteNonQuery();
            cmd.CommandText = "UPDATE `" + tableName + "` SET `" + AddColumn + "` ='" + String.Empty + "' where `" + AddColumn + "` IS NULL;";
        }

        private bool HasColumn(string ColumnName, DataRowCollection rows)
        {
            foreach (DataRow r in rows)
            {
                if (r["name"].ToString() == ColumnName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when sqlite_master lists a table of exactly this name.
        /// </summary>
        private bool TableExists(string tableName)
        {
            SQLiteCommand cmd = _connection.CreateCommand();

            cmd.CommandText = "SELECT * FROM sqlite_master WHERE type = 'table' AND name = @name";
            cmd.Parameters.Add("@name", DbType.String).Value = tableName;

            bool exists = (cmd.ExecuteScalar() != null);
            cmd.Dispose();
            return exists;
        }


        /// <summary>
        /// Migrates an existing file to _dbVersion inside one transaction. A missing or non-numeric
        /// version counts as 0. Each step ends by storing its new version and setting the local
        /// version, so the next step runs in the same call; a file at 15 runs the steps 15 to 16,
        /// 16 to 17, 17 to 18 and 18 to 19. An uncaught exception rolls back every step of this
        /// call, leaving the stored version unchanged, so the next start tries again.
        /// </summary>
        private void update()
        {
            SQLiteCommand cmd = _connection.CreateCommand();
            OpenTransaction();
            try
            {
                cmd.CommandText = "SELECT `CON_Value` FROM `Config` WHERE `CON_Key` = '" + ProgramData.SettingKeys.dbVersion.ToString() + "';";

                object res = cmd.ExecuteScalar();
                int version = 0;
                if (res != null)
                    int.TryParse(res.ToString(), out version);
                if (version < _dbVersion)
                {
                    // Any version below 10, including 0, gets the TESTS columns it lacks, a
                    // NodePhoto table holding the image bytes, and fresh OtherSubTest and
                    // OtherTests tables. Existing rows of those two tables are discarded.
                    if (version < 10)
                    {
                        cmd.CommandText = "PRAGMA table_info('TESTS');";

                        SQLiteDataAdapter sdap = new SQLiteDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        sdap.Fill(dt);

                        if (!HasColumn("TES_NORM", dt.Rows))
                            UpdateTable("TESTS", "TES_NORM", "TEXT");

                        if (!HasColumn("TES_METERUSED", dt.Rows))
                            UpdateTable("TESTS", "TES_METERUSED", "INT");

                        if (!HasColumn("TES_ProtectionCLass", dt.Rows))
                            UpdateTable("TESTS", "TES_ProtectionCLass", "TEXT");

                        dt.Dispose();
                        sdap.Dispose();

                        if (!TableExists("NodePhoto"))
                        {
                            cmd.CommandText = "CREATE TABLE `NodePhoto` (NOPk_1_ID INTEGER PRIMARY KEY, NOP_Value BLOB, NOP_IsDef BOOLEAN, NOP_NodeId INTEGER);";
                            cmd.ExecuteNonQuery();
                        }
                        if (TableExists("OtherSubTest"))
                        {
                            cmd.CommandText = "Delete from `OtherSubTest`";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "DROP TABLE `OtherSubTest`";
                            cmd.ExecuteNonQuery();
                        }
                        cmd.CommandText = "Create Table `OtherSubTest` (`OTSk_1_ID` INTEGER PRIMARY KEY,`OTS_Name` TEXT,`OTS_Value` TEXT,`OTS_Limit` TEXT,`OTS_Evaluate` TEXT,`OTS_TemplateID` INTEGER, `OTS_TESTID` INTEGER,`OTS_OTTID` INTEGER);";
                        cmd.ExecuteNonQuery();
                        if (TableExists("OtherTests"))
                        {
                            cmd.CommandText = "Delete from `OtherTests`";
                            cmd.ExecuteNonQuery();
                            cmd.CommandText = "DROP TABLE `OtherTests`";
                            cmd.ExecuteNonQuery();
                        }
                        cmd.CommandText = "Create Table `OtherTests` (`OTEK_1_ID` INTEGER PRIMARY KEY,`OTE_Name` TEXT,`OTE_DATE` DATETIME, `OTE_TESTID`INTEGER);";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "INSERT OR REPLACE INTO `Config` (`CON_Key` , `CON_Value`) VALUES (@dbver,@dbval);";
                        cmd.Parameters.Add("@dbver", DbType.String).Value = ProgramData.SettingKeys.dbVersion.ToString();
                        cmd.Parameters.Add("@dbval", DbType.String).Value = "10";
                        int faf = cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        cmd.CommandText = "SELECT `CON_Value` FROM `Config` WHERE `CON_Key` = '" + ProgramData.SettingKeys.dbVersion.ToString() + "';";

                        res = cmd.ExecuteScalar();

                        version = 10;




                    }// v9 -> v10
                    // Every Config row is deleted first, since a unique index cannot be created
                    // over duplicate keys. That index is what lets INSERT OR REPLACE overwrite a
                    // key instead of adding another row.
                    if (version == 10)
                    {
                        cmd.CommandText = "Delete from `Config`";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "create unique index unique_name on `Config`(`CON_KEY`);";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "CREATE TABLE `NodeFiles` (`NODk_1_ID` INTEGER PRIMARY KEY, `NOD_Name` TEXT, `NOD_Type` TEXT,`NOD_DATE` DATETIME, `NOD_BLOB` BLOB,`NOD_ITEMID` INTEGER);";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "INSERT OR REPLACE INTO `Config` (`CON_Key` , `CON_Value`) VALUES (@dbver,@dbval);";
                        cmd.Parameters.Add("@dbver", DbType.String).Value = ProgramData.SettingKeys.dbVersion.ToString();
                        cmd.Parameters.Add("@dbval", DbType.String).Value = "11";
                        int awd = cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        version = 11;
                    }// v10 -> v11
                    // ValueIA is dropped with its rows and created again from the current
                    // TableField fields through prepareValueTable.
                    if (version == 11)
                    {
                        if (TableExists("ValueIA"))
                        {
                            cmd.CommandText = "Delete From `ValueIA`";
                            cmd.ExecuteNonQuery();

                            cmd.CommandText = "Drop Table `ValueIA`";
                            cmd.ExecuteNonQuery();
                        }
                        prepareValueTable(Settings.TestType.IA);
                        cmd.CommandText = "INSERT OR REPLACE INTO `Config` (`CON_Key` , `CON_Value`) VALUES (@dbver,@dbval);";
                        cmd.Parameters.Add("@dbver", DbType.String).Value = ProgramData.SettingKeys.dbVersion.ToString();
                        cmd.Parameters.Add("@dbval", DbType.String).Value = "12";
                        int sd = cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        version = 12;
                    }// v11 -> v12
                    // Creates MedicalTests and copies every table named DF... into it. The table
                    // name without "DF" must parse as a test type, or the exception rolls back the
                    // whole update. Each row becomes one MedicalTests row per result, with TestID
                    // taken from DFk_1_ID.
                    if (version == 12)
                    {
                        cmd.CommandText = "CREATE TABLE `MedicalTests` (`ID` INTEGER PRIMARY KEY,`TestID` INTEGER,`TestType` TEXT,`ResKey` TEXT,`ResVal` TEXT,`ResDescription` TEXT);";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' and name like 'DF%';";
                        SQLiteDataAdapter sda = new SQLiteDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        sda.Fill(dt);



                        foreach (DataRow r in dt.Rows)
                        {
                            string tableName = r["name"].ToString();
                            cmd.CommandText = "Select * from " + tableName;
                            sda = new SQLiteDataAdapter(cmd);
                            DataTable dt2 = new DataTable();
                            sda.Fill(dt2);

                            foreach (DataRow r2 in dt2.Rows)
                            {
                                DranelorFetcher.Structures.Base.TestMemoryNode mSettings = new DranelorFetcher.Structures.Base.TestMemoryNode();
                                mSettings.TestType = (DranelorFetcher.Structures.Base.MemoryStructure.TestType)Enum.Parse(typeof(DranelorFetcher.Structures.Base.MemoryStructure.TestType), tableName.Replace("DF", ""));
                                mSettings.MeasurementResults = new Dictionary<DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator, string>();


                                // Only columns whose names parse as result identifiers are copied;
                                // columns such as the key fail to parse and are skipped by the
                                // empty handler.
                                foreach (DataColumn c in dt2.Columns)
                                {
                                    try
                                    {

                                        mSettings.MeasurementResults.Add((DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator)Enum.Parse(typeof(DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator), c.ColumnName), r2[c].ToString());
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                Model.Obiekty.TestsStructure.DFPlus.MedicalTest newTest = new  Model.Obiekty.TestsStructure.DFPlus.MedicalTest(mSettings,new List<string>(mSettings.MeasurementResults.Count));

                                // One insert per result key; parameters are cleared before each so
                                // names are not bound twice.
                                cmd.CommandText = "Insert into `MedicalTests` (`TestID`,`TestType`,`ResKey`,`ResVal`,`ResDescription`) Values(@testId,@testType,@resKey,@resVal,@resDesc)";
                                foreach (DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator s in newTest.ResultsValues.Keys)
                                {
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.AddWithValue("@testId", r2["DFk_1_ID"]);
                                    cmd.Parameters.AddWithValue("@testType", newTest.Type.ToString());
                                    cmd.Parameters.AddWithValue("@resKey", s.ToString());
                                    cmd.Parameters.AddWithValue("@resVal", newTest.ResultsValues[s]);
                                    cmd.Parameters.AddWithValue("@resDesc", newTest.GetDescriptionForField(s));
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }

                        sda.Dispose();
                        dt.Dispose();
                        cmd.CommandText = "INSERT OR REPLACE INTO `Config` (`CON_Key` , `CON_Value`) VALUES (@dbver,@dbval);";
                        cmd.Parameters.Add("@dbver", DbType.String).Value = ProgramData.SettingKeys.dbVersion.ToString();
                        cmd.Parameters.Add("@dbval", DbType.String).Value = "13";
                        int faf = cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        version = 13;
                    }//v12 -> v13
                    // Each column is added in its own try, so a column that already exists is only
                    // logged and the step still reaches version 14.
                    if (version == 13)
                    {
                        try
                        {
                            UpdateTable("Tests", "TES_METERSN", "TEXT");
                        }
                        catch (Exception err)
                        {
                            Logger.WriteError(err);
                        }
                        try
                        {
                            UpdateTable("Tests", "TES_METERSoftware", "TEXT");
                        }
                        catch (Exception err)
                        {
                            Logger.WriteError(err);
                        }
                        try
                        {
                            UpdateTable("Tests", "TES_METER", "TEXT");
                        }
                        catch (Exception err)
                        {
                            Logger.WriteError(err);
                        }
                        cmd.CommandText = "INSERT OR REPLACE INTO `Config` (`CON_Key` , `CON_Value`) VALUES (@dbver,@dbval);";
                        cmd.Parameters.Add("@dbver", DbType.String).Value = ProgramData.SettingKeys.dbVersion.ToString();
                        cmd.Parameters.Add("@dbval", DbType.String).Value = "14";
                        int faf = cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();

                        version = 14;
                    }//v13 -> v14
                    // Adds TXT to every value table; tables created by prepareValueTable already
                    // have it, and that failure is logged per table while the step goes on.
                    if (version == 14)
                    {
                        cmd.CommandText = "SELECT name FROM main.sqlite_master WHERE type='table' and name like 'Value%';";
                        SQLiteDataAdapter sqldap = new SQLiteDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        sqldap.Fill(dt);
                        foreach (DataRow row in dt.Rows)
                        {
                            try
                            {
                                UpdateTable(row["name"].ToString(), "TXT", "TEXT");
                            }
                            catch (Exception err)
                            {
                                Logger.WriteError(err);
                            }
                        }
                        cmd.CommandText = "INSERT OR REPLACE INTO `Config` (`CON_Key` , `CON_Value`) VALUES (@dbver,@dbval);";
                        cmd.Parameters.Add("@dbver", DbType.String).Value = ProgramData.SettingKeys.dbVersion.ToString();
                        cmd.Parameters.Add("@dbval", DbType.String).Value = "15";
                        int faf = cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        version = 15;
                    }//v14 -> v15
                    // This call is not wrapped, so if TES_Inspector already exists the exception
                    // rolls back the whole update.
                    if (version == 15)
                    {
                        UpdateTable("Tests", "TES_Inspector", "INTEGER");
                        cmd.CommandText = "INSERT OR REPLACE INTO `Config` (`CON_Key` , `CON_Value`) VALUES (@dbver,@dbval);";
                        cmd.Parameters.Add("@dbver", DbType.String).Value = ProgramData.SettingKeys.dbVersion.ToString();
                        cmd.Parameters.Add("@dbval", DbType.String).Value = "16";
                        int faf = cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        version = 16;
                    }//v15 -> v16
                    if (version == 16)
                    {
                        UpdateTable("MedicalTests", "MED_EVAL", "INT");
                        cmd.CommandText = "INSERT OR REPLACE INTO `Config` (`CON_Key` , `CON_Value`) VALUES (@dbver,@dbval);";
                        cmd.Parameters.Add("@dbver", DbType.String).Value = ProgramData.SettingKeys.dbVersion.ToString();
                        cmd.Parameters.Add("@dbval", DbType.String).Value = "17";
                        int faf = cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        version = 17;
                    } //v16 -> v17
                    // Moves stored bytes out of the database into files: each ValueBinary blob and
                    // each NodePhoto image is written under the settings Files folder and its path
                    // is saved in the new path column. Each part sits in an empty handler, so a
                    // failure, such as a missing blob column or a null blob, ends only that part
                    // and the step still reaches 18.
                    if (version == 17)
                    {
                        try
                        {
                            UpdateTable("ValueBinary", "VAL_PATH", "TEXT");
                            cmd.Parameters.Clear();

                            cmd.CommandText = "Select * from ValueBinary";
                            SQLiteDataAdapter sad = new SQLiteDataAdapter(cmd);
                            DataTable dt = new DataTable();
                            sad.Fill(dt);

                            foreach (DataRow r in dt.Rows)
                            {
                                // The blob cast needs a non-null byte array; a DBNull here ends
                                // the ValueBinary part through the empty handler.
                                byte[] blob = (byte[])r["VAL_BLOB"];
                                string path = String.Empty;
                                int i = 1;
                                do
                                {
                                    path = (ProgramData.SettingsDirectory + "Files\\" + r[Model.Obiekty.ValueBinary.tableFields.VAL_FileName.ToString()].ToString() + i.ToString()).Replace((i - 1).ToString(), i.ToString());
                                    i++;
                                }
                                while (File.Exists(path));


                                File.WriteAllBytes(path, blob);
                                ApplicationDataAndAccesInSystem.SetFileAttributes(path);
                                cmd.CommandText = "Update `ValueBinary` SET `VAL_PATH` =@path where `VALk_1_ID` = " + r["VALk_1_ID"].ToString();
                                cmd.Parameters.Add("@path", DbType.String).Value = path;
                                cmd.ExecuteNonQuery();

                            }

                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            UpdateTable("NodePhoto", "NOP_Path", "TEXT");
                    
                            cmd.Parameters.Clear();

                            cmd.CommandText = "Select * from `NodePhoto`";
                            SQLiteDataAdapter sad = new SQLiteDataAdapter(cmd);
                            DataTable dt = new DataTable();
                            sad.Fill(dt);

                            foreach (DataRow r in dt.Rows)
                            {
                                byte[] blob = (byte[])r["NOP_Value"];
                                string path = String.Empty;
                                int i = 1;
                                do
                                {
                                    path = (ProgramData.SettingsDirectory + "Files\\" + r["NOPk_1_ID"].ToString() + i.ToString()).Replace((i - 1).ToString(), i.ToString()) + Model.Pomocnicze.StringOperations.RandomString(5);
                                    i++;
                                }
                                while (File.Exists(path));


                                File.WriteAllBytes(path, blob);
                                ApplicationDataAndAccesInSystem.SetFileAttributes(path);
                                cmd.CommandText = "Update `NodePhoto` SET `NOP_Path` =@path where `NOPk_1_ID` = " + r["NOPk_1_ID"].ToString();
                                cmd.Parameters.Add("@path", DbType.String).Value = path;
                                cmd.ExecuteNonQuery();

                            }
                          
                        }
                        catch (Exception)
                        {
                        }
                        cmd.Parameters.Clear();
                        cmd.CommandText = "INSERT OR REPLACE INTO `Config` (`CON_Key` , `CON_Value`) VALUES (@dbver,@dbval);";
                        cmd.Parameters.Add("@dbver", DbType.String).Value = ProgramData.SettingKeys.dbVersion.ToString();
                        cmd.Parameters.Add("@dbval", DbType.String).Value = "18";
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        version = 18;
                    }
                    // Adds the description column that AddOtherTest and GetOtherTestForNode use.
                    if (version == 18)
                        {
                        UpdateTable("OtherSubTest","OT_Description","TEXT");
                        cmd.CommandText = "INSERT OR REPLACE INTO `Config` (`CON_Key` , `CON_Value`) VALUES (@dbver,@dbval);";
                        cmd.Parameters.Add("@dbver", DbType.String).Value = ProgramData.SettingKeys.dbVersion.ToString();
                        cmd.Parameters.Add("@dbval", DbType.String).Value = "19";
                        cmd.ExecuteNonQuery();
                        version = 19;

                        }
                }

                // Commit runs only when every step before it succeeded; the handler below rolls
                // back instead.
                CloseTransaction();

            }
            catch (Exception err)
            {
                Logger.WriteError("DatabaseManagment update Error\nSource:" + err.Source + "\n__________\n" + err.Message);
                Rollback();
                return;
            }
            return;

        }

        /// <summary>
        /// Creates the complete current schema when TREE is missing and returns at once when it
        /// exists. The tables match what update() would produce at _dbVersion, and that version is
        /// written to Config, so update skips a new file. Value tables are not created here;
        /// addValue and addValueBinary create them on first use. Errors are logged, not thrown.
        /// </summary>
        public void prepareStructure()
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "SELECT name FROM main.sqlite_master WHERE type='table' and name ='TREE'";

                object res = cmd.ExecuteScalar();
                if (res != null)
                {
                    cmd.Dispose();
                    return;
                }

                // TREE columns are named after the TREEFILED enum; TRE_CUSTOMERID is not among
                // them, which is why addNewItemNode skips that key.
                cmd.CommandText = "CREATE TABLE `TREE` ("
               + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + " INTEGER PRIMARY KEY,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_ParentID.ToString() + " INTEGER,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_ShortName.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_ElementType.ToString() + " INT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Index.ToString() + " INT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Name.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_State.ToString() + " INT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value1.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value2.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value3.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value4.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value5.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value6.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value7.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value8.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value9.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value10.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value11.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value12.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value13.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value14.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value15.ToString() + " TEXT,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value16.ToString() + " DateTime,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_CODE.ToString() + " INTEGER,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_AUTOMAILER.ToString() + " BOOLEAN,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_ADD_Date.ToString() + " DateTime,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_FOTO.ToString() + " BLOB,"
               + Model.Obiekty.itemNode.TREEFILED.TRE_Value17.ToString() + " DateTime"
               + ");";

                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE TABLE `Config` (CONk_1_ID INTEGER PRIMARY KEY,CON_Key TEXT,CON_Value TEXT);";
                cmd.ExecuteNonQuery();
                // The unique index on CON_KEY lets INSERT OR REPLACE update a key, as
                // SaveCustomerSettings and update rely on.
                cmd.CommandText = "create unique index unique_name on `Config`(`CON_KEY`);";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE TABLE `NodePhoto` (NOPk_1_ID INTEGER PRIMARY KEY, NOP_Path TEXT, NOP_IsDef BOOLEAN, NOP_NodeId INTEGER);";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "Create Table `OtherTests` (`OTEK_1_ID` INTEGER PRIMARY KEY,`OTE_Name` TEXT, `OTE_DATE` DATETIME,`OTE_TESTID`INTEGER);";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "Create Table `OtherSubTest` (`OTSk_1_ID` INTEGER PRIMARY KEY,`OTS_Name` TEXT,`OTS_Value` TEXT,`OTS_Limit` TEXT,`OTS_Evaluate` TEXT,`OTS_TemplateID` INTEGER,`OTS_TESTID` INTEGER, `OTS_OTTID` INTEGER, `OT_Description` TEXT);";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE TABLE `NodeFiles` (`NODk_1_ID` INTEGER PRIMARY KEY, `NOD_Name` TEXT, `NOD_Type` TEXT,`NOD_DATE` DATETIME, `NOD_BLOB` BLOB,`NOD_ITEMID` INTEGER)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE TABLE `Tests` (`TESk_1_ID` INTEGER PRIMARY KEY, `TES_TRE_ID` INTEGER, `TES_DATETIME` DATETIME, `TES_USER` TEXT, `TES_RESULT` INT,`TES_NORM` TEXT, `TES_ProtectionCLass` TEXT, `TES_METERSoftware` TEXT,`TES_METERSN` TEXT,`TES_METER` TEXT,`TES_METERUSED` INT);";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "CREATE TABLE `MedicalTests` (`ID` INTEGER PRIMARY KEY,`TestID` INTEGER,`TestType` TEXT,`ResKey` TEXT,`ResVal` TEXT,`ResDescription` TEXT,`MED_EVAL` INT);";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "INSERT INTO `Config` (`CON_Key` , `CON_Value`) VALUES (@dbver,@dbval);";
                cmd.Parameters.Add("@dbver", DbType.String).Value = ProgramData.SettingKeys.dbVersion.ToString();
                cmd.Parameters.Add("@dbval", DbType.String).Value = _dbVersion.ToString();
                cmd.ExecuteNonQuery();
                // Tests is created above without TES_Inspector, and this adds it.
                UpdateTable("Tests", "TES_Inspector", "INTEGER");

            }
            catch (Exception e)
            {
                Logger.WriteError("Prepare structure fail\n" + e.Message + "\n" + e.Source);
            }
            return;
        }

        #endregion




        #region SELECT

        /// <summary>
        /// Loads one TREE row by ID, copies its columns into a dictionary keyed by column name and
        /// builds an itemNode that uses this object as its data source. null when the helper
        /// reports the result table null or empty, or on error.
        /// </summary>
        public Model.Obiekty.itemNode getNodeById(long id)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select * from `TREE` where `" + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + "` = @id;";
                cmd.Parameters.Add("@id", DbType.Int64).Value = id;
                SQLiteDataAdapter dt = new SQLiteDataAdapter(cmd);
                DataTable resTable = new DataTable();
                dt.Fill(resTable);

                if (ProgramData.isNullOrEmpty(resTable))
                    return null;

                Dictionary<String, object> data = new Dictionary<string, object>();

                foreach (DataColumn clm in resTable.Columns)
                {
                    data.Add(clm.ColumnName, resTable.Rows[0][clm]);
                }
                Model.Obiekty.itemNode nowy = new Model.Obiekty.itemNode(data, this);

                resTable.Dispose();
                dt.Dispose();
                cmd.Dispose();
                return nowy;
            }
            catch (Exception er)
            {
                Logger.WriteError("DBManagment getNodeByID: Cannot get node\n" + er.Message + "\n" + er.Source);
                return null;
            }
        }

        /// <summary>
        /// The customer is the TREE row with ID 1; getAllNodes and the import code also use 1 as
        /// the root.
        /// </summary>
        public Model.Obiekty.itemNode getCustomer()
        {
            return getNodeById(1);
        }

        /// <summary>
        /// Returns "Name | ShortName", leaving out each empty part. There is no handler here: if
        /// node 1 is missing or the short name value is null, the exception reaches the caller.
        /// </summary>
        public string getCustomerInfo()
        {
            Model.Obiekty.itemNode node = getCustomer();
            StringBuilder info = new StringBuilder();
            if (!String.IsNullOrEmpty(node.Name))
                info.Append(node.Name);

            if (!String.IsNullOrEmpty(node.getValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName).ToString()))
                info.Append(" | " + node.getValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName));
            return info.ToString();

        }

        #endregion


        #region UPDATE

        private void prepareParameters(SQLiteCommand cmd, string key, Model.Obiekty.itemNode source)
        {
            if (key != null)
            {
                if (key == Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() || key == Model.Obiekty.itemNode.TREEFILED.TRE_Index.ToString() || key == Model.Obiekty.itemNode.TREEFILED.TRE_State.ToString())
                {
                    cmd.Parameters.Add("@" + key, DbType.Int32).Value = source.getValue(key);
                }
                else
                    if (key == Model.Obiekty.itemNode.TREEFILED.TRE_ParentID.ToString() || key == Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString())
                    {
                        cmd.Parameters.Add("@" + key, DbType.Int64).Value = source.getValue(key);
                    }
                    else
                        if (key == Model.Obiekty.itemNode.TREEFILED.TRE_Value16.ToString() || key == Model.Obiekty.itemNode.TREEFILED.TRE_Value17.ToString() || key == Model.Obiekty.itemNode.TREEFILED.TRE_ADD_Date.ToString())
                        {
                            cmd.Parameters.Add("@" + key, DbType.DateTime).Value = source.getValue(key);
                        }
                        else if (key == Model.Obiekty.itemNode.TREEFILED.TRE_AUTOMAILER.ToString())
                        {
                            cmd.Parameters.Add("@" + key, DbType.Boolean).Value = source.getValue(key);
                        }
                        else
                        {
                            cmd.Parameters.Add("@" + key, DbType.String).Value = source.getValue(key);
                        }
            }
        }

        /// <summary>
        /// Writes every key of the node back to its TREE row, including the ID column, which is set
        /// to its own value. Errors are logged and not rethrown.
        /// </summary>
        public void updateItemNode(Model.Obiekty.itemNode item)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "UPDATE `TREE` SET";
                StringBuilder sb = new StringBuilder();

                // Each key becomes "` key` = @key ,". The later Remove starts one before the last
                // comma and deletes the space and the comma: " `A` = @A , `B` = @B ," becomes "
                // `A` = @A , `B` = @B". An item with no keys makes that index negative, which
                // throws into the handler.
                foreach (object key in item.keys)
                {
                    sb.Append(" `" + key.ToString() + "` = @" + key.ToString() + " ,");
                    prepareParameters(cmd, key.ToString(), item);
                }


                //usunięcie ostatniego przecinka
                sb.Remove(sb.ToString().LastIndexOf(',') - 1, 2);

                sb.Append(" WHERE " + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + "= " + item.getID.ToString() + ";");
                cmd.CommandText += sb;
                int dfg = cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM update node fail\n" + er.Message + "\n" + er.Source);
            }
            return;
        }

        /// <summary>
        /// Looks for a TRE_ShortName nobody uses: tries the seed's decimal text, then values
        /// counting from the seed upwards until no TREE row has that name. On error a new GUID in
        /// its 32-hex-digit "N" form is returned instead.
        /// </summary>
        private string PrepareUniqueId(long seed)
        {
            try
            {
                string full = seed.ToString();
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select `TRE_ShortName` From `TREE` where `TRE_ShortName` = @un";

                cmd.Parameters.Add("@un", DbType.String).Value = full;

                while (cmd.ExecuteScalar() != null)
                {
                    full = (seed++).ToString();
                    cmd.Parameters.Clear();
                    cmd.CommandText = "Select `TRE_ShortName` From `TREE` where `TRE_ShortName` = @un";
                    cmd.Parameters.Add("@un", DbType.String).Value = full;
                }
                return full;
            }
            catch (Exception err)
            {

                Logger.WriteError(err);
                return System.Guid.NewGuid().ToString("N");
            }
        }

        /// <summary>
        /// Inserts a new TREE row from the node's keys, then writes the new ID and add date back
        /// into the node and makes it use this data source. A node with no short name then gets a
        /// unique one made from its new ID, saved with updateItemNode. Errors are logged and not
        /// rethrown.
        /// </summary>
        public void addNewItemNode(Model.Obiekty.itemNode item)
        {
            try
            {

                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "INSERT INTO `TREE` (";
                StringBuilder sb = new StringBuilder();



                // ID, add date and customer ID are never taken from the node: SQLite assigns the
                // ID, the add date is always the current time, and TREE has no customer ID column.
                // Both loops skip the same keys, so columns and placeholders stay aligned.
                foreach (object key in item.keys)
                {
                    if (key.Equals(Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString()) || key.Equals(Model.Obiekty.itemNode.TREEFILED.TRE_ADD_Date.ToString()) || key.Equals(Model.Obiekty.itemNode.TREEFILED.TRE_CUSTOMERID.ToString()))
                        continue;
                    sb.Append(" `" + key.ToString() + "`,");
                }
                // Example with keys {ID, Name, State}: "INSERT INTO `TREE` ( `Name`, `State`,
                // `TRE_ADD_Date`) VALUES (@Name,@State,@addDate );".
                sb.Append(" `" + Model.Obiekty.itemNode.TREEFILED.TRE_ADD_Date.ToString() + "`,");
                sb.Remove(sb.ToString().LastIndexOf(','), 1);
                sb.Append(") VALUES (");

                foreach (object key in item.keys)
                {
                    if (key.Equals(Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString()) || key.Equals(Model.Obiekty.itemNode.TREEFILED.TRE_ADD_Date.ToString()) || key.Equals(Model.Obiekty.itemNode.TREEFILED.TRE_CUSTOMERID.ToString()))
                        continue;
                    sb.Append("@" + key.ToString() + ",");
                    prepareParameters(cmd, key.ToString(), item);
                }
                sb.Append("@addDate,");
                cmd.Parameters.Add("@addDate", DbType.DateTime).Value = DateTime.Now;
                sb.Remove(sb.ToString().LastIndexOf(','), 1);
                sb.Append(" );");

                cmd.CommandText += sb;
                int dfg = cmd.ExecuteNonQuery();

                // The new ID is read on the same connection right after the insert, before
                // anything else is inserted on it.
                cmd.CommandText = "SELECT last_insert_rowid()";
                object res = cmd.ExecuteScalar();
                long id = long.Parse(res.ToString());

                item.updateValue(Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString(), id, true);
                item.setDataSource(this);
                item.updateValue(Model.Obiekty.itemNode.TREEFILED.TRE_ADD_Date, DateTime.Now, true);
                if (String.IsNullOrEmpty(item.getTextValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName)))
                {
                    item.updateValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName, PrepareUniqueId(id), true);
                    updateItemNode(item);
                }

                cmd.Dispose();
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM insert new item fail\n" + er.Message + "\n" + er.Source);
            }
            return;
        }

        /// <summary>
        /// Deletes the subtree below rootID depth-first: for each direct child it first descends
        /// into that child's children, then deletes the child row and its tests.
        /// </summary>
        private void deleteChildNodes(long rootID)
        {
            try
            {

                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select * from TREE where `" + Model.Obiekty.itemNode.TREEFILED.TRE_ParentID.ToString() + "` = @pid";
                cmd.Parameters.Add("@pid", DbType.Int64).Value = rootID;

                SQLiteDataAdapter dt = new SQLiteDataAdapter(cmd);
                DataTable d = new DataTable();
                dt.Fill(d);

                foreach (DataRow r in d.Rows)
                {
                    deleteChildNodes((long)r[Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString()]);
                    deleteItemNode((long)r[Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString()]);
                    deleteTest((long)r[Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString()]);

                }
                d.Dispose();
                dt.Dispose();
                cmd.Dispose();
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM delete ChildNodes fail\n" + er.Message + "\n" + er.Source);
            }
        }

        /// <summary>
        /// Loads the node and passes it to the overload taking an itemNode; an unknown ID passes
        /// null, whose exception is logged here.
        /// </summary>
        private void deleteItemNode(long id)
        {
            try
            {
                deleteItemNode(getNodeById(id));
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM delete ItemNode fail ( params - long ->id )\n" + er.Message + "\n" + er.Source);
            }
        }

        /// <summary>
        /// Finds which test owns the value row, returns that test's ID through TESk_1_ID, and
        /// returns true when that test has more than one value row across all value tables.
        /// TESk_1_ID is -1 when the row is missing or on error, and then the result is false.
        /// </summary>
        public bool checkForMoreTests(Model.Obiekty.TestPrototype test, out long TESk_1_ID)
        {
            try
            {
                string tableName = "";
                switch (test.TestType)
                {
                    case Settings.TestType.BLOB:
                        tableName = "`ValueBinary`";
                        break;
                    default:
                        tableName = "`Value" + test.TestType.ToString() + "`";
                        break;
                }
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "SELECT `VAL_TESID` FROM " + tableName + " WHERE `VALk_1_ID` =" + test.ID;

                object r = cmd.ExecuteScalar();

                TESk_1_ID = -1;
                if (r != null && long.TryParse(r.ToString(), out TESk_1_ID))
                {
                    List<Model.Obiekty.TestPrototype> ls = getAsociatedTests(TESk_1_ID);
                    if (ls != null && ls.Count > 1)
                    {
                        return true;
                    }
                    return false;
                }
                return false;

            }
            catch (Exception er)
            {
                TESk_1_ID = -1;
                Logger.WriteError("DBM.checkForMoreTests fails\n" + er.Message + "\n" + er.Source);
                return false;
            }
        }

        /// <summary>
        /// Deletes one value row by type and ID; for binary values only the row goes, the file
        /// named in VAL_PATH is not touched here.
        /// </summary>
        public void deleteTestValues(Model.Obiekty.TestPrototype test)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                switch (test.TestType)
                {
                    case Settings.TestType.BLOB:
                        cmd.CommandText = "DELETE FROM `ValueBinary` where `VALk_1_ID` =" + test.ID;
                        break;
                    default:
                        cmd.CommandText = "DELETE FROM `Value" + test.TestType.ToString() + "` where `VALk_1_ID` =" + test.ID;
                        break;
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM.deleteTestValue fail\n" + er.Message + "\n" + er.Source);
            }
        }

        /// <summary>
        /// Removes one test by its TESTS ID together with its medical results and value rows.
        /// DeleteOtherTest and DeleteMedicalResults run first with their own handlers. The value
        /// rows are found by VAL_TESID, so they can still be listed after the TESTS row is gone.
        /// </summary>
        public void deleteTestT(long tesk_1_id)
        {
            DeleteOtherTest(tesk_1_id);
            DeleteMedicalResults(tesk_1_id);
            try
            {

                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "DELETE FROM `TESTS` where `" + Model.Obiekty.Test.TestField.TESk_1_ID.ToString() + "` = " + tesk_1_id;
                cmd.ExecuteNonQuery();
                List<Model.Obiekty.TestPrototype> asoc = getAsociatedTests(tesk_1_id);
                foreach (Model.Obiekty.TestPrototype t in asoc)
                {
                    deleteTestValues(t);
                }

                cmd.Dispose();
            }
            catch (Exception er)
            {

                Logger.WriteError("DBM.deleteTestT fail\n" + er.Message + "\n" + er.Source);
            }
        }

        /// <summary>
        /// Removes every test of a node: for each of its TESTS IDs the other tests, medical results
        /// and value rows are handled first, then all TESTS rows of the node go in one statement.
        /// </summary>
        public void deleteTest(long itemNodeID)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select `" + Model.Obiekty.Test.TestField.TESk_1_ID.ToString() + "` from `Tests` where `" + Model.Obiekty.Test.TestField.TES_TRE_ID.ToString() + "` =" + itemNodeID;
                SQLiteDataAdapter dt = new SQLiteDataAdapter(cmd);
                DataTable tty = new DataTable();
                dt.Fill(tty);
                foreach (DataRow r in tty.Rows)
                {
                    DeleteOtherTest((long)r[Model.Obiekty.Test.TestField.TESk_1_ID.ToString()]);
                    DeleteMedicalResults((long)r[Model.Obiekty.Test.TestField.TESk_1_ID.ToString()]);
                    List<Model.Obiekty.TestPrototype> asoc = getAsociatedTests((long)r[Model.Obiekty.Test.TestField.TESk_1_ID.ToString()]);
                    foreach (Model.Obiekty.TestPrototype t in asoc)
                    {
                        deleteTestValues(t);
                    }
                }
                cmd.CommandText = "Delete from `Tests` where `" + Model.Obiekty.Test.TestField.TES_TRE_ID.ToString() + "` =@tre_id";
                cmd.Parameters.Add("@tre_id", DbType.Int64).Value = itemNodeID;
                int df = cmd.ExecuteNonQuery();
            }
            catch (Exception er)
            {

                Logger.WriteError("DBM delete Tests for node\n" + er.Message + "\n" + er.Source);
            }
        }

        /// <summary>
        /// Deletes a node and everything under it in this order: child nodes, the node's tests, its
        /// stored files, its photo rows and then its TREE row. Each call before the final delete
        /// has its own handler.
        /// </summary>
        public void deleteItemNode(Model.Obiekty.itemNode item)
        {
            deleteChildNodes(item.getID);
            deleteTest(item.getID);
            DeleteFileFromNode(item);
            DeletePhoto(item);
            try
            {

                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Delete from `TREE`  where " + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + " = @id;";
                cmd.Parameters.Add("@id", DbType.Int64).Value = item.getID;
                cmd.ExecuteNonQuery();

                cmd.Dispose();
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM delete ItemNode fail\n" + er.Message + "\n" + er.Source);
            }
        }

        /// <summary>
        /// Writes the new state only when it differs from item.itemState; the node object's own
        /// itemState is not changed here.
        /// </summary>
        public void changeItemNodeState(Model.Obiekty.itemNode item, Model.Obiekty.itemNode.State newState)
        {
            try
            {
                if (item.itemState == newState)
                    return;
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "UPDATE `TREE` SET " + Model.Obiekty.itemNode.TREEFILED.TRE_State.ToString() + " = " + "@state where " + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + " =@id ;";
                cmd.Parameters.Add("@state", DbType.Int32).Value = (int)newState;
                cmd.Parameters.Add("@id", DbType.Int64).Value = item.getID;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM change node state fails\n" + er.Message + "\n" + er.Source);
            }
            return;
        }
        #endregion


        /// <summary>
        /// Returns every descendant of parent in preorder: each child is followed at once by its
        /// own descendants. Children are ordered by TRE_Index descending, since ParentID is the
        /// same for all of them. A subtree whose call fails returns null and is left out.
        /// </summary>
        private List<Model.Obiekty.itemNode> allNodesHelper(Model.Obiekty.itemNode parent)
        {
            try
            {
                List<Model.Obiekty.itemNode> nodes = new List<Model.Obiekty.itemNode>();
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "SELECT " + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + " FROM `TREE` where `" + Model.Obiekty.itemNode.TREEFILED.TRE_ParentID.ToString() + "` =" + parent.getID + " ORDER BY  " + Model.Obiekty.itemNode.TREEFILED.TRE_ParentID.ToString() + " ASC, TRE_Index DESC;";
                DataTable dat = new DataTable();
                SQLiteDataAdapter dap = new SQLiteDataAdapter(cmd);
                dap.Fill(dat);
                foreach (DataRow r in dat.Rows)
                {
                    nodes.Add(getNodeById((long)r[0]));
                    List<Model.Obiekty.itemNode> childs = allNodesHelper(nodes[nodes.Count - 1]);
                    if (childs != null && childs.Count > 0)
                        nodes.AddRange(childs);
                }
                return nodes;
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM allNodesHelper fail\n" + er.Message + "\n" + er.Source);
                return null;
            }
        }

        /// <summary>
        /// The customer (ID 1) comes first, then its descendants from allNodesHelper; nodes not
        /// reachable from ID 1 are not listed. null on error.
        /// </summary>
        public List<Model.Obiekty.itemNode> getAllNodes()
        {
            try
            {
                List<Model.Obiekty.itemNode> nodes = new List<Model.Obiekty.itemNode>();
                nodes.Add(getCustomer());
                nodes.AddRange(allNodesHelper(nodes[0]));
                return nodes;
            }
            catch (Exception err)
            {

                Logger.WriteError("DBM getAllNodes fails\n" + err.Message + "\n" + err.Source);
                return null;

            }
        }

        /// <summary>
        /// Direct children only, each loaded with getNodeById. Ordering by ParentID does not sort
        /// children of one parent, so their order is whatever SQLite returns.
        /// </summary>
        public List<Model.Obiekty.itemNode> getChildNodes(Model.Obiekty.itemNode parent)
        {
            try
            {
                List<Model.Obiekty.itemNode> nodes = new List<Model.Obiekty.itemNode>();
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "SELECT " + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + " FROM `TREE`where " + Model.Obiekty.itemNode.TREEFILED.TRE_ParentID.ToString() + "=" + parent.getID + " ORDER BY  " + Model.Obiekty.itemNode.TREEFILED.TRE_ParentID.ToString() + ";";
                DataTable dat = new DataTable();
                SQLiteDataAdapter dap = new SQLiteDataAdapter(cmd);
                dap.Fill(dat);
                foreach (DataRow r in dat.Rows)
                {
                    nodes.Add(getNodeById((long)r[0]));
                }
                return nodes;
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM getChildNodes fails\n" + er.Message + "\n" + er.Source);
                return null;

            }
        }
        /// <summary>
        /// Same as above limited to children whose element type equals the enum integer of type.
        /// </summary>
        public List<Model.Obiekty.itemNode> getChildNodes(Model.Obiekty.itemNode parent, Model.Obiekty.itemNode.NodeType type)
        {
            try
            {
                List<Model.Obiekty.itemNode> nodes = new List<Model.Obiekty.itemNode>();
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "SELECT " + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + " FROM `TREE`where " + Model.Obiekty.itemNode.TREEFILED.TRE_ParentID.ToString() + "=" + parent.getID + " AND " + Model.Obiekty.itemNode.TREEFILED.TRE_ElementType.ToString() + " = " + (int)type + " ORDER BY  " + Model.Obiekty.itemNode.TREEFILED.TRE_ParentID.ToString() + ";";
                DataTable dat = new DataTable();
                SQLiteDataAdapter dap = new SQLiteDataAdapter(cmd);
                dap.Fill(dat);
                foreach (DataRow r in dat.Rows)
                {
                    nodes.Add(getNodeById((long)r[0]));
                }
                return nodes;
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM getChildNodes fails\n" + er.Message + "\n" + er.Source);
                return null;

            }
        }
        /// <summary>
        /// Checks whether a node parsed from XML already exists. A Customer always counts as
        /// existing, and its ParentID is set to -1 on the passed object. A Device exists when a
        /// TREE row has the same name, short name, Value2 and Value3; other types never match.
        /// </summary>
        public bool tryGetNode(Model.Obiekty.itemNode nodeFromXML)
        {
            try
            {
                bool getSuccess = false;
                SQLiteCommand cmd = _connection.CreateCommand();
                object res = null;
                switch (nodeFromXML.type)
                {
                    case Model.Obiekty.itemNode.NodeType.Customer:
                        nodeFromXML.updateValue(Model.Obiekty.itemNode.TREEFILED.TRE_ParentID, -1L, true);
                        getSuccess = true;
                        break;
                    case Model.Obiekty.itemNode.NodeType.Device:
                        cmd.CommandText = "SELECT `" + Model.Obiekty.itemNode.TREEFILED.TREk_1_ID.ToString() + "` FROM `TREE` WHERE `" + Model.Obiekty.itemNode.TREEFILED.TRE_Name.ToString() + "` = @name AND `" + Model.Obiekty.itemNode.TREEFILED.TRE_ShortName.ToString() + "` = @short AND `" + Model.Obiekty.itemNode.TREEFILED.TRE_Value2.ToString() + "` =@val2 AND `" + Model.Obiekty.itemNode.TREEFILED.TRE_Value3.ToString() + "` = @val3 ;";
                        cmd.Parameters.Add("@name", DbType.String).Value = nodeFromXML.Name;
                        // The values are cast to string, so a non-string value throws, is logged,
                        // and the result is false.
                        cmd.Parameters.Add("@short", DbType.String).Value = (string)nodeFromXML.getValue(Model.Obiekty.itemNode.TREEFILED.TRE_ShortName);
                        cmd.Parameters.Add("@val2", DbType.String).Value = (string)nodeFromXML.getValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value2);
                        cmd.Parameters.Add("@val3", DbType.String).Value = (string)nodeFromXML.getValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value3);

                        res = cmd.ExecuteScalar();
                        if (res != null)
                        {
                            // On a match the passed object is disposed. The node loaded next is
                            // assigned only to the local parameter, so the caller still holds its
                            // own, disposed, reference.
                            nodeFromXML.Dispose();
                            nodeFromXML = null;
                            nodeFromXML = getNodeById(long.Parse(res.ToString()));
                            getSuccess = true;
                        }
                        break;
                    default:
                        break;
                }
                nodeFromXML = null;
                cmd.Dispose();
                return getSuccess;

            }
            catch (Exception er)
            {
                Logger.WriteError("DBM.TryGetNode fail\n" + er.Message + "\nSource:\n" + er.Source);
                return false;
            }
        }

        /// <summary>
        /// Imports the XML children of node under parent, recursing through the XML tree.
        /// MEASUREMENT elements end the walk, and device parents get no child nodes. If the
        /// parent's ID cannot be read, children go under ID 1.
        /// </summary>
        private void importChilds(Model.Obiekty.itemNode parent, System.Xml.XmlNode node, Settings.TesterModel tester)
        {
            if (node.Name == "MEASUREMENT")
                return;
            Model.DostawcyDanych.Parsers.GMParser gm = new Parsers.GMParser(tester);
            long parentID = 1;
            try
            {
                parentID = parent.getID;
            }
            catch (Exception err)
            {
                Logger.LogInfo("Cannot get ID for childNode\nAdding to root\n" + err.Message + "\n" + err.Source);
            }
            if (parent.type != Model.Obiekty.itemNode.NodeType.Device)
            {
                foreach (System.Xml.XmlNode child in node.ChildNodes)
                {
                    Model.Obiekty.itemNode nowy = Settings.itemFromXml(child, tester);
                    // An existing node only gets the tests parsed from its XML; a new one first
                    // gets its parent ID, when it has no parent node, and is inserted, so it has
                    // an ID before importer attaches tests to it.
                    if (nowy != null && tryGetNode(nowy)) //Mention that node already exists
                    {
                        Dictionary<Model.Obiekty.Test, List<Model.Obiekty.TestPrototype>> nteststo = gm.BetterParser(child); //Get all tests for device -> if exists
                        if (nteststo != null && nteststo.Keys.Count > 0)
                        {
                            importer(nteststo, nowy, tester, Settings.NormFromXml(child, tester));
                        }
                    }
                    else
                        if (nowy != null)
                        {
                            if (nowy.ParentNode == null)
                                nowy.updateValue(Model.Obiekty.itemNode.TREEFILED.TRE_ParentID, parentID, true);
                            addNewItemNode(nowy);
                            Dictionary<Model.Obiekty.Test, List<Model.Obiekty.TestPrototype>> nteststo = gm.BetterParser(child);
                            if (nteststo != null && nteststo.Keys.Count > 0)
                            {
                                importer(nteststo, nowy, tester, Settings.NormFromXml(child, tester));
                            }
                        }
                    // Recurses into a child element when it has children and its first child is
                    // not a MEASUREMENT element.
                    if (parent != null && parent.type != Model.Obiekty.itemNode.NodeType.Device && child.HasChildNodes && child.FirstChild.Name != "MEASUREMENT")
                        importChilds(nowy, child, tester);
                }
            }
        }

        /// <summary>
        /// Saves parsed tests for a node. Each test takes the node ID, the norm, and date and user
        /// from its first value, starts as PASS and is inserted so it gets an ID; then each value
        /// is inserted under that ID. If any value is FAIL, the test is set to FAIL and rewritten
        /// with updateTest.
        /// </summary>
        private void importer(Dictionary<Model.Obiekty.Test, List<Model.Obiekty.TestPrototype>> tests, Model.Obiekty.itemNode node, Settings.TesterModel tester, string Norm)
        {
            if (tests != null && tests.Count > 0)
            {
                foreach (Model.Obiekty.Test t in tests.Keys)
                {
                    Settings.Evaluate results = Settings.Evaluate.PASS;
                    t.treID = node.getID;
                    t.Norm = Norm;
                    t.Date = tests[t][0].TestDate;
                    t.USER = tests[t][0].Tester;
                    t.Evaluate = results;
                    t.TesterModel = tester;
                    // addTest must run before the values, because addValue writes TESTID into its
                    // SQL and that ID comes from this insert.
                    addTest(t);
                    foreach (Model.Obiekty.TestPrototype result in tests[t])
                    {
                        result.TESTID = t.ID;
                        addValue(result);
                        if (result.Evaluation == Settings.Evaluate.FAIL)
                        {
                            results = Settings.Evaluate.FAIL;
                        }
                    }
                    if (results != Settings.Evaluate.PASS)
                    {
                        t.setEvaluate(results);
                        updateTest(t);
                    }
                }
            }
        }

        /// <summary>
        /// Imports a whole XML file in one transaction and returns true after COMMIT. An exception
        /// that reaches this method rolls everything back and returns false; most helpers log their
        /// own errors and do not throw, so those failures do not roll back.
        /// </summary>
        public bool importStructure(string filePath, Settings.TesterModel tester)
        {
            try
            {
                OpenTransaction();
                Model.DostawcyDanych.Parsers.GMParser gm = new Parsers.GMParser(tester);
                System.Xml.XmlDocument doc = new XmlDocument();
                // With XmlResolver set to null, the document loads without fetching external DTDs
                // or entities.
                doc.XmlResolver = null;
                doc.Load(filePath);
                System.Xml.XmlNode root = null;
                // Content is read from the DATABASE element under the document root; when its
                // first child is named "customer" in any case, that child is used as the root
                // instead.
                string nxt = doc.DocumentElement.SelectSingleNode("/" + doc.DocumentElement.Name + "/DATABASE").FirstChild.Name.ToLower();
                if (nxt != "customer")
                    root = doc.DocumentElement.SelectSingleNode("/" + doc.DocumentElement.Name + "/DATABASE");
                else
                    root = doc.DocumentElement.SelectSingleNode("/" + doc.DocumentElement.Name + "/DATABASE").FirstChild;

                foreach (System.Xml.XmlNode node in root.ChildNodes)
                {
                    System.Xml.XmlNode myNode = node;
                    Model.Obiekty.itemNode nowy = Settings.itemFromXml(myNode, tester);
                    // A CUSTOMER element that itemFromXml does not turn into a node is tried again
                    // through its first child element.
                    if (nowy == null)
                    {
                        if (myNode.Name == "CUSTOMER")
                        {
                            myNode = node.FirstChild;
                            nowy = Settings.itemFromXml(myNode, tester);
                        }
                    }
                    if (nowy != null && tryGetNode(nowy)) //Mention that node already exists
                    {
                        Dictionary<Model.Obiekty.Test, List<Model.Obiekty.TestPrototype>> nteststo = gm.BetterParser(node); //Get all tests for device -> if exists
                        if (nteststo != null && nteststo.Keys.Count > 0)
                        {
                            importer(nteststo, nowy, tester, Settings.NormFromXml(myNode, tester));
                        }
                    }
                    else
                        if (nowy != null)
                        {
                            // New top-level nodes without a parent go under the customer, ID 1.
                            if (nowy.ParentNode == null)
                                nowy.updateValue(Model.Obiekty.itemNode.TREEFILED.TRE_ParentID, 1, true);
                            addNewItemNode(nowy);
                            Dictionary<Model.Obiekty.Test, List<Model.Obiekty.TestPrototype>> nteststo = gm.BetterParser(node);
                            if (nteststo != null && nteststo.Keys.Count > 0)
                            {
                                importer(nteststo, nowy, tester, Settings.NormFromXml(myNode, tester));
                            }
                        }
                    importChilds(nowy, myNode, tester);
                }
                CloseTransaction();
                return true;
            }
            catch (Exception err)
            {
                Logger.WriteError("DBM importStructure fail\n" + err.Message + "\nSource\n" + err.Source);
                Rollback();
                return false;
            }
        }


        /// <summary>
        /// Runs VACUUM to compact the file while the connection is open, then closes and releases
        /// the connection. SQLite refuses VACUUM inside an open transaction, and any such error is
        /// only logged.
        /// </summary>
        public void Dispose()
        {
            try
            {

                if (_connection != null && _connection.State == System.Data.ConnectionState.Open)
                {
                    SQLiteCommand cmd = _connection.CreateCommand();
                    cmd.CommandText = "VACUUM";
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
                    
                _connection.Close();
                _connection.Dispose();
            }
            catch (Exception er)
            {
                Logger.WriteError("DataBaseManagment DISPISE CONNECTION\n" + er.Message + "\n" + er.Source);
            }
        }

        /// <summary>
        /// Open Transaction
        /// </summary>
        public void OpenTransaction()
        {
            // Begins a transaction on the shared connection. SQLite rejects a second BEGIN before
            // COMMIT or ROLLBACK, so a method that opens its own transaction cannot run inside a
            // caller's.
            SQLiteCommand cmd = _connection.CreateCommand();
            cmd.CommandText = "BEGIN TRANSACTION";
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        /// <summary>
        /// Commit Transaction
        /// </summary>
        public void CloseTransaction()
        {
            // Commits the transaction begun by OpenTransaction; without one open, SQLite raises an
            // error that is not caught here.
            SQLiteCommand cmd = _connection.CreateCommand();
            cmd.CommandText = "COMMIT";
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        /// <summary>
        /// Same as Rollback, under another name.
        /// </summary>
        public void RollBack()
        {
            Rollback();
        }

        /// <summary>
        /// Rollback
        /// </summary>
        public void Rollback()
        {
            // Undoes everything since OpenTransaction; not caught, so without an open transaction
            // the error reaches the caller.
            SQLiteCommand cmd = _connection.CreateCommand();
            cmd.CommandText = "ROLLBACK";
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        /// <summary>
        /// The name goes into the SQL text unquoted, so it must be a valid SQLite identifier. A
        /// savepoint outside a transaction starts one itself, and inside one it nests.
        /// </summary>
        public void CreateSavePoint(string pointName)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "SAVEPOINT " + pointName;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM CreateSavePoint fail\n" + er.Message + "\nSource\n" + er.Source);
            }
        }

        /// <summary>
        /// Creates a savepoint with a random seven-character name and returns that name for
        /// ReleaseSavePoint or RollBackToSavePoint; empty string on error.
        /// </summary>
        public string CreateSavePoint()
        {
            try
            {
                string name = Model.Pomocnicze.StringOperations.RandomString(7);
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "SAVEPOINT " + name;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                return name;

            }
            catch (Exception er)
            {
                Logger.WriteError("DBM CreateSavePoint fail\n" + er.Message + "\nSource\n" + er.Source);
                return string.Empty;
            }
        }

        /// <summary>
        /// Releasing a savepoint keeps its changes and drops it and every savepoint made after it.
        /// </summary>
        public void ReleaseSavePoint(string pointName)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "RELEASE SAVEPOINT " + pointName;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM ReleaseSavePoint fail\n" + er.Message + "\nSource\n" + er.Source);
            }
        }

        /// <summary>
        /// SQLite's ROLLBACK TO undoes the changes but leaves the savepoint on the stack, so it is
        /// released right after.
        /// </summary>
        public void RollBackToSavePoint(string pointName)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "ROLLBACK TO SAVEPOINT " + pointName;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                ReleaseSavePoint(pointName);
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM RollBackToSavePoint fail\n" + er.Message + "\nSource\n" + er.Source);
            }
        }

        /// <summary>
        /// Reopens the shared connection after Close, for example after a file copy; the schema
        /// steps of the constructor are not run again.
        /// </summary>
        public void Open()
        {
            _connection.Open();
        }

        /// <summary>
        /// Closes the shared connection without disposing it, so Open can reuse it.
        /// </summary>
        public void Close()
        {
            _connection.Close();
        }

        /// <summary>
        /// Copies the image into the settings Files folder under a name that does not exist yet and
        /// inserts a NodePhoto row pointing at the copy, not marked as default. Returns the new
        /// photo ID, or -1 when no ID is read or on error.
        /// </summary>
        public long AddPhoto(Model.Obiekty.itemNode node, string PhotoPath)
        {
            try
            {
                        string path = String.Empty;
                        int i = 1;
                        do
                        {
                            path = (ProgramData.SettingsDirectory + "Files\\" + Path.GetFileName(PhotoPath) + i.ToString()).Replace((i - 1).ToString(), i.ToString());
                            i++;
                        }
                        while (File.Exists(path));

                        File.Copy(PhotoPath, path, true);
                        SQLiteCommand cmd = _connection.CreateCommand();
                        cmd.CommandText = "Insert INTO `NodePhoto` (`NOP_Path`, `NOP_IsDef`,`NOP_NodeId`) VALUES (@blob,@isDef,@nodeId);";
                        cmd.Parameters.Add("@blob", DbType.String).Value = path;
                        cmd.Parameters.Add("@isDef", DbType.Boolean).Value = false;
                        cmd.Parameters.Add("@nodeId", DbType.Int64).Value = node.getID;
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();

                        cmd.CommandText = "SELECT last_insert_rowid();";

                        object res = cmd.ExecuteScalar();
                        if(res != null)
                        {
                            return (long)res;
                        }
                return -1;
            }
            catch (Exception er)
            {
                Logger.WriteError("DBM AddPhoto\n" + er.Message + "\nSource:\n" + er.Source);
                return -1;
            }
        }


        /// <summary>
        /// Deletes every photo row of the node; the copied image files stay on disk. ExecuteScalar
        /// still runs the DELETE.
        /// </summary>
        public void DeletePhoto(Model.Obiekty.itemNode node)
        {
            try
            {
        
                        SQLiteCommand cmd = _connection.CreateCommand();
                        cmd.CommandText = "DELETE FROM `NodePhoto` Where `NOP_NodeId` =" + node.getID;
                        cmd.ExecuteScalar();
                        cmd.Dispose();
     


            }
            catch (Exception er)
            {
                Logger.WriteError("DBM DeletePhoto\n" + er.Message + "\nSource\n" + er.Source);
            }
        }

        /// <summary>
        /// Deletes one photo row, and only when it belongs to this node.
        /// </summary>
        public void DeletePhoto(Model.Obiekty.itemNode node,long PhotoId)
        {
            try
            {
        
                        SQLiteCommand cmd = _connection.CreateCommand();
                        cmd.CommandText = "DELETE FROM `NodePhoto` Where `NOP_NodeId` =" + node.getID + " And `NOPk_1_ID` = " + PhotoId;
                        cmd.ExecuteScalar();
     


            }
            catch (Exception er)
            {
                Logger.WriteError("DBM DeletePhoto\n" + er.Message + "\nSource\n" + er.Source);
            }
        }

        /// <summary>
        /// First clears the default flag on every photo of the node, then sets it on PhotoId. If
        /// PhotoId does not belong to the node, the node ends up with no default photo.
        /// </summary>
        public void SetPhotoAsDefault(Model.Obiekty.itemNode node, long PhotoId)
        {
            try
            {
                 
                        SQLiteCommand cmd = _connection.CreateCommand();
                        cmd.CommandText = "Update `NodePhoto` SET `NOP_IsDef` = @val Where `NOP_NodeId` =" + node.getID;
                        cmd.Parameters.Add("@val", DbType.Boolean).Value = false;
                        cmd.ExecuteScalar();
                        cmd.Parameters.Clear();
                        cmd.CommandText = "Update `NodePhoto` SET `NOP_IsDef` = @val Where `NOP_NodeId` =" + node.getID + " And `NOPk_1_ID` = " + PhotoId;
                        cmd.Parameters.Add("@val", DbType.Boolean).Value = true;
                        cmd.ExecuteScalar();


            }
            catch (Exception er)
            {
                Logger.WriteError("DBM SetPhotoAsDefault\n" + er.Message + "\nSource\n" + er.Source);
            }
        }
       
        /// <summary>
        /// Loads the image from its stored path, or null when no such photo exists for the node.
        /// Image.FromFile keeps the file locked until the returned Image is disposed, so the caller
        /// owns and must dispose it.
        /// </summary>
        public Image GetImageForNode(Model.Obiekty.itemNode node, long PhotoId)
        {
            try
            {

  
                        SQLiteCommand cmd = _connection.CreateCommand();
                        cmd.CommandText = "Select `NOP_Path` FROM `NodePhoto` Where `NOP_NodeId` = " + node.getID + " And `NOPk_1_ID` = " + PhotoId  ;
                        object res = cmd.ExecuteScalar();
                        if (res != null)
                        {
                            return Image.FromFile(res.ToString());
                        }
                        return null;
              


            }
            catch (Exception er)
            {
                Logger.WriteError("DBM GetImageForNode\n" + er.Message + "\nSource\n" + er.Source);
                return null;
            }
        }

        /// <summary>
        /// All images of a node keyed by photo ID; null, not an empty dictionary, when the node has
        /// no photos. One missing file fails the whole call, which returns null.
        /// </summary>
        public Dictionary<long, Image> GetAllImagesForNode(Model.Obiekty.itemNode node)
        {
            try
            {
 
                        SQLiteCommand cmd = _connection.CreateCommand();
                        cmd.CommandText = "Select `NOPk_1_ID`,`NOP_Path` FROM `NodePhoto` Where `NOP_NodeId` = " + node.getID ;
                        SQLiteDataAdapter dt = new SQLiteDataAdapter(cmd);
                        DataTable d = new DataTable();
                        dt.Fill(d);
                        if (d != null && d.Rows.Count > 0)
                        {
                            Dictionary<long, Image> res = new Dictionary<long, Image>();
                            foreach (DataRow r in d.Rows)
                            {
                                res.Add((long)r["NOPk_1_ID"], Image.FromFile(r["NOP_Path"].ToString()));
                            }
                            return res;
                        }
                        return null;
           


            }
            catch (Exception er)
            {
                Logger.WriteError("DBM GetAllImagesForNode\n" + er.Message + "\nSource\n" + er.Source);
                return null;
            }
        }

        /// <summary>
        /// First photo of the node marked as default, with its ID through Id; Id is -1 and the
        /// result null when there is none or on error.
        /// </summary>
        public Image GetDefaultPhotoForNode(Model.Obiekty.itemNode node,out long Id)
        {
            try
            {
       
 
                        SQLiteCommand cmd = _connection.CreateCommand();
                        cmd.CommandText = "Select `NOPk_1_ID`,`NOP_Path` FROM `NodePhoto` Where `NOP_NodeId` = " + node.getID + " AND `NOP_IsDef` = @val";
                        cmd.Parameters.Add("@val", DbType.Boolean).Value = true;
                        SQLiteDataAdapter dt = new SQLiteDataAdapter(cmd);
                        DataTable d = new DataTable();
                        dt.Fill(d);
                        if(d != null && d.Rows.Count > 0)
                        {
                            DataRow r = d.Rows[0];
                            Id = (long)r["NOPk_1_ID"];
                            return Image.FromFile(r["NOP_Path"].ToString());
                        }
                        Id = -1;
                        return null;
               


            }
            catch (Exception er)
            {
                Id = -1;
                Logger.WriteError("DBM GetDefaultPhotoForNode\n" + er.Message + "\nSource\n" + er.Source);
                return null;
            }
        }


        #region OtherTests

        /// <summary>
        /// Saves an other test header stamped with the current time, then one sub-test row per
        /// entry, each pointing at the header's new row ID through OTS_OTTID. Runs in its own
        /// transaction, so it cannot be called inside another one; an error is logged and the
        /// COMMIT after the handler still keeps whatever was inserted before it.
        /// </summary>
        public void AddOtherTest(Model.Obiekty.Test test, Model.Obiekty.OtherTest otherTest)
        {
            OpenTransaction();
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                DateTime date = DateTime.Now;
                cmd.CommandText = "Insert into `OtherTests` (`OTE_Name`,`OTE_TESTID`,`OTE_DATE`) VALUES (@name,@testID,@date);";
                cmd.Parameters.AddWithValue("@name", otherTest.Name);
                cmd.Parameters.AddWithValue("@testID", test.ID);
                cmd.Parameters.AddWithValue("@date", date);
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                long LastInsertID = -1;
                cmd.CommandText = "SELECT last_insert_rowid();";
                object res = cmd.ExecuteScalar();
                if (res != null)
                {
                    long.TryParse(res.ToString(), out LastInsertID);
                }
                foreach (Model.Obiekty.OtherSubTest subTest in otherTest.TestList)
                {
                    cmd.CommandText = "Insert into `OtherSubTest` (`OTS_Name`,`OTS_Value`,`OTS_Limit`,`OTS_Evaluate`,`OTS_TemplateID`,`OTS_TESTID`,`OTS_OTTID`, `OT_Description`) VALUES(@name,@value,@limit,@eval,@templateid,@testid,@parentID, @description);";
                    cmd.Parameters.AddWithValue("@name", subTest.Name);
                    cmd.Parameters.AddWithValue("@value", subTest.GetValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Value));
                    cmd.Parameters.AddWithValue("@limit", subTest.GetValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Limit));
                    cmd.Parameters.AddWithValue("@eval", (int)subTest.TryGetEvaluate());
                    cmd.Parameters.AddWithValue("@templateid", otherTest.ID);
                    cmd.Parameters.AddWithValue("@testid", test.ID);
                    cmd.Parameters.AddWithValue("@parentID", LastInsertID);
                    cmd.Parameters.AddWithValue("@description", subTest.GetValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Description));
                    cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                }
                cmd.Dispose();
            }
            catch (Exception err)
            {
                Logger.WriteError("AddOtherTest " + err.Message + "\n" + err.Source);
            }
            CloseTransaction();
        }

        public void DeleteOtherTest(long testID)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select OTEK_1_ID from `OtherTests` where `OTE_TESTID`=" + testID;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception err)
            {
                Logger.WriteError("DeleteOtherTest " + err.Message + "\n" + err.Source);
            }
        }

        /// <summary>
        /// Finds the header by test ID and an exact OTE_DATE match, so otherTest.Date must be the
        /// stored value, as GetOtherTestForNode reads it. Then the header and its sub-test rows are
        /// deleted.
        /// </summary>
        public void DeleteOtherTest(Model.Obiekty.Test test, Model.Obiekty.OtherTest otherTest)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select OTEK_1_ID from `OtherTests` where `OTE_TESTID`=" + test.ID + " and `OTE_DATE` = @date;";
                cmd.Parameters.AddWithValue("@date", otherTest.Date);
                object id = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                cmd.ExecuteNonQuery();
                if (id != null)
                {
                    cmd.CommandText = "Delete from `OtherTests` where `OTEK_1_ID` = " + id.ToString();
                    int df = cmd.ExecuteNonQuery();
                    cmd.CommandText = "Delete from `OtherSubTest` where  `OTS_OTTID` = " + id.ToString();
                    df = cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
            }
            catch (Exception err)
            {
                Logger.WriteError("DeleteOtherTest " + err.Message + "\n" + err.Source);
            }
        }

        /// <summary>
        /// Writes the value and evaluation of each sub-test by its ID in one transaction; on error
        /// the transaction is committed anyway and the error logged.
        /// </summary>
        public void UpdateOtherTest(Model.Obiekty.OtherTest test)
        {
            try
            {
                OpenTransaction();
                SQLiteCommand cmd = _connection.CreateCommand();
                foreach (Model.Obiekty.OtherSubTest ost in test.TestList)
                {
                    cmd.CommandText = "Update `OtherSubTest` SET `OTS_Value` = @value ,OTS_Evaluate =@eval  where OTSk_1_ID =" + ost.ID;
                    cmd.Parameters.AddWithValue("@value", ost.GetValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Value));
                    cmd.Parameters.AddWithValue("@eval", (int)ost.TryGetEvaluate());
                    cmd.ExecuteNonQuery();
                }
                CloseTransaction();
            }
            catch (Exception err)
            {
                CloseTransaction();
                Logger.WriteError("UpdateOtherTest " + err.Message + "\n" + err.Source);
            }
        }

        /// <summary>
        /// Loads all other test headers of a test, each with its sub-tests, and sets node as their
        /// parent node. Returns null after logging on error.
        /// </summary>
        public List<Model.Obiekty.OtherTest> GetOtherTestForNode(Model.Obiekty.itemNode node, Model.Obiekty.Test test)
        {
            try
            {
                List<Model.Obiekty.OtherTest> res = new List<Model.Obiekty.OtherTest>();
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select * from `OtherTests` where `OTE_TESTID`=" + test.ID + ";";
                DataTable ttt = new DataTable();
                SQLiteDataAdapter accesstt = new SQLiteDataAdapter(cmd);
                accesstt.Fill(ttt);
                foreach (DataRow rrr in ttt.Rows)
                {
                    Model.Obiekty.OtherTest newTest = new Model.Obiekty.OtherTest();
                    newTest.Name = rrr["OTE_Name"].ToString();
                    newTest.Date = (DateTime)rrr["OTE_DATE"];
                    res.Add(newTest);
                    newTest.TestList = new List<Model.Obiekty.OtherSubTest>();
                    cmd.CommandText = "Select * from `OtherSubTest` where `OTS_OTTID` =" + rrr["OTEK_1_ID"].ToString();
                    accesstt = new SQLiteDataAdapter(cmd);
                    DataTable ttt2 = new DataTable();
                    accesstt.Fill(ttt2);
                    newTest.ParentNode = node;
                    foreach (DataRow r in ttt2.Rows)
                    {
                        Model.Obiekty.OtherSubTest subTest = new Model.Obiekty.OtherSubTest();
                        subTest.Owner = newTest;
                        subTest.Name = r["OTS_Name"].ToString();
                        subTest.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Limit, r["OTS_Limit"]);
                        subTest.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Value, r["OTS_Value"]);
                        subTest.ID = (long)r["OTSk_1_ID"];
                        // int.TryParse writes 0 when it fails, so an unreadable evaluation is
                        // stored as 0, not as the initial -1.
                        int evas = -1;
                        int.TryParse(r["OTS_Evaluate"].ToString(), out evas);
                        subTest.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Evaluate, evas);
                        subTest.AddValue(Model.Obiekty.OtherSubTest.TreeField.MyST_Description, r["OT_Description"]);
                        newTest.TestList.Add(subTest);
                    }
                }
                return res;
            }
            catch (Exception err)
            {
                Logger.WriteError(err);
                return null;
            }
        }

        /// <summary>
        /// Template IDs of every sub-test over all tests of the node, duplicates included; null
        /// when the node's tests cannot be read.
        /// </summary>
        public List<long> GetTemplateID(Model.Obiekty.itemNode node)
        {
            try
            {
                List<Model.Obiekty.Test> tests = getTestForNode(node);
                if (tests != null)
                {
                    List<long> res = new List<long>();
                    SQLiteCommand cmd = _connection.CreateCommand();
                    foreach (Model.Obiekty.Test test in tests)
                    {
                        cmd.CommandText = "Select `OTS_TemplateID` from `OtherSubTest` where `OTS_TESTID` =" + test.ID;
                        SQLiteDataAdapter adap = new SQLiteDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        adap.Fill(dt);
                        foreach (DataRow t in dt.Rows)
                        {
                            res.Add((long)t["OTS_TemplateID"]);
                        }
                    }

                    return res;
                }

                return null;
            }
            catch (Exception err)
            {
                Logger.LogError(err);
                return null;
            }
        }

        #endregion OtherTests

        #region MedicalStructures

        /// <summary>
        /// Saves one MedicalTests row per result key, each carrying the same test ID, test type and
        /// overall evaluation.
        /// </summary>
        public void AddMedicalResults(Model.Obiekty.Test test, Model.Obiekty.TestsStructure.DFPlus.MedicalTest result)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Insert into `MedicalTests` (`TestID`,`TestType`,`ResKey`,`ResVal`,`ResDescription`,`MED_EVAL`) Values(@testId,@testType,@resKey,@resVal,@resDesc,@eval)";

            

                foreach (DranelorFetcher.Structures.Base.MemoryStructure.ResultIdentificator s in result.ResultsValues.Keys)
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@testId", test.ID);
                    cmd.Parameters.AddWithValue("@testType", result.Type.ToString());
                    cmd.Parameters.AddWithValue("@resKey", s.ToString());
                    cmd.Parameters.AddWithValue("@resVal", result.ResultsValues[s]);
                    cmd.Parameters.AddWithValue("@resDesc", result.GetDescriptionForField(s));
                    cmd.Parameters.AddWithValue("@eval", (int)result.Evaluation);
                    cmd.ExecuteNonQuery();
                }
                cmd.Dispose();
            }
            catch (Exception err)
            {
                Logger.WriteError("AddMedicalResults fials\n" + err.Message + "\n" + err.Source);
            }
        }

        /// <summary>
        /// Rebuilds medical tests from rows ordered by TestType: a new object starts whenever the
        /// type differs from the last one, otherwise the row's result joins the last object.
        /// Example: rows of types A, A, B give two objects, A with two results and B with one. Each
        /// object ends with the ID of its last row and the TESTS ID in TestTableID.
        /// </summary>
        public List<Model.Obiekty.TestsStructure.DFPlus.MedicalTest> ReterviveMedicalResults(Model.Obiekty.Test test)
        {
            try
            {
                List<Model.Obiekty.TestsStructure.DFPlus.MedicalTest> res = new List<Model.Obiekty.TestsStructure.DFPlus.MedicalTest>();
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select * from `MedicalTests` where `TestID`=" + test.ID + " ORDER BY `TestType`";
                DataTable dt = new DataTable();
                SQLiteDataAdapter acc = new SQLiteDataAdapter(cmd);
                acc.Fill(dt);
                string LastTest = string.Empty;
                foreach (DataRow r in dt.Rows)
                {
                    Model.Obiekty.TestsStructure.DFPlus.MedicalTest nextTest = null;
                    if (r["TestType"].ToString() != LastTest)
                    {
                        nextTest = new Model.Obiekty.TestsStructure.DFPlus.MedicalTest(r);
                        res.Add(nextTest);
                        LastTest = nextTest.Type.ToString();

                    }
                    else
                    {
                        nextTest = res[res.Count - 1];
                    }
                    // When AddResult throws for a row, the row starts a new object of its own
                    // instead of being dropped.
                    try
                    {
                        nextTest.AddResult(r["ResKey"].ToString(), r["ResVal"].ToString(),r["ResDescription"].ToString());
                    }
                    catch (Exception)
                    {

                        nextTest = new Model.Obiekty.TestsStructure.DFPlus.MedicalTest(r);
                        res.Add(nextTest);
                        LastTest = nextTest.Type.ToString();
                        nextTest.AddResult(r["ResKey"].ToString(), r["ResVal"].ToString(), r["ResDescription"].ToString());

                    }nextTest.ID = (long)r["ID"];
                    nextTest.TestTableID = test.ID;
                }
                cmd.Dispose();
                acc.Dispose();
                dt.Dispose();
                return res;
            }
            catch (Exception err)
            {
                Logger.WriteError("ReterviveMedicalResults fials\n" + err.Message + "\n" + err.Source);
                return null;
            }
        }

        /// <summary>
        /// Delegates to the overload taking a TESTS ID, which removes every medical row of that
        /// test.
        /// </summary>
        public void DeleteMedicalResults(Model.Obiekty.Test test)
        {
            DeleteMedicalResults(test.ID);
        }

        /// <summary>
        /// Removes only the rows of one medical test type within its test, one row at a time by ID.
        /// Errors are swallowed without logging.
        /// </summary>
        public void DeleteMedicalResults(Model.Obiekty.TestsStructure.DFPlus.MedicalTest test)
        {
            SQLiteCommand cmd = _connection.CreateCommand();
            try
            {
                cmd.CommandText = "Select * from `MedicalTests` where `TestID`=" + test.TestTableID + " AND  `TestType`=@type ORDER BY `TestType`";
                cmd.Parameters.AddWithValue("@type",test.Type.ToString());
                SQLiteDataAdapter accs = new SQLiteDataAdapter(cmd);
                DataTable d = new DataTable();
                accs.Fill(d);
                foreach (DataRow r in d.Rows)
                {
                    cmd.CommandText = "Delete from `MedicalTests` where `ID` = " + r["ID"].ToString();
                    cmd.ExecuteNonQuery();
                }
                cmd.Dispose();
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Removes all medical rows of a TESTS ID in one statement; used by the test delete
        /// methods.
        /// </summary>
        private void DeleteMedicalResults(long id)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Delete from `MedicalTests` where `TestID` = " + id;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception err)
            {
                Logger.WriteError("DeleteMedicalResults fials\n" + err.Message + "\n" + err.Source);
            }
        }
        #endregion

        #region Files

        /// <summary>
        /// Unlike photos and binary values, attached files keep their bytes in the NOD_BLOB column.
        /// The new row ID is copied into file.ID so later renames and deletes can find the row.
        /// </summary>
        public void AddFileToNode(Model.Obiekty.itemNode node, Model.Pomocnicze.FileSettings file)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Insert into `NodeFiles` (`NOD_Name`,`NOD_Type`,`NOD_DATE`,`NOD_BLOB`,`NOD_ITEMID`) VALUES (@name,@type,@date,@blob,@itemid);";
                cmd.Parameters.AddWithValue("@name", file.fileName);
                cmd.Parameters.AddWithValue("@type", file.fileType);
                cmd.Parameters.AddWithValue("@date", file.creationTime);
                cmd.Parameters.AddWithValue("@blob", file.blob);
                cmd.Parameters.AddWithValue("@itemid", node.getID);
                cmd.ExecuteNonQuery();
                cmd.CommandText = "SELECT last_insert_rowid();";

                object res = cmd.ExecuteScalar();
                if (res != null)
                    file.ID = (long)res;
                cmd.Dispose();
            }
            catch (Exception err)
            {
                Logger.WriteError("DBM, Cannot add file to node\n" + err.Message + "\n" + err.Source);
            }
        }
        /// <summary>
        /// Renames a stored file by its ID; the bytes are not touched.
        /// </summary>
        public void UpdateFileName(Model.Pomocnicze.FileSettings file)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "UPDATE `NodeFiles` SET `NOD_Name` = @name WHERE `NODk_1_ID`=" + file.ID;
                cmd.Parameters.AddWithValue("@name", file.fileName);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception err)
            {
                Logger.WriteError("DBM, UpdateFileName\n" + err.Message + "\n" + err.Source);
            }
        }

        /// <summary>
        /// Deletes the file only when it belongs to the given node.
        /// </summary>
        public void DeleteFileFromNode(Model.Obiekty.itemNode node, Model.Pomocnicze.FileSettings file)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Delete from `NodeFiles` where `NOD_ITEMID` = @NodeID AND `NODk_1_ID` = @fileID";
                cmd.Parameters.AddWithValue("@NodeID", node.getID);
                cmd.Parameters.AddWithValue("@fileID", file.ID);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception err)
            {
                Logger.WriteError("DBM, Cannot delete file from node\n" + err.Message + "\n" + err.Source);
            }
        }

        /// <summary>
        /// Deletes every stored file of the node; deleteItemNode calls this.
        /// </summary>
        public void DeleteFileFromNode(Model.Obiekty.itemNode node)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Delete from `NodeFiles` where `NOD_ITEMID` = @NodeID";
                cmd.Parameters.AddWithValue("@NodeID", node.getID);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception err)
            {
                Logger.WriteError("DBM, Cannot delete file from node\n" + err.Message + "\n" + err.Source);
            }
        }

        /// <summary>
        /// Returns file metadata only, without the bytes, which GetBlobData reads on demand. The
        /// creation date cast needs a non-null DATETIME, or the call returns null.
        /// </summary>
        public List<Model.Pomocnicze.FileSettings> GetNodeFiles(Model.Obiekty.itemNode node)
        {
            try
            {
                List<Model.Pomocnicze.FileSettings> res = new List<Model.Pomocnicze.FileSettings>();
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "SELECT `NODk_1_ID` ,`NOD_Name`, `NOD_Type`,`NOD_DATE` ,`NOD_ITEMID` FROM `NodeFiles` where NOD_ITEMID =" + node.getID;
                SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                foreach (DataRow r in dt.Rows)
                {
                    Model.Pomocnicze.FileSettings f = new Model.Pomocnicze.FileSettings();
                    f.ID = (long)r["NODk_1_ID"];
                    f.fileName = r["NOD_Name"].ToString();
                    f.fileType = r["NOD_Type"].ToString();
                    f.creationTime = (DateTime)r["NOD_DATE"];
                    res.Add(f);
                }
                return res;
            }
            catch (Exception err)
            {
                Logger.WriteError("DBM, GetNodeFiles fails\n" + err.Message + "\n" + err.Source);
                return null;
            }
        }

        /// <summary>
        /// Returns the stored bytes of one file; a missing row gives null, since the cast of a null
        /// result gives null.
        /// </summary>
        public byte[] GetBlobData(Model.Pomocnicze.FileSettings file)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "SELECT `NOD_BLOB` FROM `NodeFiles` where `NODk_1_ID` =" + file.ID;
                return (byte[])cmd.ExecuteScalar();
            }
            catch (Exception err)
            {
                Logger.WriteError("DBM, GetBlobData fails\n" + err.Message + "\n" + err.Source);
                return null;
            }
        }

        #endregion

        #region CustomerSettings
        /// <summary>
        /// Config keys are the customer's short name directly followed by the setting name, e.g.
        /// short name "12" and setting "X" give "12X". INSERT OR REPLACE overwrites an existing key
        /// through the unique index on CON_KEY.
        /// </summary>
        public void SaveCustomerSettings(Model.Obiekty.itemNode customer, ProgramData.SettingKeys key, string value)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "INSERT OR REPLACE INTO `Config` (`CON_Key` , `CON_Value`) VALUES (@key,@val);";
                cmd.Parameters.Add("@key", DbType.String).Value = customer.ShortName + key.ToString();
                cmd.Parameters.Add("@val", DbType.String).Value = value;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception er)
            {
                Logger.WriteError("SaveCustomerSettings DBM fails\n" + er.Message + "\n" + er.Source);
            }
        }
        /// <summary>
        /// Reads the value stored under the same combined key as SaveCustomerSettings; empty string
        /// when missing or on error.
        /// </summary>
        public string LoadCustomerSettings(Model.Obiekty.itemNode customer, ProgramData.SettingKeys key)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "Select `CON_Value` from  `Config` where `CON_Key` = @val";
                cmd.Parameters.Add("@val", DbType.String).Value = customer.ShortName + key.ToString();
                object res = cmd.ExecuteScalar();
                if (res != null)
                {
                    return res.ToString();
                }
                return string.Empty;


            }
            catch (Exception er)
            {
                Logger.WriteError("LoadCustomerSettings DBM fails\n" + er.Message + "\n" + er.Source);
                return string.Empty;
            }
        }

        #endregion
        #region Values for electrical installation nodes

        /// <summary>
        /// The newest values of the given test types among the tests of a node, newest test first,
        /// at most count of them (the local counterpart of the engine's queries of the same name).
        /// </summary>
        private List<Model.Obiekty.TestPrototype> GetLastValues(Int64 nodeId, int count, params Settings.TestType[] types)
        {
            // Walks the node's tests newest first and each test's values in the order
            // getAsociatedTests returns them, keeping values of the given types. The size check
            // comes before each value, so the walk stops once count values are kept; count 0
            // returns an empty list. An unknown node or unreadable tests also give an empty list.
            List<Model.Obiekty.TestPrototype> values = new List<Model.Obiekty.TestPrototype>();
            Model.Obiekty.itemNode node = getNodeById(nodeId);
            if (node == null)
                return values;
            List<Model.Obiekty.Test> tests = getTestForNode(node);
            if (tests == null)
                return values;
            // OrderByDescending is stable, so tests with equal dates keep the order getTestForNode
            // read them in.
            foreach (Model.Obiekty.Test test in tests.OrderByDescending(t => t.Date))
            {
                List<Model.Obiekty.TestPrototype> testValues = getAsociatedTests(test);
                if (testValues == null)
                    continue;
                foreach (Model.Obiekty.TestPrototype value in testValues)
                {
                    if (values.Count == count)
                        return values;
                    if (types.Contains(value.TestType))
                        values.Add(value);
                }
            }
            return values;
        }

        /// <summary>
        /// Up to 8 newest values of the four types IDN_UIDN, IDN_ta, IF_UIDN and IF_ID.
        /// </summary>
        public List<Model.Obiekty.TestPrototype> GetRCDValues(Int64 RcdNodeId)
        {
            return GetLastValues(RcdNodeId, 8, Settings.TestType.IDN_UIDN, Settings.TestType.IDN_ta, Settings.TestType.IF_UIDN, Settings.TestType.IF_ID);
        }

        /// <summary>
        /// Newest U value of the node, or null through FirstOrDefault when there is none.
        /// </summary>
        public Model.Obiekty.TestPrototype GetDCUValue(Int64 DCMeasuringPointId)
        {
            return GetLastValues(DCMeasuringPointId, 1, Settings.TestType.U).FirstOrDefault();
        }

        /// <summary>
        /// Up to 4 newest values of types U and RINS, mixed in test order.
        /// </summary>
        public List<Model.Obiekty.TestPrototype> GetACValues(Int64 ACMeasuringPointId)
        {
            return GetLastValues(ACMeasuringPointId, 4, Settings.TestType.U, Settings.TestType.RINS);
        }

        /// <summary>
        /// Newest U value, or null when there is none.
        /// </summary>
        public Model.Obiekty.TestPrototype GetPlugUValue(Int64 PlugId)
        {
            return GetLastValues(PlugId, 1, Settings.TestType.U).FirstOrDefault();
        }

        /// <summary>
        /// Up to 2 newest values of types RLO and ICLAMP.
        /// </summary>
        public List<Model.Obiekty.TestPrototype> GetGroundingValues(Int64 GroundingId)
        {
            return GetLastValues(GroundingId, 2, Settings.TestType.RLO, Settings.TestType.ICLAMP);
        }

        #endregion
    }
}
