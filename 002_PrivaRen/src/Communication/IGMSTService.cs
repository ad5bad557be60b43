/*
 * Defines the WCF service contract a client uses to work against the database: a tree of nodes
 * under each customer, with files, tests and measurements, persons, users and logs, templates,
 * limits, inspectors, settings, mail records and report queries keyed by node, test or customer
 * ids. Each member carries OperationContract, so each is exposed as a remote call. Entity types
 * travel through the DataContractSerializer, and binary payloads move inside WCFFileHandler
 * objects in both directions. Transaction, backup and connection calls let a client steer database
 * state across separate calls.
 */
using System;
using System.IO;
using System.Data.Entity;
using System.Security.Cryptography;
using System.CodeDom;
using System.ServiceModel;
using PrivaRen.Database.Structure;
using PrivaRen.Database;
using PrivaRen.Database.Tools;

namespace PrivaRen.Communication
{
    /// <summary>
    /// Only members marked OperationContract below are callable through this contract; adding a
    /// method without that attribute leaves it invisible to clients.
    /// </summary>
    [ServiceContract]
    public interface IGMSTService
    {

        //CONNECTION
        [OperationContract]
        bool RefreshDatabaseSettings(string Connectionstring);


        //Tree
        [OperationContract]
        long[] GetCustomerList();

        /// <summary>
        /// Types named directly in a signature are already known to the serializer;
        /// ServiceKnownType matters when a derived type is sent in their place.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(Tree))]
        Tree GetTreeById(long Id, bool IsCustomer);

        [OperationContract]
        bool UpdateItem(Tree Item);

        /// <summary>
        /// Arguments and results are serialized, so the Tree returned is a new client-side
        /// instance, separate from the one passed in.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(Tree))]
        Tree AddTreeItem(Tree Item);

        [OperationContract]
        bool DeleteItemNode(long ItemId);

        /// <summary>
        /// GetAllNodes is scoped by customer id, while the two child queries below take a parent
        /// node id, the second adding an int Type argument.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(Tree))]
        Tree[] GetAllNodes(long CustomerId);
        [OperationContract]
        [ServiceKnownType(typeof(Tree))]
        Tree[] GetNodeChilds(long ParentId);


        [OperationContract]
        [ServiceKnownType(typeof(Tree))]
        Tree[] GetNodeChildsByType(long ParentId, int Type);


        //Customer settings

        [OperationContract]
        [ServiceKnownType(typeof(CustomerSetting))]
        CustomerSetting LoadCustomerSetting(long CustomerId, string Key);

        /// <summary>
        /// Pairs with LoadCustomerSetting: both address a setting by the same CustomerId and Key.
        /// </summary>
        [OperationContract]
        bool SaveCustomerSettings(long CustomerId, string Key, string Value);

        #region Files
        /// <summary>
        /// File operations send and receive whole WCFFileHandler objects rather than raw streams,
        /// so the handler is serialized in full for each call.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(WCFFileHandler))]
        WCFFileHandler AddFileToNode(WCFFileHandler File);
        [OperationContract]
        bool DeleteItemFile(long ItemId, long FileId);

        [OperationContract]
        bool SetPhotoAsDefault(long ItemId, long PhotoId);

        [OperationContract]
        [ServiceKnownType(typeof(WCFFileHandler))]
        WCFFileHandler DownloadFile(WCFFileHandler FileId);

        /// <summary>
        /// Returns only ids, not file data; content is fetched through a separate call.
        /// </summary>
        [OperationContract]
        long[] GetFilesForNode(long ItemId, int Type);
        #endregion

        #region Tests and measurments

        [OperationContract]
        [ServiceKnownType(typeof(Test))]
        Test[] GetAllTests(long CustomerId);

        [OperationContract]
        [ServiceKnownType(typeof(Test))]
        Test[] GetItemTests(long ItemId);

        /// <summary>
        /// DateTime arguments are serialized with their DateTimeKind, so the range the service sees
        /// can depend on whether the client passes local or UTC times.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(Test))]
        Test[] GetTestForItemByRange(long ItemId, DateTime From, DateTime To);

        [OperationContract]
        [ServiceKnownType(typeof(Test))]
        Test GetLastTestForNode(long ItemId);

        [OperationContract]
        bool UpdateTest(Test Test);

        [OperationContract]
        bool UpdateMeasurment(Measurment Measurment);

        [OperationContract]
        [ServiceKnownType(typeof(Test))]
        Test GetTestForMeasurmentByType(long MeasurmentId, int Type);

        /// <summary>
        /// Add operations for tests, measurements, persons, templates, inspectors and additional
        /// values return a long, the same type the contract uses for record ids.
        /// </summary>
        [OperationContract]
        long AddTest(Test Test);

