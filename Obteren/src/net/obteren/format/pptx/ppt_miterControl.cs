/*
 * Handles a miter element by doing nothing when it starts. No markup is recorded and the handler
 * map is not switched, so the parser's state is left exactly as it was for whatever follows.
 */
namespace net.obteren.format.pptx{
	using ikvm.@internal;

	using ListBody = net.obteren.document.ListBody;
	using ElementPict = net.obteren.document.element.ElementPict;
	using TinyDocument = net.obteren.env.xml.TinyDocument;
	using TinyElement = net.obteren.env.xml.TinyElement;
	using XmlElement = net.obteren.util.xml.XmlElement;
	using IKVM.Attributes;
	using System.Runtime.CompilerServices;

	[SourceFile("PptxControl.java")]
	internal class ppt_miterControl : PptxControl
	{
		[MethodImpl(MethodImplOptions.NoInlining), SpecialName]
		public static void __clinit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(1334)]
		internal ppt_miterControl()
		{
		}

		/// <summary>
		/// Empty override. No fragment is started here, so no matching endFragment is needed.
		/// Children are dispatched by the map that was already active.
		/// </summary>
		internal override void startElement(PptxParser pptxParser, string tagName, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
		}

		/// <summary>
		/// Runs the base class static setup before this handler is used.
		/// </summary>
		static ppt_miterControl()
		{
			PptxControl.__clinit();
		}
	}
}
