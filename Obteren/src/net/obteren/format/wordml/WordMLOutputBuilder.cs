using System;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.@field;
using net.obteren.document.element.drawing;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.util;
using net.obteren.util.xml;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format.htm;
using net.obteren.xmlreport;

namespace net.obteren.format.wordml
{
/**
 * This class generates a Word document using OpenXML (repacked via zip as Docx).
 */
public partial class WordMLOutputBuilder : OpenXmlOutputBuilder
{
    /**
     * Regenerator object; used to create unique IDs.
     */
    private static java.util.Random rnd = new java.util.Random();

    private const int VAR_BLK_SIZE = 64000;

    private bool paraElemIsSdtContent = false;

    private int reportType;

    private bool writingHeader = false;

    /**
     * It the root tag, equiv to: w:wordDocument
     */
    private ITinyWriteDocument wordMlDoc;

    /**
     * Body tag, within wordDocument: w:body
     */
    private ITinyWriteElement bodyElem;

    /**
     * The current section element; w:sectPr (this is the last one seen - we wait until after
     * end section or para before writing).
     */
    private ITinyWriteElement sectElem;

    /**
     * Output word para element (_either_ paraelem and paraPropElem _must_ be null or not null).
     */
    private ITinyWriteElement paraElem;

    /**
     * this is basically a cache containing the things we need to write after
     * the end of the run and before the end of the para things like
     * w:commentReference.
     */
    private ITinyWriteElement paraPropElem;

    private ITinyWriteElement shapeElem;

    private ITinyWriteElement hdrElem;

    private ITinyWriteElement xmlWsp;

    private java.util.Deque xmlWgp = new java.util.ArrayDeque();

    /******************************************
     *
     *          Variables that DORM
     *
     *  have had methods to transfer as DORM passes.
     *
     */

    /**
     * Current alt cont (w:AlternateContent) element. Really a flag that
     * altCont is on or null.
     */
    private ListWrapper altContElem = new ListWrapper();

    /**
     * Current run/field (tag w:r) or permanent mark (w:permStart) element. And really flag
     * for run or perm on (or null). We must know the tag _before_ we have anything to write
     * (as we need to write it on the first time) so we must cache it until we hit something
     * like an w:hyperlink.
     */
    private ListWrapper runElem = new ListWrapper();

    /**
     * Alt Content (w:AlternateContent) we are ignoring (really a flag for not on).
     */
    private int altContIgnoreDepth;

    /**
     * Block elements (tables, sections, paras) that are forcing paras to be nested.
     */
    private java.util.List blockElem = new java.util.ArrayList();

    /**
     * List of paras we are temporarily disabling due to blocks (tables inside
     * hyperlink, etc.) List contains the block and the saved paragraph to restart.
     * When first block ends, we pop back out the paras.
     */
    private java.util.List paraStack = new java.util.ArrayList();

    /**
     * Number of Sdt elements we are nested inside.
     */
    private int sdtLevel = 0;

    /******************************************
     *
     *         Footnote variables
     *
     *  Thse are variables dealing with footnotes.
     */

    /**
     * It the root footnote tag (equiv to: w:footnotes).
     */
    private ITinyWriteDocument footnoteDoc;
    private ITinyWriteElement footnotesElem;
    bool restartLink = false;
    /**
     * Current active permanent ranges we are within (recorded so we can recreate on each run).
     * The runLevel is the run level when we hit the tag, so we will write it at that level in the run.
     */
    private java.util.ArrayList marksOn;

    /**
     * Next unique id to use for markup.
     */
    private int nextMarkId;

    /**
     * Tells if we have written any characters of a para. Begins and ends as true.
     */
    private bool paraChar = true;

    /**
     * Tells if we have written a section of a para (3 brother sections in a text). Begins and Ends as false.
     */
    private bool paraSect = false;

    /**
     * Tells if we are inside a header/footer.
     */
    private bool inHeader = false;

    /**
     * Tells if we are forcing an empty para (some shut off highly unusual option).
     */
    private bool emptyPara = true;

    /**
     * Tells if we are forcing a new para for the next para following a line break.
     */
    private bool forceParaNext = false;

    /**
     * Current saved string to be used in run (either for one character or a ear mark).
     */
    private java.lang.StringBuffer textRun;

    /**
     * Number 1+ times we have seen a textblock (used to check dup sections).
     */
    private int textblockNum;

    /**
     * Field data to go with ElementFieldStart, GotoButton,etc. We need to cache this on a per FieldBegin to a per FieldEnd
     * basis, since not all the information has become avaiable yet at the start. Acutally invalid at the end, as at the
     * end we have generatted tge text content info.
     */
    private ElementField.FieldData fieldData;

    /**
     * How deeply nested we are in a psuedo-form (id added to bookmark id to make unique).
     */
    private int psuedoFormDepth;

    /**
     * How deeply nested we are in a field (field takes over from looksLike!)
     */
    private int fieldIgnoreDepth;

    /******************************************
     *
     *    Last state (what to load when returning to parent)
     *
     *  These are variables where the child needs to pass his state when he
     *  is done... and we need to restore it.
     *
     */

    /**
     * Saved (cached) character styles since last change.
     */
    private java.util.Map binInfo;

    /**
     * Current element stack to pass to our caller. Note: in the new DORM version of this they
     * will pass the stack itself so we can query what the parent is ("isInsideTable()" - Flow).
     */
    private java.util.Deque stack;

    /**
     * If true, we have already issued a exceeds tag error for this table.
     */
    private bool loggedTableWidthError = false;

    // contains tags and their content controls
    private java.util.Map tagContentControl;

    /**
     * Storys within the Word document.
     */
    private java.util.Map mapStoryInfo = new java.util.HashMap();
    /**
     * Current story info block (mirrored by storyInfoOn in WriteDocument).
     */
    private StoryInfo storyInfoOn;

    /**
     * List of embeds with [listEmbed] list to ones on this page (mirrored by storyInfoOn in WriteDocument).
     */
    private java.util.Map mapEmbedsUsed = new java.util.HashMap();

    /**
     * Current drawings used within Document (mirrored by storyInfoOn in WriteDocument).
     */
    private java.util.Map mapDrawingsUsed = new java.util.HashMap();

