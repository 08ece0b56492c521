using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.Excel
{
	/// <summary>
	/// A database server - just a few parameters encapsulated to make an IWrServer.
	/// </summary>
	public class WrExcelServer : IWrServer, System.IComparable
	{
		/// <summary>
		/// For this vendor name is a file path, not a network host.
		/// </summary>
		public WrExcelServer(System.Data.Common.DbProviderFactory provider, string odbcProvider, string name)
		{
			this.provider = provider;
			this.odbcProvider = odbcProvider;
			this.name = name;
		}

		/// <summary>
		/// Name of this server used to connect to it.
		/// </summary>
		public string Name { get { return name; } }

		/// <summary>
		/// Get list of databases.
		/// </summary>
		/// <param name="credentials">User and password/null to use windows security.</param>
		/// <returns>Array of databases that exist in this server.</returns>
		public IWrDatabase[] GetDatabases(WrCredentials credentials) { return null; }

		/// <summary>
		/// Get list of databases.
		/// </summary>
		/// <param name="connStr">Connection string for data server. </param>
		/// <returns>Array of databases that exist in this server.</returns>
		public IWrDatabase[] GetDatabases(string connStr) { return null; }

		/// <summary>
		/// Create a database but don't load any metadata.
		/// </summary>
		/// <param name="database">Database name.</param>
		/// <param name="credentials">User and passwords or null to use windows security.</param>
		/// <returns>The database, but without any metadata loaded.</returns>
		public IWrDatabase CreateDatabase(string database, WrCredentials credentials)
		{
			// The database name and credentials are ignored; the database is always the file named
			// by this server.
			return new WrExcelDatabase(provider, odbcProvider, name);
		}

		/// <summary>
		/// Compares two IComparable objects.
		/// </summary>
		/// <returns>
		/// Less than zero if this object is less than the object specified by the CompareTo method. 
		/// Zero if this object is equal to the object specified by the CompareTo method. 
		/// Greater than zero if this object is greater than the object specified by the CompareTo method. 
		/// </returns>
		/// <param name="obj"> An object to compare with this instance. </param>
		public int CompareTo(object obj)
		{
			// Non-servers and null sort before this one.
			var o = obj as WrExcelServer;
			if (o == null)
				return 1;
			// Ordinal, culture-sensitive comparison of file names; a null name throws.
			return name.CompareTo(o.name);
		}

		private readonly System.Data.Common.DbProviderFactory provider;
		private readonly string odbcProvider;
		private readonly string name;
	}
}
