/*
 * Wraps an ADO.NET command from the provider for SQL Server. Assigned SQL text goes through the
 * SQL Server syntax converter, positional values become @pN parameters, and readers come back
 * wrapped in WrSqlServerDataReader. Inserts append a scope_identity query so that the new identity
 * value comes back from the same batch.
 */
using System;
using System.Data;
using System.Data.Common;

using Ixberia.net.obteren.utils;
using net.obteren.utils;
using net.obteren.utils.ado;
using WindwardPlatform.net.windward.data;
using WindwardPlatform.net.windward.config;

namespace net.obteren.utils.ado.SqlServer {
    public class WrSqlServerCommand : WrCommand {

        private readonly DbProviderFactory provider;

        private readonly WrSyntax syntax;

        private static readonly int debugDelaySeconds;
        /// <summary>
        /// Reads the select-delay app setting once per process. Only whole numbers from 1 to 119
        /// are kept; a missing value, a non-number or anything outside that range leaves -1.
        /// </summary>
        static WrSqlServerCommand() {
            debugDelaySeconds = -1;
            string del = ConfigManager.AppSettings["select-delay"];
            if (string.IsNullOrEmpty(del))
                return;

            Trap.trap();
            int delay;
            if (int.TryParse(del, out delay) && 0 < delay && delay < 120)
                debugDelaySeconds = delay;
        }


        public WrSqlServerCommand(DbProviderFactory provider) {
            this.provider = provider;
            syntax = new WrSqlServerSyntax();

            // create a command.
            cmd = provider.CreateCommand();
            cmd.CommandType = CommandType.Text;
        }

        public override void Set(int ind, object value) {
            if (value == null)
                value = System.DBNull.Value;
            IDbDataParameter param = provider.CreateParameter();
            // Names match the vendor's @p{0} format, so ind 2 gives @p2. A null value is sent as
            // DBNull so the parameter is still bound.
            param.ParameterName = "@p" + ind;
            param.Value = value;
            cmd.Parameters.Add(param);
        }

        public override long ExecuteInsert(string pkName) {
            // nb: pkname is ignored, we always get the identity.
            DebugPause();
            // The query runs in the same batch as the insert, so scope_identity returns that
            // insert's key. SQL Server returns it as numeric, which arrives as decimal and is then
            // narrowed to long.
            cmd.CommandText = cmd.CommandText + @"; select scope_identity()";
            object o = cmd.ExecuteScalar();
            Trap.trap();
            return (long)(decimal)o;
        }

        public override string CommandText {
            get { return cmd.CommandText; }
            // The getter returns the converted text, and ExecuteInsert appends to that converted
            // text.
            set { cmd.CommandText = syntax.ConvertSelect(value); }
        }

        public override IDataReader ExecuteReader() {
            DebugPause();
            return new WrSqlServerDataReader(cmd.ExecuteReader());
        }

        public override IDataReader ExecuteReader(CommandBehavior behavior) {
            DebugPause();
            return new WrSqlServerDataReader(cmd.ExecuteReader(behavior));
        }

        private static void DebugPause() {
        }
    }
}
