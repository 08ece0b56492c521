/*
 * Holds the shared, non-abstract part of an OfficeML parser whose reader callbacks (startElement,
 * characters and the rest) and document, picture and theme accessors are left to subclasses. This
 * base keeps the report properties, a content type, an optional chart parser and a stack of
 * StackVars that createParentNodeList reads. Namespace URIs are turned into fixed short prefixes
 * through one static table filled in the static constructor, so element and attribute names come
 * out as prefix:local whatever prefixes a file itself declares. OfficeMLAttributes copies a
 * reader's attributes into a map keyed by those normalized names. Unsupported-feature checks go to
 * OfficeFeatureSupportHandler with the current document and a process report that can fall back to
 * the chart parser's owner.
 */
using IKVM.Attributes;
using net.obteren.xmlreport;
using net.obteren.xmlreport.errorhandling.officefeature;
using net.obteren.env;
using net.obteren.env.xml;
using ikvm.@internal;
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using net.obteren.util;

#pragma warning disable CS0109
#pragma warning disable CS1720
#pragma warning disable CS0067

namespace net.obteren.format
{
	/// <summary>Title: OfficeMLParserBase
	/// Description: A SAX parser that parses OfficeML.
	/// </summary>
	[Implements(new string[]{"net.obteren.format.IOfficeML"})]
	public abstract class OfficeMLParserBase : Object, IOfficeML, TemplateParser, TinyReadHandler
	{
		[HideFromJava]
		public abstract net.obteren.xmlreport.ProcessReport getProc();

		[HideFromJava]
		public abstract net.obteren.format.OfficeZipParser getZipParser();

		[HideFromJava]
		public abstract net.obteren.document.Document getDocument();

		[HideFromJava]
		public abstract int addPicture(string p0, int p1, byte[] p2, bool p3);

		[HideFromJava]
		public abstract net.obteren.document.Theme getTheme();

		[HideFromJava]
		public abstract string getStackPath();

		[HideFromJava]
		public abstract int getNumElements();

		[HideFromJava]
		public abstract void parse(java.io.InputStream p0);

		[HideFromJava]
		public abstract void close();

		[HideFromJava]
		public abstract void setProc(net.obteren.xmlreport.ProcessReport p0);
		[HideFromJava]
		public abstract void startDocument(net.obteren.env.xml.TinyReadDocument p0);

		[HideFromJava]
		public abstract void endDocument();

		[HideFromJava]
		public abstract void startPrefixMapping(string p0, string p1);

		[HideFromJava]
		public abstract void endPrefixMapping(string p0);

		[HideFromJava]
		public abstract void startElement(string p0, string p1, string p2, net.obteren.env.xml.TinyReadAttributes p3);

		[HideFromJava]
		public abstract void endElement(string p0, string p1, string p2);

		[HideFromJava]
		public abstract void characters(char[] p0, int p1, int p2);

		// Set once by the constructor and never reassigned; getProperties hands back this same
		// reference.
		private readonly net.obteren.xmlreport.ReportProperties properties;

		public virtual ReportProperties getProperties()
		{
			return properties;
		}

		// When set, getRelevantProcessReport falls back to this parser's OfficeML parser for a
		// report if this parser has none of its own.
		public net.obteren.chart.chartml.parse.ChartParser chartParser;

		private string contentType;

		/// <param name="val"></param>
		/// <returns>true if the value is ON or true or 1.</returns>
		[LineNumberTable(new byte[]{160, 183, 99, 98, 104})]
		public static bool isTrueAttribute(string val)
		{
			// A null value counts as false and is never lower-cased.
			if (val == null)
				return false;
			// Lower-casing first lets "ON", "True" and "TRUE" match; "yes", "0" or an empty string
			// give false.
			val = String.instancehelper_toLowerCase(val);
			return (String.instancehelper_equals(val, "on") || String.instancehelper_equals(val, "1") || String.instancehelper_equals(val, "true") ? 1 : 0) != 0;
		}

		protected internal virtual void setContentType(string contentType)
		{
			this.contentType = contentType;
		}

		protected internal virtual string getContentType()
		{
			return contentType;
		}

