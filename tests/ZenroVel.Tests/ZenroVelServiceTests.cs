using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Xunit;
using ZenroVel.Model;

namespace ZenroVel.Tests
{
    /// <summary>
    /// The jobs of the ZenroVel service, each through the service as Program.Main hosts it
    /// (ZenroVel.exe under mono, BasicHttpBinding with CustomPass, SQLite stand-in store) and a WCF
    /// client of its contract on loopback.
    /// </summary>
    public class ZenroVelServiceTests : IClassFixture<ServiceHostProcess>
    {
        readonly IGMSTService service;

        public ZenroVelServiceTests(ServiceHostProcess host)
        {
            service = host.Client();
        }

        long AddCustomer(string name)
        {
            return service.AddTreeItem(new Tree { Name = name, ShortName = name, Type = 0, AddDate = DateTime.Now, Customer = new Customer { City = "Kassel", Email = "office@example.org" } }, -1);
        }

        long AddNode(long customer, long parent, int type, string name, Tree node)
        {
            node.Name = name;
            node.ShortName = name;
            node.Type = type;
            node.ParentId = parent;
            node.AddDate = node.AddDate ?? DateTime.Now;
            return service.AddTreeItem(node, customer);
        }

        [Fact]
        public void Job1_StartsServesAndStops_WrongCredentialsRefused()
        {
            using (var host = new ServiceHostProcess())
            {
                IGMSTService intruder = host.Client("user", "password");
                Assert.ThrowsAny<Exception>(() => intruder.AddTreeItem(new Tree { Name = "Intruder", Type = 0, Customer = new Customer() }, -1));

                Assert.Empty(host.Client().GetCustomerList());

                host.Process.Kill();
                Assert.True(host.Process.WaitForExit(10000));
                Assert.ThrowsAny<Exception>(() => host.Client().GetCustomerList());
            }
        }

        [Fact]
        public void Job2_CustomersAndTreeNodes()
        {
            long customer = AddCustomer("Job2 customer");
            service.UpdateTreeItem(new Tree { Id = customer, Name = "Job2 customer renamed", ShortName = "J2", Type = 0, Customer = new Customer { City = "Fulda" } });
            long room = AddNode(customer, customer, 3, "Workshop", new Tree { State = 1, Room = new Room { FloorType = "Screed" } });
            long device = AddNode(customer, room, 2, "Drill", new Tree { State = 2, Device = new Device { Manufacturer = "Acme", SerialNo = "SN-42" } });

            Tree listed = service.GetCustomerList().Single(t => t.Id == customer);
            Assert.Equal("Fulda", listed.Customer.City);
            Assert.Equal("Drill", service.GetNodeById(device).Name);
            Assert.Equal("Workshop/Job2 customer renamed/Drill", service.GetNodePath(device));
            Assert.Equal(device, service.GetNodesByPhrase(2, customer, "SN-4").Single().Id);
            Assert.Equal(device, service.GetNodeByState(customer, 2).Single().Id);
            Assert.Equal(room, service.GetNodeByShortName(customer, "Workshop").Single().Id);
            Assert.Equal(room, service.GetNodeBytName(customer, "Workshop").Single().Id);
            Assert.Equal(device, service.GetNodeByType(customer, 2).Single().Id);
            Assert.Equal(2, service.GetNodesByDate(DateTime.Today, DateTime.Today, customer).Count);
            Assert.Equal(room, service.GetAllChildNodes(customer).Single().Id);
            Assert.Equal(device, service.GetAllChildNodesByType(room, 2).Single().Id);
            Assert.Equal(2, service.GetAllNodes(customer).Count);

            service.SaveCustomerSettings(customer, "Layout", "wide");
            Assert.Equal("wide", service.LoadCustomerSettings(customer, "Layout").Value);

            service.DeleteTreeItem(new Tree { Id = customer });
            Assert.Null(service.GetNodeById(customer));
        }

        [Fact]
        public void Job3_NodePhotosAndFiles()
        {
            long customer = AddCustomer("Job3 customer");
            long first = service.AddPhotoToTreeNode("photos/front.jpg", customer);
            long second = service.AddPhotoToTreeNode("photos/back.jpg", customer);
            service.AddFileToNode(customer, "files/manual.pdf");

            Assert.Equal(new List<long> { first, second }, service.GetAllNodePhotos(customer));
            Assert.Equal("photos/back.jpg", service.GetImageForNode(customer, second));
            Assert.Equal(-1, service.GetDefaultNodePhoto(customer));
            service.SetFileAsDefault(second);
            Assert.Equal(second, service.GetDefaultNodePhoto(customer));
            TreeFile file = service.GetFileForNode(customer).Single();
            Assert.Equal("files/manual.pdf", file.Name);

            service.DeleteNodePhoto(customer, first);
            service.DeleteFileFromNode(customer, file.Id);
            Assert.Equal(new List<long> { second }, service.GetAllNodePhotos(customer));
            Assert.Empty(service.GetFileForNode(customer));
        }

