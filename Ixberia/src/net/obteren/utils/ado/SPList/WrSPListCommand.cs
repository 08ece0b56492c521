using System;
using System.Data;
using System.Data.Common;


namespace net.obteren.utils.ado.SPList
{
    /// <summary>
    /// A version of IWrCommand that is specific to the SharePoint list provider (this one polymorphs around
    /// issues with that provider). The interface is used because SQL remoting (which we use) can't talk to
    /// non-ADO.NET entities.
    /// </summary>
    public class WrSPListCommand : WrCommand
    {
        private readonly IWrSyntax syntax;
        private readonly DbProviderFactory provider;

        /// <summary>
        /// Create a SharePoint list command used to communicate with a specific database.
        /// </summary>
        /// <param name="provider">The database provider.</param>
        /// <param name="odbcProvider">ODBC provider if using the OleDb provider.</param>
        public WrSPListCommand(DbProviderFactory provider, string odbcProvider)
        {
            this.provider = provider;
            syntax = new WrSPListSyntax(provider, odbcProvider);
            cmd = provider.CreateCommand();
            cmd.CommandType = CommandType.Text;
        }

        /// <summary>
        /// Typically is not required, but databases can overide this (for instance, to handle SQL Server 'text' vs 'ntext').
        /// </summary>
        /// <param name="ind">The index of the parameter (relative to 1).</param>
        /// <param name="value">The parameter value.</param>
        public override void Set(int ind, object value)
        {
            if (value == null)
            {
                value = DBNull.Value;
            }
            DbParameter p = provider.CreateParameter();
            p.ParameterName = "?p" + ind;
            p.Value = value;
            cmd.Parameters.Add(p);
        }

        /// <summary>
        /// This calls the command to update the database. It is used for the SQL command and can optionally
        /// call the database to return the last id set for this connection (connection specific,
        /// hence no race conditions). If not returning it, it is more efficient to just execute the command
        /// then call ExecuteNonQuery.
        /// </summary>
        /// <param name="pkName">Name of primary key.</param>
        /// <returns>The id on an insert or 0 if not requested or 0 if 0.</returns>
        public override long ExecuteInsert(string pkName)
        {
            cmd.CommandText += "; select LAST_INSERT_ID()";
            object o = cmd.ExecuteScalar();

            // this set of casting is correct - if you dont cast to long you gen an exception
            return (long)o;
        }

        /// <summary>
        /// The command string.
        /// </summary>
        /// <value></value>
        public override string CommandText
        {
            get { return cmd.CommandText; }
            set
            {
                // replace ? with params named pN.
                cmd.CommandText = syntax.ConvertSelect(SubCommands(value));
            }
        }

        /// <summary>
        /// Counts every '?', including ones inside quoted literals, and trims surrounding
        /// whitespace.
        /// </summary>
        private static string SubCommands(string cmd)
        {
            System.Text.StringBuilder ret = new System.Text.StringBuilder();
            int i = 1;

            foreach (char c in cmd)
            {
                if (c != '?')
                {
                    ret.Append(c);
                    continue;
                }
                ret.Append("?p" + i);
                i++;
            }

            return ret.ToString().Trim();
        }

        /// <summary>
        /// Executes the command text against the connection or transaction.
        /// </summary>
        /// <returns>The data reader.</returns>
        public override IDataReader ExecuteReader()
        {
            // Wrapped so GetTimestamp reads date columns as ticks.
            return new WrSPListDataReader(cmd.ExecuteReader());
        }

        /// <summary>
        /// Executes the command text against the connection or transaction.
        /// </summary>
        /// <param name="behavior">Command behaviour.</param>
        /// <returns></returns>
        public override IDataReader ExecuteReader(CommandBehavior behavior)
        {
            Ixberia.net.obteren.utils.Trap.trap();
            return new WrSPListDataReader(cmd.ExecuteReader(behavior));
        }
    }
}
