// Replacement for Jayway JsonPath: com.jayway.jsonpath.internal.Utils, the member the engine calls.

namespace com.jayway.jsonpath.@internal
{
	public sealed class Utils : java.lang.Object
	{
		private Utils()
		{
		}

		// Escapes a text for a quoted string of a path, as Java source escapes it: characters above 0x7f as \uXXXX,
		// control characters as \b \n \t \f \r or \uXXXX, and " \ / with a backslash; ' too when escapeSingleQuote.
		public static string escape(string str, bool escapeSingleQuote)
		{
			if (str == null)
			{
				return null;
			}
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder(str.Length * 2);
			foreach (char ch in str)
			{
				if (ch > 0x7f)
				{
					sb.Append("\\u").Append(((int)ch).ToString("X4"));
				}
				else if (ch < 32)
				{
					switch (ch)
					{
						case '\b':
							sb.Append("\\b");
							break;
						case '\n':
							sb.Append("\\n");
							break;
						case '\t':
							sb.Append("\\t");
							break;
						case '\f':
							sb.Append("\\f");
							break;
						case '\r':
							sb.Append("\\r");
							break;
						default:
							sb.Append("\\u").Append(((int)ch).ToString("X4"));
							break;
					}
				}
				else
				{
					switch (ch)
					{
						case '\'':
							if (escapeSingleQuote)
							{
								sb.Append('\\');
							}
							sb.Append('\'');
							break;
						case '"':
							sb.Append("\\\"");
							break;
						case '\\':
							sb.Append("\\\\");
							break;
						case '/':
							sb.Append("\\/");
							break;
						default:
							sb.Append(ch);
							break;
					}
				}
			}
			return sb.ToString();
		}
	}
}
