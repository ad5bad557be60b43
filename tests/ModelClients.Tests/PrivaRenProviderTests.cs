using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Model.DostawcyDanych;
using Model.Obiekty;
using Model.Pomocnicze;
using Xunit;
using static Model.DostawcyDanych.Settings;

namespace ModelClients.Tests
{
    /// <summary>Job 1: PrivaRenHandler, the PrivaRen provider, against the running engine over its pipe.</summary>
    public class PrivaRenProviderTests : IClassFixture<PrivaRenHost>
    {
        private readonly PrivaRenHost _host;

        public PrivaRenProviderTests(PrivaRenHost host)
        {
            _host = host;
        }

        internal static itemNode Node(string name, string shortName, itemNode.NodeType type, long parent)
        {
            var node = new itemNode(new Dictionary<string, object>());
            node.Name = name;
            node.ShortName = shortName;
            node.type = type;
            node.getParentID = parent;
            return node;
        }

        private static PrivaRenHandler AddCustomer(PrivaRenHandler engine, string name, string shortName)
        {
            itemNode customer = Node(name, shortName, itemNode.NodeType.Customer, -1);
            engine.addNewItemNode(customer);
            return new PrivaRenHandler(PrivaRenHost.Url, false, customer.getID);
        }

        [Fact]
        public void PrivaRenJob_FirstStartOnSQLiteThenUsersCustomersNodesTestsPersonsSettingsAndSearch()
        {
            Assert.True(_host.WasFirstStart);
            Assert.True(File.Exists(_host.Store));
            var engine = new PrivaRenHandler(PrivaRenHost.Url, false, 0);
            Assert.False(engine.isFirstStart());

            var admin = new User("admin", "admin", string.Empty, User.userType.admin) { Name = "ADMIN" };
            Assert.True(engine.createUser(admin, admin));
            Assert.Equal(User.userType.admin, engine.login("admin", "admin").uType);

            PrivaRenHandler customer = AddCustomer(engine, "Customer P", "CP");
            Assert.Equal("Customer P | CP", customer.getCustomerInfo());
            itemNode device = Node("Drill", "D1", itemNode.NodeType.Device, customer.CustomerId);
            customer.addNewItemNode(device);
            Assert.Equal("Drill", customer.getChildNodes(customer.getCustomer()).Single().Name);

            var test = new Test(0, device.getID, DateTime.Now, "admin", Evaluate.PASS);
            customer.addTest(test);
            Assert.Equal(Evaluate.PASS, customer.getTestForNode(device).Single().Evaluate);

            engine.addNewContactPerson(new ContactPerson { Name = "Anna", Surrname = "Nowak", eMail = "anna@example.com" }, device);
            Assert.Equal("Anna", engine.getAsociatedPerson(device).Name);

            engine.setValue("Logo", "logo.png");
            Assert.Equal("logo.png", engine.getValue("Logo", string.Empty));

            var byPhrase = new SearchSettings(new Dictionary<SearchSettings.searchOption, object> { { SearchSettings.searchOption.byPhrase, "Drill" } });
            Assert.Equal(device.getID, customer.search(byPhrase).Single().getID);
            Assert.Contains(engine.getCustomerList(), c => c.Name == "Customer P");
        }

        [Fact]
        public void Login_WithAWrongPasswordOrUnknownUser_GivesNoUser()
        {
            var engine = new PrivaRenHandler(PrivaRenHost.Url, false, 0);
            var user = new User("inspector", "secret", string.Empty, User.userType.normal) { Name = "Inspector" };
            engine.createUser(user, user);

            Assert.NotNull(engine.login("inspector", "secret"));
            Assert.Null(engine.login("inspector", "Secret"));
            Assert.Null(engine.login("nobody", "secret"));
        }

        // The engine keeps a template's values as a whole: a sub-test is added or removed by sending
        // the owning template again.
        [Fact]
        public void OtherSubTests_AreAddedToAndRemovedFromTheirTemplate()
        {
            var engine = new PrivaRenHandler(PrivaRenHost.Url, false, 0);
            var template = new OtherTest { Name = "Visual check", _TestList = new List<OtherSubTest>() };
            var casing = new OtherSubTest { Name = "Casing", Owner = template };
            casing.AddValue(OtherSubTest.TreeField.MyST_Limit, "no cracks");
            template.TestList.Add(casing);
            engine.CreateOtherTestTemplate(template);
            template.ID = engine.GetAllTemplates().Single(t => t.Name == "Visual check").ID;

            var cable = new OtherSubTest { Name = "Cable", Owner = template };
            cable.AddValue(OtherSubTest.TreeField.MyST_Limit, "no cuts");
            engine.CreateOtherSubTest(template, cable);
            OtherTest stored = engine.GetTestsById(template.ID);
            Assert.Equal(new[] { "Casing", "Cable" }, stored.TestList.Select(s => s.Name));
            Assert.Equal("no cuts", stored.TestList[1].GetTextValue(OtherSubTest.TreeField.MyST_Limit));

            template.TestList.Add(cable);
            engine.DeleteOtherSubTest(casing);
            Assert.Equal(new[] { "Cable" }, engine.GetTestsById(template.ID).TestList.Select(s => s.Name));
        }

        [Fact]
        public void CustomerFromXml_GivesTheEngineCustomerOfAMeterFileOrNone()
        {
            var engine = new PrivaRenHandler(PrivaRenHost.Url, false, 0);
            string file = Path.Combine(Path.GetDirectoryName(typeof(PrivaRenProviderTests).Assembly.Location), "Data", "customer.xml");
            Assert.Null(engine.customerFromXml(file));

            PrivaRenHandler factory = AddCustomer(engine, "Factory", "FC");
            Assert.Equal(factory.CustomerId, engine.customerFromXml(file).getCustomer().getID);
        }

        // ServiceExtension stores a node's values as TreeValues under per-type keys; a type without
        // keys (Group) keeps only the common fields.
        [Fact]
        public void NodeValues_GoThroughTheEngineUnderTheirTypesKeysOnly()
        {
            PrivaRenHandler customer = AddCustomer(new PrivaRenHandler(PrivaRenHost.Url, false, 0), "Customer R", "CR");
            itemNode room = Node("Lab", "R1", itemNode.NodeType.Room, customer.CustomerId);
            room.updateValue(itemNode.TREEFILED.TRE_Value1, "5.5", true);
            room.updateValue(itemNode.TREEFILED.TRE_Value8, "R10", true);
            itemNode group = Node("Spare", "G1", itemNode.NodeType.Group, customer.CustomerId);
            group.updateValue(itemNode.TREEFILED.TRE_Value1, "kept?", true);
            customer.addNewItemNode(room);
            customer.addNewItemNode(group);

            itemNode roomBack = customer.getNodeById(room.getID);
            Assert.Equal("5.5", roomBack.getTextValue(itemNode.TREEFILED.TRE_Value1));
            Assert.Equal("R10", roomBack.getTextValue(itemNode.TREEFILED.TRE_Value8));
            itemNode groupBack = customer.getNodeById(group.getID);
            Assert.Equal("Spare", groupBack.Name);
            Assert.Equal(string.Empty, groupBack.getTextValue(itemNode.TREEFILED.TRE_Value1));
        }
    }
}
