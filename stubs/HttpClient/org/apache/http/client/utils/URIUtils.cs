// Replacement for Apache HttpClient 4: org.apache.http.client.utils.URIUtils, the member the engine calls.

namespace org.apache.http.client.utils
{
	public class URIUtils : java.lang.Object
	{
		private URIUtils()
		{
		}

		// The scheme, host and port of an absolute URI; null for a relative one or one without a host.
		public static org.apache.http.HttpHost extractHost(java.net.URI uri)
		{
			if (uri == null)
			{
				return null;
			}
			global::System.Uri parsed;
			if (!global::System.Uri.TryCreate(uri.toString(), global::System.UriKind.Absolute, out parsed) || string.IsNullOrEmpty(parsed.Host))
			{
				return null;
			}
			string host = parsed.HostNameType == global::System.UriHostNameType.IPv6 ? "[" + parsed.DnsSafeHost + "]" : parsed.Host;
			return new org.apache.http.HttpHost(host, parsed.IsDefaultPort ? -1 : parsed.Port, parsed.Scheme);
		}
	}
}
