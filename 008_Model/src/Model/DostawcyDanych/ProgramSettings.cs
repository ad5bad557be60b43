using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Model.Obiekty;
using System.IO;
using Model.Pomocnicze;
using System.Data;
using System.Xml;
using System.Drawing;
using System.Security.Cryptography;

namespace Model.DostawcyDanych
{
    public class ProgramSettings : ISettings
    {
        /// <summary>
        /// Directory prefix that all file and folder paths are built on by plain string
        /// concatenation (for example + "UserData" or + "Files\\"), so it has to end with a
        /// separator. When the constructor gets null it stays null, and C# concatenation treats
        /// null as empty, so every path then resolves against the working directory.
        /// </summary>
        private string settingsDirecotry;
        /// <summary>
        /// Name of the per-product settings file ("setting" + product name + ".db"). It holds the
        /// Settings key/value table that setValue, getValue, getBlobValue and setBlobValue reach
        /// through their own short-lived connections.
        /// </summary>
        private string dataBaseFile;
        /// <summary>
        /// File name of the shared database. Its open connection is kept in globalValuesConnection,
        /// and it is rebuilt together with the settings file when update() finds version 0.
        /// </summary>
        private string globalValues;
        /// <summary>
        /// Static, so the lock in prepareStructure serializes the create-or-open step across every
        /// instance in the process, not just within one object.
        /// </summary>
        static private object syncRoot = new object();

        /// <summary>
        /// The one open connection to global.db, used by nearly every method below. It is opened in
        /// prepareStructure (or in clone for the copy), closed before update() deletes the files,
        /// and otherwise closed only by Dispose.
        /// </summary>
        private SQLiteConnection globalValuesConnection;
        /// <summary>
        /// Set to true only by the create branch of prepareStructure, when no settings file
        /// existed. It decides whether the constructor copies the demo data and is what
        /// isFirstStart reports.
        /// </summary>
        private bool firstStart = false;

        /// <summary>
        /// Schema version that a freshly created install records, and the target that update()
        /// migrates older files up to. Raising it needs a new step at the end of update() and the
        /// same schema change in prepareStructure, because fresh installs skip the migration
        /// entirely.
        /// </summary>
        private int SettingsVersion = 8;
    
