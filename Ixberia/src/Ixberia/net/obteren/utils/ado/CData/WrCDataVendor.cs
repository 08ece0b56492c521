/*
 * Describes a CData ADO.NET provider as a WrVendor. The constructor tidies the display name,
 * attaches WrCDataSyntax and sorts the provider class into a CONNECTION kind. That kind then
 * drives IsDatabase, FileFilter, whether connection strings get an OAuth refresh setting, and
 * whether an OAuth or a plain CData connection is built. Server enumeration, scripts and trusted
 * connections are reported as unsupported. Connection strings, commands and servers are built from
 * providerFactory, so IsInstalled must be true before those calls.
 */
using System;
using System.Data.Common;
using System.IO;
using log4net;
using net.obteren.utils.ado;

// For a summary of all CData functions, see:
// https://cdn.cdata.com/help/DXC/exl/pg_excelconnectorlib.htm, https://cdn.cdata.com/help/DXC/drprkv3/pg_getstarted.htm?tocpath=Power%20BI%20Connectors%20by%20CData%7C_____2#Exampleofconnectingtoanexternaldata

namespace Ixberia.net.obteren.utils.ado.CData {
  public class WrCDataVendor : WrVendor
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(WrCDataVendor));

    public const string ShortName = "CData";

    /// <summary>
    /// The constructor assigns every kind except UNKNOWN; an unrecognised connector falls back to
    /// API.
    /// </summary>
    public enum CONNECTION
    {
      UNKNOWN,
      DATABASE,
      FILE,
      OAUTH_EMBEDDED,
      OAUTH_STANDARD,
      API,
    }

    public WrCDataVendor(string name, string description, string providerClass) : base(name, description, providerClass) {
	  // The prefix is 27 characters long. For example, "CData ADO.NET Provider for SAP Hybris C4C
	  // 2019" becomes "SAP Hybris C4C (CData)"; names without the prefix get no suffix.
	  if (this.name.StartsWith("CData ADO.NET Provider for ")) {
	    // clean CData names which are of format CData ADO.NET Provider for SAP Hybris C4C 2019
	    this.name = this.name.Substring(27).Trim();
	    // remove 2019 since it's a version #
	    if (this.name.EndsWith("2019"))
	      this.name = this.name.Substring(0, this.name.Length - 4).Trim();
		this.name += " (CData)";
	  }
	  syntax = new WrCDataSyntax();
        // Picks out the connector token in lower case: "System.Data.CData.Salesforce" gives
        // "salesforce", and any text after a further dot is cut off. Without ".cdata." the token
        // is the text before the first dot, which lands in the default case.
        string c = providerClass.ToLower().Trim();
        int ifind = c.IndexOf(".cdata.");
        if (ifind != -1)
            c = c.Substring(ifind + 7);
        ifind = c.IndexOf('.');
        if (ifind != -1)
            c = c.Substring(0, ifind);
        switch (c)
        {
            case "hubspot":
            case "googleanalytics":
            case "quickbooksonline":
                // pop open web page  (OAuth Embedded)
                ConnectionType = CONNECTION.OAUTH_EMBEDDED;
                break;
            case "docusign":
            case "pcasales":
            case "freshbooks":
            case "github":
            case "trello":
            case "magneto":
            case "marketo":
            case "zohocrm":
            case "mailchimp":
            case "mfexpense":
            case "pinterest":
            case "oracleeloqua":
            case "financialedgenxt":
            case "ibmcloudsqlquery":
            case "googlespanner":
            case "pcaaccounting":
            case "sapfieldglass":
            case "yahooshopping":
                // prompt for API key (OAuth Standard)
                ConnectionType = CONNECTION.OAUTH_STANDARD;
                break;
            case "cosmosdb":
            case "netsuite":
            case "jira":
            case "sageintacct":
            case "salesforce":
                // prompt for User and Password (API)
                ConnectionType = CONNECTION.API;
                break;
            case "jdbcodbc":
            case "teradata":
            case "ssas":
            case "postgresql":
            case "access":
            case "oracle":
            case "sybase":
            case "btrieve":
            case "mariadb":
            case "saphana":
            case "greenplum":
            case "mysql":
            case "xbase":
            case "sapbusinessone":
            case "saphybrisc4c":
                // prompt for Server properties (Database)
                ConnectionType = CONNECTION.DATABASE;
                break;
            // Only csv, json and xml set a file dialog filter. The other FILE connectors leave
            // FileFilter null.
            case "csv":
                // select folder and csv file (File)
                ConnectionType = CONNECTION.FILE;
                this.FileFilter = "CSV Files (*.csv)|*.csv|All Files (*.*)|*.*";
                break;
            case "json":
                // select folder and Json file (File)
                ConnectionType = CONNECTION.FILE;
                this.FileFilter = "JSON Files (*.json)|*.json|All Files (*.*)|*.*";
                break;
            case "xml":
                // select folder and xml file (File)
                ConnectionType = CONNECTION.FILE;
                this.FileFilter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
                break;
            case "amazons3":
            case "ldap":
            case "rest":
            case "sftp":
            case "googledrive":
            case "wasabi":
            case "dropbox":
            case "odata":
            case "digitalocean":
            case "box":
            case "ftp":
            case "rss":
                // fill out blanks  (File)
                ConnectionType = CONNECTION.FILE;
                break;
            // Unknown connectors are treated as API, and a warning names the provider class.
            default:
                Ixberia.net.obteren.utils.Trap.trap();
                this.ConnectionType = CONNECTION.API;
                if (log.IsWarnEnabled)
                    log.Warn("Unknown CData connector class " + providerClass);
                break;
        }
    }

    /// <summary>
    /// Set once by the constructor and read by every method that branches on the connection kind.
    /// </summary>
    public CONNECTION ConnectionType { get; private set; }

    public override bool CanQueryMetadata => true;

    public override bool CanEnumerateServers => false;

    public override bool CanLaunchAdministrator => false;

    public override bool CanRunScripts => false;

    public override bool CanUseTrustedConnection => false;

    public override WrVendor.DATABASE_MODE DatabaseMode => WrVendor.DATABASE_MODE.OPTIONAL;

    /// <summary>
    /// Get-only, so it can be assigned only in the constructor.
    /// </summary>
    public override string FileFilter { get; }

    public override bool IsDatabase => ConnectionType == CONNECTION.DATABASE;

    public override string ParameterFormat => "@p{0}";

    public override string GUID => "af93fa83-55c3-4751-b74c-fbea66f155ff";

    public override bool IsInstalled => providerFactory != null;

    public override string JdbcProviderClass {
	  get {
        // With a provider class such as "System.Data.CData.Salesforce", this gives
        // "cdata.jdbc.salesforce.SalesforceDriver". The product keeps its case for the class name
        // and is lower-cased for the package. A class shorter than 18 characters makes Substring
        // throw.
        var product = this.providerClass.Substring(18);        // strip the 18-character namespace prefix off the front of provider class
        var pc = product.ToLower();
		return "cdata.jdbc." + pc + "." + product + "Driver";
	  }
	}

	/// <summary>
	/// Passing the string through the provider's builder re-serialises it. The OAuth kinds gain
	/// Initiate OAuth=REFRESH, and the result is prefixed with "jdbc:" plus the lower-cased
	/// product, e.g. "jdbc:salesforce:".
	/// </summary>
	public override string GetJdbcConnectionString(string connStr) {
      DbConnectionStringBuilder csBuilder = providerFactory.CreateConnectionStringBuilder();
      csBuilder.ConnectionString = connStr;
      // this setting was supposed to fix OAuthRefresh not being set in ADO.NET (which I cannot duplicate)
      if (ConnectionType == CONNECTION.OAUTH_EMBEDDED || ConnectionType == CONNECTION.OAUTH_STANDARD)
          csBuilder["Initiate OAuth"] = "REFRESH";
      return "jdbc:" + this.providerClass.Substring(18).ToLower() + ":" + csBuilder.ConnectionString;        // 18 characters for the namespace prefix
	}

	/// <summary>
	/// Same normalisation and OAuth setting as the JDBC form, but without the URL prefix.
	/// </summary>
	public override string GetAdoDotNetConnectionString(string connStr) {
      DbConnectionStringBuilder csBuilder = providerFactory.CreateConnectionStringBuilder();
      csBuilder.ConnectionString = connStr;
      if (ConnectionType == CONNECTION.OAUTH_EMBEDDED || ConnectionType == CONNECTION.OAUTH_STANDARD)
          csBuilder["Initiate OAuth"] = "REFRESH";
      return csBuilder.ConnectionString;
	}

    public override bool IsJdbcCredentialsInConnectionString => true;

    public override IWrServer[] GetServers() {
      Ixberia.net.obteren.utils.Trap.trap();
      return new WrCDataServer[0];
    }

    public override bool RunScript(string server, string database, StreamReader script, WrCredentials credentials) {
      Ixberia.net.obteren.utils.Trap.trap();
      return false;
    }

    public override bool RunScript(string connStr, StreamReader script) {
      Ixberia.net.obteren.utils.Trap.trap();
      return false;
    }

    /// <summary>
    /// Both OAuth kinds get an OAuth connection; every other kind gets a plain CData connection.
    /// </summary>
    public override WrConnection CreateConnection() {
	  switch (ConnectionType) {
		case CONNECTION.OAUTH_EMBEDDED:
		case CONNECTION.OAUTH_STANDARD:
		  return new WrCDataOAuthConnection(providerFactory);
	  }
	  return new WrCDataConnection(providerFactory);
	}

	/// <summary>
	/// Builds from a connection-string name, as WrConnection.Factory does for providers whose name
	/// contains ".cdata.". It uses the same OAuth branching as the parameterless overload.
	/// </summary>
	public WrConnection CreateConnection(string connStr) {
	  switch (ConnectionType) {
		case CONNECTION.OAUTH_EMBEDDED:
		case CONNECTION.OAUTH_STANDARD:
		  Ixberia.net.obteren.utils.Trap.trap();
		  return new WrCDataOAuthConnection(connStr);
	  }
	  Ixberia.net.obteren.utils.Trap.trap();
	  return new WrCDataConnection(connStr);
	}

	/// <summary>
	/// Uses the given factory instead of providerFactory. WrConnection.Factory calls this on a
	/// vendor created with an empty name.
	/// </summary>
	public WrConnection CreateConnection(DbProviderFactory provider) {
	  switch (ConnectionType) {
		case CONNECTION.OAUTH_EMBEDDED:
		case CONNECTION.OAUTH_STANDARD:
		  return new WrCDataOAuthConnection(provider);
	  }
	  return new WrCDataConnection(provider);
	}

	public override WrCommand CreateCommand() {
	  Ixberia.net.obteren.utils.Trap.trap();
	  return new WrCDataCommand(providerFactory);
	}

	public override IWrServer CreateServer(string serverName) {
      return new WrCDataServer(providerFactory, serverName);
    }
  }
}
