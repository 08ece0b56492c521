/*
 * Formats a value with an Excel number format code that may hold up to three sections separated by
 * ';'. The constructor splits the code with splitParts, which ignores any ';' inside quotes or
 * after a backslash. Each section becomes a Formatter, kept in parts in code order, so
 * isScalePercent must be set before parse runs, as the two-argument constructor does.
 * format(object) picks a section from how many sections there are, their conditions and the sign
 * of the value, and delegates to it. The static colors and strChars lists are shared with the
 * nested classes: colors decides which bracket holds a color, and strChars decides which
 * characters a numeric section keeps as literal text.
 */
using System;
using net.obteren.env;
using net.obteren.format.excel;
using net.obteren.util;
using net.obteren.util.datetime;

namespace net.obteren.format.excel
{
	public partial class ExcelNumberFormatCodeParser : global::java.lang.Object
	{ 
		/// <summary>
		/// Shared logger; nested formatters use it to warn about conditions they cannot parse.
		/// </summary>
		public static Logger log;
		
		/// <summary>
		/// Color names, matched whole and case-sensitively against the first bracket of a section.
		/// </summary>
		private static global::java.util.ArrayList colors;
		
		/// <summary>
		/// One-character strings that a numeric section copies as literal text rather than reading
		/// as digits, e.g. "$" in "$0.00".
		/// </summary>
		private static global::java.util.ArrayList strChars;
		
		/// <summary>
		/// Results of getType. getInstance maps 0 to a numeric formatter and 1 to a date formatter,
		/// and any other value to a numeric formatter with no color or condition.
		/// </summary>
		private const int TYPE_NUM = 0;

		private const int TYPE_DATE = 1;

		private const int TYPE_TEXT = 2;

		static ExcelNumberFormatCodeParser()
		{
			log = Logger.getLogger(global::ikvm.runtime.Util.getClassFromTypeHandle(typeof(ExcelNumberFormatCodeParser).TypeHandle));
			colors = new global::java.util.ArrayList();
			strChars = new global::java.util.ArrayList();
			colors.add("Black");
			colors.add("Green");
			colors.add("White");
			colors.add("Blue");
			colors.add("Magenta");
			colors.add("Yellow");
			colors.add("Cyan");
			colors.add("Red");
			strChars.add("$");
			strChars.add("+");
			strChars.add("(");
			strChars.add(":");
			strChars.add("^");
			strChars.add("'");
			strChars.add("{");
			strChars.add("<");
			strChars.add("=");
			strChars.add("-");
			strChars.add("/");
			strChars.add(")");
			strChars.add("!");
			strChars.add("&");
			strChars.add("~");
			strChars.add("}");
			strChars.add(">");
			strChars.add(" ");
		}

		/// <summary>
		/// Read on every format call, and passed to the first section only when it is the single
		/// section.
		/// </summary>
		private bool isTreatAlignmentAsOptionDigits = false;

		private bool isScalePercent = true;

