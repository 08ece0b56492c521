/*
 * Holds one run of literal text from a numeric section, such as "$" or ")", so putSpaces can put
 * it back beside the digits it sat next to.
 */
using System;
using net.obteren.format.excel;

namespace net.obteren.format.excel
{
	public partial class ExcelNumberFormatCodeParser
	{
		internal class StringPart : global::java.lang.Object
		{
			internal string val;
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public StringPart(string val) :
				base()
			{
				this.val = val;
			}
		}
	}
}
