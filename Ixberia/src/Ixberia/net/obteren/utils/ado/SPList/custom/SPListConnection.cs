using log4net;
using System;
using System.Data;
using System.Collections;
using System.Net;
using System.Xml;

using ado = System.Data.Common; 

namespace Ixberia.net.obteren.utils.ado.SPList.custom
{
  /// <summary>
  /// Connection to a SharePoint list through the Lists web service.
  /// </summary>
  public class SPListConnection : System.Data.Common.DbConnection
  {
    /// <summary>
    /// One logger is shared by all connections. It records only failures that are not SOAP faults.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(typeof(SPListConnection));
    /// <summary>
    /// The keys of the connection string: the site, the list, the login.
    /// </summary>
    public const string URL = "URL", LIST = "LIST", USER = "USER", PASSWORD = "PASSWORD";

    /// <summary>
    /// State of the connection, could be Open, Closed and others.
    /// </summary>
    private ConnectionState state ;		
		
    /// <summary>
    /// The connection settings are written into this adapter when the connection opens, and the
    /// command reads them from here.
    /// </summary>
    public SPListWebServiceAdapter listServiceAdapter;
    private string connectionString;
		
    /// <summary>
    /// This method is default constructor.
    /// </summary>
    public SPListConnection() {
      // The default constructor leaves ConnectionString null. Open then fails inside
      // ParseConnectionString.
      listServiceAdapter = new SPListWebServiceAdapter();
    }
	
    /// <summary>
    /// This method is parameterized constructor to create 
    /// connection with URL and list ID.
    /// </summary>
    /// <param name="connectionString">
    /// Format of the connection String is,
    /// "URL=http://localhost/sites/listdemoweb ;LIST={245248EF-F6FD-48F9-ADB8-30C4EF1F7EF9}"
    /// </param>
    public SPListConnection(string connectionString)
    {
      // Only the string is stored here. It is not parsed until Open is called.
      this.ConnectionString = connectionString;
      listServiceAdapter = new SPListWebServiceAdapter();
    }

    /// <summary>
    /// This method returns connectionString value.
    /// </summary>
    /// <value>
    /// Valid connection string.
    /// </value>
    public override string ConnectionString {
      get {  return connectionString; }
      set { connectionString = value; }
    }
	
    /// <summary>
    /// Gets the time to wait while trying to establish a connection before terminating the attempt and generating an error.
    /// </summary>
    public int ConnectionTimeout {
      get { throw new NotSupportedException(); }
    }
		
    /// <summary>
    /// Gets the name of the current database after a connection is opened-or-the database name specified in the connection string before the connection is opened.
    /// </summary>
    public override string Database {
      get { throw new NotSupportedException(); }
    }
	
    /// <summary>
    /// Get state of the connection, could be Open, Closed and others.
    /// </summary>
    public override ConnectionState State {
      get { return state; }
    } 
		
    #region Other DataConnection Methods
    public IDbTransaction BeginTransaction(IsolationLevel il) {
      throw new NotSupportedException();
    }
		
    public IDbTransaction BeginTransaction() {
      throw new NotSupportedException();
    }

    /// <summary>
    /// This method not applicable.
    /// </summary>
    /// <param name="databaseName">database name.</param>
    public override void ChangeDatabase(string databaseName) {
      throw new NotSupportedException();
    }

    /// <summary>
    /// This method is to close the connection.
    /// </summary>
    public override void Close() {
      // Close only changes the state. Because Open keeps no web service objects, there is nothing
      // to release.
      state = ConnectionState.Closed;
    }

    /// <summary>
    /// This method is to create command object which returns IDbCommand interface object.
    /// </summary>
    /// <returns> IDbCommand type object.</returns>
    public IDbCommand CreateCommand()
    {
      SPListCommand myCommand = new SPListCommand();
      myCommand.Connection=this;
      return myCommand;
    }

