/*
 * Captures a table cell's tcPr element and turns its edge line definitions into the cell's border.
 * startElement opens a fragment capture and switches the parser to the cell-properties control
 * map. endElement closes the capture, stores the captured root on the current cell, and reads its
 * lnL, lnR, lnT and lnB children. Each side that is present is converted through
 * PptxParser.processBorder, an absent one stays null, and all four are set together as one
 * BorderProperty.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.document.element.table;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.util.xml;
using ikvm.runtime;

namespace net.obteren.format.pptx
{
    #line hidden

    internal class ppt_tcPrControl : PptxControl
    {
        public static void __clinit()
		{
		}

        [LineNumberTable(1269)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_tcPrControl()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			164, 133, 135, 109
		})]
        [ThrowsAttribute(new string[]
		{
			"net.obteren.format.TemplateParseException"
		})]
        internal override void startElement(PptxParser pp, string ln, OfficeMLParserBase.OfficeMLAttributes attributes)
        {
            // The fragment is opened before the control map changes, so the nested property
            // elements are recorded until endElement closes it.
            startFragment(pp);
            pp.setProcessControl(PptxParser.ppt_tcPrMap);
        }

        [LineNumberTable(new byte[]
		{
			164, 139, 104, 150, 145, 135, 118, 119, 119, 183,
			99, 139, 99, 100, 140, 99, 100, 140, 99, 100,
			140, 99, 117
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[]
		{
			"net.obteren.format.TemplateParseException"
		})]
        internal override void endElement(PptxParser pp, string ln)
        {
            // The closed fragment is both kept whole on the cell and searched for its edge
            // children.
            TinyDocument document = endFragment(pp);
            pp.posOn().cellOn.setTcPr(document.getRootElement());
            ElementCellProps props = pp.posOn().cellOn.getProps();
            TinyElement rootElement = document.getRootElement();
            TinyElement lnLeft = (TinyElement)rootElement.selectSingleNode(pptxNamespaces, "./a:lnL");
            TinyElement lnRight = (TinyElement)rootElement.selectSingleNode(pptxNamespaces, "./a:lnR");
            TinyElement lnTop = (TinyElement)rootElement.selectSingleNode(pptxNamespaces, "./a:lnT");
            TinyElement lnBottom = (TinyElement)rootElement.selectSingleNode(pptxNamespaces, "./a:lnB");
            Border left;
            if (lnLeft != null)
            {
                left = PptxParser.processBorder(lnLeft, pp);
            }
            else
            {
                left = null;
            }

            Border right;
            if (lnRight != null)
            {
                right = PptxParser.processBorder(lnRight, pp);
            }
            else
            {
                right = null;
            }

            Border top;
            if (lnTop != null)
            {
                top = PptxParser.processBorder(lnTop, pp);
            }
            else
            {
                top = null;
            }

            Border bottom;
            if (lnBottom != null)
            {
                bottom = PptxParser.processBorder(lnBottom, pp);
            }
            else
            {
                bottom = null;
            }

            // BorderProperty takes left, top, right and bottom, an order different from the one
            // the children were read in; a side missing from the XML is passed as null.
            props.setBorder(new BorderProperty(left, top, right, bottom));
        }

        [HideFromJava]
        static ppt_tcPrControl() => global::net.obteren.format.pptx.PptxControl.__clinit();
    }
}
