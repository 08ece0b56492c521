/*
 * Adapts a provider-created command for DB2: text set through CommandText passes through a DB2
 * syntax converter, values are bound as positional parameters, readers are wrapped, and inserts
 * return their generated key. CommandText must be set before ExecuteInsert, which wraps the
 * current text.
 */
using System;
using System.Data;
using System.Data.Common;

namespace net.obteren.utils.ado.DB2
{
    class WrDB2Command : WrCommand
    {
        readonly DbProviderFactory provider;
        readonly WrSyntax syntax;

        public WrDB2Command(DbProviderFactory provider)
        {
            this.provider = provider;

            syntax = new WrDB2Syntax(provider);
            cmd = provider.CreateCommand();
            cmd.CommandType = CommandType.Text;
        }

        public override void Set(int ind, object value)
        {
            // Null becomes DBNull.Value so the parameter is sent as SQL NULL.
            if (value == null)
                value = DBNull.Value;

            DbParameter param = provider.CreateParameter();
            param.ParameterName = "@p" + ind;
            // byte, sbyte and bool values are bound as Int16; for example Set(2, true) adds @p2
            // with value 1.
            if ((value is byte) || (value is bool) || (value is sbyte))
                param.Value = Convert.ToInt16(value);
            else
                param.Value = value;
            cmd.Parameters.Add(param);
        }

        public override long ExecuteInsert(string pkName)
        {
            // Selecting from the insert's final table returns the inserted row's pkName; the new
            // text is assigned directly, so ConvertSelect is not applied to it.
            cmd.CommandText = "select " + pkName + " from final table (" + cmd.CommandText + ")";
            using (var rdr = cmd.ExecuteReader())
            {
                rdr.Read();
                return rdr.GetInt64(0);
            }
        }

        public override string CommandText
        {
            get { return cmd.CommandText; }
            set { cmd.CommandText = syntax.ConvertSelect(value); }
        }

        public override IDataReader ExecuteReader()
        {
            return new WrDB2DataReader(cmd.ExecuteReader());
        }

        public override IDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new WrDB2DataReader(cmd.ExecuteReader(behavior));
        }
    }
}