        [Fact]
        public void Job4_TestsWithAttachmentsAndSubTests()
        {
            long customer = AddCustomer("Job4 customer");
            long device = AddNode(customer, customer, 2, "Kettle", new Tree { Device = new Device() });
            long older = service.AddTest(new Test { TreeId = device, Evaluate = 1, DATE = DateTime.Now.AddDays(-3), Inspector = new Inspector { Name = "Job4 inspector" } });
            long test = service.AddTest(new Test { TreeId = device, Evaluate = 1, DATE = DateTime.Now, MeasuringDevice = new MeasuringDevice { Name = "Tester", SerialNo = "T-1" } });

            Assert.Equal(test, service.GetLastTestForNode(device).Id);
            Assert.Equal(test, service.GetAllTestsForNodeByDate(device, DateTime.Today, DateTime.Today, 0).Single().Id);
            Assert.Contains(service.SearchForTests(DateTime.Today.AddDays(-3), DateTime.Today, 1), t => t.Id == older);
            Test stored = service.GetLastTestForNode(device);
            stored.Sequence = "RPE;RISO";
            service.UpdateTest(stored);
            Assert.Equal("RPE;RISO", service.GetAllTestsForCustomer(customer).Single(t => t.Id == test).Sequence);

            long attachment = service.AddAttachment(test, "reports/first.pdf");
            service.UpdateAttachment(test, new Attachment { Id = attachment, Name = "second", Path = "reports/second.pdf" });
            Assert.Equal("reports/second.pdf", service.GetFileNameById(attachment));
            Assert.Equal(test, service.GetTestForAttachment(attachment).Id);

            // no results array, as the External client sends it when a test has none
            long electrical = service.AddElectricalTest(new ElectricalTest { TestID = test, Type = "RISO", ElectricalResults = null });
            service.AddElectricalResults(new ElectricalResults { Key = "RISO", Value = "250" }, electrical);
            Assert.Equal(test, service.GetTestForElectricaltest(electrical).Id);
            long other = service.AddOtherTest(test, new OtherTest { Name = "Visual", Date = DateTime.Now });
            long result = service.AddOtherTestResult(other, new OtherTestResult { Key = "Housing", Value = "ok" });
            service.UpdateOtherTestResult(result, new OtherTestResult { Key = "Housing", Value = "cracked", OtherTestID = other });
            Assert.Equal("cracked", service.GetOtherTestResults(other).Single().Value);
            long medical = service.AddMedicalTest(test, new MedicalTest { Type = "IEC 62353" }, new List<MedicalResults> { new MedicalResults { Key = "Ileak", Value = "0.1" } });
            Assert.Single(service.GetMedicalResultsForMedicalTest(medical));

            service.DeleteTest(test);
            Assert.Equal(older, service.GetAllTestsForNode(device).Single().Id);
            Assert.Empty(service.GetAsociatedTests(test));
            Assert.Empty(service.GetOtherTestForTest(test));
            Assert.Empty(service.GetMedicalTestForTest(test));
            Assert.Empty(service.GetAttachmentsForTest(test));
        }

        [Fact]
        public void Job5_CustomerAndGlobalSettings()
        {
            long customer = AddCustomer("Job5 customer");
            service.SetSettings(customer, "Job5.Language", "de");
            Assert.Equal("de", service.GetSettings(customer, "Job5.Language").Value);
            service.SetGlobalSettings("Job5.Global", "on");
            Assert.Equal("on", service.GetGlobalSettings("Job5.Global").Value);

            service.AddGlobalSetting(new GlobalSetting { ValueType = "Job5.RCD", Key = "IdN", Value = "30 mA" });
            service.AddGlobalSetting(new GlobalSetting { ValueType = "Job5.RCD", Key = "IdN", Value = "100 mA" });
            service.AddGlobalSetting(new GlobalSetting { ValueType = "Job5.RCD", Key = "In", Value = "16 A" });
            Assert.Equal(new[] { "IdN=100 mA", "In=16 A" }, service.GetGlobalSettingsByType("Job5.RCD").Select(s => s.Key + "=" + s.Value));
            Assert.Equal("16 A", service.GetGlobalSettingValue("Job5.RCD", "In").Value);
            service.DeleteGlobalSetting(new GlobalSetting { ValueType = "Job5.RCD", Key = "In" });
            Assert.Null(service.GetGlobalSettingValue("Job5.RCD", "In"));
        }

