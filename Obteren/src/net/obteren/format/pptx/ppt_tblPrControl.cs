using System;
namespace net.obteren.format.pptx
{
using TinyElement = net.obteren.env.xml.TinyElement;
using TinyException = net.obteren.env.xml.TinyException;
using TableStyleProps = net.obteren.document.TableStyleProps;
using ParaStyle = net.obteren.document.ParaStyle;
using TableStyle = net.obteren.document.TableStyle;
using Integer = java.lang.Integer;
using Boolean = java.lang.Boolean;

/// <summary>
/// <g:source path="format/pptx/PptxControl.java" />
/// </summary>
internal class ppt_tblPrControl : PptxControl
{
    /// <summary>
    /// <g:source path="format/pptx/PptxControl.java" />
    /// </summary>
    /// <exception cref="TemplateParseException">If problems with the template</exception>
    internal override void  startElement(PptxParser parser, System.String name, OfficeMLParserBase.OfficeMLAttributes attrs)
    {
        // Captures table properties XML; style flags are read from attributes here, before child
        // elements.
        startFragment(parser);

        int firstCol = 0;
        int firstRow = 0;
        int horzBanding = 0;
        int lastCol = 0;
        int lastRow = 0;
        int rightToLeft = 0;
        int vertBanding = 0;
        // Each flag is set only when its attribute equals 1 or true; absent or other values leave it off.
        if (attrs.getValue("bandCol") != null)
        {
            // Column banding also sets a band size of 1 on any table styles being read.
            vertBanding = flagValue(attrs.getValue("bandCol"));
            // add to the row/col band size
            if (vertBanding != 0 && parser.tableStylesOn != null)
                parser.tableStylesOn.setVertBandSize(1);
        }
        if (attrs.getValue("bandRow") != null)
        {
            horzBanding = flagValue(attrs.getValue("bandRow"));
            // add to the row/col band size
            if (horzBanding != 0 && parser.tableStylesOn != null)
                parser.tableStylesOn.setHorzBandSize(1);
        }
        if (attrs.getValue("firstRow") != null)
            firstRow = flagValue(attrs.getValue("firstRow"));
        if (attrs.getValue("lastRow") != null)
            lastRow = flagValue(attrs.getValue("lastRow"));
        if (attrs.getValue("firstCol") != null)
            firstCol = flagValue(attrs.getValue("firstCol"));
        if (attrs.getValue("lastCol") != null)
            lastCol = flagValue(attrs.getValue("lastCol"));
        if (attrs.getValue("rtl") != null)
            rightToLeft = flagValue(attrs.getValue("rtl"));
        // Flags are held on the parser and attached to the table props once the element ends.
        parser.tblStylePropsOn = new TableStyleProps(Boolean.valueOf(firstCol != 0), Boolean.valueOf(firstRow != 0), Boolean.valueOf(lastCol != 0), Boolean.valueOf(lastRow != 0), Boolean.valueOf(horzBanding != 0), Boolean.valueOf(vertBanding != 0), Boolean.valueOf(rightToLeft != 0));
        parser.posOn().tablePropsOn = parser.posOn().tableOn.getProps();
        // Tables from templates always auto-fit.
        parser.posOn().tablePropsOn.setAutoFit(true);

        parser.setProcessControl(PptxParser.ppt_tblPrMap);
    }


    /// <summary>
    /// <g:source path="format/pptx/PptxControl.java" />
    /// </summary>
    /// <exception cref="TemplateParseException">If problems with the template</exception>
    /// <exception cref="TinyException">If problems with parsing</exception>
    internal override void  endElement(PptxParser parser, System.String name)
    {
        net.obteren.env.xml.TinyDocument contentDoc = endFragment(parser);
        parser.posOn().tableOn.setTblPr(contentDoc.getRootElement());
        // Flags are attached after the fragment closes, so child elements cannot replace them.
        parser.posOn().tableOn.getProps().tblStyleProps = parser.tblStylePropsOn;

        // if no style was set, use the default one
        if (parser.posOn().tableOn.getProps().getStyleOrDefault() == null)
        {
            // Without a style, a obteren-default table style is imported once per such table and
            // given the built-in default table styles.
            parser.posOn().tableOn.getProps().setStyle("obteren-default");
            var sid = parser.doc.getHeader().addImportStyle(ParaStyle.createStyle(parser.doc, "obteren-default", 3));
            ParaStyle ty = parser.doc.getHeader().getStyle(sid);
            ((TableStyle)ty).setTblStyles(PptxParser.DEFAULT_TBL_STYLES);
        }
    }

    private static int flagValue(System.String value)
    {
        return ("1".Equals(value) || "true".Equals(value)) ? 1 : 0;
    }
}


}
