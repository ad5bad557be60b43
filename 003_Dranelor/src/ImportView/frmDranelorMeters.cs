using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Contrtoler.Parsers;
using DranelorFetcher.Meters;
using Model.Obiekty;
using static Model.DostawcyDanych.Settings;

namespace Dranelor.ImportView
{
    /// <summary>
    /// Download from a meter: searches the connected meters through the controller's GFManager
    /// (this window is its IMeterView while open), reads the chosen one and hands the structure to
    /// frmImportMeterStructure. A configurable meter (Seculife SR, Seculife ESxtra) opens its own
    /// configuration window instead of a reading.
    /// </summary>
    public class frmDranelorMeters : KryptonForm, Controler.IMeterView
    {
        private Controler.Controler _controler;
        private GFManager _manager;
        private Meter _meter;

        private KryptonLabel lblInfo;
        private KryptonListBox listMeters;
        private ProgressBar progressBar;
        private FlowLayoutPanel panelButtons;
        private KryptonButton btnSearch;
        private KryptonButton btnRead;
        private KryptonButton btnCancel;

        public frmDranelorMeters(Controler.Controler controler)
        {
            InitializeComponent();
            _controler = controler;
            _manager = _controler.CommunicationHandler;

            Text = _controler.readString(Name, "Title", "Download from meter");
            btnSearch.Text = _controler.readString(Name, "btnSearch", "Search");
            btnRead.Text = _controler.readString(Name, "btnRead", "Download");
            btnCancel.Text = _controler.readString(Name, "btnCancel", "Cancel");

            btnSearch.Click += new EventHandler(btnSearch_Click);
            btnRead.Click += new EventHandler(btnRead_Click);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            listMeters.SelectedIndexChanged += new EventHandler(listMeters_SelectedIndexChanged);
            listMeters.DoubleClick += new EventHandler(btnRead_Click);
            Shown += new EventHandler(frmDranelorMeters_Shown);
            FormClosing += new FormClosingEventHandler(frmDranelorMeters_FormClosing);

            // SetView lists the meters found so far at once.
            _manager.SetView(this);
        }

        private void InitializeComponent()
        {
            lblInfo = new KryptonLabel();
            listMeters = new KryptonListBox();
            progressBar = new ProgressBar();
            panelButtons = new FlowLayoutPanel();
            btnSearch = new KryptonButton();
            btnRead = new KryptonButton();
            btnCancel = new KryptonButton();
            panelButtons.SuspendLayout();
            SuspendLayout();

            lblInfo.AutoSize = false;
            lblInfo.Dock = DockStyle.Top;
            lblInfo.Height = 40;
            lblInfo.Name = "lblInfo";
            lblInfo.TextAlign = ContentAlignment.MiddleLeft;

            listMeters.Dock = DockStyle.Fill;
            listMeters.IntegralHeight = false;
            listMeters.Name = "listMeters";

            progressBar.Dock = DockStyle.Bottom;
            progressBar.Name = "progressBar";

            btnSearch.AutoSize = true;
            btnSearch.Name = "btnSearch";
            btnRead.AutoSize = true;
            btnRead.Enabled = false;
            btnRead.Name = "btnRead";
            btnCancel.AutoSize = true;
            btnCancel.Name = "btnCancel";

            panelButtons.AutoSize = true;
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.Add(btnCancel);
            panelButtons.Controls.Add(btnRead);
            panelButtons.Controls.Add(btnSearch);

            ClientSize = new Size(420, 300);
            Controls.Add(listMeters);
            Controls.Add(progressBar);
            Controls.Add(panelButtons);
            Controls.Add(lblInfo);
            MinimizeBox = false;
            Name = "frmDranelorMeters";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #region search

        private void frmDranelorMeters_Shown(object sender, EventArgs e)
        {
            StartSearch();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            StartSearch();
        }

        private void StartSearch()
        {
            btnSearch.Enabled = false;
            btnRead.Enabled = false;
            lblInfo.Text = _controler.readString(Name, "lblSearching", "Searching for meters...");
            progressBar.Style = ProgressBarStyle.Marquee;
            _manager.SearchMeters();
        }

        private void listMeters_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnRead.Enabled = btnSearch.Enabled && listMeters.SelectedItem != null;
        }