    /**
     * Current shape names to W:ids
     */
    private java.util.Map mapShapeNames = new java.util.HashMap();

    /**
     * Default image DPI.
     */
    private int defaultDPI = 96;

    /**
     * If set, we are wrapping atrs around hidden text to stop spell checker software from spell checking inside the document.
     */
    private bool setHiddenAroundTags = true;

    /**
     * Our logging object.
     */
    private static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(typeof(WordMLOutputBuilder));

    private XmlElement contentTypeInfo;
    // this is used to create the rels document rels folder. It has a list of rels files to rels target obejct mapping which that file 
    // maps into. So: theme1.xml-> "officeDocument/2006/relationships/theme"
    // used only for chart items right now....  
    private RelationshipsPart relInfoTheme;
    /**
     * Linker namespace.
     */
    private static XmlAttribute relLinkerNamespace;

    /**
     * DrawingML namespace.
     */
    private static XmlAttribute dmlNamespace;

    /**
     * Contents of the rels file within the main directory.
     */
    private const string relsFile =
        "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n" +
        "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">\n" +
        "\t<Relationship Id=\"rId3\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties\" Target=\"docProps/app.xml\"/>\n" +
        "\t<Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties\" Target=\"docProps/core.xml\"/>\n" +
        "\t<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/>\n" +
        "</Relationships>";

    /**
     * List of well known default styles.
     */
    internal static string[] wellKnownDefaultId;

    /**
     * List of well known default style names.
     */
    internal static string[] wellKnownName;

    /**
     * List of well known default style types.
     */
    internal static int[] wellKnownTypes;

    /**
     * List of well known basedOn default styles.
     */
    internal static string[] wellKnownBasedOn;

    private ListWrapper _wmlState = new ListWrapper();

    /************************************************************************
     *
     *       Table support object...
     *
     ***********************************************************************/
    const int TABLE_PROP_MODE_TABLE = 0;

    const int TABLE_PROP_MODE_ROW = 1;

    const int TABLE_PROP_MODE_FULL_STYLE = 2;

    const int TABLE_PROP_MODE_CONDITIONAL_STYLE = 3;

    private static int[] formats;

    private static int nextDocPrId;

    public WordMLOutputBuilder(Document wrSrcDoc, java.io.OutputStream file, ProcessDocx process)
        : base(process, wrSrcDoc, "word", "")
    {
        docHdr = wrSrcDoc.getHeader();
        reportType = 8;
        defaultDPI = process.getProperties().getInt("default.image.dpi");

        sectState = docHdr.getSection();
        paraState = new ElementPara();
        paraState.getProps().setWidowsOn(java.lang.Boolean.valueOf(true));
        charPlain = new ElementChar(wrSrcDoc.getHeader());
        charState = new ElementChar(charPlain);
        charOut = new ElementChar(charPlain);
        linkOn = null;
        restartLink = false;

        paraChar = true;
        paraSect = false;
        inHeader = false;
        emptyPara = true;
        forceParaNext = false;

        binInfo = new java.util.HashMap();
        textRun = new java.lang.StringBuffer();

        stack = new java.util.ArrayDeque();

        fieldData = new ElementField.FieldData(wrSrcDoc.getHeader());

        marksOn = new java.util.ArrayList();
        nextMarkId = 0;

        textblockNum = 1;
        loggedTableWidthError = false;

        tagContentControl = new java.util.HashMap();

        ctorWord_12(wrSrcDoc, file, process);
    }

    /**
     * The element paragraphs are written into.
     * @return The body element.
     */
    private ITinyWriteElement getParaContainer()
    {
        return bodyElem;
    }