        /// <summary>
        /// Removal works at three scopes: every test of a node, one test by id, or measurements by
        /// measurement id.
        /// </summary>
        [OperationContract]
        bool RemoveAllNodeTests(long ItemId);

        [OperationContract]
        bool RemoveTest(long TestId);

        [OperationContract]
        bool RemoveMeasurments(long MeasurmentId);

        [OperationContract]
        long AddMeasurment(Measurment Measurment);

        #endregion

        #region Widnwos
        [OperationContract]
        [ServiceKnownType(typeof(WCFFileHandler))]
        WCFFileHandler AddExternalFile(WCFFileHandler File);


        /// <summary>
        /// Takes both the test id and an int measurement type, so one call returns only the
        /// measurements of that type.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(Measurment))]
        Measurment[] GetMeasurmentsForTest(long TestId,int MeasurmentType);

        [OperationContract]
        [ServiceKnownType(typeof(WCFFileHandler))]
        WCFFileHandler GetExternalFile(WCFFileHandler MeasrumentId);

        [OperationContract]
        [ServiceKnownType(typeof(WCFFileHandler))]
        WCFFileHandler GetFileDescription(WCFFileHandler FileId);

        [OperationContract]
        [ServiceKnownType(typeof(Setting))]
        Setting GetGlobalSettings(string Key);

        /// <summary>
        /// The setting is stored as a key with a string value and an optional byte array, so global
        /// settings can hold binary content as well as text.
        /// </summary>
        [OperationContract]
        bool SetGlobalSettings(string Key, string Value, byte[] BinaryContent);
        #endregion

        #region Person

        [OperationContract]
        [ServiceKnownType(typeof(Person))]
        Person[] GetAllPersons();

        [OperationContract]
        Person GetNodePersons(long NodeId);

        /// <summary>
        /// NodeId is a nullable long, so callers may pass null instead of a node id.
        /// </summary>
        [OperationContract]
        long AddPerson(Person Person, long? NodeId);

        [OperationContract]
        bool DeletePerson(long PersonId);

        [OperationContract]
        bool UpdatePerson(Person Person);

        /// <summary>
        /// One operation serves both directions; RemoveRelation selects whether the person-node
        /// link is added or removed.
        /// </summary>
        [OperationContract]
        bool AddOrRemovePersonToNode(long PersonId, long NodeId,bool RemoveRelation);

        /// <summary>
        /// Takes only a node id, with no person id, unlike AddOrRemovePersonToNode.
        /// </summary>
        [OperationContract]
        bool RemovePersonFromNode(long NodeId);


        #endregion

        #region User
        [OperationContract]
        bool IsFirstStart();

        [OperationContract]
        bool DeleteBRITELINUser(long UserToDeleteId);

        [OperationContract]
        long CreateBRITELINUser(BRITELINUser User);

        [OperationContract]
        bool UpdateBritelinUser(BRITELINUser User);

        /// <summary>
        /// User lookups exist by login and by id; both return a single user object.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(BRITELINUser))]
        BRITELINUser GetUserByLogin(string Login);

        [OperationContract]
        [ServiceKnownType(typeof(BRITELINUser))]
        BRITELINUser[] GetAllUsers();

        [OperationContract]
        bool AppendLog(BRITELINLog Log);

        [OperationContract]
        [ServiceKnownType(typeof(BRITELINUser))]
        BRITELINUser GetUserById(long Id);

        [OperationContract]
        [ServiceKnownType(typeof(BRITELINLog))]
        BRITELINLog[] GetLogForUser(long UserId);

        [OperationContract]
        [ServiceKnownType(typeof(BRITELINLog))]
        BRITELINLog[] GetAllLogs();

        #endregion

        #region AdditionalValues
        [OperationContract]
        [ServiceKnownType(typeof(AdditionalValue))]
        AdditionalValue[] GetValueByType(AdditionalValue.ValueType Type);

        [OperationContract]
        long AddAdditionalValue(AdditionalValue Value);

        /// <summary>
        /// RemoveValue matches on key and type only, while RemoveSingleValue also matches the
        /// value, so the first can affect more entries than the second.
        /// </summary>
        [OperationContract]
        bool RemoveValue(string Key, AdditionalValue.ValueType Type);

        [OperationContract]
        bool RemoveSingleValue(string Key, string Value, AdditionalValue.ValueType Type);

        #endregion

        #region MailLog

        [OperationContract]
        bool AddMailLog(string MailBody, long PersonId);

        [OperationContract]
        [ServiceKnownType(typeof(MailLog))]
        MailLog[] GetMailList();

        [OperationContract]
        [ServiceKnownType(typeof(MailLog))]
        MailLog[] GetMailByDate(DateTime date);

        [OperationContract]
        [ServiceKnownType(typeof(MailLog))]
        MailLog[] GetMailByAddress(string MailAdr);

