using System;
using ZenroVel.Model;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.IdentityModel.Selectors;
using System.Security.Cryptography;
using System.IdentityModel;
using System.Security.Principal;

namespace ZenroVel
{
    class Program
    {
        static void Main(string[] args)
        { }
        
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
