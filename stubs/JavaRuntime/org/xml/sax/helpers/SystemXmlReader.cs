// Replacement for the Java runtime (JDK): the SAX parser behind XMLReaderFactory and SAXParser (not a JDK type), reading with System.Xml.XmlReader and reporting SAX events.

using System.Collections.Generic;
using System.Xml;

namespace org.xml.sax.helpers
{
	/// <summary>
	/// Parsing goes through System.Xml.XmlReader, which always checks namespaces, so a document
	/// with an undeclared prefix fails here even with the namespaces feature off, where the JDK's
	/// non-namespace parser reads it.
	/// </summary>
	internal sealed class SystemXmlReader : java.lang.Object, XMLReader
	{
		internal const string Namespaces = "http://xml.org/sax/features/namespaces";

		internal const string NamespacePrefixes = "http://xml.org/sax/features/namespace-prefixes";

		internal const string DisallowDoctype = "http://apache.org/xml/features/disallow-doctype-decl";

		internal const string ExternalGeneralEntities = "http://xml.org/sax/features/external-general-entities";

		internal const string ExternalParameterEntities = "http://xml.org/sax/features/external-parameter-entities";

		internal const string LoadExternalDtd = "http://apache.org/xml/features/nonvalidating/load-external-dtd";

		internal const string Validation = "http://xml.org/sax/features/validation";

		internal const string SecureProcessing = "http://javax.xml.XMLConstants/feature/secure-processing";

		// The features this parser knows, with their values.
		private readonly Dictionary<string, bool> features;

		private ContentHandler contentHandler;

		internal SystemXmlReader(bool namespaceAware)
		{
			features = defaultFeatures(namespaceAware);
		}

		internal SystemXmlReader(Dictionary<string, bool> features)
		{
			this.features = new Dictionary<string, bool>(features);
		}

		internal static Dictionary<string, bool> defaultFeatures(bool namespaceAware)
		{
			return new Dictionary<string, bool>
			{
				{ Namespaces, namespaceAware },
				{ NamespacePrefixes, !namespaceAware },
				{ DisallowDoctype, false },
				{ ExternalGeneralEntities, true },
				{ ExternalParameterEntities, true },
				{ LoadExternalDtd, true },
				{ Validation, false },
				{ SecureProcessing, true }
			};
		}

		// Checks a feature name and value as the JDK's parser does: unknown names are not recognized, validation is not supported.
		internal static void checkFeature(string name, bool value)
		{
			if (name == null)
			{
				throw new java.lang.NullPointerException();
			}
			// Only these eight feature names are recognized, and validation cannot be turned on;
			// the JDK parser knows more names, such as string-interning, and takes validation
			// true.
			if (!defaultFeatures(true).ContainsKey(name))
			{
				throw new SAXNotRecognizedException("Feature '" + name + "' is not recognized.");
			}
			if (name == Validation && value)
			{
				throw new SAXNotSupportedException("Feature '" + name + "' is not supported.");
			}
		}

		public void setFeature(string name, bool value)
		{
			checkFeature(name, value);
			features[name] = value;
		}

		public void setContentHandler(ContentHandler handler)
		{
			contentHandler = handler;
		}

		// The System.Xml settings for a set of SAX features.
		internal static XmlReaderSettings settings(Dictionary<string, bool> features)
		{
			var settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			settings.IgnoreWhitespace = false;
			settings.IgnoreProcessingInstructions = false;
			// External-parameter-entities and secure-processing are stored but read nowhere, so
			// setting them changes nothing, while in the JDK secure processing sets entity
			// expansion limits.
			settings.DtdProcessing = features[DisallowDoctype] ? DtdProcessing.Prohibit : DtdProcessing.Parse;
			settings.XmlResolver = features[ExternalGeneralEntities] || features[LoadExternalDtd] ? new XmlUrlResolver() : null;
			return settings;
		}

		// Opens what an input source names: its character stream, its byte stream, or the file or URL of its system id.
		internal static XmlReader open(InputSource input, XmlReaderSettings settings)
		{
			string systemId = input.getSystemId();
			java.io.InputStream stream = input.getByteStream();
			if (stream == null)
			{
				if (systemId == null)
				{
					throw new java.net.MalformedURLException("no protocol: null");
				}
				stream = openSystemId(systemId);
				settings = settings.Clone();
				settings.CloseInput = true;
			}
			return XmlReader.Create(new java.io.Streams.InputStreamAdapter(stream, settings.CloseInput), settings, systemId);
		}

