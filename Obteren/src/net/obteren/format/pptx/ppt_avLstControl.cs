/*
 * Reacts only to the start of an element: it points the parser at the ppt_avLstMap table and reads
 * neither the element name nor its attributes.
 */
using OfficeMLParserBase = net.obteren.format.OfficeMLParserBase;
namespace net.obteren.format.pptx
{
	internal class ppt_avLstControl : PptxControl
	{
        /// <summary>
        /// Sets no state; the class declares no fields.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ppt_avLstControl()
		{
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			// Switches the parser to the ppt_avLstMap handler table for the child elements.
			parser.setProcessControl(PptxParser.ppt_avLstMap);
		}
	}
}
