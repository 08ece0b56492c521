/*
 * Marks a '?' placeholder in a numeric section's part list. Being a DigitPart, it counts as a
 * digit, while putSpaces can still pad it with a space.
 */
using net.obteren.format.excel;

namespace net.obteren.format.excel
{
	public partial class ExcelNumberFormatCodeParser
	{
		internal sealed class AlignmentDigitPart : global::net.obteren.format.excel.ExcelNumberFormatCodeParser.DigitPart
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal AlignmentDigitPart() :
				base()
			{
			}
		}
	}
}
