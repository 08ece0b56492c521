using System;
using System.Text.RegularExpressions;

namespace net.obteren.util
{
	/// <summary>
	/// Some string utilities.
	/// </summary>
	public class StringUtils
	{
		/// <summary>
		/// Splits on any character in delim, but a backslash makes the next character part of the
		/// token. Escape backslashes are kept in the returned token, so "a\,b,c" with delim ","
		/// yields "a\,b" and then "c".
		/// </summary>
		public class EscapeStringTokenizer
		{
			private string str;
			private string delim;
			private int index;

			public EscapeStringTokenizer(string str, string delim)
			{
				this.str = str;
				this.delim = delim;
			}

			public virtual bool hasMoreTokens()
			{
				return index < str.Length;
			}

			public virtual string nextToken()
			{
				var start = index;
				var hitDelim = false;
				char ch;
				while (index < str.Length)
				{
					ch = str[index];
					index++;
					// 92 is the backslash. Skipping one more index keeps the escaped character
					// from being tested as a delimiter.
					if (ch == 92)
						index++;
					else if (delim.IndexOf(ch) != -1)
					{
						hitDelim = true;
						break;
					}
				}
				// The end of the string was reached, either by a last delimiter or by running out
				// of characters. An unescaped last delimiter makes the token drop one trailing
				// character.
				if (index >= str.Length)
				{
					ch = str[str.Length - 1];
					net.obteren.env.TRAP.trap(delim.IndexOf(ch) == -1);
					if (delim.IndexOf(ch) == -1 || !hitDelim)
						return str.Substring(start);
					return str.Substring(start, str.Length - 1 - start);
				}
				// index is one past the delimiter that ended the loop, so index - 1 excludes it.
				return str.Substring(start, index - 1 - start);
			}
		}

		private static readonly java.util.ArrayList nnIntDigitChars;

		private const string EX_NULL_VAL = "Value may not be null.";

		public const int SELECT_SYNTAX_UNKNOWN = 0;
		public const int SELECT_SYNTAX_XPATH = 1;
		public const int SELECT_SYNTAX_SQL = 2;
		public const int SELECT_SYNTAX_ODATA = 3;
		public const int SELECT_SYNTAX_JSON = 5;
		public const int SELECT_SYNTAX_SALESFORCE = 6;

		private static string[] validSelectPrefixes = { "select", "exec", "execute", "count", "<listq>" };

		internal static readonly string[] xpathStartsWith = { "./", "//", "../" };
		internal static readonly string[] xpathSequence = { "/", "[@", "()", "self:" };
		internal static readonly char[] xpathChars = { '/', '[', '@', '(' };
		internal static readonly string[] xpathSplitChars = { "and", "or" };

		private static string escapeChars = "\\.?![]{}()<>*+-=^$|";

		private static readonly char[] hexArray = "0123456789ABCDEF".ToCharArray();

		private static java.util.regex.Pattern patternPassword1 = java.util.regex.Pattern.compile("(.*)password=.*?;(.*)", java.util.regex.Pattern.CASE_INSENSITIVE);
		private static java.util.regex.Pattern patternPassword2 = java.util.regex.Pattern.compile("(.*)password=.*", java.util.regex.Pattern.CASE_INSENSITIVE);
		private static java.util.regex.Pattern patternPwd1 = java.util.regex.Pattern.compile("(.*)pwd=.*?;(.*)", java.util.regex.Pattern.CASE_INSENSITIVE);
		private static java.util.regex.Pattern patternPwd2 = java.util.regex.Pattern.compile("(.*)pwd=.*", java.util.regex.Pattern.CASE_INSENSITIVE);

		static StringUtils()
		{
			nnIntDigitChars = new java.util.ArrayList();
			for (var ch = '0'; ch <= '9'; ++ch)
				nnIntDigitChars.add(java.lang.Character.valueOf(ch));
		}

		/// <summary>
		/// Determines if a string is null or it is empty ("").
		/// </summary>
		/// <param name="s"> the string to check.
		/// </param>
		/// <returns> true if string is null or empty. </returns>
		/// <since> 2.9.1 </since>
		public static bool isNullOrEmpty(string s)
		{
			if (s != null && s != "")
				return false;
			return true;
		}

		/// <summary>
		/// Determines if a string is a valid non negative integer with no fractional component.
		/// </summary>
		/// <param name="value"> the string to check.
		/// </param>
		/// <returns> true if string contains a non negative integer. </returns>
		/// <since> 2.9.1 </since>
		public static bool isNonNegIntNoFrac(string value)
		{
			if (value == null || value.Length < 1)
				return false;

			// Check that each character is a digit.
			for (var cnt = 0; cnt < value.Length; ++cnt)
			{
				var ch = value[cnt];
				if (ch < '0' || ch > '9')
					return false;
			}

			return true;
		}

		/// <summary>
		/// Translates a List of 'objects' into a a comma delimited list of the string values of the 'objects'.
		/// </summary>
		/// <param name="list"> a Collection who's objects when passed to toString give the string representation of that object.
		/// @return </param>
		public static string listToString(java.util.List list, string seperator)
		{
			var sb = new java.lang.StringBuilder();
			var it = list.iterator();
			while (it.hasNext())
			{
				var o = it.next();
				if (o != null)
					sb.append(o.ToString()).append(seperator);
			}
			// A trailing separator is removed only when the text is longer than one separator.
			// Null items are skipped entirely.
			if (sb.length() > seperator.Length)
				sb.delete(sb.length() - seperator.Length, sb.length());
			return sb.ToString();
		}

