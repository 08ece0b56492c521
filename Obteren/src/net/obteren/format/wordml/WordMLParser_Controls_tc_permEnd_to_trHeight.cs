/*
 * Handles WordML elements from w:permEnd through w:tr, each as a WordMLControl subclass whose
 * startElement, addText or endElement the parser calls for its element. Each handler reads its
 * attributes and writes the result into state held by the parser: the current body and paragraph,
 * the cell properties, the block item's textbox, the current section and list, the table and row
 * being built, and the document header. These are all reached through static WordMLParser
 * accessors, so each handler only works while the enclosing element has set up that state. The
 * textbox and tr handlers also call setControls to swap in textboxMap or trMap, so their child
 * elements go to a different set of handlers. Enumerated string values such as alignment or wrap
 * modes are turned into small Integer codes before being stored.
 */
using System;

namespace net.obteren.format.wordml
{
    public partial class WordMLParser
    {
        // <w:permEnd w:id="1" w:edGrp="everyone"/>
        internal sealed partial class tc_permEndControl : WordMLControl
        {
            /// <summary>
            /// Builds the end marker with buildPermEnd and adds it straight to the current body
            /// when a body exists and already holds items. Otherwise the assertion call is made and
            /// the marker is added to listAddToPara on the paragraph status instead.
            /// </summary>
            internal override void startElement(WordMLParser parser, string name, net.obteren.format.wordml.WordMLParser.OfficeMLAttributes attrs)
            {
                net.obteren.document.element.word.ElementPermEnd permEnd = WordMLParser.buildPermEnd(attrs, 4);
                net.obteren.document.ListBody body = WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser));
                // A null body and an empty body both take the fallback branch, so the marker is
                // never the first item of a body.
                if ((null != body) && (0 != body.size()))
                {
                    body.add(permEnd);
                }
                else
                {
                    net.obteren.util.AssertException._assert(false);
                    WordMLParser.getParaStatus(parser).listAddToPara.add(permEnd);
                }
            }
        }

        // <w:permStart w:id="0" w:edGrp="everyone" w:displacedByCustomXml="next"/>
        private sealed  class tc_permStartControl : WordMLControl
        {
            /// <summary>
            /// Follows the same path as tc_permEndControl with buildPermStart. It calls TRAP.trap
            /// on entry, and its fallback branch adds the start marker to listAddToPara without an
            /// assertion.
            /// </summary>
            internal override void startElement(WordMLParser parser, string name, net.obteren.format.wordml.WordMLParser.OfficeMLAttributes attrs)
            {
                net.obteren.env.TRAP.trap();
                net.obteren.document.element.word.ElementPermStart permStart = WordMLParser.buildPermStart(attrs, 4);
                net.obteren.document.ListBody body = WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser));
                if ((null != body) && (0 != body.size()))
                {
                    body.add(permStart);
                }
                else
                {
                    WordMLParser.getParaStatus(parser).listAddToPara.add(permStart);
                }
            }
        }

        // <w:right w:w="115"/>
        private sealed class tc_rightControl : WordMLControl
        {
            internal override void startElement(WordMLParser parser, string name, net.obteren.format.wordml.WordMLParser.OfficeMLAttributes attrs)
            {
                string width = attrs.getValue("w:w");
                // Parsing through Float first lets a fractional width through, and intValue
                // truncates it, so "115.6" gives 115. A missing w:w gives 0, and a non-numeric one
                // throws NumberFormatException from Float.valueOf.
                java.lang.Integer padding = (null != width) ? java.lang.Integer.valueOf(java.lang.Float.valueOf(width).intValue()) : java.lang.Integer.valueOf(0);
                // The padding is passed in the third argument with null in the others, while
                // tc_topControl uses the second argument.
                WordMLParser.ParaStatus.getCellPropsOn(WordMLParser.getParaStatus(parser)).setPadding(null, null, padding, null);
            }
        }

        // <w:shd w:val="clear" w:color="auto" w:fill="0000FF"/>
        private sealed class tc_shdControl : WordMLControl
        {
            internal override void startElement(WordMLParser parser, string name, net.obteren.format.wordml.WordMLParser.OfficeMLAttributes attrs)
            {
                // The background colour comes from the shading attributes through parseShading and
                // applies to the current cell.
                WordMLParser.ParaStatus.getCellPropsOn(WordMLParser.getParaStatus(parser)).setBackground(WordMLParser.parseShading(parser, attrs));
            }
        }

        // <w:top w:w="0"/>
        private sealed class tc_topControl : WordMLControl
        {
            internal override void startElement(WordMLParser parser, string name, net.obteren.format.wordml.WordMLParser.OfficeMLAttributes attrs)
            {
                string width = attrs.getValue("w:w");
                // This uses the same conversion as tc_rightControl: the sample "0" and a missing
                // w:w both give 0.
                java.lang.Integer padding = (null != width) ? java.lang.Integer.valueOf(java.lang.Float.valueOf(width).intValue()) : java.lang.Integer.valueOf(0);
                // Only the second argument carries the value here, matching the top edge of the
                // cell.
                WordMLParser.ParaStatus.getCellPropsOn(WordMLParser.getParaStatus(parser)).setPadding(null, padding, null, null);
            }
        }

        // <w:textAlignment w:val="top"/>
        private sealed class textAlignmentControl : WordMLControl
        {
            internal override void startElement(WordMLParser parser, string name, net.obteren.format.wordml.WordMLParser.OfficeMLAttributes attrs)
            {
                string value = attrs.getValue("w:val");
                // Without w:val the handler returns early, and the paragraph's text alignment is
                // left as it was.
                if(null == value)
                return;

                int index = -1;
                // The hash only narrows the candidates, and each branch confirms the value with
                // equals. A different string that happens to share a hash leaves index at -1.
                int hash = java.lang.String.instancehelper_hashCode(value);
                if (hash != -1720785339)
                {
                    if (hash != -1383228885)
                    {
                        if (hash != -1364013995)
                        {
                            if (hash != 115029)
                            {
                                if ((hash == 3005871) && java.lang.String.instancehelper_equals(value, "auto"))
                                {
                                    index = 0;
                                }
                            }
                            else if (java.lang.String.instancehelper_equals(value, "top"))
                            {
                                index = 4;
                            }
                        }
                        else if (java.lang.String.instancehelper_equals(value, "center"))
                        {
                            index = 3;
                        }
                    }
                    else if (java.lang.String.instancehelper_equals(value, "bottom"))
                    {
                        index = 2;
                    }
                }
                else if (java.lang.String.instancehelper_equals(value, "baseline"))
                {
                    index = 1;
                }

                // The codes are auto 0, baseline 1, bottom 2, center 3 and top 4, so the sample
                // "top" stores 4. An unrecognised value leaves index at -1, matches no case and
                // stores nothing. The code goes to the current paragraph's properties, not to the
                // cell.
                switch (index)
                {
                    case 0:
                        WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setTextAlignment(java.lang.Integer.valueOf(0));
                        break;
                    case 1:
                        WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setTextAlignment(java.lang.Integer.valueOf(1));
                        break;
                    case 2:
                        WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setTextAlignment(java.lang.Integer.valueOf(2));
                        break;
                    case 3:
                        WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setTextAlignment(java.lang.Integer.valueOf(3));
                        break;
                    case 4:
                        WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setTextAlignment(java.lang.Integer.valueOf(4));
                        break;
                }
            }
        }

        // <v:textbox inset="0.017867717339888,0.017867717339888,0.017867717339888,0.017867717339888" style="mso-fit-shape-to-text:t">
        private sealed class textboxControl : WordMLControl
        {
            internal override void startElement(WordMLParser parser, string name, net.obteren.format.wordml.WordMLParser.OfficeMLAttributes attrs)
            {
                // textboxOn must already be set on the block item. If it is not, the method
                // returns before reading any attribute, so setControls is also skipped and the
                // control map stays unchanged.
                net.obteren.document.element.word.ElementTextbox textbox = WordMLParser.getBlockItem(parser).textboxOn;
                if(null == textbox)
                {
                    return;
                }

                string id = attrs.getValue("id");
                // An empty id is skipped just like a missing one, so an id set earlier is not
                // overwritten.
                if ((null != id) && (0 < java.lang.String.instancehelper_length(id)))
                {
                    textbox.getId().setValue(id);
                }

                string inset = attrs.getValue("inset");
                if ((null != inset) && (0 < java.lang.String.instancehelper_length(inset)))
                {
                    java.lang.Integer insetLeft = null;
                    java.lang.Integer insetTop = null;
                    java.lang.Integer insetRight = null;
                    java.lang.Integer insetBottom = null;
                    // The tokenizer starts with whitespace delimiters, and the first
                    // nextToken(",") switches it to commas for the rest of the scan. Each
                    // hasMoreTokens check after that therefore looks for further comma-separated
                    // values.
                    java.util.StringTokenizer insetTokens = new java.util.StringTokenizer(inset);
                    // Values fill the sides in the order left, top, right, bottom. A list with two
                    // values sets left and top and leaves right and bottom null. Each token passes
                    // through TrimUnits before it becomes an Integer.
                    if (insetTokens.hasMoreTokens())
                    {
                        insetLeft = java.lang.Integer.valueOf(WordMLParser.TrimUnits(insetTokens.nextToken(",")));
                    }

                    if (insetTokens.hasMoreTokens())
                    {
                        insetTop = java.lang.Integer.valueOf(WordMLParser.TrimUnits(insetTokens.nextToken(",")));
                    }

                    if (insetTokens.hasMoreTokens())
                    {
                        insetRight = java.lang.Integer.valueOf(WordMLParser.TrimUnits(insetTokens.nextToken(",")));
                    }

                    if (insetTokens.hasMoreTokens())
                    {
                        insetBottom = java.lang.Integer.valueOf(WordMLParser.TrimUnits(insetTokens.nextToken(",")));
                    }

                    // Whenever the inset attribute is non-empty, a new EdgeProperty replaces any
                    // inset set before.
                    WordMLParser.getBlockItem(parser).textboxOn.inset = new net.obteren.document.element.drawing.EdgeProperty(insetLeft, insetTop, insetRight, insetBottom);
                }

                string insetMode = attrs.getValue("insetmode");
                if ((null != insetMode) && (0 < java.lang.String.instancehelper_length(insetMode)))
                {
                    net.obteren.env.TRAP.trap();

                    int index = -1;
                    int hash = java.lang.String.instancehelper_hashCode(insetMode);
                    // As with text alignment, the hash narrows the choice and equals confirms it.
                    // "auto" sets inset mode auto to true and "custom" sets it to false.
                    if (hash != -1349088399)
                    {
                        if ((hash == 3005871) && java.lang.String.instancehelper_equals(insetMode, "auto"))
                        {
                            index = 0;
                        }
                    }
                    else if (java.lang.String.instancehelper_equals(insetMode, "custom"))
                    {
                        index = 1;
                    }

                    switch (index)
                    {
                        case 0:
                            textbox.getInsetModeAuto().setValue(true);
                            break;
                        case 1:
                            textbox.getInsetModeAuto().setValue(false);
                            break;
                        // Any other value only reaches the trap, and the textbox's inset-mode flag
                        // is not changed.
                        default:
                            net.obteren.env.TRAP.trap();
                            break;
                    }
                }

                string style = attrs.getValue("style");
                if (null != style)
                {
                    // The whole style string is first handed to Add_ElementBorder_ElementShading.
                    // It is then scanned again here for the entries specific to the textbox.
                    WordMLParser.Add_ElementBorder_ElementShading(parser, textbox, style);
                    // As with inset, the first nextToken(";") switches the delimiters to ';', so
                    // each entry is one name:value pair.
                    java.util.StringTokenizer styleTokens = new java.util.StringTokenizer(style);
                    while (styleTokens.hasMoreTokens())
                    {
                        string entry = styleTokens.nextToken(";");
                        // The character code 58 is ':'. The name is the text before the first
                        // colon and the value is the text after it, so "v-text-anchor:middle"
                        // gives the name "v-text-anchor" and the value "middle".
                        int colon = java.lang.String.instancehelper_indexOf(entry, 58);
                        string styleName = java.lang.String.instancehelper_substring(entry, 0, colon);
                        string styleValue = java.lang.String.instancehelper_substring(entry, colon + 1);
                        if (java.lang.String.instancehelper_equals(styleName, "mso-fit-shape-to-text"))
                        {
                            // This accepts anything isOnValue treats as on, plus "t", so the
                            // sample "mso-fit-shape-to-text:t" stores true.
                            textbox.getFitShapeToText().setValue((WordMLParser.isOnValue(styleValue) || java.lang.String.instancehelper_equals(styleValue, "t")));
                        }
                        else if (java.lang.String.instancehelper_equals(styleName, "mso-next-textbox"))
                        {
                            textbox.getNextTextbox().setValue(styleValue);
                        }
                        else if (java.lang.String.instancehelper_equals(styleName, "v-text-anchor"))
                        {
                            // The anchor and layout-flow values are passed as raw strings to their
                            // property constructors. This handler does no checking of its own.
                            WordMLParser.getBlockItem(parser).textboxOn.textAnchor = new net.obteren.document.element.word.TextAnchorProperty(styleValue);
                        }
                        else if (java.lang.String.instancehelper_equals(styleName, "layout-flow"))
                        {
                            WordMLParser.getBlockItem(parser).textboxOn.setLayoutFlow(new net.obteren.document.element.word.LayoutFlowProperty(styleValue));
                        }
                        else if (net.obteren.env.TRAP.isDebugMode())
                        {
                            bool known = false;
                            string[] knownStyles = WordMLParser.getKnownTextboxStyles();
                            int count = knownStyles.Length;
                            for (int styleIndex = 0; styleIndex < count; styleIndex++)
                            {
                                string knownStyle = knownStyles[styleIndex];
                                if (java.lang.String.instancehelper_equals(knownStyle, styleName))
                                {
                                    known = true;
                                    break;
                                }
                            }

                            net.obteren.env.TRAP.trap(!known);
                        }
                    }
                }

                // Because the map is swapped only after the attributes are applied, the textbox's
                // child elements are dispatched through textboxMap.
                WordMLParser.setControls(parser, WordMLParser.textboxMap);
            }
        }

        // <w:tightWrap w:val="allLines"/>
        private sealed class textboxTightWrapControl : WordMLControl
        {
            internal override void startElement(WordMLParser parser, string name, net.obteren.format.wordml.WordMLParser.OfficeMLAttributes attrs)
            {
                string value = attrs.getValue("w:val");
                // Without w:val the handler returns, and the current tight-wrap setting stays as
                // it was.
                if(null == value)
                return;
                int index = -1;
                int hash = java.lang.String.instancehelper_hashCode(value);
                if (hash != -1264930672)
                {
                    if (hash != -531944842)
                    {
                        if (hash != 3387192)
                        {
                            if (hash != 1316018641)
                            {
                                if ((hash == 1780400606) && java.lang.String.instancehelper_equals(value, "allLines"))
                                {
                                    index = 1;
                                }
                            }
                            else if (java.lang.String.instancehelper_equals(value, "firstAndLastLine"))
                            {
                                index = 2;
                            }
                        }
                        else if (java.lang.String.instancehelper_equals(value, "none"))
                        {
                            index = 0;
                        }
                    }
                    else if (java.lang.String.instancehelper_equals(value, "lastLineOnly"))
                    {
                        index = 4;
                    }
                }
                else if (java.lang.String.instancehelper_equals(value, "firstLineOnly"))
                {
                    index = 3;
                }

                // The codes are none 0, allLines 1, firstAndLastLine 2, firstLineOnly 3 and
                // lastLineOnly 4, so the sample "allLines" stores 1. An unmatched value stores
                // nothing. The code goes to the current paragraph's properties.
                switch (index)
                {
                    case 0:
                        WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setTextboxTightWrap(java.lang.Integer.valueOf(0));
                        break;
                    case 1:
                        WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setTextboxTightWrap(java.lang.Integer.valueOf(1));
                        break;
                    case 2:
                        WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setTextboxTightWrap(java.lang.Integer.valueOf(2));
                        break;
                    case 3:
                        WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setTextboxTightWrap(java.lang.Integer.valueOf(3));
                        break;
                    case 4:
                        WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setTextboxTightWrap(java.lang.Integer.valueOf(4));
                        break;
                }
            }
        }

        // <w:textDirection w:val="tbRl"/>
        private sealed class textDirectionControl : WordMLControl
        {
            internal override void startElement(WordMLParser parser, string name, net.obteren.format.wordml.WordMLParser.OfficeMLAttributes attrs)
            {
                // A missing w:val is passed on as null to assignTextDirection.
                WordMLParser.ParaStatus.getCellPropsOn(WordMLParser.getParaStatus(parser)).setTextDirection(WordMLParser.assignTextDirection(attrs.getValue("w:val")));
            }
        }

        private sealed class TitleControl : WordMLControl
        {
            /// <summary>
            /// An element's text can arrive over several addText calls, so each piece is appended
            /// to the title already on the header instead of replacing it.
            /// </summary>
            internal override void addText(WordMLParser parser, string name, string text)
            {
                parser.doc.getHeader().setTitle(new java.lang.StringBuilder().append(parser.doc.getHeader().getTitle()).append(text).toString());
            }
        }

