/*
 * Runs SQL through commands built by a generic DbProviderFactory for databases with no
 * vendor-specific wrapper, always as plain text. Set adds parameters by position, and the reader
 * methods wrap their result in WrUnknownDataReader. Returning a generated key from an insert is
 * not supported and throws.
 */
using System;
using System.Data.Common;
using Ixberia.net.obteren.utils;
using System.Data;

namespace net.obteren.utils.ado.Unknown
{
    class WrUnknownCommand : WrCommand
    {
        protected readonly DbProviderFactory provider;

        public WrUnknownCommand(DbProviderFactory provider)
        {
            this.provider = provider;
            cmd = provider.CreateCommand();
            cmd.CommandType = CommandType.Text;
        }


        public override void Set(int ind, object value)
        {
            Trap.trap();
            // ADO.NET sends SQL NULL only for DBNull.Value, so a null value is swapped for it
            // first.
            if (value == null)
                value = DBNull.Value;

            DbParameter param = provider.CreateParameter();
            // Index 3 yields "@p3". Each call appends a new parameter, so setting the same index
            // twice adds a duplicate name.
            param.ParameterName = "@p" + ind;
            param.Value = value;
            cmd.Parameters.Add(param);
        }

        public override long ExecuteInsert(string pkName)
        {
            throw new NotImplementedException("ExecuteInsert not supported for unknown vendors");
        }

        public override IDataReader ExecuteReader()
        {
            Trap.trap();
            return new WrUnknownDataReader(cmd.ExecuteReader());
        }

        public override IDataReader ExecuteReader(CommandBehavior behavior)
        {
            Trap.trap();
            return new WrUnknownDataReader(cmd.ExecuteReader(behavior));
        }

        public override string CommandText
        {
            get { return cmd.CommandText; }
            set { cmd.CommandText = value; }
        }
    }
}
