/*
 * Handles individual WordprocessingML elements for the parser: each control class overrides
 * startElement, and sometimes endElement, to read the element's attributes and update either the
 * parser's state or the document model. The footnote and footer controls save the paragraph
 * status, table level and marks, point the body being filled at a new footnote or page header, and
 * swap the active control map so child elements reach a different set of handlers. They restore
 * that state when the element ends. The footnote-properties, footnotes, graphic and graphicData
 * controls only swap the control map. The remaining controls copy one attribute into the current
 * section, row, table, cell or footnote property, often through java.lang.Integer.parseInt, which
 * throws on a missing or non-numeric value.
 */
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.word;
using net.obteren.tags;

using System;

namespace net.obteren.format.wordml
{
    public partial class WordMLParser
    {
        /// <summary>
        /// Links a footer part, found by its r:id relationship, to the current section, and picks a
        /// numbered slot from w:type and the document's facing-pages setting.
        /// </summary>
        internal class footerReferenceControl : WordMLParser.WordMLControl
        {
            /// <summary>
            /// The internal constructor takes an AccessMarker it never reads and chains to the
            /// private one, which passes null to the base control; every control in this file
            /// follows this pattern.
            /// </summary>
            internal footerReferenceControl(AccessMarker a) : this()
            {
            }

            private footerReferenceControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // The default is slot 4 without facing pages and 6 with them; the branches below
                // then override it from w:type.
                int d = !a.getDocument().getHeader().isFacingPages() ? 4 : 6;
                string e = c.getValue("w:type");
                // Worked cases: "first" gives 5, "even" gives 7 and "odd" gives 6, whatever the
                // facing-pages setting.
                if ("first".Equals(e))
                {
                    d = 5;
                }
                else
                {
                    if ("even".Equals(e))
                    {
                        d = 7;
                    }
                    else
                    {
                        if ("odd".Equals(e))
                        {
                            d = 6;
                        }
                        else
                        {
                            // Any other or missing type gives 4 without facing pages; with facing
                            // pages the value stays 6.
                            if (!a.getDocument().getHeader().isFacingPages())
                            {
                                d = 4;
                            }
                            else
                            {
                                // The trap call receives true only when the type is something
                                // other than "default", so "default" passes through silently.
                                net.obteren.env.TRAP.trap(!"default".Equals(e));
                            }
                        }
                    }
                }

                // Without an r:id nothing is attached, so the computed slot is discarded.
                string f = c.getValue("r:id");
                if (f != null)
                {
                    PageHeader g = a.docxFile.getHeader(f);
                    // The part is parented to the section before it is stored, so it refers to the
                    // section that will own it.
                    g.setParent(WordMLParser.getCurrentSection(a));
                    WordMLParser.getCurrentSection(a).setHeader(d, g);
                }
            }
        }

        internal class footnoteControl : WordMLParser.WordMLControl
        {
            internal footnoteControl(AccessMarker a) : this()
            {
            }

            private footnoteControl() : base(null)
            {
            }

            /// <summary>
            /// Opens a footnote: body content that follows is collected into a new ElementFootnote
            /// until the matching endElement restores the outer context.
            /// </summary>
            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // The three saves must come before anything below changes that state, because
                // endElement restores exactly what is saved here.
                WordMLParser.saveParaStatus(a);
                WordMLParser.saveTableLevel(a);
                WordMLParser.saveMarks(a);
                // The marks are cleared only after saveMarks has copied them, so run marks from
                // the surrounding text do not carry into the footnote and the outer marks return
                // at the end.
                a.marksOn.clear();
                // The w:id attribute must be numeric; parseInt throws otherwise.
                var d = new ElementFootnote(java.lang.Integer.parseInt(c.getValue("w:id")));
                d.setDocxType(c.getValue("w:type"));
                // The footnote is registered in the document header at once, which
                // footnoteRefControl depends on when it looks up the last footnote added.
                a.doc.getHeader().addFootnote(d);
                // From here on, paragraph content is added to the footnote's body instead of the
                // previous target.
                WordMLParser.ParaStatus.setBodyOn(WordMLParser.getParaStatus(a), d.getElementBody());
                WordMLParser.ParaStatus.setMode(WordMLParser.getParaStatus(a), 4);
                WordMLParser.setControls(a, WordMLParser.footnoteMap);
            }

