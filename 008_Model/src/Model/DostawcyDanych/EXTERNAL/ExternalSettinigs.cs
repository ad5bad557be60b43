/*
 * Implements ISettings on top of the web service proxy BRITELINService and an FTP server,
 * converting between the application's Obiekty model types and the service's data objects through
 * BRITELINDbtoBRITELINStructureParser. The connection constructor stores the connection info and
 * builds one shared proxy, _context, which the service-backed instance methods call; Dispose
 * releases it, while the Context property and the static CheckConnection build proxies of their
 * own. Key/value settings, picklists for RCD, circuit and socket fields, limits and print texts
 * are all kept as service global settings grouped by a type string. Binary values are stored as
 * files on the FTP server, and only their generated file name is kept as a setting. Lists come
 * back either as model objects, with null or an empty list when the service returns nothing, or as
 * DataTables with fixed column names.
 */
using Model.ZenroVel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;
using Model.Pomocnicze;

namespace Model.DostawcyDanych.EXTERNAL
{
    public class ExternalSettinigs : ISettings
    {

        /// <summary>
        /// Returns true only when the web service answers GetCustomerList with a non-null array and
        /// the FTP server also accepts a directory listing with the stored user name and password.
        /// Any exception from either step, such as a failed login or an unreachable host, yields
        /// false. The service is contacted first, so a service failure returns before the FTP
        /// server is tried.
        /// </summary>
        public static bool CheckConnection(BRITELINConnectionInfo Connection)
        {
            try
            {
                // The method is static and has no instance proxy, so it builds a temporary one
                // from the connection's ZenroVelAddress.
                BRITELINService s = new BRITELINService();
                s.Url = Connection.ZenroVelAddress;
                s.Credentials = Model.DostawcyDanych.EXTERNAL.BRITELINCredential.DefaultCredential();
                Tree[] lista = s.GetCustomerList();
                s.Dispose();
                bool tmp = false;

                String ftpaddress = String.Empty;
                if (!Connection.FtpAddress.StartsWith("ftp://"))
                {
                    ftpaddress = "ftp://" + Connection.FtpAddress + "/";
                }
                else
                {
                    ftpaddress = Connection.FtpAddress + "/";
                }

                // The listing request uses the connection's own FTP user name and password, not
                // the default service credential.
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpaddress);
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                request.Credentials = new NetworkCredential(Connection.FtpUserName, Connection.FtpUserPassword);
                // Only the success of the listing matters; the response body is never read before
                // the response is closed.
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                response.Close();
                request.Abort();

                // Reached only after the FTP listing has succeeded; a null customer array still
                // counts as a failed connection.
                if (lista != null) return true;
                else return false;

            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Connection details from the constructor; read for the FTP host and credentials, and
        /// passed on by clone() and Context.
        /// </summary>
        private BRITELINConnectionInfo _connection;

        /// <summary>
        /// Shared proxy behind the instance's service calls and released by Dispose; Connect can
        /// point it at another address.
        /// </summary>
        private BRITELINService _context;

        private long _customerID;

        /// <summary>
        /// Proxy do Web Serwisu.
        /// UWAGA! - nie ma zagwarantowanego poprawnego zakonczenia w przypadku zerwania polaczenia.
        /// Po użyciu trzeba ste zadbac o poprawne zamkniecie.
        /// </summary>
        public BRITELINService Context
        {
            get
            {
                return new BRITELINService()
                {
                    Url = this._connection.ZenroVelAddress,
                    Credentials = BRITELINCredential.DefaultCredential()
                };
            }
        }
        public BRITELINConnectionInfo ConnectionInfo { get { return _connection; } }

        /// <summary>
        /// Leaves _connection and _context null, so members that read either throw
        /// NullReferenceException unless the instance was made with the connection constructor.
        /// </summary>
        public ExternalSettinigs()
        {

        }

        /// <summary>
        /// Builds the shared proxy from ZenroVelAddress with the default service credential; the
        /// FTP credentials stay in _connection and are applied per request.
        /// </summary>
        public ExternalSettinigs(BRITELINConnectionInfo Connection) : this()
        {
            this._connection = Connection;
            this._context = new BRITELINService();
            this._context.Url = Connection.ZenroVelAddress;
            this._context.Credentials = BRITELINCredential.DefaultCredential();
        }

        /// <summary>
        /// Converts the node to a service Tree, marks its customer id as set and adds it through
        /// AddTreeItem. The id the service returns is then written into the node's TREk_1_ID field,
        /// so later calls on the node carry the server key.
        /// </summary>
        public void AddNewCustomer(Obiekty.itemNode Customer)
        {
            Tree tree = BRITELINDbtoBRITELINStructureParser.BRITELINNodeToHostNode(Customer);
            // Under the XmlSerializer convention of web service proxies, a member with a
            // ...Specified partner is sent only when that flag is true; the same pattern recurs
            // below wherever an id, date or number must reach the service.
            tree.CustomerIdSpecified = true;
            long id = -1;
            bool f = false;
            // id and f are out parameters, so the call overwrites their starting values of -1 and
            // false.
            this._context.AddTreeItem(tree, -1, true,out id,out f);

            Customer.updateValue(Obiekty.itemNode.TREEFILED.TREk_1_ID, id,true);
        }

        public void ChangeCustomer(long Id)
        {
            _customerID = Id;
        }

        /// <summary>
        /// Only the shared proxy is redirected. _connection is left as it was, so clone() and
        /// Context still use the original ZenroVelAddress.
        /// </summary>
        public void Connect(string Address)
        {
            _context.Url = Address;
        }

        /// <summary>
        /// The copy gets its own proxy built from the same connection, so disposing either instance
        /// leaves the other usable.
        /// </summary>
        public ISettings clone()
        {
            ExternalSettinigs s = new ExternalSettinigs(this._connection);
            return s;
        }

        public bool isFirstStart()
        {
            return false;
        }

        public void prepareForData()
        {
            
        }

        /// <summary>
        /// Releases only the shared proxy; proxies handed out by Context belong to their callers.
        /// </summary>
        public void Dispose()
        {
            _context.Dispose();
        }

        public void backUP(string DB)
        {
            
        }

        public void restore(string DB)
        {
            
        }

        public string getSettingsLocalization()
        {
            return "";
        }

        /// <summary>
        /// Settings are written straight to the service's global settings and nothing is cached
        /// locally, so each getValue is a round trip.
        /// </summary>
        public void setValue(string key, string value)
        {
            _context.SetGlobalSettings(key,value);
        }

        public object getValue(string key)
        {
            return _context.GetGlobalSettings(key);
        }

        /// <summary>
        /// Falls back to defaultValue unless getValue yields a non-empty string; a null, an empty
        /// string or any object that is not a string all give the default.
        /// </summary>
        public string getValue(string key, string defaultValue)
        {
            object settingsValue = getValue(key);
            if (!string.IsNullOrEmpty(settingsValue as string)) return settingsValue.ToString();
            else return defaultValue;
        }

        /// <summary>
        /// Downloads the file whose name is stored in the 'Logo' global setting and returns its
        /// bytes. Returns null when that setting is missing or empty, and also when anything fails,
        /// after writing the error to Logger.
        /// </summary>
        public byte[] getBlobValue(string key)
        {
            try
            {
                // Same normalisation as CheckConnection: the address always ends with '/', so the
                // stored file name can be appended directly.
                String ftpaddress = String.Empty;
                if (!_connection.FtpAddress.StartsWith("ftp://"))
                {
                    ftpaddress = "ftp://" + _connection.FtpAddress + "/";
                }
                else
                {
                    ftpaddress = _connection.FtpAddress + "/";
                }


                Model.ZenroVel.Settings filename = _context.GetGlobalSettings("Logo");
                

                if (filename != null && !String.IsNullOrEmpty(filename.Value))
                {
                    // The stored value is a file name relative to the FTP root, in the form
                    // setBlobValue writes it.
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpaddress + filename.Value);

                    request.Method = WebRequestMethods.Ftp.DownloadFile;
                    request.Credentials = new NetworkCredential(_connection.FtpUserName, _connection.FtpUserPassword);

                    WebResponse resp = request.GetResponse();
                    
                    MemoryStream memory = new MemoryStream();
                    Stream stream = resp.GetResponseStream();
                    // The response is copied in reads of at most 64 bytes; a 130-byte file, for
                    // example, may arrive as 64, 64 and 2 bytes before Read returns 0.
                    byte[] buffer = new byte[64];
                    int read;


                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        memory.Write(buffer, 0, read);

                    }

                    byte[] obrazek = memory.ToArray();

                    memory.Close();
                    memory.Dispose();

                    return obrazek;

                }
            }
            catch (Exception ex)
            {
                Logger.WriteError("getBlobValue External Settings\n");
                Logger.WriteError(ex);
                Logger.WriteError("------------------------------------------\n");
            }
            return null;
        }

