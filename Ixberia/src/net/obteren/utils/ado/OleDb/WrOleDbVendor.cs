using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using WindwardPlatform.net.windward.config;
using WindwardPlatform.net.windward.data;
using log4net;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.OleDb
{

  /// <summary>
  /// A factory to produce Command, Connection, DataReader, DataSource and Server classes.
  /// </summary>
  public class WrOleDbVendor : WrVendor
  {

    /// <summary>
    /// See <see cref="log4net.ILog"/>.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(typeof(WrOleDbVendor));

    /// <summary>
    /// The class of the DbProviderFactory for System.Data.OleDb
    /// </summary>
    public const String FactoryClass = "System.Data.OleDb";

    /// <summary>
    /// The name of the OleDb factory.
    /// </summary>
    public const String FactoryName = "OleDb";

    /// <summary>
    /// The short name of the OleDb vendor.
    /// </summary>
    public new const String ShortName = "OleDb";

    private String oledbProvider;

    /// <summary>
    /// Create this vendor.
    /// </summary>
    public WrOleDbVendor()
      : base (FactoryName, "The standard OleDb connector", FactoryClass)
    {
    }

    /// <summary>
    /// Create a vendor with a specific provider factory.
    /// </summary>
    /// <param name="name">name of this vendor.</param>
    /// <param name="description">description of this vendor..</param>
    /// <param name="providerClass">The full class name of the ODBC provider.</param>
    public WrOleDbVendor(String name, String description, String providerClass)
      : base(String.IsNullOrEmpty(name) ? FactoryName : name, description, providerClass)
    {
    }

    /// <summary>
    /// True if this vendor has the ability to search the network or other sources for servers.
    /// </summary>
    public override Boolean CanEnumerateServers
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// True if this vendor has the ability to enumerate the databases on a server using
    /// the GetDatabases call.
    /// </summary>
    public override Boolean CanEnumerateDatabases
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// True if this vendor has the ability to launch an SQL admin tool (in Obteren's case,
    /// a data source connection for creating a template).
    /// </summary>
    public override Boolean CanLaunchAdministrator
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// If true this provider can query the metadata.
    /// </summary>
    public override Boolean CanQueryMetadata
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// The file filter to use when selecting a file for this provider.
    /// </summary>
    public override String FileFilter
    {
      get
      {
        // With no provider chosen there is nothing to match on, so only the catch-all filter is
        // offered.
        if (oledbProvider == null)
          return "All Files (*.*)|*.*";
        // Matching is by substring of the lowercased provider name, so any provider containing
        // "access" or "excel" gets the narrower filter. Access is tested first and wins when both
        // words appear.
        if (oledbProvider.ToLower().Contains("access"))
          return "Access Files (*.mdb, *.accdb)|*.mdb;*.accdb|All Files (*.*)|*.*";
        if (oledbProvider.ToLower().Contains("excel"))
          return "Excel Files (*.xlsx, *.xlsb, *.xlsm)|*.xlsx;*.xlsb;*.xlsm|Spreadsheet Files (*.xls, *.csv)|*.xls;*.csv|All Files (*.*)|*.*";
        return "All Files (*.*)|*.*";
      }
    }

    /// <summary>
    /// True if this vendor can run scripts.
    /// </summary>
    public override Boolean CanRunScripts
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// True if this vendor supports connecting using trusted connection, meaning that Windows credentials should be used
    /// for authentication.
    /// </summary>
    public override Boolean CanUseTrustedConnection
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Some drivers provide multiple ODBC providers, such as access and excel.
    /// </summary>
    public override Boolean HasProviders
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// True if this driver needs a database in it's connection string, false if it is a vendor
    /// like OleDb where you need a different driver for each database.
    /// </summary>
    override public DATABASE_MODE DatabaseMode
    {
      get
      {
        return DATABASE_MODE.OPTIONAL;
      }
    }

    /// <summary>
    /// The OleDb Provider used by this factory.
    /// </summary>
    override public String OdbcProvider
    {
      get
      {
        return oledbProvider;
      }
      set
      {
        oledbProvider = value;
        // The syntax is recomputed on every provider change so commands built afterwards follow
        // the new provider. CalcSyntax lowercases its argument, so assigning null here throws.
        syntax = CalcSyntax(providerFactory, oledbProvider);
      }
    }

    /// <summary>
    /// A unique guid so server connections for this vendor can be easily identified.
    /// </summary>
    override public String GUID
    {
      get
      {
        return "E8232BE0-E349-4b19-A21F-DDFDAB45BD7E";
      }
    }

    /// <summary>
    /// Create syntax object needed for this ODBC provider.
    /// </summary>
    /// <param name="provider">the ODBC provider.</param>
    /// <param name="oledbProvider">OleDb provider string to determine syntax from.</param>
    /// <returns></returns>
    public static WrSyntax CalcSyntax(DbProviderFactory provider, String oledbProvider)
    {
      // The provider must not be null; it is lowercased before every test below.
      oledbProvider = oledbProvider.ToLower();
      // Order matters because these are substring tests. "db2" and "ibm" are checked before "ora",
      // so a name containing both maps to DB2. "ora" is a short substring and matches any name
      // that contains those letters anywhere.
      if (oledbProvider.Contains("db2") || oledbProvider.Contains("ibm"))
        return new ado.DB2.WrDB2Syntax(provider);
      else if (oledbProvider.Contains("mysql"))
        return new ado.MySql.WrMySqlSyntax(provider);
      else if (oledbProvider.Contains("ora"))
        return new ado.Oracle.WrOracleSyntax(provider);
      else if (oledbProvider.Contains("sqlncli") || oledbProvider.Contains("sqloledb"))
        return new ado.SqlServer.WrSqlServerSyntax();
      else if (oledbProvider.Equals("microsoft.jet.oledb.4.0 (*.xls, *.csv)") || oledbProvider.Equals("microsoft.ace.oledb.12.0 (*.xlsx, *.xlsb, *.xlsm)"))
        return new ado.Excel.WrExcelSyntax(provider, oledbProvider);
      else
        return null;
    }

    /// <summary>
    /// Create the connection string for this factory using the passed info.
    /// </summary>
    /// <param name="server">The server host (or file path).</param>
    /// <param name="database">The database to connect to or null/empty if no default database.</param>
    /// <param name="credentials">The credentials to use to log in with.</param>
    /// <param name="showPassword">true to return the actual password, false to return ***** in its place.</param>
    /// <returns></returns>
    public override String ConnectionString(String server, String database, WrCredentials credentials, Boolean showPassword)
    {
      return ConnectionString(providerFactory, oledbProvider, server, database, credentials, showPassword);
    }

    /// <summary>
    /// Create the connection string for this factory using the passed info.
    /// </summary>
    /// <param name="providerFactory">provider to apply it to.</param>
    /// <param name="oledbProvider">The ODBC provider name.</param>
    /// <param name="server">The server host (or file path).</param>
    /// <param name="database">The database to connect to or null/empty if no default database.</param>
    /// <param name="credentials">The credentials to use to log in with.</param>
    /// <param name="showPassword">true to return the actual password, false to return ***** in its place.</param>
    /// <returns></returns>
    internal static String ConnectionString(DbProviderFactory providerFactory, String oledbProvider, String server, String database, WrCredentials credentials, Boolean showPassword)
    {
      try
      {
        if (oledbProvider != null)
        {
          // Only the two exact spreadsheet display strings take this branch. Every other provider,
          // and a null provider, falls through to the generic builder below.
          if (oledbProvider.ToLower() == "microsoft.jet.oledb.4.0 (*.xls, *.csv)" || oledbProvider.ToLower() == "microsoft.ace.oledb.12.0 (*.xlsx, *.xlsb, *.xlsm)")
          {
            // An empty path yields an empty connection string rather than an exception.
            if (String.IsNullOrEmpty(server))
              return "";

            // The extension is whatever follows the last dot in the path. For example,
            // "C:\data\sales.xlsx" gives "xlsx". A dot in a folder name is not an extension.
            int index = server.LastIndexOf(".");
            if (index < server.LastIndexOfAny(new[] { '\\', '/' }))
              index = -1;
            String ext;
            if (index == -1)
            {
              // A path with no dot is treated as a folder of text files. The trailing backslash
              // makes GetDirectoryName below return the folder itself rather than its parent:
              // "C:\data" becomes "C:\data\", which gives "C:\data".
              ext = "csv";
              if (!server.Trim().EndsWith("\\"))
                server = server + "\\";
            }
            else
              ext = server.Substring(index + 1);
            DbConnectionStringBuilder builder = providerFactory.CreateConnectionStringBuilder();
            switch (oledbProvider.ToLower())
            {
              case "microsoft.jet.oledb.4.0 (*.xls, *.csv)":
                // The display string is mapped back to the real provider name, without the
                // extension list in parentheses.
                builder.Add("Provider", "Microsoft.Jet.OLEDB.4.0");
                break;
              case "microsoft.ace.oledb.12.0 (*.xlsx, *.xlsb, *.xlsm)":
                builder.Add("Provider", "Microsoft.ACE.OLEDB.12.0");
                break;
              default:
                return "";
            }
            switch (ext)
            {
              case "xls":
                builder.Add("Extended Properties", "Excel 8.0;HDR=Yes;IMEX=1");
                break;
              case "csv":
              case "txt":
                builder.Add("Extended Properties", "text;HDR=Yes;FMT=Delimited");
                break;
              case "xlsx":
                builder.Add("Extended Properties", "Excel 12.0 Xml;HDR=YES");
                break;
              case "xlsb":
                builder.Add("Extended Properties", "Excel 12.0;HDR=YES");
                break;
              case "xlsm":
                builder.Add("Extended Properties", "Excel 12.0 Macro;HDR=YES");
                break;
              default:
                // Unsupported extensions return an empty connection string rather than throwing.
                return "";
            }

            if (!String.IsNullOrEmpty(server))
            {
              // For csv and txt the data source is the containing folder, and each file in it is
              // queried as a table.
              if (ext != "csv" && ext != "txt")
                builder.Add("Data Source", server);
              else  // handle csv or txt files as a table
                builder.Add("Data Source", Path.GetDirectoryName(server));
            }
            return builder.ConnectionString;
          }
        }

        DbConnectionStringBuilder connStr = providerFactory.CreateConnectionStringBuilder();
        if (!String.IsNullOrEmpty(oledbProvider))
          connStr.Add("Provider", oledbProvider);
        if (!String.IsNullOrEmpty(server))
        {
          connStr.Add("Data Source", server);

          IPAddress ips;
          // A server given as a bare IP address also gets Network Library DBMSSOCN, which selects
          // TCP/IP. Host names do not get it.
          if (IPAddress.TryParse(server, out ips))
            connStr.Add("Network Library", "DBMSSOCN");
        }
        if (!String.IsNullOrEmpty(database))
          connStr.Add("Initial Catalog", database);
        // Integrated authentication adds no user or password keys. Null credentials also add none.
        if (credentials != null && !credentials.UseWindowsIdentity)
        {
          if (!String.IsNullOrEmpty(credentials.Username))
            connStr.Add("User Id", credentials.Username);
          if (!String.IsNullOrEmpty(credentials.Password))
            connStr.Add("Password", (showPassword ? credentials.Password : "*****"));
        }

        return connStr.ConnectionString;
      }
      catch (Exception exp)
      {
        log.Warn(String.Format("ConnectionString({0}, {1}, {2}, {3}, {4})", providerFactory, oledbProvider, server, database, credentials), exp);
        // The exception is rethrown after logging, so callers still see the failure.
        throw;
      }
    }

    /// <summary>
    /// Return a connection to the base database.
    /// </summary>
    /// <param name="connectionString">connection string for this database.</param>
    /// <returns></returns>
    public override WrConnectionParams ConnectionParams(String connectionString)
    {
      try
      {
        // An empty or null string gives default parameters instead of an error.
        if (String.IsNullOrEmpty(connectionString))
          return new WrConnectionParams();

          DbConnectionStringBuilder connStr = providerFactory.CreateConnectionStringBuilder();
        connStr.ConnectionString = connectionString;

        Trap.trap();
        // These keys are read before the loop as initial values. Any "data source", "server",
        // "database" or "initial catalog" key found in the loop replaces them.
        Object value;
        String dataSource = connStr.TryGetValue("DataSource", out value) ? value as String : null;
        String initCatalog = connStr.TryGetValue("FileName", out value) ? value as String : null;
        String user = null;
        String password = null;
        foreach (String key in connStr.Keys)
        {
          if (String.IsNullOrEmpty(key))
            continue;

          // Keys are matched case-insensitively and trimmed. When several aliases are present, the
          // one enumerated last wins.
          switch (key.ToLower().Trim())
          {
            case "data source":
            case "server":
              dataSource = connStr[key] as String;
              break;
            case "database":
            case "initial catalog":
              initCatalog = connStr[key] as String;
              break;
            case "username":
            case "user id":
            case "uid":
              user = connStr[key] as String;
              break;
            case "password":
            case "pwd":
              password = connStr[key] as String;
              break;
          }
        }

        Trap.trap();
        return new WrConnectionParams((String)connStr["Provider"], dataSource, initCatalog, user, password);
      }
      catch (Exception exp)
      {
        log.Warn("ConnectionParams(*****)", exp);
        throw;
      }
    }

    /// <summary>
    /// Get all our OLE DB providers.
    /// </summary>
    /// <returns></returns>
    public override OdbcDriverInfo[] GetOdbcProviders()
    {
      List<OdbcDriverInfo> lst = new List<OdbcDriverInfo>();

      // go through the registry
      using (RegistryManagerKey hk = RegistryManager.ClassesRoot.OpenSubKey("CLSID", false))
      {
        // If the CLSID key cannot be opened, the result is an empty array, never null.
        if (hk == null)
          return new OdbcDriverInfo[0];

        foreach (String subKeyName in hk.GetSubKeyNames())
        {
          using (RegistryManagerKey subKey = hk.OpenSubKey(subKeyName, false))
          {
            if (subKey == null)
              continue;

            // Only CLSIDs that have an "OLE DB Provider" subkey count as providers.
            using (RegistryManagerKey oleDbSubKey = subKey.OpenSubKey("OLE DB Provider", false))
            {
              if (oleDbSubKey == null)
                continue;

              // this is an OLE DB driver
              using (RegistryManagerKey progIDKey = subKey.OpenSubKey("VersionIndependentProgID", false))
              {
                // The first value under each key is used as the description and the program id. A
                // key with no values throws here.
                if (progIDKey != null)
                  lst.Add(new OdbcDriverInfo(oleDbSubKey.GetString(oleDbSubKey.GetValueNames()[0], null), progIDKey.GetString(progIDKey.GetValueNames()[0], null)));
              }

              continue;
            }
          }
        }
      }

      // The list is sorted using OdbcDriverInfo's own comparison before it is returned.
      lst.Sort();
      return lst.ToArray();
    }

    /// <summary>
    /// Create my WrCommand class.
    /// </summary>
    /// <returns></returns>
    public override WrCommand CreateCommand()
    {
      return new WrOleDbCommand(providerFactory, oledbProvider);
    }

    /// <summary>
    /// Create my WrServer class.
    /// </summary>
    /// <param name="server"></param>
    /// <returns></returns>
    public override IWrServer CreateServer(String server)
    {
      return new WrOleDbServer(providerFactory, oledbProvider, server);
    }
  }
}
