/*
 * Holds the master, layout, theme, font and template-slide objects that the parser creates through
 * the new... and add... methods, plus raw XML fragments stored through the setters, and builds the
 * output presentation XML from them. The file-name lookups walk these lists in creation order and
 * return the first match or null. generatePresentationML loads the stored content and rebuilds its
 * master, slide, section, custom data and default text style entries from slideMasters, the
 * relationships part, the slide-name-to-section map and the fonts, so all of these must be filled
 * before it runs. The default-text-style getters read the stored style fragment and fall back to
 * fixed values when it is missing.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using java.util.function;
using net.obteren.document;
using net.obteren.env.xml;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

namespace net.obteren.format.pptx
{
    /// <summary>
    /// Holds the parts read from a deck template (masters, layouts, themes, embedded fonts and
    /// template slides) and rebuilds the main presentation XML for the generated deck from the
    /// stored template content. It also answers lookups into the default text style, falling back
    /// to fixed values when the style or the attribute is absent.
    /// </summary>
    [System.Serializable]
    public class Presentation : java.lang.Object, PptxObject, IPresentationMLGenerator, Serializable.__Interface, ISerializable
    {
        /// <summary>
        /// Template slides in the order newTemplateSlide created them; getTemplateSlide searches
        /// them by file name and toString prints them after the layouts.
        /// </summary>
        [Signature("Ljava/util/List<Lnet/obteren/format/pptx/SlideNormal;>;")]
        private List templateSlides;

        /// <summary>
        /// Layouts in creation order; getLayouts returns this list itself, so a caller that changes
        /// that list changes what getLayout and getLayoutsBase see.
        /// </summary>
        [Signature("Ljava/util/List<Lnet/obteren/format/pptx/SlideLayout;>;")]
        private List slideLayouts;

        /// <summary>
        /// The order of this list sets N in the slideMasters/slideMasterN.xml targets that
        /// generatePresentationML writes, and it is also the order of the new master IDs.
        /// </summary>
        [Signature("Ljava/util/List<Lnet/obteren/format/pptx/SlideMaster;>;")]
        private List slideMasters;

        /// <summary>
        /// Filled by both addTheme and newTheme; getTheme passes over any theme that has no file
        /// name.
        /// </summary>
        [Signature("Ljava/util/List<Lnet/obteren/format/pptx/PptxTheme;>;")]
        private List themes;

        /// <summary>
        /// Each font's original and new relationship IDs drive the rewrite of font references in
        /// generatePresentationML.
        /// </summary>
        [Signature("Ljava/util/List<Lnet/obteren/document/EmbeddedFont;>;")]
        private List fonts;

        /// <summary>
        /// Slide file name to slide ID; this class only stores it, and the setter replaces the
        /// whole map rather than merging into it.
        /// </summary>
        [Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        private Map slideNameToIdMap;

        /// <summary>
        /// Slide ID to section ID; only stored and returned here, and the setter replaces the whole
        /// map.
        /// </summary>
        [Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        private Map slideIdToSectionIdMap;

        /// <summary>
        /// Keys are bare file names such as "slide3.xml", because generatePresentationML strips the
        /// folder from each relationship target before looking it up here.
        /// </summary>
        [Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        private Map slideNameToSectionIdMap;

        /// <summary>
        /// The template's presentation XML; generatePresentationML loads its output from it and
        /// setModifyVerifier changes it in place, so setContent must be called before either.
        /// </summary>
        internal TinyDocument content = null;

        /// <summary>
        /// Root element of the presentation properties; generatePresPropsML reads it, so it must be
        /// set before that call.
        /// </summary>
        private TinyElement presProps = null;

        /// <summary>
        /// Root element of the table style list; generateTableStylesML reads it, so it must be set
        /// before that call.
        /// </summary>
        private TinyElement tblStyleLst = null;

        /// <summary>
        /// Root element of the view properties; generateViewPropsML reads it, so it must be set
        /// before that call.
        /// </summary>
        private TinyElement viewPr = null;

        /// <summary>
        /// The slide size element, only stored and returned by this class.
        /// </summary>
        private TinyElement sldSz = null;

        /// <summary>
        /// The default text style fragment; while it is null every formatting lookup returns null,
        /// an empty attribute or its fixed fallback, and generatePresentationML keeps the
        /// template's own style instead.
        /// </summary>
        private TinyElement defaultTextStyle = null;

        /// <summary>
        /// Starts empty in the constructor; generatePresentationML adds one master relationship per
        /// call and per master, and reads slide and tags relationships from it in its iteration
        /// order.
        /// </summary>
        private RelationshipsPart relationshipsPart = null;

        [LineNumberTable(new byte[]
        {
            112,
            109
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addTheme(PptxTheme theme)
        {
            // Appends with no duplicate check, so a theme added twice appears twice in getThemes.
            themes.add(theme);
        }

        [LineNumberTable(new byte[]
        {
            89,
            102,
            127,
            1,
            104,
            98
        }), MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/List<Lnet/obteren/format/pptx/SlideBase;>;")]
        public virtual List getMastersBase()
        {
            // A new list is built, so adding to the result leaves slideMasters unchanged; the
            // order matches getMasters.
            ArrayList arrayList = new ArrayList();
            Iterator iterator = getMasters().iterator();
            for (; ; )
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                SlideMaster sm = (SlideMaster)iterator.next();
                ((List)arrayList).add(sm);
            }
            return arrayList;
        }

        [LineNumberTable(new byte[]
        {
            53,
            102,
            127,
            1,
            104,
            98
        }), MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/List<Lnet/obteren/format/pptx/SlideBase;>;")]
        public virtual List getLayoutsBase()
        {
            // A new list is built, so adding to the result leaves slideLayouts unchanged; the
            // order matches getLayouts.
            ArrayList arrayList = new ArrayList();
            Iterator iterator = getLayouts().iterator();
            for (; ; )
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                SlideLayout layoutBase = (SlideLayout)iterator.next();
                ((List)arrayList).add(layoutBase);
            }
            return arrayList;
        }

        /// <summary>
        /// Returns the live part, so relationships added by a caller are the ones
        /// generatePresentationML later iterates.
        /// </summary>
        public virtual RelationshipsPart getRelationshipsPart()
        {
            return relationshipsPart;
        }

        [LineNumberTable(new byte[]
        {
            1,
            109
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addEmbeddedFont(EmbeddedFont font)
        {
            // Each font added here makes generatePresentationML look for references inside
            // p:embeddedFontLst of the content, so the template must hold that element whenever
            // this list is not empty.
            fonts.add(font);
        }

        [LineNumberTable(new byte[]
        {
            61,
            127,
            1,
            110,
            130,
            98
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SlideLayout getLayout(string filename)
        {
            // Linear search by file name; when two layouts share a name the one created first
            // wins, and null means no layout matched.
            Iterator iterator = getLayouts().iterator();
            for (; ; )
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                SlideLayout sl = (SlideLayout)iterator.next();
                if (sl.getFilename().Equals(filename))
                {
                    return sl;
                }
            }
            return null;
        }

        [LineNumberTable(new byte[]
        {
            97,
            127,
            1,
            110,
            130,
            98
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SlideMaster getMaster(string filename)
        {
            // Linear search by file name; when two masters share a name the one created first
            // wins, and null means no master matched.
            Iterator iterator = getMasters().iterator();
            for (; ; )
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                SlideMaster sm = (SlideMaster)iterator.next();
                if (sm.getFilename().Equals(filename))
                {
                    return sm;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces any earlier style; passing null makes the lookups fall back and lets
        /// generatePresentationML keep the template's own style.
        /// </summary>
        public virtual void setDefaultTextStyle(TinyElement style)
        {
            defaultTextStyle = style;
        }

        private static int spTreeID_On = 0;

        /// <summary>
        /// The counter is static, so it is shared by every Presentation instance and never reset.
        /// Each call returns the current value and then increments it, starting at 0.
        /// </summary>
        public static int getNewSpTreeID()
        {
            return spTreeID_On++;
        }

        [Signature("()Ljava/util/List<Lnet/obteren/format/pptx/SlideLayout;>;")]
        public virtual List getLayouts()
        {
            // Returns the live list rather than a copy.
            return slideLayouts;
        }

        [LineNumberTable(new byte[]
        {
            160,
            234,
            145,
            139
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TinyDocument generatePresPropsML()
        {
            // The stored element is written out as a string and parsed into a new document, so the
            // namespaces are added to that new document and the stored element is left as it was;
            // presProps must not be null.
            TinyDocument tinyDocument = TinyDocument.loadFromUtf8String(getPresProps().asXML());
            PptxOutputBuilder.addCommonNamespaces(tinyDocument.getRootElement());
            return tinyDocument;
        }

        [LineNumberTable(new byte[]
        {
            160,
            242,
            145,
            139
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TinyDocument generateTableStylesML()
        {
            // Same round trip as generatePresPropsML, applied to the table style list; tblStyleLst
            // must not be null.
            TinyDocument tinyDocument = TinyDocument.loadFromUtf8String(getTblStyleLst().asXML());
            PptxOutputBuilder.addCommonNamespaces(tinyDocument.getRootElement());
            return tinyDocument;
        }

        [LineNumberTable(new byte[]
        {
            160,
            250,
            145,
            139
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TinyDocument generateViewPropsML()
        {
            // Same round trip as generatePresPropsML, applied to the view properties; viewPr must
            // not be null.
            TinyDocument tinyDocument = TinyDocument.loadFromUtf8String(getViewPr().asXML());
            PptxOutputBuilder.addCommonNamespaces(tinyDocument.getRootElement());
            return tinyDocument;
        }

        [Signature("()Ljava/util/List<Lnet/obteren/format/pptx/PptxTheme;>;")]
        public virtual List getThemes()
        {
            return themes;
        }

        [Signature("()Ljava/util/List<Lnet/obteren/format/pptx/SlideMaster;>;")]
        public virtual List getMasters()
        {
            return slideMasters;
        }

        [Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        public virtual Map getSlideNameToSectionIdMap()
        {
            return slideNameToSectionIdMap;
        }

        [Signature("()Ljava/util/List<Lnet/obteren/document/EmbeddedFont;>;")]
        public virtual List getEmbeddedFonts()
        {
            return fonts;
        }

        [LineNumberTable(new byte[]
        {
            161,
            2,
            108,
            135,
            166,
            162,
            118,
            138,
            114,
            104,
            111,
            104,
            127,
            8,
            105,
            100,
            110,
            105,
            110,
            147,
            102,
            135,
            130,
            101,
            117,
            115,
            127,
            24,
            122,
            249,
            60,
            235,
            74,
            118,
            234,
            69,
            118,
            202,
            135,
            119,
            140,
            114,
            104,
            111,
            103,
            127,
            8,
            118,
            115,
            111,
            105,
            111,
            215,
            116,
            100,
            112,
            105,
            103,
            145,
            159,
            2,
            111,
            153,
            197,
            151,
            103,
            115,
            137,
            108,
            110,
            120,
            108,
            147,
            110,
            144,
            100,
            243,
            69,
            197,
            113,
            151,
            127,
            8,
            127,
            25,
            105,
            105,
            110,
            127,
            1,
            121,
            98,
            197,
            119,
            140,
            114,
            127,
            5,
            115,
            115,
            153,
            194,
            119,
            140,
            237,
            69,
            119,
            100,
            104,
            170,
            115,
            204
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TinyDocument generatePresentationML()
        {
            // The output is loaded from the stored content; every list below is removed from that
            // loaded document and rebuilt from this object's state.
            TinyDocument tinyDocument = TinyDocument.load(content);
            TinyElement rootElement = tinyDocument.getRootElement();
            PptxOutputBuilder.addCommonNamespaces(rootElement);
            // Next root position for the lists that must lead the root: 0 for the master ID list,
            // then 1 for the slide ID list.
            int outputNode = 0;
            // A master ID list already in the template is dropped, since it is rebuilt from
            // slideMasters.
            TinyElement oldElement = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:sldMasterIdLst");
            if (oldElement != null)
            {
                oldElement.remove();
            }
            // The element is created and then detached so it can be reinserted at index
            // outputNode. The master ID list therefore becomes the first child of the root and the
            // slide ID list the second, since the schema requires those lists to come before the
            // other children.
            TinyElement sldMasterIdLst = rootElement.addElement(PptxControl.pptxNamespaces, "p:sldMasterIdLst");
            sldMasterIdLst.remove();
            sldMasterIdLst = rootElement.insertElement(outputNode++, sldMasterIdLst);
            // Master IDs start at 2^31 (2147483648) and must be greater than every layout ID
            // already used by any master, because both kinds of ID share one number space. For
            // example, if the highest layout ID is 2147483652, the first master gets 2147483653
            // and the next one 2147483654.
            long nextMasterId = 2147483648L;
            // First pass over all masters only finds the highest layout ID; nothing is written to
            // the output yet.
            Iterator iterator = slideMasters.iterator();
            for (; ; )
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                SlideMaster slideMaster = (SlideMaster)iterator.next();
                // A master with no layout ID list adds nothing to the search, so with no layouts
                // at all the first master gets 2147483648.
                TinyElement sldLayoutIdLst = slideMaster.getSldLayoutIdLst();
                if (sldLayoutIdLst != null)
                {
                    Iterator layoutIterator = sldLayoutIdLst.children().iterator();
                    for (; ; )
                    {
                        if (!layoutIterator.hasNext())
                        {
                            break;
                        }
                        TinyElement layoutId = (TinyElement)layoutIterator.next();
                        // A missing or non-numeric id attribute makes parseLong throw a
                        // NumberFormatException, which aborts the whole generation.
                        long layoutIdValue = Long.parseLong(layoutId.getAttribute("id"));
                        if (nextMasterId <= layoutIdValue)
                        {
                            nextMasterId = layoutIdValue + 1L;
                        }
                    }
                }
            }
            // Masters are numbered from 1 in list order, and each relationship points to
            // slideMasters/slideMasterN.xml. This only links correctly if the master parts are
            // written under those same names and in the same order. Each call also adds new
            // relationships to the shared relationships part.
            for (int j = 1; j <= getMasters().size(); j++)
            {
                TinyElement sldMasterId = sldMasterIdLst.addElement(PptxControl.pptxNamespaces, "p:sldMasterId");
                Relationship relationship = relationshipsPart.addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/slideMaster", "slideMasters/slideMaster" + j + ".xml");
                // Post-increment gives each master a distinct ID that continues upward from the
                // value found in the first pass.
                sldMasterId.addAttribute("id", Long.toString(nextMasterId++));
                sldMasterId.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", relationship.getId());
            }
            // The notes and handout master lists are removed and not rebuilt, so the output never
            // refers to those masters.
            oldElement = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:notesMasterIdLst");
            if (oldElement != null)
            {
                oldElement.remove();
            }
            oldElement = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:handoutMasterIdLst");
            if (oldElement != null)
            {
                oldElement.remove();
            }
            // Maps each section ID to the new slide IDs, in relationship order, so that each
            // section's slide list can be rebuilt after all slides have been numbered.
            HashMap sectionToSlideIds = new HashMap();
            // Any slide ID list in the template is dropped, since it is rebuilt from the slide
            // relationships.
            oldElement = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:sldIdLst");
            if (oldElement != null)
            {
                oldElement.remove();
            }
            TinyElement sldIdLst = rootElement.addElement(PptxControl.pptxNamespaces, "p:sldIdLst");
            sldIdLst.remove();
            // outputNode is 1 at this point, so the slide ID list lands right after the master ID
            // list.
            sldIdLst = rootElement.insertElement(outputNode++, sldIdLst);
            // Slide IDs are renumbered from 256 in the iteration order of the slide relationships.
            // That order therefore decides both the order of the slides and their IDs.
            int nextSlideId = 256;
            iterator = relationshipsPart.iterator();
            for (; ; )
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                Relationship slideRelationship = (Relationship)iterator.next();
                // Relationships of other types use up no slide ID; for example, relationships of
                // type slide, slideMaster, slide give the two slides IDs 256 and 257.
                if (slideRelationship.getType().Equals("http://schemas.openxmlformats.org/officeDocument/2006/relationships/slide"))
                {
                    TinyElement sldId = sldIdLst.addElement(PptxControl.pptxNamespaces, "p:sldId");
                    // The same string serves as the p:sldId id attribute and as the entry in the
                    // section's slide list, so both always agree.
                    string key = Integer.toString(nextSlideId++);
                    string target = slideRelationship.getTarget();
                    // Only the file name is used as the section lookup key, so "slides/slide3.xml"
                    // becomes "slide3.xml". A target whose only slash is at index 0 is left
                    // unchanged.
                    if (target.IndexOf('/') > 0)
                    {
                        target = target.Substring(target.LastIndexOf('/') + 1);
                    }
                    // A slide whose name is not in the map still gets a slide ID, but it belongs
                    // to no section.
                    string sectionId = (string)getSlideNameToSectionIdMap().get(target);
                    if (sectionId != null)
                    {
                        List sectionSlideIds = (List)sectionToSlideIds.get(sectionId);
                        if (sectionSlideIds == null)
                        {
                            sectionSlideIds = new ArrayList();
                            sectionToSlideIds.put(sectionId, sectionSlideIds);
                        }
                        // For example, if slide2.xml and slide5.xml both map to section S, S
                        // collects their new IDs in relationship order, such as 257 and 260.
                        sectionSlideIds.add(key);
                    }
                    sldId.addAttribute("id", key);
                    sldId.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", slideRelationship.getId());
                }
            }
            // Every existing section keeps its attributes, but its slide list is replaced. A
            // section whose id matches no slide gets an empty p14:sldIdLst.
            TinyElement sectionLst = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:extLst/p:ext/p14:sectionLst");
            if (sectionLst != null)
            {
                // Only sections inside p:extLst/p:ext/p14:sectionLst are rebuilt; without that
                // element no section data is written.
                TinyList sections = sectionLst.selectNodes(PptxControl.pptxNamespaces, "./p14:section");
                Iterator sectionIterator = sections.iterator();
                for (; ; )
                {
                    if (!sectionIterator.hasNext())
                    {
                        break;
                    }
                    TinyElement section = (TinyElement)sectionIterator.next();
                    oldElement = (TinyElement)section.selectSingleNode(PptxControl.pptxNamespaces, "./p14:sldIdLst");
                    if (oldElement != null)
                    {
                        oldElement.remove();
                    }
                    // The new list is appended as the last child of the section, after any other
                    // children it keeps.
                    TinyElement sectionSldIdLst = section.addElement(PptxControl.pptxNamespaces, "p14:sldIdLst");
                    // Matched against the values of slideNameToSectionIdMap, so those values must
                    // be the section id attributes exactly as the template writes them.
                    string sectionKey = section.getAttribute("id");
                    List slideIds = (List)sectionToSlideIds.get(sectionKey);
                    if (slideIds != null)
                    {
                        // The IDs are added in the order they were collected, which is the
                        // relationship order.
                        slideIds.forEach(new Presentation.SectionSlideIdAdder(sectionSldIdLst));
                    }
                }
            }
            // Font references in the template still carry the relationship IDs of the template.
            // Each one is rewritten to the new ID given to that font in the generated package.
            // Because the XPath is built by concatenation, an ID containing an apostrophe would
            // break the query.
            if (fonts.size() > 0)
            {
                // The rewrite is limited to descendants of p:embeddedFontLst; font references
                // elsewhere in the content keep their old IDs.
                TinyElement embeddedFontLst = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:embeddedFontLst");
                Iterator fontIterator = fonts.iterator();
                for (; ; )
                {
                    if (!fontIterator.hasNext())
                    {
                        break;
                    }
                    EmbeddedFont embeddedFont = (EmbeddedFont)fontIterator.next();
                    // Matches every descendant element whatever its name, such as the regular and
                    // bold entries of one font, as long as it carries that old r:id.
                    TinyList fontReferences = embeddedFontLst.selectNodes(PptxControl.pptxNamespaces, (".//*[@r:id='" + embeddedFont.getOriginalRId() + "']"));
                    Iterator referenceIterator = fontReferences.iterator();
                    for (; ; )
                    {
                        if (!referenceIterator.hasNext())
                        {
                            break;
                        }
                        TinyElement fontReference = (TinyElement)referenceIterator.next();
                        // The attribute is removed before it is added again, so each reference
                        // ends up with exactly one r:id.
                        fontReference.removeAttribute("r:id", (string)PptxControl.pptxNamespaces.get("r"));
                        fontReference.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", embeddedFont.getNewRId());
                    }
                }
            }
            // The custom data list is always written, even when there are no tags relationships,
            // in which case it stays empty.
            oldElement = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:custDataLst");
            if (oldElement != null)
            {
                oldElement.remove();
            }
            // Appended at the end of the root, after everything still in it at this point.
            TinyElement custDataLst = rootElement.addElement(PptxControl.pptxNamespaces, "p:custDataLst");
            iterator = relationshipsPart.iterator();
            for (; ; )
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                Relationship tagsRelationship = (Relationship)iterator.next();
                // Tags relationships are written in the relationships part's iteration order, one
                // p:tags entry each.
                if (tagsRelationship.getType().Equals("http://schemas.openxmlformats.org/officeDocument/2006/relationships/tags"))
                {
                    TinyElement tags = custDataLst.addElement(PptxControl.pptxNamespaces, "p:tags");
                    tags.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", tagsRelationship.getId());
                }
            }
            // The default text style set on this object replaces the template's own default text
            // style and is appended after the custom data list.
            oldElement = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:defaultTextStyle");
            if (oldElement != null)
            {
                oldElement.remove();
            }
            // With no style set, the template's own element removed just above is attached again,
            // so it moves after the custom data list rather than being dropped; with neither, the
            // output has no default text style.
            TinyElement textStyle = (getDefaultTextStyle() != null) ? getDefaultTextStyle() : oldElement;
            if (textStyle != null)
            {
                rootElement.addElement(textStyle);
            }
            // The extension list is moved to the end so it stays the last child after the elements
            // appended above. The ext entry with that uri is dropped from it, and all other
            // entries are kept.
            oldElement = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:extLst");
            if (oldElement != null)
            {
                oldElement.remove();
                // Appending the removed list puts it back as the root's last child, after the
                // custom data list and the default text style.
                TinyElement extLst = rootElement.addElement(oldElement);
                TinyNode tinyNode = extLst.selectSingleNode(PptxControl.pptxNamespaces, "p:ext[@uri='http://customooxmlschemas.google.com/']");
                if (tinyNode != null)
                {
                    tinyNode.remove();
                }
            }
            // The returned document holds master list, slide list, the remaining template
            // children, custom data list, default text style and extension list, in that order.
            return tinyDocument;
        }

        [LineNumberTable(new byte[]
        {
            159,
            162,
            232,
            74,
            107,
            107,
            107,
            107,
            139,
            107,
            107,
            235,
            74
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public Presentation()
        {
            // All lists and maps start empty and the relationships part new; content and the XML
            // fragments stay null until their setters run.
            templateSlides = new ArrayList();
            slideLayouts = new ArrayList();
            slideMasters = new ArrayList();
            themes = new ArrayList();
            fonts = new ArrayList();
            slideNameToIdMap = new HashMap();
            slideIdToSectionIdMap = new HashMap();
            slideNameToSectionIdMap = new HashMap();
            relationshipsPart = new RelationshipsPart();
        }

        [LineNumberTable(new byte[]
        {
            159,
            63,
            162,
            106,
            107,
            99,
            108,
            136,
            108,
            104
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TinyElement getFormattingElement(string tagName, string levelName, bool useLevel)
        {
            // Builds a path relative to the default text style; for example tagName "a:defRPr"
            // with levelName "a:lvl2pPr" gives "./a:lvl2pPr/a:defRPr", and with useLevel false
            // gives "./a:defRPr".
            int withLevel = (!useLevel) ? 0 : 1;
            if (defaultTextStyle == null)
            {
                return null;
            }
            StringBuilder stringBuilder = new StringBuilder(".");
            if (withLevel != 0)
            {
                stringBuilder.append("/");
                stringBuilder.append(levelName);
            }
            stringBuilder.append("/");
            stringBuilder.append(tagName);
            return (TinyElement)defaultTextStyle.selectSingleNode(PptxControl.pptxNamespaces, stringBuilder.toString());
        }

        [LineNumberTable(new byte[]
        {
            159,
            64,
            67,
            106,
            108,
            106
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TinyAttribute getFormattingAttribute(string tagName, string attrName, string levelName, bool useLevel)
        {
            int withLevel = (!useLevel) ? 0 : 1;
            TinyElement formattingElement = getFormattingElement(tagName, levelName, withLevel != 0);
            if (formattingElement == null || !formattingElement.containsAttribute(attrName))
            {
                // A missing style, element or attribute yields an attribute object with a null
                // value rather than null, so callers always get an object and test its value.
                return new TinyAttribute(attrName, null);
            }
            return new TinyAttribute(attrName, formattingElement.getAttribute(attrName));
        }

        [LineNumberTable(new byte[]
        {
            160,
            146,
            104,
            123,
            99,
            108,
            99,
            169
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int get_defaultTextStyle_lvl1pPr_defaultFontSize()
        {
            // sz is in hundredths of a point, so the fallback 1800 is 18 pt; a sz that is not an
            // integer throws NumberFormatException here.
            if (defaultTextStyle != null)
            {
                TinyElement tinyElement = (TinyElement)defaultTextStyle.selectSingleNode(PptxControl.pptxNamespaces, "./a:lvl1pPr/a:defRPr");
                if (tinyElement != null)
                {
                    string attribute = tinyElement.getAttribute("sz");
                    if (attribute != null)
                    {
                        return Integer.parseInt(attribute);
                    }
                }
            }
            return 1800;
        }

        [LineNumberTable(new byte[]
        {
            160,
            161,
            104,
            123,
            99,
            108,
            99,
            169
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int get_defaultTextStyle_lvl1pPr_marL()
        {
            // Falls back to 0 when there is no style, no lvl1pPr or no marL; a marL that is not an
            // integer throws NumberFormatException.
            if (defaultTextStyle != null)
            {
                TinyElement tinyElement = (TinyElement)defaultTextStyle.selectSingleNode(PptxControl.pptxNamespaces, "./a:lvl1pPr");
                if (tinyElement != null)
                {
                    string attribute = tinyElement.getAttribute("marL");
                    if (attribute != null)
                    {
                        return Integer.parseInt(attribute);
                    }
                }
            }
            return 0;
        }

        [LineNumberTable(new byte[]
        {
            160,
            178,
            104,
            159,
            17
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TinyElement get_defaultTextStyle_lvl1pPr_font(string region)
        {
            // region is appended to the path unchecked; for example "latin" selects
            // "./a:lvl1pPr/a:defRPr/a:latin", and null comes back when there is no style or no
            // such child.
            if (defaultTextStyle != null)
            {
                return (TinyElement)defaultTextStyle.selectSingleNode(PptxControl.pptxNamespaces, "./a:lvl1pPr/a:defRPr/a:" + region);
            }
            return null;
        }

        [Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        public virtual Map getSlideIdToSectionIdMap()
        {
            return slideIdToSectionIdMap;
        }

        [Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
        public virtual Map getSlideNameToIdMap()
        {
            return slideNameToIdMap;
        }

        public virtual TinyElement getPresProps()
        {
            return presProps;
        }

        public virtual TinyElement getTblStyleLst()
        {
            return tblStyleLst;
        }

        public virtual TinyElement getViewPr()
        {
            return viewPr;
        }

        public virtual TinyElement getDefaultTextStyle()
        {
            return defaultTextStyle;
        }

        [LineNumberTable(new byte[]
        {
            161,
            105,
            113,
            109
        }), MethodImpl(MethodImplOptions.NoInlining)]
        private static void addSectionSlideId(TinyElement slideIdLst, string slideId)
        {
            // Appends one p14:sldId carrying the slide ID to the section's slide list.
            TinyElement tinyElement = slideIdLst.addElement(PptxControl.pptxNamespaces, "p14:sldId");
            tinyElement.addAttribute("id", slideId);
        }

        public virtual void setContent(TinyDocument doc)
        {
            // Replaces the stored content; generatePresentationML and setModifyVerifier both read
            // the root of this document.
            content = doc;
        }

        [LineNumberTable(new byte[]
        {
            14,
            102,
            109
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SlideNormal newTemplateSlide()
        {
            // The new slide is registered before it is returned, so the caller fills in the same
            // object that getTemplateSlide will later find.
            SlideNormal slideTemplateBase = new SlideNormal();
            templateSlides.add(slideTemplateBase);
            return slideTemplateBase;
        }

        [LineNumberTable(new byte[]
        {
            25,
            127,
            1,
            110,
            130,
            98
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SlideNormal getTemplateSlide(string filename)
        {
            Iterator iterator = templateSlides.iterator();
            for (; ; )
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                SlideNormal slideTemplateBase = (SlideNormal)iterator.next();
                if (slideTemplateBase.getFilename().Equals(filename))
                {
                    return slideTemplateBase;
                }
            }
            return null;
        }

        [LineNumberTable(new byte[]
        {
            34,
            102,
            109
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SlideLayout newLayout()
        {
            // The new layout is registered before it is returned, so the caller fills in the same
            // object that getLayout will later find.
            SlideLayout sl = new SlideLayout();
            slideLayouts.add(sl);
            return sl;
        }

        [LineNumberTable(new byte[]
        {
            70,
            102,
            109
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SlideMaster newMaster()
        {
            // The new master is registered before it is returned, so its position in slideMasters
            // fixes its slideMasterN.xml number.
            SlideMaster sm = new SlideMaster();
            slideMasters.add(sm);
            return sm;
        }

        [LineNumberTable(new byte[]
        {
            106,
            103,
            109
        }), MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)Lnet/obteren/format/pptx/PptxTheme;")]
        public virtual PptxTheme newTheme(Map themeClrOverrides)
        {
            // The overrides are handed to the new theme, which is registered before it is
            // returned.
            PptxTheme pptxTheme = new PptxTheme(themeClrOverrides);
            themes.add(pptxTheme);
            return pptxTheme;
        }

        [LineNumberTable(new byte[]
        {
            117,
            127,
            1,
            118,
            130,
            98
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PptxTheme getTheme(string filename)
        {
            Iterator iterator = getThemes().iterator();
            for (; ; )
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                PptxTheme pptxTheme = (PptxTheme)iterator.next();
                // The null check means themes without a file name never match, so a null filename
                // argument always returns null.
                if (pptxTheme.getFilename() != null && pptxTheme.getFilename().Equals(filename))
                {
                    return pptxTheme;
                }
            }
            return null;
        }

        public virtual void setPresProps(TinyElement presPr)
        {
            presProps = presPr;
        }

        public virtual void setTblStyleLst(TinyElement tblStyleLst)
        {
            this.tblStyleLst = tblStyleLst;
        }

        public virtual void setViewPr(TinyElement viewPr)
        {
            this.viewPr = viewPr;
        }

        public virtual void setSldSz(TinyElement toAdd)
        {
            sldSz = toAdd;
        }

        public virtual TinyElement getSldSz()
        {
            return sldSz;
        }

        [Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
        public virtual void setSlideNameToIdMap(Map nameToIdMap)
        {
            slideNameToIdMap = nameToIdMap;
        }

        [Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
        public virtual void setSlideIdToSectionIdMap(Map slideIdToSectionIdMap)
        {
            this.slideIdToSectionIdMap = slideIdToSectionIdMap;
        }

        [Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
        public virtual void setSlideNameToSectionIdMap(Map nameToSectionIdMap)
        {
            slideNameToSectionIdMap = nameToSectionIdMap;
        }

        [LineNumberTable(new byte[]
        {
            160,
            218,
            140,
            150,
            145,
            113,
            113,
            113,
            113,
            113,
            113,
            113
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setModifyVerifier()
        {
            // Changes the stored content in place, so every document generatePresentationML loads
            // afterwards carries the element; each call appends another p:modifyVerifier as the
            // root's last child, and content must already be set.
            TinyElement rootElement = content.getRootElement();
            rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:extLst");
            TinyElement tinyElement2 = rootElement.addElement(PptxControl.pptxNamespaces, "p:modifyVerifier");
            tinyElement2.addAttribute("cryptProviderType", "rsaAES");
            tinyElement2.addAttribute("cryptAlgorithmClass", "hash");
            tinyElement2.addAttribute("cryptAlgorithmType", "typeAny");
            tinyElement2.addAttribute("cryptAlgorithmSid", "14");
            tinyElement2.addAttribute("spinCount", "100000");
            tinyElement2.addAttribute("saltData", "aIvb12S+dH9ujC/SIuo5Qg==");
            tinyElement2.addAttribute("hashData", "L7YqUbN/bZgKjaTOh+lCB/V7MkqM687DWdvmBo+W6hurqc4QQAPUpyks4p0xm6kxNsx6QX8lMN6ZY/jHt9Tt4w==");
        }

        [LineNumberTable(new byte[]
        {
            161,
            166,
            134,
            108,
            104,
            108,
            124,
            98,
            108,
            104,
            108,
            124,
            98
        }), MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            // Layouts are printed before template slides; with both lists empty the result is the
            // empty string.
            string text = "";
            ListIterator listIterator = slideLayouts.listIterator();
            for (; ; )
            {
                if (!listIterator.hasNext())
                {
                    break;
                }
                SlideLayout slideLayout = (SlideLayout)listIterator.next();
                text = text + slideLayout.ToString();
            }
            listIterator = templateSlides.listIterator();
            for (; ; )
            {
                if (!listIterator.hasNext())
                {
                    break;
                }
                SlideNormal slideGeneratorTemplate = (SlideNormal)listIterator.next();
                text = text + slideGeneratorTemplate.ToString();
            }
            return text;
        }

        void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            // The explicit interface member forwards to the protected virtual one so subclasses
            // can override serialization.
            GetObjectData(p0, p1);
        }

        [HideFromJava, SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The whole object state is written through the IKVM runtime's Java-style
            // serialization helper.
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        [HideFromJava]
        protected Presentation(SerializationInfo info, StreamingContext context)
        {
            // Restores the state written by GetObjectData through the same IKVM runtime helper.
            ikvm.@internal.Serialization.readObject(this, info);
        }

        /// <summary>
        /// Adds each collected slide ID to a section's p14:sldIdLst in list order.
        /// </summary>
        [SpecialName]
        private sealed class SectionSlideIdAdder : Consumer
        {
            /// <summary>
            /// The section's slide list that every accepted slide ID is appended to.
            /// </summary>
            private readonly TinyElement sldIdLst;

            internal SectionSlideIdAdder(TinyElement sldIdLst)
            {
                this.sldIdLst = sldIdLst;
            }

            public void accept(object slideId)
            {
                Presentation.addSectionSlideId(sldIdLst, (string)slideId);
            }

            [SpecialName]
            public Consumer andThen(Consumer after)
            {
                // Chaining runs this adder first and then the given consumer for each item.
                return new ChainedConsumer(this, after);
            }
        }

        /// <summary>
        /// Passes each item to the first consumer and then the second. If the first consumer
        /// throws, the second is not run.
        /// </summary>
        private sealed class ChainedConsumer : Consumer
        {
            private readonly Consumer first;

            private readonly Consumer second;

            internal ChainedConsumer(Consumer first, Consumer second)
            {
                this.first = first;
                this.second = second;
            }

            public void accept(object item)
            {
                first.accept(item);
                second.accept(item);
            }

            public Consumer andThen(Consumer after)
            {
                return new ChainedConsumer(this, after);
            }
        }
    }
}
