// Replacement for JSON-java: org.json.XML.toString, XML text of JSON values as JSON-java writes it: each name of an
// object becomes an element of that name around its value; an array repeats the element of its name once per item
// (an array in an array is written inside one element of the name); an empty text gives an empty element; the values
// of a name "content" are written as bare text (those of an array on lines of their own); a value with no name is
// written in an element "array" when it is an array's item, else as quoted text. Text is escaped for XML.

namespace org.json
{
	public class XML : java.lang.Object
	{
		public static string toString(object @object)
		{
			return toString(@object, null);
		}

		public static string toString(object @object, string tagName)
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			if (@object is JSONObject jo)
			{
				if (tagName != null)
				{
					sb.Append('<').Append(tagName).Append('>');
				}
				java.util.Iterator keys = jo.keys();
				while (keys.hasNext())
				{
					string key = (string)keys.next();
					object value = jo.opt(key) ?? "";
					if (key == "content")
					{
						if (value is JSONArray content)
						{
							for (int i = 0; i < content.length(); i++)
							{
								if (i > 0)
								{
									sb.Append('\n');
								}
								sb.Append(escape(java.lang.Object.instancehelper_toString(content.get(i))));
							}
						}
						else
						{
							sb.Append(escape(java.lang.Object.instancehelper_toString(value)));
						}
					}
					else if (value is JSONArray array)
					{
						for (int i = 0; i < array.length(); i++)
						{
							object item = array.get(i);
							if (item is JSONArray)
							{
								sb.Append('<').Append(key).Append('>').Append(toString(item)).Append("</").Append(key).Append('>');
							}
							else
							{
								sb.Append(toString(item, key));
							}
						}
					}
					else if ("".Equals(value))
					{
						sb.Append('<').Append(key).Append("/>");
					}
					else
					{
						sb.Append(toString(value, key));
					}
				}
				if (tagName != null)
				{
					sb.Append("</").Append(tagName).Append('>');
				}
				return sb.ToString();
			}
			if (@object is JSONArray items)
			{
				for (int i = 0; i < items.length(); i++)
				{
					sb.Append(toString(items.get(i), tagName ?? "array"));
				}
				return sb.ToString();
			}
			string text = @object == null ? "null" : escape(java.lang.Object.instancehelper_toString(@object));
			if (tagName == null)
			{
				return "\"" + text + "\"";
			}
			if (text.Length == 0)
			{
				return "<" + tagName + "/>";
			}
			return "<" + tagName + ">" + text + "</" + tagName + ">";
		}

		// & < > " ' as entities, control characters (but tab, line feed and carriage return) as character references.
		public static string escape(string text)
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder(text.Length);
			foreach (char c in text)
			{
				switch (c)
				{
					case '&':
						sb.Append("&amp;");
						break;
					case '<':
						sb.Append("&lt;");
						break;
					case '>':
						sb.Append("&gt;");
						break;
					case '"':
						sb.Append("&quot;");
						break;
					case '\'':
						sb.Append("&apos;");
						break;
					default:
						if (c < 0x20 && c != '\t' && c != '\n' && c != '\r')
						{
							sb.Append("&#x").Append(((int)c).ToString("x")).Append(';');
						}
						else
						{
							sb.Append(c);
						}
						break;
				}
			}
			return sb.ToString();
		}
	}
}
