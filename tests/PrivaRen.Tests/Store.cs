using System;
using System.Data.SQLite;
using System.IO;
using System.ServiceModel;
using PrivaRen.Communication;

// The service's settings live in one (file-backed) registry per process: run the tests one by one.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PrivaRen.Tests
{
    /// <summary>Test set-up: a private registry folder and fresh SQLite stores with the service's schema.</summary>
    static class Store
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "privaren-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);

        static Store()
        {
            Directory.CreateDirectory(Root);
            // Mono keeps HKLM in files; MONO_REGISTRY_PATH moves them out of /etc/mono/registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
        }

        public static string SchemaScript
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BRITELINLocal.sql"); }
        }

        /// <summary>Makes BRITELINLocal.db from BRITELINLocal.sql in a new folder and points the service at it.</summary>
        public static string NewDatabase()
        {
            string dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "BRITELINLocal.db");
            Execute(file, File.ReadAllText(SchemaScript));
            SettingsProvider.ConnectionString = file;
            SettingsProvider.DefaultOutputDirectory = dir + "/";
            return file;
        }

        public static void Execute(string file, string sql)
        {
            using (var con = new SQLiteConnection("Data Source=" + file))
            {
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public static object Scalar(string file, string sql)
        {
            using (var con = new SQLiteConnection("Data Source=" + file))
            {
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    return cmd.ExecuteScalar();
                }
            }
        }
    }
}
