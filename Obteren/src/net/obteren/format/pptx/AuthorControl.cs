/*
 * A pptx parser control that appends each piece of filtered text to the document header's author
 * field, so text that arrives over several calls is joined in order. The unfiltered text argument
 * is ignored.
 */
namespace net.obteren.format.pptx
{
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class AuthorControl : net.obteren.format.pptx.PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable((ushort)409)]
		internal AuthorControl()
			: base()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 161, 41, 127, 24 })]
		internal override void addText(net.obteren.format.pptx.PptxParser parser, string text, string filteredText)
		{
			// If getAuthor returns null, StringBuilder.append writes the word null in front of the
			// text.
			parser.doc.getHeader().setAuthor(new java.lang.StringBuilder().append(parser.doc.getHeader().getAuthor()).append(filteredText).toString());
		}

		[IKVM.Attributes.HideFromJava]
		static AuthorControl()
		{
			net.obteren.format.pptx.PptxControl.__clinit();
		}
	}
}
