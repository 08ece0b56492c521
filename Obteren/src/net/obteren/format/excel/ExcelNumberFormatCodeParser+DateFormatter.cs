/*
 * Translates an Excel date or time section into a Java date pattern once, at construction, and
 * formats dates with that pattern. parseFormatSpec rewrites the stored spec in place: day names
 * become E letters, AM/PM becomes 'a', double quotes and backslash escapes become single-quoted
 * literals, and month m becomes M. Without AM/PM, every recorded h becomes H. format(object) then
 * routes by runtime type: a java.util.Date goes through SimpleDateFormat, an IxriZa through
 * java.time, and a Double is first read as an Excel serial date. The optional color is copied onto
 * each result.
 */
using System;
using net.obteren.format.excel;
using net.obteren.util.datetime;

namespace net.obteren.format.excel
{
	public partial class ExcelNumberFormatCodeParser
	{
		internal class DateFormatter : global::net.obteren.format.excel.ExcelNumberFormatCodeParser.Formatter
		{
			/// <summary>
			/// Color name from the section's bracket prefix, or null when none was given; here it
			/// is only copied onto results.
			/// </summary>
			private string color;
			
			/// <summary>
			/// Holds the raw Excel section until parseFormatSpec replaces it with the translated
			/// Java pattern, which is the form the format methods rely on.
			/// </summary>
			private string formatSpec;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public DateFormatter(string color, string formatSpec) :
				base()
			{
				this.color = color;
				this.formatSpec = formatSpec;
				this.parseFormatSpec();
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private void parseFormatSpec() 
			{
				// Output pattern. Characters are only ever appended to it, so an index recorded in
				// it earlier still points at the same character later.
				global::java.lang.StringBuffer result = new global::java.lang.StringBuffer();
				int hourSeen = 0;
				// Indices in result where an unquoted h was written, kept so they can be switched
				// to H once the whole spec has been seen.
				global::java.util.ArrayList hourPositions = new global::java.util.ArrayList();
				int hasAmPm = 0;
				// Nonzero between a pair of double quotes; inside, no letter is translated and no
				// h is recorded.
				int inQuote = 0;
				for (int n = 0; n < this.formatSpec.Length; n++)
				{
					int ch = this.formatSpec[n];
					if (inQuote == 0)
					{
						if (ch == 100)
						{
							// Four d's mean the full weekday name and three the short one. A
							// single d or dd falls through and is copied unchanged as the day of
							// month.
							if (this.formatSpec.Length - n >= 4 && this.formatSpec[n + 3] == 'd' && this.formatSpec.Substring(n , 4).Equals("dddd"))
							{
								result.append("EEEE");
								n += 3;
								continue;
							}
							else if (this.formatSpec.Length - n >= 3 && this.formatSpec[n + 2] == 'd' && this.formatSpec.Substring(n , 3).Equals("ddd"))
							{
								result.append("EEE");
								n += 2;
								continue;
							}
						}
						else if (ch == 65 && this.formatSpec.Length - n >= 5 && this.formatSpec.Substring(n , 5).Equals("AM/PM"))
						{
							// Setting hasAmPm keeps every h as the lowercase 12-hour letter when
							// the loop ends.
							hasAmPm = 1;
							result.append('a');
							n += 4;
							continue;
						}
						else if (ch == 92)
						{
							// The escaped character is wrapped in single quotes so the Java
							// pattern prints it literally, e.g. \h becomes 'h'.
							n++;
							ch = this.formatSpec[n];
							if (ch == 39)
							{
								// A single quote cannot be wrapped that way, so it is written as
								// two single quotes, the pattern form of one literal apostrophe.
								result.append("'" + (char)ch);
							}
							else
							{
								result.append("'" + (char)ch + "'");
							}

							continue;
						}
						else if (ch == 109 && (hourSeen == 0 || !global::System.Text.RegularExpressions.Regex.IsMatch(this.formatSpec.Substring(0, n), "h[^a-z]*m*$")) && !global::System.Text.RegularExpressions.Regex.IsMatch(this.formatSpec.Substring(n), "^m+[^a-z]*s"))
						{
							// Excel reads m as minute right after an h or before an s, and as month otherwise.
							// Only translate when m does not follow an h and is not followed by an s
							result.append('M');
							continue;
						}
					}

					// A double quote opens or closes a literal and is written as a single quote,
					// so "at" becomes 'at'.
					if (ch == 34)
					{
						result.append('\'');
						inQuote = inQuote != 0 ? 0 : 1;
					}
					else 
					{
						// The index is taken before the h is appended, so it points at that h.
						if (ch == 104 && inQuote == 0)
						{
							// if it is an hour flag, figure if we are using am/ppm
							hourPositions.add(global::java.lang.Integer.valueOf(result.length()));
							hourSeen = 1;
						}

						result.append((char)ch);
					}
				}

				// Example: "h:mm" keeps mm as minutes because it follows h, and index 0 becomes H,
				// giving "H:mm". "h:mm AM/PM" becomes "h:mm a" and keeps the h.
				if (hasAmPm == 0)
				{
					// we didn't encounter an am/pm - so use H so we get 0-23 instead of 1-12
					global::java.util.Iterator it = hourPositions.iterator();
					while (it.hasNext())
					{
						int pos = ((global::java.lang.Integer)it.next()).intValue();
						result.setCharAt(pos , 'H');
					}
				}

				// From here on formatSpec is the Java pattern; the format methods build their
				// formatters from it on every call.
				this.formatSpec = result.toString();
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override net.obteren.format.excel.CellFormatResult format(object value) 
			{
				// Any other type, null included, fails every test and ends in the exception below.
				if (value is global::java.util.Date)
				{
					return this.formatDate((global::java.util.Date)value);
				}
				else if (value is global::net.obteren.util.datetime.IxriZa)
				{
					return this.formatDateTime((global::net.obteren.util.datetime.IxriZa)value);
				}
				else if (value is global::java.lang.Double)
				{
					// Goes to the double overload, which reads the number as an Excel serial date.
					return this.format(((global::java.lang.Double)value).doubleValue());
				}
				else
				{
					throw new global::java.lang.IllegalArgumentException("Argument not recongnized as date. Unable to format");
				}
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual net.obteren.format.excel.CellFormatResult formatDate(global::java.util.Date date) 
			{
				global::java.text.SimpleDateFormat dateFormat = new global::java.text.SimpleDateFormat(this.formatSpec);
				string s = dateFormat.format(date);
				global::net.obteren.format.excel.CellFormatResult r = new global::net.obteren.format.excel.CellFormatResult();
				if (this.color != null)
				{
					r.setColor(this.color );
				}

				r.setText(s );
				return r;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual net.obteren.format.excel.CellFormatResult formatDateTime(global::net.obteren.util.datetime.IxriZa dateTime) 
			{
				// The same translated pattern serves both SimpleDateFormat and java.time, so a
				// change to the translation affects both paths.
				global::java.time.format.DateTimeFormatter formatter = global::java.time.format.DateTimeFormatter.ofPattern(this.formatSpec);
				string s = formatter.format(dateTime.getLocalDateTime());
				global::net.obteren.format.excel.CellFormatResult r = new global::net.obteren.format.excel.CellFormatResult();
				if (this.color != null)
				{
					r.setColor(this.color );
				}

				r.setText(s );
				return r;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual net.obteren.format.excel.CellFormatResult format(double value) 
			{
				// The double is taken as an Excel serial date and turned into a IxriZa,
				// which is then formatted through the java.time path.
				global::net.obteren.util.datetime.IxriZa dateTime = global::net.obteren.util.datetime.IxriZa.fromExcelDatetime(global::java.lang.Double.valueOf(value).doubleValue(), true);
				return this.format(dateTime);
			}

			/// <summary>
			/// getInstance gives date sections no condition, so the parser's section chooser always
			/// treats this section as unconditional.
			/// </summary>
			public override bool hasCondition() 
			{
				return false;
			}

			public override global::net.obteren.format.excel.Condition getCondition() 
			{
				return null;
			}
		}
	}
}