		/// <summary>
		/// Determines if a select is any type of valid select. </summary>
		/// <param name="select"> the select to check.
		/// </param>
		/// <param name="textIsNode"> true if 'text' is interpeted as a node (older), false as a variable (newer).
		/// </param>
		/// <returns> true if it is any type of select.
		/// </returns>
		/// <since> 2.9.3 </since>
		public static bool isAnySelect(string select, bool textIsNode)
		{
			var ret = isXPathSelect(select, textIsNode) || isSqlSelect(select) || isJsonSelect(select) || isODataSelect(select);
			return ret;
		}

		/// <summary>
		/// Does this string contain this specific target string? </summary>
		/// <returns> true if it contains the target (case sensitive), or if the target string is empty. </returns>
		public static bool strContains(string value, string target)
		{
			// Null value throws, a null target gives false, and an empty target gives true.
			if (value == null)
				throw new java.lang.IllegalArgumentException(EX_NULL_VAL);
			if (target == null)
				return false;
			if (target.Length < 1)
				return true;
			if (value.IndexOf(target, StringComparison.Ordinal) != -1)
				return true;
			return false;
		}

		public static string replace(string src, string old, string replace)
		{
			var ret = new java.lang.StringBuffer();
			for (var cnt = 0; cnt < src.Length;)
			{
				if (src.Substring(cnt).StartsWith(old, StringComparison.Ordinal))
				{
					ret.append(replace);
					cnt += old.Length;
				}
				else
				{
					ret.append(src[cnt]);
					cnt += 1;
				}
			}
			return ret.ToString();
		}

		public static bool isJsonSelect(string select)
		{
			select = select.Trim();
			if ((select.IndexOf("$.", StringComparison.Ordinal) == 0) || (select.IndexOf("$[", StringComparison.Ordinal) == 0) || select.Contains("[?(@"))
				return true;
			return false;
		}

		/// <summary>
		/// Returns -1 for null, otherwise one of the SELECT_SYNTAX_ values. A leading quote, '=' or
		/// '!' forces the result before tag or mode is looked at.
		/// </summary>
		public static int getActualQueryMode(int mode, string query, net.obteren.tags.BaseTag tag)
		{
			if (query == null)
				return -1;

			// Strip spaces.
			query = query.Trim();

			// Override with field names at beginning.
			if (query.StartsWith("'", StringComparison.Ordinal))
				return SELECT_SYNTAX_XPATH;
			if (query.StartsWith("=", StringComparison.Ordinal))
				return SELECT_SYNTAX_SQL;
			if (query.StartsWith("!", StringComparison.Ordinal))
				return SELECT_SYNTAX_UNKNOWN;

			if (tag != null)
			{
				// For these tag types the query is never given a syntax, whatever the mode.
				switch (tag.getXmlType())
				{
					case net.obteren.tags.BaseTag.FOREACH:
					case net.obteren.tags.BaseTag.QUERY:
					case net.obteren.tags.BaseTag.REPEAT:
					case net.obteren.tags.BaseTag.ROWEXPAND:
					case net.obteren.tags.BaseTag.COLUMNEXPAND:
						return SELECT_SYNTAX_UNKNOWN;
				}
			}
			// When the query already matches the syntax named by mode, the result is
			// SELECT_SYNTAX_UNKNOWN, not that mode's constant.
			switch (mode)
			{
				case SELECT_SYNTAX_XPATH:
					// For tag types 14 and 26 the text is not read as a node name, so a bare word
					// is not taken as XPath.
					if (isXPathSelect(query, tag == null || tag.getXmlType() != net.obteren.tags.BaseTag.SET && tag.getXmlType() != net.obteren.tags.BaseTag.BOOKMARK))
						return SELECT_SYNTAX_UNKNOWN;
					break;
				case SELECT_SYNTAX_SQL:
					if (isSqlSelect(query))
						return SELECT_SYNTAX_UNKNOWN;
					break;
				case SELECT_SYNTAX_ODATA:
					// A query with an opening parenthesis after at least one character, followed
					// by more text, counts as an OData call form here.
					if (Regex.IsMatch(query, "^(.)+\\((.)+\\z"))
						return SELECT_SYNTAX_UNKNOWN;
					else if ((query.IndexOf("${", StringComparison.Ordinal) != 0 || !query.EndsWith("}", StringComparison.Ordinal)) && query.IndexOf("?", StringComparison.Ordinal) != -1)
						return SELECT_SYNTAX_UNKNOWN;
					break;
				case SELECT_SYNTAX_JSON:
					if (isJsonSelect(query))
						return SELECT_SYNTAX_UNKNOWN;
					break;
				case SELECT_SYNTAX_SALESFORCE:
					if (isSqlSelect(query))
						return SELECT_SYNTAX_UNKNOWN;
					break;
			}
			if (tag != null)
			{
				switch (tag.getXmlType())
				{
					case net.obteren.tags.BaseTag.IF:
					case net.obteren.tags.BaseTag.CASE:
						// A query that is one single "${...]}" variable, whose only '}' is the
						// last character, gets no syntax.
						if (query.StartsWith("${", StringComparison.Ordinal) && query.EndsWith("]}", StringComparison.Ordinal) && query.IndexOf('}') == query.Length - 1)
							return SELECT_SYNTAX_UNKNOWN;
						// For these tag types, any variable or any digit makes the query SQL. Only
						// text with neither falls through to UNKNOWN.
						if (query.IndexOf("${", StringComparison.Ordinal) != -1)
							return SELECT_SYNTAX_SQL;
						for (var cnt = 0; cnt < query.Length; ++cnt)
						{
							if (char.IsDigit(query[cnt]))
								return SELECT_SYNTAX_SQL;
						}
						return SELECT_SYNTAX_UNKNOWN;
				}
			}
			// Default when nothing above decided.
			return SELECT_SYNTAX_XPATH;
		}

