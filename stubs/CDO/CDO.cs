// Stand-in for the CDO for Windows 2000 COM library (cdosys: Message, Configuration and the
// CdoSendUsing / CdoProtocolsAuthentication enums): Message.Send hands the mail on to
// System.Net.Mail.SmtpClient with the server, port, credentials and SSL flag set in
// Configuration.Fields.
using System;
using System.Net;
using System.Net.Mail;

namespace CDO
{
    public enum CdoProtocolsAuthentication
    {
        cdoAnonymous = 0,
        cdoBasic = 1,
        cdoNTLM = 2
    }

    public enum CdoSendUsing
    {
        cdoSendUsingPickup = 1,
        cdoSendUsingPort = 2
    }

    public class Configuration
    {
        private readonly ADODB.FieldCollection _fields = new ADODB.FieldCollection();

        public ADODB.Fields Fields
        {
            get { return _fields; }
        }

        internal object Get(string name)
        {
            return _fields.GetValue("http://schemas.microsoft.com/cdo/configuration/" + name);
        }
    }

    public class Message
    {
        public Message()
        {
            Configuration = new Configuration();
        }

        public Configuration Configuration { get; set; }

        public string From { get; set; }

        public string To { get; set; }

        public string Subject { get; set; }

        public string HTMLBody { get; set; }

        public void Send()
        {
            using (var mail = new MailMessage())
            {
                mail.From = new MailAddress(From);
                foreach (string address in To.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    mail.To.Add(address.Trim());
                }
                mail.Subject = Subject;
                mail.Body = HTMLBody;
                mail.IsBodyHtml = true;

                using (var client = new SmtpClient((string)Configuration.Get("smtpserver")))
                {
                    if (Configuration.Get("smtpserverport") != null)
                    {
                        client.Port = Convert.ToInt32(Configuration.Get("smtpserverport"));
                    }
                    if (Configuration.Get("smtpauthenticate") != null
                        && Convert.ToInt32(Configuration.Get("smtpauthenticate")) == (int)CdoProtocolsAuthentication.cdoBasic)
                    {
                        client.Credentials = new NetworkCredential((string)Configuration.Get("sendusername"), (string)Configuration.Get("sendpassword"));
                    }
                    client.EnableSsl = Convert.ToBoolean(Configuration.Get("smtpusessl"));
                    client.Send(mail);
                }
            }
        }
    }
}
