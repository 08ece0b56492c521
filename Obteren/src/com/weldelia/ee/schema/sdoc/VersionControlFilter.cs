/*
 * Sits in a receiver pipeline in front of schema compilation and removes each element whose
 * schema-versioning attributes say it does not apply to the language version being compiled.
 * startElement decides for each element met outside an excluded subtree. depthOfHole then counts
 * the elements open inside that subtree, and startElement, endElement and characters swallow
 * events until it falls back to zero. An excluded xs:schema is kept but emptied. Invalid attribute
 * values are reported as they are met, and endDocument fails afterwards if any were found.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.weldelia.config;
using com.weldelia.ee.bytecode;
using com.weldelia.ee.schema;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.om;
using net.sf.saxon.trace;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.pattern;
using net.sf.saxon.s9api;
using net.sf.saxon.value;

namespace com.weldelia.ee.schema.sdoc
{
	/// <summary>
	/// The VersionControlFilter implements functionality defined in the XSD 1.1 specification
	/// around controlling the versions of the specification that apply to a named schema component.
	/// </summary>
	public class VersionControlFilter : ProxyReceiver
	{
		private SchemaCompiler compiler;

		/// <summary>
		/// Counts the elements open inside an excluded subtree, including the excluded element
		/// itself; zero means events pass through. The excluded element's own end tag is the last
		/// one swallowed.
		/// </summary>
		private int depthOfHole;

		/// <summary>
		/// Set when xs:schema itself is excluded: its start tag is still forwarded, but every later
		/// start tag opens a hole, which leaves it with no child elements.
		/// </summary>
		private bool emptySchemaElement;

		private BigDecimalValue thisVersion;

		private bool isXSD11;

		private bool foundErrors;

		private static FingerprintedQName XS_SCHEMA;

		public static void akcv()
		{
		}

		[LineNumberTable(171)]
		static VersionControlFilter()
		{
			// Compared with the name of each excluded element to recognise xs:schema.
			XS_SCHEMA = new FingerprintedQName("xs", "http://www.w3.org/2001/XMLSchema", "schema", 617);
		}

		[LineNumberTable(new byte[]
		{
			159, 187, 233, 48, 103, 231, 80, 
			103, 103, 127, 12, 107
		})]
		public VersionControlFilter(SchemaCompiler compiler, Receiver next) : base(next)
		{
			this.depthOfHole = 0;
			this.emptySchemaElement = false;
			this.compiler = compiler;
			int languageVersion = compiler.getLanguageVersion();
			BigDecimalValue.aqly();
			java.math.BigDecimal.__n3f1040d18b54b1c2cd1e4b5e();
			// A language version of 10 gives 1.0 and any other value gives 1.1, while isXSD11
			// requires exactly 11.
			this.thisVersion = new BigDecimalValue((languageVersion != 10) ? new java.math.BigDecimal("1.1") : new java.math.BigDecimal("1.0"));
			this.isXSD11 = (languageVersion == 11);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(233)]
		private BigDecimalValue parseDecimalValue(string value)
		{
			object untypedValue = value;
			java.lang.CharSequence lexicalValue;
			lexicalValue.__n419d09ce27d40ccf8a2fb2a7 = untypedValue;
			// Validates the lexical decimal; asAtomic turns a failed conversion into an
			// XPathException, which startElement reports as an invalid attribute value.
			return (BigDecimalValue)BigDecimalValue.makeDecimalValue(lexicalValue, true).asAtomic();
		}

		[Signature("(Ljava/lang/String;Lnet/sf/saxon/om/NamespaceResolver;)Ljava/util/Set<Lnet/sf/saxon/om/StructuredQName;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 133, 103, 109, 104, 103, 127, 
			8, 105, 98
		})]
		private java.util.Set parseListOfQNames(string value0, NamespaceResolver resolver)
		{
			// Tokens are split on XML whitespace, and each is resolved as a lexical QName against
			// the element's in-scope namespaces; duplicates collapse, and an all-whitespace value
			// gives an empty set.
			java.util.HashSet hashSet = new java.util.HashSet(4);
			java.util.StringTokenizer stringTokenizer = new java.util.StringTokenizer(value0, " \t\n\r", false);
			while (true)
			{
				if (!stringTokenizer.hasMoreTokens())
				{
					break;
				}
				string token = stringTokenizer.nextToken();
				object untypedToken = token;
				java.lang.CharSequence lexicalName;
				lexicalName.__n419d09ce27d40ccf8a2fb2a7 = untypedToken;
				StructuredQName qName = StructuredQName.fromLexicalQName(lexicalName, true, false, resolver);
				((java.util.Set)hashSet).@add(qName);
			}
			return hashSet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 166, 114
		})]
		private bool isAutomaticallyKnownTypeName(StructuredQName name)
		{
			int fingerprint = net.sf.saxon.om.StandardNames.getFingerprint(name.getURI(), name.getLocalPart());
			// Known means a standard name that has a built-in schema type; fingerprint 575 counts
			// only when compiling XSD 1.1.
			return fingerprint != -1 && BuiltInType.getSchemaType(fingerprint) != null && (this.isXSD11 || fingerprint != 575);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 151, 103, 124, 109, 109, 235, 61
		})]
		private bool isKnownFacetName(StructuredQName name)
		{
			string localPart = name.getLocalPart();
			// Names in the XSD namespace are checked against the facet list of the current
			// version; in the Saxon namespace only preprocess counts.
			return (name.hasURI("http://www.w3.org/2001/XMLSchema") && Facet.isFacetName(localPart, (!this.isXSD11) ? 10 : 11)) || (name.hasURI("http://saxon.sf.net/") && "preprocess".Equals(localPart));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			7, 109
		})]
		public override void open()
		{
			this.nextReceiver.open();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			23, 104, 110, 129, 107, 130, 126, 
			103, 112, 136, 159, 160, 151, 110, 
			112, 127, 40, 229, 69, 110, 112, 
			127, 1, 229, 69, 112, 127, 24, 
			106, 127, 2, 133, 98, 133, 112, 
			98, 127, 24, 106, 127, 2, 133, 
			98, 133, 112, 127, 24, 106, 127, 
			2, 133, 98, 133, 112, 98, 127, 
			24, 106, 126, 133, 98, 130, 255, 
			28, 75, 226, 56, 130, 127, 8, 
			49, 133, 178, 2, 225, 69, 133, 
			99, 109, 137, 103, 193, 116, 98, 
			142
		})]
		public override void startElement(NodeName elemName, SchemaType type, AttributeMap attributes, net.sf.saxon.om.NamespaceMap namespaces, Location location, int properties)
		{
			if (this.emptySchemaElement)
			{
				this.depthOfHole++;
				return;
			}
			if (this.depthOfHole == 0)
			{
				// flag marks the element as excluded; stopScanning ends the attribute loop once
				// that is decided.
				bool flag = false;
				bool stopScanning = false;
				java.util.Iterator iterator = attributes.iterator();
				while (!stopScanning && iterator.hasNext())
				{
					AttributeInfo attributeInfo = (AttributeInfo)iterator.next();
					NodeName nodeName = attributeInfo.getNodeName();
					if (nodeName.hasURI("http://www.w3.org/2007/XMLSchema-versioning"))
					{
						string localPart = nodeName.getLocalPart();
						try
						{
							switch (localPart)
							{
							case "minVersion":
							{
								BigDecimalValue bigDecimalValue = this.parseDecimalValue(attributeInfo.getValue());
								// Excluded when the version is below minVersion: compiling 1.0
								// against minVersion="1.1" compares negative.
								if (this.thisVersion.compareTo(bigDecimalValue) < 0)
								{
									flag = true;
									stopScanning = true;
								}
								break;
							}
							case "maxVersion":
							{
								BigDecimalValue bigDecimalValue2 = this.parseDecimalValue(attributeInfo.getValue());
								// maxVersion is exclusive: compiling 1.1 against maxVersion="1.1"
								// compares equal and excludes the element.
								if (this.thisVersion.compareTo(bigDecimalValue2) >= 0)
								{
									flag = true;
									stopScanning = true;
								}
								break;
							}
							case "typeAvailable":
							{
								// Excluded if any listed type is unknown; an empty list excludes
								// nothing.
								java.util.Set set = this.parseListOfQNames(attributeInfo.getValue(), namespaces);
								java.util.Iterator iterator3 = set.iterator();
								while (iterator3.hasNext())
								{
									StructuredQName other = (StructuredQName)iterator3.next();
									if (!this.isAutomaticallyKnownTypeName(other))
									{
										flag = true;
										stopScanning = true;
										break;
									}
								}
								break;
							}
							case "typeUnavailable":
							{
								java.util.Set set2 = this.parseListOfQNames(attributeInfo.getValue(), namespaces);
								// Excluded only if every listed type is known, so an empty list
								// excludes the element.
								flag = true;
								java.util.Iterator iterator5 = set2.iterator();
								while (iterator5.hasNext())
								{
									StructuredQName name = (StructuredQName)iterator5.next();
									if (!this.isAutomaticallyKnownTypeName(name))
									{
										flag = false;
										break;
									}
								}
								stopScanning = flag;
								break;
							}
							case "facetAvailable":
							{
								// Same rule as typeAvailable, applied to facet names.
								java.util.Set set3 = this.parseListOfQNames(attributeInfo.getValue(), namespaces);
								java.util.Iterator iterator7 = set3.iterator();
								while (iterator7.hasNext())
								{
									StructuredQName name2 = (StructuredQName)iterator7.next();
									if (!this.isKnownFacetName(name2))
									{
										flag = true;
										stopScanning = true;
										break;
									}
								}
								break;
							}
							case "facetUnavailable":
							{
								java.util.Set set4 = this.parseListOfQNames(attributeInfo.getValue(), namespaces);
								// Same rule as typeUnavailable, applied to facet names.
								flag = true;
								java.util.Iterator iterator9 = set4.iterator();
								while (iterator9.hasNext())
								{
									StructuredQName name3 = (StructuredQName)iterator9.next();
									if (!this.isKnownFacetName(name3))
									{
										flag = false;
										break;
									}
								}
								stopScanning = flag;
								break;
							}
							default:
								// An unknown versioning attribute only raises a warning; the
								// element stays unless another attribute excludes it.
								compiler.warning("Unrecognized attribute name " + nodeName, location);
								break;
							}
						}
						catch (XPathException error)
						{
							try
							{
								// A malformed value leaves the element included; foundErrors lets
								// endDocument fail once the whole document has passed through.
								compiler.error("Invalid value for attribute " + nodeName + ": " + error.getMessage(), location);
								this.foundErrors = true;
							}
							catch (SchemaException)
							{
							}
						}
					}
				}
				if (flag)
				{
					// An excluded schema element is still forwarded below, but its children will
					// be dropped.
					if (elemName.Equals(VersionControlFilter.XS_SCHEMA))
					{
						this.emptySchemaElement = true;
					}
					else
					{
						// Any other excluded element is dropped whole; a depth of 1 covers its own
						// end tag.
						this.depthOfHole = 1;
						return;
					}
				}
				this.nextReceiver.startElement(elemName, type, attributes, namespaces, location, properties);
				return;
			}
			this.depthOfHole++;
		}

		[LineNumberTable(new byte[]
		{
			160, 66, 105, 144, 141
		})]
		public override void endElement()
		{
			if (this.depthOfHole > 0)
			{
				this.depthOfHole--;
				return;
			}
			this.nextReceiver.endElement();
		}

		[LineNumberTable(new byte[]
		{
			159, 94, 74, 104, 159, 7
		})]
		public override void characters(java.lang.CharSequence chars, Location locationId, int properties)
		{
			object untypedChars = chars.__n419d09ce27d40ccf8a2fb2a7;
			// Text inside an excluded subtree is dropped; text directly inside an emptied
			// xs:schema still passes.
			if (this.depthOfHole == 0)
			{
				java.lang.CharSequence forwardedChars;
				forwardedChars.__n419d09ce27d40ccf8a2fb2a7 = untypedChars;
				this.nextReceiver.characters(forwardedChars, locationId, properties);
			}
		}

		/// <summary>
		/// Processing instructions and comments are dropped everywhere, not only inside excluded
		/// subtrees.
		/// </summary>
		public override void processingInstruction(string target, java.lang.CharSequence data, Location locationId, int properties)
		{
		}

		public override void comment(java.lang.CharSequence chars, Location locationId, int properties)
		{
		}

		[LineNumberTable(new byte[]
		{
			160, 104, 102, 104, 144
		})]
		public override void endDocument()
		{
			// The document is completed downstream before the error is raised.
			base.endDocument();
			if (this.foundErrors)
			{
				string text = "One or more errors were found in the content of schema versioning attributes";
				java.lang.Throwable.__n350b49d78442d68bfb57f494();
				throw new XPathException(text);
			}
		}
	}
}
