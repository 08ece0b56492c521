/*
 * Starts a table style definition: a new TableStyles takes its styleId from the element, and a
 * type 3 style created under the name Normal is imported into the document header, given that id
 * and bound to the TableStyles. The TableStyles stays on parser.tableStylesOn while children
 * routed through ppt_tblStyleMap fill it, and also after the end, which does nothing, so
 * ppt_tblPrControl can later set band sizes on it.
 */
using System;
namespace net.obteren.format.pptx
{
using TinyException = net.obteren.env.xml.TinyException;
using ParaStyle = net.obteren.document.ParaStyle;
using TableStyle = net.obteren.document.TableStyle;
using TableStyles = net.obteren.document.TableStyles;

/// <summary>
/// <g:source path="format/pptx/PptxControl.java" />
/// </summary>
internal class ppt_tblStyleControl : PptxControl
{
    /// <summary>
    /// <g:source path="format/pptx/PptxControl.java" />
    /// </summary>
    internal override void  startElement(PptxParser parser, System.String name, OfficeMLParserBase.OfficeMLAttributes attrs)
    {
        parser.tableStylesOn = new TableStyles();
        parser.tableStylesOn.setStyleId(attrs.getValue("styleId"));

        // create a style with a new name
        var sid = parser.doc.getHeader().addImportStyle(ParaStyle.createStyle(parser.doc, "Normal", 3));
        ParaStyle ty = parser.doc.getHeader().getStyle(sid);
        ty.setId(parser.tableStylesOn.getStyleId());
        ((TableStyle)ty).setTblStyles(parser.tableStylesOn);
        parser.setProcessControl(PptxParser.ppt_tblStyleMap);
    }


    /// <summary>
    /// <g:source path="format/pptx/PptxControl.java" />
    /// </summary>
    /// <exception cref="TinyException">If problems with parsing</exception>
    internal override void  endElement(PptxParser parser, System.String name)
    {
    }
}


}
