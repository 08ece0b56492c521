/*
 * Builds a table with one TagAttributes entry per template tag type, once, in the static
 * constructor. It also offers a lookup into such a table and a mapping from a type code to the tag
 * name written in templates. The constructor first fills Item arrays of attribute names and help
 * texts. It then hands each array, with a select flag and a data-source flag, to tag(), which adds
 * the select item. Several tag types receive the same array instance, so tags of one kind list the
 * same attributes in the same order.
 */
using net.obteren.tags;
using C = net.obteren.datasource.DataSourceTagStringConstants;
using Item = net.obteren.tags.TagAttributes.TagItem;

namespace net.obteren.datasource
{
	/// <summary>
	/// The description of each tag the data sources support: the names its select may have, the
	/// attributes it takes (in the order they are written back into the template, with their help
	/// texts from DataSourceTagStringConstants) and whether it reads a data source. Tags are
	/// validated against it and written back in its order.
	/// </summary>
	public class DataSourceTags : java.lang.Object
	{
		/// <summary>The descriptions of all tags, by tag type code (BaseTag.OUT, FOREACH, ...).</summary>
		public static TagAttributes[] tagAttrs;

		/// <summary>The same descriptions, as the tags and the report checks name them.</summary>
		public static TagAttributes[] tagAttributes;

		/// <summary>
		/// Runs before any static member is first used, so tagAttrs and tagAttributes are filled by
		/// the time getTagAttr or a caller reads them.
		/// </summary>
		static DataSourceTags()
		{
			// Shared by OUT, TEXT, NUMBER and DATE; "format" and "pattern" get the same FORMAT
			// help text, and "error-handling" and "description" the same DESCRIPTION text.
			Item[] output = { item("nickname", C.DISPLAY_NAME), item("type", C.TYPE), item("format", C.FORMAT), item("pattern", C.FORMAT), item("input", C.INPUT_FORMAT), item("default", C.DEFAULT_TEXT), item("display", C.DISPLAY), item("condition", C.CONDITION), item("barcode-format", C.BARCODE_FORMAT), item("error-handling", C.DESCRIPTION), item("description", C.DESCRIPTION), item("enabled", C.ENABLED) };
			// FOREACH, REPEAT, ROWEXPAND and COLUMNEXPAND all receive this same array.
			Item[] loop = { item("nickname", C.DISPLAY_NAME), item("var", C.VARIABLE_NAME), item("varStatus", C.VARIABLE_STATUS), item("begin", C.BEGIN), item("end", C.END), item("step", C.STEP), item("break", C.BREAK), item("restart", C.RESTART), item("block", C.BLOCK), item("order", C.ORDER_FOREACH), item("formula-expansion", C.FORMULA_EXPAND), item("deleteRow", C.DELETE_ROW_FOREACH), item("description", C.DESCRIPTION), item("enabled", C.ENABLED) };
			Item[] condition = { item("nickname", C.DISPLAY_NAME), item("order", C.ORDER_IF), item("deleteRow", C.DELETE_ROW_IF), item("notEmpty", C.NOT_EMPTY), item("description", C.DESCRIPTION), item("enabled", C.ENABLED) };
			// Shared by QUERY and SET, which both name a variable through var.
			Item[] variable = { item("nickname", C.DISPLAY_NAME), item("var", C.VARIABLE_NAME), item("type", C.TYPE), item("description", C.DESCRIPTION), item("enabled", C.ENABLED) };
			// Shared by IMPORT and both DOCUMENT types.
			Item[] import = { item("nickname", C.DISPLAY_NAME), item("type", C.TYPE), item("reference-type", C.REFERENCE_TYPE), item("inline", C.INLINE), item("use-child-styles", C.USE_CHILD_STYLES), item("use-parent-format", C.USE_PARENT_FORMAT), item("overwrite-parent-headers", C.OVERWRITE_PARENT_HEADERS), item("connection-string", C.CONNECTION_STRING), item("break", C.BREAK), item("description", C.DESCRIPTION), item("enabled", C.ENABLED) };
			// Shared by both IMAGE types.
			Item[] picture = { item("nickname", C.DISPLAY_NAME), item("reference-type", C.REFERENCE_TYPE), item("image-source", C.IMAGE_SOURCE), item("image-size", C.IMAGE_SIZE), item("image-crop", C.IMAGE_CROP), item("image-alt-text", C.IMAGE_ALT_TEXT), item("horz-align", C.HORZ_ALIGN), item("horz-position", C.HORZ_POSITION), item("vert-align", C.VERT_ALIGN), item("vert-position", C.VERT_POSITION), item("height", C.HEIGHT), item("width", C.WIDTH), item("wrap", C.WRAP), item("connection-string", C.CONNECTION_STRING), item("description", C.DESCRIPTION), item("enabled", C.ENABLED) };
			Item[] named = { item("nickname", C.DISPLAY_NAME), item("name", C.NAME), item("description", C.DESCRIPTION), item("enabled", C.ENABLED) };
			// The minimum an opening tag lists; LINK, CHART, SWITCH and DRILL_DOWN take nothing
			// more.
			Item[] plain = { item("nickname", C.DISPLAY_NAME), item("description", C.DESCRIPTION), item("enabled", C.ENABLED) };
			Item[] caseItems = { item("nickname", C.DISPLAY_NAME), item("defaultCase", C.DEFAULT_CASE), item("description", C.DESCRIPTION), item("enabled", C.ENABLED) };
			// Given to ELSE and each closing tag, which take no attributes.
			Item[] none = new Item[0];
			// getTagAttr matches on getTagType, so lookups do not depend on the position of an
			// entry. In every entry the select flag and the data-source flag agree: true for
			// opening tags, false for ELSE and the closing tags.
			tagAttrs = new TagAttributes[]
			{
				tag(BaseTag.ELSE, false, none, false),
				tag(BaseTag.END_FOREACH, false, none, false),
				tag(BaseTag.END_IF, false, none, false),
				tag(BaseTag.END_LINK, false, none, false),
				tag(BaseTag.FOREACH, true, loop, true),
				tag(BaseTag.IF, true, condition, true),
				tag(BaseTag.IMPORT, true, import, true),
				tag(BaseTag.LINK, true, plain, true),
				tag(BaseTag.QUERY, true, variable, true),
				tag(BaseTag.OUT, true, output, true),
				tag(BaseTag.SET, true, variable, true),
				tag(BaseTag.CHART, true, plain, true),
				tag(BaseTag.SWITCH, true, plain, true),
				tag(BaseTag.END_SWITCH, false, none, false),
				tag(BaseTag.CASE, true, caseItems, true),
				tag(BaseTag.DRILL_DOWN, true, plain, true),
				tag(BaseTag.END_DRILL_DOWN, false, none, false),
				tag(BaseTag.BOOKMARK, true, named, true),
				tag(BaseTag.REPEAT, true, loop, true),
				tag(BaseTag.END_REPEAT, false, none, false),
				tag(BaseTag.ROWEXPAND, true, loop, true),
				tag(BaseTag.END_ROWEXPAND, false, none, false),
				tag(BaseTag.COLUMNEXPAND, true, loop, true),
				tag(BaseTag.END_COLUMNEXPAND, false, none, false),
				tag(BaseTag.TEXT, true, output, true),
				tag(BaseTag.NUMBER, true, output, true),
				tag(BaseTag.DATE, true, output, true),
				tag(BaseTag.IMAGE_DIRECT, true, picture, true),
				tag(BaseTag.IMAGE_INDIRECT, true, picture, true),
				tag(BaseTag.DOCUMENT_DIRECT, true, import, true),
				tag(BaseTag.DOCUMENT_INDIRECT, true, import, true)
			};
			// Both fields now hold the same array reference, so an element changed through one
			// shows through the other, while assigning a new array to one field leaves the other
			// as it was.
			tagAttributes = tagAttrs;
		}

