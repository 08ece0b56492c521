/*
 * Handles an outer shadow element by switching the parser to the handler map for its children when
 * the element starts. No markup is recorded and no shape or picture state is changed.
 */
namespace net.obteren.format.pptx{
	using ListBody = net.obteren.document.ListBody;
	using ElementPict = net.obteren.document.element.ElementPict;
	using TinyDocument = net.obteren.env.xml.TinyDocument;
	using TinyElement = net.obteren.env.xml.TinyElement;
	using XmlElement = net.obteren.util.xml.XmlElement;
	using ikvm.@internal;
	using IKVM.Attributes;
	using System.Runtime.CompilerServices;

	[SourceFile("PptxControl.java")]
	internal class ppt_outerShdwControl : PptxControl
	{
		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public static void __clinit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(3814)]
		internal ppt_outerShdwControl()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]{174, 
			118, 109})]
		internal override void startElement(PptxParser pptxParser, string tagName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// The attributes are not read, so the shadow's values are not stored by this handler.
			pptxParser.setProcessControl(PptxParser.ppt_outerShdwMap);
		}

		static ppt_outerShdwControl()
		{
			PptxControl.__clinit();
		}
	}
}
