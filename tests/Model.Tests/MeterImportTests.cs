using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Model.DostawcyDanych;
using Model.DostawcyDanych.Parsers;
using Model.Obiekty;
using Xunit;

namespace Model.Tests
{
    /// <summary>Job 2: meter XML files read into a customer's database (nodes, tests, values).</summary>
    public class MeterImportTests
    {
        [Theory]
        [InlineData("profitest.xml", Settings.TesterModel.Profitest, "IDN_UIDN,ZLPE")]
        [InlineData("secutest_s2.xml", Settings.TesterModel.SecutestS2, "RISO,RPE,VisualInspection")]
        [InlineData("secutest_s4.xml", Settings.TesterModel.SecutestS4, "RPE,VisualInspection")]
        [InlineData("seculife_st.xml", Settings.TesterModel.SeculifeST, "RISO,RPE,VisualInspection")]
        public void MeterFileIsImportedIntoNodesAndTests(string file, Settings.TesterModel model, string kinds)
        {
            ProgramData program = TestData.Program;
            string path = TestData.Sample(file);
            Assert.Equal(model, Settings.testerTypeFromXml(path));

            DataBaseManagment db = new DataBaseManagment(TestData.NewFolder() + "import.gmf");
            db.addNewItemNode(Settings.customerFromXml(path));
            Assert.True(db.importStructure(path, model));

            List<Test> tests = db.getAllTests();
            string imported = string.Join(",", tests.SelectMany(t => db.getAsociatedTests(t)).Select(v => v.TestType.ToString()).OrderBy(k => k));
            Assert.Equal(kinds, imported);
            Assert.All(tests, t => Assert.Equal(model, t.TesterModel));
            db.Close();
        }
    }
}