		/// <summary>
		/// Scrubs a connection string of passwords. This is used for debugging output so that passwords not accidentally
		/// written out to log files.
		/// </summary>
		/// <param name="connStr"> the connection string. </param>
		/// <returns> the connection string with the password value(s) scrubbed out, or the original string if no scrubbing
		///         needed. </returns>
		public static string scrubPassword(string connStr)
		{
			if (isNullOrEmpty(connStr))
				return connStr;

			// The leading (.*) is greedy, so only the last "password=" is masked. Pattern 1 needs
			// a ';' after the value and keeps the rest, for example "Server=x;Password=abc;Db=y"
			// becomes "Server=x;password=*****;Db=y". The key is always rewritten in lower case.
			var matcher = patternPassword1.matcher(java.lang.CharSequence.Cast(connStr));
			if (matcher.matches())
				connStr = matcher.replaceAll("$1password=*****;$2");
			else
			{
				// No ';' after the value, so the password runs to the end of the string and
				// everything after "password=" is masked.
				matcher = patternPassword2.matcher(java.lang.CharSequence.Cast(connStr));
				if (matcher.matches())
					connStr = matcher.replaceAll("$1password=*****");
			}

			// "pwd=" is checked separately and runs on the already scrubbed string, so a string
			// holding both keys has both masked.
			matcher = patternPwd1.matcher(java.lang.CharSequence.Cast(connStr));
			if (matcher.matches())
				connStr = matcher.replaceAll("$1pwd=*****;$2");
			else
			{
				matcher = patternPwd2.matcher(java.lang.CharSequence.Cast(connStr));
				if (matcher.matches())
					connStr = matcher.replaceAll("$1pwd=*****");
			}
			return connStr;
		}

		/// <summary>
		/// Gets the value of a property in a connection string.
		/// </summary>
		/// <param name="connectionString"> the connection string.
		/// </param>
		/// <param name="propertyName"> the property name (ie "Catalog", "Provider").
		/// </param>
		/// <returns> The value, or null if not present. </returns>
		public static string getConnectionStringProperty(string connectionString, string propertyName)
		{
			// Null or empty input is returned as is, so an empty string gives "" and not null.
			if (connectionString == null || connectionString == "")
				return connectionString;

			// Empty segments from ";;" are skipped by the tokenizer. Names are compared exactly,
			// with no trimming and case-sensitive.
			var st = new java.util.StringTokenizer(connectionString, ";", false);
			while (st.hasMoreTokens())
			{
				var prop = st.nextToken();
				var nameValue = prop.Split('=');
				if (nameValue.Length < 2 || nameValue[0] != propertyName)
					continue;

				// Needed because encrypted passwords may contain '='.
				if (nameValue.Length == 2)
					return nameValue[1];
				// With more than one '=', everything after the first '=' is the value, for example
				// "Pwd=ab=c" gives "ab=c".
				var ind = prop.IndexOf('=');
				return prop.Substring(ind + 1);
			}
			return null;
		}

		public static bool isXPathSelect(string select, bool textIsNode)
		{
			return isXPathSelect(select, textIsNode, false);
		}