        /// <summary>
        /// Leaves every field unset and opens nothing. clone uses it and fills the fields itself,
        /// and any other caller would have to do the same before calling a method that touches the
        /// connection or the paths.
        /// </summary>
        public ProgramSettings()
        {
            
        }
        /// <summary>
        /// The order matters. prepareStructure must run before anything uses globalValuesConnection
        /// or reads dbVersion. prepareForData must create UserData and Files before
        /// PrepareDemoFiles copies into them. update() runs last, so it reads the dbVersion that a
        /// fresh creation has just written and finds nothing to migrate.
        /// </summary>
        public ProgramSettings(string DataPath)
        {
            if (DataPath != null)
                settingsDirecotry = DataPath;
            // The settings file name depends on the WinForms product name, so a build with another
            // product name starts with its own settings file, while global.db keeps a fixed name.
            dataBaseFile = "setting" + System.Windows.Forms.Application.ProductName + ".db";
            globalValues = "global.db";
            prepareStructure(settingsDirecotry+ dataBaseFile);
            prepareForData();
            // Only a newly created settings file triggers the demo copy; an existing install never
            // gets the demo data again through this path.
            if (firstStart)
            {
                PrepareDemoFiles();
            }
            // Runs on every start. For a file created moments ago the stored version already
            // equals SettingsVersion, so no block inside runs.
            update();
        }
        /// <summary>
        /// Installs the demo customer. It copies the demo database into UserData and copies each
        /// demo attachment into Files. It then points the matching NodePhoto rows of the copied
        /// database at the copied files and records that database as lastDataBase. Any failure is
        /// logged between two banner lines and swallowed, so the files copied before the failure
        /// stay in place.
        /// </summary>
        public void PrepareDemoFiles()
        {
            try
            {
                //find and prepare copy source
                String PathString = System.Windows.Forms.Application.ExecutablePath.Replace(Path.GetFileName(System.Windows.Forms.Application.ExecutablePath), "");
                // The executable's file name was cut from its full path to get its folder, and the
                // trailing backslash is guaranteed here so that DEMO_DATA\ and the subfolders can
                // be appended directly.
                if (!PathString.EndsWith(@"\")) { PathString = PathString + @"\"; }
                PathString += "DEMO_DATA\\";
                //copy dtabase
                File.Copy(PathString + "\\CustomerDB\\alpha1.gmf",settingsDirecotry+"UserData\\alpha1.gmf");
                //copy files
                SQLiteConnection dbConn = new SQLiteConnection("Data Source=" + settingsDirecotry + "UserData\\alpha1.gmf;Version=3;PRAGMA count_changes=OFF;PRAGMA temp_store=MEMORY;PRAGMA encoding = \"UTF-8\";PRAGMA locking_mode = EXCLUSIVE;");
                // The database was copied with File.Copy without an overwrite flag, which throws
                // when the target already exists, so a second run against an existing UserData
                // copy ends in the catch before any attachment is copied. The connection opens the
                // user's copy, not the demo source, so the path rewrite below changes only the
                // copy.
                dbConn.Open();
                SQLiteCommand cmdconn = dbConn.CreateCommand();
                // All NodePhoto updates run in one explicit transaction on this connection, so
                // they are committed together by the COMMIT after the loop.
                cmdconn.CommandText = "BEGIN TRANSACTION";
                cmdconn.ExecuteNonQuery();
                // Every file in the demo Files folder is copied under the same name into the
                // settings Files folder. File.Copy without overwrite throws if a file of that name
                // is already there, which also stops the loop and skips the commit.
                foreach (string Fle in Directory.GetFiles(PathString + "\\Files"))
                {
                    string FleName = Path.GetFileName(Fle);
                    string targetLocation = settingsDirecotry + "Files\\" + FleName;
                    File.Copy(Fle, targetLocation);
                    // LIKE '%' || @fileName matches every stored photo path that ends with the
                    // file name, whatever folder it named before. Example: a row holding
                    // "D:\old\photo.jpg" and the file photo.jpg gets settingsDirecotry +
                    // "Files\photo.jpg". In SQLite, LIKE ignores ASCII case, and % or _ inside the
                    // file name act as wildcards.
                    cmdconn.CommandText = "UPDATE `NodePhoto` SET NOP_Path =@path WHERE NOP_Path Like '%' || @fileName";
                    cmdconn.Parameters.Add("@path", DbType.String).Value = targetLocation;
                    cmdconn.Parameters.Add("@fileName", DbType.String).Value = FleName;
                    cmdconn.ExecuteNonQuery();
                    // The same command object is reused for each file, so its parameters are
                    // cleared here; otherwise the next round would add a second @path and
                    // @fileName beside the old ones.
                    cmdconn.Parameters.Clear();
                }
                cmdconn.CommandText = "COMMIT";
                cmdconn.ExecuteNonQuery();
                cmdconn.Dispose();
                dbConn.Close();

                // lastDataBase is written only after the commit and close succeed, so
                // getLastDatabase only ever points at a fully prepared demo copy; a failure above
                // skips this line.
                setValue("lastDataBase", settingsDirecotry + "UserData\\alpha1.gmf");
            }
            catch (Exception ex)
            {
                Logger.LogInfo("_____________________PrepareDemoFiles ERROR________________________");
                Logger.LogError(ex);
                Logger.LogInfo("__________________END OF PrepareDemoFiles ERROR_____________________");
            }
        }
        /// <summary>
        /// Adds one column to a table with ALTER TABLE. The table, column and type are written
        /// straight into the SQL, so callers pass only fixed names. Every exception is swallowed,
        /// including the error SQLite raises when the column already exists, so a migration step
        /// that calls this can run again without stopping.
        /// </summary>
        private void UpdateTable(string tableName, string AddColumn, string DataType, SQLiteConnection _connection)
        {
            try
            {
                SQLiteCommand cmd = _connection.CreateCommand();
                cmd.CommandText = "ALTER TABLE `" + tableName + "` ADD `" + AddColumn + "` " + DataType + ";";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "UPDATE `" + tableName + "` SET `" + AddColumn + "` ='" + string.Empty + "' where `" + AddColumn + "` IS NULL;";
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Brings an existing install up to SettingsVersion. The stored dbVersion is read from the
        /// settings file, and each block performs one schema step, saves the next version number at
        /// once and raises the local copy so that the following block fires in the same run.
        /// Example: an install at 5 runs the 5, 6 and 7 blocks and ends at 8. Because the version
        /// is saved after each step, a failure stops the chain, the outer catch logs it, and the
        /// next start resumes at the first unfinished step.
        /// </summary>
        private void update()
        {
            try
            {
                int DataBaseVersion = 0;
                // getValue returns null when the key is missing, and TryParse leaves 0 for text
                // that is not a number, so either case is treated as version 0.
                object v = getValue(ProgramData.SettingKeys.dbVersion.ToString());
                if (v != null)
                    int.TryParse(v.ToString(), out DataBaseVersion);
                if (DataBaseVersion < SettingsVersion)
                {

                    // Version 0 also covers a settings file that has no dbVersion key. The global
                    // connection is closed first so that both files can be deleted, and
                    // prepareStructure and prepareForData then build them again from scratch
                    // before the version is set to 1.
                    if (DataBaseVersion < 1)
                    {
                        globalValuesConnection.Close();
                        File.Delete(settingsDirecotry + dataBaseFile);
                        File.Delete(settingsDirecotry + globalValues);
                        prepareStructure(settingsDirecotry + dataBaseFile);
                        prepareForData();
                        User usr = new User("admin", "admin", string.Empty, User.userType.admin); usr.Name = "ADMIN";
                        createUser(null, usr);
                        setValue(ProgramData.SettingKeys.dbVersion.ToString(), "1");
                    }
                    // Adds the Limits table used by AddLimit, RemoveLimit and GetLimits. This
                    // block and the next test with <, while the later ones test for equality; the
                    // chain still works because each block raises DataBaseVersion before the next
                    // test.
                    if (DataBaseVersion < 2)
                    {
                        SQLiteCommand cmdCon= globalValuesConnection.CreateCommand();
                        cmdCon.CommandText = "CREATE TABLE `Limits` (`Lik_1_ID` INTEGER PRIMARY KEY,`Li_Type` TEXT, `Li_Value` TEXT);";
                        cmdCon.ExecuteNonQuery();
                        setValue(ProgramData.SettingKeys.dbVersion.ToString(), "2");
                        DataBaseVersion = 2;

                    }
                    // Adds the Inspector table read and written by the Inspector region at the end
                    // of the class.
                    if (DataBaseVersion < 3)
                    {
                        SQLiteCommand cmdCon = globalValuesConnection.CreateCommand();
                        cmdCon.CommandText = "CREATE TABLE `Inspector` (`Ink_1_ID` INTEGER PRIMARY KEY,`In_Name` TEXT, `In_IsDefault` BOOLEAN);";
                        cmdCon.ExecuteNonQuery();
                        setValue(ProgramData.SettingKeys.dbVersion.ToString(), "3");
                        DataBaseVersion = 3;
                    }
                    // Moves stored blobs out of the settings table. Each Settings row with a
                    // non-empty SET_BLOB has its bytes written to a new file under Files, and the
                    // path is stored in SET_TEXT, which is where getBlobValue and setBlobValue
                    // look from this version on. A separate connection to the settings file is
                    // opened because the Settings table is not in global.db.
                    if (DataBaseVersion == 3)
                    {
                        SQLiteConnection cmdCon = new SQLiteConnection();
                        string DataB = settingsDirecotry + "//" + dataBaseFile;
                        cmdCon.ConnectionString = "Data Source=" + DataB + ";Version=3;PRAGMA count_changes=OFF;PRAGMA temp_store=MEMORY;PRAGMA encoding = \"UTF-8\";PRAGMA locking_mode = EXCLUSIVE;";
                        cmdCon.Open();
                        // Adds SET_TEXT first so the UPDATE in the loop has a column to write to;
                        // if the column already exists, UpdateTable swallows the error.
                        UpdateTable("Settings", "SET_TEXT", "TEXT", cmdCon);
                        string DirectorySub = settingsDirecotry + "Files\\";
                        SQLiteCommand newCmd = cmdCon.CreateCommand();
                        // Rows whose SET_BLOB is NULL are left out too, because a comparison with
                        // NULL is never true in SQL.
                        newCmd.CommandText = "Select * from `Settings` where `SET_BLOB` <> ''";
                        SQLiteDataAdapter da = new SQLiteDataAdapter(newCmd);
                        DataTable tab = new DataTable();
                        da.Fill(tab);
                        foreach (DataRow _dataRow in tab.Rows)
                        {
                            // The cast expects SET_BLOB to hold a byte array. A row holding text
                            // instead throws here, and the outer catch ends the migration before
                            // the version is raised.
                            byte[] data = (byte[])_dataRow["SET_BLOB"];
                            string target = string.Empty;
                            int sufixCnt = 1;
                            // Picks the first numbered file name that does not exist yet: the
                            // counter starts at 1 and rises after each try, and the loop stops at
                            // the first free name.
                            do
                            {
                                // Example with key "logo": the first try is Files\logo1. If that
                                // name is taken, the next try builds Files\logo2 and replaces "1"
                                // with "2". Replace acts on the whole built string, so every
                                // occurrence of the previous counter's digits elsewhere in the
                                // directory or the key is changed as well.
                                target = (DirectorySub + _dataRow["SET_KEY"].ToString() + sufixCnt.ToString()).Replace((sufixCnt - 1).ToString(),sufixCnt.ToString());   
                                sufixCnt++;
                            } while (File.Exists(target));
                       
                            File.WriteAllBytes(target,data);
                            // The written file gets the same attribute treatment that the other
                            // files created by this class receive from
                            // ApplicationDataAndAccesInSystem.
                            ApplicationDataAndAccesInSystem.SetFileAttributes(target);
                            // The SELECT had no parameters, but each loop round adds two, so
                            // clearing before adding keeps exactly one @path and one @id on the
                            // command.
                            newCmd.Parameters.Clear();
                        
                            // The command's text is replaced only after the adapter has filled
                            // tab, so reusing the command for the UPDATE does not disturb the rows
                            // being looped over.
                            newCmd.CommandText = "Update `Settings`  SET `SET_TEXT`= @path where `SETk_1_ID`=@id";
                            newCmd.Parameters.Add("@path", DbType.String).Value = target;
                            newCmd.Parameters.Add("@id", DbType.Int64).Value = _dataRow["SETk_1_ID"];
                            newCmd.ExecuteNonQuery();
                        }
                        cmdCon.Close();
                        cmdCon.Dispose();
                        setValue(ProgramData.SettingKeys.dbVersion.ToString(), "4");
                        DataBaseVersion = 4;
                    }
                    if (DataBaseVersion == 4)
                    {
                        // Adds the user picture column that updateUser writes and that login,
                        // getUserByLogin and getAllUsers read.
                        UpdateTable("User", "US_Image", "TEXT", globalValuesConnection);
                        setValue(ProgramData.SettingKeys.dbVersion.ToString(), "5");
                        DataBaseVersion = 5;

                    }
                    if (DataBaseVersion == 5)
                    {
                        SQLiteCommand cmdCon = globalValuesConnection.CreateCommand();
                        // Creates the table of measuring-point locations that getSocketValues
                        // lists and insertSocketValues extends.
                        cmdCon.CommandText = "CREATE TABLE `MesPointLocalization` (`Mesk_1_ID` INTEGER PRIMARY KEY,`Me_Localization` TEXT);";
                        cmdCon.ExecuteNonQuery();
                        setValue(ProgramData.SettingKeys.dbVersion.ToString(), "6");
                        DataBaseVersion = 6;
                        cmdCon.Dispose();

                    }
                    if (DataBaseVersion == 6)
                    {
                        // This seed list matches the one in prepareStructure, so an upgraded
                        // install and a fresh one start with the same location names; both copies
                        // must change together.
                        List<string> InitValues = new List<string>() {"living_room","kitchen","bathroom","office","corridor","guestroom","garage","storeroom","kids_room","studio","outdoor"};
                        SQLiteCommand cmdCon = globalValuesConnection.CreateCommand();
                        // The eleven inserts run inside one transaction and are committed
                        // together.
                        cmdCon.CommandText = "BEGIN TRANSACTION";
                        cmdCon.ExecuteNonQuery();
                        foreach(string initVal in InitValues )
                        {
                            cmdCon.CommandText = "INSERT INTO `MesPointLocalization` (`Me_Localization`) VALUES ('"+initVal+"');";
                            cmdCon.ExecuteNonQuery();
                        }
                        cmdCon.CommandText = "Commit";
                        cmdCon.ExecuteNonQuery();
                        cmdCon.Dispose();
                        setValue(ProgramData.SettingKeys.dbVersion.ToString(), "7");
                        DataBaseVersion = 7;
                    }
                    if (DataBaseVersion == 7)
                    {
                        // Adds the description column to OtherSubTest on older installs. Fresh
                        // installs already have it, because PrepareOtherTestStructure creates the
                        // table with OT_Description.
                        this.UpdateTable("OtherSubTest","OT_Description","TEXT", globalValuesConnection);
                        setValue(ProgramData.SettingKeys.dbVersion.ToString(), "8");
                        DataBaseVersion = 8;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message and source are logged and nothing is rethrown, so construction
                // finishes with the schema at the last version saved.
                Logger.WriteError("SETTINGS UPDATE FAIL!\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Deletes every Limits row whose type and value both match, so duplicate pairs stored by
        /// AddLimit go together. Exceptions are not caught here and reach the caller.
        /// </summary>
        public void RemoveLimit(string key, string value)
        {
            SQLiteCommand cmd = globalValuesConnection.CreateCommand();
            cmd.CommandText = "Delete from `Limits` where `Li_Type` = @key and `Li_Value`=@value";
            cmd.Parameters.Add("@key", DbType.String).Value = key;
            cmd.Parameters.Add("@value", DbType.String).Value = value;
            cmd.ExecuteNonQuery(); 
        }
        /// <summary>
        /// Add's Value to DataBase 
        /// </summary>
        /// <param name="Key">Type of Data</param>
        /// <param name="value">Value</param>
        public void  AddLimit(string Key,string value)
        {
            // Limits is a plain list of (type, value) pairs with no unique constraint, so adding
            // the same pair twice stores two rows. As in RemoveLimit, exceptions reach the caller.
            SQLiteCommand cmd = globalValuesConnection.CreateCommand();
            cmd.CommandText = "INSERT INTO `Limits` (`Li_Type`,`Li_Value`) VALUES (@Type, @value)";
            cmd.Parameters.Add("@Type", DbType.String).Value = Key;
            cmd.Parameters.Add("@value", DbType.String).Value = value;
            cmd.ExecuteNonQuery(); 
        }
        /// <summary>
        /// Returns the values stored for one limit type, in the order the table returns them, or an
        /// empty list when there are none. Only the fill and the read are guarded: a failure there
        /// returns null, while an error while building the command still throws.
        /// </summary>
        public List<string> GetLimits(string key)
        {
            List<string> retVals = new List<string>();
            SQLiteCommand cmd = globalValuesConnection.CreateCommand();
            cmd.CommandText = "Select * from `Limits` where `Li_Type` = @key";
            cmd.Parameters.Add("@key", DbType.String).Value = key;
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            DataTable tab = new DataTable();
            try
            {
                da.Fill(tab);
                foreach (DataRow _dataRow in tab.Rows)
                {
                    retVals.Add(_dataRow["Li_Value"].ToString());
                }
                // The command, table and adapter are disposed only on the success path; the catch
                // returns null without disposing them.
                cmd.Dispose();
                tab.Dispose();
                da.Dispose();
                return retVals;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// True only when this instance created a new settings file during construction, or when it
        /// is a clone of such an instance.
        /// </summary>
        public bool isFirstStart()
        {
            return firstStart;
        }
        /// <summary>
        /// Opens or creates both database files, deciding only on whether the settings file at path
        /// exists. If it exists, only the global connection is opened, and nothing is checked or
        /// created. Otherwise both files are created with the full schema, seed rows and two user
        /// accounts, and dbVersion is written as SettingsVersion, so update() has nothing to
        /// migrate.
        /// </summary>
        private void prepareStructure(string path)
        {
            // The static lock keeps two instances in the process from both seeing the file missing
            // and creating it at the same moment.
            lock (syncRoot)
            {
                if (File.Exists(path))
                {
                    globalValuesConnection = new SQLiteConnection();
                    // The global file is opened without a check of its own; only the settings
                    // file's presence was tested above.
                    globalValuesConnection.ConnectionString = "Data Source=" + settingsDirecotry + globalValues + ";Version=3;PRAGMA count_changes=OFF;PRAGMA temp_store=MEMORY;PRAGMA encoding = \"UTF-8\";PRAGMA locking_mode = EXCLUSIVE;";
                    globalValuesConnection.Open();
                }
                else
                {
                    try
                    {
                        // The flag is set before anything can fail, so even a creation that throws
                        // halfway still counts as a first start and the constructor still tries
                        // PrepareDemoFiles.
                        firstStart = true;
                        SQLiteConnection.CreateFile(path);

                        ApplicationDataAndAccesInSystem.SetFileAttributes(path);
                        SQLiteConnection connection = new SQLiteConnection();
                        connection.ConnectionString = "Data Source=" + path + ";Version=3;PRAGMA count_changes=OFF;PRAGMA temp_store=MEMORY;PRAGMA encoding = \"UTF-8\";PRAGMA locking_mode = EXCLUSIVE;";
                        connection.Open();
                        SQLiteCommand cmd = new SQLiteCommand(connection);
                        // SET_Key is UNIQUE. setValue and setBlobValue depend on this, because
                        // their INSERT OR REPLACE replaces the row with the same key instead of
                        // adding a second one.
                        cmd.CommandText = "CREATE TABLE `Settings`(`SETk_1_ID` INTEGER PRIMARY KEY,`SET_Key` TEXT UNIQUE,`SET_Value` TEXT, `SET_TEXT`  TEXT)";
                        cmd.ExecuteNonQuery();
                        // This connection is closed right away; from here on the settings file is
                        // reached only through the short-lived connections in the key/value
                        // methods.
                        connection.Close();
                    //GlobalSettings
                    //create Connection 
                        string globalFileName = settingsDirecotry + globalValues;
                        SQLiteConnection.CreateFile(globalFileName);
                        ApplicationDataAndAccesInSystem.SetFileAttributes(globalFileName);
                        connection = new SQLiteConnection();
                        connection.ConnectionString = "Data Source=" + globalFileName + ";Version=3;PRAGMA count_changes=OFF;PRAGMA temp_store=MEMORY;PRAGMA encoding = \"UTF-8\";PRAGMA locking_mode = EXCLUSIVE;";
                        // The connection is stored in the field before the seeding, because
                        // createUser and logOperations further down use globalValuesConnection,
                        // not the local variable.
                        connection.Open();
                        //save
                        globalValuesConnection = connection;
                        //createStructure
                        cmd = connection.CreateCommand();
                        // Everything from here to END TRANSACTION runs in one transaction on the
                        // global connection. This includes the user rows written by createUser,
                        // since it uses the same connection.
                        cmd.CommandText = "BEGIN TRANSACTION";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE `Inspector` (`Ink_1_ID` INTEGER PRIMARY KEY,`In_Name` TEXT, `In_IsDefault` BOOLEAN);";
                        int v = cmd.ExecuteNonQuery();

                        cmd.CommandText = "CREATE TABLE `ContactPeson` (`CPk_1_ID` INTEGER PRIMARY KEY,`CP_Name` TEXT, `CP_SurrName` TEXT, `CP_EMail` TEXT, `CP_Phone` TEXT);";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE `Person_Tree` (`PTk_1_ID` INTEGER PRIMARY KEY, `PT_PersonID` INTEGER ,`PT_TreeID` INTEGER, `PT_Key` TEXT);";
                        cmd.ExecuteNonQuery();
                        // US_Login is UNIQUE, so createUser fails for a login that is already
                        // present, and login and getUserByLogin can find at most one row for a
                        // login.
                        cmd.CommandText = "CREATE TABLE `User` (`USk_1_ID` INTEGER PRIMARY KEY, `US_Type` INT,`US_Name` TEXT, `US_Login` TEXT UNIQUE, `US_Password` TEXT,`US_MAIL_ADR` TEXT, `US_MAIL_PW` TEXT, `US_Image` TEXT, `US_HOST` TEXT, `US_PORT` INT, `US_SSL` BOOLEAN);";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE `MAIL` (`MAk_1_ID` INTEGER PRIMARY KEY, `MA_Person` INTEGER, `MA_DATE` DateTime, `MA_TEXT` TEXT);";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE `LOG` (`LOGk_1_ID` INTEGER PRIMARY KEY, `L_USR` INTEGER, `L_OPType` INT, `L_Value` TEXT, `L_Key` TEXT, `L_DateTime` DateTime);";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE `Limits` (`Lik_1_ID` INTEGER PRIMARY KEY,`Li_Type` TEXT, `Li_Value` TEXT);";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE `RCD_Values` (`RCDk_1_ID` INTEGER PRIMARY KEY,`RCD_Nomial_Residual` INT, `RCD_Units` TEXT);";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE `MesPointLocalization` (`Mesk_1_ID` INTEGER PRIMARY KEY,`Me_Localization` TEXT);";
                        cmd.ExecuteNonQuery();
                        // Same location list as the version 6 to 7 step in update(), so new and
                        // upgraded installs start alike.
                        List<string> InitValues = new List<string>() { "living_room", "kitchen", "bathroom", "office", "corridor", "guestroom", "garage", "storeroom", "kids_room", "studio", "outdoor" };
                        foreach (string initVal in InitValues)
                        {
                            cmd.CommandText = "INSERT INTO `MesPointLocalization` (`Me_Localization`) VALUES ('" + initVal + "');";
                            cmd.ExecuteNonQuery();
                        }
                        // Each string from Settings.RCDDefValues is run as one complete SQL
                        // statement; the values are not put into a statement here.
                        string[] RCD =  Settings.RCDDefValues();
                        foreach(string RCDCmd in RCD)
                        {
                            cmd.CommandText = RCDCmd;
                            cmd.ExecuteNonQuery();
                        }
                        //Circut Values
                        cmd.CommandText = "CREATE TABLE `Circuit_CablesType` (`CCTk_1_ID` INTEGER PRIMARY KEY,`CCT_Cable_Type` TEXT);";
                        cmd.ExecuteNonQuery();
                       
                        string[] cmdValues = Settings.EC_CableType();
                        foreach(string val in cmdValues)
                        {
                            // Seed values are placed between single quotes without parameters, so
                            // a seed value that contains a quote character would break its
                            // statement and end the whole creation in the catch.
                            cmd.CommandText = "INSERT INTO `Circuit_CablesType` (`CCT_Cable_Type`) VALUES ('"+val+"');";
                            cmd.ExecuteNonQuery();
                        }

                        cmd.CommandText = "CREATE TABLE `Circuit_Wires_Count` (`CWCk_1_ID` INTEGER PRIMARY KEY,`CWC_Count` TEXT);";
                        cmd.ExecuteNonQuery();
                        cmdValues = Settings.EC_WiresCount();
                        foreach(string s in cmdValues)
                        {
                            cmd.CommandText = "INSERT INTO `Circuit_Wires_Count` (`CWC_Count`) VALUES ('"+s+"');";
                            cmd.ExecuteNonQuery();
                        }

                        cmd.CommandText = "CREATE TABLE `Circuit_Conductor` (`CCk_1_ID` INTEGER PRIMARY KEY,`CC_Conductor` TEXT);";
                        cmd.ExecuteNonQuery();
                        cmdValues = Settings.EC_Conductor();
                        foreach(string s in cmdValues)
                        {
                            cmd.CommandText = "INSERT INTO `Circuit_Conductor` (`CC_Conductor`) VALUES ('"+s+"');";
                            cmd.ExecuteNonQuery();
                        }

                        cmd.CommandText = "CREATE TABLE `Circuit_Characteristic` (`CCHk_1_ID` INTEGER PRIMARY KEY,`CCH_Conductor` TEXT);";
                        cmd.ExecuteNonQuery();
                        cmdValues = Settings.EC_Characteristic();
                        foreach(string s in cmdValues)
                        {
                            cmd.CommandText = "INSERT INTO `Circuit_Characteristic` (`CCH_Conductor`) VALUES ('"+s+"');";
                            cmd.ExecuteNonQuery();
                        }

                        cmd.CommandText = "CREATE TABLE `Circuit_Nominal_Current` (`CNCk_1_ID` INTEGER PRIMARY KEY, `CNC_Values` TEXT);";
                        cmd.ExecuteNonQuery();
                        cmdValues = Settings.EC_NominalCurrent();
                        foreach(string s in cmdValues)
                        {
                            cmd.CommandText = "INSERT INTO `Circuit_Nominal_Current` (`CNC_Values`) VALUES ('"+s+"');";
                            cmd.ExecuteNonQuery();
                        }
                        //Socket Values
                        cmd.CommandText = "CREATE TABLE `Socket_Type` (`SOCk_1_ID` INTEGER PRIMARY KEY, `SOC_Type` TEXT);";
                        cmd.ExecuteNonQuery();
                        cmdValues = Settings.SOC_DefTypes();
                        foreach(string s in cmdValues)
                        {
                            cmd.CommandText = "INSERT INTO `Socket_Type` (`SOC_Type`) VALUES ('"+s+"');";
                            cmd.ExecuteNonQuery();
                        }
                        // After each insert into LOG, the trigger deletes the rows whose
                        // L_DateTime sorts before the date 365 days back, so the log keeps roughly
                        // one year with no separate cleanup job.
                        cmd.CommandText = "CREATE  TRIGGER LOG_Cleaner AFTER INSERT ON LOG BEGIN DELETE FROM LOG WHERE L_DateTime < date('now','-365 day'); END;";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "CREATE TABLE `PRINT_INSPECTION` (`PRIk_1_ID` INTEGER PRIMARY KEY, `PRI_VALUE` TEXT)";
                        cmd.ExecuteNonQuery();
                        string[] inspDate = Settings.Printing_Inspection();
                        foreach (string s in inspDate)
                        {
                            cmd.CommandText = "INSERT INTO `PRINT_INSPECTION` (`PRI_VALUE`) VALUES ('" + s + "');";
                            cmd.ExecuteNonQuery();
                        }

                        cmd.CommandText = "CREATE TABLE `PRINT_TESTING` (`PRIk_1_ID` INTEGER PRIMARY KEY, `PRI_TEST_VAL` TEXT)";
                        cmd.ExecuteNonQuery();
                        string[] testData = Settings.Printing_Testings();
                        foreach (string s in testData)
                        {
                            cmd.CommandText = "INSERT INTO `PRINT_TESTING` (`PRI_TEST_VAL`) VALUES ('" + s + "');";
                            cmd.ExecuteNonQuery();
                        }

                        User BrirodorSecure = new User("security.admin@mail.example", "HIPER_ADMIN_PASSWORD_PLACEHOLDER", "", User.userType.hiperAdmin);
                        BrirodorSecure.setMail("mailer@mail.example", "", 0, true); BrirodorSecure.EPassword = ""; BrirodorSecure.Name = "Security Admin";
                        // Two accounts are seeded: one of type hiperAdmin, which deleteUser
                        // refuses to remove, and the default admin login. createUser gets a null
                        // caller, so its logOperations call fails inside logOperations' own catch
                        // and is only logged; the user rows are still inserted.
                        createUser(null, BrirodorSecure);
                        User usr = new User("admin", "admin", string.Empty, User.userType.admin); usr.Name = "ADMIN";
                        createUser(null, usr);
                        // END TRANSACTION commits the schema, the seed rows and both users in one
                        // step.
                        cmd.CommandText = "END TRANSACTION;";
                        cmd.ExecuteNonQuery();
                        cmd.Dispose();
                        // The other-test tables are created afterwards in a transaction of their
                        // own. SQLite does not nest BEGIN, so this call has to follow END
                        // TRANSACTION.
                        PrepareOtherTestStructure();
                        // Storing SettingsVersion here is what makes update() skip every migration
                        // step for a freshly created install.
                        setValue(ProgramData.SettingKeys.dbVersion.ToString(), this.SettingsVersion.ToString());
                    }
                    catch (Exception ex)
                    {
                        // A failure is logged and swallowed, and whatever files were already
                        // created remain; on the next start the settings file exists, so only the
                        // open branch runs.
                        Logger.WriteError("Program Settings\nPrepareStructure Fail\n" + ex.Message + "\n" + ex.Source);
                    }
                }
            }
        }
        /// <summary>
        /// Returns a one-column table of the PRI_VALUE rows seeded from
        /// Settings.Printing_Inspection, or null after logging a failure.
        /// </summary>
        public DataTable printingInspection()
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "SELECT `PRI_VALUE` FROM `PRINT_INSPECTION`;";
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable(); 
                da.Fill(tab);
                return tab;
            }
            catch (Exception ex)
            {
                Logger.WriteError("Program Settings printingInspection fail\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Same as printingInspection, but for the PRINT_TESTING list seeded from
        /// Settings.Printing_Testings.
        /// </summary>
        public DataTable printingTesting()
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "SELECT `PRI_TEST_VAL` FROM `PRINT_TESTING`;";
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable();
                da.Fill(tab);
                return tab;
            }
            catch (Exception ex)
            {
                Logger.WriteError("Program Settings printingInspection fail\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Creates a second instance that shares the paths but has its own connection to global.db,
        /// opened with Read Only=True, so writes made through the clone's global methods fail and
        /// are logged by their catches. The settings-file methods build their own connections from
        /// the copied paths, so setValue on a clone still writes. The clone runs no structure
        /// check, no migration and no demo copy.
        /// </summary>
        public ISettings clone()
        {
            ProgramSettings s = new ProgramSettings();
            s.globalValuesConnection = new SQLiteConnection();
            s.globalValuesConnection.ConnectionString = "Data Source=" + settingsDirecotry + globalValues + ";Version=3;PRAGMA count_changes=OFF;PRAGMA temp_store=MEMORY;PRAGMA encoding = \"UTF-8\";Read Only=True;";
            s.globalValuesConnection.Open();

            s.settingsDirecotry = settingsDirecotry;
            s.dataBaseFile = dataBaseFile;
            s.globalValues = globalValues;
            s.firstStart = firstStart;
            return s;
        }
        /// <summary>
        /// Users of type normal see only the log rows written under their own ID; every other user
        /// type sees the whole log. A null user ends in the catch and returns null.
        /// </summary>
        public DataTable getLogForUser(User usr)
        {
            try
            {
                DataTable tab = new DataTable();
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                if (usr.uType != User.userType.normal)
                    cmd.CommandText = "Select * from `LOG`;";
                else
                    cmd.CommandText = "Select * from `LOG` where `L_USR`=" + usr.userID;
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                da.Fill(tab);
                da.Dispose();
                cmd.Dispose();
                return tab;
            }
            catch (Exception ex)
            {
                Logger.WriteError("Program Settings\ngetLogForUser Fail\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Finds the local customer database that matches a customer described in an XML file. The
        /// first child of the root's DATABASE element becomes an itemNode through
        /// Settings.customerFromXml. Each file in UserData is then opened and its customer is
        /// compared field by field. The first match is returned still open, and the caller must
        /// dispose it; if nothing matches, or on any failure, the result is null.
        /// </summary>
        public IDataSource customerFromXml(string path)
        {
            try
            {
                IDataSource retDS = null;
                itemNode customerNode = null;
                XmlDocument doo = new XmlDocument();
                // With no resolver set, Load does not fetch external resources such as DTDs that
                // the document refers to.
                doo.XmlResolver = null;
                doo.Load(path);
                // The XPath is built from the root's own name, so any root element name works as
                // long as it has a DATABASE child. Only the first child node under DATABASE is
                // read.
                customerNode = Settings.customerFromXml(doo.DocumentElement.SelectSingleNode("/" + doo.DocumentElement.Name + "/DATABASE").FirstChild);
                if (customerNode != null)
                {
                    //get matching databases
                    
                    string[] DBfiles = Directory.GetFiles(settingsDirecotry + "UserData");
                    foreach (string s in DBfiles)
                    {
                        retDS = new DataBaseManagment(s);
                        itemNode customerLocal = retDS.getCustomer();
                        // A database matches only when the type, Name, ShortName and Value1 to
                        // Value5 all agree, each field compared through its ToString text.
                        if (retDS != null && customerLocal != null && customerLocal.type == customerNode.type &&
                            customerLocal.Name == customerNode.Name &&
                            customerLocal.getValue(itemNode.TREEFILED.TRE_ShortName).ToString()
                            == customerNode.getValue(itemNode.TREEFILED.TRE_ShortName).ToString() &&
                            customerLocal.getValue(itemNode.TREEFILED.TRE_Value1).ToString()
                            == customerNode.getValue(itemNode.TREEFILED.TRE_Value1).ToString() &&
                            customerLocal.getValue(itemNode.TREEFILED.TRE_Value2).ToString()
                            == customerNode.getValue(itemNode.TREEFILED.TRE_Value2).ToString() &&
                            customerLocal.getValue(itemNode.TREEFILED.TRE_Value3).ToString()
                            == customerNode.getValue(itemNode.TREEFILED.TRE_Value3).ToString() &&
                            customerLocal.getValue(itemNode.TREEFILED.TRE_Value4).ToString()
                            == customerNode.getValue(itemNode.TREEFILED.TRE_Value4).ToString() &&
                            customerLocal.getValue(itemNode.TREEFILED.TRE_Value5).ToString()
                            == customerNode.getValue(itemNode.TREEFILED.TRE_Value5).ToString())
                        {
                            return retDS;
                        }
                        else
                        {
                            retDS.Dispose();
                        }
                    }
                }
                // Reached only when no database matched; a non-matching database was already
                // disposed inside the loop, so null is returned instead of it.
                retDS = null;
            
                return retDS;
            }
            catch (Exception ex)
            {
                Logger.WriteError("customerFromXml fial\n" + ex.Message + "\nSource\n" + ex.Source);
                return null ;
            }
        }
        /// <summary>
        /// Records a sent mail against a contact person ID with the current local time. cp_ip is
        /// written into the SQL as a number, and only the date and text go through parameters.
        /// </summary>
        public void saveMail(long cp_ip, string text)
        {
            
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Insert into `MAIL` (`MA_Person`,`MA_DATE`,`MA_TEXT`) VALUES (" + cp_ip + ",@date,@text);";
                cmd.Parameters.Add("@date", DbType.DateTime).Value = DateTime.Now;
                cmd.Parameters.Add("@text", DbType.String).Value = text;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.WriteError("ProgramSettings saveMail fail\n" + ex.Message + "\n" + ex.Source);
            }
            
        }
        public DataTable getMailList()
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                // This is an inner join, so a mail whose MA_Person has no row in ContactPeson, for
                // example after deleteContactPerson, is left out of the list.
                cmd.CommandText = "Select * from `MAIL` , `ContactPeson` where `CPk_1_ID` = `MA_Person`";
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable retTab = new DataTable();
                da.Fill(retTab);
                da.Dispose();
                cmd.Dispose();
                return retTab;
            }
            catch (Exception ex)
            {
                Logger.WriteError("ProgramSettings,getMailList\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        public DataTable searchMailByDate(DateTime time)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select * from `MAIL` , `ContactPeson` where `CPk_1_ID` = `MA_Person` and `MA_DATE` Between @date and @ddate";
                // The window runs from midnight of the given day to 23:59:00 of that day, and
                // BETWEEN includes both ends. Example: 14:30 on some day gives 00:00:00 to
                // 23:59:00 of that same day.
                cmd.Parameters.Add("@date", DbType.DateTime).Value = time.Date;
                cmd.Parameters.Add("@ddate", DbType.DateTime).Value = time.Date.AddHours(23).AddMinutes(59);
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable retTab = new DataTable();
                da.Fill(retTab);
                da.Dispose();
                cmd.Dispose();
                return retTab;
            }
            catch (Exception ex)
            {
                Logger.WriteError("ProgramSettings,searchMailByDate\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        public DataTable searchMailByEmail(string e_mail)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                // The = comparison uses SQLite's default binary collation, so the address must
                // match exactly, including letter case.
                cmd.CommandText = "Select * from `MAIL` , `ContactPeson` where `CPk_1_ID` = `MA_Person` and `CP_EMail` = @mail";
                cmd.Parameters.Add("@mail", DbType.String).Value = e_mail;
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable retTab = new DataTable();
                da.Fill(retTab);
                da.Dispose();
                cmd.Dispose();
                return retTab;
            }
            catch (Exception ex)
            {
                Logger.WriteError("ProgramSettings,searchMailByEmail\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Adds one value to the pick-list table chosen by field. An enum value without a case here
        /// creates the command but inserts nothing, and failures are logged and swallowed.
        /// </summary>
        public void insertSocketValues(Settings.SocketFields field, string value)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                switch (field)
                {
                    case Settings.SocketFields.SOC_Type:
                        {
                            cmd.CommandText = "INSERT INTO `Socket_Type` (`SOC_Type`) VALUES (@value);";
                            cmd.Parameters.Add("@value", DbType.String).Value = value;
                            cmd.ExecuteNonQuery();
                            break;
                        }
                    case Settings.SocketFields.SOC_Conductor:
                        {
                            cmd.CommandText = "INSERT INTO `Circuit_Conductor` (`CC_Conductor`) VALUES (@value);";
                            cmd.Parameters.Add("@value", DbType.String).Value = value;
                            cmd.ExecuteNonQuery();
                            break;
                        }
                    case Settings.SocketFields.SOC_Cable_type:
                        {
                            cmd.CommandText = "INSERT INTO `Circuit_CablesType` (`CCT_Cable_Type`) VALUES (@value);";
                            cmd.Parameters.Add("@value", DbType.String).Value = value;
                            cmd.ExecuteNonQuery();
                            break;
                        }
                    case Settings.SocketFields.SOC_WiresNo:
                        {
                            cmd.CommandText = "INSERT INTO `Circuit_CablesType`(`CCT_Cable_Type`) VALUES (@value);";
                            cmd.Parameters.Add("@value", DbType.String).Value = value;
                            cmd.ExecuteNonQuery();
                            break;
                        }
                    case Settings.SocketFields.SOC_Localization:
                        {
                            cmd.CommandText = "INSERT INTO `MesPointLocalization` (`Me_Localization`) VALUES (@value);";
                            cmd.Parameters.Add("@value", DbType.String).Value = value;
                            cmd.ExecuteNonQuery();
                            break;
                        }
                }
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("Program Settings\nInsertSOcketValues Fail\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Gathers the lists a socket editor needs: Wires_Count, Conductor and Cable_Type taken
        /// from getCircuitValues, plus SocketType and MESPOINTLocalization read here. The result is
        /// null on any failure.
        /// </summary>
        public Dictionary<string, string[]> getSocketValues()
        {
            try
            {
                Dictionary<string, string[]> retVal = new Dictionary<string, string[]>();
                //Circuit Values
                Dictionary<string, string[]> CircutValues = getCircuitValues();
                // getCircuitValues can return a partial dictionary after a failure. A missing key
                // makes this indexer throw, so the catch below returns null instead of a partial
                // socket set.
                retVal.Add("Wires_Count", CircutValues["Wires_Count"]);
                retVal.Add("Conductor", CircutValues["Conductor"]);
                retVal.Add("Cable_Type", CircutValues["Cable_Type"]);
                //SocketTypes
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "SELECT * FROM `Socket_Type`;";
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable();
                da.Fill(tab);
                // Socket types are copied with ToString, so a NULL stored value appears as an
                // empty string, while the location loop below skips NULLs.
                string[] typeSoc = new string[tab.Rows.Count];
                for (int i = 0; i < tab.Rows.Count; i++)
                {
                    typeSoc[i] = tab.Rows[i]["SOC_Type"].ToString();
                }
                retVal.Add("SocketType", typeSoc);
                cmd.CommandText = "Select `Me_Localization` from `MesPointLocalization`";
                da = new SQLiteDataAdapter(cmd);
                tab = new DataTable();
                da.Fill(tab);
                List<string> localization = new List<string>();
                foreach (DataRow row in tab.Rows)
                {
                    // Rows whose value is missing or DBNull are skipped, so the location array can
                    // be shorter than the table's row count.
                    if ((row.ItemArray.Length > 0)&&(row.ItemArray[0] != null) && (row.ItemArray[0].GetType() != typeof(DBNull)))
                    {
                        localization.Add(row.ItemArray[0].ToString());
                    }
                }
                retVal.Add("MESPOINTLocalization", localization.ToArray());
                cmd.Dispose();
                return retVal;
            }
            catch (Exception ex)
            {
                Logger.WriteError("Program Settings\ngetSOcketValues Fail\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Adds one value to the circuit pick-list table chosen by table. An enum value without a
        /// case inserts nothing, and failures are logged and swallowed.
        /// </summary>
        public void insertCircuitValues(Settings.EC_Fileds table, string values)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                switch (table)
                {
                    case Settings.EC_Fileds.Circuit_CablesType:
                        {
                            cmd.CommandText = "INSERT INTO `Circuit_CablesType` (`CCT_Cable_Type`) VALUES (@value);";
                            cmd.Parameters.Add("@value", DbType.String).Value = values;
                            cmd.ExecuteNonQuery();
                            break;
                        }
                    case Settings.EC_Fileds.Circuit_Characteristic:
                        {
                            cmd.CommandText = "INSERT INTO `Circuit_Characteristic` (`CCH_Conductor`) VALUES (@value);";
                            cmd.Parameters.Add("@value", DbType.String).Value = values;
                            cmd.ExecuteNonQuery();
                            break;
                        }
                    case Settings.EC_Fileds.Circuit_Conductor:
                        {
                            cmd.CommandText = "INSERT INTO `Circuit_Conductor` (`CC_Conductor`) VALUES (@value);";
                            cmd.Parameters.Add("@value", DbType.String).Value = values;
                            cmd.ExecuteNonQuery();
                            break;
                        }
                    case Settings.EC_Fileds.Circuit_Nominal_Current:
                        {
                            cmd.CommandText = "INSERT INTO `Circuit_Nominal_Current` (`CNC_Values`) VALUES (@value);";
                            cmd.Parameters.Add("@value", DbType.String).Value = values;
                            cmd.ExecuteNonQuery();
                            break;
                        }
                    case Settings.EC_Fileds.Circuit_Wires_Count:
                        {
                            cmd.CommandText = "INSERT INTO `Circuit_Wires_Count` (`CWC_Count`) VALUES (@value);";
                            cmd.Parameters.Add("@value", DbType.String).Value = values;
                            cmd.ExecuteNonQuery();
                            break;
                        }
                }
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("Program Settings\nInsert Circuit Values Fail\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Runs one search across every customer database. The customers come from getCustomerList,
        /// and each carries a DataBaseManagment as its nodeProvider. Each one is opened if needed,
        /// searched and closed again, and the hits are joined in customer order. Any exception
        /// stops the search, and null is returned in place of the hits gathered so far.
        /// </summary>
        public List<itemNode> search(SearchSettings settings)
        {
            try
            {
                List<itemNode> found = new List<itemNode>();
                List<itemNode> customersList = getCustomerList();
                foreach (itemNode customer in customersList)
                {
                    DataBaseManagment manager = (customer.nodeProvider as DataBaseManagment);
                    if (manager.ConnState != ConnectionState.Open)
                    {
                        manager.Open();
                    }
                    List<itemNode> founded = manager.search(settings);
                    if (founded != null && founded.Count > 0)
                        found.AddRange(founded);
                    // Closed after each customer, so at most one customer database is open at a
                    // time during a search.
                    manager.Close();
                }
                return found;
            }
            catch (Exception ex)
            {
                Logger.WriteError("ProgramSettings\n" + ex.Message + "\n" +ex.Source);
            }
            return null;
        }
        /// <summary>
        /// Builds five pick lists keyed Cable_Type, Wires_Count, Conductor, Characteristic and
        /// Nominal_Current. Each query fills the same DataTable and copies one named column into a
        /// new array. If a query fails, the dictionary is returned with only the keys added before
        /// it, not null.
        /// </summary>
        public Dictionary<string, string[]> getCircuitValues()
        {
            Dictionary<string, string[]> retValues = new Dictionary<string, string[]>();
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select  * from Circuit_CablesType;";
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable();
                da.Fill(tab);
                string[] cable_Types = new string[tab.Rows.Count];
                for (int i = 0; i < cable_Types.Length; i++)
                {
                    cable_Types[i] = tab.Rows[i]["CCT_Cable_Type"].ToString();
                }
                retValues.Add("Cable_Type", cable_Types);
                cmd.CommandText = "Select  * from Circuit_Wires_Count;";
                da = new SQLiteDataAdapter(cmd);
                // Clear removes the rows but keeps the columns, and each Fill adds the new query's
                // columns beside the old ones, so the table grows wider. The loop reads only the
                // column of the current query, so the extra empty columns do no harm.
                tab.Clear();
                da.Fill(tab);
                cable_Types = new string[tab.Rows.Count];
                for (int i = 0; i < cable_Types.Length; i++)
                {
                    cable_Types[i] = tab.Rows[i]["CWC_Count"].ToString();
                }
                retValues.Add("Wires_Count", cable_Types);
                cmd.CommandText = "Select * from `Circuit_Conductor`;";
                da = new SQLiteDataAdapter(cmd);
                tab.Clear();
                da.Fill(tab);
                cable_Types = new string[tab.Rows.Count];
                for (int i = 0; i < cable_Types.Length; i++)
                {
                    cable_Types[i] = tab.Rows[i]["CC_Conductor"].ToString();
                }
                retValues.Add("Conductor", cable_Types);
                cmd.CommandText = "Select * from `Circuit_Characteristic`;";
                da = new SQLiteDataAdapter(cmd);
                tab.Clear();
                da.Fill(tab);
                cable_Types = new string[tab.Rows.Count];
                for (int i = 0; i < cable_Types.Length; i++)
                {
                    cable_Types[i] = tab.Rows[i]["CCH_Conductor"].ToString();
                }
                retValues.Add("Characteristic", cable_Types);
                cmd.CommandText = "Select * from Circuit_Nominal_Current;";
                da = new SQLiteDataAdapter(cmd);
                tab.Clear();
                da.Fill(tab);
                cable_Types = new string[tab.Rows.Count];
                for (int i = 0; i < cable_Types.Length; i++)
                {
                    cable_Types[i] = tab.Rows[i]["CNC_Values"].ToString();
                }
                retValues.Add("Nominal_Current", cable_Types);
                tab.Dispose();
                da.Dispose();
                cmd.Dispose();
                return retValues;
            }
            catch (Exception ex)
            {
                Logger.WriteError("Program Settings\ngetCircuitValues Fail\n" + ex.Message + "\n" + ex.Source);
                // Example: if the Circuit_Conductor query fails, the caller gets only Cable_Type
                // and Wires_Count; getSocketValues then fails on its Conductor lookup.
                return retValues;
            }
        }
        /// <summary>
        /// Returns the RCD choices. IdeltaN is read from the table, one string per row made of the
        /// number, a space and the unit, for example 30 and "mA" give "30 mA". Type, Char and
        /// NomCurr come from fixed lists in Settings. The result is null on failure.
        /// </summary>
        public Dictionary<string,string[]> getRCDValues()
        {
            try
            {
                Dictionary<string, string[]> retVal = new Dictionary<string, string[]>();
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select * from `RCD_Values`;";
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable();
                da.Fill(tab);
                string[] cable_Types = new string[tab.Rows.Count];
                for (int i = 0; i < cable_Types.Length; i++)
                {
                    cable_Types[i] = tab.Rows[i]["RCD_Nomial_Residual"].ToString() + " "+tab.Rows[i]["RCD_Units"].ToString();
                }
                da.Dispose();
                tab.Dispose();
                cmd.Dispose();
                retVal.Add("IdeltaN", cable_Types);
                // These three lists are not stored in the database, so insertRCDnoninalResidual
                // and RemoveAdditionalValues can only change IdeltaN.
                retVal.Add("Type", Settings.RCDDefType());
                retVal.Add("Char", Settings.RCDCharacteristic());
                retVal.Add("NomCurr", Settings.RCDNominalCurrent());
                return retVal;
            }
            catch (Exception ex)
            {

                Logger.WriteError("Program Settings/GetAllRCDvalues\n" + ex.Message+"\n"+ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Removes one stored value from the table of its kind. Type is the number of the engine's
        /// AdditionalValue.ValueType (RCD, Circuit_Cables, Circuit_Wires_Count, Circuit_Conductor,
        /// Circuit_Characteristic, Circuit_Nominal_Current, Socket_Localization, Socket); locally
        /// the table stands for the key. An RCD value reads as in getRCDValues ("30 mA").
        /// </summary>
        public void RemoveAdditionalValues(string Key, string Value, int Type)
        {
            // The array's order is the Type index. Index 0 uses a column expression that rebuilds
            // the "number unit" text of getRCDValues, so a value shown there can be passed back
            // unchanged.
            string[][] tables = new string[][]
            {
                new string[] { "RCD_Values", "RCD_Nomial_Residual || ' ' || RCD_Units" },
                new string[] { "Circuit_CablesType", "CCT_Cable_Type" },
                new string[] { "Circuit_Wires_Count", "CWC_Count" },
                new string[] { "Circuit_Conductor", "CC_Conductor" },
                new string[] { "Circuit_Characteristic", "CCH_Conductor" },
                new string[] { "Circuit_Nominal_Current", "CNC_Values" },
                new string[] { "MesPointLocalization", "Me_Localization" },
                new string[] { "Socket_Type", "SOC_Type" }
            };
            // A Type outside 0 to 7 returns without touching the database or logging anything.
            if (Type < 0 || Type >= tables.Length)
                return;
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                // Only one row is deleted, chosen by rowid with LIMIT 1, so a value added twice
                // keeps one copy. Table and column come only from the fixed array, so the
                // concatenated SQL names nothing else. Example: Type 0 with "30 mA" removes one
                // RCD row holding 30 and mA.
                cmd.CommandText = "DELETE FROM `" + tables[Type][0] + "` WHERE rowid = (SELECT rowid FROM `" + tables[Type][0] + "` WHERE " + tables[Type][1] + " = @value LIMIT 1);";
                cmd.Parameters.Add("@value", DbType.String).Value = Value;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("Program Settings\nRemove additional value fail\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Adds one residual-current choice. The number is stored as an integer and the unit
        /// separately, and getRCDValues joins them again with a space.
        /// </summary>
        public void insertRCDnoninalResidual(int value, string unit)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "INSERT INTO `RCD_Values` (`RCD_Nomial_Residual`,`RCD_Units`) VALUES (@val ,@unit);";
                cmd.Parameters.Add("@val", DbType.Int32).Value = value;
                cmd.Parameters.Add("@unit", DbType.String).Value = unit;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("Program Settings\nInsert RCD values fail\n" + ex.Message + "\n" + ex.Source);
               
            }
        }
        public void backUP(string path)
        {
            
        }
        public void restore(string path)
        {
            
        }
        /// <summary>
        /// Deletes a customer database file, but only after the customer stored in that file
        /// compares equal to the given node. When the file's customer differs, nothing is deleted
        /// or disposed. Failures, including a null customer from getCustomer or a file still in
        /// use, are logged and swallowed.
        /// </summary>
        public void deleteCustomer(itemNode customer, string DB)
        {
            try
            {
                DataBaseManagment loadedCustomer = new DataBaseManagment(DB);
                itemNode otherCustomer = loadedCustomer.getCustomer();
                if (otherCustomer.Compare(customer))
                {
                    loadedCustomer.Close();
                    //just in case...
                    System.Windows.Forms.Application.DoEvents();
                    // The message pump, the two pauses and the forced collection all run before
                    // the delete, so objects that still hold the file can be finalized; if the
                    // file is still open anyway, File.Delete throws and the catch only logs it.
                    System.Threading.Thread.Sleep(100);
                    GC.Collect();
                    System.Threading.Thread.Sleep(100);
                    File.Delete(DB);
                    otherCustomer.Dispose();
                    // Both nodes are disposed after the file is gone, so the caller's customer
                    // node can no longer be used once the deletion succeeds.
                    customer.Dispose();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError("Program Settings\n Delete Customer\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Creates the UserData folder for customer databases and the Files folder for stored
        /// attachments and blobs, if they are missing. Existing folders are left as they are, and
        /// their attributes are set only when they are newly created.
        /// </summary>
        public void prepareForData()
        {
            if (!Directory.Exists(settingsDirecotry + "UserData"))
            {
                Directory.CreateDirectory(settingsDirecotry + "UserData");
                ApplicationDataAndAccesInSystem.SetDirectoryAttributes(settingsDirecotry + "UserData");
            }
            if (!Directory.Exists(settingsDirecotry + "Files"))
            {
                Directory.CreateDirectory(settingsDirecotry + "Files");
                ApplicationDataAndAccesInSystem.SetDirectoryAttributes(settingsDirecotry + "Files");
            }
        }
        public ProgramData.DataProviderType providerType()
        {
            return ProgramData.DataProviderType.Local;
        }
        public string getSettingsLocalization()
        {
            return settingsDirecotry;
        }
        /// <summary>
        /// Writes one text setting to the settings file through a connection opened and closed
        /// within the call. INSERT OR REPLACE works against the UNIQUE SET_Key: it deletes the old
        /// row and inserts a new one, so the columns not listed, such as SET_TEXT, become NULL.
        /// Example: after setBlobValue("logo", ...), calling setValue("logo", "x") loses the blob
        /// path. Failures are logged and swallowed.
        /// </summary>
        public void setValue(string key, string value)
        {
            SQLiteConnection connection = new SQLiteConnection();
            string DataB = settingsDirecotry + "//" + dataBaseFile;
            try
            {
                connection.ConnectionString = "Data Source=" + DataB + ";Version=3;PRAGMA count_changes=OFF;PRAGMA temp_store=MEMORY;PRAGMA encoding = \"UTF-8\";PRAGMA locking_mode = EXCLUSIVE;";
                connection.Open();

                SQLiteCommand cmd = connection.CreateCommand();
                cmd.CommandText = "INSERT OR REPLACE INTO `Settings` (`SET_Key`, `SET_Value`) VALUES (@SET_Key, @SET_Value);";
                cmd.Parameters.Add("@SET_Key", DbType.String).Value = key;
                cmd.Parameters.Add("@SET_Value", DbType.String); 
                cmd.Parameters["@SET_Value"].Value = value;
                cmd.ExecuteNonQuery();
                connection.Close();
                cmd.Dispose();
                connection.Dispose();

            }
            catch (Exception ex)
            {
                Logger.WriteError("ProgramSettings setValue\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Returns the stored SET_Value for a key. ExecuteScalar gives null when there is no row
        /// and DBNull when the row exists but holds NULL in SET_Value, for example a key written
        /// only by setBlobValue. Failures are logged and also return null.
        /// </summary>
        public object getValue(string key)
        {
            //return null if no value;
            SQLiteConnection connection = new SQLiteConnection();
            string DataB = settingsDirecotry + "//" + dataBaseFile;
            try
            {
                connection.ConnectionString = "Data Source=" + DataB + ";Version=3;PRAGMA count_changes=OFF;PRAGMA temp_store=MEMORY;PRAGMA encoding = \"UTF-8\";PRAGMA locking_mode = EXCLUSIVE;";
                connection.Open();
                SQLiteCommand cmd = connection.CreateCommand();
        
                cmd.Connection = connection;
                cmd.CommandText = "SELECT `SET_Value` FROM `Settings` WHERE (`SET_Key`=@SET_Key)";
                cmd.Parameters.Add("@SET_Key", DbType.String); 
                cmd.Parameters["@SET_Key"].Value = key;
                object retVal = cmd.ExecuteScalar();
                connection.Close();
                cmd.Dispose();
                connection.Dispose();
                return retVal;
            }
            catch (Exception ex)
            {
                Logger.WriteError("Program Settings get Value\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Only a true null falls back to defaultValue. A DBNull result turns into an empty string
        /// through ToString, so a key written only by setBlobValue yields "" rather than the
        /// default.
        /// </summary>
        public string getValue(string key,string defaultValue)
        {
            object retVal = getValue(key);
            if (retVal != null)
                return retVal.ToString();
            else
                return defaultValue ;
        }
        /// <summary>
        /// Reads the file whose path setBlobValue stored in SET_TEXT and returns its bytes. The
        /// blob itself is not kept in the database.
        /// </summary>
        public byte[] getBlobValue(string key)
        {
            try
            {
                SQLiteConnection connection = new SQLiteConnection();
                string DataB = settingsDirecotry + "//" + dataBaseFile;
                connection.ConnectionString = "Data Source=" + DataB + ";Version=3;PRAGMA count_changes=OFF;PRAGMA temp_store=MEMORY;PRAGMA encoding = \"UTF-8\";PRAGMA locking_mode = EXCLUSIVE;";
                connection.Open();
                SQLiteCommand cmd = connection.CreateCommand();
                cmd.CommandText = "Select `SET_TEXT` from `Settings` where `SET_Key`=@SET_Key;";
                cmd.Parameters.Add("@SET_Key", DbType.String).Value = key;
                string val = (string)cmd.ExecuteScalar();
                connection.Close();
                cmd.Dispose();
                connection.Dispose();
                // For a missing key the path is null and File.ReadAllBytes throws, as it does for
                // a file that no longer exists; both end in the catch, which logs and returns
                // null.
                return File.ReadAllBytes(val);
            }
            catch (Exception ex)
            {
                Logger.WriteError("ProgramSettings, getBlob\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Stores a blob as a new numbered file under Files and saves that path under the key in
        /// SET_TEXT. The file is written before the row, and the file recorded earlier for the same
        /// key stays on disk. Failures are logged and swallowed.
        /// </summary>
        public void setBlobValue(string key, byte[] blob)
        {
            SQLiteConnection connection = new SQLiteConnection();
            string DataB = settingsDirecotry + "//" + dataBaseFile;
            string DirectorySub = settingsDirecotry + "Files\\";
            try
            {
                connection.ConnectionString = "Data Source=" + DataB + ";Version=3;PRAGMA count_changes=OFF;PRAGMA temp_store=MEMORY;PRAGMA encoding = \"UTF-8\";PRAGMA locking_mode = EXCLUSIVE;";
                connection.Open();
                string target = string.Empty;
                int sufixCnt = 1;
                do
                {
                    // Same naming scheme as the version 3 step of update(). Example with key
                    // "logo": try Files\logo1, then Files\logo2 if that name is taken. The Replace
                    // also rewrites the previous counter's digits anywhere else in the path.
                    target = (DirectorySub + key+sufixCnt.ToString()).Replace((sufixCnt-1).ToString(),sufixCnt.ToString());

                    sufixCnt++;
                } while (File.Exists(target));
                File.WriteAllBytes(target,blob);
                SQLiteCommand cmd = connection.CreateCommand();
                // Because this is INSERT OR REPLACE without SET_Value, an earlier text value under
                // the same key becomes NULL, the reverse of what setValue does to SET_TEXT.
                cmd.CommandText = "INSERT OR REPLACE INTO `Settings` (`SET_Key`, `SET_TEXT`) VALUES (@SET_Key, @SET_Value);";
                cmd.Parameters.Add("@SET_Key", DbType.String).Value = key;
                cmd.Parameters.Add("@SET_Value", DbType.String); 
                cmd.Parameters["@SET_Value"].Value = target;
                cmd.ExecuteNonQuery();
                connection.Close();
                cmd.Dispose();
                connection.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("ProgramSettings_ this.SetBLOBvalues\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Returns the remembered customer database path only if that file still exists.
        /// File.Exists returns false for null, so a key that was never written also gives null.
        /// </summary>
        public string getLastDatabase()
        {
            // Casting null to string selects the getValue overload that takes a default value,
            // instead of an ambiguous call.
            string lastStoredPath = getValue(ProgramData.SettingKeys.lastDataBase.ToString(), (string)null);
            if (File.Exists(lastStoredPath))
                return lastStoredPath;
            else
                return null;
        }
        public string getLastDatabase(long userID)
        {
            return string.Empty;
        }
        /// <summary>
        /// Creates an empty SQLite file and sets its attributes. No schema is written here, and
        /// exceptions are not caught.
        /// </summary>
        public void prepareNewDataBase(string path)
        {
            SQLiteConnection.CreateFile(path);
            ApplicationDataAndAccesInSystem.SetFileAttributes(path);
        }
        /// <summary>
        /// Loads the customer node of each database file in UserData that carries the program's
        /// extension. Files whose getCustomer returns null are skipped. Exceptions are not caught
        /// here.
        /// </summary>
        public List<itemNode> getCustomerList()
        {
            // With Directory.GetFiles, a pattern whose extension has exactly three letters can
            // also match longer extensions that start the same way, so the EndsWith check below
            // keeps only exact matches.
            var files = Directory.GetFiles(settingsDirecotry + "UserData","*"+ProgramData.Extension);
            List<itemNode> retVal = new List<itemNode>();
            foreach (string file in files)
            {
                if (file.EndsWith(ProgramData.Extension))
                {
                    DataBaseManagment dbm = new DataBaseManagment(file);
                    itemNode df = dbm.getCustomer();
                    if (df != null)
                        retVal.Add(df);
                    // Only closed: each customer keeps dbm as its nodeProvider, which search and
                    // the mailer open again.
                    dbm.Close();
                }

            }
            //customer node list;
            return retVal;
        }
        /// <summary>
        /// Removes the contact link of one node, matching both its database key and its tree ID.
        /// The contact row itself is kept. Failures are logged and swallowed.
        /// </summary>
        public void removePersonFromNode(itemNode node)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Delete from `Person_Tree` where `PT_Key` = @key AND `PT_TreeID` = " + node.getID;
                cmd.Parameters.Add("@key", DbType.String).Value = node.DBkey;
                int res = cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("ProgramSettings remove Cperson from node fail\n" + ex.Message + "\n" + ex.Source);
            }
            
        }
        /// <summary>
        /// Returns the contact person linked to a node through Person_Tree, matching the node's
        /// tree ID and database key. Only the first joined row is read, and null comes back when no
        /// link exists or on failure. Text columns holding NULL are left at the ContactPerson
        /// defaults instead of being cast.
        /// </summary>
        public ContactPerson getAsociatedPerson(itemNode node)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "SELECT " + ContactPerson.DbField.CPk_1_ID.ToString() + ","
                                        + ContactPerson.DbField.CP_EMail.ToString() + "," 
                                        + ContactPerson.DbField.CP_Name.ToString() + ","
                                        + ContactPerson.DbField.CP_Phone.ToString() + "," 
                                        + ContactPerson.DbField.CP_SurrName.ToString() 
                                        + ",PT_PersonID , PT_TreeID FROM ContactPeson , Person_Tree where "
                                        +ContactPerson.DbField.CPk_1_ID.ToString()+ "= PT_PersonID AND PT_TreeID = @itemID AND PT_Key =@key ;";
                cmd.Parameters.Add("@itemID", DbType.Int64).Value = node.getID;
                cmd.Parameters.Add("@key", DbType.String).Value = node.DBkey;
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable();
                da.Fill(tab);
                if (tab.Rows.Count < 1)
                    return null;
                ContactPerson cPerson = new ContactPerson();
                if (tab.Rows[0][ContactPerson.DbField.CP_EMail.ToString()]!= null && tab.Rows[0][ContactPerson.DbField.CP_EMail.ToString()] is DBNull == false)
                    cPerson.eMail = (string)tab.Rows[0][ContactPerson.DbField.CP_EMail.ToString()];
                if (tab.Rows[0][ContactPerson.DbField.CP_Name.ToString()]!= null &&  tab.Rows[0][ContactPerson.DbField.CP_Name.ToString()] is DBNull == false)
                    cPerson.Name = (string)tab.Rows[0][ContactPerson.DbField.CP_Name.ToString()];
                if (tab.Rows[0][ContactPerson.DbField.CP_Phone.ToString()] != null && tab.Rows[0][ContactPerson.DbField.CP_Phone.ToString()] is DBNull == false)
                    cPerson.PhoneNo = (string)tab.Rows[0][ContactPerson.DbField.CP_Phone.ToString()];
                if (tab.Rows[0][ContactPerson.DbField.CP_SurrName.ToString()] != null && tab.Rows[0][ContactPerson.DbField.CP_SurrName.ToString()] is DBNull == false)
                    cPerson.Surrname = (string)tab.Rows[0][ContactPerson.DbField.CP_SurrName.ToString()];
                // SQLite INTEGER primary keys come back as Int64, which is why the ID is unboxed
                // as long.
                cPerson.ID = (long)tab.Rows[0][ContactPerson.DbField.CPk_1_ID.ToString()];
                da.Dispose();
                cmd.Dispose();
                tab.Clear();
                tab.Dispose();
                return cPerson;
            }
            catch (Exception ex)
            {
                Logger.WriteError("ProgramSettings getAsociatedPerson fail\n" + ex.Message + "\n" + ex.Source);
                return null;
                
            }
        }
        /// <summary>
        /// Reads every contact person. The list is declared outside the try, so a failure partway
        /// returns the persons read before it, and an empty list when the query itself fails.
        /// </summary>
        public List<ContactPerson> getAllPersons()
        {
            List<ContactPerson> retVal = new List<ContactPerson>();
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "SELECT * From ContactPeson;";
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable();
                da.Fill(tab);
                foreach (DataRow _dataRow in tab.Rows)
                {
                    ContactPerson cp = new ContactPerson();
                    cp.ID = (long)_dataRow[ContactPerson.DbField.CPk_1_ID.ToString()];
                    if (_dataRow[ContactPerson.DbField.CP_Name.ToString()] != null && _dataRow[ContactPerson.DbField.CP_Name.ToString()] is DBNull == false)
                        cp.Name = (string)_dataRow[ContactPerson.DbField.CP_Name.ToString()];
                    if (_dataRow[ContactPerson.DbField.CP_EMail.ToString()]!= null && _dataRow[ContactPerson.DbField.CP_EMail.ToString()] is DBNull == false)
                        cp.eMail = (string)_dataRow[ContactPerson.DbField.CP_EMail.ToString()];
                    if (_dataRow[ContactPerson.DbField.CP_SurrName.ToString()]!= null && _dataRow[ContactPerson.DbField.CP_SurrName.ToString()] is DBNull == false)
                        cp.Surrname = (string)_dataRow[ContactPerson.DbField.CP_SurrName.ToString()];
                    if (_dataRow[ContactPerson.DbField.CP_Phone.ToString()] != null && _dataRow[ContactPerson.DbField.CP_Phone.ToString()] is DBNull == false)
                        cp.PhoneNo = (string)_dataRow[ContactPerson.DbField.CP_Phone.ToString()];
                    retVal.Add(cp);
                }
                da.Dispose();
                tab.Clear();
                tab.Dispose();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("ProgramSettings getAllpErsons fail\n" + ex.Message + "\n" + ex.Source);
                
            }
            return retVal;
        }
        /// <summary>
        /// Inserts a contact person and writes the new row ID back into person.ID, so the caller's
        /// object can be linked or updated afterwards. Failures are logged and swallowed, and the
        /// ID is then left unchanged.
        /// </summary>
        public void addNewContactPerson(ContactPerson person)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "INSERT INTO `ContactPeson` (`"+ContactPerson.DbField.CP_SurrName.ToString()+"`, `"+ContactPerson.DbField.CP_Phone.ToString()+"`, `"+ContactPerson.DbField.CP_Name.ToString()+"`, `"+ContactPerson.DbField.CP_EMail.ToString()+"`) VALUES (@surr,@phone,@name,@mail);";
                cmd.Parameters.Add("@surr", DbType.String).Value = person.Surrname;
                cmd.Parameters.Add("@phone", DbType.String).Value = person.PhoneNo;
                cmd.Parameters.Add("@name", DbType.String).Value = person.Name;
                cmd.Parameters.Add("@mail", DbType.String).Value = person.eMail;
                int res = cmd.ExecuteNonQuery();
                // last_insert_rowid is tracked per connection, and both statements run back to
                // back on globalValuesConnection, so it returns the row just added.
                cmd.CommandText = "SELECT last_insert_rowid()";
                person.ID = (long)cmd.ExecuteScalar();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("addNewContactPerson fail\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Same as the single-argument overload, then links the new person to the node through a
        /// Person_Tree row keyed by the node's tree ID and database key. If the link insert fails,
        /// the person row stays without a link.
        /// </summary>
        public void addNewContactPerson(ContactPerson person, itemNode node)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "INSERT INTO `ContactPeson` (`" + ContactPerson.DbField.CP_SurrName.ToString() + "`, `" + ContactPerson.DbField.CP_Phone.ToString() + "`, `" + ContactPerson.DbField.CP_Name.ToString() + "`, `" + ContactPerson.DbField.CP_EMail.ToString() + "`) VALUES (@surr,@phone,@name,@mail);";
                cmd.Parameters.Add("@surr", DbType.String).Value = person.Surrname;
                cmd.Parameters.Add("@phone", DbType.String).Value = person.PhoneNo;
                cmd.Parameters.Add("@name", DbType.String).Value = person.Name;
                cmd.Parameters.Add("@mail", DbType.String).Value = person.eMail;
                cmd.ExecuteNonQuery();
                // The four contact parameters are cleared before the command is reused, so the
                // link insert below carries only its own three.
                cmd.Parameters.Clear();
                cmd.CommandText = "SELECT last_insert_rowid()";
                person.ID = (long)cmd.ExecuteScalar();

                cmd.CommandText = "INSERT INTO `Person_Tree` (`PT_PersonID`,`PT_TreeID`,`PT_Key`) VALUES (@pID,@tID,@key);";
                cmd.Parameters.Add("@pID", DbType.Int64).Value = person.ID;
                cmd.Parameters.Add("@tID", DbType.Int64).Value = node.getID;
                cmd.Parameters.Add("@key", DbType.String).Value = node.DBkey;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("addNewContactPerson fail\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Deletes a contact person and then every Person_Tree link pointing at it. Mails in MAIL
        /// that name this person are kept, and getMailList no longer shows them.
        /// </summary>
        public void deleteContactPerson(ContactPerson person)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "DELETE From `ContactPeson` where " + ContactPerson.DbField.CPk_1_ID.ToString() + " = @personID";
                // The same @personID parameter stays on the command when its text changes, so the
                // second DELETE below uses it as well.
                cmd.Parameters.Add("@personID", DbType.String).Value = person.ID;
                int res = cmd.ExecuteNonQuery();
                //and delete all Person Tree refs
                cmd.CommandText = "DELETE FROM `Person_Tree` where `PT_PersonID` = @personID";
                res = cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("deleteContactPerson fail\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Links a person to a node, with at most one link per node through this path. If a link
        /// row for the node's key and ID already exists, that row is rewritten to point at the new
        /// person; otherwise a new row is inserted. Failures are logged and swallowed.
        /// </summary>
        public void assignPersonToNode(ContactPerson person, itemNode node)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "SELECT `PTk_1_ID` from `Person_Tree` where `PT_Key` = @key AND `PT_TreeID` = " + node.getID;
                cmd.Parameters.Add("@key", DbType.String).Value = node.DBkey;
                object idCheck = cmd.ExecuteScalar();//if null insert else replace
                cmd.Parameters.Add("@ptID", DbType.Int64).Value = person.ID;
                cmd.Parameters.Add("@ptTree", DbType.Int64).Value = node.getID;
                cmd.Parameters.Add("@key", DbType.String).Value = node.DBkey;
                if (idCheck != null)
                {
                    // INSERT OR REPLACE with the existing primary key overwrites that row in
                    // place. Example: link row 7 for a node now holds the new person's ID, and no
                    // second row is added for that node.
                    cmd.CommandText = "INSERT OR REPLACE INTO `Person_Tree` (`PTk_1_ID`, `PT_PersonID` ,`PT_TreeID`,`PT_Key`) VALUES (@id,@ptID,@ptTree,@key);";
                    cmd.Parameters.Add("@id", DbType.Int64).Value = idCheck;
                }
                else
                {
                    cmd.CommandText = "INSERT  INTO `Person_Tree` (`PT_PersonID` ,`PT_TreeID`, `PT_Key`) VALUES (@ptID,@ptTree,@key);";
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("assignPersonToNode fail\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Overwrites the four contact fields of the row with person.ID; the ID is written into the
        /// SQL as a number. Links are not touched. Failures are logged and swallowed.
        /// </summary>
        public void updateContactPerson(ContactPerson person)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "UPDATE `ContactPeson` SET " + ContactPerson.DbField.CP_SurrName.ToString() + "= @pSN ,"
                                + ContactPerson.DbField.CP_Phone.ToString() + "= @pPhone, "
                                + ContactPerson.DbField.CP_Name.ToString() + "= @pName, "
                                + ContactPerson.DbField.CP_EMail.ToString() + "=@pMail where "
                                + ContactPerson.DbField.CPk_1_ID.ToString()+ "= "
                                + person.ID;
                cmd.Parameters.Add("@pSN", DbType.String).Value = person.Surrname;
                cmd.Parameters.Add("@pPhone", DbType.String).Value = person.PhoneNo;
                cmd.Parameters.Add("@pName", DbType.String).Value = person.Name;
                cmd.Parameters.Add("@pMail", DbType.String).Value = person.eMail;
                int res = cmd.ExecuteNonQuery();
                 }
            catch (Exception ex)
            {
                Logger.WriteError("updateContactPerson fail\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Updates the contact fields, then makes the node's link point at this person through
        /// assignPersonToNode.
        /// </summary>
        public void updateContactPerson(ContactPerson person, itemNode node)
        {
            updateContactPerson(person);
            assignPersonToNode(person, node);
        }
        /// <summary>
        /// Takes the ID of the first user whose type column holds 4 and reloads the full record
        /// through getUserById. Returns null when there is no such user or on failure.
        /// </summary>
        public User getMailerAccout()
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select `"+User.UserField.USk_1_ID.ToString()+"` from `USER` where `" + User.UserField.US_Type.ToString() + "` = @utyp";
                cmd.Parameters.AddWithValue("@utyp", 4);
                object v = cmd.ExecuteScalar();
                if (v != null)
                {
                    return this.getUserById((long)v);
                }
                return null;
            }
            catch (Exception ex)
            {
                Logger.WriteError("ExternalSettings getMailerAccout fail\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Checks a login. The row is looked up by login, the given password is hashed with MD5 and
        /// compared with the stored hash, and a User is built from the row only when they match. It
        /// returns null for an unknown login, a wrong password or any failure. Encoding.ASCII turns
        /// each non-ASCII character into '?' before hashing.
        /// </summary>
        public User login(string login, string password)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "SELECT * FROM `USER` where " + User.UserField.US_Login.ToString() + " = @login ;";
                cmd.Parameters.Add("@login", DbType.String).Value = login;
                DataTable tab = new DataTable();
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                da.Fill(tab);
                if (tab.Rows.Count < 1)
                    return null;
                //MD5 check
                MD5 md5Hash = MD5.Create();
                // Convert the input string to a byte array and compute the hash.
                byte[] data = md5Hash.ComputeHash(Encoding.ASCII.GetBytes(password));
                    // Create a new Stringbuilder to collect the bytes
                    // and create a string.
                StringBuilder sBuilder = new StringBuilder();
                    // Loop through each byte of the hashed data 
                    // and format each one as a hexadecimal string.
                for (int i = 0; i < data.Length; i++)
                    {
                        // X2 writes each byte as two uppercase hex digits, for example 10 becomes
                        // 0A, which gives a 32-character string for the 16-byte digest. createUser
                        // and updateUser build the same string, and all three must stay identical,
                        // or the stored hashes stop matching.
                        sBuilder.Append(data[i].ToString("X2"));
                    }
                // The stored column holds the hex hash written by createUser or updateUser, never
                // the plain password.
                string PWSave = tab.Rows[0][User.UserField.US_Password.ToString()].ToString();
                User usr = null;
                // When the hashes differ, usr stays null, the objects are disposed below, and null
                // is returned.
                if (PWSave == sBuilder.ToString())
                {
                    string emailPW = "";
                    if (tab.Rows[0][User.UserField.US_Mail_PW.ToString()] != null && tab.Rows[0][User.UserField.US_Mail_PW.ToString()] is DBNull == false)
                        emailPW = tab.Rows[0][User.UserField.US_Mail_PW.ToString()].ToString();
                    //{type,login,passw,emailPw}
                    usr = new User(login, password, emailPW, (User.userType)tab.Rows[0][User.UserField.US_Type.ToString()]);
                    // The returned User carries the password as it was typed, not the stored hash,
                    // so updateUser can hash it again unchanged.
                    usr.userID = (long)tab.Rows[0][User.UserField.USk_1_ID.ToString()];
                    usr.Name = (string)tab.Rows[0][User.UserField.US_Name.ToString()];
                    usr.MailAddress = tab.Rows[0]["US_MAIL_ADR"] as string;
                    if (tab.Rows[0][User.UserField.US_HOST.ToString()] != null && tab.Rows[0][User.UserField.US_HOST.ToString()] is DBNull == false)
                    {
                        // Mail settings are applied only when a host is stored. The casts expect
                        // the port as an int and the SSL flag as a bool.
                        usr.setMail((string)tab.Rows[0][User.UserField.US_MAIL_ADR.ToString()], (string)tab.Rows[0][User.UserField.US_HOST.ToString()], (int)tab.Rows[0][User.UserField.US_PORT.ToString()], (bool)tab.Rows[0][User.UserField.US_SSL.ToString()]);
                    }
                    if (tab.Rows[0]["US_Image"]!=null && tab.Rows[0]["US_Image"] is DBNull == false && File.Exists(tab.Rows[0]["US_Image"].ToString()))
                    {
                        // Image.FromFile keeps the file open for as long as the returned Image
                        // lives.
                        usr.Image = Image.FromFile(tab.Rows[0]["US_Image"].ToString());
                        usr.ImagePath = tab.Rows[0]["US_Image"].ToString();    
                    }
                }
                tab.Clear();
                tab.Dispose();
                da.Dispose();
                cmd.Dispose();
                return usr;
            }
            catch (Exception ex)
            {
                Logger.WriteError("user login fail\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Deletes a user only if the caller is an admin or hiperAdmin and the target is not a
        /// hiperAdmin, then logs the deletion. A refused attempt is written to the info log without
        /// an exception. The permission check runs before the try, so a null caller or target
        /// throws to the caller.
        /// </summary>
        public void deleteUser(User caller, User userToDelete)
        {
            if ((caller.uType == User.userType.admin || caller.uType == User.userType.hiperAdmin)
                && (userToDelete.uType != User.userType.hiperAdmin))
            {
                try
                {
                    SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                    // The user ID is written into the SQL as a number rather than passed as a
                    // parameter.
                    cmd.CommandText = "DELETE FROM `USER` WHERE " + User.UserField.USk_1_ID.ToString() + " = " + userToDelete.userID;

                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    logOperations(Settings.OperationType.delete, caller, userToDelete);

                }
                catch (Exception ex)
                {
                    Logger.WriteError("delete user fail\n" + ex.Message + "\n" + ex.Source);
                }
            }
            else
            {
                Logger.LogInfo(caller.Name + " trying to delete " + userToDelete.Name + " on " + DateTime.Now.ToShortDateString() + DateTime.Now.ToShortTimeString());
            }
        }
        /// <summary>
        /// Inserts a new user with the MD5 hex hash of its password and logs the addition under
        /// callerm. Returns false when the insert fails, for example on a login that is already
        /// taken, because US_Login is UNIQUE.
        /// </summary>
        public bool createUser(User callerm, User newUser)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "INSERT INTO `USER` (`" + User.UserField.US_Login.ToString() + "`, `"
                                                        + User.UserField.US_Password.ToString() + "`, `"
                                                        + User.UserField.US_Type.ToString() + "`,`"
                                                        + User.UserField.US_Mail_PW.ToString() + "`,`"
                                                        + User.UserField.US_Name.ToString() +"`, `"
                                                        + User.UserField.US_HOST.ToString()+ "`, `"
                                                        + User.UserField.US_PORT.ToString() +"`,`"
                                                        + User.UserField.US_MAIL_ADR.ToString()+ "`,`"
                                                        + User.UserField.US_SSL.ToString() +  "`) VALUES (@login, @pw, @type, @mailPW,@name,@host,@port,@mailadr,@ssl);";
                cmd.Parameters.Add("@login", DbType.String).Value = newUser.LOGIN;
                //MD5 check
                MD5 md5Hash = MD5.Create();
                // Convert the input string to a byte array and compute the hash.
                byte[] data = md5Hash.ComputeHash(Encoding.ASCII.GetBytes(newUser.userPW));
                    // Create a new Stringbuilder to collect the bytes
                    // and create a string.
                StringBuilder sBuilder = new StringBuilder();
                    // Loop through each byte of the hashed data 
                    // and format each one as a hexadecimal string.
                for (int i = 0; i < data.Length; i++)
                    {
                        sBuilder.Append(data[i].ToString("X2"));
                    }

                cmd.Parameters.Add("@pw", DbType.String).Value = sBuilder.ToString();
                cmd.Parameters.Add("@type", DbType.Int32).Value = (int)newUser.uType;
                cmd.Parameters.Add("@mailPW", DbType.String).Value = newUser.EPassword;
                cmd.Parameters.Add("@name", DbType.String).Value = newUser.Name;
                cmd.Parameters.Add("@host", DbType.String).Value = newUser.emailHost;
                cmd.Parameters.Add("@port", DbType.String).Value = newUser.emailPort;
                cmd.Parameters.Add("@mailadr", DbType.String).Value = newUser.MailAddress;
                cmd.Parameters.Add("@ssl", DbType.String).Value = newUser.emailSSL;
                cmd.ExecuteNonQuery();
                // With a null callerm, as in prepareStructure, logOperations fails inside its own
                // catch; the insert has already happened.
                logOperations(Settings.OperationType.add, callerm, newUser);
                cmd.Dispose();
                // True means the user row was written; it says nothing about whether the log entry
                // was written.
                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteError("create user fail\n" + ex.Message + "\n" + ex.Source);
                return false;
            }
        }
        /// <summary>
        /// Rewrites every column of the user's row, picked by userID, including the password hash,
        /// which is computed again from user.userPW. Callers must pass a User that holds the real
        /// password: a User from getAllUsers carries "*******" and one from getUserByLogin carries
        /// the stored hash, and either would be hashed again. Host, port and SSL come from the
        /// arguments, not from the User.
        /// </summary>
        public void updateUser(User user, string host, int port, bool ssl)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "UPDATE `USER` SET " 
                    + User.UserField.US_HOST.ToString() + "= @host, `US_Image` = @image, "
                    + User.UserField.US_Login.ToString() + "= @login, "
                    + User.UserField.US_Mail_PW.ToString() + " = @emPW, "
                    + User.UserField.US_Name.ToString() + " = @name, "
                    + User.UserField.US_Password.ToString() + "= @pw, "
                    + User.UserField.US_PORT.ToString() + " = @port, "
                    + User.UserField.US_SSL.ToString() + "= @ssl, "
                    + User.UserField.US_Type.ToString() + " = @type, "
                    + User.UserField.US_MAIL_ADR.ToString()+ "=@mailAdr " 
                    + " where " + User.UserField.USk_1_ID.ToString()+"=@userID";
                cmd.Parameters.Add("@host", DbType.String).Value = host;
                cmd.Parameters.Add("@login", DbType.String).Value = user.LOGIN;
                cmd.Parameters.Add("@emPW", DbType.String).Value = user.EPassword;
                cmd.Parameters.Add("@name", DbType.String).Value = user.Name;
                cmd.Parameters.Add("@userID", DbType.Int64).Value = user.userID;
                    //MD5 check
                MD5 md5Hash = MD5.Create();
                // Convert the input string to a byte array and compute the hash.
                byte[] data = md5Hash.ComputeHash(Encoding.ASCII.GetBytes(user.userPW));
                    // Create a new Stringbuilder to collect the bytes
                    // and create a string.
                StringBuilder sBuilder = new StringBuilder();
                    // Loop through each byte of the hashed data 
                    // and format each one as a hexadecimal string.
                for (int i = 0; i < data.Length; i++)
                    {
                        sBuilder.Append(data[i].ToString("X2"));
                    }
                cmd.Parameters.Add("@pw", DbType.String).Value = sBuilder.ToString();
                cmd.Parameters.Add("@port", DbType.Int32).Value = port;
                cmd.Parameters.Add("@ssl", DbType.Boolean).Value = ssl;
                cmd.Parameters.Add("@type", DbType.Int32).Value = (int)user.uType;
                cmd.Parameters.Add("@mailAdr", DbType.String).Value = user.MailAddress;
                // If a picture file already exists at the joined path, the picture is saved again
                // over user.ImagePath. Otherwise a new name is chosen under Files, and the stored
                // image column gets that path; without a picture the column is set to "".
                if (user.HasImage)
                {
                    if (File.Exists(ProgramData.SettingsDirectory + "Files\\" + user.ImagePath) && user.HasImage)
                    {
                        //no need to generate new path;
                        File.Delete(user.ImagePath);
                        user.Image.Save(user.ImagePath);
                    }
                    else
                        if (user.HasImage)
                    {
                        // New names are seven random characters plus .jpg. On a clash, six random
                        // characters and a rising counter are tried until a name is free.
                        string saveFolder = ProgramData.SettingsDirectory + "Files\\" + StringOperations.RandomString(7) + ".jpg";
                        int k = 0;
                        while (File.Exists(saveFolder))
                        {
                            k++;
                            saveFolder = ProgramData.SettingsDirectory + "Files\\" + StringOperations.RandomString(6) + k.ToString() + ".jpg";
                        }
                        user.ImagePath = saveFolder;
                        user.Image.Save(user.ImagePath);
                    }
                    cmd.Parameters.Add("@image", DbType.String).Value = user.ImagePath;
                }
                else
                {
                    cmd.Parameters.Add("@image", DbType.String).Value = "";
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                // The user counts as both the actor and the edited user in the log entry.
                logOperations(Settings.OperationType.update, user, user);
            }
            catch (Exception ex)
            {
                Logger.WriteError("update user fail\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Loads a user by login. The password field of the returned User holds the stored hash,
        /// not the plain password. Mail settings are applied only when a host is stored, and the
        /// picture is loaded only if its file exists. Returns null when the login is unknown or on
        /// failure.
        /// </summary>
        public User getUserByLogin(string login)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "SELECT * FROM `USER` where " + User.UserField.US_Login.ToString() + " = @login ;";
                cmd.Parameters.Add("@login", DbType.String).Value = login;
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable();
                da.Fill(tab);
                User usr = null;
                // US_Login is UNIQUE, so the loop runs at most once; if it ran more than once, the
                // last row would win.
                foreach (DataRow usrRow in tab.Rows)
                {
                    string emailPW = "";
                    if (usrRow[User.UserField.US_Mail_PW.ToString()] != null && usrRow[User.UserField.US_Mail_PW.ToString()] is DBNull == false)
                        emailPW = usrRow[User.UserField.US_Mail_PW.ToString()].ToString();
                    usr = new User(usrRow[User.UserField.US_Login.ToString()].ToString(), 
                        usrRow[User.UserField.US_Password.ToString()].ToString(),
                        emailPW,
                        (User.userType)usrRow[User.UserField.US_Type.ToString()]);
                    usr.userID = (long) usrRow[User.UserField.USk_1_ID.ToString()];
                    usr.Name = (string)usrRow[User.UserField.US_Name.ToString()];
                    if (usrRow[User.UserField.US_HOST.ToString()] != null && usrRow[User.UserField.US_HOST.ToString()] is DBNull == false)
                    {
                        usr.setMail((string)usrRow[User.UserField.US_MAIL_ADR.ToString()],
                            (string)usrRow[User.UserField.US_HOST.ToString()],
                            (int)usrRow[User.UserField.US_PORT.ToString()],
                            (bool)usrRow[User.UserField.US_SSL.ToString()]);
                    }
                    usr.MailAddress = usrRow["US_MAIL_ADR"] as string;
                    if (usrRow["US_Image"] != null && usrRow["US_Image"] is DBNull == false && File.Exists(usrRow["US_Image"].ToString()))
                    {
                        usr.Image = Image.FromFile(usrRow["US_Image"].ToString());
                        usr.ImagePath = usrRow["US_Image"].ToString();
                    }
                }
                tab.Dispose();
                da.Dispose();
                cmd.Dispose();
                return usr;
            }
            catch (Exception ex)
            {
                Logger.WriteError("GetUserByLogin fail\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Loads every user with the password shown as "*******"; mail settings and the picture are
        /// filled as in getUserByLogin. Returns null on failure rather than a partial list.
        /// </summary>
        public List<User> getAllUsers()
        {
            try
            {
                List<User> retList = new List<User>();
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select * from `USER`;";
                DataTable tab = new DataTable();
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                da.Fill(tab);
                foreach (DataRow userRow in tab.Rows)
                {
                    string emailPW = "";
                    if (userRow[User.UserField.US_Mail_PW.ToString()] != null && userRow[User.UserField.US_Mail_PW.ToString()] is DBNull == false)
                        emailPW = userRow[User.UserField.US_Mail_PW.ToString()].ToString();
                    User usr = new User(userRow[User.UserField.US_Login.ToString()].ToString(), 
                        "*******", 
                        emailPW, 
                        (User.userType)userRow[User.UserField.US_Type.ToString()]);
                    usr.userID = (long)userRow[User.UserField.USk_1_ID.ToString()];
                    usr.Name = (string)userRow[User.UserField.US_Name.ToString()];
                    if (userRow[User.UserField.US_HOST.ToString()] != null && userRow[User.UserField.US_HOST.ToString()] is DBNull == false)
                    {
                        usr.setMail((string)userRow[User.UserField.US_MAIL_ADR.ToString()],
                            (string)userRow[User.UserField.US_HOST.ToString()],
                            (int)userRow[User.UserField.US_PORT.ToString()],
                            (bool)userRow[User.UserField.US_SSL.ToString()]);
                    }
                    if (userRow["US_Image"] != null && userRow["US_Image"] is DBNull == false && File.Exists(userRow["US_Image"].ToString()))
                    {
                        usr.Image = Image.FromFile(userRow["US_Image"].ToString());
                        usr.ImagePath = userRow["US_Image"].ToString();
                    }
                    usr.MailAddress = userRow["US_MAIL_ADR"] as string;
                    retList.Add(usr);
                }
                tab.Dispose();
                da.Dispose();
                cmd.Dispose();
                return retList;
            }
            catch (Exception ex)
            {
                Logger.WriteError("get all usr fail\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Builds the L_Value text for the log: the person's ID plus one, then the name and the
        /// surname, each followed by character 1 when it is not empty. Example: ID 4, name "Jo", no
        /// surname gives "5Jo" followed by character 1.
        /// </summary>
        public string generateKey(ContactPerson person)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(person.ID+1);
            if (!string.IsNullOrEmpty(person.Name))
                sb.Append(person.Name +"\u0001");
            if (!string.IsNullOrEmpty(person.Surrname))
                sb.Append(person.Surrname +"\u0001");
            return sb.ToString();
        }
        /// <summary>
        /// Example: a node with ID 12 and name "Box" gives "12", character 1, "Box", character 1,
        /// "itemNode".
        /// </summary>
        public string generateKey(itemNode node)
        {
            string kkey = node.getID.ToString()+ Convert.ToChar(1).ToString() 
                + node.Name + Convert.ToChar(1).ToString() + "itemNode";
            return kkey;
        }
        /// <summary>
        /// The login and the display name, joined by character 1.
        /// </summary>
        public string generateKey(User user)
        {
            return user.LOGIN + "\u0001" + user.Name;
        }
        /// <summary>
        /// Looks up the login for the ID and then loads the whole user through getUserByLogin, so
        /// the result has the same password field as that method. Returns null when the ID is
        /// unknown or on failure.
        /// </summary>
        public User getUserById(long id)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select `US_Login` from `User` where `USk_1_ID` =" + id;
                object res = cmd.ExecuteScalar();
                if (res != null)
                {
                    return getUserByLogin(res.ToString());
                }
                return null;
            }
            catch (Exception ex)
            {
                Logger.WriteError("Program Settings getUserById\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Writes one LOG row: the acting user's ID, the operation type as a number, the node's
        /// generated key, the node's database key and the current time. The LOG_Cleaner trigger
        /// then drops the rows older than a year. Failures, including a null user or node, are only
        /// logged.
        /// </summary>
        public void logOperations(Settings.OperationType type, User user, itemNode node)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "INSERT INTO `LOG` (`L_USR`,`L_OPType`,`L_Value`,`L_Key`,`L_DateTime`)VALUES" +"(@usr,@type,@value,@key,@date);";
                cmd.Parameters.Add("@usr", DbType.Int64).Value = user.userID;
                cmd.Parameters.Add("@type", DbType.Int32).Value = (int)type;
                cmd.Parameters.Add("@value", DbType.String).Value = this.generateKey(node);
                cmd.Parameters.Add("@date", DbType.DateTime).Value = DateTime.Now;
                cmd.Parameters.Add("@key", DbType.String).Value = node.DBkey;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.WriteError("Log operation fail, op type:" + type.ToString() + "\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Same as the node overload, but L_Value holds the person's generated key and L_Key holds
        /// the person's ID.
        /// </summary>
        public void logOperations(Settings.OperationType type, User user, ContactPerson person)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "INSERT INTO `LOG` (`L_USR`,`L_OPType`,`L_Value`,`L_Key`,`L_DateTime`)VALUES" + "(@usr,@type,@value,@key,@date);";
                cmd.Parameters.Add("@usr", DbType.Int64).Value = user.userID;
                cmd.Parameters.Add("@type", DbType.Int32).Value = (int)type;
                cmd.Parameters.Add("@value", DbType.String).Value = this.generateKey(person);
                cmd.Parameters.Add("@date", DbType.DateTime).Value = DateTime.Now;
                cmd.Parameters.Add("@key", DbType.String).Value = person.ID;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.WriteError("Log operation fail, op type:" + type.ToString() + "\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Same as the node overload, but L_Value holds the edited user's login and name and L_Key
        /// holds that user's ID.
        /// </summary>
        public void logOperations(Settings.OperationType type, User user, User edited)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "INSERT INTO `LOG` (`L_USR`,`L_OPType`,`L_Value`,`L_Key`,`L_DateTime`)VALUES" + "(@usr,@type,@value,@key,@date);";
                cmd.Parameters.Add("@usr", DbType.Int64).Value = user.userID;
                cmd.Parameters.Add("@type", DbType.Int32).Value = (int)type;
                cmd.Parameters.Add("@value", DbType.String).Value = this.generateKey(edited);
                cmd.Parameters.Add("@date", DbType.DateTime).Value = DateTime.Now;
                cmd.Parameters.Add("@key", DbType.String).Value = edited.userID;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.WriteError("Log operation fail, op type:" + type.ToString() + "\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Closes the shared global connection. The settings-file methods open their own
        /// connections, so they still work after this, while the global methods then fail into
        /// their catches.
        /// </summary>
        public void Dispose()
        {
            globalValuesConnection.Close();
            globalValuesConnection.Dispose();
        }

        #region"OtherTests"
        /// <summary>
        /// Creates the three tables behind other tests: templates, node-to-template links and
        /// sub-tests. All three are created in one transaction and rolled back together on failure,
        /// which is then logged.
        /// </summary>
        public void PrepareOtherTestStructure()
        {
            SQLiteCommand cmd = globalValuesConnection.CreateCommand();
            cmd.CommandText = "BEGIN TRANSACTION";
            cmd.ExecuteNonQuery();
            try
            {
                // The sub-test table already includes OT_Description, so installs created here
                // skip the version 7 to 8 column step of update().
                cmd.CommandText = "Create Table `OtherTestTemplate` " +
                    "(`OTTk_1_ID` INTEGER PRIMARY KEY," +
                    "`OTT_Name` TEXT);";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Create Table `OtherTestNode` " +
                    "(`OTNk_1_ID` INTEGER PRIMARY KEY," +
                    "`OTN_TemplateID` TEXT," +
                    "`OTN_NodeKey` TEXT);";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Create Table `OtherSubTest` " +
                    "(`OTSk_1_ID` INTEGER PRIMARY KEY," +
                    "`OTS_Name` TEXT," +
                    "`OTS_Value` TEXT," +
                    "`OTS_Limit` TEXT," +
                    "`OTS_Evaluate` TEXT," +
                    "`OTS_TemplateID` INTEGER, " +
                    "`OT_Description` TEXT);";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Commit";
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                // Rollback undoes whichever of the three tables were created before the failure.
                cmd.CommandText = "Rollback";
                cmd.ExecuteNonQuery();
                Logger.WriteError("EXT ISettings fial\nPrepareOtherTestStructure\n" + ex.Message + "\nSource\n" + ex.Source);
            }
        }
        /// <summary>
        /// Inserts a template, writes its new row ID into template.ID, and then inserts its
        /// sub-tests with that ID in one transaction. The template row is written before that
        /// transaction, so it stays even if a sub-test insert fails.
        /// </summary>
        public void CreateOtherTestTemplate(OtherTest template)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Insert into `OtherTestTemplate` (`OTT_Name`) VALUES (@Name);";
                cmd.Parameters.AddWithValue("@Name", template.Name);
                cmd.ExecuteNonQuery();
                //Get ID
                cmd.CommandText = "SELECT last_insert_rowid()";
                // last_insert_rowid is read on the same connection right after the insert, so it
                // is the template just added.
                template.ID = (long)cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                //RunTransaction
                cmd.CommandText = "BEGIN TRANSACTION";
                // The transaction covers only the sub-test inserts, which are committed together.
                cmd.ExecuteNonQuery();
                if (template.TestList != null)
                {
                    foreach (OtherSubTest test in template.TestList)
                    {
                        // Cleared at the top of each round, so every sub-test insert carries
                        // exactly its own four parameters.
                        cmd.Parameters.Clear();
                        cmd.CommandText = "Insert into `OtherSubTest` (`OTS_Name`,`OTS_Limit`,`OTS_TemplateID`, `OT_Description`) VALUES (@name,@limit,@temID,@description);";
                        cmd.Parameters.AddWithValue("@name", test.Name);
                        cmd.Parameters.AddWithValue("@limit", test.GetValue(OtherSubTest.TreeField.MyST_Limit));
                        cmd.Parameters.AddWithValue("@temID", template.ID);
                        cmd.Parameters.AddWithValue("@description", test.GetValue(OtherSubTest.TreeField.MyST_Description));
                        cmd.ExecuteNonQuery();
                    }
                }
                cmd.CommandText = "COMMIT";
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteError("CreateOtherTestTemplate Error\n" + ex.Message + "\n" + ex.Source);
            }
        }
        public void CreateOtherTestTemplate2(List<TestClassBoPeldeliaZJEBAL> test)
        { }
        /// <summary>
        /// Renames the template with template.ID; its ID is written into the SQL as a number and
        /// its sub-tests are left as they are. Failures are logged and swallowed.
        /// </summary>
        public void UpdateOtherTestTemplate(OtherTest template)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "UPDATE `OtherTestTemplate` SET `OTT_Name` =@Name where `OTTk_1_ID` =" + template.ID;
                cmd.Parameters.AddWithValue("@Name", template.Name);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.WriteError("UpdateOtherTestTemplate Error\n" + ex.Message + "\n" + ex.Source);
            }
        }
        public void UpdateOtherTestTemplate2(List<TestClassBoPeldeliaZJEBAL> test)
        { }
        /// <summary>
        /// Deletes only the template row. Sub-tests whose OTS_TemplateID names it and node links in
        /// OtherTestNode stay in their tables.
        /// </summary>
        public void DeleteTemplate(OtherTest template)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "DELETE FROM `OtherTestTemplate` where `OTTk_1_ID` = " + template.ID;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.WriteError("DeleteTemplate Error\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Adds one sub-test under the template's ID with its name and limit; the description
        /// column is left empty. Failures are logged and swallowed.
        /// </summary>
        public void CreateOtherSubTest(OtherTest template, OtherSubTest subTest)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Insert into `OtherSubTest` (`OTS_Name`,`OTS_Limit`,`OTS_TemplateID`) VALUES (@name,@limit,@tempID);";
                cmd.Parameters.AddWithValue("@name", subTest.Name);
                cmd.Parameters.AddWithValue("@limit", subTest.GetValue(OtherSubTest.TreeField.MyST_Limit));
                cmd.Parameters.AddWithValue("@tempID", template.ID);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.WriteError("CreateOtherSubTest Error\n" + ex.Message + "\n" + ex.Source);
            }
        }
        public void UpdateOtherSubTest(OtherSubTest subTest)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Update `OtherSubTest` SET `OTS_Name` = @name ,`OTS_Limit` = @limit";
                cmd.Parameters.AddWithValue("@name", subTest.Name);
                cmd.Parameters.AddWithValue("@limit", subTest.GetValue(OtherSubTest.TreeField.MyST_Limit));
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.WriteError("CreateOtherSubTest Error\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Deletes one sub-test by its ID; its template is left as it is. Failures are logged and
        /// swallowed.
        /// </summary>
        public void DeleteOtherSubTest(OtherSubTest subTest)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Delete from `OtherSubTest` where `OTSk_1_ID` = " + subTest.ID;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.WriteError("DeleteOtherSubTest Error\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Links a node to a template, keeping one link per node. Any existing link for the node's
        /// key is deleted first, then the new link is inserted. Failures are logged and swallowed.
        /// </summary>
        public void AssignNodeToTemplate(itemNode node, OtherTest Template)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select `OTN_TemplateID` from `OtherTestNode` where `OTN_NodeKey` = @nodeKey";
                // The node key is the database key, the tree ID and the short name joined with
                // nothing between them. Example: "k", 12 and "S" give "k12S". GetNodeTemplate must
                // build the same text to find the link.
                cmd.Parameters.AddWithValue("@nodeKey", node.DBkey + node.getID + node.ShortName);
                object Value = cmd.ExecuteScalar();
                if (Value != null)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "Delete from `OtherTestNode` where `OTN_NodeKey`= @nodeKey";
                    cmd.Parameters.AddWithValue("@nodeKey", node.DBkey + node.getID + node.ShortName);
                    cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                }
                cmd.CommandText = "Insert into `OtherTestNode` (`OTN_TemplateID`,`OTN_NodeKey`) VALUES(@tempID, @nodeKey);";
                cmd.Parameters.AddWithValue("@tempID", Template.ID);
                cmd.Parameters.AddWithValue("@nodeKey", node.DBkey + node.getID + node.ShortName);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.WriteError("AssignNodeToTemplate Error\n" + ex.Message + "\n" + ex.Source);
            }
        }
        /// <summary>
        /// Returns the template linked to a node, with its sub-tests loaded through
        /// OtherSubTestList. Returns null when the node has no link, when the linked template row
        /// no longer exists, or on failure.
        /// </summary>
        public OtherTest GetNodeTemplate(itemNode node)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select `OTN_TemplateID` FROM `OtherTestNode` where `OTN_NodeKey` = @nodeKey";
                cmd.Parameters.AddWithValue("@nodeKey", node.DBkey + node.getID + node.ShortName);
                object Val = cmd.ExecuteScalar();
                if (Val != null)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "Select * from `OtherTestTemplate` where `OTTk_1_ID` =" + Val.ToString();
                    SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                    DataTable tab = new DataTable();
                    da.Fill(tab);
                    OtherTest test = null;
                    foreach (DataRow row in tab.Rows)
                    {
                        test = new OtherTest();
                        test.ID = (long)row["OTTk_1_ID"];
                        test.Name = row["OTT_Name"].ToString();
                        test.TestList = OtherSubTestList(test);
                    }
                    // If the link points at a deleted template, the loop does not run and test is
                    // still null.
                    return test;
                }
                return null;
            }
            catch (Exception ex)
            {
                Logger.WriteError("GetNodeTemplate Error\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Loads the sub-tests stored under test.ID, each with its limit and description values and
        /// with Owner set to the given template. Returns null after logging a failure.
        /// </summary>
        private List<OtherSubTest> OtherSubTestList(OtherTest test)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select * from `OtherSubTest` where `OTS_TemplateID` =" + test.ID;
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable();
                da.Fill(tab);
                List<OtherSubTest> ret = new List<OtherSubTest>();
                foreach (DataRow row in tab.Rows)
                {
                    OtherSubTest subTest = new OtherSubTest();
                    subTest.ID = (long)row["OTSk_1_ID"];
                    subTest.Name = row["OTS_Name"].ToString();
                    subTest.AddValue(OtherSubTest.TreeField.MyST_Limit, row["OTS_Limit"]);
                    subTest.AddValue(OtherSubTest.TreeField.MyST_Description, row["OT_Description"]);
                    subTest.Owner = test;
                    ret.Add(subTest);
                }
                return ret;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                return null;
            }
        }
        /// <summary>
        /// Loads every template together with its sub-tests, running one extra query per template.
        /// Returns null on failure rather than the templates read so far.
        /// </summary>
        public List<OtherTest> GetAllTemplates()
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select * from `OtherTestTemplate`";
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable();
                da.Fill(tab);
                List<OtherTest> ret = new List<OtherTest>();
                foreach (DataRow row in tab.Rows)
                {
                    OtherTest test = new OtherTest();
                    test.ID = (long)row["OTTk_1_ID"];
                    test.Name = row["OTT_Name"].ToString();
                    test.TestList = new List<OtherSubTest>();
                    // Reusing cmd is possible because the outer adapter already finished filling
                    // tab before this loop began.
                    cmd.CommandText = "Select * from `OtherSubTest` where `OTS_TemplateID` =" + test.ID;
                    SQLiteDataAdapter Sda = new SQLiteDataAdapter(cmd);
                    DataTable subTab = new DataTable();
                    Sda.Fill(subTab);
                    foreach (DataRow subRow in subTab.Rows)
                    {
                        OtherSubTest subTest = new OtherSubTest();
                        subTest.ID = (long)subRow["OTSk_1_ID"];
                        subTest.Name = subRow["OTS_Name"].ToString();
                        subTest.AddValue(OtherSubTest.TreeField.MyST_Limit, subRow["OTS_Limit"]);
                        subTest.AddValue(OtherSubTest.TreeField.MyST_Description, subRow["OT_Description"]);
                        subTest.Owner = test;
                        test.TestList.Add(subTest);
                    }
                    ret.Add(test);
                }
                da.Dispose();
                tab.Dispose();
                cmd.Dispose();
                return ret;
            }
            catch (Exception ex)
            {
                Logger.WriteError("GetAllTemplates Error\n" + ex.Message + "\n" + ex.Source);
                return null;
            }
        }
        /// <summary>
        /// Loads one template with its sub-tests by ID. Returns null when no row exists or on any
        /// failure, which is swallowed without logging.
        /// </summary>
        public OtherTest GetTestsById(long id)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select * from `OtherTestTemplate` where `OTTk_1_ID` =" + id;
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable();
                da.Fill(tab);
                OtherTest test = null;
                foreach (DataRow row in tab.Rows)
                {
                    test = new OtherTest();
                    test.ID = (long)row["OTTk_1_ID"];
                    test.Name = row["OTT_Name"].ToString();
                    test.TestList = OtherSubTestList(test);
                }
                return test;
            }
            catch
            {
                return null;
            }
        }
        #endregion"OtherTests"

        #region"Inspector"
        /// <summary>
        /// Inserts an inspector with its name and default flag. The new row ID is not written back
        /// into inspector.ID. Failures are logged and swallowed.
        /// </summary>
        public void AddNewInspector(Inspector inspector)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Insert into `Inspector` (`In_Name`,`In_IsDefault`) values (@name,@isDefault);";
                cmd.Parameters.Add("@name", DbType.String).Value = inspector.Name;
                cmd.Parameters.Add("@isDefault", DbType.Boolean).Value = inspector.IsDefault;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }
        /// <summary>
        /// Reads every inspector. An ID that does not parse leaves the object's own default, a
        /// missing or empty name becomes "", and the default flag is parsed from its text. Returns
        /// an empty list, not null, on failure.
        /// </summary>
        public List<Inspector> GetInspectors()
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select * from `Inspector`;";
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable();
                da.Fill(tab);
                List<Inspector> inspectors = new List<Inspector>();
                foreach (DataRow row in tab.Rows)
                {
                    Inspector inspector = new Inspector();
                    long id = -1;
                    if (long.TryParse(row["Ink_1_ID"].ToString(), out id))
                    {
                        inspector.ID = id;
                    }
                    inspector.Name = (row["In_Name"] != null && row["In_Name"].GetType() != typeof(DBNull) && !String.IsNullOrEmpty(row["In_Name"].ToString()))?row["In_Name"].ToString():"";
                    bool isDefault = false;
                    // The column comes back as a bool, whose text "True" or "False" parses; any
                    // other text leaves isDefault false.
                    bool.TryParse(row["In_IsDefault"].ToString(), out isDefault);
                    inspector.IsDefault = isDefault;
                    inspectors.Add(inspector);
                }
                return inspectors;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return new List<Inspector>();
            }
        }
        /// <summary>
        /// Overwrites the name and default flag of the row with inspector.ID. Other inspectors'
        /// flags are not cleared, so more than one row can end up marked as default. Failures are
        /// logged and swallowed.
        /// </summary>
        public void UpdateInspector(Inspector inspector)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Update `Inspector` set `In_Name`= @name , `In_IsDefault` = @isDef where `Ink_1_ID`= @id";
                cmd.Parameters.Add("@name", DbType.String).Value = inspector.Name;
                cmd.Parameters.Add("@isDef", DbType.Boolean).Value = inspector.IsDefault;
                cmd.Parameters.Add("@id", DbType.Int64).Value = inspector.ID;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }
        /// <summary>
        /// Deletes the inspector row whose ID matches inspector.ID. Failures are logged and
        /// swallowed.
        /// </summary>
        public void RemoveInspector(Inspector inspector)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Delete from `Inspector` where `Ink_1_ID` = @id";
                cmd.Parameters.Add("@id", DbType.Int64).Value = inspector.ID;
                int em = cmd.ExecuteNonQuery();
                cmd.CommandText = "SELECT last_insert_rowid()";
                inspector.ID = (long)cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
        }
        /// <summary>
        /// Returns the first inspector marked as default, in the order the table returns rows, or
        /// null when none is marked or on failure. The fields are read as in GetInspectors.
        /// </summary>
        public Inspector GetDefaultInspector()
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select * from `Inspector` where `In_IsDefault` = @isDef";
                cmd.Parameters.Add("@isDef", DbType.Boolean).Value = true;
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable();
                da.Fill(tab);
                Inspector inspector = null;
                foreach (DataRow row in tab.Rows)
                {
                    inspector = new Inspector();
                    long id = -1;
                    if (long.TryParse(row["Ink_1_ID"].ToString(), out id))
                    {
                        inspector.ID = id;
                    }
                    inspector.Name = (row["In_Name"] != null && row["In_Name"].GetType() != typeof(DBNull) && !String.IsNullOrEmpty(row["In_Name"].ToString())) ? row["In_Name"].ToString() : "";
                    bool isDefault = false;
                    bool.TryParse(row["In_IsDefault"].ToString(), out isDefault);
                    inspector.IsDefault = isDefault;
                    // Returning inside the loop means only the first default row is used, even
                    // when several are marked.
                    return inspector;
                }
                return inspector;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return null;
            }
        }
        /// <summary>
        /// Returns the inspector with the given ID, read as in GetInspectors, or null when the ID
        /// is unknown or on failure.
        /// </summary>
        public Inspector GetInspectorById(long id)
        {
            try
            {
                SQLiteCommand cmd = globalValuesConnection.CreateCommand();
                cmd.CommandText = "Select * from `Inspector` where `Ink_1_ID` = @id";
                cmd.Parameters.Add("@id", DbType.Int64).Value = id;
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataTable tab = new DataTable();
                da.Fill(tab);
                Inspector inspector = null;
                foreach (DataRow row in tab.Rows)
                {
                    inspector = new Inspector();
                    long inspId = -1;
                    if (long.TryParse(row["Ink_1_ID"].ToString(), out inspId))
                    {
                        inspector.ID = inspId;
                    }
                    inspector.Name = (row["In_Name"] != null && row["In_Name"].GetType() != typeof(DBNull) && !String.IsNullOrEmpty(row["In_Name"].ToString())) ? row["In_Name"].ToString() : "";
                    bool isDefault = false;
                    bool.TryParse(row["In_IsDefault"].ToString(), out isDefault);
                    inspector.IsDefault = isDefault;
                    return inspector;
                }
                return inspector;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return null;
            }
        }

        #endregion"Inspector"
    }

}
