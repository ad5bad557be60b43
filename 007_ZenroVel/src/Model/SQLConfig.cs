using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace ZenroVel.Model
{
    /// <summary>
    /// Entity Framework configuration for the SQLite stand-in store (chosen by the providerName
    /// "System.Data.SQLite" of the connection string in ZenroVel.exe.config): registers the SQLite
    /// ADO.NET factory and the EF6 provider services. Under Mono EF cannot take the factory from an
    /// SQLiteConnection itself, so the resolver hands it over; other connections keep their own.
    /// </summary>
    public class SQLConfig : DbConfiguration
    {
        public SQLConfig()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", (System.Data.Entity.Core.Common.DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(System.Data.Entity.Core.Common.DbProviderServices)));
            SetProviderFactoryResolver(new ProviderFactoryResolver());
        }

        class ProviderFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                if (connection is SQLiteConnection)
                    return SQLiteFactory.Instance;
                return DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
