using System;
namespace net.obteren.format.pptx
{
using TinyException = net.obteren.env.xml.TinyException;
using TinyDocument = net.obteren.env.xml.TinyDocument;

/// <summary>
/// <g:source path="format/pptx/PptxControl.java" />
/// </summary>
internal class ppt_tblGridControl : PptxControl
{
    /// <summary>
    /// <g:source path="format/pptx/PptxControl.java" />
    /// </summary>
    /// <exception cref="TemplateParseException">If problems with the template</exception>
    internal override void  startElement(PptxParser parser, System.String name, OfficeMLParserBase.OfficeMLAttributes attrs)
    {
        // Captures the grid XML so it can be kept on the table unchanged.
        startFragment(parser);
        parser.setProcessControl(PptxParser.ppt_tblGridMap);
    }


    /// <summary>
    /// <g:source path="format/pptx/PptxControl.java" />
    /// </summary>
    /// <exception cref="TemplateParseException">If problems with the template</exception>
    /// <exception cref="TinyException">If problems with parsing</exception>
    internal override void  endElement(PptxParser parser, System.String name)
    {
        net.obteren.env.xml.TinyDocument contentDoc = endFragment(parser);
        // The captured grid root is stored on the current table when the element closes.
        parser.posOn().tableOn.setTblGrid(contentDoc.getRootElement());
    }
}


}
