using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using PrivaRen.Communication;
using PrivaRen.Database.Structure;
using Xunit;

namespace PrivaRen.Tests
{
    /// <summary>The jobs of the WCF contract, through the service class the host serves, on a SQLite store.</summary>
    public class ServiceJobTests
    {
        private readonly BRITELINService srv = new BRITELINService();
        private readonly string db = Store.NewDatabase();

        private Tree Add(int type, string shortName, Tree parent, string cycle = null)
        {
            var node = new Tree { Type = type, ShortName = shortName, Name = shortName };
            if (parent != null)
            {
                node.CustomerId = parent.CustomerId > 0 ? parent.CustomerId : parent.TreeId;
                node.ParentId = parent.TreeId;
            }
            if (cycle != null)
                node.TreeValues.Add(new TreeValue { Key = "Cycle", Value = cycle });
            Tree added = srv.AddTreeItem(node);
            added.CustomerId = node.CustomerId; // read back as -1: the node's Customer link is never set
            return added;
        }

        [Fact]
        public void DatabaseSetup_PointsTheServiceAtTheStore()
        {
            SettingsProvider.ConnectionString = "";
            Assert.True(srv.IsFirstStart());

            Assert.True(srv.RefreshDatabaseSettings(db));
            Assert.False(srv.IsFirstStart());
            Assert.True(srv.IsConnectionStringValid());
            Assert.True(srv.SetLocalConnectionString(@"Server=.\SQLExpress;Database=PrivaRenDb;User Id=privaren;Password=p;"));
            Assert.Equal(@"Server=.\SQLExpress;Database=PrivaRenDb;User Id=privaren;Password=p;", srv.GetLocalConnectionString());
        }

        [Fact]
        public void DatabaseUserAndName_AreReadFromASqlServerConnectionString()
        {
            SettingsProvider.ConnectionString = @"Server=.\SQLExpress;Database=PrivaRenDb;User Id=privaren;Password=p;";

            Assert.Equal("privaren", srv.GetDatabaseUserName());
            Assert.Equal("PrivaRenDb", srv.GetDatabaseName());
        }

        [Fact]
        public void StoreChoice_FollowsTheConnectionString()
        {
            using (var local = srv.returnContext(db))
            using (var server = srv.returnContext(@"Server=.\SQLExpress;Database=PrivaRenDb;User Id=privaren;Password=p;"))
            {
                Assert.IsType<PrivaRen.Database.BRITELINContextSqLite>(local);
                Assert.IsType<PrivaRen.Database.BRITELINContext>(server);
            }
        }

        [Fact]
        public void Tree_AddUpdateChildrenSettingsAndDelete()
        {
            Tree customer = Add(0, "C", null);
            Tree room = Add(3, "R", customer);
            Tree device = Add(2, "D", room, "12");

            Tree edit = srv.GetTreeById(device.TreeId, false);
            edit.Name = "Drill";
            edit.CustomerId = customer.TreeId; // a node read back carries CustomerId -1 (its Customer link is never set)
            edit.TreeValues.Single().Value = "6";
            Assert.True(srv.UpdateItem(edit));

            Tree stored = srv.GetTreeById(device.TreeId, false);
            Assert.Equal("Drill", stored.Name);
            Assert.Equal("6", stored.TreeValues.Single().Value);
            Assert.Equal(new[] { customer.TreeId }, srv.GetCustomerList());
            Assert.Single(srv.GetNodeChilds(room.TreeId));
            Assert.Single(srv.GetNodeChildsByType(room.TreeId, 2));
            Assert.Empty(srv.GetNodeChildsByType(room.TreeId, 3));
            Assert.True(srv.HasChilds(room.TreeId));
            Assert.Equal(2, srv.GetAllNodes(customer.TreeId).Length);

            Assert.True(srv.SaveCustomerSettings(customer.TreeId, "Color", "red"));
            Assert.Equal("red", srv.LoadCustomerSetting(customer.TreeId, "Color").Value);

            Assert.True(srv.DeleteItemNode(customer.TreeId));
            Assert.Empty(srv.GetCustomerList());
            Assert.Null(srv.GetTreeById(device.TreeId, false));
        }

