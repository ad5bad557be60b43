using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace PrivaRen.Tests
{
    /// <summary>
    /// A small SMTP server on loopback (STARTTLS with a self-signed certificate, AUTH LOGIN) that keeps
    /// what it receives. Port 25252 is the one in the tests' App.config.
    /// </summary>
    sealed class SmtpListener : IDisposable
    {
        public class Mail
        {
            public string User;
            public List<string> Recipients = new List<string>();
            public string Body;
        }

        public readonly List<Mail> Received = new List<Mail>();
        public readonly ManualResetEventSlim Arrived = new ManualResetEventSlim();

        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 25252);
        private readonly X509Certificate2 _certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "smtp-localhost.pfx"), "test");
        private readonly RemoteCertificateValidationCallback _previousCallback = ServicePointManager.ServerCertificateValidationCallback;

        public SmtpListener()
        {
            // The certificate is self-signed: the sender in this process accepts it.
            ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                while (true)
                    using (TcpClient client = _listener.AcceptTcpClient())
                        Talk(client.GetStream());
            }
            catch (Exception)
            {
            }
        }

        private void Talk(Stream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
            var mail = new Mail();
            bool tls = false;
            writer.WriteLine("220 localhost ESMTP");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string command = line.ToUpperInvariant();
                if (command.StartsWith("EHLO"))
                {
                    writer.WriteLine("250-localhost");
                    writer.WriteLine(tls ? "250 AUTH LOGIN" : "250 STARTTLS");
                }
                else if (command == "STARTTLS")
                {
                    writer.WriteLine("220 ready");
                    var ssl = new SslStream(stream);
                    ssl.AuthenticateAsServer(_certificate, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
                    reader = new StreamReader(ssl, Encoding.ASCII);
                    writer = new StreamWriter(ssl, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                    tls = true;
                }
                else if (command == "AUTH LOGIN")
                {
                    writer.WriteLine("334 VXNlcm5hbWU6");
                    mail.User = Encoding.UTF8.GetString(Convert.FromBase64String(reader.ReadLine()));
                    writer.WriteLine("334 UGFzc3dvcmQ6");
                    reader.ReadLine();
                    writer.WriteLine("235 ok");
                }
                else if (command.StartsWith("RCPT TO:"))
                {
                    mail.Recipients.Add(line.Substring(8).Trim(' ', '<', '>'));
                    writer.WriteLine("250 ok");
                }
                else if (command == "DATA")
                {
                    writer.WriteLine("354 go on");
                    var data = new StringBuilder();
                    while ((line = reader.ReadLine()) != null && line != ".")
                        data.Append(line).Append("\r\n");
                    mail.Body = Decode(data.ToString());
                    lock (Received) Received.Add(mail);
                    Arrived.Set();
                    writer.WriteLine("250 queued");
                }
                else if (command == "QUIT")
                {
                    writer.WriteLine("221 bye");
                    return;
                }
                else
                    writer.WriteLine("250 ok");
            }
        }

        private static string Decode(string data)
        {
            int split = data.IndexOf("\r\n\r\n");
            string headers = data.Substring(0, split), body = data.Substring(split + 4);
            if (headers.IndexOf("base64", StringComparison.OrdinalIgnoreCase) >= 0)
                return Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\r\n", "")));
            if (headers.IndexOf("quoted-printable", StringComparison.OrdinalIgnoreCase) >= 0)
                return Regex.Replace(body.Replace("=\r\n", ""), "=([0-9A-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            return body;
        }

        public void Dispose()
        {
            _listener.Stop();
            ServicePointManager.ServerCertificateValidationCallback = _previousCallback;
        }
    }
}
