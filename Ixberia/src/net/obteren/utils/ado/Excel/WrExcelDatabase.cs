using System.Collections;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.Excel
{
	/// <summary>
	/// The information on a Excel database - a single file (note SQL databases wrap all thier data into a single file).
	///
	/// This is an in-memory read-only database that exists just while the object exists. It is a read-only object.
	/// </summary>
	public class WrExcelDatabase : IWrDatabase
	{
		/// <summary>
		/// Instantiate a new database object and load all data.
		/// </summary>
		/// <param name="filename">The name (or partial) of the data source.</param>
		/// <param name="provider">The provider class (provider factory).</param>
		/// <param name="odbcProvider">The name of the ODBC provider.</param>
		public WrExcelDatabase(System.Data.Common.DbProviderFactory provider, string odbcProvider, string filename)
		{
			// Nothing is loaded here; Tables stays null until LoadMetadata runs.
			this.provider = provider;
			this.odbcProvider = odbcProvider;
			server = filename;
			syntax = new WrExcelSyntax(provider, odbcProvider);
		}

		/// <summary>
		/// True if the metadata has already been read and the info to any other call is security based (either now or cached from last run).
		/// If false, the metadata has not been read or the security used may be new which may change the information.
		/// </summary>
		public bool MetadataLoaded { get { return tables != null; } }

		/// <summary>
		/// The name of the server.
		/// </summary>
		public string Name { get { return server; } }

		/// <summary>
		/// Database schema name to use when discovering tables, views and store procedures or null if no schema
		/// is used or it is unknown/ambiguous. Oracle, DB2 and Postgres use schemas (so the value is something like
		/// "public" or "sales") while others don't (the value will be null). Note also though that you need
		/// to include a schema in your SQL when it applies - Ixberia does not automatically add it.
		/// </summary>
		public string DefaultSchema { get { return null; } }

		/// <summary>
		/// The tables  in this database.
		/// </summary>
		public WrTable[] Tables { get { return tables; } }

		/// <summary>
		/// The views (shortcut queries) in this database.
		/// Views reference any number of tables but most often just one.
		/// </summary>
		public WrView[] Views { get { return new WrView[0]; } }

		/// <summary>
		/// The stored procedures in this database.
		/// </summary>
		public WrStoredProcedure[] StoredProcedures { get { return new WrStoredProcedure[0]; } }

		/// <summary>
		/// Load all the metadata for a database.
		/// User for Ado.NET databases.
		/// </summary>
		/// <param name="credentials">User and password for databases that require auno explicit security.</param>
		/// <param name="owner">What types of tables to obtain.</param>
		/// <param name="status">Progress updated as loaded.</param>
		public void LoadMetadata(WrCredentials credentials, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
		{
			// The database name is ignored by ConnectionString; the connection always targets the
			// file itself.
			LoadMetadata(ConnectionString("INFORMATION_SCHEMA", credentials), owner, status);
		}

		/// <summary>
		/// Load all the metadata for a database.
		/// User for ODBC databases.
		/// </summary>
		/// <param name="connStr">ADO connection string including user and password.</param>
		/// <param name="owner">What types of tables to obtain.</param>
		/// <param name="status">Progress updated as loaded.</param>
		public void LoadMetadata(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
		{
			// Replaces any earlier result; failures leave an empty array rather than null.
			tables = GetTables(connStr, owner);
		}


		private WrTable[] GetTables(string connStr, WrVendor.ELEM_OWNER owner)
		{
			// Excel doesn't have owners
			if ((owner & WrVendor.ELEM_OWNER.USER) == 0)
				return new WrTable[0];
			try
			{
				using (var conn = provider.CreateConnection())
				{
					conn.ConnectionString = connStr;
					conn.Open();

					var arr = new System.Collections.ArrayList();
					// Column 2 of the OLE DB table schema row is TABLE_NAME, for example a sheet
					// name such as "Sheet1$".
					foreach (System.Data.DataRow rdr in WindwardPlatform.net.windward.data.OleDbUtils.GetTables(conn, "TABLE").Rows)
					{
						var name = (string) rdr[2];
						// Opens a new connection per sheet, so loading cost grows with the number
						// of sheets.
						var columns = GetColumns(name, connStr, owner);
						arr.Add(new WrTable(null, name, "", false, columns));
					}
					return (WrTable[])arr.ToArray(typeof(WrTable));
				}
			}
			catch (System.Exception)
			{ }

			return new WrTable[0];
		}

		private WrColumn[] GetColumns(string tableName, string connStr, WrVendor.ELEM_OWNER owner)
		{
			try
			{
				var arr = new System.Collections.ArrayList();
				using (var conn = provider.CreateConnection())
				{
					conn.ConnectionString = connStr;
					conn.Open();

					var dataSet = new System.Data.DataSet();
					using (var comm = conn.CreateCommand())
					{
						// The name is bracketed because sheet names usually end in "$" and may
						// contain spaces.
						comm.CommandText = "select * from [" + tableName + "]";
						using (var adapter = provider.CreateDataAdapter())
						{
							adapter.SelectCommand = comm;
							// Fills the whole sheet only to read its column types; the table name
							// "Categories" is just a local key into the DataSet.
							adapter.Fill(dataSet, "Categories");
							foreach (System.Data.DataColumn column in dataSet.Tables["Categories"].Columns)
							{
								var sType = column.DataType.ToString();
								// .NET types not in the map, such as Boolean, become
								// DbType.Object.
								var dbType = (System.Data.DbType)(types.Contains(sType) ? types[sType] : System.Data.DbType.Object);
								arr.Add(new WrColumn(column.ColumnName, "", dbType));
							}
						}
					}
				}
				return (WrColumn[])arr.ToArray(typeof(WrColumn));
			}
			catch (System.Exception)
			{ }
			return new WrColumn[0];
		}

		/// <summary>
		/// Return a connection string for this server.
		/// </summary>
		/// <param name="dbName">This is ignored.</param>
		/// <param name="credentials">User and password/null to use windows security.</param>
		/// <returns>Connection String.</returns>
		private string ConnectionString(string dbName, WrCredentials credentials)
		{
			return WrExcelVendor.ConnectionString(provider, odbcProvider, server, credentials, true);
		}

		private readonly System.Data.Common.DbProviderFactory provider;
		private readonly string odbcProvider;
		private readonly string server;
		private WrTable[] tables;
		// map of Excel to SQL types
		private static readonly Hashtable types = new Hashtable();
		private readonly WrSyntax syntax;

		/// <summary>
		/// Only the three types the driver usually reports for cells are mapped.
		/// </summary>
		static WrExcelDatabase()
		{
			types.Add("System.Double", System.Data.DbType.Double);
			types.Add("System.String", System.Data.DbType.String);
			types.Add("System.DateTime", System.Data.DbType.DateTime);
		}
	}
}
