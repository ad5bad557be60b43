using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

/// <summary>
/// zbiór narzędzi do zarządzania plikami i katalogami gdzie jest zainstalowana aplicacja
/// i tymi gdzie jest przechowywane dane dla wszystkich użytkowników windows i tymi gdzie
/// dane dotyczą tylko tego konkretnego użytkownika
/// </summary>
internal class ApplicationDataAndAccesInSystem
{
    /// <summary>
    /// Set the file attributtes to allow full control for all windows users
    /// </summary>
    /// <param name="plik">Path to file </param>
    internal static void SetFileAttributes(string plik)
    {
        //jesli taki plik nie istnieje to nie badz dalej
        if (File.Exists(plik) == false)
        {
            return;
        }
        //sprawdza czy jestesmy na windowsie VISTA lub systemie NT6
        Version v = Environment.OSVersion.Version;
        //czy  system operacyjny jest min NT 6
        if (Environment.OSVersion.Platform != PlatformID.Win32NT || v.Major < 6)
        {
            return;
        }

        //Get a FileSecurity object that represents the 
        //current security settings.
        FileSecurity fSecurity = File.GetAccessControl(plik);
        //pobierz wszystkie reguły
        AuthorizationRuleCollection rules = fSecurity.GetAccessRules(false, true, Type.GetType("System.Security.Principal.NTAccount"));
        foreach (AuthorizationRule r in rules)
        {
            string tozsamosc = r.IdentityReference.Value.ToString();
            fSecurity.AddAccessRule(new FileSystemAccessRule(tozsamosc, FileSystemRights.FullControl, AccessControlType.Allow));
        }
        // Set the new access settings.
        File.SetAccessControl(plik, fSecurity);
    }



    /// <summary>
    /// Set the directory attributes to allow full control for all windows users
    /// </summary>
    /// <param name="directory">Ścieżka do katalogu </param>
    internal static void SetDirectoryAttributes(string directory)
    {
        //jesli taki katalog nie istnieje to nie badz dalej
        if (Directory.Exists(directory) == false)
        {
            return;
        }
        //sprawdza czy jestesmy na windowsie VISTA lub systemie NT6
        Version v = Environment.OSVersion.Version;
        //czy  system operacyjny jest min NT 6
        if (Environment.OSVersion.Platform != PlatformID.Win32NT || v.Major < 6)
        {
            return;
        }

        //Get a DirectorySecurity object that represents the 
        //current security settings.
        DirectorySecurity dSecurity = Directory.GetAccessControl(directory);

        //pobierz wszystkie reguły
        AuthorizationRuleCollection rules = dSecurity.GetAccessRules(false, true, Type.GetType("System.Security.Principal.NTAccount"));
        foreach (AuthorizationRule r in rules)
        {
            string tozsamosc = r.IdentityReference.Value.ToString();
            dSecurity.AddAccessRule(new FileSystemAccessRule(tozsamosc, FileSystemRights.FullControl, AccessControlType.Allow));
        }
        // Set the new access settings.
        Directory.SetAccessControl(directory, dSecurity);
    }

    #region PUBLIC DATA

    /// <summary>
    /// current directory (created in windows) for all user data in All users application
    /// </summary>
    internal static string CurrentPublicDataDirectory
    {
        get
        {
            //poniewaz jest to absolutna sciezka, wiec nie skleja nake i nie wstawia pliku w zla lokalizacje...
            string dir = Path.GetFullPath(Application.CommonAppDataPath + "\\..\\");
            if (dir.EndsWith("\\") == false)
            {
                dir += "\\";
            }
            return dir;
        }
    }


    /// <summary>
    /// create the new directory for all users
    /// </summary>
    /// <param name="DirectoryName"></param>
    /// <returns></returns>
    internal static string CreatePublicDirectory(string DirectoryName)
    {
        string destination = null;
        if (Directory.Exists(CurrentPublicDataDirectory + DirectoryName) == false)
        {
            Directory.CreateDirectory(CurrentPublicDataDirectory + DirectoryName);
            destination = CurrentPublicDataDirectory + DirectoryName;
        }
        else { destination = CurrentPublicDataDirectory + DirectoryName; }
        return destination;
    }

