/*
 * Handlers for individual workbook XML elements, called by the parser as each element opens and
 * closes. Each startElement reads attributes into state shared on the XlsxParser (current
 * differential table style, pending fill, border and font fields, the sheet table), and many then
 * call setProcessControl with a child map so nested elements reach their own handlers. The
 * endElement methods run after the children and finish that state: gradient fills get their final
 * colour, border elements turn the collected style, width and colour into a Border, and a graphic
 * frame hands its buffered XML to the chart being built.
 */
using System.Diagnostics;
using net.obteren.document;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.format;
using net.obteren.util;

namespace net.obteren.format.xlsx
{
    /**
     * Parser for *.XLSX (Office 2007) template files (Excel workbook, short 'sheet').
     */
    public partial class XlsxParser
    {

        /**
         * Reads a gradient fill into the current table style or theme data.
         */
        internal partial class excel_gradientFillControl : XlsxControl
        {

            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // Each of degree, left, top, right and bottom is parsed only when present, so an
                // absent attribute becomes null rather than 0; degree="90" becomes a boxed 90.0.
                Background background = new Background(attributes.getValue("type"), (attributes.getValue("degree") != null) ? java.lang.Double.valueOf(java.lang.Double.parseDouble(attributes.getValue("degree"))) : null,
                        (attributes.getValue("left") != null) ? java.lang.Double.valueOf(java.lang.Double.parseDouble(attributes.getValue("left"))) : null, (attributes.getValue("top") != null) ? java.lang.Double.valueOf(java.lang.Double.parseDouble(attributes.getValue("top"))) : null,
                        (attributes.getValue("right") != null) ? java.lang.Double.valueOf(java.lang.Double.parseDouble(attributes.getValue("right"))) : null, (attributes.getValue("bottom") != null) ? java.lang.Double.valueOf(java.lang.Double.parseDouble(attributes.getValue("bottom"))) : null);
                // The fill goes to the differential table style's cell properties when one is
                // being read, otherwise to parser.fillOn; endElement must make the same choice to
                // find the same object again.
                if (parser.dxfTableStyleOn != null) {
                    parser.dxfTableStyleOn.getCellProps().setBackground(background);
                } else
                    parser.fillOn = background;

                // Nested elements go through excel_gradientFillMap, and endElement reads the last
                // gradient stop, so at least one stop is expected to be on this background by the
                // time the element closes.
                parser.setProcessControl(parser.excel_gradientFillMap);
            }

            /**
             * Called at the end of parsing this node.
             */
            internal override void endElement(XlsxParser parser, string nodeName)
            {
                Background background;
                // The background is fetched again here rather than kept from startElement, so
                // whatever object is stored in that slot when the element closes is the one
                // updated.
                if (parser.dxfTableStyleOn != null) {
                    background = parser.dxfTableStyleOn.getCellProps().getBackground();
                } else
                    background = parser.fillOn;

                // Holds only if startElement stored a background and dxfTableStyleOn has not
                // switched between null and non-null since then.
                Debug.Assert(background != null);
                // Makes a copy with only the second override argument set, to the colour of the
                // last gradient stop; every other argument is passed as null.
                background = background.dupWithOverrides(null, background.getLastGradientStop().getColor(), null, null, null,
                        null);
                // The copy is written back to the same slot it was read from, replacing the
                // original object.
                if (parser.dxfTableStyleOn != null) {
                    parser.dxfTableStyleOn.getCellProps().setBackground(background);
                } else
                    parser.fillOn = background;
            }
        }

        internal class excel_graphicControl : XlsxControl
        {
            /// <summary>
            /// The parser passed at construction, used only to look up the child map;
            /// setProcessControl is still called on the parser given to startElement.
            /// </summary>
            internal XlsxParser outerParser;

