/*
 * Appends timestamped lines to program.log. The file sits in the folder set through CHANGELOGPATH
 * or, if none is set, in the parent of the common application data path. Every write reopens the
 * file, appends, closes it and re-widens its permissions. Some error helpers also show a message
 * box. A failure while writing is shown in a message box rather than thrown. CleanupLog empties
 * the file once it passes a size limit.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using reg_private;

internal static class Logger
{

	static private string logFilename = "program.log";
	public static bool silentMode = false;
	
	static private string _path = null;

    /// <summary>
    /// The file name is appended straight onto this value, so it should end with a directory
    /// separator. Set it before the first write, or earlier lines go to the default folder.
    /// </summary>
    public static void CHANGELOGPATH(string path)
	   {
	   _path = path;
	   }
    
	static private string pathToErrorCatalog
	{
		get
		{
		    if(!string.IsNullOrEmpty(_path))
                return _path;
            else        
			    return Path.GetFullPath(Application.CommonAppDataPath+@"\..\");
		}
	}
	
	static private string pathToErrorLog
	{
		get
		{
			return pathToErrorCatalog+logFilename;
		}
	}
	
	static public string PathToLogFile
	{
		get
		{
			return pathToErrorCatalog;
		}
	}
	
	static public void BreakInDebugMode()
	{
	}
	
	/// <summary>
	/// Records the message as an ERROR entry and the stack trace, when present, as a separate INFO
	/// entry.
	/// </summary>
	static public void LogError(Exception e)
	{
		WriteError(e.Message);
		if (e.StackTrace != null)
			LogInfo(e.StackTrace.ToString());
	}
	
	static public void LogError(String errorText)
	{
		WriteError(errorText);
	}
	

	
	static public void LogAndDisplayError(Exception ex)
	{
		WriteError(ex);
		MessageBox.Show(ex.Message);
	}

    static public void LogAndDisplayExErrorMessage(Exception ex)
    {
        WriteError(ex);
        MessageBox.Show(ex.Message);
    }

    static public void LogAndDisplayError(string ErrorMessageName, Exception ex)
	{
		WriteError(ex);
		MessageBox.Show(ErrorMessageName + "\n" + ex.Message);
	}
	
	/// <summary>
	/// Funkcja wyswietla okno w celu informowania wyswietlnego drukowaniem ciągu podanego
	/// funkcji.
	/// </summary>
	/// <param name="ErrorMessageName">Tekst wyswietlnay w otwartym okienside</param>
	static public void ShowErrorWindow( string ErrorMessageName )
	{
		if ( string.IsNullOrEmpty( ErrorMessageName ) )
			ErrorMessageName = "Error";
		MessageBox.Show( ErrorMessageName );
	}









	/// <summary>
	/// The limit converts to bytes, for example 5 becomes 5*1024*1024 = 5,242,880. Opening a
	/// StreamWriter with append false truncates the file to zero length.
	/// </summary>
	static public void CleanupLog(int maxSizeInMegabytes)
	{
		try
		{
			if (File.Exists(pathToErrorLog))
			{
				FileInfo fi = new FileInfo(pathToErrorLog);
				if (fi.Length > maxSizeInMegabytes*1024*1024)
				{
					StreamWriter plik=new StreamWriter(pathToErrorLog,false);
					plik.Close();
				}
			}
		}
		catch (Exception e)
		{
			// A failure here is itself logged to the same file.
			WriteError(e);
		}
	}
	
	internal static void StartLogSession(string ProgramName, string ProgramVersion)
	{
		WriteLog("\n\n\n=============================================================");
		WriteLog("Application: " + ProgramName);
		WriteLog("Version: " + ProgramVersion);
	}
	
	internal static void LogInfo(String MessageText)
	{
		WriteLog("INFO: " + MessageText);
	}
	
	public static void WriteError(Exception ex)
	{
		WriteLog("ERROR: "+ex.Message);
        // The leading CRLF puts the trace on its own line below the timestamp prefix.
        WriteLog("\r\nDetails: " + ex.StackTrace);
	}

	public static void WriteError(string text)
	{
		WriteLog("ERROR: " + text);
	}
	
	
	private static void WriteLog(string text)
	{
		if(pathToErrorLog!=null)
		{
			try
			{
				
				StreamWriter logfile = new StreamWriter(pathToErrorLog,true);
				logfile.WriteLine(DateTime.Now.ToString()+": "+text);
				logfile.Close();
				// Re-applied after every write so other accounts inheriting access to the folder
				// can keep appending.
				ApplicationDataAndAccesInSystem.SetFileAttributes(pathToErrorLog);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message + "\r\n" + e.StackTrace);
			}
		}
	}
	
	/// <summary>
	/// Writes data as raw bytes in the system default code page, framed by INFO lines before and
	/// after. OpenOrCreate followed by a seek to the end behaves like an append.
	/// </summary>
	public static void LogBinaryData(string prefix, string data)
	{
		FileStream fs = null;
		LogInfo(prefix);
		if(pathToErrorLog!=null)
		{
			try
			{
				fs = new FileStream(pathToErrorLog, FileMode.OpenOrCreate, FileAccess.Write);
				BinaryWriter logBW = new BinaryWriter(fs);
				logBW.Seek(0,SeekOrigin.End);
				logBW.Write(System.Text.Encoding.Default.GetBytes(data + Environment.NewLine));
				logBW.Close();
				fs.Close();
				fs.Dispose();
				ApplicationDataAndAccesInSystem.SetFileAttributes(pathToErrorLog);
			}
			catch (Exception e)
			{
				//blad zapisu - jakies uprawnienia, czy cos. Wyswietl komunikat na ekran
				MessageBox.Show(e.Message + "\r\n" + e.StackTrace);
				// Releases the handle on the failure path; the success path has already disposed
				// it.
				if(fs!=null)
				    fs.Dispose();
			}
		}
		LogInfo("End of binary data");
	}

}
