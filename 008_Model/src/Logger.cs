/*
 * Appends timestamped text lines to one log file and shows some errors in message boxes. Every
 * text line goes through WriteLog, which starts a new thread per line that takes the shared lock
 * and appends to the file, so callers return before the line is written and separate calls can
 * land in any order. LogBinaryData appends raw text under the same lock, and CleanupLog empties
 * the file once it passes a size limit. The folder falls back to the parent of the common
 * application data folder until CHANGELOGPATH sets one.
 */
using System.IO;
using System;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

public static class Logger
{
    #region Variables

    /// <summary>
    /// Lock shared by every WriteLog thread and LogBinaryData so only one of them has the file open
    /// at a time.
    /// </summary>
    private static object SafeThread = new object();
    private static string logFilename = "programlogger.log";
    public static bool silentMode = false;

    #endregion Variables

    #region Properties

    private static string _path;

    public static void CHANGELOGPATH(string path)
    {
        _path = path;
    }

    private static string pathToErrorCatalog
    {
        get
        { 
            // The fallback resolves "..", giving the parent folder with a trailing separator,
            // whereas a path set through CHANGELOGPATH is used as given, so "C:\logs" would yield
            // "C:\logsprogramlogger.log".
            if (!string.IsNullOrEmpty(_path)) return _path; else return Path.GetFullPath(Application.CommonAppDataPath + "\\..\\");
        }
    }

    private static string pathToErrorLog
    {
        get { return pathToErrorCatalog + logFilename; }
    }

    public static string PathToLogFile
    {
        get { return pathToErrorCatalog; }
    }

    #endregion Properties

    #region Public Function

    public static void BreakInDebugMode()
    {
    }

    public static void LogError(Exception e)
    {
        WriteError(e.Message);
        // StackTrace is null for an exception that was never thrown, so only the message is logged
        // then.
        if (e.StackTrace != null) LogInfo(e.StackTrace.ToString());
    }

    public static void LogError(string errorText)
    {
        WriteError(errorText);
    }

    public static void LogAndDisplayError(Exception ex)
    {
        WriteError(ex);
        MessageBox.Show(ex.Message);
    }

    public static void LogAndDisplayExErrorMessage(Exception ex)
    {
        WriteError(ex);
        MessageBox.Show(ex.Message);
    }

    public static void LogAndDisplayError(string ErrorMessageName, Exception ex)
    {
        WriteError(ex);
        MessageBox.Show(ErrorMessageName + "\n" + ex.Message);
    }

    public static void ShowErrorWindow(string ErrorMessageName)
    {
        if (string.IsNullOrEmpty(ErrorMessageName))
            ErrorMessageName = "Error";
        MessageBox.Show(ErrorMessageName);
    }

    public static void CleanupLog(int maxSizeInMegabytes)
    {
        try
        {
            if (File.Exists(pathToErrorLog))
            {
                FileInfo objLoginInfo = new FileInfo(pathToErrorLog);

                // The limit is in bytes, for example 5 megabytes gives 5 * 1048576 = 5,242,880.
                if (objLoginInfo.Length > maxSizeInMegabytes * 1048576)
                {
                    // Opening with append set to false truncates the file, and closing it at once
                    // leaves an empty log.
                    TextWriter tw = new StreamWriter(pathToErrorLog, false);
                    tw.Close();
                }
            }
        }
        catch (Exception ex)
        {
            WriteError(ex);
        }
    }

    public static void StartLogSession(string ProgramName, string ProgramVersion)
    {
        WriteLog("\n\n\n=============================================================");
        WriteLog("Application: " + ProgramName);
        WriteLog("Version: " + ProgramVersion);
    }
    
    public static void LogInfo(string MessageText)
    {
        WriteLog("INFO: " + MessageText);
    }

    public static void WriteError(Exception ex)
    {
        WriteLog("ERROR: " + ex.Message);
        // The leading line break puts the stack trace on its own line after the timestamp prefix.
        WriteLog("\r\nDetails: " + ex.StackTrace);
    }
    public static void WriteError(string text)
    {
        WriteLog("ERROR: " + text);
    }

    static private void WriteLog(string text)
    {
        Thread thr = new Thread(delegate()
        {

            // The path is read on the worker thread, so a CHANGELOGPATH call made before the
            // thread runs changes where this line goes.
            if (pathToErrorLog != null)
            {
                lock (SafeThread)
                {
                    try
                    {
                        TextWriter tw = new StreamWriter(pathToErrorLog, true);

                        tw.WriteLine(DateTime.Now.ToString() + ": " + text);
                        tw.Close();

                        ApplicationDataAndAccesInSystem.SetFileAttributes(pathToErrorLog);
                    }
                    catch (Exception ex)
                    {
                        // Write failures are shown from the worker thread and never reach the
                        // caller.
                        MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace);
                    }
                }
            }
        });
        // Fixes the culture used by DateTime.Now.ToString() in the thread, so timestamps keep the
        // en-US format whatever the user's settings.
        thr.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
        thr.Start();

    }

    static public void LogBinaryData(string prefix, string data)
    {
        FileStream fHandle = null;

        // The thread started by LogInfo here blocks on this same lock, so the prefix line is
        // written only after the data below.
        lock (SafeThread)
        {
            LogInfo(prefix);
            if (pathToErrorLog != null)
            {
                try
                {
                    fHandle = new FileStream(pathToErrorLog, FileMode.OpenOrCreate,
                        FileAccess.Write);

                    BinaryWriter fWriter = new BinaryWriter(fHandle);
                    // OpenOrCreate positions the stream at the start, so seeking to the end makes
                    // the write an append.
                    fWriter.Seek(0, SeekOrigin.End);
                    // Written without a timestamp, as Encoding.Default bytes followed by a
                    // newline.
                    fWriter.Write(Encoding.Default.GetBytes(data + Environment.NewLine));
                    fWriter.Close();
                    fHandle.Close();
                    fHandle.Dispose();
                    ApplicationDataAndAccesInSystem.SetFileAttributes(pathToErrorLog);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace);
                    if (fHandle != null)
                    {
                        fHandle.Dispose();
                    }
                }
            }
        }

        LogInfo("End of binary data");
    }
      

    #endregion Public Function
}
