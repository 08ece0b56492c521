/*
 * Turns the character content of a text run into document elements for the slide being parsed.
 * addText first settles a Latin font for the run. It takes the font from the run's own properties
 * or, failing that, from formatting inherited along the normal slide, layout or master chain, and
 * writes it into the current character properties for all four font regions. It then applies
 * inherited, list-style and fill formatting, and appends character properties followed by the
 * text, or in link mode the pending tag text, to the current body. A pending regular hyperlink is
 * closed after the run unless the duplicate-tag return is taken.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env.xml;
using ikvm.runtime;

namespace net.obteren.format.pptx
{

    #line hidden

    internal class ppt_tControl : PptxControl
    {
        public static void __clinit()
        {
        }

        [LineNumberTable(2160)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ppt_tControl()
        {
        }

        [LineNumberTable(new byte[]
		{
			168, 5, 159, 17, 202, 123, 98, 99, 150, 102,
			109, 127, 6, 109, 125, 38, 168, 125, 38, 198,
			102, 104, 102, 114, 117, byte.MaxValue, 8, 61, 230, 71,
			134, 134, 166, 117, 135, 171, 188, 191, 1, 127,
			0, 156, 131, 108, 101, 109, 191, 7, 102, 127,
			1, 118, 102, 101, 101, 137, 140, 126, 191, 1,
			193, 188, 159, 1, 104, 151, 252, 70, 104, 118,
			135
		})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void addText(PptxParser pp, string ln, string text)
        {
            SlideBase spn = (SlideBase)pp.slideBaseOn;
            // Runs on normal slides always, but on layouts and masters only for shapes that are
            // not placeholders; runs that are skipped still reach the hyperlink-closing step at
            // the end.
            if (spn is SlideNormal || (spn is SlideLayout || spn is SlideMaster) && !pp.shapeOn.isPlaceholder())
            {
                // A latin font declared directly on the run's rPr takes priority over anything
                // inherited.
                TinyElement el = (TinyElement)pp.ndR.selectSingleNode(pptxNamespaces, ".//a:rPr");
                TinyElement latinNode = null;
                if (el != null)
                {
                    latinNode = (TinyElement)el.selectSingleNode(pptxNamespaces, "./a:latin");
                }

                if (latinNode == null)
                {
                    // The inheritance lookup is chosen by the kind of slide being parsed, and the
                    // paragraph level taken from ndP selects which level properties are consulted.
                    if (spn is SlideNormal)
                    {
                        latinNode = pp.getAppliedFormattingElement("a:latin", (ShapeNonTable)pp.shapeOn, PptxUtils.getLvlPPrTag(pp.ndP), true);
                    }
                    else if (spn is SlideLayout)
                    {
                        latinNode = pp.getAppliedFormattingElementFromLayout(pp.slideLayoutOn, "a:latin", (ShapeNonTable)pp.shapeOn, PptxUtils.getLvlPPrTag(pp.ndP), true);
                    }
                    else
                    {
                        latinNode = pp.getAppliedFormattingElementFromMaster(pp.slideMasterOn, "a:latin", (ShapeNonTable)pp.shapeOn, PptxUtils.getLvlPPrTag(pp.ndP), true);
                    }
                }

                if (latinNode != null)
                {
                    string fontName = pp.getOrCreateFont(latinNode);
                    // Indexes 0 to 3 are the font regions; each pass replaces charOn's font with
                    // an updated duplicate, and an empty FontProperty is created first only when
                    // none exists yet.
                    for (int i = 0; i < 4; i++)
                    {
                        if (pp.posOn().charOn.getFont() == null)
                        {
                            pp.posOn().charOn.setFont(new FontProperty());
                        }

                        pp.posOn().charOn.setFont(pp.posOn().charOn.getFont().dupUpdateFontByRegion(i, fontName));
                    }
                }

                pp.buildInheritedCharNonTable();
                pp.applyTextboxListStyle();
                pp.solidfillProcessing();
                // Inside a link tag, text starting with a bracket resets the spell-error counter,
                // so the run falls through to the branch that emits tagOn instead of the one that
                // clears the link flag.
                if (text.StartsWith("[", StringComparison.Ordinal) && pp.onLinkTag)
                {
                    pp.onSpellErr = 0;
                }

                if (!pp.onLinkTag)
                {
                    // The character properties are placed in the body before the text they govern,
                    // then charOn is replaced with a new ElementChar built from it, so later
                    // changes go to a different object from the one now stored.
                    pp.posOn().bodyOn.add(pp.posOn().charOn);
                    pp.posOn().charOn = new ElementChar(pp.posOn().charOn);
                    if (!text.Contains("\t"))
                    {
                        pp.posOn().bodyOn.add(new ElementText(text));
                    }
                    else
                    {
                        // Tabs become ElementTab and the text between them becomes ElementText,
                        // with empty pieces dropped; for example "a\tb\t" gives a, tab, b, tab,
                        // and "\tx" gives tab, x.
                        int i = 0;
                        while (true)
                        {
                            int tabPos = text.IndexOf('\t', i);
                            if (tabPos == -1)
                            {
                                if (i >= text.Length)
                                {
                                    break;
                                }

                                pp.posOn().bodyOn.add(new ElementText(text.Substring(i)));
                                break;
                            }
                            else
                            {
                                if (i < tabPos)
                                {
                                    pp.posOn().bodyOn.add(new ElementText(text.Substring(i, tabPos - i)));
                                }

                                pp.posOn().bodyOn.add(new ElementTab());
                                i = tabPos + 1;
                            }
                        }
                    }
                }
                else if (pp.onSpellErr > 0)
                {
                    pp.onLinkTag = false;
                }
                else
                {
                    // Skips a duplicate when the body already ends with text equal to tagOn; this
                    // return also skips the hyperlink close below.
                    if (pp.posOn().bodyOn.getLast() is ElementText && pp.tagOn.Equals(((ElementText)pp.posOn().bodyOn.getLast()).getText()))
                    {
                        return;
                    }

                    pp.posOn().bodyOn.add(pp.posOn().charOn);
                    pp.posOn().charOn = new ElementChar(pp.posOn().charOn);
                    // A pending hyperlink start sits between the character properties and the tag
                    // text, and it is ended after the run below.
                    if (pp.regularHyperlinkOn != null)
                    {
                        pp.posOn().bodyOn.add(pp.regularHyperlinkOn);
                    }

                    pp.posOn().bodyOn.add(new ElementText(pp.tagOn));
                }
            }

            // Ends and clears the pending hyperlink so that it spans only this run.
            if (pp.regularHyperlinkOn != null)
            {
                pp.posOn().bodyOn.add(new ElementLinkEnd());
                pp.regularHyperlinkOn = null;
            }
        }

        [HideFromJava]
        static ppt_tControl() => global::net.obteren.format.pptx.PptxControl.__clinit();
    }
}
