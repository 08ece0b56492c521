using System.Data.Common;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.OleDb
{
	/// <summary>
	/// A command that fits into the vendor data structure. Since we don't have (currently) a way to 
	/// create such commands we never use this class, but we make the getConnection and setParameter protected
	/// for the specific vendor to pick up and call for special anoying ADO & .NET implementations.
	/// </summary>
	public class WrOleDbCommand : WrCommand
	{
        private DbProviderFactory provider;
        private readonly WrSyntax syntax;

        /// <summary>
        /// Constructor: Create a command with an underling SqlCommand.
        /// </summary>
        public WrOleDbCommand(DbProviderFactory provider, string odbcProvider)
		{
            this.provider = provider;
            // The syntax is resolved once per command from the provider pair. When it is null,
            // CommandText falls back to stripping TOP.
            syntax = WrOleDbVendor.CalcSyntax(provider, odbcProvider);
            cmd = provider.CreateCommand();
            cmd.CommandType = System.Data.CommandType.Text;
        }

		/// <summary>
		/// Set a parameter on a command.
		/// </summary>
		/// <param name="ind">Index of the parameter (not sure if 1 or 0 based).</param>
		/// <param name="value">type converted value to send. Note that this only checks for EXACT types.</param>
		public override void Set(int ind, object value)
		{
			if (value == null)
				value = System.DBNull.Value;
            DbParameter param = provider.CreateParameter();
		    // Parameter names are "@p" followed by the index, for example ind 2 gives "@p2".
		    // Parameters are appended in call order.
		    param.ParameterName = "@p" + ind;
		    param.Value = value;
		    cmd.Parameters.Add(param);
		}

		/// <summary>
		/// Execute this as an insert, and return the primary key.
		/// </summary>
		/// <param name="pkName">Name of the primary key column.</param>
		/// <returns>The primary key for the row inserted.</returns>
		public override long ExecuteInsert(string pkName)
		{
		    // This appends a second statement to the existing text. Calling it twice on the same
		    // command appends the suffix twice.
		    cmd.CommandText += "; select scope_identity()";

			// The scalar is unboxed as decimal first and then converted, so a provider that
			// returns another numeric type throws InvalidCastException here.
			return (long) (decimal) cmd.ExecuteScalar();
		}

	    /// <summary>
	    /// SQL command text.
	    /// </summary>
	    public override string CommandText
	    {
	        get { return cmd.CommandText; }
	        set
	        {
				if (syntax != null)
				{
					// With a syntax present, the text is passed through ConvertSelect unchanged by
					// the TOP logic below.
					cmd.CommandText = syntax.ConvertSelect(value);
					return;
				}

                // Only the last " top " in the text is found (case-insensitive, spaces required),
                // and it is dropped with its count when the count ends the text, as the callers
                // append it. "select a from t top 5" becomes "select a from t"; a TOP written after
                // the select keyword, "select top 5 a from t", is kept.
                int toInd = value.ToLower().LastIndexOf(" top ");
	            if (toInd == -1 || value.Substring(toInd + 5).Trim().Contains(" "))
	            {
	                cmd.CommandText = value;
	                return;
	            }
	            Trap.trap();
	            cmd.CommandText = value.Substring(0, toInd).Trim();
	        }
	    }

	    /// <summary>
	    /// Executes the command and returns a Data reader
	    /// </summary>
        /// <remarks>
        /// Returns A reader for the command. You must call Close on the IDataReader to release the
        ///   connection IDataReader.Close()
        /// </remarks>
        public override System.Data.IDataReader ExecuteReader()
	    {
	        return new WrOleDbDataReader(cmd.ExecuteReader());
	    }

        /// <summary>
        /// Executes the command and returns a Data reader
        /// </summary>
        /// <remarks>
        /// Returns A reader for the command. You must call Close on the IDataReader to release the
        ///   connection IDataReader.Close()
        /// </remarks>
        public override System.Data.IDataReader ExecuteReader(System.Data.CommandBehavior behavior)
        {
            return new WrOleDbDataReader(cmd.ExecuteReader(behavior));
        }
	}
}
