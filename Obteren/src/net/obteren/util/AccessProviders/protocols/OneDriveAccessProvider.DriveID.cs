/*
 * Fetches the drive identifier from the Graph drive resource with a GET that carries
 * ONEDRIVE_TOKEN as a bearer token, then parses the body with parseResponseForID and strips its
 * outer characters. It shares the token field with getOneDriveToken: on a 401 it calls that method
 * and then calls itself again, and the retry only sends a different token if that call updated
 * ONEDRIVE_TOKEN.
 */
namespace net.obteren.util.AccessProviders.protocols
{
    public partial class OneDriveAccessProvider
    {
        /// <summary>
        /// Returns the drive identifier, or null when the request fails, the status is not 200 (a 401
        /// is asked once more with a new token), or no identifier is found; errors are logged, never
        /// thrown.
        /// </summary>
        private string getDriveID(bool tokenRefreshed = false)
        {
            try
            {
                // The URI is built by plain concatenation, so a malformed base or resource
                // surfaces as URISyntaxException in the outer catch.
                org.apache.http.client.methods.HttpGet httpGet = new org.apache.http.client.methods.HttpGet(new java.net.URI(new java.lang.StringBuilder().append(GRAPH_BASE_URI).append(DRIVE_RESOURCE).toString()));
                // The field is read on each call, so the recursive retry picks up whatever
                // getOneDriveToken stored.
                httpGet.setHeader("Authorization", new java.lang.StringBuilder().append("Bearer ").append(ONEDRIVE_TOKEN).toString());
                try
                {
                    // Each call opens its own client. During a retry the outer client and response
                    // stay open until the inner call returns and the finally blocks run.
                    org.apache.http.impl.client.CloseableHttpClient closeableHttpClient = org.apache.http.impl.client.HttpClients.createDefault();
                    try
                    {
                        org.apache.http.client.methods.CloseableHttpResponse closeableHttpResponse = closeableHttpClient.execute(httpGet);
                        try
                        {
                            int statusCode = closeableHttpResponse.getStatusLine().getStatusCode();
                            if (statusCode == 401 && !tokenRefreshed)
                            {
                                getOneDriveToken(CLIENT_ID, TENANT_ID, CLIENT_SECRET);
                                // Retries once with the new token; a 401 to that falls through to
                                // the null return.
                                return getDriveID(true);
                            }
                            // Any other status than 200 falls through the finally blocks to the null
                            // return.
                            if (statusCode == 200)
                            {
                                string driveId = parseResponseForID(org.apache.http.util.EntityUtils.toString(closeableHttpResponse.getEntity()));
                                if (driveId == null)
                                {
                                    // This throw is caught by the general catch below, logged, and
                                    // turned into the null return.
                                    throw new java.lang.Exception("Could not find drive.");
                                }
                                // Removes the first and last character, e.g. "\"abc\"" (length 5)
                                // becomes Substring(1, 3) = "abc".
                                driveId = driveId.Substring(1, driveId.Length - 2);
                                return driveId;
                            }
                        }
                        finally
                        {
                            if (closeableHttpResponse != null)
                            {
                                closeableHttpResponse.close();
                            }
                        }
                    }
                    finally
                    {
                        if (closeableHttpClient != null)
                        {
                            closeableHttpClient.close();
                        }
                    }
                }
                catch (org.apache.http.client.ClientProtocolException baseException)
                {
                    // ClientProtocolException extends IOException in Apache HttpClient, so it must
                    // be caught before the IOException clause.
                    log.error("An error occured trying to retrieve the drive", baseException);
                }
                catch (java.io.IOException baseException)
                {
                    log.error("An error occured trying to retrieve the drive", baseException);
                }
                catch (java.lang.Exception baseException)
                {
                    log.error("An error occured trying to retrieve the drive", baseException);
                }
            }
            catch (java.net.URISyntaxException baseException)
            {
                log.error("An error occured trying to retrieve the drive", baseException);
            }
            // Reached after any logged error or any status other than 200.
            return null;
        }
    }
}
