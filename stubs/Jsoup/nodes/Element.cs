// Replacement for jsoup's org.jsoup.nodes.Element (only the members the engine calls).
namespace org.jsoup.nodes
{
	public class Element : Node
	{
		internal Element(HtmlAgilityPack.HtmlNode node, bool xml) : base(node, xml)
		{
		}

		/// <summary>
		/// The tag name: as written for the XML parser, lower case for the HTML parser.
		/// </summary>
		public virtual string tagName()
		{
			return xml ? node.OriginalName : node.Name;
		}

		/// <summary>
		/// The value of the attribute (character references decoded), or "" when the element has
		/// none of that name. Names match without case.
		/// </summary>
		public virtual string attr(string attributeKey)
		{
			var attribute = node.Attributes[attributeKey];
			if (attribute == null)
			{
				return "";
			}
			return HtmlAgilityPack.HtmlEntity.DeEntitize(attribute.Value) ?? "";
		}

		/// <summary>
		/// The data of a script or style element (its content as written); "" for other elements.
		/// </summary>
		public virtual string data()
		{
			string name = node.Name;
			if (name == "script" || name == "style")
			{
				return node.InnerHtml ?? "";
			}
			return "";
		}

		/// <summary>
		/// This element and every element below it, in document order.
		/// </summary>
		public virtual org.jsoup.select.Elements getAllElements()
		{
			var result = new org.jsoup.select.Elements();
			collect(this, result);
			return result;
		}

		private static void collect(Element element, org.jsoup.select.Elements result)
		{
			result.add(element);
			java.util.Iterator it = element.childNodes().iterator();
			while (it.hasNext())
			{
				object child = it.next();
				if (child is Element)
				{
					collect((Element)child, result);
				}
			}
		}

		internal static string normaliseWhitespace(string text)
		{
			var sb = new System.Text.StringBuilder(text.Length);
			bool lastWhite = false;
			foreach (char c in text)
			{
				if (c == ' ' || c == '\t' || c == '\n' || c == '\r' || c == '\f')
				{
					if (!lastWhite)
					{
						sb.Append(' ');
					}
					lastWhite = true;
				}
				else
				{
					sb.Append(c);
					lastWhite = false;
				}
			}
			return sb.ToString();
		}
	}
}
