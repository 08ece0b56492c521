using System;
using System.Web.UI;

namespace Ixberia.net.obteren.utils.web
{
	/// <summary>
	/// Utilities for working with HttpWebRequest and similar.
	/// </summary>
	public class RequestUtils
	{
		/// <summary>
		/// Makes a full URL of the given URL (in case page.ResolveUrl is not enough, with incorrect ports, etc).
		/// </summary>
		/// <param name="page"> the context page </param>
		/// <param name="url"> the URL, relative to the page application root </param>
		/// <returns> the correct full URL </returns>
		public static string FullUrl(Page page, string url)
		{
			return page.Request.Url.Scheme + "://" + page.Request.Url.Host + (page.Request.Url.Port == 80 ? "" : ":" + page.Request.Url.Port) + page.ResolveUrl(url);
		}

		/// <summary>
		/// Create a new URI that is the scheme and domain part (no port, no file path) of the given base URI.
		/// </summary>
		/// <param name="uri"> Base URI </param>
		/// <returns> scheme + "://" + domain (no port, no path) from Base URI </returns>
		public static Uri CreateHostOnlyUri(Uri uri)
		{
			// Port, path and query are dropped, so the scheme's default port applies. Used as the
			// second credential-cache key.
			return new Uri(uri.Scheme + "://" + uri.Host);
		}
	}
}
