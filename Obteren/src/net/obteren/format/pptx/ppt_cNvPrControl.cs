/*
 * Each control reacts to the start and, in some cases, the end of one element in a streaming
 * PresentationML parse, working only through the PptxParser passed to it. Most controls only call
 * setProcessControl with one of the parser's static maps, which sets how the element's children
 * are handled. Several have empty hooks, and one class overrides nothing. The connector-shape and
 * end-paragraph controls record their whole subtree as an XML fragment between startFragment and
 * endFragment. The controls share state through parser fields (shapeOn, elementShapeOn,
 * slideBaseOn, shapeTreeOn, tableStyleOn, colorOn, colorOnNoFill) that earlier or child controls
 * set.
 */
using System;
using net.obteren.document;
using net.obteren.document.element.drawing;

namespace net.obteren.format.pptx
{

    internal class ppt_cNvPrControl : PptxControl
    {

        internal ppt_cNvPrControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            // The control keeps no state of its own; it only hands the element's attributes to the
            // parser's getNameAndDescr. It has no endElement override.
            parser.getNameAndDescr(attrs);
        }
    }

    internal class ppt_cNvSpPrControl : PptxControl
    {

        internal ppt_cNvSpPrControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            // Only the child map changes here; nothing is read from the attributes.
            parser.setProcessControl(PptxParser.ppt_cNvSpPrMap);
        }
    }

    internal class ppt_compControl : PptxControl
    {

        internal ppt_compControl()
        {
        }

        /// <summary>
        /// The body is empty, so unlike most neighbouring controls this one does not change the
        /// child map when its element starts.
        /// </summary>
        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
        }
    }

    internal class ppt_contourClrControl : PptxControl
    {

        internal ppt_contourClrControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            parser.setProcessControl(PptxParser.ppt_contourClrMap);
        }
    }

    internal class ppt_csControl : PptxControl
    {

        internal ppt_csControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
        }
    }

    internal class ppt_cubicBezToControl : PptxControl
    {

        internal ppt_cubicBezToControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            // This control uses the shared ppt_pathChildrenMap for its children and does not use a
            // map of its own.
            parser.setProcessControl(PptxParser.ppt_pathChildrenMap);
        }

        /// <summary>
        /// The empty override means nothing runs when this element closes.
        /// </summary>
        internal override void endElement(PptxParser parser, System.String elementName)
        {
        }
    }

    internal class ppt_custDashControl : PptxControl
    {

        internal ppt_custDashControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
        }
    }

    /// <summary>
    /// With no overrides, this control relies entirely on PptxControl's default startElement and
    /// endElement.
    /// </summary>
    internal class ppt_custDataLstControl : PptxControl
    {

        internal ppt_custDataLstControl()
        {
        }
    }

    internal class ppt_cxnControl : PptxControl
    {

        internal ppt_cxnControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            parser.setProcessControl(PptxParser.ppt_cxnMap);
        }
    }

    internal class ppt_cxnLstControl : PptxControl
    {

        internal ppt_cxnLstControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            parser.setProcessControl(PptxParser.ppt_cxnLstMap);
        }
    }

    internal class ppt_cxnSpControl : PptxControl
    {

        internal ppt_cxnSpControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            // Recording starts first so that the fragment covers the whole connector subtree;
            // endElement must call endFragment to close this same recording.
            startFragment(parser);
            parser.createPict();
            parser.setProcessControl(PptxParser.ppt_spMap);
            // shapeOn and elementShapeOn refer to one CxnShape from here until endElement clears
            // them, so child controls that use either field see the same connector.
            parser.shapeOn = new CxnShape();
            parser.elementShapeOn = new ElementPptxConnectorShape((CxnShape) parser.shapeOn);
            parser.setProcessControl(PptxParser.ppt_cxnSpMap);
        }

        internal override void endElement(PptxParser parser, System.String elementName)
        {
            // The recorded subtree becomes the shape's content document before the checks below,
            // which read the shape's non-visual connector properties.
            net.obteren.env.xml.TinyDocument fragment = endFragment(parser);
            parser.shapeOn.setContentDoc(fragment);
            // A connector with a p:ph descendant under those properties counts as a placeholder
            // and goes to the current shape tree. Otherwise it goes to the body only on a
            // SlideNormal. A connector that matches neither case is dropped.
            if (parser.shapeOn.getNdNvCxnSpPr().selectSingleNode(PptxControl.pptxNamespaces, ".//p:ph") != null)
                parser.shapeTreeOn.addShape(parser.shapeOn);
            else if (parser.shapeOn is CxnShape && parser.slideBaseOn is SlideNormal)
            {
                // The element wrapper gets the current shape tree before it is added, so the body
                // entry keeps its link to that tree.
                parser.elementShapeOn.setSpTree(parser.shapeTreeOn);
                parser.posOn().bodyOn.add(parser.elementShapeOn);
            }
            // Both fields are cleared so that later elements do not attach data to a connector
            // that is already closed.
            parser.shapeOn = null;
            parser.elementShapeOn = null;
        }
    }

    internal class ppt_defPPrControl : PptxControl
    {

        internal ppt_defPPrControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            // defPPr and defRPr each switch to their own map, and both have empty endElement
            // overrides.
            parser.setProcessControl(PptxParser.ppt_defPPrMap);
        }

        internal override void endElement(PptxParser parser, System.String elementName)
        {
        }
    }

    internal class ppt_defRPrControl : PptxControl
    {

        internal ppt_defRPrControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            parser.setProcessControl(PptxParser.ppt_defRPrMap);
        }

        internal override void endElement(PptxParser parser, System.String elementName)
        {
        }
    }

    internal class ppt_eaControl : PptxControl
    {

        internal ppt_eaControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
        }
    }

    internal class ppt_effectLstControl : PptxControl
    {

        internal ppt_effectLstControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            parser.setProcessControl(PptxParser.ppt_effectLstMap);
        }
    }

    internal class ppt_effectRefControl : PptxControl
    {

        internal ppt_effectRefControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            // effectRef and fillRef both use ppt_styleChildrenMap, so their children are handled
            // the same way.
            parser.setProcessControl(PptxParser.ppt_styleChildrenMap);
        }

        internal override void endElement(PptxParser parser, System.String elementName)
        {
        }
    }

    internal class ppt_endParaRPrControl : PptxControl
    {

        internal ppt_endParaRPrControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            // The fragment is always recorded, even though endElement attaches it only on a
            // SlideNormal.
            startFragment(parser);
            parser.setProcessControl(PptxParser.ppt_endParaRPrMap);
        }

        internal override void endElement(PptxParser parser, System.String elementName)
        {
            net.obteren.env.xml.TinyDocument fragment = endFragment(parser);
            // On any other slide base, the recorded run properties are discarded. On a
            // SlideNormal, only the fragment's root element goes to the current paragraph.
            if (parser.slideBaseOn is SlideNormal)
                parser.posOn().paraOn.setEndParaRPr(fragment.getRootElement());
        }
    }

    internal class ppt_extLstControl : PptxControl
    {

        internal ppt_extLstControl()
        {
        }

        /// <summary>
        /// Extension lists get an empty startElement and no map switch.
        /// </summary>
        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
        }
    }

    internal class ppt_extrusionClrControl : PptxControl
    {

        internal ppt_extrusionClrControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            parser.setProcessControl(PptxParser.ppt_extrusionClrMap);
        }
    }

    internal class ppt_fillControl : PptxControl
    {

        internal ppt_fillControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            // The child elements set parser.colorOn and colorOnNoFill, and endElement applies them
            // to the current table style's cell background; each fill starts as not empty.
            parser.colorOnNoFill = false;
            parser.setProcessControl(PptxParser.ppt_fillMap);
        }

        internal override void endElement(PptxParser parser, System.String elementName)
        {
            // When colorOn carries a theme tint, the color is first resolved to RGB against the
            // document theme, tinted in HSL space, and then replaced by a plain RGB ColorProperty.
            // Later code therefore sees the result with no theme reference. This step needs
            // colorOn and tableStyleOn to be set before the element closes.
            if (parser.colorOn.getThemeTint() != null)
            {
                net.obteren.document.HSLColor hsl = new net.obteren.document.HSLColor(parser.colorOn.getRgbColor(parser.doc.getHeader().getTheme(), null));
                hsl.tint(parser.colorOn.getDrawingMLThemeTintPct());
                parser.colorOn = new ColorProperty(hsl.getRGBColor());
            }
            // The background is updated in steps, and each step duplicates the current calculated
            // background. This first step overrides only the second argument with colorOn, so the
            // next step starts from a background that already has the new color.
            parser.tableStyleOn.getCellProps().setBackground(parser.tableStyleOn.getCellProps().getCalculatedBackground().dupWithOverrides(null, parser.colorOn, null, null, null, null));
            // The same duplication runs again, overriding only the fifth argument: -1 when a child
            // marked the fill as empty, and 0 otherwise, since startElement resets the flag to
            // false.
            if (parser.colorOnNoFill)
                parser.tableStyleOn.getCellProps().setBackground(parser.tableStyleOn.getCellProps().getCalculatedBackground().dupWithOverrides(null, null, null, null, java.lang.Integer.valueOf(-1), null));
            else
                parser.tableStyleOn.getCellProps().setBackground(parser.tableStyleOn.getCellProps().getCalculatedBackground().dupWithOverrides(null, null, null, null, java.lang.Integer.valueOf(0), null));
        }
    }

    internal class ppt_fillOverlayControl : PptxControl
    {

        internal ppt_fillOverlayControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            // Like the extrusion and contour color controls, this control only selects its own
            // child map.
            parser.setProcessControl(PptxParser.ppt_fillOverlayMap);
        }
    }

    internal class ppt_fillRefControl : PptxControl
    {

        internal ppt_fillRefControl()
        {
        }

        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            parser.setProcessControl(PptxParser.ppt_styleChildrenMap);
        }

        internal override void endElement(PptxParser parser, System.String elementName)
        {
        }
    }

    internal class ppt_fillToRectControl : PptxControl
    {

        internal ppt_fillToRectControl()
        {
        }

        /// <summary>
        /// Both hooks are empty, so this element changes no parser state when it starts or closes.
        /// </summary>
        internal override void startElement(PptxParser parser, System.String elementName, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
        }

        internal override void endElement(PptxParser parser, System.String elementName)
        {
        }
    }
}
