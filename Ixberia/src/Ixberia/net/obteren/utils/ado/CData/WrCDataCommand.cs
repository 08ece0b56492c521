using System.Data;
using System.Data.Common;

namespace Ixberia.net.obteren.utils.ado.CData {
    /// <summary>
    /// This interfaces with command (the recordset) that uses the connector from CData.
    /// </summary>
    public class WrCDataCommand : global::net.obteren.utils.ado.WrCommand {
        private readonly DbProviderFactory provider;
        private readonly global::net.obteren.utils.ado.WrSyntax syntax;
        #region constructors

        public WrCDataCommand(DbProviderFactory provider) {
            this.provider = provider;
            syntax = new WrCDataSyntax();
            // The command has no connection assigned here.
            cmd = provider.CreateCommand();
            cmd.CommandType = CommandType.Text;
        }
        #endregion constructors

        #region WrCommand Members
        /// <summary>
        /// Set a field within the parameters to the query to the given value. The parameters
        /// MUST be set before calling ExecuteReader or the last parameters could not be set.
        /// </summary>
        /// <param name="ind">The index of the string to set (NOT a 0-based index).</param>
        /// <param name="value">The value to set it to.</param>
        public override void Set(int ind, object value) {
            // The index is used as given in the name, so Set(1, x) creates "@p1"; parameters are
            // added in call order, never replaced, so setting the same index twice adds a
            // duplicate.
            Trap.trap();
            // ADO.NET providers expect DBNull rather than null for SQL NULL.
            if (value == null)
                value = System.DBNull.Value;

            IDbDataParameter param = provider.CreateParameter();
            param.ParameterName = "@p" + ind;
            param.Value = value;
            cmd.Parameters.Add(param);
        }
        /// <summary>
        /// Execute a SQL command that performs an INSERT. Returning the new primary key
        /// is not supported by this connector.
        /// </summary>
        /// <param name="pkName">(optional) The name of the primary key column to get the value of after the execute.</param>
        /// <returns>0, as this connector does not return the new primary key.</returns>
        public override long ExecuteInsert(string pkName) {
            Trap.trap();
            // The insert is made and reported as done; the key cannot be read back, so 0 is
            // returned in its place.
            cmd.ExecuteScalar();
            return 0;
        }

        /// <summary>
        /// Get or set the command text.
        /// </summary>
        public override string CommandText {
            get {
                return cmd.CommandText;
            }
            set {
                cmd.CommandText = value;
            }
        }

        /// <summary>
        /// Execute the current command.
        /// </summary>
        public override IDataReader ExecuteReader() {
            // Wraps the provider reader so callers get the CData reader type.
            return new WrCDataDataReader(cmd.ExecuteReader());
        }

        /// <summary>
        /// Execute the current command.
        /// </summary>
        /// <param name="behavior">Description of how to execute the SQL command.</param>
        public override IDataReader ExecuteReader(CommandBehavior behavior) {
            return new WrCDataDataReader(cmd.ExecuteReader(behavior));
        }
        #endregion
    }
}
