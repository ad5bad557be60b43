using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Model.DostawcyDanych;

namespace Controler.Tests
{
    /// <summary>
    /// PrivaRen (002) as a service, as the README starts it: mono-service PrivaRen.exe with a
    /// registry folder of its own, its pipe and SQLite store in the tests' temporary folder
    /// (Controler.runsettings).
    /// </summary>
    public sealed class PrivaRenHost : IDisposable
    {
        public const string Url = "net.pipe://localhost/BRITELINPipe";

        private readonly string _lock;
        private readonly string _dir;

        public PrivaRenHost()
        {
            string dir = _dir = Path.Combine(Path.GetTempPath(), "privaren-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Delete(Path.Combine(Path.GetTempPath(), "BRITELINLocal.db"));
            _lock = Path.Combine(dir, "privaren.lock");
            string exe = Path.Combine(Path.GetDirectoryName(typeof(PrivaRenHost).Assembly.Location), "PrivaRen.exe");
            var start = new ProcessStartInfo("mono-service", $"-l:{_lock} -d:{Path.GetDirectoryName(exe)} {exe}") { UseShellExecute = false };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry");
            Process.Start(start).WaitForExit();

            var engine = new PrivaRenHandler(Url, false, 0);
            for (int i = 0; !engine.TestConnection(); i++)
            {
                if (i == 100) throw new TimeoutException("PrivaRen did not start");
                Thread.Sleep(300);
            }
        }

        public void Dispose()
        {
            Process.Start("kill", File.ReadAllText(_lock).Trim()).WaitForExit();
            for (int i = 0; i < 100 && File.Exists(_lock); i++)
                Thread.Sleep(300);
            Directory.Delete(_dir, true);
        }
    }
}
