/*
 * Finds a OneDrive item's ID by listing the children of the item's parent folder through the Graph
 * API, then passing the response body and the item's last path segment to parseResponseForFileID.
 * Each request sends the shared ONEDRIVE_TOKEN as a bearer token. A 401 gets one retry after a
 * token refresh. Other failures and other statuses log an error or return null.
 */
using System;
using java.io;
using java.net;
using org.apache.http.client;
using org.apache.http.client.methods;
using org.apache.http.impl.client;
using org.apache.http.util;
using StringBuilder = java.lang.StringBuilder;

namespace net.obteren.util.AccessProviders.protocols
{
	public partial class OneDriveAccessProvider
	{
		private String getFileID(String @name, String driveID, bool tokenRefreshed = false)
		{
			try
			{
				// A name without '/' lists the drive root's children. Otherwise everything before
				// the last '/' becomes a root-relative path: "docs/a/report.txt" gives
				// "root:/docs/a:" followed by the children endpoint.
				URI uRI = (!@name.Contains("/") ? new URI(new StringBuilder().append(OneDriveAccessProvider.GRAPH_BASE_URI).append(OneDriveAccessProvider.DRIVE_RESOURCE).append(driveID).append(OneDriveAccessProvider.ITEMS_RESOURCE).append(OneDriveAccessProvider.ROOT_RESOURCE).append(OneDriveAccessProvider.CHILDREN_ENDPOINT).toString()) : new URI(new StringBuilder().append(OneDriveAccessProvider.GRAPH_BASE_URI).append(OneDriveAccessProvider.DRIVE_RESOURCE).append(driveID).append(OneDriveAccessProvider.ITEMS_RESOURCE).append("root:/").append(@name.Substring(0, @name.LastIndexOf('/'))).append(":").append(OneDriveAccessProvider.CHILDREN_ENDPOINT).toString()));
				HttpGet httpGet = new HttpGet(uRI);
				httpGet.setHeader("Authorization", new StringBuilder().append("Bearer ").append(OneDriveAccessProvider.ONEDRIVE_TOKEN).toString());
				try
				{
					CloseableHttpClient closeableHttpClient = HttpClients.createDefault();
					try
					{
						CloseableHttpResponse closeableHttpResponse = closeableHttpClient.execute(httpGet);
						try
						{
							if (closeableHttpResponse.getStatusLine().getStatusCode() == 401 && !tokenRefreshed)
							{
								// Refreshes the shared token and then repeats the whole lookup
								// once with the same arguments, so the new token goes into the new
								// request's header; a 401 to that ends in the null return.
								getOneDriveToken(OneDriveAccessProvider.CLIENT_ID, OneDriveAccessProvider.TENANT_ID, OneDriveAccessProvider.CLIENT_SECRET);
								String result = getFileID(@name, driveID, true);
								return result;
							}
							// Any other status, such as 404 or a 401 on the retry, falls through
							// the finally blocks to the null return.
							if (closeableHttpResponse.getStatusLine().getStatusCode() == 200)
							{
								// Keeps only the last segment, so "docs/a/report.txt" becomes
								// "report.txt". A name without '/' stays whole, because
								// LastIndexOf returns -1 and the substring starts at 0.
								@name = @name.Substring(@name.LastIndexOf('/') + 1);
								return parseResponseForFileID(@name, EntityUtils.toString(closeableHttpResponse.getEntity()));
							}
						}
						finally
						{
							// The nested finally blocks close the response and then the client,
							// including on the early returns above.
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
				catch (ClientProtocolException e)
				{
					// If the exception comes from parsing, the logged name is already reduced to
					// its last segment.
					log.error(new StringBuilder().append("An error occured trying to retrieve the file: ").append(@name).toString(), e);
				}
				catch (IOException e)
				{
					log.error(new StringBuilder().append("An error occured trying to retrieve the file: ").append(@name).toString(), e);
				}
				catch (java.lang.Exception e)
				{
					log.error(new StringBuilder().append("An error occured trying to retrieve the file: ").append(@name).toString(), e);
				}
			}
			catch (URISyntaxException ex)
			{
				log.error(new StringBuilder().append("An error occured trying to retrieve the file: ").append(@name).toString(), ex);
			}
			return null;
		}
	}
}
