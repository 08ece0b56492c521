/*
 * Keeps a table of report option names with their default values, and checks every write against
 * that table. The static constructor fills one shared map from name to PropertyValue, and
 * getDefaultProps hands that map to the base class. set(name, string) looks the name up in the
 * map, rejects unknown names and values that the default's isValid refuses, and stores a new
 * PropertyValue built from the default in the current map. The int, bool and char set overloads
 * turn their argument into text and take that same path, while getApiInt and setApiInt translate
 * between an option's stored words and an integer. SetupException carries one of a fixed set of
 * messages chosen by an integer code.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using net.obteren.env;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// Typed report options. Defaults are shared by all instances through one static map, and
	/// values written by set are kept in the current map inherited from PropertiesBase.
	/// </summary>
	public class ReportProperties : PropertiesBase
	{
		/// <summary>
		/// Filled once by the static constructor. A name missing from this map cannot be set on any
		/// instance, because set(name, string) rejects it.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;Lnet/obteren/xmlreport/PropertyValue;>;")]
		private static Map defaults;

		/// <summary>
		/// Used only by set(name, string), and only when debug output is enabled.
		/// </summary>
		private static Logger log;

		[LineNumberTable(new byte[]
		{
			162,
			109,
			136
		})]
		public ReportProperties()
		{
		}

		/// <summary>
		/// Reads the option through get and turns its text into an integer. The option must have an
		/// allowed-values list, or IllegalArgumentException is thrown. For a plain list the result
		/// is the index of the first allowed word equal to the value. For example, result.set.type
		/// holds TYPE_FORWARD_ONLY at positions 0 and 2, so that value gives 0.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			162,
			180,
			104,
			103,
			104,
			127,
			16,
			107,
			108,
			112,
			2,
			230,
			69,
			117,
			97,
			223,
			32,
			98,
			109,
			108,
			105,
			99,
			110,
			114,
			99,
			106,
			226,
			60,
			232,
			70,
			100,
			127,
			33,
			101
		})]
		public virtual int getApiInt(string name)
		{
			// pv is used straight away, so get must return an entry for name.
			PropertyValue pv = this.@get(name);
			string value = pv.stringValue();
			if (pv.getAllowedValues() == null)
			{
				string text = new StringBuilder().append("property ").append(name).append(" does not have an enumerated set of values").toString();
				throw new IllegalArgumentException(text);
			}
			if (!pv.isAllowedAreFlags())
			{
				for (int i = 0; i < pv.getAllowedValues().Length; i++)
				{
					if (pv.getAllowedValues()[i].Equals(value))
					{
						return i;
					}
				}
				// A value outside the list is still accepted when it parses as a decimal integer.
				// That number is returned as is, with no check against the list length, so "7" on
				// a three-word list returns 7.
				int result;
				try
				{
					result = Integer.parseInt(value);
					return result;
				}
				catch (NumberFormatException)
				{
				}
				// Reached only when the value is neither an allowed word nor a number. The parse
				// failure above is swallowed so that the caller sees this message, which names
				// both the property and the value.
				string text = new StringBuilder().append("property ").append(name).append(", value ").append(value).append(" does not map to a known old API integer value").toString();
				throw new IllegalArgumentException(text);
			}
			// Flag lists: each word set bit number j, where j is the word's position in the
			// allowed list. With pdf.security, "copy;printing" sets bits 2 and 7, giving 4 + 128 =
			// 132.
			int mask = 0;
			// StringTokenizer yields no empty tokens, so a trailing or doubled ';' is skipped, and
			// an empty value returns 0.
			StringTokenizer st = new StringTokenizer(value, ";");
			while (st.hasMoreTokens())
			{
				string token = st.nextToken();
				bool found = false;
				for (int j = 0; j < pv.getAllowedValues().Length; j++)
				{
					if (pv.getAllowedValues()[j].Equals(token))
					{
						found = true;
						// A word that appears twice in the value sets the same bit again, so
						// repeats do not change the mask.
						mask |= 1 << j;
						break;
					}
				}
				// One unknown word fails the whole call, and no partial mask is returned.
				if (!found)
				{
					string text = new StringBuilder().append("property ").append(name).append(", value ").append(token).append(" does not map to a known old API integer value").toString();
					throw new IllegalArgumentException(text);
				}
			}
			return mask;
		}

		/// <summary>
		/// The reverse of getApiInt: writes the option from an index or a bit mask through
		/// set(name, string). The default's isValid check therefore still applies to the text
		/// produced here.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			162,
			215,
			104,
			104,
			127,
			16,
			104,
			110,
			127,
			32,
			113,
			161,
			102,
			98,
			108,
			101,
			118,
			228,
			61,
			230,
			69,
			111
		})]
		public virtual void setApiInt(string name, int num)
		{
			PropertyValue pv = this.@get(name);
			if (pv.getAllowedValues() == null)
			{
				string text = new StringBuilder().append("property ").append(name).append(" does not have an enumerated set of values").toString();
				throw new IllegalArgumentException(text);
			}
			if (!pv.isAllowedAreFlags())
			{
				// Unlike getApiInt, no raw number is passed through. num must lie between 0 and
				// length - 1, so on a three-word list both 3 and -1 throw.
				if (num < 0 || pv.getAllowedValues().Length <= num)
				{
					string text = new StringBuilder().append("property ").append(name).append(", value ").append(num).append(" does not map to a known enumerated value").toString();
					throw new IllegalArgumentException(text);
				}
				this.@set(name, pv.getAllowedValues()[num]);
				return;
			}
			else
			{
				// Flag lists: bit i of num selects allowed word i, and each selected word is
				// followed by ';'. With pdf.security, num 5 (bits 0 and 2) writes "none;copy;",
				// and num 0 writes an empty string.
				StringBuilder stringBuilder = new StringBuilder();
				int bit = 1;
				// Only as many bits as the list has words are tested. Higher bits in num are
				// dropped without an error.
				for (int i = 0; i < pv.getAllowedValues().Length; i++)
				{
					if ((num & bit) != 0)
					{
						stringBuilder.append(pv.getAllowedValues()[i]).append(';');
					}
					bit <<= 1;
				}
				// getApiInt reads the trailing ';' back without producing an empty token, so
				// "none;copy;" returns 5 again.
				this.@set(name, stringBuilder.toString());
				return;
			}
		}

		/// <summary>
		/// Stores the decimal text of value, for example 300 as "300", through set(name, string),
		/// with the same name and validity checks.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			162,
			149,
			111
		})]
		public virtual void @set(string name, int value)
		{
			this.@set(name, String.valueOf(value));
		}

		/// <summary>
		/// Writes "true" or "false" through set(name, string), so the default's isValid decides
		/// whether the text is accepted.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158,
			203,
			130,
			111
		})]
		public virtual void @set(string name, bool value)
		{
			this.@set(name, String.valueOf(value));
		}

		/// <summary>
		/// True when the current map holds an explicit value for name, or when
		/// ObterenWrapper.containsProperty reports the name. A name that only has an entry in
		/// defaults does not count as set.
		/// </summary>
		[LineNumberTable(796)]
		public virtual bool isSet(string name)
		{
			return this.current.containsKey(name) || ObterenWrapper.containsProperty(name);
		}

		/// <summary>
		/// Every set overload ends here. The debug line is written first, so even a call rejected
		/// below is logged. After that, the name must be a key of defaults and the value must pass
		/// that default's isValid before anything is stored.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			162,
			132,
			108,
			191,
			3,
			113,
			99,
			159,
			32,
			105,
			127,
			32,
			116
		})]
		public virtual void @set(string name, string value)
		{
			if (ReportProperties.log.isDebugEnabled())
			{
				// Names containing "password", such as pdf.owner_password, and the name
				// proxy.authentication have their value shown as **** in the log. The null test
				// comes first because Contains cannot be called on null, and C# == compares string
				// contents here.
				bool isSecret = name != null && (name.Contains("password") || name == PROXY_AUTHENTICATION);
				ReportProperties.log.debug(String.format("set property: %s = %s", new object[]
				{
					name,
					isSecret ? "****" : @value
				}));
			}
			// A null name finds no entry in the HashMap and ends in the unknown-name exception
			// below.
			PropertyValue propertyValue = (PropertyValue)ReportProperties.defaults.@get(name);
			if (propertyValue == null)
			{
				string text = new StringBuilder().append("set(").append(name).append(", ").append(@value).append(") is an unknown name").toString();
				throw new IllegalArgumentException(text);
			}
			// Validation always uses the default entry, never the value currently stored, so
			// earlier writes cannot widen what is accepted.
			if (!propertyValue.isValid(value))
			{
				string text = new StringBuilder().append("set(").append(name).append(", ").append(@value).append(") is setting an illegal value").toString();
				throw new IllegalArgumentException(text);
			}
			// The new PropertyValue is built from the default plus the new text, and it replaces
			// any earlier value for the name. defaults itself is left unchanged.
			this.current.put(name, new PropertyValue(propertyValue, @value));
		}

		/// <summary>
		/// Copies through the base class constructor and adds nothing of its own.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			162,
			117,
			105
		})]
		public ReportProperties(ReportProperties src) : base(src)
		{
		}

		/// <summary>
		/// Stores the one-character string, for example ';' as ";", through set(name, string).
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158,
			201,
			98,
			111
		})]
		public virtual void @set(string name, char value)
		{
			this.@set(name, String.valueOf(value));
		}

		/// <summary>
		/// Returns the shared static map itself rather than a copy, so a change made through the
		/// result affects every instance.
		/// </summary>
		[Signature("()Ljava/util/Map<Ljava/lang/String;Lnet/obteren/xmlreport/PropertyValue;>;")]
		protected internal override Map getDefaultProps()
		{
			return ReportProperties.defaults;
		}

		/// <summary>
		/// Runs once, before the class is first used, and fills defaults. Each name put here is one
		/// that set(name, string) accepts.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158,
			242,
			133,
			138,
			175,
			117,
			117,
			117,
			117,
			117,
			119,
			122,
			119,
			117,
			122,
			117,
			119,
			127,
			2,
			127,
			2,
			126,
			127,
			25,
			159,
			49,
			117,
			117,
			117,
			117,
			117,
			159,
			17,
			117,
			127,
			33,
			117,
			117,
			117,
			117,
			117,
			159,
			5,
			159,
			110,
			117,
			117,
			127,
			17,
			117,
			117,
			127,
			25,
			117,
			117,
			117,
			117,
			117,
			127,
			25,
			127,
			25,
			127,
			17,
			117,
			117,
			149,
			159,
			75,
			127,
			25,
			117,
			127,
			49,
			118,
			117,
			127,
			34,
			127,
			25,
			117,
			117,
			117,
			117,
			117,
			127,
			41,
			117,
			127,
			26,
			117,
			117,
			119,
			117,
			117,
			117,
			127,
			25,
			117,
			159,
			25,
			117,
			117,
			159,
			25,
			117,
			127,
			17,
			117,
			127,
			9,
			127,
			1,
			117,
			117,
			117,
			117,
			127,
			25,
			117,
			117,
			117,
			117
		})]
		static ReportProperties()
		{
			// defaults must exist before the first put, and log is created here before any
			// instance can reach set.
			ReportProperties.defaults = new HashMap();
			ReportProperties.log = Logger.getLogger(ikvm.@internal.ClassLiteral<ReportProperties>.Value);
			ReportProperties.defaults.put("asian.support", PropertiesBase.beim);
			ReportProperties.defaults.put("base.directory", PropertiesBase.beik);
			ReportProperties.defaults.put("check.for.glyphs", PropertiesBase.beim);
			ReportProperties.defaults.put("check.for.glyphs.fontnames", PropertiesBase.beik);
			ReportProperties.defaults.put("check.for.ole.images", PropertiesBase.beim);
			ReportProperties.defaults.put("csv.cell_separator", new PropertyValue(','));
			ReportProperties.defaults.put("csv.newline", new PropertyValue("\r\n"));
			ReportProperties.defaults.put("csv.quote_char", new PropertyValue('"'));
			ReportProperties.defaults.put("csv.trim_whitespace", PropertiesBase.beil);
			// The default is a fully qualified class name, stored as plain text.
			ReportProperties.defaults.put("data.processor", new PropertyValue("net.obteren.xmlreport.XmlSubNodeVisitor"));
			ReportProperties.defaults.put("enable-feature-support-checks", PropertiesBase.beil);
			// Starts as the character ';'. set(name, string) masks this name's value in debug
			// output, along with names containing "password".
			ReportProperties.defaults.put("proxy.authentication", new PropertyValue(';'));
			ReportProperties.defaults.put("default.chart.dpi", new PropertyValue(300, 72, 48000));
			ReportProperties.defaults.put("default.drawing.dpi", new PropertyValue(600, 72, 48000));
			ReportProperties.defaults.put("default.image.dpi", new PropertyValue(96, 72, 48000));
			ReportProperties.defaults.put("expand.out.text", new PropertyValue("paragraph", new string[]
			{
				"ignore",
				"newline",
				"paragraph"
			}));
			ReportProperties.defaults.put("force.bitmap.format", new PropertyValue("", new string[]
			{
				"",
				"bmp",
				"gif",
				"jpeg",
				"png",
				"tiff"
			}));
			ReportProperties.defaults.put("format.currency", PropertiesBase.beik);
			ReportProperties.defaults.put("format.date", PropertiesBase.beik);
			ReportProperties.defaults.put("format.number", PropertiesBase.beik);
			ReportProperties.defaults.put("format.percent", PropertiesBase.beik);
			ReportProperties.defaults.put("hide-chart-worksheet-data", PropertiesBase.beim);
			ReportProperties.defaults.put("html.chart-extension", new PropertyValue("svg", new string[]
			{
				"svg",
				"png"
			}));
			ReportProperties.defaults.put("html.css-filename", PropertiesBase.beik);
			ReportProperties.defaults.put("html.css-type", new PropertyValue("include", new string[]
			{
				"no",
				"include",
				"separate",
				"exists"
			}));
			ReportProperties.defaults.put("html.embed_images", PropertiesBase.beim);
			ReportProperties.defaults.put("html.full_file", PropertiesBase.beim);
			ReportProperties.defaults.put("html.set-xhtml", PropertiesBase.beil);
			ReportProperties.defaults.put("html.split_pages", PropertiesBase.beil);
			ReportProperties.defaults.put("ignore.tag.colors", PropertiesBase.beil);
			ReportProperties.defaults.put("image.dpi", new PropertyValue(300, 300, 48000));
			ReportProperties.defaults.put("image.format", new PropertyValue("png", new string[]
			{
				"",
				"png",
				"jpg",
				"tif",
				"bmp",
				"gif",
				"wmf",
				"wmz",
				"emf",
				"emz",
				"svg",
				"pdf",
				"eps"
			}));
			ReportProperties.defaults.put("import.use.child.styles", PropertiesBase.beim);
			ReportProperties.defaults.put("layout.document", PropertiesBase.beim);
			ReportProperties.defaults.put("printer.mode", new PropertyValue("default", new string[]
			{
				"default",
				"legacy"
			}));
			ReportProperties.defaults.put("word.version", PropertiesBase.beik);
			ReportProperties.defaults.put("openxml.copy-drawings", PropertiesBase.beim);
			ReportProperties.defaults.put("openxml.copy-metadata", new PropertyValue("no-datasource", new string[]
			{
				"no",
				"no-datasource",
				"yes"
			}));
			ReportProperties.defaults.put("openxml.copy-shapes", PropertiesBase.beim);
			ReportProperties.defaults.put("openxml.recalculate", PropertiesBase.beil);
			ReportProperties.defaults.put("output.builder", PropertiesBase.beik);
			ReportProperties.defaults.put("pdf.PDF_A", PropertiesBase.beil);
			ReportProperties.defaults.put("pdf.PDF_UA", PropertiesBase.beil);
			ReportProperties.defaults.put("pdf.compression_level", new PropertyValue("fast", new string[]
			{
				"none",
				"fast",
				"maximum"
			}));
			ReportProperties.defaults.put("pdf.font_level", new PropertyValue("embed", new string[]
			{
				"internal",
				"specified",
				"embed"
			}));
			ReportProperties.defaults.put("pdf.key_length", new PropertyValue("128", new string[]
			{
				"40",
				"128"
			}));
			ReportProperties.defaults.put("pdf.owner_password", PropertiesBase.beik);
			ReportProperties.defaults.put("pdf.rgbTransparencyBlendingSpace", PropertiesBase.beim);
			ReportProperties.defaults.put("pdf.includeHeaderFooterOnPdfImport", PropertiesBase.beim);
			// The default lists all nine allowed words joined with ';', which is the same form
			// setApiInt writes for a flag list.
			ReportProperties.defaults.put("pdf.security", new PropertyValue("none;assembly;copy;degraded-printing;fill-in;mod-annotations;mod-contents;printing;screen-readers", true, new string[]
			{
				"none",
				"assembly",
				"copy",
				"degraded-printing",
				"fill-in",
				"mod-annotations",
				"mod-contents",
				"printing",
				"screen-readers"
			}));
			ReportProperties.defaults.put("pdf.security.encryption", new PropertyValue("", new string[]
			{
				"RC4-40",
				"RC4-128",
				"AES-128"
			}));
			ReportProperties.defaults.put("pdf.user_password", PropertiesBase.beik);
			ReportProperties.defaults.put("pdf.version", new PropertyValue("1.4", new string[]
			{
				"1.2",
				"1.3",
				"1.4",
				"1.5",
				"1.6",
				"1.7"
			}));
			ReportProperties.defaults.put("report.charset", new PropertyValue(1));
			ReportProperties.defaults.put("report.description", PropertiesBase.beik);
			ReportProperties.defaults.put("report.hidden-mode", new PropertyValue("", true, new string[]
			{
				"no-print",
				"hidden-sheets",
				"all-rows-columns",
				"ignore-print-range"
			}));
			ReportProperties.defaults.put("report.hyphenate", new PropertyValue("template", new string[]
			{
				"off",
				"template",
				"on"
			}));
			ReportProperties.defaults.put("report.keywords", PropertiesBase.beik);
			ReportProperties.defaults.put("report.locale", PropertiesBase.beik);
			ReportProperties.defaults.put("report.locale_asian", PropertiesBase.beik);
			ReportProperties.defaults.put("report.locale_bidi", PropertiesBase.beik);
			ReportProperties.defaults.put("report.embed.info", PropertiesBase.beik);
			ReportProperties.defaults.put("report.mode-process-embedded", new PropertyValue("if-data-applied", new string[]
			{
				"drop",
				"copy",
				"if-data-applied",
				"always",
				"keep-original-screenshot"
			}));
			ReportProperties.defaults.put("report.remove-unused-formats", PropertiesBase.beil);
			ReportProperties.defaults.put("graphics.render-extent", new PropertyValue("", true, new string[]
			{
				"margins",
				"header.and.footer",
				"content"
			}));
			ReportProperties.defaults.put("graphics.render-pages", PropertiesBase.beik);
			ReportProperties.defaults.put("report.subject", PropertiesBase.beik);
			ReportProperties.defaults.put("report.template.version", new PropertyValue(26));
			ReportProperties.defaults.put("report.title", PropertiesBase.beik);
			ReportProperties.defaults.put("report.timeout", PropertiesBase.beik);
			ReportProperties.defaults.put("report.track-imports", PropertiesBase.beil);
			ReportProperties.defaults.put("report.trim", new PropertyValue("none", new string[]
			{
				"none",
				"end.whitespace",
				"end.blank"
			}));
			ReportProperties.defaults.put("report.write-fields-as-fields", PropertiesBase.beim);
			// TYPE_FORWARD_ONLY appears at positions 0 and 2. getApiInt maps it to 0, and
			// setApiInt with either 0 or 2 writes the same text.
			ReportProperties.defaults.put("result.set.type", new PropertyValue("TYPE_FORWARD_ONLY", new string[]
			{
				"TYPE_FORWARD_ONLY",
				"TYPE_SCROLL_SENSITIVE",
				"TYPE_FORWARD_ONLY"
			}));
			ReportProperties.defaults.put("rtf.copy_unknown", PropertiesBase.beil);
			ReportProperties.defaults.put("rtf.extra_pict", PropertiesBase.beil);
			ReportProperties.defaults.put("sql.parameters", new PropertyValue("parameters", new string[]
			{
				"substitution",
				"parameters",
				"parameters.always"
			}));
			ReportProperties.defaults.put("sql.smart-quote", PropertiesBase.beil);
			ReportProperties.defaults.put("trim.tables", new PropertyValue("none", new string[]
			{
				"",
				"agressively"
			}));
			ReportProperties.defaults.put("txt.break_page", PropertiesBase.beil);
			// Chosen once, when the class initializes: "Courier New" when
			// SystemWrapper.isWindows() is true, and "Courier" otherwise.
			ReportProperties.defaults.put("txt.font_name", new PropertyValue((!SystemWrapper.isWindows()) ? "Courier" : "Courier New"));
			ReportProperties.defaults.put("txt.font-size-twips", new PropertyValue(240, 1, 1200));
			ReportProperties.defaults.put("txt.use_soft_eoln", PropertiesBase.beim);
			ReportProperties.defaults.put("use.decimal", PropertiesBase.beil);
			ReportProperties.defaults.put("use.external.output.builder", PropertiesBase.beil);
			ReportProperties.defaults.put("use.parent.format", PropertiesBase.beil);
			ReportProperties.defaults.put("write.tags", new PropertyValue("field-plus", new string[]
			{
				"text",
				"field",
				"field-plus",
				"content"
			}));
			ReportProperties.defaults.put("keep.blank.sheets", PropertiesBase.beil);
			ReportProperties.defaults.put("use.embedded-fonts", PropertiesBase.beil);
			ReportProperties.defaults.put("skip.itext.license", PropertiesBase.beil);
			ReportProperties.defaults.put("use-template-locale-for-data-parsing", PropertiesBase.beil);
		}

		public const string ASIAN_SUPPORT = "asian.support";

		public const string BASE_DIRECTORY = "base.directory";

		/// <summary>
		/// The static constructor puts no default for this name, so set with it throws
		/// IllegalArgumentException as an unknown name.
		/// </summary>
		public const string RESOURCE_CACHE = "resource.cache";

		public const string CHECK_FOR_GLYPHS = "check.for.glyphs";

		public const string CHECK_FOR_GLYPH_FONTNAMES = "check.for.glyphs.fontnames";

		public const string CHECK_FOR_OLE_IMAGES = "check.for.ole.images";

		public const string CSV_CELL_SEPARATOR = "csv.cell_separator";

		public const string CSV_NEWLINE = "csv.newline";

		public const string CSV_QUOTE_CHAR = "csv.quote_char";

		public const string CSV_TRIM_WHITESPACE = "csv.trim_whitespace";

		public const string DATA_PROCESSOR = "data.processor";

		/// <summary>
		/// Besides naming the option, set(name, string) compares against this constant to decide
		/// which values are masked in debug output.
		/// </summary>
		public const string PROXY_AUTHENTICATION = "proxy.authentication";

		/// <summary>
		/// No default is put for this name in the static constructor, so set with it throws
		/// IllegalArgumentException as an unknown name.
		/// </summary>
		public const string DATE_FORMAT_MODE = "date.format.mode";

		public const string DEFAULT_CHART_DPI = "default.chart.dpi";

		public const string DEFAULT_DRAWING_DPI = "default.drawing.dpi";

		public const string DEFAULT_IMAGE_DPI = "default.image.dpi";

		public const string EXPAND_OUT_TEXT = "expand.out.text";

		public const string FORCE_BITMAP_FORMAT = "force.bitmap.format";

		public const string REPORT_RENDER_EXTENT = "graphics.render-extent";

		public const string REPORT_RENDER_PAGES = "graphics.render-pages";

		public const string HIDE_CHART_WORKSHEET_DATA = "hide-chart-worksheet-data";

		public const string HTML_CHART_EXTENSION = "html.chart-extension";

		public const string HTML_CSS_FILENAME = "html.css-filename";

		public const string HTML_CSS_TYPE = "html.css-type";

		public const string HTML_EMBED_IMAGES = "html.embed_images";

		public const string HTML_FULL_FILE = "html.full_file";

		public const string HTML_SET_XHTML = "html.set-xhtml";

		public const string HTML_SPLIT_PAGES = "html.split_pages";

		public const string IGNORE_TAG_COLORS = "ignore.tag.colors";

		public const string IMAGE_FORMAT = "image.format";

		public const string IMAGE_DPI = "image.dpi";

		public const string IMPORT_USE_CHILD_STYLES = "import.use.child.styles";

		public const string LAYOUT_DOCUMENT = "layout.document";

		public const string PRINTER_MODE = "printer.mode";

		public const string OFFICE_VERSION = "word.version";

		public const string OPENXML_COPY_DRAWINGS = "openxml.copy-drawings";

		public const string OPENXML_COPY_METADATA = "openxml.copy-metadata";

		public const string OPENXML_COPY_SHAPES = "openxml.copy-shapes";

		public const string OPENXML_RECALCULATE = "openxml.recalculate";

		public const string OUTPUT_BUILDER = "output.builder";

		public const string PDF_ARCHIVE = "pdf.PDF_A";

		public const string PDF_UNIVERSAL_ACCESSIBILITY = "pdf.PDF_UA";

		public const string PDF_COMPRESSION_LEVEL = "pdf.compression_level";

		public const string PDF_FONT_LEVEL = "pdf.font_level";

		public const string PDF_KEY_LENGTH = "pdf.key_length";

		public const string PDF_OWNER_PASSWORD = "pdf.owner_password";

		public const string PDF_RGB_TRANSPARENCY_BLENDING_SPACE = "pdf.rgbTransparencyBlendingSpace";

		public const string PDF_INCLUDE_HEADER_FOOTER_ON_PDF_IMPORT = "pdf.includeHeaderFooterOnPdfImport";

		public const string PDF_SECURITY = "pdf.security";

		public const string PDF_SECURITY_ENCRYPTION = "pdf.security.encryption";

		public const string PDF_USER_PASSWORD = "pdf.user_password";

		public const string PDF_VERSION = "pdf.version";

		public const string REPORT_CHARSET = "report.charset";

		public const string REPORT_DESCRIPTION = "report.description";

		public const string REPORT_EMBEDED_INFO = "report.embed.info";

		public const string REPORT_HIDDEN_MODE = "report.hidden-mode";

		public const string REPORT_HYPHENATE = "report.hyphenate";

		public const string REPORT_KEYWORDS = "report.keywords";

		public const string REPORT_LOCALE = "report.locale";

		public const string REPORT_LOCALE_ASIAN = "report.locale_asian";

		public const string REPORT_LOCALE_BIDI = "report.locale_bidi";

		public const string REPORT_MODE_PROCESS_EMBEDDED = "report.mode-process-embedded";

		public const string REPORT_REMOVE_UNUSED_FORMATS = "report.remove-unused-formats";

		public const string RESULT_SET_TYPE = "result.set.type";

		public const string REPORT_SUBJECT = "report.subject";

		public const string REPORT_TEMPLATE_VERSION = "report.template.version";

		public const string REPORT_TITLE = "report.title";

		public const string REPORT_TIMEOUT = "report.timeout";

		public const string REPORT_TRACK_IMPORTS = "report.track-imports";

		public const string REPORT_TRIM = "report.trim";

		public const string REPORT_WRITE_FIELDS_AS_FIELDS = "report.write-fields-as-fields";

		public const string RTF_COPY_UNKNOWN = "rtf.copy_unknown";

		public const string RTF_EXTRA_PICT = "rtf.extra_pict";

		public const string SQL_PARAMETERS = "sql.parameters";

		public const string SQL_SMART_QUOTE = "sql.smart-quote";

		public const string TRIM_TABLES = "trim.tables";

		public const string TXT_BREAK_PAGE = "txt.break_page";

		public const string TXT_FONT_NAME = "txt.font_name";

		public const string TXT_FONT_SIZE_TWIPS = "txt.font-size-twips";

		public const string TXT_USE_SOFT_EOLN = "txt.use_soft_eoln";

		public const string USE_BIG_DECIMAL = "use.decimal";

		public const string USE_EXTERNAL_OUTPUT_BUILDER = "use.external.output.builder";

		public const string USE_PARENT_FORMAT = "use.parent.format";

		public const string WRITE_TAGS = "write.tags";

		public const string KEEP_BLANK_SHEETS = "keep.blank.sheets";

		public const string USE_EMBEDDED_FONTS = "use.embedded-fonts";

		public const string SKIP_ITEXT_LICENSE = "skip.itext.license";

		public const string USE_TEMPLATE_LOCALE_FOR_DATA_PARSING = "use-template-locale-for-data-parsing";

		public const string ENABLE_FEATURE_SUPPORT_CHECKS = "enable-feature-support-checks";
	}
	/// <summary>
	/// An exception whose text is picked from a fixed table, using one of the three integer codes
	/// declared below.
	/// </summary>
	[System.Serializable]
	public class SetupException : ObterenException
	{
		/// <summary>
		/// Each code is an index into messages, so it must match its message's position in that
		/// array.
		/// </summary>
		public const int IMPORTING_CLASS_MISSING = 0;

		public const int SHUTDOWN_CALLED = 1;

		public const int NOT_INITIALIZED = 2;

		/// <summary>
		/// Filled by the static constructor, which C# runs before either instance constructor reads
		/// it.
		/// </summary>
		private static string[] messages;

		/// <summary>
		/// prob must be 0, 1 or 2. Any other value fails with an array index exception while the
		/// base constructor's argument is being computed.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			182,
			111
		})]
		public SetupException(int prob) : base(SetupException.messages[prob])
		{
		}

		/// <summary>
		/// Does the same table lookup as the one-argument constructor and also passes cause to the
		/// base class.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			187,
			112
		})]
		public SetupException(int prob, Exception cause) : base(SetupException.messages[prob], cause)
		{
		}

		[LineNumberTable(34)]
		static SetupException()
		{
			// The order matches the codes: 0 is IMPORTING_CLASS_MISSING, 1 is SHUTDOWN_CALLED, and
			// 2 is NOT_INITIALIZED.
			SetupException.messages = new string[]
			{
				"Could not create ImportFileClass",
				"You may not call ObriTro after calling Shutdown()",
				"You have not initialized the engine"
			};
		}

		/// <summary>
		/// Used by .NET serialization to rebuild the exception from info and context. The attribute
		/// hides it from Java callers.
		/// </summary>
		[HideFromJava]
		protected SetupException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