        [Fact]
        public void Job6_UsersLoginAndLog()
        {
            service.CreateUser(new User { Login = "job6", Password = "secret", Type = 1 });
            User user = service.GetUserByLogin("job6");
            Assert.Equal(user.Id, service.Login("job6", "secret").Id);
            user.Email = "job6@example.org";
            service.UpdateUser(user);
            Assert.Equal("job6@example.org", service.GetUserById(user.Id).Email);
            Assert.Contains(service.GetAllUsers(), u => u.Login == "job6");

            service.AddLogOperation(new Log { UserId = user.Id, LogSource = 1, OperationType = 2, Key = "Job6", Value = "login", Date = DateTime.Now });
            Assert.Contains(service.GetAllLoggedValues(), l => l.Key == "Job6");
            Assert.Equal("Job6", service.GetAllLoggedValuesForUser(user.Id).Single().Key);

            service.DeleteUser(user);
            Assert.Null(service.GetUserById(user.Id));
        }

        [Fact]
        public void Job7_InspectorsContactPersonsMailAndTemplates()
        {
            long inspector = service.AddNewInspector(new Inspector { Name = "Job7 inspector", IsDefault = false });
            service.AddNewInspector(new Inspector { Id = inspector, Name = "Job7 inspector renamed", IsDefault = false });
            Assert.Equal("Job7 inspector renamed", service.GetInspectorById(inspector).Name);
            Assert.Contains(service.GetAllInspectors(), i => i.Id == inspector);
            service.RemoveInspector(inspector);
            Assert.Null(service.GetInspectorById(inspector));

            long customer = AddCustomer("Job7 customer");
            service.UpdateContactPerson(new CoontactPerson { Name = "Ann", Email = "job7@example.org" });
            CoontactPerson person = service.GetAllPersons().Single(p => p.Email == "job7@example.org");
            service.UpdateContactPersonWithItemNode(new CoontactPerson { Id = person.Id, Name = "Anna", Email = "job7@example.org" }, customer);
            Assert.Equal("Anna", service.GetPersonForNode(customer).Name);
            service.SaveMail(new LoggedMail { UserId = person.Id, Value = "retest due", Date = DateTime.Now });
            Assert.Equal("retest due", service.SearchMailByEmail("job7@example.org").Single().Mail.Value);
            Assert.Contains(service.GetMailList(), m => m.Person.Id == person.Id);
            service.RemovePersonFromNode(customer);
            Assert.Null(service.GetPersonForNode(customer));
            service.DeleteContactPerson(person.Id);
            Assert.DoesNotContain(service.GetAllPersons(), p => p.Id == person.Id);

            long template = service.AddTemplate(new Template { Name = "Job7 visual", Type = "OtherTest", Values = new[] { new TemplateValues { Key = "Housing", Value = "ok", Limit = "-" } } });
            Assert.Equal("Job7 visual", service.GetTemplateById(template).Name);
            Assert.Single(service.GetAllTemplates().Single(t => t.Id == template).Values);
            long device = AddNode(customer, customer, 2, "Lamp", new Tree { Device = new Device() });
            long test = service.AddTest(new Test { TreeId = device, DATE = DateTime.Now });
            service.AddOtherTest(test, new OtherTest { Name = "Job7 visual", Date = DateTime.Now });
            Assert.Equal(new List<long> { template }, service.GetTemplatesForNode(device));
            service.DeleteTemplate(new Template { Id = template });
            Assert.Null(service.GetTemplateById(template));
        }

        [Fact]
        public void Job8_NamedTransactionsAcrossCalls()
        {
            using (var host = new ServiceHostProcess())
            {
                IGMSTService client = host.Client();
                client.OpenTransaction("commit");
                client.CreateUser(new User { Login = "kept" });
                client.CloseTransaction("commit");
                client.OpenTransaction("rollback");
                client.CreateUser(new User { Login = "dropped" });
                client.RollbackTransaction("rollback");

                Assert.NotNull(client.GetUserByLogin("kept"));
                Assert.Null(client.GetUserByLogin("dropped"));
            }
        }

        // ---- rules ----

        [Fact]
        public void DeleteTreeItem_RemovesChildrenTheirFilesTestsAndRecords()
        {
            long customer = AddCustomer("Delete customer");
            long room = AddNode(customer, customer, 3, "Cellar", new Tree { Room = new Room() });
            long device = AddNode(customer, room, 2, "Pump", new Tree { Device = new Device { SerialNo = "DEL-1" } });
            service.AddPhotoToTreeNode("photos/pump.jpg", device);
            long test = service.AddTest(new Test { TreeId = device, DATE = DateTime.Now });
            service.AddAttachment(test, "reports/pump.pdf");

            service.DeleteTreeItem(new Tree { Id = customer });

            Assert.Null(service.GetNodeById(room));
            Assert.Null(service.GetNodeById(device));
            Assert.Empty(service.GetAllNodePhotos(device));
            Assert.Empty(service.GetAllTestsForNode(device));
            Assert.Empty(service.GetAttachmentsForTest(test));
            Assert.DoesNotContain(service.GetCustomerList(), t => t.Id == customer);
        }