    /**
     * Writes the package relationships, support parts and headers/footers, then starts the document.
     * @param wrSrcDoc The document being written.
     * @param file The stream the package is written to.
     * @param process The process generating this document.
     */
    private void ctorWord_12(Document wrSrcDoc, java.io.OutputStream file, ProcessDocx process)
    {
        zipWriter = new ZipWriter(file);
        bool hasTheme = docHdr.isDocxTemplate() && wrSrcDoc.getHeader().getTheme().hasTheme();

        //	first, create relocation table for all images within document so header/footer/chart widths sync up.
        storyInfoOn = new StoryInfo(this);
        // The body story is registered first under the identity hash of the source document, so
        // header stories found later can switch back to it by the same key.
        mapStoryInfo.put(java.lang.Integer.valueOf(java.lang.System.identityHashCode(wrSrcDoc)), storyInfoOn);
        DocIterator itr = new DocIterator(wrSrcDoc);
        while (itr.hasNext())
        {
            Element el = itr.next();

            if (el is ElementHeader)
            {
                // Each header/footer gets its own StoryInfo, keyed by the identity hash of its
                // header object, so its relationship ids are numbered independently of the body
                // and of other headers.
                storyInfoOn = new StoryInfo(this);
                mapStoryInfo.put(java.lang.Integer.valueOf(java.lang.System.identityHashCode(((ElementHeader)el).getHeader())), storyInfoOn);
            }
            else if (el is ElementHeaderEnd)
            {
                // Ids of a finished header story are normalized here, before switching back to the
                // body story, because later elements belong to the body again.
                storyInfoOn.normalize_rIdValues();
                storyInfoOn = (StoryInfo)mapStoryInfo.get(java.lang.Integer.valueOf(java.lang.System.identityHashCode(wrSrcDoc)));
            }
            else if (el is ElementDrawing && docHdr.isDocxTemplate())
            {
                ElementDrawing ed = (ElementDrawing)el;
                storyInfoOn.listDrawings.add(ed);
                java.util.Iterator itFiles = ed.getDrawingFiles().iterator();
                while (itFiles.hasNext())
                {
                    ElementDrawing.DrawingFile file1 = (ElementDrawing.DrawingFile)itFiles.next();
                    // Drawings, objects and choices keep the ids they already carry; marking them
                    // in use stops getRId from handing the same id to anything else in this story.
                    storyInfoOn.rId_InUse(file1.getId());
                }

                java.util.Iterator itMedia = ed.getMedia().iterator();
                while (itMedia.hasNext())
                {
                    ElementDrawing.DrawingImage di = (ElementDrawing.DrawingImage)itMedia.next();
                    storyInfoOn.rId_InUse(di.get_rId());
                    addExtension(wrSrcDoc, imageExt, di.getImageIndex());
                }
            }
            else
            {
                if (el is ElementObject)
                {
                    // Embedded objects are skipped entirely when embedded processing mode is 0, so
                    // they take no id and add no entry to any story list.
                    if (process.getModeProcessEmbedded() == 0)
                        continue;
                    if (docHdr.isDocxTemplate())
                    {
                        ElementObject eo = (ElementObject)el;
                        storyInfoOn.listObjects.add(eo);
                        storyInfoOn.rId_InUse(eo.getOleId());
                        storyInfoOn.rId_InUse(eo.getId());
                    }
                }
                if (el is ElementChartBase)
                {
                    arrCharts.add((ElementChartBase)el);
                    storyInfoOn.listCharts.add((ElementChartBase)el);
                }
                else if (el is ElementGroupShape)
                {
                    // Group shapes and plain shapes take no relationship id at this stage;
                    // createShapeIds handles shape ids once the body story is complete.
                    continue;
                }
                else if (el is ElementShape)
                {
                    continue;
                }
                else if (el is ElementPict)
                {
                    ElementPict pict = (ElementPict)el;
                    // Outside a template the picture's own id is cleared, though a fresh id from
                    // getRId is assigned straight after either way.
                    if (!(docHdr.isDocxTemplate()))
                        pict.setId(null);

                    String rId = storyInfoOn.getRId();
                    pict.setId(rId);
                    storyInfoOn.listPictures.add(el);
                    storyInfoOn.rId_InUse(pict.getId());
                    addExtension(wrSrcDoc, imageExt, pict.getImageIndex());
                }
                else if (el is ElementLink)
                {
                    ElementLink link = (ElementLink)el;
                    // Links of type 1 take no relationship id and are not listed as hyperlinks of
                    // the story.
                    if (link.getLinkType() == ElementLink.LINK_INTERNAL)
                        continue;
                    if (!(docHdr.isDocxTemplate()))
                        link.set_rId(null);
                    String rId = storyInfoOn.getRId();
                    link.set_rId(rId);
                    storyInfoOn.listHyperlinks.add(link);
                    storyInfoOn.rId_InUse(link.get_rId());
                }
                else
                {
                    if (el is ElementChoice)
                    {
                        ElementChoice ec = (ElementChoice)el;
                        storyInfoOn.listChoices.add(ec);
                        java.util.Iterator itIds = ec.getAllIds().keySet().iterator();
                        while (itIds.hasNext())
                        {
                            string id = (string)itIds.next();
                            storyInfoOn.rId_InUse(id);
                        }
                    }
                    if (el is ElementFallback)
                    {
                        addFallbackToStoryInfo((ElementFallback)el, storyInfoOn, wrSrcDoc, imageExt);
                    }
                }
            }
        }

        RelationshipsPart rp = wrSrcDoc.getHeader().getTheme().getRelsFile();
        // Theme relationships may point at images; their extensions must reach imageExt so the
        // content-type part later declares them.
        if (rp != null && !rp.isEmpty()) // check for any images rels in theme and edd to imageExt
        {
            java.util.Iterator itRels = rp.iterator();
            while (itRels.hasNext())
            {
                Relationship rel = (Relationship)itRels.next();
                String trg = rel.getTarget();
                if (trg != null)
                {
                    // An empty target carries no file name and is skipped; a name without a dot
                    // adds nothing.
                    if (trg.Length == 0)
                        continue;
                    trg = new java.io.File(trg).getName();
                    int x = trg.LastIndexOf('.');
                    if (x != -1)
                        imageExt.put(trg.Substring(x + 1).ToLower(), trg);
                }
            }
        }

        // storyInfoOn may still point at a header story if the walk ended oddly, so the body story
        // is fetched again by its key before its ids are normalized.
        storyInfoOn = (StoryInfo)mapStoryInfo.get(java.lang.Integer.valueOf(java.lang.System.identityHashCode(wrSrcDoc)));
        // Normalizing happens only after every in-use id has been recorded, so newly generated ids
        // cannot clash with ones already taken.
        storyInfoOn.normalize_rIdValues();
        storyInfoOn.createSdtIds();
        storyInfoOn.createShapeIds();

        wrSrcDoc.getHeader().normalizePictureCache();
        wrSrcDoc.getHeader().normalizeEmbedCache();
        // The package-level relationships are fixed text: rId1 to rId3 name the main document and
        // the two property parts.
        zipWriter.createEntry("_rels\\.rels");
        zipWriter.write(StringUtils.getUTF8Bytes(relsFile));
        zipWriter.closeEntry();

        // create the charting files and update the relat element of storyInfo with the correct ref to the chart content
        createChartExcelDataFile();
        // Chart relationships are updated before the document relationships are written, so the
        // chart ids written into this part match the chart files.
        updateChartRelationships(storyInfoOn);
        zipWriter.createEntry("word\\_rels\\document.xml.rels");
        ITinyWriteDocument relsDoc = TinyWriteDocument.createDocument(zipWriter, false);
        ITinyWriteElement relsRoot =
            relsDoc.addElement("Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
        // Each getRId call hands out the next id of the body story, so the order of these optional
        // entries decides which rId each part receives.
        relsRoot.addElement("Relationship")
            .addAttribute("Id", storyInfoOn.getRId())
            .addAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/settings")
            .addAttribute("Target", "settings.xml");

        // The font, style and numbering parts are only referenced when their collection holds at
        // least one entry, matching whether those parts are filled.
        if (wrSrcDoc.getHeader().fontCollection().size() > 0)
        {
            relsRoot.addElement("Relationship")
                .addAttribute("Id", storyInfoOn.getRId())
                .addAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/fontTable")
                .addAttribute("Target", "fontTable.xml");
        }

        if (wrSrcDoc.getHeader().styleCollection().size() > 0)
        {
            relsRoot.addElement("Relationship")
                .addAttribute("Id", storyInfoOn.getRId())
                .addAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles")
                .addAttribute("Target", "styles.xml");
        }

        if (wrSrcDoc.getHeader().listCollection().size() > 0)
        {
            relsRoot.addElement("Relationship")
                .addAttribute("Id", storyInfoOn.getRId())
                .addAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/numbering")
                .addAttribute("Target", "numbering.xml");
        }

        if (hasTheme)
        {
            relsRoot.addElement("Relationship")
                .addAttribute("Id", storyInfoOn.getRId())
                .addAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme")
                .addAttribute("Target", "theme/theme1.xml");
        }

        if (wrSrcDoc.getHeader().hasFootnotes())
        {
            relsRoot.addElement("Relationship")
                .addAttribute("Id", storyInfoOn.getRId())
                .addAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/footnotes")
                .addAttribute("Target", "footnotes.xml");
        }

        // Detect all the headers and footers, and assign them unique rIds.
        java.util.ArrayList hdrs = new java.util.ArrayList();
        processSection(wrSrcDoc.getHeader().getSection(), hdrs);
        java.util.Iterator it2 = wrSrcDoc.getBody().iterator();
        while (it2.hasNext())
        {
            Element el = (Element)it2.next();
            if (el is ElementSection)
                processSection((ElementSection)el, hdrs);
            else if (el is ElementPara)
            {
                java.util.Iterator it3 = ((ElementPara)el).getElementBody().iterator();
                while (it3.hasNext())
                {
                    Element el2 = (Element)it3.next();
                    if (el2 is ElementSection)
                        processSection((ElementSection)el2, hdrs);
                }
            }
        }

        // Headers and footers are numbered separately, both from 1, in list order; types below 4
        // are headers and the rest footers.
        int headerNum = 1;
        int footerNum = 1;
        for (int i = 0; i < hdrs.size(); i++)
        {
            HeaderInfo hi = (HeaderInfo)hdrs.get(i);
            ITinyWriteElement relItem = relsRoot.addElement("Relationship").addAttribute("Id", hi.getId());
            // With types, for example, [1, 4, 2], the targets are header1.xml, footer1.xml and
            // header2.xml.
            if (hi.getType() < 4)
                relItem.addAttribute("Type",
                    "http://schemas.openxmlformats.org/officeDocument/2006/relationships/header")
                    .addAttribute("Target", "header" + (headerNum++) + ".xml");
            else
                relItem.addAttribute("Type",
                    "http://schemas.openxmlformats.org/officeDocument/2006/relationships/footer")
                    .addAttribute("Target", "footer" + (footerNum++) + ".xml");
        }


        // check for macros and mark them as used in this storyinfo...(must happen before we createRels
        if (docHdr.isDocxTemplate())
        {
            // Macro relationships must be added before createRels so their ids are taken before
            // the remaining story ids are used.
            java.util.Iterator itMacros = wrSrcDoc.getHeader().getMacros().iterator();
            while (itMacros.hasNext())
            {
                OfficeMLMacro om = (OfficeMLMacro)itMacros.next();
                string rId = storyInfoOn.getRId();
                relsRoot.addElement("Relationship")
                    .addAttribute("Id", rId)
                    .addAttribute("Type",
                        "http://schemas.microsoft.com/office/2006/relationships/vbaProject")
                    .addAttribute("Target", om.getFilename());
            }
        }
        createRels(storyInfoOn, relsRoot);
        // Bit 16 of the data mode adds a relationship to the embedded data part.
        if ((process.getDataMode() & 16) != 0)
            relsRoot.addElement("Relationship")
                .addAttribute("Id", storyInfoOn.getRId())
                .addAttribute("Type", "http://docgen.example")
                .addAttribute("Target", "../obteren/data.xml");

        // The relationships part is finished and its zip entry closed before any other entry is
        // opened, since the zip writer holds one entry open at a time.
        relsDoc.complete();
        zipWriter.closeEntry();

        writeCharts();
        writeChartEmbededFiles();
        saveChartContentTypes();

        // Content types are written after all images, charts and headers/footers are known,
        // because they need every extension and part name.
        createContentTypes(wrSrcDoc, hasTheme, imageExt, hdrs);
        createApp(process);
        createCore(process);
        if (hasTheme)
            createTheme(wrSrcDoc);
        createFontTable(wrSrcDoc);
        createStyles(wrSrcDoc);
        createNumbering();
        createDrawings(storyInfoOn);

        // h/f.
        writingHeader = true;
        // The numbering is reset and repeated in the same order as the relationship loop above, so
        // every header/footer file name matches its relationship target.
        headerNum = 1;
        footerNum = 1;
        for (int i = 0; i < hdrs.size(); i++)
        {
            HeaderInfo hi = (HeaderInfo)hdrs.get(i);
            String name = (hi.getType() < 4) ? ("header" + (headerNum++)) : ("footer" + (footerNum++));
            String fn = "word\\" + name + ".xml";
            zipWriter.createEntry(fn);
            wordMlDoc = TinyWriteDocument.createDocument(zipWriter, false);
            bodyElem = wordMlDoc.addElement(
                (hi.getType() < 4) ? "w:hdr" : "w:ftr",
                "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            // Character and paragraph state is reset for each header/footer so formatting from the
            // previous story does not carry over into this one.
            addStoryNamespaces(bodyElem);
            //we do not reset storyInfoOn since it should be the same no matter what.
            //reset all the state when needed
            charState = new ElementChar(charPlain);
            charOut = new ElementChar(charPlain);

            paraElem = null;
            hdrElem = null;

            // Open block elements from an earlier story would otherwise force paragraph nesting in
            // this header.
            blockElem.clear();

            // The header body is built through this builder itself, so its output goes to the
            // wordMlDoc and bodyElem just set.
            OutputDirector bld = new OutputDirector(hi.getHdr().getBody(), this, sectState);
            bld.build(true);
            writeHeaderRels(hi, name);
        }

        writingHeader = false;

        // startup the document output, ignore it if we have footnotes. in which case this document gets created at end
        storyInfoOn = (StoryInfo)mapStoryInfo.get(java.lang.Integer.valueOf(java.lang.System.identityHashCode(wrSrcDoc)));
        // When footnotes are present the main document is not started here but created at the end.
        if (!docHdr.hasFootnotes())
            startDocument();
    }

    /**
     * Add an extension to the expected extension list.
     * @param doc The document these extensions being added to.
     * @param map The list of extensions we expect
     * @param key The index into the picture cache of the extension.
     */
    private void addExtension(Document doc, java.util.Map map, int key)
    {
        DocHeader.PictData pd = doc.getHeader().getPicture(key);
        string str = pd.getFilename();
        // A picture without a file name gets an extension taken from its bitmap type.
        if (str == null || str.Length == 0)
            str = "." + HtmlImage.typeToStr(pd.getBitmapType());
        // For bitmap types 9 and 7 the last character of the name is replaced with "f".
        if (pd.getBitmapType() == HtmlImage.BITMAP_EMZ || pd.getBitmapType() == HtmlImage.BITMAP_WMZ)
            str = str.Substring(0, str.Length - 1) + "f";
        str = correctJPGExtension(str);
        int x = str.LastIndexOf('.');
        // The map is keyed by the lower-cased extension, so repeated extensions collapse into one
        // entry and the last name seen wins.
        if (x != -1)
            map.put(str.Substring(x + 1).ToLower(), str);
    }

    /**
     * Add/update the story which holds this field with relationship information for Word ml.
     * @param fallback The fallback field
     * @param storyInfoOn the current story we are on.
     * @param wrSrcDoc The document this belongs to.
     * @param map a map of defined extensions to content types.
     */
    private void addFallbackToStoryInfo(ElementFallback fallback, StoryInfo storyInfoOn, Document wrSrcDoc, java.util.Map map)
    {
        java.util.Map ids = fallback.getAllIds();
        // A fallback with no ids is not recorded in the story at all.
        if (ids.size() <= 0) return;
        storyInfoOn.listFallbacks.add(fallback);
        java.util.Iterator itKeys = ids.keySet().iterator();
        while (itKeys.hasNext())
        {
            string key = (string)itKeys.next();
            // Each fallback id is marked in use and its image extension is registered, as for
            // drawings.
            storyInfoOn.rId_InUse(key);
            ElementChoice.Relationship rel = (ElementChoice.Relationship)ids.get(key);
            addExtension(wrSrcDoc, map, rel.getImageIndex());
        }
    }

    // The run and paragraph state the build methods share.
    /// <summary>The section being written.</summary>
    private ElementSection sectState;
    /// <summary>The paragraph whose properties the next paragraph starts from.</summary>
    private ElementPara paraState;
    /// <summary>The document's default run properties.</summary>
    private ElementChar charPlain;
    /// <summary>The run properties in effect for the next text.</summary>
    private ElementChar charState;
    /// <summary>The run properties last written.</summary>
    private ElementChar charOut;
    /// <summary>The hyperlink open, or null.</summary>
    private ElementLink linkOn;

    /// <returns> the element the next paragraph goes into: the innermost open block (a cell, a text box
    /// or a content control), else the body. </returns>
    private ITinyWriteElement getParaParent()
    {
        if (blockElem.size() > 0)
            return (ITinyWriteElement)blockElem.get(blockElem.size() - 1);
        return getParaContainer();
    }

    /// <returns> true if mc:AlternateContent is written: only a Word template carries it. </returns>
    private bool hasAlternateContent()
    {
        return docHdr.isDocxTemplate();
    }

    /// <summary>
    /// Writes the bookmark starts and ends that are pending into the element; a bookmark whose end was
    /// written leaves the list.
    /// </summary>
    private void insertBookmarkStartAndEnd(ITinyWriteElement parent)
    {
        for (int i = 0; i < marksOn.size(); i++)
        {
            MarkPair pair = (MarkPair)marksOn.get(i);
            if (pair.markStart)
            {
                parent.addElement("w:bookmarkStart").addAttribute("w:id", java.lang.Integer.toString(pair.id)).addAttribute("w:name", pair.mark.getName());
                pair.markStart = false;
            }
            if (pair.markEnd)
            {
                parent.addElement("w:bookmarkEnd").addAttribute("w:id", java.lang.Integer.toString(pair.id));
                marksOn.remove(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Opens a w:hyperlink in the paragraph; the runs that follow go into it until the link ends. An
    /// external link points at its relationship, an internal one at its bookmark.
    /// </summary>
    private void writeHyperlink(ElementLink link)
    {
        ITinyWriteElement parent = paraElem != null ? paraElem : getParaParent();
        ITinyWriteElement hyperlink = parent.addElement("w:hyperlink");
        string url = link.getUrl();
        if (link.get_rId() != null && link.get_rId().Length > 0)
            hyperlink.addAttribute("r:id", link.get_rId());
        else if (url != null && url.StartsWith("#"))
            hyperlink.addAttribute("w:anchor", url.Substring(1));
        else if (url != null)
            hyperlink.addAttribute("w:anchor", url);
        paraElem = hyperlink;
    }

    /// <returns> the value of an on/off property. </returns>
    private static string attrOnOff(bool on)
    {
        return on ? "1" : "0";
    }

    /// <summary>Writes a toggle run property (w:b, w:i...): nothing if it is not set.</summary>
    private static void writeToggleElement(ITinyWriteElement parent, string name, ToggleProp prop)
    {
        if (prop == null)
            return;
        ITinyWriteElement elem = parent.addElement(name);
        if (prop.getState() == ToggleProp.STATE_OFF)
            elem.addAttribute("w:val", "0");
    }

    /// <returns> the twips as points (a twentieth of a point each), as text. </returns>
    private static string TwipsToPoints(int twips)
    {
        return (twips / 20.0).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>Writes the attributes of a border side (w:top, w:left...).</summary>
    private void attrBorder(ITinyWriteElement elem, Border border)
    {
        if (border == null || border.isNil())
        {
            elem.addAttribute("w:val", "nil");
            return;
        }
        elem.addAttribute("w:val", border.getDocxBorderType());
        elem.addAttribute("w:sz", java.lang.Integer.toString(border.getWidth8ths()));
        elem.addAttribute("w:space", java.lang.Integer.toString(border.getSpaceOrDefault()));
        ColorProperty color = border.getColor();
        if (color != null && color.getRgbProperty() != null)
        {
            elem.addAttribute("w:color", color.getRgbProperty().getValue());
            if (docHdr.isDocxTemplate() && color.getThemeColor() != null)
                elem.addAttribute("w:themeColor", color.getThemeColor());
        }
        else
            elem.addAttribute("w:color", "auto");
        if (border.isShadow() != null && border.isShadow().booleanValue())
            elem.addAttribute("w:shadow", "1");
        if (border.isFrame() != null && border.isFrame().booleanValue())
            elem.addAttribute("w:frame", "1");
    }

    /// <summary>Writes the shading (w:shd) of a paragraph, run, cell or table.</summary>
    private void attrBackground(ITinyWriteElement parent, Background back)
    {
        if (back == null)
            return;
        ITinyWriteElement shd = parent.addElement("w:shd");
        shd.addAttribute("w:val", back.getDocxVal());
        ColorProperty pattern = back.getColorPattern();
        shd.addAttribute("w:color", pattern != null && pattern.getRgbProperty() != null ? pattern.getRgbProperty().getValue() : "auto");
        ColorProperty fill = back.getColorBackground();
        shd.addAttribute("w:fill", fill != null && fill.getRgbProperty() != null ? fill.getRgbProperty().getValue() : "auto");
        if (docHdr.isDocxTemplate() && fill != null && fill.getThemeColor() != null)
        {
            shd.addAttribute("w:themeFill", fill.getThemeColor());
            if (fill.getThemeTint() != null)
                shd.addAttribute("w:themeFillTint", fill.getDocxThemeTint());
            if (fill.getThemeShade() != null)
                shd.addAttribute("w:themeFillShade", fill.getDocxThemeShade());
        }
    }

    /// <summary>Writes the fonts (w:rFonts) and the sizes (w:sz, w:szCs, half points) of a run.</summary>
    private void attrFont(ITinyWriteElement parent, ElementChar chr, bool inStyle)
    {
        FontProperty font = chr.getFont();
        if (font != null && !font.isNil())
        {
            ITinyWriteElement rFonts = parent.addElement("w:rFonts");
            if (font.getAscii() != null)
                rFonts.addAttribute("w:ascii", font.getAscii());
            if (font.gethAnsi() != null)
                rFonts.addAttribute("w:hAnsi", font.gethAnsi());
            if (font.getEastAsia() != null)
                rFonts.addAttribute("w:eastAsia", font.getEastAsia());
            if (font.getCs() != null)
                rFonts.addAttribute("w:cs", font.getCs());
            if (docHdr.isDocxTemplate())
            {
                if (font.getAsciiTheme() != null)
                    rFonts.addAttribute("w:asciiTheme", font.getAsciiTheme());
                if (font.gethAnsiTheme() != null)
                    rFonts.addAttribute("w:hAnsiTheme", font.gethAnsiTheme());
                if (font.getEastAsiaTheme() != null)
                    rFonts.addAttribute("w:eastAsiaTheme", font.getEastAsiaTheme());
                if (font.getCsTheme() != null)
                    rFonts.addAttribute("w:cstheme", font.getCsTheme());
            }
        }
        if (chr.getFontSize() != null)
            parent.addElement("w:sz").addAttribute("w:val", java.lang.Integer.toString(chr.getFontSize().intValue()));
        if (chr.getFontSizeCs() != null)
            parent.addElement("w:szCs").addAttribute("w:val", java.lang.Integer.toString(chr.getFontSizeCs().intValue()));
    }

    /// <summary>Writes the languages (w:lang) of a run.</summary>
    private static void writeLang(ITinyWriteElement parent, LangProperty lang)
    {
        ITinyWriteElement elem = parent.addElement("w:lang");
        if (lang.getLatin() != null)
            elem.addAttribute("w:val", LangProperty.getOpenXmlLocale(lang.getLatin()));
        if (lang.getEastAsia() != null)
            elem.addAttribute("w:eastAsia", LangProperty.getOpenXmlLocale(lang.getEastAsia()));
        if (lang.getBidi() != null)
            elem.addAttribute("w:bidi", LangProperty.getOpenXmlLocale(lang.getBidi()));
    }

    /// <returns> the table width (w:tblW w:w) in the unit its type (w:type) names. </returns>
    private static string convertWidth(net.obteren.document.element.table.ElementTableProps props)
    {
        return java.lang.Integer.toString(props.getCalculatedWidth().getWidth().intValue());
    }

    /// <returns> the w:vAlign value of a cell alignment (t, c, b). </returns>
    private static string convertVertAlign(char align)
    {
        switch (align)
        {
            case 'c':
                return "center";
            case 'b':
                return "bottom";
            default:
                return "top";
        }
    }

    /// <summary>
    /// Gives each wp:docPr of the drawing XML a new id, so a drawing written more than once keeps ids
    /// unique in the document.
    /// </summary>
    private static string ensureUniqueDocPrId(string xml)
    {
        if (xml == null)
            return null;
        return System.Text.RegularExpressions.Regex.Replace(xml, "(<wp:docPr\\b[^>]*?\\bid=\")(\\d+)(\")",
            m => m.Groups[1].Value + genDocPrId() + m.Groups[3].Value);
    }

    /// <returns> true if embedded (OLE) files are written to the package. </returns>
    private bool hasBinFiles()
    {
        return mapEmbedsUsed.size() > 0;
    }

    /// <summary>Writes the pictures and the embedded (OLE) files used to the package.</summary>
    private void writeDocxBinaryFiles()
    {
        writeBinaryFiles();
        java.util.Iterator it = mapEmbedsUsed.values().iterator();
        while (it.hasNext())
        {
            DocHeader.EmbedData embed = (DocHeader.EmbedData)it.next();
            zipWriter.createEntry("word\\embeddings\\" + embed.getFilename());
            zipWriter.write(embed.getData());
            zipWriter.closeEntry();
        }
    }

    /// <summary>Writes the files of the drawings used (diagrams, their data and colours) to the package.</summary>
    private void writeDrawingFiles()
    {
        java.util.Iterator it = mapDrawingsUsed.values().iterator();
        while (it.hasNext())
        {
            ElementDrawing.DrawingFile file = (ElementDrawing.DrawingFile)it.next();
            zipWriter.createEntry("word\\" + file.getFilename());
            zipWriter.write(file.getFileContents());
            zipWriter.closeEntry();
        }
    }

    /// <summary>
    /// Writes the relationships of a drawing file: the pictures of the drawing, each pointing at the
    /// media folder.
    /// </summary>
    private void writeDrawingDataRels(ElementDrawing drawing, ElementDrawing.DrawingFile file)
    {
        string name = file.getFilename();
        int slash = System.Math.Max(name.LastIndexOf('\\'), name.LastIndexOf('/'));
        string folder = slash < 0 ? "" : name.Substring(0, slash + 1);
        zipWriter.createEntry("word\\" + folder + "_rels\\" + name.Substring(slash + 1) + ".rels");
        ITinyWriteDocument relsDoc = TinyWriteDocument.createDocument(zipWriter, false);
        ITinyWriteElement root = relsDoc.addElement("Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
        java.util.Iterator it = drawing.getMedia().iterator();
        while (it.hasNext())
        {
            ElementDrawing.DrawingImage media = (ElementDrawing.DrawingImage)it.next();
            DocHeader.PictData pict = docHdr.getPicture(media.getImageIndex());
            writeMediaRels(root, media.get_rId(), pict, 1);
        }
        relsDoc.complete();
        zipWriter.closeEntry();
    }

    /// <summary>Writes the levels (w:lvl) of a list definition.</summary>
    private void writeSubListTable(ParaList list, ITinyWriteElement parent)
    {
        for (int num = 0; num < list.getNumSublist(); num++)
            writeLevel(parent, num, list.getSublist(num));
    }

    /// <summary>Writes the theme part.</summary>
    private void constructZipEntry_theme(string contents, ZipWriter zip, string filename)
    {
        if (contents == null)
            return;
        zip.createEntry("word\\theme\\" + filename);
        zip.write(StringUtils.getUTF8Bytes(contents));
        zip.closeEntry();
    }

    /// <summary>
    /// Writes a chart: a run holding its drawing element, whose chart reference points at the chart
    /// part's relationship.
    /// </summary>
    private void buildChartBase(ElementChartBase chart)
    {
        if (paraElem == null)
            buildPara(paraState, charState);
        string drawing = chart.getOoxmlDrawingElement();
        if (drawing == null)
            return;
        try
        {
            paraElem.addElement("w:r").addInnerXml(ensureUniqueDocPrId(drawing));
        }
        catch (TinyException ex)
        {
            throw new OutputLimitationException(0, "tag " + java.lang.Object.instancehelper_toString(chart), ex);
        }
    }

    /// <summary>Writes the fonts the document uses (w:font).</summary>
    private void writeFontTable(ITinyWriteElement root)
    {
        java.util.Iterator it = docHdr.fontCollection().iterator();
        while (it.hasNext())
        {
            FontAttributes font = (FontAttributes)it.next();
            ITinyWriteElement elem = root.addElement("w:font").addAttribute("w:name", font.getName());
            if (font.getAltName() != null)
                elem.addElement("w:altName").addAttribute("w:val", font.getAltName());
            if (font.getPanose() != null)
                elem.addElement("w:panose1").addAttribute("w:val", font.getPanose());
            elem.addElement("w:charset").addAttribute("w:val", java.lang.Integer.toHexString(font.getCharset()).ToUpper().PadLeft(2, '0'));
            switch (font.getFamily())
            {
                case 1:
                    elem.addElement("w:family").addAttribute("w:val", "roman");
                    break;
                case 2:
                    elem.addElement("w:family").addAttribute("w:val", "swiss");
                    break;
                case 3:
                    elem.addElement("w:family").addAttribute("w:val", "modern");
                    break;
                case 4:
                    elem.addElement("w:family").addAttribute("w:val", "script");
                    break;
                case 5:
                    elem.addElement("w:family").addAttribute("w:val", "decorative");
                    break;
                default:
                    elem.addElement("w:family").addAttribute("w:val", "auto");
                    break;
            }
            elem.addElement("w:pitch").addAttribute("w:val", font.getPitch() == 1 ? "fixed" : font.getPitch() == 2 ? "variable" : "default");
        }
    }

    /// <summary>Writes the document defaults, the latent styles and every style of the document.</summary>
    private void writeStyleTable(ITinyWriteElement root, Document doc)
    {
        ITinyWriteElement defaults = root.addElement("w:docDefaults");
        buildStyleChar(defaults.addElement("w:rPrDefault").addElement("w:rPr"), docHdr.getCharProps(), false);
        buildStylePara(defaults.addElement("w:pPrDefault").addElement("w:pPr"), docHdr.getParaProps(), false);
        if (docHdr.getLatentStyles() != null)
            writeLatentStyles(root, docHdr.getLatentStyles());
        java.util.Iterator it = docHdr.styleCollection().iterator();
        while (it.hasNext())
            setStyleNode(root, (ParaStyle)it.next());
    }

    /// <summary>
    /// Ends the section: its properties (w:sectPr: headers and footers, break, page size, margins,
    /// columns) are written into the element given.
    /// </summary>
    private void endSection(ITinyWriteElement parent, ElementSection sect, int pageBreak)
    {
        ITinyWriteElement sectPr = parent.addElement("w:sectPr");
        writeHeaders2007(sect, sectPr);
        string type = getSectionBreak(pageBreak);
        if (type != null)
            sectPr.addElement("w:type").addAttribute("w:val", type);
        int width = sect.getPaperWidth().getValue();
        int height = sect.getPaperHeight().getValue();
        ITinyWriteElement pgSz = sectPr.addElement("w:pgSz").addAttribute("w:w", java.lang.Integer.toString(width)).addAttribute("w:h", java.lang.Integer.toString(height));
        if (width > height)
            pgSz.addAttribute("w:orient", "landscape");
        sectPr.addElement("w:pgMar")
            .addAttribute("w:top", java.lang.Integer.toString(sect.getMarginTop()))
            .addAttribute("w:right", java.lang.Integer.toString(sect.getMarginRight()))
            .addAttribute("w:bottom", java.lang.Integer.toString(sect.getMarginBottom()))
            .addAttribute("w:left", java.lang.Integer.toString(sect.getMarginLeft()))
            .addAttribute("w:header", java.lang.Integer.toString(sect.getMarginHeader()))
            .addAttribute("w:footer", java.lang.Integer.toString(sect.getMarginFooter()))
            .addAttribute("w:gutter", java.lang.Integer.toString(sect.getGutterWidth().getValue()));
        if (sect.getHeader(1).exists() || sect.getHeader(5).exists())
            sectPr.addElement("w:titlePg");
    }

    /// <summary>Writes the settings part (word/settings.xml), with the tags of the content controls as document variables.</summary>
    private void createSettings()
    {
        zipWriter.createEntry("word\\settings.xml");
        ITinyWriteDocument settingsDoc = TinyWriteDocument.createDocument(zipWriter, false);
        ITinyWriteElement root = settingsDoc.addElement("w:settings", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        root.addNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
        if (docHdr.isMirrorMargins())
            root.addElement("w:mirrorMargins");
        if (docHdr.isFacingPages())
            root.addElement("w:evenAndOddHeaders");
        if (tagContentControl.size() > 0)
        {
            ITinyWriteElement docVars = root.addElement("w:docVars");
            for (int i = 0; i < tagContentControl.size(); i++)
                docVars.addElement("w:docVar").addAttribute("w:name", "WR_TAGS" + i).addAttribute("w:val", (string)tagContentControl.get(java.lang.Integer.toString(i)));
        }
        settingsDoc.complete();
        zipWriter.closeEntry();
    }

    // The paragraph, section, header, table and picture events (OutputBuilder's build* contract):
    // the document model is written as WordprocessingML into the story being written.

    /// <summary>True when the last block written into the story's body is a paragraph (its w:pPr can end a section).</summary>
    private bool lastBlockWasPara;

    /// <summary>
    /// Content of a header or footer met in the body: headers and footers are written as parts of
    /// their own (ctorWord_12), so their content is skipped here.
    /// </summary>
    public override bool build(Element elem)
    {
        return !inHeader || elem is ElementHeader || elem is ElementHeaderEnd;
    }

    /// <summary>A paragraph starts: a w:p with its style and paragraph properties in the current container.</summary>
    public override void buildPara(ElementPara elem, ElementChar nextChar)
    {
        writeText();
        ITinyWriteElement parent = getParaParent();
        paraState = elem;
        if (nextChar != null)
            charState.assign(nextChar);
        paraElem = parent.addElement("w:p");
        paraPropElem = paraElem.addElement("w:pPr");
        string styleId = elem.getProps().getStyle();
        ParaStyle style = styleId == null ? null : docHdr.getStyle(styleId);
        if (style != null)
            paraPropElem.addElement("w:pStyle").addAttribute("w:val", style.getId());
        buildStylePara(paraPropElem, elem.getProps(), true);
        insertBookmarkStartAndEnd(paraElem);
        paraChar = true;
        emptyPara = true;
        if (blockElem.size() == 0)
            lastBlockWasPara = true;
        else if (isTable() && getObject() is TablePosition && ((TablePosition)getObject()).getCell() == parent)
            ((TablePosition)getObject()).setHasParaInCell(true);
    }

    /// <summary>A paragraph ends: its text and bookmarks are written; a link open across it reopens in the next one.</summary>
    public override void buildParaEnd(ElementParaEnd elem)
    {
        writeText();
        if (paraElem != null)
            insertBookmarkStartAndEnd(paraElem);
        if (linkOn != null && stack.size() > 0)
        {
            stack.pop();
            restartLink = true;
        }
        paraElem = null;
    }

    /// <summary>
    /// A section starts: the section before it ends with its properties in the last paragraph (or in
    /// an empty paragraph when a table came last).
    /// </summary>
    public override void buildSection(ElementSection elem)
    {
        writeText();
        if (elem == sectState)
            return;
        ITinyWriteElement pPr = paraPropElem;
        if (pPr == null || !lastBlockWasPara)
            pPr = getParaContainer().addElement("w:p").addElement("w:pPr");
        endSection(pPr, sectState, sectState.getPageBreak());
        sectState = elem;
        paraElem = null;
        paraPropElem = null;
        lastBlockWasPara = false;
    }

    public override void buildHeader(ElementHeader elem)
    {
        inHeader = true;
    }

    public override void buildHeaderEnd(ElementHeaderEnd elem)
    {
        inHeader = false;
    }

    /// <summary>A table starts: w:tbl with its properties and grid in the current container.</summary>
    public override void buildTable(ElementTable elem)
    {
        writeText();
        ITinyWriteElement parent = getParaParent();
        if (blockElem.size() == 0)
            lastBlockWasPara = false;
        paraElem = null;
        TablePosition tp = new TablePosition(parent);
        setObject(tp);
        ParaStyle style = docHdr.getStyle(elem.getProps().getStyleOrDefault());
        ElementTableProps styleProps = style is TableStyle ? ((TableStyle)style).getTableProps() : new ElementTableProps((IPropParent)null);
        buildStyleTable(tp.getTable().addElement("w:tblPr"), elem, styleProps, elem.getProps(), 0, null);
        ITinyWriteElement grid = tp.getTable().addElement("w:tblGrid");
        java.util.List cols = elem.getProps().getGridCols();
        for (int i = 0; cols != null && i < cols.size(); i++)
            grid.addElement("w:gridCol").addAttribute("w:w", java.lang.Integer.toString(((java.lang.Integer)cols.get(i)).intValue()));
    }

    public override void buildTableEnd(ElementTableEnd elem)
    {
        writeText();
        paraElem = null;
    }

    /// <summary>A row starts: w:tr with the row properties that differ from the table style's.</summary>
    public override void buildRow(ElementRow elem)
    {
        ITinyWriteElement row = ((TablePosition)getObject()).addRow();
        ParaStyle style = docHdr.getStyle(getTable().getProps().getStyleOrDefault());
        ElementRowProps styleProps = style is TableStyle ? ((TableStyle)style).getRowProps() : new ElementRowProps((IPropParent)null);
        buildStyleRow(row.addElement("w:trPr"), styleProps, elem, elem.getProps());
    }

    /// <summary>A picture: its drawing goes into a run of the current paragraph.</summary>
    public override void buildPict(ElementPict elem)
    {
        writeText();
        if (paraElem == null)
            buildPara(paraState, charState);
        buildPict2007(elem);
    }
}
}
