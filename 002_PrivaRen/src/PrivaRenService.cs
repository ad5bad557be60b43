/*
 * Runs as a Windows service that checks program registration on start and then hosts a WCF
 * service, always on a local named pipe and, only when registered, also on HTTP endpoints read
 * from settings. State changes are reported to the Service Control Manager through the
 * SetServiceStatus P/Invoke using the shared serviceStatus struct. The constructor must run before
 * the static LogInfo is used, because it fills the static event log. In OnStart the order matters:
 * registration is checked first, its result decides IsExternalServiceEnabled, and only then is the
 * host built and opened.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using System.ServiceModel;
using PrivaRen.Communication;
using System.Net;
using System.Diagnostics;
using System.IO;
using System.ServiceModel.Description;
using System.Reflection;

namespace PrivaRen
{
    public class PrivaRenService : ServiceBase
    {
        /// <summary>
        /// Static copy of the instance's event log, assigned in the constructor so the static
        /// LogInfo can write; before any instance exists it is null and LogInfo would throw.
        /// </summary>
        private static EventLog eventLog;

        /// <summary>
        /// Win32 call that reports serviceStatus to the Service Control Manager for this service's
        /// handle.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool SetServiceStatus(IntPtr handle,
          ref ServiceStatus serviceStatus);

        /// <summary>
        /// Only dwCurrentState and dwWaitHint are ever set here; every other field keeps its
        /// default of zero.
        /// </summary>
        private ServiceStatus serviceStatus;

        public static void LogInfo(String Msg)
        {
            eventLog.WriteEntry(Msg);
        }

        public static String LogSource
        {
            get
            {
                return "PrivaRenLog";
            }
        }

        /// <summary>
        /// Creates the event source if it does not exist yet, points eventLog1 at it, then
        /// publishes it through the static field used by LogInfo.
        /// </summary>
        public PrivaRenService()
        {

            InitializeComponent();

            eventLog1 = new System.Diagnostics.EventLog();
            if (!System.Diagnostics.EventLog.SourceExists(LogSource))
            {
                System.Diagnostics.EventLog.CreateEventSource(
                    LogSource, "PrivaRenLog");
            }
            eventLog1.Source = LogSource;
            eventLog1.Log = "PrivaRenLog";
            eventLog = eventLog1;

        }

        /// <summary>
        /// Lets other code run the same startup logic the Service Control Manager triggers.
        /// </summary>
        internal void Start(string[] args)
        {
            this.OnStart(args);
        }

        /// <summary>
        /// Created only when a connection string is configured; OnStop disposes it if present.
        /// </summary>
        private Reminder _statusChecker;

        protected override void OnStart(string[] args)
        {
            // Update the service state to Start Pending.
            eventLog1.WriteEntry("Starting BRITELIN Engine");
            serviceStatus.dwCurrentState = ServiceState.SERVICE_START_PENDING;
            // Wait hint of 100000 ms, that is 100 seconds, before the manager expects the next
            // status update.
            serviceStatus.dwWaitHint = 100000;
            SetServiceStatus(this.ServiceHandle, ref serviceStatus);

            // Update the service state to Running.
            CheckForRegistration();

            // Must follow CheckForRegistration, since IsDemo is only set by CheckRegistration; a
            // registered copy enables the HTTP endpoints.
            IsExternalServiceEnabled = !Registration.IsDemo;

            // Host failures are caught and logged inside, so the service still reports Running
            // even if no endpoint opened.
            PrepareServiceCommunivation();
            serviceStatus.dwCurrentState = ServiceState.SERVICE_RUNNING;
            serviceStatus.dwWaitHint = 100000;
            SetServiceStatus(this.ServiceHandle, ref serviceStatus);

            if (!String.IsNullOrEmpty(SettingsProvider.ConnectionString))
            {
                _statusChecker = new Reminder();
            }
        }

        private void CheckForRegistration()
        {
            eventLog1.WriteEntry("Checking registration.");

            // The returned flag is not used; the outcome is read afterwards through
            // Registration.IsDemo.
            Registration.Initialise(0x200000, false, "EN");
            bool result = Registration.CheckRegistration();
            eventLog1.WriteEntry("IsDemo: " + Registration.IsDemo.ToString());
        }      

        /// <summary>
        /// Copies an embedded resource to the temp folder in 128-byte chunks, overwriting any file
        /// of that name, and returns the full path built by plain concatenation with the temp path.
        /// </summary>
        private static string PrepareFilesForUsage(System.Reflection.Assembly assembly, string resourceName, string FileName)
        {
           using (Stream resFilestream = assembly.GetManifestResourceStream(resourceName))

            {
                FileStream fs = new FileStream(Path.GetTempPath() + FileName, FileMode.Create, FileAccess.ReadWrite);
                byte[] ba = new byte[128];
                int i = 0;
                while ((i = resFilestream.Read(ba, 0, ba.Length)) > 0)
                {
                    fs.Write(ba, 0, i);
                }

                fs.Close();
                fs.Dispose();
            }
            return Path.GetTempPath() + FileName;
        }

        /// <summary>
        /// Set once in OnStart and read by PrepareService to choose between the HTTP and pipe-only
        /// host.
        /// </summary>
        public static bool IsExternalServiceEnabled { get; private set; }

        private void PrepareServiceCommunivation()
        {
            try
            {
                PrepareService();

                _host.Faulted += pipeFactory_Faulted;

            }
            catch (Exception e)
            {
                LogInfo(
                   String.Format("Could not start WCF Service!\n{0}", e.Message));
            }
        }

        private void PrepareService()
        {
            eventLog1.WriteEntry("Preparing Host");
            // Registered copy: one HTTP endpoint plus a metadata endpoint per configured pair,
            // then the named pipe endpoints.
            if (IsExternalServiceEnabled)
            {
                eventLog1.WriteEntry("Binding http channel!");
                IPHostEntry ipEntry = Dns.GetHostEntry(Dns.GetHostName());

                _host = new ServiceHost(typeof(BRITELINService));

                ServiceMetadataBehavior smd = new ServiceMetadataBehavior();
                _host.Description.Behaviors.Add(smd);

  
                foreach (KeyValuePair<string, string> pair in SettingsProvider.GetEndpoints())
                {
                    string Ip = string.Empty;

                    Ip = pair.Value;

                    // Ensures exactly one separator between base address and key when the
                    // configured base lacks a trailing slash.
                    if (!Ip.EndsWith("/"))
                        Ip += "/";

                    // Streamed MTOM transfer with every size quota at its maximum and one-hour
                    // send and receive timeouts, for large payloads.
                    _host.AddServiceEndpoint(typeof(IGMSTService), new BasicHttpBinding { TransferMode = TransferMode.Streamed,
                    ReaderQuotas =  new System.Xml.XmlDictionaryReaderQuotas {MaxArrayLength = int.MaxValue, MaxStringContentLength = int.MaxValue, MaxDepth = int.MaxValue, MaxBytesPerRead = int.MaxValue, MaxNameTableCharCount = int.MaxValue},
                    MessageEncoding = WSMessageEncoding.Mtom, MaxReceivedMessageSize = Int32.MaxValue, MaxBufferPoolSize = Int32.MaxValue, MaxBufferSize = Int32.MaxValue,
                    SendTimeout = new TimeSpan(1, 0, 0), ReceiveTimeout = new TimeSpan(1, 0, 0)}, 
                    Ip + pair.Key);

                    _host.AddServiceEndpoint(typeof(IMetadataExchange),
                    MetadataExchangeBindings.CreateMexHttpBinding(),
                    Ip + pair.Key + "/mex/");
                }
                PreparePipeBinding();
            }
            else
            {
                // Demo copy: named pipe only; the one-hour open timeout and unlimited manual flow
                // control limit are set only in this branch.
                _host = new ServiceHost(typeof(BRITELINService));
                var smd = new ServiceMetadataBehavior();
                _host.Description.Behaviors.Add(smd);
                _host.ManualFlowControlLimit = Int32.MaxValue;
                _host.OpenTimeout = new TimeSpan(1, 0, 0);
                PreparePipeBinding();
            }


            // Behaviors are keyed by type, so any existing debug behavior is removed first; adding
            // a second one of the same type would throw.
            _host.Description.Behaviors.Remove(typeof(ServiceDebugBehavior));
            _host.Description.Behaviors.Add(new ServiceDebugBehavior() { IncludeExceptionDetailInFaults = true });
            // Runs before the host opens; its errors are logged and do not stop startup.
            TryRepairTreeStructure();
            eventLog1.WriteEntry("HostReady");

            // Subscribes to a static event, so the handler is added again each time PrepareService
            // runs.
            BRITELINService.RequestRestartService += OnRestartServiceRequest;
            // Opened last because the description, endpoints and behaviors can no longer be
            // changed once the host is open.
            _host.Open();
        }

        private void TryRepairTreeStructure()
        {
            try
            {
            if (!String.IsNullOrEmpty(SettingsProvider.ConnectionString))
            {

                BRITELINService srv = new BRITELINService();
                using (var context = srv.returnContext(SettingsProvider.ConnectionString))
                {
                    context.RepairTreeStructure();
                }
            }
            }
            catch (Exception e)
            {
                eventLog1.WriteEntry(e.Message);
            }
        }

        private void OnRestartServiceRequest(object sender, EventArgs e)
        {
            // The & makes cmd run net start after net stop whatever the stop result; the separate
            // process outlives this service while it stops.
            string args = "/C net stop \"PrivaRen\"&net start \"PrivaRen\"";

            new Process
            {
                StartInfo =
                {
                    WindowStyle = ProcessWindowStyle.Normal, 
                    FileName = "CMD.exe", 
                    Arguments = args,
                    Verb = "runas"
                }
            }.Start();

        }


        /// <summary>
        /// Local-only pipe endpoint limited to 10 connections, with the same maximal quotas and
        /// timeouts as HTTP, plus a pipe metadata endpoint.
        /// </summary>
        private void PreparePipeBinding()
        {
            _host.AddServiceEndpoint(typeof (IGMSTService),
                                     new NetNamedPipeBinding
                                         {
                                             ReaderQuotas = new System.Xml.XmlDictionaryReaderQuotas {MaxArrayLength = int.MaxValue, MaxStringContentLength = int.MaxValue, MaxDepth = int.MaxValue, MaxBytesPerRead = int.MaxValue, MaxNameTableCharCount = int.MaxValue},
                                             MaxReceivedMessageSize = Int32.MaxValue, MaxBufferPoolSize = Int32.MaxValue, MaxBufferSize = Int32.MaxValue,
                                             TransferMode = TransferMode.Streamed, SendTimeout = new TimeSpan(1, 0, 0), ReceiveTimeout = new TimeSpan(1, 0, 0),
                                             MaxConnections = 10,
                                             TransactionFlow = false,
                                         },
                                     "net.pipe://localhost/BRITELINPipe");
            _host.AddServiceEndpoint(typeof (IMetadataExchange),
                                     MetadataExchangeBindings.CreateMexNamedPipeBinding(),
                                     "net.pipe://localhost/BRITELINPipe/mex/");
        }

        /// <summary>
        /// A faulted host cannot serve again, so the whole service is stopped.
        /// </summary>
        private void pipeFactory_Faulted(object sender, EventArgs e)
        {
            eventLog1.WriteEntry("pipeFactory_Faulted occurs!\n");
            Stop();
        }

        internal void Stop()
        {
            this.OnStop();
        }

        /// <summary>
        /// Closes the host with errors logged, disposes the reminder if any, then reports Stopped
        /// even if closing failed.
        /// </summary>
        protected override void OnStop()
        {
            // Update the service state to Stop Pending.
            eventLog1.WriteEntry("Stopping BRITELIN Engine");
            try
            {
                _host.Close();
            }
            catch (Exception e)
            {
                eventLog1.WriteEntry(String.Format("Error on stopping service\n {0}", e.Message));
            }
            if (_statusChecker != null) _statusChecker.Dispose();
            serviceStatus.dwCurrentState = ServiceState.SERVICE_STOPPED;
            serviceStatus.dwWaitHint = 100000;
            SetServiceStatus(this.ServiceHandle, ref serviceStatus);

        }

        private ServiceHost _host;

        private System.ComponentModel.IContainer components;
        private EventLog eventLog1;
        /// <summary>
        /// Values match the Win32 service current-state codes passed to SetServiceStatus.
        /// </summary>
        public enum ServiceState
        {
            SERVICE_STOPPED = 0x00000001,
            SERVICE_START_PENDING = 0x00000002,
            SERVICE_STOP_PENDING = 0x00000003,
            SERVICE_RUNNING = 0x00000004,
            SERVICE_CONTINUE_PENDING = 0x00000005,
            SERVICE_PAUSE_PENDING = 0x00000006,
            SERVICE_PAUSED = 0x00000007,
        }
        /// <summary>
        /// Sequential layout so the fields marshal in declared order to SetServiceStatus.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ServiceStatus
        {
            public long dwServiceType;
            public ServiceState dwCurrentState;
            public long dwControlsAccepted;
            public long dwWin32ExitCode;
            public long dwServiceSpecificExitCode;
            public long dwCheckPoint;
            public long dwWaitHint;
        };

        /// <summary> 
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod wygenerowany przez Projektanta składników

        /// <summary> 
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.eventLog1 = new System.Diagnostics.EventLog();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).BeginInit();
            // 
            // PrivaRenService
            // 
            this.ServiceName = "PrivaRen";
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).EndInit();

        }

        #endregion
    }
}
