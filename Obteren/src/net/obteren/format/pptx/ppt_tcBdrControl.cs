using System;
namespace net.obteren.format.pptx
{
using TinyException = net.obteren.env.xml.TinyException;

/// <summary>
/// <g:source path="format/pptx/PptxControl.java" />
/// </summary>
internal class ppt_tcBdrControl : PptxControl
{
    /// <summary>
    /// <g:source path="format/pptx/PptxControl.java" />
    /// </summary>
    /// <exception cref="TemplateParseException">If problems with the template</exception>
    internal override void  startElement(PptxParser parser, System.String name, OfficeMLParserBase.OfficeMLAttributes attrs)
    {
        // Only switches to the border map; border content is not captured, so nothing is done at
        // its end.
        parser.setProcessControl(PptxParser.ppt_tcBdrMap);
    }


    /// <summary>
    /// <g:source path="format/pptx/PptxControl.java" />
    /// </summary>
    /// <exception cref="TemplateParseException">If problems with the template</exception>
    /// <exception cref="TinyException">If problems with parsing</exception>
    internal override void  endElement(PptxParser parser, System.String name)
    {
    }
}


}
