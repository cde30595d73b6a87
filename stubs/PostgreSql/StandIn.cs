// Stand-in for SQL Server's EF6 provider registration (System.Data.SqlClient + SqlProviderServices):
// registers the "Npgsql" ADO.NET factory, the PostgreSQL-backed provider services and the T-SQL rewriter.
using System.Data.Common;
using System.Data.Entity;
using Npgsql;

namespace PostgreSqlStandIn
{
    /// <summary>Entry point: call <see cref="Register"/> once before the first DbContext.</summary>
    public static class StandIn
    {
        /// <summary>The ADO.NET provider invariant name (the value for DALDENIA_PROVIDER).</summary>
        public const string ProviderName = "Npgsql";

        private static readonly object Gate = new object();
        private static bool _registered;

        /// <summary>Registers the factory and the EF6 configuration; later calls do nothing.</summary>
        public static void Register()
        {
            lock (Gate)
            {
                if (_registered) return;
                DbProviderFactories.RegisterFactory(ProviderName, NpgsqlFactory.Instance);
                DbConfiguration.SetConfiguration(new StandInConfiguration());
                _registered = true;
            }
        }
    }

    /// <summary>EF6 configuration: Npgsql connections, SQL Server SQL generation, T-SQL rewriting.</summary>
    public class StandInConfiguration : DbConfiguration
    {
        public StandInConfiguration()
        {
            SetProviderFactory(StandIn.ProviderName, NpgsqlFactory.Instance);
            SetProviderServices(StandIn.ProviderName, StandInProviderServices.Instance);
            AddInterceptor(new TSqlInterceptor());
        }
    }
}
