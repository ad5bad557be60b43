/*
 * Resolves the machine-wide and per-user application data folders from the Windows Forms
 * application paths. It copies seed files or whole folder trees into those folders. It also widens
 * NTFS permissions so that each account named in an inherited rule gets explicit full control.
 * CreatePublicDataFile and CreateCurrentUserDataFile call SetFileAttributes after copying, and the
 * logger calls it after every write. A separate check rejects locations under Program Files or the
 * system folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.AccessControl;


class ApplicationDataAndAccesInSystem
{
    /// <summary>
    /// Works only on an existing file and on Windows major version 6 or later; otherwise it returns
    /// without touching anything.
    /// </summary>
    internal static void SetFileAttributes(string plik)
    {
        if (!File.Exists(plik))
            return;
        if (Environment.OSVersion.Version.Major < 6)
            return;

        FileSecurity fileSecurity = File.GetAccessControl(plik);

        // With includeExplicit false and includeInherited true, only inherited rules are listed.
        // Each is translated to an NTAccount name, and that name is given an explicit FullControl
        // allow rule.
        foreach (AuthorizationRule ar in fileSecurity.GetAccessRules(false, true, Type.GetType("System.Security.Principal.NTAccount")))
        {
             string machineUserName = ar.IdentityReference.Value.ToString();
             FileSystemAccessRule accessRule = new FileSystemAccessRule(machineUserName,FileSystemRights.FullControl, AccessControlType.Allow);
             fileSecurity.AddAccessRule(accessRule);
        }
        
         // The added rules reach the disk only here. If the process may not change the ACL, this
         // call throws to the caller.
         File.SetAccessControl(plik, fileSecurity);
    }
    
    /// <summary>
    /// Same permission widening as SetFileAttributes, applied to an existing folder.
    /// </summary>
    internal static void SetDirectoryAttributes(string directory)
    {
        if (!Directory.Exists(directory))
            return;   
        if (Environment.OSVersion.Version.Major < 6)
            return;
        DirectorySecurity directorySecurity = Directory.GetAccessControl(directory);

        foreach (AuthorizationRule ar in directorySecurity.GetAccessRules(false, true, Type.GetType("System.Security.Principal.NTAccount")))
        {
             string machineUserName = ar.IdentityReference.Value.ToString();
             FileSystemAccessRule accessRule = new FileSystemAccessRule(machineUserName,FileSystemRights.FullControl, AccessControlType.Allow);
             directorySecurity.AddAccessRule(accessRule);
        }
        Directory.SetAccessControl(directory, directorySecurity);
    }
    
    internal static string CurrentPublicDataDirectory
    {
        get
        {
            // CommonAppDataPath ends in company, product and version folders. Appending "..\" and
            // normalizing drops the version folder, so data is shared across versions.
            string ret = Path.GetFullPath(Application.CommonAppDataPath+@"\..\");
            // Callers append names directly to this value, so it must end with a backslash.
            if (!ret.EndsWith(@"\"))
                ret += @"\";               
            return ret;
        }
    }


    
    /// <summary>
    /// Returns the full path in both branches, creating the folder only when missing. No
    /// permissions are changed here.
    /// </summary>
    internal static string CreatePublicDirectory(string DirectoryName)
    {
        string ret = null;
        if(!Directory.Exists(CurrentPublicDataDirectory+DirectoryName))
        {
            Directory.CreateDirectory(CurrentPublicDataDirectory+DirectoryName);
            ret = CurrentPublicDataDirectory + DirectoryName;
        }
        else
        {
            ret = CurrentPublicDataDirectory+DirectoryName;
        }
        return ret;
    }
    /// <summary>
    /// Copies depth-first. File.Copy is called without overwrite, so any file already present at
    /// the destination throws and stops the copy part-way.
    /// </summary>
    public static void CopyFolderRecursively(string sourceFolder,
                                         string destFolder)
    {
        // Create the destination folder if it does not exist
        if (!Directory.Exists(destFolder))
        {
            Directory.CreateDirectory(destFolder);
        }
        
        // Copy all the files
        foreach (string file in Directory.GetFiles(sourceFolder))
        {
            string dest = Path.Combine(destFolder, Path.GetFileName(file));
            File.Copy(file, dest);
        }
        
        // Copy all the subdirectories 
        // by recursively calling this same method
        foreach (string folder in Directory.GetDirectories(sourceFolder))
        {
            string dest = Path.Combine(destFolder, Path.GetFileName(folder));
            CopyFolderRecursively(folder, dest);
        }
    }
    /// <summary>
    /// Copies only when the target is missing and the source exists, so an existing target is never
    /// replaced. destinationFile may contain subfolders, which are created on demand. The return
    /// value is the base folder, not the file path.
    /// </summary>
    internal static string CreatePublicDataFile(string sourceFile,string destinationFile)
    {
        string ret = CurrentPublicDataDirectory;
        if (!File.Exists(ret+destinationFile) && File.Exists(sourceFile))
        {
            if(!Directory.Exists(Path.GetDirectoryName(ret + destinationFile)))
            {
              Directory.CreateDirectory(Path.GetDirectoryName(ret + destinationFile));
              SetFileAttributes(Path.GetDirectoryName(ret + destinationFile));  
            }                
            File.Copy(sourceFile,ret+destinationFile);
            SetFileAttributes(ret + destinationFile);
        }

        return ret;
    }
    
    internal static string CurrentUserDataDirectory
    {
        get 
        {
            // Same parent-of-version trick as CurrentPublicDataDirectory, applied to the local
            // per-user path.
            string ret = Path.GetFullPath(Application.LocalUserAppDataPath + @"\..\");
            if (!ret.EndsWith(@"\"))
                ret += @"\";
            return ret;
        }
    }

    /// <summary>
    /// Unlike CreatePublicDataFile, this creates no subfolders, so any folder named in
    /// destinationFile must already exist.
    /// </summary>
    internal static string CreateCurrentUserDataFile(string sourceFile, string destinationFile)
    {
        string ret = CurrentUserDataDirectory;
        if (!File.Exists(ret + destinationFile) && File.Exists(sourceFile))
        {
            File.Copy(sourceFile, ret + destinationFile);
            SetFileAttributes(ret+destinationFile);
        }

        return ret;
    }
    
    /// <summary>
    /// Funkcja sprawdza czy w danym miejscu mozna bezpiecznie zapisywac dane bez raportowania wyimków kontroli loginu
    /// </summary>
    /// <param name="userDirectory"></param>
    /// <returns></returns>
    internal static bool CanUseThisDirectoryToSaveUserProjectFile(string userDirectory)
    {
        if(String.IsNullOrEmpty(userDirectory))
            return false;
        
        string systemDir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        // This is a plain string prefix test with no path normalization, so the path must be
        // written in the same form as the special folder to match.
        if(userDirectory.StartsWith(systemDir))
            return false;
        
        systemDir = Environment.GetFolderPath(Environment.SpecialFolder.System);
        if(userDirectory.StartsWith(systemDir))
            return false;
        
        return true;
    }

}