		/// <summary>
		/// An empty select counts as XPath. Without isSubExpression the select is first split on
		/// whitespace-delimited "and" or "or", and it is XPath if any part is.
		/// </summary>
		private static bool isXPathSelect(string select, bool textIsNode, bool isSubExpression)
		{
			if (select.Length == 0)
				return true;

			// Split on "and" / "or" and test each part.
			if (!isSubExpression)
			{
				foreach (var splitWord in xpathSplitChars)
				{
					var pattern = java.util.regex.Pattern.compile("\\s+" + splitWord + "\\s+", java.util.regex.Pattern.CASE_INSENSITIVE);
					if (pattern.matcher(java.lang.CharSequence.Cast(select)).find())
					{
						foreach (var part in pattern.split(java.lang.CharSequence.Cast(select)))
						{
							// Parts are checked with isSubExpression set, so they are not split
							// again, and only the text from any "${" onward is tested for XPath
							// characters.
							if (isXPathSelect(part.Trim(), textIsNode, true))
								return true;
						}
						return false;
					}
				}
			}

			if (select.StartsWith("'", StringComparison.Ordinal))
				return false;

			var indVar = select.IndexOf("${", StringComparison.Ordinal);
			// A variable directly followed by a path step or predicate, as in "${v}/a" or
			// "${v}[1]", is XPath.
			if (indVar != -1 && (select.IndexOf("}/", indVar, StringComparison.Ordinal) != -1 || select.IndexOf("}[", indVar, StringComparison.Ordinal) != -1))
				return true;
			if (indVar == 0)
				return false;
			if (indVar == 1 && select[0] == '(')
				return false;
			if (select == ".")
				return true;

			var start = indVar != -1 ? indVar : 0;
			var test = isSubExpression ? select.Substring(start) : select;

			foreach (var ch in xpathChars)
			{
				if (test.IndexOf(ch) != -1)
					return true;
			}
			foreach (var prefix in xpathStartsWith)
			{
				if (test.StartsWith(prefix, StringComparison.Ordinal))
					return true;
			}
			foreach (var sequence in xpathSequence)
			{
				if (test.IndexOf(sequence, StringComparison.Ordinal) == 0)
					return true;
			}

			// A bare word such as "name" is taken as a node when textIsNode is set, unless a quote
			// follows the letters and digits, as in a function-like literal.
			if (textIsNode && char.IsLetter(select[0]))
			{
				var ind = 1;
				while (ind < select.Length && char.IsLetterOrDigit(select[ind]))
					ind++;
				if (ind >= select.Length || select[ind] != '\'' && select[ind] != '"')
					return true;
			}

			// Arithmetic operators or the words div and mod anywhere in the text make it XPath.
			// This is a substring test, so any word containing "mod" also matches.
			return select.Contains("div") || select.Contains("mod") || select.Contains("+") || select.Contains("-");
		}

		public static bool isODataSelect(string select)
		{
			// Only absolute http or https URLs count. They also need a query string or a
			// parenthesized key.
			select = select.ToLower().Trim();
			if (select.StartsWith("http://", StringComparison.Ordinal) && (select.IndexOf("?", StringComparison.Ordinal) != -1 || Regex.IsMatch(select, "^http://.*\\(.+\\).*\\z")))
				return true;
			if (select.StartsWith("https://", StringComparison.Ordinal) && (select.IndexOf("?", StringComparison.Ordinal) != -1 || Regex.IsMatch(select, "^https://.*\\(.+\\).*\\z")))
				return true;
			return false;
		}

