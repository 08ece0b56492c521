/*
 * Wraps another SAX parser and checks what it parses against schemas held by the configuration,
 * before handing the events on to the client's content handler. Each parse call first runs
 * setValidator, which builds a new chain: parser, then ReceivingContentHandler, then the
 * configuration's document validator, then either the client handler behind a ContentHandlerProxy
 * or a Sink that discards everything. Feature and property names under the Saxon prefix are read
 * from or written to the configuration. Schema-location properties load schemas, and four
 * validation features are dropped. The remaining names, and the entity, DTD and error handlers, go
 * to the wrapped parser.
 */
using com.weldelia.config;
using IKVM.Attributes;
using java.lang;
using javax.xml.transform.stream;
using net.sf.saxon.@event;
using net.sf.saxon.lib;
using net.sf.saxon.s9api;
using net.sf.saxon.type;
using org.xml.sax;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.jaxp
{
	[Implements(new string[] { "org.xml.sax.XMLReader" })]
	public class ValidatingReader : object, XMLReader
	{
		// Supplies the pipeline, schemas, validator and Saxon-prefixed settings.
		private EnterpriseConfiguration config;
		// Its content handler slot is overwritten on every parse.
		private XMLReader parser;
		// Kept here rather than on the parser, because the parser's slot holds the
		// ReceivingContentHandler.
		private ContentHandler contentHandler;

		
		[LineNumberTable(new byte[] { 159, 190, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ValidatingReader(EnterpriseConfiguration config)
			: this(config, config.getSourceParser())
		{
		}

		[LineNumberTable(new byte[] { 11, 104, 103, 135 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ValidatingReader(EnterpriseConfiguration config, XMLReader parser)
		{
			this.config = config;
			this.parser = parser;
		}

		
		// Must run before each parse, because it reads the current content and error handlers and
		// installs a fresh chain on the parser.
		[LineNumberTable(new byte[] { 161, 3, 108, 107, 182, 104, 137, 102, 108, 103, 162, 103, 103, 120, 118, 118, 139, 159, 17, 103, 127, 1, 105, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setValidator(string systemId)
		{
			PipelineConfiguration pipe = config.makePipelineConfiguration();
			pipe.setHostLanguage(HostLanguage.XML_SCHEMA);
			// Validation errors go to whatever error handler the parser has at this moment, so
			// setErrorHandler only counts if it is called before parse.
			pipe.setErrorReporter(new SchemaFactoryImpl.ErrorReporterWrappingErrorHandler(parser.getErrorHandler()));
			Receiver curDest;
			// With no content handler set, validated events are thrown away, and the parse serves
			// only to report errors.
			if (contentHandler == null)
			{
				curDest = new net.sf.saxon.@event.Sink(pipe);
			}
			else
			{
				ContentHandlerProxy proxy = new ContentHandlerProxy();
				proxy.setUnderlyingContentHandler(contentHandler);
				proxy.setPipelineConfiguration(pipe);
				curDest = proxy;
			}
			ParseOptions parseOptions = pipe.getParseOptions();
			parseOptions.setCheckEntityReferences(true);
			// A configured mode of 2 is passed through; every other value, including 0, becomes 1.
			parseOptions.setSchemaValidationMode((config.getSchemaValidationMode() != 2) ? 1 : 2);
			parseOptions.setTopLevelElement(config.getParseOptions().getTopLevelElement());
			parseOptions.setTopLevelType(config.getParseOptions().getTopLevelType());
			// No whitespace is stripped from any element before validation.
			parseOptions.setSpaceStrippingRule(net.sf.saxon.om.NoElementsSpaceStrippingRule.getInstance());
			Receiver validator = config.getDocumentValidator(curDest, systemId, parseOptions, null);
			ReceivingContentHandler receivingContentHandler = new ReceivingContentHandler();
			// Shares the pipeline configuration built above, whichever destination was chosen.
			receivingContentHandler.setPipelineConfiguration(curDest.getPipelineConfiguration());
			receivingContentHandler.setReceiver(validator);
			parser.setContentHandler(receivingContentHandler);
		}

		[LineNumberTable(new byte[] { 159, 177, 141 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ValidatingReader()
			: this(new EnterpriseConfiguration())
		{
		}

		[LineNumberTable(new byte[] { 28, 144, 109, 104, 142, 159, 30, 97, 177 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"org.xml.sax.SAXNotRecognizedException",
			"org.xml.sax.SAXNotSupportedException"
		})]
		public virtual bool getFeature(string name)
		{
			// A Saxon-prefixed name is answered from the configuration. A non-Boolean value, or an
			// IllegalArgumentException for an unknown name, becomes SAXNotRecognizedException.
			if (String.instancehelper_startsWith(name, "http://saxon.sf.net/"))
			{
				try
				{
					object value = config.getConfigurationProperty(name);
					Boolean flag = value as Boolean;
					if (flag != null)
					{
						return flag.booleanValue();
					}
					string message = new StringBuilder().append("Feature name ").append(name).append(" is recognized, but is not boolean").toString();
					throw new SAXNotRecognizedException(message);
				}
				catch (IllegalArgumentException ex)
				{
					throw new SAXNotRecognizedException(ex.getMessage());
				}
			}
			// All other feature names are answered by the wrapped parser.
			return parser.getFeature(name);
		}
		
		[LineNumberTable(new byte[] { 159, 116, 162, 141, 191, 0, 2, 97, 145, 143, 143, 143, 175, 141 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"org.xml.sax.SAXNotRecognizedException",
			"org.xml.sax.SAXNotSupportedException"
		})]
		public virtual void setFeature(string name, bool value)
		{
			if (String.instancehelper_startsWith(name, "http://saxon.sf.net/"))
			{
				try
				{
					config.setBooleanProperty(name, value);
				}
				catch (IllegalArgumentException ex)
				{
					throw new SAXNotRecognizedException(ex.getMessage());
				}
				return;
			}
			// These four names are accepted and silently ignored, so the wrapped parser's own
			// settings stay as they were. getFeature still reports the parser's value for them.
			if (String.instancehelper_equals(name, "http://xml.org/sax/features/validation") || String.instancehelper_equals(name, "http://apache.org/xml/features/validation/schema") || String.instancehelper_equals(name, "http://apache.org/xml/features/validation/schema-full-checking") || String.instancehelper_equals(name, "http://apache.org/xml/features/disallow-doctype-decl"))
			{
				return;
			}
			parser.setFeature(name, value);
		}

		[LineNumberTable(new byte[] { 87, 141, 127, 3, 97, 177 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"org.xml.sax.SAXNotRecognizedException",
			"org.xml.sax.SAXNotSupportedException"
		})]
		public virtual object getProperty(string name)
		{
			if (String.instancehelper_startsWith(name, "http://saxon.sf.net/"))
			{
				try
				{
					return config.getConfigurationProperty(name);
				}
				catch (IllegalArgumentException ex)
				{
					throw new SAXNotRecognizedException(ex.getMessage());
				}
			}
			return parser.getProperty(name);
		}
		
		[LineNumberTable(new byte[]
		{
			118, 141, 191, 0, 5, 97, 145, 141, 191, 9,
			5, 97, 159, 11, 112, 111, 101, 191, 16, 145,
			191, 7, 2, 98, 159, 12, 98, 173
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"org.xml.sax.SAXNotRecognizedException",
			"org.xml.sax.SAXNotSupportedException"
		})]
		public virtual void setProperty(string name, object value)
		{
			if (String.instancehelper_startsWith(name, "http://saxon.sf.net/"))
			{
				try
				{
					((ProfessionalConfiguration)config).setConfigurationProperty(name, value);
				}
				catch (IllegalArgumentException ex)
				{
					throw new SAXNotRecognizedException(ex.getMessage());
				}
			}
			else if (String.instancehelper_equals(name, "http://apache.org/xml/properties/schema/external-noNamespaceSchemaLocation"))
			{
				try
				{
					// The value is cast to string and loaded as a no-namespace schema's system ID.
					// Schema errors are rethrown as SAXNotSupportedException.
					config.addSchemaSource(new StreamSource((string)value));
				}
				catch (SchemaException ex)
				{
					string message = new StringBuilder().append("Error in no-namespace schema document: ").append(ex.getMessage()).toString();
					throw new SAXNotSupportedException(message);
				}
			}
			else if (String.instancehelper_equals(name, "http://apache.org/xml/properties/schema/external-schemaLocation"))
			{
				// The value must be "namespace location". Both a missing space (-1) and a leading
				// space (0) are rejected.
				int num = String.instancehelper_indexOf(Object.instancehelper_toString(value), 32);
				if (num <= 0)
				{
					string message2 = new StringBuilder().append("Value of property ").append(name).append(" contains no space. Value should contain namespace URI and schema location URI, space-separated.")
						.toString();
					throw new SAXNotSupportedException(message2);
				}
				// For "urn:a a.xsd" the space is at index 5, so "a.xsd" is loaded and the
				// namespace is discarded. With several pairs, everything after the first space
				// becomes one system ID.
				string systemId = String.instancehelper_substring(Object.instancehelper_toString(value), num + 1);
				try
				{
					config.addSchemaSource(new StreamSource(systemId));
				}
				catch (SchemaException ex)
				{
					string message3 = new StringBuilder().append("Error in schema document: ").append(ex.getMessage()).toString();
					throw new SAXNotSupportedException(message3);
				}
			}
			else
			{
				// Unrecognised property names are forwarded unchanged.
				parser.setProperty(name, value);
			}
		}

		[LineNumberTable(new byte[] { 160, 96, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setEntityResolver(EntityResolver resolver)
		{
			parser.setEntityResolver(resolver);
		}

		
		[LineNumberTable(221)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EntityResolver getEntityResolver()
		{
			return parser.getEntityResolver();
		}

		[LineNumberTable(new byte[] { 160, 122, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setDTDHandler(DTDHandler handler)
		{
			parser.setDTDHandler(handler);
		}

		
		[LineNumberTable(247)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual DTDHandler getDTDHandler()
		{
			return parser.getDTDHandler();
		}

		
		// Only stored; setValidator picks it up at the next parse.
		public virtual void setContentHandler(ContentHandler handler)
		{
			contentHandler = handler;
		}

		
		// Returns the client's handler, not the one installed on the parser.
		public virtual ContentHandler getContentHandler()
		{
			return contentHandler;
		}

		[LineNumberTable(new byte[] { 160, 178, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setErrorHandler(ErrorHandler handler)
		{
			// Read back by setValidator to report validation errors.
			parser.setErrorHandler(handler);
		}

		[LineNumberTable(303)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ErrorHandler getErrorHandler()
		{
			return parser.getErrorHandler();
		}

		[LineNumberTable(new byte[] { 160, 230, 108, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException",
			"org.xml.sax.SAXException"
		})]
		public virtual void parse(InputSource input)
		{
			// The input's system ID, possibly null, is handed to the validator before parsing
			// begins.
			setValidator(input.getSystemId());
			parser.parse(input);
		}
		
		[LineNumberTable(new byte[] { 160, 254, 103, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException",
			"org.xml.sax.SAXException"
		})]
		public virtual void parse(string systemId)
		{
			// Same order as the InputSource overload: build the chain, then parse.
			setValidator(systemId);
			parser.parse(systemId);
		}
	}
}
