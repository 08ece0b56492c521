/*
 * Uses the element's text as the current table's style name, which ppt_tblPrControl checks before
 * falling back to the obteren-default style.
 */
using System;
namespace net.obteren.format.pptx
{
using TinyException = net.obteren.env.xml.TinyException;

/// <summary>
/// <g:source path="format/pptx/PptxControl.java" />
/// </summary>
internal class ppt_tblStyleIdControl : PptxControl
{
    /// <summary>
    /// <g:source path="format/pptx/PptxControl.java" />
    /// </summary>
    internal override void  addText(PptxParser parser, System.String tagName, System.String text)
    {
        parser.posOn().tableOn.getProps().setStyle(text);
    }
}


}
