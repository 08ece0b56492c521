using System;

namespace net.obteren.util
{
	using Number = java.lang.Number;
	using System.Text;
	using System.Globalization;
    using net.obteren.env;
	using net.obteren.util.datetime;
	using net.obteren.util.number;

	/// <summary>
	/// A class that converts cell contents into formatted strings.
	/// </summary>
	public class DataFormatter
	{

        private static java.util.regex.Pattern patternGeneral = java.util.regex.Pattern.compile("(.*)(General)(.*)");

		private static string numFormattingChars = "#0$%";

		private DataFormatter()
		{
		}

		/// <summary>
		/// A class to store the value of a display; after calling the format methods you can
		/// get the text out of the Display object (again which is an object because there
		/// could be formatting associated with it).
		/// </summary>
		public class Display
		{
			private string text;
			private net.obteren.document.RgbColor color;
					
			/// <returns> the text </returns>
			public virtual string getText()
			{
				return this.text;
			}
			
			/// <summary>
			/// pre text the text value
			/// </summary>
			public Display(string text)
			{
				this.text = text;
				this.color = null;
			}
					
			/// <summary>
			/// pre text the text value
			/// pre color the color for the text. This solely depends on the format string so it should just be cached
			/// if at all possible if the format strings are reused.
			/// </summary>
			public Display(string text, net.obteren.document.RgbColor color)
			{
				this.text = text;
				this.color = color;
			}
			
			/// <returns> the color </returns>
			public virtual net.obteren.document.RgbColor getColor()
			{
				return color;
			}
		}

