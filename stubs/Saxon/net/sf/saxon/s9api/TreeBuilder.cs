// Replacement for Saxon's API over XPath2: the receiver of a SAX parse that builds its XmlDocument.

using System.Text;
using System.Xml;

namespace net.sf.saxon.s9api
{
	/// <summary>
	/// Builds the XmlDocument from SAX events. Each startElement appends under the current node and
	/// descends; endElement climbs back. Character events are buffered until the next element, end
	/// tag, processing instruction or end of document, then appended as one text node.
	/// </summary>
	internal sealed class TreeBuilder : java.lang.Object, org.xml.sax.ContentHandler
	{
		private const string XmlnsUri = "http://www.w3.org/2000/xmlns/";

		private readonly bool stripWhitespace;

		private readonly XmlDocument document = new XmlDocument { PreserveWhitespace = true };

		private XmlNode current;

		private readonly StringBuilder text = new StringBuilder();

		// The namespaces the next element declares: prefix, URI.
		private readonly global::System.Collections.Generic.List<string[]> mappings = new global::System.Collections.Generic.List<string[]>();

		internal TreeBuilder(bool stripWhitespace)
		{
			this.stripWhitespace = stripWhitespace;
			current = document;
		}

		internal XmlDocument getDocument()
		{
			return document;
		}

		public void startDocument()
		{
		}

		public void endDocument()
		{
			flushText();
		}

		public void startPrefixMapping(string prefix, string uri)
		{
			mappings.Add(new[] { prefix, uri });
		}

		public void endPrefixMapping(string prefix)
		{
		}

		public void startElement(string uri, string localName, string qName, org.xml.sax.Attributes atts)
		{
			flushText();
			XmlElement element = document.CreateElement(prefixOf(qName), string.IsNullOrEmpty(localName) ? qName : localName, uri ?? "");
			foreach (string[] mapping in mappings)
			{
				XmlAttribute xmlns = mapping[0].Length == 0 ? document.CreateAttribute("xmlns", XmlnsUri) : document.CreateAttribute("xmlns", mapping[0], XmlnsUri);
				xmlns.Value = mapping[1];
				element.Attributes.Append(xmlns);
			}
			mappings.Clear();
			for (int i = 0; i < atts.getLength(); i++)
			{
				string name = atts.getQName(i);
				if (name == "xmlns" || name.StartsWith("xmlns:", global::System.StringComparison.Ordinal))
				{
					continue;
				}
				string local = atts.getLocalName(i);
				XmlAttribute attribute = document.CreateAttribute(prefixOf(name), string.IsNullOrEmpty(local) ? name : local, atts.getURI(i) ?? "");
				attribute.Value = atts.getValue(i);
				element.Attributes.Append(attribute);
			}
			current.AppendChild(element);
			current = element;
		}

		private static string prefixOf(string qName)
		{
			int colon = qName.IndexOf(':');
			return colon < 0 ? "" : qName.Substring(0, colon);
		}

		public void endElement(string uri, string localName, string qName)
		{
			flushText();
			current = current.ParentNode;
		}

		public void characters(char[] ch, int start, int length)
		{
			text.Append(ch, start, length);
		}

		public void processingInstruction(string target, string data)
		{
			flushText();
			current.AppendChild(document.CreateProcessingInstruction(target, data));
		}

		// Adjacent character events make one text node; a whitespace-only one is dropped when stripping.
		private void flushText()
		{
			if (text.Length == 0)
			{
				return;
			}
			string value = text.ToString();
			text.Clear();
			if (stripWhitespace && value.Trim(' ', '\t', '\r', '\n').Length == 0)
			{
				return;
			}
			current.AppendChild(document.CreateTextNode(value));
		}
	}
}
