/*
 * Thin wrappers over library escaping, decoding and currency lookups, plus a URL encoder that
 * rebuilds a URL from its path and query. urlEncode cuts the URL at '?' with the private split,
 * gathers the query pairs into a dictionary, then writes the path one segment at a time and
 * appends each pair with only its value encoded. Input that makes an index run out of range comes
 * back unchanged.
 */
using System;
using net.obteren.env;
using net.obteren.env.printer;
using System.Collections.Generic;
using System.Text;


namespace net.obteren.env
{



	public class StringEscapeUtils : Object
	{
		private static Logger log = Logger.getLogger(ikvm.runtime.Util.getClassFromTypeHandle(typeof(StringEscapeUtils).TypeHandle));

		public StringEscapeUtils()
		{
		}

		public static string HtmlDecode(string s)
		{
			return org.apache.commons.lang3.StringEscapeUtils.unescapeHtml4(s);
		}

		public static string urlEncode(string url) {
            try
			{
				StringBuilder sb = new StringBuilder();
				// With no '?', or nothing after it, split yields one part and strings[1] throws,
				// so the url is returned as given.
				String[] strings = split(url, "?");
       
				String[] ocperPulls = split(strings[1], "&");
				Dictionary<String, String> param = new Dictionary<String, String>();
				for (int charI=0;charI<=ocperPulls.Length-1;charI++){
					if (ocperPulls[charI].Contains("="))
					{
						String[] keyValPull= split(ocperPulls[charI], "=");
						// The value is everything after the first '=', so 'k=a=b' gives 'a=b'; a
						// repeated key keeps its last value.
						param[keyValPull[0]] = ocperPulls[charI].Substring(keyValPull[0].Length + 1);
					}else{
						// A piece with no '=' is joined back onto the previous one, so 'a=1&b&c=2'
						// gives a = '1&b'. If the first piece has no '=', this indexes -1 and
						// throws.
						ocperPulls[charI-1] = ocperPulls[charI-1]+"&"+ocperPulls[charI];
						String[] keyValPull= split(ocperPulls[charI-1], "=");
						param[keyValPull[0]] = ocperPulls[charI-1].Substring(keyValPull[0].Length + 1);
					}

				}

				IEnumerator<KeyValuePair<String, String>> it = param.GetEnumerator();
				String[] scheme = split(strings[0], "/");
				foreach(string c in scheme){
					// The scheme and the host right after it are kept literally and empty segments
					// from "//" are skipped; every other path segment is URL-encoded on its own so the
					// "/" separators survive.
					if (String.CompareOrdinal(c, "http:") == 0 || String.CompareOrdinal(c, "https:") == 0)
						sb.Append(c + "//");
					else if (String.CompareOrdinal(c, "") == 0)
						continue;
					else if (sb.ToString().EndsWith("//", StringComparison.Ordinal))
						sb.Append(c + "/");
					else
						sb.Append(java.net.URLEncoder.encode(c, "UTF-8") + "/");
				}
				// Drops the '/' left after the last segment. If no segment was written, as for
				// '?a=1', the remove throws and the url is returned.
				sb.Remove(sb.Length - 1, 1);//删除最后一个自符

				sb.Append("?");
				while (it.MoveNext())
				{
					KeyValuePair<String, String> entry = it.Current;
					sb.Append(entry.Key + "=");
					// Keys are written as they are; only the values are encoded.
					sb.Append(java.net.URLEncoder.encode(entry.Value, "UTF-8") + "&"); 
				}

				if (sb[sb.Length - 1] == '&')
					sb.Remove(sb.Length - 1,1);
				return sb.ToString();
			}
			catch (System.IndexOutOfRangeException)
			{
				return url;
			}
			catch (ArgumentOutOfRangeException)
			{
				return url;
			}
            catch (java.io.UnsupportedEncodingException e)
			{
				// Unlike the range errors, an unsupported encoding is logged and yields null.
				log.warn("urlEncode (" + url + ")", e);
				return null;
			}
		}

		public static string urlDecode(string url)
		{
			try
			{
				return java.net.URLDecoder.decode(url, "UTF-8");
			}
			catch (java.io.UnsupportedEncodingException)
			{
			}
			return java.net.URLEncoder.encode(url);
		}

		public static string getCurrencySymbol(java.util.Locale locale)
		{
			return java.util.Currency.getInstance(locale).getSymbol();
		}

		/// <summary>
		/// Splits like java.lang.String.split with a literal separator: trailing empty parts are dropped.
		/// </summary>
		private static string[] split(string s, string separator)
		{
			string[] parts = s.Split(new[] { separator }, StringSplitOptions.None);
			if (parts.Length == 1)
				return parts;
			int count = parts.Length;
			// For example, 'a&&' split on '&' gives ['a','',''], which is cut to ['a']; '&' alone
			// gives an empty array.
			while (count > 0 && parts[count - 1].Length == 0)
				count--;
			Array.Resize(ref parts, count);
			return parts;
		}

	}
}
