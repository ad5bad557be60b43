/*
 * Keeps the program's registration state in static fields. Initialise creates the reg.Reg instance
 * and must run first, because every other method except GetFullInfo calls that instance and it is
 * null until then. The check methods pass the shared haszWywolania and NumerWywolania by ref to a7
 * before each a3 and a4 call. When a4 returns at least eight newline-separated lines they fill the
 * user fields; otherwise they mark the program as demo and fill placeholder data. GetFullInfo
 * formats whatever the fields hold.
 */
using System;
using System.Windows.Forms;

public static class Registration
{
    /// <summary>
    /// Trimmed suffix; it is empty unless beta mode set dopisek to " (beta!) ", and then it is
    /// "(beta!)".
    /// </summary>
    public static string Dopisek
    {
        get
        {
            return Registration.dopisek.Trim();
        }
    }

    /// <summary>
    /// Public and writable; the check methods overwrite these on every call, with registration data
    /// or placeholder values.
    /// </summary>
    public static string UserName = null;
    public static string Address = null;
    public static string PhoneNumber = null;
    public static string Fax = null;
    public static string Mail = null;
    public static bool Beta = false;
    private static string dopisek = "";

    /// <summary>
    /// Null until Initialise runs, so calling a check method earlier throws a
    /// NullReferenceException.
    /// </summary>
    static reg.Reg Rejestracja = null;
    static uint programID = 0;
    /// <summary>
    /// Shared by ref across the calls on Rejestracja, so every method here reads and may update the
    /// same values.
    /// </summary>
    static string haszWywolania = "";
    static int NumerWywolania = 1;
    /// <summary>
    /// Starts as true, so IsDemo reports demo mode until a check method clears it.
    /// </summary>
    static bool isDemo = true;

    public static bool IsDemo
    {
        get { return isDemo; }
    }

    /// <summary>
    /// Sets the beta suffix, then passes the results of a5 and a8, the language name and the
    /// product version into a1_fast. a1_fast may write haszWywolania by ref.
    /// </summary>
    public static void Initialise(uint ProgramID, bool IsBeta, string langName)
    {
        Rejestracja = new reg.Reg();
        Beta = IsBeta;
        if (Beta) dopisek = " (beta!) ";
        programID = ProgramID;
        string ip_adress = Rejestracja.a5(programID);
        string mac_adress = Rejestracja.a8();
        Rejestracja.a1_fast(mac_adress, langName, ip_adress, ProgramID, Application.ProductVersion, ref haszWywolania);
    }

    public static void CheckRegisterData(string headerText)
    {
        // The untrimmed suffix is what gets inserted into the window title.
        if (Beta) dopisek = " (beta!) ";
        Rejestracja.a7(ref haszWywolania, ref NumerWywolania);
        if (Rejestracja.a3(haszWywolania))
        {
            Rejestracja.a7(ref haszWywolania, ref NumerWywolania);
            string dane = Rejestracja.a4(haszWywolania);
            string[] dane_tab = dane.Split('\n');
            if (dane_tab != null && dane_tab.Length >= 8)
            {
                UserName = dane_tab[0];
                Address = dane_tab[1] + "\n" + dane_tab[2] + ' ' + dane_tab[3];
                PhoneNumber = dane_tab[5];
                Fax = dane_tab[6];
                Mail = dane_tab[7];
                // The title of the first open form is rewritten only when a form exists and
                // headerText is non-empty. %1% becomes the product name with the suffix, %2% the
                // version, and %3% the user name. isDemo is cleared only inside this branch.
                if (Application.OpenForms.Count > 0 && !string.IsNullOrEmpty(headerText))
                {
                    Application.OpenForms[0].Text = headerText.Replace("%1%", Application.ProductName + dopisek).Replace("%2%", Application.ProductVersion).Replace("%3%", UserName);
                    isDemo = false;
                }
                return;
            }
        }
        // Reached when a3 fails or the data has fewer than eight lines; every public field is then
        // overwritten with placeholder values.
        isDemo = true;
        string anonimus = "EFNP";
        string imie = "";
        // Builds the placeholder name by lowering each character code of the literal by one.
        foreach (char c in anonimus)
        {
            imie += Convert.ToChar(Convert.ToInt32(((int)c - 1))).ToString();
        }
        UserName = imie;
        Address = "ul." + imie + " 1\n00-00 " + imie;
        PhoneNumber = "+00 00 000 000";
        Fax = "+00 00 000 000";
        Mail = imie + "@" + imie + ".pl";
        if (Application.OpenForms.Count > 0 && !string.IsNullOrEmpty(headerText))
        {
            Application.OpenForms[0].Text = headerText.Replace("%1%", Application.ProductName + dopisek).Replace("%2%", Application.ProductVersion).Replace("%3%", UserName);
        }
    }


