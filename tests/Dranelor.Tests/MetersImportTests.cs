using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dranelor.ImportView;
using Dranelor.MainControls;
using DranelorFetcher.Meters;
using DranelorFetcher.Meters.Extensions;
using Model.Obiekty;
using Xunit;
using static Dranelor.Tests.Reach;

namespace Dranelor.Tests
{
    /// <summary>Jobs 6 and 7: meters (download, send, configurable meter templates) and import of a meter structure.</summary>
    public sealed partial class InApp
    {
        /// <summary>
        /// Job 6: ribbon "Download from meter" (frmDranelorMeters searches, the meter stand-in finds none; Cancel),
        /// then "Send to meter" (its handler: the confirmation answered Cancel closes the wait window).
        /// Returns "window text|meters listed|send enabled|confirmation seen|wait window open".
        /// </summary>
        public string DownloadFromMeterAndSend()
        {
            string said = null;
            Ui(() => frmImportMeterStructure.OldReading = null); // a reading kept by another test's import would be shown instead
            _onDialog = f =>
            {
                var poll = new System.Windows.Forms.Timer { Interval = 200 };
                poll.Tick += (s, e) =>
                {
                    if (Field<ProgressBar>(f, "progressBar").Style != ProgressBarStyle.Continuous) return; // search still running
                    poll.Stop();
                    said = Field<Control>(f, "lblInfo").Text + "|" + Field<ListBox>(f, "listMeters").Items.Count;
                    Call(f, "btnCancel_Click");
                };
                poll.Start();
            };
            Ui(() => Call(frmMain.MainForm, "btnDownloadFromMeter_Click"));

            bool enabled = true;
            Ui(() => enabled = Field<ComponentFactory.Krypton.Ribbon.KryptonRibbonGroupButton>(frmMain.MainForm, "btnSendToMeter").Enabled);
            _seen.Clear();
            _answer = "Cancel";
            Ui(() => Call(frmMain.MainForm, "btnSendToMeter_Click"));
            Wait(() => _seen.Count > 0);
            bool waiting = true;
            Wait(() => { Ui(() => waiting = Application.OpenForms.OfType<frmWaitForm>().Any()); return !waiting; });
            _answer = "OK";
            return said + "|" + enabled + "|" + _seen.Any(t => t.Contains("Confirm required")) + "|" + waiting;
        }