		/// <summary>
		/// One Formatter per section in code order; format uses at most the first three.
		/// </summary>
		private readonly global::java.util.ArrayList parts = new global::java.util.ArrayList();

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ExcelNumberFormatCodeParser(string formatCode) 
		{
			this.parse(formatCode);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual net.obteren.format.excel.CellFormatResult format(object v) 
		{
			if (this.parts.size() == 0)
			{
				throw new global::java.lang.RuntimeException("Error applying number format.");
			}

			net.obteren.format.excel.ExcelNumberFormatCodeParser.Formatter f1 = (net.obteren.format.excel.ExcelNumberFormatCodeParser.Formatter)this.parts.get(0);
			// f2 and f3 are null when the code has fewer sections, and the branches below depend
			// on that.
			net.obteren.format.excel.ExcelNumberFormatCodeParser.Formatter f2 = this.parts.size() <= 1 ? null : (net.obteren.format.excel.ExcelNumberFormatCodeParser.Formatter)this.parts.get(1);
			net.obteren.format.excel.ExcelNumberFormatCodeParser.Formatter f3 = this.parts.size() <= 2 ? null : (net.obteren.format.excel.ExcelNumberFormatCodeParser.Formatter)this.parts.get(2);
			if (f2 == null && f3 == null)
			{
				// The flag is pushed into the formatter here rather than at parse time, and it
				// stays set on that formatter afterwards.
				if (this.isTreatAlignmentAsOptionDigits && f1 is net.obteren.format.excel.ExcelNumberFormatCodeParser.NumericFormatter)
				{
					((net.obteren.format.excel.ExcelNumberFormatCodeParser.NumericFormatter)f1).treatAlignmentAsOptionDigits();
				}

				// A negative value is shown as a minus before the section's form of its absolute
				// value, so -5 with "$0" gives "-$5".
				if (f1 is net.obteren.format.excel.ExcelNumberFormatCodeParser.NumericFormatter && v is global::java.lang.Double && ((global::java.lang.Double)v).doubleValue() < 0.0d)
				{
					// The section formats the positive value, so any condition is checked again
					// below against the original negative value.
					net.obteren.format.excel.CellFormatResult negative = f1.format(global::java.lang.Double.valueOf(-((global::java.lang.Double)v).doubleValue()));
					negative.setText("-" + negative.getText());
					if (f1.hasCondition())
					{
						negative.setSatisfiesCondition(f1.getCondition().isSatisfied(((global::java.lang.Double)v).doubleValue()));
					}

					return negative;
				}

				return f1.format(v);
			}
			else if (f3 == null)
			{
				// With two sections and a condition on the first, the second catches every value
				// the condition rejects. The condition reads v as a java.lang.Double.
				if (f1.hasCondition())
				{
					// we only handles two sets and the first has a condition
					if (f1.getCondition().isSatisfied(((global::java.lang.Double)v).doubleValue()))
					{
						return f1.format(v);
					}
					else
					{
						return f2.format(v);
					}
				}
				else 
				{
					// we only handles two sets but neither has a condition
					// for two sections, the first is for positive and zero values, the second section is for negative values
					if (v is global::java.util.Date || ((v is global::java.lang.Double && ((double)((global::java.lang.Double)v).doubleValue()) >= 0.0f)))
					{
						// Without conditions, a Date or a value of 0 or more takes the first
						// section; a negative value or any other type takes the second.
						return f1.format(v);
					}
					else
					{
						return f2.format(v);
					}
				}
			}
			else
			{
				// we have three formatters.
				if (f1.hasCondition())
				{
					// With three sections, a condition on the first is tried first. On failure,
					// the second section is used when its own condition holds or, when it has
					// none, when the value is negative; otherwise the third is used.
					if (f1.getCondition().isSatisfied(((global::java.lang.Double)v).doubleValue()))
					{
						return f1.format(v);
					}
					else 
					{
						if (f2.hasCondition())
						{
							if (f2.getCondition().isSatisfied(((global::java.lang.Double)v).doubleValue()))
							{
								return f2.format(v);
							}
							else
							{
								return f3.format(v);
							}
						}
						else if (v is global::java.util.Date || ((v is global::java.lang.Double && ((double)((global::java.lang.Double)v).doubleValue()) < 0.0f)))
						{
							return f2.format(v);
						}
						else
						{
							return f3.format(v);
						}
					}
				}
				else
				{
					// Without a condition on the first section, the sections mean positive,
					// negative and zero: with "0;(0);-", 5 uses the first, -5 the second and 0 the
					// third.
					if (v is global::java.util.Date || ((v is global::java.lang.Double && ((double)((global::java.lang.Double)v).doubleValue()) > 0.0f)))
					{
						return f1.format(v);
					}
					else 
					{
						// A condition on the second section replaces the sign test for the values
						// that remain.
						if (f2.hasCondition())
						{
							if (f2.getCondition().isSatisfied(((global::java.lang.Double)v).doubleValue()))
							{
								return f2.format(v);
							}
							else
							{
								return f3.format(v);
							}
						}
						else if (v is global::java.util.Date || ((v is global::java.lang.Double && ((double)((global::java.lang.Double)v).doubleValue()) < 0.0f)))
						{
							return f2.format(v);
						}
						else
						{
							return f3.format(v);
						}
					}
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ExcelNumberFormatCodeParser(string formatCode, bool scalePercent) 
		{
			this.isScalePercent = scalePercent;
			this.parse(formatCode);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual net.obteren.format.excel.CellFormatResult format(double v) 
		{
			// Boxed so the type checks in format(object) see a java.lang.Double.
			return this.format(new global::java.lang.Double(v));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool isStringChar(char ch) 
		{
			int c = ch;
			// strChars holds strings, so the character is turned into a one-character string for
			// the lookup.
			return strChars.contains("" + (char)c);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int getType(string code) 
		{
			// Scans left to right for the first telling character, skipping escaped and quoted
			// characters. G, 0, # or ? mean a number, and d, y, h, m or s in either case mean a
			// date. "General" is numeric from its G, "yyyy-mm-dd" is a date, and a code with
			// neither, such as "@", is text.
			int n = 0;
			while (n < code.Length)
			{
				int c = code[n];
				if (c == 92)
				{
					// Together with the increment at the end of the loop, this skips both the
					// backslash and the escaped character.
					n++;
				}
				else if (c == 34)
				{
					// Everything up to the closing quote is skipped, so quoted words such as
					// "days" never decide the type.
					n++;
					c = code[n];
					while (c != 34)
					{
						n++;
						c = code[n];
					}
				}
				else if (c == 71 || c == 48 || c == 35 || c == 63)
				{
					return net.obteren.format.excel.ExcelNumberFormatCodeParser.TYPE_NUM;
				}
				else if (c == 100 || c == 68 || c == 121 || c == 89 || c == 104 || c == 72 || c == 109 || c == 77 || c == 115 || c == 83)
				{
					return net.obteren.format.excel.ExcelNumberFormatCodeParser.TYPE_DATE;
				}

				n++;
			}

			return net.obteren.format.excel.ExcelNumberFormatCodeParser.TYPE_TEXT;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void parse(string formatCode) 
		{
			global::java.util.ArrayList sections = net.obteren.format.excel.ExcelNumberFormatCodeParser.splitParts(formatCode);
			global::java.util.Iterator it = sections.iterator();
			while (it.hasNext())
			{
				string section = (string)it.next();

				// Each section gets the parser's isScalePercent value as it stands at this point.
				this.parts.add(net.obteren.format.excel.ExcelNumberFormatCodeParser.Formatter.getInstance(section , this.isScalePercent));
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::java.util.ArrayList splitParts(string code) 
		{
			// Cuts at each ';' that is neither escaped nor quoted, and always returns at least one
			// section. "0;-0;;@" gives "0", "-0", "" and "@", and an empty code gives one empty
			// section.
			global::java.util.ArrayList result = new global::java.util.ArrayList();
			int start = 0;
			for (int n = 0; n < code.Length; n++)
			{
				int c = code[n];
				if (c == 92)
				{
					n++;
				}
				else if (c == 34)
				{
					n++;
					c = code[n];
					while (c != 34)
					{
						n++;
						c = code[n];
					}
				}
				else if (c == 59)
				{
					result.add(code.Substring(start , n - start));
					// start skips the ';' itself.
					start = n + 1;
				}
			}

			// The text after the last ';' is always added, even when it is empty.
			result.add(code.Substring(start));
			return result;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void treatAlignmentAsOptionalDigits() 
		{
			// Takes effect on the next format call, since the flag is read there.
			this.isTreatAlignmentAsOptionDigits = true;
		}
	}
}
