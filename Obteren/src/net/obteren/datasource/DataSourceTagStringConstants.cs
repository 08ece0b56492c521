/*
 * Holds the help text that describes each attribute a data source tag can carry, with one public
 * static string field per attribute. The fields are neither const nor readonly, and they are set
 * together in the static constructor, so each one reads as its description once the type has been
 * initialized. The type keeps no instance state, and its public constructor does nothing.
 */
using java.lang;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.datasource
{
	/// <summary>
	/// Acts only as a static holder: an instance exposes nothing beyond the static fields, which
	/// are reached through the type name.
	/// </summary>
	public class DataSourceTagStringConstants : Object
	{
		/// <summary>
		/// Any code can reassign these fields, and because they are static, a reassignment changes
		/// the text that every later reader sees for the rest of the process.
		/// </summary>
		public static string DATASOURCE;

		public static string DISPLAY_NAME;

		public static string TYPE;

		public static string FORMAT;

		public static string CONDITION;

		public static string VARIABLE_NAME;

		public static string VARIABLE_STATUS;

		public static string REFERENCE_TYPE;

		public static string DEFAULT_CASE;

		public static string BARCODE_FORMAT;

		public static string NOT_EMPTY;

		public static string DELETE_ROW_IF;

		public static string DELETE_ROW_FOREACH;

		public static string IMAGE_ALT_TEXT;

		public static string IMAGE_CROP;

		public static string IMAGE_SIZE;

		public static string IMAGE_SOURCE;

		public static string HORZ_ALIGN;

		public static string HORZ_POSITION;

		public static string VERT_ALIGN;

		public static string VERT_POSITION;

		/// <summary>
		/// HEIGHT and WIDTH describe values in twips, at 20 per point, so 1440 twips equals 72
		/// points, which is one inch.
		/// </summary>
		public static string HEIGHT;

		public static string WIDTH;

		public static string WRAP;

		/// <summary>
		/// The BEGIN and END texts both describe zero-based positions in the returned data, and
		/// STEP describes taking every nth element of that set.
		/// </summary>
		public static string BEGIN;

		public static string BREAK;

		public static string BREAK_PPTX;

		public static string END;

		public static string RESTART;

		public static string STEP;

		public static string FORMULA_EXPAND;

		public static string BLOCK;

		public static string ORDER_FOREACH;

		public static string ORDER_IF;

		public static string INLINE;

		public static string USE_CHILD_STYLES;

		public static string USE_PARENT_FORMAT;

		public static string OVERWRITE_PARENT_HEADERS;

		public static string CONNECTION_STRING;

		public static string INPUT_FORMAT;

		public static string DEFAULT_TEXT;

		public static string DISPLAY;

		public static string DISPLAY_IMPORT;

		public static string DESCRIPTION;

		public static string ENABLED;

		public static string DEFAULT;

		/// <summary>
		/// DISPLAY_SHAPE and DISPLAY_CHART are assigned identical text, so code that compares these
		/// values cannot tell the two attributes apart.
		/// </summary>
		public static string DISPLAY_SHAPE;

		public static string DISPLAY_CHART;

		public static string NAME;

		/// <summary>
		/// The constructor is empty; it sets no fields, and the static text is already in place
		/// before any instance exists.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)17)]
		public DataSourceTagStringConstants()
		{
		}

		/// <summary>
		/// The body is empty, but calling any static method forces the static constructor to run
		/// first if it has not yet run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ClassInit()
		{
		}

		/// <summary>
		/// The runtime runs this once, before the first access to any static member or the first
		/// instance is created. This makes it the only place in the type where the fields receive
		/// their text, and no reader observes them as null.
		/// </summary>
		static DataSourceTagStringConstants()
		{
			DATASOURCE = "The datasource that is used to process this tag.";
			DISPLAY_NAME = "How this tag will be displayed in the template.";
			TYPE = "Specify the type of data being referenced (Text, Number, Date, Template, ect).";
			FORMAT = "Set the format pattern to use when displaying the data.";
			CONDITION = "Create conditions to apply formatting changes to the Date Tag output when met.";
			VARIABLE_NAME = "The name used to access the data from this tag.";
			VARIABLE_STATUS = "The name used to access status information about this tag (index in loop, count in loop, ect).";
			REFERENCE_TYPE = "Specify if the data (image, document, ect) is directly in the datasource or linked externally via a URL, File Path, or Connection String.";
			DEFAULT_CASE = "If true this tag is the default setting if no cases above were true.";
			BARCODE_FORMAT = "Which barcode format to render in the document.";
			NOT_EMPTY = "Controls Tag behavior for NULL or empty results.";
			DELETE_ROW_IF = "Controls behavior when evaluation is false inside a table row.";
			DELETE_ROW_FOREACH = "Set to ‘true’ to avoid repeating the row the endForEach tag is in if inside a table.";
			IMAGE_ALT_TEXT = "Alternative description of the image used when generating PDF/UA-1 output.";
			IMAGE_CROP = "Specify image size while maintaining aspect ratio.";
			IMAGE_SIZE = "Specify the image size.";
			IMAGE_SOURCE = "Specify if the resulting data should be embedded or linked.";
			HORZ_ALIGN = "Set image alignment: left, center, or right.";
			HORZ_POSITION = "Specify image position relative to column, inline, margin, or page.";
			VERT_ALIGN = "Set image alignment: top, center, or bottom.";
			VERT_POSITION = "Set image position relative to inline, line, margin, page, or paragraph";
			HEIGHT = "Set the image height in twips (1/20th of a point)";
			WIDTH = "Set the image width in twips (1/20th of a point)";
			WRAP = "Specify image placement: inline, front, behind, or square.";
			BEGIN = "The row of data returned by the select to start with (Deafult 0).";
			BREAK = "Set section break type for each iteration (Word/Excel).";
			BREAK_PPTX = "Set slide break for each iteration.";
			END = "Set the last row or node to return (zero-based index).";
			RESTART = "Restart numbered list after each iteration if true.";
			STEP = "Return every nth data element in the set.";
			FORMULA_EXPAND = "Should Excel native formulas be re-written on a row by row basis or should they be re-written to encompass the expansion block. Row is recommended.";
			BLOCK = "Expand table rows in a contiguous block if true / Expand rows in a block if true.";
			ORDER_FOREACH = "Control expansion of table: row or column.";
			ORDER_IF = "The 'shape' in which content will be deleted if false.";
			INLINE = "Should the imported image or document be placed inline or continue in a new section.";
			USE_CHILD_STYLES = "Override style with imported document.";
			USE_PARENT_FORMAT = "Should the imported file start out using the parent document’s para format or the para format from the child?";
			OVERWRITE_PARENT_HEADERS = "If set to true, the imported template will overwrite the current headers and footers of the base template with its own headers and footers.";
			CONNECTION_STRING = "Authentication for imported outside resource (document or image).";
			INPUT_FORMAT = "Set format for parsing date data that’s in string format in the data source.";
			DEFAULT_TEXT = "Set text for missing or empty fields.";
			DISPLAY = "Set to determine whether or not to display data.";
			DISPLAY_IMPORT = "Set to determine whether or not to display imported File.";
			DESCRIPTION = "A brief description of this Tag.";
			ENABLED = "Set Tag execution on/off/engine only/autotag only during output generation.";
			DEFAULT = "The file location if the node does not exist.";
			// This is a regular literal rather than an interpolated string, so "${var}" stays as
			// plain characters in the stored text.
			DISPLAY_SHAPE = "Place out (bitmap) tag after the forEach or set tag with this ${var} value.";
			DISPLAY_CHART = "Place out (bitmap) tag after the forEach or set tag with this ${var} value.";
			NAME = "The worksheet name when creating new worksheet.";
		}
	}
}
