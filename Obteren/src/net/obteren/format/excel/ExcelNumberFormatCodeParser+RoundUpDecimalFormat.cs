/*
 * Wraps java.text.DecimalFormat so that a number is first rounded half away from zero to the
 * pattern's decimal places and only then formatted. The constructor counts those places, notes
 * whether the pattern has '%' or 'E', and for a scientific pattern splits the exponent part off
 * into its own pattern. format then takes one of two paths. Plain patterns go through round and
 * the wrapped DecimalFormat, with percent values scaled around the rounding. Scientific patterns
 * go through toScientific, which works out the base and the exponent itself. The setters pass
 * straight through to the wrapped DecimalFormat and affect only later format calls.
 */
using System;
using net.obteren.env;
using net.obteren.format.excel;
using net.obteren.util;

namespace net.obteren.format.excel
{
	public partial class ExcelNumberFormatCodeParser
	{
		internal class RoundUpDecimalFormat : global::java.lang.Object
		{
			/// <summary>
			/// When the pattern is scientific, this formats only the base, because the E and the
			/// exponent are removed before it is built.
			/// </summary>
			private global::java.text.DecimalFormat decimalFormat;
			
			/// <summary>
			/// Count of # or 0 placeholders right after the first '.', used as the rounding
			/// precision; it stays 0 when there is no '.'.
			/// </summary>
			private int decimalPlace = 0;
			
			private bool isPercent;
			
			/// <summary>
			/// When false, the percent sign is printed without multiplying by 100, so 12 with "0%"
			/// gives "12%".
			/// </summary>
			private bool isScalePercent;
			
			private bool isScientific;
			
