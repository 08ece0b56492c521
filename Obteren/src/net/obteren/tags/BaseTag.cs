/*
 * Models the template tags of a report. Each instance holds a map of string attributes, a nesting
 * level and an attached data object, and the abstract members let each tag class supply its node
 * name, type code and text form. Tags are built three ways: factory(string...) parses tag text
 * such as "<wr:if select='x'/>" by matching its opening against newCommands, factory(int, Map...)
 * picks the class by type code, and factory(BaseTag) copies an existing tag. The constructor then
 * folds value, evaluate, test and title into select and nickname, so readers such as getNode
 * mostly see select. toTagText turns the map back into tag text and toDisplay turns it into a
 * short bracketed label, and the static constructor must fill the parsing and display tables
 * before either is used.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util;
using net.obteren.xmlreport;

namespace net.obteren.tags
{
	/// <summary>
	/// Tags compare equal by runtime class, type code, level and trimmed attribute values, and hash
	/// by type code and values. Every constructed tag gets an "id" attribute, so two tags parsed
	/// separately from the same id-less text are unequal, because each draws its own random id.
	/// </summary>
	[Implements(new string[]
	{
		"net.obteren.xmlreport.Tag"
	})]
	[Serializable]
	public abstract class BaseTag : net.obteren.document.element.Element, Tag
	{
		// Class initialisation (the IKVM static-init hook callers trigger).
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static)]
		public static void __clinit()
		{
		}

		// Shared by all tag classes, and exposed to subclasses through the log property;
		// getFullTag and useChildStyles write to it.
		internal static net.obteren.env.Logger logger;

		public const int PARAM_MODE_UNKNOWN = -1;

		public const int PARAM_MODE_SUBSTITUTION = 0;

		public const int PARAM_MODE_PARAMS = 1;

		public const int PARAM_MODE_ALWAYS_PARAM = 2;

		public const int MODE_SELECT = 0;

		public const int MODE_VALUE = 1;

		public const int MODE_EVALUATE = 2;

		public const int MODE_NONE = -1;

		// Prefixes that open a select value. cleanQuery strips one of them, getNodeInternal and
		// the constructor add "'" to literal values, makeDataSafe adds "=", and factory with
		// setSelectExplicit adds "!" to a select that has none of the three.
		public const string START_SELECT = "!";

		public const string START_LITERAL = "'";

		public const string START_EVALUATE = "=";

		// Attribute names as they appear in tag text and as keys of the attributes map.
		public const string PROP_DATASOURCE = "datasource";

		public const string PROP_DEFAULT = "default";

		public const string PROP_DISPLAY = "display";

		public const string PROP_TYPE = "type";

		public const string PROP_VAR = "var";

		public const string PROP_INPUT = "input";

		public const string PROP_PATTERN = "pattern";

		public const string PROP_FORMAT = "format";

		public const string PROP_LEFT = "left";

		public const string PROP_TOP = "top";

		public const string PROP_HEIGHT = "height";

		public const string PROP_WIDTH = "width";

		public const string PROP_CONDITION_FORMATTING = "condition";

		public const string PROP_GUID = "id";

		public const string PROP_ENABLED = "enabled";

		public const string PROP_TITLE = "nickname";

		public const string PROP_COMMENT = "description";

		public const string PROP_ANCHOR = "anchor";

		public const string PROP_EQUATION = "equation";

		public const string PROP_SELECT = "select";

		// Values of the display attribute.
		public const string DISPLAY_NOT_EMPTY = "notEmpty";

		public const string DISPLAY_NOT_NULL = "notNull";

		public const string DISPLAY_ALWAYS = "always";

		// Values of the type attribute. createTextTag, createNumberTag and createDateTag write
		// "TXT", "NUMBER" and "DATE", and removeBitmapObjectAttributes acts only when the type is
		// exactly "BITMAP".
		public const string TYPE_NUMBER = "NUMBER";

		public const string TYPE_CURRENCY = "CURRENCY";

		public const string TYPE_PERCENT = "PERCENT";

		public const string TYPE_DATE = "DATE";

		public const string TYPE_TIME = "TIME";

		public const string TYPE_BOTH = "BOTH";

		public const string TYPE_TEMPLATE = "TEMPLATE";

		public const string TYPE_BITMAP = "BITMAP";

		public const string TYPE_SVG = "SVG";

		public const string TYPE_BASE64_TEMPLATE = "BASE64_TEMPLATE";

		public const string TYPE_HEX_TEMPLATE = "HEX_TEMPLATE";

		public const string TYPE_TEXT = "TXT";

		public const string TYPE_PDF = "PDF";

		public const string TYPE_BARCODE = "BARCODE";

		public const string PROP_HORZ_ALIGN = "horz-align";

		public const string PROP_VERT_ALIGN = "vert-align";

		public const string ALIGN_LEFT = "left";

		public const string ALIGN_CENTER = "center";

		public const string ALIGN_RIGHT = "right";

		public const string ALIGN_TOP = "top";

		public const string ALIGN_BOTTOM = "bottom";

		public const string PROP_IMAGE_SIZE = "image-size";

		public const string IMAGE_SIZE_BITMAP = "bitmap";

		public const string IMAGE_SIZE_SPECIFIED = "specified";

		public const string IMAGE_SIZE_WIDTH = "specified-width";

		public const string IMAGE_SIZE_HEIGHT = "specified-height";

		[Obsolete]
		public const string IMAGE_SIZE_FILL = "fill-width";

		public const string IMAGE_SIZE_CONTAINER = "container";

		public const string PROP_IMAGE_CROP = "image-crop";

		public const string IMAGE_CROP_FIT = "fit";

		public const string IMAGE_CROP_FILL = "fill";

		public const string PROP_IMAGE_ALT_TEXT = "image-alt-text";

		public const string PROP_CHART_ALT_TEXT = "chart-alt-text";

		public const string PROP_HORZ_POS = "horz-position";

		public const string PROP_VERT_POS = "vert-position";

		public const string POS_COLUMN = "column";

		// Attribute names of the loop, if, import and picture tags (their display names are in
		// TagPropNamesUtil), and the reference-type value of a direct image or document.
		public const string PROP_ORDER = "order";

		public const string PROP_BLOCK = "block";

		public const string PROP_STEP = "step";

		public const string PROP_RESTART = "restart";

		public const string PROP_BREAK = "break";

		public const string PROP_DELETE_ROW = "deleteRow";

		public const string PROP_LOCALE = "locale";

		public const string PROP_REFERENCE = "reference-type";

		public const string DIRECT = "direct";

		public const string POS_INLINE = "inline";

		public const string POS_LINE = "line";

		public const string POS_MARGIN = "margin";

		public const string POS_PAGE = "page";

		public const string POS_PARA = "para";

		public const string PROP_WRAP = "wrap";

		public const string WRAP_BEHIND = "BEHIND";

		public const string WRAP_FRONT = "FRONT";

		public const string WRAP_INLINE = "INLINE";

		public const string WRAP_SQUARE = "SQUARE";

		// Nesting depth given at construction. equals compares it, and convert passes it on to the
		// tag it builds.
		protected internal int level;

		// Modes for toDisplay(int, string). LINK always gives a bracketed name, SELECT derives a
		// label from the node, and any other value only goes through checkLength.
		public const int TAG_DISPLAY_DEFAULT = 0;

		public const int TAG_DISPLAY_TAG = 1;

		public const int TAG_DISPLAY_SELECT = 2;

		public const int TAG_DISPLAY_LINK = 3;

		public const string TYPE_DATA_CATEGORY = "category";

		public const string TYPE_DATA_NUMBER = "number";

		public const string TYPE_DATA_DATE = "date";

		[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/lang/String;>;")]
		protected internal java.util.HashMap attributes;

		// The key whose value getErrorHandling turns into an ErrorHandling object. The strings
		// that follow are descriptive labels.
		public const string PROP_ERROR_HANDLING = "error-handling";

		public const string PROP_ERROR_HANDLING_DESCRIPTION = "Set errors to warn and not stop output.";

		public const string PROP_ERROR_TYPE = "Ignore type error";

		public const string PROP_ERROR_FORMATTING = "Ignore formatting error";

		public const string PROP_ERROR_SELECT = "Ignore select error";

		public const string PROP_ERROR_NODEMUSTEXIST = "Node must exist";

		public const string PROP_ERROR_NODENOTNULL = "Node must not return NULL";

		public const string PROP_ERROR_REPORTERROR = "Treat warning as error";

		// The key that handleConnectionString writes its folded credentials and source into.
		public const string PROP_CONNECTION_STRING = "connection-string";

		private static string displayDefault;

		// A flag callers set and read through setValidated and isValidated; nothing else here
		// reads it.
		private bool validated;

		// An arbitrary object attached through setData and read through getData. It plays no part
		// in equals or hashCode.
		protected internal object data;

		// Tag type codes returned by getXmlType. newTypes maps each text command to one of them,
		// and the factories, convert and canTagProduceContent switch on them. No text command
		// yields IMAGE_INDIRECT or DOCUMENT_INDIRECT.
		public const int ELSE = 1;

		public const int END_FOREACH = 2;

		public const int END_IF = 3;

		public const int END_LINK = 4;

		public const int FOREACH = 6;

		// Private, so only this class refers to it. An html tag is built as an OutTag with type
		// "HTML", and convert can produce one too.
		private const int HTML = 7;

		public const int IF = 8;

		public const int IMPORT = 9;

		public const int LINK = 10;

		public const int QUERY = 11;

		public const int OUT = 12;

		public const int SET = 14;

		public const int CHART = 15;

		public const int SWITCH = 21;

		public const int END_SWITCH = 22;

		public const int CASE = 23;

		public const int DRILL_DOWN = 24;

		public const int END_DRILL_DOWN = 25;

		public const int BOOKMARK = 26;

		public const int REPEAT = 27;

		public const int END_REPEAT = 28;

		public const int ROWEXPAND = 29;

		public const int END_ROWEXPAND = 30;

		public const int COLUMNEXPAND = 31;

		public const int END_COLUMNEXPAND = 32;

		public const int TEXT = 33;

		public const int NUMBER = 34;

		public const int DATE = 35;

		public const int IMAGE_DIRECT = 36;

		public const int IMAGE_INDIRECT = 37;

		public const int DOCUMENT_DIRECT = 38;

		public const int DOCUMENT_INDIRECT = 39;

		// The tag types as getXmlType gives them, under the names the template visitors use. The
		// older XML-report tags (resize, tableRows, forEachAll, the x tags, qrCode) have no tag
		// class, so no tag reports their types; they only need values of their own.
		public const int XML_ENDFOREACH = END_FOREACH;

		public const int XML_ENDIF = END_IF;

		public const int XML_ENDLINK = END_LINK;

		public const int XML_FOREACH = FOREACH;

		public const int XML_IF = IF;

		public const int XML_LINK = LINK;

		public const int XML_QUERY = QUERY;

		public const int XML_OUT = OUT;

		public const int XML_SET = SET;

		public const int XML_GRAPH = CHART;

		public const int XML_SWITCH = SWITCH;

		public const int XML_XENDSWITCH = END_SWITCH;

		public const int XML_TEXT = TEXT;

		public const int XML_IMAGE = IMAGE_DIRECT;

		// These codes start at 40, one past the highest tag code DOCUMENT_INDIRECT (39), so they
		// never collide with a code returned by getXmlType.
		public const int XML_RESIZE = 40;

		public const int XML_ENDRESIZE = 41;

		public const int XML_FOREACHALL = 42;

		public const int XML_XEND = 43;

		public const int XML_TABLEROWS = 44;

		public const int XML_ENDTABLEROWS = 45;

		public const int XML_XFOREACH = 46;

		public const int XML_ENDXFOREACH = 47;

		public const int XML_XREAD = 48;

		public const int XML_XGROUP = 49;

		public const int XML_XFIELD = 50;

		public const int XML_XFIELDS = 51;

		public const int XML_XMETA = 52;

		public const int XML_XOUT = 53;

		public const int XML_QRCODE = 54;

		// When true, a value attribute holding "${", "/" or "@" is used as a select expression as
		// it stands, instead of getting the literal prefix "'".
		private static bool tagValueIsSelect;

		// Built on the first call to getErrorHandling and cached from then on, so later changes to
		// the error-handling attribute do not reach it.
		private net.obteren.tags.ErrorHandling errorHandling;

		// Text-layout attributes that removeBitmapObjectAttributes deletes from a BITMAP tag.
		private static string[] textTagOnlyProps;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static char[] xpathSelSeps;

		// Characters trimmed one at a time from the end of an XPath display label.
		private const string xpathSelPost = "'\"])";

		// Characters dropped from the column or table part of a SQL display label.
		private const string sqlSelRemove = "[]()'\"";

		// The quote characters makeDataSafe tracks, so that a space or parenthesis inside a quoted
		// string does not end a variable.
		private static string quotes;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static string[] newCommands;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int[] newTypes;

		// The tag's element name. checkLength uses its first character for an empty label, and
		// getTagName lowercases it.
		public abstract string tagNodeName();

		public abstract int getXmlType();

		public abstract string toDisplay(int i);

		// Renders the tag as text. safeToText passes true; toText(), textTagInObject and
		// getFullTag pass false.
		[Throws(new string[]{"net.obteren.tags.TagException"})]
		protected internal abstract string toText(bool b);

		// Returns the live map, so changes made by the caller change this tag.
		public virtual java.util.Map getAttributes()
		{
			return attributes;
		}

		// A trimmed datasource attribute, or "" when it is absent.
		public virtual string getDatasource()
		{
			return java.lang.String.instancehelper_trim(getAttribute("datasource"));
		}

		// An attribute whose value is empty counts as absent. That matters in equals and
		// getIntAttribute.
		public virtual bool containsAttribute(string key)
		{
			return !StringUtils.isNullOrEmpty((string)attributes.get(key));
		}

		// Never returns null: a missing key gives "", and any value comes back trimmed.
		public virtual string getAttribute(string key)
		{
			string value = (string)attributes.get(key);
			if (value == null)
			{
				value = "";
			}
			return java.lang.String.instancehelper_trim(value);
		}

		// Clears every select-style attribute that the tag's DataSourceTags entry allows before
		// writing select. Only the new select then remains for getNodeInternal, which would
		// otherwise find select first anyway but could meet a stale value, evaluate or test later.
		public virtual void setNode(string name)
		{
			TagAttributes tagAttr = DataSourceTags.getTagAttr(DataSourceTags.tagAttributes, getXmlType());
			if (tagAttr.getSelect() != null)
			{
				for (int i = 0; i < tagAttr.getSelect().getAllowed().Length; i++)
				{
					if (attributes.containsKey(tagAttr.getSelect().getAllowed()[i]))
					{
						attributes.remove(tagAttr.getSelect().getAllowed()[i]);
					}
				}
			}
			attributes.put("select", name);
		}

		// The node used for processing. CR-LF pairs inside ${...} are removed from select first,
		// unlike getNodeForDisplay.
		public virtual string getNode()
		{
			return getNodeInternal(false);
		}

		public virtual string getNodeForDisplay()
		{
			return getNodeInternal(true);
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		public static net.obteren.tags.BaseTag factory(string text, int nestLevel, bool ignoreErrors)
		{
			return net.obteren.tags.BaseTag.factory(text, nestLevel, ignoreErrors, false);
		}

		// Hook for subclasses; the base tag does nothing here.
		public virtual void reduceToObjectAttributes()
		{
		}

		// Fills {0} and {1} of a MessageFormat pattern. The numbers are passed as strings, so 1000
		// appears as "1000" and not with locale grouping; for example "graph{0}-data{1}" with 2
		// and 3 gives "graph2-data3".
		public static string indexProperty(string prop, int graph, int data)
		{
			return java.text.MessageFormat.format(prop, new object[]
			{
				java.lang.Integer.toString(graph),
				java.lang.Integer.toString(data)
			});
		}

		public static string indexProperty(string prop, int graph)
		{
			return java.text.MessageFormat.format(prop, new object[]
			{
				java.lang.Integer.toString(graph)
			});
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		public virtual string toText()
		{
			return toText(false);
		}

		// Removes one id attribute of the form " id='xxxxxxxx'". That is 1 space, 3 for "id=", 2
		// quotes and the 8 characters of generateGuid, which gives the 14 characters cut out after
		// its start.
		[Throws(new string[]{"net.obteren.tags.TagException"})]
		public virtual string toTextNoGuid()
		{
			string text = toText(false);
			int pos = text.IndexOf(" id=", StringComparison.Ordinal);
			if (pos == -1)
			{
				pos = text.IndexOf("id=", StringComparison.Ordinal);
			}
			if (pos != -1)
			{
				text = text.Substring(0, pos) + text.Substring(pos + 14);
			}
			return text;
		}

		// Removes every " id=" occurrence, 14 characters each, looping until none is left. Only
		// the form with a leading space is matched.
		public static string removeGuidsFromTagText(string tagText)
		{
			int pos;
			while ((pos = tagText.IndexOf(" id=", StringComparison.Ordinal)) != -1)
			{
				tagText = tagText.Substring(0, pos) + tagText.Substring(pos + 14);
			}
			return tagText;
		}

		public virtual object getData()
		{
			return data;
		}

		[Throws(new string[]{"net.obteren.env.DataSourceException"})]
		public static string cleanQuery(string query, int queryMode)
		{
			if (query.StartsWith("'", StringComparison.Ordinal))
			{
				query = query.Substring(1);
			}
			else if (query.StartsWith("!", StringComparison.Ordinal))
			{
				query = query.Substring(1);
			}
			else if (query.StartsWith("=", StringComparison.Ordinal))
			{
				query = query.Substring(1);
			}
			if (query.StartsWith("${", StringComparison.Ordinal) && !query.Contains("}"))
			{
				throw new net.obteren.env.DataSourceException("Mis-matched ${...} in select: " + query, net.obteren.env.DataSourceException.MISMATCHED_VARIABLE);
			}
			return query;
		}

		// Never throws a TagException; on failure the exception message is returned in place of
		// the tag text.
		public virtual string safeToText()
		{
			try
			{
				return toText(true);
			}
			catch (net.obteren.tags.TagException e)
			{
				return e.getMessage();
			}
		}

		// Like safeToText, but renders with false and so matches toText().
		public virtual string textTagInObject()
		{
			try
			{
				return toText(false);
			}
			catch (net.obteren.tags.TagException e)
			{
				return e.getMessage();
			}
		}

		// Acts only when the trimmed type is exactly "BITMAP". Entries are deleted through the
		// iterator's own remove, which lets the map shrink while it is being walked.
		protected internal virtual void removeBitmapObjectAttributes()
		{
			if (!"BITMAP".Equals(getAttribute("type")))
			{
				return;
			}
			java.util.Iterator iterator = attributes.entrySet().iterator();
			while (iterator.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
				string key = (string)entry.getKey();
				foreach (string prop in textTagOnlyProps)
				{
					if (key.Equals(prop))
					{
						iterator.remove();
					}
				}
			}
		}

		// A non-empty nickname wins over everything else. For SELECT with a SQL node such as
		// "select name, age from people", the label is "[name, age]". When the columns are one
		// character such as "*", the text after " from " is used, so the label is "[people]". An
		// XPath node such as "${data.total}" keeps "total}" after the separators, then loses the
		// unmatched "}", giving "[total]".
		protected internal virtual string toDisplay(int type, string tagText)
		{
			if (attributes.containsKey("nickname") && ((string)attributes.get("nickname")).Length > 0)
			{
				if (type == TAG_DISPLAY_LINK)
				{
					return forceLinkName((string)attributes.get("nickname"));
				}
				return checkLength((string)attributes.get("nickname"));
			}
			if (type == TAG_DISPLAY_LINK)
			{
				return forceLinkName(tagText);
			}
			if (type != TAG_DISPLAY_SELECT)
			{
				return checkLength(tagText);
			}
			string node = getNode();
			if (node != null && node.Length > 0)
			{
				node = java.lang.String.instancehelper_trim(node);
				if (java.lang.String.instancehelper_toLowerCase(node).StartsWith("select ", StringComparison.Ordinal))
				{
					node = java.lang.String.instancehelper_trim(node.Substring(7));
					int fromPos = java.lang.String.instancehelper_toLowerCase(node).IndexOf(" from ", StringComparison.Ordinal);
					if (fromPos != -1)
					{
						string columns = java.lang.String.instancehelper_trim(node.Substring(0, fromPos));
						// A column list of one character, such as "*", says nothing useful, so the
						// table part is tried instead, and if that is also one character or less
						// the tag text is used.
						if (columns.Length > 1)
						{
							node = columns;
						}
						else
						{
							node = java.lang.String.instancehelper_trim(node.Substring(fromPos + 5));
							if (node.Length <= 1)
							{
								node = tagText;
							}
						}
					}
					// Drops brackets, parentheses and quotes, so "count(id)" becomes "countid".
					java.lang.StringBuffer buffer = new java.lang.StringBuffer();
					for (int i = 0; i < node.Length; i++)
					{
						if (sqlSelRemove.IndexOf(node[i]) == -1)
						{
							buffer.append(node[i]);
						}
					}
					node = buffer.toString();
				}
				else
				{
					for (int i = 0; i < xpathSelSeps.Length; i++)
					{
						int pos = node.LastIndexOf(xpathSelSeps[i]);
						if (pos != -1)
						{
							node = node.Substring(pos + 1);
						}
					}
					while (node.Length > 0 && xpathSelPost.IndexOf(node[node.Length - 1]) != -1)
					{
						node = node.Substring(0, node.Length - 1);
					}
				}
				node = java.lang.String.instancehelper_trim(node);
				// A closing brace or bracket with no opener left after trimming is stripped; a
				// pair that is still whole is kept.
				if (node.IndexOf('{') == -1 && node.EndsWith("}", StringComparison.Ordinal))
				{
					node = java.lang.String.instancehelper_trim(node.Substring(0, node.Length - 1));
				}
				if (node.IndexOf('[') == -1 && node.EndsWith("]", StringComparison.Ordinal))
				{
					node = java.lang.String.instancehelper_trim(node.Substring(0, node.Length - 1));
				}
				if (node != null && node.Length > 0)
				{
					return checkLength("[" + node + "]");
				}
			}
			return checkLength(tagText);
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		public static net.obteren.tags.BaseTag factory(int typ, java.util.Map map, int nestLevel, bool ignoreErrors)
		{
			switch (typ)
			{
			case CHART:
				return new net.obteren.tags.ChartTag(map, true, ignoreErrors);
			case ELSE:
				return new net.obteren.tags.ElseTag(map, true, nestLevel, ignoreErrors);
			case END_FOREACH:
			case END_REPEAT:
			case END_ROWEXPAND:
			case END_COLUMNEXPAND:
				return new net.obteren.tags.EndForEachTag(map, false, nestLevel, ignoreErrors);
			case END_IF:
				return new net.obteren.tags.EndIfTag(map, false, nestLevel, ignoreErrors);
			case END_LINK:
				return new net.obteren.tags.EndLinkTag(map, false, nestLevel, ignoreErrors);
			case FOREACH:
				return new net.obteren.tags.ForEachTag(map, false, nestLevel, ignoreErrors);
			case HTML:
				map.put("type", "HTML");
				return new net.obteren.tags.OutTag(map, true, ignoreErrors);
			case IF:
				return new net.obteren.tags.IfTag(map, false, nestLevel, ignoreErrors);
			case IMPORT:
				return new net.obteren.tags.ImportTag(map, true, ignoreErrors);
			case LINK:
				return new net.obteren.tags.LinkTag(map, false, nestLevel, ignoreErrors);
			case OUT:
				return new net.obteren.tags.OutTag(map, true, ignoreErrors);
			case QUERY:
				return new net.obteren.tags.QueryTag(map, true, ignoreErrors);
			case SET:
				return new net.obteren.tags.SetTag(map, true, ignoreErrors);
			case SWITCH:
				return new net.obteren.tags.SwitchTag(map, false, nestLevel, ignoreErrors);
			case END_SWITCH:
				return new net.obteren.tags.EndSwitchTag(map, false, nestLevel, ignoreErrors);
			case CASE:
				return new net.obteren.tags.CaseTag(map, true, nestLevel, ignoreErrors);
			case DRILL_DOWN:
				return new net.obteren.tags.DrillDownTag(map, true, nestLevel, ignoreErrors);
			case END_DRILL_DOWN:
				return new net.obteren.tags.EndDrillDownTag(map, false, nestLevel, ignoreErrors);
			case BOOKMARK:
				return new net.obteren.tags.BookmarkTag(map, true, ignoreErrors);
			case REPEAT:
				return net.obteren.tags.BaseTag.createRepeatTag(map, nestLevel, ignoreErrors);
			case ROWEXPAND:
				return net.obteren.tags.BaseTag.createRowExpandTag(map, nestLevel, ignoreErrors);
			case TEXT:
				return net.obteren.tags.BaseTag.createTextTag(map, ignoreErrors);
			case NUMBER:
				return net.obteren.tags.BaseTag.createNumberTag(map, ignoreErrors);
			case DATE:
				return net.obteren.tags.BaseTag.createDateTag(map, ignoreErrors);
			case COLUMNEXPAND:
				return net.obteren.tags.BaseTag.createColumnExpandTag(map, nestLevel, ignoreErrors);
			case IMAGE_DIRECT:
			case IMAGE_INDIRECT:
				return new net.obteren.tags.ImageTag(map, true, ignoreErrors);
			case DOCUMENT_DIRECT:
			case DOCUMENT_INDIRECT:
				return new net.obteren.tags.DocumentTag(map, true, ignoreErrors);
			default:
				throw new net.obteren.tags.TagException(net.obteren.tags.TagException.UNKNOWN_TAG, "type = " + typ, null);
			}
		}

		// A null or empty value removes the key, so no empty attribute is stored through this
		// path.
		public virtual void setAttribute(string key, string value)
		{
			if (StringUtils.isNullOrEmpty(value))
			{
				attributes.remove(key);
				return;
			}
			attributes.put(key, value);
		}

		// True for the eight closing-tag codes; END_LINK counts as an end tag here too.
		public static bool isEndTag(net.obteren.tags.BaseTag tag)
		{
			int xmlType = tag.getXmlType();
			return xmlType == END_IF || xmlType == END_FOREACH || xmlType == END_SWITCH || xmlType == END_DRILL_DOWN || xmlType == END_REPEAT || xmlType == END_ROWEXPAND || xmlType == END_COLUMNEXPAND || xmlType == END_LINK;
		}

		// Failures are logged and give "", so a caller cannot tell a failed render from an empty
		// one.
		public virtual string getFullTag()
		{
			try
			{
				return toText(false);
			}
			catch (net.obteren.tags.TagException e)
			{
				net.obteren.tags.BaseTag.logger.warn(e);
				return "";
			}
		}

		public virtual string getDataSourceName()
		{
			return getDatasource();
		}

		public virtual int getLevel()
		{
			return level;
		}

		// Values are compared through t.getAttribute, which trims, so " a" in t matches "a" here.
		// An entry here whose key t holds only with an empty value fails the containsAttribute
		// test.
		public override bool equals(object tag)
		{
			if (this == tag)
			{
				return true;
			}
			if (tag == null || GetType() != tag.GetType())
			{
				return false;
			}
			net.obteren.tags.BaseTag t = (net.obteren.tags.BaseTag)tag;
			if (getXmlType() != t.getXmlType())
			{
				return false;
			}
			if (attributes.size() != t.attributes.size())
			{
				return false;
			}
			if (t.getLevel() != level)
			{
				return false;
			}
			for (java.util.Iterator iterator = attributes.entrySet().iterator(); iterator.hasNext(); )
			{
				java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
				if (!t.containsAttribute((string)entry.getKey()))
				{
					return false;
				}
				string value = t.getAttribute((string)entry.getKey());
				if (!value.Equals(entry.getValue()))
				{
					return false;
				}
			}
			return true;
		}

		public override int getType()
		{
			return 11;
		}

		// True only for tag types that write output. Control tags and the INDIRECT image and
		// document codes give false.
		public virtual bool canTagProduceContent()
		{
			switch (getXmlType())
			{
			case HTML:
			case IMPORT:
			case LINK:
			case OUT:
			case CHART:
			case TEXT:
			case NUMBER:
			case DATE:
			case IMAGE_DIRECT:
			case DOCUMENT_DIRECT:
				return true;
			default:
				return false;
			}
		}

		// Replaces every "_x005F_" in select with "_". An empty select is then removed, because
		// setAttribute drops empty values.
		public virtual void scrubUnneededCharacterCodes()
		{
			string text = getAttribute("select");
			if (text.Contains("_x005F_"))
			{
				text = text.Replace("_x005F_", "_");
			}
			setAttribute("select", text);
		}

		// Safe from null, because getNodeInternal ends with getAttribute, which gives "" for a
		// missing key.
		public virtual bool hasNode()
		{
			return getNode().Length > 0;
		}

		// The report property sets the default, and a tag can only turn it off, with
		// use-child-styles exactly "false". No tag value can switch it on when the property is
		// off.
		public static bool useChildStyles(net.obteren.tags.BaseTag tag, ReportProperties props)
		{
			bool useChild = props.getBoolean("import.use.child.styles");
			if (tag != null)
			{
				string attribute = tag.getAttribute("use-child-styles");
				if (!StringUtils.isNullOrEmpty(attribute) && attribute.Equals("false"))
				{
					useChild = false;
				}
			}
			if (net.obteren.tags.BaseTag.logger.isInfoEnabled())
			{
				net.obteren.tags.BaseTag.logger.info("import.use.child.styles set to " + (useChild ? "true" : "false"));
			}
			return useChild;
		}

		public virtual bool isValidated()
		{
			return validated;
		}

		public virtual void setValidated(bool validated)
		{
			this.validated = validated;
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		public virtual net.obteren.tags.BaseTag convert(int typ)
		{
			if (getXmlType() == typ)
			{
				TRAP.trap();
				return this;
			}
			switch (typ)
			{
			case CHART:
				return new net.obteren.tags.ChartTag(attributes, true, true);
			case ELSE:
				return new net.obteren.tags.ElseTag(attributes, true, level, true);
			case END_FOREACH:
			case END_REPEAT:
			case END_ROWEXPAND:
			case END_COLUMNEXPAND:
				return new net.obteren.tags.EndForEachTag(attributes, false, level, true);
			case END_IF:
				return new net.obteren.tags.EndIfTag(attributes, false, level, true);
			case END_LINK:
				return new net.obteren.tags.EndLinkTag(attributes, false, level, true);
			case FOREACH:
				return new net.obteren.tags.ForEachTag(attributes, false, level, true);
			case HTML:
				attributes.put("type", "HTML");
				return new net.obteren.tags.OutTag(attributes, true, true);
			case IF:
				return new net.obteren.tags.IfTag(attributes, false, level, true);
			case IMPORT:
				return new net.obteren.tags.ImportTag(attributes, true, true);
			case LINK:
				return new net.obteren.tags.LinkTag(attributes, false, level, true);
			case OUT:
				return new net.obteren.tags.OutTag(attributes, true, true);
			case QUERY:
				return new net.obteren.tags.QueryTag(attributes, true, true);
			case SET:
				return new net.obteren.tags.SetTag(attributes, true, true);
			case DRILL_DOWN:
				return new net.obteren.tags.DrillDownTag(attributes, false, level, true);
			case END_DRILL_DOWN:
				return new net.obteren.tags.EndDrillDownTag(attributes, false, level, true);
			case BOOKMARK:
				return new net.obteren.tags.BookmarkTag(attributes, true, true);
			case REPEAT:
				return net.obteren.tags.BaseTag.createRepeatTag(attributes, level, true);
			case ROWEXPAND:
				return net.obteren.tags.BaseTag.createRowExpandTag(attributes, level, true);
			case COLUMNEXPAND:
				return net.obteren.tags.BaseTag.createColumnExpandTag(attributes, level, true);
			case TEXT:
				return net.obteren.tags.BaseTag.createTextTag(attributes, true);
			case NUMBER:
				return net.obteren.tags.BaseTag.createNumberTag(attributes, true);
			case DATE:
				return net.obteren.tags.BaseTag.createDateTag(attributes, true);
			case IMAGE_DIRECT:
			case IMAGE_INDIRECT:
				return new net.obteren.tags.ImageTag(attributes, true, true);
			case DOCUMENT_DIRECT:
			case DOCUMENT_INDIRECT:
				return new net.obteren.tags.DocumentTag(attributes, true, true);
			default:
				throw new net.obteren.tags.TagException(net.obteren.tags.TagException.UNKNOWN_TAG, "type = " + typ, this);
			}
		}

		public virtual void setData(object data)
		{
			this.data = data;
		}

		// Trims the text, removes every bracket and wraps the rest in one pair, so " a[b]c "
		// becomes "[abc]".
		protected internal virtual string forceLinkName(string text)
		{
			text = java.lang.String.instancehelper_trim(text);
			text = ObterenWrapper.replace(text, "]", "");
			text = ObterenWrapper.replace(text, "[", "");
			text = "[" + text + "]";
			return text;
		}

		// Pads short labels: "" gives "[" plus the first letter of tagNodeName plus "]", "x" gives
		// "[x]", "ab" gives "[ab" with only an opening bracket, and three or more characters are
		// returned trimmed as they are.
		protected internal virtual string checkLength(string text)
		{
			text = java.lang.String.instancehelper_trim(text);
			switch (text.Length)
			{
			case 0:
				TRAP.trap();
				return "[" + tagNodeName()[0] + "]";
			case 1:
				return "[" + text + "]";
			case 2:
				return "[" + text;
			}
			return text;
		}

		// Takes the first non-empty of select, value, evaluate, test, url and graph0-select. The
		// constructor has already folded value, evaluate and test into select, so those later
		// branches serve only keys set afterwards. A value "abc" gives "'abc", and evaluate and
		// test pass through makeDataSafe.
		private string getNodeInternal(bool forDisplay)
		{
			string text = getAttribute("select");
			if (!forDisplay)
			{
				text = cleanVariableNewLines(text);
			}
			if (text != null && text.Length > 0)
			{
				return text;
			}
			text = getAttribute("value");
			if (text != null && text.Length > 0)
			{
				TRAP.trap();
				if (net.obteren.tags.BaseTag.tagValueIsSelect && (text.IndexOf("${", StringComparison.Ordinal) != -1 || text.IndexOf('/') != -1 || text.IndexOf('@') != -1))
				{
					return text;
				}
				if (!text.StartsWith("'", StringComparison.Ordinal))
				{
					return "'" + text;
				}
				return text;
			}
			text = getAttribute("evaluate");
			if (text != null && text.Length > 0)
			{
				return makeDataSafe(text);
			}
			text = getAttribute("test");
			if (text != null && text.Length > 0)
			{
				return makeDataSafe(text);
			}
			text = getAttribute("url");
			if (text != null && text.Length > 0)
			{
				return text;
			}
			text = getAttribute("graph0-select");
			if (text != null && text.Length > 0)
			{
				return text;
			}
			return text;
		}

		// Removes CR-LF pairs that fall between a "${" and its "}", so "${a\r\nb}" becomes
		// "${ab}". Newlines outside variables and bare "\n" are kept. After each replacement the
		// search resumes on the rebuilt text one place after the current "${".
		protected internal virtual string cleanVariableNewLines(string attr)
		{
			if (!attr.Contains("${") || !attr.Contains("\r\n"))
			{
				return attr;
			}
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(attr);
			for (int start = stringBuilder.indexOf("${"); start != -1; start = stringBuilder.indexOf("${", start + 1))
			{
				string current = stringBuilder.toString();
				int end = current.IndexOf('}', start);
				if (end == -1)
				{
					break;
				}
				int newLine = current.IndexOf("\r\n", start, StringComparison.Ordinal);
				if (newLine != -1 && newLine <= end)
				{
					stringBuilder.replace(start, end, current.Substring(start, end - start).Replace("\r\n", ""));
				}
			}
			return stringBuilder.toString();
		}

		// Prefixes "=" and wraps each "${...}" that is followed by "/" or "@" and then a letter or
		// "@" in data("..."). "${row}/name" becomes =data("${row}/name"), and "${r}/a > 3" becomes
		// =data("${r}/a") > 3 because an unquoted space ends the variable. "sum(${r}/a)" becomes
		// =sum(data("${r}/a")).
		private string makeDataSafe(string text)
		{
			if (text.IndexOf("${", StringComparison.Ordinal) == -1)
			{
				return "=" + text;
			}
			java.lang.StringBuffer buffer = new java.lang.StringBuffer("=");
			int copied = 0;
			for (int start = text.IndexOf("${", StringComparison.Ordinal); start != -1; start = text.IndexOf("${", start + 1, StringComparison.Ordinal))
			{
				int end = text.IndexOf('}', start);
				if (end == -1)
				{
					break;
				}
				// A "}" in the last two characters leaves no room for the separator and letter
				// that are checked next, so wrapping stops there and the rest is copied as it is.
				if (end >= text.Length - 2)
				{
					break;
				}
				if (text[end + 1] != '/' && text[end + 1] != '@')
				{
					continue;
				}
				if (!java.lang.Character.isLetter(text[end + 2]) && text[end + 2] != '@')
				{
					continue;
				}
				string before = text.Substring(copied, start - copied);
				int lastChar = before.Length - 1;
				while (lastChar >= 0 && java.lang.Character.isWhitespace(before[lastChar]))
				{
					lastChar--;
				}
				int parenDepth = 0;
				// A "(" just before the variable, ignoring whitespace, means its matching ")" ends
				// the variable, and that ")" is written after the data(...) call; for example
				// "sum(" sets this.
				bool inParens = lastChar > 0 && before[lastChar] == '(';
				bool closeParen = false;
				if (inParens)
				{
					parenDepth = 1;
				}
				buffer.append(before);
				buffer.append("data(\"");
				int quoteChar = 0;
				TRAP.trap(text.IndexOf('"', end) != -1);
				// Scans forward from the "}". Inside quotes nothing ends the variable. Outside
				// them, a space at depth zero ends it, and so does the ")" that brings the depth
				// to zero, which is then taken into the variable.
				while (end < text.Length)
				{
					int ch = text[end];
					if (quoteChar == ch)
					{
						quoteChar = 0;
					}
					else if (quoteChar == 0)
					{
						if (ch == '(')
						{
							if (parenDepth == 0)
							{
								TRAP.trap();
								break;
							}
							TRAP.trap();
							parenDepth++;
						}
						else if (ch == ')')
						{
							parenDepth--;
							if (parenDepth == 0)
							{
								end++;
								break;
							}
							TRAP.trap();
							parenDepth--;
						}
						else
						{
							if (ch == ' ' && parenDepth == 0)
							{
								break;
							}
							if (quotes.IndexOf(text[end]) != -1)
							{
								quoteChar = text[end];
							}
						}
					}
					end++;
				}
				string variable = text.Substring(start, end - start);
				if (inParens)
				{
					if (variable[variable.Length - 1] != ')')
					{
						TRAP.trap();
						buffer.append(text.Substring(lastChar, start - lastChar));
					}
					else
					{
						variable = variable.Substring(0, variable.Length - 1);
						closeParen = true;
					}
				}
				buffer.append(variable);
				buffer.append("\")");
				if (closeParen)
				{
					buffer.append(")");
				}
				// Whatever lies between this variable and the next match, including variables that
				// were not wrapped, is copied as "before" on the next pass.
				copied = (start = end);
			}
			if (copied < text.Length)
			{
				buffer.append(text.Substring(copied));
			}
			return buffer.toString();
		}

		// Eight random letters and digits from RandomStringUtils; no check is made against ids
		// already in use.
		public static string generateGuid()
		{
			return org.apache.commons.lang3.RandomStringUtils.randomAlphanumeric(8);
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		public static net.obteren.tags.BaseTag factory(string text, int nestLevel, bool ignoreErrors, bool setSelectExplicit)
		{
			text = java.lang.String.instancehelper_trim(text);
			if (text.Length <= 3 || text[0] != '<' || text[text.Length - 1] != '>')
			{
				return null;
			}
			while (text.Length > 1 && java.lang.Character.isWhitespace(text[1]))
			{
				text = "<" + text.Substring(2);
			}
			while (text.Length > 1 && java.lang.Character.isWhitespace(text[text.Length - 2]))
			{
				text = text.Substring(0, text.Length - 2) + ">";
			}
			int type = 0;
			int commandLength = 0;
			for (int i = 0; i < net.obteren.tags.BaseTag.newCommands.Length; i++)
			{
				string command = net.obteren.tags.BaseTag.newCommands[i];
				// A command must be followed by a space, "/" or ">". So "<wr:if" does not match
				// "<wr:import ...", where the next character is "m", and the first entry in
				// newCommands that fits is used.
				if (text.StartsWith(command, StringComparison.Ordinal) && (command[command.Length - 1] == '>' || (text.Length >= command.Length && (text[command.Length] == ' ' || text[command.Length] == '/' || text[command.Length] == '>'))))
				{
					type = net.obteren.tags.BaseTag.newTypes[i];
					commandLength = command.Length;
					break;
				}
			}
			if (type == 0)
			{
				return null;
			}
			// "/>" marks a self-contained tag; the attribute text then ends before the "/".
			bool selfContained = text.Length >= 3 && text[text.Length - 2] == '/';
			string attrText;
			if (commandLength < text.Length - 1)
			{
				int attrEnd = selfContained ? (text.Length - 2) : (text.Length - 1);
				attrText = java.lang.String.instancehelper_trim(text.Substring(commandLength, attrEnd - commandLength));
			}
			else
			{
				attrText = "";
			}
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
			for (int j = 0; j < attrText.Length; j++)
			{
				char c = attrText[j];
				// The listed single-quote variants become a plain ' and the double-quote variants
				// a plain ", so that XmlParser sees ordinary quotes.
				if (c == '\u0092' || c == '‘' || c == '’')
				{
					stringBuffer.append('\'');
				}
				else if (c == '\u0094' || c == '“' || c == '”')
				{
					stringBuffer.append('"');
				}
				else
				{
					stringBuffer.append(attrText[j]);
				}
			}
			attrText = stringBuffer.toString();
			java.util.HashMap hashMap = null;
			if (type > 0)
			{
				hashMap = new java.util.HashMap();
				try
				{
					net.obteren.util.XmlParser xmlParser = new net.obteren.util.XmlParser(attrText);
					while (xmlParser.hasNext())
					{
						net.obteren.util.XmlParser.AttribPair attribPair = (net.obteren.util.XmlParser.AttribPair)xmlParser.next();
						hashMap.put(attribPair.getKey(), attribPair.getValue());
					}
				}
				catch (System.Exception caught)
				{
					// Only exceptions that map to a Java exception are handled here; anything else
					// is rethrown as it was.
					java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(caught, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					if (!ignoreErrors)
					{
						throw new net.obteren.tags.TagException(net.obteren.tags.TagException.WRONG_ATTRIBUTES, ex.getMessage(), null);
					}
				}
			}
			if (setSelectExplicit)
			{
				// Adds "!" to a select that carries none of the three prefixes, so "${a}" becomes
				// "!${a}".
				string select = (string)hashMap.get("select");
				if (select != null && select.Length > 0 && !select.StartsWith("!", StringComparison.Ordinal) && !select.StartsWith("=", StringComparison.Ordinal) && !select.StartsWith("'", StringComparison.Ordinal))
				{
					hashMap.put("select", "!" + select);
				}
			}
			try
			{
				switch (type)
				{
				case CHART:
					return new net.obteren.tags.ChartTag(hashMap, selfContained, ignoreErrors);
				case ELSE:
					return new net.obteren.tags.ElseTag(hashMap, selfContained, nestLevel, ignoreErrors);
				case END_FOREACH:
				case END_REPEAT:
				case END_ROWEXPAND:
				case END_COLUMNEXPAND:
					return new net.obteren.tags.EndForEachTag(hashMap, selfContained, nestLevel, ignoreErrors);
				case END_IF:
					return new net.obteren.tags.EndIfTag(hashMap, selfContained, nestLevel, ignoreErrors);
				case END_LINK:
					return new net.obteren.tags.EndLinkTag(hashMap, selfContained, nestLevel, ignoreErrors);
				case FOREACH:
					return new net.obteren.tags.ForEachTag(hashMap, selfContained, nestLevel, ignoreErrors);
				case HTML:
					hashMap.put("type", "HTML");
					return new net.obteren.tags.OutTag(hashMap, selfContained, ignoreErrors);
				case IF:
					return new net.obteren.tags.IfTag(hashMap, selfContained, nestLevel, ignoreErrors);
				case IMPORT:
					return new net.obteren.tags.ImportTag(hashMap, selfContained, ignoreErrors);
				case LINK:
					return new net.obteren.tags.LinkTag(hashMap, selfContained, nestLevel, ignoreErrors);
				case OUT:
					return new net.obteren.tags.OutTag(hashMap, selfContained, ignoreErrors);
				case QUERY:
					return new net.obteren.tags.QueryTag(hashMap, selfContained, ignoreErrors);
				case SET:
					return new net.obteren.tags.SetTag(hashMap, selfContained, ignoreErrors);
				case SWITCH:
					return new net.obteren.tags.SwitchTag(hashMap, selfContained, nestLevel, ignoreErrors);
				case END_SWITCH:
					return new net.obteren.tags.EndSwitchTag(hashMap, selfContained, nestLevel, ignoreErrors);
				case CASE:
					return new net.obteren.tags.CaseTag(hashMap, selfContained, nestLevel, ignoreErrors);
				case DRILL_DOWN:
					return new net.obteren.tags.DrillDownTag(hashMap, selfContained, nestLevel, ignoreErrors);
				case END_DRILL_DOWN:
					return new net.obteren.tags.EndDrillDownTag(hashMap, selfContained, nestLevel, ignoreErrors);
				case BOOKMARK:
					return new net.obteren.tags.BookmarkTag(hashMap, selfContained, ignoreErrors);
				case REPEAT:
					return net.obteren.tags.BaseTag.createRepeatTag(hashMap, nestLevel, ignoreErrors);
				case ROWEXPAND:
					return net.obteren.tags.BaseTag.createRowExpandTag(hashMap, nestLevel, ignoreErrors);
				case COLUMNEXPAND:
					return net.obteren.tags.BaseTag.createColumnExpandTag(hashMap, nestLevel, ignoreErrors);
				case TEXT:
					return net.obteren.tags.BaseTag.createTextTag(hashMap, ignoreErrors);
				case NUMBER:
					return net.obteren.tags.BaseTag.createNumberTag(hashMap, ignoreErrors);
				case DATE:
					return net.obteren.tags.BaseTag.createDateTag(hashMap, ignoreErrors);
				case IMAGE_DIRECT:
				case IMAGE_INDIRECT:
					return new net.obteren.tags.ImageTag(hashMap, selfContained, ignoreErrors);
				case DOCUMENT_DIRECT:
				case DOCUMENT_INDIRECT:
					return new net.obteren.tags.DocumentTag(hashMap, selfContained, ignoreErrors);
				}
			}
			catch (net.obteren.tags.TagException ex)
			{
				// Errors raised by the tag constructors are rethrown with the tag text attached.
				throw new net.obteren.tags.TagException(ex, text);
			}
			// Reached only when a code in newTypes has no case in the switch.
			throw new net.obteren.tags.TagException(net.obteren.tags.TagException.UNKNOWN_TAG, "type = " + type, null);
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		private static net.obteren.tags.ForEachTag createRepeatTag(java.util.Map map, int nestLevel, bool ignoreErrors)
		{
			return new net.obteren.tags.ForEachTag(map, false, nestLevel, ignoreErrors);
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		private static net.obteren.tags.ForEachTag createRowExpandTag(java.util.Map map, int nestLevel, bool ignoreErrors)
		{
			// The same ForEachTag as a repeat, with order set to "row"; createColumnExpandTag sets
			// "column" instead.
			net.obteren.tags.ForEachTag tag = new net.obteren.tags.ForEachTag(map, false, nestLevel, ignoreErrors);
			tag.setAttribute("order", "row");
			return tag;
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		private static net.obteren.tags.ForEachTag createColumnExpandTag(java.util.Map map, int nestLevel, bool ignoreErrors)
		{
			net.obteren.tags.ForEachTag tag = new net.obteren.tags.ForEachTag(map, false, nestLevel, ignoreErrors);
			tag.setAttribute("order", "column");
			return tag;
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		private static net.obteren.tags.OutTag createTextTag(java.util.Map map, bool ignoreErrors)
		{
			// The type is written after construction, so any type in the map is overwritten and
			// the constructor never sees "TXT". The number and date variants follow the same
			// pattern.
			net.obteren.tags.OutTag tag = new net.obteren.tags.OutTag(map, true, ignoreErrors);
			tag.attributes.put("type", "TXT");
			return tag;
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		private static net.obteren.tags.OutTag createNumberTag(java.util.Map map, bool ignoreErrors)
		{
			net.obteren.tags.OutTag tag = new net.obteren.tags.OutTag(map, true, ignoreErrors);
			tag.attributes.put("type", "NUMBER");
			return tag;
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		private static net.obteren.tags.OutTag createDateTag(java.util.Map map, bool ignoreErrors)
		{
			net.obteren.tags.OutTag tag = new net.obteren.tags.OutTag(map, true, ignoreErrors);
			tag.attributes.put("type", "DATE");
			return tag;
		}

		// Gives -1 when the key is absent or empty. Any other value must parse as an int, or
		// parseInt throws NumberFormatException.
		public virtual int getIntAttribute(string key)
		{
			if (!containsAttribute(key))
			{
				return -1;
			}
			return java.lang.Integer.parseInt(java.lang.String.instancehelper_trim((string)attributes.get(key)));
		}

		public virtual void setLevel(int level)
		{
			this.level = level;
		}

		public virtual bool isControl()
		{
			return true;
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		protected internal BaseTag(java.util.Map attributes, int tagType, int nestLevel)
		{
			level = 0;
			this.attributes = new java.util.HashMap();
			errorHandling = null;
			this.attributes = new java.util.HashMap(attributes);
			if (!this.attributes.containsKey("id"))
			{
				this.attributes.put("id", net.obteren.tags.BaseTag.generateGuid());
			}
			level = nestLevel;
			if (this.attributes.containsKey("evaluate"))
			{
				string text = (string)attributes.get("evaluate");
				text = makeDataSafe(text);
				this.attributes.put("select", text);
				this.attributes.remove("evaluate");
			}
			if (this.attributes.containsKey("test"))
			{
				string testExpr = (string)attributes.get("test");
				testExpr = makeDataSafe(testExpr);
				this.attributes.put("select", testExpr);
				this.attributes.remove("test");
			}
			if (this.attributes.containsKey("value"))
			{
				string valueExpr = (string)attributes.get("value");
				this.attributes.put("select", "'" + valueExpr);
				if (net.obteren.tags.BaseTag.tagValueIsSelect && (valueExpr.IndexOf("${", StringComparison.Ordinal) != -1 || valueExpr.IndexOf('/') != -1 || valueExpr.IndexOf('@') != -1))
				{
					this.attributes.put("select", valueExpr);
				}
				this.attributes.remove("value");
			}
			if (this.attributes.containsKey("title"))
			{
				this.attributes.put("nickname", (string)attributes.get("title"));
				this.attributes.remove("title");
			}
		}

		// The map that receives a fresh id is replaced by a copy of the source's attributes, so
		// the copy keeps the source's id, along with its level.
		protected internal BaseTag(net.obteren.tags.BaseTag src) : base(src)
		{
			this.level = 0;
			this.attributes = new java.util.HashMap();
			this.errorHandling = null;
			this.attributes.put("id", net.obteren.tags.BaseTag.generateGuid());
			this.level = src.level;
			this.attributes = new java.util.HashMap(src.attributes);
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		protected internal virtual string toTagText(string tag, int tagType, bool selfContained, bool obfuscatePasswords)
		{
			TagAttributes tagAttr = DataSourceTags.getTagAttr(DataSourceTags.tagAttributes, tagType);
			string[] selectNames = (tagAttr.getSelect() != null) ? tagAttr.getSelect().getAllowed() : new string[0];
			TagAttributes.TagItem[] tagItems = tagAttr.getAttributes();
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer(tag);
			if (this.attributes != null && this.attributes.size() > 0)
			{
				java.util.HashMap hashMap = new java.util.HashMap(this.attributes);
				for (int i = 0; i < selectNames.Length; i++)
				{
					string text = (string)hashMap.get(selectNames[i]);
					if (!StringUtils.isNullOrEmpty(text))
					{
						if (obfuscatePasswords)
						{
							text = StringUtils.scrubPassword(text);
						}
						stringBuffer.append(" " + selectNames[i] + "='" + XmlParser.encode(java.lang.String.instancehelper_trim(text), false) + "'");
						hashMap.remove(selectNames[i]);
					}
				}
				for (int j = 0; j < tagItems.Length; j++)
				{
					string itemValue = (string)hashMap.get(tagItems[j].getName());
					if (!StringUtils.isNullOrEmpty(itemValue))
					{
						if (obfuscatePasswords)
						{
							itemValue = StringUtils.scrubPassword(itemValue);
						}
						stringBuffer.append(" " + tagItems[j].getName() + "='" + XmlParser.encode(java.lang.String.instancehelper_trim(itemValue), false) + "'");
						hashMap.remove(tagItems[j].getName());
					}
				}
				java.util.ArrayList arrayList = new java.util.ArrayList();
				java.util.Iterator iterator = hashMap.entrySet().iterator();
				while (iterator.hasNext())
				{
					java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
					string key = (string)entry.getKey();
					string otherValue = (string)entry.getValue();
					if (!StringUtils.isNullOrEmpty(otherValue))
					{
						if (obfuscatePasswords)
						{
							otherValue = StringUtils.scrubPassword(otherValue);
						}
						arrayList.add(key + "='" + XmlParser.encode(java.lang.String.instancehelper_trim(otherValue), false) + "'");
					}
				}
				if (arrayList.size() > 0)
				{
					string[] others = (string[])arrayList.toArray(new string[arrayList.size()]);
					java.util.Arrays.sort(others);
					for (int i = 0; i < others.Length; i++)
					{
						stringBuffer.append(" " + others[i]);
					}
				}
			}
			if (selfContained)
			{
				stringBuffer.append("/>");
			}
			else
			{
				stringBuffer.append(">");
			}
			return stringBuffer.toString();
		}

		// XORs the base hash, the type code and each value's hash; keys do not take part. Two
		// attributes with the same value cancel each other, so {a:"x", b:"x"} adds 0.
		public override int hashCode()
		{
			int hash = base.hashCode() ^ getXmlType();
			for (java.util.Iterator iterator = attributes.entrySet().iterator(); iterator.hasNext(); )
			{
				java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
				hash ^= java.lang.Object.instancehelper_hashCode(entry.getValue());
			}
			return hash;
		}

		[Throws(new string[]{"net.obteren.tags.TagException"})]
		public static net.obteren.tags.BaseTag factory(net.obteren.tags.BaseTag src)
		{
			switch (src.getXmlType())
			{
			case CHART:
				return new net.obteren.tags.ChartTag((net.obteren.tags.ChartTag)src);
			case ELSE:
				return new net.obteren.tags.ElseTag((net.obteren.tags.ElseTag)src);
			case END_FOREACH:
				return new net.obteren.tags.EndForEachTag((net.obteren.tags.EndForEachTag)src);
			case END_IF:
				return new net.obteren.tags.EndIfTag((net.obteren.tags.EndIfTag)src);
			case END_LINK:
				return new net.obteren.tags.EndLinkTag((net.obteren.tags.EndLinkTag)src);
			case FOREACH:
				return new net.obteren.tags.ForEachTag((net.obteren.tags.ForEachTag)src);
			case IF:
				return new net.obteren.tags.IfTag((net.obteren.tags.IfTag)src);
			case IMPORT:
				return new net.obteren.tags.ImportTag((net.obteren.tags.ImportTag)src);
			case LINK:
				return new net.obteren.tags.LinkTag((net.obteren.tags.LinkTag)src);
			case OUT:
				return new net.obteren.tags.OutTag((net.obteren.tags.OutTag)src);
			case TEXT:
				return new net.obteren.tags.TextTag((net.obteren.tags.TextTag)src);
			case DATE:
				return new net.obteren.tags.DateTag((net.obteren.tags.DateTag)src);
			case QUERY:
				return new net.obteren.tags.QueryTag((net.obteren.tags.QueryTag)src);
			case SET:
				return new net.obteren.tags.SetTag((net.obteren.tags.SetTag)src);
			case SWITCH:
				return new net.obteren.tags.SwitchTag((net.obteren.tags.SwitchTag)src);
			case END_SWITCH:
				return new net.obteren.tags.EndSwitchTag((net.obteren.tags.EndSwitchTag)src);
			case CASE:
				return new net.obteren.tags.CaseTag((net.obteren.tags.CaseTag)src);
			case DRILL_DOWN:
				return new net.obteren.tags.DrillDownTag((net.obteren.tags.DrillDownTag)src);
			case END_DRILL_DOWN:
				return new net.obteren.tags.EndDrillDownTag((net.obteren.tags.EndDrillDownTag)src);
			case BOOKMARK:
				return new net.obteren.tags.BookmarkTag((net.obteren.tags.BookmarkTag)src);
			case REPEAT:
				return new net.obteren.tags.RepeatTag((net.obteren.tags.RepeatTag)src);
			case END_REPEAT:
				return new net.obteren.tags.EndRepeatTag((net.obteren.tags.EndRepeatTag)src);
			case ROWEXPAND:
				return new net.obteren.tags.RowExpandTag((net.obteren.tags.RowExpandTag)src);
			case END_ROWEXPAND:
				return new net.obteren.tags.EndRowExpandTag((net.obteren.tags.EndRowExpandTag)src);
			case COLUMNEXPAND:
				return new net.obteren.tags.ColumnExpandTag((net.obteren.tags.ColumnExpandTag)src);
			case END_COLUMNEXPAND:
				return new net.obteren.tags.EndColumnExpandTag((net.obteren.tags.EndColumnExpandTag)src);
			case NUMBER:
				return new net.obteren.tags.NumberTag((net.obteren.tags.NumberTag)src);
			case IMAGE_DIRECT:
			case IMAGE_INDIRECT:
				return new net.obteren.tags.ImageTag((net.obteren.tags.ImageTag)src);
			case DOCUMENT_DIRECT:
			case DOCUMENT_INDIRECT:
				return new net.obteren.tags.DocumentTag((net.obteren.tags.DocumentTag)src);
			default:
				throw new net.obteren.tags.TagException(net.obteren.tags.TagException.UNKNOWN_TAG, "type = " + src.getXmlType(), src);
			}
		}

		// An element copy of the tag: the copy constructor of its class, chosen by type code (the
		// classes' own duplicate methods return their narrower type).
		public override net.obteren.document.element.Element duplicate(int copyProps, int copyBody)
		{
			return net.obteren.tags.BaseTag.factory(this);
		}

		// Reads from any map and XML-decodes the value. When decoding raises
		// UnsupportedEncodingException the raw value is returned; a missing key gives "". Unlike
		// the instance getAttribute, nothing is trimmed.
		protected internal static string getAttribute(java.util.Map map, string key)
		{
			object raw = map.get(key);
			if (raw != null)
			{
				try
				{
					return net.obteren.util.XmlParser.decode((string)raw);
				}
				catch (java.io.UnsupportedEncodingException)
				{
				}
				return (string)raw;
			}
			return "";
		}

		public virtual net.obteren.tags.ErrorHandling getErrorHandling()
		{
			if (errorHandling == null)
			{
				errorHandling = new net.obteren.tags.ErrorHandling(getAttribute("error-handling"));
			}
			return errorHandling;
		}

		// Returned as stored, without trimming; "" when absent.
		public virtual string getNickname()
		{
			if (attributes.containsKey("nickname"))
			{
				return (string)attributes.get("nickname");
			}
			return "";
		}

		public virtual string getTagName()
		{
			return java.lang.String.instancehelper_toLowerCase(tagNodeName());
		}

		// Splits an entry such as "Size: 10" at ":". A match needs exactly two parts, and the name
		// is compared trimmed and lowercase; the value keeps its spaces, here " 10". An entry with
		// a second ":" has three parts and never matches.
		private static void matchSubProp(net.obteren.tags.BaseTag.NameValueSearchResult result, string entry)
		{
			string[] parts = java.lang.String.instancehelper_split(entry, ":");
			if (parts.Length == 2 && java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_trim(parts[0])).Equals(result.name))
			{
				result.value = parts[1];
				result.found = true;
			}
		}

		// Walks the ";"-separated entries until the first match, so "a:1;B:2" with name "b" gives
		// "2". Returns null for an empty format or when no entry matches.
		public static string getFormatSubProp(string format, string name)
		{
			if (StringUtils.isNullOrEmpty(format))
			{
				return null;
			}
			string[] array = java.lang.String.instancehelper_split(format, ";");
			java.util.Spliterator spliterator = java.util.Arrays.spliterator(array);
			net.obteren.tags.BaseTag.NameValueSearchResult t = new net.obteren.tags.BaseTag.NameValueSearchResult(name);
			// The consumer writes into t, which the loop condition reads, so the walk stops right
			// after the first match.
			java.util.function.Consumer action = new SubPropConsumer(t);
			while (!t.found && spliterator.tryAdvance(action))
			{
			}
			return t.value;
		}

		public override string queryableName()
		{
			return "tags";
		}

		// Serialization constructor; no tag fields are restored here.
		[HideFromJava]
		protected BaseTag(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		[Modifiers(Modifiers.Protected | Modifiers.Static | Modifiers.Final)]
		protected internal static net.obteren.env.Logger log
		{
			[HideFromJava]
			get
			{
				return net.obteren.tags.BaseTag.logger;
			}
		}

		// Folds credentials and source into one connection-string attribute and removes both. For
		// example credentials "u:p" with source "FILE" gives
		// "Username=u;Password=p;AccessProvider=Basic;AccessProvider=FileSystem;". Credentials are
		// split at the first ':' only, so a password may itself hold ':'.
		protected internal virtual void handleConnectionString()
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			bool hasCredentials = containsAttribute("credentials");
			if (hasCredentials)
			{
				// Split limit 2: "u:p:q" gives user "u" and password "p:q", and "u" alone gives no
				// password.
				string[] array = java.lang.String.instancehelper_split(getAttribute("credentials"), ":", 2);
				if (array[0].Length > 0)
				{
					stringBuilder.append("Username=" + array[0] + ";");
				}
				if (array.Length > 1 && array[1].Length > 0)
				{
					stringBuilder.append("Password=" + array[1] + ";");
				}
				stringBuilder.append("AccessProvider=Basic;");
				attributes.remove("credentials");
			}
			if (containsAttribute("source"))
			{
				string text = getAttribute("source");
				if (text.Equals("FILE"))
				{
					stringBuilder.append("AccessProvider=FileSystem;");
				}
				else if (!text.Equals("URL") && !text.Equals("REST") || hasCredentials)
				{
					if (text.Equals("APP-CLASS"))
					{
						stringBuilder.append("AccessProvider=AllHttp;Resource=app-class;");
					}
					else if (text.Equals("ASSEMBLY"))
					{
						stringBuilder.append("AccessProvider=AllHttp;Resource=assembly;");
					}
					else if (text.Equals("SYSTEM-CLASS"))
					{
						stringBuilder.append("AccessProvider=AllHttp;Resource=system-class;");
					}
					else if (text.Equals("THREAD"))
					{
						stringBuilder.append("AccessProvider=AllHttp;Resource=thread;");
					}
					else
					{
						stringBuilder.append("Resource=" + text + ";");
					}
				}
				else
				{
					stringBuilder.append("AccessProvider=Anonymous;");
				}
				attributes.remove("source");
				// These checks run after the main branch, so one source value also gets an extra
				// access-provider entry and REST gets a protocol entry.
				if (text.Equals("SHAREPOINT"))
				{
					TRAP.trap();
					stringBuilder.append("AccessProvider=SharePoint;");
				}
				if (text.Equals("REST"))
				{
					stringBuilder.append("CommunicationProtocol=rest;");
				}
			}
			// With neither credentials nor source, no connection-string is written and any
			// existing one is kept.
			if (stringBuilder.length() > 0)
			{
				attributes.put("connection-string", stringBuilder.toString());
			}
		}

		// tag.value.is.select is read once when the class loads. Later changes to the property
		// have no effect.
		/// <summary>
		/// Empty static hook of the tag classes (their static initializers call it).
		/// </summary>
		public static void ClassInit()
		{
		}

		// Runs once per process. Every factory and display path relies on the tables filled here.
		static BaseTag()
		{
			net.obteren.tags.BaseTag.logger = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<net.obteren.tags.BaseTag>.Value);
			net.obteren.tags.BaseTag.displayDefault = null;
			net.obteren.tags.BaseTag.tagValueIsSelect = false;
			net.obteren.tags.BaseTag.tagValueIsSelect = net.obteren.xmlreport.SystemProperties.props.getBoolean("tag.value.is.select");
			net.obteren.tags.BaseTag.textTagOnlyProps = new string[]
			{
				"horz-align",
				"vert-align",
				"horz-position",
				"vert-position",
				"wrap"
			};
			net.obteren.tags.BaseTag.xpathSelSeps = new char[]
			{
				'.',
				'/',
				'\\',
				'[',
				'@'
			};
			net.obteren.tags.BaseTag.quotes = "'\"";
			net.obteren.tags.BaseTag.newCommands = new string[]
			{
				"<wr:else",
				"</wr:forEach",
				"</wr:if",
				"</wr:link",
				"<wr:forEach",
				"<wr:html",
				"<wr:if",
				"<wr:import",
				"<wr:link",
				"<wr:query",
				"<wr:out",
				"<wr:set",
				"<wr:chart",
				"<wr:switch",
				"</wr:switch",
				"<wr:case",
				"<wr:drillDown",
				"</wr:drillDown",
				"<wr:bookmark",
				"<wr:repeat",
				"</wr:repeat",
				"<wr:rowExpand",
				"</wr:rowExpand",
				"<wr:columnExpand",
				"</wr:columnExpand",
				"<wr:text",
				"<wr:number",
				"<wr:date",
				"<wr:imageBitmap",
				"<wr:document"
			};
			net.obteren.tags.BaseTag.newTypes = new int[]
			{
				1,
				2,
				3,
				4,
				6,
				7,
				8,
				9,
				10,
				11,
				12,
				14,
				15,
				21,
				22,
				23,
				24,
				25,
				26,
				27,
				28,
				29,
				30,
				31,
				32,
				33,
				34,
				35,
				36,
				38
			};
		}

		// Shared state for getFormatSubProp: the name searched for, stored trimmed and lowercase,
		// and the match that SubPropConsumer writes back.
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class NameValueSearchResult : java.lang.Object
		{
			internal string name;

			internal string value;

			internal bool found;

			internal NameValueSearchResult(string name)
			{
				this.name = java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_trim(name));
			}
		}

		// Passes each entry of the spliterator to matchSubProp with the shared result.
		private sealed class SubPropConsumer : java.util.function.Consumer
		{
			private readonly net.obteren.tags.BaseTag.NameValueSearchResult result;

			internal SubPropConsumer(net.obteren.tags.BaseTag.NameValueSearchResult result)
			{
				this.result = result;
			}

			public void accept(object entry)
			{
				net.obteren.tags.BaseTag.matchSubProp(result, (string)entry);
			}

			/// <summary>
			/// Composition is left to the interface's default andThen.
			/// </summary>
			public java.util.function.Consumer andThen(java.util.function.Consumer after)
			{
				return java.util.function.Consumer.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