		/// <returns>the report that will receive the missing features.  Null if it can't otherwise be determined.</returns>
		[LineNumberTable(new byte[]{160, 206, 103, 139, 177})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ProcessReport getRelevantProcessReport()
		{
			// This parser's own report wins; the chart parser is consulted only when that report
			// is null and a chart parser is set, and the result can still be null.
			ProcessReport processReport = getProc();
			if (processReport == null && this.chartParser != null)
				processReport = chartParser.getOfficeMLParser().getProc();
			return processReport;
		}

		/// <returns>the current parent nodes (not including ROOT) </returns>
		[LineNumberTable(new byte[]{90, 102, 114, 114, 13, 198})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		protected internal virtual List createParentNodeList()
		{
			ArrayList arrayList = new ArrayList();
			// Index 0 and the last entry are both skipped. For a stack [ROOT, body, p, r] the list
			// is [body, p]; a stack of two entries or fewer gives an empty list.
			for (int index = 1; index < this.nodeStack.size() - 1; ++index)
			{
				OfficeMLParserBase.StackVars stackVars = (OfficeMLParserBase.StackVars)this.nodeStack.get(index);
				arrayList.add(stackVars.name);
			}
			return arrayList;
		}

		/// <param name="uri">uri</param>
		/// <param name="lName">the local name</param>
		/// <returns>the qName </returns>
		[LineNumberTable(new byte[]{160, 134, 99, 101, 130, 113, 99, 130})]
		protected internal static string getElementName(string uri, string lName)
		{
			// A null URI returns the local name unchanged after the TRAP.trap call.
			if (uri == null)
			{
				TRAP.trap();
				return lName;
			}
			// An unknown URI yields the bare local name. A known one yields prefix:local, e.g. the
			// wordprocessingml main URI with "p" gives "w:p". URIs that share a prefix produce the
			// same names.
			string prefix = (string)OfficeMLParserBase.uriToPrefix.get(uri);
			if (prefix == null)
				return lName;
			return new StringBuilder().append(prefix).append(':').append(lName).toString();
		}

		/// <param name="filename">and/or path</param>
		/// <returns>just the file part</returns>
		[LineNumberTable(new byte[]{160, 149, 127, 21, 108, 100, 108})]
		public static string sanitizeFilename(string filename)
		{
			// Forward slashes become backslashes first, so a single search covers both separators:
			// "word/media/image1.png" gives "image1.png", and a name with no separator is returned
			// whole.
			filename = String.instancehelper_replace(filename, '/', '\\');
			int pos = String.instancehelper_lastIndexOf(filename, "\\");
			if (pos != -1)
				return String.instancehelper_substring(filename, pos + 1);
			return filename;
		}

		/// <param name="path">complete relative path of the file with filename included</param>
		/// <returns>full path of the rels file that points to it.</returns>
		[LineNumberTable(new byte[]{160, 163, 105, 100, 105, 100, 101, 162, 127, 16, 39})]
		public static string makeFullRelsFilename(string path)
		{
			// 92 is the backslash character code; the forward slash (47) is searched only when no
			// backslash exists, and with neither, pos becomes 0.
			int pos = String.instancehelper_lastIndexOf(path, 92);
			if (pos == -1)
			{
				pos = String.instancehelper_lastIndexOf(path, 47);
				if (pos == -1)
				{
					TRAP.trap();
					pos = 0;
				}
			}
			// The part before the last separator, then "\_rels", then the rest with ".rels"
			// appended; the regex then turns every backslash, including any in the input, into
			// "/". "word/document.xml" gives pos 4 and "word/_rels/document.xml.rels"; "doc.xml"
			// with pos 0 gives "/_relsdoc.xml.rels".
			return String.instancehelper_replaceAll(String.format("%s\\_rels%s.rels", new object[]{ String.instancehelper_substring(path, 0, pos), String.instancehelper_substring(path, pos) }), "\\\\", "/");
		}

		// Passes the node, its attributes and its parent names on together with the current
		// document and the report picked by getRelevantProcessReport.
		protected internal virtual void checkUnsupportedFeature(string node, Map attributes, List parentNodes)
		{
			OfficeFeatureSupportHandler.checkUnsupportedFeature(node, attributes, parentNodes, getDocument(), getRelevantProcessReport());
		}

		/// <param name="node">the node to see if it can be checked for safe support.</param>
		/// <returns>true if this check may be necessary, false if we know its safe.</returns>
		[LineNumberTable((ushort) 312)]
		protected internal virtual bool shouldCheckUnsupportedFeature(string node)
		{
			// Delegates with the same document and report that checkUnsupportedFeature uses, so
			// both calls see the same context.
			return OfficeFeatureSupportHandler.shouldCheckUnsupportedFeature(node, getDocument(), getRelevantProcessReport());
		}

		// Copies the reader's attributes into its own map at construction, so the values stay
		// valid after the reader reuses its attributes object.
		public class OfficeMLAttributes : Object
		{
			[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
			internal Map normalizedAttributes;

			[LineNumberTable((ushort) 200)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getValue(string qName)
			{
				// Keys are normalized names such as "r:id"; an absent name returns null.
				return (string)this.normalizedAttributes.get(qName);
			}
			/// <summary>Construct a new persistent set of attributes based on an existing
			/// set of attributes.
			/// </summary>
			/// <param name="attrs">The existing set of attributes, which may be a reused proxy.</param>
			[LineNumberTable(new byte[] {
				110, 104, 107, 110, 104, 119, 99, 104, 101, 136,
				116, 165, 105, 105, 105, 148, 255, 18, 47, 233
			})]
			public OfficeMLAttributes(TinyReadAttributes attrs)
			{
				this.normalizedAttributes = new HashMap();
				for (int index = 0; index < attrs.getLength(); ++index)
				{
					string qName = attrs.getQName(index);
					// The prefix is looked up from the URI that the reader reports for this
					// attribute's qualified name.
					string prefix = (string)OfficeMLParserBase.uriToPrefix.get(attrs.getUriForQname(qName));
					if (prefix == null)
					{
						// With no known prefix the qualified name is kept as the key, and the
						// local name is used only when that name is null or empty.
						if (StringUtils.isNullOrEmpty(qName))
						{
							TRAP.trap();
							qName = attrs.getLocalName(index);
						}
						this.normalizedAttributes.put(qName, attrs.getValue(index));
					}
					else
					{
						string localName = attrs.getLocalName(index);
						// With no local name, the text after the first colon of the qualified name
						// is used; with no colon, indexOf gives -1, so the whole name is kept.
						if (StringUtils.isNullOrEmpty(localName))
						{
							localName = attrs.getQName(index);
							localName = String.instancehelper_substring(localName, String.instancehelper_indexOf(localName, 58) + 1);
						}
						// A qualified name "rel:id" in the relationships namespace is stored as
						// "r:id". If two attributes normalize to the same key, the later value
						// replaces the earlier one.
						this.normalizedAttributes.put(new StringBuilder().append(prefix).append(':').append(localName).toString(), attrs.getValue(index));
					}
				}
			}

			[LineNumberTable((ushort) 209)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual int getCount()
			{
				// Counts distinct normalized keys, which can be fewer than the reader's attribute
				// count when keys collide.
				return this.normalizedAttributes.size();
			}

			[LineNumberTable((ushort) 190)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool contains(string qName)
			{
				return this.normalizedAttributes.containsKey(qName);
			}

			[LineNumberTable(new byte[] {160, 121, 104, 127, 7})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void ctorArray()
			{
				// The array is built on the first indexed access and then reused, so later changes
				// to normalizedAttributes are not seen by getQName or getValue(int).
				if (this.arrAttributes != null)
					return;
				// Entries follow HashMap iteration order, not document order, so index i here need
				// not match index i in the reader.
				this.arrAttributes = (Map.Entry[])(object)this.normalizedAttributes.entrySet().toArray(new Map.Entry[this.getCount()]);
			}

			[LineNumberTable(new byte[] {160, 105, 102})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getQName(int i)
			{
				this.ctorArray();
				return (string)this.arrAttributes[i].getKey();
			}

			[LineNumberTable(new byte[] {160, 116, 102})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getValue(int i)
			{
				this.ctorArray();
				return (string)this.arrAttributes[i].getValue();
			}

			internal Map.Entry[] arrAttributes;
		}

		// One stack entry per element; createParentNodeList reads only name, and map starts as
		// null.
		public class StackVars : Object
		{
			public string name;
			public Map map;

			[LineNumberTable(new byte[]{70, 104, 103, 103})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public StackVars(string name)
			{
				this.name = name;
				this.map = null;
			}
		}
		/// <summary>Log of errors and warnings.</summary>
		private static Logger log;

		// The node stack starts empty here; properties are stored for the life of the parser.
		protected internal OfficeMLParserBase(ReportProperties properties)
		{
			this.nodeStack = new LinkedList();
			this.properties = properties;
		}

		protected internal LinkedList nodeStack;
		// Shared by all instances and filled only in the static constructor; getElementName and
		// OfficeMLAttributes read it to turn a URI into a fixed prefix.
		private static Map uriToPrefix;

		[MethodImpl(MethodImplOptions.NoInlining)]
		static OfficeMLParserBase()
		{
			log = net.obteren.env.Logger.getLogger(ClassLiteral<OfficeMLParserBase>.Value);
			uriToPrefix = new HashMap();
			// Each URI is a key once, but several URIs share a prefix ("w", "x" and "c" each
			// appear twice), so names from those namespaces compare equal after normalization.
			uriToPrefix.put("http://schemas.openxmlformats.org/drawingml/2006/main", "a");
			uriToPrefix.put("http://schemas.microsoft.com/aml/2001/core", "aml");
			uriToPrefix.put("http://schemas.openxmlformats.org/drawingml/2006/chart", "c");
			uriToPrefix.put("http://schemas.openxmlformats.org/package/2006/metadata/core-properties", "cp");
			uriToPrefix.put("http://purl.org/dc/elements/1.1/", "dc");
			uriToPrefix.put("http://www.w3.org/TR/REC-html40", "html");
			uriToPrefix.put("urn:schemas-microsoft-com:office:office", "o");
			uriToPrefix.put("http://schemas.openxmlformats.org/presentationml/2006/main", "p");
			uriToPrefix.put("http://schemas.openxmlformats.org/drawingml/2006/picture", "pic");
			uriToPrefix.put("http://schemas.openxmlformats.org/officeDocument/2006/relationships", "r");
			uriToPrefix.put("urn:schemas-microsoft-com:vml", "v");
			uriToPrefix.put("http://schemas.microsoft.com/office/word/2003/wordml", "w");
			uriToPrefix.put("http://schemas.openxmlformats.org/wordprocessingml/2006/main", "w");
			uriToPrefix.put("http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing", "wp");
			uriToPrefix.put("http://schemas.microsoft.com/office/drawing/2017/decorative", "adec");
			uriToPrefix.put("http://schemas.microsoft.com/office/drawing/2016/SVG/main", "asvg");
			uriToPrefix.put("http://schemas.microsoft.com/office/word/2003/auxHint", "wx");
			uriToPrefix.put("urn:schemas-microsoft-com:office:word", "w10");
			uriToPrefix.put("http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing", "xdr");
			uriToPrefix.put("http://schemas.openxmlformats.org/drawingml/2006/diagram", "dgm");
			uriToPrefix.put("http://schemas.openxmlformats.org/officeDocument/2006/extended-properties", "prop");
			uriToPrefix.put("http://schemas.openxmlformats.org/spreadsheetml/2006/main", "x");
			uriToPrefix.put("http://schemas.openxmlformats.org/markup-compatibility/2006", "mc");
			uriToPrefix.put("http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas", "wpc");
			uriToPrefix.put("http://schemas.microsoft.com/office/word/2010/wordml", "wp14");
			uriToPrefix.put("http://schemas.microsoft.com/office/word/2010/wordprocessingGroup", "wpg");
			uriToPrefix.put("http://schemas.microsoft.com/office/word/2010/wordprocessingInk", "wpi");
			uriToPrefix.put("http://schemas.microsoft.com/office/word/2006/wordml", "wne");
			uriToPrefix.put("http://schemas.microsoft.com/office/word/2010/wordprocessingShape", "wps");
			uriToPrefix.put("http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac", "x14ac");
			uriToPrefix.put("uuid:C2F41010-65B3-11d1-A29F-00AA00C14882", "dt");
			uriToPrefix.put("urn:schemas-microsoft-com:office:spreadsheet", "ss");
			uriToPrefix.put("urn:schemas-microsoft-com:office:excel", "x");
			uriToPrefix.put("http://schemas.microsoft.com/office/excel/2003/xml", "x2");
			uriToPrefix.put("urn:schemas-microsoft-com:rowset", "rs");
			uriToPrefix.put("uuid:BDC6E3F0-6DA3-11d1-A2A3-00AA00C14882", "s");
			uriToPrefix.put("#RowsetSchema", "z");
			uriToPrefix.put("http://schemas.microsoft.com/data/udc", "udc");
			uriToPrefix.put("http://schemas.microsoft.com/data/udc/soap", "udcs");
			uriToPrefix.put("http://schemas.microsoft.com/data/udc/xmlfile", "udcxf");
			uriToPrefix.put("urn:schemas-microsoft-com:office:component:spreadsheet", "c");
			uriToPrefix.put("http://schemas.microsoft.com/office/drawing/2010/main", "a14");
			uriToPrefix.put("http://schemas.microsoft.com/office/powerpoint/2010/main", "p14");
			uriToPrefix.put("http://schemas.microsoft.com/office/webextensions/webextension/2010/11", "we");
			uriToPrefix.put("http://schemas.microsoft.com/office/powerpoint/2013/contentapp", "pca");
		}
	}
}
