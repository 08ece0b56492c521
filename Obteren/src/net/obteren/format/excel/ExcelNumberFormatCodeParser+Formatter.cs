/*
 * Builds the formatter for one section of a format code. getInstance strips an optional leading
 * bracket, read as a color when it names one in the parser's colors list and as a condition
 * otherwise; after a color it takes the next bracket as a condition. It then classifies the rest
 * with getType and returns a DateFormatter or a NumericFormatter. The abstract members are what
 * the parser's section chooser calls.
 */
using System;
using net.obteren.env;
using net.obteren.format.excel;

namespace net.obteren.format.excel
{
	public partial class ExcelNumberFormatCodeParser
	{
		internal abstract class Formatter : global::java.lang.Object
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static net.obteren.format.excel.ExcelNumberFormatCodeParser.Formatter getInstance(string formatCode, bool scalePercent) 
			{
				string color = null;
				net.obteren.format.excel.Condition condition = null;
				int start = 0;
				// Worked case: "[Red][<0]0.00" gives color "Red", a condition from "<0" and start
				// 9, so the body is "0.00".
				if (formatCode.StartsWith("[", StringComparison.Ordinal))
				{
					int k = formatCode.IndexOf(']', 1);
					if (k != -1)
					{
						// start moves past the first bracket even when its content later fails to
						// parse, so the bracket never reaches the body.
						start = k + 1;
						string s = formatCode.Substring(1 , k - 1);
						if (net.obteren.format.excel.ExcelNumberFormatCodeParser.colors.contains(s))
						{
							color = s;
							// check if there is a condition
							int l = formatCode.IndexOf('[' , k + 1);
							if (l != -1)
							{
								int i = formatCode.IndexOf(']', l + 1);
								if (i != -1)
								{
									start = i + 1;
									string m = formatCode.Substring(l + 1 , i - l - 1);
									try
									{
										condition = new net.obteren.format.excel.Condition(m);
									}
									catch (global::java.lang.IllegalArgumentException e)
									{
										// A bad condition is logged and dropped; the section still
										// formats, only without a condition.
										net.obteren.format.excel.ExcelNumberFormatCodeParser.log.warn("Invalid or unsupported Excel number format code encountered - ignoring.", e);
									}
								}
							}
						}
						else 
						{
							// only a condition, no color
							string m = s;
							try
							{
								condition = new net.obteren.format.excel.Condition(m);
							}
							catch (global::java.lang.IllegalArgumentException e)
							{
								net.obteren.format.excel.ExcelNumberFormatCodeParser.log.warn("Invalid or unsupported Excel number format code encountered - ignoring.", e);
							}
						}
					}
				}

				string code = formatCode.Substring(start);
				// Only the body is classified, so letters inside a color name, such as the d in
				// Red, do not make the section a date.
				int t = net.obteren.format.excel.ExcelNumberFormatCodeParser.getType(code);
				switch (t)
				{
					case 0:
					{
						return new net.obteren.format.excel.ExcelNumberFormatCodeParser.NumericFormatter(color , condition , code , scalePercent);
					}

					case 1:
					{
						// The condition, if any, is not passed on here.
						return new net.obteren.format.excel.ExcelNumberFormatCodeParser.DateFormatter(color , code);
					}

					default:
					{
						// TEXT - just use numeric content for now excluding any text literals.
						return new net.obteren.format.excel.ExcelNumberFormatCodeParser.NumericFormatter(null , null , code , scalePercent);
					}

				}
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public abstract net.obteren.format.excel.CellFormatResult format(object p0);
			public abstract bool hasCondition();
			public abstract global::net.obteren.format.excel.Condition getCondition();
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal Formatter() :
				base()
			{
			}
		}
	}
}
