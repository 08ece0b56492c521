using System.Runtime.CompilerServices;
using net.obteren;
using IKVM.Attributes;
using System.Resources;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// This is used when the <a:tile> is processed.
	/// </summary>
	[SourceFile("PptxControl.java")]
	internal class tileControl : PptxControl
	{

		/// <summary>
		/// Creates a new instance of tileControl 
		/// </summary>
		[LineNumberTable(809), MethodImpl(MethodImplOptions.NoInlining)]
		internal tileControl()
		{
		}

		/// <summary>
		/// Empty on purpose: a tile element needs no handling here beyond being recognised.
		/// </summary>
		internal override void startElement(PptxParser parser, string elemName, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
		}
	}

}
