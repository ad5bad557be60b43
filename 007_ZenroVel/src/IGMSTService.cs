/*
 * Declares the WCF service contract through which clients reach the program's data: customer and
 * node trees, photos and files on nodes, tests with electrical, other and medical subtests,
 * attachments, settings, users, logs, mail, templates, inspectors and named transactions. Every
 * member carries OperationContract without IsOneWay, so each call is a request-reply exchange the
 * client waits on, void ones included, and server faults come back to it. Records are addressed by
 * long ids, and the Add operations that create one return its id so later calls can name it. The
 * interface keeps no state; calls are tied together only by the ids and names they pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ZenroVel.Model;


namespace ZenroVel
{
    /// <summary>
    /// The namespace set here becomes the XML namespace of the contract's messages and metadata, so
    /// changing it breaks clients generated against the current value.
    /// </summary>
    [ServiceContract(Namespace = "http://ZenroVel")]
    public interface IGMSTService
    {

        #region CoustomerAndTree
        /// <summary>
        /// Customers come back as Tree nodes, in a fixed array rather than the List used by the
        /// other node queries.
        /// </summary>
        [OperationContract]
        Tree[] GetCustomerList();

        [OperationContract]
        List<Tree> GetNodesByDate(DateTime from,DateTime to,long CustomerId );

        [OperationContract]
        Tree GetNodeById(long Id);

        [OperationContract]
        void UpdateTreeItem(Tree Node);

        /// <summary>
        /// The returned long is the new node's id, the handle that the photo, file, template,
        /// contact person and search operations take as their node or tree id.
        /// </summary>
        [OperationContract]
        long AddTreeItem(Tree NewNode, long CustomerID);

        [OperationContract]
        void DeleteTreeItem(Tree DeleteNode);

        [OperationContract]
        List<Tree> GetAllNodes(long CustomerId);

        [OperationContract]
        List<Tree> GetAllChildNodes(long RootId);
        
        /// <summary>
        /// Type is a plain int here, as in the search operations further down, so the contract
        /// itself fixes no set of allowed node types.
        /// </summary>
        [OperationContract]
        List<Tree> GetAllChildNodesByType(long RootId,int Type);

        /// <summary>
        /// Takes the same customer, key and value shape as SetSettings below, while loading returns
        /// a whole Settings object rather than just the value string.
        /// </summary>
        [OperationContract]
        void SaveCustomerSettings(long CustomerId, string Key, string Value);

        [OperationContract]
        Settings LoadCustomerSettings(long CustomerId, string Key);

        [OperationContract]
        string GetNodePath(long NodeId);

        #endregion

        #region Photos

        /// <summary>
        /// A photo is added by URL and afterwards known only by the returned id; the listing and
        /// default lookups below hand back such ids, and GetImageForNode turns a node and photo id
        /// pair into a string.
        /// </summary>
        [OperationContract]
        long AddPhotoToTreeNode(string PhotoUrl, long NodeId);

        [OperationContract]
        void DeleteNodePhoto(long NodeId, long PhotoId);

        [OperationContract]
        string GetImageForNode(long NodeId, long PhotoId);

        [OperationContract]
        List<long> GetAllNodePhotos(long NodeId);

        [OperationContract]
        long GetDefaultNodePhoto(long NodeId);

        #endregion

        #region Test

        [OperationContract]
        List<Test> GetAllTestsForCustomer(long CistomerID);

        [OperationContract]
        List<Test> GetAllTestsForNode(long NodeId);

        /// <summary>
        /// TesterModel narrows the date-ranged tests as a bare int, with no enum in the contract to
        /// say which values are valid.
        /// </summary>
        [OperationContract]
        List<Test> GetAllTestsForNodeByDate(long NodeId, DateTime From, DateTime To,int TesterModel);

        [OperationContract]
        Test GetLastTestForNode(long NodeId);

        [OperationContract]
        void UpdateTest(Test Test);


        /// <summary>
        /// Carries the whole list of results for one electrical test in a single message, whereas
        /// AddElectricalResults adds one result per call.
        /// </summary>
        [OperationContract]
        void UpdateSubTest(long ElectricalTestId,List<ElectricalResults> Results);

        [OperationContract]
        Test GetTestForElectricaltest(long ElectricalTestId);

        #endregion

        #region Basic_Relations

        /// <summary>
        /// The returned test id is what AddAttachment, AddOtherTest and AddMedicalTest take as
        /// their TestId, so a test has to be added before anything is hung on it.
        /// </summary>
        [OperationContract]
        long AddTest(Test Test);

        [OperationContract]
        void DeleteTest(long TestId);

        #endregion

        #region Attachments
        [OperationContract]
        long AddAttachment(long TestId, string FileUrl);

        [OperationContract]
        Test GetTestForAttachment(long AttachmentId);

        /// <summary>
        /// Names the owning test by id and sends the attachment itself as a serialized object, not
        /// by its own id.
        /// </summary>
        [OperationContract]
        void UpdateAttachment(long TestId,Attachment file );

        #endregion


        #region Electrical_Relations

        [OperationContract]
        long AddElectricalTest(ElectricalTest Test);


        [OperationContract]
        void AddElectricalResults(ElectricalResults Result, long ElectricalTestId);

        [OperationContract]
        void DeleteElectricalTest(long ElectricalTestID);

        [OperationContract]
        List<ElectricalTest> GetAsociatedTests(long TestID);

        #endregion

        #region OtherTest_Relations

        /// <summary>
        /// The other test is created under an existing test id, and the id it returns is then the
        /// parent for AddOtherTestResult and GetOtherTestResults.
        /// </summary>
        [OperationContract]
        long AddOtherTest(long TestId,OtherTest Test);

        [OperationContract]
        long AddOtherTestResult(long OtherTestId, OtherTestResult Result);

        [OperationContract]
        void UpdateOtherTestResult(long Id, OtherTestResult Result);

        [OperationContract]
        List<OtherTestResult> GetOtherTestResults(long OtherTestId);

        [OperationContract]
        void DeleteOtherTest(long TestId,long OtherTestId);

        [OperationContract]
        void UpdateOtherTest(OtherTest Test);

        [OperationContract]
        List<OtherTest> GetOtherTestForTest(long TestID);

        #endregion

        #region MedicalTest_Realtions

        /// <summary>
        /// Sends the medical test and all of its results in one message and returns one id for the
        /// new medical test.
        /// </summary>
        [OperationContract]
        long AddMedicalTest(long TestId,MedicalTest Test, List<MedicalResults> Results);

        [OperationContract]
        List<MedicalResults> GetMedicalResultsForMedicalTest(long MedicaltestId);

        [OperationContract]
        List<MedicalTest> GetMedicalTestForTest(long TestId);

        [OperationContract]
        void DeleteMedicalTest(long TestId);

        #endregion

        #region Search
        /// <summary>
        /// Searches tests across customers by date range and an int Evaluate value, with no
        /// customer or node id in the call.
        /// </summary>
        [OperationContract]
        List<Test> SearchForTests(DateTime From,DateTime To, int Evaluate);
        #endregion

        #region TreeFile

        /// <summary>
        /// Returns nothing, so a caller that needs the new file's id has to read it back through
        /// GetFileForNode.
        /// </summary>
        [OperationContract]
        void AddFileToNode(long NodeId, string FileUrl);

        [OperationContract]
        void DeleteFileFromNode(long NodeId, long FileID);

        [OperationContract]
        List<TreeFile> GetFileForNode(long NodeId);

        #endregion



        #region SystemSettings
        /// <summary>
        /// Get System Setting Value by Key
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        [OperationContract]
        Settings GetSettings(long CustomerId, string Key);

        /// <summary>
        /// Set System setting value for key
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        [OperationContract]
        void SetSettings(long CustomerId, string Key, string Value);
        #endregion

        #region User
        [OperationContract]
        List<User> GetAllUsers();

        [OperationContract]
        User GetUserByLogin(string Login);

        [OperationContract]
        User GetUserById(long Id);

        /// <summary>
        /// Takes the password as an ordinary message parameter, so whatever protects it on the wire
        /// is the binding's transport or message security setting.
        /// </summary>
        [OperationContract]
        User Login(string Login, string Password);
        #endregion

        

        #region GlobalSettingS
        [OperationContract]
        Settings GetGlobalSettings(string Key);

        [OperationContract]
        void SetGlobalSettings(string Key, string Value);
        #endregion

        #region Inspectors
        [OperationContract]
        Inspector GetDefaultInspector();

        [OperationContract]
        Inspector GetInspectorById(long InspectorId);

        [OperationContract]
        long AddNewInspector(Inspector Inspector);
        #endregion

        #region CoontactPerson

        [OperationContract]
        List<CoontactPerson> GetAllPersons();

        [OperationContract]
        void UpdateContactPerson(CoontactPerson Person);

        [OperationContract]
        void DeleteContactPerson(long id);

        [OperationContract]
        CoontactPerson GetPersonForNode(long TreeId);

        [OperationContract]
        void UpdateContactPersonWithItemNode(CoontactPerson Person, long TreeId);

        [OperationContract]
        void RemovePersonFromNode(long NodeId);

        #endregion

        #region UserAndLogs
        /// <summary>
        /// Deletes by passing a whole User object, while contact persons and inspectors are removed
        /// by id alone.
        /// </summary>
        [OperationContract]
        void DeleteUser(User User);

        [OperationContract]
        void CreateUser(User NewUser);

        [OperationContract]
        void UpdateUser(User User);

        [OperationContract]
        void SetFileAsDefault(long FileID);

        [OperationContract]
        List<GlobalSetting> GetGlobalSettingsByType(string Type);

        [OperationContract]
        GlobalSetting GetGlobalSettingValue(string Type, string Key);

        [OperationContract]
        void AddGlobalSetting(GlobalSetting Setting);

        [OperationContract]
        void DeleteGlobalSetting(GlobalSetting Setting);

        [OperationContract]
        void AddLogOperation(Log Operation);

        [OperationContract]
        List<Log> GetAllLoggedValues();

        [OperationContract]
        List<Log> GetAllLoggedValuesForUser(long userId);
        #endregion

        #region Мейл

        [OperationContract]
        void SaveMail(LoggedMail Mail);

        /// <summary>
        /// Mail entries come back paired with a contact person in PairContactPersonMail, so each
        /// search returns who a mail belongs to along with the mail.
        /// </summary>
        [OperationContract]
        List<PairContactPersonMail> GetMailList();

        [OperationContract]
        List<PairContactPersonMail> SearchMailByDate(DateTime Date);

        [OperationContract]
        List<PairContactPersonMail> SearchMailByEmail(string Address);

        #endregion

        #region Template

        [OperationContract]
        long AddTemplate(Template template);

        [OperationContract]
        void DeleteTemplate(Template template);

        [OperationContract]
        Template GetTemplateById(long TemplateId);

        /// <summary>
        /// Returns only template ids; the full template for each one is fetched separately with
        /// GetTemplateById.
        /// </summary>
        [OperationContract]
        List<long> GetTemplatesForNode(long NodeId);

        [OperationContract]
        List<Model.Template> GetAllTemplates();

        #endregion

        #region other
        [OperationContract]
        void RemoveInspector(long InspectorId);

        [OperationContract]
        List<Inspector> GetAllInspectors();

        #endregion

        #region Transactions

        /// <summary>
        /// All three transaction calls take only a string name, so any link between an open and its
        /// later close or rollback exists only through the caller passing the same name each time.
        /// </summary>
        [OperationContract]
        void OpenTransaction(string Name);

        [OperationContract]
        void CloseTransaction(string Name);

        [OperationContract]
        void RollbackTransaction(string Name);
        #endregion

        #region UploadDownloadFiles

        [OperationContract]
        List<Attachment> GetAttachmentsForTest(long TestId);

        [OperationContract]
        string GetFileNameById(long id);
        #endregion


        #region Search

        /// <summary>
        /// Takes the node type before the customer id, unlike the other searches below, which put
        /// the customer id first.
        /// </summary>
        [OperationContract]
        List<Tree> GetNodesByPhrase(int NodeType, long CustomerId, string Phrase);

        [OperationContract]
        List<Tree> GetNodeByState(long CustomerId,int NodeState);

        [OperationContract]
        List<Tree> GetNodeByShortName(long CustomerId,string NodeShortName);

        /// <summary>
        /// WCF needs operation names to be unique within a contract, so any further lookup by name
        /// needs a new method name or an explicit Name on its OperationContract rather than an
        /// overload.
        /// </summary>
        [OperationContract]
        List<Tree> GetNodeBytName(long CustomerId, string NodeName);

        [OperationContract]
        List<Tree> GetNodeByType(long CustomerId,int NodeType);

        #endregion

    }

}