		private static java.io.InputStream openSystemId(string systemId)
		{
			int colon = systemId.IndexOf(':');
			if (colon > 1)
			{
				return new java.net.URL(systemId).openStream();
			}
			return new java.io.FileInputStream(systemId);
		}

		// An XmlException as the SAXParseException a Java parser throws.
		internal static SAXParseException parseException(XmlException e, string systemId)
		{
			string message = e.Message;
			if (message.IndexOf("DTD is prohibited", global::System.StringComparison.Ordinal) >= 0)
			{
				message = "DOCTYPE is disallowed when the feature \"" + DisallowDoctype + "\" set to true.";
			}
			return new SAXParseException(message, null, systemId, e.LineNumber, e.LinePosition, e);
		}

		public void parse(InputSource input)
		{
			bool namespaces = features[Namespaces];
			bool prefixes = features[NamespacePrefixes] || !namespaces;
			ContentHandler handler = contentHandler;
			XmlReader reader = null;
			try
			{
				reader = open(input, settings(features));
				handler?.startDocument();
				var openElements = new Stack<List<string>>();
				while (reader.Read())
				{
					switch (reader.NodeType)
					{
						case XmlNodeType.Element:
						{
							var mappings = new List<string>();
							var atts = new AttributeList();
							string uri = namespaces ? reader.NamespaceURI : "";
							string localName = namespaces ? reader.LocalName : "";
							string qName = reader.Name;
							bool empty = reader.IsEmptyElement;
							if (reader.MoveToFirstAttribute())
							{
								do
								{
									bool xmlns = reader.Name == "xmlns" || reader.Name.StartsWith("xmlns:");
									if (xmlns && namespaces)
									{
										string prefix = reader.Name == "xmlns" ? "" : reader.LocalName;
										mappings.Add(prefix);
										handler?.startPrefixMapping(prefix, reader.Value);
									}
									if (!xmlns || prefixes)
									{
										atts.add(namespaces && !xmlns ? reader.NamespaceURI : "", namespaces && !xmlns ? reader.LocalName : "", reader.Name, reader.Value);
									}
								}
								while (reader.MoveToNextAttribute());
								reader.MoveToElement();
							}
							handler?.startElement(uri, localName, qName, atts);
							if (empty)
							{
								handler?.endElement(uri, localName, qName);
								endMappings(handler, mappings);
							}
							else
							{
								openElements.Push(mappings);
							}
							break;
						}
						case XmlNodeType.EndElement:
							handler?.endElement(namespaces ? reader.NamespaceURI : "", namespaces ? reader.LocalName : "", reader.Name);
							endMappings(handler, openElements.Pop());
							break;
						case XmlNodeType.Text:
						case XmlNodeType.CDATA:
						case XmlNodeType.Whitespace:
						case XmlNodeType.SignificantWhitespace:
							if (openElements.Count > 0 && handler != null)
							{
								char[] chars = reader.Value.ToCharArray();
								handler.characters(chars, 0, chars.Length);
							}
							break;
						case XmlNodeType.ProcessingInstruction:
							handler?.processingInstruction(reader.Name, reader.Value);
							break;
					}
				}
				handler?.endDocument();
			}
			catch (XmlException e)
			{
				throw parseException(e, input.getSystemId());
			}
			finally
			{
				reader?.Dispose();
			}
		}

		private static void endMappings(ContentHandler handler, List<string> mappings)
		{
			if (handler != null)
			{
				foreach (string prefix in mappings)
				{
					handler.endPrefixMapping(prefix);
				}
			}
		}

		// The attributes of one start tag.
		private sealed class AttributeList : java.lang.Object, Attributes
		{
			private readonly List<string[]> list = new List<string[]>();

			internal void add(string uri, string localName, string qName, string value)
			{
				list.Add(new[] { uri, localName, qName, value });
			}

			public int getLength()
			{
				return list.Count;
			}

			private string part(int index, int which)
			{
				return index >= 0 && index < list.Count ? list[index][which] : null;
			}

			public string getURI(int index)
			{
				return part(index, 0);
			}

			public string getLocalName(int index)
			{
				return part(index, 1);
			}

			public string getQName(int index)
			{
				return part(index, 2);
			}

			public string getValue(int index)
			{
				return part(index, 3);
			}
		}
	}
}
