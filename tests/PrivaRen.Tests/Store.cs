using System;
using System.Data.SQLite;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Threading;
using PrivaRen.Communication;

// The service's settings live in one (file-backed) registry per process: run the tests one by one.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PrivaRen.Tests
{
    /// <summary>Test set-up: a private registry folder and fresh SQLite stores with the service's schema.</summary>
    static class Store
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "privaren-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);

        static Store()
        {
            Directory.CreateDirectory(Root);
            // Mono keeps HKLM in files; MONO_REGISTRY_PATH moves them out of /etc/mono/registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
        }

        public static string SchemaScript
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BRITELINLocal.sql"); }
        }

        /// <summary>Makes BRITELINLocal.db from BRITELINLocal.sql in a new folder and points the service at it.</summary>
        public static string NewDatabase()
        {
            string dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "BRITELINLocal.db");
            Execute(file, File.ReadAllText(SchemaScript));
            SettingsProvider.ConnectionString = file;
            SettingsProvider.DefaultOutputDirectory = dir + "/";
            return file;
        }

        public static void Execute(string file, string sql)
        {
            using (var con = new SQLiteConnection("Data Source=" + file))
            {
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public static object Scalar(string file, string sql)
        {
            using (var con = new SQLiteConnection("Data Source=" + file))
            {
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    return cmd.ExecuteScalar();
                }
            }
        }
    }

    /// <summary>
    /// The client 008's PrivaRenHandler builds: net.pipe://localhost/BRITELINPipe, streamed NetNamedPipeBinding.
    /// Mono's pipe listener re-creates its socket after every call, so a call made in that moment is reset
    /// before anything is sent: such calls are made again.
    /// </summary>
    class Pipe : RealProxy
    {
        private readonly ChannelFactory<IGMSTService> _factory;

        private Pipe(ChannelFactory<IGMSTService> factory) : base(typeof(IGMSTService))
        {
            _factory = factory;
        }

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
            return (IGMSTService)new Pipe(factory).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    object result = call.MethodBase.Invoke(_factory.CreateChannel(), call.Args);
                    return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
                }
                catch (System.Reflection.TargetInvocationException e) when (e.InnerException is IOException && attempt < 5)
                {
                    Thread.Sleep(50);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    return new ReturnMessage(e.InnerException, call);
                }
            }
        }
    }
}
