using System.Data.Common;

namespace Ixberia.net.obteren.utils.ado.DevArt {
    /// <summary>
    /// DevArt server implementation of IWrServer.
    /// </summary>
    public class WrDevArtServer : global::net.obteren.utils.ado.Unknown.WrUnknownServer {
        public WrDevArtServer(DbProviderFactory providerFactory, string name)
            : base(providerFactory, name) {
        }

        #region IWrServer Members

        /// <summary>
        /// Force a load from the server of the list of databases on it.
        /// </summary>
        /// <param name="connStr">The connection string to use -- generate with vendor.ConnectionString().</param>
        /// <returns>List of databases.</returns>
        public override global::net.obteren.utils.ado.IWrDatabase[] GetDatabases(string connStr) {
            // Always returns one database with a null name, without contacting the server; connStr
            // is unused.
            Trap.trap();
            return new global::net.obteren.utils.ado.IWrDatabase[] { new WrDevArtDatabase(providerFactory, this.name, null) };
        }

        ///<summary>
        /// Return the database with the given name. If one is not found with that name, a new one is created
        ///</summary>
        ///<param name="database">The database we are looking for.</param>
        /// <param name="credentials"><see cref="ado.WrCredentials"/> credentials used to connect to the database (e.g. username and password).</param>
        ///<returns>A WRDatabase</returns>
        public override global::net.obteren.utils.ado.IWrDatabase CreateDatabase(string database, WrCredentials credentials) {
            // Credentials are not used; nothing is checked against the server here.
            return new WrDevArtDatabase(providerFactory, name, database);
        }

        #endregion
    }
}
