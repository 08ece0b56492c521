using System;

using IKVM.Attributes;
using IKVM.Runtime;

using s = System;
using System.Collections;

namespace net.obteren.format.htm.parse
{
	using LineNumberTableAttribute = IKVM.Attributes.LineNumberTableAttribute;
	using SourceFileAttribute = IKVM.Attributes.SourceFileAttribute;
	using NumberUtils = net.obteren.util.number.NumberUtils;
	using StringUtils = net.obteren.util.StringUtils;
	using TRAP = net.obteren.env.TRAP;


	/// <summary>
	/// This encapulates the sizes of HTML fonts (and the ability to parse them).
	/// 
	/// @date Jan 23, 2007
	/// @version 1.0
	/// </summary>
	[SourceFile("HtmlTokenizer.java")]
	internal class HtmlSize : java.lang.Object
	{
		/// <summary>
		/// Maps the HTML size keywords "1" to "7" to half-point sizes. Each step adds 4 half-points
		/// (2 pt), so "1" is 12 (6 pt), "3" is 20 (10 pt) and "7" is 36 (18 pt).
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final), Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Integer;>;")]
		private static java.util.Map sizes;
        /// <summary>
        /// The table is filled once, when the type first loads, and nothing below writes to it.
        /// That keeps lookups consistent across all callers.
        /// </summary>
        static HtmlSize()
        {
            sizes = new java.util.Hashtable();
            sizes.put("1", java.lang.Integer.valueOf(12));
            sizes.put("2", java.lang.Integer.valueOf(16));
            sizes.put("3", java.lang.Integer.valueOf(20));
            sizes.put("4", java.lang.Integer.valueOf(24));
            sizes.put("5", java.lang.Integer.valueOf(28));
            sizes.put("6", java.lang.Integer.valueOf(32));
            sizes.put("7", java.lang.Integer.valueOf(36));
        }
        public const string EX_INVAL_SZ = "An invalid size attribute was encountered.";

        /// <summary>
        /// Returns the font size specified in an attribute.  This may be in the formats supported
        /// by either <seealso cref="#getStandardHtmlFontSizeHalfPts(String)"/>, <seealso cref="#getPxSizeHalfPts(String)"/>,
        /// or <seealso cref="#getPtSizeHalfPts(String)"/>, or a plain number taken as pts. If the value can't be
        /// parsed, a <code>TemplateParseException</code> is thrown.
        /// </summary>
        /// <param name="value"> </param>
        /// <returns> the font size in half-points. </returns>
		[LineNumberTable(new byte[] { 170, 173, 104, 104, 104, 105, 104, 105, 104, 137 })]
        public static double getSizeInHalfPts(string value)
		{
			// Keywords are tested first so that a bare "3" means keyword size 3 (20 half-points).
			// Tested last, it would be read as 3 pt (6 half-points).
			if (isStandardHtmlFontSize(value))
			{
				return getStandardHtmlFontSizeHalfPts(value);
			}

			if (isPtSize(value))
			{
				return getPtSizeHalfPts(value);
			}

			if (isPxSize(value))
			{
				return getPxSizeHalfPts(value);
			}

			// A bare number with no unit is taken as points. This test must stay after the keyword
			// test, or "1" to "7" would never reach the keyword table.
			if (NumberUtils.isProbablyANumber(value))
			{
				return getPtSizeHalfPtsNumber(value);
			}

			// Reached for null, blank, percentage or unrecognised text, since every test above
			// returns false for those.
			throw new TemplateParseException(EX_INVAL_SZ, TemplateParseException.TYPE_PARSE_ERROR);
		}