            internal excel_graphicControl(XlsxParser parser) : base(parser)
            {
                outerParser = parser;
            }

            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // Only redirects nested elements to excel_a_graphic; this element keeps no state
                // of its own.
                parser.setProcessControl(outerParser.excel_a_graphic);
            }
        }

        internal class excel_graphicDataControl : XlsxControl
        {
            internal XlsxParser outerParser;

            internal excel_graphicDataControl(XlsxParser parser) : base(parser)
            {
                outerParser = parser;
            }

            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // Only redirects nested elements to excel_a_graphicData.
                parser.setProcessControl(outerParser.excel_a_graphicData);
            }
        }

        internal class excel_graphicFrameControl : XlsxControl
        {
            internal XlsxParser outerParser;

            internal excel_graphicFrameControl(XlsxParser parser) : base(parser)
            {
                outerParser = parser;
            }

            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // Starts buffering the raw XML of this frame so that endElement can either hand it
                // to a chart or throw it away.
                try {
                    // save data away and start buffering xml in case we need it
                    parser.reader.startFragment();
                } catch (java.io.IOException e) {
                    // I/O failures are rethrown as parse errors carrying the element stack path
                    // and element count, to show where in the template they happened.
                    throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
                }
                parser.setProcessControl(outerParser.excel_xdr_graphicFrame);
            }

            /**
             * Called at the end of parsing this node.
             */
            internal override void endElement(XlsxParser parser, string nodeName)
            {
                try {
                    // With no chart in progress the buffered fragment is closed and dropped;
                    // otherwise completeFragment returns the buffered XML, which is stored on the
                    // chart as its drawing element.
                    if (parser.chartOn == null) {
                        TRAP.trap();
                        parser.reader.closeFragment();
                    } else {
                        string mlXml = parser.reader.completeFragment();
                        parser.chartOn.setOoxmlDrawingElement(mlXml);
                    }
                } catch (java.io.IOException e) {
                    throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
                }
            }
        }

        internal class excel_headerFooterControl : XlsxControl
        {
            internal XlsxParser outerParser;

            internal excel_headerFooterControl(XlsxParser parser) : base(parser)
            {
                outerParser = parser;
            }

            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // Only "1" or "true" turns facing pages on; "0", "false", any other value or a
                // missing attribute leaves the header setting as it was, and never turns it off.
                string val = attributes.getValue("differentOddEven");
                if (val != null) {
                    if (val.Equals("1") || val.Equals("true"))
                        XlsxParser.getDocHeader(parser).setFacingPages(true);
                }

                val = (attributes.getValue("differentFirst"));
                // Same rule for differentFirst, applied to the title page of the sheet being read,
                // so parser.sheetOn must be set before this element.
                if (val != null) {
                    if (val.Equals("1") || val.Equals("true"))
                        parser.sheetOn.getTitlePage().setValue(true);
                }

                // Header and footer text elements inside are handled through
                // excel_headerFooterMap.
                parser.setProcessControl(outerParser.excel_headerFooterMap);
            }
        }

        internal class excel_horizontalControl : XlsxControl
        {
            internal XlsxParser outerParser;

            internal excel_horizontalControl(XlsxParser parser) : base(parser)
            {
                outerParser = parser;
            }

            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // Precedence is cleared before the attributes are applied, and the
                // differential-style or default handler is picked with the same dxfTableStyleOn
                // test used for fills.
                parser.clearHorizontalPrecedence();
                if (parser.dxfTableStyleOn != null) {
                    parser.dxfBgHandlingHorizontal(attributes);
                }
                else {
                    parser.defaultBgHandlingHorizontal(attributes);
                }
            }

            /**
             * Called at the end of parsing this node.
             */
            internal override void endElement(XlsxParser parser, string nodeName)
            {
                // Built once the element closes, from whatever borderStyle, borderWidth and
                // borderColor hold then; a set borderStyle takes the six-argument constructor with
                // three nulls, otherwise borderType is used with the same width and colour.
                if (parser.borderStyle != null) {
                    parser.brdrHorizontal = new Border(parser.borderStyle, parser.borderWidth, parser.borderColor, null, null, null);
                } else {
                    parser.brdrHorizontal = new Border(parser.borderType, parser.borderWidth, parser.borderColor);
                }
            }


        }

        /**
         * Xlsx parser logic to process input hyperlink data.
         */
        internal class excel_hyperlinkControl : XlsxControl
        {
            internal XlsxParser outerParser;

            internal excel_hyperlinkControl(XlsxParser parser) : base(parser)
            {
                outerParser = parser;
            }

            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                ElementRow row;
                ElementCell cell;
                // ref is required here, since IndexOf is called on it without a null check.
                string reference = attributes.getValue("ref");
                // A range such as "B2:D4" attaches the hyperlink only to its first cell,
                // coords[0]; a single reference such as "B2" is turned into a point directly.
                if (reference.IndexOf(':') != -1) {
                    ExcelReference.Cell[] coords = ExcelReference.parseFormula(reference);
                    row = parser.sheetTable.getRow(coords[0].getY().getDimen());
                    // getTrueCell is used in both branches to pick the cell at that column of the
                    // row.
                    cell = row.getTrueCell(coords[0].getX().getDimen());
                } else {
                    PointInt coords = (new ExcelReference.Cell(reference)).getPoint();
                    row = parser.sheetTable.getRow(coords.getY());
                    cell = row.getTrueCell(coords.getX());
                }
                string display = attributes.getValue("display");
                string tooltip = attributes.getValue("tooltip");

                // internal links are handled differently (don't need to be found).
                string location = attributes.getValue("location");
                // A non-empty location makes an in-workbook link, built with kind 3 and returned
                // early, so no relationship lookup happens; an empty string counts as absent.
                if ((location != null) && (location.Length > 0)) {
                    cell.setHyperlink(new net.obteren.document.Hyperlink(3, location, display, tooltip));
                    return;
                }
                // figure out the target file/url/location
                string rid = attributes.getValue("r:id");
                // Otherwise the r:id attribute is looked up in the current part's relationships,
                // and its target becomes a kind-1 hyperlink; a link with neither location nor r:id
                // reaches this lookup with a null id.
                string target = parser.xlsxFile.getPartRelationship(rid).getTarget();
                cell.setHyperlink(new net.obteren.document.Hyperlink(1, target, display, tooltip));

            }
        }

        /**
         * Xlsx parser entry point for hyperlinks.
         */
        internal class excel_hyperlinksControl : XlsxControl
        {
            internal XlsxParser outerParser;

            internal excel_hyperlinksControl(XlsxParser parser) : base(parser)
            {
                outerParser = parser;
            }


            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // The individual hyperlink elements are handled through excel_hyperlinksMap.
                parser.setProcessControl(outerParser.excel_hyperlinksMap);
            }
        }

        internal class excel_iControl : XlsxControl
        {
            internal XlsxParser outerParser;

            internal excel_iControl(XlsxParser parser) : base(parser)
            {
                outerParser = parser;
            }

            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // The val attribute goes through isTrue and is stored boxed, so fontItalic holds
                // the result even when it is false.
                parser.fontItalic = java.lang.Boolean.valueOf(outerParser.isTrue(attributes.getValue("val")));
            }
        }

        internal class excel_leftControl : XlsxControl
        {
            internal XlsxParser outerParser;

            internal excel_leftControl(XlsxParser parser) : base(parser)
            {
                outerParser = parser;
            }

            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // Same precedence reset and handler choice as for horizontal borders.
                parser.clearHorizontalPrecedence();
                if (parser.dxfTableStyleOn != null) {
                    parser.dxfBgHandlingHorizontal(attributes);
                }
                else {
                    parser.defaultBgHandlingHorizontal(attributes);
                }
            }

            /**
             * Called at the end of parsing this node.
             */
            internal override void endElement(XlsxParser parser, string nodeName)
            {
                // Same construction as for horizontal borders, stored in brdrLeft instead.
                if (parser.borderStyle != null) {
                    parser.brdrLeft = new Border(parser.borderStyle,
                            parser.borderWidth, parser.borderColor, null, null, null);
                } else {
                    parser.brdrLeft = new Border(parser.borderType,
                            parser.borderWidth, parser.borderColor);
                }
            }

        }

        /**
         * Xlsx parser logic to process input mergecells data.
         */
        internal class excel_mergeCellsControl : XlsxControl
        {
            internal XlsxParser outerParser;

            internal excel_mergeCellsControl(XlsxParser parser) : base(parser)
            {
                outerParser = parser;
            }


            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // The individual merge ranges are handled through excel_mergeCellsMap.
                parser.setProcessControl(outerParser.excel_mergeCellsMap);
            }
        }

        internal class excel_nameControl : XlsxControl
        {
            internal XlsxParser outerParser;

            internal excel_nameControl(XlsxParser parser) : base(parser)
            {
                outerParser = parser;
            }


            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // Sets the font name on the font object being built, so parser.fontFont must
                // already exist when this element is read.
                parser.fontFont.setName((attributes.getValue("val")));
            }
        }

        internal class excel_numFmtControl : XlsxControl
        {
            internal XlsxParser outerParser;

            internal excel_numFmtControl(XlsxParser parser) : base(parser)
            {
                outerParser = parser;
            }

            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // Inside a differential table style the format becomes that style's own
                // XlsNumberFormat; otherwise it is registered in the workbook table under its id,
                // so numFmtId="164" with formatCode="0.00%" is added there as entry 164.
                if (parser.dxfTableStyleOn != null) {
                    // numFmtId must be present and an integer, because parseInt is applied to it
                    // directly in both branches.
                    int id = java.lang.Integer.parseInt(attributes.getValue("numFmtId"));
                    string val = attributes.getValue("formatCode");
                    XlsNumberFormat fmt = new XlsNumberFormat(id, val);
                    parser.dxfTableStyleOn.setNumberFormat(fmt);
                } else {
                    parser.getWorkbook().addNumberFormat(java.lang.Integer.parseInt(attributes.getValue("numFmtId")), attributes.getValue("formatCode"));
                }
            }
        }

        internal class excel_numFmtsControl : XlsxControl
        {
            internal XlsxParser outerParser;

            internal excel_numFmtsControl(XlsxParser parser) : base(parser)
            {
                outerParser = parser;
            }

            /**
             * Called at the begining of parsing this node.
             */
            internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
            {
                // The individual numFmt elements are handled through excel_numFmtsMap, which sends
                // them to excel_numFmtControl.
                parser.setProcessControl(outerParser.excel_numFmtsMap);
            }
        }

        internal partial class excel_nvPicPrControl : XlsxControl
        {
            /// <summary>
            /// Holds the owning parser, like the outerParser fields of the other handlers.
            /// </summary>
            internal XlsxParser outerParser;
        }
    }
}