			/// <summary>
			/// Pattern text after the E, e.g. "00" for "0.00E00"; null unless isScientific.
			/// </summary>
			private string exponentFormatPattern = null;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public RoundUpDecimalFormat(string pattern) :
				base()
			{
				// The one-argument form always scales percents.
				this.ctor(pattern , true);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public RoundUpDecimalFormat(string pattern, bool scalePercent) :
				base()
			{
				this.ctor(pattern , scalePercent);
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual void setNegativePrefix(string prefix) 
			{
				this.decimalFormat.setNegativePrefix(prefix );
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual void setMinimumIntegerDigits(int digits) 
			{
				this.decimalFormat.setMinimumIntegerDigits(digits );
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual void setMinimumFractionDigits(int digits) 
			{
				this.decimalFormat.setMinimumFractionDigits(digits );
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public virtual string format(double value) 
			{
				// safety check
				if (!this.isScientific)
				{
					bool nonStandard = net.obteren.env.SystemWrapper.isJSharp() && ((double)value) == 0.0f;
					if (nonStandard)
					{
						if (this.isPercent)
						{
							// for percent div by 100 (scaleDown) or mult by 100 (notScaleDown)
							if (this.isScalePercent)
							{
								value = (double)0.01d;
							}
							else
							{
								value = (double)1.0f;
							}
						}
						else
						{
							// for number, mult and div by 1
							value = (double)1.0f;
						}
					}

					// Scaling to the shown percentage first makes decimalPlace apply to it. For
					// 0.12345 with "0.0%": 12.345 rounds to 12.3 and is divided back to 0.123, and
					// DecimalFormat's own times-100 prints "12.3%".
					if (this.isPercent && this.isScalePercent)
					{
						value = (double)((double)value * 100.0d);
					}

					// Rounding here, before DecimalFormat's default half-even rounding can act,
					// makes 2.5 with "0" show "3" rather than "2".
					value = (double)net.obteren.format.excel.ExcelNumberFormatCodeParser.RoundUpDecimalFormat.round((double)value , this.decimalPlace);
					if (this.isPercent && this.isScalePercent)
					{
						value = (double)((double)value / 100.0d);
					}

					string text = this.decimalFormat.format((double)value);
					if (nonStandard)
					{
						// .NET does things differently - replaces 0 with 1!!
						text = net.obteren.util.StringUtils.replace(text , "1" , "0");
					}

					return text;
				}
				else 
				{
					// The exponent formatter is rebuilt from exponentFormatPattern on each call.
					return net.obteren.format.excel.ExcelNumberFormatCodeParser.RoundUpDecimalFormat.toScientific(value , this.decimalPlace , this.decimalFormat , new global::java.text.DecimalFormat(this.exponentFormatPattern ));
				}
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private void ctor(string formatSpec, bool scalePercent) 
			{
				// Counted on the full pattern before the E split; the count stops at the E, so
				// "0.00E00" still gives 2.
				this.setDecimalPlace(formatSpec );
				this.isPercent = !(formatSpec.IndexOf('%') == -1);
				int pos = formatSpec.IndexOf('E');
				this.isScientific = !(pos == -1);
				if (this.isScientific)
				{
					this.exponentFormatPattern = formatSpec.Substring(pos + 1);
					formatSpec = formatSpec.Substring(0, pos);
				}

				this.decimalFormat = new global::java.text.DecimalFormat(formatSpec);
				this.isScalePercent = scalePercent;
				if (!this.isScalePercent)
				{
					// Multiplier 1 cancels DecimalFormat's own multiplication by 100 for '%'.
					this.decimalFormat.setMultiplier(1);
				}
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private void setDecimalPlace(string formatSpec) 
			{
				int pos = formatSpec.IndexOf('.');
				if (pos == -1)
				{
					return;
				}

				for (int i = pos + 1; i < formatSpec.Length && (formatSpec[i] == '#' || formatSpec[i] == '0'); i++)
				{
					this.decimalPlace++;
				}
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private static double round(double value, int places) 
			{
				// x becomes 10 to the power places, e.g. 100 for 2 places.
				double x = 1.0d;
				while (places-- > 0)
				{
					x *= 10.0d;
				}

				int sign = ((double)value) < 0.0d ? -1 : 1;
				// Rounding the absolute value and restoring the sign sends halves away from zero:
				// -2.5 at 0 places gives -3, where Math.round alone gives -2.
				return sign * global::java.lang.Math.round(sign * (double)value * x) / x;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private static string toScientific(double value, int places, global::java.text.DecimalFormat baseFormat, global::java.text.DecimalFormat exponentFormat) 
			{
				// The sign is removed so that the logarithm is defined, and it is put back as a
				// leading "-".
				bool minus = ((double)value) < 0.0f;
				if (minus)
				{
					value = (double)((double)value * -1.0d);
				}

				// The exponent is floor(log10). For 0.05, log10 is -1.3, so the exponent is -2 and
				// the base is 5. A value of 0 uses an exponent of 0.
				double ten = ((double)value) == 0.0d ? 0.0d : global::java.lang.Math.log((double)value) / global::java.lang.Math.log(10.0d);
				int exp;
				// The int cast truncates toward zero, so for a negative non-integer log it comes
				// out one too high.
				if (((double)ten) < ((double)0.0f) && ((double)ten) < (int)ten)
				{
					exp = (int)ten - 1;
				}
				else 
				{
					exp = (int)ten;
				}

				// Dividing by 10 to the power exp leaves a base from 1 up to under 10 before
				// rounding.
				double x = (double)((double)value / global::java.lang.Math.pow(10.0d, exp));
				// x is now the base part.
				x = (double)net.obteren.format.excel.ExcelNumberFormatCodeParser.RoundUpDecimalFormat.round(x , places);
				if (x >= 10.0d)
				{
					// check that round didn't add a digit (e.g 9.999999 becomes 10.0)
					x = (double)((double)x / 10.0d);
					exp++;
				}

				string m = minus ? "-" : "";
				// Example: 12345 with "0.00E00" gives exp 4 and base 1.2345, which rounds to 1.23,
				// for "1.23E04".
				return "" + m + baseFormat.format((double)x) + "E" + exponentFormat.format(exp);
			}
		}
	}
}
