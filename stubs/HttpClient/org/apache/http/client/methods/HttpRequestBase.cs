// Replacement for Apache HttpClient 4: org.apache.http.client.methods.HttpRequestBase, a request's URI and headers.

namespace org.apache.http.client.methods
{
	public abstract class HttpRequestBase : java.lang.Object, HttpUriRequest
	{
		private readonly java.net.URI uri;

		private readonly global::System.Collections.Generic.List<org.apache.http.Header> headers = new global::System.Collections.Generic.List<org.apache.http.Header>();

		protected HttpRequestBase(java.net.URI uri)
		{
			this.uri = uri;
		}

		public abstract string getMethod();

		public virtual java.net.URI getURI()
		{
			return uri;
		}

		public virtual void addHeader(string name, string value)
		{
			headers.Add(new org.apache.http.message.BasicHeader(name, value));
		}

		// Replaces the first header of that name (in any case) and drops the others; adds it when there is none.
		public virtual void setHeader(string name, string value)
		{
			int first = headers.FindIndex(h => string.Equals(h.getName(), name, global::System.StringComparison.OrdinalIgnoreCase));
			if (first < 0)
			{
				addHeader(name, value);
				return;
			}
			headers[first] = new org.apache.http.message.BasicHeader(name, value);
			// Apache's setHeader stops at the first match and keeps later headers of that name,
			// but this loop removes them, working from the end back.
			for (int i = headers.Count - 1; i > first; i--)
			{
				if (string.Equals(headers[i].getName(), name, global::System.StringComparison.OrdinalIgnoreCase))
				{
					headers.RemoveAt(i);
				}
			}
		}

		internal global::System.Collections.Generic.List<org.apache.http.Header> getHeaderList()
		{
			return headers;
		}

		internal virtual org.apache.http.HttpEntity getRequestEntity()
		{
			return null;
		}

		public override string toString()
		{
			return getMethod() + " " + uri.toString() + " HTTP/1.1";
		}
	}
}
