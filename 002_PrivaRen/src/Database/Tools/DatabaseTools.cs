/*
 * Prepares a SQL Server instance by sending T-SQL over SqlConnection, with each method opening its
 * own connection so that calls share no state. Names go into statements through
 * EscapeSqlIdentifier and values through EscapeSqlLiteral. PrepareMixedAuthenticationMode lets
 * exceptions propagate, while the other public methods return false on any failure.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;

namespace PrivaRen.Database.Tools
{
    class DatabaseTools
    {
        /// <summary>
        /// Doubles each closing bracket so the value can sit inside [ ]: a]b becomes a]]b. A null
        /// value stays null.
        /// </summary>
        private static string EscapeSqlIdentifier(string Value)
        {
            return Value == null ? null : Value.Replace("]", "]]");
        }

        /// <summary>
        /// Doubles each single quote for use inside '...': it's becomes it''s. A null value stays
        /// null.
        /// </summary>
        private static string EscapeSqlLiteral(string Value)
        {
            return Value == null ? null : Value.Replace("'", "''");
        }

        /// <summary>
        /// Keeps only letters, digits, underscores and dollar signs, so SQL EXPRESS;x becomes
        /// SQLEXPRESSx.
        /// </summary>
        private static string SanitizeServiceName(string Value)
        {
            if (Value == null)
                return null;

            return new string(Value.Where(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '$').ToArray());
        }



        /// <summary>
        /// Returns true only if the connection opens and the query runs. The query's result is
        /// ignored, so a database without a table named Test still counts as valid, and any
        /// exception yields false.
        /// </summary>
        public static bool IsMsSQLConnectionStringValid(string ConnectionString)
        {
            try
            {
                bool IsCheckServerWorks = false;
                using (SqlConnection conn = new SqlConnection(ConnectionString))
                {
                    conn.Open();

                    using (SqlCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Test'";
                        cmd.ExecuteScalar();

                        IsCheckServerWorks = true;
                    }

                    conn.Close();
                }

                return IsCheckServerWorks;
            }
            catch
            {
                return false;
            }
        }



        public static void PrepareMixedAuthenticationMode(string LocalConnectionString, string SQLInstanceName)
        {
            using (SqlConnection conn = new SqlConnection(LocalConnectionString))
            {
                conn.Open();

                // The registry write comes first and the service restart follows it, so the
                // instance starts again with the new LoginMode value.
                const string Sql = @"EXEC xp_instance_regwrite N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'LoginMode', REG_DWORD, 2";

                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = Sql;
                    cmd.ExecuteNonQuery();

                    // The instance name is reduced to letters, digits, _ and $ before it is joined
                    // into the net command; a null name yields plain MSSQL$.
                    string ServiceInstanceName = SanitizeServiceName(SQLInstanceName);

                    System.Diagnostics.Process Process1 = new System.Diagnostics.Process
                    {
                        StartInfo = { WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal, FileName = "CMD.exe", Arguments = "/c net stop MSSQL$" + ServiceInstanceName, Verb = "runas" }
                    };
                    Process1.Start();
                    // Waits for the stop to exit before issuing the start; neither process's exit
                    // code is read.
                    Process1.WaitForExit();

                    System.Diagnostics.Process Process2 = new System.Diagnostics.Process
                    {
                        StartInfo = { WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal, FileName = "CMD.exe", Arguments = "/c net start MSSQL$" + ServiceInstanceName, Verb = "runas" }
                    };
                    Process2.Start();
                    Process2.WaitForExit();
                }

                conn.Close();
            }
        }



        /// <summary>
        /// Returns true at once if the login already exists, without creating the user or granting
        /// anything. Otherwise it creates the login, then a user in the connection's current
        /// database, then the grants and role memberships, each needing the step before it. Steps
        /// that ran before an exception are not undone.
        /// </summary>
        public static bool CreateDatabaseUserIfNotExists(string UserName, string UserPassword, string LocalConnectionString)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(LocalConnectionString))
                {
                    conn.Open();

                    const string IsLoginExistSql = @"SELECT name FROM sys.syslogins WHERE name = '" + "{0}" + @"'";

                    var cmd = conn.CreateCommand();
                    cmd.CommandText = string.Format(IsLoginExistSql, EscapeSqlLiteral(UserName));
                    if (cmd.ExecuteScalar() != null)
                        return true;

                    // The name goes in brackets and the password in an N'...' literal, each
                    // escaped for its position; expiration and policy checks are turned off for
                    // this login.
                    const string createLoginSql = @"CREATE LOGIN [" + "{0}" + @"] WITH PASSWORD = N'" + "{1}" + @"' , CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF;";
                    cmd.CommandText = string.Format(createLoginSql, EscapeSqlIdentifier(UserName), EscapeSqlLiteral(UserPassword));
                    cmd.ExecuteNonQuery();

                    const string createUserSql = @"CREATE USER [" + "{0}" + @"] FOR LOGIN [" + "{0}" + @"];";
                    cmd.CommandText = string.Format(createUserSql, EscapeSqlIdentifier(UserName));
                    cmd.ExecuteNonQuery();

                    // {0} is the bracketed name for GRANT and {1} is the quoted name for
                    // sp_addrolemember, so the same UserName is escaped in two ways.
                    const string PermissionSql = @"GRANT CREATE ANY DATABASE TO [" + "{0}" + @"]; EXEC sp_addrolemember N'db_owner', N'" + "{1}" + @"';EXEC sp_addrolemember N'db_datareader', N'" + "{1}" + @"';EXEC sp_addrolemember N'db_datawriter', N'" + "{1}" + @"';";
                    cmd.CommandText = string.Format(PermissionSql, EscapeSqlIdentifier(UserName), EscapeSqlLiteral(UserName));
                    cmd.ExecuteNonQuery();

                    conn.Close();

                    return true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }



        /// <summary>
        /// Returns true without changes if a database with that name exists; otherwise it creates
        /// the database and makes DbOwnerName its owner. If the owner change fails, the new
        /// database remains.
        /// </summary>
        public static bool CreateDatabaseIfNotExists(string LocalConnection, string DatabaseName, string DbOwnerName)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(LocalConnection))
                {
                    conn.Open();

                    // Matches either form of the name, so Shop or [Shop] both find a database
                    // named Shop.
                    const string IsDatabaseExist = @"SELECT name FROM master.dbo.sysdatabases WHERE ('[' + name + ']' = '" + "{0}" + @"' OR name = '" + "{0}" + @"')";

                    var cmd = conn.CreateCommand();
                    cmd.CommandText = string.Format(IsDatabaseExist, EscapeSqlLiteral(DatabaseName));
                    if (cmd.ExecuteScalar() != null)
                    {
                        conn.Close();
                        return true;
                    }

                    const string createCommand = @"CREATE DATABASE [" + "{0}" + @"];";
                    cmd.CommandText = string.Format(createCommand, EscapeSqlIdentifier(DatabaseName));
                    cmd.ExecuteNonQuery();

                    // USE in the same batch makes sp_changedbowner act on the new database rather
                    // than on the connection's current one.
                    const string dbOwnerCommand = @"USE [" + "{0}" + @"] EXEC dbo.sp_changedbowner @loginame = N'" + "{1}" + @"', @map = false";
                    cmd.CommandText = string.Format(dbOwnerCommand, EscapeSqlIdentifier(DatabaseName), EscapeSqlLiteral(DbOwnerName));
                    cmd.ExecuteNonQuery();

                    conn.Close();

                    return true;
                }
            }
	        catch (Exception exp)
            {
                return false;
            }
        }
    }
}
