// Replacement for Apache HttpClient 4: org.apache.http.message.BasicHeader, a header of a message; its elements are
// parsed from the value: elements are separated by ',', parameters by ';', values may be quoted.

namespace org.apache.http.message
{
	/// <summary>
	/// Keeps a header's name and raw value, and parses the value into elements only when
	/// getElements is called, splitting on commas and then semicolons that lie outside quotes.
	/// </summary>
	public class BasicHeader : java.lang.Object, org.apache.http.Header
	{
		private readonly string name;

		private readonly string value;

		/// <summary>
		/// A null name is stored as given in this stub, unlike HttpClient, which throws
		/// IllegalArgumentException.
		/// </summary>
		public BasicHeader(string name, string value)
		{
			this.name = name;
			this.value = value;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual string getValue()
		{
			return value;
		}

		public virtual org.apache.http.HeaderElement[] getElements()
		{
			global::System.Collections.Generic.List<org.apache.http.HeaderElement> elements = new global::System.Collections.Generic.List<org.apache.http.HeaderElement>();
			if (value == null)
			{
				return elements.ToArray();
			}
			foreach (string element in splitOutsideQuotes(value, ','))
			{
				global::System.Collections.Generic.List<org.apache.http.NameValuePair> pairs = new global::System.Collections.Generic.List<org.apache.http.NameValuePair>();
				foreach (string part in splitOutsideQuotes(element, ';'))
				{
					string trimmed = part.Trim();
					int eq = trimmed.IndexOf('=');
					string pairName = (eq < 0 ? trimmed : trimmed.Substring(0, eq)).Trim();
					string pairValue = eq < 0 ? null : unquote(trimmed.Substring(eq + 1).Trim());
					if (pairName.Length > 0 || pairs.Count > 0)
					{
						pairs.Add(new BasicNameValuePair(pairName, pairValue));
					}
				}
				if (pairs.Count > 0)
				{
					elements.Add(new BasicHeaderElement(pairs[0].getName(), pairs[0].getValue(), pairs.GetRange(1, pairs.Count - 1).ToArray()));
				}
			}
			return elements.ToArray();
		}

		public override string toString()
		{
			return name + ": " + (value ?? "");
		}

		private static global::System.Collections.Generic.List<string> splitOutsideQuotes(string text, char separator)
		{
			global::System.Collections.Generic.List<string> parts = new global::System.Collections.Generic.List<string>();
			bool quoted = false;
			int start = 0;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '"')
				{
					quoted = !quoted;
				}
				else if (c == '\\' && quoted)
				{
					i++;
				}
				else if (c == separator && !quoted)
				{
					parts.Add(text.Substring(start, i - start));
					start = i + 1;
				}
			}
			parts.Add(text.Substring(start));
			return parts;
		}

		private static string unquote(string text)
		{
			if (text.Length < 2 || text[0] != '"' || text[text.Length - 1] != '"')
			{
				return text;
			}
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			for (int i = 1; i < text.Length - 1; i++)
			{
				if (text[i] == '\\' && i + 1 < text.Length - 1)
				{
					i++;
				}
				sb.Append(text[i]);
			}
			return sb.ToString();
		}
	}
}