        /// <summary>
        /// Job 6, configurable meters (opened for a connected Seculife ESxtra / SR meter; here for a meter object of the
        /// stand-in): ESxtra "Save template" of its RF measure parameters, a value changed, "Load template"; SR
        /// "Load sequence" of a template, then "Save sequence". Returns "value shown after load|saved SR template".
        /// </summary>
        public string ConfigurableMeterTemplates(string esxtraFile, string srIn, string srOut)
        {
            string r = null;
            Ui(() =>
            {
                var meter = new Meter { BasicInformation = new Meter.MeterInformation { SerialNumber = "7", SoftwareVersion = "1.0" } };
                var esxtra = new frmSeculifeESxtra(Ctl, meter);
                esxtra.Show(frmMain.MainForm);
                var rf = Field<SeculifeESxtraConfigurator>(esxtra, "_esxtra").RFConfiguration[0];
                rf[SeculifeESxtraConfigurator.ConfigurableParameters.CarrierFrequency] = "100";
                _file = esxtraFile;
                typeof(frmConfigurableMeter).GetMethod("btnSaveTemplate_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(esxtra, new object[] { null, EventArgs.Empty });
                rf[SeculifeESxtraConfigurator.ConfigurableParameters.CarrierFrequency] = "5";
                _file = esxtraFile;
                typeof(frmConfigurableMeter).GetMethod("btnLoadTemplate_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(esxtra, new object[] { null, EventArgs.Empty });
                DataGridView table = Field<DataGridView>(esxtra, "TableParams");
                r = table.Rows.Cast<DataGridViewRow>().Single(row => row.Cells[0].Tag.Equals(SeculifeESxtraConfigurator.ConfigurableParameters.CarrierFrequency)).Cells[2].Value + "|";
                esxtra.Close();

                var sr = new frmConfigurableSequencesMeter(Ctl, meter);
                sr.Show(frmMain.MainForm);
                _file = srIn;
                Call(sr, "btnLoadSequence_Click");
                _file = srOut;
                Call(sr, "btnSaveSequence_Click");
                sr.Close();
                var saved = new System.Xml.XmlDocument();
                saved.Load(srOut);
                r += saved.DocumentElement.OuterXml;
            });
            return r;
        }

        /// <summary>
        /// Job 7: ribbon "Import from file" (file dialog, EtcImporter, frmImportMeterStructure with "Auto", OK; the
        /// customer chooser that follows is closed). Returns "windows|imported customer and its nodes", then selects the
        /// node the other jobs work on again (the import reloads the current customer).
        /// </summary>
        public string ImportStructureFromFile(string file, string name)
        {
            long device = Ctl.CurrentNode.getID;
            _seen.Clear();
            Action<Form> answer = null;
            answer = f =>
            {
                if (f is frmImportMeterStructure) Call(f, "btnOk_Click");
                else if (Fill(f, file)) _onDialog = answer;
                else f.Close();
            };
            _onDialog = answer;
            Ui(() => Call(frmMain.MainForm, "btnImportFromFile_Click"));
            Wait(() => _seen.Any(t => t.StartsWith("frmChangeCustomer")));
            bool open = true;
            Wait(() => { Ui(() => open = Application.OpenForms.OfType<frmImportMeterStructure>().Any(f => f.Visible) || Application.OpenForms.OfType<frmChangeCustomer>().Any()); return !open; });
            _onDialog = null;
            string r = string.Join(",", _seen.Select(t => t.Split(':')[0]).Distinct()) + "|";
            Ui(() =>
            {
                itemNode customer = Ctl.getCustomerList().Single(c => c.Name == name);
                var source = Ctl.GetCustomerSource(customer);
                r += customer.ShortName + ":" + string.Join(",", source.getAllNodes().Where(n => n.getID != customer.getID).Select(n => n.ShortName + " " + n.Name));
                Ctl.setSelectedNode(Ctl.DataSource.getNodeById(device));
            });
            return r;
        }

        /// <summary>
        /// Import error paths: a file whose only customer lacks an attribute the importer needs ("Import from file":
        /// nothing to import, the error message), and "Import from PAT database" on a folder without Firmy.mdb
        /// (nothing imported, nothing said). Returns "message|customers before|customers after".
        /// </summary>
        public string ImportErrors(string file)
        {
            string said = null;
            int before = 0, after = 0;
            Ui(() => before = Ctl.getCustomerList().Count);
            Action<Form> answer = null;
            answer = f =>
            {
                if (f.GetType().Name == "MessageBoxForm") { said = (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f); Click(f, "OK"); }
                else if (Fill(f, file)) _onDialog = answer;
                else f.Close();
            };
            _onDialog = answer;
            Ui(() => Call(frmMain.MainForm, "btnImportFromFile_Click"));
            Wait(() => said != null);
            _onDialog = null;
            // The folder dialog is confirmed on the folder it starts on, which holds no Firmy.mdb.
            Ui(() => Call(frmMain.MainForm, "btnImportFromPATDb_Click"));
            Ui(() => after = Ctl.getCustomerList().Count);
            return said + "|" + before + "|" + after;
        }
    }

    [Collection("tsa")]
    public class MetersImportTests
    {
        private readonly TsaApp _app;
        public MetersImportTests(TsaApp app) { _app = app; }

        [Fact]
        public void Job6_DownloadFindsNoMeterAndSendAsksFirst()
        {
            Assert.Equal("No meter found. Connect a meter and search again.|0|False|True|False", _app.App.DownloadFromMeterAndSend());
        }

        [Fact]
        public void Job6_ConfigurableMeterTemplatesSaveAndLoad()
        {
            string dir = Path.GetTempPath();
            string srIn = Path.Combine(dir, "sr-in.xml"), srOut = Path.Combine(dir, "sr-out.xml");
            File.WriteAllText(srIn, "<Template><RPE><Limit value=\"0.3\" /></RPE></Template>");
            string esxtra = Path.Combine(dir, "esxtra.xml");
            File.Delete(srOut);
            File.Delete(esxtra); // the save dialog would ask before overwriting it
            string r = _app.App.ConfigurableMeterTemplates(esxtra, srIn, srOut);
            // The sequence view keeps the values as loaded (the unit is added to the caller's copy only).
            Assert.Equal("100|<Template><RPE><Limit value=\"0.3\" /></RPE></Template>", r);
        }

        /// <summary>A small epINSTROM export (what EtcImporter reads): one customer with one circuit.</summary>
        private static string Export(string name, string customer)
        {
            string file = Path.Combine(Path.GetTempPath(), "import-" + customer + ".xml");
            File.WriteAllText(file, "<DATABASE version=\"1\" level=\"1\" size=\"1\" language=\"en\" country=\"GB\">"
                + "<CUSTOMER id=\"" + customer + "\" Name1=\"" + name + "\" Address_Line1=\"1 Way\" Zip=\"1\" City=\"Town\" Phone_No=\"1\" E-Mail=\"a@b.c\">"
                + "<CIRCUIT id=\"K9\" Name=\"Lights\" nominalcurrent=\"16\" characteristic=\"B\" crosssection=\"1.5\" numberofconduction=\"3\" typeofconduction=\"NYM\" />"
                + "</CUSTOMER></DATABASE>");
            return file;
        }

        [Fact]
        public void Job7_ImportMeterStructureFromFile()
        {
            Assert.Equal("DialogForm,frmImportMeterStructure,frmChangeCustomer|C9:K9 Lights", _app.App.ImportStructureFromFile(Export("Imported Ltd", "C9"), "Imported Ltd"));
        }

        [Fact]
        public void ImportAgainGoesToTheCustomerOfThatName()
        {
            // The controller finds the destination customer by its name (the driver finds exactly one).
            string file = Export("Again Ltd", "C7");
            _app.App.ImportStructureFromFile(file, "Again Ltd");
            Assert.Equal("C7", _app.App.ImportStructureFromFile(file, "Again Ltd").Split('|')[1].Split(':')[0]);
        }

        [Fact]
        public void ImportErrorPaths()
        {
            string file = Path.Combine(Path.GetTempPath(), "import-nomail.xml");
            File.WriteAllText(file, "<DATABASE version=\"1\" level=\"1\" size=\"1\" language=\"en\" country=\"GB\">"
                + "<CUSTOMER id=\"C8\" Name1=\"No mail\" Address_Line1=\"2 Way\" Zip=\"2\" City=\"Town\" Phone_No=\"2\" /></DATABASE>");
            string[] r = _app.App.ImportErrors(file).Split('|');
            Assert.Equal("Incorrect file version. Could not import.", r[0]);
            Assert.Equal(r[1], r[2]);
        }
    }
}
