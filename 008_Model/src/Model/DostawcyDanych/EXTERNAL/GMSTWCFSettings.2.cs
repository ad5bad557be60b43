using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Model.Obiekty;
using Model.Pomocnicze;
using static Model.DostawcyDanych.Settings;

namespace Model.DostawcyDanych.EXTERNAL
{
    // The GMST WCF service behind this class is not part of this product and
    // DataProviderType.GMSTWCF is never chosen, so nothing calls these members: they are the
    // interface members the class never had, and they answer NotSupportedException.
    public partial class GMSTWCFSettings
    {
        public ContactPerson getAsociatedPerson(itemNode node) { throw new NotSupportedException(); }
        public void addNewContactPerson(ContactPerson person) { throw new NotSupportedException(); }
        public void addNewContactPerson(ContactPerson person, itemNode node) { throw new NotSupportedException(); }
        public void deleteContactPerson(ContactPerson person) { throw new NotSupportedException(); }
        public void updateContactPerson(ContactPerson person) { throw new NotSupportedException(); }
        public void updateContactPerson(ContactPerson person, itemNode node) { throw new NotSupportedException(); }
        public void assignPersonToNode(ContactPerson person, itemNode node) { throw new NotSupportedException(); }
        public void removePersonFromNode(itemNode node) { throw new NotSupportedException(); }
        public void deleteCustomer(itemNode Customer, string DB) { throw new NotSupportedException(); }
        public void deleteUser(User caller, User userToDelete) { throw new NotSupportedException(); }
        public bool createUser(User caller, User newUser) { throw new NotSupportedException(); }
        public void updateUser(User user, string host, int port, bool ssl) { throw new NotSupportedException(); }
        public User login(string login, string password) { throw new NotSupportedException(); }
        public User getUserByLogin(string login) { throw new NotSupportedException(); }
        public List<User> getAllUsers() { throw new NotSupportedException(); }
        public string generateKey(itemNode node) { throw new NotSupportedException(); }
        public string generateKey(ContactPerson person) { throw new NotSupportedException(); }
        public string generateKey(User usr) { throw new NotSupportedException(); }
        public void logOperations(OperationType type, User user, itemNode node) { throw new NotSupportedException(); }
        public void logOperations(OperationType type, User user, ContactPerson node) { throw new NotSupportedException(); }
        public void logOperations(OperationType type, User caller, User edited) { throw new NotSupportedException(); }
        public User getUserById(long userID) { throw new NotSupportedException(); }
        public DataTable getLogForUser(User usr) { throw new NotSupportedException(); }
        public Dictionary<string, string[]> getRCDValues() { throw new NotSupportedException(); }
        public void RemoveAdditionalValues(string Key, string Value, int Type) { throw new NotSupportedException(); }
        public void insertRCDnoninalResidual(int value, string unit) { throw new NotSupportedException(); }
        public Dictionary<string, string[]> getCircuitValues() { throw new NotSupportedException(); }
        public void insertCircuitValues(EC_Fileds table, string value) { throw new NotSupportedException(); }
        public Dictionary<string, string[]> getSocketValues() { throw new NotSupportedException(); }
        public void insertSocketValues(SocketFields field, string value) { throw new NotSupportedException(); }
        public List<itemNode> search(Pomocnicze.SearchSettings settings) { throw new NotSupportedException(); }
        public void saveMail(long contact_person_id, string mailbody) { throw new NotSupportedException(); }
        public DataTable getMailList() { throw new NotSupportedException(); }
        public DataTable searchMailByDate(DateTime time) { throw new NotSupportedException(); }
        public DataTable searchMailByEmail(string e_mail) { throw new NotSupportedException(); }
        public User getMailerAccout() { throw new NotSupportedException(); }
        public DataTable printingInspection() { throw new NotSupportedException(); }
        public DataTable printingTesting() { throw new NotSupportedException(); }
        public IDataSource customerFromXml(string xmlPath) { throw new NotSupportedException(); }
        public void CreateOtherTestTemplate(OtherTest template) { throw new NotSupportedException(); }
        public void CreateOtherTestTemplate2(List<TestClassBoPeldeliaZJEBAL> template) { throw new NotSupportedException(); }
        public void UpdateOtherTestTemplate(OtherTest template) { throw new NotSupportedException(); }
        public void UpdateOtherTestTemplate2(List<TestClassBoPeldeliaZJEBAL> template) { throw new NotSupportedException(); }
        public void DeleteTemplate(OtherTest template) { throw new NotSupportedException(); }
        public void CreateOtherSubTest(OtherTest template, OtherSubTest subTest) { throw new NotSupportedException(); }
        public void UpdateOtherSubTest(OtherSubTest subTest) { throw new NotSupportedException(); }
        public void DeleteOtherSubTest(OtherSubTest subTest) { throw new NotSupportedException(); }
        public void AssignNodeToTemplate(itemNode node, OtherTest Template) { throw new NotSupportedException(); }
        public OtherTest GetNodeTemplate(itemNode node) { throw new NotSupportedException(); }
        public List<OtherTest> GetAllTemplates() { throw new NotSupportedException(); }
        public OtherTest GetTestsById(long id) { throw new NotSupportedException(); }
        public void AddLimit(string key, string value) { throw new NotSupportedException(); }
        public void RemoveLimit(string key, string value) { throw new NotSupportedException(); }
        public List<string> GetLimits(string key) { throw new NotSupportedException(); }
        public void AddNewInspector(Model.Obiekty.Inspector inspector) { throw new NotSupportedException(); }
        public List<Model.Obiekty.Inspector> GetInspectors() { throw new NotSupportedException(); }
        public void UpdateInspector(Model.Obiekty.Inspector inspector) { throw new NotSupportedException(); }
        public void RemoveInspector(Model.Obiekty.Inspector inspector) { throw new NotSupportedException(); }
        public Model.Obiekty.Inspector GetDefaultInspector() { throw new NotSupportedException(); }
        public Model.Obiekty.Inspector GetInspectorById(long id) { throw new NotSupportedException(); }
    }
}
