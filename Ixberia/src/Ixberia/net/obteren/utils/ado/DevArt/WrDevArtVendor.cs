using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Ixberia.net.obteren.utils.ado.DevArt {
    /// <summary>
    /// A vendor that connects using the connector from DevArt.
    /// </summary>
    public class WrDevArtVendor : global::net.obteren.utils.ado.Unknown.WrUnknownVendor {
        /// <summary>
        /// Invariant name used to find the provider factory.
        /// </summary>
        public const string FactoryClass = "Devart.Data.Salesforce";
        public const string FactoryName = "SalesForce (devart)";
        public const string ShortName = "DevArt";

        public WrDevArtVendor()
            : base(FactoryName, "The standard DevArt connector", FactoryClass) {
        }

        public WrDevArtVendor(string name, String description, String providerClass)
            : base(string.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass) {
        }

        /// <summary>
        /// Returns how the vendors database & table list ("Database Mode" on the UI)
        /// is to be handled when using this vendor.
        /// </summary>
        /// <value>The database mode list handling</value>
        public override global::net.obteren.utils.ado.WrVendor.DATABASE_MODE DatabaseMode {
            // NEVER means the database list is not offered for this vendor.
            get { return global::net.obteren.utils.ado.WrVendor.DATABASE_MODE.NEVER; }
        }

        /// <summary>
        /// The unique GUID that separates one vendor from another. Make sure this value is in all
        /// the connectors that ship with data source (to ensure uniqueness).
        /// </summary>
        public override String GUID {
            // Identifies this vendor among the shipped connectors; changing it would stop saved
            // data sources from matching it.
            get { return "7FA3CCD5-F738-4e1b-A9B1-45390446EF9A"; }
        }

        /// <summary>
        /// The beginning of the escape sequence for a table parameter. For example, use ?
        /// for Access and Excel, use { for MySQL, and use @ for Microsfft and Sybase. The
        /// rest of the escape sequence is the incremented number of the parameter.
        /// </summary>
        public override string ParameterFormat {
            get {
                // Parameters are named like ":p1", with the number filled in by the caller.
                return ":p{0}";
            }
        }

        /// <summary>
        /// True if the data source supports the security token user authentication, false otherwise.
        /// </summary>
        public override bool HasSecurityToken {
            get {
                return true;
            }
        }

        /// <summary>
        /// True if the data source supports stored procedures, false otherwise.
        /// </summary>
        public override bool HasStoredProcedures {
            get {
                return false;
            }
        }

        /// <summary>
        /// True if the vendor is installed on the local machine.
        /// </summary>
        public override bool IsInstalled {
            get {
                try {
                    // A null factory means the provider could not be resolved, which is read as
                    // not installed.
                    if (providerFactory == null)
                        return false; // not installed!
                    return true;
                } catch (Exception) {
                    Trap.trap();
                    return false;
                }
            }
        }

        /// <summary>
        /// True if the data source can provide a list of metadata elements.
        /// </summary>
        public override bool CanQueryMetadata {
            get {
                return true;
            }
        }

        /// <summary>
        /// True if the data source allows an application to obtain a list of data servers on the network that can be
        /// accessed from the local machine.
        /// </summary>
        public override bool CanEnumerateServers {
            get {
                return true;
            }
        }

        /// <summary>
        /// Enumerate all the data servers on the network that can be accessed from the local
        /// machine. This will only be called if the vendor.CanEnumerateServers returns true.
        /// </summary>
        public override global::net.obteren.utils.ado.IWrServer[] GetServers() {
            List<global::net.obteren.utils.ado.IWrServer> serv = new List<global::net.obteren.utils.ado.IWrServer>();
            // Only one fixed Salesforce login host is ever returned; there is no network scan.
            serv.Add(new WrDevArtServer(providerFactory, "login.salesforce.com"));

            return serv.ToArray();
        }

        /// <summary>
        /// Return the connection string for connecting to a database.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="database">The database -- or null/empty if none (will only work with server)</param>
        /// <param name="credentials"><see cref="ado.WrCredentials"/> credentials used to connect to the database (e.g. username and password).</param>
        /// <param name="showPassword">True to show the password in clear text in the connection string; false to substitute ***** instead.</param>
        /// <returns>The connection string.</returns>
        public override string ConnectionString(string server, string database, WrCredentials credentials, bool showPassword) {
            return ConnectionString(providerFactory, server, database, credentials, showPassword);
        }

        internal static string ConnectionString(DbProviderFactory provider, string server, string database, WrCredentials credentials, bool showPassword) {
            // Without a provider there is no builder, so an empty string comes back rather than an
            // exception.
            if (provider == null)
                return string.Empty;

            DbConnectionStringBuilder csb = provider.CreateConnectionStringBuilder();
            if (!String.IsNullOrEmpty(server))
                csb["server"] = server;
            if (!String.IsNullOrEmpty(database))
                csb["database"] = database;
            // Username and password are left out when the Windows identity is used, but the
            // security token below still goes in.
            if (credentials != null && !credentials.UseWindowsIdentity) {
                if (!String.IsNullOrEmpty(credentials.Username))
                    csb["Uid"] = credentials.Username;
                if (!String.IsNullOrEmpty(credentials.Password))
                    csb["Pwd"] = showPassword ? credentials.Password : "*****";
            }
            if (credentials != null && credentials.HasSecurityToken)
                csb["Security Token"] = showPassword ? credentials.SecurityToken : "*****";
            // Always set so the system objects are exposed to the metadata queries.
            csb["System Objects"] = true;
            return csb.ConnectionString;
        }

        /// <summary>
        /// Create a command connected to this datasource.
        /// </summary>
        /// <returns>A wrapper around the data sources command; or null if DataSourcesLoaded is false or this data source is unknown or not supported.</returns>
        public override global::net.obteren.utils.ado.WrCommand CreateCommand() {
            // Creates a command without a connection; the caller must attach one before it is
            // executed.
            Trap.trap();
            return new WrDevArtCommand(providerFactory);
        }

        /// <summary>
        /// Create a server with a specific name.
        /// </summary>
        /// <param name="server">Name of server</param>
        /// <returns>A WrDevArtServer</returns>
        public override global::net.obteren.utils.ado.IWrServer CreateServer(string server) {
            return new WrDevArtServer(providerFactory, server);
        }
    }
}
