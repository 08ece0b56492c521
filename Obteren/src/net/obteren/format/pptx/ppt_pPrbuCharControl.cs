/*
 * Ignores the bullet character element. The start handler is empty, so no fragment is recorded and
 * the handler map is left unchanged, and children go to the map that is already active.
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
	internal class ppt_pPrbuCharControl : PptxControl
	{
		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public static void __clinit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(2464)]
		internal ppt_pPrbuCharControl()
		{
		}

		/// <summary>
		/// The tag name and attributes are not read, and no parser field is set.
		/// </summary>
		internal override void startElement(PptxParser pptxParser, string tagName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
		}

		static ppt_pPrbuCharControl()
		{
			PptxControl.__clinit();
		}
	}
}
