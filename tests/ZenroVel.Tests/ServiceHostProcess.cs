using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace ZenroVel.Tests
{
    /// <summary>
    /// Runs ZenroVel.exe as the README starts it (mono ZenroVel.exe, its own config, a fresh SQLite
    /// file) in a folder of its own, with ServiceAddress pointed at a free loopback port.
    /// </summary>
    public sealed class ServiceHostProcess : IDisposable
    {
        readonly string dir;
        public Process Process { get; }
        public string Address { get; }

        public ServiceHostProcess()
        {
            dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string bin = Path.GetDirectoryName(typeof(ServiceHostProcess).Assembly.Location);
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

            var start = new ProcessStartInfo("mono", "ZenroVel.exe")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            Process = Process.Start(start);
            var started = new ManualResetEventSlim();
            Process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("ZenroVel service at")) started.Set(); };
            Process.BeginOutputReadLine();
            Process.BeginErrorReadLine();
            if (!started.Wait(TimeSpan.FromSeconds(90)))
            {
                Dispose();
                throw new TimeoutException("ZenroVel did not start");
            }
        }

        /// <summary>The user name and password the External clients send: the date-derived texts hashed as CustomPass checks them.</summary>
        public static string[] DayCredentials()
        {
            DateTime now = DateTime.Now;
            int day = now.Day + 5 + now.Year + 2 + now.Year;
            return new[] { Hex(SHA256.Create(), "BriteLin" + day + "External"), Hex(MD5.Create(), now.Day.ToString() + day + "ExT") };
        }

        static string Hex(HashAlgorithm algorithm, string text)
        {
            return string.Concat(algorithm.ComputeHash(Encoding.ASCII.GetBytes(text)).Select(b => b.ToString("X2")));
        }

        public IGMSTService Client(string user, string password)
        {
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            binding.MaxReceivedMessageSize = 1 << 24;
            var factory = new ChannelFactory<IGMSTService>(binding, new EndpointAddress(Address));
            factory.Credentials.UserName.UserName = user;
            factory.Credentials.UserName.Password = password;
            factory.Endpoint.Behaviors.Add(new BasicAuthorization(user, password));
            return factory.CreateChannel();
        }

        public IGMSTService Client()
        {
            string[] credentials = DayCredentials();
            return Client(credentials[0], credentials[1]);
        }

        public void Dispose()
        {
            try
            {
                if (!Process.HasExited)
                    Process.Kill();
                Process.WaitForExit(10000);
            }
            catch (InvalidOperationException) { }
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Sends the Basic credentials with each request. Mono's WCF client otherwise sends the first
    /// request without them and repeats it after the 401, and Mono's HttpListener at times closes
    /// the connection that the repeat goes out on (WebException ReceiveFailure).
    /// </summary>
    sealed class BasicAuthorization : IEndpointBehavior, IClientMessageInspector
    {
        readonly string header;

        public BasicAuthorization(string user, string password)
        {
            header = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(user + ":" + password));
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            var property = new HttpRequestMessageProperty();
            property.Headers[HttpRequestHeader.Authorization] = header;
            request.Properties[HttpRequestMessageProperty.Name] = property;
            return null;
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { clientRuntime.MessageInspectors.Add(this); }
        public void AfterReceiveReply(ref Message reply, object correlationState) { }
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
        public void Validate(ServiceEndpoint endpoint) { }
    }
}