    /// <summary>
    /// This method is to open the connection based on the connection string.
    /// </summary>
    public override void Open() {

      // Parsing happens on every Open. This refreshes the adapter's URL, list, view and
      // credentials from the current string.
      this.parseConnectionString();

      try
      {
        //Create and set up a request object...
        Ixberia.WSSLists.Lists listReq = new Ixberia.WSSLists.Lists();
        // PreAuthenticate sends the credentials with the first request, so no extra challenge
        // round trip is needed.
        listReq.PreAuthenticate = true;
        listReq.Url = this.listServiceAdapter.serviceUrl;
        listReq.Credentials = this.listServiceAdapter.credentials;

        //Get the list collection...
        System.Xml.XmlNode xnl = listReq.GetListCollection();
      }
      catch (System.Web.Services.Protocols.SoapException ex)
      {
        // SOAP faults are rethrown with their detail XML as the message, because the fault's own
        // message is generic. Detail may be null, which would raise a NullReferenceException here.
        string message = ex.Detail.OuterXml;
        throw new Exception(message,ex);
      }
      catch (Exception ex)
      {
        if(log.IsWarnEnabled)
          log.Warn("Error occured opening SharePoint list connection." , ex);
        throw;
      }

      // The state becomes Open only after the service call succeeds. On any failure it keeps its
      // earlier value.
      state = ConnectionState.Open;
    }
    #region IDisposable Members

    public void Dispose() {}
    #endregion
    #endregion
		
    /// <summary>
    /// This method parse the connection string and get the 
    /// URL, Guid for webservice and server authentication credentials values 
    /// if specified.
    /// </summary>
    private void parseConnectionString() {
			
      Hashtable parts=ParseConnectionString(this.ConnectionString);

      // URL is required. If it is missing, the cast gives null and the service URL becomes just
      // "/_vti_bin/Lists.asmx".
      listServiceAdapter.serviceUrl = ((string) parts["URL"] ?? string.Empty).Trim()+"/_vti_bin/Lists.asmx"; 
      // The key lookup is case sensitive, so "list=" is not found. LIST is also stored without
      // trimming, so a space before ';' stays in the Guid.
      listServiceAdapter.sListGuid = (string) parts["LIST"]; 

      if (parts.ContainsKey("WEB"))
        listServiceAdapter.sWebID = (string) parts["WEB"]; 

      // When no VIEW is given, the view is an empty string rather than null, so the adapter always
      // has a value to send.
      if (parts.ContainsKey("VIEW"))
        listServiceAdapter.sViewGuid = (string) parts["VIEW"]; 
      else 
        listServiceAdapter.sViewGuid=string.Empty;
				
      //Check for authentication attributes
      string user=null;
      string password=null;
      string domain=null;
      if (parts.ContainsKey("USER")) {
        user = (string) parts["USER"]; 
        // If USER is given without PASSWORD, the password is null in the credential.
        password = (string) parts["PASSWORD"]; 
        if (parts.ContainsKey("DOMAIN"))
          domain = (string) parts["DOMAIN"]; 
      }
      if (user!=null) {
        if (domain!=null) {
          listServiceAdapter.credentials=new NetworkCredential(user,password,domain);
        } else {
          listServiceAdapter.credentials=new NetworkCredential(user,password);
        }
      } else {
        // With no USER key, the process's own Windows identity is used.
        listServiceAdapter.credentials=CredentialCache.DefaultNetworkCredentials;
      }
    }

    internal static Hashtable ParseConnectionString(string connStr) {
      // Values cannot contain ';' or '='. Splitting on '=' keeps only the first two parts, so
      // "PASSWORD=a=b" becomes "a".
      string[] parts=connStr.Split( new Char[] {';'});
      Hashtable rtn=new Hashtable(parts.Length);
      for (int i=0; i<parts.Length; ++i) {
        // Empty segments, such as one after a trailing ';', are skipped.
        if (!parts[i].Trim().Equals(string.Empty)) {
          string[] part=parts[i].Split( new Char[] {'='});
          // Keys are not trimmed and must be unique. A repeated key makes Hashtable.Add throw. A
          // segment with no '=' throws IndexOutOfRangeException.
          rtn.Add(part[0], part[1]);
        }
      }
      return rtn;
    }
		
    #region Override Methods
    /// <summary>
    /// This method not applicable.
    /// </summary>
    /// <param name="isolationLevel">Isolation Level.</param>
    protected override System.Data.Common.DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Creates and returns a Command object associated with the connection.
    /// </summary>
    protected override System.Data.Common.DbCommand CreateDbCommand() {
      // The command returned is already bound to this connection.
      return (System.Data.Common.DbCommand) CreateCommand();
    }

    /// <summary>
    /// Gets the name of the data source to connect to.
    /// </summary>
    public override string DataSource {
      get { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Gets a string containing the version of the server to connect to.
    /// </summary>
    public override string ServerVersion {
      get {throw new NotSupportedException(); }
    }
    #endregion
  }
}
