// Stand-in for the DranelorFetcher meter library: configuration and tests of a connected Seculife
// ESxtra tester (a device). No tester is attached here, so its settings stay empty and every
// operation ends in OperationError.
using System;
using System.Collections.Generic;

namespace DranelorFetcher.Meters.Extensions
{
    public class SeculifeESxtraConfigurator
    {
        public enum ConfigurableParameters
        {
            TimeIntervalForRecordingTest, DurationTestLastEnteredByUser, DurationTestNotSetting,
            SequenceNumberForTest, CarrierFrequency, LoadResistance, UnitsForCurrent
        }

        public event EventHandler<OperationCompletedEventArg> OperationCompleted;
        public event EventHandler<OperationErrorEventArgs> OperationError;
        public event EventHandler<TestResultsRetrievedEventArgs> TestResultsRetrieved;

        public SeculifeESxtraConfigurator(Meter meter) { }

        public Dictionary<ConfigurableParameters, string> CQMConfiguration { get; } = new Dictionary<ConfigurableParameters, string>();
        public List<Dictionary<ConfigurableParameters, string>> RFLConfiguration { get; } = new List<Dictionary<ConfigurableParameters, string>>
            { new Dictionary<ConfigurableParameters, string>(), new Dictionary<ConfigurableParameters, string>() };
        public List<Dictionary<ConfigurableParameters, string>> RFConfiguration { get; } = new List<Dictionary<ConfigurableParameters, string>>
            { new Dictionary<ConfigurableParameters, string>(), new Dictionary<ConfigurableParameters, string>() };

        public Dictionary<string, string> RetrieveListOfValues(ConfigurableParameters parameter) { return new Dictionary<string, string>(); }

        public void StartCQM() { ReportNoDevice(); }
        public void StartRFLeakage() { ReportNoDevice(); }
        public void StartRFMeasure() { ReportNoDevice(); }
        public void RetrieveCurrentCQMConfiguration() { ReportNoDevice(); }
        public void RetrieveCurrentRFLeakageParameters() { ReportNoDevice(); }
        public void RetrieveCurrentRFMeasureParameters() { ReportNoDevice(); }
        public void SendCQMConfiguration() { ReportNoDevice(); }
        public void SendRFLeakageParameters() { ReportNoDevice(); }
        public void SendRFMeasureParameters() { ReportNoDevice(); }
        public void RetrieveCurrentValues() { ReportNoDevice(); }
        public void AbortOperation() { }

        private void ReportNoDevice()
        {
            if (OperationError != null) OperationError(this, new OperationErrorEventArgs());
        }
    }
}
