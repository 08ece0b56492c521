using System.Data;
using System.Threading.Tasks;
using System.Data.Common;
using log4net;
using System;

namespace Ixberia.net.obteren.utils.ado.CData {
    /// <summary>
    /// This interfaces with connection to the data using the connector from CData.
    /// </summary>
    public class WrCDataConnection : global::net.obteren.utils.ado.WrConnection {
        #region private variables
        private static readonly ILog log = LogManager.GetLogger(typeof(WrCDataConnection));
        #endregion private variables

        #region constructors
        /// <summary>
        /// Used to open the connection using the given connection string.
        /// </summary>
        /// <param name="connStrName">The connection string to use.</param>
        public WrCDataConnection(string connStrName) : base(connStrName) {
            // The connection string constructor is only stubbed with a trap here; the base class
            // does the work.
            Trap.trap();
        }

        /// <summary>
        /// Used to open the connection using the given provider factory.
        /// </summary>
        /// <param name="provider">The provider factory to use.</param>
        public WrCDataConnection(DbProviderFactory provider) : base(provider) {
        }
        #endregion constructors

        #region WrConnection Members

        /// <summary>
        /// Tests a connection.
        /// </summary>
        /// <returns>True if succeeded.</returns>
        public async override Task<bool> TestConnectionAsync() {
            // Saved so the finally block always restores the caller's string, with or without
            // ConnectOnOpen.
            string saveConnStr = ConnectionString;
            DbConnectionStringBuilder csb = provider.CreateConnectionStringBuilder();
            csb.ConnectionString = ConnectionString;
            // Replaces any existing "Other" value so that Open really connects, which is what
            // makes this a real test.
            csb["Other"] = "ConnectOnOpen=True;";
            ConnectionString = csb.ConnectionString;

            try {
                await ((DbConnection)Connection.Connection).OpenAsync();
                return (Connection.State == ConnectionState.Open);
            } catch (Exception ex) {
                log.Warn("TestConnection failed: " + ex.Message, ex);
                // Failures are logged and rethrown, so callers see an exception rather than false.
                throw;
            } finally {
                // Closes only when it was opened, so a failed test leaves the state unchanged; the
                // string is restored even after an exception.
                if (Connection != null && Connection.State == ConnectionState.Open)
                    Close();
                ConnectionString = saveConnStr;
            }
        }
        #endregion
    }
}
