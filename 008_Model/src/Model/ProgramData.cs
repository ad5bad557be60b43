/*
 * ProgramData holds the application-wide settings state. Its constructor finds the settings folder
 * through adminDefaultSettingClass, copies older MEST-named data into it, writes mainSettings.xml
 * pointing at that folder, loads or creates settingDranelor.xml there and loads the interface
 * language. The settings field, an ISettings, is set later by PrepareApplicationForLocalUse,
 * prepareDB or changeDBtype, and providerType prefers it over the type read from XML. The import
 * methods copy users, contacts, templates, inspectors and whole customer trees from local
 * providers into a PrivaRenHandler, with ImportNode recursing through each tree. The remaining
 * members read and write small parts of settingDranelor.xml or forward calls to the mailer and to
 * settings.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Model.AutoMailer;
using Model.DostawcyDanych;
using Model.DostawcyDanych.EXTERNAL;
using Model.Obiekty;
using Model.Pomocnicze;

#endregion Using Directives

namespace Model
{
    /// <summary>
    /// One instance is meant to serve the whole program: the constructor stores itself in the
    /// static data field, and the static directory fields are shared by every instance.
    /// </summary>
    public class ProgramData
    {
        /// <summary>
        /// The folder of the running executable, always ending in a backslash. The constructor
        /// builds the language file path from it as ExeDirectory + "Data\&lt;lang&gt;\lang.xml".
        /// </summary>
        public static string ExeDirectory;
        /// <summary>
        /// Static and reassigned in several places: the constructor, checkForLocalSettings,
        /// PrepareApplicationForLocalUse, saveSettings and the settings-based import. Whichever of
        /// these ran last decides its value.
        /// </summary>
        public static string SettingsDirectory;
        /// <summary>
        /// Stored in settingDranelor.xml as its integer value, so reordering or inserting members
        /// changes the meaning of saved files.
        /// The names after PrivaRen are the ones other callers use for the same providers; the
        /// type is never written as text, so they can share the numbers. AccessMdb has no provider
        /// of its own.
        /// </summary>
        public enum DataProviderType { Local, External,  FirstStart, GMSTWCF, Unknown, PrivaRen,
            Sql3 = Local, SQLITE = Local, LocalDatabase = Local, SQL = Local, MSSQL = Local,
            EXTERNAL = External, BRITELIN = PrivaRen, NONE = Unknown, AccessMdb = 6 }

        /// <summary>
        /// Some members are turned into storage keys with ToString(), as setLastBase does with
        /// lastDataBase, so renaming a member changes the key under which its value is stored.
        /// </summary>
        public enum SettingKeys
        {
            interfaceLang,
            lastDataBase,
            autoMailer,
            Logo,
            TestOffset,
            dbVersion,
            TreeDispType,
            TabsOrder,
            StructureGuard,
            ProfitestGuard,
            XTraGuard,
            EnableNotyfication,
            SendToCustomer,
            SendToContactPerson,
            SendToUser,
            /// <summary>
            /// A per-customer flag that the import methods read and then set to "true" once a
            /// customer has been copied to the engine.
            /// </summary>
            UpdatedToPrivaRen
        }

        /// <summary>
        /// Replaced by changeLang. While it is set, getUserLang takes the language from it instead
        /// of from XML.
        /// </summary>
        public MyLang lang;

        /// <summary>
        /// Null until PrepareApplicationForLocalUse, prepareDB with a non-empty URL, or
        /// changeDBtype assigns it. saveSettings, getLastBase, setLastBase, MailerSend and
        /// startAutoMailer use it without a null check, so one of those calls must come first.
        /// </summary>
        public ISettings settings;

        //Private
        private DataProviderType _providerType;

        /// <summary>
        /// The loaded settingDranelor.xml, kept in memory and saved back after each change. It is
        /// null when mainSettings.xml was missing at construction, and every method here that
        /// checks it does nothing, or returns empty, in that case.
        /// </summary>
        private XmlDocument localSettings;
        private RegistrationChecker checker;
        private Mailer mailer;
        private RegexUtilities utility;

        private bool firstStart;
        /// <summary>
        /// The data folder path as read from mainSettings.xml or written by createMainSettingFile.
        /// Read it through DataLocation, which adds the trailing backslash.
        /// </summary>
        private string _dataLocation;
        /// <summary>
        /// Set as the last step of the constructor, so LANG works only after a ProgramData has been
        /// fully constructed.
        /// </summary>
        private static ProgramData data;

        /// <summary>
        /// extension file description
        /// </summary>
        public static string Extension = ".gmf";

        /// <summary>
        /// Null is empty, a DataTable is empty when it has no rows, and a string is empty when
        /// string.IsNullOrEmpty says so. Any other object counts as not empty, including an empty
        /// list: new DataTable() gives true, while the integer 0 gives false.
        /// </summary>
        public static bool isNullOrEmpty(object obj)
        {
            if (obj == null) return true;
            else if (obj is DataTable)
            {
                if ((obj as DataTable).Rows.Count > 0)
                    return false;
                else
                    return true;
            }
            else if(obj is string)
            {
                return string.IsNullOrEmpty((string)obj);
            }
            return false;
        }

        /// <summary>
        /// Once settings exists, its own providerType() wins. _providerType only matters before
        /// then, for example FirstStart set by checkForLocalSettings or prepareDB.
        /// </summary>
        public DataProviderType providerType
        {
            get
            {
                if (settings!=null)
                {
                    return settings.providerType();
                }
                return _providerType;
            }
        }

        /// <summary>
        /// Built for the all-users directory. Its DataLocation is the fixed folder where
        /// mainSettings.xml is read and written, independent of SettingsDirectory.
        /// </summary>
        internal ElectroManager.DastawcyDanych.adminDefaultSettingClass adminProgramSetting = null;
        /// <summary>
        /// The order of steps matters. The settings folder must be known before the MEST migration
        /// and the mainSettings.xml write, settingDranelor.xml is found through mainSettings.xml,
        /// and the language is chosen from settingDranelor.xml.
        /// </summary>
        public ProgramData()
        {
            Logger.CleanupLog(5);
            utility = new RegexUtilities();
            adminProgramSetting = new ElectroManager.DastawcyDanych.adminDefaultSettingClass(ProgramPLUS.defaultSetting.Directory.AllUser);
            SettingsDirectory = adminProgramSetting.DataLocation;
            // This runs before the trailing backslash is added below, so it sees the folder
            // exactly as adminDefaultSettingClass returns it.
            UpdateMestToBRITELIN();
            // The trailing backslash lets later code append file names directly, as in
            // SettingsDirectory + "mainSettings.xml".
            if (!SettingsDirectory.EndsWith("\\") && !SettingsDirectory.EndsWith("\\"))
            {
                SettingsDirectory += "\\";
            }
            

            // A failure to set folder attributes is only logged, so construction continues without
            // them.
            try
            {
                ApplicationDataAndAccesInSystem.SetDirectoryAttributes(SettingsDirectory);
            }
            catch (Exception ex)
            {
                Logger.LogInfo("ApplicationDataAndAccesInSystem, cannot assign privileges\n"+ex.Message);
            }

            ExeDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\";

            // This writes SettingsDirectory as the data location into mainSettings.xml. When that
            // succeeds, checkForLocalSettings reads the same folder back, replacing any path that
            // UpdateMestToBRITELIN restored.
            createMainSettingFile(SettingsDirectory);
          
            // This must follow createMainSettingFile; otherwise a missing mainSettings.xml would
            // leave the provider at FirstStart and localSettings null.
            checkForLocalSettings();

            // lang is still null at this point, so getUserLang reads the Lang node or falls back
            // to the culture. For example, with culture "pl" and no Lang node the path becomes
            // ExeDirectory + "Data\PL\lang.xml".
            lang = new MyLang(langSource.PathToLangXML(ExeDirectory + @"Data\" + getUserLang() + @"\lang.xml"));
            

            data = this;
        }

        /// <summary>
        /// Switches to local storage: ProgramSettings is built over the data folder, and
        /// SettingsDirectory then takes the folder that ProgramSettings reports.
        /// </summary>
        public void PrepareApplicationForLocalUse()
        {
            _providerType = DataProviderType.Local;
            settings = new ProgramSettings(DataLocation);
            SettingsDirectory = settings.getSettingsLocalization();
        }

        /// <summary>
        /// An empty URL only records FirstStart and leaves settings as it was. While settings is
        /// non-null, providerType keeps reporting that object's type. A non-empty URL replaces
        /// settings with a PrivaRenHandler, and the first-start flag comes from that handler.
        /// </summary>
        public void prepareDB(String EngineUrl, bool UseHttpBinding)
        {
            DataProviderType oldType = providerType;
            if (string.IsNullOrEmpty(EngineUrl))
            {
                _providerType = DataProviderType.FirstStart;
                firstStart = true;
            }
            else
            {
                settings = new PrivaRenHandler(EngineUrl, UseHttpBinding, 0);
                firstStart = settings.isFirstStart();
                _providerType = DataProviderType.PrivaRen;
            }
        }

        /// <summary>
        /// Each file directly in the Files folder, not in subfolders, is opened as a local database
        /// and its customer is copied to the engine. The inner catch skips a failing file without
        /// stopping the rest. The outer catch logs only a failure to list the folder.
        /// </summary>
        public void ImportOldBRITELINData(String EngineUrl, bool UseHttpBinding, String Files)
        {
            try
            {
                String[] files = System.IO.Directory.GetFiles(Files);
                foreach (var item in files)
                {
                    try
                    {
                        Model.DostawcyDanych.DataBaseManagment db = new Model.DostawcyDanych.DataBaseManagment(item);
                        Model.Obiekty.itemNode customer = db.getCustomer();
                        Model.DostawcyDanych.IDataSource source = customer.nodeProvider;
                        // UpdatedToPrivaRen marks a customer as already moved. Only customers
                        // whose flag is empty are imported, which lets the import be run again on
                        // the same files without copying them twice.
                        String status = source.LoadCustomerSettings(customer, ProgramData.SettingKeys.UpdatedToPrivaRen);
                        if (String.IsNullOrEmpty(status))
                        {
                            // The node is fetched again from the source by id, and that copy is
                            // what gets added to the engine.
                            Model.Obiekty.itemNode newNode = source.getNodeById(customer.getID);


                            ((Model.DostawcyDanych.IDataSource)settings).addNewItemNode(newNode);

                            // The id is read after addNewItemNode and used as the scope of the
                            // PrivaRenHandler that receives the customer's contents.
                            long newNodeId = newNode.getID;

                            Model.DostawcyDanych.PrivaRenHandler privaRen = new Model.DostawcyDanych.PrivaRenHandler(EngineUrl, UseHttpBinding, newNodeId);

                            ImportNode(privaRen, customer, source);

                            source.SaveCustomerSettings(customer, ProgramData.SettingKeys.UpdatedToPrivaRen, "true");
                        }
                       
                    }
                    catch (Exception ex)
                    {
                        //no data importd
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }

        }

        /// <summary>
        /// Copies shared data from the local ProgramSettings at DataLocation into the current
        /// settings. Users, contact persons, templates with inspectors, and customers each sit in
        /// their own try block, so a failure in one group is logged and the next group still runs.
        /// </summary>
        public void ImportOldBRITELINData(String EngineUrl, bool UseHttpBinding,ProgramData.DataProviderType currentProvider)
        {
            ISettings localSettings = null;
                    localSettings = new ProgramSettings(DataLocation);
            try
            {
                // SettingsDirectory is switched to the target settings' folder before the copy
                // starts.
                SettingsDirectory = settings.getSettingsLocalization();
                List<User> users = localSettings.getAllUsers();
                foreach (var item in users)
                {
                    User userInfo = localSettings.getUserById(item.userID);
                    // The comparison ignores case, so "Admin" and "ADMIN" are skipped too. Only
                    // non-admin accounts are created on the target, and a null first argument is
                    // passed to createUser.
                    if(userInfo.LOGIN.ToLower()!="admin")
                        settings.createUser(null, userInfo);
                }

            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }

            try
            {
                List<ContactPerson> contacts = localSettings.getAllPersons();
                foreach (var item in contacts)
                {
                    settings.addNewContactPerson(item);
                }

            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }

            try{
                // Templates and inspectors share one try block, so an exception while copying
                // templates also skips the inspectors.
                List<OtherTest> templates = localSettings.GetAllTemplates();
                foreach (var item in templates)
                {
                    settings.CreateOtherTestTemplate(item);
                }
                List<Inspector> Inspectors = localSettings.GetInspectors();
                foreach (var item in Inspectors)
                {
                    settings.AddNewInspector(item);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }

            try
            {
                // Unlike the file-based overload, one try wraps the whole loop, so the first
                // customer that throws ends the import of all remaining customers.
                List<Obiekty.itemNode> customers = localSettings.getCustomerList();
                foreach (var item in customers)
                {
                    Model.DostawcyDanych.IDataSource source = item.nodeProvider;
                    // A Local customer is reopened from its own database file. For example, DBkey
                    // "K1" gives DataLocation + "UserData\K1".
                    if (source.ProviderType==DataProviderType.Local)
                            source = new Model.DostawcyDanych.DataBaseManagment(DataLocation + @"UserData\" + item.DBkey);


                    String status = source.LoadCustomerSettings(item, ProgramData.SettingKeys.UpdatedToPrivaRen);
                    if (String.IsNullOrEmpty(status))
                    {
                        Model.Obiekty.itemNode newNode = source.getNodeById(item.getID);


                        ((Model.DostawcyDanych.IDataSource)settings).addNewItemNode(newNode);

                        long newNodeId = newNode.getID;

                        Model.DostawcyDanych.PrivaRenHandler privaRen = new Model.DostawcyDanych.PrivaRenHandler(EngineUrl, UseHttpBinding, newNodeId);

                        ImportNode(privaRen, item, source);

                        source.SaveCustomerSettings(item, ProgramData.SettingKeys.UpdatedToPrivaRen, "true");
                    }
                }

            }
            catch (Exception ex )
            {
                Logger.WriteError(ex);
            }


        }

        /// <summary>
        /// Copies one node depth-first: first its tests with their values, medical results and
        /// other tests, then its files, then each child node recursively. Everything is read from
        /// localProvider and written through source. The outer catch drops the whole subtree
        /// silently if reading the node's tests, children or files throws.
        /// </summary>
        private void ImportNode(Model.DostawcyDanych.PrivaRenHandler source, itemNode node, IDataSource localProvider)
        {
            try
            {
                // All three lists are read before anything is written, so they reflect the local
                // store as it was before this node was added to the engine.
                List<Test> tests = localProvider.getTestForNode(node);


                List<itemNode> childNodes = localProvider.getChildNodes(node);

                List<FileSettings> files = localProvider.GetNodeFiles(node);

                itemNode currentNode = node;
                try
                {
                    // A Customer node is the customer root, which already exists on the engine
                    // side, so the engine's customer stands in as the parent instead of adding a
                    // second copy. If addNewItemNode throws, currentNode stays the local node and
                    // its tests and children are still attached to that node's id.
                    if (node.type != itemNode.NodeType.Customer)
                    {
                        source.addNewItemNode(currentNode);
                    }
                    else
                    {
                        currentNode = source.getCustomer();
                    }
                }
                catch (Exception ex)
                {
                    // nie zapisuje pustych folderów
                }

                if (tests != null)
                {
                    foreach (var item in tests)
                    {
                        try
                        {
                            // These lookups use the test before treID is changed and before
                            // addTest is called on it.
                            List<TestPrototype> data = localProvider.getAsociatedTests(item);

                            List<Obiekty.TestsStructure.DFPlus.MedicalTest> results = localProvider.ReterviveMedicalResults(item);

                            List<OtherTest> otherTests = localProvider.GetOtherTestForNode(node, item);

                            // The test is re-parented to the engine-side node. Its values and
                            // results then take item.ID as read after addTest.
                            item.treID = currentNode.getID;
                            source.addTest(item);


                            // Each of the three collections has its own try block, so an exception
                            // stops only the rest of that collection for this test.
                            if (data != null)
                            {
                                try
                                {
                                    foreach (var value in data)
                                    {
                                        value.TESTID = item.ID;
                                        // BLOB values are cast to ValueBinary and sent as a file
                                        // through addValueBinary. All other values go through
                                        // addValue.
                                        if (value.TestType != Settings.TestType.BLOB)
                                            source.addValue(value);
                                        else
                                        {
                                            ValueBinary newValue = (ValueBinary)value;
                                            source.addValueBinary(newValue.fileInfo, item.ID);
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }

                            if (results != null)
                            {
                                try
                                {
                                    foreach (var MTest in results)
                                    {
                                        MTest.TestTableID = item.ID;
                                        source.AddMedicalResults(item, MTest);
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }

                            if (otherTests != null)
                            {
                                try
                                {
                                    foreach (var OTest in otherTests)
                                    {
                                        OTest.TestId = item.ID;
                                        source.AddOtherTest(item, OTest);
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            //brak wyników dla wpisu
                        }


                    }
                }

                if (files != null)
                {
                    try
                    {
                        foreach (var item in files)
                        {
                            // Files are attached to currentNode, which for a Customer node is the
                            // engine's customer.
                            source.AddFileToNode(currentNode, item);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }

                if (childNodes != null)
                {
                    try
                    {
                        foreach (var item in childNodes)
                        {
                            // Each child's parent id is set to the engine-side node before
                            // recursing, so the tree keeps its shape on the target.
                            item.getParentID = currentNode.getID;
                            ImportNode(source, item, localProvider);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The parameter named settings hides the field. The mail-account check uses the field,
        /// while the Mailer receives the parameter. No mailer is created when the field has no mail
        /// account.
        /// </summary>
        public void startAutoMailer(IDataSource source, ISettings settings)
        {
            if (this.settings.getMailerAccout() != null)
            {
                mailer = new Mailer(DateTime.Now, source, settings);
                mailer.Start();
            }
        }

        /// <summary>
        /// Needs startAutoMailer to have created the mailer. sendMail returns, through temp, the
        /// text produced for each contact person, and each text is stored with settings.saveMail
        /// under that person's ID. The result of sendMail is returned whether or not anything was
        /// stored.
        /// </summary>
        public bool MailerSend(User usr, String msg, String topic, Dictionary<itemNode,List<itemNode>> data)
        {
            Dictionary<ContactPerson,StringBuilder> temp;
           bool status = mailer.sendMail(usr, msg, topic, data, out temp);

           if (temp != null)
           {
               foreach (ContactPerson ID in temp.Keys)
               {
                   settings.saveMail(ID.ID, temp[ID].ToString());
               }
               
           }
           return status;
        }

        public bool FirstStart
        {
            get { return firstStart; }
        }

        /// <summary>
        /// A null location stays null. Otherwise a missing backslash is appended and stored back
        /// into the field, so "C:\Data" becomes "C:\Data\" for this and every later read.
        /// </summary>
        public string DataLocation
        {
            get
            {
                if (_dataLocation == null) return null;
                else if (!_dataLocation.EndsWith("\\") && !_dataLocation.EndsWith("\\"))
                    return _dataLocation += @"\";
                return _dataLocation;
            }
        }

        public static MyLang LANG
        {
            get { return data.lang; }
        }

        /// <summary>
        /// Copies files whose names are not yet present at the destination, renaming "MEST" to
        /// "BRITELIN" in file names, never in folder names. Existing files are never overwritten.
        /// Returns true if any file was copied at any depth.
        /// </summary>
        private static bool DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Becomes true as soon as any file is copied here or in any subfolder.
            // UpdateMestToBRITELIN uses it to decide whether to rewrite mainSettings.xml.
            bool copied = false;
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }
            // Attributes are set on the destination folder whether it was just created or already
            // existed.
            ApplicationDataAndAccesInSystem.SetDirectoryAttributes(destDirName);

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                // Replace is case-sensitive and hits every occurrence, so "MEST_log.txt" becomes
                // "BRITELIN_log.txt", while a name containing "mest" in lowercase keeps its name.
                string temppath = Path.Combine(destDirName, file.Name.Replace("MEST", "BRITELIN"));

                if (!File.Exists(temppath))
                {
                    file.CopyTo(temppath, false);
                    ApplicationDataAndAccesInSystem.SetFileAttributes(temppath);
                    copied = true;
                }

            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    // Subfolders keep their names at the destination; only file names are renamed.
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    bool Sourcecopied = DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                    if (Sourcecopied)
                        copied = true;
                }
            }
            return copied;
        }


        /// <summary>
        /// Old data lives in a folder whose path differs only by "MEST" in place of "BRITELIN". For
        /// example, "C:\Data\BRITELIN\" maps to "C:\Data\MEST\". The old folder is used only when it
        /// holds a mainSettings.xml.
        /// </summary>
        private void UpdateMestToBRITELIN()
        {
            // When SettingsDirectory contains no "BRITELIN", dir equals SettingsDirectory itself.
            // Each file then already exists at its destination, nothing is copied and no path is
            // rewritten.
            String dir = SettingsDirectory.Replace("BRITELIN", "MEST");
            if (Directory.Exists(dir))
            {
                XmlDocument document = new XmlDocument();

                if (File.Exists(dir + "mainSettings.xml"))
                {
                    // The copied mainSettings.xml is read only when at least one file was actually
                    // copied.
                    if (DirectoryCopy(dir, SettingsDirectory, true))
                    {
                        document = new XmlDocument();
                        // At this point adminProgramSetting.DataLocation is the folder just copied
                        // into, so this reads the migrated copy of mainSettings.xml.
                        document.Load(adminProgramSetting.DataLocation + "mainSettings.xml");
                        XmlNode node = document.DocumentElement.SelectSingleNode("/Settings/DataLocalization");
                        _dataLocation = node.Attributes["path"].Value;
                        // The stored path is redirected only when it names the old folder exactly
                        // as computed. Any other stored path is kept in _dataLocation unchanged.
                        if (Object.Equals(_dataLocation, dir))
                        {
                            node.Attributes["path"].Value = SettingsDirectory;
                            document.Save(adminProgramSetting.DataLocation + "mainSettings.xml");
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Brings the static SettingsDirectory and the cached provider type in line with the
        /// current settings object, which must be set.
        /// </summary>
        public void saveSettings()
        {
            SettingsDirectory = settings.getSettingsLocalization();

            _providerType = settings.providerType();
        }

        /// <summary>
        /// The new language is saved only when settingDranelor.xml already exists. A missing Lang
        /// node is created with a Current attribute.
        /// </summary>
        public void changeLang(string lang)
        {
            // The language changes in memory even when settingDranelor.xml does not exist. The
            // value saved is what the new MyLang reports through WczytajJezyk, not the argument
            // itself.
            this.lang = new MyLang(langSource.PathToLangXML(lang));

            if (File.Exists(DataLocation + "settingDranelor.xml"))
            {
                localSettings = new XmlDocument();
                localSettings.Load(DataLocation + "settingDranelor.xml");
                XmlNode node = localSettings.DocumentElement.SelectSingleNode("/Settings/Lang");
                if (node == null)
                {
                    node = localSettings.CreateNode(XmlNodeType.Element, "Lang", "");
                    node.Attributes.Append(localSettings.CreateAttribute("Current"));
                    localSettings.DocumentElement.AppendChild(node);
                }
                node.Attributes["Current"].Value = this.lang.WczytajJezyk();
                localSettings.Save(DataLocation + "settingDranelor.xml");
            }
        }

        public void startRegChecker()
        {
            checker = new RegistrationChecker(getUserLang(), 30000);
        }

        /// <summary>
        /// Disposes the checker created by startRegChecker and does nothing if it was never
        /// started.
        /// </summary>
        public void killChecker()
        {
            if (checker != null) checker.Dispose();
        }

        /// <summary>
        /// Loads mainSettings.xml to find the data folder, then the per-folder settingDranelor.xml.
        /// Without mainSettings.xml the provider becomes FirstStart and localSettings stays null.
        /// Every method that checks localSettings for null then does nothing.
        /// </summary>
        private void checkForLocalSettings()
        {
            try
            {
                XmlDocument document = new XmlDocument();
                if (File.Exists(adminProgramSetting.DataLocation + "mainSettings.xml"))
                {
                    document = new XmlDocument();
                    document.Load(adminProgramSetting.DataLocation + "mainSettings.xml");
                    XmlNode node = document.DocumentElement.SelectSingleNode("/Settings/DataLocalization");
                    // A mainSettings.xml without a DataLocalization node falls back to the current
                    // SettingsDirectory.
                    _dataLocation = node != null ? node.Attributes["path"].Value : SettingsDirectory;
                    SettingsDirectory = _dataLocation;
                    // The log is moved into the data folder once that folder is known.
                    Logger.CHANGELOGPATH(_dataLocation);


                }
                else
                {
                    // Returning here skips the second block, so localSettings stays null.
                    _providerType = DataProviderType.FirstStart;
                    return;

                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }

            try
            {
                if (File.Exists(DataLocation + "settingDranelor.xml"))
                {
                    localSettings = new XmlDocument();
                    localSettings.Load(DataLocation + "settingDranelor.xml");
                    // TYPE holds the enum's integer value, for example Local = 0, External = 1,
                    // FirstStart = 2, PrivaRen = 5.
                    _providerType =
                        (DataProviderType) int.Parse(
                            localSettings.DocumentElement.SelectSingleNode("/Settings/DataBase").Attributes["TYPE"].Value);
                }
                else
                {
                    // A new settingDranelor.xml holds only the Settings root with a DataBase
                    // element whose TYPE is FirstStart, so the next start reads FirstStart from
                    // it.
                    localSettings = new XmlDocument();
                    XmlNode node = localSettings.CreateNode(XmlNodeType.Element, "Settings", "");
                    XmlNode childnode = localSettings.CreateNode(XmlNodeType.Element, "DataBase", "");
                    XmlAttribute attr = localSettings.CreateAttribute("TYPE");
                    attr.Value = ((int) DataProviderType.FirstStart).ToString();
                    childnode.Attributes.Append(attr);
                    node.AppendChild(childnode);
                    localSettings.AppendChild(node);
                    localSettings.Save(DataLocation + "settingDranelor.xml");
                    ApplicationDataAndAccesInSystem.SetFileAttributes(DataLocation + "settingDranelor.xml");
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Reads the value attribute at /Settings/Interface/rootName/key. A missing document, root
        /// or key gives an empty string. For example, rootName "Grid" and key "Width" read the
        /// value attribute of the Settings/Interface/Grid/Width element.
        /// </summary>
        public string GetLocalINterfaceStyle(string rootName, string key)
        {
            if (localSettings != null)
            {
                XmlNode node = localSettings.DocumentElement.SelectSingleNode("/Settings/Interface/" + rootName);
                if (node != null)
                {
                    XmlNode child = node.SelectSingleNode(key);
                    if (child != null)
                        return child.Attributes["value"].Value;
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Creates whichever of the Interface and rootName elements is missing, writes each pair
        /// through saveNodeValue and saves the file once at the end. Because rootName and every key
        /// become element names and XPath steps, they must be valid XML names.
        /// </summary>
        public void SaveLocalInterfaceStyle(String rootName, Dictionary<String, String> data)
        {
            if (localSettings != null)
            {
                XmlNode root = localSettings.DocumentElement.SelectSingleNode("/Settings/Interface/" + rootName);
                if (root != null)
                {
                    foreach (var item in data.Keys)
                    {
                        saveNodeValue(root, item, data[item]);
                    }
                }
                else if ((root = localSettings.DocumentElement.SelectSingleNode("/Settings/Interface")) != null)
                {
                    XmlNode newRoot = localSettings.CreateNode(XmlNodeType.Element, rootName, "");

                    root.AppendChild(newRoot);

                    foreach (var item in data.Keys)
                    {
                        saveNodeValue(newRoot, item, data[item]);
                    }
                }
                else
                {
                    XmlNode requiredNode = localSettings.CreateNode(XmlNodeType.Element, "Interface", "");
                    localSettings.DocumentElement.SelectSingleNode("/Settings").AppendChild(requiredNode);

                    XmlNode newRoot = localSettings.CreateNode(XmlNodeType.Element, rootName, "");

                    requiredNode.AppendChild(newRoot);

                    foreach (var item in data.Keys)
                    {
                        saveNodeValue(newRoot, item, data[item]);
                    }
                }
                localSettings.Save(DataLocation + "settingDranelor.xml");
            }
        }



        /// <summary>
        /// Updates the value attribute of the child named name, or creates that child with the
        /// attribute. Nodes are created from localSettings, so root must belong to that document.
        /// Nothing is saved here; the caller saves.
        /// </summary>
        private void saveNodeValue(XmlNode root, String name, String value)
        {
            XmlNode temp = root.SelectSingleNode(name);
            if (temp != null)
            {
                temp.Attributes["value"].Value = value;
            }
            else
            {
                temp = localSettings.CreateNode(XmlNodeType.Element, name, "");
                XmlAttribute attribute = localSettings.CreateAttribute("value");
                attribute.Value = value;
                temp.Attributes.Append(attribute);
                root.AppendChild(temp);
            }
        }

        /// <summary>
        /// Returns the LOGIN attribute of the single /Settings/User element, or an empty string
        /// when there is none.
        /// </summary>
        public string getLastUser()
        {
            if (localSettings != null)
            {
                XmlNode node = localSettings.DocumentElement.SelectSingleNode("/Settings/User");
                if (node != null)
                    return node.Attributes["LOGIN"].Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Creates the User element on first use and otherwise overwrites its LOGIN. Either way the
        /// file is saved at once.
        /// </summary>
        public void setLastUser(string login)
        {
            if (localSettings != null)
            {
                XmlNode node = localSettings.DocumentElement.SelectSingleNode("/Settings/User");

                XmlAttribute attribute;
                if (node == null)
                {
                    node = localSettings.CreateNode(XmlNodeType.Element, "User", "");
                    attribute = localSettings.CreateAttribute("LOGIN");
                    attribute.Value = login;
                    node.Attributes.Append(attribute);
                    localSettings.DocumentElement.AppendChild(node);
                    localSettings.Save(DataLocation + "settingDranelor.xml");
                }
                else
                {
                    attribute = node.Attributes["LOGIN"];
                    attribute.Value = login;
                    localSettings.Save(DataLocation + "settingDranelor.xml");
                }
            }
        }

        /// <summary>
        /// Removes the whole User element, so getLastUser returns an empty string and setLastUser
        /// creates the element again.
        /// </summary>
        public void clearLastUser()
        {
            if (localSettings != null)
            {
                XmlNode node = localSettings.DocumentElement.SelectSingleNode("/Settings/User");
                if (node != null)
                {
                    XmlAttribute atr = node.Attributes["LOGIN"];
                    if (atr != null) node.Attributes.Remove(atr);
                    localSettings.DocumentElement.RemoveChild(node);
                    localSettings.Save(DataLocation + "settingDranelor.xml");
                }
            }
        }

        /// <summary>
        /// Returns the live DataBase element. Changes made to it reach disk only when another
        /// method saves localSettings.
        /// </summary>
        public XmlNode DatabaseSettings
        {
            get
            {
                if (localSettings != null)
                {
                    return localSettings.DocumentElement.SelectSingleNode("/Settings/DataBase");
                }
                return null;
            }
        }

        /// <summary>
        /// Points mainSettings.xml, kept in adminProgramSetting.DataLocation, at otherSettingPath,
        /// creating the file if it is missing. If an existing file has no DataLocalization node,
        /// the exception is logged and _dataLocation keeps its old value.
        /// </summary>
        public void createMainSettingFile(string otherSettingPath)
        {
            try
            {
                if (File.Exists(adminProgramSetting.DataLocation + "mainSettings.xml"))
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(adminProgramSetting.DataLocation + "mainSettings.xml");
                    XmlNode node = document.DocumentElement.SelectSingleNode("/Settings/DataLocalization");

                    node.Attributes["path"].Value = otherSettingPath;
                    document.Save(adminProgramSetting.DataLocation + "mainSettings.xml");
                }
                else
                {
                    XmlDocument document = new XmlDocument();
                    XmlNode rootNode = document.CreateElement("Settings");
                    XmlNode node = document.CreateElement("DataLocalization");
                    XmlAttribute attribute = document.CreateAttribute("path");
                    attribute.Value = otherSettingPath;
                    node.Attributes.Append(attribute);

                    rootNode.AppendChild(node);
                    document.AppendChild(rootNode);
                    document.Save(adminProgramSetting.DataLocation + "mainSettings.xml");
                    ApplicationDataAndAccesInSystem.SetFileAttributes(adminProgramSetting.DataLocation +
                                                                      "mainSettings.xml");
                }

                _dataLocation = otherSettingPath;
                ApplicationDataAndAccesInSystem.SetDirectoryAttributes(otherSettingPath);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// The new type is written and saved before settings is replaced. Local builds
        /// ProgramSettings, and External builds ExternalSettinigs and stores the connection values.
        /// Any other type only changes TYPE and leaves settings as it was.
        /// </summary>
        public void changeDBtype(DataProviderType type, BRITELINConnectionInfo info)
        {
            if (localSettings != null)
            {
                XmlNode node = localSettings.DocumentElement.SelectSingleNode("/Settings/DataBase");
                node.Attributes["TYPE"].Value = ((int) type).ToString();
                localSettings.Save(DataLocation + "settingDranelor.xml");
                switch (type)
                {
                    case DataProviderType.Local:
                        settings = new ProgramSettings(DataLocation);
                        break;
                    case DataProviderType.External:
                        XmlAttribute l_Server = null;
                        XmlAttribute l_Uid = null;
                        XmlAttribute l_Pwd = null;
                        XmlAttribute l_FtpAddress = null;
                        settings = new ExternalSettinigs(info);
                        // More than one attribute on DataBase is taken to mean that Server, Uid,
                        // Pwd and FtpAddress already exist, so they are overwritten. A DataBase
                        // element with only TYPE gets all four appended.
                        if(node.Attributes.Count>1)
                        {
                            l_Server = node.Attributes["Server"];
                            l_Uid = node.Attributes["Uid"];
                            l_Pwd = node.Attributes["Pwd"];
                            l_FtpAddress = node.Attributes["FtpAddress"];
                            // Server stores ZenroVelAddress, Uid the FTP user name, Pwd the FTP
                            // password and FtpAddress the FTP address, all as plain attribute
                            // values in settingDranelor.xml.
                            l_Server.Value = info.ZenroVelAddress;
                            l_Uid.Value = info.FtpUserName;
                            l_Pwd.Value = info.FtpUserPassword;
                            l_FtpAddress.Value = info.FtpAddress;
                        }
                        else
                        {
                            l_Server = localSettings.CreateAttribute("Server");
                            l_Server.Value = info.ZenroVelAddress;
                            l_Uid = localSettings.CreateAttribute("Uid");
                            l_Uid.Value = info.FtpUserName;
                            l_Pwd = localSettings.CreateAttribute("Pwd");
                            l_Pwd.Value = info.FtpUserPassword;
                            l_FtpAddress = localSettings.CreateAttribute("FtpAddress");
                            l_FtpAddress.Value =info.FtpAddress;
                            node.Attributes.Append(l_Server);
                            node.Attributes.Append(l_Uid);
                            node.Attributes.Append(l_Pwd);
                            node.Attributes.Append(l_FtpAddress);
                        }
                        localSettings.Save(DataLocation + "settingDranelor.xml");
                        break;
                }
            }
            else
            {
                createMainSettingFile(DataLocation);
                XmlNode node = localSettings.DocumentElement.SelectSingleNode("/Settings/DataBase");
                node.Attributes["TYPE"].Value = ((int) type).ToString();
                localSettings.Save(adminProgramSetting.DataLocation + "mainSettings.xml");
            }
        }

        /// <summary>
        /// Static wrappers so callers can log through ProgramData without using Logger directly.
        /// </summary>
        public static void LogError(string msg)
        {
            Logger.WriteError(msg);
        }

        public static void LogInfo(string msg)
        {
            Logger.LogInfo(msg);
        }

        /// <summary>
        /// Order of preference: the loaded MyLang, then the Current attribute of /Settings/Lang,
        /// then the two-letter culture name in upper case. For example, culture en-US gives "EN".
        /// </summary>
        private string getUserLang()
        {
            if (lang != null)
                return lang.WczytajJezyk();
            else if (localSettings != null)
            {
                XmlNode node = localSettings.DocumentElement.SelectSingleNode("/Settings/Lang");
                if (node != null)
                    return node.Attributes["Current"].Value;
                else
                    return Application.CurrentCulture.TwoLetterISOLanguageName.ToUpper();
            }
            else return Application.CurrentCulture.TwoLetterISOLanguageName.ToUpper();
        }

        /// <summary>
        /// Both overloads forward to settings, which must already be set.
        /// </summary>
        public String getLastBase()
        {
            return settings.getLastDatabase();
        }
        public String getLastBase(long userID)
        {
            return settings.getLastDatabase(userID);
        }

        /// <summary>
        /// The storage key depends on the provider. For the engine it is per user, for example user
        /// 42 becomes "lastDB_42". For Local it is "lastDataBase", for External "42.lastDataBase",
        /// the key ExternalSettinigs.getLastDatabase reads. Other provider types store nothing.
        /// </summary>
        public void setLastBase(String value, long userId)
        {
            // The switch asks settings directly, so it needs settings to be set.
            switch (settings.providerType())
            {
                case DataProviderType.Local:
                    settings.setValue(SettingKeys.lastDataBase.ToString(), value);
                    break;
                case DataProviderType.External:
                    String[] temp = value.Split('.');
                    settings.setValue(userId + "." + SettingKeys.lastDataBase.ToString(), value);
                    break;
                case DataProviderType.PrivaRen:
                    ((PrivaRenHandler)settings).setValue("lastDB_" + userId, value);
                    break;
            }
        }

        /// <summary>
        /// Delegates the check to the RegexUtilities instance created in the constructor.
        /// </summary>
        public bool validEmail(String mail)
        {
            return utility.IsValidEmail(mail);
        }
    }
}
