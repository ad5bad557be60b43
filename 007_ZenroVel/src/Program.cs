/*
 * Self-hosts the WCF service. Main wraps one BRITELINService instance, built for the GMSTdb
 * connection, in a ServiceHost. It exposes IGMSTService over BasicHttpBinding with Basic transport
 * credentials and serves WSDL over HTTP GET. CustomPass is installed as the host's user name
 * validator, and TransportCredentials passes those same host credentials into the binding
 * parameters. CustomPass accepts a name and password only when both match hashes of strings built
 * from the current date.
 */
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
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace ZenroVel
{
    class Program
    {
        /// <summary>
        /// Self-hosts the service over the database "GMSTdb" of ZenroVel.exe.config at its
        /// ServiceAddress (BasicHttpBinding, Basic credentials checked by CustomPass, WSDL at
        /// ?wsdl) until Ctrl+C.
        /// </summary>
        static void Main(string[] args)
        {
            Uri address = new Uri(ConfigurationManager.AppSettings["ServiceAddress"]);
            // Passing an instance, not a type, makes the host serve every call with this one
            // object. WCF requires the service class to use InstanceContextMode.Single for this.
            ServiceHost host = new ServiceHost(new BRITELINService("name=GMSTdb"), address);

            // TransportCredentialOnly authenticates at the HTTP transport without SSL, so the
            // configured address can use http.
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly);
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(IGMSTService), binding, "");

            // Custom mode sends each Basic user name and password to CustomPass.Validate.
            host.Credentials.UserNameAuthentication.UserNamePasswordValidationMode = UserNamePasswordValidationMode.Custom;
            host.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator = new CustomPass();
            // The behavior holds the same host.Credentials object, so the validator set above is
            // the one the transport uses.
            endpoint.Behaviors.Add(new TransportCredentials(host.Credentials));
            // HttpGetEnabled serves metadata at the base address plus ?wsdl.
            host.Description.Behaviors.Add(new ServiceMetadataBehavior { HttpGetEnabled = true });

            host.Open();
            Console.WriteLine("ZenroVel service at " + address + " (metadata: " + address + "?wsdl)");
            // Main blocks here. The Ctrl+C handler sets e.Cancel to stop the process from ending,
            // then signals the event, so host.Close runs before Main returns.
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            host.Close();
        }

    }
    /// <summary>
    /// Hands the host's credentials (with CustomPass) to the http transport. Mono's transport checks
    /// Basic credentials with the validator only when they are among the binding parameters, which
    /// Mono's ServiceHost leaves out; without them every request is answered 401.
    /// </summary>
    class TransportCredentials : IEndpointBehavior
    {
        ServiceCredentials credentials;

        public TransportCredentials(ServiceCredentials Credentials)
        {
            credentials = Credentials;
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
            // The credentials are added only when no ServiceCredentials entry exists yet, so an
            // entry the host already supplied is kept and not duplicated.
            if (!bindingParameters.Contains(typeof(ServiceCredentials)))
                bindingParameters.Add(credentials);
        }

        /// <summary>
        /// These members have nothing to do; only the binding parameters matter here.
        /// </summary>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
        public void Validate(ServiceEndpoint endpoint) { }
    }
    public class CustomPass : UserNamePasswordValidator
    {
        public override void Validate(string userName, string password)
        {
            try
            {
                // A null or empty name or password is rejected at once.
                if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
                {
                    // Despite its name, this value adds the day, 5, the year twice and 2. For day
                    // d of year y that is d + 2y + 7; on day 7 it is 2y + 14.
                    int dayOfMonth = (DateTime.Now.Day+5+DateTime.Now.Year+2+ DateTime.Now.Year);
                    // The user name must verify as the SHA256 hash of "BriteLin", the number and
                    // "External". The password must verify as the MD5 hash of the day, the number
                    // and "ExT". BRITELINCredential.VerifyHash does both checks.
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
                // Any exception, including one from VerifyHash, becomes the same UNAUTHORIZED
                // fault, so the client never sees the cause.
                throw new FaultException("UNAUTHORIZED");
            }
        }
    }
}