//					<w:titlePg/>
//					<w:titlePg w:val="off"/>
//					<w:titlePg w:val="on"/>
//					<w:titlePg w:val="0"/>
//					<w:titlePg w:val="1"/>
        private sealed class titlePgControl : WordMLControl
        {
            internal override void startElement(WordMLParser parser, string name, net.obteren.format.wordml.WordMLParser.OfficeMLAttributes attrs)
            {
                string value = attrs.getValue("w:val");
                // A bare <w:titlePg/> with no w:val means on. Any explicit value goes through
                // isOnValue, which covers "on"/"off" and "1"/"0".
                if (null == value)
                {
                    WordMLParser.getCurrentSection(parser).getTitlePage().setValue(true);
                    return;
                }

                WordMLParser.getCurrentSection(parser).getTitlePage().setValue(WordMLParser.isOnValue(value));
            }
        }

        private sealed class tmplControl : WordMLControl
        {
            internal override void startElement(WordMLParser parser, string name, net.obteren.format.wordml.WordMLParser.OfficeMLAttributes attrs)
            {
                // w:val is parsed as a hexadecimal long and then narrowed to int, so "FFFFFFFF"
                // gives 4294967295 and is stored as -1. A missing or non-hex value throws
                // NumberFormatException from parseLong. The result goes to the list returned by
                // getListOn.
                WordMLParser.getListOn(parser).setTemplateId((int)java.lang.Long.parseLong(attrs.getValue("w:val"), 16));
            }
        }
        private sealed class trackRevisionsControl : WordMLControl
        {
            /// <summary>
            /// trackRevisionsControl - element "w:trackRevisions" fields.
            ///          Example: &lt;w:trackRevisions/&gt;
            /// </summary>
            /// <param name="name">Example: "w:trackRevisions"</param>
            /// <param name="attrs">Never null</param>
            internal override void startElement(WordMLParser parser, string name, net.obteren.format.wordml.WordMLParser.OfficeMLAttributes attrs)
            {
                // The element's presence alone sets the flag, and no attribute is read.
                parser.doc.getHeader().setTrackRevisions(true);
            }
        }

        private sealed class trControl : WordMLControl
        {
            internal override void startElement(WordMLParser parser, string name, net.obteren.format.wordml.WordMLParser.OfficeMLAttributes attrs)
            {
                // The map is switched to trMap first, so the elements inside the row go to the row
                // handlers.
                WordMLParser.setControls(parser, WordMLParser.trMap);
                // The row is sized from the current table's getTrueNumColumns, so a table must
                // already be open when w:tr starts. rowOn is assigned before addRow because the
                // row is read back through getRowOn.
                WordMLParser.getParaStatus(parser).rowOn = new net.obteren.document.element.table.ElementRow(WordMLParser.ParaStatus.getTableOn(WordMLParser.getParaStatus(parser)).getTrueNumColumns());
                WordMLParser.ParaStatus.getTableOn(WordMLParser.getParaStatus(parser)).addRow(WordMLParser.ParaStatus.getRowOn(WordMLParser.getParaStatus(parser)));
            }

            internal override void endElement(WordMLParser parser, string name)
            {
                // Clearing rowOn when the row ends leaves no current row until the next w:tr
                // starts.
                WordMLParser.getParaStatus(parser).rowOn = null;
            }
        }

        internal sealed partial class trHeightControl : WordMLControl
        {
        }
    }
}
