/*
 * Builds the table style keyed "band2Vert". startElement puts a new TableStyle named band2Vert in
 * parser.tableStyleOn and switches the parser to ppt_bandedMap. endElement then stores whatever
 * tableStyleOn holds in parser.tableStylesOn under that key.
 */
using net.obteren.document;
using OfficeMLParserBase = net.obteren.format.OfficeMLParserBase;
namespace net.obteren.format.pptx
{
	internal class ppt_band2VControl : PptxControl
	{

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ppt_band2VControl()
		{
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			// A new style object is made on each start, replacing the previous tableStyleOn.
			parser.tableStyleOn = new TableStyle(parser.doc, "Normal");
			parser.tableStyleOn.setName("band2Vert");
			parser.setProcessControl(PptxParser.ppt_bandedMap);
		}

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal override void endElement(PptxParser parser, string name)
		{
			// This depends on startElement having run first for the same element.
			parser.tableStylesOn.setTableStyle("band2Vert", parser.tableStyleOn);
		}
	}

}
