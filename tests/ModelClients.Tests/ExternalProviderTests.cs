using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Model.DostawcyDanych.EXTERNAL;
using Model.Obiekty;
using Xunit;
using static Model.DostawcyDanych.Settings;

namespace ModelClients.Tests
{
    /// <summary>Job 2: ExternalSettinigs and ExternalDataSource, the External provider, against the running ZenroVel.</summary>
    public class ExternalProviderTests : IClassFixture<ZenroVelHost>
    {
        private readonly BRITELINConnectionInfo _connection;

        public ExternalProviderTests(ZenroVelHost host)
        {
            // No FTP server: file contents are not part of these runs.
            _connection = new BRITELINConnectionInfo { ZenroVelAddress = host.Address, FtpAddress = "127.0.0.1:1", FtpUserName = "ftp", FtpUserPassword = "ftp" };
        }

        [Fact]
        public void ExternalJob_UsersCustomersNodesTestsAndSettings()
        {
            var settings = new ExternalSettinigs(_connection);
            var admin = new User("admin", "admin", string.Empty, User.userType.admin);
            Assert.True(settings.createUser(admin, new User("jan", "secret", string.Empty, User.userType.normal)));
            Assert.Equal("jan", settings.login("jan", "secret").Name);

            itemNode customer = PrivaRenProviderTests.Node("Customer A", "CA", itemNode.NodeType.Customer, -1);
            customer.updateValue(itemNode.TREEFILED.TRE_Value1, "Street 1", true);
            settings.AddNewCustomer(customer);
            itemNode listed = settings.getCustomerList().Single(c => c.getID == customer.getID);
            Assert.Equal("Street 1", listed.getTextValue(itemNode.TREEFILED.TRE_Value1));

            var source = new ExternalDataSource(settings, customer.getID);
            Assert.Equal("Customer A | CA", source.getCustomerInfo());
            itemNode device = PrivaRenProviderTests.Node("Drill", "D1", itemNode.NodeType.Device, customer.getID);
            source.addNewItemNode(device);
            Assert.Equal("Drill", source.getChildNodes(source.getCustomer()).Single().Name);

            // as a meter import gives it: with the tester's serial number and software version
            var test = new Test(0, device.getID, DateTime.Now, "jan", Evaluate.PASS);
            test.Tester.SerialNumber = "T-1";
            test.Tester.SoftwareVersion = "Firmware: 1.2 Hardware: B3";
            source.addTest(test);
            Assert.Equal(Evaluate.PASS, source.getTestForNode(device).Single().Evaluate);

            settings.setValue("Logo", "logo.png");
            Assert.Equal("logo.png", ((Model.ZenroVel.Settings)settings.getValue("Logo")).Value);

            source.deleteItemNode(device);
            Assert.Empty(source.getChildNodes(source.getCustomer()));
        }

        // BRITELINDbtoBRITELINStructureParser puts a device's values into the host's Device fields
        // and back; a device without a test cycle is stored with 12 months.
        [Fact]
        public void DeviceValues_GoThroughZenroVelInTheirFields()
        {
            var settings = new ExternalSettinigs(_connection);
            itemNode customer = PrivaRenProviderTests.Node("Customer D", "CD", itemNode.NodeType.Customer, -1);
            settings.AddNewCustomer(customer);
            var source = new ExternalDataSource(settings, customer.getID);
            itemNode device = PrivaRenProviderTests.Node("Saw", "S1", itemNode.NodeType.Device, customer.getID);
            device.updateValue(itemNode.TREEFILED.TRE_Value1, "230V", true);
            device.updateValue(itemNode.TREEFILED.TRE_Value3, "SN-1", true);
            source.addNewItemNode(device);

            itemNode back = source.getNodeById(device.getID);
            Assert.Equal("230V", back.getTextValue(itemNode.TREEFILED.TRE_Value1));
            Assert.Equal("SN-1", back.getTextValue(itemNode.TREEFILED.TRE_Value3));
            Assert.Equal("12", back.getTextValue(itemNode.TREEFILED.TRE_Value14));
        }

        [Fact]
        public void TestsForNode_InADateRange_LeaveOutOlderTests()
        {
            var settings = new ExternalSettinigs(_connection);
            itemNode customer = PrivaRenProviderTests.Node("Customer T", "CT", itemNode.NodeType.Customer, -1);
            settings.AddNewCustomer(customer);
            var source = new ExternalDataSource(settings, customer.getID);
            itemNode device = PrivaRenProviderTests.Node("Kettle", "K1", itemNode.NodeType.Device, customer.getID);
            source.addNewItemNode(device);
            foreach (Test test in new[] { new Test(0, device.getID, DateTime.Now.AddDays(-40), "jan", Evaluate.PASS), new Test(0, device.getID, DateTime.Now, "jan", Evaluate.FAIL) })
            {
                test.Tester.SoftwareVersion = "1.0";
                source.addTest(test);
            }

            Assert.Equal(Evaluate.FAIL, source.getTestForNode(device, DateTime.Now.AddDays(-1), DateTime.Now).Single().Evaluate);
            Assert.Equal(2, source.getTestForNode(device).Count);
        }

        // ZenroVel keeps the value lists as global settings typed by name; PrivaRen's type number
        // plays no part.
        [Fact]
        public void RemoveAdditionalValues_TakesTheValueOutOfItsList()
        {
            var settings = new ExternalSettinigs(_connection);
            settings.insertRCDnoninalResidual(30, "mA");
            settings.insertRCDnoninalResidual(100, "mA");

            settings.RemoveAdditionalValues("30mA", "30mA", 0);
            Assert.Equal(new[] { "100mA" }, settings.getRCDValues()["IdeltaN"]);
        }

        // A nil result comes back as null (IsNullable on the generated results), not as an empty user.
        [Fact]
        public void Login_WithAWrongPassword_GivesNoUser()
        {
            var settings = new ExternalSettinigs(_connection);
            var admin = new User("admin", "admin", string.Empty, User.userType.admin);
            settings.createUser(admin, new User("ewa", "pass1", string.Empty, User.userType.normal));

            Assert.Null(settings.login("ewa", "pass2"));
        }

        // ZenroVel's CustomPass takes only the day's credentials that BRITELINCredential makes.
        [Fact]
        public void Service_RefusesCallsWithoutTheDaysCredentials()
        {
            var anonymous = new Model.ZenroVel.BRITELINService { Url = _connection.ZenroVelAddress };
            var wrong = new Model.ZenroVel.BRITELINService { Url = _connection.ZenroVelAddress, Credentials = new NetworkCredential("user", "password") };
            var proper = new Model.ZenroVel.BRITELINService { Url = _connection.ZenroVelAddress, Credentials = BRITELINCredential.DefaultCredential() };

            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)Assert.Throws<WebException>(() => anonymous.GetCustomerList()).Response).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)Assert.Throws<WebException>(() => wrong.GetCustomerList()).Response).StatusCode);
            Assert.NotNull(proper.GetCustomerList());
        }

        [Fact]
        public void CheckConnection_NeedsTheFtpServerAsWellAsTheService()
        {
            Assert.False(ExternalSettinigs.CheckConnection(_connection));
        }
    }
}