    /// <summary>
    /// Follows the same path as the void overload but returns the title instead of setting a form
    /// caption. It returns an empty string when generateText is false, and isDemo is cleared only
    /// when generateText is true.
    /// </summary>
    public static string CheckRegisterData(string headerText, bool generateText)
    {
        string title = "";
        if (Beta) dopisek = " (beta!) ";
        Rejestracja.a7(ref haszWywolania, ref NumerWywolania);
        if (Rejestracja.a3(haszWywolania))
        {
            Rejestracja.a7(ref haszWywolania, ref NumerWywolania);
            string dane = Rejestracja.a4(haszWywolania);
            string[] dane_tab = dane.Split('\n');
            if (dane_tab != null && dane_tab.Length >= 8)
            {
                UserName = dane_tab[0];
                Address = dane_tab[1] + "\n" + dane_tab[2] + ' ' + dane_tab[3];
                PhoneNumber = dane_tab[5];
                Fax = dane_tab[6];
                Mail = dane_tab[7];
                if (generateText)
                {
                    title = headerText.Replace("%1%", Application.ProductName + dopisek).Replace("%2%", Application.ProductVersion).Replace("%3%", UserName);
                    isDemo = false;
                }
                return title;
            }
        }
        isDemo = true;
        string anonimus = "EFNP";
        string imie = "";
        foreach (char c in anonimus)
        {
            imie += Convert.ToChar(Convert.ToInt32(((int)c - 1))).ToString();
        }
        UserName = imie;
        Address = "ul." + imie + " 1\n00-00 " + imie;
        PhoneNumber = "+00 00 000 000";
        Fax = "+00 00 000 000";
        Mail = imie + "@" + imie + ".pl";
        if (generateText)
        {
            title = headerText.Replace("%1%", Application.ProductName + dopisek).Replace("%2%", Application.ProductVersion).Replace("%3%", UserName);
        }
        return title;
    }

    /// <summary>
    /// Returns isDemo, so true means the registration data was not accepted and the placeholder
    /// data was loaded.
    /// </summary>
    public static bool CheckRegistration()
    {
        Rejestracja.a7(ref haszWywolania, ref NumerWywolania);
        if (Rejestracja.a3(haszWywolania))
        {
            Rejestracja.a7(ref haszWywolania, ref NumerWywolania);
            string dane = Rejestracja.a4(haszWywolania);
            string[] dane_tab = dane.Split('\n');
            if (dane_tab != null && dane_tab.Length >= 8)
            {
                UserName = dane_tab[0];
                Address = dane_tab[1] + "\n" + dane_tab[2] + ' ' + dane_tab[3];
                PhoneNumber = dane_tab[5];
                Fax = dane_tab[6];
                Mail = dane_tab[7];
                isDemo = false;
                return isDemo;
            }
        }
        isDemo = true;
        string anonimus = "EFNP";
        string imie = "";
        foreach (char c in anonimus)
        {
            imie += Convert.ToChar(Convert.ToInt32(((int)c - 1))).ToString();
        }
        UserName = imie;
        Address = "ul." + imie + " 1\n00-00 " + imie;
        PhoneNumber = "+00 00 000 000";
        Fax = "+00 00 000 000";
        Mail = imie + "@" + imie + ".pl";

        return isDemo;
    }

    /// <summary>
    /// After a2 runs, CheckRegistration is called so that the static fields and isDemo reflect the
    /// current state.
    /// </summary>
    public static void ShowRegistrationForm()
    {
        Rejestracja.a7(ref haszWywolania, ref NumerWywolania);
        Rejestracja.a2(haszWywolania);
        Registration.CheckRegistration();
    }

    public static string GetFullInfo()
    {
        string exportName = "";
        exportName += UserName;
        exportName += "\n" + Address;
        // Windows versions with a major number below 6 get a "tel.:" prefix; later versions get
        // the phone symbol. Empty phone, fax and mail lines are skipped, but UserName and Address
        // are always written.
        if (!string.IsNullOrEmpty(PhoneNumber))
            if (Environment.OSVersion.Version.Major < 6)
                exportName += "\ntel.:" + PhoneNumber;
            else
                exportName += "\n☎" + PhoneNumber;
        if (!string.IsNullOrEmpty(Fax))
            exportName += "\nFax:" + Fax;
        if (!string.IsNullOrEmpty(Mail))
            exportName += "\ne-mail:" + Mail;
        return exportName;
    }
}
