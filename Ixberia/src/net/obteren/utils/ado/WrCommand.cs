using System;
using System.Data;
using System.Data.Common;
using Ixberia.net.obteren.utils.ado;
using Ixberia.net.obteren.utils.ado.CData;
using Ixberia.net.obteren.utils.ado.DevArt;
using net.obteren.utils.ado.DB2;
using net.obteren.utils.ado.Excel;
using net.obteren.utils.ado.MySql;
using net.obteren.utils.ado.ODBC;
using net.obteren.utils.ado.OleDb;
using net.obteren.utils.ado.Oracle;
using net.obteren.utils.ado.SqlServer;
using net.obteren.utils.ado.Teradata;
using net.obteren.utils.ado.Unknown;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// A command of a vendor: wraps the provider's command, numbers its parameters the vendor's way and converts
    /// selects to the vendor's dialect.
    /// </summary>
    public abstract class WrCommand : IDbCommand
    {
        /// <summary>
        /// The provider's command.
        /// </summary>
        protected IDbCommand cmd;

        private DbConnectionWrapper underlyingConnection;

        /// <summary>
        /// Returns the command for the vendor of a provider.
        /// </summary>
        /// <param name="provider">The provider the command is for.</param>
        /// <param name="odbcProvider">For ODBC and OLE DB, the driver/provider named in the connection string (may be null).</param>
        public static WrCommand Factory(DbProviderFactory provider, string odbcProvider)
        {
            switch (WrProviderFactories.DetermineProvider(provider.GetType().Namespace ?? ""))
            {
                case "ODBC":
                    return new WrOdbcCommand(provider, odbcProvider);
                case "OleDb":
                    return new WrOleDbCommand(provider, odbcProvider);
                case "Excel":
                    return new WrExcelCommand(provider, odbcProvider);
                case "SqlServer":
                case "SqlServerLegacy":
                case "Azure":
                    return new WrSqlServerCommand(provider);
                case "MySql":
                    return new WrMySqlCommand(provider);
                case "Oracle":
                    return new WrOracleCommand(provider);
                case "DB2":
                    return new WrDB2Command(provider);
                case "Teradata":
                    return new WrTeradataCommand(provider);
                case "CData":
                    return new WrCDataCommand(provider);
                case "DevArt":
                    return new WrDevArtCommand(provider);
                default:
                    return new WrUnknownCommand(provider);
            }
        }

        /// <summary>
        /// Adds the parameter for the ind'th placeholder of the select.
        /// </summary>
        public virtual void Set(int ind, object value)
        {
            IDbDataParameter param = cmd.CreateParameter();
            param.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Runs an insert and returns the key it created.
        /// </summary>
        /// <param name="pkName">The name of the primary key column.</param>
        public virtual long ExecuteInsert(string pkName)
        {
            throw new NotSupportedException("ExecuteInsert is not supported for " + GetType().Name);
        }

        /// <summary>
        /// The provider's command.
        /// </summary>
        public IDbCommand Command => cmd;

        /// <summary>
        /// The connection the command runs on (the provider's own connection is handed to the command).
        /// </summary>
        public DbConnectionWrapper UnderlyingConnection
        {
            get { return underlyingConnection; }
            set
            {
                underlyingConnection = value;
                cmd.Connection = value?.Connection;
            }
        }

        public virtual string CommandText
        {
            get { return cmd.CommandText; }
            set { cmd.CommandText = value; }
        }

        public int CommandTimeout
        {
            get { return cmd.CommandTimeout; }
            set { cmd.CommandTimeout = value; }
        }

        public CommandType CommandType
        {
            get { return cmd.CommandType; }
            set { cmd.CommandType = value; }
        }

        /// <summary>
        /// The connection; a WrConnection or DbConnectionWrapper is unwrapped to the provider's connection.
        /// </summary>
        public IDbConnection Connection
        {
            get { return cmd.Connection; }
            set
            {
                if (value is WrConnection wrConn)
                    value = wrConn.Connection;
                if (value is DbConnectionWrapper wrapper)
                {
                    underlyingConnection = wrapper;
                    value = wrapper.Connection;
                }
                cmd.Connection = value;
            }
        }

        public IDataParameterCollection Parameters => cmd.Parameters;

        public IDbTransaction Transaction
        {
            get { return cmd.Transaction; }
            set { cmd.Transaction = value; }
        }

        public UpdateRowSource UpdatedRowSource
        {
            get { return cmd.UpdatedRowSource; }
            set { cmd.UpdatedRowSource = value; }
        }

        public void Cancel()
        {
            cmd.Cancel();
        }

        public IDbDataParameter CreateParameter()
        {
            return cmd.CreateParameter();
        }

        public int ExecuteNonQuery()
        {
            return cmd.ExecuteNonQuery();
        }

        public virtual IDataReader ExecuteReader()
        {
            return cmd.ExecuteReader();
        }

        public virtual IDataReader ExecuteReader(CommandBehavior behavior)
        {
            return cmd.ExecuteReader(behavior);
        }

        public object ExecuteScalar()
        {
            return cmd.ExecuteScalar();
        }

        public void Prepare()
        {
            cmd.Prepare();
        }

        public void Dispose()
        {
            cmd?.Dispose();
        }
    }
}
