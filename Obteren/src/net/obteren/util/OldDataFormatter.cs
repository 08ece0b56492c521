/*
 * Converts a report field's type and format pattern into a type and pattern pair for spreadsheet
 * output. The static constructor reads optional number, currency and percent patterns from
 * ReportProperties once. convertToExcel then uses an explicit pattern, a property override or the
 * locale's default format. Every pattern it converts passes through convertToNativeOffice, which
 * rewrites day-name and month letters into office-style form. getTypeInstance supplies the date
 * and time formats for named styles.
 */
using System;
using net.obteren;
using net.obteren.util;
using net.obteren.xmlreport;
namespace net
{
	namespace obteren
	{
		namespace util
		{
			public class OldDataFormatter
			{
				/// <summary>
				/// These pattern fields stay null unless the matching property is non-empty; null
				/// means the locale default is used.
				/// </summary>
				private static string patternCurrency = null;
				private static string patternNumber = null;
				private static string patternPercent = null;

				/// <summary>
				/// Result holder returned by convertToExcel. Type is null when the caller gave no
				/// type.
				/// </summary>
				public class TypeAndPattern
				{
					private string type;

					private string pattern;

					public virtual string getPattern()
					{
						return pattern;
					}

					internal TypeAndPattern(string type, string pattern)
					{
						this.type = type;
						this.pattern = pattern;
					}

					public virtual string getType()
					{
						return type;
					}
				}

				/// <summary>
				/// Runs once before first use of the class, so property changes made afterwards are
				/// not seen.
				/// </summary>
				static OldDataFormatter()
				{
					global::net.obteren.xmlreport.ReportProperties pro = new global::net.obteren.xmlreport.ReportProperties();
					string temp = pro.get("format.currency").stringValue();
					if ((temp != null) && (temp.Length > 0))
					{
						patternCurrency = temp;
					}
					temp = pro.get("format.number").stringValue();
					if ((temp != null) && (temp.Length > 0))
					{
						patternNumber = temp;
					}
					temp = pro.get("format.percent").stringValue();
					if ((temp != null) && (temp.Length > 0))
					{
						patternPercent = temp;
					}
				}

				public static TypeAndPattern convertToExcel(string type, string pattern, global::java.util.Locale locale)
				{
					// A null locale falls back to the report default locale.
					if (locale == null)
					{
						locale = net.obteren.xmlreport.ObriTro.getDefaultLocale();
					}
					// Without a type the pattern, if any, is only converted and the type stays
					// null.
					if (type == null)
					{
						if (pattern == null)
						{
							return new TypeAndPattern(null, null);
						}
						else
						{
							return new TypeAndPattern(null, convertToNativeOffice(pattern));
						}
					}

					// Types outside the known set, for example "TEXT", come back unchanged with
					// the pattern left unconverted.
					if ((!global::net.obteren.NetCompatibility.StringSupport.Equals(type, "NUMBER")) && (!global::net.obteren.NetCompatibility.StringSupport.Equals(type, "CURRENCY")) && (!global::net.obteren.NetCompatibility.StringSupport.Equals(type, "PERCENT")) && (!global::net.obteren.NetCompatibility.StringSupport.Equals(type, "DATE")) && (!global::net.obteren.NetCompatibility.StringSupport.Equals(type, "TIME")) && (!global::net.obteren.NetCompatibility.StringSupport.Equals(type, "DATETIME")) && (!global::net.obteren.NetCompatibility.StringSupport.Equals(type, "BOTH")))
					{
						return new TypeAndPattern(type, pattern);
					}
					else if ((pattern != null) && (pattern.Length > 0) && (!global::net.obteren.NetCompatibility.StringSupport.Equals(pattern, "SHORT")) && (!global::net.obteren.NetCompatibility.StringSupport.Equals(pattern, "MEDIUM")) && (!global::net.obteren.NetCompatibility.StringSupport.Equals(pattern, "LONG")) && (!global::net.obteren.NetCompatibility.StringSupport.Equals(pattern, "FULL")))
					{
						// An explicit pattern that is not a style name wins over the defaults. For
						// example, ("CURRENCY", "#,##0.00") gives ("NUMBER", "#,##0.00"), while
						// DATE, TIME, DATETIME and BOTH map to "DATE".
						if (global::net.obteren.NetCompatibility.StringSupport.Equals(type, "NUMBER") || global::net.obteren.NetCompatibility.StringSupport.Equals(type, "CURRENCY") || global::net.obteren.NetCompatibility.StringSupport.Equals(type, "PERCENT"))
						{
							return new TypeAndPattern("NUMBER", convertToNativeOffice(pattern));
						}
						else
						{
							return new TypeAndPattern("DATE", convertToNativeOffice(pattern));
						}
					}

					// This point is reached only when the pattern is null, empty or one of SHORT,
					// MEDIUM, LONG or FULL. The locale's pattern is used unless a property
					// override was loaded.
					if (global::net.obteren.NetCompatibility.StringSupport.Equals(type, "NUMBER"))
					{
						global::java.text.DecimalFormat nf = (global::java.text.DecimalFormat)global::java.text.DecimalFormat.getNumberInstance(locale);
						if (patternNumber != null)
						{
							nf.applyPattern(patternNumber);
						}
						return new TypeAndPattern("NUMBER", convertToNativeOffice(nf.toPattern()));
					}
					else if (global::net.obteren.NetCompatibility.StringSupport.Equals(type, "CURRENCY"))
					{
						global::java.text.DecimalFormat nf = (global::java.text.DecimalFormat)global::java.text.DecimalFormat.getCurrencyInstance(locale);
						if (patternCurrency != null)
						{
							nf.applyPattern(patternCurrency);
						}
						return new TypeAndPattern("NUMBER", convertToNativeOffice(nf.toPattern()));
					}
					else if (global::net.obteren.NetCompatibility.StringSupport.Equals(type, "PERCENT"))
					{
						global::java.text.DecimalFormat nf = (global::java.text.DecimalFormat)global::java.text.DecimalFormat.getPercentInstance(locale);
						if (patternPercent != null)
						{
							nf.applyPattern(patternPercent);
						}
						return new TypeAndPattern("NUMBER", convertToNativeOffice(nf.toPattern()));
					}

					// A style of -1 marks that no style name was given; getTypeInstance then uses
					// MEDIUM.
					int style = -1;
					if (pattern != null)
					{
						if (global::net.obteren.NetCompatibility.StringSupport.Equals(pattern, "SHORT"))
						{
							style = global::java.text.DateFormat.SHORT;
						}
						else if (global::net.obteren.NetCompatibility.StringSupport.Equals(pattern, "MEDIUM"))
						{
							style = global::java.text.DateFormat.MEDIUM;
						}
						else if (global::net.obteren.NetCompatibility.StringSupport.Equals(pattern, "LONG"))
						{
							style = global::java.text.DateFormat.LONG;
						}
						else if (global::net.obteren.NetCompatibility.StringSupport.Equals(pattern, "FULL"))
						{
							style = global::java.text.DateFormat.FULL;
						}
					}

					global::java.text.DateFormat df = getTypeInstance(style, type, locale);
					// Every date-like type, including TIME, is reported as "DATE".
					return new TypeAndPattern("DATE", convertToNativeOffice(((global::java.text.SimpleDateFormat)df).toPattern()));
				}

