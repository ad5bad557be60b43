/*
 * Registers the SQLite ADO.NET and EF6 provider factories and provider services with Entity
 * Framework, and resolves the factory for a connection from its type.
 */
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Data.Entity;

namespace PrivaRen.Database.Tools
{
    public class SQLConfig : DbConfiguration
    {
        public SQLConfig()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            // The provider services come from the EF6 factory but are registered under the plain
            // System.Data.SQLite invariant name.
            SetProviderServices("System.Data.SQLite", (System.Data.Entity.Core.Common.DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(System.Data.Entity.Core.Common.DbProviderServices)));
            // The netstandard build of System.Data.SQLite gives EF no factory for its connection.
            SetProviderFactoryResolver(new ProviderFactoryResolver());
        }

        private class ProviderFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                // A SQLiteConnection maps to SQLiteFactory; any other connection falls back to the
                // factories registered with the framework.
                return connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
