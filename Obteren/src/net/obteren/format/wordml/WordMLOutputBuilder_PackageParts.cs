/*
 * Writes the package-level parts of a WordprocessingML zip: the relationships of each story,
 * [Content_Types].xml, the app and core property parts, the theme, the font table and the styles
 * part. processSection gives each existing header slot a relationship id and collects it in
 * hdrList. createContentTypes later reads that list to add one header or footer Override per
 * entry. Each create method opens its own zipWriter entry, builds the XML through a
 * TinyWriteDocument on that writer, completes the document and then closes the entry. The fields
 * zipWriter, docHdr, proc, storyInfoOn and mapStoryInfo are shared by all of them.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.util;
using net.obteren.util.xml;
using net.obteren.xmlreport;
using boolean = System.Boolean;
using @char = System.Char;
using @double = System.Double;
using @int = System.Int32;
using Object = System.Object;
using StringBuilder = java.lang.StringBuilder;

namespace net.obteren.format.wordml
{
    public partial class WordMLOutputBuilder
    {
        /// <summary>
        /// Checks the eight header slots of a section (types 0 to 7) in index order. It appends a
        /// HeaderInfo for each slot that is flagged first and exists, so hdrList keeps section
        /// order and then slot order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void processSection(ElementSection sect, java.util.ArrayList hdrList)
        {
            for (int type = 0; type < 8;
                type++)
            {
                PageHeader hdr = sect.getHeader(type);
                // Slots that are not first or do not exist get no id and no list entry, so they
                // produce no header or footer part or Override later.
                if (hdr.isFirst() && hdr.exists())
                {
                    // The id comes from storyInfoOn and is stored in two places: on the header
                    // itself and in the HeaderInfo.
                    String rId = storyInfoOn.getRId();
                    hdr.setId(rId);
                    hdrList.add(new WordMLOutputBuilder.HeaderInfo(hdr, type, rId));
                }
            }
        }

        /// <summary>
        /// Adds one Relationship child to eleRel for each distinct id used by a story. The kinds
        /// are handled in a fixed order: pictures, charts, OLE objects, drawing files and media,
        /// hyperlinks, choices, then fallbacks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createRels(WordMLOutputBuilder.StoryInfo storyInfo,
            ITinyWriteElement eleRel)
        {
            // A single map of ids is shared by every kind except charts. The first element that
            // uses an id writes its relationship, and any later element with the same id is
            // skipped, even if it is of another kind. For example, a picture and an object that
            // both use the same id give one picture relationship.
            java.util.HashMap ids = new java.util.HashMap();
            java.util.Iterator iterator = storyInfo.listPictures.iterator();
            while (iterator.hasNext())
            {
                ElementPict ePict = (ElementPict) iterator.next();
                // Several pictures can point to the same image under one id, and only the first
                // one writes its media relationship.
                if (ids.containsKey(ePict.getId()))
                    continue;
                ids.put(ePict.getId(), "");
                DocHeader.PictData pict = docHdr.getPicture(ePict.getImageIndex());
                writeMediaRels(eleRel, ePict.getId(), pict);
            }
            // Chart ids are neither checked against the ids map nor added to it, so every chart in
            // the list writes a relationship. Its Target is charts/ followed by the chart's XML
            // file name.
            iterator = storyInfo.listCharts.iterator();
            while (iterator.hasNext())
            {
                ElementChartBase eleChart = (ElementChartBase) iterator.next();
                eleRel.addElement("Relationship").addAttribute("Id", eleChart.getOoxmlChartRelID()).addAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart").addAttribute("Target", new StringBuilder().append("charts/").append(eleChart.getChartXmlFilename()).toString());
            }
            iterator = storyInfo.listObjects.iterator();
            while (iterator.hasNext())
            {
                ElementObject eleObj = (ElementObject) iterator.next();
                // Objects that share an OLE id are written only once. Only the Id attribute is
                // always written; Type, Target and TargetMode depend on the embed's stored
                // relationship.
                if (ids.containsKey(eleObj.getOleId()))
                    continue;
                ids.put(eleObj.getOleId(), "");
                DocHeader.EmbedData embed = docHdr.getEmbed(eleObj.getEmbedIndex());
                ITinyWriteElement eleRelationship =
                  eleRel.addElement("Relationship").addAttribute("Id", eleObj.getOleId());
                // Type is added only when it is non-null and non-empty. Otherwise the Relationship
                // has no Type attribute.
                if (embed.getRelationship().getType() != null &&
                    embed.getRelationship().getType().Length > 0)
                    eleRelationship.addAttribute("Type", embed.getRelationship().getType());
                if (embed.getRelationship().getTarget() != null &&
                    embed.getRelationship().getTarget().Length > 0)
                {
                    // TRAP.trap gets true when the target has no colon and is also not equal to
                    // embeddings/ plus the embed's file name. The Target attribute below is
                    // written whatever the result.
                    TRAP.trap(
                        (embed.getRelationship().getTarget().IndexOf(':') != -1L ||
                        embed.getRelationship().getTarget().Equals(new StringBuilder(
                            "embeddings/").append(embed.getFilename()).toString())
                            ? 0
                            : 1) != 0);
                    eleRelationship.addAttribute("Target", embed.getRelationship().getTarget());
                }
                // A TargetMode equal to Relationship.DEFAULT_TARGET_MODE is left off. Any other non-null value is
                // written unchanged.
                if (embed.getRelationship().getTargetMode() != null &&
                    !embed.getRelationship().getTargetMode().Equals(Relationship.DEFAULT_TARGET_MODE))
                    eleRelationship.addAttribute("TargetMode", embed.getRelationship().getTargetMode());
            }
            // Each drawing contributes its own part files (Id, Type and Target taken straight from
            // the DrawingFile) and its images. The images go through writeMediaRels like pictures
            // do.
            iterator = storyInfo.listDrawings.iterator();
            while (iterator.hasNext())
            {
                ElementDrawing drawing = (ElementDrawing) iterator.next();
                java.util.Iterator fileIterator = drawing.getDrawingFiles().iterator();
                while (fileIterator.hasNext())
                {
                    ElementDrawing.DrawingFile drawingFile =
                        (ElementDrawing.DrawingFile) fileIterator.next();
                    // Because the ids map is shared, a drawing file whose id was already used by
                    // an earlier picture or object is skipped.
                    if (ids.containsKey(drawingFile.getId()))
                        continue;
                    ids.put(drawingFile.getId(), "");
                    eleRel.addElement("Relationship").addAttribute("Id", drawingFile.getId()).addAttribute("Type", drawingFile.getType()).addAttribute("Target", drawingFile.getFilename());
                }
                fileIterator = drawing.getMedia().iterator();
                while (fileIterator.hasNext())
                {
                    ElementDrawing.DrawingImage im = (ElementDrawing.DrawingImage) fileIterator.next();
                    // Drawing images are keyed by their rId, and the picture data is looked up
                    // through the image index.
                    if (ids.containsKey(im.get_rId()))
                        continue;
                    ids.put(im.get_rId(), "");
                    DocHeader.PictData pict = docHdr.getPicture(im.getImageIndex());
                    writeMediaRels(eleRel, im.get_rId(), pict);
                }
            }
            // Hyperlinks always use the hyperlink relationship type and TargetMode External, with
            // the link's URL as the target.
            iterator = storyInfo.listHyperlinks.iterator();
            while (iterator.hasNext())
            {
                ElementLink link = (ElementLink) iterator.next();
                if (ids.containsKey(link.get_rId()))
                    continue;
                ids.put(link.get_rId(), "");
                eleRel.addElement("Relationship").addAttribute("Id", link.get_rId()).addAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink").addAttribute("Target", link.getUrl()).addAttribute("TargetMode", "External");
            }
            // Each choice can hold several relationships, keyed by id in getAllIds. Each entry
            // value is cast to ElementChoice.Relationship to read its Type, Target and TargetMode.
            iterator = storyInfo.listChoices.iterator();
            while (iterator.hasNext())
            {
                ElementChoice choice = (ElementChoice) iterator.next();
                java.util.Iterator idIterator = choice.getAllIds().entrySet().iterator();
                while (idIterator.hasNext())
                {
                    java.util.Map.Entry entry = (java.util.Map.Entry) idIterator.next();
                    if (ids.containsKey(entry.getKey()))
                        continue;
                    ids.put(entry.getKey(), "");
                    ITinyWriteElement tinyWriteElement = eleRel.addElement("Relationship").addAttribute("Id", (String) entry.getKey()).addAttribute("Type", ((ElementChoice.Relationship) entry.getValue()).getType()).addAttribute("Target", ((ElementChoice.Relationship) entry.getValue()).getTarget());
                    // TargetMode External is written only when StringUtils.equalsNullOrEmpty
                    // matches the stored mode against External. Otherwise the attribute is left
                    // off.
                    if (StringUtils.equalsNullOrEmpty(
                        ((ElementChoice.Relationship) entry.getValue()).getTargetMode(), "External"))
                        tinyWriteElement.addAttribute("TargetMode", "External");
                }
            }
            // Fallbacks are handled exactly like choices, and their map values are cast to the
            // same ElementChoice.Relationship type. Ids already written by a choice are skipped
            // here.
            iterator = storyInfo.listFallbacks.iterator();
            while (iterator.hasNext())
            {
                ElementFallback choiceFallback =
                    (ElementFallback) iterator.next();
                java.util.Iterator idIterator = choiceFallback.getAllIds().entrySet().iterator();
                while (idIterator.hasNext())
                {
                    java.util.Map.Entry entry = (java.util.Map.Entry) idIterator.next();
                    if (ids.containsKey(entry.getKey()))
                        continue;
                    ids.put(entry.getKey(), "");
                    ITinyWriteElement tinyWriteElement = eleRel.addElement("Relationship").addAttribute("Id", (String) entry.getKey()).addAttribute("Type", ((ElementChoice.Relationship) entry.getValue()).getType()).addAttribute("Target", ((ElementChoice.Relationship) entry.getValue()).getTarget());
                    if (StringUtils.equalsNullOrEmpty(
                        ((ElementChoice.Relationship) entry.getValue()).getTargetMode(), "External"))
                        tinyWriteElement.addAttribute("TargetMode", "External");
                }
            }
        }

        /// <summary>
        /// Builds [Content_Types].xml. populateContentTypes adds the entries it supplies first. The
        /// method then adds the document and settings Overrides, and optional Overrides for styles,
        /// fonts, numbering, theme and footnotes. Last come the headers and footers from hdrList,
        /// the macro files and, when enabled, the copied drawing parts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createContentTypes(Document doc, boolean hasTheme, java.util.Map contentTypes,
            java.util.ArrayList hdrList)
        {
            // hasTheme is turned into a 0 or 1 flag, and that flag decides the theme1.xml Override
            // further down.
            int writeTheme = !hasTheme ? 0 : 1;
            zipWriter.createEntry("[Content_Types].xml");
            ITinyWriteDocument tinyWriteDocument = TinyWriteDocument.createDocument(zipWriter, false);
            ITinyWriteElement eleRoot = tinyWriteDocument.addElement("Types", "http://schemas.openxmlformats.org/package/2006/content-types");
            populateContentTypes(eleRoot);
            // For a DOCM template, bin files get the vbaProject content type and the main part
            // gets the macro-enabled document type. For any other template, a bin Default is added
            // only when hasBinFiles reports bin files, and the main part gets the standard
            // document type.
            if (doc.getHeader().getTemplateFormat() == ProcessReport.TEMPLATE_TYPE_DOCM)
            {
                eleRoot.addElement("Default").addAttribute("Extension", "bin").addAttribute("ContentType", "application/vnd.ms-office.vbaProject");
                eleRoot.addElement("Override").addAttribute("PartName", "/word/document.xml").addAttribute("ContentType", "application/vnd.ms-word.document.macroEnabled.main+xml");
            }
            else
            {
                if (hasBinFiles())
                    eleRoot.addElement("Default").addAttribute("Extension", "bin").addAttribute("ContentType", "application/vnd.openxmlformats-officedocument.oleObject");
                eleRoot.addElement("Override").addAttribute("PartName", "/word/document.xml").addAttribute("ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml");
            }
            eleRoot.addElement("Override").addAttribute("PartName", "/word/settings.xml").addAttribute("ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml");
            // These conditions (styles non-empty, fonts non-empty) are the same ones createStyles
            // and createFontTable use to decide whether their parts are written. If one side
            // changes, the other has to change with it so every Override has a matching part.
            if (doc.getHeader().styleCollection().size() > 0)
                eleRoot.addElement("Override").addAttribute("PartName", "/word/styles.xml").addAttribute("ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml");
            if (doc.getHeader().fontCollection().size() > 0)
                eleRoot.addElement("Override").addAttribute("PartName", "/word/fontTable.xml").addAttribute("ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.fontTable+xml");
            if (!docHdr.listValues().isEmpty())
                eleRoot.addElement("Override").addAttribute("PartName", "/word/numbering.xml").addAttribute("ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.numbering+xml");
            if (writeTheme != 0)
                eleRoot.addElement("Override").addAttribute("PartName", "/word/theme/theme1.xml").addAttribute("ContentType", "application/vnd.openxmlformats-officedocument.theme+xml");
            if (docHdr.hasFootnotes())
                eleRoot.addElement("Override").addAttribute("PartName", "/word/footnotes.xml").addAttribute("ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.footnotes+xml");
            // Headers and footers are numbered separately, starting at 1, in hdrList order. For
            // example, entries of types 0, 4 and 1 give header1.xml, footer1.xml and header2.xml.
            int headerNum = 1;
            int footerNum = 1;
            for (int index = 0; index < hdrList.size(); ++index)
            {
                WordMLOutputBuilder.HeaderInfo headerInfo =
                    (WordMLOutputBuilder.HeaderInfo) hdrList.get(index);
                // Types 0 to 3 are emitted as header parts and 4 to 7 as footer parts.
                if (headerInfo.getType() < 4)
                    eleRoot.addElement("Override").addAttribute("PartName", new StringBuilder().append("/word/header").append(headerNum++).append(".xml").toString()).addAttribute("ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.header+xml");
                else
                    eleRoot.addElement("Override").addAttribute("PartName", new StringBuilder().append("/word/footer").append(footerNum++).append(".xml").toString()).addAttribute("ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.footer+xml");
            }
            // Macro files are deduplicated by file name. Each distinct file gets an Override, even
            // when several files share a content type.
            java.util.HashMap map = new java.util.HashMap();
            java.util.Iterator macroIterator = doc.getHeader().getMacros().iterator();
            while (macroIterator.hasNext())
            {
                OfficeMLMacro officeMlMacro =
                    (OfficeMLMacro) macroIterator.next();
                java.util.Iterator fileIterator = officeMlMacro.getFiles().iterator();
                while (fileIterator.hasNext())
                {
                    OfficeMLMacro.MacroFile macroFile =
                        (OfficeMLMacro.MacroFile) fileIterator.next();
                    if (map.containsKey(macroFile.getFilename()))
                        continue;
                    map.put(macroFile.getFilename(), "");
                    // The part name is the macro file name with backslashes turned into forward
                    // slashes and a leading slash added. For example, word\vbaProject.bin becomes
                    // /word/vbaProject.bin.
                    eleRoot.addElement("Override").addAttribute("PartName", new StringBuilder().append("/").append(macroFile.getFilename().Replace('\\', '/')).toString()).addAttribute("ContentType", macroFile.getContentType());
                }
            }
            // Drawing part Overrides are added only when proc is a ProcessOpenXmlAPI with
            // copy-drawings enabled. They are collected across every story in mapStoryInfo.
            if (proc is ProcessOpenXmlAPI &&
                ((ProcessOpenXmlAPI) proc).isCopyDrawings())
            {
                java.util.HashMap map2 = new java.util.HashMap();
                java.util.Iterator storyIterator =
                    mapStoryInfo.entrySet().iterator();
                while (storyIterator.hasNext())
                {
                    java.util.Map.Entry entry =
                        (java.util.Map.Entry) storyIterator.next();
                    WordMLOutputBuilder.StoryInfo storyInfo =
                        (WordMLOutputBuilder.StoryInfo) entry.getValue();
                    java.util.Iterator drawingIterator = storyInfo.listDrawings.iterator();
                    while (drawingIterator.hasNext())
                    {
                        ElementDrawing drawing = (ElementDrawing) drawingIterator.next();
                        java.util.Iterator fileIterator = drawing.getDrawingFiles().iterator();
                        while (fileIterator.hasNext())
                        {
                            ElementDrawing.DrawingFile drawingFile =
                                (ElementDrawing.DrawingFile) fileIterator.next();
                            // The part name is /word/ plus the drawing file name. It is used as
                            // the deduplication key, so the same file used by two stories gets one
                            // Override.
                            String str = new StringBuilder().append("/word/").append(drawingFile.getFilename()).toString();
                            if (map2.containsKey(str))
                                continue;
                            map2.put(str, " ");
                            // A name is marked as seen before its content type is checked. A file
                            // with no content type therefore gets no Override, and any later file
                            // with the same name is skipped too.
                            if (drawingFile.getContentType() != null &&
                                drawingFile.getContentType().Length > 0)
                                eleRoot.addElement("Override").addAttribute("PartName", str).addAttribute("ContentType", drawingFile.getContentType());
                        }
                    }
                }
            }
            // complete is called before closeEntry, so the XML is finished while the entry is
            // still open.
            tinyWriteDocument.complete();
            zipWriter.closeEntry();
        }

        /// <summary>
        /// Writes docProps/app.xml. Pages comes from the report's page count and Company from proc.
        /// Application and AppVersion are fixed strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createApp(ProcessReportAPI report)
        {
            zipWriter.createEntry("docProps\\app.xml");
            ITinyWriteDocument tinyWriteDocument = TinyWriteDocument.createDocument(zipWriter, false);
            ITinyWriteElement eleRoot = tinyWriteDocument.addElement("Properties", "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties");
            eleRoot.addNamespace("vt", "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes");
            eleRoot.addElement("Pages").setText(global::System.Convert.ToString(report.getNumPages()));
            eleRoot.addElement("Application").setText("Microsoft Office Word");
            eleRoot.addElement("Company").setText(proc.getCompany());
            eleRoot.addElement("AppVersion").setText("15.0000");
            tinyWriteDocument.complete();
            zipWriter.closeEntry();
        }

        /// <summary>
        /// Writes docProps/core.xml. Title, subject and keywords are added only when they are
        /// non-empty. The creator always comes from buildFluentEngineGeneratedByValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createCore(ProcessReportAPI report)
        {
            zipWriter.createEntry("docProps\\core.xml");
            ITinyWriteDocument tinyWriteDocument = TinyWriteDocument.createDocument(zipWriter, false);
            ITinyWriteElement eleRoot = tinyWriteDocument.addElement("cp:coreProperties", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
            eleRoot.addNamespace("dc", "http://purl.org/dc/elements/1.1/");
            eleRoot.addNamespace("dcterms", "http://purl.org/dc/terms/");
            eleRoot.addNamespace("dcmitype", "http://purl.org/dc/dcmitype/");
            eleRoot.addNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            if (docHdr.getTitle() != null &&
                docHdr.getTitle().Length > 0)
                eleRoot.addElement("dc:title").setText(docHdr.getTitle());
            if (docHdr.getSubject() != null &&
                docHdr.getSubject().Length > 0)
                eleRoot.addElement("dc:subject").setText(docHdr.getSubject());
            eleRoot.addElement("dc:creator").setText(buildFluentEngineGeneratedByValue());
            if (docHdr.getKeywords() != null &&
                docHdr.getKeywords().Length > 0)
                eleRoot.addElement("cp:keywords").setText(docHdr.getKeywords());
            // The pattern writes minutes and then the literal text 00Z, so seconds are always
            // shown as 00 and the value is marked as UTC.
            java.text.SimpleDateFormat simpleDateFormat = new java.text.SimpleDateFormat("yyyy-MM-dd'T'HH:mm:'00Z'");
            java.util.GregorianCalendar calendar = new java.util.GregorianCalendar();
            // The current local time is shifted back by the default zone's raw offset, which is
            // the standard offset without daylight saving. For example, with an offset of +2
            // hours, 14:37 local becomes 12:37 and is written as …T12:37:00Z. The same calendar
            // value is used for both created and modified.
            calendar.add(java.util.Calendar.MILLISECOND, -java.util.TimeZone.getDefault().getRawOffset());
            eleRoot.addElement("dcterms:created").addAttribute("xsi:type", "dcterms:W3CDTF").setText(simpleDateFormat.format(calendar.getTime()));
            eleRoot.addElement("dcterms:modified").addAttribute("xsi:type", "dcterms:W3CDTF").setText(simpleDateFormat.format(calendar.getTime()));
            tinyWriteDocument.complete();
            zipWriter.closeEntry();
        }

        /// <summary>
        /// Resets contentTypeInfo to a fresh Types element with the content-types namespace. It
        /// then stores the theme's relationships file in relInfoTheme and writes the theme contents
        /// to the zip under the theme's own file name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createTheme(Document doc)
        {
            this.contentTypeInfo = new XmlElement("Types");
            this.contentTypeInfo.addAttribute(new XmlAttribute("xmlns",
                "http://schemas.openxmlformats.org/package/2006/content-types"));
            relInfoTheme = doc.getHeader().getTheme().getRelsFile();
            try
            {
                constructZipEntry_theme(doc.getHeader().getTheme().getFileContents(),
                    zipWriter, doc.getHeader().getTheme().getFilename());
            }
            catch (java.io.IOException ex)
            {
                // An IOException while writing the theme is logged as a warning and is not
                // rethrown, so building the package continues after it.
                log.warn(new StringBuilder().append("create theme error: ").append(
                    ex.getMessage()).toString(), ex);
            }
        }

        /// <summary>
        /// The font table part is written only when the font collection is non-empty.
        /// writeFontTable fills the w:fonts root, which also declares the r namespace.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createFontTable(Document doc)
        {
            if (doc.getHeader().fontCollection().size() > 0)
            {
                zipWriter.createEntry("word\\fontTable.xml");
                ITinyWriteDocument tinyWriteDocument =
                    TinyWriteDocument.createDocument(zipWriter, false);
                ITinyWriteElement eleRoot = tinyWriteDocument.addElement("w:fonts",
                    "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                eleRoot.addNamespace("r",
                    "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
                this.writeFontTable(eleRoot);
                tinyWriteDocument.complete();
                zipWriter.closeEntry();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createStyles(Document doc)
        {
            // An empty style collection means no styles.xml is written. This matches the skipped
            // styles Override in createContentTypes.
            if (doc.getHeader().styleCollection().size() <= 0)
                return;
            zipWriter.createEntry("word\\styles.xml");
            ITinyWriteDocument tinyWriteDocument =
                TinyWriteDocument.createDocument(zipWriter, false);
            ITinyWriteElement eleRoot = tinyWriteDocument.addElement("w:styles",
                "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            eleRoot.addNamespace("r",
                "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            this.writeStyleTable(eleRoot, doc);
            tinyWriteDocument.complete();
            zipWriter.closeEntry();
        }
    }
}