		private static Item item(string name, string description)
		{
			// Every attribute built here has string type and false as its last argument.
			return new Item(name, description, Item.TYPE_STRING, false);
		}

		private static TagAttributes tag(int type, bool hasSelect, Item[] attributes, bool useDatasource)
		{
			// A tag with a select gets one item named select that accepts the three modes select,
			// value and evaluate; a tag without one gets null.
			Item select = hasSelect ? new Item(new string[] { "select" }, new int[] { BaseTag.MODE_SELECT, BaseTag.MODE_VALUE, BaseTag.MODE_EVALUATE }, Item.TYPE_SELECT, false) : null;
			return new TagAttributes(type, null, select, attributes, useDatasource);
		}

		/// <summary>The description of the tag type; one that takes nothing when the type is unknown.</summary>
		public static TagAttributes getTagAttr(TagAttributes[] attrs, int xmlType)
		{
			// A linear scan that returns the first entry whose type matches, so a later entry with
			// the same type is never reached.
			for (int i = 0; i < attrs.Length; i++)
			{
				if (attrs[i].getTagType() == xmlType)
					return attrs[i];
			}
			// A fresh description is built on every miss, with no select, no attributes and no
			// data source, so callers never get null.
			return new TagAttributes(xmlType, null, null, new Item[0], false);
		}

		/// <summary>The name of the tag type as written in a template (out, forEach, ...).</summary>
		public static string EnumToType(int xmlType)
		{
			switch (xmlType)
			{
				case BaseTag.ELSE: return "else";
				case BaseTag.END_FOREACH: return "/forEach";
				case BaseTag.END_IF: return "/if";
				case BaseTag.END_LINK: return "/link";
				case BaseTag.FOREACH: return "forEach";
				case 7: return "html";
				case BaseTag.IF: return "if";
				case BaseTag.IMPORT: return "import";
				case BaseTag.LINK: return "link";
				case BaseTag.QUERY: return "query";
				case BaseTag.OUT: return "out";
				case BaseTag.SET: return "set";
				case BaseTag.CHART: return "chart";
				case BaseTag.SWITCH: return "switch";
				case BaseTag.END_SWITCH: return "/switch";
				case BaseTag.CASE: return "case";
				case BaseTag.DRILL_DOWN: return "drillDown";
				case BaseTag.END_DRILL_DOWN: return "/drillDown";
				case BaseTag.BOOKMARK: return "bookmark";
				case BaseTag.REPEAT: return "repeat";
				case BaseTag.END_REPEAT: return "/repeat";
				case BaseTag.ROWEXPAND: return "rowExpand";
				case BaseTag.END_ROWEXPAND: return "/rowExpand";
				case BaseTag.COLUMNEXPAND: return "columnExpand";
				case BaseTag.END_COLUMNEXPAND: return "/columnExpand";
				case BaseTag.TEXT: return "text";
				case BaseTag.NUMBER: return "number";
				case BaseTag.DATE: return "date";
				// Direct and indirect variants map to one name, so the name alone does not tell
				// them apart.
				case BaseTag.IMAGE_DIRECT:
				case BaseTag.IMAGE_INDIRECT: return "imageBitmap";
				case BaseTag.DOCUMENT_DIRECT:
				case BaseTag.DOCUMENT_INDIRECT: return "document";
				// For example, type 99 gives "unknown(99)", so the result is never null.
				default: return "unknown(" + xmlType + ")";
			}
		}

		/// <summary>
		/// All members are static, so an instance holds no state.
		/// </summary>
		public DataSourceTags()
		{
		}
	}
}
