using System;
using System.IO;
using PrivaRen.Tests;

namespace Controler.Tests
{
    /// <summary>
    /// PrivaRen (002) as a service, as the README starts it (the shared MonoService), with its pipe and
    /// SQLite store in the tests' temporary folder (Controler.runsettings).
    /// </summary>
    public sealed class PrivaRenHost : IDisposable
    {
        public const string Url = "net.pipe://localhost/BRITELINPipe";

        private readonly string _dir = Path.Combine(Path.GetTempPath(), "privaren-" + Guid.NewGuid().ToString("N"));
        private readonly MonoService _service;

        public PrivaRenHost()
        {
            Directory.CreateDirectory(_dir);
            File.Delete(Path.Combine(Path.GetTempPath(), "BRITELINLocal.db"));
            _service = new MonoService(_dir, Path.Combine(_dir, "registry"));
        }

        public void Dispose()
        {
            _service.Dispose();
            Directory.Delete(_dir, true);
        }
    }
}
