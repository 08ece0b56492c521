/*
 * Connects the shared vendor model to Microsoft.Data.SqlClient. The vendor builds and parses
 * connection strings, lists the servers its provider can enumerate, and hands out
 * WrSqlServerServer and WrSqlServerCommand objects. Each server opens its own connection to list
 * databases from sys.databases. WrSqlServerSyntax turns the generic " top N" and " count" selects
 * into T-SQL and brackets names, and WrSqlServerDataReader turns timestamp columns into a long.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Net;
using System.Text;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.SqlServer
{
    /// <summary>
    /// Sql Server through Microsoft.Data.SqlClient.
    /// </summary>
    public class WrSqlServerVendor : WrVendor
    {
        /// <summary>
        /// Db provider used in the constructors.
        /// </summary>
        public const string FactoryClass = "Microsoft.Data.SqlClient";

        /// <summary>
        /// Name (not unique) of the provider.
        /// </summary>
        public const string FactoryName = "Sql Server Database";

        /// <summary>
        /// Short display name.
        /// </summary>
        public const string ShortName = "SqlServer";

        public WrSqlServerVendor()
            : this(FactoryName, "The standard Sql Server connector", FactoryClass)
        {
        }

        public WrSqlServerVendor(string name, string description, string providerClass)
            : base(string.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass)
        {
            // Unlike the Oracle and PostgreSQL dialects, this one takes no provider factory.
            syntax = new WrSqlServerSyntax();
        }

        /// <summary>
        /// The Microsoft.Data.SqlClient factory when its assembly can be loaded (it need not be registered), else null.
        /// </summary>
        public static DbProviderFactory Instance
        {
            get
            {
                // Passing false makes GetType return null instead of throwing when the assembly
                // cannot be loaded; the reflection runs again on each read of the property.
                Type type = Type.GetType("Microsoft.Data.SqlClient.SqlClientFactory, Microsoft.Data.SqlClient", false);
                // A missing type or Instance field, or a value that is not a DbProviderFactory,
                // yields null.
                return type?.GetField("Instance")?.GetValue(null) as DbProviderFactory;
            }
        }

        /// <summary>
        /// False when no factory was resolved, which also keeps GetServers from calling a null
        /// factory.
        /// </summary>
        public override bool CanEnumerateServers => providerFactory != null && providerFactory.CanCreateDataSourceEnumerator;

        public override bool CanEnumerateDatabases => true;

        public override bool CanQueryMetadata => true;

        public override bool CanUseTrustedConnection => true;

        public override string GUID => "4F5B2C77-1E0D-4A9B-8C3E-7D21A6F0B954";

        public override string ConnectionString(string server, string database, WrCredentials credentials, bool showPassword)
        {
            // Without a provider the generic builder is used, which writes the keys exactly as
            // given here.
            DbConnectionStringBuilder builder = providerFactory?.CreateConnectionStringBuilder() ?? new DbConnectionStringBuilder();
            // An empty server or database leaves its key out of the string.
            if (!string.IsNullOrEmpty(server))
            {
                builder["Data Source"] = server;
                // a bare IP address connects over TCP/IP.
                if (IPAddress.TryParse(server, out IPAddress _))
                    builder["Network Library"] = "DBMSSOCN";
            }
            if (!string.IsNullOrEmpty(database))
                builder["Initial Catalog"] = database;
            // Null credentials mean Windows authentication, and then no user or password is
            // written.
            if (credentials == null || credentials.UseWindowsIdentity)
                builder["Integrated Security"] = true;
            else
            {
                // The user is written as credentials.FullName, and only when Username itself is
                // set.
                if (!string.IsNullOrEmpty(credentials.Username))
                    builder["User ID"] = credentials.FullName;
                // With showPassword false a password such as "secret" appears as "*****", so the
                // string is fit for display only.
                if (!string.IsNullOrEmpty(credentials.Password))
                    builder["Password"] = showPassword ? credentials.Password : "*****";
            }
            return builder.ConnectionString;
        }

        public override WrConnectionParams ConnectionParams(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
                return new WrConnectionParams();
            DbConnectionStringBuilder builder = providerFactory?.CreateConnectionStringBuilder() ?? new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            // The base class reads server, database and login; the builder here serves only the
            // Integrated Security check.
            WrConnectionParams cp = GetConnectionParams(providerFactory, connectionString);
            // With integrated security the login is dropped and only server and database are
            // returned, so "Integrated Security=True;User ID=x" yields no user.
            if (builder.TryGetValue("Integrated Security", out object integrated) && Convert.ToBoolean(integrated))
                return new WrConnectionParams(cp.Server, cp.Database);
            return cp;
        }

        /// <summary>
        /// The Sql Servers on the network (the provider's enumerator).
        /// </summary>
        public override IWrServer[] GetServers()
        {
            ArrayList serverList = new ArrayList();
            // When enumeration is not possible the list stays empty and an empty array is
            // returned.
            DbDataSourceEnumerator dbe = CanEnumerateServers ? providerFactory.CreateDataSourceEnumerator() : null;
            if (dbe != null)
            {
                DataTable servers = dbe.GetDataSources();
                int nameCol = servers.Columns.IndexOf("ServerName");
                int instanceCol = servers.Columns.IndexOf("InstanceName");
                foreach (DataRow row in servers.Rows)
                {
                    string server = (string)row[nameCol];
                    // A named instance is appended after a backslash, so server "HOST" with
                    // instance "SQLEXPRESS" becomes "HOST\SQLEXPRESS"; a missing column, DBNull or
                    // empty instance leaves the bare server name.
                    if (instanceCol != -1 && !row.IsNull(instanceCol) && ((string)row[instanceCol]).Length > 0)
                        server += @"\" + row[instanceCol];
                    serverList.Add(new WrSqlServerServer(this, server));
                }
            }
            // ArrayList.Sort orders the servers through their IComparable implementation.
            serverList.Sort();
            // The array is created as WrSqlServerServer[] and cast to IWrServer[] through array
            // covariance.
            return (IWrServer[])serverList.ToArray(typeof(WrSqlServerServer));
        }

        public override WrCommand CreateCommand()
        {
            return new WrSqlServerCommand(providerFactory);
        }

        public override IWrServer CreateServer(string server)
        {
            return new WrSqlServerServer(this, server);
        }
    }

    /// <summary>
    /// A Sql Server; its databases are listed from sys.databases.
    /// </summary>
    public class WrSqlServerServer : Unknown.WrUnknownServer
    {
        private readonly WrSqlServerVendor vendor;

        public WrSqlServerServer(WrSqlServerVendor vendor, string name)
            : base(vendor.ProviderFactory, name)
        {
            this.vendor = vendor;
        }

        /// <summary>
        /// Each call opens and closes a new connection from connStr; the names, system databases
        /// included, come back sorted, and each is wrapped by the base CreateDatabase without
        /// credentials.
        /// </summary>
        public override IWrDatabase[] GetDatabases(string connStr)
        {
            ArrayList list = new ArrayList();
            using (IDbConnection conn = providerFactory.CreateConnection())
            {
                conn.ConnectionString = connStr;
                conn.Open();
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "select name from sys.databases order by name";
                    using (IDataReader rdr = cmd.ExecuteReader())
                        while (rdr.Read())
                            list.Add(CreateDatabase(rdr.GetString(0), null));
                }
            }
            return (IWrDatabase[])list.ToArray(typeof(IWrDatabase));
        }
    }

    /// <summary>
    /// The SQL dialect of Sql Server.
    /// </summary>
    public class WrSqlServerSyntax : WrSyntax
    {
        /// <summary>
        /// Handed to QuoteName together with the bracket pair when names are quoted.
        /// </summary>
        private static readonly string[] reservedWords = { "ADD", "ALL", "ALTER", "AND", "ANY", "AS", "ASC", "BETWEEN", "BY", "CASE",
            "CHECK", "COLUMN", "CONSTRAINT", "CREATE", "CROSS", "CURRENT", "DATABASE", "DEFAULT", "DELETE", "DESC", "DISTINCT", "DROP",
            "ELSE", "END", "EXEC", "EXISTS", "FILE", "FOR", "FOREIGN", "FROM", "FULL", "FUNCTION", "GROUP", "HAVING", "IN", "INDEX",
            "INNER", "INSERT", "INTO", "IS", "JOIN", "KEY", "LEFT", "LIKE", "NOT", "NULL", "OF", "ON", "OR", "ORDER", "OUTER",
            "PERCENT", "PLAN", "PRIMARY", "PROCEDURE", "PUBLIC", "REFERENCES", "RIGHT", "SELECT", "SET", "TABLE", "THEN", "TO", "TOP",
            "UNION", "UNIQUE", "UPDATE", "USER", "VALUES", "VIEW", "WHEN", "WHERE", "WITH" };

        public override string[] ReservedKeyWords()
        {
            return reservedWords;
        }

        public override string EncodeSelect(string select)
        {
            return select.Replace("'", "''");
        }

        /// <summary>
        /// " top N" becomes "select top N ..."; " count" a count of the rows of the select.
        /// </summary>
        public override string ConvertSelect(string select)
        {
            WrSelectParts parts = new WrSelectParts(select);
            // Count is checked first, so a select marked for both count and top is counted, not
            // limited; SQL Server requires an alias such as numrows on the derived table.
            if (parts.HasCount)
                return string.Format("select count(*) from ({0}) as numrows", parts.SelectBody);
            // The top clause goes between the select start and the body: a start of "select", 10
            // and a body "* from t" give "select top 10 * from t".
            if (parts.HasTop)
                return string.Format("{0} top {1} {2}", parts.SelectStart, parts.NumTop, parts.SelectBody);
            return select;
        }

        public override string SafeTableName(string tableName)
        {
            return QuoteTableName(tableName, SafeColumnName);
        }

        public override string SafeColumnName(string columnName)
        {
            // Names are wrapped in square brackets, the T-SQL delimiters.
            return QuoteName(columnName, '[', ']', reservedWords);
        }

        public override string SafeTableColumnName(string tableName, string columnName)
        {
            // Table and column are quoted each on its own and then joined with a dot.
            return SafeTableName(tableName) + "." + SafeColumnName(columnName);
        }
    }

    /// <summary>
    /// A Sql Server reader; a timestamp column is a datetime or an 8 byte row version.
    /// </summary>
    public class WrSqlServerDataReader : WrDataReader
    {
        public WrSqlServerDataReader(IDataReader data)
            : base(data)
        {
        }

        public override long GetTimestamp(int ordinal)
        {
            // A datetime column returns its ticks, so such timestamps compare in time order.
            if (reader.GetFieldType(ordinal) == typeof(DateTime))
                return reader.GetDateTime(ordinal).Ticks;
            byte[] buf = new byte[8];
            // Any other column is read as 8 raw bytes.
            reader.GetBytes(ordinal, 0, buf, 0, 8);
            long val = 0;
            // The bytes are folded most significant first: 00 00 00 00 00 00 01 02 gives 0x0102,
            // which is 258.
            foreach (byte b in buf)
                val = (val << 8) | b;
            return val;
        }
    }
}