        /// <summary>
        /// Returns the FTP root listing, one entry per line of the response; exceptions are not
        /// caught here and reach the caller.
        /// </summary>
        private List<String> GetListOFFtpFiles()
        {

            // Unlike getBlobValue, no trailing slash is added, so the listing targets the bare
            // root address.
            String ftpaddress2 = String.Empty;
            if (!_connection.FtpAddress.StartsWith("ftp://"))
            {
                ftpaddress2 = "ftp://" + _connection.FtpAddress ;
            }
            else
            {
                ftpaddress2 = _connection.FtpAddress;
            }

            List<String> lista = new List<string>();

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpaddress2);
            request.Method = WebRequestMethods.Ftp.ListDirectory;
            request.Credentials = new NetworkCredential(_connection.FtpUserName, _connection.FtpUserPassword);
            FtpWebResponse response = (FtpWebResponse)request.GetResponse();



            StreamReader reader = new StreamReader(response.GetResponseStream());
            string line = reader.ReadLine();
            while (line != null)
            {
                lista.Add(line);
                line = reader.ReadLine();
            }

            return lista;
        }

        /// <summary>
        /// Uploads the blob to the FTP root under a fresh random name and then stores that name
        /// under key in the global settings. The setting is written only after UploadData returns,
        /// so a failed upload leaves the previous setting untouched; failures are logged, not
        /// thrown.
        /// </summary>
        public void setBlobValue(string key, byte[] blob)
        {
            try
            {
                String ftpaddress = String.Empty;
                if (!_connection.FtpAddress.StartsWith("ftp://"))
                {
                    ftpaddress = "ftp://" + _connection.FtpAddress ;
                }
                else
                {
                    ftpaddress = _connection.FtpAddress;
                }

                List<String> lista = GetListOFFtpFiles();
                string nazwapliku = String.Empty;
                // Draws 6-character names until one is absent from the listing taken just before,
                // so the upload does not reuse a name that was present at that moment.
                do
                {
                    nazwapliku = StringOperations.RandomString(6);
                }
                while (lista.Contains(nazwapliku));

                WebClient client = new WebClient();
                client.Credentials = new NetworkCredential(_connection.FtpUserName, _connection.FtpUserPassword);
               // ftpaddress has no trailing slash, so '/' is inserted before the file name.
               byte[] resi = client.UploadData(ftpaddress + "/" + nazwapliku, WebRequestMethods.Ftp.UploadFile, blob);
  
                // The setting holds only the generated file name; getBlobValue rebuilds the
                // download path the same way from the name stored under 'Logo'.
                _context.SetGlobalSettings(key, nazwapliku);


            }
            catch (Exception ex)
            {
                Logger.WriteError("setBlobValue External Settings\n");
                Logger.WriteError(ex);
                Logger.WriteError("------------------------------------------\n");
            }
        }

        public ProgramData.DataProviderType providerType()
        {
            return ProgramData.DataProviderType.External;
        }

        public string getLastDatabase()
        {
            return String.Empty;
        }

        /// <summary>
        /// The setting key is the user id, a dot, then the text of
        /// ProgramData.SettingKeys.lastDataBase, so for user 42 it starts with '42.'. Returns null
        /// when no such setting exists.
        /// </summary>
        public string getLastDatabase(long userID)
        {
            Model.ZenroVel.Settings temp = _context.GetGlobalSettings(userID + "." + ProgramData.SettingKeys.lastDataBase.ToString());
            if (temp != null)
                return temp.Value;
            return null;

        }

        public void prepareNewDataBase(string db)
        {
            
        }

        /// <summary>
        /// Fetches all customers, converts each Tree to an itemNode and attaches an
        /// ExternalDataSource bound to this instance and the node id. Trees that convert to null
        /// are dropped; a null service result or any exception gives null, not an empty list.
        /// </summary>
        public List<Model.Obiekty.itemNode> getCustomerList()
        {
            try
            {

                Tree[] lista = _context.GetCustomerList();
                if (lista != null)
                {
                    List<Model.Obiekty.itemNode> returnedList = new List<Obiekty.itemNode>();
                    foreach (Tree tree in lista)
                    {
                        Obiekty.itemNode node = BRITELINDbtoBRITELINStructureParser.HostNodeToBriteLinNode(tree);

                        if (node != null)
                        {
                            // This data source is what search later casts back to
                            // ExternalDataSource, so nodes from this list can be searched.
                            node.setDataSource(new ExternalDataSource(this, node.getID));
                            returnedList.Add(node);
                        }
                    }

                    return returnedList;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Exceptions from the service are not caught here, unlike in getCustomerList; a null
        /// service result gives an empty list.
        /// </summary>
        public List<Obiekty.ContactPerson> getAllPersons()
        {
            List<Obiekty.ContactPerson> list = new List<Obiekty.ContactPerson>();
            CoontactPerson[] persons = _context.GetAllPersons();
            if (persons != null)
            {
                foreach (CoontactPerson consPerson in persons)
                {
                    Obiekty.ContactPerson person = BRITELINDbtoBRITELINStructureParser.HostPersonToBRITELINPerson(consPerson);
                    if (person != null)
                    {
                        list.Add(person);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the converted person linked to the node, or null when the service returns none.
        /// </summary>
        public Obiekty.ContactPerson getAsociatedPerson(Obiekty.itemNode node)
        {
            CoontactPerson person = _context.GetPersonForNode(node.getID, true);
            if (person != null)
            {
                Obiekty.ContactPerson p = BRITELINDbtoBRITELINStructureParser.HostPersonToBRITELINPerson(person);
                return p;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sends the same UpdateContactPerson call as updateContactPerson(person).
        /// </summary>
        public void addNewContactPerson(Obiekty.ContactPerson person)
        {
            CoontactPerson cp = BRITELINDbtoBRITELINStructureParser.BRITELINPersonToHostPerson(person);
            _context.UpdateContactPerson(cp);
        }

        public void addNewContactPerson(Obiekty.ContactPerson person, Obiekty.itemNode node)
        {
            CoontactPerson cp = BRITELINDbtoBRITELINStructureParser.BRITELINPersonToHostPerson(person);
            _context.UpdateContactPersonWithItemNode(cp, node.getID, true);
        }

        public void deleteContactPerson(Obiekty.ContactPerson person)
        {
            _context.DeleteContactPerson(person.ID, true);
        }

        public void updateContactPerson(Obiekty.ContactPerson person)
        {
            CoontactPerson cp = BRITELINDbtoBRITELINStructureParser.BRITELINPersonToHostPerson(person);
            _context.UpdateContactPerson(cp);
        }

        /// <summary>
        /// updateContactPerson with a node, assignPersonToNode and addNewContactPerson with a node
        /// all end in one UpdateContactPersonWithItemNode call.
        /// </summary>
        public void updateContactPerson(Obiekty.ContactPerson person, Obiekty.itemNode node)
        {
            addNewContactPerson(person, node);
        }

        public void assignPersonToNode(Obiekty.ContactPerson person, Obiekty.itemNode node)
        {
            addNewContactPerson(person, node);
        }

        public void removePersonFromNode(Obiekty.itemNode node)
        {
            _context.RemovePersonFromNode(node.getID, true);
        }

        /// <summary>
        /// The node is converted to a Tree and removed through DeleteTreeItem.
        /// </summary>
        public void deleteCustomer(Obiekty.itemNode Customer, string DB)
        {
            Tree tree = BRITELINDbtoBRITELINStructureParser.BRITELINNodeToHostNode(Customer);
            _context.DeleteTreeItem(tree);
        }

        public void deleteUser(Obiekty.User caller, Obiekty.User userToDelete)
        {
            User user = BRITELINDbtoBRITELINStructureParser.BRITELINUserToHostUser(userToDelete);
            _context.DeleteUser(user);
        }

        /// <summary>
        /// IdSpecified is cleared so no id is sent with the new user. Any exception from conversion
        /// or from the service is reported as false.
        /// </summary>
        public bool createUser(Obiekty.User caller, Obiekty.User newUser)
        {
            try
            {
                User nUser = BRITELINDbtoBRITELINStructureParser.BRITELINUserToHostUser(newUser);
                nUser.IdSpecified = false;
                _context.CreateUser(nUser);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// setMail runs before conversion so the host user carries the new host, port and SSL
        /// values; the user object passed in is changed as well.
        /// </summary>
        public void updateUser(Obiekty.User user,string host,int port,bool ssl)
        {
            user.setMail(user.MailAddress, host, port, ssl);
            User u = BRITELINDbtoBRITELINStructureParser.BRITELINUserToHostUser(user);
            _context.UpdateUser(u);
        }

        /// <summary>
        /// Returns null when the service returns no user. Name is set to the login text, and userID
        /// is left unset here, unlike in getUserByLogin.
        /// </summary>
        public Obiekty.User login(string login, string password)
        {
            User user = _context.Login(login, password);
            if (user != null)
            {
                // The service's numeric Type is cast directly to User.userType, so both sides must
                // keep the same numbering.
                Obiekty.User u = new Obiekty.User(user.Login, user.Password, user.Email, (Obiekty.User.userType)user.Type);
                u.Name = login;

                return u;
            }
            else return null;
        }

        /// <summary>
        /// Any exception is swallowed and, like a missing user, yields null.
        /// </summary>
        public Obiekty.User getUserByLogin(string login)
        {
            try
            {
                User user = _context.GetUserByLogin(login);
                if (user != null)
                {
                    Obiekty.User result = new Obiekty.User(user.Login, user.Password, user.Email, (Obiekty.User.userType)user.Type);
                    result.userID = user.Id;
                    return result;
                }
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        /// <summary>
        /// Missing port or SSL values in the service data become 0 and false. A null service result
        /// or any exception gives null.
        /// </summary>
        public List<Obiekty.User> getAllUsers()
        {
            try
            {
                User[] users = _context.GetAllUsers();
                if (users != null)
                {
                    List<Obiekty.User> tmp = new List<Obiekty.User>();
                    foreach (User user in users)
                    {
                        Obiekty.User result = new Obiekty.User(user.Login, user.Password, user.Email, (Obiekty.User.userType)user.Type);
                        result.userID = user.Id;
                        result.setMail(user.Email, user.EmailHost, user.EmailPort ?? 0, user.UseSSL ?? false);
                        tmp.Add(result);
                    }
                    return tmp;
                }
                else return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Joins the id, then the name and surname only when they are non-empty, each followed by
        /// '#$%^&amp;'; id 7 with name 'Ann' and no surname gives '7#$%^&amp;Ann#$%^&amp;'.
        /// </summary>
        public string generateKey(Obiekty.ContactPerson person)
        {
            var sb = new StringBuilder();
            sb.Append(person.ID + "#$%^&");
            if (!String.IsNullOrEmpty(person.Name)) sb.Append(person.Name + "#$%^&");
            if (!String.IsNullOrEmpty(person.Surrname)) sb.Append(person.Surrname + "#$%^&");
            return sb.ToString();
        }

        /// <summary>
        /// Id, name and the literal 'itemNode' joined by '#$%^&amp;'; id 5 named 'Hall' gives
        /// '5#$%^&amp;Hall#$%^&amp;itemNode'.
        /// </summary>
        public string generateKey(Obiekty.itemNode node)
        {
            string key = node.getID + "#$%^&" + node.Name + "#$%^&itemNode";
            return key;
        }

        /// <summary>
        /// Login and name joined by a single '#$%^&amp;'; login 'admin' with name 'Admin' gives
        /// 'admin#$%^&amp;Admin'.
        /// </summary>
        public string generateKey(Obiekty.User user)
        {
            return user.LOGIN + "#$%^&" + user.Name;
        }

        /// <summary>
        /// Sends one log entry for a node: Key is the node's generated key and Value its DBkey,
        /// stamped with local time. Any failure is swallowed, so a logging error does not interrupt
        /// the caller.
        /// </summary>
        public void logOperations(Settings.OperationType type, Obiekty.User user, Obiekty.itemNode node)
        {
            try
            {
                Log log = new Log()
                  {
                      LogSource = (int)LogSource.ItemNode,
                      LogSourceSpecified = true,
                      OperationType = (int)type,
                      OperationTypeSpecified = true,
                      UserId = user.userID,
                      UserIdSpecified = true,
                      Key = this.generateKey(node),
                      Value = node.DBkey,
                      Date = DateTime.Now,
                      DateSpecified = true
                  };
                _context.AddLogOperation(log);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// For persons the roles swap: Key is the plain person id and Value the generated key.
        /// </summary>
        public void logOperations(Settings.OperationType type, Obiekty.User user, Obiekty.ContactPerson node)
        {
            try
            {
                Log log = new Log()
                {
                    LogSource = (int)LogSource.ContactPerson,
                    LogSourceSpecified = true,
                    OperationType = (int)type,
                    OperationTypeSpecified = true,
                    UserId = user.userID,
                    UserIdSpecified = true,
                    Key = node.ID.ToString(),
                    Value = this.generateKey(node),
                    Date = DateTime.Now,
                    DateSpecified = true
                };
                _context.AddLogOperation(log);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// UserId is the acting caller, Key the edited user's id and Value that user's generated
        /// key.
        /// </summary>
        public void logOperations(Settings.OperationType type, Obiekty.User caller, Obiekty.User edited)
        {
            try
            {
                Log log = new Log()
                {
                    LogSource = (int)LogSource.User,
                    LogSourceSpecified = true,
                    OperationType = (int)type,
                    OperationTypeSpecified = true,
                    UserId = caller.userID,
                    UserIdSpecified = true,
                    Key = edited.userID.ToString(),
                    Value = this.generateKey(edited),
                    Date = DateTime.Now,
                    DateSpecified = true
                };
                _context.AddLogOperation(log);
            }
            catch (Exception ex)
            {
            }
        }

        public Obiekty.User getUserById(long userID)
        {
            User user = _context.GetUserById(userID, true);
            if (user != null)
            {
                return BRITELINDbtoBRITELINStructureParser.HostUserToBRITELINUser(user);
            }
            else
                return null;
        }

        /// <summary>
        /// The members' numeric values 0, 1 and 2 are what the logs store as LogSource, so
        /// reordering them changes how existing entries read back.
        /// </summary>
        private enum LogSource
        {
            ItemNode,
            ContactPerson,
            User

        }
        /// <summary>
        /// Builds a DataTable with fixed column names. Users of type normal get only their own
        /// entries, and every other type gets all entries. A null service result gives the empty
        /// table.
        /// </summary>
        public DataTable getLogForUser(Obiekty.User usr)
        {
            DataTable result = new DataTable();
            result.Columns.Add("LOGk_1_ID", typeof(long));
            result.Columns.Add("L_USR", typeof(long));
            result.Columns.Add("L_OPType", typeof(int));
            result.Columns.Add("L_Value", typeof(string));
            result.Columns.Add("L_Key", typeof(string));
            result.Columns.Add("L_DateTime", typeof(DateTime));

            Log[] lista = null;
            // Any user type other than normal, autoMailer included, falls into the all-entries
            // branch.
            if (usr.uType == Obiekty.User.userType.normal)
            {
                lista = _context.GetAllLoggedValuesForUser(usr.userID, true);
            }
            else
            {
                lista = _context.GetAllLoggedValues();
            }

            if (lista != null)
            {
                foreach (Log log in lista)
                {
                    // Only the Key column has the '#$%^&' separator replaced by the control
                    // character U+0001, and a null key becomes an empty string. Value is copied as
                    // is, so generated keys that the person and user overloads store there keep
                    // the original separator. L_Value is filled before L_Key to match the column
                    // order.
                    result.Rows.Add(new object[]
                    {
                        log.Id,
                        log.UserId,
                        log.OperationType,
                        log.Value,
                        log.Key != null ? log.Key.Replace("#$%^&","\x0001") : String.Empty,
                        log.Date
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// IdeltaN comes from the service's 'RCDValues' settings, one entry per setting in service
        /// order; the other three lists come from static Settings methods.
        /// </summary>
        public Dictionary<string, string[]> getRCDValues()
        {
            Dictionary<string, String[]> result = new Dictionary<string, String[]>();
            GlobalSetting[] rsds = _context.GetGlobalSettingsByType("RCDValues");
            if (rsds != null)
            {
                // Only each setting's Value is copied; the keys are not part of the result.
                string[] idels = new string[rsds.Length];
                for (int i = 0; i < idels.Length; i++)
                {
                    idels[i] = rsds[i].Value;
                }

                result.Add("IdeltaN", idels);
            }
            else
            {
                // A null service result becomes a single empty string, while a non-null empty
                // array stays empty.
                result.Add("IdeltaN", new string[] {""});
            }

            result.Add("Type", Settings.RCDDefType());
            result.Add("Char", Settings.RCDCharacteristic());
            result.Add("NomCurr", Settings.RCDNominalCurrent());
            return result;
        }

        /// <summary>
        /// Key and value are both the number followed by the unit, so 30 and 'mA' store '30mA' in
        /// the 'RCDValues' list that getRCDValues reads.
        /// </summary>
        public void insertRCDnoninalResidual(int value, string unit)
        {
            GlobalSetting setting = new GlobalSetting();
            setting.ValueType = "RCDValues";
            setting.Key = value + unit;
            setting.Value = value + unit;

            _context.AddGlobalSetting(setting);
        }

        /// <summary>
        /// Fills five lists, each from one service setting type: Circuit_CablesType into
        /// Cable_Type, Circuit_Wires_Count into Wires_Count, Circuit_Conductor into Conductor,
        /// Circuit_Characteristic into Characteristic and Circuit_Nominal_Current into
        /// Nominal_Current. A null result for a type gives a single empty string.
        /// </summary>
        public Dictionary<string, string[]> getCircuitValues()
        {
            Dictionary<string, string[]> result = new Dictionary<string, string[]>();
			GlobalSetting[] rsds = _context.GetGlobalSettingsByType("Circuit_CablesType");
				if (rsds != null)
				{
					string[] idels = new string[rsds.Length];
					for (int i = 0; i < idels.Length; i++)
					{
						idels[i] = rsds[i].Value;
					}

					result.Add("Cable_Type", idels);
				}
				else
				{
					result.Add("Cable_Type", new string[] {""});
				}

				rsds = _context.GetGlobalSettingsByType("Circuit_Wires_Count");
				if (rsds != null)
				{
					string[] idels = new string[rsds.Length];
					for (int i = 0; i < idels.Length; i++)
					{
						idels[i] = rsds[i].Value;
					}

					result.Add("Wires_Count", idels);
				}
				else
				{
					result.Add("Wires_Count", new string[] {""});
				}

				rsds = _context.GetGlobalSettingsByType("Circuit_Conductor");
				if (rsds != null)
				{
					string[] idels = new string[rsds.Length];
					for (int i = 0; i < idels.Length; i++)
					{
						idels[i] = rsds[i].Value;
					}

					result.Add("Conductor", idels);
				}
				else
				{
					result.Add("Conductor", new string[] {""});
				}

				rsds = _context.GetGlobalSettingsByType("Circuit_Characteristic");
				if (rsds != null)
				{
					string[] idels = new string[rsds.Length];
					for (int i = 0; i < idels.Length; i++)
					{
						idels[i] = rsds[i].Value;
					}

					result.Add("Characteristic", idels);
				}
				else
				{
					result.Add("Characteristic", new string[] {""});
				}

				rsds = _context.GetGlobalSettingsByType("Circuit_Nominal_Current");
				if (rsds != null)
				{
					string[] idels = new string[rsds.Length];
					for (int i = 0; i < idels.Length; i++)
					{
						idels[i] = rsds[i].Value;
					}

					result.Add("Nominal_Current", idels);
				}
				else
				{
					result.Add("Nominal_Current", new string[] { "" });
				}
            return result;
        }

        /// <summary>
        /// Key and value are both the text, and the enum picks the setting type, matching the names
        /// getCircuitValues reads. An enum value outside the five cases leaves ValueType unset, and
        /// the setting is still sent.
        /// </summary>
        public void insertCircuitValues(Settings.EC_Fileds table, string value)
        {
            GlobalSetting setting = new GlobalSetting();
            setting.Value = value;
            setting.Key = value;
            switch (table)
            {
                case Settings.EC_Fileds.Circuit_CablesType:setting.ValueType = "Circuit_CablesType";
					break;
                case Settings.EC_Fileds.Circuit_Characteristic: setting.ValueType = "Circuit_Characteristic";
					break;
                case Settings.EC_Fileds.Circuit_Conductor: setting.ValueType = "Circuit_Conductor";
					break;
                case Settings.EC_Fileds.Circuit_Nominal_Current:setting.ValueType = "Circuit_Nominal_Current";
					break;
                case Settings.EC_Fileds.Circuit_Wires_Count: setting.ValueType = "Circuit_Wires_Count";
					break;
            }
            _context.AddGlobalSetting(setting);
        }

        /// <summary>
        /// Wires_Count, Conductor and Cable_Type are copied from getCircuitValues, so circuits and
        /// sockets share those lists; only SocketType has its own 'Socket_Type' setting.
        /// </summary>
        public Dictionary<string, string[]> getSocketValues()
        {
            Dictionary<string, string[]> result = new Dictionary<string, string[]>();

            Dictionary<string, string[]> circuit = getCircuitValues();
                result.Add("Wires_Count", circuit["Wires_Count"]);
                result.Add("Conductor", circuit["Conductor"]);
                result.Add("Cable_Type", circuit["Cable_Type"]);

            GlobalSetting[] rsds = _context.GetGlobalSettingsByType("Socket_Type");
            if (rsds != null)
            {
                string[] idels = new string[rsds.Length];
                for (int i = 0; i < idels.Length; i++)
                {
                    idels[i] = rsds[i].Value;
                }

                result.Add("SocketType", idels);
            }
            else
            {
                result.Add("SocketType", new string[] { "" });
            }

            return result;

        }

        /// <summary>
        /// Only SOC_Type writes a socket-specific list; the other three fields add to the circuit
        /// lists, so a value added here also appears in getCircuitValues.
        /// </summary>
        public void insertSocketValues(Settings.SocketFields field, string value)
        {
           GlobalSetting setting = new GlobalSetting();
            setting.Value = value;
            setting.Key = value;
            switch (field)
            {
                case Settings.SocketFields.SOC_Type: setting.ValueType = "Socket_Type";
                    break;
                case Settings.SocketFields.SOC_Conductor: setting.ValueType = "Circuit_Conductor";
					break;
                case Settings.SocketFields.SOC_Cable_type: setting.ValueType = "Circuit_CablesType";
                    break;
                case Settings.SocketFields.SOC_WiresNo: setting.ValueType = "Circuit_Wires_Count";
                    break;
            }
            _context.AddGlobalSetting(setting);
        }



        /// <summary>
        /// Asks each customer's ExternalDataSource to search and concatenates the hits in customer
        /// order. This relies on getCustomerList having set each nodeProvider to an
        /// ExternalDataSource.
        /// </summary>
        public List<Obiekty.itemNode> search(SearchSettings settings)
        {
            List<Obiekty.itemNode> serached = new List<Obiekty.itemNode>();

            List<Obiekty.itemNode> tmp = this.getCustomerList();
            foreach (Obiekty.itemNode node in tmp)
            {
                ExternalDataSource source = node.nodeProvider as ExternalDataSource;
              List<Obiekty.itemNode> temp = source.search(settings);
              if (temp != null && temp.Count > 0) serached.AddRange(temp);
            }

            return serached;
        }


        /// <summary>
        /// The contact person id goes into the mail's UserId field with UserIdSpecified set, and
        /// the date is local time.
        /// </summary>
        public void saveMail(long contact_person_id, string mailbody)
        {
            LoggedMail mail = new LoggedMail();
            mail.Date = DateTime.Now;
            mail.DateSpecified = true;
            mail.UserId = contact_person_id;
            mail.UserIdSpecified = true;
            mail.Value = mailbody;

            _context.SaveMail(mail);
        }

        /// <summary>
        /// One row per mail/person pair: the first four columns come from the mail and the last
        /// five from its contact person. A null result gives the empty table with all nine columns.
        /// </summary>
        public System.Data.DataTable getMailList()
        {
            PairContactPersonMail[] pairsDto = this._context.GetMailList();
            DataTable result = new DataTable();
            result.Columns.Add("MAk_1_ID", typeof (long));
            result.Columns.Add("MA_Person", typeof (long));
            result.Columns.Add("MA_DATE", typeof (DateTime));
            result.Columns.Add("MA_TEXT", typeof (string));
            result.Columns.Add("CPk_1_ID", typeof (long));
            result.Columns.Add("CP_Name", typeof (string));
            result.Columns.Add("CP_SurrName", typeof (string));
            result.Columns.Add("CP_EMail", typeof (string));
            result.Columns.Add("CP_Phone", typeof (string));

            if (pairsDto != null)
            {
                foreach (var p in pairsDto)
                {
                    result.Rows.Add(new object[]
                    {
                        p.Mail.Id,
                        p.Mail.UserId,
                        p.Mail.Date,
                        p.Mail.Value,
                        p.Person.Id,
                        p.Person.Name,
                        p.Person.SurrName,
                        p.Person.Email,
                        p.Person.PhoneNo
                    });
                }
            }

           
            return result;
        }

        /// <summary>
        /// Same nine columns and row layout as getMailList, limited to the pairs the service
        /// matches for the given date.
        /// </summary>
        public DataTable searchMailByDate(DateTime time)
        {
            PairContactPersonMail[] pairsDto = this._context.SearchMailByDate(time,true);
            DataTable result = new DataTable();
            result.Columns.Add("MAk_1_ID", typeof(long));
            result.Columns.Add("MA_Person", typeof(long));
            result.Columns.Add("MA_DATE", typeof(DateTime));
            result.Columns.Add("MA_TEXT", typeof(string));
            result.Columns.Add("CPk_1_ID", typeof(long));
            result.Columns.Add("CP_Name", typeof(string));
            result.Columns.Add("CP_SurrName", typeof(string));
            result.Columns.Add("CP_EMail", typeof(string));
            result.Columns.Add("CP_Phone", typeof(string));

            if (pairsDto != null)
            {
                foreach (var p in pairsDto)
                {
                    result.Rows.Add(new object[]
                    {
                        p.Mail.Id,
                        p.Mail.UserId,
                        p.Mail.Date,
                        p.Mail.Value,
                        p.Person.Id,
                        p.Person.Name,
                        p.Person.SurrName,
                        p.Person.Email,
                        p.Person.PhoneNo
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// Same layout again, for the pairs the service matches by e-mail address.
        /// </summary>
        public DataTable searchMailByEmail(string e_mail)
        {
            PairContactPersonMail[] pairsDto = this._context.SearchMailByEmail(e_mail);
            DataTable result = new DataTable();
            result.Columns.Add("MAk_1_ID", typeof(long));
            result.Columns.Add("MA_Person", typeof(long));
            result.Columns.Add("MA_DATE", typeof(DateTime));
            result.Columns.Add("MA_TEXT", typeof(string));
            result.Columns.Add("CPk_1_ID", typeof(long));
            result.Columns.Add("CP_Name", typeof(string));
            result.Columns.Add("CP_SurrName", typeof(string));
            result.Columns.Add("CP_EMail", typeof(string));
            result.Columns.Add("CP_Phone", typeof(string));

            if (pairsDto != null)
            {
                foreach (var p in pairsDto)
                {
                    result.Rows.Add(new object[]
                    {
                        p.Mail.Id,
                        p.Mail.UserId,
                        p.Mail.Date,
                        p.Mail.Value,
                        p.Person.Id,
                        p.Person.Name,
                        p.Person.SurrName,
                        p.Person.Email,
                        p.Person.PhoneNo
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// Looks up the account with the fixed login 'mailer' and returns it typed autoMailer, with
        /// its mail settings. EmailPort and UseSSL are read with .Value, so if either is missing
        /// InvalidOperationException is thrown instead of a value being returned.
        /// </summary>
        public Obiekty.User getMailerAccout()
        {
            User mailer = _context.GetUserByLogin("mailer");

            if (mailer != null)
            {
                Obiekty.User result = new Obiekty.User(mailer.Login, mailer.Password, mailer.Email,
                    Obiekty.User.userType.autoMailer);
                result.userID = mailer.Id;
                result.setMail(mailer.Email, mailer.EmailHost, mailer.EmailPort.Value, mailer.UseSSL.Value);
                return result;
            }
            else return null;
        }

        /// <summary>
        /// One PRI_VALUE row per 'PRINT_INSPECTION' setting; a service failure is swallowed and
        /// leaves the table empty or partly filled.
        /// </summary>
        public DataTable printingInspection()
        {
            DataTable table = new DataTable();
            table.Columns.Add("PRI_VALUE");

            try
            {
                GlobalSetting[] settings = _context.GetGlobalSettingsByType("PRINT_INSPECTION");
                if (settings != null)
                {
                    
                    foreach (GlobalSetting setting in settings)
                    {
                        table.Rows.Add(new object[] { setting.Value });
                    }
                }
                
            }
            catch (Exception ex)
            {

            }
            return table;
        }

        /// <summary>
        /// Same as printingInspection, for 'PRINT_TESTING' settings in a PRI_TEST_VAL column.
        /// </summary>
        public DataTable printingTesting()
        {
            DataTable table = new DataTable();
            table.Columns.Add("PRI_TEST_VAL");

            try
            {
                GlobalSetting[] settings = _context.GetGlobalSettingsByType("PRINT_TESTING");
                if (settings != null)
                {

                    foreach (GlobalSetting setting in settings)
                    {
                        table.Rows.Add(new object[] { setting.Value });
                    }
                }

            }
            catch (Exception ex)
            {

            }
            return table;

        }

        public IDataSource customerFromXml(string xmlPath)
        {
            return null;
        }

        /// <summary>
        /// Sends an 'OtherTest' template with one entry per sub-test and stores the id returned by
        /// AddTemplate in template.ID. No id is sent, since IdSpecified stays false.
        /// </summary>
        public void CreateOtherTestTemplate(Obiekty.OtherTest template)
        {
            Template t = new Template();

            // The array length is fixed from TestList.Count before the loop fills it by index, so
            // the list must not change during the call.
            t.Values = new TemplateValues[template.TestList.Count];
            t.Type = "OtherTest";
            t.Name = template.Name;


            int i = 0;
            foreach (Obiekty.OtherSubTest test in template.TestList)
            {
                // Name, limit and value each become their ToString text, or an empty string when
                // the sub-test has no value for that field.
                t.Values[i] = new TemplateValues()
                {
                    Key = test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Name) != null ? test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Name).ToString() : "",
                    Limit = test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Limit) != null ? test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Limit).ToString() : "",
                    Value = test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Value) != null ? test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Value).ToString() : ""
                };
                i++;
            }

            long id = 0;
            bool success = false;

            _context.AddTemplate(t, out id, out success);

            template.ID = id;
        }

        /// <summary>
        /// Sends the same shape with the existing id marked as set, through AddTemplate;
        /// template.ID is then replaced by the id the call returns.
        /// </summary>
        public void UpdateOtherTestTemplate(Obiekty.OtherTest template)
        {
            Template t = new Template();
            t.Id = template.ID;
            t.IdSpecified = true;
            t.Values = new TemplateValues[template.TestList.Count];
            t.Type = "OtherTest";
            t.Name = template.Name;


            int i = 0;
            foreach (Obiekty.OtherSubTest test in template.TestList)
            {
                t.Values[i] = new TemplateValues()
                {
                    Key = test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Name) != null ? test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Name).ToString() : "",
                    Limit = test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Limit) != null ? test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Limit).ToString() : "",
                    Value = test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Value) != null ? test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Value).ToString() : ""
                };
                i++;
            }

            long id = 0;
            bool success = false;

            _context.AddTemplate(t, out id, out success);

            template.ID = id;
        }

        /// <summary>
        /// PELDELIA templates: one row per sub-test, the template name taken from the first row.
        /// </summary>
        public void CreateOtherTestTemplate2(List<Obiekty.TestClassBoPeldeliaZJEBAL> template)
        {
            // An empty list sends a template with no values and no name, since the name is set
            // only on the first pass. The id returned by AddTemplate is not written back anywhere.
            Template t = new Template();
            t.Values = new TemplateValues[template.Count];
            t.Type = "PELDELIA";

            int i = 0;
            foreach (Obiekty.TestClassBoPeldeliaZJEBAL e in template)
            {
                if (i == 0)
                    t.Name = e.TESTNAME;
                t.Values[i] = new TemplateValues() { Description = e.des, Key = e.name, Limit = e.limit };
                i++;
            }

            long id = 0;
            bool success = false;

            _context.AddTemplate(t, out id, out success);
        }

        /// <summary>
        /// The template id and name come from the first element only; later elements add only their
        /// values.
        /// </summary>
        public void UpdateOtherTestTemplate2(List<Obiekty.TestClassBoPeldeliaZJEBAL> template)
        {
            Template t = new Template();
            t.Values = new TemplateValues[template.Count];
            t.Type = "PELDELIA";

            int i = 0;
            foreach (Obiekty.TestClassBoPeldeliaZJEBAL e in template)
            {
                if (i == 0)
                {
                    t.Id = e.ID;
                    t.IdSpecified = true;
                    t.Name = e.TESTNAME;
                }
                t.Values[i] = new TemplateValues() { Description = e.des, Key = e.name, Limit = e.limit };
                i++;
            }

            long id = 0;
            bool success = false;

            _context.AddTemplate(t, out id, out success);
        }

        /// <summary>
        /// Builds the full template with its id and sub-test values, as for an update, and passes
        /// it to DeleteTemplate.
        /// </summary>
        public void DeleteTemplate(Obiekty.OtherTest template)
        {
            Template t = new Template();
            t.Id = template.ID;
            t.IdSpecified = true;
            t.Values = new TemplateValues[template.TestList.Count];
            t.Type = "OtherTest";
            t.Name = template.Name;


            int i = 0;
            foreach (Obiekty.OtherSubTest test in template.TestList)
            {
                t.Values[i] = new TemplateValues()
                {
                    Key = test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Name) != null ? test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Name).ToString() : "",
                    Limit = test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Limit) != null ? test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Limit).ToString() : "",
                    Value = test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Value) != null ? test.GetValue(Obiekty.OtherSubTest.TreeField.MyST_Value).ToString() : ""
                };
                i++;
            }

            _context.DeleteTemplate(t);
        }

        public void CreateOtherSubTest(Obiekty.OtherTest template, Obiekty.OtherSubTest subTest)
        {
        }

        public void UpdateOtherSubTest(Obiekty.OtherSubTest subTest)
        {
        }

        public void DeleteOtherSubTest(Obiekty.OtherSubTest subTest)
        {
        }

        /// <summary>
        /// Links the node to the template by sending the node's Tree with TemplateId set through
        /// UpdateTreeItem.
        /// </summary>
        public void AssignNodeToTemplate(Obiekty.itemNode node, Obiekty.OtherTest Template)
        {
            Tree tree = BRITELINDbtoBRITELINStructureParser.BRITELINNodeToHostNode(node);
            tree.TemplateId = Template.ID;
            tree.TemplateIdSpecified = true;
            _context.UpdateTreeItem(tree);
        }

        public Obiekty.OtherTest GetNodeTemplate(Obiekty.itemNode node)
        {
            Tree tree = _context.GetNodeById(node.getID, true);
            // TemplateId is nullable: a null id makes the lifted '> 0' comparison false, so the
            // method returns null, as it does for an id of 0 or a missing node.
            if (tree != null && tree.TemplateId > 0)
            {
                Template temp = _context.GetTemplateById(tree.TemplateId.Value, true);
                return BRITELINDbtoBRITELINStructureParser.HostTemplateToBRITELINTemplate(temp);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike GetNodeTemplate, a null service result gives an empty list here; templates that
        /// convert to null are skipped.
        /// </summary>
        public System.Collections.Generic.List<Obiekty.OtherTest> GetAllTemplates()
        {
            Template[] temp = _context.GetAllTemplates();
            if (temp != null)
            {
                List<Obiekty.OtherTest> result = new List<Obiekty.OtherTest>();
                foreach (Template t in temp)
                {
                    Obiekty.OtherTest ot = BRITELINDbtoBRITELINStructureParser.HostTemplateToBRITELINTemplate(t);
                    if (ot != null)
                    {
                        result.Add(ot);
                    }
                }
                return result;
            }
            else
            {
                return new List<Obiekty.OtherTest>();
            }
        }

        public Obiekty.OtherTest GetTestsById(long id)
        {
            Template temp = _context.GetTemplateById(id, true);
            if (temp != null)
            {
                return BRITELINDbtoBRITELINStructureParser.HostTemplateToBRITELINTemplate(temp);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Limits live in a setting type per key, so key 'A' with value '0.8' goes into type
        /// 'Limit_A'; GetLimits reads the same type back.
        /// </summary>
        public void AddLimit(string key, string value)
        {
            GlobalSetting setting = new GlobalSetting();
            setting.ValueType = "Limit_" + key;
            setting.Key = key;
            setting.Value = value;

            _context.AddGlobalSetting(setting);
        }

        /// <summary>
        /// The setting is found by type 'Limit_' plus key and by key alone; nothing happens when
        /// none is found.
        /// </summary>
        public void RemoveLimit(string key, string value)
        {
            GlobalSetting setting = _context.GetGlobalSettingValue("Limit_" + key, key);
            if (setting != null)
            {
                // IdSpecified is set so the id of the fetched setting is sent with the delete
                // request.
                setting.IdSpecified = true;
                _context.DeleteGlobalSetting(setting); 
            }
        }


        /// <summary>
        /// ZenroVel keeps these lists as global settings typed by name, not by PrivaRen's
        /// AdditionalValue number, so the value is looked up by key in each list this class writes
        /// and removed where the value matches.
        /// </summary>
        public void RemoveAdditionalValues(string Key, string Value, int Type)
        {
            foreach (string type in new string[] { "RCDValues", "Circuit_CablesType", "Circuit_Wires_Count", "Circuit_Conductor",
                "Circuit_Characteristic", "Circuit_Nominal_Current", "Socket_Type" })
            {
                // Each list is queried separately by Key, and a setting is removed only when its
                // stored Value also matches, so a key present in several lists can be removed from
                // more than one of them.
                GlobalSetting setting = _context.GetGlobalSettingValue(type, Key);
                if (setting != null && setting.Value == Value)
                {
                    // Marking IdSpecified makes the fetched id part of the delete request.
                    setting.IdSpecified = true;
                    _context.DeleteGlobalSetting(setting);
                }
            }
        }

        /// <summary>
        /// Values of every setting under 'Limit_' plus key, in service order; an empty list when
        /// there are none.
        /// </summary>
        public List<string> GetLimits(string key)
        {
            List<string> result = new List<string>();
            GlobalSetting[] settings = _context.GetGlobalSettingsByType("Limit_" + key);
            if (settings != null)
            {
                foreach (GlobalSetting setting in settings)
                {
                    result.Add(setting.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Sends the name and default flag without an id and stores the id AddNewInspector returns
        /// in inspector.ID.
        /// </summary>
        public void AddNewInspector(Obiekty.Inspector inspector)
        {
            Inspector insp = new Inspector();
            insp.IsDefault = inspector.IsDefault;
            insp.IsDefaultSpecified = true;
            insp.Name = inspector.Name;

            long id = 0;
            bool success = false;
            _context.AddNewInspector(insp,out id,out success);

            inspector.ID = id;
        }

        /// <summary>
        /// A missing default flag from the service reads as false; a null service result gives an
        /// empty list.
        /// </summary>
        public List<Obiekty.Inspector> GetInspectors()
        {
            Inspector[] inspectors = _context.GetAllInspectors();
            List<Obiekty.Inspector> inspectorsList = new List<Obiekty.Inspector>();
            if (inspectors != null)
            {
                foreach (Inspector inspector in inspectors)
                {
                    inspectorsList.Add(new Obiekty.Inspector()
                                      {
                                          IsDefault = (bool) (inspector.IsDefault ?? false),
                                          Name = inspector.Name,
                                          ID = inspector.Id
                                      });
                }
            }
            return inspectorsList;
        }

        /// <summary>
        /// Sends the same request as AddNewInspector, with no id, and replaces inspector.ID with
        /// the id that call returns.
        /// </summary>
        public void UpdateInspector(Obiekty.Inspector inspector)
        {
            Inspector insp = new Inspector();
            insp.IsDefault = inspector.IsDefault;
            insp.IsDefaultSpecified = true;
            insp.Name = inspector.Name;

            long id = 0;
            bool success = false;
            _context.AddNewInspector(insp, out id, out success);

            inspector.ID = id;
        }

        public void RemoveInspector(Obiekty.Inspector inspector)
        {
            _context.RemoveInspector(inspector.ID, true);
        }

        /// <summary>
        /// IsDefault is set to true because this entry is the one the service returned as the
        /// default.
        /// </summary>
        public Obiekty.Inspector GetDefaultInspector()
        {
            Inspector temp = _context.GetDefaultInspector();
            if (temp != null)
            {
                Obiekty.Inspector insp = new Obiekty.Inspector();
                insp.ID = temp.Id;
                insp.Name = temp.Name;
                insp.IsDefault = true;
                return insp;
            }
            else return null;
        }

        public Obiekty.Inspector GetInspectorById(long id)
        {
            Inspector temp = _context.GetInspectorById(id, true);
            if (temp != null)
            {
                Obiekty.Inspector insp = new Obiekty.Inspector();
                insp.ID = temp.Id;
                insp.Name = temp.Name;
                insp.IsDefault = true;
                return insp;
            }
            else return null;
        }
    }
}
