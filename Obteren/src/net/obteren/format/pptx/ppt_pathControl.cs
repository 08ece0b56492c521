/*
 * Handles a path element by switching the parser to the path handler map when it starts and doing
 * nothing when it ends. No markup is recorded for the path, and no shape state is touched.
 */
namespace net.obteren.format.pptx{
	using TemplateParseException = net.obteren.format.TemplateParseException;
	using ListBody = net.obteren.document.ListBody;
	using ElementPict = net.obteren.document.element.ElementPict;
	using TinyDocument = net.obteren.env.xml.TinyDocument;
	using TinyElement = net.obteren.env.xml.TinyElement;
	using XmlElement = net.obteren.util.xml.XmlElement;
	using ikvm.@internal;
	using IKVM.Attributes;
	using System.Runtime.CompilerServices;

	[SourceFile("PptxControl.java")]
	internal class ppt_pathControl : PptxControl
	{
		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public static void __clinit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(4004)]
		internal ppt_pathControl()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[]{
			"net.obteren.format.TemplateParseException"}), LineNumberTable(new byte[]{175, 
			52, 109})]
		internal override void startElement(PptxParser pptxParser, string tagName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			pptxParser.setProcessControl(PptxParser.ppt_pathMap);
		}

		/// <summary>
		/// Empty override. No fragment was started, so there is nothing to close, and the handler
		/// map is not reset when the path ends.
		/// </summary>
		[Throws(new string[]{
			"net.obteren.format.TemplateParseException"})]
		internal override void endElement(PptxParser pptxParser, string tagName)
		{
		}

		static ppt_pathControl()
		{
			PptxControl.__clinit();
		}
	}
}
