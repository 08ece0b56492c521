using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using net.obteren.util;

namespace net.obteren.tags
{
	/// <summary>
	/// Self-contained tag that writes the value its select (or equation) gives, formatted by its
	/// type, format and pattern attributes: &lt;wr:out select='...'/&gt;.
	/// </summary>
	[Serializable]
	public class OutTag : BaseTag
	{
		public static void ClassInit()
		{
		}

		/// <exception cref="TagException">NOT_SELF_CONTAINED when the tag has a body, unless errors are ignored</exception>
		public OutTag(java.util.Map map, bool selfContained, bool ignoreErrors)
			: base(map, BaseTag.OUT, 0)
		{
			if (!selfContained && !ignoreErrors)
				throw new TagException(TagException.NOT_SELF_CONTAINED, this);
		}

		public OutTag(OutTag src)
			: base(src)
		{
		}

		public virtual OutTag duplicate(int copyProps, int copyBody)
		{
			return new OutTag(this);
		}

		public override string tagNodeName()
		{
			return "Out";
		}

		protected internal override string toText(bool obfuscatePasswords)
		{
			return toTagText("<wr:out", BaseTag.OUT, true, obfuscatePasswords);
		}

		public override string toDisplay(int type)
		{
			return toDisplay(type, "[out]");
		}

		public override int getXmlType()
		{
			return BaseTag.OUT;
		}

		public override string toString()
		{
			return "<wr:out ... />";
		}

		/// <summary>The format attribute ("" when there is none).</summary>
		public virtual string getFormat()
		{
			return getAttribute("format");
		}

		/// <summary>
		/// The value as the text to write. Text data is first read as the tag's type (with the
		/// input pattern); the value is then formatted with the format given, else the tag's
		/// pattern attribute. Content types (TXT, HTML, BITMAP, templates) are written as they are;
		/// with rawText the value is written unformatted. Null gives empty text.
		/// </summary>
		public virtual DataFormatter.Display formatText(object data, string format, java.util.Locale locale, bool guessType, bool rawText)
		{
			if (data == null)
				return new DataFormatter.Display("");
			string type = getAttribute("type").ToUpperInvariant();
			object raw = data;
			if (data is string)
			{
				raw = StringTagFormatter.dataToRaw((string)data, type, getAttribute("input"), locale, guessType);
				if (raw == null)
					return new DataFormatter.Display("");
			}
			string pattern = StringUtils.isNullOrEmpty(format) ? getAttribute("pattern") : format;
			if (raw is net.obteren.util.datetime.IxriZa || raw is java.util.Date)
				pattern = dateStylePattern(pattern, type, locale ?? java.util.Locale.getDefault());
			if (rawText || type == "TXT" || type == "HTML" || type == "BITMAP" || type == "PDF" || type == "TEMPLATE" || type == "BASE64_TEMPLATE" || type == "HEX_TEMPLATE")
				return new DataFormatter.Display(raw.ToString());
			return DataFormatter.format(pattern, raw, locale);
		}

		/// <summary>
		/// A named date style (SHORT, MEDIUM, LONG, FULL) as the locale's pattern for the tag's type:
		/// the time for TIME, date and time for BOTH and DATETIME, else the date. Any other pattern
		/// is returned as it is.
		/// </summary>
		private static string dateStylePattern(string pattern, string type, java.util.Locale locale)
		{
			int style;
			switch (pattern)
			{
				case "SHORT": style = java.text.DateFormat.SHORT; break;
				case "MEDIUM": style = java.text.DateFormat.MEDIUM; break;
				case "LONG": style = java.text.DateFormat.LONG; break;
				case "FULL": style = java.text.DateFormat.FULL; break;
				default: return pattern;
			}
			java.text.DateFormat df = type == "TIME" ? java.text.DateFormat.getTimeInstance(style, locale)
				: type == "BOTH" || type == "DATETIME" ? java.text.DateFormat.getDateTimeInstance(style, style, locale)
				: java.text.DateFormat.getDateInstance(style, locale);
			return ((java.text.SimpleDateFormat)df).toPattern();
		}

		/// <summary>
		/// The tag's format as a spreadsheet number format: Java date letters become the Office
		/// ones (EEEE to dddd, a month M to m).
		/// </summary>
		public static string convertFormat(string format)
		{
			return OldDataFormatter.convertToExcel(null, format, null).getPattern();
		}

		[HideFromJava]
		protected OutTag(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
