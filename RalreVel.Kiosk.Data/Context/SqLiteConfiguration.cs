using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace RalreVel.Kiosk.Data.Context
{
    /// <summary>
    /// Registers SQLite for Entity Framework, with the migration SQL and table check the provider
    /// lacks, so that the database initializer can create the tables.
    /// </summary>
    public class SqLiteConfiguration : DbConfiguration
    {
        private const string ProviderName = "System.Data.SQLite";

        public SqLiteConfiguration()
        {
            var providerServices = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
            SetProviderFactory(ProviderName, SQLiteFactory.Instance);
            SetProviderFactory(ProviderName + ".EF6", SQLiteProviderFactory.Instance);
            SetProviderServices(ProviderName, providerServices);
            SetProviderServices(ProviderName + ".EF6", providerServices);
            SetProviderFactoryResolver(new SqLiteProviderFactoryResolver());
            SetMigrationSqlGenerator(ProviderName, () => new SqLiteMigrationSqlGenerator());
            SetTableExistenceChecker(ProviderName, new SqLiteTableExistenceChecker());
        }

        /// <summary>
        /// Under Mono the SQLite connection reports no provider factory; EF needs one.
        /// </summary>
        private class SqLiteProviderFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                return connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