        #endregion

        #region reading

        private void btnRead_Click(object sender, EventArgs e)
        {
            MeterItem item = listMeters.SelectedItem as MeterItem;
            if (item == null || !btnRead.Enabled) return;
            _meter = item.Meter;

            // A configurable meter is run from its own window, which stores its results itself.
            Form configurable = null;
            if (_meter.Model.ToString() == TesterModel.SeculifeSR.ToString())
                configurable = new frmConfigurableSequencesMeter(_controler, _meter);
            else if (_meter.Model.ToString() == TesterModel.SeculifeESxtra.ToString())
                configurable = new frmSeculifeESxtra(_controler, _meter);
            if (configurable != null)
            {
                _manager.ClearView();
                DialogResult = configurable.ShowDialog(this);
                configurable.Dispose();
                Close();
                return;
            }

            TestingDevice device = new TestingDevice();
            device.Name = _meter.Model.ToString();
            if (_meter.BasicInformation != null)
            {
                device.SerialNumber = _meter.BasicInformation.SerialNumber;
                device.SoftwareVersion = _meter.BasicInformation.SoftwareVersion;
            }
            _manager.SelectMeter(_meter, device);

            btnSearch.Enabled = false;
            btnRead.Enabled = false;
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Value = 0;
            lblInfo.Text = _controler.readString(Name, "lblReading", "Reading from meter...");
            _manager.BeginReadFromMeter();
        }

        private void ShowReading(int importedCustomers)
        {
            // -1 reports a finished send, not a reading.
            if (importedCustomers < 0)
            {
                lblInfo.Text = _controler.readString(Name, "lblSent", "Structure sent to the meter.");
                btnSearch.Enabled = true;
                return;
            }
            _manager.ClearView();
            frmImportMeterStructure import = new frmImportMeterStructure(_controler, _manager.RecivedList, _meter);
            DialogResult = import.ShowDialog(this);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmDranelorMeters_FormClosing(object sender, FormClosingEventArgs e)
        {
            _manager.ClearView();
        }

        #endregion

        #region IMeterView Members
        // GFManager calls these on its search/meter thread while holding its lock; the window is
        // updated through BeginInvoke so that thread never waits on the UI thread.

        private void OnUiThread(MethodInvoker action)
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated && !IsDisposed)
                    BeginInvoke(action);
            }
            else
                action();
        }

        public void SearchDone()
        {
            OnUiThread(() =>
            {
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Value = 0;
                btnSearch.Enabled = true;
                if (listMeters.Items.Count == 0)
                    lblInfo.Text = _controler.readString(Name, "lblNoMeter", "No meter found. Connect a meter and search again.");
                else
                    lblInfo.Text = _controler.readString(Name, "lblSelectMeter", "Select a meter and download.");
                btnRead.Enabled = listMeters.SelectedItem != null;
            });
        }

        public void ClearList()
        {
            OnUiThread(() => listMeters.Items.Clear());
        }

        public void UpdateMeterList(Meter meter)
        {
            OnUiThread(() => listMeters.Items.Add(new MeterItem(meter)));
        }

        public void MeterReadingDone(int importedCustomers)
        {
            OnUiThread(() => ShowReading(importedCustomers));
        }

        public void UpdateProgressBar(int value)
        {
            OnUiThread(() => progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value)));
        }

        public void ComunicationError()
        {
            OnUiThread(() =>
            {
                progressBar.Value = 0;
                btnSearch.Enabled = true;
                btnRead.Enabled = listMeters.SelectedItem != null;
                lblInfo.Text = _controler.readString(Name, "lblError", "Communication with the meter failed.");
                KryptonMessageBox.Show(this, lblInfo.Text, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            });
        }

        #endregion

        /// <summary>A found meter as the list shows it: model and serial number.</summary>
        private class MeterItem
        {
            public readonly Meter Meter;

            public MeterItem(Meter meter)
            {
                Meter = meter;
            }

            public override string ToString()
            {
                if (Meter.BasicInformation != null && !string.IsNullOrEmpty(Meter.BasicInformation.SerialNumber))
                    return Meter.Model + " SN: " + Meter.BasicInformation.SerialNumber;
                return Meter.Model.ToString();
            }
        }
    }
}
