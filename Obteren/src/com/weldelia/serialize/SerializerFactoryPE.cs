/*
 * Customises how serializers are built: it picks emitters, indenters and filters from output
 * properties, adds the extra serialization methods in the Saxon namespace, validates the
 * Saxon-namespace output properties, and chains output into a further stylesheet. The base
 * SerializerFactory calls the protected overrides while it assembles a receiver pipeline, so each
 * override returns either a new stage wrapping the given receiver or that receiver unchanged. The
 * HTML and XHTML emitter factories share setCharacterRepresention to read the
 * character-representation property. getPropertySorter builds a position map from a property-order
 * string, and PropertyOrderComparator orders values by it through sortPropertyValues. Several
 * entry points first pass a licence check on the configuration and go no further if it fails.
 */
using System.Runtime.CompilerServices;
using com.weldelia.config;
using IKVM.Attributes;
using java.lang;
using javax.xml.transform.stream;
using java.util;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.lib;
using net.sf.saxon.query;
using net.sf.saxon.s9api;
using net.sf.saxon.serialize;
using net.sf.saxon.style;
using net.sf.saxon.trans;
using net.sf.saxon.value;
namespace com.weldelia.serialize
{
	public class SerializerFactoryPE : SerializerFactory
	{
		[LineNumberTable(new byte[]
		{
			159,
			175,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SerializerFactoryPE(ProfessionalConfiguration config) : base(config)
		{
		}

		[LineNumberTable(new byte[]
		{
			115,
			108,
			166,
			105,
			100,
			120,
			134,
			127,
			0,
			159,
			1,
			110,
			135,
			113,
			108,
			110,
			110,
			141,
			141,
			110,
			141,
			205
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setCharacterRepresention(XMLEmitter emitter, Properties props)
		{
			// The property value takes the form "nonAscii;excluded". Without a separator, one
			// value serves both parts, so "hex" alone gives hex references. Only the HTML and
			// XHTML emitter factories call this method.
			string representation = props.getProperty("{http://saxon.sf.net/}character-representation");
			if ((object)representation != null)
			{
				// Only the first separator splits the value; any text after it, further separators
				// included, becomes the second part.
				int separator = java.lang.String.instancehelper_indexOf(representation, 59);
				string nonAscii;
				string excluded;
				if (separator < 0)
				{
					nonAscii = Whitespace.trim(representation);
					excluded = nonAscii;
				}
				else
				{
					nonAscii = Whitespace.trim(java.lang.String.instancehelper_substring(representation, 0, separator));
					excluded = Whitespace.trim(java.lang.String.instancehelper_substring(representation, separator + 1));
				}
				// "native" is not kept as the second part; it becomes "entity", so it takes the
				// hex branch below.
				if (java.lang.String.instancehelper_equals("native", excluded))
				{
					excluded = "entity";
				}
				// A first part of "native" leaves the emitter as it is, and non-ASCII characters
				// are written as they stand.
				if (!java.lang.String.instancehelper_equals("native", nonAscii))
				{
					emitter.setEscapeNonAscii(java.lang.Boolean.valueOf(true));
					// "entity;decimal" gives HTML entity names with decimal fallback. "entity"
					// alone, or with any other second part, gives HTML entity names with hex
					// fallback.
					if (java.lang.String.instancehelper_equals("entity", nonAscii))
					{
						if (java.lang.String.instancehelper_equals("decimal", excluded))
						{
							emitter.setCharacterReferenceGenerator(HTMLEntityReferenceGenerator.DECIMAL);
						}
						else
						{
							emitter.setCharacterReferenceGenerator(HTMLEntityReferenceGenerator.HEX);
						}
					}
					else if (java.lang.String.instancehelper_equals("decimal", nonAscii))
					{
						emitter.setCharacterReferenceGenerator(DecimalCharacterReferenceGenerator.THE_INSTANCE);
					}
					else
					{
						// Any first part other than "native", "entity" or "decimal" ends here and
						// gives hex references, whatever the second part.
						emitter.setCharacterReferenceGenerator(HexCharacterReferenceGenerator.THE_INSTANCE);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161,
			7,
			127,
			10
		})]
		protected internal override void checkExtensions(string key)
		{
			// The key goes into the feature description, so a failed check names the property that
			// needed it.
			getConfiguration().checkLicensedFeature(8, new StringBuilder().append("custom serialization ").append(key).toString(), -1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			96,
			103,
			103
		})]
		protected internal override Receiver newAttributeSorter(Receiver next, Properties outputProperties)
		{
			// The sorter wraps the next receiver. It is given the full output properties so it can
			// read any ordering settings from them.
			AttributeSorter attributeSorter = new AttributeSorter(next);
			attributeSorter.setOutputProperties(outputProperties);
			return attributeSorter;
		}

		/// <summary>
		/// For sorting keys on which to apply saxon:property-order, handles the case where one key is
		/// a "*", meaning lower or higher than the specifically-ordered values.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161,
			32,
			114,
			114,
			99,
			99,
			147,
			138,
			99,
			179
		})]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		private static int sortPropertyValues(Map orderMap, AtomicValue a, AtomicValue b)
		{
			// Values are looked up by their string form. A value that is missing from the map is
			// treated as position 10000000, so it sorts after every token that came before a "*"
			// and before every token that came after one.
			Integer first = (Integer)orderMap.get(a.getStringValue());
			Integer second = (Integer)orderMap.get(b.getStringValue());
			if ((object)first != null)
			{
				if ((object)second == null)
				{
					// Listed against unlisted: the listed position is compared with 10000000. For
					// "a b * c", a is 0, b is 1 and c is 10000002, so an unlisted x falls between
					// b and c.
					return first.compareTo(Integer.valueOf(10000000));
				}
				return first.compareTo(second);
			}
			if ((object)second != null)
			{
				return Integer.compare(10000000, second.intValue());
			}
			// When neither value is in the map, their strings are compared, so unlisted values
			// come out in string order among themselves.
			return java.lang.String.instancehelper_compareTo(a.getStringValue(), b.getStringValue());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			184,
			103,
			114,
			109,
			102,
			103,
			104,
			113,
			103,
			139,
			109,
			102,
			103,
			104,
			113,
			103,
			130,
			109,
			102,
			103,
			104,
			113,
			103,
			130,
			109,
			103,
			104,
			105,
			113,
			104,
			163,
			127,
			2,
			108
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		protected internal override SequenceReceiver createSaxonSerializationMethod(string method, SerializationProperties serProps, PipelineConfiguration pipe, CharacterMapExpander characterMapExpander, ProxyReceiver normalizer, StreamResult result)
		{
			// These properties are changed in place by the branches below. The
			// omit-xml-declaration setting is written before setOutputProperties so that each
			// emitter sees it.
			Properties properties = serProps.getProperties();
			// The licence check runs before the method name is looked at, so an unknown method
			// also fails here first when the feature is not licensed.
			pipe.getConfiguration().checkLicensedFeature(8, "custom serialization", -1);
			if (java.lang.String.instancehelper_equals("{http://saxon.sf.net/}xquery", method))
			{
				XQueryEmitter xQueryEmitter = new XQueryEmitter();
				xQueryEmitter.setPipelineConfiguration(pipe);
				xQueryEmitter.setStreamResult(result);
				properties.setProperty("omit-xml-declaration", "yes");
				xQueryEmitter.setOutputProperties(properties);
				// Only the xquery emitter goes through createXMLSerializer. The binary and
				// xml-to-json emitters are returned bare, with no XML-level stages in front of
				// them.
				return createXMLSerializer(xQueryEmitter, serProps);
			}
			if (java.lang.String.instancehelper_equals("{http://saxon.sf.net/}base64Binary", method))
			{
				Base64BinaryEmitter base64BinaryEmitter = new Base64BinaryEmitter();
				base64BinaryEmitter.setPipelineConfiguration(pipe);
				base64BinaryEmitter.setStreamResult(result);
				properties.setProperty("omit-xml-declaration", "yes");
				base64BinaryEmitter.setOutputProperties(properties);
				return base64BinaryEmitter;
			}
			if (java.lang.String.instancehelper_equals("{http://saxon.sf.net/}hexBinary", method))
			{
				HexBinaryEmitter hexBinaryEmitter = new HexBinaryEmitter();
				hexBinaryEmitter.setPipelineConfiguration(pipe);
				hexBinaryEmitter.setStreamResult(result);
				properties.setProperty("omit-xml-declaration", "yes");
				hexBinaryEmitter.setOutputProperties(properties);
				return hexBinaryEmitter;
			}
			if (java.lang.String.instancehelper_equals("{http://saxon.sf.net/}xml-to-json", method))
			{
				// xml-to-json writes its result through the plain text emitter.
				TEXTEmitter textEmitter = new TEXTEmitter();
				textEmitter.setPipelineConfiguration(pipe);
				textEmitter.setStreamResult(result);
				properties.setProperty("omit-xml-declaration", "yes");
				textEmitter.setOutputProperties(properties);
				return textEmitter;
			}
			// Any other method name is rejected with error code SXCH0004.
			XPathException ex = new XPathException(new StringBuilder().append("Unknown serialization method ").append(method).toString());
			ex.setErrorCode("SXCH0004");
			throw ex;
		}

		[LineNumberTable(new byte[]
		{
			35,
			108,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override ProxyReceiver newHTMLIndenter(Receiver next, Properties outputProperties)
		{
			// HTML output always gets indenter mode "html", whatever the html-version.
			HTMLIndenterPE indenter = new HTMLIndenterPE(next, "html");
			indenter.setOutputProperties(outputProperties);
			return indenter;
		}

		[LineNumberTable(new byte[]
		{
			42,
			102,
			108,
			112,
			134,
			104,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override ProxyReceiver newXHTMLIndenter(Receiver next, Properties outputProperties)
		{
			string method = "xhtml";
			string htmlVersion = outputProperties.getProperty("html-version");
			// Any html-version that starts with "5", such as "5.0", switches the indenter to
			// XHTML5 rules. A missing property keeps "xhtml".
			if (htmlVersion != null && java.lang.String.instancehelper_startsWith(htmlVersion, "5"))
			{
				method = "xhtml5";
			}
			HTMLIndenterPE indenter = new HTMLIndenterPE(next, method);
			indenter.setOutputProperties(outputProperties);
			return indenter;
		}

		[LineNumberTable(new byte[]
		{
			54,
			119,
			137,
			103,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override ProxyReceiver newXMLIndenter(XMLEmitter next, Properties outputProperties)
		{
			// Canonical output skips indentation: only an outer-newline stage is inserted, and it
			// is not given the output properties.
			if (java.lang.String.instancehelper_equals("yes", outputProperties.getProperty("{http://saxon.sf.net/}canonical")))
			{
				return new OuterNewlineInserter(next);
			}
			XMLIndenterPE indenter = new XMLIndenterPE(next);
			indenter.setOutputProperties(outputProperties);
			return indenter;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			65,
			102,
			108,
			119,
			109,
			139
		})]
		protected internal override Emitter newXMLEmitter(Properties properties)
		{
			XMLEmitter emitter = new XMLEmitter();
			string representation = properties.getProperty("{http://saxon.sf.net/}character-representation");
			representation = Whitespace.trim(representation);
			// Only the exact trimmed value "decimal" changes the plain XML emitter. Other
			// character-representation values leave its default reference generator in place.
			if (java.lang.String.instancehelper_equals("decimal", representation))
			{
				emitter.setCharacterReferenceGenerator(DecimalCharacterReferenceGenerator.THE_INSTANCE);
			}
			return emitter;
		}

		[LineNumberTable(new byte[]
		{
			77,
			104,
			136,
			134,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override Emitter newHTMLEmitter(Properties properties)
		{
			HTMLEmitter emitter;
			if (SaxonOutputKeys.isHtmlVersion5(properties))
			{
				emitter = new HTML50Emitter();
			}
			else
			{
				emitter = new HTML40Emitter();
			}
			setCharacterRepresention(emitter, properties);
			return emitter;
		}

		protected internal override Receiver newNamespaceSorter(Receiver next, Properties outputProperties)
		{
			// No namespace sorting stage is added; the pipeline goes on unchanged.
			return next;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			91,
			103,
			112,
			104
		})]
		protected internal override Emitter newXHTMLEmitter(Properties properties)
		{
			XMLEmitter emitter;
			if (SaxonOutputKeys.isXhtmlHtmlVersion5(properties))
			{
				emitter = new XHTML5Emitter();
			}
			else
			{
				emitter = new XHTML1Emitter();
			}
			setCharacterRepresention(emitter, properties);
			return emitter;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			107,
			118,
			99,
			138
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override Receiver addTextOutputFilter(Receiver next, Properties properties)
		{
			// Only the exact string "yes" turns on binary decoding of text output.
			bool recognizeBinary = java.lang.String.instancehelper_equals("yes", properties.getProperty("{http://saxon.sf.net/}recognize-binary"));
			if (recognizeBinary)
			{
				return new BinaryTextDecoder(next, properties);
			}
			return next;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			132,
			103,
			109,
			113,
			137,
			102,
			130,
			104,
			142,
			99,
			223,
			8,
			2,
			98,
			141,
			109,
			114,
			109,
			109,
			106,
			169,
			110,
			38,
			167,
			104,
			137,
			140,
			114,
			109,
			169
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override SequenceReceiver prepareNextStylesheet(PipelineConfiguration pipe, string href, string baseURI, javax.xml.transform.Result result)
		{
			Configuration configuration = pipe.getConfiguration();
			configuration.checkLicensedFeature(8, "saxon:next-in-chain", -1);
			PreparedStylesheet preparedStylesheet = (PreparedStylesheet)pipe.getController().getExecutable();
			// Compiled stylesheets are cached on the current executable, keyed by href and base
			// URI. A repeat request for the same pair reuses the earlier compilation and skips
			// resolving and compiling again.
			PreparedStylesheet nextStylesheet = preparedStylesheet.getCachedStylesheet(href, baseURI);
			if ((object)nextStylesheet == null)
			{
				javax.xml.transform.Source source = null;
				try
				{
					// The pipeline's own URI resolver is tried first. The controller's standard
					// resolver is used when there is none or when it returns null.
					if (pipe.getURIResolver() != null)
					{
						source = pipe.getURIResolver().resolve(href, baseURI);
					}
					if (source == null)
					{
						source = pipe.getController().getStandardURIResolver().resolve(href, baseURI);
					}
				}
				catch (javax.xml.transform.TransformerException ex)
				{
					// Resolver failures are rethrown as XPathException to match the declared
					// Throws contract.
					throw XPathException.makeXPathException(ex);
				}
				// The compiler settings start as a copy of the configuration's default XSLT
				// compiler info, then take its bytecode, edition and just-in-time settings.
				CompilerInfo compilerInfo = new CompilerInfo(configuration.getDefaultXsltCompilerInfo());
				compilerInfo.setGenerateByteCode(configuration.isGenerateByteCode(HostLanguage.XSLT));
				compilerInfo.setTargetEdition(configuration.getEditionCode());
				compilerInfo.setJustInTimeCompilation(configuration.isJITEnabled());
				nextStylesheet = Compilation.compileSingletonPackage(configuration, compilerInfo, source);
				preparedStylesheet.putCachedStylesheet(href, baseURI, nextStylesheet);
			}
			// The result is serialized with the next stylesheet's own declared serialization
			// properties, through its configuration's serializer factory.
			Receiver destination = nextStylesheet.getConfiguration().getSerializerFactory().getReceiver(result, nextStylesheet.getDeclaredSerializationProperties(), pipe);
			XsltController xsltController = nextStylesheet.newController();
			TransformerReceiver transformerReceiver = new TransformerReceiver(xsltController);
			// The new controller starts with an empty global parameter set, so the chained
			// stylesheet gets no parameters from the current one.
			xsltController.initializeController(new GlobalParameterSet());
			transformerReceiver.setSystemId(pipe.getController().getBaseOutputURI());
			((ProxyReceiver)transformerReceiver).setPipelineConfiguration(new PipelineConfiguration(pipe));
			transformerReceiver.setDestination(destination);
			// The normalizer turns the incoming sequence into a document before it reaches the
			// transformer, with space separation as its name gives.
			return new SequenceNormalizerWithSpaceSeparator(transformerReceiver);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(294)]
		public override SequenceWrapper newSequenceWrapper(Receiver destination)
		{
			return new SequenceWrapperPE(destination);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160,
			196,
			112,
			191,
			162,
			135,
			165,
			197,
			102,
			238,
			73,
			102,
			204,
			102,
			103,
			238,
			72,
			102,
			103,
			235,
			70,
			99,
			103,
			233,
			69,
			99,
			103,
			234,
			69,
			191,
			34,
			138
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override string checkOutputProperty(string key, string value)
		{
			// Only keys in the Saxon namespace are handled here; all other keys go to the base
			// class check. A null value skips the checks, except that an unknown Saxon key is
			// rejected whatever its value.
			if (java.lang.String.instancehelper_startsWith(key, "{http://saxon.sf.net/}"))
			{
				switch (key)
				{
				case "{http://saxon.sf.net/}stylesheet-version":
				case "{http://saxon.sf.net/}parameter-document-base-uri":
					// These two keys are accepted with no check on their value.
					break;
				case "{http://saxon.sf.net/}supply-source-locator":
				case "{http://saxon.sf.net/}unfailing":
					if (value != null)
					{
						value = SerializerFactory.checkYesOrNo(key, value);
					}
					break;
				case "{http://saxon.sf.net/}newline":
				case "{http://saxon.sf.net/}next-in-chain":
				case "{http://saxon.sf.net/}character-representation":
				case "{http://saxon.sf.net/}next-in-chain-base-uri":
				case "{http://saxon.sf.net/}property-order":
					if (value != null)
					{
						// These keys need the licensed feature, but their values are not validated
						// here.
						checkExtensions(key);
					}
					break;
				case "{http://saxon.sf.net/}attribute-order":
					if (value != null)
					{
						checkExtensions(key);
						// The value returned by the list check replaces the given value, so the
						// normalized form is what gets stored.
						value = SerializerFactory.checkListOfEQNamesAllowingStar(key, value);
					}
					break;
				case "{http://saxon.sf.net/}canonical":
				case "{http://saxon.sf.net/}require-well-formed":
				case "{http://saxon.sf.net/}recognize-binary":
				case "{http://saxon.sf.net/}wrap-result-sequence":
				case "{http://saxon.sf.net/}single-quotes":
					if (value != null)
					{
						checkExtensions(key);
						value = SerializerFactory.checkYesOrNo(key, value);
					}
					break;
				case "{http://saxon.sf.net/}indent-spaces":
				case "{http://saxon.sf.net/}line-length":
					if (value != null)
					{
						checkExtensions(key);
						// The integer check's result is discarded, so the value is returned as
						// given if the check passes.
						SerializerFactory.checkNonNegativeInteger(key, value);
					}
					break;
				case "{http://saxon.sf.net/}double-space":
					if (value != null)
					{
						checkExtensions(key);
						value = SerializerFactory.checkListOfEQNames(key, value);
					}
					break;
				default:
					// An unrecognised key in the Saxon namespace fails with XQST0109.
					throw new XPathException(new StringBuilder().append("Unknown serialization parameter ").append(Err.wrap(key)).toString(), "XQST0109");
				}
			}
			else
			{
				value = base.checkOutputProperty(key, value);
			}
			return value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;)Ljava/util/Comparator<Lnet/sf/saxon/value/AtomicValue;>;")]
		[LineNumberTable(new byte[]
		{
			161,
			18,
			102,
			102,
			98,
			109,
			104,
			103,
			109,
			138,
			146,
			130
		})]
		protected internal override Comparator getPropertySorter(string propertyOrder)
		{
			HashMap orderMap = new HashMap();
			int position = 0;
			// Tokens are separated by space, tab, LF or CR, and separators are not returned. An
			// empty or all-whitespace string gives an empty map, so every value then sorts by
			// string.
			StringTokenizer tokenizer = new StringTokenizer(propertyOrder, " \t\n\r", false);
			while (tokenizer.hasMoreTokens())
			{
				string token = tokenizer.nextToken();
				if (java.lang.String.instancehelper_equals(token, "*"))
				{
					// Each "*" moves the following tokens 10000000 places on, which puts them
					// after the 10000000 used for unlisted values.
					position += 10000000;
					continue;
				}
				// A repeated token keeps only its last position, because the later put replaces
				// the earlier one.
				orderMap.put(token, Integer.valueOf(position));
				position++;
			}
			return new PropertyOrderComparator(orderMap);
		}

		/// <summary>
		/// Holds the position map from getPropertySorter and passes each comparison to
		/// sortPropertyValues. The remaining members forward to the standard Comparator default
		/// methods.
		/// </summary>
		private sealed class PropertyOrderComparator : Comparator
		{
			private readonly Map orderMap;

			internal PropertyOrderComparator(Map orderMap)
			{
				this.orderMap = orderMap;
			}

			public int compare(object a, object b)
			{
				// Both arguments must be AtomicValue; any other type fails the cast.
				return sortPropertyValues(orderMap, (AtomicValue)a, (AtomicValue)b);
			}

			public bool equals(object other)
			{
				// Equality is identity, so two comparators built from the same order string are
				// not equal.
				return java.lang.Object.instancehelper_equals(this, other);
			}

			public Comparator reversed()
			{
				return Comparator.__DefaultMethods.reversed(this);
			}

			public Comparator thenComparing(Comparator other)
			{
				return Comparator.__DefaultMethods.thenComparing(this, other);
			}

			public Comparator thenComparing(java.util.function.Function keyExtractor, Comparator keyComparator)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}

			public Comparator thenComparing(java.util.function.Function keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}

			public Comparator thenComparingInt(java.util.function.ToIntFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}

			public Comparator thenComparingLong(java.util.function.ToLongFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}

			public Comparator thenComparingDouble(java.util.function.ToDoubleFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}
		}
	}
}
