using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.Sqlite
{
    /// <summary>
    /// SQLite files through System.Data.SQLite.
    /// </summary>
    public class WrSqliteVendor : WrVendor
    {
        /// <summary>
        /// Db provider used in the constructors.
        /// </summary>
        public const string FactoryClass = "System.Data.SQLite";

        /// <summary>
        /// Name (not unique) of the provider.
        /// </summary>
        public const string FactoryName = "Sqlite";

        public WrSqliteVendor(string name, string description, string providerClass)
            : base(string.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass)
        {
            syntax = new Unknown.WrUnknownSyntax(providerFactory, null);
        }

        /// <summary>
        /// The SQLite factory of the System.Data.SQLite assembly this is built with (used when the provider is not registered).
        /// </summary>
        public static DbProviderFactory Instance => SQLiteFactory.Instance;

        /// <summary>
        /// Removes the ';' that ends a value taken from a connection string.
        /// </summary>
        public static string RemoveSemi(string value)
        {
            return value?.Trim().TrimEnd(';').Trim();
        }

        public override bool CanQueryMetadata => true;

        public override bool HasStoredProcedures => false;

        public override DATABASE_MODE DatabaseMode => DATABASE_MODE.NEVER;

        public override string FileFilter => "SQLite Files (*.db, *.sqlite, *.db3)|*.db;*.sqlite;*.db3|All Files (*.*)|*.*";

        public override string GUID => "E6B1A4F2-3C8D-47A9-B05E-92D3C7F1A864";

        /// <summary>
        /// The connection string of a SQLite file (server is the file; there is no database).
        /// </summary>
        public override string ConnectionString(string server, string database, WrCredentials credentials, bool showPassword)
        {
            DbConnectionStringBuilder builder = (providerFactory ?? Instance).CreateConnectionStringBuilder();
            if (!string.IsNullOrEmpty(server))
                builder["Data Source"] = Path.GetFullPath(RemoveSemi(server));
            if (credentials != null && !string.IsNullOrEmpty(credentials.Password))
                builder["Password"] = showPassword ? credentials.Password : "*****";
            return builder.ConnectionString;
        }

        public override WrConnectionParams ConnectionParams(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
                return new WrConnectionParams();
            DbConnectionStringBuilder builder = (providerFactory ?? Instance).CreateConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            builder.TryGetValue("Password", out object password);
            return new WrConnectionParams(RemoveSemi(builder["Data Source"] as string), null, null, password as string);
        }
    }
}
