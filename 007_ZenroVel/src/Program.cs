using System;
using ZenroVel.Model;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.IdentityModel.Selectors;
using System.Security.Cryptography;
using System.IdentityModel;
using System.Security.Principal;
using System.Configuration;
using System.ServiceModel.Security;
using System.Threading;

namespace ZenroVel
{
    class Program
    {
        static void Main(string[] args)
        {
            Uri address = new Uri(ConfigurationManager.AppSettings["ServiceAddress"]);
            ServiceHost host = new ServiceHost(new BRITELINService("name=GMSTdb"), address);

            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            host.AddServiceEndpoint(typeof(IGMSTService), binding, "");

            host.Credentials.UserNameAuthentication.UserNamePasswordValidationMode = UserNamePasswordValidationMode.Custom;
            host.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator = new CustomPass();
            host.Description.Behaviors.Add(new ServiceMetadataBehavior { HttpGetEnabled = true });

            host.Open();
            Console.WriteLine("ZenroVel service at " + address + " (metadata: " + address + "?wsdl)");
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            host.Close();
        }

    }
    public class CustomPass : UserNamePasswordValidator
    {
        public override void Validate(string userName, string password)
        {
            try
            {
                if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
                {
                    int dayOfMonth = (DateTime.Now.Day+5+DateTime.Now.Year+2+ DateTime.Now.Year);
                    var usernameValid= BRITELINCredential.VerifyHash("BriteLin" + dayOfMonth.ToString() + "External",  "SHA256", userName);
                    var passwordValid = BRITELINCredential.VerifyHash(DateTime.Now.Day.ToString() + dayOfMonth.ToString() + "ExT", "MD5", password);
                    if(!usernameValid|| !passwordValid)
                        throw new FaultException("UNAUTHORIZED");
                }
                else
                    throw new FaultException("UNAUTHORIZED");
            }
            catch(Exception)
            {
                throw new FaultException("UNAUTHORIZED");
            }
        }
    }
}
