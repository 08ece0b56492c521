using System;
using System.Data.Common;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.ODBC
{
  /// <summary>
  /// A Data Source Interface class designed to accommodate server access loss.
  /// </summary>
  public class WrOdbcServer : IWrServer, IComparable
  {
    /// <summary>
    /// Generic ODBC driver provider factory object.
    /// </summary>
    protected readonly DbProviderFactory provider;

    /// <summary>
    /// The ODBC name of this vendor.
    /// </summary>
    protected readonly String odbcProvider;

    private readonly String name;

    /// <summary>
    /// Create a lightweight object that does NOT attempt to connect to the server.  Generally you will follow this call with
    /// a series of GetDatabase calls.
    /// </summary>
    /// <param name="provider">Generic ODBC driver provider factory object.</param>
    /// <param name="odbcProvider">The ODBC name of this vendor.</param>
    /// <param name="name">Server name.</param>
    public WrOdbcServer(DbProviderFactory provider, String odbcProvider, String name)
    {
      this.provider = provider;
      this.odbcProvider = odbcProvider;
      this.name = name;
    }

    /// <summary>
    /// Name of the server this is for.
    /// </summary>
    public String Name
    {
      get
      {
        return name;
      }
    }

    /// <summary>
    /// Get all the databases on the server accessible by the passed in login credentials.
    /// </summary>
    /// <returns></returns>
    public IWrDatabase[] GetDatabases(WrCredentials credentials)
    {
      // Listing databases is not supported for this server, so both overloads always return an
      // empty array.
      return new IWrDatabase[0];
    }

    /// <summary>
    /// Get all the databases on the server accessible by the passed in login credentials.
    /// </summary>
    /// <returns></returns>
    public IWrDatabase[] GetDatabases(String connStr)
    {
      return new IWrDatabase[0];
    }

    /// <summary>
    /// Create a database object using the specific sql database class for this data source type.
    /// </summary>
    /// <param name="database">Name of the database.</param>
    /// <param name="credentials">Login credentials.</param>
    /// <returns></returns>
    public virtual IWrDatabase CreateDatabase(String database, WrCredentials credentials)
    {
      // No connection is made here; the credentials are not used until metadata is loaded.
      return new WrOdbcDatabase(provider, odbcProvider, name, database);
    }

    /// <summary>
    /// Is this the same server as the passed in object?
    /// </summary>
    /// <param name="obj">Server to compare to this server.</param>
    /// <returns></returns>
    public int CompareTo(object obj)
    {
      WrOdbcServer server = obj as WrOdbcServer;
      if (server == null)
        return 1;
      // Servers are ordered by name; any other object sorts before this one.
      return name.CompareTo(server.name);
    }
  }
}
