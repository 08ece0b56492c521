/*
 * Marks one digit placeholder in a numeric section's part list; putSpaces matches the digits of
 * the formatted text against these markers.
 */
using System;
using net.obteren.format.excel;

namespace net.obteren.format.excel
{
	public partial class ExcelNumberFormatCodeParser
	{
		internal class DigitPart : global::java.lang.Object
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal DigitPart() :
				base()
			{
			}
		}
	}
}
