/*
 * Handlers for WordprocessingML table-property elements, from the table look mask through
 * position, width, alignment, style and margin settings. Each nested control overrides
 * startElement, and some override endElement, and writes into the current paragraph status (last,
 * tableOn, rowOn, tablePropsOn, cellPropsOn, borderStack) or into the parser's tableStylesOn and
 * tableStyleOn. The tblPr, tblPrEx and tblStylePr controls switch the parser to another control
 * map and push onto borderStack on start, then pop on end. A TableStyle built under tblStylePr is
 * the target for tcPr inside it and is filed into the shared TableStyles when tblStylePr ends.
 */
using System;
using System.Collections.Generic;

using InputStreamReader = java.io.InputStreamReader;
using Reader = java.io.Reader;
using LinkedList = java.util.LinkedList;
using Integer = java.lang.Integer;
using Boolean = java.lang.Boolean;
using Float = java.lang.Float;
using Byte = java.lang.Byte;

using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.format;

namespace net.obteren.format.wordml
{
    public partial class WordMLParser
	{
		internal partial class tblLookControl:WordMLControl
		{
		    internal override void  startElement(WordMLParser parser, System.String elementName, OfficeMLAttributes attributes)
		    {
		        System.String val;
		        // Each flag starts as null and stays null when neither the mask nor its own
		        // attribute is present, so TableStyleProps receives a tri-state value and can tell
		        // "not given" apart from false.
		        java.lang.Boolean firstRow = null;
		        java.lang.Boolean lastRow = null;
		        java.lang.Boolean firstCol = null;
		        java.lang.Boolean lastCol = null;
		        java.lang.Boolean noHBand = null;
		        java.lang.Boolean noVBand = null;
		
		        val = attributes.getValue("w:val");
		        if (val != null)
		        {
		            // The hex mask is read first so that the explicit w:firstRow..w:noVBand
		            // attributes below override individual bits. Example: "04A0" sets 0x20 (first
		            // row), 0x80 (first column) and 0x400 (no vertical banding). Note 0x100 maps to
		            // last column and 0x40 to last row. A non-hex value throws
		            // NumberFormatException.
		            int iVal = java.lang.Integer.parseInt(val, 16);
		            firstRow = java.lang.Boolean.valueOf((iVal & 0x00000020) > 0);
		            lastRow = java.lang.Boolean.valueOf((iVal & 0x00000040) > 0);
		            firstCol = java.lang.Boolean.valueOf((iVal & 0x00000080) > 0);
		            lastCol = java.lang.Boolean.valueOf((iVal & 0x00000100) > 0);
		            noHBand = java.lang.Boolean.valueOf((iVal & 0x00000200) > 0);
		            noVBand = java.lang.Boolean.valueOf((iVal & 0x00000400) > 0);
		        }
		
		        // Explicit attributes are read through isTrueAttribute rather than the mask, and
		        // each one replaces only its own flag, so "w:val=04A0" together with
		        // "w:firstRow=0" ends with firstRow false while firstCol and noVBand stay true.
		        val = attributes.getValue("w:firstRow");
		        if (val != null)
		            firstRow = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(val));
		        val = attributes.getValue("w:lastRow");
		        if (val != null)
		            lastRow = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(val));
		        val = attributes.getValue("w:firstColumn");
		        if (val != null)
		            firstCol = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(val));
		        val = attributes.getValue("w:lastColumn");
		        if (val != null)
		            lastCol = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(val));
		        val = attributes.getValue("w:noHBand");
		        if (val != null)
		            noHBand = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(val));
		        val = attributes.getValue("w:noVBand");
		        if (val != null)
		            noVBand = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(val));
		
		        // The result is attached to the current target element, and it replaces any
		        // TableStyleProps that a previous tblLook left on that element.
		        parser.getCurParaStatus().last.tblStyleProps = new net.obteren.document.TableStyleProps(firstCol, firstRow, lastCol, lastRow, noHBand, noVBand);
		    }
		}
        internal class tblOverlapControl : WordMLControl
        {
            internal override void startElement(WordMLParser parser, String elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // Any value other than "never", including an unrecognised one, is stored as
                // overlap enabled; the element needs a w:val, because the Equals call is made on
                // it directly.
                String val = attributes.getValue("w:val");
                parser.getCurParaStatus().last.setOverlap(java.lang.Boolean.valueOf(!val.Equals("never")));
            }
        }
		internal class tblpPrControl:WordMLControl
		{
            internal override void startElement(WordMLParser parser, String elementName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Any tblpPr marks the current table as absolutely positioned, even when it
				// carries no attributes, so the anchor defaults below are still applied.
				parser.getCurParaStatus().tableOn.setAbsPositioned(true);

                // The four distances parse as decimal integers through Integer.valueOf, so a
                // fractional value such as "180.5" throws instead of being rounded.
                Integer left = null, right = null, top = null, bottom = null;
                String val = attributes.getValue("w:leftFromText");
                if (val != null)
                    left = Integer.valueOf(val);
                val = attributes.getValue("w:topFromText");
                if (val != null)
                    top = Integer.valueOf(val);
                val = attributes.getValue("w:rightFromText");
                if (val != null)
                    right = Integer.valueOf(val);
                val = attributes.getValue("w:bottomFromText");
                if (val != null)
                    bottom = Integer.valueOf(val);
                // Text spacing and the fixed wrap setting are applied only when at least one
                // distance is present. A lone w:leftFromText of 180 sets spacing (180, null, null,
                // null) and still switches the wrap.
                if ((left != null) || (right != null) || (top != null) || (bottom != null))
                {
                    parser.getCurParaStatus().tableOn.getProps().setTextSpacing(left, top, right, bottom);
                    parser.getCurParaStatus().tableOn.w10Wrap = new WrapProperty(115);
                }

                // A missing anchor is not left unset: each axis falls back to a fixed default
                // property, so later code always finds both relative positions filled in.
                val = attributes.getValue("w:horzAnchor");
                if (val != null)
                    parser.getCurParaStatus().tableOn.positionHorizontalRelative = HorzPositionRelativeProperty.createDocxPositionRelative(val);
                else
                    parser.getCurParaStatus().tableOn.positionHorizontalRelative = new HorzPositionRelativeProperty(10);
                val = attributes.getValue("w:vertAnchor");
                if (val != null)
                    parser.getCurParaStatus().tableOn.positionVerticalRelative = VertPositionRelativeProperty.createDocxPositionRelative(val);
                else
                    parser.getCurParaStatus().tableOn.positionVerticalRelative = new VertPositionRelativeProperty(1);

                // tblpX and tblpY set the table's left and top directly; both use
                // Integer.parseInt, so a value with a decimal point throws.
                val = attributes.getValue("w:tblpX");
                if (val != null)
                    parser.getCurParaStatus().tableOn.left = Integer.valueOf(java.lang.Integer.parseInt(val));
                val = attributes.getValue("w:tblpY");
                if (val != null)
                    parser.getCurParaStatus().tableOn.top = Integer.valueOf(java.lang.Integer.parseInt(val));
                // Only the three horizontal keywords are turned into an alignment; any other value
                // goes to TRAP.trap() and leaves positionHorizontal unchanged.
                val = attributes.getValue("w:tblpXSpec");
                if (val != null)
                {
                    if (val.Equals("left") || val.Equals("center") || val.Equals("right"))
                        parser.getCurParaStatus().tableOn.positionHorizontal = new HorzAlignProperty(HorzAlignProperty.parseDocxJustify(val));
                    else
                        TRAP.trap();
                }
                val = attributes.getValue("w:tblpYSpec");
                if (val != null)
                {
                    // Vertical keywords outside top, center and bottom are ignored without any
                    // call, so the previous positionVertical stays in place.
                    if (val.Equals("top") || val.Equals("center") || val.Equals("bottom"))
                        parser.getCurParaStatus().tableOn.positionVertical = new VertAlignProperty(VertAlignProperty.parseDocxVertAlign(val));
                }
            }
		}
		internal class tblPrControl:WordMLControl
		{
            internal override void startElement(WordMLParser parser, System.String elementName, OfficeMLAttributes attributes)
			{
				// Table properties are first processed under the normal-table paragraph style
				// name, and child elements are dispatched through tblPrMap until the map is
				// changed again.
				parser.ParaStyleName = PARA_STYLE_NORMAL_TABLE; 
				parser.setProcessControl(WordMLParser.tblPrMap);
                // When a normal table style exists, its properties are chosen as the write target
                // ahead of the current table's own properties; the current table is used only when
                // there is no such style.
                if (parser.TableStyleNormal != null)
                    parser.getCurParaStatus().tablePropsOn = parser.TableStyleNormal.getTableProps();
                else
                    parser.getCurParaStatus().tablePropsOn = parser.getCurParaStatus().tableOn.getProps();
                // Pushes the current target so endElement can pop it. Start and end must stay
                // paired or borderStack drifts for every later table.
                parser.getCurParaStatus().borderStack.addFirst(parser.getCurParaStatus().last);
			}
            internal override void endElement(WordMLParser parser, System.String elementName)
            {
                // Restores tablePropsOn from the entry pushed in startElement, which must therefore
                // be an ElementTableProps or the cast throws.
                parser.getCurParaStatus().tablePropsOn = (ElementTableProps)parser.getCurParaStatus().borderStack.getFirst(); 
                parser.getCurParaStatus().borderStack.removeFirst();
            }
		}

		internal class tblPrExControl:WordMLControl
		{
			
            internal override void startElement(WordMLParser parser, System.String elementName, OfficeMLAttributes attributes)
			{
				// tblPrEx uses the same style name and the same tblPrMap as tblPr, so the same
				// child handlers run, but they write into the row-level override selected below.
				parser.ParaStyleName = PARA_STYLE_NORMAL_TABLE; 
				parser.setProcessControl(WordMLParser.tblPrMap);
				// The exception properties are built as an override layered on the table's own
				// properties, and later table-property elements write into that override through
				// tablePropsOn.
				parser.getCurParaStatus().rowOn.getProps().createOverride(parser.getCurParaStatus().tableOn.getProps());
				parser.getCurParaStatus().tablePropsOn = parser.getCurParaStatus().rowOn.getProps().getOverride();
                parser.getCurParaStatus().borderStack.addFirst(parser.getCurParaStatus().last);
			}
            internal override void endElement(WordMLParser parser, System.String elementName)
            {
                // Unlike tblPr, leaving tblPrEx clears tablePropsOn instead of restoring it, so
                // table-property elements after this point have no target until another tblPr or
                // tblPrEx starts.
                parser.getCurParaStatus().tablePropsOn = null; 
                parser.getCurParaStatus().borderStack.removeFirst();
            }
		}
		internal class tblStyleColBandSizeControl:WordMLControl
		{
            internal override void startElement(WordMLParser parser, System.String elementName, OfficeMLAttributes attributes)
            {
                // The three style handlers share this lazy set-up. The first one to run creates
                // TableStyles and attaches it to TableStyleNormal, which must already exist at
                // that point; later runs reuse the same instance.
                if (parser.tableStylesOn == null)
                {
                    parser.tableStylesOn = new TableStyles();
                    parser.TableStyleNormal.setTblStyles(parser.tableStylesOn);
                }
                // The band size parses as a base-10 integer and needs w:val to be present and
                // numeric, or the parse throws.
                parser.tableStylesOn.setVertBandSize(Integer.parseInt(attributes.getValue("w:val"), 10));
			}
		}
		internal class tblStyleControl:WordMLControl
		{
            internal override void startElement(WordMLParser parser, System.String elementName, OfficeMLAttributes attributes)
			{
                String styleId = attributes.getValue("w:val");
                // The style id is looked up in the document header. An unknown id, or a missing
                // target element, returns without any change, so the target keeps whatever style
                // it had.
                ParaStyle paraStyle = parser.doc.getHeader().getStyle(styleId);
                if ((paraStyle == null) || (parser.getCurParaStatus().last == null))
                    return;
                // The id stored is the one returned by the header's ParaStyle, not the raw
                // attribute text.
                parser.getCurParaStatus().last.setStyle(paraStyle.getId());
			}
		}
		internal class tblStylePrControl:WordMLControl
		{
            internal override void startElement(WordMLParser parser, System.String elementName, OfficeMLAttributes attributes)
			{
                if (parser.tableStylesOn == null)
                {
                    parser.tableStylesOn = new TableStyles();
                    parser.TableStyleNormal.setTblStyles(parser.tableStylesOn);
                }
                // Each tblStylePr gets a fresh style, keyed by its w:type when endElement stores
                // it in tableStylesOn. A second entry with the same type goes through
                // setTableStyle again.
                parser.setProcessControl(WordMLParser.tblStylePrMap);
                // Every conditional style is created with the base name "Normal" and is then
                // renamed to its w:type, which later serves as its key in TableStyles.
                parser.tableStyleOn = new TableStyle(parser.doc, "Normal");
                parser.tableStyleOn.setName(attributes.getValue("w:type"));
				parser.getCurParaStatus().borderStack.addFirst(parser.tableStyleOn);
				parser.ParaStyleName = PARA_STYLE_TABLE_STYLE; 
			}
			
            internal override void endElement(WordMLParser parser, System.String elementName)
			{
				// The pop comes before filing the style, and tableStyleOn is cleared afterwards,
				// so a tcPr that follows outside any tblStylePr finds no style to target.
				parser.getCurParaStatus().borderStack.removeFirst();
				parser.tableStylesOn.setTableStyle(parser.tableStyleOn.getName(), parser.tableStyleOn);
				parser.tableStyleOn = null;
			}
		}
		internal class tblStyleRowBandSizeControl:WordMLControl
		{
            internal override void startElement(WordMLParser parser, System.String elementName, OfficeMLAttributes attributes)
            {
                if (parser.tableStylesOn == null)
                {
                    parser.tableStylesOn = new TableStyles();
                    parser.TableStyleNormal.setTblStyles(parser.tableStylesOn);
                }
                parser.tableStylesOn.setHorzBandSize(Integer.parseInt(attributes.getValue("w:val"), 10));
			}
		}
		internal class tblStyles_tcPrControl:WordMLControl
		{
			
            internal override void startElement(WordMLParser parser, System.String elementName, OfficeMLAttributes attributes)
			{
				// Cell-property children are then tagged with the table-cell paragraph style name.
				parser.ParaStyleName = PARA_STYLE_TABLE_CELL; 
				// Requires an enclosing tblStylePr; outside it tableStyleOn is null and this
				// throws.
				parser.getCurParaStatus().cellPropsOn = parser.tableStyleOn.getCellProps();
			}
		}
		internal class tblWControl:WordMLControl
		{
            internal override void startElement(WordMLParser parser, System.String elementName, OfficeMLAttributes attributes)
			{
				System.String type = attributes.getValue("w:type");
				System.String val = attributes.getValue("w:w");
				
				// The width is parsed as a float and truncated toward zero, so "5000.7" becomes
				// 5000. A missing w:w gives 0, and the w:type text is passed through as given,
				// which can be null.
				int iVal = (val != null) ? java.lang.Float.valueOf(val).intValue() : 0;
                parser.getCurParaStatus().last.width = new TableWidthProperty(type, Integer.valueOf(iVal));
			}
		}


		internal class tbl_bottomControl:WordMLControl
		{
            internal override void startElement(WordMLParser parser, System.String elementName, OfficeMLAttributes attributes)
			{
				System.String val = attributes.getValue("w:w");
				if (val == null)
				{
                    // A bottom margin without w:w is stored as 0 rather than left unset. Only the
                    // fourth padding argument is given, and the other three are passed as null.
                    parser.getCurParaStatus().last.setPadding(null, null, null, Integer.valueOf(0));
				}
				else
				{
					// The margin is parsed as a float and truncated, so "115.9" becomes 115.
					int padding = java.lang.Float.valueOf(val).intValue();
					parser.getCurParaStatus().last.setPadding(null, null, null, Integer.valueOf(padding));
				}
			}
		}
		internal class tbl_jcControl:WordMLControl
		{
            internal override void startElement(WordMLParser parser, System.String elementName, OfficeMLAttributes attributes)
            {
                // While a table is being built, jc sets the table's horizontal position and
                // returns. Only when tableOn is null does the same keyword become an alignment on
                // the current target element.
                if (parser.getCurParaStatus().tableOn != null)
                {
                    parser.getCurParaStatus().tableOn.positionHorizontal =
                        new HorzAlignProperty(HorzAlignProperty.parseDocxJustify(attributes.getValue("w:val")));
                    return;
                }
                parser.getCurParaStatus().last.setAlignment(new HorzAlignProperty(HorzAlignProperty.parseDocxJustify(attributes.getValue("w:val"))));
			}
		}
		internal class tbl_leftControl:WordMLControl
		{
            internal override void startElement(WordMLParser parser, System.String elementName, OfficeMLAttributes attributes)
			{
				System.String val = attributes.getValue("w:w");
				if (val == null)
				{
                    // This mirrors the bottom handler for the first padding argument. A missing
                    // w:w stores 0, and a value such as "108.5" is truncated to 108.
                    parser.getCurParaStatus().last.setPadding(Integer.valueOf(0), null, null, null);
				}
				else
				{
					int padding = java.lang.Float.valueOf(val).intValue();

                    parser.getCurParaStatus().last.setPadding(Integer.valueOf(padding), null, null, null);
				}
            }
        }
    }
}
