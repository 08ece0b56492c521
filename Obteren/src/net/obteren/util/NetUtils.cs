/*
 * Turns a URL string into its ASCII URI form: java.net.URL splits it into parts, and the
 * multi-part java.net.URI constructor quotes the characters a URI does not allow.
 */
namespace net.obteren.util
{
	
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	public class NetUtils : System.Object
	{
        public static System.String encodeUri(System.String s)
        {
            // A string that java.net.URL cannot parse throws MalformedURLException here, before
            // any encoding is done.
            java.net.URL url = new java.net.URL(s);
            java.net.URI uri = new java.net.URI(url.getProtocol(), url.getUserInfo(), url.getHost(), url.getPort(), url.getPath(), url.getQuery(), url.getRef());
			return uri.toASCIIString();
        }
	}
}
