using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.Excel
{
	/// <summary>
	/// Vendor specific command.
	/// </summary>
	public class WrExcelCommand : WrCommand
	{
		/// <summary>
		/// Kept so Set can create parameters of the same provider type as the command.
		/// </summary>
		private readonly System.Data.Common.DbProviderFactory provider;
		private readonly WrSyntax syntax;

		public WrExcelCommand(System.Data.Common.DbProviderFactory provider, string odbcProvider)
		{
			this.provider = provider;
			syntax = new WrExcelSyntax(provider, odbcProvider);
			// cmd is the base-class command; every SQL text goes through syntax.ConvertSelect when
			// CommandText is set.
			cmd = provider.CreateCommand();
			cmd.CommandType = System.Data.CommandType.Text;
		}

		/// <summary>
		/// Add a parameter in an SQL command.  Parameters are a way to make an SQL statement "generic" - you construct a command with
		/// ?p1 ... ?pN in the command text where you want the values to appear and then you call this to assign them a value.
		/// Note ind uses a "CORBA"ytype index (1, 2...N) instead of an ADO.Net index (0, 1,...N-1).
		/// </summary>
		/// <param name="ind">Ordinal number (staring at 1) of parameter in statement.</param>
		/// <param name="value">Parameter value.</param>
		public override void Set(int ind, object value)
		{
			// A null value is sent as DBNull, because a null Value would not be passed to the
			// provider as an SQL NULL.
			if (value == null)
				value = System.DBNull.Value;
			var p = provider.CreateParameter();
			// The name is not used for binding: OLE DB binds by position, so parameters must be
			// added in order 1..N.
			p.ParameterName = "?p" + ind.ToString();	// for informational purposes only
			p.Value = value;
			cmd.Parameters.Add(p);
		}

		public override long ExecuteInsert(string pkName)
		{
			// Appends a second statement to the existing text and expects the first column of the
			// result to be a 64-bit integer.
			cmd.CommandText += "; select LAST_INSERT_ID()";
			return (long)cmd.ExecuteScalar();
		}

		/// <summary>
		/// Select statement to be executed.
		/// </summary>
		public override string CommandText
		{
			get { return cmd.CommandText; }
			set
			{
				// Flags text using bare "?" placeholders instead of the ?pN form.
				Trap.trap(value.Contains("?") && !value.Contains("?p"));
				cmd.CommandText = syntax.ConvertSelect(value);
			}
		}

		/// <summary>
		/// Creates and returns a DataReader object.
		/// </summary>
		/// <returns>Data reader.</returns>
		public override System.Data.IDataReader ExecuteReader() { return new WrExcelDataReader(cmd.ExecuteReader()); }
		/// <summary>
		/// Creates and returns a DataReader object.
		/// </summary>
		/// <param name="behavior">Options for controlling the operation.</param>
		/// <returns>Data reader.</returns>
		public override System.Data.IDataReader ExecuteReader(System.Data.CommandBehavior behavior)
		{
			Trap.trap();
			return new WrExcelDataReader(cmd.ExecuteReader(behavior));
		}
	}
}
