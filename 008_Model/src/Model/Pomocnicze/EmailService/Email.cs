using System;
using System.Net;
using System.Net.Mail;
using Model.Obiekty;

namespace Model.Pomocnicze.EmailService
{
    /// <summary>
    /// The SMTP account of a user: the sender address and login (user's MailAddress and
    /// EPassword), host, port and SSL.
    /// </summary>
    public class emailSettings
    {
        public emailSettings(User user, string host, int port, bool ssl)
        {
            User = user;
            Host = host;
            Port = port;
            Ssl = ssl;
        }

        public User User { get; private set; }

        public string Host { get; private set; }

        public int Port { get; private set; }

        public bool Ssl { get; private set; }
    }

    /// <summary>
    /// Sends HTML mail through System.Net.Mail with the account of an emailSettings.
    /// </summary>
    public class Email : IDisposable
    {
        private readonly emailSettings _settings;
        private SmtpClient _client;

        public Email(emailSettings settings)
        {
            _settings = settings;
            _client = new SmtpClient(settings.Host, settings.Port);
            _client.EnableSsl = settings.Ssl;
            if (!string.IsNullOrEmpty(settings.User.EPassword))
                _client.Credentials = new NetworkCredential(settings.User.MailAddress, settings.User.EPassword);
        }

        public string Host
        {
            get { return _settings.Host; }
        }

        public int Port
        {
            get { return _settings.Port; }
        }

        public bool sslEnabled
        {
            get { return _settings.Ssl; }
        }

        /// <summary>
        /// Sends one message; returns Ok, or the SMTP server's status code when it refuses
        /// (GeneralFailure when no answer could be had).
        /// </summary>
        public SmtpStatusCode sendMail(string toAdress, string toName, string subject, string body)
        {
            try
            {
                using (MailMessage message = new MailMessage(new MailAddress(_settings.User.MailAddress, _settings.User.Name ?? string.Empty), new MailAddress(toAdress, toName ?? string.Empty)))
                {
                    message.Subject = subject;
                    message.Body = body;
                    message.IsBodyHtml = true;
                    _client.Send(message);
                }
                return SmtpStatusCode.Ok;
            }
            catch (SmtpException ex)
            {
                Logger.WriteError(ex);
                return ex.StatusCode;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                return SmtpStatusCode.GeneralFailure;
            }
        }

        public void Dispose()
        {
            if (_client != null) _client.Dispose();
            _client = null;
        }
    }
}
