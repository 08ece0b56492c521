/*
 * Fetches a file from OneDrive through Microsoft Graph. establishConnection hands out a
 * OneDriveConnection. Its request first makes sure a token is held, calling getOneDriveToken with
 * credentials read through ReportProperties. It then builds a Graph content URL with
 * getOneDriveFileLink and passes that URL, together with the original one, to getTemplateStream.
 * The token and credentials sit in static fields, so every provider and connection in the process
 * shares one token.
 */
using com.google.gson;
using java.io;
using java.lang;
using java.net;
using java.util;
using org.apache.http.client.entity;
using org.apache.http.client.methods;
using org.apache.http.impl.client;
using org.apache.http.message;
using org.apache.http.util;

namespace net.obteren.util.AccessProviders.protocols
{
  public partial class OneDriveAccessProvider : HttpAccessProvider
  {
    // Microsoft Graph, whose drive, item and content paths the requests join; the token comes from
    // the Microsoft identity platform of the tenant (TOKEN_URL, the tenant ID, then the token path).
    private const string GRAPH_BASE_URI = "https://graph.microsoft.com/v1.0/";
    private const string TOKEN_URL = "https://login.microsoftonline.com/";
    private const string DRIVE_RESOURCE = "drives/";
    private const string ITEMS_RESOURCE = "/items/";
    private const string ROOT_RESOURCE = "root";
    private const string CHILDREN_ENDPOINT = "/children";
    private const string CONTENT_ENDPOINT = "/content";

    // The app's credentials, as readImport reads them from the properties (onedrive_clientID,
    // onedrive_tenantID, onedrive_clientSecret; none by default), and the token they last gave.
    private static string CLIENT_ID;
    private static string TENANT_ID;
    private static string CLIENT_SECRET;
    private static string ONEDRIVE_TOKEN;

    public override string getName()
    {
      return BaseAccessProvider.ACCESS_PROVIDER_ONEDRIVE;
    }

    public override string getDescription()
    {
      return "Reads files from OneDrive through Microsoft Graph, with the app credentials of the properties file.";
    }

    /// <summary>
    /// Parsing follows the shared HTTP connection-string format; only the provider name passed to
    /// the helper marks it as OneDrive.
    /// </summary>
    public override Map getConnectionStringProperties(string str)
    {
      return HttpAccessProvider.getHttpConnStrProps(str, BaseAccessProvider.ACCESS_PROVIDER_ONEDRIVE);
    }

    public override string createConnectionString(Map m)
    {
      return HttpAccessProvider.createHttpConnStr(m, BaseAccessProvider.ACCESS_PROVIDER_ONEDRIVE);
    }

    /// <summary>
    /// Both arguments are ignored; each call returns a fresh connection bound to this provider, and
    /// the URL arrives again in request.
    /// </summary>
    public override BaseAccessProvider.Connection establishConnection(string urlStr, string cs)
    {
      return new OneDriveConnection(this);
    }

    // The id of the first drive of a drive listing, as its JSON text (in quotes); null without one.
    private string parseResponseForID(string response)
    {
      JsonObject jsonObject = new JsonParser().parse(response).getAsJsonObject();
      JsonElement drives = jsonObject.get("value");
      // An absent value member and an empty array both give null; a value member that is not an
      // array throws from getAsJsonArray.
      if (drives == null || drives.getAsJsonArray().size() == 0)
        return null;
      JsonElement id = drives.getAsJsonArray().get(0).getAsJsonObject().get("id");
      return id == null ? null : id.toString();
    }

    // The id of the item of a folder listing whose name is the given one; null when none has it.
    private string parseResponseForFileID(string name, string response)
    {
      JsonElement items = new JsonParser().parse(response).getAsJsonObject().get("value");
      if (items == null)
        return null;
      JsonArray array = items.getAsJsonArray();
      for (int index = 0; index < array.size(); ++index)
      {
        JsonObject item = array.get(index).getAsJsonObject();
        JsonElement itemName = item.get("name");
        // Names are compared exactly, case included, and the first match wins, so a later item
        // with the same name is never returned.
        if (itemName != null && name.Equals(itemName.getAsString()))
          return item.get("id").getAsString();
      }
      return null;
    }

    // A connection reads the file its Url names (a path under the drive root) with the token.
    private sealed class OneDriveConnection : BaseAccessProvider.Connection
    {
      private readonly OneDriveAccessProvider outer;

      internal OneDriveConnection(OneDriveAccessProvider outer)
      {
        this.outer = outer;
      }

