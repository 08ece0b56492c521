/*
 * Ignores the master color mapping element: the start handler is empty, so the element leaves no
 * trace in the parser's state and the dispatch map stays as it was.
 */
using System.Diagnostics.CodeAnalysis;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.io;
using java.lang;
using java.util;
using net.obteren.util.xml;

using TemplateParseException = net.obteren.format.TemplateParseException;

namespace net.obteren.format.pptx
{
	/// <summary> <b>masterClrMappingControl</b> handles the masterClrMapping control.
	/// </summary>
	[IKVM.Attributes.SourceFile("PptxControl.java")]
	internal class masterClrMappingControl:PptxControl
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(2502)]
		internal masterClrMappingControl()
		{
		}
		
		/// <summary>
		/// The empty body overrides the base start behavior, so nothing is captured for this
		/// element.
		/// </summary>
		internal override void  startElement(PptxParser pptxParser, string uri, OfficeMLParserBase.OfficeMLAttributes attributes)
		{
			// ignore all
		}
		
		[HideFromJava]
		static masterClrMappingControl()
		{
			// Runs the shared PptxControl class setup first.
			PptxControl.__clinit();
		}
	}
}
