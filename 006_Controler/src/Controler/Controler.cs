/*
 * Connects a WinForms user view (IUserView) to the data layer. It holds the loaded program
 * settings, the active IDataSource for the current customer, the logged-in user and a
 * communication handler. Calls from the view are forwarded to programSettings.settings for global
 * data (users, contact persons, templates, inspectors, limits) or to dataSource for per-customer
 * data (nodes, tests, photos, files). prepareControler must run first, because it sets _view,
 * programSettings and dataSource, and most other methods dereference these without checks.
 * Switching customer replaces dataSource and then calls PrepareView to rebuild the tree and replay
 * that customer's guard flags. Temporary files opened in external viewers are tracked through the
 * single field p and deleted when their process exits or when the next file replaces it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using Model;
using Model.AutoMailer;
using Model.Obiekty;
using Model.DostawcyDanych;
using static Model.DostawcyDanych.Settings;
using Model.Pomocnicze;
using System.ServiceProcess;
using System.Diagnostics;
using System.Net.Mail;

using DranelorFetcher.Structures;
using DranelorFetcher.Structures.Base;
using System.Windows.Forms;
using System.Drawing;
using ComponentFactory.Krypton.Toolkit;
using Model.DostawcyDanych.EXTERNAL;
using ETCXmlParser.Parsers;
using Contrtoler.Parsers;
using Model.ExportToCVS;

using System.Threading;
using System.Data;
using Model.DostawcyDanych.ImportFromExisting;

namespace Controler
{
    public class Controler
    {
        #region Private Members

        /// <summary>
        /// Static, so it is shared by every instance, and each constructor replaces it with a fresh
        /// unsignalled event. regDone signals it, waitForRegistration blocks until it is signalled,
        /// and ResetWaitFlag rearms it for the next round.
        /// </summary>
        private static System.Threading.ManualResetEvent registrationDone;

        /// <summary>
        /// Set only by prepareControler. PrepareLocalDB and IsConnectionValid read it too, so they
        /// depend on prepareControler having run first.
        /// </summary>
        private IUserView _view;
        private ProgramData programSettings;
        /// <summary>
        /// The active per-customer store. It is replaced by changeCustomer, AddNewCustomer,
        /// changeProviderType and importTestsFromPATDb. Its concrete type follows the provider:
        /// PrivaRenHandler, DataBaseManagment or ExternalDataSource.
        /// </summary>
        private IDataSource dataSource;
        private User logedUsr;

        /// <summary>
        /// Cache of every node of the current customer. A background thread in PrepareView fills
        /// it, so it stays null (or holds the previous customer's nodes) until that thread
        /// finishes. ReloadTree and findNodeInMemmory read it.
        /// </summary>
        private List<itemNode> objList;
        /// <summary>
        /// Public delegate fields that the view assigns. The controller invokes
        /// disconnectedFromSerwer, logUser and firstStart directly, and some of those calls have no
        /// null check, so the view must assign these before prepareControler runs.
        /// </summary>
        public  mailer autoMailerSystem;
        public  disconnected disconnectedFromSerwer;

        public updateView refreshTree;
        public autoDeleteNode nodeDeleted;
        public RequestModal logUser;
        public RequestModal firstStart;
        /// <summary>
        /// The customer whose tree is loaded. CurrentCustomer exposes it, and SaveCustomerSettings
        /// and LoadCustomerSettings use it as their key.
        /// </summary>
        private itemNode Customer;

        private DateTime lastUpdate;

        public delegate void RequestModal();
      
        #endregion

        #region Delegates & Events
       
        public delegate void autoDeleteNode(itemNode node);
        public delegate void disconnected();
        public delegate void mailer(string infoText, Dictionary<itemNode, List<itemNode>> Data);
        public delegate void updateView(List<itemNode> nodeList);
        public event EventHandler<ItemNodeStatusChangedEventArg> RequestChangeStatus;

        #endregion
        /// <summary>
        /// Creates the event unsignalled, so any waitForRegistration call blocks until regDone is
        /// called. The handler attached to Application.Idle does nothing.
        /// </summary>
        public Controler()
        {
            registrationDone = new ManualResetEvent(false);
            lastUpdate = DateTime.Now;

          
            Application.Idle += new EventHandler(Application_Idle);
        }
        public void saveSettings()
        {
            programSettings.saveSettings();
        }
        public void ResetWaitFlag()
        {
            registrationDone.Reset();
        }
        public void waitForRegistration()
        {
            registrationDone.WaitOne();
        }
        public void regDone()
        {
            registrationDone.Set();
        }

        [DebuggerStepThrough]
        void Application_Idle(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Runs "cmd /c net start PrivaRen" hidden, with the runas verb so the shell asks for
        /// elevation, and waits for it to exit. It then runs the column migration through
        /// TestsColumnTypeToDatetime2. Every exception is swallowed, so a failed start only shows
        /// up as the next connection test still failing.
        /// </summary>
        private void StartBRITELINService()
        {
            try
            {


                Process process = new Process();
                process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                process.StartInfo.FileName = "CMD.exe";
                process.StartInfo.Arguments = string.Format("/c net {0} PrivaRen", "start");
                process.StartInfo.Verb = "runas";
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                process.Start();
                process.WaitForExit();

                TestsColumnTypeToDatetime2();
            }
            catch { }

        }

        /// <summary>
        /// Tests the connection and, if it fails, tries starting the local service once and tests
        /// again. With HTTP binding no start is attempted, because the engine is reached through
        /// EngineUrl rather than the local service.
        /// </summary>
        public bool reconnect()
        {
            bool ret = IsConnectionValid();

            if (!_view.UseHttpBinding && !ret)
            {
                try
                {
                    StartBRITELINService();
                    ret = IsConnectionValid();
                }
                catch { }
            }

            return ret;
        }
        /// <summary>
        /// Loads settings for local use and picks the user in the same way as the second step of
        /// prepareControler. If neither rule finds a user, the view's logUser callback is invoked
        /// to ask for one.
        /// </summary>
        public void PrepareLocalDB()
        {
            programSettings = new ProgramData();
            programSettings.PrepareApplicationForLocalUse();
            // GetUsersCount leaves out hiperAdmin and autoMailer accounts. For example, users
            // admin, anna and an autoMailer count as 2, so the remembered last login is used; with
            // a single counted user the built-in "admin" login is used.
            if(GetUsersCount() > 1)
                logedUsr = programSettings.settings.getUserByLogin(programSettings.getLastUser());
            else
                logedUsr = programSettings.settings.getUserByLogin("admin");

            if (logedUsr == null)
            {
                logUser();
            }
            string dbPath = string.Empty;
            if (!string.IsNullOrEmpty(dbPath) && File.Exists(dbPath))
            {
                dataSource = new DataBaseManagment(dbPath);
                PrepareView();
            }
            else
            {
                _view.clearView();
            }

        }

        /// <summary>
        /// With HTTP binding it only asks a handler (customer id 0) to test the connection.
        /// Otherwise it also needs the Windows service to be running. Any exception, including one
        /// from ServiceController, is logged and reported as false.
        /// </summary>
        private bool IsConnectionValid()
        {
            try
            {
                PrivaRenHandler engine;
                if (_view.UseHttpBinding)
                {
                    engine = new PrivaRenHandler(_view.EngineUrl,_view.UseHttpBinding, 0);
                    return engine.TestConnection();
                }
                else
                {

                    ServiceController sc = new ServiceController("PrivaRen");
                    PrivaRenHandler systemSettings = new PrivaRenHandler(_view.EngineUrl, _view.UseHttpBinding, 0);
                    
                        bool set = systemSettings.IsMainConnectionStringEmpty;
                    // Only Windows has a service manager to ask (Mono's ServiceController throws elsewhere): there the engine answers for itself.
                    return (Environment.OSVersion.Platform != PlatformID.Win32NT || sc.Status == ServiceControllerStatus.Running)
                            && systemSettings.TestConnection();
                }
            }
            catch(Exception ex)
            {
                Logger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// True when the view has not yet recorded a local-files import and DataLocation +
        /// "UserData" exists and holds at least one file. DataLocation is concatenated without a
        /// separator, so it is expected to end with one.
        /// </summary>
        private bool ImportOldBRITELINData()
        {
            return !_view.LocalFilesImported && 
                    Directory.Exists(programSettings.DataLocation + "UserData")
                   && Directory.GetFiles(programSettings.DataLocation + "UserData").Length != 0;
        }

        /// <summary>
        /// The conditions short-circuit left to right, so TestConnection is never called on a null
        /// engine. Both connection strings must be non-empty for the service to count as
        /// configured.
        /// </summary>
        private bool IsServiceConfigured(PrivaRenHandler engine)
        {
            return engine != null && engine.TestConnection() && !engine.IsLocalConnectionStringEmpty && !engine.IsMainConnectionStringEmpty;
        }

        /// <summary>
        /// Startup runs in five guarded steps: settings and first-start handling, user selection,
        /// opening the last data source, building the view, and loading the default inspector. Each
        /// step logs its own name and rethrows, and the outer catch shows the OLD_PROGRAM fail view
        /// instead of letting the exception reach the caller. The communication handler is created
        /// after that catch, so it exists even when a step failed.
        /// </summary>
        public void prepareControler(IUserView view)
        {
            _view = view;
           try
           {
               try
               {
                   programSettings = new ProgramData();
                   // The provider type read before prepareDB runs. The first-start branch passes
                   // it to ImportOldBRITELINData so the import knows which kind of store the old
                   // data came from.
                   ProgramData.DataProviderType backupType = programSettings.providerType;

                   // Only notifies the view through disconnectedFromSerwer; startup carries on and
                   // prepareDB still runs.
                   if (!IsConnectionValid())
                   {
                       disconnectedFromSerwer();
                   }

                   programSettings.prepareDB(view.EngineUrl, view.UseHttpBinding);

                   // Because && binds tighter than ||, this reads (FirstStart and a firstStart
                   // handler exists) or (old files are waiting to be imported and the service
                   // isn't configured). The cast to PrivaRenHandler is only evaluated when the
                   // second part is reached, and if it fails the exception lands in this step's
                   // catch.
                   if ((programSettings.FirstStart && firstStart != null) || ImportOldBRITELINData() && !IsServiceConfigured((PrivaRenHandler)programSettings.settings))
                   {
                       // First-start sequence: let the view collect settings, rebuild the database
                       // connection with them, and prepare the service structure when running
                       // locally. Then create the admin account, switch to the BRITELIN provider
                       // and import the old files. The flag is set last, so ImportOldBRITELINData
                       // returns false on later starts.
                       firstStart();
                       programSettings.prepareDB(view.EngineUrl, view.UseHttpBinding);
                       if (!view.UseHttpBinding)
                       {
                           ((PrivaRenHandler)programSettings.settings).prepareStructure(true);
                       }
                       User admin = new User("admin", "admin", string.Empty, User.userType.admin);
                       admin.Name = "ADMIN";
                       forceAddUser(admin);
                       changeProviderType( ProgramData.DataProviderType.BRITELIN, new Model.DostawcyDanych.EXTERNAL.BRITELINConnectionInfo());
                       programSettings.ImportOldBRITELINData(view.EngineUrl, view.UseHttpBinding, backupType);
                       _view.SetLocalFilesImportedFlag();
                   }
                   else
                   {
                       // The flag is also set when no import ran, so the first-start check is not
                       // re-entered just because old files still exist.
                       _view.SetLocalFilesImportedFlag();
                   }
               }
               catch (Exception ex)
               {
                   Logger.LogInfo("prepare controller first step fail!");
                   Logger.LogError(ex);
                   throw ex;
               }

               try
               {
                   // The count is taken before a missing admin is created. With no users it stays
                   // 0 after the admin is added, so the else branch below looks up "admin" and
                   // finds the account just created.
                   int userCount = GetUsersCount();
                   if (userCount == 0)
                   {
                       User admin = new User("admin", "admin", string.Empty, User.userType.admin);
                       admin.Name = "ADMIN";
                       forceAddUser(admin);
                   }
                   if (userCount > 1)
                       logedUsr = programSettings.settings.getUserByLogin(programSettings.getLastUser());
                   else
                       logedUsr = programSettings.settings.getUserByLogin("admin");

                   // logUser is expected to log someone in through Login; that is why logedUsr is
                   // checked again right after it returns.
                   if (logedUsr == null)
                   {
                       logUser();
                   }

                   if (logedUsr != null)
                   {
                       // Builds the signature path from the user's id and name, for example
                       // SettingsDirectory + "5_ADMIN\Signature.jpg" for user 5 named ADMIN.
                       // Image.FromFile keeps the file open while the image is alive.
                       string path = ProgramData.SettingsDirectory + logedUsr.userID.ToString() + "_" + logedUsr.Name + "\\Signature.jpg";
                       if (File.Exists(path))
                       {
                           logedUsr.ImagePath = path;
                           logedUsr.Image = Image.FromFile(path);
                       }
                   }
               }
               catch (Exception ex)
               {
                   Logger.LogInfo("prepare controller second step fail!");
                   Logger.LogError(ex);
                   throw ex;
               }
            
               try
               {
                   string dbPath = string.Empty;
                   // Opens the last used store for the current provider. Only the SQLITE branch
                   // and the EXTERNAL branch (when a last database is stored) call PrepareView
                   // themselves; step four calls it again whenever dataSource is set. A null
                   // logedUsr makes the BRITELIN branch throw, which is reported as a step-three
                   // failure.
                   switch (programSettings.providerType)
                   {
                       case ProgramData.DataProviderType.BRITELIN:
                           // For BRITELIN the remembered base is a customer node id stored as
                           // text. It is used only if it parses as a long and the node still
                           // exists; otherwise the view is cleared.
                           dbPath = programSettings.getLastBase(logedUsr.userID);
                           long id = -1;
                           if (long.TryParse(dbPath, out id) && (programSettings.settings as PrivaRenHandler).getNodeById(id) != null)
                           {
                               dataSource = new PrivaRenHandler(view.EngineUrl, view.UseHttpBinding, id);
                           }
                           else
                           {
                               _view.clearView();
                           }
                           break;
                       case ProgramData.DataProviderType.SQLITE:
                           dbPath = programSettings.getLastBase();
                           if (!string.IsNullOrEmpty(dbPath) && File.Exists(dbPath))
                           {
                               dataSource = new DataBaseManagment(dbPath);
                               PrepareView();
                           }
                           else
                           {
                               _view.clearView();
                           }
                           break;
                       case ProgramData.DataProviderType.EXTERNAL:

                           if (logedUsr != null)
                           {
                               dbPath = programSettings.settings.getLastDatabase(logedUsr.userID);
                               long id2 = -1;
                               // The id is the text after the first '.', so "db.42" gives 42.
                               // Without a '.', IndexOf returns -1 and the whole string is parsed,
                               // so "42" also gives 42. Non-numeric text throws FormatException,
                               // which becomes a step-three failure. With nothing stored, id2
                               // stays -1.
                               if (!string.IsNullOrEmpty(dbPath))
                                   id2 = Int64.Parse(dbPath.Substring(dbPath.IndexOf('.') + 1));

                               if (dataSource != null)
                               {
                                   (dataSource as ExternalDataSource).ChangeCustomer(id2);
                               }
                               else
                               {
                                   dataSource = new ExternalDataSource(programSettings.settings as ExternalSettinigs, id2);
                               }
                               if (!string.IsNullOrEmpty(dbPath))
                               {
                                   PrepareView();
                               }

                           }

                           // Subscribes to a static event, so every call of prepareControler on
                           // the EXTERNAL path adds one more handler.
                           ExternalDataSource.Disconnected += new EventHandler(ExternalSettinigs_disconnected);
                           break;
                   }
               }
               catch (Exception ex)
               {
                   Logger.LogInfo("prepare controller third step fail!");
                   Logger.LogError(ex);
                   throw ex;
               }

               try
               {
                   if (dataSource != null)
                   {
                       PrepareView();
                   }
               }
               catch (Exception ex)
               {
                   Logger.LogInfo("prepare controller four step fail!");
                   Logger.LogError(ex);
                   throw ex;
               }

               try
               {
                   CurrentInspector = programSettings.settings.GetDefaultInspector();
               }
               catch (Exception ex)
               {
                   Logger.LogInfo("prepare controller five step fail!");
                   Logger.LogError(ex);
                   throw ex;
               }
           }
           catch (Exception ex)
           {
               // Logs only the message and source of the exception, then shows the OLD_PROGRAM
               // view whichever step failed.
               ProgramData.LogError("PrepareControler fail\n" + ex.Message + "\n" + ex.Source);
               ViewErrorType erro = ViewErrorType.OLD_PROGRAM;
               _view.loadFailView(erro);
           }

           // AllowSendStructure lets the handler ask the view whether the tester memory may be
           // erased. The two events route sending availability and completion back to the view.
           _communicationHandler = new GFManager(this);
           _communicationHandler.AllowSendStructure = new GFManager.CanMemmoryErase(_view.CanEraseTesterMemmory);
           _communicationHandler.PrepareCommunicationHandler();
           _communicationHandler.StructureSendingAvability += new EventHandler<BoolEventArgs>(_communicationHandler_StructureSendingAvability);
           _communicationHandler.SendingFinished += new EventHandler<BoolEventArgs>(_communicationHandler_SendingFinished);
        }

        /// <summary>
        /// The sender is the exporter that ExportSelectedNode started. The handler is removed
        /// before Dispose so the exporter holds no reference to this controller. The output file is
        /// then opened with its associated program and the progress form is hidden.
        /// </summary>
        void settings_ExportFinished(object sender, EventArgs e)
        {
            XlsExporterSettings settings = (XlsExporterSettings)sender;
            string path = settings.OutputPath;
            settings.ExportFinished -= settings_ExportFinished;
            settings.Dispose();
            System.Diagnostics.Process.Start(path);
            _view.ShowHideForm(false);
        }

        /// <summary>
        /// A true Value hides the form and false shows it. Any exception from the view is ignored.
        /// </summary>
        void _communicationHandler_SendingFinished(object sender, BoolEventArgs e)
        {
            try
            {
                _view.ShowHideForm(!e.Value);
            }
            catch (Exception ex)
            {

            }
            
        }

        /// <summary>
        /// Without a loaded customer the request is silently ignored.
        /// </summary>
        public void RequestSendStructure()
        {
            if (CurrentCustomer != null)
            {
                _communicationHandler.SendStructure();
            
            }
        }

        void _communicationHandler_StructureSendingAvability(object sender, BoolEventArgs e)
        {
            try
            {
                _view.AllowSendStructure(e.Value);
            }
            catch { }
        }

        public Inspector CurrentInspector { get; set; }

        /// <summary>
        /// Topic and body come from the "AutoMailer" language section, and %app% in the topic is
        /// replaced by the product name. The mail is sent as usr when given, otherwise as the
        /// logged user; with neither, nothing is sent and false is returned.
        /// </summary>
        public bool autoMailerSend(User usr, Dictionary<itemNode, List<itemNode>> data)
        {
            string topic = readString("AutoMailer", "topic", "Reminder from %app%");
            topic = topic.Replace("%app%", Application.ProductName);
            string msg = readString("AutoMailer", "msg", "Check list above.");
            bool ret = false;

            if (usr != null)
            {
                ret = programSettings.MailerSend(usr, msg, topic, data);
            }
            else if(logedUsr != null)
                ret = programSettings.MailerSend(logedUsr, msg, topic, data);

            return ret;
        }

        public User getMailer()
        {
           return programSettings.settings.getMailerAccout();
        }

        /// <summary>
        /// Forwards a disconnect only when a handler is attached, the provider is EXTERNAL, and the
        /// source's connection state is not Open. An event raised while the connection still
        /// reports Open is ignored.
        /// </summary>
        private void ExternalSettinigs_disconnected(object sender, EventArgs e)
        {
            if (disconnectedFromSerwer != null && programSettings.providerType == ProgramData.DataProviderType.EXTERNAL 
                && dataSource != null && dataSource.ConnState != System.Data.ConnectionState.Open)
                disconnectedFromSerwer();
        }

        public void setRootSettingsPath(string path)
        {
            programSettings.createMainSettingFile(path);
        }

        /// <summary>
        /// After switching, EXTERNAL gets a fresh source with customer id -1, meaning no customer
        /// is selected yet. SQLITE reopens the last base if one is stored. For any other type
        /// dataSource is kept as it was, and the previous source is not disposed here.
        /// </summary>
        public void changeProviderType(ProgramData.DataProviderType type, BRITELINConnectionInfo info)
        {
            programSettings.changeDBtype(type, info);
            switch (programSettings.providerType)
            {
                case ProgramData.DataProviderType.EXTERNAL:
                    dataSource = new ExternalDataSource(programSettings.settings as ExternalSettinigs, -1);
                    break;
                case ProgramData.DataProviderType.SQLITE:
                    string lastBase = programSettings.getLastBase();
                    if (!string.IsNullOrEmpty(lastBase))
                    {
                        dataSource = new DataBaseManagment(lastBase);
                    }
                    break;
            }
        }

        public void closeDataSource()
        {
            if (dataSource != null)
                dataSource.Close();
        }

        public void openDataSource()
        {
            if (dataSource != null)
                dataSource.Open();
        }

        /// <summary>
        /// Only SQLITE is handled: the named file under UserData is opened just long enough to read
        /// its customer node and then closed. Every other provider returns null.
        /// </summary>
        public Model.Obiekty.itemNode getCustomer(string DataBase)
        {
            itemNode ret = null;
            switch(programSettings.providerType)
            {
                
                case ProgramData.DataProviderType.SQLITE:
                DataBaseManagment managment = new DataBaseManagment(programSettings.DataLocation + "UserData\\" + DataBase);
                ret = managment.getCustomer();
                managment.Close();
         
                managment = null;
                break;        
                case ProgramData.DataProviderType.EXTERNAL:

                break;
            }
            return ret;
        }
        public itemNode CurrentNode
        {
            get { return _currentNode; }
        }
        public itemNode CurrentCustomer
        {
            get { return Customer; }
        }

        public ProgramData.DataProviderType providerType
        {
            // Reports NONE before prepareControler has created programSettings, so callers can ask
            // before startup finishes.
            get { return programSettings != null?programSettings.providerType:ProgramData.DataProviderType.NONE; }
        }
        public IDataSource DataSource
        {
            get { return dataSource; }
        }

        public XmlNode DatabaseSettings
        {
            get { return programSettings.DatabaseSettings; }
        }

        private GFManager _communicationHandler;
        public GFManager CommunicationHandler
        {
            get { return _communicationHandler; }
        }

        /// <summary>
        /// Rebuilds the tree for the customer of dataSource between StopLayout and StartLayout.
        /// When the source has no customer node, only the layout calls and setControler run. The
        /// full node list is loaded on a separate thread that is never awaited, so the visible tree
        /// is built from the customer node and lazy child loads, not from objList.
        /// </summary>
        public void PrepareView()
        {
            _view.StopLayout();
            _view.setControler(this);
            itemNode currentCustomer = dataSource.getCustomer();
            
            if (currentCustomer != null)
            {
                // The thread creates its own handler from the captured customer id, so it does not
                // share dataSource. It writes objList when it finishes.
                Thread t = new Thread(new ThreadStart(()=>
                    {
                        PrivaRenHandler    g = new PrivaRenHandler(_view.EngineUrl, _view.UseHttpBinding, currentCustomer.getID);
                        objList = g.getAllNodes();
                    
                    }));
                t.Start();
                
                _view.AddTreeNodeToView(currentCustomer);
               
                _view.UpdateViewWithCurrentNodeItem(currentCustomer);
               
                // Customer must be set before the guard flags are read, because
                // LoadCustomerSettings looks them up by CurrentCustomer.
                Customer = currentCustomer;
                _currentNode = currentCustomer;
                
                string keyvalue = LoadCustomerSettings(ProgramData.SettingKeys.StructureGuard);
                bool res = false;
                // Flags are stored as bool.ToString() text ("True"/"False"). A missing or
                // unparsable value leaves the guard untouched, while a parsed value is applied to
                // the view and written back unchanged by PerformStructureGuard.
                if (bool.TryParse(keyvalue, out res))
                {
                    PerformStructureGuard(res);
                }
                keyvalue = LoadCustomerSettings(ProgramData.SettingKeys.ProfitestGuard);
                res = false;
                if (bool.TryParse(keyvalue, out res))
                {
                    PerformProfitestStructureGuard(res);
                }
                setSelectedNode(_currentNode);
            }

            _view.StartLayout();
        }
        /// <summary>
        /// Re-adds every cached node and reselects the current one. It does nothing until
        /// PrepareView's background load has filled objList.
        /// </summary>
        public void ReloadTree()
        {
            if (objList != null)
            {
                foreach (itemNode node in objList)
                {
                    _view.AddTreeNodeToView(node);
                }
                _view.UpdateViewWithCurrentNodeItem(_currentNode);
                
            }
        }

        /// <summary>
        /// Only Device nodes have an offset: TRE_Value14 parsed as int. A non-numeric value gives
        /// 0, because TryParse sets its out value to 0 on failure. UpdateApplienceCycleForGroup
        /// writes the same field.
        /// </summary>
        public int getTestOffset(itemNode node)
        {
            int ret = 0;
            switch (node.type)
            {
                case itemNode.NodeType.Device:
                    
                    int.TryParse(node.getTextValue(itemNode.TREEFILED.TRE_Value14), out ret);
                    break;
            
            }
            return ret;
        }

        public List<itemNode> getChilds(itemNode parent)
        {
            return dataSource.getChildNodes(parent);
        }

        public List<itemNode> getChilds(itemNode parnet, itemNode.NodeType type)
        {
             return dataSource.getChildNodes(parnet,type);
        }

        /// <summary>
        /// Recursive. Each level's direct children are added first, then each child's descendants
        /// in turn. For example, root A with children B and C, where B has child D, gives [B, C,
        /// D].
        /// </summary>
        public List<itemNode> getAllChilds(itemNode startNode)
        {
            List<itemNode> nodes = dataSource.getChildNodes(startNode);
            List <itemNode> ret = new List<itemNode>();
            ret.AddRange(nodes);
            foreach (itemNode node in nodes)
            {
                var tmp =  getAllChilds(node);
                if (tmp != null && tmp.Count > 0)
                    ret.AddRange(tmp);
            }

            return ret;
        }
        //return all childs end filter only nodes that are not devices.
        public List<itemNode> getAllNonDevice(itemNode root)
        {
            // Device nodes are skipped together with everything beneath them, because recursion
            // only descends into non-device nodes. Each kept node is followed by its own kept
            // descendants. Null is returned only when the root's child query returns null.
            List<itemNode> nodes = dataSource.getChildNodes(root);
            if (nodes != null)
            {
                List<itemNode> childs = new List<itemNode>();

                foreach (itemNode node in nodes)
                {
                    if (node.type != itemNode.NodeType.Device)
                    {
                        childs.Add(node);
                        List<itemNode> other = getAllNonDevice(node);
                        if (other != null && other.Count > 0)
                            childs.AddRange(other);
                    }
                }
                return childs;
            }
            else
                return null;
        }

        /// <summary>
        /// Looks up the node's parent, not the node itself.
        /// </summary>
        public itemNode getNodeById(itemNode node)
        {
            return dataSource.getNodeById( node.getParentID);
        }

        public itemNode getNodeById(long partentID)
        {
            return dataSource.getNodeById(partentID);
        }

        /// <summary>
        /// At every level the children of the requested type are added, and then recursion runs
        /// over all children, whatever their type. This finds matches below non-matching nodes, at
        /// the cost of two child queries per visited node.
        /// </summary>
        public List<itemNode> getAllChilds(itemNode startNode, itemNode.NodeType type)
        {
            List<itemNode> nodes = dataSource.getChildNodes(startNode, type);
            List<itemNode> ret = new List<itemNode>();
            if (nodes != null && nodes.Count > 0)
            {
                ret.AddRange(nodes);
            }
            List<itemNode> notFilterNodes = dataSource.getChildNodes(startNode);
            foreach (itemNode node in notFilterNodes)
            {
                var tmp = getAllChilds(node, type);
                if (tmp != null && tmp.Count > 0)
                    ret.AddRange(tmp);

            }

            return ret;
        }


     

        /// <summary>
        /// Customer is updated first, whatever follows. The old source is disposed unless the
        /// provider is EXTERNAL, whose source is reused through ChangeCustomer elsewhere. A new
        /// source is opened only when the customer node carries its own provider, and its id is
        /// then stored as the logged user's last base.
        /// </summary>
        public void changeCustomer(itemNode customer)
        {
              this.Customer = customer;
              if (dataSource != null && programSettings.providerType!= ProgramData.DataProviderType.EXTERNAL)
                    dataSource.Dispose();
              if (customer != null && customer.nodeProvider != null)
              {
                  dataSource = new PrivaRenHandler(_view.EngineUrl, _view.UseHttpBinding, customer.getID);
                  programSettings.setLastBase(customer.getID.ToString(), USER.userID);
                  PrepareView();
              }
        }

        /// <summary>
        /// Looks for an existing customer whose name matches ignoring case and opens a handler for
        /// the first match. Each customer passed over before the match has its own provider
        /// disposed. When nothing matches, the customer is created in the current provider's store
        /// and a source for it is returned.
        /// </summary>
        public IDataSource GetCustomerSource(itemNode customer)
        {
            List<itemNode> allCustomers = getCustomerList();
            IDataSource ds = null;
            foreach (itemNode node in allCustomers)
            {
                if (node.getTextValue(itemNode.TREEFILED.TRE_Name).ToLower() == customer.getTextValue(itemNode.TREEFILED.TRE_Name).ToLower())
                {
                    ds = new PrivaRenHandler(_view.EngineUrl, _view.UseHttpBinding, node.getID);
                    break;
                }

                if (ds != null)
                    ds.Dispose();
                else
                    if (node.nodeProvider != null)
                        node.nodeProvider.Dispose();
            }
            if (ds == null)
            {
                //customer not found. adding new customer
                switch (programSettings.providerType)
                {
                    case ProgramData.DataProviderType.BRITELIN:
                        (programSettings.settings as IDataSource).addNewItemNode(customer);
                        ds = new PrivaRenHandler(_view.EngineUrl, _view.UseHttpBinding, customer.getID);
                        customer = ds.getCustomer();
                        break;
                    case ProgramData.DataProviderType.SQLITE:
                        // Characters not allowed in file names are stripped from the customer name
                        // so it can be used as the database file name.
                        string fileName = ((customer.getValue(itemNode.TREEFILED.TRE_Name).ToString()));

                        char[] invalids = System.IO.Path.GetInvalidFileNameChars();
                        for (int i = 0; i < invalids.Length; i++)
                        {
                            fileName = fileName.Replace(invalids[i].ToString(), "");
                        }
                        string file = programSettings.DataLocation + "UserData\\" + fileName ?? "";

                        // Finds a free file name by appending _0, _1, … For example, if "Shop.ext"
                        // exists the first pass tries "Shop_0". If that also exists, the next pass
                        // removes "_0" and tries "Shop_1", and so on until no file with the
                        // extension exists.
                        int x = 0;
                        while (File.Exists(file + ProgramData.Extension))
                        {
                            file = file.Replace("_" + x.ToString(), "");
                            file = file + "_" + x.ToString();
                            x++;
                        }
                        file += ProgramData.Extension;
                        programSettings.settings.prepareNewDataBase(file);

                        ds = new DataBaseManagment(file);

                        ds.addNewItemNode(customer);
                        break;
                    case ProgramData.DataProviderType.EXTERNAL:
                        (programSettings.settings as ExternalSettinigs).AddNewCustomer(customer);

                        ds = new ExternalDataSource(programSettings.settings as ExternalSettinigs, customer.getID);
                        break;
                }
            }

            return ds;
           

        }

        /// <summary>
        /// Creates the customer in the current provider's store, makes it the active source, logs
        /// the add for the logged user and rebuilds the view. Unlike GetCustomerSource it does not
        /// look for an existing customer with the same name.
        /// </summary>
        public void AddNewCustomer(itemNode customer)
        {
            this.Customer = customer;
            switch(programSettings.providerType)
            {
                case ProgramData.DataProviderType.BRITELIN:
                   if(dataSource != null)
                        dataSource.Dispose();

                   (programSettings.settings as IDataSource).addNewItemNode(customer);
                    dataSource = new PrivaRenHandler(_view.EngineUrl, _view.UseHttpBinding, customer.getID);
                    programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.add, logedUsr, customer);
                    PrepareView();
                break;
                case ProgramData.DataProviderType.SQLITE:
                    string fileName = ((customer.getValue(itemNode.TREEFILED.TRE_Name).ToString()));

                    char[] invalids = System.IO.Path.GetInvalidFileNameChars();
                    for(int i = 0; i< invalids.Length; i++)
                    {
                        fileName = fileName.Replace(invalids[i].ToString(), "");
                    }
                    string file = programSettings.DataLocation + "UserData\\" + fileName??"";

                    int x = 0;
                    while (File.Exists(file + ProgramData.Extension))
                    {
                        file = file.Replace("_" + x.ToString(), "");
                        file = file + "_" + x.ToString();
                        x++;
                    }
                    file += ProgramData.Extension;
                    programSettings.settings.prepareNewDataBase(file);
                    // Only this branch records the new file as the user's last base; the other
                    // branches leave the stored value as it was.
                    programSettings.setLastBase(file, USER.userID);
                    if(dataSource != null)
                        dataSource.Dispose();
                    dataSource = new DataBaseManagment(file);
                    dataSource.addNewItemNode(customer);
                    programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.add, logedUsr, customer);
                    PrepareView();
                break;
                case ProgramData.DataProviderType.EXTERNAL:
                    (programSettings.settings as ExternalSettinigs).AddNewCustomer(customer);
                    if (dataSource != null)
                    {
                        (dataSource as ExternalDataSource).ChangeCustomer(customer.getID);
                    }
                    else
                    {
                        dataSource = new ExternalDataSource(programSettings.settings as ExternalSettinigs, customer.getID);
                    }
                    programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.add, logedUsr, customer);
                    PrepareView();
                break;
            }
        }

        /// <summary>
        /// Searches the current source directly for the proposed short name. Exactly one hit that
        /// is the node itself, no hits, or hits of other node types all mean the name is allowed.
        /// Otherwise the name is refused when any other hit has the same short name ignoring case.
        /// For example, giving node 7 the name "sw1" while node 9 is named "SW1" returns false.
        /// With a single hit, the types are not compared.
        /// </summary>
        public bool ValidateNodeShortName(itemNode Node, string AppliedShortName)
        {
            Dictionary<SearchSettings.searchOption, object> filters = new Dictionary<SearchSettings.searchOption, object>();
            filters.Add(Model.Pomocnicze.SearchSettings.searchOption.byID, AppliedShortName);
            SearchSettings setting = new SearchSettings(filters);
            setting.UseDirectSearch = true;
            var tmp = Search(setting, false);
            
            if (tmp != null && tmp.Count == 1 && tmp[0].getID == Node.getID)
            {
                return true;
            }
            else if (tmp != null && tmp.Count == 1 && tmp[0].getID != Node.getID)
            {
                return !(tmp[0].ShortName.ToLower() == AppliedShortName.ToLower());
            }
             else if (tmp == null || tmp.Count <= 0)
                 return true;
            else if (tmp != null && tmp.Where(x=>x.type == Node.type).Count() == 0)
            {
                return true;
            }
            else if (tmp != null && tmp.Where(x => x.type == Node.type).Count() >= 1)
            {
                foreach (itemNode hlp in tmp)
                {
                    if (hlp != null && hlp.ShortName.ToLower() == AppliedShortName.ToLower() && hlp.getID != Node.getID)
                        return false;
                    else
                        continue;

                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The node is stored before it is bound to the source and logged. It is then added to the
        /// tree and selected.
        /// </summary>
        public void AddNewNode(itemNode newNode)
        {
            dataSource.addNewItemNode(newNode);
            newNode.setDataSource(dataSource);
            programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.add, logedUsr, newNode);
            _view.AddTreeNodeToView(newNode);
            _view.setSelectedItem(newNode);
        }

        public event EventHandler ItemNodeChanged;
        private itemNode _currentNode;
        /// <summary>
        /// A node from the active source is re-read by id, so the view shows stored values rather
        /// than the caller's copy. A node from elsewhere triggers a walk up its parents to the
        /// Customer node, a switch to that customer, and then display. In both cases the node's
        /// children are added to the tree afterwards.
        /// </summary>
        public void setSelectedNode(itemNode node)
        {
            if (node != null && dataSource == node.nodeProvider)
            {
                node = dataSource.getNodeById(node.getID);
                _currentNode = node;
                
                _currentNode = node;

                _view.UpdateViewWithCurrentNodeItem(node);
            }
            else if (node != null)
            {
                _currentNode = node;
                if (dataSource != null)
                {
                    dataSource.Close();
                }
                itemNode temp = null;
                temp = dataSource.getNodeById(node.getParentID);
                // Assumes every parent chain ends at a node of type Customer.
                while (temp.type != itemNode.NodeType.Customer)
                {
                    temp = dataSource.getNodeById(temp.getParentID);
                }
                changeCustomer(temp);
                _view.UpdateViewWithCurrentNodeItem(node);
            }

            if (node != null)
            {
                List<itemNode> childsToView = dataSource.getChildNodes(node);

                if (childsToView != null && childsToView.Count > 0)
                {


                    foreach (itemNode temp1 in childsToView)
                    {
                        _view.AddTreeNodeToView(temp1);

                    }

                }
            }
           
        }
        /// <summary>
        /// IsNew is cleared before saving, so the stored node no longer counts as new. Every update
        /// is written to the operation log.
        /// </summary>
        public void UpdateNode(itemNode node)
        {
            node.IsNew = false;
            dataSource.updateItemNode(node);
            programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.update, logedUsr, node);
        }
        /// <summary>
        /// Asks for confirmation with the node name substituted for %el%. Ordinary nodes are
        /// detached from their contact person, deleted and logged. Customers are deleted only by
        /// admin or hiperAdmin users. true means the user confirmed, even when a non-admin's
        /// customer delete did nothing.
        /// </summary>
        public bool DeleteNode(itemNode node)
        {
            DialogResult result = KryptonMessageBox.Show(readString("Dialogs", "deleteNode", "Are you sure that you want to delete:%el%?").Replace("%el%", node.Name), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes || result == DialogResult.OK)
            {
                
                if (node.type != itemNode.NodeType.Customer)
                {
                    disconnectPersonFromNode(node);
                    dataSource.deleteItemNode(node);
                    programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.delete, logedUsr, node);
                }
                else
                {
                    if (logedUsr != null && (logedUsr.uType == User.userType.admin || logedUsr.uType == User.userType.hiperAdmin))
                    {
                        disconnectPersonFromNode(node);
                        programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.delete, logedUsr, node);
                        // For SQLITE the source is closed before deleteCustomer and disposed after
                        // it, with the customer's storage information taken from dataSource in
                        // between.
                        if (programSettings.providerType == ProgramData.DataProviderType.SQLITE)
                            dataSource.Close();

                        programSettings.settings.deleteCustomer(node, dataSource.DBinfo());
                        if (programSettings.providerType == ProgramData.DataProviderType.SQLITE)
                            dataSource.Dispose();

                        _view.clearView();
                    }
                }
                return true;
            }
            else
                return false;

        }

        public Dictionary<string, string[]> getRCDvalues()
        {
            return programSettings.settings.getRCDValues();
        }

        public Dictionary<string, string[]> getELCircuitValues()
        {
            return programSettings.settings.getCircuitValues();
        }

        public Dictionary<string, string[]> getSocketValues()
        {
            return programSettings.settings.getSocketValues();
        }

        public string[] getObjectDefValues()
        {
            return Model.DostawcyDanych.Settings.ObjectDevValues();
        }

        public void insertSocketValues(SocketFields field, string value)
        {
            programSettings.settings.insertSocketValues(field, value);
        }

        /// <summary>
        /// Passes the nominal residual value and its unit together to the settings store.
        /// </summary>
        public void insertRCDValues(int value, string unit)
        {
            programSettings.settings.insertRCDnoninalResidual(value, unit);
        }

        public void insertElCircuitValues(EC_Fileds field, string value)
        {
            programSettings.settings.insertCircuitValues(field, value);
        }
        /// <summary>
        /// A null user gets null instead of a table.
        /// </summary>
        public System.Data.DataTable getUserLog(User user)
        {
            if(user != null)
                return programSettings.settings.getLogForUser(user);

            return null;
        }

        #region CONTACT PERSON
        
            public List<ContactPerson> getCPersons()
            {
                return programSettings.settings.getAllPersons();
            }

            public void updateCPerson(ContactPerson person)
            {
                programSettings.settings.updateContactPerson(person);
            }

            public void addNewCPerson(ContactPerson person)
            {
                programSettings.settings.addNewContactPerson(person);
                programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.add, logedUsr, person);
            }

            /// <summary>
            /// Logs two entries: the new person as an add and the node as an update.
            /// </summary>
            public void addNewCPerson(ContactPerson person, itemNode node)
            {
                programSettings.settings.addNewContactPerson(person, node);
                programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.add, logedUsr, person);
                programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.update, logedUsr, node);
            }

            public void deleteCPerson(ContactPerson person)
            {
                programSettings.settings.deleteContactPerson(person);
                programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.delete, logedUsr, person);
            }

            /// <summary>
            /// The assignment is logged as an update on both sides.
            /// </summary>
            public void assignPersonToNode(ContactPerson person, itemNode node)
            {
                programSettings.settings.assignPersonToNode(person, node);
                programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.update, logedUsr, node);
                programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.update, logedUsr, person);
            }

            public ContactPerson asociatedPerson(itemNode node)
            {   
                if(node != null)
                    return programSettings.settings.getAsociatedPerson(node);

                return null;
            }

            /// <summary>
            /// Removing the link is logged as an update of the node.
            /// </summary>
            public void disconnectPersonFromNode(itemNode node)
            {
                programSettings.settings.removePersonFromNode(node);
                programSettings.settings.logOperations(Model.DostawcyDanych.Settings.OperationType.update, logedUsr, node);
            }
        #endregion


        #region User

        public User getUserById(long id)
        {
            return programSettings.settings.getUserById(id);
        }



        /// <summary>
        /// The current user is disposed before the attempt, and logedUsr takes whatever login
        /// returns. A failed attempt therefore leaves nobody logged in.
        /// </summary>
        public bool Login(string login, string pw)
            {
                if(logedUsr != null)
                    logedUsr.Dispose();
                logedUsr = programSettings.settings.login(login, pw);
                if (logedUsr == null)
                    return false;

                return true;
            }

        /// <summary>
        /// With remember set, the login is stored and chosen at the next start when more than one
        /// user counts; otherwise any stored login is cleared.
        /// </summary>
        public bool Login(string login, string pw, bool remember)
        {
            if (Login(login, pw))
            {
                if (remember)
                {
                    programSettings.setLastUser(logedUsr.LOGIN);
                }
                else
                {
                    programSettings.clearLastUser();
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Clears the remembered login too, so the next start falls back to the user-selection
        /// rules.
        /// </summary>
        public void Logout()
            {
                if (logedUsr != null)
                {
                    programSettings.clearLastUser();
                    logedUsr.Dispose();
                    logedUsr = null;
                }
            }

        public User USER
        {
            get { return logedUsr; }
        }

        /// <summary>
        /// Changes name, login and password in memory, then saves them together with the user's
        /// existing mail settings.
        /// </summary>
        public void updateBasicData(string Name, string Login, string PW)
        {
            if (logedUsr != null)
            {
                logedUsr.Name = Name;
                logedUsr.LOGIN = Login;
                logedUsr.userPW = PW;
                programSettings.settings.updateUser(logedUsr ,logedUsr.emailHost, logedUsr.emailPort, logedUsr.emailSSL);
            }
        }



        /// <summary>
        /// A null argument means the logged user; with nobody logged in there is nothing to save.
        /// </summary>
        public void updateUser(User usr)
        {
            if (usr == null && logedUsr != null)
                usr = logedUsr;
            else if (usr == null && logedUsr == null)
                return;
            programSettings.settings.updateUser(usr ,usr.emailHost, usr.emailPort, usr.emailSSL);
        }

        /// <summary>
        /// Changes only the in-memory user; updateUser must be called to persist it.
        /// </summary>
        public void setMail(string e_adr, bool SSL, string mailPW, string host, int port)
        {
            if (logedUsr != null)
            {
                logedUsr.EPassword = mailPW;
                logedUsr.setMail(e_adr, host, port, SSL);
            }
        }

        public bool checkMailConnection()
        {
            if(logedUsr != null)
                return logedUsr.testConnection();
            return false;
        }
        /// <summary>
        /// Always true, so resetUserPw never returns early.
        /// </summary>
        public bool validateMail(string mail)
        {
            return true;
        }
        public List<User> getAllUsers()
        {
            return programSettings.settings.getAllUsers();
        }
        /// <summary>
        /// Needs a Yes answer, a non-null target, and a logged admin or hiperAdmin, who is passed
        /// to the store as the user doing the delete.
        /// </summary>
        public bool deleteUser(User usr)
        {
            
            DialogResult result = KryptonMessageBox.Show(readString("Dialogs", "deleteUser", "Are you sure that you want to delete this user?"),"",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                if (logedUsr != null && usr != null && (logedUsr.uType == User.userType.admin || logedUsr.uType == User.userType.hiperAdmin))
                {
                    programSettings.settings.deleteUser(logedUsr, usr);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
                return false;

        }
        /// <summary>
        /// Creates the user with whoever is logged in as creator, which may be null during first
        /// start. On success, every account except autoMailer gets a welcome mail sent from its own
        /// account to its login. The template's %appname%, %usr%, %log% and %pw% are replaced with
        /// the product name and the new user's name, login and password.
        /// </summary>
        public void forceAddUser(User usr)
        {
            if (programSettings.settings.createUser(logedUsr, usr))
            {
                if (usr.uType != User.userType.autoMailer)
                {
                    string topic = readString("Mail", "userCreatedTopic", "").Replace("%appname%", Application.ProductName);
                    string msg = readString("Mail", "userCteatedMsg", "").Replace("%usr%", usr.Name).Replace("%appname%", Application.ProductName);
                    msg = msg.Replace("%log%", usr.LOGIN);
                    msg = msg.Replace("%pw%", usr.userPW);

                    usr.sendMail(usr.LOGIN, usr.Name, topic, msg);

                }
            }
        }

        /// <summary>
        /// Requires a logged user and a target. The welcome mail is sent from the logged user's
        /// account to the new user's MailAddress, and only when one is set. Here %usr% is the
        /// creator's name, while forceAddUser uses the new user's name. The return value is the
        /// creation result, whatever happens to the mail.
        /// </summary>
        public bool addUser(User usr)
        {
            if (logedUsr != null && usr != null)
            {
                bool result = programSettings.settings.createUser(logedUsr, usr);
                if (result)
                {
                    if (usr.uType != User.userType.autoMailer)
                    {
                        string topic = readString("Mail", "userCreatedTopic", "").Replace("%appname%", Application.ProductName);
                        string msg = readString("Mail", "userCteatedMsg", "").Replace("%usr%", logedUsr.Name).Replace("%appname%", Application.ProductName);
                        msg = msg.Replace("%log%", usr.LOGIN);
                        msg = msg.Replace("%pw%", usr.userPW);
                        if(!string.IsNullOrEmpty(usr.MailAddress))
                            logedUsr.sendMail(usr.MailAddress, usr.Name, topic, msg);

                    }
                }
                    return result;
            }
            else
                return false; 
        }

        /// <summary>
        /// Sends through the mailer account to each To address. Only the last send's result is
        /// returned: with three recipients where only the last send succeeds, the result is true.
        /// Without a mailer account, false is returned.
        /// </summary>
        public bool SendEmail(MailMessage msg)
        {
            User mailer = getMailer();
            if (mailer != null)
            {
                bool ret = false;

                foreach (MailAddress adress in msg.To)
                {
                    ret = mailer.sendMail(adress.Address, adress.DisplayName, msg.Subject, msg.Body);
                }

                return ret;
            }


            return false;
        }

        /// <summary>
        /// The login argument is used only for validateMail. The password regenerated (12 random
        /// characters) and saved is the mailer account's, and it is mailed to that account's login,
        /// sent from the logged user if there is one and otherwise from the mailer itself. %app%,
        /// %date%, %pw% and %usr% are filled in the body.
        /// </summary>
        public bool resetUserPw(string login)
        {
            if (!validateMail(login))
                return false;
            else
            {
                User mailer = getMailer();
                bool result = false;
                if (mailer != null)
                {
                    mailer.userPW = Model.DostawcyDanych.Settings.RandomString(12);
                    programSettings.settings.updateUser(mailer, mailer.emailHost, mailer.emailPort, mailer.emailSSL);
                    string topic = readString("Mail", "userResetPWTopic", Application.ProductName + " account recovery")
                        .Replace("%appname%", Application.ProductName);
                    string msg = readString("Mail", "userResetPW", "New password: %pw%");
                    topic = topic.Replace("%appname%", Application.ProductName);
                    msg = msg.Replace("%app%", Application.ProductName);
                    msg = msg.Replace("%date%", DateTime.Now.ToLongDateString() + " ");

                    msg = msg.Replace("%pw%", mailer.userPW);

                    if (logedUsr != null)
                    {
                        msg = msg.Replace("%usr%", logedUsr.Name);
                        result = logedUsr.sendMail(mailer.LOGIN, mailer.Name, topic, msg);
                        
                    }
                    else
                    {
                        msg = msg.Replace("%usr%", mailer.Name);
                        result = mailer.sendMail(mailer.LOGIN, mailer.Name, topic, msg);
                    }

                }

                return result;
            }
        }
        #endregion

        #region Test
        public List<Test> getTestForNode(itemNode node, DateTime from, DateTime to, TesterModel model)
        {
            return dataSource.getTestForNode(node, from, to, model);
        }

        /// <summary>
        /// Runs one query per model and concatenates the results in model order; models with no
        /// tests add nothing.
        /// </summary>
        public List<Test> getTestForNode(itemNode node, DateTime from, DateTime to, List<TesterModel> models)
        {
            List<Test> ret = new List<Test>();
            foreach (TesterModel model in models)
            {
                List<Test> temp = dataSource.getTestForNode(node, from, to, model);
                if (temp != null && temp.Count > 0)
                    ret.AddRange(temp);
            }
            return ret;
        }


        /// <summary>
        /// Pairs each test from the multi-model query with its sub-values from getTests.
        /// </summary>
        public Dictionary<Test, List<TestPrototype>> getTestsWithSubtests(itemNode node, DateTime from, DateTime to, List<TesterModel> models)
        {
            Dictionary<Test, List<TestPrototype>> ret = new Dictionary<Test, List<TestPrototype>>();
            var tmp = getTestForNode(node, from, to, models);
            foreach (Test test in tmp)
            {
                ret.Add(test, getTests(test));
            }
            return ret;
        }

        /// <summary>
        /// The importer validates the path, imports, and on success supplies the source that
        /// replaces dataSource, after which the view is rebuilt. Any exception, including one from
        /// the importer's constructor, is reported as false.
        /// </summary>
        public bool importTestsFromPATDb(string path)
        {
            try
            {
               

                string cs = string.Empty;
                MdbImporter imp = new MdbImporter(
                    path,
                    dataSource,
                    programSettings);

                if(!imp.IsDatabasePathCorrect())
                {
                    return false;
                }

                bool res = imp.StartImport();
                if (!res)
                {
                    return false;
                }
                dataSource = imp.DataSource;
                PrepareView();

                return true;
            }
            catch(Exception ex)
            {
                return false;
            }
        }

        public string GenerateNodePath(itemNode node)
        {
            return dataSource.GenerateNodePath(node);
        }

        public List<Test> getTestsForNode(itemNode node)
        {
            return dataSource.getTestForNode(node);
        }

        public Test getLastTestForNode(itemNode node)
        {
            return dataSource.getLastTestForNode(node);
        }

        public void addNewTest(Test test)
        {
            dataSource.addTest(test);
        }

        /// <summary>
        /// The test must already be stored, because its ID is attached to each value. BLOB values
        /// go through addValueBinary with their file info; all others get TESTID set and are stored
        /// with addValue.
        /// </summary>
        public void addNewTest(Test test, List<TestPrototype> subTests)
        {
            foreach (TestPrototype prototype in subTests)
            {
                switch (prototype.TestType)
                {
                    case TestType.BLOB:
                        dataSource.addValueBinary(
                            (prototype as ValueBinary).fileInfo,
                            test.ID);
                        break;
                    default:
                        prototype.TESTID = test.ID;
                        dataSource.addValue(prototype);
                        break;
                }
            }
        }

        /// <summary>
        /// Creates and stores a SKIP-evaluated test for the node, named after the logged user or
        /// with an empty tester name. Of the given values, only BLOB ones are stored here, under
        /// the new test's ID.
        /// </summary>
        public Test addNewTest(itemNode node, DateTime date,List<TestPrototype> tests)
        {
            string tester;
            if (logedUsr != null)
                tester = logedUsr.Name;
            else
                tester = "";

            Test newTest = new Test(-1, node.getID, date, tester, Evaluate.SKIP);
            dataSource.addTest(newTest);

            foreach (TestPrototype test in tests)
            {
                switch (test.TestType)
                {
                    case TestType.BLOB:
                        dataSource.addValueBinary(
                            (test as ValueBinary).fileInfo,
                            newTest.ID);
                        break;
                }
            }
            return newTest;
        }
  

        /// <summary>
        /// When checkForMoreTests returns false, the whole test identified through its out
        /// parameter is deleted; otherwise only this value's rows are removed.
        /// </summary>
        public void deleteTestValue(TestPrototype test)
        {
            long mainTestID = -1;
            if (!dataSource.checkForMoreTests(test, out mainTestID))
            {
                dataSource.deleteTestT(mainTestID);
            }
            else
            {
                dataSource.deleteTestValues(test);
            }
        }

        public Test getTestForValue(TestPrototype test)
        {
            return dataSource.getTestForValue(test);
        }

        public void updateTest(Test test)
        {
            dataSource.updateTest(test);
        }


        public void updateTestValue(TestPrototype test)
        {
            dataSource.updateValue(test);
        }

        public DateTime getDateTimeForTest(TestPrototype test)
        {
            return dataSource.getTestDate(test);
        }
        /// <summary>
        /// Deletion order: medical results, the other-test entries linked to this test, and finally
        /// the test row. The other-test lookup uses the currently selected node, not the test's own
        /// node.
        /// </summary>
        public void deleteTest(Test test)
        {
            dataSource.DeleteMedicalResults(test);
            var other = dataSource.GetOtherTestForNode(_currentNode, test);
            if (other != null && other.Count > 0)
            {
                foreach (OtherTest oTest in other)
                {
                    dataSource.DeleteOtherTest(test, oTest);
                }
            }
            dataSource.deleteTestT(test.ID);
        }

        public void deleteTest(List<Test> testList)
        {
            foreach (Test test in testList)
                deleteTest(test);
        }
       
        public List<TestPrototype> getTests(Test test)
        {
            return dataSource.getAsociatedTests(test);
        }

        public void StartProcess(string FilePath)
        {
            System.Diagnostics.Process.Start(FilePath);
        }

        /// <summary>
        /// The most recently launched viewer process. startBlobProcess, StartFileProcess,
        /// ExportSearchToXls and OpenImageAsNewProcess all replace it, and each process deletes its
        /// own file through p_Exited.
        /// </summary>
        private Process p;

        /// <summary>
        /// Writes the stored bytes to a temp file named after the value's file name and type and
        /// opens it with its associated program; null or empty data does nothing. The previous
        /// viewer's handle is released with Close, which does not end that program, and its file is
        /// deleted unless it is the same path. A file still held open by its viewer fails to
        /// delete, and the failure is logged.
        /// </summary>
        public void startBlobProcess(TestPrototype test)
        {
            byte[] data = dataSource.blobFromDB(test.ID);
            if (data != null && data.Length != 0)
            {

                string tempFile = GetTempFilePath((test as ValueBinary).fileInfo.fileName, (test as ValueBinary).fileInfo.fileType);
                FileStream fs = new FileStream(tempFile,
                   System.IO.FileMode.Create,
                   System.IO.FileAccess.Write);
                fs.Write(data, 0, data.Length);
                fs.Dispose();

                FileInfo info = new FileInfo(tempFile);

                if (p != null)
                {
                    p.Close();
                    try
                    {
                        if(p.StartInfo.FileName != info.FullName)
                            System.IO.File.Delete(p.StartInfo.FileName);
                    }
                    catch (Exception ex)
                    {
                        ProgramData.LogError("Cannot delete tmp file after proces exit\n" + ex.Message + "\nSource" + ex.Source);
                    }
                }

                p = new Process();
                p.EnableRaisingEvents = true;
                
                p.StartInfo = new System.Diagnostics.ProcessStartInfo(
                    info.FullName);
                p.StartInfo.CreateNoWindow = false;
                p.Exited += new EventHandler(p_Exited);
                p.Start();
                
            }
        }


        /// <summary>
        /// Name and type are joined with nothing between them, so "report" and ".pdf" give
        /// "report.pdf" in the system temp folder. Null parts count as empty, and invalid file-name
        /// characters are removed. The same inputs always map to the same path, which
        /// FileMode.Create then overwrites.
        /// </summary>
        private static string GetTempFilePath(string fileName, string fileType)
        {
            string name = (fileName ?? string.Empty) + (fileType ?? string.Empty);
            foreach (char chr in System.IO.Path.GetInvalidFileNameChars())
            {
                name = name.Replace(chr.ToString(), "");
            }
            return System.IO.Path.Combine(System.IO.Path.GetTempPath(), name);
        }

        /// <summary>
        /// Deletes the file the exited process was opened with. The local p is the sender, not the
        /// field, so it works for any process started with this handler.
        /// </summary>
        void p_Exited(object sender, EventArgs e)
        {
            Process p = sender as Process;
            try
            {
                System.IO.File.Delete(p.StartInfo.FileName);
            }
            catch (Exception ex)
            {
                ProgramData.LogError("Cannot delete tmp file after proces exit\n" + ex.Message + "\nSource" + ex.Source);
            }
        }
        #endregion

        public System.Data.DataTable getPrintingInspection()
        {
            return  programSettings.settings.printingInspection();
        }

        public System.Data.DataTable getPrintingTesting()
        {
            return programSettings.settings.printingTesting();
        }

        /// <summary>
        /// Copies the chosen nodes from one customer source to another through the importer, then
        /// rebuilds the view if a source is loaded.
        /// </summary>
        public void mergeExistingCustomers(IDataSource customerFrom, IDataSource customerTo, List<itemNode> fromList, ImportSettings settings, bool TryFindNode)
        {
            GMFImporter.beginImport(customerFrom, customerTo, fromList, settings, providerType, TryFindNode);
            if(dataSource != null)
                PrepareView();
        }
       


        public bool AllowSearch()
        {
            return true;
        }

        /// <summary>
        /// Returns an empty list rather than null when no source is loaded.
        /// </summary>
        public List<Test> SearchForTests(DateTime from, DateTime to, List<Evaluate> eval)
        {
            if (dataSource != null)
            {
                return dataSource.SearchForTests(from, to, eval);
            }
            return new List<Test>();

        }
        public List<itemNode> Search2(SearchSettings settings, long id)
        {
            List<itemNode> ret = new List<itemNode>();
            PrivaRenHandler g = new PrivaRenHandler(_view.EngineUrl, _view.UseHttpBinding, id);
            List<itemNode> tmp = g.search2(settings, id);
           
            return tmp;
        }

        /// <summary>
        /// Repairs through a handler with customer id 0, then applies the same column migration
        /// that runs after a service start.
        /// </summary>
        public void RepairDB()
        {
            PrivaRenHandler g = new PrivaRenHandler(_view.EngineUrl, _view.UseHttpBinding, 0);
            g.Repair();
            TestsColumnTypeToDatetime2();
        }

        public void TestsColumnTypeToDatetime2()
        {
            PrivaRenHandler g = new PrivaRenHandler(_view.EngineUrl, _view.UseHttpBinding, 0);
            g.TestsColumnTypeToDatetime2();
        }

        /// <summary>
        /// Across all customers, one handler per customer is opened, searched and disposed. A full
        /// garbage collection then runs once after the loop. Otherwise only the current source is
        /// searched. A contact-person filter is applied afterwards to either result.
        /// </summary>
        public List<itemNode> Search(SearchSettings settings, bool searchAllCustomers)
        {
            List<itemNode> ret = new List<itemNode>();
            if (searchAllCustomers)
            {
                List<itemNode> customers = getCustomerList();

                foreach (itemNode customer in customers)
                {
                    PrivaRenHandler g = new PrivaRenHandler(_view.EngineUrl, _view.UseHttpBinding, customer.getID);
                    var tmp = g.search(settings);
                    if (tmp != null)
                    {
                        ret.AddRange(tmp);
                    }
                    g.Dispose();
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            else
            {
                ret = dataSource.search(settings);
            }
            if (ret != null && settings != null && settings.ContainsFilter(SearchSettings.searchOption.byContactPersons))
            {
                // Walks backwards so RemoveAt does not shift items that are still to be checked. A
                // node stays only if its associated person matches one of the filter's persons.
                for (int i = ret.Count - 1; i >= 0; i--)
                {
                    itemNode node = ret[i];
                    ContactPerson personFromNode = asociatedPerson(node);
                    bool found = false;
                    foreach (ContactPerson _person in settings.getPersonList())
                    {
                        if (ContactPerson.ComparePersons(_person, personFromNode))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                        ret.RemoveAt(i);
                }
            }
            return ret;
        }

        /// <summary>
        /// The finish handler is attached before BeginExport so a quick finish is not missed.
        /// settings_ExportFinished detaches it and hides the form shown here.
        /// </summary>
        public void ExportSelectedNode(XlsExporterSettings Settings)
        {
            Settings.SetLang(programSettings.lang);
            Settings.ExportFinished += settings_ExportFinished;
            _view.ShowHideForm(true);
            Settings.BeginExport();
        } 
        /// <summary>
        /// The logo is stored as a blob and must be passed as byte[]; every other key is stored as
        /// value.ToString() under the key's name.
        /// </summary>
        public void saveSettings(ProgramData.SettingKeys key, object value)
        {
            if (key == ProgramData.SettingKeys.Logo)
            {
                programSettings.settings.setBlobValue(key.ToString(), (value as byte[]));

            }
            else
            {
                programSettings.settings.setValue(key.ToString(), value.ToString());
            }

        }
        /// <summary>
        /// Stored per CurrentCustomer, so a customer must be loaded first.
        /// </summary>
        public void SaveCustomerSettings(ProgramData.SettingKeys key, string value)
        {
            dataSource.SaveCustomerSettings(CurrentCustomer, key, value);
        }
        public string LoadCustomerSettings(ProgramData.SettingKeys key)
        {
            return dataSource.LoadCustomerSettings(CurrentCustomer, key);
        }

        public DataTable getAllMails()
        {
            return programSettings.settings.getMailList();
        }
        public DataTable searchMailByAdress(string adress)
        {
            return programSettings.settings.searchMailByEmail(adress);
        }
        public DataTable searchMailByDate(DateTime time)
        {
            return programSettings.settings.searchMailByDate(time);
        }
        /// <summary>
        /// The logo comes back as an Image built from its bytes, or null when none is stored; other
        /// keys return the raw stored value. Any exception is logged and turned into null.
        /// </summary>
        public object getSetting(ProgramData.SettingKeys key)
        {
            try
            {
                if (key == ProgramData.SettingKeys.Logo)
                {
                    object result = programSettings.settings.getBlobValue(key.ToString());
                    if (result != null)
                    {
                        return Model.Pomocnicze.ImageConverter.byteArrayToImage((result as byte[]));
                    }
                    return null;
                }
                return programSettings.settings.getValue(key.ToString());
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return null;
            }
        }

        /// <summary>
        /// A missing key reads as an empty string instead of null.
        /// </summary>
        public string GetSetting(string Key)
        {
            object tmp = programSettings.settings.getValue(Key);
            return tmp != null ? tmp.ToString() : string.Empty;
        }

        public void SetSetting(string Key, string Value)
        {
            programSettings.settings.setValue(Key, Value);
            
        }

        /// <summary>
        /// Always returns true; a failure surfaces only as an exception from backUP.
        /// </summary>
        public bool BackUp(string path)
        {
            programSettings.settings.backUP(path);
            return true;

        }
        /// <summary>
        /// Files that DbHelper recognises as old backups go through the old-data import, with the
        /// text it reports passed as the third argument. Everything else goes to restore. The view
        /// is cleared in both cases.
        /// </summary>
        public bool Restore(string path)
        {
            string message = string.Empty; ;
            if (DbHelper.IsOldBackupFile(path, out message))
            {
                programSettings.ImportOldBRITELINData(_view.EngineUrl, _view.UseHttpBinding, message);
            }
            else
            {
                programSettings.settings.restore(path);
            }
            _view.clearView();
            return true;
        }

        /// <summary>
        /// The login is stripped of characters invalid in file names or paths before it is used as
        /// the storage key. GetLocalInterface applies the same stripping, so both resolve to the
        /// same key.
        /// </summary>
        public void SaveLocalInterface(Dictionary<string, string> settings)
        {
            if (programSettings != null && logedUsr != null)
            {
                string login = logedUsr.LOGIN;
                string forbiden = new string(System.IO.Path.GetInvalidFileNameChars()) + new string(System.IO.Path.GetInvalidPathChars());
                foreach (char chr in forbiden)
                {
                    login = login.Replace(chr.ToString(), "");
                }
                programSettings.SaveLocalInterfaceStyle(login, settings);
            }
        }

        /// <summary>
        /// Unlike SaveLocalInterface, this has no null check: a user must be logged in.
        /// </summary>
        public string GetLocalInterface(string key)
        {
            string login = logedUsr.LOGIN;
            string forbiden = new string(System.IO.Path.GetInvalidFileNameChars()) + new string(System.IO.Path.GetInvalidPathChars());
            foreach (char chr in forbiden)
            {
                login = login.Replace(chr.ToString(), "");
            }
            
            return programSettings.GetLocalINterfaceStyle(login, key);
        }

        /// <summary>
        /// Counts only ordinary accounts: hiperAdmin and autoMailer users are skipped, and a null
        /// list counts as 0.
        /// </summary>
        public int GetUsersCount()
        {
            List<User> users = programSettings.settings.getAllUsers();
            int count = 0;
            if (users != null)
            {
                foreach (User usr in users)
                {
                    if (usr.uType != User.userType.hiperAdmin && usr.uType != User.userType.autoMailer)
                        count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The first photo added to a node becomes its default, because no default exists yet at
        /// that point.
        /// </summary>
        public long AddPhotoToNode(itemNode node, string path)
        {
            long photoId = dataSource.AddPhoto(node, path);
            long defaultId = -1;
            if (GetDefaultNodePhoto(node, out defaultId) == null)
            {
                SetAsDefaultPhoto(node, photoId);
            }
            return photoId;
        }

        public void DeletePhotoFromNode(itemNode node, long PhotoId)
        {
            dataSource.DeletePhoto(node, PhotoId);
        }

        public void SetAsDefaultPhoto(itemNode node, long PhotoId)
        {
            dataSource.SetPhotoAsDefault(node, PhotoId);
        }

        public Image GetImageForNode(itemNode node, long PhotoId)
        {
            return dataSource.GetImageForNode(node, PhotoId);
        }

        public Dictionary<long, Image> GetAllPhotosForNode(itemNode node)
        {
            return dataSource.GetAllImagesForNode(node);
        }

        public Image GetDefaultNodePhoto(itemNode node, out long id)
        {
            return dataSource.GetDefaultPhotoForNode(node, out id);
        }

        /// <summary>
        /// Saves the image under a random 12-character .jpg name in DataLocation, retrying until
        /// the name is unused, and opens it. The previous tracked process is replaced without
        /// Close; its own Exited handler still deletes its file.
        /// </summary>
        public void OpenImageAsNewProcess(Image img)
        {
            string imagePath = programSettings.DataLocation + StringOperations.RandomString(12) + ".jpg";
            while (File.Exists(imagePath))
            {
                imagePath = programSettings.DataLocation + StringOperations.RandomString(12) + ".jpg";
            }
            img.Save(imagePath);

            p = new Process();
            p.EnableRaisingEvents = true;
            p.StartInfo = new System.Diagnostics.ProcessStartInfo(imagePath);
            p.StartInfo.CreateNoWindow = false;
            p.Exited += new EventHandler(p_Exited);
            p.Start();
        }

        /// <summary>
        /// Opens each log file that exists with its associated program; a missing log is skipped.
        /// </summary>
        public void ShowProgramLog()
        {
            string programLog = programSettings.DataLocation + "programlogger.log";
            string fetcherLog = programSettings.DataLocation + "fetcher.log";
            if (File.Exists(programLog))
                System.Diagnostics.Process.Start(programLog);
            if (File.Exists(fetcherLog))
                System.Diagnostics.Process.Start(fetcherLog);
        }

        public string getLang
        {
            // Falls back to the current culture's two-letter code in upper case, such as "DE",
            // when no language object is loaded. OpenHelpFile uses this value as a folder name.
            get { 
                if(programSettings != null && programSettings.lang != null)
                return programSettings.lang.WczytajJezyk();
                else
                    return System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToUpper();
            }
        }


        /// <summary>
        /// Requires programSettings and its language object to exist.
        /// </summary>
        public string readString(string selection, string name, string defaultValue)
        {
            return programSettings.lang.ReadString(selection, name, defaultValue);
        }


        public void LoadLang(System.Windows.Forms.Control.ControlCollection collection, bool isForm, string formName)
        {
            programSettings.lang.WczytajAutoDlaKontenera(collection, isForm, formName);
        }

        public void LoadKryptonLang(ComponentFactory.Krypton.Toolkit.KryptonManager manager, string section)
        {
            programSettings.lang.LoadGlobalString(manager, section);
        }

        public void LoadLangForMenu(ComponentFactory.Krypton.Toolkit.KryptonContextMenu Menu)
        {
            programSettings.lang.ReadKryptonContextMenu(Menu);

        }

        public List<itemNode> getCustomerList()
        {
            return programSettings.settings.getCustomerList();
        }

        /// <summary>
        /// The checker is stopped only for non-SQLITE providers. The source, the settings store and
        /// the communication handler are then disposed, in that order.
        /// </summary>
        public void closeApplication()
        {
            if (programSettings.providerType != ProgramData.DataProviderType.SQLITE)
                programSettings.killChecker();

            if (dataSource != null)
                dataSource.Dispose();

            if (programSettings.settings != null)
                programSettings.settings.Dispose();

            if (_communicationHandler != null)
            {
                _communicationHandler.Dispose();
            }
        }
		
		public void reloadView()
        {
            _view.clearView();
        }



        public void ExportToXLS()
        {
            if (_currentNode != null)
            {
            }
        }

        /// <summary>
        /// Sends the selected node, unlike RequestSendStructure, which sends without arguments and
        /// only when a customer is loaded.
        /// </summary>
        public void SendCurrentNode()
        {
            _communicationHandler.SendStructure(_currentNode);
        }

        /// <summary>
        /// Each guard toggle is applied to the view and then saved for the current customer.
        /// PrepareView replays only the StructureGuard and ProfitestGuard values, not XTraGuard.
        /// </summary>
        public void PerformProfitestStructureGuard(bool Enable)
        {
            _view.PerformProfitestStructureGuard(Enable);
            SaveCustomerSettings(ProgramData.SettingKeys.ProfitestGuard, Enable.ToString());
        }
        public void PerformStructureGuard(bool Enable)
        {
            _view.PerformStructureGuard(Enable);
            SaveCustomerSettings(ProgramData.SettingKeys.StructureGuard, Enable.ToString());
        }

        public void PerformMXtraStructureGuard(bool Enable)
        {
             _view.PerformXTraStructureGuard(Enable);
            SaveCustomerSettings(ProgramData.SettingKeys.XTraGuard, Enable.ToString());           
        }

        public void changeLang(string lang)
        {
            programSettings.changeLang(lang);


        }

        /// <summary>
        /// Defaults to report.xls on the desktop. The export runs on its own thread; errors are
        /// logged and the progress form is hidden either way, from that same thread.
        /// </summary>
        public void PrepareVWReport(string OutputPath)
        {
            if (string.IsNullOrEmpty(OutputPath))
            {
                OutputPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\report.xls";
            }
            Thread t = new Thread(new ThreadStart(()=>
                {
                    try
                    {
                        WVExporter e = new WVExporter();
                        e.Export(OutputPath, dataSource);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex);
                    }
                    _view.ShowHideForm(false);
                }));
            t.Start();
        }

        #region otherTest

        /// <summary>
        /// The template methods in this region work on the global settings store, while the
        /// per-node other-test methods below work on the current dataSource.
        /// </summary>
        public void AssignTemplateToNode(OtherTest test, itemNode node)
        {
            programSettings.settings.AssignNodeToTemplate(node, test);
        }

        public void UpdateOtherTestTemplate(Model.Obiekty.OtherTest test)
        {
            programSettings.settings.UpdateOtherTestTemplate(test);
        }
        public void UpdateOtherTestTemplate( List<Model.Obiekty.TestClassBoPeldeliaZJEBAL> test)
        {
            programSettings.settings.UpdateOtherTestTemplate2(test);
        }

        public void AddNewOtherTestTemplate(Model.Obiekty.OtherTest test)
        {
            programSettings.settings.CreateOtherTestTemplate(test);
        }

        public void AddNewOtherTestTemplate2(List<Model.Obiekty.TestClassBoPeldeliaZJEBAL> test)
        {
            programSettings.settings.CreateOtherTestTemplate2(test);
        }

        public void DeleteOtherTestTemplate(OtherTest test)
        {
            programSettings.settings.DeleteTemplate(test);
        }

        public List<OtherTest> GetAllTemplates()
        {
            return programSettings.settings.GetAllTemplates();
        }

        public OtherTest GetOtherTestsTemplateForNode(itemNode node)
        {
            return programSettings.settings.GetNodeTemplate(node);
        }

        public List<OtherTest> GetOtherTestsForNode(itemNode node, Test CurrentTest)
        {
            return dataSource.GetOtherTestForNode(node, CurrentTest);
        }

        public void AddOtherTestToNode(OtherTest otherTest, Test test)
        {

            dataSource.AddOtherTest(test, otherTest);
        }

        public void UpdateOtherTestForNode(OtherTest otherTest)
        {
            dataSource.UpdateOtherTest(otherTest);
        }

        public void DeleteOtherTestsForNode(OtherTest otherTest, Test test)
        {
            dataSource.DeleteOtherTest(test, otherTest);
        }

        #endregion

      
        #region DFPlus

        /// <summary>
        /// One test is stored per dictionary key, FAIL if any memory node's evaluation casts to -1
        /// and PASS otherwise. For example, evaluations 0, -1 and 1 give FAIL. Each test is
        /// recorded against the currently selected node, not the key node. Each memory node then
        /// becomes a medical result linked to that test's ID.
        /// </summary>
        public void SaveMedicalResults(Dictionary<itemNode, Dictionary<TestMemoryNode, List<string>>> data, TestingDevice tester)
        {
            string user = string.Empty;
            if (logedUsr != null)
            {
                user = logedUsr.Name;
            }
            foreach (itemNode key in data.Keys)
            {
                Evaluate eval = Evaluate.PASS;
                foreach (TestMemoryNode node in data[key].Keys)
                {
                    if ((int)node.Evaluation == -1)
                        eval = Evaluate.FAIL;

                }
                Model.Obiekty.Test t = new Test(-1, CurrentNode.getID, DateTime.Now, user, eval);
                t.TesterModel = tester.Model;
                t.Tester = tester;
                dataSource.addTest(t);

                foreach (TestMemoryNode node in data[key].Keys)
                {
                    Model.Obiekty.TestsStructure.DFPlus.MedicalTest _t = new Model.Obiekty.TestsStructure.DFPlus.MedicalTest(node, data[key][node]);
                    _t.TestTableID = t.ID;
                    dataSource.AddMedicalResults(
                        t, _t);
                
                }
               
            }
        }

        public List<Model.Obiekty.TestsStructure.DFPlus.MedicalTest> DFResultsForTest(Test test)
        {
            return dataSource.ReterviveMedicalResults(test);
        }

        public void RemoveDfTest(Model.Obiekty.TestsStructure.DFPlus.MedicalTest test)
        {
            dataSource.DeleteMedicalResults(test);
        }

        public void RemoveDfTest(List<Model.Obiekty.TestsStructure.DFPlus.MedicalTest> resultList)
        {
            foreach (Model.Obiekty.TestsStructure.DFPlus.MedicalTest mTest in resultList)
            {
                dataSource.DeleteMedicalResults(mTest);
            }
        }

        /// <summary>
        /// Nothing is written for null or empty data.
        /// </summary>
        public void ExportMedicalResultsToXls(string path, Dictionary<itemNode, Dictionary<TestMemoryNode, List<string>>> data)
        {
            if (data != null && data.Keys.Count > 0)
            {
                Model.DostawcyDanych.ExportToXls.ExportMedicalTest(path, data, programSettings.lang);
            }

        }

        #endregion

        /// <summary>
        /// Linear search of the cached list by ID. objList must already be filled by PrepareView's
        /// background load.
        /// </summary>
        private Model.Obiekty.itemNode findNodeInMemmory(Model.Obiekty.itemNode node)
        {
            for (int i = 0; i < objList.Count; i++)
            {
                Model.Obiekty.itemNode temp = objList[i];
                if (temp.getID == node.getID)
                {
                    return temp;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets TRE_Value14 to the cycle on every Device below the parent and saves each one. The
        /// cached copy in objList is updated too, so ReloadTree shows the new value.
        /// </summary>
        public void UpdateApplienceCycleForGroup(itemNode parnet, int cycle)
        {
            List<itemNode> items = getAllChilds(parnet);
            if (items != null)
            {
                foreach (Model.Obiekty.itemNode node in items)
                {

                    if (node.type == Model.Obiekty.itemNode.NodeType.Device)
                    {
                        if (node != null)
                        {
                            node.updateValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value14, cycle, true);
                            UpdateNode(node);
                        }
                        Model.Obiekty.itemNode node2 = findNodeInMemmory(node);
                        if (node2 != null)
                        {
                            node2.updateValue(Model.Obiekty.itemNode.TREEFILED.TRE_Value14, cycle, true);
                        }


                    }
                }
            }
        }

        public void RemoveSettings(string Key, string Value, int Type)
        {
            programSettings.settings.RemoveAdditionalValues(Key, Value, Type);
        }

       


        public void AddNewInspector(Inspector insp)
        {
            programSettings.settings.AddNewInspector(insp);
        }
        public void UpdateInspector(Inspector insp)
        {
            programSettings.settings.UpdateInspector(insp);
        }

        public List<Inspector> GetAllInspectors()
        {
            return programSettings.settings.GetInspectors();
        }

        public void DeleteInspector(Inspector insp)
        {
            programSettings.settings.RemoveInspector(insp);

        }


        /// <summary>
        /// Collects the parent's tests and those of every descendant, keeping only nodes that have
        /// tests. No file is written when none have tests. ExportTestsToXls and ExportAllToXls
        /// gather data the same way and differ only in the exporter called.
        /// </summary>
        public void ExportFilesToXls(string path, itemNode parent)
        {
            List<Model.Obiekty.itemNode> items = getAllChilds(parent);
            Dictionary<itemNode, List<Test>> data = new Dictionary<itemNode, List<Test>>();
            List<Test> tests = dataSource.getTestForNode(parent);
            if (tests != null && tests.Count > 0)
                data.Add(parent, tests);
            if (items != null && items.Count > 0)
            {
                foreach (Model.Obiekty.itemNode node in items)
                {
                    List<Test> tmpTests = dataSource.getTestForNode(node);
                    if (tmpTests != null && tmpTests.Count > 0)
                        data.Add(node, tmpTests);
                }
            }
            if (data.Keys.Count > 0)
            {
                Model.DostawcyDanych.ExportToXls.ExportFiles(path, data, programSettings.lang);
            }
        }

        /// <summary>
        /// The whole list is filed under the currently selected node, whatever node the tests
        /// belong to.
        /// </summary>
        public void ExportTestsToXls(string path, List<Test> testList)
        {
            Dictionary<itemNode, List<Test>> data = new Dictionary<itemNode, List<Test>>();
            data.Add(CurrentNode, testList);
            if (data != null && data.Keys.Count > 0)
            {

                Model.DostawcyDanych.ExportToXls.ExportTests(path, data, programSettings.lang);
            }
        }

        public void ExportTestsToXls(string path, itemNode parent)
        {
            List<Model.Obiekty.itemNode> items = getAllChilds(parent);
            Dictionary<itemNode, List<Test>> data = new Dictionary<itemNode, List<Test>>();
            List<Test> tests = dataSource.getTestForNode(parent);
            if(tests != null && tests.Count > 0)
                data.Add(parent, tests);
            if (items != null && items.Count > 0)
            {
                foreach (Model.Obiekty.itemNode node in items)
                {
                    List<Test> tmpTests = dataSource.getTestForNode(node);
                    if (tmpTests != null && tmpTests.Count > 0)
                        data.Add(node, tmpTests);
                }
            }
            if (data.Keys.Count > 0)
            {
                Model.DostawcyDanych.ExportToXls.ExportTests(path, data, programSettings.lang);
            }
        }

        public void ExportAllToXls(string path, itemNode parent)
        {
            List<Model.Obiekty.itemNode> items = getAllChilds(parent);
            Dictionary<itemNode, List<Test>> data = new Dictionary<itemNode, List<Test>>();
            List<Test> tests = dataSource.getTestForNode(parent);
            if (tests != null && tests.Count > 0)
                data.Add(parent, tests);
            if (items != null && items.Count > 0)
            {
                foreach (Model.Obiekty.itemNode node in items)
                {
                    List<Test> tmpTests = dataSource.getTestForNode(node);
                    if (tmpTests != null && tmpTests.Count > 0)
                        data.Add(node, tmpTests);
                }
            }
            if (data.Keys.Count > 0)
            {
                Model.DostawcyDanych.ExportToXls.ExportAll(path, data, programSettings.lang);
            }
        }

        public void ExportNodesToXls(string path, List<itemNode> nodeList)
        {
            Model.DostawcyDanych.ExportToXls.ExportItemNodes(path, nodeList, programSettings.lang);
        }

        /// <summary>
        /// After writing, the exported file itself is opened and registered as the tracked process,
        /// so p_Exited deletes it when that viewer exits. Here the previous process's file is
        /// deleted without comparing paths.
        /// </summary>
        public void ExportSearchToXls(string path, List<itemNode> nodeList)
        {
            Model.DostawcyDanych.ExportToXls.ExportSearchResult(path, nodeList, programSettings.lang, dataSource);
             if (p != null)
                 {
                     p.Close();
                     try
                     {
                         System.IO.File.Delete(p.StartInfo.FileName);
                     }
                     catch (Exception ex)
                     {
                         ProgramData.LogError("Cannot delete tmp file after proces exit\n" + ex.Message + "\nSource" + ex.Source);
                     }
                 }

                 p = new Process();
                 p.EnableRaisingEvents = true;
                
                 p.StartInfo = new System.Diagnostics.ProcessStartInfo(path);
                 p.StartInfo.CreateNoWindow = false;
                 p.Exited += new EventHandler(p_Exited);
                 p.Start();
        }

        /*Files*/
        public FileSettings AddFileToNode(itemNode node, string filePath)
        {
            // The file settings are built from the path and then stored with the node.
            FileSettings fSet = new FileSettings(filePath);
            dataSource.AddFileToNode(node, fSet);
            return fSet;
        }

        public void UpdateFileName(FileSettings file)
        {
            dataSource.UpdateFileName(file);
        }

        public void DeleteFileFromNode(itemNode node, FileSettings file)
        {
            dataSource.DeleteFileFromNode(node, file);
        }

        public List<FileSettings> GetNodeFiles(itemNode node)
        {
           return  dataSource.GetNodeFiles(node);
        }

        /// <summary>
        /// Same flow as startBlobProcess, but it writes whatever GetBlobData returns without
        /// checking for empty data.
        /// </summary>
        public void StartFileProcess(FileSettings file)
        {
             string tempFile = GetTempFilePath(file.fileName, file.fileType);
             FileStream fs = new FileStream(tempFile,
                   FileMode.Create,
                   FileAccess.Write);
                byte[] data = dataSource.GetBlobData(file);
                fs.Write(data, 0, data.Length);
                fs.Dispose();

                FileInfo info = new FileInfo(tempFile);

                if (p != null)
                {
                    p.Close();
                    try
                    {
                        if (p.StartInfo.FileName != info.FullName)
                            System.IO.File.Delete(p.StartInfo.FileName);
                    }
                    catch (Exception ex)
                    {
                        ProgramData.LogError("Cannot delete tmp file after proces exit\n" + ex.Message + "\nSource" + ex.Source);
                    }
                }

                p = new Process();
                p.EnableRaisingEvents = true;

                p.StartInfo = new System.Diagnostics.ProcessStartInfo(
                    info.FullName);
                p.StartInfo.CreateNoWindow = false;
                p.Exited += new EventHandler(p_Exited); p.Start();
        }

        public List<itemNode> GetCustomersFromLocalResources()
        {
            
            // Uses a fixed named-pipe endpoint with non-HTTP binding and customer id -1 to list
            // customers. Each returned node then gets its own handler bound to its id, so later
            // code such as changeCustomer finds a nodeProvider on it.
            PrivaRenHandler g = new PrivaRenHandler("net.pipe://localhost/BRITELINPipe", false, -1);
            List<itemNode> nodeList = g.getCustomerList();
            if (nodeList != null)
            {
                foreach (itemNode node in nodeList)
                {
                    PrivaRenHandler local = new PrivaRenHandler("net.pipe://localhost/BRITELINPipe", false, node.getID);
                    node.setDataSource(local);
                }
            }
            return nodeList;
        }

        #region last minnute save of limit factor values (used as bad hack)
        public List<string> ReadLimitsForTest(TestType type)
        {
            // The stored key is "Limit" followed by the enum name, for example "LimitBLOB" for
            // TestType.BLOB. RemoveLimitFor takes the name as a string, so callers must pass the
            // same enum name.
            return programSettings.settings.GetLimits("Limit" + type.ToString());
        }

        public void SaveLimitForTest(TestType type, string value)
        {
            programSettings.settings.AddLimit("Limit" + type.ToString(), value);
        }

        public void RemoveLimitFor(string type, string value)
        {
            programSettings.settings.RemoveLimit("Limit" + type, value);
        }
        #endregion

        /// <summary>
        /// Opens DATA\&lt;language&gt;\help.pdf next to the executable, for example
        /// DATA\EN\help.pdf. Any failure is shown to the user in a message box.
        /// </summary>
        public void OpenHelpFile()
        {
            try
            {
                Process p = new Process();
                p.StartInfo = new System.Diagnostics.ProcessStartInfo(Path.GetDirectoryName(Application.ExecutablePath) + "\\DATA\\" + getLang + "\\help.pdf");
                p.Start();
            }
            catch (Exception ex)
            {
                KryptonMessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
