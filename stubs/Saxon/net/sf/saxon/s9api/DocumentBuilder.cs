// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.DocumentBuilder, which parses a source into a document (a System.Xml XmlDocument) and validates it.

using System.Xml;

namespace net.sf.saxon.s9api
{
	public class DocumentBuilder : java.lang.Object
	{
		private readonly Processor processor;

		private WhitespaceStrippingPolicy whitespacePolicy;

		private SchemaValidator schemaValidator;

		internal DocumentBuilder(Processor processor)
		{
			this.processor = processor;
		}

		public virtual void setWhitespaceStrippingPolicy(WhitespaceStrippingPolicy policy)
		{
			whitespacePolicy = policy;
		}

		// Documents are validated with it as they are built (null: not validated).
		public virtual void setSchemaValidator(SchemaValidator validator)
		{
			schemaValidator = validator;
		}

		// Parses the source with its SAX reader (the default reader where it names none, or for a stream source)
		// and gives its document node.
		public virtual XdmNode build(javax.xml.transform.Source source)
		{
			org.xml.sax.XMLReader reader;
			org.xml.sax.InputSource input;
			if (source is javax.xml.transform.sax.SAXSource sax)
			{
				reader = sax.getXMLReader() ?? org.xml.sax.helpers.XMLReaderFactory.createXMLReader();
				input = sax.getInputSource();
			}
			else if (source is javax.xml.transform.stream.StreamSource stream)
			{
				reader = org.xml.sax.helpers.XMLReaderFactory.createXMLReader();
				input = stream.getInputStream() != null ? new org.xml.sax.InputSource(stream.getInputStream()) : new org.xml.sax.InputSource(stream.getSystemId());
			}
			else
			{
				throw new java.lang.IllegalArgumentException("Unknown kind of source: " + java.lang.Object.instancehelper_getClass(source).getName());
			}
			var builder = new TreeBuilder(whitespacePolicy == WhitespaceStrippingPolicy.ALL);
			reader.setContentHandler(builder);
			try
			{
				reader.parse(input);
			}
			catch (java.lang.Exception e) when (e is org.xml.sax.SAXException || e is java.io.IOException)
			{
				throw new SaxonApiException(e.getMessage(), e);
			}
			XmlDocument document = builder.getDocument();
			schemaValidator?.validate(document);
			return new XdmNode(document.CreateNavigator());
		}
	}
}
