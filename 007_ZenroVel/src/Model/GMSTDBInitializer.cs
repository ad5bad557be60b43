using System;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace ZenroVel.Model
{
    /// <summary>
    /// Creates the GMST database when it is missing; an existing database is used as it is. EF6
    /// cannot create a database on SQLite (the stand-in store), so there the schema script
    /// GMSTdb.sql shipped in this assembly is run on the empty file; other stores are created by EF.
    /// </summary>
    public class GMSTDBInitializer : CreateDatabaseIfNotExists<BRITELINContext>
    {
        public override void InitializeDatabase(BRITELINContext context)
        {
            if (!(context.Database.Connection is SQLiteConnection))
            {
                base.InitializeDatabase(context);
                return;
            }
            if (context.Database.SqlQuery<long>("SELECT count(*) FROM sqlite_master WHERE type = 'table'").Single() > 0)
                return;
            using (Stream stream = typeof(GMSTDBInitializer).Assembly.GetManifestResourceStream("ZenroVel.Model.GMSTdb.sql"))
            using (StreamReader reader = new StreamReader(stream))
            {
                context.Database.ExecuteSqlCommand(reader.ReadToEnd());
            }
        }
    }
}
