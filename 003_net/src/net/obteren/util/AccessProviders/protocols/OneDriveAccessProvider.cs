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
    private void getOneDriveToken(string clientId, string tenantId, string clientSecret)
    {
      if (clientId == null || tenantId == null || clientSecret == null)
      {
        string str = "Please make sure you have included the clientID, tenantID nd the clientSecret in your properties file.";
        throw new Exception(str);
      }
      // The credentials are stored in static fields before the request is sent, so they stay set
      // even when the token request later fails.
      OneDriveAccessProvider.CLIENT_ID = clientId;
      OneDriveAccessProvider.TENANT_ID = tenantId;
      OneDriveAccessProvider.CLIENT_SECRET = clientSecret;
      // The token address is TOKEN_URL followed directly by the tenant ID, so TOKEN_URL must end
      // with a slash.
      URI uri = new URI(new StringBuilder().append(OneDriveAccessProvider.TOKEN_URL).append(tenantId).append("/oauth2/v2.0/token").toString());
      ArrayList arrayList = new ArrayList();
      arrayList.add((object) new BasicNameValuePair("client_id", clientId));
      arrayList.add((object) new BasicNameValuePair("client_secret", clientSecret));
      // The .default scope with the client_credentials grant asks for an app-only token carrying
      // the permissions already granted to the app.
      arrayList.add((object) new BasicNameValuePair("scope", "https://graph.microsoft.com/.default"));
      arrayList.add((object) new BasicNameValuePair("grant_type", "client_credentials"));
      HttpPost httpPost = new HttpPost(uri);
      httpPost.setHeader("Content-Type", "application/x-www-form-urlencoded");
      httpPost.setEntity(new UrlEncodedFormEntity(arrayList));
      CloseableHttpClient closeableHttpClient = HttpClients.createDefault();
      try
      {
        CloseableHttpResponse closeableHttpResponse = closeableHttpClient.execute(httpPost);
        try
        {
          // Only a 400 status is reported as bad credentials; any other status goes on to parse
          // the body, and a body without access_token fails in getTokenFromResponse.
          if (closeableHttpResponse.getStatusLine().getStatusCode() == 400)
            throw new OneDriveAccessProvider.UnauthorizedOneDriveClientException(new Throwable("Either your OneDrive clientID, tenantID, or clientSecret are incorrect. Pleasedouble check your values."));
          OneDriveAccessProvider.ONEDRIVE_TOKEN = this.getTokenFromResponse(EntityUtils.toString(closeableHttpResponse.getEntity()));
        }
        finally
        {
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
      string s = jsonObject.get("access_token").toString();
      // toString on a JSON string primitive returns it with its surrounding quotes, so the first
      // and last characters are cut off to get the bare token.
      string token = s.Substring(1, s.Length - 2);
      return token;
    }

    private string getOneDriveFileLink(string driveFileUrl)
    {
      Pair driveandFileId = this.getDriveandFileID(driveFileUrl);
      // A null pair means the address could not be split into drive and file IDs, and callers
      // receive null instead of a link.
      if (driveandFileId == null)
        return (string) null;
      return new StringBuilder().append(OneDriveAccessProvider.GRAPH_BASE_URI).append(OneDriveAccessProvider.DRIVE_RESOURCE).append((string) driveandFileId.getKey()).append(OneDriveAccessProvider.ITEMS_RESOURCE).append((string) driveandFileId.getValue()).append(OneDriveAccessProvider.CONTENT_ENDPOINT).toString();
    }
  }
}
