using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Model.DostawcyDanych;
using Model.ExportToCVS;
using Model.Obiekty;
using Model.Pomocnicze;
using Xunit;

namespace Model.Tests
{
    /// <summary>Job 3: CSV texts and an .xls workbook made from an imported customer.</summary>
    public class ExportTests
    {
        [Fact]
        public void CsvAndXlsExportsOfImportedTests()
        {
            ProgramData program = TestData.Program;
            string dir = TestData.NewFolder();
            string sample = TestData.Sample("secutest_s2.xml");
            DataBaseManagment db = new DataBaseManagment(dir + "export.gmf");
            db.addNewItemNode(Settings.customerFromXml(sample));
            db.importStructure(sample, Settings.TesterModel.SecutestS2);
            itemNode customer = db.getCustomer();
            itemNode device = db.getChildNodes(customer).Single();
            List<Test> tests = db.getTestForNode(device);

            string testsCsv = TestToCvs.ExportToCVS(device, tests, db, program.lang);
            Assert.Contains("Kettle;D-100", testsCsv);
            Assert.Contains("RPE;", testsCsv);
            Assert.Contains("RPE_Max:0.3Ω", testsCsv);

            string treeCsv = TreeNodesToCVS.Export(program.lang, Settings.ExportSettings.testsOnly, customer, db);
            Assert.Contains("Workshop;C-S2", treeCsv);
            Assert.Contains("RISO;RISO:500000Ω;RISO_Min:1000000Ω;", treeCsv);   // the device's tests under the customer     // the device's tests below the customer

            SearchSettings search = new SearchSettings(new Dictionary<SearchSettings.searchOption, object> { { SearchSettings.searchOption.byName, "Kettle" } });
            string searchCsv = SearchResultToFile.ToCVS(db.search(search), dir + "search.csv", search, program.lang);
            Assert.Contains("Found;1;", searchCsv);

            File.WriteAllText(dir + "manual.pdf", "%PDF");
            ValueBinary attachment = new ValueBinary(dir + "manual.pdf") { TESTID = tests[0].ID };
            Assert.Contains("manual;pdf;", ValueBinaryToCVS.saveTestsAsCVS(device, new List<TestPrototype> { attachment }, db, program.lang));

            string xls = dir + "tests.xls";
            ExportToXls.ExportTests(xls, new Dictionary<itemNode, List<Test>> { { device, tests } }, program.lang);
            byte[] head = File.ReadAllBytes(xls).Take(4).ToArray();
            Assert.Equal(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 }, head);   // an OLE2 (BIFF) workbook
            db.Close();
        }
    }
}