        /// <summary>
		/// Returns the half-point size of the standard HTML font size between 1 and 7,
		/// inclusive, where 1 is 12 and 7 is 36.
		/// </summary>
		/// <param name="value"> </param>
		/// <returns> </returns>
		[LineNumberTable(new byte[] { 170, 23, 104, 145 })]
		public static int getStandardHtmlFontSizeHalfPts(string value)
		{
			if (!isStandardHtmlFontSize(value))
			{
				throw new TemplateParseException(EX_INVAL_SZ, TemplateParseException.TYPE_PARSE_ERROR);
			}

			// Keys are plain digits, so lowering the case changes nothing. Trimming is what lets "
			// 3 " match, as in isStandardHtmlFontSize.
			return ((java.lang.Integer)sizes.get(value.Trim().ToLower())).intValue();
		}


        /// <summary>
        // This is a pixel size, regardless of DPI..
        /// </summary>
        /// <param name="value"> </param>
        /// <returns> </returns>
		[LineNumberTable(new byte[] { 170, 94, 113, 98, 173, 108, 100, 130, 110, 104, 130 })]
        public static bool isPxSize(string value)
		{
			// At least three characters are needed: one digit plus the two-letter unit, as in
			// "9px".
			if (value == null || value.Trim().Length < 3)
			{
				return false;
			}

			value = value.Trim().ToLower();
			// The last "px" is the unit. Everything before it must be a number, so "px" in the
			// middle of a value still fails the number test.
			int index = value.LastIndexOf("px");
			if (index == -1)
			{
				return false;
			}

			string numberPortion = value.Substring(0, index).Trim();
			if (!NumberUtils.isProbablyANumber(numberPortion))
			{
				return false;
			}

			return true;
		}

        /// <summary>
        /// Parses a size in px and returns the size in pts (half-points, with 1px == .75pt).
        /// </summary>
        /// <param name="value"> </param>
        /// <returns> </returns>
		[LineNumberTable(new byte[] { 170, 117, 104, 113, 173, 108, 110, 141 })]
		public static double getPxSizeHalfPts(string value)
		{
			if (!isPxSize(value))
			{
				throw new TemplateParseException(EX_INVAL_SZ, TemplateParseException.TYPE_PARSE_ERROR);
			}

			value = value.Trim().ToLower();
			int index = value.LastIndexOf("px");
			string numberPortion = value.Substring(0, index).Trim();
			double pixels = new java.lang.Double(numberPortion).doubleValue();
			// Converts pixels to points at 0.75 pt per pixel, then doubles to get half-points.
			// Example: "16px" is 16 × 0.75 = 12 pt, which is 24 half-points.
			return 2.0 * (pixels * 0.75);
		}

		/// <summary>
		/// Returns true if the specified attribute value is a size specified in percentage.
		/// Validity is only verified to the extent that it has the form"^\s*[.\d]*\s*%.*"
		/// </summary>
		/// <param name="value">  </param>
		/// <returns> </returns>
		[LineNumberTable(new byte[] { 170, 135, 108, 98, 109, 98, 136, 120 })]
		public static bool isPercent(string value)
		{
			if (value == null || value.Length < 2)
			{
				return false;
			}

			// This rejects values with no "%" before IndexOf is used. Otherwise IndexOf would
			// return -1 and Substring would throw.
			if (!StringUtils.strContains(value, "%"))
			{
				return false;
			}

			value = value.Trim();
			// Only the text before the first "%" is checked. Anything after it is ignored, which
			// matches the form in the summary.
			string numberPortion = value.Substring(0, value.IndexOf("%")).Trim();
			return NumberUtils.isProbablyANumber(numberPortion);
		}