        [Fact]
        public void DeleteItemNode_RemovesTheSubtreeWithValuesAndTestsButNotSiblings()
        {
            Tree customer = Add(0, "C", null);
            Tree room = Add(3, "R", customer);
            Tree device = Add(2, "D", room, "12");
            Tree sibling = Add(3, "R2", customer);
            long testId = srv.AddTest(new Test { TreeId = device.TreeId, TestDate = DateTime.Now, Evaluation = 1 });
            var m = new Measurment { TestId = testId, Date = DateTime.Now, Type = 1, SubType = "RLO" };
            m.MeasurmentValues.Add(new MeasurmentValue { Key = "R", Value = "0.1" });
            srv.AddMeasurment(m);

            Assert.True(srv.DeleteItemNode(room.TreeId));

            Assert.Null(srv.GetTreeById(device.TreeId, false));
            Assert.NotNull(srv.GetTreeById(sibling.TreeId, false));
            Assert.Equal(0L, Store.Scalar(db, "SELECT COUNT(*) FROM TreeValue"));
            Assert.Equal(0L, Store.Scalar(db, "SELECT COUNT(*) FROM Test"));
            Assert.Equal(0L, Store.Scalar(db, "SELECT COUNT(*) FROM MeasurmentValue"));
        }

        [Fact]
        public void NodeFiles_AddListDownloadSetDefaultAndDelete()
        {
            Tree device = Add(2, "D", Add(0, "C", null));
            WCFFileHandler added = srv.AddFileToNode(new WCFFileHandler { TreeId = device.TreeId, FileType = (int)TreeFile.FileTypes.Photo, FileName = "photo.jpg", Length = 3, Date = DateTime.Now, FileByteStream = new MemoryStream(new byte[] { 1, 2, 3 }) });

            Assert.Equal(new[] { added.Id }, srv.GetFilesForNode(device.TreeId, -1));
            using (WCFFileHandler download = srv.DownloadFile(new WCFFileHandler { Id = added.Id }))
            {
                var bytes = new MemoryStream();
                download.FileByteStream.CopyTo(bytes);
                Assert.Equal(new byte[] { 1, 2, 3 }, bytes.ToArray());
            }
            Assert.Equal("photo.jpg", srv.GetFileDescription(new WCFFileHandler { Id = added.Id }).FileName.Split('\\').Last());
            Assert.True(srv.SetPhotoAsDefault(device.TreeId, added.Id));
            Assert.Equal(new[] { added.Id }, srv.GetFilesForNode(device.TreeId, (int)TreeFile.FileTypes.DefaultPhoto));

            string path = (string)Store.Scalar(db, "SELECT FilePath FROM TreeFile");
            Assert.True(srv.DeleteItemFile(device.TreeId, added.Id));
            Assert.Empty(srv.GetFilesForNode(device.TreeId, -1));
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void TestsAndMeasurments_AddUpdatePhotoReportValuesAndRemove()
        {
            Tree device = Add(2, "D", Add(0, "C", null));
            long testId = srv.AddTest(new Test { TreeId = device.TreeId, TestDate = DateTime.Now, Evaluation = 1, Inspector = "Ann" });
            long rlo = 0;
            foreach (string subType in new[] { "RLO", "U", "IDN_ta" })
            {
                var m = new Measurment { TestId = testId, Date = DateTime.Now, Type = (int)Measurment.MeasurmentType.Electrical, SubType = subType, Evaluate = 1 };
                m.MeasurmentValues.Add(new MeasurmentValue { Key = "V", Value = "0.1" });
                long id = srv.AddMeasurment(m);
                if (subType == "RLO") rlo = id;
            }

            Test test = srv.GetLastTestForNode(device.TreeId);
            test.Inspector = "Bob";
            Assert.True(srv.UpdateTest(test));
            Assert.Equal("Bob", srv.GetItemTests(device.TreeId).Single().Inspector);
            Measurment edit = srv.GetMeasurmentsForTest(testId, 1).Single(x => x.MeasurmentId == rlo);
            edit.MeasurmentValues.Single().Value = "0.2";
            Assert.True(srv.UpdateMeasurment(edit));
            Assert.Equal("0.2", srv.GetMeasurmentsForTest(testId, 1).Single(x => x.MeasurmentId == rlo).MeasurmentValues.Single().Value);

            Assert.Equal("RLO", srv.GetGroundingValues(device.TreeId).Single().SubType);
            Assert.Equal("U", srv.GetDCUValue(device.TreeId).SubType);
            Assert.Equal("U", srv.GetPlugUValue(device.TreeId).SubType);
            Assert.Single(srv.GetACMeasurmentValues(device.TreeId));
            Assert.Single(srv.GetRCDValues(device.TreeId), x => x != null);

            // A test photo is the ExternalFile measurment that 008 reads back.
            WCFFileHandler photo = srv.AddExternalFile(new WCFFileHandler { TestId = testId, FileName = "test.jpg", Date = DateTime.Now, FileByteStream = new MemoryStream(new byte[] { 9, 9 }) });
            using (WCFFileHandler back = srv.GetExternalFile(new WCFFileHandler { Id = photo.Id }))
                Assert.Equal(2, back.Length);
            Assert.Equal(photo.Id, srv.GetMeasurmentsForTest(testId, (int)Measurment.MeasurmentType.ExternalFile).Single().MeasurmentId);

            Assert.True(srv.RemoveMeasurments(rlo));
            Assert.Equal(2, srv.GetMeasurmentsForTest(testId, 1).Length);
            Assert.True(srv.RemoveTest(testId));
            Assert.Empty(srv.GetItemTests(device.TreeId));
        }

        [Fact]
        public void Search_NodesUntestedNodesAndTests()
        {
            Tree customer = Add(0, "C", null);
            Tree drill = Add(2, "D1", customer, "12");
            Tree saw = Add(2, "D2", customer, "12");
            srv.AddTest(new Test { TreeId = drill.TreeId, TestDate = DateTime.Now.AddDays(-1), Evaluation = 1 });

            Assert.Equal(new[] { drill.TreeId }, srv.SearchForNodes(new SearchSettings { CustomerId = customer.TreeId, Phrase = "d1", CheckShortName = true }).Select(t => t.TreeId));
            Assert.Equal(new[] { saw.TreeId }, srv.SearchForNodes2(new SearchSettings { CustomerId = customer.TreeId }).Select(t => t.TreeId));
            Assert.Single(srv.SearchForTests(DateTime.Now.AddDays(-2), DateTime.Now, 1, customer.TreeId));
            Assert.Empty(srv.SearchForTests(DateTime.Now.AddDays(-2), DateTime.Now, -1, customer.TreeId));
        }

        [Fact]
        public void SearchForNodes_ExpiredAndUpcomingFollowCycleAndTestOffset()
        {
            Tree customer = Add(0, "C", null);
            Tree longOverdue = Add(2, "A", customer, "6");
            Tree justOverdue = Add(2, "B", customer, "6");
            Tree notDue = Add(2, "C", customer, "6");
            srv.AddTest(new Test { TreeId = longOverdue.TreeId, TestDate = DateTime.Now.AddMonths(-7), Evaluation = 1 });
            srv.AddTest(new Test { TreeId = justOverdue.TreeId, TestDate = DateTime.Now.AddMonths(-6).AddDays(-5), Evaluation = 1 });
            srv.AddTest(new Test { TreeId = notDue.TreeId, TestDate = DateTime.Now.AddMonths(-1), Evaluation = 1 });
            srv.SetGlobalSettings("TestOffset", "14", null);

            var expired = srv.SearchForNodes(new SearchSettings { CustomerId = customer.TreeId, CheckExpires = true });
            var upcoming = srv.SearchForNodes(new SearchSettings { CustomerId = customer.TreeId, CheckUpcomming = true });

            Assert.Equal(new[] { "A", "B" }, expired.Select(t => t.ShortName).OrderBy(s => s));
            Assert.Equal(new[] { "A" }, upcoming.Select(t => t.ShortName));
        }

        [Fact]
        public void SearchForNodes_ByValuesExactShortNameAndContactPerson()
        {
            Tree customer = Add(0, "C", null);
            Tree drill = srv.AddTreeItem(new Tree { Type = 2, ShortName = "D1", CustomerId = customer.TreeId, ParentId = customer.TreeId, TreeValues = { new TreeValue { Key = "Producer", Value = "Bosch" } } });
            Tree saw = Add(2, "s2", customer);
            srv.AddPerson(new Person { Name = "Jan", Surrname = "Kowalski" }, saw.TreeId);

            Assert.Equal(new[] { drill.TreeId }, srv.SearchForNodes(new SearchSettings { CustomerId = customer.TreeId, Phrase = "bosch", CheckOtherValues = true }).Select(t => t.TreeId));
            Assert.Equal(new[] { saw.TreeId }, srv.SearchForNodes(new SearchSettings { CustomerId = customer.TreeId, Phrase = "S2", CheckShortNameOnly = true }).Select(t => t.TreeId));
            Assert.Empty(srv.SearchForNodes(new SearchSettings { CustomerId = customer.TreeId, Phrase = "s", CheckShortNameOnly = true }));
            Assert.Equal(new[] { saw.TreeId }, srv.SearchForNodes(new SearchSettings { CustomerId = customer.TreeId, Phrase = "kowal", CheckContactPerson = true }).Select(t => t.TreeId));
        }

        [Fact]
        public void SettingsLookupsLimitsTemplatesAndInspectors()
        {
            Tree device = Add(2, "D", Add(0, "C", null));
            Assert.True(srv.SetGlobalSettings("Lang", "EN", new byte[] { 1 }));
            Assert.Equal("EN", srv.GetGlobalSettings("Lang").Value);

            srv.AddAdditionalValue(new AdditionalValue { Key = "IdeltaN", Type = AdditionalValue.ValueType.RCD, Value = "30 mA" });
            Assert.Equal("30 mA", srv.GetValueByType(AdditionalValue.ValueType.RCD).Single().Value);
            Assert.True(srv.RemoveSingleValue("IdeltaN", "30 mA", AdditionalValue.ValueType.RCD));
            Assert.Empty(srv.GetValueByType(AdditionalValue.ValueType.RCD));

            Assert.True(srv.AddLimit("RLO", "0.3"));
            Assert.Equal("0.3", srv.GetLimits("RLO").Single().Value);
            Assert.True(srv.RemoveLimit("RLO", "0.3"));

            long project = srv.AddNewTemplate(new Template { Name = "P", Type = (int)Template.TemplateType.Project, Description = "" });
            Assert.Equal((int)Template.TemplateType.DefaultProject, srv.GetTemplateById(project).Type);
            long deviceTemplate = srv.AddNewTemplate(new Template { Name = "Other test", Type = (int)Template.TemplateType.ItemNode, Selector = device.TreeId, Description = "", TemplateValues = { new TemplateValue { Key = "k", Value = "v" } } });
            Assert.Equal(deviceTemplate, srv.GetTemplate(device.TreeId, Template.TemplateType.DeviceTemplate).TemplateId);
            Assert.True(srv.DeleteTemplate(project));
            Assert.Single(srv.GetAllTemplates());

            long inspector = srv.AddInspector(new Inspector { Name = "Ann", IsDefault = true });
            Assert.Equal("Ann", srv.GetDefaultInspector().Name);
            Assert.True(srv.UpdateInspector(new Inspector { InspectorId = inspector, Name = "Bob", IsDefault = false }));
            Assert.Null(srv.GetDefaultInspector());
            Assert.True(srv.RemoveInspector(new Inspector { InspectorId = inspector }));
            Assert.Empty(srv.GetInspectors());
        }

        [Fact]
        public void ContactPersons_AddLinkUnlinkUpdateAndDelete()
        {
            Tree customer = Add(0, "C", null);
            Tree device = Add(2, "D", customer);
            long person = srv.AddPerson(new Person { Name = "Jan", Surrname = "Kowalski", Email = "jan@localhost" }, device.TreeId);

            Assert.Equal("Jan", srv.GetNodePersons(device.TreeId).Name);
            Assert.True(srv.AddOrRemovePersonToNode(person, customer.TreeId, false));
            Assert.Equal(person, srv.GetNodePersons(customer.TreeId).PersonId);
            Assert.True(srv.AddOrRemovePersonToNode(person, customer.TreeId, true));
            Assert.Null(srv.GetNodePersons(customer.TreeId));
            Assert.True(srv.RemovePersonFromNode(device.TreeId));
            Assert.Null(srv.GetNodePersons(device.TreeId));

            Person edit = srv.GetAllPersons().Single();
            edit.PhoneNumber = "123";
            Assert.True(srv.UpdatePerson(edit));
            Assert.Equal("123", srv.GetAllPersons().Single().PhoneNumber);
            Assert.True(srv.DeletePerson(person));
            Assert.Empty(srv.GetAllPersons());
        }

        [Fact]
        public void UsersAndAuditLog()
        {
            long user = srv.CreateBRITELINUser(new BRITELINUser { Login = "admin", Password = "x", Email = "admin@localhost" });
            BRITELINUser edit = srv.GetUserByLogin("admin");
            edit.Email = "boss@localhost";
            Assert.True(srv.UpdateBritelinUser(edit));
            Assert.Equal("boss@localhost", srv.GetUserById(user).Email);

            Assert.True(srv.AppendLog(new BRITELINLog { CallerId = user, LogDate = DateTime.Now, Type = 1, Key = "1", Value = "added" }));
            Assert.Equal("added", srv.GetLogForUser(user).Single().Value);
            Assert.Single(srv.GetAllLogs());

            Assert.True(srv.DeleteBRITELINUser(user));
            Assert.Empty(srv.GetAllUsers());
        }

        [Fact]
        public void Endpoints_AreKeptInTheRegistry()
        {
            Registry.LocalMachine.OpenSubKey("Software", true).CreateSubKey("PrivaRen").DeleteSubKeyTree("Endpoints", false);

            Assert.True(srv.AddNewEndPoint("web", "http://127.0.0.1", "18080"));
            Assert.Equal(new[] { "net.pipe://localhost/BRITELINPipe/", "http://127.0.0.1:18080/web" }, srv.GetAllEndpoints());
            Assert.False(srv.AddNewEndPoint("web2", "http://localhost", "18080"));
            Assert.False(srv.AddNewEndPoint("ftp", "ftp://127.0.0.1", "18081"));
        }

        [Fact]
        public void SqlServerOnlyMaintenance_FailsOnTheSQLiteStore()
        {
            // BACKUP DATABASE and the "Trees" table are SQL Server's; the SQLite store has neither.
            Assert.Null(srv.CreateBackup());
            Assert.ThrowsAny<Exception>(() => srv.RepairDB());
        }
    }
}