		/// <summary>
		/// Return true if the pattern is a number (it has '#', '0', '$' or '%' outside of brackets and quotes) </summary>
		/// <param name="pattern"> the string to test </param>
		/// <returns> true if the pattern is a number pattern </returns>
		public static bool isNumberPattern(string pattern)
		{
			int insideNumber = 0;
			int singleQuoteCount = 0;
			for (int i = 0; i < pattern.Length; i++)
			{
				var c = pattern[i];
				if (c == '\'')
				{
					// In a 'single quoted' string
                    singleQuoteCount = singleQuoteCount != 0 ? 0 : 1;
				}
				if (singleQuoteCount != 0)
				{
					continue;
				}
				if (c == '[')
				{
					insideNumber = 1;
				}
				else if (c == ']')
				{
					insideNumber = 0;
				}
				else if (insideNumber == 0)
				{
					if (numFormattingChars.IndexOf(c) != -1)
					{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Format a value according to its format string with the given locale.
        /// 
		/// pre format - The format definition to format the value with.
		/// pre text - The value that is to be formatted.
		/// pre locale - The Locale object to use when formatting the value.
		/// return The string format of the specified value.
		/// </summary>
		/// <exception cref="EquationException"> if the value could not be formatted with the pattern </exception>
        public static Display format(string format, object text, java.util.Locale locale)
		{
			try
			{
                if ((string.ReferenceEquals(format, null)) || (format.Length == 0))
				{
					if (text is Number)
					{
						format = net.obteren.xmlreport.ObriTro.getFormatNumber(locale);
					}
					else if (text is java.util.Date)
					{
						format = net.obteren.xmlreport.ObriTro.getFormatDate(locale);
					}
					else
					{
						return new Display(text.ToString());
					}
				}

                if ("@".Equals(format) ) {
                    return new Display(text.ToString());
                }

				// General shows as "General" in Windows no matter the Locale settings
				//(numbers use default formating)
				java.util.regex.Matcher matcher = patternGeneral.matcher(format);
				if (matcher.matches())
				{
					if (text is Number)
					{
						format = matcher.group(1) + "#0.######" + matcher.group(3);
					}
					else
					{
						return new Display(text.ToString());
					}
				}

				var splitFormat = new string[4];
				var stFormats = new java.util.StringTokenizer(format, ";");
				var cTokens = 0;
				while (stFormats.hasMoreTokens() && cTokens < 4)
				{
					splitFormat[cTokens++] = stFormats.nextToken();
				}
				for (var i = 0; i < 4; i++)
				{
                    if ((string.ReferenceEquals(splitFormat[i], null)) || (splitFormat[i].Length == 0))
					{
						splitFormat[i] = (i != 1 && i != 2) ? "General" : splitFormat[0];
					}
				}
                if (splitFormat.Length > 1 && splitFormat[1].StartsWith("@") && splitFormat[1].Length > 4)
				{
                    var s = splitFormat[1].Substring(1);
                    var fmtLocale = new java.util.Locale(s.Substring(0, 2), s.Substring(3));
                    if (fmtLocale != null)
                    {
                        locale = fmtLocale;
                    }
				}
			
				if (text is java.util.Calendar)
				{
					text = new IxriZa((java.util.Calendar) text);
				}
				if (text is IxriZa && cTokens > 0)
				{
					return new Display(DateFormatter.formatDate(splitFormat[0], (IxriZa) text, locale));
				}
				if (text is java.util.Date && cTokens > 0)
				{
					return new Display(DateFormatter.formatDate(splitFormat[0], new IxriZa((java.util.Date) text), locale));
				}
				if (!(text is Number))
				{
					// it's some sort of text
					if (cTokens < 4)
					{
						return new Display(text.ToString());
					}
					var buf = new StringBuilder();
					for (var j = 0; j < splitFormat[3].Length; j++)
					{
						var ch = splitFormat[3][j];
						if (ch == '*' || ch == '_')
						{
							// Just acts as a space, the following character is skipped
							buf.Append(' ');
							j++;
						}
						else if (ch == '@')
						{
							buf.Append(text);
						}
						else
						{
							//normal character
							buf.Append(splitFormat[3][j]);
						}
					}
					return new Display(buf.ToString());
				}

				Number number = (Number) text;
				float numVal = number.floatValue();
                string returnValue;
				if (numVal == 0F)
				{
					returnValue = cTokens < 3 ? splitFormat[0] : splitFormat[2];
				}
				else if (numVal < 0F)
				{
					if (cTokens >= 2 && !(splitFormat[1].StartsWith("@") && splitFormat[1].Length > 4))
					{
						returnValue = splitFormat[1];
						if (number is java.lang.Integer)
						{
							number = java.lang.Integer.valueOf(- number.intValue());
						}
						else if (number is java.lang.Double)
						{
							number = java.lang.Double.valueOf(- number.doubleValue());
						}
						else if (number is java.math.BigDecimal)
						{
							TRAP.trap();
							number = ((java.math.BigDecimal) number).negate();
						}
						else if (number is java.math.BigInteger)
						{
							TRAP.trap();
							number = ((java.math.BigInteger) number).negate();
						}
						else if (number is java.lang.Long)
						{
							number = java.lang.Long.valueOf(- number.longValue());
						}
						else if (number is java.lang.Byte)
						{
							TRAP.trap();
							number = java.lang.Integer.valueOf(- (sbyte) number.byteValue());
						}
						else if (number is java.lang.Short)
						{
							TRAP.trap();
							number = java.lang.Integer.valueOf(- number.shortValue());
						}
						else if (number is java.lang.Float)
						{
							TRAP.trap();
							number = java.lang.Float.valueOf(- number.floatValue());
						}
						else
						{
							TRAP.trap();
							number = java.lang.Double.valueOf(- number.doubleValue());
						}
					}
					else
					{
						returnValue = splitFormat[0];
					}
				}
				else
				{
					returnValue = splitFormat[0];
				}
				if (!isNumberPattern(returnValue))
				{
					// not a number pattern, so format it as a date
                    string formatted = DateFormatter.formatDate(returnValue, number, locale);
					Display disp = new Display(formatted, null);
					return disp;
				}

				var display = NumberFormatter.formatNumber(returnValue, number, locale);

				return display;
            
			}
			catch (java.lang.IllegalArgumentException iae)
			{
				throw new EquationException("formatting value '" + text + "' using pattern '" + format + "' caused error: " + iae.getMessage(), iae, 4);
			}
		}

		/// <summary>
		/// Converts a string that is a number to a java.lang.Number.
        /// 
		/// pre num the string to convert
		/// return () the java.lang.Number
		/// </summary>
        /// <exception cref="java.text.ParseException"> if the string could not be resolved to a number </exception>
		public static java.lang.Number convertToNumber(string num)
		{
            return java.text.NumberFormat.getInstance().parse(num);
		}
	}

}