      public override BaseAccessProvider.Response request(string urlStr, string cs)
      {
        // Because the token is static, the properties are read and a token requested only while
        // the field is null or empty.
        if (OneDriveAccessProvider.ONEDRIVE_TOKEN == null || OneDriveAccessProvider.ONEDRIVE_TOKEN.Length == 0)
        {
          net.obteren.xmlreport.ReportProperties reportProperties = new net.obteren.xmlreport.ReportProperties();
          // getOneDriveToken throws before any network call if any of these three values is null.
          outer.getOneDriveToken(reportProperties.getString("onedrive_clientID"), reportProperties.getString("onedrive_tenantID"), reportProperties.getString("onedrive_clientSecret"));
        }
        // getOneDriveFileLink gives null when getDriveandFileID gives null, and that null is
        // passed on to getTemplateStream unchanged.
        return outer.getTemplateStream(outer.getOneDriveFileLink(urlStr), urlStr);
      }

      public override string getRoot()
      {
        return "";
      }
    }

    /// <summary>
    /// The only public constructor takes just a cause, so the message travels inside the wrapped
    /// Throwable.
    /// </summary>
    [System.Serializable]
    public class UnauthorizedOneDriveClientException : Exception
    {
      public UnauthorizedOneDriveClientException(System.Exception cause) : base(cause)
      {
      }

      protected UnauthorizedOneDriveClientException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
      {
      }
    }

    private void getOneDriveToken(string clientId, string tenantId, string clientSecret)
    {
      // The check runs before the static fields are overwritten, so a rejected call leaves any
      // earlier credentials in place.
      if (clientId == null || tenantId == null || clientSecret == null)
      {
        string str = "Please make sure you have included the clientID, tenantID nd the clientSecret in your properties file.";
        throw new Exception(str);
      }
      OneDriveAccessProvider.CLIENT_ID = clientId;
      OneDriveAccessProvider.TENANT_ID = tenantId;
      OneDriveAccessProvider.CLIENT_SECRET = clientSecret;
      URI uri = new URI(new StringBuilder().append(OneDriveAccessProvider.TOKEN_URL).append(tenantId).append("/oauth2/v2.0/token").toString());
      ArrayList arrayList = new ArrayList();
      arrayList.add(new BasicNameValuePair("client_id", clientId));
      arrayList.add(new BasicNameValuePair("client_secret", clientSecret));
      // The client-credentials grant needs the .default scope, which asks for the application
      // permissions already granted to the app on Graph.
      arrayList.add(new BasicNameValuePair("scope", "https://graph.microsoft.com/.default"));
      arrayList.add(new BasicNameValuePair("grant_type", "client_credentials"));
      HttpPost httpPost = new HttpPost(uri);
      httpPost.setHeader("Content-Type", "application/x-www-form-urlencoded");
      httpPost.setEntity(new UrlEncodedFormEntity(arrayList));
      CloseableHttpClient closeableHttpClient = HttpClients.createDefault();
      try
      {
        CloseableHttpResponse closeableHttpResponse = closeableHttpClient.execute(httpPost);
        try
        {
          // Only status 400 becomes the credentials exception; any other status, error or not,
          // goes on to be parsed as a token response.
          if (closeableHttpResponse.getStatusLine().getStatusCode() == 400)
            throw new OneDriveAccessProvider.UnauthorizedOneDriveClientException(new Throwable("Either your OneDrive clientID, tenantID, or clientSecret are incorrect. Pleasedouble check your values."));
          // The body is read in full here, before the finally block below closes the response.
          OneDriveAccessProvider.ONEDRIVE_TOKEN = this.getTokenFromResponse(EntityUtils.toString(closeableHttpResponse.getEntity()));
        }
        finally
        {
          // The response is closed first and the client after it, even when the status check
          // throws.
          if (closeableHttpResponse != null)
            closeableHttpResponse.close();
        }
      }
      finally
      {
        if (closeableHttpClient != null)
          closeableHttpClient.close();
      }
    }

    private string getTokenFromResponse(string response)
    {
      JsonObject jsonObject = new JsonParser().parse(response).getAsJsonObject();
      // toString keeps the JSON quotes, so the 5-character text "abc" becomes abc through
      // Substring(1, 3); a response without access_token fails here on a null element.
      string s = jsonObject.get("access_token").toString();
      return s.Substring(1, s.Length - 2);
    }

    private string getOneDriveFileLink(string driveFileUrl)
    {
      Pair driveandFileId = this.getDriveandFileID(driveFileUrl);
      if (driveandFileId == null)
        return null;
      return new StringBuilder().append(OneDriveAccessProvider.GRAPH_BASE_URI).append(OneDriveAccessProvider.DRIVE_RESOURCE).append((string) driveandFileId.getKey()).append(OneDriveAccessProvider.ITEMS_RESOURCE).append((string) driveandFileId.getValue()).append(OneDriveAccessProvider.CONTENT_ENDPOINT).toString();
    }
  }
}
