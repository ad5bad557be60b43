using System;
using System.Windows.Forms;
using System.IO;
using System.Text;

/// <summary>
/// Klasa do zapisu danych do obserwacji na bierząco (na dysk twardy)
/// </summary>
internal static class KlasaLog
{
    static string plikLogow = string.Empty;
    /// <summary>
    /// Nazwa pliku loga programy z rozszerzeniem
    /// </summary>
    private static string logFilename = "program.log";

    /// <summary>
    /// Kontroluje wyświetlanie okienek z błędami
    /// </summary>
    public static bool ShowMessageBox = false;
    /// <summary>
    ///  pobiera host version
    /// </summary>
    public static readonly string Version = Application.ProductVersion;
    /// <summary>
    /// sciezka do pliku loga
    /// </summary>
    public static string PathToErrorLog { get { return PathToErrorCatalog + logFilename; } }

    /// <summary>
    /// sciezka do katalogu pliku loga
    /// </summary>
    public static string PathToErrorCatalog { get { return Path.GetFullPath(Application.CommonAppDataPath + "\\..\\"); } }

    /// <summary>
    /// czy sam plik log winien istnieje w systemie
    /// </summary>
    public static bool LogFileExists { get { return File.Exists(PathToErrorLog); } }



    /// <summary>
    /// Metoda zerująca zawartość pliku logów.
    /// </summary>
    private static void ZerujPlikLogow()
    {
        TextWriter LogFile = new StreamWriter(plikLogow, false);
        LogFile.Close();
    }

    /// <summary>
    /// Metoda zapisująca do logu przekazany String.
    /// </summary>
    /// <param name="tekst">Treść informacji zapisywanej w logu</param>
    private static void _ZapiszLog(string tekst)
    {
        if (plikLogow != null)
        {
            try
            {
                TextWriter LogFile = new StreamWriter(plikLogow, true);
                LogFile.WriteLine(DateTime.Now.ToString() + ": " + tekst);
                LogFile.Close();
                ApplicationDataAndAccesInSystem.SetFileAttributes(plikLogow);
            }
            catch
            {
                plikLogow = null;
            }
        }
    }

    /// <summary>
    /// Metoda statyczna tworząa plik logów i dodająca wpis na temat tego o tym fakcie + zapis podstawowych informacji
    /// </summary>
    static KlasaLog()
    {
        plikLogow = PathToErrorLog;

        try
        {
            _ZapiszLog("STAT LOGOWANIA: " + Application.ProductName);
            _ZapiszLog("VERSION: " + Version);
        }
        catch
        {
            plikLogow = null;
        }
    }

    /// <summary>
    /// Metoda zapisująca ciąg znaków do loga
    /// </summary>
    /// <param name="tekst">3еrуdіo dаnуch</param>
    public static void ZapiszERROR(string tekst)
    {
        if (ShowMessageBox)
            MessageBox.Show("Debug Output:\n " + tekst);
        _ZapiszLog("ERROR: " + tekst);
    }

    /// <summary>
    /// Metoda zapisująca wyjątek do logu
    /// </summary>
    /// <param name="ex">3еrуdіo dаnуch</param>
    public static void ZapiszERROR(Exception ex)
    {
        if (ShowMessageBox)
            MessageBox.Show("Debug Output:\n " + ex.Message);
        _ZapiszLog("ERROR: " + ex.Message);
        _ZapiszLog("\r\nDetails: " + ex.StackTrace);
    }
    /// <summary>
    /// Metoda zapisująca informację do loga
    /// </summary>
    /// <param name="tekst">3еrуdіo dаnуch</param>
    public static void ZapiszINFO(string tekst)
    {
        _ZapiszLog("INFO: " + tekst);
    }
    /// <summary>
    /// Metoda zapisujaca dane binarne do loga jako TEXT
    /// </summary>
    /// <param name="prefix"></param>
    /// <param name="dane"></param>
    internal static void ZapiszBinaryData(string prefix, string dane)
    {
        _ZapiszLog(prefix);
        _ZapiszBinaryLog(dane);
        _ZapiszLog(string.Empty);
    }
    /// <summary>
    /// Metoda zapisująca ciąg znaków do loga
    /// </summary>
    /// <param name="dane">3еrуdіo dаnуch</param>
    private static void _ZapiszBinaryLog(string dane)
    {
        if (plikLogow != null)
        {
            try
            {
                FileStream fs = new FileStream(plikLogow, FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                BinaryWriter LogFile = new BinaryWriter(fs);
                LogFile.Seek(0, SeekOrigin.End);
                LogFile.Write(Encoding.Default.GetBytes(dane + Environment.NewLine));
                LogFile.Close();
                fs.Close();
            }
            catch
            {
                plikLogow = null;
            }
        }
    }

    /// <summary>
    /// Czyszczenie loga jeżeli spełni kryteria określone w argumencie metody.
    /// </summary>
    /// <param name="maxSizeInMegabytes">Maksymalna wielkość loga</param>
    public static void CleanupLog(int maxSizeInMegabytes)
    {
        try
        {
            if (File.Exists(PathToErrorLog))
            {
                FileInfo fileInfo = new FileInfo(PathToErrorLog);
                if (fileInfo.Length > maxSizeInMegabytes * 1024 * 1024)
                    ZerujPlikLogow();
            }
        }
        catch (Exception ex)
        {
            ZapiszERROR(ex);
        }
    }
}
