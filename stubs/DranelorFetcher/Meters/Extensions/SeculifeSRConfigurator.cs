// Stand-in for the DranelorFetcher meter library: test sequences of a connected Seculife SR tester
// (a device). No tester is attached here, so a started sequence ends in OperationError.
using System;
using System.Collections.Generic;
using DranelorFetcher.Structures.SecuLife_SR;

namespace DranelorFetcher.Meters.Extensions
{
    public class SeculifeSRConfigurator
    {
        /// <summary>The test names the sequence views know (SequenceView).</summary>
        public enum AvailableTests { RPE, RINS, IE, IT, IP, IAP }

        public event EventHandler<TestResultsRetrievedEventArgs> TestResultsRetrieved;
        public event EventHandler<OperationErrorEventArgs> OperationError;
        public event EventHandler SequenceFinished;

        public SeculifeSRConfigurator(Meter meter) { }

        public List<string> GetFieldsFor(AvailableTests test) { return new List<string>(); }
        public List<SeculifeSR.OptionItem> GetAvailableOptionsFor(AvailableTests test, string field) { return new List<SeculifeSR.OptionItem>(); }
        public bool ValidateField(AvailableTests test, string field, string value) { return false; }
        public void SetParameters(string test, Dictionary<string, string> values) { }

        public void StartSequence(List<AvailableTests> tests)
        {
            if (OperationError != null) OperationError(this, new OperationErrorEventArgs());
        }

        public void AbortOperation() { }
    }
}