		/// <summary>
		/// Assuming that the HTML attribute value is a percent value, as determined
		/// by <seealso cref="#isPercent(String)"/>, this returns the double equivalent.
		/// </summary>
		/// <param name="value"> </param>
		/// <exception cref="TemplateParseException"> </exception>
		/// <returns> the double equivalent of the &lt;some double&gt;% value given. </returns>
		[LineNumberTable(new byte[] { 170, 152, 104, 145, 152, 154, 97, 101 })]
        public static double getPercentVal(string value)
		{
			if (!isPercent(value))
			{
				throw new TemplateParseException(EX_INVAL_SZ, TemplateParseException.TYPE_PARSE_ERROR);
			}

			// The value is not trimmed here. isPercent has already confirmed a number precedes the
			// "%", and the extracted portion is trimmed.
			string numberPortion = value.Substring(0, value.IndexOf("%")).Trim();
			try
			{
				double ret = new java.lang.Double(numberPortion).doubleValue();
				return ret;
			}
			catch (java.lang.NumberFormatException)
			{
				TRAP.trap();
			}

			// Reached only when the number check passed but Double parsing still failed. It
			// reports the same invalid-size error.
			throw new TemplateParseException(EX_INVAL_SZ, TemplateParseException.TYPE_PARSE_ERROR);
		}


		/// <summary>
		/// Returns true if the given string (not null) is a size specified in a standard
		/// html font size (1 .. 7).  The string may be numeric or have surrounding whitespace.
		/// </summary>
		/// <param name="value">  </param>
		/// <returns> </returns>
		[LineNumberTable(new byte[] { 170, 11, 113, 98 })]
		public static bool isStandardHtmlFontSize(string value)
		{
			if (value == null || value.Trim().Length < 1)
			{
				return false;
			}

			// Only a trimmed, exact match of "1" to "7" counts. "+3", "03" and "3.0" are not
			// keywords and fall through to the other formats.
			return sizes.containsKey(value.Trim());
		}

		/// <summary>
		/// A pt size. The number must be a valid pt size string as determined by
		/// <seealso cref="#isProbablyANumber(String)"/>.
		/// </summary>
		/// <param name="value"> </param>
		/// <returns> </returns>
		[LineNumberTable(new byte[] { 170, 35, 113, 98, 173, 108, 100, 130, 110, 104, 130 })]
		public static bool isPtSize(string value)
		{
			if (value == null || value.Trim().Length < 3)
			{
				return false;
			}

			value = value.Trim().ToLower();
			// As with px, the last "pt" is the unit, and at least three characters are required,
			// as in "9pt".
			int index = value.LastIndexOf("pt");
			if (index == -1)
			{
				return false;
			}

			string numberPortion = value.Substring(0, index).Trim();
			if (!NumberUtils.isProbablyANumber(numberPortion))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		// Parses a size in pts and returns the size in pts (half-points).
		/// </summary>
		/// <param name="value"> </param>
		/// <returns> </returns>
		[LineNumberTable(new byte[] { 170, 58, 104, 113, 173, 108, 110, 173 })]
		public static double getPtSizeHalfPts(string value)
		{
			if (!isPtSize(value))
			{
				throw new TemplateParseException(EX_INVAL_SZ, TemplateParseException.TYPE_PARSE_ERROR);
			}

			value = value.Trim().ToLower();
			int index = value.LastIndexOf("pt");
			string numberPortion = value.Substring(0, index).Trim();
			double points = new java.lang.Double(numberPortion).doubleValue();
			// Points are doubled to give half-points. Example: "10.5pt" gives 21.
			return points * 2.0;
		}

		/// <summary>
		// Parses a size in pts and returns the size in pts (half-points).
		/// </summary>
		/// <param name="value"> </param>
		/// <returns> </returns>
		[LineNumberTable(new byte[] { 170, 78, 104, 177, 173 })]
		public static double getPtSizeHalfPtsNumber(string value)
		{
			if (!NumberUtils.isProbablyANumber(value))
			{
				throw new TemplateParseException(EX_INVAL_SZ, TemplateParseException.TYPE_PARSE_ERROR);
			}

			// intValue drops the fractional part before doubling. Example: "12.7" gives 12 pt,
			// which is 24 half-points, while "12.7pt" gives 25.4.
			double points = new java.lang.Double(value).intValue();
			return points * 2.0;
		}
	}
}
