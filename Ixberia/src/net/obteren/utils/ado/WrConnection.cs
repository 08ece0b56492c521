using System;
using System.Data;
using System.Data.Common;
using System.Threading.Tasks;
using Ixberia.net.obteren.utils;
using Ixberia.net.obteren.utils.ado;
using Ixberia.net.obteren.utils.ado.CData;
using Ixberia.net.obteren.utils.ado.Sqlite;
using log4net;
using WindwardPlatform.net.windward.config;

namespace net.obteren.utils.ado {
  /// <summary>
  /// Allows you to manipulate a database connection.
  /// </summary>
  public class WrConnection : IDbConnection {
    protected readonly DbProviderFactory provider;

	  /// <summary>
	  /// Return a new connection object appropriate for this driver.
	  /// </summary>
	  /// <param name="connStrName">the name of the connection string from reports.xml.</param> 
	  /// <returns></returns>
	  public static WrConnection Factory(string connStrName) {
		// SQLite and CData providers get their own wrapper types, and anything else, or a name
		// that is not configured, gets the generic connection.
		ConnStringSettings val = ConfigManager.GetConnectionStrings(connStrName);
		if (val != null) {
		  if (val.ProviderName == "System.Data.SQLite")
			return new WrSqliteConnection(connStrName);
		  Ixberia.net.obteren.utils.Trap.trap();
		  if (val.ProviderName.ToLower().Contains(".cdata.")) {
			// A CData vendor is built here only to pick the OAuth or plain connection class. Its
			// name and description are left empty because they are never read.
			WrCDataVendor cdata = new WrCDataVendor("", "", val.ProviderName);
			return cdata.CreateConnection(connStrName);
		  }
		}
	    return new WrConnection(connStrName);
      }

	  /// <summary>
	  /// Return a new connection object appropriate for this driver.
	  /// </summary>
	  /// <param name="provider">the provider factory to connect to the database.</param> 
	  public static WrConnection Factory(DbProviderFactory provider) {
		// A null provider skips the special cases and reaches the generic constructor, which then
		// throws when it calls CreateConnection.
		Type type = provider?.GetType();
		if (type != null) {
		  if (type.Name.ToLower().Contains("sqlitefactory"))
			return new WrSqliteConnection(provider);
		  if (type.FullName.ToLower().Contains(".cdata.")) {
			WrCDataVendor cdata = new WrCDataVendor("", "", type.FullName);
			return cdata.CreateConnection(provider);
		  }
		}
		return new WrConnection(provider);
	  }

	  /// <summary>
	  /// Create a Connection.
	  /// </summary>
	  /// <param name="connStrName">the name of the connection string from reports.xml.</param> 
	  protected WrConnection(string connStrName) {
	  ConnStringSettings val = ConfigManager.GetConnectionStrings(connStrName);
      // Fails early with a clear message, rather than a null reference error later on
      // ProviderName.
      if (val == null)
        throw new WrDbException("No connection string for " + connStrName);
      provider = WrProviderFactories.GetFactory(val.ProviderName);
	  Connection = new DbConnectionWrapper(provider.CreateConnection(), "WrConnection(connStr)") {ConnectionString = val.ConnectionString};
	}

	  /// <summary>
	  /// Create a Connection.
	  /// </summary>
	  /// <param name="provider">the provider factory to connect to the database.</param> 
	  public WrConnection(DbProviderFactory provider) {
		this.provider = provider;
		Connection = new DbConnectionWrapper(provider.CreateConnection(), "WrConnection(provider)");
	  }

	  public IDbCommand CreateCommand() {
		// The ODBC or OleDb driver name is parsed from the live connection string, so
		// WrCommand.Factory can pick a driver-specific command.
		string odbcProvider = GetOdbcProvider(provider.GetType().FullName, Connection.ConnectionString);

		WrCommand command = WrCommand.Factory(provider, odbcProvider);
		command.UnderlyingConnection = Connection;
      return command;
	  }

