using System.Diagnostics;
using System.IO;
using Xunit;

namespace DMonitorServiceDestroyer.Tests
{
    public class ServiceDestroyerTests
    {
        // Runs the tool as a user does: in its folder, beside the InstallUtil stand-in, with a service name.
        [Fact]
        public void UninstallsNamedServiceAndReportsWhenNoServiceIsLeft()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string bin = Path.GetDirectoryName(typeof(ServiceDestroyerTests).Assembly.Location);
            File.Copy(Path.Combine(bin, "DMonitorServiceDestroyer.exe"), Path.Combine(dir, "DMonitorServiceDestroyer.exe"));
            File.Copy("/usr/lib/mono/4.5/installutil.exe", Path.Combine(dir, "InstallUtil.exe"));

            var start = new ProcessStartInfo("mono", "DMonitorServiceDestroyer.exe TestService")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(start))
            {
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(60000));
                Assert.StartsWith("Closing Service", output);
                Assert.Contains("No service found. Ready to install!", output);
            }
        }
    }
}
