// Replacement for the Java runtime (JDK): the javax.xml.bind.Unmarshaller a JAXBContext makes. It reads SAX events
// (through its handler) or a StAX reader into objects of the context's classes.

namespace javax.xml.bind
{
	internal sealed class XmlUnmarshaller : java.lang.Object, Unmarshaller
	{
		internal readonly XmlBinding binding;

		internal XmlUnmarshaller(XmlBinding binding)
		{
			this.binding = binding;
		}

		public UnmarshallerHandler getUnmarshallerHandler()
		{
			return new XmlUnmarshallerHandler(this);
		}

		/// <summary>
		/// Unlike JAXB, which stops at the end tag of the element it starts on, this reads the
		/// reader to its end, and it refuses any reader but SystemXmlStreamReader.
		/// </summary>
		public object unmarshal(javax.xml.stream.XMLStreamReader reader)
		{
			javax.xml.stream.SystemXmlStreamReader source = reader as javax.xml.stream.SystemXmlStreamReader;
			if (source == null)
				throw new JAXBException("unsupported XMLStreamReader");
			XmlUnmarshallerHandler handler = new XmlUnmarshallerHandler(this);
			global::System.Xml.XmlReader r = source.reader;
			try
			{
				while (r.Read())
				{
					switch (r.NodeType)
					{
						case global::System.Xml.XmlNodeType.Element:
							bool empty = r.IsEmptyElement;
							global::System.Collections.Generic.List<string[]> attributes = new global::System.Collections.Generic.List<string[]>();
							for (bool more = r.MoveToFirstAttribute(); more; more = r.MoveToNextAttribute())
								attributes.Add(new[] { r.Name, r.Value });
							r.MoveToElement();
							handler.start(r.LocalName, attributes);
							if (empty)
								handler.end();
							break;
						case global::System.Xml.XmlNodeType.EndElement:
							handler.end();
							break;
						case global::System.Xml.XmlNodeType.Text:
						case global::System.Xml.XmlNodeType.CDATA:
						case global::System.Xml.XmlNodeType.Whitespace:
						case global::System.Xml.XmlNodeType.SignificantWhitespace:
							handler.text(r.Value);
							break;
					}
				}
			}
			catch (global::System.Xml.XmlException e)
			{
				throw new JAXBException(e.Message, e);
			}
			return handler.getResult();
		}
	}
}
