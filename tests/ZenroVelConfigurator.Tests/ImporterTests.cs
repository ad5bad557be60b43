using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PrivaRen.Communication;
using PrivaRen.Tests;
using Xunit;
using ZenroVel.Model;

namespace ZenroVelConfigurator.Tests
{
    public class ImporterTests
    {
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        // The old database (007's own context and schema) imported by the program's start into a running PrivaRen.
        [Fact]
        public void ImportsOldDatabaseIntoRunningPrivaRenOnce()
        {
            File.Delete(Path.Combine(Bin, "GMSTdb.db"));
            long deviceTestTree = MakeOldDatabase();

            string dir = Path.Combine(Path.GetTempPath(), "zenrovelconfigurator-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string store = Path.Combine(dir, "BRITELINLocal.db");
            using (var con = new SQLiteConnection("Data Source=" + store))
            {
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(Path.Combine(Bin, "BRITELINLocal.sql"));
                    cmd.ExecuteNonQuery();
                }
            }

            using (new MonoService(dir, Path.Combine(dir, "registry")))
            {
                IGMSTService engine = Pipe.Connect();
                Assert.True(engine.RefreshDatabaseSettings(store));

                string output = RunImporter();
                Assert.Contains("Progress: 4/4", output);
                Assert.Contains("Import finished", output);

                long[] customers = engine.GetCustomerList();
                Assert.Equal(2, customers.Length);
                var device = customers.SelectMany(c => engine.GetNodeChilds(c)).Single();
                Assert.Equal("D1", device.ShortName);
                Assert.Equal("Makita", device.TreeValues.Single(v => v.Key == "Manufacturer").Value);

                var test = engine.GetItemTests(device.TreeId).Single();
                Assert.Equal("Jan", test.Inspector);
                Assert.Equal(2, test.TesterUsed);
                Assert.Equal("0.1", engine.GetMeasurmentsForTest(test.TestId, 1).Single().MeasurmentValues.Single().Value);
                Assert.Equal("IE", engine.GetMeasurmentsForTest(test.TestId, 2).Single().SubType);
                Assert.Equal("Visual", engine.GetMeasurmentsForTest(test.TestId, 3).Single().SubType);
                Assert.Equal("EN", engine.GetGlobalSettings("Language").Value);

                // The marker written by the first run makes the second do nothing.
                Assert.Contains("Import finished", RunImporter());
                Assert.Equal(2, engine.GetCustomerList().Length);
            }
        }

        private static string RunImporter()
        {
            var start = new ProcessStartInfo("mono", "ZenroVelConfigurator.exe")
            {
                WorkingDirectory = Bin,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process p = Process.Start(start))
            {
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(120000));
                Assert.Equal(0, p.ExitCode);
                return output;
            }
        }

        private static long MakeOldDatabase()
        {
            using (var old = new BRITELINContext("name=GMSTdb"))
            {
                old.GlobalSettings.Add(new GlobalSetting { Key = "Language", Value = "EN", ValueType = "String" });
                var inspector = old.Inspector.Add(new Inspector { Name = "Jan" });
                var tester = old.MeasuringDevice.Add(new MeasuringDevice { Name = "SecutestS4", SerialNo = "S4-1", Firmware = "1.0" });
                var customerA = old.Customer.Add(new Customer { Address = "Street 1", City = "Town" });
                var customerB = old.Customer.Add(new Customer { Address = "Street 2", City = "Town" });
                var drill = old.Device.Add(new Device { Manufacturer = "Makita", SerialNo = "M1" });
                old.SaveChanges();

                var treeA = old.TREE.Add(new Tree { CustomerId = customerA.Id, Type = 0, Name = "Customer A", ShortName = "A", AddDate = DateTime.Today });
                old.TREE.Add(new Tree { CustomerId = customerB.Id, Type = 0, Name = "Customer B", ShortName = "B", AddDate = DateTime.Today });
                old.SaveChanges();
                var device = old.TREE.Add(new Tree { DeviceId = drill.Id, ParentId = treeA.Id, Type = 2, Name = "Drill", ShortName = "D1", AddDate = DateTime.Today });
                old.SaveChanges();

                var test = old.Test.Add(new Test { TreeId = device.Id, Evaluate = 1, DATE = DateTime.Today, InspectorID = inspector.Id, MeasuringDeviceID = tester.Id, Sequence = "S" });
                old.SaveChanges();
                var electrical = old.ElectricalTest.Add(new ElectricalTest { TestID = test.Id, Evaluate = 1, Type = "RPE" });
                var medical = old.MedicalTest.Add(new MedicalTest { TestID = test.Id, Evaluate = 1, Type = "IE" });
                var other = old.OtherTest.Add(new OtherTest { TestID = test.Id, Evaluate = 1, Name = "Visual", Date = DateTime.Today });
                old.SaveChanges();
                old.ElectricalResults.Add(new ElectricalResults { ElectricalTestID = electrical.Id, Key = "R", Value = "0.1" });
                old.MedicalResults.Add(new MedicalResults { MedicalTestID = medical.Id, Key = "I", Value = "0.2" });
                old.OtherTestResult.Add(new OtherTestResult { OtherTestID = other.Id, Key = "Cable", Value = "OK", Evaluate = 1 });
                old.SaveChanges();
                return device.Id;
            }
        }
    }
}