        [Fact]
        public void GetNodesByPhrase_SearchesRecordFieldsOfTheTypeAndNamesForOtherTypes()
        {
            long customer = AddCustomer("Phrase customer");
            long device = AddNode(customer, customer, 2, "Saw", new Tree { Device = new Device { Manufacturer = "Phrasewerk" } });
            long cabinet = AddNode(customer, customer, 12, "Phrase cabinet", new Tree());
            long otherCustomer = AddCustomer("Phrase other customer");
            AddNode(otherCustomer, otherCustomer, 2, "Saw", new Tree { Device = new Device { Manufacturer = "Phrasewerk" } });

            // the record fields are searched across customers; another customer's match comes back as a null entry
            Assert.Equal(new long?[] { device, null }, service.GetNodesByPhrase(2, customer, "werk").Select(t => t?.Id));
            Assert.Empty(service.GetNodesByPhrase(2, customer, "Saw"));
            Assert.Equal(cabinet, service.GetNodesByPhrase(12, customer, "cabinet").Single().Id);
        }

        [Fact]
        public void DateSearches_IncludeBothDaysAndFilterTestsByEvaluation()
        {
            long customer = AddCustomer("Date customer");
            long early = AddNode(customer, customer, 2, "Early", new Tree { AddDate = DateTime.Today.AddDays(-10).AddHours(8), Device = new Device() });
            long late = AddNode(customer, customer, 2, "Late", new Tree { AddDate = DateTime.Today.AddDays(-5).AddHours(23), Device = new Device() });
            AddNode(customer, customer, 2, "Today", new Tree { Device = new Device() });
            long passed = service.AddTest(new Test { TreeId = early, Evaluate = 1, DATE = DateTime.Today.AddDays(-20).AddHours(12) });
            service.AddTest(new Test { TreeId = early, Evaluate = 0, DATE = DateTime.Today.AddDays(-20).AddHours(13) });

            Assert.Equal(new[] { early, late }, service.GetNodesByDate(DateTime.Today.AddDays(-10), DateTime.Today.AddDays(-5), customer).Select(t => t.Id));
            Assert.Equal(new[] { passed }, service.SearchForTests(DateTime.Today.AddDays(-20), DateTime.Today.AddDays(-20), 1).Select(t => t.Id));
        }

        [Fact]
        public void Login_NeedsTheStoredPassword()
        {
            service.CreateUser(new User { Login = "rule.login", Password = "right" });

            Assert.NotNull(service.Login("rule.login", "right"));
            Assert.Null(service.Login("rule.login", "wrong"));
            Assert.Null(service.Login("rule.nobody", "right"));
        }

        [Fact]
        public void OpenTransaction_RefusesNamesWithSqlCommentOrSeparator()
        {
            Assert.ThrowsAny<Exception>(() => service.OpenTransaction("name;drop"));
            Assert.ThrowsAny<Exception>(() => service.OpenTransaction("name--"));
        }

        [Fact]
        public void AddTemplate_WithExistingNameAndType_UpdatesItsValues()
        {
            long first = service.AddTemplate(new Template { Name = "Rule template", Type = "OtherTest", Values = new[] { new TemplateValues { Key = "Limit", Value = "1", Limit = "2" } } });
            long valueId = service.GetTemplateById(first).Values.Single().Id;

            long second = service.AddTemplate(new Template { Name = "Rule template", Type = "OtherTest", Values = new[] { new TemplateValues { Id = valueId, Key = "Limit", Value = "5", Limit = "9" } } });

            Assert.Equal(first, second);
            TemplateValues value = service.GetAllTemplates().Single(t => t.Id == first).Values.Single();
            Assert.Equal("5", value.Value);
            Assert.Equal("9", value.Limit);
        }
    }

    /// <summary>CustomPass, the user-name validator the host runs every request through.</summary>
    public class CustomPassTests
    {
        [Fact]
        public void AcceptsTheDayCredentialsAndRefusesOthers()
        {
            string[] day = ServiceHostProcess.DayCredentials();
            var validator = new CustomPass();

            validator.Validate(day[0], day[1]);
            Assert.Throws<FaultException>(() => validator.Validate(day[0], day[0]));
            Assert.Throws<FaultException>(() => validator.Validate("", day[1]));
        }
    }
}
