/*
 * Implements IDataSource on top of a remote web service proxy (_context) and an FTP server, so the
 * rest of the model can read and write tree nodes, tests, measured values, photos and files
 * without a local database. Each method converts between model objects and the proxy's types
 * through BRITELINDbtoBRITELINStructureParser and makes one or more service calls. Where needed it
 * binds the returned nodes to this instance with setDataSource. Binary content (photos,
 * attachments, node files) is uploaded to or downloaded from the FTP address in _connection, while
 * the service stores only the file name and links it to a node or test. Customer-scoped queries
 * use CurrentCustomerId. OpenTransaction must come before CloseTransaction or RollBack, because
 * those reuse the name it stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Data.SQLite;
using Model.Obiekty.TestsStructure;
using Model.Pomocnicze;

namespace Model.DostawcyDanych.EXTERNAL
{
    /// <summary>
    /// In the proxy calls below, the boolean after an id, date or number is that argument's
    /// Specified flag. True marks the optional value as present and false leaves it out, as the
    /// date-range overload without a tester model does.
    /// </summary>
    public class ExternalDataSource : IDataSource
    {
        /// <summary>
        /// Service proxy used by every data call; clone builds a new one for the copy and Dispose
        /// releases this one.
        /// </summary>
        private ZenroVel.BRITELINService _context = null;
        /// <summary>
        /// Holds the service address and the FTP address and credentials; every FTP helper reads
        /// them again on each upload, listing or download.
        /// </summary>
        private BRITELINConnectionInfo _connection = null;
        public static event EventHandler Disconnected;
        /// <summary>
        /// Customer tree id that scopes getCustomer, getAllNodes, addNewItemNode, getAllTests and
        /// most search queries; an instance made by clone keeps the default 0 until ChangeCustomer
        /// is called.
        /// </summary>
        private long CurrentCustomerId;

        /// <summary>
        /// Used only by clone, whose object initializer then fills _connection and _context.
        /// </summary>
        private ExternalDataSource()
        {
        }

        /// <summary>
        /// Name of the transaction opened by the latest OpenTransaction. CloseTransaction and
        /// RollBack send it back, so only one open transaction per instance is tracked and a second
        /// OpenTransaction replaces the name.
        /// </summary>
        private string TransactionName;

        /// <summary>
        /// Takes the ready-made proxy and connection info from the settings object instead of
        /// building its own, so the caller decides how they are configured.
        /// </summary>
        public ExternalDataSource(ExternalSettinigs Settings, long CustoemrId)
        {
            _context = Settings.Context;
            CurrentCustomerId = CustoemrId;
            _connection = Settings.ConnectionInfo;
        }

        #region Common Methods

        #region Database
        /// <summary>
        /// Only changes the scope of later calls; nodes already loaded keep the data they had.
        /// </summary>
        public void ChangeCustomer(long Id)
        {
            CurrentCustomerId = Id;
        }

        /// <summary>
        /// The copy shares the connection info but gets its own proxy, built from the connection's
        /// service address with default credentials, so disposing one instance leaves the other's
        /// proxy alone. The customer id and transaction name are not copied.
        /// </summary>
        public IDataSource clone()
        {
            return new ExternalDataSource() { _connection = this._connection, _context = new ZenroVel.BRITELINService(){Url = this._connection.ZenroVelAddress,Credentials = BRITELINCredential.DefaultCredential()} };
        }

        /// <summary>
        /// Nothing to open, because every operation is a separate call over the proxy.
        /// </summary>
        public void Open()
        {
        }

        /// <summary>
        /// Nothing to close here; the proxy is released in Dispose instead.
        /// </summary>
        public void Close()
        {
        }

        public void Dispose()
        {
            // Releases the proxy that the constructor received or that clone created.
            _context.Dispose();
        }

        public void OpenTransaction()
        {
            // The service identifies transactions by name, so a random seven-character name is
            // made here and kept for the matching close or rollback.
            TransactionName = StringOperations.RandomString(7);
            _context.OpenTransaction(TransactionName);
        }

        public void CloseTransaction()
        {
            // Sends the name stored by OpenTransaction; before any OpenTransaction that field is
            // still null.
            _context.CloseTransaction(TransactionName);
        }

        public void RollBack()
        {
            // Follows the same name rule as CloseTransaction.
            _context.RollbackTransaction(TransactionName);
        }

        public void prepareStructure()
        {
        }

        public System.Data.ConnectionState ConnState
        {
            // Always reports Open, since no local connection exists whose state could change.
            get { return System.Data.ConnectionState.Open; }
        }

        public ProgramData.DataProviderType ProviderType
        {
            get { return ProgramData.DataProviderType.External; }
        }

        #endregion

        #region Node

        /// <summary>
        /// Returns null when the service finds no node for the id. Otherwise the converted node is
        /// bound to this source, so calls made later through the node reach this instance.
        /// </summary>
        public Model.Obiekty.itemNode getNodeById(long Tree_ID)
        {
            ZenroVel.Tree _tmp = _context.GetNodeById(Tree_ID, true);
            if (_tmp != null)
            {
                Obiekty.itemNode _final = BRITELINDbtoBRITELINStructureParser.HostNodeToBriteLinNode(_tmp);
                // Binding happens here and not in the converter, so every method that returns
                // nodes to callers repeats this step.
                _final.setDataSource(this);
                return _final;
            }
            return null;
        }

        public Model.Obiekty.itemNode getCustomer()
        {
            // The customer is itself a tree node, loaded by the stored customer id.
            return getNodeById(CurrentCustomerId);
        }

        /// <summary>
        /// The result is the customer name, then " | " and the short name when that is not empty.
        /// For example, name "North Plant" with short name "NP" gives "North Plant | NP", and an
        /// empty name with short name "NP" gives " | NP".
        /// </summary>
        public string getCustomerInfo()
        {
            Obiekty.itemNode _customer = getCustomer();
            StringBuilder _final = new StringBuilder();
            if (!string.IsNullOrEmpty(_customer.Name))
                _final.Append(_customer.Name);
            if (!string.IsNullOrEmpty(_customer.getValue(Obiekty.itemNode.TREEFILED.TRE_ShortName).ToString()))
                _final.Append(" | " + _customer.getValue(Obiekty.itemNode.TREEFILED.TRE_ShortName));
            return _final.ToString();
        }

        public void updateItemNode(Obiekty.itemNode item)
        {
            // Converts the whole node and sends it as one update.
            ZenroVel.Tree _node = BRITELINDbtoBRITELINStructureParser.BRITELINNodeToHostNode(item);
            _context.UpdateTreeItem(_node);
        }

        public void addNewItemNode(Obiekty.itemNode item)
        {
            // For a device whose tests offset is zero or less, TRE_Value14 is set to 12 before
            // conversion, so the stored copy carries that value.
            if (item.type == Obiekty.itemNode.NodeType.Device && item.GetTestsOffset() <= 0)
            {
                item.updateValue(Obiekty.itemNode.TREEFILED.TRE_Value14,12,true);
            }

            // The add date is stamped locally with the current time before the node is converted.
            item.updateValue(Obiekty.itemNode.TREEFILED.TRE_ADD_Date, DateTime.Now,true);
            
            ZenroVel.Tree _tmp = BRITELINDbtoBRITELINStructureParser.BRITELINNodeToHostNode(item);
            // With IdSpecified false the local id stays out of the request, so the service assigns
            // a new one.
            _tmp.IdSpecified=false;
            // The node is tied to the current customer both in the converted object and in the
            // call arguments.
            _tmp.TreeCustomerId = CurrentCustomerId;
            _tmp.TreeCustomerIdSpecified = true;
            
            long _new_id = -1;
            bool _problem = true;
            _context.AddTreeItem(_tmp, CurrentCustomerId,true,out _new_id,out _problem);
            // The id assigned by the service is written back into the local node, replacing any
            // earlier id.
            item.updateValue(Obiekty.itemNode.TREEFILED.TREk_1_ID, _new_id,true);
            
            // The default short name needs the new id, so it can only be built after the add and
            // takes a second update. For example, a Device given id 57 gets the short name
            // "Device57".
            if (item != null && string.IsNullOrEmpty(item.ShortName))
            {
                item.updateValue(Obiekty.itemNode.TREEFILED.TRE_ShortName, item.type.ToString() + _new_id.ToString(),true);
                _tmp = BRITELINDbtoBRITELINStructureParser.BRITELINNodeToHostNode(item);
                _context.UpdateTreeItem(_tmp);
            }
        }

        public void deleteItemNode(Obiekty.itemNode item)
        {
            // Deletion sends the whole converted node, not just its id.
            ZenroVel.Tree _tmp = BRITELINDbtoBRITELINStructureParser.BRITELINNodeToHostNode(item);
            _context.DeleteTreeItem(_tmp);
        }

        public void changeItemNodeState(Obiekty.itemNode item, Obiekty.itemNode.State newState)
        {
            ZenroVel.Tree _tmp = BRITELINDbtoBRITELINStructureParser.BRITELINNodeToHostNode(item);
            // Only the state changes in the converted copy; StateSpecified makes the proxy send
            // it.
            _tmp.State = (long)newState;
            _tmp.StateSpecified = true;

            _context.UpdateTreeItem(_tmp);
        }

        /// <summary>
        /// The list starts with the customer node, followed by every node the service returns for
        /// that customer, each bound to this source. When the customer node cannot be loaded, the
        /// method returns null rather than an empty list.
        /// </summary>
        public List<Obiekty.itemNode> getAllNodes()
        {
            ZenroVel.Tree[] _all = _context.GetAllNodes(CurrentCustomerId, true);
            List<Obiekty.itemNode> _items = new List<Model.Obiekty.itemNode>();
            Obiekty.itemNode _customer = getCustomer();
            if (_customer != null)
            {
                _items.Add(_customer);
                foreach (ZenroVel.Tree t in _all)
                {
                    Obiekty.itemNode _item = BRITELINDbtoBRITELINStructureParser.HostNodeToBriteLinNode(t);
                    _item.setDataSource(this);
                    _items.Add(_item);
                }
                return _items;
            }
            return null;
        }

        public List<Obiekty.itemNode> getChildNodes(Obiekty.itemNode parent)
        {
            // Returns the children reported by the service, converted and bound to this source; an
            // empty array from the service gives an empty list.
            ZenroVel.Tree[] _tmp = _context.GetAllChildNodes(parent.getID, true);
            List<Obiekty.itemNode> _final = new List<Model.Obiekty.itemNode>();
            foreach (ZenroVel.Tree t in _tmp)
            {
                Obiekty.itemNode _item = BRITELINDbtoBRITELINStructureParser.HostNodeToBriteLinNode(t);
                _item.setDataSource(this);
                _final.Add(_item);
            }
            return _final;
        }

        public List<Obiekty.itemNode> getChildNodes(Model.Obiekty.itemNode parent,Model.Obiekty.itemNode.NodeType type)
        {
            // Same as the other overload, but the node type is sent as its integer value so the
            // service filters by type.
            ZenroVel.Tree[] _tmp = _context.GetAllChildNodesByType(parent.getID, true, (int)type, true);
            List<Obiekty.itemNode> _final = new List<Model.Obiekty.itemNode>();
            foreach (ZenroVel.Tree t in _tmp)
            {
                Obiekty.itemNode _item = BRITELINDbtoBRITELINStructureParser.HostNodeToBriteLinNode(t);
                _item.setDataSource(this);
                _final.Add(_item);
            }
            return _final;
        }

        public void SaveCustomerSettings(Obiekty.itemNode customer, ProgramData.SettingKeys key, string value)
        {
            // The setting is stored under the enum member's name, so renaming a SettingKeys member
            // changes which stored value is read.
            _context.SaveCustomerSettings(customer.getID, true, key.ToString(), value);
        }

        public string LoadCustomerSettings(Obiekty.itemNode customer, ProgramData.SettingKeys key)
        {
            // A missing setting gives an empty string rather than null.
            ZenroVel.Settings _tmp = _context.LoadCustomerSettings( customer.getID, true, key.ToString());
            if (_tmp != null)
            {
                return _tmp.Value;
            }
            return string.Empty;
        }

        public string DBinfo()
        {
            return "";
        }

        public string GenerateNodePath(Model.Obiekty.itemNode node)
        {
            // The path text is built by the service, not locally.
            return _context.GetNodePath(node.getID, true);
        }

        #endregion        
            
            #region Photos
            private List<string> GetListOFFtpFiles()
            {
                string _uri = string.Empty;
                if (!_connection.FtpAddress.StartsWith("ftp://"))
                {
                    _uri = "ftp://" + _connection.FtpAddress;
                }
                else
                {
                    _uri = _connection.FtpAddress;
                }
                List<string> _files_list = new List<string>();
                System.Net.FtpWebRequest _request = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(_uri);
                // ListDirectory answers with one name per line. Each line becomes one entry, and
                // the upload methods check new names against this list to avoid clashes.
                _request.Method = System.Net.WebRequestMethods.Ftp.ListDirectory;
                _request.Credentials = new System.Net.NetworkCredential(this._connection.FtpUserName, this._connection.FtpUserPassword);
                System.Net.FtpWebResponse response = (System.Net.FtpWebResponse)_request.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream());
                string _newLine = reader.ReadLine();
                while (_newLine != null)
                {
                    _files_list.Add(_newLine);
                    _newLine = reader.ReadLine();
                }
                return _files_list;
            }

            private string FtpConnection
            {
                get
                {
                    // Applies the same scheme rule as GetListOFFtpFiles and also ensures a
                    // trailing slash, so a relative path can be appended directly, as GetBlobData
                    // and GetImageForNode do.
                    string _uri = string.Empty;

                    if (!_connection.FtpAddress.StartsWith("ftp://"))
                    {
                        _uri = "ftp://" + _connection.FtpAddress;
                    }
                    else
                    {
                        _uri = _connection.FtpAddress;
                    }
                    if (!_uri.EndsWith("/"))
                    {
                        _uri += "/";
                    }
                    return _uri;
                }
            }

            /// <summary>
            /// Uploads the file, registers its final name on the node with the service, and returns
            /// the photo id the service reports.
            /// </summary>
            public long AddPhoto(Obiekty.itemNode node, string PhotoPath)
            {
                List<string> _files_list = GetListOFFtpFiles();

                string _file_name = Path.GetFileName(PhotoPath);
                // A clashing name gets four random characters and an underscore in front of the
                // original file name, retried until the listing taken above has no such name. For
                // example, "pump.jpg" becomes four random characters followed by "_pump.jpg".
                while(_files_list.Contains(_file_name))
                {
                    _file_name = StringOperations.RandomString(4) + "_" + Path.GetFileName(PhotoPath);
                }

                System.Net.WebClient _client = new System.Net.WebClient();
                _client.Credentials = new System.Net.NetworkCredential(this._connection.FtpUserName, this._connection.FtpUserPassword);
                // STOR uploads the whole file after reading it into memory.
                byte[] response = _client.UploadData(FtpConnection + "/" + _file_name, "STOR", File.ReadAllBytes(PhotoPath));

                long _new_id = -1;
                bool _problem = false;
                _context.AddPhotoToTreeNode(_file_name, node.getID, true, out _new_id, out _problem);

                return _new_id;
            }

            public void DeletePhoto(Obiekty.itemNode node, long PhotoId)
            {
                // The photo is identified to the service by the node id and the photo id together.
                _context.DeleteNodePhoto(node.getID, true, PhotoId, true);
            }

            public void SetPhotoAsDefault(Obiekty.itemNode node, long PhotoId)
            {
                _context.SetFileAsDefault(PhotoId, true);
            }
            
            public System.Drawing.Image GetImageForNode(Obiekty.itemNode node,long PhotoId)
            {
                // The service gives the photo's path relative to the FTP root, or null. On null,
                // the method returns null without contacting the FTP server.
                string _path = _context.GetImageForNode(node.getID, true, PhotoId, true);
                if (_path != null)
                {

                    System.Net.FtpWebRequest _request = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(FtpConnection + _path);
                    _request.Method = System.Net.WebRequestMethods.Ftp.DownloadFile;
                    _request.Credentials = new System.Net.NetworkCredential(this._connection.FtpUserName, this._connection.FtpUserPassword);

                    System.Net.WebResponse resp = _request.GetResponse();

                    MemoryStream response = new MemoryStream();
                    Stream reader = resp.GetResponseStream ();
                    
                    // Copies the download in 64-byte chunks into a memory stream.
                    byte[] buffer = new byte[64];
                    int count;
                    while ((count = reader.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        response.Write(buffer, 0, count);
                    }
                    // Rewinds the memory stream, because writing left its position at the end and
                    // Image.FromStream reads from the current position.
                    response.Position = 0;
                    System.Drawing.Image _foto = System.Drawing.Image.FromStream(response);
                    response.Close();
                    response.Dispose();
                    return _foto;
                }
                return null;
            }

            /// <summary>
            /// Downloads once per photo id and keys each image by that id. A null array from the
            /// service gives an empty dictionary, and Dictionary.Add throws if the service lists an
            /// id twice.
            /// </summary>
            public Dictionary<long, System.Drawing.Image> GetAllImagesForNode(Obiekty.itemNode node)
            {
                Dictionary<long, System.Drawing.Image> _slider_data = new Dictionary<long, System.Drawing.Image>();
                long[] _tmp = _context.GetAllNodePhotos(node.getID, true);
                if (_tmp != null)
                {
                    foreach (long l in _tmp)
                    {
                        _slider_data.Add(l, GetImageForNode(node, l));
                    }
                }
                return _slider_data;
            }

            /// <summary>
            /// id receives whatever the service reports. Only a positive id leads to a download;
            /// otherwise the method returns null.
            /// </summary>
            public System.Drawing.Image GetDefaultPhotoForNode(Obiekty.itemNode node, out long id)
            {
                long _lid = -1;
                bool _problem = true;
                _context.GetDefaultNodePhoto(node.getID, true, out _lid, out _problem);
                id = _lid;
                if (_lid > 0)
                {
                    return this.GetImageForNode(node, _lid);
                }
                return null;
            }

            #endregion

            #region XML
            /// <summary>
            /// This source does no XML import: both XML methods report false.
            /// </summary>
            public bool importStructure(string xmlPath, Settings.TesterModel tester)
            {
                return false;
            }

            public bool tryGetNode(Obiekty.itemNode nodeFromXml)
            {
                return false;
            }
            #endregion

        #endregion
        #region BRITELIN MOST

        #region Save Points
        /// <summary>
        /// A named save point maps to a service transaction of that name.
        /// </summary>
        public void CreateSavePoint(string pointName)
        {
            _context.OpenTransaction(pointName);
        }

        /// <summary>
        /// Only makes a random five-character name; nothing is sent to the service.
        /// </summary>
        public string CreateSavePoint()
        {
            string str = StringOperations.RandomString(5);
            return str;
        }
        /// <summary>
        /// No service call is made, so releasing or rolling back a save point has no effect for
        /// this source.
        /// </summary>
        public void ReleaseSavePoint(string pointName)
        { }
        public void RollBackToSavePoint(string pointName)
        { }

        #endregion

        #region Test

        /// <summary>
        /// Tests the converter maps to null are left out, here and in the other methods that build
        /// test lists.
        /// </summary>
        public List<Obiekty.Test> getAllTests()
        {
                ZenroVel.Test[] _tests = _context.GetAllTestsForCustomer(CurrentCustomerId, true);
                List<Obiekty.Test> _britelin_tests = new List<Model.Obiekty.Test>();
                foreach (ZenroVel.Test t in _tests)
                {
                    Obiekty.Test _tmp = BRITELINDbtoBRITELINStructureParser.ZenroVelToBritelinTest(t);
                    if (_tmp != null)
                    {
                        _britelin_tests.Add(_tmp);
                    }
                }
                return _britelin_tests;
        }

        public List<Obiekty.Test> getTestForNode(Obiekty.itemNode node)
        {
            // Returns all tests of one node in the order the service gives them.
            ZenroVel.Test[] _tests = _context.GetAllTestsForNode(node.getID, true);

            List<Obiekty.Test> _britelin_tests = new List<Model.Obiekty.Test>();
            foreach(ZenroVel.Test t in _tests)
            {
                Obiekty.Test _tmp = BRITELINDbtoBRITELINStructureParser.ZenroVelToBritelinTest(t);
                if (_tmp != null)
                {
                    _britelin_tests.Add(_tmp);
                }
            }
            return _britelin_tests;
        }

        /// <summary>
        /// The tester model is sent as its integer value with its Specified flag set, so the
        /// service filters by model as well as by the from-to range.
        /// </summary>
        public List<Obiekty.Test> getTestForNode(Obiekty.itemNode node, DateTime from, DateTime to, Settings.TesterModel model)
        {
            ZenroVel.Test[] _tmp = _context.GetAllTestsForNodeByDate(node.getID, true, from, true, to, true, (int)model, true);
            List<Obiekty.Test> _britelin_tests = new List<Model.Obiekty.Test>();
            foreach (ZenroVel.Test t in _tmp)
            {
                Obiekty.Test _tmp2 = BRITELINDbtoBRITELINStructureParser.ZenroVelToBritelinTest(t);
                if (_tmp2 != null)
                {
                    _britelin_tests.Add(_tmp2);
                }
            }
            return _britelin_tests;
        }

        /// <summary>
        /// The same date range without a tester model: the model is sent as unspecified.
        /// </summary>
        public List<Obiekty.Test> getTestForNode(Obiekty.itemNode node, DateTime from, DateTime to)
        {
            ZenroVel.Test[] _tmp = _context.GetAllTestsForNodeByDate(node.getID, true, from, true, to, true, 0, false);
            List<Obiekty.Test> _britelin_tests = new List<Model.Obiekty.Test>();
            foreach (ZenroVel.Test t in _tmp)
            {
                Obiekty.Test _tmp2 = BRITELINDbtoBRITELINStructureParser.ZenroVelToBritelinTest(t);
                if (_tmp2 != null)
                {
                    _britelin_tests.Add(_tmp2);
                }
            }
            return _britelin_tests;
        }

        public Obiekty.Test getLastTestForNode(Obiekty.itemNode node)
        {
            // The service decides which test counts as the last one.
            ZenroVel.Test _lastTest = _context.GetLastTestForNode(node.getID, true);
            return BRITELINDbtoBRITELINStructureParser.ZenroVelToBritelinTest(_lastTest);
        }

        public void updateTest(Obiekty.Test test)
        {
            // Updates the whole test through its converted host object.
            ZenroVel.Test t = BRITELINDbtoBRITELINStructureParser.BRITELINTestToHostTest(test);
            _context.UpdateTest(t);
        }

        public void updateValue(Obiekty.TestPrototype test)
        {
            // BLOB values are stored as attachments under the parent test (TESTID). Every other
            // type is an electrical sub test, updated by its own ID with only the converted
            // results sent.
            if (test.TestType != Settings.TestType.BLOB)
            {
                ZenroVel.ElectricalTest _tmp = BRITELINDbtoBRITELINStructureParser.BritelinTestPrototypeToHostTest(test);
                _context.UpdateSubTest(test.ID, true, _tmp.ElectricalResults);
            }
            else
            {
                ZenroVel.Attachment val = BRITELINDbtoBRITELINStructureParser.BritelinValueBinaryToAttachment(test as Obiekty.ValueBinary);
                // If the attachment conversion gives null, nothing is sent.
                if (val != null)
                    _context.UpdateAttachment(test.TESTID, true, val);
            }
        }

        public Obiekty.Test getTestForValue(Obiekty.TestPrototype test)
        {
            // The value's type chooses the lookup for its parent test: attachments by attachment
            // id, every other type by electrical test id. Either branch returns null when the
            // service finds no parent.
            Settings.TestType type = test.TestType;

            switch (type)
            {
                case Settings.TestType.BLOB:
                {
                    ZenroVel.Test _test = _context.GetTestForAttachment(test.ID, true);
                    if (_test != null)
                    {
                        return BRITELINDbtoBRITELINStructureParser.ZenroVelToBritelinTest(_test);
                    }
                    return null;
                }
                default:
                {
                    ZenroVel.Test _test = _context.GetTestForElectricaltest(test.ID, true);
                    if (_test != null)
                    {
                        return BRITELINDbtoBRITELINStructureParser.ZenroVelToBritelinTest(_test);
                    }
                    return null;
                }
            }
        }

        public void prepareValueBinary()
        {
        }

        /// <summary>
        /// Takes one of three paths depending on the filters. When the only filters are Expired
        /// and/or Upcoming, it narrows the customer's full node list. For any other set of filters
        /// except contact persons alone, it gathers nodes from one or more service queries per
        /// filter and then narrows them. Contact persons alone returns every node, and with no
        /// filters the method returns null.
        /// </summary>
        public List<Model.Obiekty.itemNode> search(Model.Pomocnicze.SearchSettings settings)
        {
            // Special case
            if ((settings.ContainsFilter(SearchSettings.searchOption.Expired) && settings.ContainsFilter(SearchSettings.searchOption.Upcoming)
                 && settings.filtersCount == 2) ||
                (settings.ContainsFilter(SearchSettings.searchOption.Expired)
                 && settings.filtersCount == 1) ||
                (settings.ContainsFilter(SearchSettings.searchOption.Upcoming)
                 && settings.filtersCount == 1))
            {
                // Walks backwards so that RemoveAt does not shift the indexes still to be visited.
                List<Obiekty.itemNode> _tmp = getAllNodes();
                object val = null;
                for (int x = _tmp.Count - 1; x >= 0; x--)
                {
                    Obiekty.itemNode _item = _tmp[x];
                    // If the Upcoming check removes a node, this flag keeps the Expired check from
                    // calling RemoveAt again at the same index, which would drop a different node.
                    bool removed = false;
                    val = settings.getValue(SearchSettings.searchOption.Upcoming);
                    if (val != null)
                    {
                        // The due date is the last test date plus the node's tests offset in
                        // months.
                        DateTime _itemDate = this.getLastTestDate(_item);
                        int testsOffset = _item.GetTestsOffset();
                        _itemDate = _itemDate.AddMonths(testsOffset);
                        int offsetDays = 0;
                        if (val != null)
                            offsetDays = int.Parse(val.ToString());
                        // Upcoming keeps a node whose due date falls within the last offsetDays
                        // days, up to and including today. For example, with 30 days a due date 10
                        // days ago stays, while one 40 days ago or tomorrow is removed.
                        if (_itemDate.Date >= DateTime.Now.Subtract(new TimeSpan(offsetDays, 0, 0, 0)).Date &&
                            _itemDate.Date <= DateTime.Now.Date)
                        {
                            removed = false;
                        }
                        else
                        {
                            if (!removed)
                            {
                                _tmp.RemoveAt(x);
                                removed = true;
                            }
                        }
                    }
                    val = settings.getValue(SearchSettings.searchOption.Expired);
                    if (val != null)
                    {
                        DateTime _itemDate = this.getLastTestDate(_item);
                        int testsOffset = _item.GetTestsOffset();
                        _itemDate = _itemDate.AddMonths(testsOffset);
                        // Expired keeps a node whose due date is today or earlier, so a due date
                        // tomorrow removes it.
                        if (DateTime.Now.Date >= _itemDate.Date)
                        {
                            removed = false;
                        }
                        else
                        {
                            if (!removed)
                            {
                                _tmp.RemoveAt(x);
                                removed = true;
                            }
                        }
                    }
                }
                return _tmp;
            }
            // Reached when at least one filter is set and the filters are not contact persons
            // alone. When contact persons is combined with other filters, it adds nothing to the
            // gathering below.
            if ((settings.filtersCount > 0 && !settings.ContainsFilter(SearchSettings.searchOption.byContactPersons)) ||
                (settings.ContainsFilter(SearchSettings.searchOption.byContactPersons) && settings.filtersCount > 1))
            {
                List<Obiekty.itemNode> _lista = new List<Model.Obiekty.itemNode>();
                object val = null;
                
                // Date filters are read as a DateTime array whose first element is from and second
                // is to, or null when the filter is not set.
                val = settings.getDateValues(SearchSettings.searchOption.byTestDate);
                
                if (val != null)
                {
                    List<Model.ZenroVel.Test> _tests = new List<Model.ZenroVel.Test>();
                    // One test query per Evaluate value covers tests of every evaluation. The node
                    // of each found test is loaded separately, so a node can appear once per test
                    // until the final de-duplication.
                    foreach (Model.DostawcyDanych.Settings.Evaluate ev in Enum.GetValues(typeof(Model.DostawcyDanych.Settings.Evaluate)))
                    {
                        Model.ZenroVel.Test[] _eval = _context.SearchForTests(((DateTime[])val)[0], true, ((DateTime[])val)[1], true, (int)ev, true);
                        if (_eval != null && _eval.Length > 0)
                        {
                            _tests.AddRange(_eval);
                        }
                    }
                    foreach (Model.ZenroVel.Test t in _tests)
                    {
                        Model.ZenroVel.Tree _node = _context.GetNodeById(t.TreeId, true);
                        if (_node != null)
                        {
                            _lista.Add(BRITELINDbtoBRITELINStructureParser.HostNodeToBriteLinNode(_node));
                        }
                    }
                }
                val = settings.getDateValues(SearchSettings.searchOption.byAddDate);
                if (val != null)
                {
                    // Adds the current customer's nodes created within the date range.
                    ZenroVel.Tree[] _nodes = _context.GetNodesByDate(((DateTime[])val)[0], true, ((DateTime[])val)[1], true, CurrentCustomerId, true);
                    if (_nodes != null)
                    {
                        foreach (ZenroVel.Tree n in _nodes)
                        {
                            if (n != null)
                            {
                                _lista.Add(BRITELINDbtoBRITELINStructureParser.HostNodeToBriteLinNode(n));
                            }
                        }
                    }
                }

                val = settings.getTextValue(SearchSettings.searchOption.byID);
                if (val != null)
                {
                    // The byID text is matched against short names.
                    ZenroVel.Tree[] _nodes = _context.GetNodeByShortName(CurrentCustomerId, true, val.ToString());
                    if (_nodes != null)
                    {
                        foreach (ZenroVel.Tree n in _nodes)
                        {
                            if (n != null)
                            {
                                _lista.Add(BRITELINDbtoBRITELINStructureParser.HostNodeToBriteLinNode(n));
                            }
                        }
                    }
                }
                val = settings.getTextValue(SearchSettings.searchOption.byType);
                // The byType text is parsed as the integer of a NodeType. Nodes gathered so far
                // that match it are appended to _lista again, and the final pass drops the
                // repeats.
                if (val != null && _lista != null && _lista.Count > 0)
                {
                    List<Obiekty.itemNode> _filteredData = new List<Model.Obiekty.itemNode>();
                    foreach (Obiekty.itemNode n in _lista)
                    {
                        if (n.type != (Obiekty.itemNode.NodeType)int.Parse(val.ToString())) continue;
                        _filteredData.Add(n);
                    }
                    _lista.AddRange(_filteredData.ToArray());
                }
                val = settings.getTextValue(SearchSettings.searchOption.byName);
                if (val != null)
                {
                    ZenroVel.Tree[] _nodes = _context.GetNodeBytName(CurrentCustomerId, true, val.ToString());
                    if (_nodes != null)
                    {
                        foreach (ZenroVel.Tree n in _nodes)
                        {
                            if (n != null)
                            {
                                _lista.Add(BRITELINDbtoBRITELINStructureParser.HostNodeToBriteLinNode(n));
                            }
                        }
                    }

                }
                val = settings.getTextValue(SearchSettings.searchOption.bySn);
                if (val != null)
                {
                    // Serial number search and phrase search both call GetNodesByPhrase once per
                    // NodeType value with the same text.
                    foreach (Obiekty.itemNode.NodeType tp in Enum.GetValues(typeof(Obiekty.itemNode.NodeType)))
                    {
                        ZenroVel.Tree[] _nodes = _context.GetNodesByPhrase((int)tp, true, CurrentCustomerId, true, val.ToString());
                        if (_nodes != null)
                        {
                            foreach (ZenroVel.Tree n in _nodes)
                            {
                                if (n != null)
                                {
                                    _lista.Add(BRITELINDbtoBRITELINStructureParser.HostNodeToBriteLinNode(n));
                                }
                            }
                        }
                    }
                }
                val = settings.getTextValue(SearchSettings.searchOption.byPhrase);
                if (val != null)
                {
                    foreach (Obiekty.itemNode.NodeType tp in Enum.GetValues(typeof(Obiekty.itemNode.NodeType)))
                    {
                        ZenroVel.Tree[] _nodes = _context.GetNodesByPhrase((int)tp, true, CurrentCustomerId, true, val.ToString());
                        if (_nodes != null)
                        {
                            foreach (ZenroVel.Tree n in _nodes)
                            {
                                if (n != null)
                                {
                                    _lista.Add(BRITELINDbtoBRITELINStructureParser.HostNodeToBriteLinNode(n));
                                }
                            }
                        }
                    }
                   
                }
                // The state filter yields a List<int>, and each state is queried separately.
                val = settings.getStateValues();
                if (val != null)
                {
                    foreach (int state in val as List<int>)
                    {
                        ZenroVel.Tree[] _nodes = _context.GetNodeByState(CurrentCustomerId, true, state, true);
                        if (_nodes != null)
                        {
                            foreach (ZenroVel.Tree n in _nodes)
                            {
                                if (n != null)
                                {
                                    _lista.Add(BRITELINDbtoBRITELINStructureParser.HostNodeToBriteLinNode(n));
                                }
                            }
                        }
                    }
                }
                // On this path the Expired value is read as a from-to DateTime array for a test
                // search. On the first path only its presence matters.
                val = settings.getValue(SearchSettings.searchOption.Expired);
                if (val != null)
                {
                    List<Model.ZenroVel.Test> _expiredTests = new List<Model.ZenroVel.Test>();
                    foreach (Model.DostawcyDanych.Settings.Evaluate ev in Enum.GetValues(typeof(Model.DostawcyDanych.Settings.Evaluate)))
                    {
                        Model.ZenroVel.Test[] _eval = _context.SearchForTests(((DateTime[])val)[0], true, ((DateTime[])val)[1], true, (int)ev, true);
                        if (_eval != null && _eval.Length > 0)
                        {
                            _expiredTests.AddRange(_eval);
                        }
                    }
                    foreach (Model.ZenroVel.Test t in _expiredTests)
                    {
                        Model.ZenroVel.Tree _node = _context.GetNodeById(t.TreeId, true);
                        if (_node != null)
                        {
                            _lista.Add(BRITELINDbtoBRITELINStructureParser.HostNodeToBriteLinNode(_node));
                        }
                    }
                }
                // The final pass drops repeated ids and keeps the first occurrence. Each kept node
                // is bound to this source and has its LastTest filled in.
                List<long> _ids = new List<long>();
                List<Obiekty.itemNode> _items = new List<Model.Obiekty.itemNode>();
                for (int x = 0; x < _lista.Count; x++)
                {
                    Obiekty.itemNode p = _lista[x];
                    if (_ids.Contains(p.getID))
                    {
                        continue;
                    }
                    _ids.Add(p.getID);
                    // When this flag is true, the node is added to the result. With neither
                    // Upcoming nor Expired set it stays true, so every distinct gathered node is
                    // returned; when both are set, the Expired check decides.
                    bool remove = true;
                    
                    p.LastTest = getLastTestDate(p);
                    p.setDataSource(this);
                    
                    val = settings.getValue(SearchSettings.searchOption.Upcoming);
                    if (val != null)
                    {
                        DateTime _itemDate = this.getLastTestDate(p);
                        int testsOffset = p.GetTestsOffset();
                        _itemDate = _itemDate.AddMonths(testsOffset);
                        int offsetDays = 0;
                        if (val != null)
                            offsetDays = int.Parse(val.ToString());
                        if (_itemDate.Date >= DateTime.Now.Subtract(new TimeSpan(offsetDays, 0, 0, 0)).Date &&
                            _itemDate.Date <= DateTime.Now.Date)
                        {
                            remove = true;
                        }
                        else
                            remove = false;
                    }
                    val = settings.getValue(SearchSettings.searchOption.Expired);
                    if (val != null)
                    {
                        DateTime _itemDate = this.getLastTestDate(p);
                        int testsOffset = p.GetTestsOffset();
                        _itemDate = _itemDate.AddMonths(testsOffset);
                        if (DateTime.Now.Date >= _itemDate.Date)
                        {
                            remove = true;
                        }
                        else
                            remove = false;
                    }
                    if (remove)
                        _items.Add(p);

                }

                _ids.Clear();
                _ids = null;
                return _items;
            }

            // Contact persons alone is not filtered here; the whole node list is returned.
            if (settings.ContainsFilter(SearchSettings.searchOption.byContactPersons))
            {
                return getAllNodes();
            }

            return null;
        }

        /// <summary>
        /// A node with no test gets DateTime.MaxValue as its last test date.
        /// </summary>
        public DateTime getLastTestDate(Obiekty.itemNode node)
        {
            Obiekty.Test _tmp =getLastTestForNode(node);
            return _tmp != null ? _tmp.Date : DateTime.MaxValue;
        }

        /// <summary>
        /// The id assigned by the service is written back into the test.
        /// </summary>
        public void addTest(Obiekty.Test test)
        {
            ZenroVel.Test  _test= BRITELINDbtoBRITELINStructureParser.BRITELINTestToHostTest(test);
            long _newId = -1;
            bool _problem = false;
            _context.AddTest(_test,out _newId,out _problem);
            test.setID(_newId);
        }

        /// <summary>
        /// Fetches the node's tests and deletes them one call per test.
        /// </summary>
        public void deleteTest(long itemNodeID)
        {
            ZenroVel.Test[] _tests = _context.GetAllTestsForNode(itemNodeID, true);
            foreach (ZenroVel.Test t in _tests)
            {
                this.deleteTestT(t.Id);
            }
        }

        public void clearMailerFlag(Obiekty.itemNode node)
        {
        }

        public void deleteTestT(long TESk_1_ID)
        {
            _context.DeleteTest(TESk_1_ID, true);
        }

        public void deleteTestValues(Obiekty.TestPrototype test)
        {
            _context.DeleteElectricalTest(test.ID, true);
        }

        public DateTime getTestDate(Obiekty.TestPrototype test)
        {
            Obiekty.Test _test = getTestForValue(test);
            if (_test != null)
            {
                return _test.Date;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Finds the test that owns the electrical value and returns its id through TESk_1_ID, or
        /// -1 when there is none. It reports true only when that test has more than one electrical
        /// sub test.
        /// </summary>
        public bool checkForMoreTests(Obiekty.TestPrototype test, out long TESk_1_ID)
        {
            TESk_1_ID = -1;
            ZenroVel.Test _test = _context.GetTestForElectricaltest(test.ID, true);
            if (_test != null)
            {
                TESk_1_ID = _test.Id;
                ZenroVel.ElectricalTest[] _subTests = _context.GetAsociatedTests(TESk_1_ID, true);
                return _subTests != null && _subTests.Length > 1;
            }
            return false;
        }

        public void addValueBinary(Pomocnicze.FileSettings fileInfo, long testID)
        {

            List<string> _files_list = GetListOFFtpFiles();

            string _file_name = string.Empty;
            // The do-while adds five random characters and an underscore at least once, and
            // retries while the listing already holds the name. A name ending in "." gets the type
            // appended directly, and any other name gets "." plus the type. For example, "report"
            // with type "pdf" becomes five random characters followed by "_report.pdf".
            do
            {
                _file_name = fileInfo.fileName;
                if (!_file_name.EndsWith("."))
                {
                    _file_name += "." + fileInfo.fileType;
                }
                else
                {
                    _file_name += fileInfo.fileType;
                }
                _file_name = StringOperations.RandomString(5) + "_" + _file_name;
            } while (_files_list.Contains(_file_name));

            System.Net.WebClient _client = new System.Net.WebClient();
            _client.Credentials = new System.Net.NetworkCredential(this._connection.FtpUserName, this._connection.FtpUserPassword);
            byte[] response = _client.UploadData(FtpConnection + "/" + _file_name, "STOR", fileInfo.blob);

            long _new_id = -1;
            bool _problem = false;
            // The attachment record stores only the FTP file name under the test, and its new id
            // goes back into fileInfo.ID.
            _context.AddAttachment(testID, true, _file_name, out _new_id, out _problem);

            fileInfo.ID = _new_id;
        }

        public void addValue(Obiekty.TestPrototype test)
        {
            // If the conversion gives null, nothing is sent and test.ID keeps its value.
            ZenroVel.ElectricalTest _host = BRITELINDbtoBRITELINStructureParser.BritelinTestPrototypeToHostTest(test);
            if (_host != null)
            {
                long _new_id = -1;
                bool _problem = false;
                _context.AddElectricalTest(_host, out _new_id, out _problem);
                test.ID = _new_id;
            }
        }

        /// <summary>
        /// Electrical values come first, then attachments as ValueBinary items, and a null
        /// DisplayText is replaced with an empty string. Any exception in the calls or conversions
        /// gives null instead of a partial list, so callers see null and an empty list as different
        /// outcomes.
        /// </summary>
        public List<Obiekty.TestPrototype> getAsociatedTests(Obiekty.Test test)
        {
            try
            {
                List<Obiekty.TestPrototype> _tests = new List<Model.Obiekty.TestPrototype>();
                ZenroVel.ElectricalTest[] _eTests= _context.GetAsociatedTests(test.ID, true);
                ZenroVel.Attachment[] _attachements=_context.GetAttachmentsForTest(test.ID, true);

                if (_eTests != null)
                {
                    foreach (ZenroVel.ElectricalTest eTest in _eTests)
                    {
                        Obiekty.TestPrototype _test = BRITELINDbtoBRITELINStructureParser.ZenroVelTestoToTestPrototype(eTest);
                        if (_test != null)
                        {
                            if (_test.DisplayText == null)
                            {
                                _test.DisplayText = string.Empty;
                            }
                            _tests.Add(_test);
                        }
                    }
                }

                if (_attachements != null)
                {
                    foreach (ZenroVel.Attachment att in _attachements)
                    {
                        Obiekty.ValueBinary _test = BRITELINDbtoBRITELINStructureParser.HostAttachmentToValueBinary(att);
                        if (_test != null)
                        {
                            _tests.Add(_test);
                        }
                    }
                }
                return _tests;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public byte[] blobFromDB(long id)
        {
            // Resolves the stored id to an FTP file name; null when the service knows no name for
            // it.
            string _file_name = _context.GetFileNameById(id, true);
            if (string.IsNullOrEmpty(_file_name))
                return null;

            return GetBlobData(new Model.Pomocnicze.FileSettings() { fileName = _file_name });
        }

        public void AddOtherTest(Obiekty.Test test, Obiekty.OtherTest otherTest)
        {
            // The date is set on the local object before conversion, so both copies carry the same
            // timestamp.
            otherTest.Date = DateTime.Now;

            ZenroVel.OtherTest _tmp = BRITELINDbtoBRITELINStructureParser.BritelinOtherTestToHostOtherTest(otherTest);
            _tmp.TestID = test.ID;
            _tmp.TestIDSpecified = true;
            long _newId = -1;
            bool _problem = false;
            // The parent record is added first, because each result is added under its new id.
            _context.AddOtherTest(test.ID, true, _tmp,out _newId,out _problem);
           
            otherTest.ID = _newId;

            List<ZenroVel.OtherTestResult> _results = BRITELINDbtoBRITELINStructureParser.BritelinOtherTestToOtherTestResult(otherTest);
            if (_results != null)
            {
                // Result ids are written back by position: index x of the converter's list is
                // matched to otherTest.TestList[x], and the id is also set on the host result.
                for (int x = 0; x < _results.Count; x++)
                {
                    long _newValue = -1;
                    _context.AddOtherTestResult(_newId, true, _results[x], out _newValue, out _problem);
                    otherTest.TestList[x].ID = _newValue;
                    _results[x].Id= _newValue;
                }
            }
        }

        public void DeleteOtherTest(Obiekty.Test test, Obiekty.OtherTest otherTest)
        {
            _context.DeleteOtherTest(test.ID, true, otherTest.ID, true);
        }

        public void UpdateOtherTest(Model.Obiekty.OtherTest test)
        {
            // Updates the header first, then each result by its own Id, so the results need ids
            // from AddOtherTest or from a load.
            ZenroVel.OtherTest _tmp = BRITELINDbtoBRITELINStructureParser.BritelinOtherTestToHostOtherTest(test);
            List<ZenroVel.OtherTestResult> _results = BRITELINDbtoBRITELINStructureParser.BritelinOtherTestToOtherTestResult(test);

            _context.UpdateOtherTest(_tmp);
            foreach (ZenroVel.OtherTestResult res in _results)
            {

                _context.UpdateOtherTestResult(res.Id, true, res);
            }
        }

        public List<Obiekty.OtherTest> GetOtherTestForNode(Obiekty.itemNode node, Obiekty.Test test)
        {
            // Returns null when the service gives no array; each other test then needs a second
            // call for its results.
            ZenroVel.OtherTest[] _test = _context.GetOtherTestForTest(test.ID, true);
            if (_test != null)
            {
                List<Obiekty.OtherTest> _final = new List<Model.Obiekty.OtherTest>();
                foreach (ZenroVel.OtherTest t in _test)
                {
                    Obiekty.OtherTest _tmp=BRITELINDbtoBRITELINStructureParser.HostOtherTestToBRITELINOtherTest(t,_context.GetOtherTestResults(t.Id, true));
                    if (_tmp != null)
                        _final.Add(_tmp);
                }
                return _final;
            }
            return null;
        }

        public List<long> GetTemplateID(Model.Obiekty.itemNode node)
        {
            // Returns null when the service gives no array, and an empty list when the array is
            // empty.
            long[] _tmp = _context.GetTemplatesForNode(node.getID, true);
            if (_tmp != null)
            {
                return new List<long>(_tmp);
            }
            return null;
        }

        public void AddMedicalResults(Obiekty.Test test, Obiekty.TestsStructure.DFPlus.MedicalTest result)
        {

            // The header and all its results go in one service call. With IdSpecified false the
            // service assigns the id, which is written to result.ID.
            ZenroVel.MedicalTest _host = BRITELINDbtoBRITELINStructureParser.BRITELINMedicalTestToHOstMedicalTest(result);
            _host.TestID = test.ID;
            _host.TestIDSpecified = true;
            _host.IdSpecified = false;
            List<ZenroVel.MedicalResults> _results = BRITELINDbtoBRITELINStructureParser.BRITELINMedicalTestToHostMedicalResults(result);
            long _id = -1;
            bool _problem = false;
            _context.AddMedicalTest(test.ID, true, _host, _results.ToArray(), out _id, out _problem);
            result.ID = _id;
        }

        public List<Obiekty.TestsStructure.DFPlus.MedicalTest> ReterviveMedicalResults(Obiekty.Test test)
        {

            // Makes one call for the medical tests and one more per test for its results; returns
            // null when no array comes back.
            ZenroVel.MedicalTest[] _test = _context.GetMedicalTestForTest(test.ID, true);
            if (_test != null)
            {
                List<Obiekty.TestsStructure.DFPlus.MedicalTest> _final = new List<Model.Obiekty.TestsStructure.DFPlus.MedicalTest>();
                foreach (ZenroVel.MedicalTest t in _test)
                {
                    Obiekty.TestsStructure.DFPlus.MedicalTest _tmp = BRITELINDbtoBRITELINStructureParser.HostMedicalToBRITELINMedicalTest(t,_context.GetMedicalResultsForMedicalTest(t.Id, true));
                    if (_tmp != null)
                    {
                        _final.Add(_tmp);
                    }
                }
                return _final;
            }
            return null;
        }

        public void DeleteMedicalResults(Obiekty.Test test)
        {
            // Deletes every medical test of the given test, one call each.
            ZenroVel.MedicalTest[] _test = _context.GetMedicalTestForTest(test.ID, true);
            if (_test != null)
            {
                foreach (ZenroVel.MedicalTest t in _test)
                {
                    _context.DeleteMedicalTest(t.Id, true);
                }
            }
        }

        public void DeleteMedicalResults(Obiekty.TestsStructure.DFPlus.MedicalTest test)
        {
            // Deletes a single medical test by its own id.
            _context.DeleteMedicalTest(test.ID, true);
        }

        public List<Obiekty.Test> SearchForTests(DateTime from, DateTime to, List<Settings.Evaluate> eval)
        {
            // Makes one service query per requested evaluation and concatenates the results in the
            // order of eval; an empty eval list gives an empty list.
            List<Obiekty.Test> _final = new List<Model.Obiekty.Test>();
            foreach (Settings.Evaluate ev in eval)
            {
                ZenroVel.Test[] _tests = _context.SearchForTests(from, true, to, true, (int)ev, true);
                if (_tests != null)
                {

                    foreach (ZenroVel.Test t in _tests)
                    {
                        Obiekty.Test _tmp = BRITELINDbtoBRITELINStructureParser.ZenroVelToBritelinTest(t);
                        if (_tmp != null)
                        {
                            _final.Add(_tmp);
                        }
                    }
                }
            }
            return _final;
        }

        public void AddFileToNode(Model.Obiekty.itemNode node, Pomocnicze.FileSettings file)
        {
            List<string> _files_list = GetListOFFtpFiles();

            // Path.GetExtension keeps only a dotted extension: ".pdf" or "x.pdf" give ".pdf",
            // while a bare "pdf" gives an empty string. On a clash an underscore and three random
            // characters are inserted before the extension, so "plan" with ".pdf" becomes "plan_"
            // plus three characters plus ".pdf".
            string _file_name = file.fileName + Path.GetExtension(file.fileType);
            while (_files_list.Contains(_file_name))
            {
                _file_name = file.fileName + "_" + StringOperations.RandomString(3) + Path.GetExtension(file.fileType);
            }

            System.Net.WebClient _client = new System.Net.WebClient();
            _client.Credentials = new System.Net.NetworkCredential(this._connection.FtpUserName, this._connection.FtpUserPassword);
            byte[] response = _client.UploadData(FtpConnection + "/" + _file_name, "STOR", file.blob);

            // The service records only the final file name against the node.
            _context.AddFileToNode(node.getID, true, _file_name);
        }

        public void UpdateFileName(Pomocnicze.FileSettings file)
        {
        }

        public void DeleteFileFromNode(Obiekty.itemNode node, Pomocnicze.FileSettings file)
        {
            _context.DeleteFileFromNode(node.getID, true, file.ID, true);
        }

        public List<Pomocnicze.FileSettings> GetNodeFiles(Obiekty.itemNode node)
        {
            ZenroVel.TreeFile[] _files = _context.GetFileForNode(node.getID, true);
            List<Pomocnicze.FileSettings> _final = new List<Model.Pomocnicze.FileSettings>();
            if (_files != null)
            {
                foreach (ZenroVel.TreeFile f in _files)
                {
                    Pomocnicze.FileSettings file= new FileSettings();
                    // A missing creation date is shown as today's date, and fileType keeps the dot
                    // of the name's extension, the form AddFileToNode passes through
                    // Path.GetExtension.
                    file.creationTime = f.CreationDate.HasValue ? f.CreationDate.Value : DateTime.Now.Date;
                    file.fileName =f.Name;
                    file.ID = f.Id;
                    file.fileType = Path.GetExtension(f.Name);

                    _final.Add(file);
                }
            }
            return _final;
        }

        public byte[] GetBlobData(Pomocnicze.FileSettings file)
        {
            try
            {

                // fileName is treated as relative to the FTP root, since FtpConnection already
                // ends with a slash.
                System.Net.FtpWebRequest _request = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(FtpConnection + file.fileName);
                _request.Method = System.Net.WebRequestMethods.Ftp.DownloadFile;
                _request.Credentials = new System.Net.NetworkCredential(this._connection.FtpUserName, this._connection.FtpUserPassword);

                System.Net.WebResponse resp = _request.GetResponse();

                MemoryStream response = new MemoryStream();
                Stream reader = resp.GetResponseStream(); 

                byte[] buffer = new byte[64];
                int count;
                while ((count = reader.Read(buffer, 0, buffer.Length)) > 0)
                {
                    response.Write(buffer, 0, count);
                }

                // The whole download is held in memory and returned as one array.
                byte[] result = response.ToArray();
                response.Close();
                response.Dispose();
                return result;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file or rejected credentials, is logged between
                // separator lines and turns into null.
                Logger.LogError("External GetBlobData Error----------------------------------\n");
                Logger.LogError(ex);
                Logger.LogError("---------------------------------------------------------------------------\n");
                return null;
            }
        }
#endregion

        #endregion

        #region Report values
        // ZenroVel's contract has no report queries (PrivaRen's GetRCDValues and the others), so
        // this provider has no values to give.
        public List<Obiekty.TestPrototype> GetRCDValues(long RcdNodeId)
        {
            return new List<Obiekty.TestPrototype>();
        }

        /// <summary>
        /// Single-value report getters give null, while the list getters give an empty list.
        /// </summary>
        public Obiekty.TestPrototype GetDCUValue(long DCMeasuringPointId)
        {
            return null;
        }

        public List<Obiekty.TestPrototype> GetACValues(long ACMeasuringPointId)
        {
            return new List<Obiekty.TestPrototype>();
        }

        public Obiekty.TestPrototype GetPlugUValue(long PlugId)
        {
            return null;
        }

        public List<Obiekty.TestPrototype> GetGroundingValues(long GroundingId)
        {
            return new List<Obiekty.TestPrototype>();
        }
        #endregion
    }
}
