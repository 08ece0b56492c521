// Replacement for Apache HttpClient 4: org.apache.http.HttpHost, the scheme, name and port of a server.

namespace org.apache.http
{
	public sealed class HttpHost : java.lang.Object
	{
		private readonly string hostname;

		private readonly int port;

		private readonly string schemeName;

		// A port of -1 stands for the scheme's default port.
		public HttpHost(string hostname, int port, string scheme)
		{
			if (hostname == null)
			{
				throw new java.lang.IllegalArgumentException("Host name may not be null");
			}
			this.hostname = hostname;
			this.port = port;
			this.schemeName = scheme == null ? "http" : scheme.ToLowerInvariant();
		}

		// "scheme://host" with ":port" when a port is set.
		public string toURI()
		{
			return schemeName + "://" + hostname + (port == -1 ? "" : ":" + port);
		}

		public override string toString()
		{
			return toURI();
		}
	}
}