	  /// <summary>
	  /// This is the ODBC provider (example: "{Microsoft ODBC for Oracle}" or "MSDAORA") that is contained in the connection string.
	  /// </summary>
	  public static string GetOdbcProvider(string providerName, string connectionString) {
		string vendor = WrProviderFactories.DetermineProvider(providerName);
		if (vendor == "ODBC") {
		  // Driver matching ignores case, and the 7 and 9 skipped below are the lengths of
		  // "driver=" and "provider=". The value ends at the next semicolon, and braces are
		  // trimmed, so "{Microsoft ODBC for Oracle}" gives "Microsoft ODBC for Oracle".
		  int driver = connectionString.ToLower().IndexOf("driver=");
		  if (driver != -1) {
			connectionString = connectionString.Substring(driver + 7);
			if ((driver = connectionString.IndexOf(';')) != -1)
			  connectionString = connectionString.Substring(0, driver);
			string trim = connectionString.Trim();
			if (trim.StartsWith("{"))
			  trim = trim.Substring(1).Trim();
			if (trim.EndsWith("}"))
			  trim = trim.Substring(0, trim.Length - 1).Trim();
			return trim;
		  }
		}
		if (vendor == "OleDb") {
		  int prov = connectionString.ToLower().IndexOf("provider=");
		  if (prov != -1) {
			connectionString = connectionString.Substring(prov + 9);
			if ((prov = connectionString.IndexOf(';')) != -1)
			  connectionString = connectionString.Substring(0, prov);
			return connectionString.Trim();
		  }
		}
		// Returns null when the vendor is neither ODBC nor OleDb, or when the string has no driver
		// or provider key.
		return null;
	}

	  /// <summary>
	  /// Returns the command as a WrCommand (note the IDbCommand interface returns IDbCommand instead)
	  /// </summary>
	  /// <returns></returns>
	  public WrCommand CreateWrCommand() {
		return (WrCommand)CreateCommand();
      }

	  /// <summary>
	  /// Attempt to open the connection.
	  /// </summary>
	  /// <returns></returns>
	  public virtual async Task<bool> TestConnectionAsync() {
		DbConnection dbConn = null;
		try {
		  DbConnectionWrapper conn = Connection;
		  // Assumes the wrapped connection is a DbConnection. Otherwise the cast throws
		  // InvalidCastException before the try can open anything.
		  dbConn = (DbConnection)conn.Connection;
		  await dbConn.OpenAsync();
		  return dbConn.State == ConnectionState.Open;
		} finally {
		  // Closes only a connection this test opened, so the test leaves the state as it found
		  // it, whether it passed or threw.
		  if (dbConn != null && dbConn.State == ConnectionState.Open)
			dbConn.Close();
		}
	  }

	  /// <summary>
	  /// Authorize the connection. This is meant to be used if you need extra operations to get the connection ready after it is opened.
	  /// Generic connections do not need this, so it just returns true.
	  /// </summary>
	  public virtual async Task<bool> AuthorizeAsync() {
	  return true;
    }

  #region IDbConnection Members

  public void Dispose() {
      Connection?.Dispose();
    }
    public IDbTransaction BeginTransaction() {
      return Connection.BeginTransaction();
    }

    public IDbTransaction BeginTransaction(IsolationLevel il) {
      return Connection.BeginTransaction(il);
    }

    public void Close() {
      Connection.Close();
    }

    public void ChangeDatabase(string databaseName) {
      Connection.ChangeDatabase(databaseName);
    }

  public virtual void Open() {
		Connection.Open();
  }

		/// <summary>
		/// Reference to the DBms Connection that lets us ignore what Db's we support specificly.
		/// </summary>
		public DbConnectionWrapper Connection { get; }

  /// <summary>
  /// Provides access to the connection string used to create the connection.
  /// This can be overridden for drivers that need special handling.
  /// </summary>
  public string ConnectionString {
    get { return Connection.ConnectionString; }
    set { Connection.ConnectionString = value; }
  }

  public int ConnectionTimeout {
    get { return Connection.ConnectionTimeout; }
  }

  public string Database {
    get { return Connection.Database; }
  }

  /// <summary>
  /// Gets the current connection state of the database.
  /// </summary>
  public ConnectionState State {
    // this handles the case where we are closed and refuse to open
    get {
      // Any exception from reading the state is reported as Closed, so a broken connection never
      // throws from this getter.
      try {
          return Connection.State;
        } catch (Exception) {
          return ConnectionState.Closed;
        }
    }
  }
  #endregion
}
}
