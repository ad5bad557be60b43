using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Model.DostawcyDanych;
using PrivaRen.Tests;

namespace ModelClients.Tests
{
    /// <summary>
    /// ZenroVel (007) as its README start runs it: mono ZenroVel.exe with its own config and a fresh
    /// SQLite store, in a folder of its own, at a free loopback port.
    /// </summary>
    public sealed class ZenroVelHost : IDisposable
    {
        private readonly Process _process;
        private readonly string _dir;

        public string Address { get; }

        public ZenroVelHost()
        {
            string bin = Path.GetDirectoryName(typeof(ZenroVelHost).Assembly.Location);
            string dir = _dir = Path.Combine(Path.GetTempPath(), "zenrovel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string name in new[] { "ZenroVel.exe", "ZenroVel.exe.config", "EntityFramework.dll", "EntityFramework.SqlServer.dll",
                                            "System.Data.SQLite.dll", "System.Data.SQLite.EF6.dll", "SQLite.Interop.dll" })
                File.Copy(Path.Combine(bin, name), Path.Combine(dir, name));

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Address = "http://localhost:" + port + "/ZenroVel";
            string config = Path.Combine(dir, "ZenroVel.exe.config");
            XDocument doc = XDocument.Load(config);
            doc.Descendants("add").Single(e => (string)e.Attribute("key") == "ServiceAddress").SetAttributeValue("value", Address);
            doc.Save(config);

            _process = Process.Start(new ProcessStartInfo("mono", "ZenroVel.exe")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            var started = new ManualResetEventSlim();
            _process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("ZenroVel service at")) started.Set(); };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            if (!started.Wait(TimeSpan.FromSeconds(90)))
            {
                Dispose();
                throw new TimeoutException("ZenroVel did not start");
            }
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.WaitForExit(10000);
            Directory.Delete(_dir, true);
        }
    }

    /// <summary>
    /// PrivaRen (002) as a service (the shared MonoService), in the tests' own temporary folder
    /// (ModelClients.runsettings), where its pipe and the SQLite store are. The first start is made as
    /// the desktop program makes it (006 prepareControler): the engine is pointed at the SQLite store
    /// by PrivaRenHandler.prepareStructure.
    /// </summary>
    public sealed class PrivaRenHost : IDisposable
    {
        public const string Url = "net.pipe://localhost/BRITELINPipe";

        private readonly string _dir = Path.Combine(Path.GetTempPath(), "privaren-" + Guid.NewGuid().ToString("N"));
        private readonly MonoService _service;

        public bool WasFirstStart { get; }

        public string Store { get; } = Path.Combine(Path.GetTempPath(), "BRITELINLocal.db");

        public PrivaRenHost()
        {
            Directory.CreateDirectory(_dir);
            File.Delete(Store);
            _service = new MonoService(_dir, Path.Combine(_dir, "registry"));

            var engine = new PrivaRenHandler(Url, false, 0);
            WasFirstStart = engine.isFirstStart();
            PrivaRenHandler.statusDB = true;
            engine.prepareStructure();
        }

        public void Dispose()
        {
            _service.Dispose();
            Directory.Delete(_dir, true);
        }
    }
}