        #endregion

        #region Templates

        [OperationContract]
        long AddNewTemplate(Template Template);

        [OperationContract]
        bool UpdateTemplate(Template Template);

        [OperationContract]
        bool Updatecostambokubazjebal2(Template Template);

        [OperationContract]
        bool DeleteTemplate(long TemplateId);

        /// <summary>
        /// Looks up by a long Selector plus a Template.TemplateType, unlike GetTemplateById which
        /// takes only the id.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(Template))]
        Template GetTemplate(long Selector,Template.TemplateType Type);

        [OperationContract]
        [ServiceKnownType(typeof(Template))]
        Template[] GetAllTemplates();

        [OperationContract]
        [ServiceKnownType(typeof(Template))]
        Template GetTemplateById(long TemplateId);

        #endregion

        #region Limits
        /// <summary>
        /// Limits are plain key-value string pairs; GetLimits returns every entry for one key, so a
        /// key may hold several values.
        /// </summary>
        [OperationContract]
        bool AddLimit(string key, string value);

        [OperationContract]
        bool RemoveLimit(string key, string value);

        [OperationContract]
        [ServiceKnownType(typeof(Limit))]
        Limit[] GetLimits(string key);
        #endregion

        #region Inspectors
        [OperationContract]
        long AddInspector(Inspector Inspector);

        [OperationContract]
        bool UpdateInspector(Inspector Inspector);

        [OperationContract]
        bool RemoveInspector(Inspector Inspector);

        [OperationContract]
        [ServiceKnownType(typeof(Inspector))]
        Inspector GetInspectorById(long InspectorId);

        [OperationContract]
        [ServiceKnownType(typeof(Inspector))]
        Inspector GetDefaultInspector();

        [OperationContract]
        [ServiceKnownType(typeof(Inspector))]
        Inspector[] GetInspectors();
        #endregion
        #region Other

        //Transactions
        [OperationContract]
        bool IsTransactionOpened();
        /// <summary>
        /// OpenTransaction, IsTransactionOpened and CloseTransaction run as separate service calls,
        /// so the instancing and session mode of the host decide whether they see the same
        /// transaction.
        /// </summary>
        [OperationContract]
        bool OpenTransaction();
        /// <summary>
        /// PerformCommit chooses between committing and rolling back when the transaction is
        /// closed.
        /// </summary>
        [OperationContract]
        bool CloseTransaction(bool PerformCommit);

        //BACKUP
        [OperationContract]
        [ServiceKnownType(typeof(WCFFileHandler))]
        WCFFileHandler CreateBackup();

        [OperationContract]
        [ServiceKnownType(typeof(WCFFileHandler))]
        WCFFileHandler LoadBackup(WCFFileHandler file);


        //Connection
        [OperationContract]
        string GetLocalConnectionString();
        [OperationContract]
        bool SetLocalConnectionString(string Value);

        [OperationContract]
        string GetDatabaseUserName();
        [OperationContract]
        string GetDatabaseName();

        [OperationContract]
        Tree[] SearchForNodes(SearchSettings Options);
        /// <summary>
        /// Unlike SearchForNodes, this variant declares Tree as a known type for the serializer;
        /// both take the same SearchSettings.
        /// </summary>
        [OperationContract]
        [ServiceKnownType(typeof(Tree))]
        Tree[] SearchForNodes2(SearchSettings Options);

        /// <summary>
        /// Searches by a date span, an int Evaluation and a customer id together.
        /// </summary>
        [OperationContract]
        Test[] SearchForTests(DateTime DateFrom, DateTime DateTo, int Evaluation, long CustomerId);

        [OperationContract]
        bool AddNewEndPoint(string Name,string Url,string Port);

        [OperationContract]
        string[] GetAllEndpoints();

        [OperationContract]
        bool IsConnectionStringValid();

        [OperationContract]
        bool HasChilds(long ItemNodeId);

        /// <summary>
        /// Returns void yet is not marked IsOneWay, so the client still waits for the reply and
        /// still receives faults.
        /// </summary>
        [OperationContract]
        void RepairDB();

        [OperationContract]
        void TestsColumnTypeToDatetime2();
        #region Report
        /// <summary>
        /// Report queries are keyed by node id; the RCD, AC and grounding queries return arrays,
        /// while GetDCUValue and GetPlugUValue return one Measurment each.
        /// </summary>
        [OperationContract]
        Measurment[] GetRCDValues(long NodeId);
        [OperationContract]
        Measurment GetDCUValue(long NodeId);
        [OperationContract]
        Measurment[] GetACMeasurmentValues(long NodeId);
        [OperationContract]
        Measurment GetPlugUValue(long NodeId);
        [OperationContract]
        Measurment[] GetGroundingValues(long NodeId);
        #endregion
        #endregion

    }
}
