/*
 * Reacts only to the start of an element: it points the parser at the ppt_ahXYMap table and reads
 * neither the element name nor its attributes.
 */
using OfficeMLParserBase = net.obteren.format.OfficeMLParserBase;
namespace net.obteren.format.pptx
{
	internal class ppt_ahXYControl : PptxControl
	{
        /// <summary>
        /// Sets no state; the class declares no fields.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ppt_ahXYControl()
		{
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			// Switches the parser to the ppt_ahXYMap handler table for the child elements.
			parser.setProcessControl(PptxParser.ppt_ahXYMap);
		}
	}
}
