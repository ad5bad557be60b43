using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using PrivaRen.Communication;
using Xunit;

namespace PrivaRen.Tests
{
    /// <summary>
    /// mono-service with its own registry folder; Dispose stops it as the service manager does (SIGTERM)
    /// and waits for mono-service to remove its lock file after OnStop.
    /// </summary>
    sealed class MonoService : IDisposable
    {
        private readonly string _lock;

        public MonoService(string dir, string registry)
        {
            _lock = Path.Combine(dir, "privaren.lock");
            var start = new ProcessStartInfo("mono-service", $"-l:{_lock} -d:{dir} {typeof(PrivaRenService).Assembly.Location}") { UseShellExecute = false };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            Process.Start(start).WaitForExit();
            for (int i = 0; ; i++)
            {
                try
                {
                    Pipe.Connect().IsFirstStart();
                    return;
                }
                catch (Exception) when (i < 100)
                {
                    Thread.Sleep(300);
                }
            }
        }

        public void Dispose()
        {
            Process.Start("kill", File.ReadAllText(_lock).Trim()).WaitForExit();
            for (int i = 0; i < 100 && File.Exists(_lock); i++)
                Thread.Sleep(300);
            Assert.False(File.Exists(_lock));
        }
    }

    /// <summary>The client 008's PrivaRenHandler builds: net.pipe://localhost/BRITELINPipe, streamed NetNamedPipeBinding.</summary>
    static class Pipe
    {
        public static IGMSTService Connect()
        {
            var binding = new NetNamedPipeBinding
            {
                ReaderQuotas = new System.Xml.XmlDictionaryReaderQuotas { MaxArrayLength = int.MaxValue, MaxStringContentLength = int.MaxValue, MaxDepth = int.MaxValue, MaxBytesPerRead = int.MaxValue, MaxNameTableCharCount = int.MaxValue },
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferPoolSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                TransferMode = TransferMode.Streamed,
                MaxConnections = 10,
                TransactionFlow = false,
                SendTimeout = new TimeSpan(0, 1, 0),
                ReceiveTimeout = new TimeSpan(0, 1, 0)
            };
            var factory = new ChannelFactory<IGMSTService>(binding, new EndpointAddress("net.pipe://localhost/BRITELINPipe"));
            return (IGMSTService)new PipeCallRetry(factory).GetTransparentProxy();
        }
    }
}
