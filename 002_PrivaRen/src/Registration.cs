using System.Reflection;
using reg;
using System.Diagnostics;

namespace PrivaRen
{
    /// <summary>
    /// Klasa dostarczająca wszelkie funkcje systemu rejestracji programu.
    /// </summary>
    public static class Registration
    {

        /// <summary>
        /// Jeżeli Program jest zarejestrowany pole ustawione jest na False.
        /// </summary>
        public static bool IsDemo
        {
            get { return isDemo; }
        }

        /// <summary>
        /// Dopisek informujący o tym czy jest to wersja beta.
        /// </summary>
        public static string Dopisek
        {
            get { return dopisek.Trim(); }
        }

        /// <summary>
        /// Ustawia Id i wersję programu. 
        /// </summary>
        /// <param name="ProgramID">Id producenta.</param>
        /// <param name="IsBeta">Czy wersja programu jest wersją beta.</param>
        /// <param name="langName">Język określany dwuliterowym skrótem.</param>
        public static void Initialise(uint ProgramID, bool IsBeta, string langName)
        {
            string version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
            Rejestracja = new Reg();
            Beta = IsBeta;
            if (Beta) dopisek = " (beta!) ";
            programID = ProgramID;
            string sprzet = Rejestracja.a5(programID);
            string hasz = Rejestracja.a8();
            Rejestracja.a1_fast(hasz, langName, sprzet, ProgramID, version, ref haszWywolania);
        }

        /// <summary>
        /// Sprawdza czy program jest zarejestrowany.
        /// </summary>
        /// <remarks>
        /// Wynik operacji zawarty jest we właściwości IsDemo.
        /// Można ją uzyskać z dowolnego wątku, nie wywołuje ona interfejsu użytkownika, używać jej można także w programie demo.
        /// </remarks>
        public static bool CheckRegistration()
        {
            Rejestracja.a7(ref haszWywolania, ref NumerWywolania);
            if (Rejestracja.a3(haszWywolania))
            {
                Rejestracja.a7(ref haszWywolania, ref NumerWywolania);
                var tab = Rejestracja.a4(haszWywolania).Split('\n');
                if (tab != null && tab.Length >= 8)
                {
                    UserName = tab[0];
                    Address = tab[1] + "\n" + tab[2] + " " + tab[3];
                    PhoneNumber = tab[5];
                    Fax = tab[6];
                    Mail = tab[7];
                    isDemo = false;

                    return isDemo;
                }
            }
            isDemo = true;
            var x = "EFNP";
            var y = "";

            for (int i = 0; i < x.Length; i++)
            {
                y += System.Convert.ToChar(System.Convert.ToInt32(x[i]) - 1);
            }

            UserName = y;
            Address = "ul." + y + " 1\n00-00 " + y;
            PhoneNumber = "+00 00 000 000";
            Fax = "+00 00 000 000";
            Mail = y + "@" + y + ".pl";

            return isDemo;
        }

        /// <summary>
        /// Prezentuje okienko rejestracji.
        /// </summary>
        /// <remarks>
        /// Powinno zostać wywołane z wątku okna głównego programu.
        /// </remarks>
        public static void ShowRegistrationForm()
        {
            Rejestracja.a7(ref haszWywolania, ref NumerWywolania);
            Rejestracja.a2(haszWywolania);
            CheckRegistration();
        }

        /// <summary>
        /// Zwraca dane rejestracyjne użytkownika.
        /// </summary>
        public static string GetFullInfo()
        {
            string info = "";
            info += UserName;
            info += "\n" + Address;
            if (!string.IsNullOrEmpty(PhoneNumber))
            {
                if (System.Environment.OSVersion.Version.Major < 6)
                    info += "\ntel.:" + PhoneNumber;
                else
                    info += "\n☎" + PhoneNumber;
            }
            if (!string.IsNullOrEmpty(Fax))
                info += "\nFax:" + Fax;
            if (!string.IsNullOrEmpty(Mail))
                info += "\ne-mail:" + Mail;

            return info;
        }

        /// <summary>
        /// Nazwa Użytkownika zarejestrowanego programu.
        /// </summary>
        public static string UserName = null;

        /// <summary>
        /// Adres użytkownika zarejestrowanego programu.
        /// </summary>
        public static string Address = null;

        /// <summary>
        /// Numer telefoniczny firmy zarejestrowanego programu.
        /// </summary>
        public static string PhoneNumber = null;

        /// <summary>
        /// Numer faksu firmy zarejestrowanego programu.
        /// </summary>
        public static string Fax = null;

        /// <summary>
        /// Adres e-mail firmy zarejestrowanego programu.
        /// </summary>
        public static string Mail = null;

        /// <summary>
        /// Ustawiona jest jeżeli program jest w wersji Beta.
        /// </summary>
        public static bool Beta = false;

        static private string dopisek = "";
        static private Reg Rejestracja = null;
        static private uint programID = 0;
        static private string haszWywolania = "";
        static private int NumerWywolania = 1;
        static private bool isDemo = true;

    }
}
