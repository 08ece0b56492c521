/*
 * Downloads a file over HTTP with a bearer token, reads its whole body into memory, and returns it
 * wrapped with the response and filename in an HttpResponse, or logs the error and returns null if
 * the request fails.
 */
using java.io;
using java.net;
using org.apache.commons.io;
using org.apache.http.client;
using org.apache.http.client.methods;
using org.apache.http.impl.client;

namespace net.obteren.util.AccessProviders.protocols
{
	public partial class OneDriveAccessProvider
	{
		private HttpAccessProvider.HttpResponse getTemplateStream(string filePath, string urlFilename)
		{
			try
			{
				HttpGet request = new HttpGet(new URI(filePath));
				request.setHeader("Authorization", "Bearer " + ONEDRIVE_TOKEN);
				CloseableHttpClient client = HttpClients.createDefault();
				try
				{
					CloseableHttpResponse response = client.execute(request);
					try
					{
						// The finally blocks close the response and client before the caller reads
						// anything, so the body is copied into a byte array first.
						byte[] content = IOUtils.toByteArray(response.getEntity().getContent());
						return new HttpAccessProvider.HttpResponse(this, response, new ByteArrayInputStream(content), urlFilename);
					}
					finally
					{
						if (response != null)
							response.close();
					}
				}
				finally
				{
					if (client != null)
						client.close();
				}
			}
			catch (ClientProtocolException ex)
			{
				log.error(ex);
			}
			catch (IOException ex)
			{
				log.error(ex);
			}
			catch (URISyntaxException ex)
			{
				log.error(ex);
			}
			// Reached only after one of the three caught exceptions, so callers must handle null.
			return null;
		}
	}
}