				/// <summary>
				/// "EEEE" is replaced before "EEE"; the reverse order would turn "EEEE" into
				/// "dddE". Runs of 'M' that stand alone are then lowercased.
				/// </summary>
				private static string convertToNativeOffice(string pattern)
				{
					pattern = global::net.obteren.NetCompatibility.StringSupport.Replace(global::net.obteren.NetCompatibility.StringSupport.Replace(pattern, "EEEE", "dddd"), "EEE", "ddd");
					int mCnt = global::net.obteren.NetCompatibility.StringSupport.IndexOf(pattern, 'M');
					if (mCnt == -1)
					{
						return pattern;
					}
					global::java.lang.StringBuffer buf = new global::java.lang.StringBuffer(pattern);
					for (int i = 0; i < buf.length(); i++)
					{
						if (buf.charAt(i) == 'M')
						{
							// A run starts at the string start, after 'm' or after a non-letter.
							// For example, "dd.MM.yyyy" becomes "dd.mm.yyyy", while "dMM" is left
							// as is because 'd' precedes the run.
							bool begin = (i == 0) || (buf.charAt(i - 1) == 'm') || !global::java.lang.Character.isLetter(buf.charAt(i - 1));
							bool end = (i == buf.length() - 1) || (buf.charAt(i + 1) == 'M') || !global::java.lang.Character.isLetter(buf.charAt(i + 1));
							if (begin && end)
							{
								// The whole run of 'M' is lowercased and i is advanced past it.
								for (;i < buf.length() && buf.charAt(i) == 'M'; i++)
								{
									buf.setCharAt(i, 'm');
								}
							}
						}
					}

					return buf.toString();
				}

				/// <summary>
				/// "DATE" gives a date format and "TIME" gives a time format. Any other type, such
				/// as "DATETIME" or "BOTH", gives a date-time format with the same style for both
				/// parts. Style -1 falls back to MEDIUM.
				/// </summary>
				private static global::java.text.DateFormat getTypeInstance(int style, string type, global::java.util.Locale locale)
				{
					global::java.text.DateFormat df = null;
					if (global::net.obteren.NetCompatibility.StringSupport.Equals(type, "DATE"))
					{
						df = style != -1 ? global::java.text.DateFormat.getDateInstance(style, locale) : global::java.text.DateFormat.getDateInstance(global::java.text.DateFormat.MEDIUM, locale);
					}
					else if (global::net.obteren.NetCompatibility.StringSupport.Equals(type, "TIME"))
					{
						df = style != -1 ? global::java.text.DateFormat.getTimeInstance(style, locale) : global::java.text.DateFormat.getTimeInstance(global::java.text.DateFormat.MEDIUM, locale);
					}
					else
					{
						df = style != -1 ? global::java.text.DateFormat.getDateTimeInstance(style, style, locale) : global::java.text.DateFormat.getDateTimeInstance(global::java.text.DateFormat.MEDIUM, global::java.text.DateFormat.MEDIUM, locale);
					}
					return df;
				}

				/// <summary>
				/// Private, so the class is used only through its static members.
				/// </summary>
				private OldDataFormatter()
				{
				}
			}

		}
	}
}
