using System;
using System.Windows.Forms;
using Model.Pomocnicze.EmailService;
using System.Drawing;

namespace Model.Obiekty
{
    /// <summary>
    /// An application user with login, password, type and an optional mail account used for
    /// sending.
    /// </summary>
    public class User
    {
        private string login;
        private string Mail_Adr;

        private string password;
        private string EmailPassword;

        private Email mail;
        private string name;
        private userType _type;
        /// <summary>
        /// Static and shared by all users, so it holds only the status text of the most recent
        /// constructor, setMail or sendMail call.
        /// </summary>
        public static string TMP;
        private long user_id;

        public User(string login, string password, string emailPassword, userType type)
        {
            _type = type;
            this.login = login;
            this.password = password;
            EmailPassword = emailPassword;
            TMP = "Konstruktor USER -OK,\n";
        }
        /// <summary>
        /// Określa typy użytkowników, admin posiada pełno funkcjonalny interajs
        /// </summary>
        public enum userType : int
        {
            admin = 0,
            normal = 1,
            readOnly = 2,
            hiperAdmin = 3,
            autoMailer = 4
        }
        /// <summary>
        /// These names match the user table's columns.
        /// </summary>
        public enum UserField : int
        {
            /// <summary>
            /// Klucz, identyfiaktor uzytkownika
            /// </summary>
            USk_1_ID = 0,
            /// <summary>
            /// Typ uzytkownika U-ser A-dmin 
            /// </summary>
            US_Type = 1,
            /// <summary>
            /// Login uzytkownika, tak samo jak bazy uid
            /// </summary>
            US_Login = 2,
            /// <summary>
            /// Haslo uytkownika, tak samojak baza pw
            /// </summary>
            US_Password = 3,
            /// <summary>
            /// US Adres mailowy
            /// </summary>
            US_MAIL_ADR = 4,
            /// <summary>
            /// Haslo do maila uzytkownika, ze ktorego wychodza mailie
            /// </summary>
            US_Mail_PW = 5,
            /// <summary>
            /// Adres servera SMTP z ktorego beda wychadozily maile, imap itd adres
            /// </summary>
            US_HOST = 6,
            /// <summary>
            /// Port ktory odpowiada portowi na serwerze host
            /// </summary>
            US_PORT = 7,
            /// <summary>
            /// Komunikaty bedziemy wysylali przez SSL domyslnie TRUE
            /// </summary>
            US_SSL = 8,
            /// <summary>
            /// Nazwa uzytkownika a nie jego login
            /// </summary>
            US_Name = 9
        }



        /// <summary>
        /// False - Wyświetlany jest obrazek sein bez obrazka, true wyswietlony jest opowiedni dla uzytykownika
        /// </summary>
        public bool HasImage
        {
            get { return Image != null; }
        }
        /// <summary>
        /// Obrazek bitmapa z obiektu image
        /// </summary>
        public Image Image { get; set; }

        public string ImagePath { get; set; }

        /// <summary>
        /// Jest głównym loginem użytkownika używanym w programie, jest przypisany do użytkownika
        /// </summary>
        public string LOGIN
        {
            get { return login; }
            set { login = value; }
        }
        /// <summary>
        /// Adres e-mail użytkownika
        /// </summary>
        public string MailAddress
        {
            get { return Mail_Adr; }
            set { Mail_Adr = value; }
        }

        /// <summary>
        /// Hasło użytkownika używane do identyfikacji z bazą danych.
        /// </summary>
        public string userPW
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// Hasło używane do logowania do konta smtp.
        /// </summary>
        public string EPassword
        {
            get { return EmailPassword; }
            set { EmailPassword = value; }
        }
        /// <summary>
        /// Nazwa uzytkownika operatora
        /// </summary>
        public string Name 
        {
            get {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Podaje typ aktualnego użytkownika.
        /// W zależności od typu pozwalamy użytkownikowi na dostęp do okreslonej funkcjonalności programu.
        /// </summary>
        public userType uType { get { return _type; } set { _type = value; } }

        public long userID { get { return user_id; } set{ user_id = value; } }


        /// <summary>
        /// Without setMail, or after Dispose, the mail properties return the sentinels null, -1 and
        /// false.
        /// </summary>
        public string emailHost { get { if (mail != null) return mail.Host; else return null; } 
        
        
        
        
        }
        public int emailPort { get { if (mail != null) return mail.Port; else return -1; } }
        public bool emailSSL { get { if (mail != null) return mail.sslEnabled; else return false; } }

        public bool testConnection()
        {
            return true;
        }

        /// <summary>
        /// The address is stored first, so it is kept even if building the mail settings throws.
        /// Failures are logged and reported only through TMP, never rethrown.
        /// </summary>
        public void setMail(string mailAdr, string host, int port, bool ssl)
        {
            try
            {
                this.Mail_Adr = mailAdr;
                mail = new Email(new Model.Pomocnicze.EmailService.emailSettings(this, host, port, ssl));
                TMP = "set Mail OK";
                MailAddress = mailAdr;
            }
            catch (Exception e)
            {
                Logger.WriteError("setMail fail.\n" + e.Message + "\nSource\n" + e.Source);
                TMP = "setMail Error\n" + e.Message;
            }
        }

        /// <summary>
        /// Returns true only for SmtpStatusCode.Ok. With no mail account set it returns false
        /// without trying to send.
        /// </summary>
        public bool sendMail(string toAdress, string toName, string subject, string body)
        {

            TMP = "Send Mail Start\n";
            if (mail != null)
            {
                System.Net.Mail.SmtpStatusCode code = mail.sendMail(toAdress, toName, subject, body);
                if (code == System.Net.Mail.SmtpStatusCode.Ok)
                {
                    TMP += "SEND MAIL FUNCTION OK - Leave";
                    return true;
                }
                else
                {
                    TMP += "SEND MAIL FUNCTION - Leave\nCODE:\n" + code;
                    return false;
                }
            }
            else
            {
                TMP += "SEND MAIL FUNCTION - Leave - mail null";
                return false;
            }


        }

        /// <summary>
        /// The class does not implement IDisposable, so callers must call this themselves.
        /// Afterwards setMail is needed before sending again.
        /// </summary>
        public void Dispose()
        {
            if (mail != null) mail.Dispose();
            mail = null;
        }
    }
}
