using System.Runtime.CompilerServices;
using net.obteren;
using IKVM.Attributes;
using System.Resources;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// This is used when the title is processed; its text is appended to the document title.
	/// </summary>
	[SourceFile("PptxControl.java")]
	internal class TitleControl : PptxControl
	{

		/// <summary>
		/// Creates a new instance of TitleControl </summary>
		[LineNumberTable(437), MethodImpl(MethodImplOptions.NoInlining)]
		internal TitleControl()
		{
		}

		[LineNumberTable(new byte[] {161, 69, 127, 24}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override void addText(PptxParser parser, string ns, string text)
		{
			// Appends rather than replaces, so text that arrives in several pieces builds up the
			// whole title.
			parser.doc.getHeader().setTitle((new java.lang.StringBuilder()).append(parser.doc.getHeader().getTitle()).append(text).toString());
		}
	}

}
