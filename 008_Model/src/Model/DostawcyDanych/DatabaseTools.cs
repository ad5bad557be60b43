/*
 * Administers a local SQL Server instance over ADO.NET. It checks that a connection string works,
 * switches the instance to mixed authentication and restarts its service, creates a login, and
 * creates a database into which that login is mapped as owner. Every statement is built by string
 * concatenation. Names go through EscapeIdentifier inside brackets and values go through
 * EscapeLiteral inside quoted literals. Grant and role steps mostly run through TryExecuteCommand,
 * so a failure there is only logged or ignored and the method still reports success. Most methods
 * return true or false, but PrepareMixedAuthenticationMode and ReassignDatabaseUser let exceptions
 * propagate.
 */
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System;
using System.Data.SQLite;
using System.Diagnostics;
using Microsoft.Win32;
using System.Data.SqlClient;

namespace Model.DostawcyDanych
{
    static class CmdExtensions
    {
        /// <summary>
        /// Runs the command with ExecuteNonQuery and turns any exception into false, so callers can
        /// chain optional steps and log only the outcome; the exception itself is discarded.
        /// </summary>
        public static bool TryExecuteCommand(this SqlCommand cmd)
        {
            try
            {
                cmd.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    class DatabaseTools
    {
        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' T-SQL literal, e.g. O'Neil
        /// becomes O''Neil; null stays null, which string concatenation then treats as empty.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets so the name can sit inside [...], e.g. a]b becomes a]]b and is
        /// quoted as [a]]b]; null stays null.
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            return name == null ? null : name.Replace("]", "]]");
        }

        private static string QuoteServiceName(string instanceName)
        {
            // Builds the Windows service name of a named instance in double quotes for the net.exe
            // command line, e.g. SQLEXPRESS gives "MSSQL$SQLEXPRESS". Double quotes are stripped
            // from the name so it cannot end the quoted argument, and null yields "MSSQL$".
            return "\"MSSQL$" + (instanceName == null ? "" : instanceName.Replace("\"", "")) + "\"";
        }

        /// <summary>
        /// Returns true once the connection opens and a metadata query runs. The query's result is
        /// not inspected, so the answer does not depend on whether a table named Test exists. Any
        /// exception, such as a malformed string or a failed login, gives false.
        /// </summary>
        public static bool IsMsSQLConnectionStringValid(string ConnectionString)
        {
            try
            {
                bool status = false;
                using (var conn = new SqlConnection(ConnectionString))
                {
                    conn.Open();

                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Test'";
                        object check = cmd.ExecuteScalar();
                        status = true;
                    }
                    conn.Close();
                }

                return status;
            }
            catch
            {
                return false;
            }
        }

        public static void PrepareMixedAuthenticationMode(string LocalConnectionString, string SQLInstanceName)
        {
            using (var conn = new SqlConnection(LocalConnectionString))
            {
                conn.Open();
                // Writes the instance's LoginMode registry value through xp_instance_regwrite. The
                // service is then stopped and started because SQL Server reads the login mode only
                // at service start.
                string switchTosMixedMode = @"EXEC xp_instance_regwrite N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'LoginMode', REG_DWORD, 2";
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = switchTosMixedMode;
                    cmd.ExecuteNonQuery();


                    //restart deemon
                    Process proc = new Process();
                    proc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    proc.StartInfo.FileName = "net.exe";
                    proc.StartInfo.Arguments = "stop " + QuoteServiceName(SQLInstanceName);
                    proc.StartInfo.Verb = "runas";
                    proc.Start();
                    // Waiting here keeps the start command from being issued while the stop is
                    // still in progress.
                    proc.WaitForExit();

                    proc = new Process();
                    proc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    proc.StartInfo.FileName = "net.exe";
                    proc.StartInfo.Arguments = "start " + QuoteServiceName(SQLInstanceName);

                    proc.StartInfo.Verb = "runas";
                    proc.Start();
                    proc.WaitForExit();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Creates a SQL login with password expiration and policy checks off. If a login of that
        /// name already exists, it returns true without touching that login's rights. After
        /// creating the login it tries two ways of letting it create databases, and each result is
        /// only logged. So true means the login exists, not that the grants succeeded. A failed
        /// existence check or CREATE LOGIN returns false.
        /// </summary>
        public static bool CreateDatabaseUserIfNotExists(string UserName, string UserPassword, string LocalConnectionString)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(LocalConnectionString))
                {
                    conn.Open();
                    SqlCommand cmd = conn.CreateCommand();
                    cmd.CommandText = "SELECT name FROM sys.syslogins WHERE name = '" + EscapeLiteral(UserName) + "'";

                    object check = cmd.ExecuteScalar();

                    // ExecuteScalar returns null when no row matches, so any non-null result means
                    // the login is already there.
                    if (check != null)
                    {
                        Logger.LogInfo("Database User already exists!");
                        return true;
                    }

                    cmd.CommandText = "CREATE LOGIN [" + EscapeIdentifier(UserName) + "] WITH PASSWORD = N'" + EscapeLiteral(UserPassword) + @"' , CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF;";

                    cmd.ExecuteNonQuery();
                    
                    Logger.LogInfo("User Created");

                    cmd.CommandText = "GRANT CREATE ANY DATABASE TO [" + EscapeIdentifier(UserName) + "];";
                    Logger.LogInfo("Db Creator assigned, PART 1 : " + cmd.TryExecuteCommand().ToString());

                    cmd.CommandText = "ALTER SERVER ROLE [dbcreator] ADD MEMBER [" + EscapeIdentifier(UserName) + "]";
                    Logger.LogInfo("Db Creator assigned PART 2 :" + cmd.TryExecuteCommand().ToString());

                    conn.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the database user for a login. It drops any existing user, recreates it mapped
        /// to the login of the same name, and adds it to db_owner, db_datareader and db_datawriter.
        /// Each step is best-effort, so a missing user before the drop does no harm; the method
        /// returns false only when the connection fails.
        /// </summary>
        public static bool ReAssignUserToDatabase(string LocalConnection, String DatabaseName, string DbUser)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(LocalConnection))
                {
                    conn.Open();

                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        // Each batch begins with USE so the statements run inside the target
                        // database rather than the connection's default one.
                        cmd.CommandText = "USE [" + EscapeIdentifier(DatabaseName) + "] DROP USER [" + EscapeIdentifier(DbUser) + "];";
                        cmd.TryExecuteCommand();

                        cmd.CommandText = "USE [" + EscapeIdentifier(DatabaseName) + "] CREATE USER [" + EscapeIdentifier(DbUser) + "] FOR LOGIN [" + EscapeIdentifier(DbUser) + "];";
                        cmd.TryExecuteCommand();

                        cmd.CommandText = "USE [" + EscapeIdentifier(DatabaseName) + @"] EXEC sp_addrolemember N'db_owner', N'" + EscapeLiteral(DbUser) + @"';EXEC sp_addrolemember N'db_datareader', N'" + EscapeLiteral(DbUser) + @"';EXEC sp_addrolemember N'db_datawriter', N'" + EscapeLiteral(DbUser) + "';";
                        cmd.TryExecuteCommand();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Creates the named database if it is absent and maps the given login into it as owner,
        /// reader and writer. Only the existence check and CREATE DATABASE can make the method
        /// fail; the role steps are best-effort and only logged.
        /// </summary>
        public static bool CreateDatabaseIfNotExists(string LocalConnection, String DatabaseName, string DbOwnerName)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(LocalConnection))
                {
                    conn.Open();

                    SqlCommand cmd = conn.CreateCommand();
                    // Matches the name either bare or bracketed, so both Sales and [Sales] find an
                    // existing database named Sales.
                    cmd.CommandText = "SELECT name FROM master.dbo.sysdatabases WHERE ('[' + name + ']' = '" + EscapeLiteral(DatabaseName) + "' OR name = '" + EscapeLiteral(DatabaseName) + "')";
                    object check = cmd.ExecuteScalar();

                    // if database aleady exists there is nothing left to do.
                    if (check != null)
                    {
                        Logger.LogInfo("Database already exists!");
                        conn.Close();
                        return true;
                    }
                    Logger.LogInfo("Adding role to user.");
                    // This runs before the new database exists, so it applies to the connection's
                    // current database; its failure is ignored.
                    cmd.CommandText = "EXEC dbo.sp_addrolemember 'db_backupoperator', N'" + EscapeLiteral(DbOwnerName) + "';";
                    cmd.TryExecuteCommand();

                    // if it not, we need to create it and change owner after the creation.
                    cmd.CommandText = "CREATE DATABASE [" + EscapeIdentifier(DatabaseName) + "];";
                    // This step is not wrapped in TryExecuteCommand, so a failed creation jumps to
                    // the catch block, which logs the exception and returns false.
                    cmd.ExecuteNonQuery();
                    Logger.LogInfo("Database Created!");
                    Logger.LogInfo("Adding role to user. Part 2");

                    cmd.CommandText = "USE [" + EscapeIdentifier(DatabaseName) + "] CREATE USER [" + EscapeIdentifier(DbOwnerName) + "] FOR LOGIN [" + EscapeIdentifier(DbOwnerName) + "];";
                    Logger.LogInfo("result: " + cmd.TryExecuteCommand().ToString());



                    Logger.LogInfo("Adding role to user. Part 3");
                    cmd.CommandText = "USE [" + EscapeIdentifier(DatabaseName) + @"] EXEC sp_addrolemember N'db_owner', N'" + EscapeLiteral(DbOwnerName) + @"';EXEC sp_addrolemember N'db_datareader', N'" + EscapeLiteral(DbOwnerName) + @"';EXEC sp_addrolemember N'db_datawriter', N'" + EscapeLiteral(DbOwnerName) + "';";
                    Logger.LogInfo("result: " + cmd.TryExecuteCommand().ToString());
                    conn.Close();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogInfo("Failed to Create Database!!!");
                Logger.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Drops a fixed user from a fixed database through SMO, whose ExecuteNonQuery splits the
        /// script on GO separators, which a plain SqlCommand would reject. The outer SqlConnection
        /// is never opened; only its connection string is reused. Errors propagate to the caller.
        /// </summary>
        public static void ReassignDatabaseUser(string LocalConnectionstring)
        {
            using (SqlConnection conn = new SqlConnection(LocalConnectionstring))
            {
                Server srv = new Server(new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(conn.ConnectionString)));

                string Al = @"USE [PrivaRenDb]
                    GO
                    DROP USER [PrivaRenUser]
                    GO";

                srv.ConnectionContext.ExecuteNonQuery(Al);

            }
        }

    }
}
