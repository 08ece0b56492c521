/*
 * Parses the first argument as a java.net.URI and returns an XPath map of its parts. On success
 * the map holds isValid true, the isAbsolute and isOpaque flags, and one entry for each component
 * the URI defines. A query also gets a nested queryParams map of decoded names and values. If the
 * URI constructor rejects the text, the map holds only isValid false and the parser's error
 * message.
 */
using System;
namespace com.weldelia.functions.extfn
{
	using StringValue = net.sf.saxon.value.StringValue;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Sequence = net.sf.saxon.om.Sequence;
	using SystemFunction = net.sf.saxon.functions.SystemFunction;
	using DictionaryMap = net.sf.saxon.ma.map.DictionaryMap;
	using MapItem = net.sf.saxon.ma.map.MapItem;
	using Item = net.sf.saxon.om.Item;
	using Controller = net.sf.saxon.trans.Controller;
	using XPathException = net.sf.saxon.trans.XPathException;
	using BooleanValue = net.sf.saxon.value.BooleanValue;
	using Int64Value = net.sf.saxon.value.Int64Value;
	using URI = java.net.URI;
	using URISyntaxException = java.net.URISyntaxException;
	using StringTokenizer = java.util.StringTokenizer;
	using CharSequence = java.lang.CharSequence;

	/// <summary>
	/// <p>analyze-uri($uri)</p>
	/// </summary>
	public class AnalyzeUri : SystemFunction
	{
		/// <summary>
		/// Evaluate the function to return a value
		/// </summary>
		/// <param name="context">xpath context</param>
		/// <param name="arguments">arguments</param>
		/// <returns>return value</returns>
		public virtual MapItem call(net.sf.saxon.expr.XPathContext context, net.sf.saxon.om.Sequence[] arguments)
		{
			DictionaryMap map = new DictionaryMap();
			string theUri = arguments[0].head().getStringValue();
			try
			{
				URI uri;
				string r;
				uri = new URI(theUri);
				// A key is added only when the URI has that component, so callers should test with
				// map:contains rather than expect every key.
				map.initialPut("isValid", BooleanValue.TRUE);
				map.initialPut("isAbsolute", BooleanValue.get(uri.isAbsolute()));
				map.initialPut("isOpaque", BooleanValue.get(uri.isOpaque()));

				r = uri.getAuthority();
				if (r != null)
				{
					map.initialPut("authority", new StringValue(CharSequence.Cast(r)));
				}
				r = uri.getRawAuthority();
				if (r != null)
				{
					map.initialPut("rawAuthority", new StringValue(CharSequence.Cast(r)));
				}
				r = uri.getUserInfo();
				if (r != null)
				{
					map.initialPut("userInfo", new StringValue(CharSequence.Cast(r)));
				}
				r = uri.getRawUserInfo();
				if (r != null)
				{
					map.initialPut("rawUserInfo", new StringValue(CharSequence.Cast(r)));
				}
				r = uri.getScheme();
				if (r != null)
				{
					map.initialPut("scheme", new StringValue(CharSequence.Cast(r)));
				}
				r = uri.getHost();
				if (r != null)
				{
					map.initialPut("host", new StringValue(CharSequence.Cast(r)));
				}
				r = uri.getSchemeSpecificPart();
				if (r != null)
				{
					map.initialPut("schemeSpecificPart", new StringValue(CharSequence.Cast(r)));
				}
				r = uri.getRawSchemeSpecificPart();
				if (r != null)
				{
					map.initialPut("rawSchemeSpecificPart", new StringValue(CharSequence.Cast(r)));
				}
				// getPort gives -1 when the URI names no port, so the port key is left out in that
				// case.
				int intValue = uri.getPort();
				if (intValue >= 0)
				{
					map.initialPut("port", new Int64Value((long)intValue));
				}
				r = uri.getPath();
				if (r != null)
				{
					map.initialPut("path", new StringValue(CharSequence.Cast(r)));
				}
				r = uri.getRawPath();
				if (r != null)
				{
					map.initialPut("rawPath", new StringValue(CharSequence.Cast(r)));
				}
				r = uri.getRawQuery();
				if (r != null)
				{
					map.initialPut("rawQuery", new StringValue(CharSequence.Cast(r)));
				}
				r = uri.getQuery();
				if (r != null)
				{
					map.initialPut("query", new StringValue(CharSequence.Cast(r)));
					// split query on ; or &, then split on =
					DictionaryMap queryParams = new DictionaryMap();
					// Splits the raw query rather than the decoded one, so an escaped separator
					// inside a value does not break it apart. For "a=1&b%26c=2" the tokens are
					// "a=1" and "b%26c=2", and the second becomes key "b&c".
					StringTokenizer st = new StringTokenizer(uri.getRawQuery(), ";&");
					while (st.hasMoreTokens())
					{
						string qp = st.nextToken();
						// Only the first '=' divides name from value, so "x=y=z" gives key "x" and
						// value "y=z".
						int index = qp.IndexOf('=');
						if (index >= 0)
						{
							string key = decodeQueryPart(qp.Substring(0, index));
							string val = decodeQueryPart(qp.Substring((index + 1)));
							queryParams.initialAppend(key, new StringValue(CharSequence.Cast(val)));
						}
						else
						{
							// A parameter with no '=' is kept as a key with an empty sequence as
							// its value. For "?flag&n=1", flag maps to ().
							queryParams.initialAppend(decodeQueryPart(qp), net.sf.saxon.value.EmptySequence.getInstance());
						}
					}
					map.initialPut("queryParams", queryParams);
				}
				r = uri.getRawFragment();
				if (r != null)
				{
					map.initialPut("rawFragment", new StringValue(CharSequence.Cast(r)));
				}
				r = uri.getFragment();
				if (r != null)
				{
					map.initialPut("fragment", new StringValue(CharSequence.Cast(r)));
				}
				r = uri.toASCIIString();
				if (r != null)
				{
					map.initialPut("asciiString", new StringValue(CharSequence.Cast(r)));
				}
				return map;
			}
			catch (URISyntaxException e)
			{
				// Only the URI constructor above throws this exception, so the map built so far is
				// still empty apart from these two entries.
				map.initialPut("isValid", BooleanValue.FALSE);
				map.initialPut("error", new StringValue(CharSequence.Cast(e.getMessage())));
			}
			return map;
		}

		/// <summary>
		/// Decode the percent-escapes of one raw query part, as URI.getQuery does.
		/// </summary>
		private static string decodeQueryPart(string rawPart)
		{
			// Prefixing "?" makes the part parse as a relative URI with nothing but a query, so
			// getQuery decodes its percent escapes. For "b%26c" it returns "b&c". A '+' is left as
			// it is and is not turned into a space.
			return new URI("?" + rawPart).getQuery();
		}
	}
}
