using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DranelorFetcher.Structures.Base;
using Model;
using Model.DostawcyDanych;
using Model.DostawcyDanych.EXTERNAL;
using Model.Obiekty;
using Xunit;
using static Model.DostawcyDanych.Settings;

// ProgramData keeps program-wide state in statics and there is one engine pipe, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Controler.Tests
{
    /// <summary>
    /// The desktop program's start as frmMain makes it: new Controler(), its callbacks, then
    /// prepareControler(view) against a running PrivaRen that has never been set up.
    /// </summary>
    public sealed class StartedProgram : System.IDisposable
    {
        public readonly PrivaRenHost Host = new PrivaRenHost();
        public readonly FakeView View = new FakeView { EngineUrl = PrivaRenHost.Url };
        public readonly Controler Controler;
        public int FirstStarts, Logins, Disconnects;

        public StartedProgram()
        {
            Controler = Start(View);
        }

        /// <summary>A start of the program against the engine, with the callbacks frmMain sets.</summary>
        public Controler Start(FakeView view)
        {
            var controler = new Controler();
            // the first-start wizard: the engine keeps its data in a SQLite store
            controler.firstStart = () => { FirstStarts++; PrivaRenHandler.statusDB = true; };
            controler.logUser = () => Logins++;
            controler.disconnectedFromSerwer = () => Disconnects++;
            controler.prepareControler(view);
            return controler;
        }

        public itemNode AddNode(string name, string shortName, itemNode.NodeType type, itemNode parent)
        {
            var node = new itemNode(new Dictionary<string, object>()) { Name = name, ShortName = shortName, type = type, getParentID = parent.getID };
            Controler.AddNewNode(node);
            return node;
        }

        public void Dispose()
        {
            Controler.closeApplication();
            Host.Dispose();
        }
    }

    public class ControlerTests : IClassFixture<StartedProgram>
    {
        private readonly StartedProgram _program;
        private readonly Controler _controler;

        public ControlerTests(StartedProgram program)
        {
            _program = program;
            _controler = program.Controler;
        }

        private itemNode NewCustomer(string name, string shortName)
        {
            var customer = new itemNode(new Dictionary<string, object>()) { Name = name, ShortName = shortName, type = itemNode.NodeType.Customer, getParentID = -1 };
            _controler.AddNewCustomer(customer);
            return customer;
        }

        [Fact]
        public void StartOnNewEngineRunsFirstStartCreatesAdminAndOpensWithoutFailView()
        {
            Assert.Equal(1, _program.FirstStarts);
            Assert.Equal(0, _program.Logins);
            Assert.Equal(0, _program.Disconnects);
            Assert.Null(_program.View.FailView);
            Assert.True(_program.View.LocalFilesImported);
            Assert.Equal("admin", _controler.USER.LOGIN);
            Assert.Equal(ProgramData.DataProviderType.BRITELIN, _controler.providerType);
            Assert.NotNull(_controler.CommunicationHandler);

            itemNode customer = NewCustomer("Customer A", "CA");
            Assert.Equal(customer.getID, _controler.CurrentCustomer.getID);
            Assert.Contains(_controler.getCustomerList(), c => c.Name == "Customer A");
        }

        [Fact]
        public void ShortNameIsRefusedOnlyWhenAnotherNodeOfTheCustomerHoldsIt()
        {
            itemNode customer = NewCustomer("Customer S", "CS");
            // (the engine looks short names up in lower case)
            itemNode drill = _program.AddNode("Drill", "d1", itemNode.NodeType.Device, customer);
            itemNode saw = _program.AddNode("Saw", "d2", itemNode.NodeType.Device, customer);

            Assert.True(_controler.ValidateNodeShortName(drill, "d1"));     // its own
            Assert.False(_controler.ValidateNodeShortName(saw, "d1"));      // another node's
            Assert.True(_controler.ValidateNodeShortName(saw, "d3"));       // nobody's
        }

        [Fact]
        public void StructureGuardIsKeptWithTheCustomerAndRestoredWhenItIsOpened()
        {
            NewCustomer("Customer G", "CG");
            _controler.PerformStructureGuard(true);
            _controler.PerformProfitestStructureGuard(false);
            Assert.Equal(new[] { "Structure True", "Profitest False" }, _program.View.Guards.Skip(_program.View.Guards.Count - 2));

            _program.View.Guards.Clear();
            itemNode stored = _controler.getCustomerList().Single(c => c.Name == "Customer G");
            _controler.changeCustomer(stored);
            Assert.Equal(new[] { "Structure True", "Profitest False" }, _program.View.Guards);
        }

        [Fact]
        public void EpInstromFileIsImportedUnderTheCurrentCustomerWithLinkedFields()
        {
            itemNode customer = NewCustomer("Customer I", "CI");
            var nodes = new EtcImporter(_controler).Parse(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Data", "sample_epinstrom.xml"));

            new Contrtoler.Parsers.GFManager(_controler).BeginParse(nodes[0], _controler.DataSource, null);

            List<itemNode> children = _controler.getChilds(_controler.DataSource.getCustomer());
            itemNode cabinet = children.Single(n => n.Name == "Main cabinet");
            Assert.Equal("D1", cabinet.ShortName);
            itemNode rcd = _controler.getChilds(cabinet).Single(n => n.Name == "RCD 1");
            Assert.Equal("R1", rcd.ShortName);
        }

        [Fact]
        public void GroupedMeterResultsMakeOneTestWithTheLastEvaluationThatIsNotPass()
        {
            itemNode customer = NewCustomer("Customer T", "CT");
            itemNode heater = _program.AddNode("Heater", "h1", itemNode.NodeType.Device, customer);
            var results = new List<TestMemoryNode>
            {
                new TestMemoryNode { Evaluation = MemoryStructure.Evaluate.Pass },
                new TestMemoryNode { Evaluation = MemoryStructure.Evaluate.Fail },
                new TestMemoryNode { Evaluation = MemoryStructure.Evaluate.Pass }
            };

            new Contrtoler.Parsers.GFManager(_controler).BeginParse(new Dictionary<itemNode, List<TestMemoryNode>> { { heater, results } }, _controler.DataSource);

            Assert.Equal(Evaluate.FAIL, _controler.getLastTestForNode(heater).Evaluate);
        }

        [Fact]
        public void RestoreOfAnOldBackupImportsItsCustomerFilesIntoTheEngine()
        {
            // an old backup: a zip of the local program's customer files
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N")) + "/";
            System.IO.Directory.CreateDirectory(dir + "UserData");
            string file = dir + "UserData/old" + ProgramData.Extension;
            new ProgramSettings(dir).prepareNewDataBase(file);
            var local = new DataBaseManagment(file);
            local.addNewItemNode(new itemNode(new Dictionary<string, object>()) { Name = "Old Customer", ShortName = "oc", type = itemNode.NodeType.Customer, getParentID = -1 });
            local.Close();
            string backup = System.IO.Path.GetTempPath() + System.Guid.NewGuid().ToString("N") + ".gdbc";
            System.IO.Compression.ZipFile.CreateFromDirectory(dir, backup);

            Assert.True(_controler.Restore(backup));

            Assert.Contains(_controler.getCustomerList(), c => c.Name == "Old Customer");
        }

        [Fact]
        public void NextStartSkipsFirstStartAndSwitchToLocalDatabaseIsStored()
        {
            var view = new FakeView { EngineUrl = PrivaRenHost.Url };
            Controler next = _program.Start(view);
            Assert.Equal(1, _program.FirstStarts);
            Assert.Equal("admin", next.USER.LOGIN);

            next.changeProviderType(ProgramData.DataProviderType.SQLITE, new BRITELINConnectionInfo());
            Assert.Equal(ProgramData.DataProviderType.SQLITE, next.providerType);
            XmlNode stored = new ProgramData().DatabaseSettings;
            Assert.Equal(((int)ProgramData.DataProviderType.SQLITE).ToString(), stored.Attributes["TYPE"].Value);
            next.changeProviderType(ProgramData.DataProviderType.BRITELIN, new BRITELINConnectionInfo());
        }
    }

    public class EngineDownTests
    {
        [Fact]
        public void StartWithEngineDownShowsFailViewAndStillPreparesMeterImport()
        {
            // Over http, as the program's http option does: a named pipe that nobody serves is waited
            // for without end under Mono, a closed loopback port answers at once.
            var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            port.Start();
            string url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)port.LocalEndpoint).Port + "/BRITELIN";
            port.Stop();
            var view = new FakeView { EngineUrl = url, UseHttpBinding = true };
            var controler = new Controler();
            int disconnects = 0;
            controler.disconnectedFromSerwer = () => disconnects++;

            controler.prepareControler(view);

            Assert.Equal(1, disconnects);
            Assert.Equal(ViewErrorType.OLD_PROGRAM, view.FailView);
            Assert.NotNull(controler.CommunicationHandler);     // GFManager read its embedded DranelorLinks.xml
        }
    }
}