    /// <summary>
    /// Kopiuje katalog wraz z podkatalogami i plikami
    /// </summary>
    /// <param name="sourceFolder">Katalog źródłowy</param>
    /// <param name="destFolder">Katalog docelowy</param>
    public static void CopyFolderRecursively(string sourceFolder, string destFolder)
    {
        if (!Directory.Exists(destFolder))
            Directory.CreateDirectory(destFolder);
        string[] files = Directory.GetFiles(sourceFolder);
        string[] folders;
        foreach (string file in files)
        {
            string name = Path.GetFileName(file);
            string dest = Path.Combine(destFolder, name);
            File.Copy(file, dest);
        }
        folders = Directory.GetDirectories(sourceFolder);
        foreach (string folder in folders)
        {
            string name = Path.GetFileName(folder);
            string dest = Path.Combine(destFolder, name);
            CopyFolderRecursively(folder, dest);
        }
    }
    
       
    /// <summary>
    /// Utworzenie publicznego pliku
    /// </summary>
    /// <param name="sourceFile">Plik z którego mamy kopiowac</param>
    /// <param name="destinationFile">Nazwa pliku (pamietaj o extension) wzgledem WspolnychDanych uzytkownikow (np. \Program\dane.dat = Dokumenty and Settings\All Users\Dane Aplikacji\Program\dane.dat)</param>
    /// <returns>Sciezke do wspolnych danych</returns>
    internal static string CreatePublicDataFile(string sourceFile, string destinationFile)
    {
        string destination = ApplicationDataAndAccesInSystem.CurrentPublicDataDirectory;
        if (!File.Exists(destination + destinationFile))
        {
            //utwórz plik tylko jeli plik docelowy nie istniej
            if (File.Exists(sourceFile))
            {
                //najpier sprawd katalog czy istnieje
                if (!Directory.Exists(Path.GetDirectoryName(destination + destinationFile)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(destination + destinationFile));
                    SetDirectoryAttributes(Path.GetDirectoryName(destination + destinationFile));
                }
                File.Copy(sourceFile, destination + destinationFile);
                SetFileAttributes(destination + destinationFile);
            }
        }
        return destination;
    }
    #endregion
    #region CURRENT USER DATA

    /// <summary>
    /// current directory (created in temp directory) for current user data in Temporary Internet files
    /// </summary>
    internal static string CurrentUserDataDirectory
    {
        get
        {
            //poniewaz jest to absolutna sciezka, wiec nie skleja nake i nie wstawia pliku w zla lokalizacje...
            string dir = Path.GetFullPath(Application.LocalUserAppDataPath + "\\..\\");
            if (dir.EndsWith("\\") == false)
            {
                dir += "\\";
            }
            return dir;
        }
    }
   
    /// <summary>
    /// Utworzenie prywatnego pliku dla danego uytkownika (user.config)
    /// </summary>
    /// <param name="sourceFile">Plik z którego mamy kopiowac</param>
    /// <param name="destinationFile">Nazwa pliku (pamietaj o extension) wzgledem BazowychDanych uzytkownika (np. \Program\dane.dat = Dokumenty and Settings\Administrator\Local Settings\Application Data\Program\dane.dat)</param>
    /// <returns>Sciezke do prywatnych danych</returns>
    internal static string CreateCurrentUserDataFile(string sourceFile, string destinationFile)
    {
        string destination = ApplicationDataAndAccesInSystem.CurrentUserDataDirectory;
        if (!File.Exists(destination + destinationFile))
        {
            //utwórz plik tylko jeli jest plik ródowy
            if (File.Exists(sourceFile))
            {
                File.Copy(sourceFile, destination + destinationFile);
                SetFileAttributes(destination + destinationFile);
            }
        }
        return destination;
    }
    #endregion
    #region METODY POMOCNICZE
    /// <summary>
    /// Metoda sprawdzająca czy można na podstawie ścieżki do katalogu zapisać bezpiecznie plik używając Serializera binarnego lub .NET Serializera
    /// </summary>
    /// <param name="userDirectory">Katalog z listy dwukierunkowej dostarczonej przez system plików (winXp i nowsze)</param>
    /// <returns>True jeśli można zapisać, False w przeciwnym wypadku</returns>
    internal static bool CanUseThisDirectoryToSaveUserProjectFile(string userDirectory)
    {
        if (string.IsNullOrEmpty(userDirectory))
            return false;

        string progFilesDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        if (userDirectory.StartsWith(progFilesDirectory))
            return false;

        string systemDirectory = Environment.GetFolderPath(Environment.SpecialFolder.System);
        if (userDirectory.StartsWith(systemDirectory))
            return false;

        return true;
    }
    #endregion
}
