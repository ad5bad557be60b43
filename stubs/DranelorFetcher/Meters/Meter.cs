// Stand-in for the DranelorFetcher meter library: a connected meter (a device). No meter is attached
// here, so every operation ends in OperationError.
using System;
using DranelorFetcher.Structures.Base;

namespace DranelorFetcher.Meters
{
    public class Meter
    {
        public delegate string ProvideLanguageData(string key);

        public enum MeterModel
        {
            MicJunior, MicroOhm, Mic_Power_10, Mic_Power_10_case_2, Mst, MIC10k1, Mpi_530, Pqm_700, Mzc_304, Mic_5050
        }

        public class MeterInformation
        {
            public string SerialNumber { get; set; }
            public string SoftwareVersion { get; set; }
        }

        public event EventHandler<OperationErrorEventArgs> OperationError;
        public event EventHandler<OperationProgressEventArgs> OperationProgress;
        public event EventHandler SendingStructureFinished;
        public event EventHandler<StructureReadEventArgs> StructureReadingFinished;

        public MeterModel Model { get; set; }
        public MeterInformation BasicInformation { get; set; }
        public bool IsStructureSendingSupported { get { return false; } }
        public ProvideLanguageData ProvideLanguageDataHandler { get; set; }

        public void ReadStructure() { ReportNoDevice(); }
        public void SendStructure(MemoryStructure structure) { ReportNoDevice(); }
        public void AbortOperation() { }
        public void CloseCommunication() { }

        private void ReportNoDevice()
        {
            if (OperationError != null) OperationError(this, new OperationErrorEventArgs());
        }
    }
}
