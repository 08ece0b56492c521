using System;
using net.obteren.format.excel;
using net.obteren.util;
using net.obteren.util.datetime;

namespace net.obteren.format.excel
{
	public partial class ExcelNumberFormatCodeParser
	{
		/// <summary>
		/// A numeric section. The spec is split into digit, decimal and literal parts so that
		/// putSpaces can put literals back among the digits after DecimalFormat has produced the
		/// number.
		/// </summary>
		internal class NumericFormatter : global::net.obteren.format.excel.ExcelNumberFormatCodeParser.Formatter
		{
			private string color;
			
			private global::net.obteren.format.excel.Condition condition;
			
			///
			/// <summary>
			/// optional digit placeholder '?'
			/// </summary>
			private bool isTreatAlignmentAsOptionDigits = false;
			
			///
			/// <summary>
			/// percent scale 1% - 100
			/// </summary>
			private bool isScalePercent = true;
			
			///
			/// <summary>
			/// for getting the format spec rid of $-+/():space
			/// </summary>
			private global::java.util.ArrayList formatSpecParts = new global::java.util.ArrayList();
			
			private string frontStringPart = null;
			
			private string formatSpec = "";
			public virtual void treatAlignmentAsOptionDigits() 
			{
				this.isTreatAlignmentAsOptionDigits = true;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public NumericFormatter(string color, global::net.obteren.format.excel.Condition condition, string formatSpec, bool isScalePercent) :
				base()
			{
				this.color = color;
				this.condition = condition;
				this.formatSpec = formatSpec;
				this.isScalePercent = isScalePercent;
				this.parseFormatSpec();
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private void parseFormatSpec() 
			{
				global::java.lang.StringBuffer spec = new global::java.lang.StringBuffer();
				global::java.lang.StringBuffer literal = new global::java.lang.StringBuffer();
				bool isFirstStringPart = true;
				// Once a literal character has been seen, any later comma is kept as literal text
				// instead of becoming a grouping or scaling comma.
				int isNumericStringPart = 0;
				int skipNextChar = 0;
				for (int n = 0; n < this.formatSpec.Length; n++)
				{
					int ch = this.formatSpec[n];
					// Only a '+' or '-' right after 'E' is dropped, so "0.00E+00" reaches
					// DecimalFormat as "0.00E00".
					if ((ch == 43 || ch == 45) && skipNextChar != 0)
					{
						// Excel puts in an optional '-' or '+' after the 'E' in the spec to
						// indicate that it will always show them
						skipNextChar = 0;
						continue;
					}

					// put the characters to their own list
					if (net.obteren.format.excel.ExcelNumberFormatCodeParser.isStringChar((char)ch))
					{
						isNumericStringPart = 1;
						literal.append((char)ch);
						// A literal at the end of the spec is flushed here because no following
						// placeholder will flush it. If no placeholder came before it, it becomes
						// the front string.
						if (n == this.formatSpec.Length - 1)
						{
							// last char - string type part
							if (isFirstStringPart)
							{
								frontStringPart = literal.toString();
							}
							else 
							{
								this.formatSpecParts.add(new net.obteren.format.excel.ExcelNumberFormatCodeParser.StringPart(literal.toString()));
							}
						}

						continue;
					}

					if (ch == 44)
					{
						// Excel comma, comma at end, or multiple commas were not used as a delimiter, but as a divisor
						if (isNumericStringPart != 0)
						{
							literal.append((char)ch);
						}
						else 
						{
							spec.append((char)44);
						}

						continue;
					}

					// An escape at the very end reads past the string and throws
					// IndexOutOfRangeException.
					if (ch == 92)
					{
						// It's an escape character, so add the next character and continue
						n++;
						ch = this.formatSpec[n];
						literal.append((char)ch);
						if (n == this.formatSpec.Length - 1)
						{
							// last char - string type part
							if (isFirstStringPart)
							{
								frontStringPart = literal.toString();
							}
							else 
							{
								this.formatSpecParts.add(new net.obteren.format.excel.ExcelNumberFormatCodeParser.StringPart(literal.toString()));
							}
						}

						continue;
					}

					// Quoted text is collected whole, without its quotes. An unterminated quote
					// throws IndexOutOfRangeException.
					if (ch == 34)
					{
						// quote marks are used to show an literal string
						n++;
						ch = this.formatSpec[n];
						while (ch != 34)
						{
							literal.append((char)ch);
							n++;
							ch = this.formatSpec[n];
						}

						if (n == this.formatSpec.Length - 1)
						{
							// last char - string type part
							if (isFirstStringPart)
							{
								frontStringPart = literal.toString();
							}
							else 
							{
								this.formatSpecParts.add(new net.obteren.format.excel.ExcelNumberFormatCodeParser.StringPart(literal.toString()));
							}
						}

						continue;
					}

					if (literal.length() > 0)
					{
						// Only literals before the first placeholder become the front string.
						// Later ones become StringParts at their position.
						if (isFirstStringPart)
						{
							frontStringPart = literal.toString();
						}
						else 
						{
							this.formatSpecParts.add(new net.obteren.format.excel.ExcelNumberFormatCodeParser.StringPart(literal.toString()));
						}

						literal = new global::java.lang.StringBuffer();
					}

					isFirstStringPart = false;
					// After the first placeholder, all literals are positional parts.
					if (ch == 46)
					{
						spec.append((char)ch);
						this.formatSpecParts.add(new net.obteren.format.excel.ExcelNumberFormatCodeParser.DecimalPart());
					}
					else 
					{
						skipNextChar = ch == 69 ? 1 : 0;
						// '?' becomes '#' for DecimalFormat, and its part records that alignment
						// padding is wanted.
						if (ch == 63)
						{
							spec.append('#');
							this.formatSpecParts.add(new net.obteren.format.excel.ExcelNumberFormatCodeParser.AlignmentDigitPart());
						}
						else 
						{
							spec.append((char)ch);
							this.formatSpecParts.add(new net.obteren.format.excel.ExcelNumberFormatCodeParser.DigitPart());
						}
					}
				}

				// From here on, formatSpec holds only the DecimalFormat pattern, with literals and
				// '?' removed.
				this.formatSpec = spec.toString();
			}

			///
			/// <summary>
			/// The formatSpec does not support "general". Specifying "-General" or even "General" will format the number as "General".
			/// "-General" doesn't seem to be legal Excel format, but it is "General" with a "-" prefix; ain't flexible grammar cool??
			/// So, this method is specifically for dealing with "General" format
			/// </summary>
			/// <param name="num"></param>
			/// <returns></returns>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private string formatGeneral(double num) 
			{
				if ((double)num == 0.0f)
				{
					return "0";
				}

				string text;
				// At or above 999999999.5, the value is shown in scientific form with an explicit
				// '+', for example 1234567890 gives "1.235E+09".
				if ((double)num >= 9.999999995E8)
				{
					text = net.obteren.util.StringUtils.replace(getDecimalFormatter("#.###E00").format((double)num), "E", "E+");
				}
				else if (((double)1.0f) <= (double)num && (double)num < 9.999999995E8)
				{
					text = this.generalFormatVariablePatternRange((double)num);
				}
				else if (0.0000001 <= (double)num && (double)num < ((double)1.0f))
				{
					text = getDecimalFormatter("0.#######").format((double)num);
				}
				else if (0.0f < (double)num && (double)num < 0.0000001)
				{
					text = getDecimalFormatter("0.###E00").format((double)num);
				}
				else if (-0.000001 < (double)num && (double)num < 0.0d)
				{
					text = getDecimalFormatter("0.##E00").format((double)num);
				}
				else if (((double)-1.0d) < (double)num && (double)num <= -0.000001)
				{
					text = getDecimalFormatter("0.######").format((double)num);
				}
				else if (-99999999.5d < (double)num && (double)num <= ((double)-1.0d))
				{
					text = this.generalFormatVariablePatternRange((double)num);
				}
				else if ((double)num <= -99999999.5d)
				{
					text = net.obteren.util.StringUtils.replace(getDecimalFormatter("#.##E00").format((double)num), "E", "E+");
				}
				else
				{
					text = getDecimalFormatter("########.########").format((double)num);
				}

				return text;
			}

			///
			/// <summary>
			/// For number 123,045.456 Excel will scale down the number and wraps the number in ',' for every 3 digits place from right to left.
			/// For instance, number "0.00,," will show 123.05
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private string formatScaleDown(double num) 
			{
				// to strip out the right mostly ","
				string spec = formatSpec;
				string rest = "";
				// Trailing spaces after the scaling commas are set aside and added back after the
				// number.
				if (formatSpec[formatSpec.Length - 1] == ' ')
				{
					// e.g, 0,," "
					int index = formatSpec.Length - 1;
					while (index > 0 && formatSpec[index] == ' ')
					{
						index--;
					}

					spec = formatSpec.Substring(0 , index + 1);
					rest = formatSpec.Substring(index + 1);
				}

				global::java.lang.StringBuffer pattern = new global::java.lang.StringBuffer();
				pattern.append(spec);
				int n = spec.Length - 1;
				double scaled = num;
				// Each trailing comma divides by 1000 and is removed from the pattern. For
				// example, 123045456 with "0.00,," gives 123.045456 and "0.00", shown as "123.05".
				while (n > 0 && spec[n] == ',')
				{
					// number exceeds 3 digits places, start scale down the number.
					scaled = (double)scaled / 1000.0d;
					pattern.deleteCharAt(n--);
				}

				string result;
				// A result below 1 is rounded by the pattern, so 500 with "0," shows "1".
				// Negative values always land here too; their sign comes from the section.
				if ((double)scaled < ((double)1.0f))
				{
					net.obteren.format.excel.ExcelNumberFormatCodeParser.RoundUpDecimalFormat small = getDecimalFormatter(pattern.toString());
					small.setNegativePrefix("");
					result = small.format((double)scaled);
				}
				else 
				{
					result = getDecimalFormatter(pattern.toString()).format((double)scaled);
				}

				result = "" + result + rest;
				return result;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private static net.obteren.format.excel.ExcelNumberFormatCodeParser.RoundUpDecimalFormat getDecimalFormatter(string pattern, bool scalePercent) 
			{
				return new net.obteren.format.excel.ExcelNumberFormatCodeParser.RoundUpDecimalFormat(pattern , scalePercent);
			}

			///
			/// <summary>
			/// Put spaces For '?' indicates that spaces should be used to line up columns
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private string putSpaces(string text) 
			{
				int decimalIndex = -1;

				// first find position of first DecimalPart
				for (int k = 0; k < this.formatSpecParts.size(); k++)
				{
					if (this.formatSpecParts.get(k) is net.obteren.format.excel.ExcelNumberFormatCodeParser.DecimalPart)
					{
						decimalIndex = k;
						break;
					}
				}

				global::java.lang.StringBuffer buffer = new global::java.lang.StringBuffer(text);
				int partIndex;
				int pos;

				// Fraction pass: working left to right after the '.', each output digit uses up
				// one DigitPart, and the literals in between are inserted before the next digit.
				if (decimalIndex != -1 && this.formatSpecParts.size() > decimalIndex + 1)
				{
					partIndex = decimalIndex + 1;
					pos = net.obteren.util.StringUtils.indexOf(buffer, '.') + 1;
					while (pos < buffer.length() && partIndex < this.formatSpecParts.size())
					{
						if (global::java.lang.Character.isDigit(buffer.charAt(pos)))
						{
							global::java.lang.StringBuffer literals = new global::java.lang.StringBuffer();
							if (!(this.formatSpecParts.get(partIndex) is net.obteren.format.excel.ExcelNumberFormatCodeParser.DigitPart))
							{
								while (partIndex < this.formatSpecParts.size() && !(this.formatSpecParts.get(partIndex) is net.obteren.format.excel.ExcelNumberFormatCodeParser.DigitPart))
								{
									object part = this.formatSpecParts.get(partIndex);
									if (part is net.obteren.format.excel.ExcelNumberFormatCodeParser.StringPart)
									{
										literals.append(((net.obteren.format.excel.ExcelNumberFormatCodeParser.StringPart)part).val);
									}

									partIndex++;
								}

								buffer.insert(pos , literals.toString());
								// The position is moved so that the pos++ below lands on the digit
								// that has just shifted right.
								pos += literals.length() - 1;
							}
							else 
							{
								partIndex++;
							}
						}

						pos++;
					}

					// Parts left over after the last fraction digit are appended, and each unused
					// '?' adds a space.
					while (partIndex < this.formatSpecParts.size())
					{
						if (this.formatSpecParts.get(partIndex) is net.obteren.format.excel.ExcelNumberFormatCodeParser.StringPart)
						{
							buffer.append(((net.obteren.format.excel.ExcelNumberFormatCodeParser.StringPart)this.formatSpecParts.get(partIndex)).val);
						}
						else if (!this.isTreatAlignmentAsOptionDigits && this.formatSpecParts.get(partIndex) is net.obteren.format.excel.ExcelNumberFormatCodeParser.AlignmentDigitPart)
						{
							buffer.append(' ');
						}

						partIndex++;
					}
				}

				// Integer pass: walking right to left from the last integer digit, literals go
				// back in after each matching digit. With no decimal part, every part counts as an
				// integer part.
				partIndex = decimalIndex != -1 ? decimalIndex - 1 : this.formatSpecParts.size() - 1;
				pos = net.obteren.util.StringUtils.indexOf(buffer, '.');
				int start = pos != -1 ? pos - 1 : buffer.length() - 1;
				for (int k = start; k >= 0 && partIndex >= 0; k--)
				{
					if (global::java.lang.Character.isDigit(buffer.charAt(k)))
					{
						global::java.lang.StringBuffer literals = new global::java.lang.StringBuffer();
						if (!(this.formatSpecParts.get(partIndex) is net.obteren.format.excel.ExcelNumberFormatCodeParser.DigitPart))
						{
							while (partIndex >= 0 && !(this.formatSpecParts.get(partIndex) is net.obteren.format.excel.ExcelNumberFormatCodeParser.DigitPart))
							{
								object part = this.formatSpecParts.get(partIndex);
								if (part is net.obteren.format.excel.ExcelNumberFormatCodeParser.StringPart)
								{
									literals.append(((net.obteren.format.excel.ExcelNumberFormatCodeParser.StringPart)part).val);
								}

								partIndex--;
							}

							buffer.insert(k + 1 , literals.toString());
							partIndex--;
						}
						else 
						{
							partIndex--;
						}
					}
				}

				// Integer parts not matched, because the number had fewer digits than the spec,
				// are prepended. An unused '?' pads on the left.
				while (partIndex >= 0)
				{
					if (this.formatSpecParts.get(partIndex) is net.obteren.format.excel.ExcelNumberFormatCodeParser.StringPart)
					{
						buffer.insert(0 , ((net.obteren.format.excel.ExcelNumberFormatCodeParser.StringPart)this.formatSpecParts.get(partIndex)).val);
					}
					else if (!this.isTreatAlignmentAsOptionDigits && this.formatSpecParts.get(partIndex) is net.obteren.format.excel.ExcelNumberFormatCodeParser.AlignmentDigitPart)
					{
						buffer.insert(0 , ' ');
					}

					partIndex--;
				}

				if (this.frontStringPart != null)
				{
					buffer.insert(0 , this.frontStringPart);
				}

				text = buffer.toString();
				return text;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private static net.obteren.format.excel.ExcelNumberFormatCodeParser.RoundUpDecimalFormat getDecimalFormatter(string pattern) 
			{
				return new net.obteren.format.excel.ExcelNumberFormatCodeParser.RoundUpDecimalFormat(pattern);
			}

			///
			/// <summary>
			/// deal with Excel's 8 digit general format facility that adjusts digit positions to
			/// format "1.123456789E7" to "11234567.9", "1.1234567891E7" to "12345678.9",
			/// "1.12345E-7" to "0.000000112345", "1.123456789E-7" to "0.000000112345679" etc.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private string generalFormatVariablePatternRange(double num) 
			{
				// The overall length but the "minus" sign.
				int totalLength = ((double)num) > 0.0f ? 8 : 7;

				// The count needed to reach to decimal point.
				double remaining = (double)num;
				int intDigits = 0;
				if (((double)num) > 0.0f)
				{
					// Positive numbers
					while (remaining > ((double)1.0f))
					{
						// increment if there is one or more digits above decimal point
						intDigits++;
						remaining = (double)((double)remaining / 10.0d);
					}
				}
				else 
				{
					// Negative numbers
					while (remaining < ((double)-1.0d))
					{
						// decrement if there is one or more digits above decimal point
						intDigits++;
						remaining = (double)((double)remaining / 10.0d);
					}
				}

				// The count needed to pad right decimal point
				int fracDigits = 0;
				int lengthPadding = totalLength - intDigits;
				// Fraction digits are counted until the remainder is whole or the budget is spent.
				// For 12345.6, the budget is 3 and 1 digit is used, giving the pattern "#####.#".
				remaining = (double)((double)num - (int)num);
				for (int g = 0; g < lengthPadding && remaining != (int)remaining; g++)
				{
					fracDigits++;
					remaining = (double)((double)remaining * 10.0d);
				}

				global::java.lang.StringBuffer formatSpecPattern = new global::java.lang.StringBuffer();
				for (int g = 0; g < intDigits; g++)
				{
					// Append formatSpec pattern for above point
					formatSpecPattern.append('#');
				}

				if (fracDigits > 0)
				{
					formatSpecPattern.append('.');
					for (int g = 0; g < fracDigits; g++)
					{
						// Append formatSpec pattern for below point
						formatSpecPattern.append('#');
					}
				}

				string result = getDecimalFormatter(formatSpecPattern.toString()).format((double)num);
				return result;
			}

			public override bool hasCondition() 
			{
				return this.condition != null;
			}

			public override global::net.obteren.format.excel.Condition getCondition() 
			{
				return this.condition;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override net.obteren.format.excel.CellFormatResult format(object value) 
			{
				// Text that parses as a date is turned into its Excel serial number before
				// formatting. Other values must already be a java.lang.Double or the cast throws.
				value = net.obteren.util.datetime.IxriZa.tryParse(value);
				if (value is net.obteren.util.datetime.IxriZa)
				{
					value = global::java.lang.Double.valueOf(((net.obteren.util.datetime.IxriZa)value).getExcelDatetime(true));
				}

				double v = ((global::java.lang.Double)value).doubleValue();
				string text;
				// The comparison is exact and case-sensitive, so "general" goes through
				// DecimalFormat.
				if (formatSpec.Equals("General"))
				{
					text = this.formatGeneral(v );
				}
				else 
				{
					// A trailing comma, ignoring spaces, means thousands scaling instead of
					// grouping.
					bool scaleDown = this.formatSpec.Trim().EndsWith(",", StringComparison.Ordinal);
					if (scaleDown)
					{
						text = this.formatScaleDown(v );
					}
					else 
					{
						int decimalPos = this.formatSpec.IndexOf('.');
						bool isThereDecimalPointSpec = !(decimalPos == -1);
						bool isDecimalPointFirst = decimalPos == 0;
						int zeroBeforeDecimalPointPos = -1;
						if (isThereDecimalPointSpec)
						{
							string fs = this.formatSpec.Substring(0, decimalPos);
							zeroBeforeDecimalPointPos = fs.IndexOf('0');
						}

						bool isThereZeroBeforeDecimalPointSpec = !(zeroBeforeDecimalPointPos == -1);
						int zeroAfterDecimalPointPos = isThereDecimalPointSpec ? this.formatSpec.IndexOf('0' , decimalPos) : -1;
						bool isThereZeroAfterDecimalPointSpec = !(zeroAfterDecimalPointPos == -1);
						global::net.obteren.format.excel.ExcelNumberFormatCodeParser.RoundUpDecimalFormat formatter = net.obteren.format.excel.ExcelNumberFormatCodeParser.NumericFormatter.getDecimalFormatter(this.formatSpec , this.isScalePercent);
						// The sign is removed because the section choice in the parser already
						// stands for negatives. A single section gets the absolute value, and the
						// parser puts the minus in front.
						formatter.setNegativePrefix("");
						// Without a '0' before the point, values below 1 lose the leading zero, so
						// ".5" is shown instead of "0.5".
						if (!isThereZeroBeforeDecimalPointSpec && global::java.lang.Math.abs((double)v) < ((double)1.0f))
						{
							formatter.setMinimumIntegerDigits(0);
						}

						if (isDecimalPointFirst && !isThereZeroAfterDecimalPointSpec)
						{
							formatter.setMinimumFractionDigits(0);
						}

						text = formatter.format((double)v);
						// The computed index is the end of the text, so the '.' is appended after
						// the number. For example, 3 with "#." gives "3.".
						if (isThereDecimalPointSpec && !isThereZeroAfterDecimalPointSpec && v == (int)v && (!isDecimalPointFirst))
						{
							// whole numbers keep the decimal point of the spec at the end
							int h = text.Length;
							string first = text.Substring(0, h);
							string second = text.Substring(h);
							text = first + "." + second;
						}
					}
				}

				// Literals are always restored after the number is formatted, including for
				// General and scaled output.
				text = this.putSpaces(text );
				net.obteren.format.excel.CellFormatResult result = new net.obteren.format.excel.CellFormatResult();
				result.setText(text );
				if (this.color != null)
				{
					result.setColor(this.color );
				}

				if (this.condition != null)
				{
					// This is set only when the section has a condition. Otherwise the result
					// keeps its default.
					result.setSatisfiesCondition(this.condition.isSatisfied((double)v ));
				}

				return result;
			}
		}
	}
}
