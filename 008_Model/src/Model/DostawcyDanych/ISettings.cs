/*
 * Contract of the program's settings store. It covers key-value settings and blobs, the data
 * provider type, customers and their contact persons, users with login and operation logging,
 * measurement value dictionaries, stored mails, test templates, limits and inspectors. Mailer uses
 * it on each run: it takes a clone, reads and writes values by SettingKeys names, asks
 * providerType to choose the scan, fetches the customer list, resolves contact persons for nodes
 * and disposes the clone at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;
namespace Model.DostawcyDanych
{
    public interface ISettings
    {
        /// <summary>
        /// Mailer takes a clone for each run and disposes that clone when the run ends.
        /// </summary>
        ISettings clone();
        bool isFirstStart( );
        void prepareForData( );
        void Dispose();
        void backUP(string DB);
        void restore(string DB);

        string getSettingsLocalization();

        /// <summary>
        /// Mailer stores the run date here as the string produced by DateTimeConverter; getValue
        /// later reads it back for the once-per-day check.
        /// </summary>
        void setValue(string key, string value);
        /// <summary>
        /// May return null; Mailer treats null and an empty string as not set, and otherwise parses
        /// the value's ToString text.
        /// </summary>
        object getValue(string key);
        string getValue(string key, string defaultValue);

        byte[] getBlobValue(string key);
        void setBlobValue(string key, byte[] blob);

        /// <summary>
        /// Mailer branches on this value: Local scans the database files, External uses the
        /// external data source, and any other value produces no scan.
        /// </summary>
        ProgramData.DataProviderType providerType();

        string getLastDatabase();
        string getLastDatabase(long userID);

        void prepareNewDataBase(string db);

        /// <summary>
        /// A null list makes Mailer end its run without raising finish.
        /// </summary>
        List<itemNode> getCustomerList();
        List<ContactPerson> getAllPersons();
        /// <summary>
        /// A null result makes Mailer fall back to the node's parent, up to the root of the tree.
        /// </summary>
        ContactPerson getAsociatedPerson(itemNode node);
        void addNewContactPerson(ContactPerson person);
        void addNewContactPerson(ContactPerson person, itemNode node);
        void deleteContactPerson(ContactPerson person);
        void updateContactPerson(ContactPerson person);
        void updateContactPerson(ContactPerson person, itemNode node);
        void assignPersonToNode(ContactPerson person, itemNode node);
        void removePersonFromNode(itemNode node);

        void deleteCustomer(itemNode Customer, string DB);

        void deleteUser(User caller, User userToDelete);
        bool createUser(User caller, User newUser);
        void updateUser(User user, string host, int port, bool ssl);

        User login(string login, string password);
        User getUserByLogin(string login);
        List<User> getAllUsers();
        
        string generateKey(itemNode node);
        string generateKey(ContactPerson person);
        string generateKey(User usr);

        void logOperations(OperationType type, User user, itemNode node);
        void logOperations(OperationType type, User user, ContactPerson node);
        void logOperations(OperationType type, User caller, User edited);
        User getUserById(long userID);

        DataTable getLogForUser(User usr);
        #region Testy
        /// <summary>
        /// pobiera wszystkie wartości
        /// </summary>
        /// <returns>Dictionary
        ///     Key-certainValue
        ///     Value- string[0] Id
        ///            string[1] Value
        ///            string[2] Default
        ///  string[4] Type
        ///            </returns>
        Dictionary<string, string[]> getRCDValues();
        void RemoveAdditionalValues(string Key, string Value, int Type);
        void insertRCDnoninalResidual(int value, string unit);
        Dictionary<string, string[]> getCircuitValues();
        void insertCircuitValues(EC_Fileds table, string value);
        Dictionary<string, string[]> getSocketValues();
        void insertSocketValues(SocketFields field, string value);
        List<itemNode> search(Pomocnicze.SearchSettings settings);
        void saveMail(long contact_person_id, string mailbody);
        DataTable getMailList();
        DataTable searchMailByDate(DateTime time);
        DataTable searchMailByEmail(string e_mail);

        User getMailerAccout();
        DataTable printingInspection();
        DataTable printingTesting();

        #endregion
        IDataSource customerFromXml(string xmlPath);

        #region OtherTests

        void CreateOtherTestTemplate(OtherTest template);
        void CreateOtherTestTemplate2(List<TestClassBoPeldeliaZJEBAL> template);
        void UpdateOtherTestTemplate(OtherTest template);
        void UpdateOtherTestTemplate2(List<TestClassBoPeldeliaZJEBAL> template);
        void DeleteTemplate(OtherTest template);
        void CreateOtherSubTest(OtherTest template, OtherSubTest subTest);
        void UpdateOtherSubTest(OtherSubTest subTest);
        void DeleteOtherSubTest(OtherSubTest subTest);

        void AssignNodeToTemplate(itemNode node, OtherTest Template);
        OtherTest GetNodeTemplate(itemNode node);

        List<OtherTest> GetAllTemplates();
        OtherTest GetTestsById(long id);

        #endregion

        void AddLimit(string key, string value);
        void RemoveLimit(string key, string value);
        List<string> GetLimits(string key);

        #region PrintSettings

        void AddNewInspector(Model.Obiekty.Inspector inspector);
        List<Model.Obiekty.Inspector> GetInspectors();
        void UpdateInspector(Model.Obiekty.Inspector inspector);
        void RemoveInspector(Model.Obiekty.Inspector inspector);
        Model.Obiekty.Inspector GetDefaultInspector();
        Model.Obiekty.Inspector GetInspectorById(long id);
        #endregion
    }
}
