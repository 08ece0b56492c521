// Replacement for Apache HttpClient 4: org.apache.http.impl.client.CloseableHttpClient, the members the engine calls;
// each request is sent by System.Net's HttpWebRequest (redirects followed, every status returned as a response).

namespace org.apache.http.impl.client
{
	public class CloseableHttpClient : java.lang.Object, java.io.Closeable
	{
		private bool closed;

		internal CloseableHttpClient()
		{
		}

		public virtual org.apache.http.client.methods.CloseableHttpResponse execute(org.apache.http.client.methods.HttpUriRequest request)
		{
			return execute(null, request, null);
		}

		// A relative request URI is resolved against the target host.
		public virtual org.apache.http.client.methods.CloseableHttpResponse execute(org.apache.http.HttpHost target, org.apache.http.HttpRequest request, org.apache.http.protocol.HttpContext context)
		{
			// The context argument is never read here, unlike Apache's execute, which keeps
			// execution state such as the route and target host in it.
			if (closed)
			{
				throw new java.lang.IllegalStateException("Connection pool shut down");
			}
			// Apache accepts any HttpRequest, but here a request not derived from HttpRequestBase
			// fails this cast with InvalidCastException.
			org.apache.http.client.methods.HttpRequestBase requestBase = (org.apache.http.client.methods.HttpRequestBase)request;
			global::System.Uri uri;
			try
			{
				// A URI with a scheme is absolute (Mono would take "/path" for a file URI).
				string text = requestBase.getURI().toString();
				bool absolute = global::System.Text.RegularExpressions.Regex.IsMatch(text, "^[A-Za-z][A-Za-z0-9+.-]*:");
				uri = new global::System.Uri(text, absolute ? global::System.UriKind.Absolute : global::System.UriKind.Relative);
				if (!absolute)
				{
					if (target == null)
					{
						throw new org.apache.http.client.ClientProtocolException("URI does not specify a valid host name: " + requestBase.getURI().toString());
					}
					uri = new global::System.Uri(new global::System.Uri(target.toURI()), uri);
				}
			}
			catch (global::System.UriFormatException e)
			{
				throw new org.apache.http.client.ClientProtocolException(e.Message, e);
			}
			global::System.Net.HttpWebRequest web;
			try
			{
				web = (global::System.Net.HttpWebRequest)global::System.Net.WebRequest.Create(uri);
			}
			catch (global::System.Exception e) when (e is global::System.NotSupportedException || e is global::System.InvalidCastException)
			{
				throw new org.apache.http.client.ClientProtocolException("URI scheme not supported: " + uri, e);
			}
			web.Method = requestBase.getMethod();
			foreach (org.apache.http.Header header in requestBase.getHeaderList())
			{
				setHeader(web, header.getName(), header.getValue());
			}
			try
			{
				org.apache.http.HttpEntity entity = requestBase.getRequestEntity();
				if (entity != null)
				{
					byte[] body = org.apache.http.util.EntityUtils.toByteArray(entity);
					if (web.ContentType == null && entity.getContentType() != null)
					{
						web.ContentType = entity.getContentType().getValue();
					}
					web.ContentLength = body.Length;
					using (global::System.IO.Stream output = web.GetRequestStream())
					{
						output.Write(body, 0, body.Length);
					}
				}
				return new WebResponse((global::System.Net.HttpWebResponse)web.GetResponse());
			}
			catch (global::System.Net.WebException e)
			{
				if (e.Response is global::System.Net.HttpWebResponse response)
				{
					return new WebResponse(response);
				}
				if (e.Status == global::System.Net.WebExceptionStatus.ProtocolError || e.Status == global::System.Net.WebExceptionStatus.ServerProtocolViolation)
				{
					throw new org.apache.http.client.ClientProtocolException(e.Message, e);
				}
				throw new java.io.IOException(e.Message, e);
			}
			catch (global::System.IO.IOException e)
			{
				throw new java.io.IOException(e.Message, e);
			}
		}

		// HttpWebRequest takes some headers only through its properties.
		private static void setHeader(global::System.Net.HttpWebRequest web, string name, string value)
		{
			switch (name.ToLowerInvariant())
			{
				case "accept":
					web.Accept = value;
					break;
				case "content-type":
					web.ContentType = value;
					break;
				case "user-agent":
					web.UserAgent = value;
					break;
				case "referer":
					web.Referer = value;
					break;
				case "connection":
					web.KeepAlive = !"close".Equals(value, global::System.StringComparison.OrdinalIgnoreCase);
					break;
				case "expect":
					web.Expect = value;
					break;
				case "host":
					web.Host = value;
					break;
				case "content-length":
				case "transfer-encoding":
					// Set from the body.
					break;
				default:
					web.Headers.Add(name, value);
					break;
			}
		}

		/// <summary>
		/// Unlike Apache's close, which shuts down the connection manager, this only marks the
		/// client closed so that later execute calls throw.
		/// </summary>
		public virtual void close()
		{
			closed = true;
		}
	}
}
