// Replacement for the Java runtime (JDK): java.net.HttpURLConnection, an HTTP request handed on to System.Net.HttpWebRequest.

using System.Net;

namespace java.net
{
	public abstract class HttpURLConnection : URLConnection
	{
		private static readonly string[] Methods = { "GET", "POST", "HEAD", "OPTIONS", "PUT", "DELETE", "TRACE" };

		protected string method = "GET";

		protected int responseCode = -1;

		protected HttpURLConnection(URL url)
			: base(url)
		{
		}

		public virtual void setRequestMethod(string method)
		{
			// Java throws ProtocolException, an IOException subclass, in both of these cases. This
			// stub throws plain IOException, so a catch for ProtocolException does not see them.
			if (connected)
			{
				throw new java.io.IOException("Can't reset method: already connected");
			}
			if (global::System.Array.IndexOf(Methods, method) < 0)
			{
				throw new java.io.IOException("Invalid HTTP method: " + method);
			}
			this.method = method;
		}

		// The status code of the response (sending the request first), or -1 when the answer is not HTTP.
		public virtual int getResponseCode()
		{
			connect();
			return responseCode;
		}

		internal sealed class WebRequestConnection : HttpURLConnection
		{
			private HttpWebResponse response;

			private java.io.IOException failure;

			internal WebRequestConnection(URL url)
				: base(url)
			{
			}

			public override void connect()
			{
				if (connected)
				{
					return;
				}
				HttpWebRequest request;
				try
				{
					request = (HttpWebRequest)WebRequest.Create(url.toExternalForm());
				}
				catch (global::System.Exception e) when (e is global::System.UriFormatException || e is global::System.NotSupportedException)
				{
					throw new MalformedURLException(e.Message);
				}
				request.Method = method;
				request.AllowAutoRedirect = true;
				// HttpWebRequest has no separate connect timeout, so the wait up to the response
				// gets connectTimeout plus readTimeout. When connectTimeout is 0 there is no limit
				// at all, even if a read timeout is set, unlike Java, where the two limits are
				// separate.
				request.Timeout = connectTimeout == 0 ? global::System.Threading.Timeout.Infinite : connectTimeout + readTimeout;
				request.ReadWriteTimeout = readTimeout == 0 ? global::System.Threading.Timeout.Infinite : readTimeout;
				try
				{
					response = (HttpWebResponse)request.GetResponse();
				}
				catch (WebException e) when (e.Response is HttpWebResponse errorResponse)
				{
					response = errorResponse;
					failure = (int)errorResponse.StatusCode == 404 || (int)errorResponse.StatusCode == 410
						? new java.io.FileNotFoundException(url.toExternalForm())
						: new java.io.IOException("Server returned HTTP response code: " + (int)errorResponse.StatusCode + " for URL: " + url.toExternalForm());
				}
				catch (WebException e)
				{
					throw new java.io.IOException(e.Message, e);
				}
				catch (global::System.Exception e) when (e is global::System.IO.IOException || e is global::System.Net.ProtocolViolationException)
				{
					throw new java.io.IOException(e.Message, e);
				}
				responseCode = (int)response.StatusCode;
				connected = true;
			}

			public override java.io.InputStream getInputStream()
			{
				connect();
				if (failure != null)
				{
					throw failure;
				}
				return new java.io.Streams.StreamInputStream(response.GetResponseStream(), response);
			}
		}
	}
}
