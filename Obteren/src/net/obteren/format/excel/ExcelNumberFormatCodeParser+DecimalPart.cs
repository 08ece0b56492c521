/*
 * Marks a '.' in a numeric section's part list. putSpaces treats the first one as the split
 * between integer and fraction parts.
 */
using System;
using net.obteren.format.excel;

namespace net.obteren.format.excel
{
	public partial class ExcelNumberFormatCodeParser
	{
		internal sealed class DecimalPart : global::java.lang.Object
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal DecimalPart() :
				base()
			{
			}
		}
	}
}
