using System;
using System.Collections.Generic;
using System.IO;
using Model.DostawcyDanych;
using Model.Obiekty;
using Model.Pomocnicze;
using Xunit;

namespace Model.Tests
{
    /// <summary>Job 1: the local provider (ProgramSettings + a DataBaseManagment per customer file).</summary>
    public class LocalDatabaseTests
    {
        internal static itemNode NewNode(itemNode.NodeType type, string name, string shortName, long parentId)
        {
            return new itemNode(new Dictionary<string, object>
            {
                { itemNode.TREEFILED.TRE_ElementType.ToString(), (int)type },
                { itemNode.TREEFILED.TRE_State.ToString(), (int)itemNode.State.Normal },
                { itemNode.TREEFILED.TRE_ParentID.ToString(), parentId },
                { itemNode.TREEFILED.TRE_Name.ToString(), name },
                { itemNode.TREEFILED.TRE_ShortName.ToString(), shortName }
            });
        }

        [Fact]
        public void SettingsUsersCustomerNodesTestsAndSearch()
        {
            ProgramData program = TestData.Program;
            string dir = TestData.NewFolder();
            ProgramSettings settings = new ProgramSettings(dir);

            Assert.True(settings.isFirstStart());
            User admin = settings.login("admin", "admin");
            Assert.NotNull(admin);
            Assert.Equal(User.userType.admin, admin.uType);
            Assert.Null(settings.login("admin", "wrong"));
            Assert.False(new ProgramSettings(dir).isFirstStart());                // the same folder opened again

            // a customer is its own .gmf file, as the controller creates it
            string file = dir + "UserData\\acme" + ProgramData.Extension;
            settings.prepareNewDataBase(file);
            DataBaseManagment db = new DataBaseManagment(file);
            itemNode customer = NewNode(itemNode.NodeType.Customer, "ACME", "C1", -1);
            db.addNewItemNode(customer);
            itemNode device = NewNode(itemNode.NodeType.Device, "Drill", "", customer.getID);
            device.updateValue(itemNode.TREEFILED.TRE_Value3, "SN-42", true);
            device.updateValue(itemNode.TREEFILED.TRE_Value14, "12", true);
            db.addNewItemNode(device);

            Assert.Equal(1, customer.getID);
            Assert.Equal(device.getID.ToString(), device.ShortName);       // a ShortName made from the id
            Assert.Single(settings.getCustomerList());

            device.Name = "Hammer drill";
            db.updateItemNode(device);
            Assert.Equal("Hammer drill", db.getNodeById(device.getID).Name);

            Test test = new Test(-1, device.getID, DateTime.Now.AddDays(-3), "admin", Settings.Evaluate.PASS);
            db.addTest(test);
            Assert.Single(db.getTestForNode(device));
            Assert.Equal(Settings.Evaluate.PASS, db.getLastTestForNode(device).Evaluate);

            List<itemNode> found = db.search(new SearchSettings(new Dictionary<SearchSettings.searchOption, object> { { SearchSettings.searchOption.bySn, "SN-4" } }));
            Assert.Equal(new[] { device.getID }, found.ConvertAll(n => n.getID).ToArray());

            db.deleteItemNode(device);
            Assert.Null(db.getNodeById(device.getID));
            db.Close();
        }
    }
}
