using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Model.Tests
{
    /// <summary>A minimal SMTP server on loopback that keeps every message it receives.</summary>
    internal sealed class SmtpListener : System.IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Thread _thread;
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Recipients = new List<string>();

        public SmtpListener()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        private void Serve()
        {
            try
            {
                while (true)
                    using (TcpClient client = _listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                        StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                        writer.WriteLine("220 localhost");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            string command = line.ToUpperInvariant();
                            if (command.StartsWith("EHLO") || command.StartsWith("HELO"))
                                writer.WriteLine("250 localhost");
                            else if (command.StartsWith("RCPT TO:"))
                            {
                                lock (Messages) Recipients.Add(line.Substring(8).Trim(' ', '<', '>'));
                                writer.WriteLine("250 OK");
                            }
                            else if (command.StartsWith("DATA"))
                            {
                                writer.WriteLine("354 end with .");
                                StringBuilder data = new StringBuilder();
                                while ((line = reader.ReadLine()) != null && line != ".")
                                    data.AppendLine(line);
                                lock (Messages) Messages.Add(data.ToString());
                                writer.WriteLine("250 OK");
                            }
                            else if (command.StartsWith("QUIT"))
                            {
                                writer.WriteLine("221 bye");
                                break;
                            }
                            else
                                writer.WriteLine("250 OK");
                        }
                    }
            }
            catch (SocketException) { }
            catch (System.ObjectDisposedException) { }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
