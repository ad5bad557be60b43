using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Xml;
using ETCXmlParser.TestsStructure;
using Model.AutoMailer;
using Model.DostawcyDanych;
using Model.DostawcyDanych.Parsers;
using Model.Obiekty;
using Model.Pomocnicze;
using Xunit;

namespace Model.Tests
{
    /// <summary>The rules the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void ItemNodeReadsStoredValuesAsTheirTypes()
        {
            DataTable table = new DataTable();
            table.Columns.Add(itemNode.TREEFILED.TREk_1_ID.ToString(), typeof(long));
            table.Columns.Add(itemNode.TREEFILED.TRE_ElementType.ToString(), typeof(int));
            table.Columns.Add(itemNode.TREEFILED.TRE_Value1.ToString(), typeof(string));
            table.Columns.Add(itemNode.TREEFILED.TRE_Value14.ToString(), typeof(string));
            table.Rows.Add(7L, (int)itemNode.NodeType.Device, DBNull.Value, "24");
            itemNode node = new itemNode(table.Rows[0]);

            Assert.Equal(7, node.getID);
            Assert.Equal(itemNode.NodeType.Device, node.type);
            Assert.Equal(string.Empty, node.getTextValue(itemNode.TREEFILED.TRE_Value1));   // DBNull
            Assert.Null(node.getValue(itemNode.TREEFILED.TRE_Value2));                      // no such key
            Assert.Equal(-1, node.getParentID);
            Assert.Equal(24, node.GetTestsOffset());                                        // months, from Value14
            node.updateValue(itemNode.TREEFILED.TRE_Value2, "x", false);
            Assert.DoesNotContain(itemNode.TREEFILED.TRE_Value2.ToString(), node.keys);   // not added without add
        }

        [Fact]
        public void SearchCombinesTextFiltersAndKeepsDevicesDueInTheUpcomingWindow()
        {
            ProgramData program = TestData.Program;
            DataBaseManagment db = new DataBaseManagment(TestData.NewFolder() + "search.gmf");
            itemNode customer = LocalDatabaseTests.NewNode(itemNode.NodeType.Customer, "ACME", "C1", -1);
            db.addNewItemNode(customer);
            Func<string, int, itemNode> device = (name, testedMonthsAgo) =>
            {
                itemNode d = LocalDatabaseTests.NewNode(itemNode.NodeType.Device, name, name, customer.getID);
                d.updateValue(itemNode.TREEFILED.TRE_Value14, "12", true);
                db.addNewItemNode(d);
                db.addTest(new Test(-1, d.getID, DateTime.Now.AddMonths(-testedMonthsAgo).AddDays(-1), "admin", Settings.Evaluate.PASS));
                return d;
            };
            device("Drill", 12);     // due (12-month cycle) since yesterday: expired
            device("Saw", 11);       // due in about a month
            device("Drill press", 1);
            db.addNewItemNode(LocalDatabaseTests.NewNode(itemNode.NodeType.Room, "Drill room", "R1", customer.getID));

            Func<Dictionary<SearchSettings.searchOption, object>, string> names = filters =>
                string.Join(",", db.search(new SearchSettings(filters)).Select(n => n.Name).OrderBy(n => n));

            Assert.Equal("Drill,Drill press", names(new Dictionary<SearchSettings.searchOption, object>
            {
                { SearchSettings.searchOption.byName, "Drill" },
                { SearchSettings.searchOption.byType, (int)itemNode.NodeType.Device }
            }));
            Assert.Equal("Saw", names(new Dictionary<SearchSettings.searchOption, object> { { SearchSettings.searchOption.Upcoming, 40 } }));
            Assert.Equal("Drill", names(new Dictionary<SearchSettings.searchOption, object> { { SearchSettings.searchOption.Expired, 30 } }));
            db.Close();
        }

        [Fact]
        public void SecutestResultsCarryUnitsLimitsEvaluationAndTheVisualInspectionLists()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(TestData.Sample("secutest_s2.xml"));
            XmlNode device = doc.SelectSingleNode("/SECUTEST/DATABASE/CUSTOMER/DEVICE");

            List<TestPrototype> values = new GMParser(Settings.TesterModel.SecutestS2).BetterParser(device).Values.Single();

            ValueRPE rpe = values.OfType<ValueRPE>().Single();
            Assert.Equal("0.12Ω", rpe.GetResult(ValueRPE.TableField.RPE));
            Assert.Equal("0.3Ω", rpe.GetResult(ValueRPE.TableField.RPE_Max));
            Assert.Equal(Settings.Evaluate.PASS, rpe.Evaluation);
            Assert.Equal(new DateTime(2024, 3, 5, 10, 15, 0), rpe.TestDate);
            Assert.Equal(Settings.Evaluate.FAIL, values.OfType<ValueRISO>().Single().Evaluation);
            ValueVisualInspection visual = values.OfType<ValueVisualInspection>().Single();
            Assert.Equal("\u0001VDE 0701-0702", visual.GetResult(ValueVisualInspection.TableField.Checked));
            Assert.Equal("\u0001true", visual.GetResult(ValueVisualInspection.TableField.Results));
        }

        [Fact]
        public void MailerRunsOncePerDay()
        {
            ProgramData program = TestData.Program;
            string dir = TestData.NewFolder();
            ProgramSettings settings = new ProgramSettings(dir);
            User mailer = new User("mailer", "secret", string.Empty, User.userType.autoMailer) { Name = "Mailer" };
            mailer.setMail("mailer@localhost", "127.0.0.1", 25, false);
            settings.createUser(null, mailer);
            settings.prepareNewDataBase(dir + "UserData\\once" + ProgramData.Extension);
            DataBaseManagment db = new DataBaseManagment(dir + "UserData\\once" + ProgramData.Extension);
            db.addNewItemNode(LocalDatabaseTests.NewNode(itemNode.NodeType.Customer, "ACME", "C1", -1));
            program.settings = settings;

            List<Mailer.InfoType> runs = new List<Mailer.InfoType>();
            AutoResetEvent finished = new AutoResetEvent(false);
            EventHandler onFinish = (sender, e) => { runs.Add(((MailerEventArgs)e).Type); finished.Set(); };
            Mailer.finish += onFinish;
            try
            {
                program.startAutoMailer(db, settings);
                Assert.True(finished.WaitOne(30000));
                program.startAutoMailer(db.clone(), settings);
                Assert.True(finished.WaitOne(30000));
            }
            finally
            {
                Mailer.finish -= onFinish;
            }
            Assert.Equal(new[] { Mailer.InfoType.NoData, Mailer.InfoType.AlreadySend }, runs.ToArray());
        }
    }
}
