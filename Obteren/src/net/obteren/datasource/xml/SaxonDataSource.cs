/*
 * Parses an XML document with a Saxon Processor and serves it as a report data source whose nodes
 * and iterators answer XPath queries. Each public constructor initialises the namespace maps and
 * hands its input to ctor: a literal string, streams, or connection strings read through an access
 * provider. ctor builds the configuration, parses and optionally validates the document, declares
 * its namespaces on the XPath compilers and creates the query helper. The prefix/URI maps filled
 * by declareNameSpaces serve both the compilers and the NamespaceContext lookups. getRootNode
 * lazily wraps the parsed root in a result row, and the nested node and iterator types turn result
 * rows into nodes through makeDataSourceNode.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using System;
using com.weldelia.config;
using com.weldelia.ee.s9api;
using java.nio.charset;
using javax.xml;
using javax.xml.@namespace;
using javax.xml.transform;
using javax.xml.transform.sax;
using javax.xml.transform.stream;
using net.sf.saxon.s9api;
using net.sf.saxon.type;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.AccessProviders;
using net.obteren.xmlreport;
using org.xml.sax;
using System.IO;
using System.Runtime.Serialization;
using ikvm.@internal;
using StringBuilder = java.lang.StringBuilder;
namespace net.obteren.datasource.xml
{
	[Implements(new string[]
	{
		"javax.xml.namespace.NamespaceContext",
		"net.obteren.datasource.DataSourceProvider"
	})]
	public partial class SaxonDataSource : AbstractDataSource, NamespaceContext, DataSourceProvider
	{
		public partial class XpathDataSourceNode : AbstractDataSourceNode
		{
			[Serializable]
			[InnerClass((string)null, Modifiers.Protected)]
			public partial class XpathDataSourceIterator : AbstractDataSourceIterator
			{
				/// <summary>
				/// The enclosing node; next() goes through it to the owning data source to build
				/// nodes.
				/// </summary>
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal XpathDataSourceNode this_1;

				/// <summary>
				/// The base gets the outer node's abstractDataSource, so the iterator works against
				/// the same data source as the node that made it.
				/// </summary>
				public XpathDataSourceIterator(XpathDataSourceNode this_1, ForEachTag tag, DataSourceNode[] stack, IDataSourceResultSet resultSet) : base(this_1.abstractDataSource, tag, stack, resultSet)
				{
					this.this_1 = this_1;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[]
				{
					161,
					189,
					110,
					115,
					142,
					109,
					147,
					130,
					112,
					139,
					249,
					54,
					233,
					78
				})]
				public override object next()
				{
					// Count grows by one per call but index grows by the step, because each call
					// fills one node slot per step; with step 3 and index 0, index becomes 3 and
					// slots 0 to 2 are refilled.
					setCount(getCount() + 1);
					setIndex(getIndex() + getStep());
					int slot = 0;
					while ((slot < getStep()))
					{
						// A row is taken from fullResultsIterator on every pass, while getItNodes
						// is only asked whether more items remain and is not advanced here.
						IDataSourceResultRow dataSourceResultRow = (!fullResultsIterator.hasNext()) ? null : ((IDataSourceResultRow)fullResultsIterator.next());
						if ((!getItNodes().hasNext() || dataSourceResultRow == null))
						{
							// Slots past the end of either source are set to null, so callers
							// never see a node left over from the previous call.
							getNodes()[slot] = null;
						}
						else
						{
							getNodes()[slot] = this_1.this_0.makeDataSourceNode(dataSourceResultRow);
						}
						slot++;
					}
					// Slot 0 is the value returned; it is null when the rows ran out before the
					// first slot.
					return getNodes()[0];
				}

				[HideFromJava]
				protected XpathDataSourceIterator(SerializationInfo info, StreamingContext context) : base(info, context)
				{
				}
			}
			/// <summary>
			/// Owning data source, through which the iterator reaches makeDataSourceNode.
			/// </summary>
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal SaxonDataSource this_0;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				161,
				147,
				103,
				105
			})]
			protected internal XpathDataSourceNode(SaxonDataSource this_0, AbstractDataSource abstractDataSource) : base(abstractDataSource)
			{
				this.this_0 = this_0;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				161,
				151,
				135,
				105,
				103
			})]
			protected internal XpathDataSourceNode(SaxonDataSource this_0, AbstractDataSource abstractDataSource, IDataSourceResultRow s) : base(abstractDataSource)
			{
				this.this_0 = this_0;
				// The row this node answers queries against; makeDataSourceNode(null) leaves it
				// null for the placeholder root node.
				resultRow = s;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable((ushort)529)]
			public override bool isSelect(string select, bool textIsNode)
			{
				return StringUtils.isXPathSelect(select, textIsNode);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable((ushort)534)]
			public override int getQueryMode(string query, BaseTag tag)
			{
				// Passes the same leading argument as the outer class's getQueryMode, so the node
				// and the data source classify a query alike.
				return StringUtils.getActualQueryMode(1, query, tag);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable((ushort)548)]
			[Throws(new string[]
			{
				"net.obteren.env.DataSourceException"
			})]
			protected internal override DataSourceIterator makeDataSourceIterator(ForEachTag tag, DataSourceNode[] stack, IDataSourceResultSet data)
			{
				// Bound to this node so the iterator's next() builds its nodes through the same
				// data source.
				return new XpathDataSourceIterator(this, tag, stack, data);
			}
		}

		// The parsed document; ctor sets it and close clears it.
		private XdmNode xmlRootNode;
		// Compiler carrying the document's namespace declarations; schema-aware when ctor was
		// given a schema.
		protected internal XPathCompiler xPath;
		// Set only when no schema was given, and then also handed to the query helper.
		protected internal XPathCompiler xPathBackwardsCompatible;
		// Prefix bound to the document's unprefixed namespace; "def" unless the
		// xpath.default.prefix property overrides it.
		private string defaultPrefix;
		private SaxonQueryHelper saxonQueryHelper;
		[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		private java.util.HashMap prefixToUriMap;
		[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		private java.util.HashMap uriToPrefixMap;
		private static Logger log;
		private static string key;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			186,
			232,
			159,
			21,
			235,
			70,
			139,
			235,
			160,
			228,
			109,
			108,
			175,
			113,
			223,
			1,
			226,
			61,
			97,
			112,
			157
		})]
		[Throws(new string[]
		{
			"net.obteren.env.DataConnectionException"
		})]
		public SaxonDataSource(string xmlData)
		{
			// Every constructor sets these defaults before calling ctor, which relies on the maps
			// being non-null.
			defaultPrefix = "def";
			prefixToUriMap = new java.util.HashMap();
			uriToPrefixMap = new java.util.HashMap();
			// Gives rootNode a node with no row until the document is parsed; ctor replaces it
			// again.
			rootNode = makeDataSourceNode(null);
			if (log.isDebugEnabled())
			{
				log.debug("SaxonDataSource(String xmlData)");
			}
			java.io.ByteArrayInputStream byteStream;
			try
			{
				// The string is encoded as UTF-8 bytes and parsed with whitespace preserved and no
				// schema.
				byteStream = new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(xmlData, StandardCharsets.UTF_8));
				ctor(byteStream, null, true);
				return;
			}
			catch (System.Exception e) { java.lang.Exception ex = ikvm.runtime.Util.mapException(e) as java.lang.Exception;
				// Only exceptions that map to Java exceptions are wrapped; anything else is
				// rethrown unchanged.
				if (ex == null)
				{
					throw;
				}
				log.warn("SaxonDataSource (String xmlData)", ex);
				// The message names "{literal XML}" rather than the XML text itself.
				throw new DataConnectionException("SaxonDataSource (String xmlData)", "java.lang.String", "{literal XML}", null, null, ex);
			}
		}

		public override IDataSourceQueryHelper getQueryHelper()
		{
			return saxonQueryHelper;
		}

		public override void close()
		{
			// Only the compiler and document are released; the backwards-compatible compiler, the
			// query helper and the namespace maps keep their references.
			xPath = null;
			xmlRootNode = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			69,
			107,
			104,
			108,
			167,
			123,
			121,
			105,
			191,
			10
		})]
		public override string combineQueryForDataSet(string dataSetQuery, string query, string dataSetName)
		{
			// Builds the placeholder "$[name]". Example: dataSetQuery "/root/items", query
			// "/$[ds]/item", name "ds"; the slash before the placeholder is dropped, giving
			// "$[ds]/item", and replacement yields "/root/items/item".
			StringBuilder stringBuilder = new StringBuilder("$[");
			stringBuilder.append(dataSetName);
			stringBuilder.append("]");
			string text = stringBuilder.toString();
			string slashedPlaceholder = new StringBuilder().append("/").append(text).toString();
			if (query.Contains(slashedPlaceholder))
			{
				// IndexOf finds only the first "/$[name]", so only that occurrence loses its
				// slash; later ones keep theirs.
				int slashIndex = query.IndexOf(slashedPlaceholder, StringComparison.Ordinal);
				query = new StringBuilder().append(query.Substring(0, slashIndex)).append(query.Substring(slashIndex + 1)).toString();
			}
			string placeholder = new StringBuilder().append("$[").append(dataSetName).append("]").toString();
			// Every remaining occurrence of the placeholder is replaced, not just the first.
			return query.Replace(placeholder, dataSetQuery);
		}

		[LineNumberTable(104)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getQueryMode(string query, BaseTag tag)
		{
			return StringUtils.getActualQueryMode(1, query, tag);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161,
			97,
			109,
			127,
			3,
			223,
			0,
			2,
			97,
			144
		})]
		public override DataSourceNode getRootNode()
		{
			try
			{
				// A null cursor means no root row exists yet; the first call wraps the parsed
				// document root with an empty path and swaps in a new root node, and later calls
				// reuse it.
				if (base.getRootNode().getCursor() == null)
				{
					SaxonResultRow saxonResultRow = new SaxonResultRow(xmlRootNode, xmlRootNode, xPath, "");
					rootNode = makeDataSourceNode(saxonResultRow);
				}
			}
			catch (DataSourceException e)
			{
				// A failure building the row is only logged, and the existing root node is
				// returned.
				log.warn("getRootNode()", e);
			}
			return base.getRootNode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161,
			115,
			110,
			114
		})]
		public virtual string getNamespaceURI(string prefix)
		{
			// An unprefixed namespace that was the first namespace node found is stored under the
			// empty prefix, so getNamespaceURI("") can resolve it.
			if (prefixToUriMap.containsKey(prefix))
			{
				return (string)prefixToUriMap.get(prefix);
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161,
			128,
			110,
			114
		})]
		public virtual string getPrefix(string namespaceURI)
		{
			if (uriToPrefixMap.containsKey(namespaceURI))
			{
				return (string)uriToPrefixMap.get(namespaceURI);
			}
			return null;
		}

		public virtual java.util.Iterator getPrefixes(string namespaceURI)
		{
			// No prefix enumeration is offered; the result is null for every URI.
			return null;
		}

		[LineNumberTable(287)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual XpathDataSourceNode makeDataSourceNode(IDataSourceResultRow row)
		{
			// The row may be null, which yields a node with no cursor row.
			return new XpathDataSourceNode(this, this, row);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161,
			39,
			102,
			122,
			144
		})]
		public static EnterpriseConfiguration createEnterpriseConfiguration()
		{
			// A new configuration is built on each call; ctor and getProductAndVersion both use
			// it.
			EnterpriseConfiguration enterpriseConfiguration = new EnterpriseConfiguration();
			enterpriseConfiguration.supplyLicenseKey(new java.io.BufferedReader(new java.io.StringReader(deobfuscate(key))));
			// Sets the Saxon feature that suppresses XPath warnings.
			enterpriseConfiguration.setConfigurationProperty("http://saxon.sf.net/feature/suppressXPathWarnings", java.lang.Boolean.TRUE);
			return enterpriseConfiguration;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"org.xml.sax.SAXException",
			"net.sf.saxon.type.SchemaException",
			"net.sf.saxon.s9api.SaxonApiException",
			"java.io.IOException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			90,
			98,
			108,
			127,
			45,
			134,
			104,
			173,
			134,
			99,
			103,
			167,
			136,
			105,
			99,
			140,
			135,
			104,
			139,
			99,
			105,
			137,
			139,
			105,
			104,
			99,
			136,
			138,
			104,
			232,
			70,
			102,
			105,
			104,
			104,
			127,
			10,
			124,
			127,
			0,
			98,
			168,
			120,
			104,
			115
		})]
		protected internal virtual void ctor(java.io.InputStream xmlData, java.io.InputStream schemaFile, bool preserveWhiteSpace)
		{
			if (log.isDebugEnabled())
			{
				log.debug(new StringBuilder().append("SaxonDataSource(InputStream xmlData, ").append(schemaFile != null ? "schemaFile" : " null").append(", ").append(preserveWhiteSpace).append(")").toString());
			}
			// Runs before declareNameSpaces so an overriding default prefix is already in place
			// when namespaces are bound.
			ctorSettings();
			bool hasSchema = schemaFile != null;
			// Resets the root node so getRootNode builds a fresh row over the newly parsed
			// document.
			rootNode = makeDataSourceNode(null);
			EnterpriseConfiguration enterpriseConfiguration = createEnterpriseConfiguration();
			if (hasSchema)
			{
				StreamSource streamSource = new StreamSource(schemaFile);
				// The schema is registered on the configuration before the Processor is created
				// from it.
				enterpriseConfiguration.addSchemaSource(streamSource);
			}
			Processor processor = new Processor(enterpriseConfiguration);
			DocumentBuilder documentBuilder = processor.newDocumentBuilder();
			if (!preserveWhiteSpace)
			{
				// With whitespace preservation off, the ALL policy strips whitespace-only text
				// nodes during the build.
				documentBuilder.setWhitespaceStrippingPolicy(WhitespaceStrippingPolicy.ALL);
			}
			XMLReader xMLReader = XmlUtils.createXMLReader();
			InputSource input = new InputSource(xmlData);
			// The document is parsed through a SAX reader from XmlUtils wrapped in a SAXSource.
			SAXSource sAXSource = new SAXSource(xMLReader, input);
			if (hasSchema)
			{
				SchemaValidatorImpl schemaValidator = new SchemaValidatorImpl(processor);
				// Validation is attached only when a schema exists; a validation error surfaces as
				// an exception from build, which the constructors wrap.
				documentBuilder.setSchemaValidator(schemaValidator);
			}
			XdmNode xdmNode = documentBuilder.build(sAXSource);
			XPathCompiler xPathCompiler = processor.newXPathCompiler();
			// Lets queries refer to variables that are not declared when they are compiled.
			xPathCompiler.setAllowUndeclaredVariables(true);
			if (hasSchema)
			{
				xPathCompiler.setSchemaAware(true);
			}
			// Needs the built document, since namespaces are read from it; it fills both maps and
			// declares prefixes on the compiler.
			declareNameSpaces(xdmNode, xPathCompiler);
			xmlRootNode = xdmNode;
			xPath = xPathCompiler;
			if (!hasSchema)
			{
				// The backwards-compatible compiler gets every mapped prefix whose URI is
				// non-empty, including "saxon" and the default-prefix binding.
				XPathCompiler compatibleCompiler = processor.newXPathCompiler();
				compatibleCompiler.setAllowUndeclaredVariables(true);
				compatibleCompiler.setBackwardsCompatible(true);
				java.util.Iterator iterator = prefixToUriMap.entrySet().iterator();
				while (iterator.hasNext())
				{
					java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
					if (entry.getValue() != null && ((string)entry.getValue()).Length > 0)
					{
						compatibleCompiler.declareNamespace((string)entry.getKey(), (string)entry.getValue());
					}
				}
				xPathBackwardsCompatible = compatibleCompiler;
			}
			// The query helper is made last so it sees the finished compiler and, when present,
			// the backwards-compatible one.
			saxonQueryHelper = makeQueryHelper(xmlRootNode, xPath);
			if (xPathBackwardsCompatible != null)
			{
				saxonQueryHelper.setBackwardsCompatibleCompiler(xPathBackwardsCompatible);
			}
		}

		[LineNumberTable(new byte[]
		{
			161,
			89,
			112,
			108,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ctorSettings()
		{
			// A non-empty xpath.default.prefix system property replaces "def"; a null or empty
			// value keeps it.
			string prefix = SystemProperties.props.getString("xpath.default.prefix");
			if (prefix != null && prefix.Length > 0)
			{
				defaultPrefix = prefix;
			}
		}

		[LineNumberTable(new byte[]
		{
			161,
			49,
			118,
			150,
			109,
			107,
			129,
			110,
			109,
			187,
			127,
			14,
			165,
			110,
			133,
			136,
			107,
			99,
			105,
			111,
			175,
			167,
			109,
			105,
			111,
			239,
			37,
			233,
			94
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.s9api.SaxonApiException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void declareNameSpaces(XdmNode xpath_root, XPathCompiler xPath_compiler)
		{
			// The "saxon" prefix goes into the maps only; it is not declared on this compiler
			// here.
			prefixToUriMap.put("saxon", "http://saxon.sf.net");
			uriToPrefixMap.put("http://saxon.sf.net", "saxon");
			// Returns one namespace node per in-scope namespace per element, so the same prefix
			// recurs many times across the document.
			XdmValue xdmValue = xPath_compiler.evaluate("//namespace::*", xpath_root);
			if (xdmValue == null || xdmValue.size() == 0)
			{
				return;
			}
			for (int i = 0; i < xdmValue.size(); i++)
			{
				XdmNode xdmNode = (XdmNode)xdmValue.itemAt(i);
				string text = (xdmNode.getNodeName() != null) ? xdmNode.getNodeName().getLocalName() : "";
				// Namespace nodes with the xml, xsd and xsi prefixes are ignored.
				if (!text.Equals("xml") && !text.Equals("xsd"))
				{
					if (text.Equals("xsi"))
					{
						continue;
					}
					// The first URI seen for a prefix wins; later bindings of that prefix
					// elsewhere in the document are skipped.
					if (prefixToUriMap.containsKey(text))
					{
						continue;
					}
					string uri = xdmNode.getStringValue();
					if (string.IsNullOrEmpty(text))
					{
						// When item 0 is unprefixed with URI U, both "" and the default prefix map
						// to U, and uriToPrefixMap ends with U mapped to the default prefix,
						// because the second put overwrites it. If item 0 is not the unprefixed
						// one, "" is never stored, and each later unprefixed URI rebinds the
						// default prefix, so the last one wins.
						if (i == 0)
						{
							xPath_compiler.declareNamespace(text, uri);
							prefixToUriMap.put(text, uri);
							uriToPrefixMap.put(uri, text);
						}
						text = defaultPrefix;
					}
					// An empty URI is never declared or mapped.
					if (!string.IsNullOrEmpty(uri))
					{
						xPath_compiler.declareNamespace(text, uri);
						prefixToUriMap.put(text, uri);
						uriToPrefixMap.put(uri, text);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(291)]
		protected internal virtual SaxonQueryHelper makeQueryHelper(XdmNode xmlRootNode, XPathCompiler xPathCompiler)
		{
			// Overridable factory, so a subclass can supply its own query helper.
			return new SaxonQueryHelper(xmlRootNode, xPathCompiler);
		}

		[LineNumberTable(new byte[]
		{
			161,
			23,
			102,
			108,
			109,
			110,
			113,
			238,
			61,
			231,
			69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string deobfuscate(string str)
		{
			string text = "afk0b93jvqz;$rwd";
			StringBuilder stringBuilder = new StringBuilder(str.Length);
			// Reads the input two characters at a time from the end, turning each character into
			// its index in the 16-character alphabet. The later character of a pair gives the high
			// four bits of the output character and the earlier one the low four bits. The input
			// must have an even length; an odd length makes the index reach -1.
			for (int num = str.Length - 1; num >= 0; num += -2)
			{
				int num2 = text.IndexOf(str[num]);
				int num3 = text.IndexOf(str[num - 1]);
				stringBuilder.append((char)(num2 << 4 | num3));
			}
			return stringBuilder.toString();
		}

		public override string getDatasourceName()
		{
			// Name by which this data source type is reported.
			return "xml";
		}

		[LineNumberTable(new byte[]
		{
			41,
			102,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getProductAndVersion()
		{
			// Builds a throwaway configuration and processor only to read the edition and version,
			// joined by a space.
			EnterpriseConfiguration config = createEnterpriseConfiguration();
			Processor processor = new Processor(config);
			return new StringBuilder().append(processor.getSaxonEdition()).append(' ').append(processor.getSaxonProductVersion()).toString();
		}

		public override bool supportsDataSets()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)135)]
		public virtual bool isSelect(string select, bool textIsNode)
		{
			return StringUtils.isXPathSelect(select, textIsNode);
		}

		[LineNumberTable(new byte[]
		{
			94,
			232,
			159,
			177,
			235,
			70,
			139,
			235,
			160,
			73,
			108,
			191,
			41,
			125,
			127,
			4,
			127,
			1,
			159,
			4,
			102,
			102,
			118,
			211,
			104,
			107,
			107,
			112,
			103,
			197,
			103,
			111,
			167,
			104,
			107,
			123,
			255,
			2,
			69,
			229,
			60,
			98,
			127,
			43,
			127,
			21,
			159,
			7
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.env.DataConnectionException"
		})]
		public SaxonDataSource(string xmlConnectionString, string schemaConnectionString)
		{
			defaultPrefix = "def";
			prefixToUriMap = new java.util.HashMap();
			uriToPrefixMap = new java.util.HashMap();
			if (log.isDebugEnabled())
			{
				log.debug(new StringBuilder().append("Dom4jDataSource(").append(StringUtils.scrubPassword(xmlConnectionString)).append(", ").append(StringUtils.scrubPassword(schemaConnectionString)).append(")").toString());
			}
			// A bare location is wrapped as a property string, e.g. "data.xml" becomes
			// "Url=data.xml;".
			if (!xmlConnectionString.Contains("Url="))
			{
				xmlConnectionString = new StringBuilder().append("Url=").append(xmlConnectionString).append(';').toString();
			}
			if (schemaConnectionString != null && !schemaConnectionString.Contains("Url="))
			{
				schemaConnectionString = new StringBuilder().append("Url=").append(schemaConnectionString).append(';').toString();
			}
			string text = StringUtils.getConnectionStringProperty(xmlConnectionString, "PreserveWhitespace");
			text = ((text != null) ? text.ToLower().Trim() : "");
			// Only the value "false", in any case and after trimming, turns whitespace
			// preservation off; a missing property keeps it on.
			bool preserveWhiteSpace = !text.Equals("false");
			try
			{
				BaseAccessProvider accessProvider = AccessProviderFactory.getAccessProvider(xmlConnectionString);
				BaseAccessProvider.Response response = accessProvider.readImport(xmlConnectionString, null);
				if (schemaConnectionString == null || schemaConnectionString.Length == 0)
				{
					ctor(response.getStream(), null, preserveWhiteSpace);
					response.close();
				}
				else
				{
					// The XML is copied fully into memory and its response is closed before the
					// schema source is opened.
					java.io.ByteArrayOutputStream byteArrayOutputStream = new java.io.ByteArrayOutputStream();
					org.apache.commons.io.IOUtils.copy(response.getStream(), byteArrayOutputStream);
					response.close();
					BaseAccessProvider schemaProvider = AccessProviderFactory.getAccessProvider(schemaConnectionString);
					BaseAccessProvider.Response schemaResponse = schemaProvider.readImport(schemaConnectionString, null);
					// The buffered XML and the schema stream are passed to ctor, and the schema
					// response is closed only after parsing.
					ctor(new java.io.ByteArrayInputStream(byteArrayOutputStream.toByteArray()), schemaResponse.getStream(), preserveWhiteSpace);
					schemaResponse.close();
				}
			}
			catch (System.Exception e) { java.lang.Exception ex = ikvm.runtime.Util.mapException(e) as java.lang.Exception;
				if (ex == null)
				{
					throw;
				}
				// Both connection strings pass through scrubPassword before they appear in the log
				// or the exception message.
				log.warn(new StringBuilder().append("SaxonDataSource(").append(StringUtils.scrubPassword(xmlConnectionString)).append(", ").append(StringUtils.scrubPassword(schemaConnectionString)).append(")").toString(), ex);
				throw new DataConnectionException(new StringBuilder().append("Error reading ").append(StringUtils.scrubPassword(xmlConnectionString)).append((schemaConnectionString != null) ? new StringBuilder().append(", ").append(StringUtils.scrubPassword(schemaConnectionString)).toString() : "").toString(), ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			80,
			232,
			159,
			127,
			235,
			70,
			139,
			235,
			160,
			122,
			108,
			207,
			223,
			1,
			2,
			97,
			159,
			12
		})]
		[Throws(new string[]
		{
			"net.obteren.env.DataConnectionException"
		})]
		public SaxonDataSource(java.io.InputStream xmlData, java.io.InputStream schemaFile)
		{
			defaultPrefix = "def";
			prefixToUriMap = new java.util.HashMap();
			uriToPrefixMap = new java.util.HashMap();
			if (log.isDebugEnabled())
			{
				log.debug("SaxonDataSource(InputStream xmlData, InputStream schemaFile)");
			}
			try
			{
				// Whitespace is preserved here; a null schema stream means no validation.
				ctor(xmlData, schemaFile, true);
			}
			catch (System.Exception e) { java.lang.Exception ex = ikvm.runtime.Util.mapException(e) as java.lang.Exception;
				if (ex == null)
				{
					throw;
				}
				// The wrapping message carries the cause's own message.
				throw new DataConnectionException(new StringBuilder().append("Create datasource error: ").append(ex.getMessage()).toString(), ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			164,
			232,
			159,
			43,
			235,
			70,
			139,
			235,
			160,
			207,
			191,
			1,
			2,
			97,
			145
		})]
		[Throws(new string[]
		{
			"net.obteren.env.DataConnectionException"
		})]
		public SaxonDataSource(java.io.InputStream xmlData)
		{
			defaultPrefix = "def";
			prefixToUriMap = new java.util.HashMap();
			uriToPrefixMap = new java.util.HashMap();
			try
			{
				// Same as the two-stream constructor with no schema, but without the debug log
				// line.
				ctor(xmlData, null, true);
			}
			catch (System.Exception e) { java.lang.Exception ex = ikvm.runtime.Util.mapException(e) as java.lang.Exception;
				if (ex == null)
				{
					throw;
				}
				throw new DataConnectionException("Failed to create xml datasource", ex);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			126,
			165,
			239,
			161,
			54
		})]
		static SaxonDataSource()
		{
			// Runs before any instance exists, so log and key are set before any constructor or
			// createEnterpriseConfiguration uses them.
			SaxonDataSource.log = Logger.getLogger(ClassLiteral<SaxonDataSource>.Value);
			SaxonDataSource.key = "9bb0v000fba0bb9ba030f00bv0v00b3b0b9b9b0bkbbbq00bq0j0b0900bj0q0fbbbfbj0bb3bq0q0f0b0f0k0a0fbq0fba0kbbb300bb0kbb0q03000k00ba0v0v0bb9bf0a000j090k0f0k000fba0f00000a00b00v0f0b0f0k0a00bk0a000r093kj9jbjf3w3j3q309zaza003000r00jqjf3bb9303w3f3w393bjw3q3f3rbza003000r00jqjf3bb93b3f3kjj3aj99zakj933j93w3r0w3d3q3bjf3kjq3ajvj9bzad3w3r0w3d3q3bjf39j$3f33j9bzaf0a0a0a0a9r0kj930j99zaa090v0v0a0a009r0$3f3q3kj9309za09r00j93q3kj9309zaq0a0rk30a0rka0k0a0k0r0b3939j0j0jqbza0j93qjr039fb09zad3w3r0f9fb09zad3w3r0b9fb09za9b9br0w3d3q3bjq3b39bzabj93w3wkb3kjf3jjb3w3q3jjabw3q3r3b3f30jqj0jr0$3q3f3r39bza0jd3q3b39jbj09akb3kjf3jjb3w3q3j9akrb9bdbr0qjw3f3ajr3d30bzaw393$393q3v3b9akb3q33jf3bbr093930jw39303q3$bzaf303q3w3d3vjf309r0kjd30jw39303q3$b";
		}
	}
}
