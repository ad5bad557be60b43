using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using PrivaRen.Communication;
using Xunit;

namespace PrivaRen.Tests
{
    /// <summary>The service as a user starts it: mono-service PrivaRen.exe, called over its named pipe.</summary>
    public class PipeHostTests
    {
        [Fact]
        public void Service_StartsUnderMonoServiceServesThePipeAndStops()
        {
            string dir = Path.Combine(Store.Root, "service-" + Guid.NewGuid().ToString("N"));
            string registry = Path.Combine(dir, "registry");
            string db = Path.Combine(dir, "BRITELINLocal.db");
            Directory.CreateDirectory(dir);
            Store.Execute(db, File.ReadAllText(Store.SchemaScript) +
                "INSERT INTO Tree(TreeId, Type, CustomerId, ParentId, State, [Index], ShortName, AddDate) VALUES (1, 0, 0, NULL, 0, 0, 'C', '2020-01-01'), (2, 2, 1, 2, 0, 0, 'D', '2020-01-01');");
            int port = FreePort();

            // First start: no store yet; the client points the service at one (as 008's PrivaRenHandler does).
            using (new MonoService(dir, registry))
            {
                IGMSTService pipe = Pipe.Connect();
                Assert.True(pipe.IsFirstStart());
                Assert.True(pipe.RefreshDatabaseSettings(db));
                Assert.True(pipe.AddNewEndPoint("web", "http://127.0.0.1", port.ToString()));
                // Mono writes registry changes to its files about 3 s after they are made.
                Thread.Sleep(4000);
            }

            // Next start: the tree is repaired, the reminder runs, and in demo mode only the pipe is served.
            using (new MonoService(dir, registry))
            {
                IGMSTService pipe = Pipe.Connect();
                Assert.False(pipe.IsFirstStart());
                Assert.Equal(1L, pipe.GetTreeById(2, false).ParentId);
                Assert.Equal(new[] { "net.pipe://localhost/BRITELINPipe/", $"http://127.0.0.1:{port}/web" }, pipe.GetAllEndpoints());
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port));
                for (int i = 0; i < 50 && !File.Exists(Path.Combine(dir, "write.txt")); i++)
                    Thread.Sleep(100);
                Assert.True(File.Exists(Path.Combine(dir, "write.txt")));
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
