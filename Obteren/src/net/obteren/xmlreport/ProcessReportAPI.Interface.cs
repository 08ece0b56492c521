/*
 * Holds option codes for an obsolete interface that extends ProcessReportAPIBase and declares no
 * methods. The codes form groups by prefix. TYP_, CHARSET_, TAG_STYLE_, COPY_METADATA_, HYPHENATE_
 * and MODE_PROCESS_EMBEDDED_ are simple lists of choices, while RENDER_EXTENT_, HIDDEN_ and
 * DATA_MODE_ use distinct bits that can be ORed. The nested __Fields class repeats every value.
 * Its static constructor copies the two Locale fields from the interface, while the integer values
 * are compile-time constants.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using ikvm.@internal;
using ikvm.extensions;

using java.lang;
using java.util;

namespace net.obteren.xmlreport
{
	/// <summary>
	/// Obsolete makes .NET compilers warn wherever the interface is used, but its constants stay
	/// readable.
	/// </summary>
	[Obsolete]
	[Implements(new string[] {
			"net.obteren.xmlreport.ProcessReportAPIBase"
		})]
	public interface ProcessReportAPI : ProcessReportAPIBase
	{
	
		
		// Every integer below is typed a second time in the interface body with the same value.
		// Nothing links the two copies, so a change to one list must be repeated in the other.
		[HideFromJava]
		public static class __Fields
		{
			
			public const int RENDER_EXTENT_ALL = 0;

			
			public const int RENDER_EXTENT_CROP_MARGINS = 1;

			
			public const int RENDER_EXTENT_CROP_HEADER_AND_FOOTER = 2;

			
			public const int RENDER_EXTENT_CROP_TO_CONTENT = 4;

			
			/// <summary>
			/// Equals CROP_MARGINS | CROP_HEADER_AND_FOOTER | CROP_TO_CONTENT, that is 1 | 2 | 4 =
			/// 7. RENDER_EXTENT_ALL is 0, which means no crop bit is set.
			/// </summary>
			public const int RENDER_EXTENT_CROP_EVERYTHING = 7;

			
			public const int TYP_RTF = 1;

			
			public const int TYP_PDF = 2;

			
			public const int TYP_HTML = 3;

			
			public const int TYP_TXT = 4;

			
			/// <summary>
			/// The TYP_ codes jump from TYP_TXT = 4 to TYP_DOCX = 8, leaving 5 through 7 unused, so
			/// they cannot be treated as a dense range.
			/// </summary>
			public const int TYP_DOCX = 8;

			
			public const int TYP_XLSX = 9;

			
			public const int TYP_PPTX = 10;

			
			public const int TYP_PRINTER = 11;

			
			public const int TYP_CSV = 12;

			
			public const int TYP_IMAGE = 13;

			
			public const int TYP_PS = 14;

			
			public const int CHARSET_DEFAULT = 1;

			
			public const int CHARSET_UNICODE = 2;

			
			public const int CHARSET_RTF = 3;

			
			/// <summary>
			/// These are not constants: they stay unset until the static constructor below copies
			/// them from the interface.
			/// </summary>
			public static readonly Locale LOCALE_DEFAULT;

			
			public static readonly Locale LOCALE_SYSTEM;

			
			public const int TAG_STYLE_TEXT = 0;

			
			public const int TAG_STYLE_FIELD = 1;

			
			public const int TAG_STYLE_FIELD_2007 = 2;

			
			public const int COPY_METADATA_NEVER = 0;

			
			public const int COPY_METADATA_IF_NO_DATASOURCE = 1;

			
			public const int COPY_METADATA_ALWAYS = 2;

			
			public const int HYPHENATE_OFF = 0;

			
			public const int HYPHENATE_TEMPLATE = 1;

			
			public const int HYPHENATE_ON = 2;

			
			public const int HIDDEN_SHOW_NO_PRINT = 1;

			
			public const int HIDDEN_SHOW_HIDDEN_SHEETS = 2;

			
			public const int HIDDEN_SHOW_ALL_ROWS_COLUMNS = 4;

			
			public const int HIDDEN_IGNORE_PRINT_RANGE = 8;

			
			public const int DATA_MODE_DATA = 1;

			
			public const int DATA_MODE_SELECT = 2;

			
			public const int DATA_MODE_ALL_ATTRIBUTES = 4;

			
			public const int DATA_MODE_INCLUDE_BITMAPS = 8;

			
			public const int DATA_MODE_EMBED = 16;

			
			/// <summary>
			/// These codes run 0 to 4 and overlap as bits (ALWAYS = 3 = COPY | IF_DATA_APPLIED), so
			/// they only work as a single choice, not as combinable flags.
			/// </summary>
			public const int MODE_PROCESS_EMBEDDED_DROP = 0;

			
			public const int MODE_PROCESS_EMBEDDED_COPY = 1;

			
			public const int MODE_PROCESS_EMBEDDED_IF_DATA_APPLIED = 2;

			
			public const int MODE_PROCESS_EMBEDDED_ALWAYS = 3;

			
			public const int MODE_PROCESS_EMBEDDED_KEEP_ORIGINAL_SCREENSHOT = 4;

			
			public const int ERROR_HANDLING_TRACK_ERRORS = 1;

			
			public const int ERROR_HANDLING_VERIFY = 2;

			
			public const int ERROR_HANDLING_NONE = 0;

			
			public const int ERROR_HANDLING_ALL = 3;

			
			public const int ERROR_HANDLING_ONLY = 4;

			/// <summary>
			/// Runs once, on first use of __Fields, and copies only the two Locale references. The
			/// integer constants need no initialization.
			/// </summary>
			static __Fields()
			{
				LOCALE_DEFAULT = ProcessReportAPI.LOCALE_DEFAULT;
				LOCALE_SYSTEM = ProcessReportAPI.LOCALE_SYSTEM;
			}
		}

		
		public const int RENDER_EXTENT_ALL = 0;

		
		public const int RENDER_EXTENT_CROP_MARGINS = 1;

		
		public const int RENDER_EXTENT_CROP_HEADER_AND_FOOTER = 2;

		
		public const int RENDER_EXTENT_CROP_TO_CONTENT = 4;

		
		public const int RENDER_EXTENT_CROP_EVERYTHING = 7;

		
		public const int TYP_RTF = 1;

		
		public const int TYP_PDF = 2;

		
		public const int TYP_HTML = 3;

		
		public const int TYP_TXT = 4;

		
		public const int TYP_DOCX = 8;

		
		public const int TYP_XLSX = 9;

		
		public const int TYP_PPTX = 10;

		
		public const int TYP_PRINTER = 11;

		
		public const int TYP_CSV = 12;

		
		public const int TYP_IMAGE = 13;

		
		public const int TYP_PS = 14;

		
		public const int CHARSET_DEFAULT = 1;

		
		public const int CHARSET_UNICODE = 2;

		
		// Only this copy carries Obsolete. Reading CHARSET_RTF through __Fields gives the same 3
		// without a warning.
		[Obsolete]
		public const int CHARSET_RTF = 3;

		
		public static readonly Locale LOCALE_DEFAULT;

		
		public static readonly Locale LOCALE_SYSTEM;

		
		public const int TAG_STYLE_TEXT = 0;

		
		public const int TAG_STYLE_FIELD = 1;

		
		public const int TAG_STYLE_FIELD_2007 = 2;

		
		public const int COPY_METADATA_NEVER = 0;

		
		public const int COPY_METADATA_IF_NO_DATASOURCE = 1;

		
		public const int COPY_METADATA_ALWAYS = 2;

		
		public const int HYPHENATE_OFF = 0;

		
		public const int HYPHENATE_TEMPLATE = 1;

		
		public const int HYPHENATE_ON = 2;

		
		// The HIDDEN_ values are separate bits. For example, showing hidden sheets together with
		// all rows and columns is 2 | 4 = 6.
		public const int HIDDEN_SHOW_NO_PRINT = 1;

		
		public const int HIDDEN_SHOW_HIDDEN_SHEETS = 2;

		
		public const int HIDDEN_SHOW_ALL_ROWS_COLUMNS = 4;

		
		public const int HIDDEN_IGNORE_PRINT_RANGE = 8;

		
		// The DATA_MODE_ bits run 1, 2, 4, 8, 16, so all five combined give 31.
		public const int DATA_MODE_DATA = 1;

		
		public const int DATA_MODE_SELECT = 2;

		
		public const int DATA_MODE_ALL_ATTRIBUTES = 4;

		
		public const int DATA_MODE_INCLUDE_BITMAPS = 8;

		
		public const int DATA_MODE_EMBED = 16;

		
		public const int MODE_PROCESS_EMBEDDED_DROP = 0;

		
		public const int MODE_PROCESS_EMBEDDED_COPY = 1;

		
		public const int MODE_PROCESS_EMBEDDED_IF_DATA_APPLIED = 2;

		
		public const int MODE_PROCESS_EMBEDDED_ALWAYS = 3;

		
		public const int MODE_PROCESS_EMBEDDED_KEEP_ORIGINAL_SCREENSHOT = 4;

		
		public const int ERROR_HANDLING_TRACK_ERRORS = 1;

		
		public const int ERROR_HANDLING_VERIFY = 2;

		
		public const int ERROR_HANDLING_NONE = 0;

		
		// Equals TRACK_ERRORS | VERIFY, that is 1 | 2 = 3. ERROR_HANDLING_NONE is 0, meaning
		// neither bit is set.
		public const int ERROR_HANDLING_ALL = 3;

		
		// The value 4 lies outside ALL's bits 1 and 2, so ALL does not include ONLY.
		public const int ERROR_HANDLING_ONLY = 4;
	}
}
