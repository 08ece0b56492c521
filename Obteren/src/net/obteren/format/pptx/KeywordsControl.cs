/*
 * Handles text found inside the keywords element by appending it to the keywords already held in
 * the parser document's header, so text that arrives in several pieces builds up in order.
 */
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using net.obteren.util.xml;

namespace net.obteren.format.pptx
{
	/// <summary> <b>KeywordsControl</b> appends the text of the keywords element to the document header keywords.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class KeywordsControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(423)]
		internal KeywordsControl()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(new byte[]{161, 55, 127, 24})]
		internal override void  addText(PptxParser pptxParser, string elementName, string text)
		{
			// No separator is added: existing keywords "a, " plus text "b" give "a, b", so any
			// spacing must come from the text itself.
			pptxParser.doc.getHeader().setKeywords(new java.lang.StringBuilder().append(pptxParser.doc.getHeader().getKeywords()).append(text).toString());
		}
		
		[HideFromJava]
		static KeywordsControl()
		{
			// Runs the shared PptxControl class setup before this subclass is used.
			PptxControl.__clinit();
		}
	}
}