            internal override void endElement(WordMLParser a, string b)
            {
                WordMLParser.restoreParaStatus(a);
                WordMLParser.restoreTableLevel(a);
                WordMLParser.restoreMarks(a);
            }
        }

        internal class footnotePrControl : WordMLParser.WordMLControl
        {
            internal footnotePrControl(AccessMarker a) : this()
            {
            }

            private footnotePrControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // Only reroutes child elements of footnote properties to footnotePrMap; the
                // element itself stores nothing.
                WordMLParser.setControls(a, WordMLParser.footnotePrMap);
            }
        }

        internal class footnoteRefControl : WordMLParser.WordMLControl
        {
            internal footnoteRefControl(AccessMarker a) : this()
            {
            }

            private footnoteRefControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // Takes the footnote most recently added to the header, which is the one whose
                // body is currently being parsed. With one footnote registered, the index is 0.
                ElementFootnote d = a.doc.getHeader().getFootnoteByIndex(a.doc.getHeader().getNumFootnotes() - 1);
                // When no footnote is found, the reference mark is dropped rather than added.
                if (d != null)
                {
                    WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(a)).add(new ElementFootnoteRef(d.getId()));
                }
            }
        }

        internal class footnoteReferenceControl : WordMLParser.WordMLControl
        {
            internal footnoteReferenceControl(AccessMarker a) : this()
            {
            }

            private footnoteReferenceControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // Records a footnote reference at the current point in the running text, keyed by
                // the numeric w:id.
                var d = new ElementFootnoteReference(java.lang.Integer.parseInt(c.getValue("w:id")));
                String e = c.getValue("w:customMarkFollows");
                // The custom-mark flag is set only when the attribute is present and non-empty;
                // otherwise the reference keeps its default.
                if (e != null && e.Length > 0)
                {
                    d.getCustomMarkFollow().setValue(WordMLParser.isOnValue(e));
                }

                WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(a)).add(d);
            }
        }

        internal class FootnotesControl : WordMLParser.WordMLControl
        {
            internal FootnotesControl(AccessMarker a) : this()
            {
            }

            private FootnotesControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // The base handling runs before the map switch, so it still sees the controls that
                // were active when the element opened.
                base.startElement(a, b, c);
                WordMLParser.setControls(a, WordMLParser.footnotesMap);
            }
        }

        internal class footnote_footnoteControl : WordMLParser.WordMLControl
        {
            internal footnote_footnoteControl(AccessMarker a) : this()
            {
            }

            private footnote_footnoteControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // Each footnote element under the footnote properties adds one id to the section's
                // footnote property.
                String d = c.getValue("w:id");
                if (d == null || d.Length == 0)
                {
                    // A missing or empty id hits the trap and is then recorded as 0, so the entry
                    // is still counted.
                    net.obteren.env.TRAP.trap();
                    WordMLParser.getFootnoteProperty(a).addFootnote(0);
                }
                else
                {
                    WordMLParser.getFootnoteProperty(a).addFootnote(java.lang.Integer.parseInt(d));
                }
            }
        }

        internal class footnote_numFmtControl : WordMLParser.WordMLControl
        {
            internal footnote_numFmtControl(AccessMarker a) : this()
            {
            }

            private footnote_numFmtControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                FootnoteProperty d = WordMLParser.getFootnoteProperty(a);
                // The numbering format replaces any earlier value and is kept as the raw w:val
                // string wrapped in a NumberFormatProperty.
                d.numFmt = new NumberFormatProperty(c.getValue("w:val"));
            }
        }

        internal class footnote_numRestartControl : WordMLParser.WordMLControl
        {
            internal footnote_numRestartControl(AccessMarker a) : this()
            {
            }

            private footnote_numRestartControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // The restart rule is passed on as the raw attribute string, with no parsing here.
                WordMLParser.getFootnoteProperty(a).setDocxNumRestart(c.getValue("w:val"));
            }
        }

        internal class footnote_numStartControl : WordMLParser.WordMLControl
        {
            internal footnote_numStartControl(AccessMarker a) : this()
            {
            }

            private footnote_numStartControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // The starting number is parsed as an integer; a missing w:val makes parseInt
                // throw.
                WordMLParser.getFootnoteProperty(a).getNumStart().setValue(java.lang.Integer.parseInt(c.getValue("w:val")));
            }
        }

        internal class footnote_posControl : WordMLParser.WordMLControl
        {
            internal footnote_posControl(AccessMarker a) : this()
            {
            }

            private footnote_posControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                WordMLParser.getFootnoteProperty(a).setDocxPos(c.getValue("w:val"));
            }
        }

        internal class formProtControl : WordMLParser.WordMLControl
        {
            internal formProtControl(AccessMarker a) : this()
            {
            }

            private formProtControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // Sets the current section's form-protection flag from w:val as interpreted by
                // isOnValue.
                WordMLParser.getCurrentSection(a).getFormProt().setValue(WordMLParser.isOnValue(c.getValue("w:val")));
            }
        }

        internal class ftrControl : WordMLParser.WordMLControl
        {
            internal ftrControl(AccessMarker a) : this()
            {
            }

            private ftrControl() : base(null)
            {
            }

            /// <summary>
            /// Opens a footer: its content is parsed into a fresh PageHeader, which endElement
            /// stores in the current section.
            /// </summary>
            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                WordMLParser.saveParaStatus(a);
                WordMLParser.saveTableLevel(a);
                WordMLParser.saveMarks(a);
                a.marksOn.clear();
                string d = c.getValue("w:type");
                // The slot rules differ from footerReferenceControl. "first" gives 5; without
                // facing pages every other type gives 4; with facing pages "even" gives 7, "odd"
                // gives 6 and anything else gives 4. In footerReferenceControl, that last case
                // gives 6.
                if ("first".Equals(d))
                {
                    WordMLParser.ParaStatus.setHdrType(WordMLParser.getParaStatus(a), 5);
                }
                else
                {
                    if (!a.getDocument().getHeader().isFacingPages())
                    {
                        WordMLParser.ParaStatus.setHdrType(WordMLParser.getParaStatus(a), 4);
                    }
                    else
                    {
                        if ("even".Equals(d))
                        {
                            WordMLParser.ParaStatus.setHdrType(WordMLParser.getParaStatus(a), 7);
                        }
                        else if ("odd".Equals(d))
                        {
                            WordMLParser.ParaStatus.setHdrType(WordMLParser.getParaStatus(a), 6);
                        }
                        else
                        {
                            WordMLParser.ParaStatus.setHdrType(WordMLParser.getParaStatus(a), 4);
                        }
                    }
                }

                // The PageHeader starts with a null parent and becomes the body target; mode 1 and
                // the header map then govern its children.
                WordMLParser.ParaStatus.setHeader(WordMLParser.getParaStatus(a), new PageHeader(null));
                WordMLParser.ParaStatus.setBodyOn(WordMLParser.getParaStatus(a), WordMLParser.ParaStatus.getHeader(WordMLParser.getParaStatus(a)).getBody());
                WordMLParser.ParaStatus.setMode(WordMLParser.getParaStatus(a), 1);
                WordMLParser.setControls(a, WordMLParser.getHdrMap());
            }

            internal override void endElement(WordMLParser a, string b)
            {
                // The header and its slot type live in the current paragraph status, so they must
                // be stored before restoreParaStatus replaces that status with the saved one.
                WordMLParser.getCurrentSection(a).setHeader(WordMLParser.ParaStatus.getHdrType(WordMLParser.getParaStatus(a)), WordMLParser.ParaStatus.getHeader(WordMLParser.getParaStatus(a)));
                WordMLParser.restoreMarks(a);
                WordMLParser.restoreParaStatus(a);
                WordMLParser.restoreTableLevel(a);
            }
        }

        internal class graphicControl : WordMLParser.WordMLControl
        {
            internal graphicControl(AccessMarker a) : this()
            {
            }

            private graphicControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // Only reroutes children of the graphic element to graphicMap.
                WordMLParser.setControls(a, WordMLParser.graphicMap);
            }
        }

        internal class graphicDataControl : WordMLParser.WordMLControl
        {
            internal graphicDataControl(AccessMarker a) : this()
            {
            }

            private graphicDataControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // Only reroutes children of graphicData to graphicDataMap.
                WordMLParser.setControls(a, WordMLParser.graphicDataMap);
            }
        }

        internal class gridAfterControl : WordMLParser.WordMLControl
        {
            internal gridAfterControl(AccessMarker a) : this()
            {
            }

            private gridAfterControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // Sets the number of grid cells that follow the current row's last cell, so a
                // table row must already be open.
                WordMLParser.ParaStatus.getRowOn(WordMLParser.getParaStatus(a)).getProps().setCellsAfter(java.lang.Integer.parseInt(c.getValue("w:val")));
            }
        }

        internal class gridBeforeControl : WordMLParser.WordMLControl
        {
            internal gridBeforeControl(AccessMarker a) : this()
            {
            }

            private gridBeforeControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // Sets the number of grid cells that come before the row's first cell; w:val must
                // be an integer.
                WordMLParser.ParaStatus.getRowOn(WordMLParser.getParaStatus(a)).getProps().setCellsBefore(java.lang.Integer.parseInt(c.getValue("w:val")));
            }
        }

        internal class gridColControl : WordMLParser.WordMLControl
        {
            internal gridColControl(AccessMarker a) : this()
            {
            }

            private gridColControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // Each gridCol appends one column width to the open table's grid in document
                // order. Three gridCol elements with widths 2000, 3000 and 2000 give a
                // three-column grid.
                string d = c.getValue("w:w");
                WordMLParser.ParaStatus.getTableOn(WordMLParser.getParaStatus(a)).getProps().addGridCol(java.lang.Integer.parseInt(d));
            }
        }

        internal class gridSpanControl : WordMLParser.WordMLControl
        {
            internal gridSpanControl(AccessMarker a) : this()
            {
            }

            private gridSpanControl() : base(null)
            {
            }

            internal override void startElement(WordMLParser a, string b, OfficeMLAttributes c)
            {
                // Sets how many grid columns the current cell covers horizontally; w:val="2" makes
                // the cell span two grid columns.
                WordMLParser.ParaStatus.getCellOn(WordMLParser.getParaStatus(a)).setNumHorzMerge(java.lang.Integer.parseInt(c.getValue("w:val")));
            }
        }
    }
}