		public static bool isSqlSelect(string select)
		{
			if (isNullOrEmpty(select))
				return false;

			// Lower-cased here, so every prefix and keyword check below is case-insensitive.
			select = select.Trim().ToLower();

			// Strip a leading parenthesized group.
			while (select.StartsWith("(", StringComparison.Ordinal))
			{
				var depth = 0;
				var stripped = false;
				for (var cnt = 1; cnt < select.Length; ++cnt)
				{
					if (select[cnt] == '(')
						depth++;
					else if (select[cnt] == ')' && depth > 0)
						depth--;
					else if (select[cnt] == ')')
					{
						var buf = new java.lang.StringBuilder(select.Length - 2);
						buf.append(select.Substring(1, cnt - 1));
						buf.append(select.Substring(cnt + 1));
						select = buf.ToString().Trim();
						stripped = true;
						break;
					}
				}
				if (!stripped)
					break;
			}

			foreach (var prefix in validSelectPrefixes)
			{
				if (!select.StartsWith(prefix, StringComparison.Ordinal))
					continue;
				// "<listq>" is accepted with anything after it. The other prefixes need whitespace
				// after them.
				if (prefix == "<listq>")
					return true;
				if (select.Length > prefix.Length && char.IsWhiteSpace(select[prefix.Length]))
				{
					if (prefix == "select")
					{
						// A bare "select" also needs "from", " as " or a parenthesized part, so
						// plain text starting with "select " is not taken as SQL.
						if (select.Contains("from") || select.Contains(" as "))
							return true;
						var indOpen = select.IndexOf('(');
						var indClose = select.LastIndexOf(')');
						return indOpen != -1 && indOpen < indClose;
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Determines if a name is a safe xml element name.
		/// </summary>
		/// <param name="name"> the name to check. </param>
		/// <returns> true if the name is a safe element name. </returns>
		public static bool isSafeElementName(string name)
		{
			if (name == null || name.Length == 0)
				return false;

			for (var cnt = 0; cnt < name.Length; ++cnt)
			{
				switch (name[cnt])
				{
					case '<':
					case '>':
					case '&':
					case '"':
					case '\'':
						return false;
				}
			}

			if (!char.IsLetter(name[0]))
				return false;
			// Names starting with "xml" in any case are rejected.
			if (name.ToLower().StartsWith("xml", StringComparison.Ordinal))
				return false;
			return true;
		}

		/// <summary>
		/// Returns a name that is a safe xml name. </summary>
		/// <param name="name"> the string to "xmlifiy" (make a safe xml name from). </param>
		/// <returns> the string with characters removed or fixed up to make a safe element name.
		/// </returns>
		/// <since> 2.9.3 </since>
		public static string makeSafeElementName(string name)
		{
			if (name == null || name.Length == 0 || isSafeElementName(name))
				return name;

			// Take out the "standard" stuff not allowed.
			var safeName = new java.lang.StringBuffer();
			for (var cnt = 0; cnt < name.Length; ++cnt)
			{
				var ch = name[cnt];
				switch (ch)
				{
					case '<':
					case '>':
					case '&':
					case '"':
					case '\'':
						break;
					default:
						safeName.append(ch);
						break;
				}
			}

			// Now remove leading non-letters.
			while (safeName.length() > 0 && !char.IsLetter(safeName.charAt(0)))
				safeName.delete(0, 1);

			// and no "xml: name are allowed at the front of any "part".
			if (safeName.ToString().ToLower().StartsWith("xml", StringComparison.Ordinal))
				safeName.delete(0, 3);

			return safeName.ToString();
		}

		/// <summary>
		/// Returns a name that is a safe xml name, also removing spaces and parentheses.
		/// </summary>
		/// <param name="name"> the string to "xmlifiy" (make a safe xml name from).
		/// @return </param>
		public static string makeSafeElementNameNoSpaces(string name)
		{
			if (name == null || name == "" || isSafeElementName(name))
				return name;

			// Take out the "standard" stuff not allowed.
			var safeName = new java.lang.StringBuffer();
			for (var cnt = 0; cnt < name.Length; ++cnt)
			{
				var ch = name[cnt];
				switch (ch)
				{
					case '<':
					case '>':
					case '&':
					case '"':
					case '\'':
					case ' ':
					case '(':
					case ')':
						break;
					default:
						safeName.append(ch);
						break;
				}
			}

			// Now remove leading non-letters.
			while (safeName.length() > 0 && !char.IsLetter(safeName.charAt(0)))
				safeName.delete(0, 1);

			// and no "xml: name are allowed at the front of any "part".
			if (safeName.ToString().ToLower().StartsWith("xml", StringComparison.Ordinal))
				safeName.delete(0, 3);

			return safeName.ToString();
		}

		/// <summary>
		/// Length of characters which match at end of string building back.
		/// </summary>
		/// <param name="str1"> first string
		/// </param>
		/// <param name="str2"> second string
		/// </param>
		/// <returns> the number of characters matching from the end. </returns>
		public static int matchFromEndLength(string str1, string str2)
		{
			// Example: "report.xml" and "data.xml" give 4.
			var i = str1.Length - 1;
			var j = str2.Length - 1;
			var ret = 0;
			for (; i >= 0 && j >= 0 && str1[i] == str2[j]; --j)
			{
				--i;
				++ret;
			}
			return ret;
		}

		/// <summary>
		/// Convert a string into its UTF-8 byte array equivalent.
		/// </summary>
		/// <param name="s"> String to convert.
		/// </param>
		/// <returns> all characters converted to UTF-8 bytes. </returns>
		public static byte[] getUTF8Bytes(string s)
		{
			return System.Text.Encoding.UTF8.GetBytes(s);
		}

		/// <summary>
		/// Converts a set of bytes into the equivalent Hex string.
		/// </summary>
		/// <param name="bytes"> the bytes to convert.
		/// @return </param>
		public static string bytesToHex(byte[] bytes)
		{
			char[] hexChars = new char[bytes.Length * 2];
			for (int j = 0; j < bytes.Length; j++)
			{
				// Upper-case digits, two per byte.
				int v = bytes[j] & 0xFF;
				hexChars[j * 2] = hexArray[v >> 4];
				hexChars[j * 2 + 1] = hexArray[v & 0x0F];
			}
			return new string(hexChars);
		}

		/// <summary>
		/// Finds the first occurrence of a character in a StringBuffer.
		/// </summary>
		/// <param name="buf"> the buffer to search.
		/// </param>
		/// <param name="c"> the character to find.
		/// </param>
		/// <returns> the index of the character, or -1 if not found. </returns>
		public static int indexOf(java.lang.StringBuffer buf, char c)
		{
			for (var cnt = 0; cnt < buf.length(); ++cnt)
			{
				if (buf.charAt(cnt) == c)
					return cnt;
			}
			return -1;
		}

		public static bool isHtmlHexColorVal(string value)
		{
			if (value == null)
				return false;

			value = value.Trim();
			var ind = value.IndexOf('#');
			// Text after the first '#' is used, unless the '#' is the last character.
			if (ind != -1 && ind < value.Length - 1)
				value = value.Substring(ind + 1).Trim();

			if (value.Length != 3 && value.Length != 6)
				return false;

			var allowed = "0123456789abcdefABCDEF";
			for (var cnt = 0; cnt < value.Length; ++cnt)
			{
				if (allowed.IndexOf(value[cnt]) == -1)
					return false;
			}

			return true;
		}

		public static java.awt.Color getColorFromHtmlHexColorString(string value)
		{
			if (value == null)
				return null;

			value = value.Trim();
			var ind = value.IndexOf('#');
			if ((ind != -1) && (ind < (value.Length - 1)))
				value = value.Substring(ind + 1).Trim();

			if ((value.Length != 3) && (value.Length != 6))
				return null;

			var allowed = "0123456789abcdefABCDEF";
			for (var cnt = 0; cnt < value.Length; ++cnt)
			{
				if (allowed.IndexOf(value[cnt]) == -1)
					return null;
			}

			// Short form doubles each digit, so "abc" becomes "aabbcc" and decodes to 0xAABBCC.
			if (value.Length == 3)
			{
				var buf = new java.lang.StringBuffer(6);
				for (var cnt2 = 0; cnt2 < 3; ++cnt2)
				{
					buf.append(value[cnt2]);
					buf.append(value[cnt2]);
				}
				value = buf.ToString();
			}
			return java.awt.Color.decode("0x" + value);
		}

		public static bool isCssAbsRGBColorVal(string value)
		{
			// "rgb(0,0,0)" is the shortest accepted form, at 10 characters.
			if (value == null || value.Length < 10)
				return false;

			value = value.Trim().ToLower();
			if (value.LastIndexOf("rgb(", StringComparison.Ordinal) != 0 || value.IndexOf(")", StringComparison.Ordinal) != value.Length - 1)
				return false;
			var ind1 = value.IndexOf(',');
			// The first comma must leave at least one character after "rgb(", and the second must
			// come at least two places later.
			if (ind1 < 5)
				return false;
			var ind2 = value.IndexOf(',', ind1 + 2);
			if (ind2 < 7)
				return false;
			var buf = new java.lang.StringBuffer();
			// Each comma-separated part must be a plain non-negative integer after trimming. The
			// range 0 to 255 is not checked here.
			for (var cnt = 4; cnt < value.Length - 1; ++cnt)
			{
				var ch = value[cnt];
				if (ch == ',' || cnt == value.Length - 2)
				{
					if (cnt == value.Length - 2)
						buf.append(ch);

					if (!isNonNegIntNoFrac(buf.ToString().Trim()))
						return false;

					buf = new java.lang.StringBuffer();
				}
				else
					buf.append(ch);
			}
			return true;
		}

		public static java.awt.Color getColorFromCssAbsRGBColorVal(string value)
		{
			if (value == null)
				return null;

			value = value.Trim().ToLower();
			if (!isCssAbsRGBColorVal(value))
				return null;

			var nums = new java.util.ArrayList();
			var buf = new java.lang.StringBuffer();
			for (var cnt = 4; cnt < value.Length - 1; ++cnt)
			{
				var ch = value[cnt];
				if (ch == ',' || cnt == value.Length - 2)
				{
					if (cnt == value.Length - 2)
						buf.append(ch);

					var num = buf.ToString().Trim();
					if (isNonNegIntNoFrac(num))
						nums.add(System.Convert.ToInt32(num));

					buf = new java.lang.StringBuffer();
				}
				else
					buf.append(ch);
			}
			// Three numbers are present because isCssAbsRGBColorVal passed. A value over 255 makes
			// the Color constructor throw.
			var r = (int) nums.get(0);
			var g = (int) nums.get(1);
			var b = (int) nums.get(2);
			return new java.awt.Color(r, g, b);
		}

		/// <summary>
		/// Returns the leading optional '-' and digits, so "-12ab" gives "-12", "-" gives "-" and
		/// "abc" gives "".
		/// </summary>
		public static string getStartNumStr(string str)
		{
			if (str == null || str.Length == 0)
				return null;
			var cntStart = str[0] == '-' ? 1 : 0;
			while (cntStart < str.Length && char.IsDigit(str[cntStart]))
				++cntStart;
			return str.Substring(0, cntStart);
		}

		public static int getSurrogatableLength(string text, int offset)
		{
			return isSurrogateHigh(text[offset]) ? 2 : 1;
		}

		public static string getSurrogatableString(string text, int offset)
		{
			if (isSurrogateHigh(text[offset]))
				return text.Substring(offset, 2);
			return text.Substring(offset, 1);
		}

		public static bool isSurrogatePair(string text, int offset)
		{
			if (offset < 0 || offset > text.Length - 2)
				return false;
			return isSurrogateHigh(text[offset]) && isSurrogateLow(text[offset + 1]);
		}

		public static int getSurrogatableChar(string text, int offset)
		{
			if (isSurrogateHigh(text[offset]))
				return (text[offset] - 0xD800) * 0x400 + (text[offset + 1] - 0xDC00) + 0x10000;
			return text[offset];
		}

		public static bool isSplitCharacter(char ch)
		{
			int c = ch;
			// Control characters, space, '-' and soft hyphen (0xAD) are break points. Below 0x2E80
			// nothing else is.
			if (c <= ' ' || c == '-' || c == 0xAD)
				return true;
			if (c < 0x2E80)
				return false;
			return c < 0xD7A0
				|| (c >= 0xF900 && c < 0xFB00)
				|| (c >= 0xFE30 && c < 0xFE50)
				|| (c >= 0xFF61 && c < 0xFFA0);
		}

		/// <summary>
		/// Determines if two strings are both null or empty or if they are both non-null and non-empty, if they both have
		/// the same value. </summary>
		/// <param name="str1">    First string to compare.
		/// </param>
		/// <param name="str2">    Second string to compare.
		/// </param>
		/// <returns> true if the strings pass the equality test, false if they do not. </returns>
		public static bool equalsNullOrEmpty(string str1, string str2)
		{
			if (isNullOrEmpty(str1) && isNullOrEmpty(str2))
				return true;
			if (isNullOrEmpty(str1))
				return false;
			return str1.Equals(str2, StringComparison.Ordinal);
		}

		public static bool isSurrogateHigh(char ch)
		{
			int c = ch;
			return c >= 0xD800 && c <= 0xDBFF;
		}

		public static bool isSurrogateLow(char ch)
		{
			int c = ch;
			return c >= 0xDC00 && c <= 0xDFFF;
		}

		/// <summary>
		/// Un-escapes a string. </summary>
		/// <param name="str"> String to unescape. </param>
		/// <returns> the unescaped version of the string.
		/// </returns>
		/// <seealso cref= #escapeString(String, String) </seealso>
		/// <since> 2.10 </since>
		public static string unescapeString(string str)
		{
			// A backslash keeps the next character literally. A trailing lone backslash reads past
			// the end and throws.
			var ret = new java.lang.StringBuffer();
			for (var cnt = 0; cnt < str.Length; ++cnt)
			{
				var ch = str[cnt];
				if (ch != '\\')
					ret.append(ch);
				else
				{
					++cnt;
					ret.append(str[cnt]);
				}
			}

			return ret.ToString();
		}

		public static bool isTrueString(string str)
		{
			if (isNullOrEmpty(str))
				return false;

			// Compared lower-cased but untrimmed, so " yes" is false.
			var tmp = str.ToLower();
			switch (tmp)
			{
				case "true":
					return true;
				case "yes":
					return true;
				case "on":
					return true;
				case "1":
					return true;
				default:
					return false;
			}
		}

		public static bool isNullOrEmptyString(object o)
		{
			if (o == null || ((o is string) && o.Equals("")))
				return true;
			return false;
		}

		public static bool isVariableName(string name)
		{
			if (name == null || name.Length == 0)
				return false;
			if (char.IsDigit(name[0]) || name[0] == '-')
				return false;
			for (var cnt = 0; cnt < name.Length; ++cnt)
			{
				var ch = name[cnt];
				if (!char.IsLetterOrDigit(ch) && ch != '-' && ch != '_')
					return false;
			}
			return true;
		}

		/// <summary>
		/// Gets the value of a property in a connection string.
		/// </summary>
		/// <param name="connectionString"> the connection string.
		/// </param>
		/// <param name="propertyName"> the property name (ie "Catalog", "Provider").
		/// </param>
		/// <param name="numSemiColonsInUrl"> the number of semicolons that are in the url value.
		/// </param>
		/// <returns> The value, or null if not present. </returns>
		public static string getConnectionStringProperty(string connectionString, string propertyName, int numSemiColonsInUrl)
		{
			if (connectionString == null || connectionString == "")
				return connectionString;

			// Counts all ';'-separated pieces, including empty ones. With at most two pieces the
			// value is returned at once, with no URL joining.
			var numElements = connectionString.Split(';').Length;

			var numSemiColons = 0;
			var st = new java.util.StringTokenizer(connectionString, ";", false);
			var ret = new java.lang.StringBuilder();
			while (st.hasMoreTokens())
			{
				var prop = st.nextToken();
				var nameValue = prop.Split('=');
				if (nameValue.Length >= 2 && nameValue[0] == propertyName)
				{
					if (nameValue.Length == 2)
					{
						if (numElements <= 2)
							return nameValue[1];
						// The value may itself hold ';'. The next numSemiColonsInUrl tokens are
						// appended after it, each with its ';' separator.
						ret.append(nameValue[1]);
						continue;
					}
					else
					{ // needed because encrypted passwords may contain '='.
						var ind = prop.IndexOf('=');
						return prop.Substring(ind + 1);
					}
				}
				// Only tokens after the property's value are collected, and at most
				// numSemiColonsInUrl of them.
				if (ret.length() > 0 && numSemiColons < numSemiColonsInUrl)
				{
					ret.append(';').append(prop);
					numSemiColons++;
				}
			}
			return ret.length() <= 0 ? null : ret.ToString();
		}

		/// <summary>
		/// Builds a string with chars with '\' before each one added that we need to escape.
		/// </summary>
		/// <param name="ch"> char to be escaped.
		/// </param>
		/// <returns> the character, escaped if needed. </returns>
		public static string escapeRegEx(char ch)
		{
			var chi = ch;
			if (escapeChars.IndexOf(chi) != -1)
				return "\\" + chi;
			return "" + chi;
		}

		/// <summary>
		/// Does this string start with the following string? </summary>
		/// <returns> true if it has the prefix (case insensitive). </returns>
		public static bool startsWithIgnoreCase(string str, string prefix)
		{
			if (str.Length < prefix.Length)
				return false;
			for (var cnt = 0; cnt < prefix.Length; ++cnt)
			{
				if (char.ToLower(str[cnt]) != char.ToLower(prefix[cnt]))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Replaces occurrences in a StringBuffer. Case sensitive.
		/// </summary>
		/// <param name="text">    Text to apply the replace to.
		/// </param>
		/// <param name="strOld">  Old string to replace.
		/// </param>
		/// <param name="strNew">  New string to use.
		/// </param>
		/// <returns> the StringBuffer for caller convenience (call replace without having to create new variable) </returns>
		public static java.lang.StringBuffer replace(java.lang.StringBuffer text, string strOld, string strNew)
		{
			net.obteren.env.TRAP.trap();
			var cnt = 0;
			var len = strOld.Length;
			var len2 = strNew.Length;

			while (true)
			{
				// The search resumes after the inserted text, so replacement text is never
				// rescanned.
				cnt = text.ToString().IndexOf(strOld, cnt, StringComparison.Ordinal);
				if (cnt == -1)
					break;
				text.delete(cnt, cnt + len);
				text.insert(cnt, strNew);
				cnt += len2;
			}

			return text;
		}

		/// <summary>
		/// Replaces occurrences in a StringBuffer. Case sensitive.
		/// </summary>
		/// <param name="text">    Text to apply the replace to.
		/// </param>
		/// <param name="chOld">   Old character to replace.
		/// </param>
		/// <param name="chNew">   New character to use.
		/// </param>
		/// <returns> the StringBuffer for caller convenience (call replace without having to create new variable) </returns>
		public static java.lang.StringBuffer replace(java.lang.StringBuffer text, char chOld, char chNew)
		{
			net.obteren.env.TRAP.trap();

			for (var cnt = 0; cnt < text.length(); ++cnt)
			{
				var ch = text.charAt(cnt);
				if (ch == chOld)
					text.setCharAt(cnt, chNew);
			}

			return text;
		}

		public static bool isNonNegIntDigit(java.lang.Character c)
		{
			return nnIntDigitChars.contains(c);
		}

		/// <summary>
		/// Counts the number of times a character ocurs in the given string.
		/// </summary>
		/// <param name="str"> the string to check.
		/// </param>
		/// <param name="ch"> the character to check.
		/// </param>
		/// <returns> the number of occurances. </returns>
		public static int numOccurances(string str, char ch)
		{
			int ret = 0;
			var chi = ch;
			for (var cnt = 0; cnt < str.Length; ++cnt)
			{
				if (str[cnt] == chi)
					++ret;
			}
			return ret;
		}

		/// <summary>
		/// Backslashes are always escaped, so unescapeString returns the input.
		/// </summary>
		public static string escapeString(string str, string specialChars)
		{
			net.obteren.env.TRAP.trap(str.IndexOf('\\') != -1);

			var ret = new java.lang.StringBuffer();
			for (var cnt = 0; cnt < str.Length; ++cnt)
			{
				var ch = str[cnt];
				if (specialChars.IndexOf(ch) != -1 || ch == '\\')
					ret.append('\\');
				ret.append(ch);
			}
			return ret.ToString();
		}

		/// <summary>
		/// Updates a connection string. </summary>
		/// <param name="connectionString"> Connection string to process and update. </param>
		/// <param name="propertyName">     Property to find and update. </param>
		/// <param name="newValue">         New value to set.
		/// </param>
		/// <returns> the updated connection string </returns>
		public static string updateConnectionStringProperty(string connectionString, string propertyName, string newValue)
		{
			// Names match exactly. Every token with that name is replaced, and the result always
			// ends with ';'. A null or empty value removes the property.
			if (connectionString == null)
				connectionString = "";

			if (newValue == null || newValue.Length == 0)
				return removeConnectionStringProperty(connectionString, propertyName);

			var buf = new java.lang.StringBuilder();
			var foundIt = false;

			// start new
			var st = new java.util.StringTokenizer(connectionString, ";", false);
			while (st.hasMoreTokens())
			{
				var prop = st.nextToken();
				var nameValue = prop.Split('=');
				// A token without '=' is compared as a whole name.
				if (nameValue[0] != propertyName) // not the property name
					buf.append(prop).append(';');
				else
				{ // ok, we found it
					buf.append(nameValue[0]).append('=');
					buf.append(newValue).append(';');
					foundIt = true;
				}
			}

			// if we didn't find it, append it to the end
			if (!foundIt)
				buf.append(propertyName).append('=').append(newValue).append(';');

			// and return it
			return buf.ToString();
		}

		/// <summary>
		/// Removes a property from a connection string.
		/// </summary>
		/// <param name="connectionString"> Connection string to process. </param>
		/// <param name="propertyName">     Property to remove. </param>
		/// <returns> the connection string without the property. </returns>
		public static string removeConnectionStringProperty(string connectionString, string propertyName)
		{
			if (connectionString == null || connectionString.Length == 0)
				return connectionString;

			var buf = new java.lang.StringBuilder();
			var st = new java.util.StringTokenizer(connectionString, ";", false);
			while (st.hasMoreTokens())
			{
				var prop = st.nextToken();
				// Every token with that name is removed. The output ends with ';' unless nothing
				// remains.
				var nameValue = prop.Split('=');
				if (nameValue[0] == propertyName)
					continue;
				buf.append(prop).append(';');
			}
			return buf.ToString();
		}

		/// <summary>
		/// Compares two versions (must be a string of integers separated by dots - ie 1.3.2).
		/// </summary>
		/// <param name="version1"> the first version.
		/// </param>
		/// <param name="version2"> the second version.
		/// @return </param>
		public static int compareVersions(string version1, string version2)
		{
			net.obteren.env.TRAP.trap();
			var s1 = version1.Split('.');
			var s2 = version2.Split('.');
			var num = Math.Min(s1.Length, s2.Length);

			for (var cnt = 0; cnt < num; ++cnt)
			{
				// Parts compare as numbers, so "1.10" is greater than "1.9". A part that is not an
				// integer throws.
				var i = System.Convert.ToInt32(s1[cnt]) - System.Convert.ToInt32(s2[cnt]);
				if (i < 0)
					return -1;
				if (i > 0)
					return 1;
			}

			// With equal common parts the longer version is greater, so "1.2.0" is greater than
			// "1.2".
			if (s1.Length > num)
				return 1;
			if (s1.Length < s2.Length)
				return -1;
			return 0;
		}
	}
}
