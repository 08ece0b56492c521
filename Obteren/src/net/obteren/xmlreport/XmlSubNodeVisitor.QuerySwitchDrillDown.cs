/*
 * Handles query, switch/case and drill-down template tags, plus helpers for cell text, vertically
 * merged cells, import connection strings and embedded Office objects. The tag handlers resolve
 * data through the node that nodeStack holds on top for the tag's datasource. They let
 * errorHandler decide whether a DataSourceException is ignored or rethrown, strip the paragraph
 * that held the tag from destBody, and return the DocIterator so the caller resumes where the tag
 * left it. processSwitch evaluates its value once and walks forward with skipBlockSwitch until a
 * case matches or the end switch arrives. A case tag met afterwards goes to processCase, which
 * skips the rest of the block and pops the switch off documentStack. processObject runs an
 * embedded workbook, presentation or document through the same processing and stores the result as
 * a new embed.
 */
using System;
using java.io;
using java.util;

using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.image;
using net.obteren.format;
using net.obteren.format.drawingml;
using net.obteren.report.data;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.AccessProviders;
using net.obteren.util.xml;
using net.obteren.xmlreport.errorhandling;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.xmlreport
{
    public partial class XmlSubNodeVisitor
    {
        /// <summary>
        /// Registers the query on the datasource's top node and records it in the data XML. If the
        /// datasource throws and errorHandler.ignore accepts it, the iterator comes back untouched
        /// and the preceding paragraph is left in place.
        /// </summary>
        private DocIterator processQuery(DocIterator docIt, QueryTag tag)
        {
            try
            {
                bool havedata = nodeStack.getTopNode(tag.getDatasource()).addQuery(tag, nodeStack.getArray());

                // Passing TRUE when data exists and null otherwise lets the error handler treat a
                // query without data like a switch without a value.
                errorHandler.check(tag, havedata ? java.lang.Boolean.TRUE : null, nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray());

                // Find previous paragraph and remove it for tag.
                destBody.removePrevPara(docIt);
                writeDataXml(tag, null);
                return docIt;
            }
            catch (net.obteren.env.DataSourceException e)
            {
                // An ignored failure skips both the paragraph removal and the data XML entry.
                if (errorHandler.ignore(tag, e))
                    return docIt;

                log.warn(nameof(processQuery), e);
                throw e;
            }
        }

        /// <summary>
        /// Evaluates the switch value, then consumes tags until the first case that matches it. On
        /// a match it returns with the switch still pushed, so the case body is processed normally
        /// and a later case or end switch is handled by processCase. With no match, completeIf
        /// closes the skipped region.
        /// </summary>
        private DocIterator processSwitch(DocIterator docIt, SwitchTag tag)
        {
            // The saved start (its topPara and topChar) is used later either to reopen a paragraph
            // after a match or to finish the region through completeIf.
            TagStart start = prepareForIf();
            // Whether a section was open where the tag paragraph was removed; skipBlockSwitch and
            // the paragraph reopening both depend on it.
            bool sectOn = destBody.removePrevPara(docIt);
            // Pushed here and popped by the EndSwitchTag branch below or by processCase, which
            // keeps documentStack balanced.
            documentStack.pushTagStack(tag, false);
            object result = null;
            ObterenMacroState state = null;
            // A switch without a node keeps result null, so every case is tested against null.
            if (tag.hasNode())
            {
                // A synthetic out tag with select set to the switch node and the same datasource
                // lets getOut evaluate the value exactly as an out tag would.
                HashMap attributes = new HashMap();
                attributes.put("select", tag.getNode());
                attributes.put("datasource", tag.getDatasource());
                OutTag outtag = (OutTag)BaseTag.factory(BaseTag.OUT, attributes, 0, false);
                try
                {
                    state = getMacroState();
                    nodeStack.getTopNode(tag.getDatasource()).addSwitch(tag, nodeStack.getArray());
                    result = nodeStack.getTopNode(tag.getDatasource()).getOut(outtag, nodeStack.getArray(), locale, state);
                    releaseMacroState(state);
                }
                catch (net.obteren.env.DataSourceException e)
                {
                    if (errorHandler.ignore(tag, e))
                        return docIt;

                    log.warn(nameof(processSwitch), e);
                    throw e;
                }
            }

            errorHandler.check(tag, result, nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray());

            // writeDataXml can return null. When it returns an element, the evaluated value is
            // added as its value attribute before the element is kept in listDataXmlElements.
            ITinyWriteElement data = writeDataXml(tag, null);
            if (data != null)
            {
                if (result != null)
                    data.addAttribute("value", result.ToString());
                listDataXmlElements.add(data);
            }

            // For PowerPoint templates the switch gets an entry in switchSections, a list seeded
            // with the current sectOn field value, and previouslyEndedSwitch is cleared.
            if (destDoc.getHeader().isPowerPointTemplate())
            {
                // track the switch and always place the start of the sections in it.
                ArrayList sections = new ArrayList();
                sections.add(this.sectOn);
                switchSections.put(tag, sections);
                previouslyEndedSwitch = null;
            }

            bool found = false;

            while (true)
            {
                BaseTag inTag = skipBlockSwitch(tag, docIt, sectOn);
                // Running off the end of the document without finding another tag records the
                // switch result in switchResultOn and ends the search with found still false.
                if (inTag == null && !docIt.hasNext())
                {
                    switchResultOn.add(result);
                    break;
                }

                // Reaching the end switch without a matching case pops the switch here; the code
                // after the loop then falls through to completeIf.
                if (inTag is EndSwitchTag)
                {
                    documentStack.popTagStack();
                    break;
                }
                else if (inTag is CaseTag)
                {
                    // This check applies only when the switch has a node. For example, a switch on
                    // datasource "a" containing a case on datasource "b" throws a TagException.
                    if (tag.hasNode() && !tag.getDatasource().Equals(inTag.getDatasource()))
                    {
                        string message = "Case tag must have same datasource as switch tag";
                        throw new TagException(TagException.WRONG_ATTRIBUTES, message, inTag);
                    }
                    // The first case that isCaseTagTrue accepts ends the search, so any later
                    // matching cases are never tested.
                    found = isCaseTagTrue((CaseTag)inTag, result, tag);
                    if (found) break;
                }
            }

            if (found)
            {
                // If the tag sat inside a section and the body is no longer in a paragraph, copies
                // of the saved paragraph and character elements are added so the case content has
                // somewhere to go.
                if (sectOn && !destBody.isParagraph())
                {
                    destBody.add(start.topPara.duplicate(1, 0));
                    destBody.add(start.topChar.duplicate(1, 0));
                }

                TRAP.trap(destBody.getDepth() < 2);

                return docIt;
            }

            // failed to find a match
            completeIf(docIt, start);

            TRAP.trap(destBody.getDepth() < 2);
            return docIt;
        }

        /// <summary>
        /// Reached when a case tag follows a case whose content was already emitted. It checks that
        /// the top run stack belongs to a switch, then skips everything up to the end switch and
        /// pops the switch pushed by processSwitch.
        /// </summary>
        private DocIterator processCase(DocIterator docIt, CaseTag tag)
        {
            failIfNotInSwitch(documentStack.getTopRunStack(), tag);

            bool sectOn = destBody.removePrevPara(docIt);

            while (true)
            {
                BaseTag baseTag = skipBlockSwitch(tag, docIt, sectOn);
                if (baseTag is EndSwitchTag)
                    break;
            }

            documentStack.popTagStack();
            return docIt;
        }

        /// <summary>
        /// Resolves the link target, builds a "wddp:/" URL carrying the encoded target, the
        /// drill-down pipe name with its guid and optional variables, and emits it as a link
        /// element. The tag is then pushed so the text that follows becomes the link body.
        /// </summary>
        private DocIterator processDrillDown(DocIterator docIt, DrillDownTag tag)
        {
            string link;
            try
            {
                link = nodeStack.getTopNode(tag.getDatasource()).getLink(tag, nodeStack.getArray());
            }
            catch (net.obteren.env.DataSourceException e)
            {
                if (errorHandler.ignore(tag, e))
                    return docIt;

                log.warn("processLink", e);
                throw e;
            }

            // An unresolved node is an error outside debug mode. In debug mode the message is
            // written into the document and the raw node text is used as the link.
            if (link == null)
            {
                if (!procReport.isDebugMode())
                {
                    string message = new java.lang.StringBuilder().append("Nonexistent node: ").append(tag.safeToText()).toString();
                    throw new net.obteren.env.DataSourceException(message, net.obteren.env.DataSourceException.INVALID_SELECT);
                }
                processElement(docIt, new ElementText(new java.lang.StringBuilder().append("Nonexistent node: ").append(tag.toText()).toString()), true);
                link = tag.getNode();
            }
            var drillDownInfo = procReport.getDrillDownInfo();
            if (drillDownInfo == null)
            {
                string message = "DrillDownTemplate not set, cannot populate drill-down";
                throw new net.obteren.env.DataSourceException(message, net.obteren.env.DataSourceException.UNKNOWN);
            }
            // A link without a colon is treated as a relative resource name and resolved against
            // the drill-down template directory. A link that contains a colon is used as given.
            if (link.IndexOf(':') == -1)
            {
                link = SystemWrapper.resourceName(drillDownInfo.getTemplateDir(), link, 24);
            }
            else
            {
                string value = link;
                TRAP.trap(value.Contains("http"));
            }
            java.lang.StringBuffer stringBuilder = new java.lang.StringBuffer("wddp:/");
            if (link.Length > 0 && (link[0] == '/' || link[0] == '\\'))
                link = "file://" + link;
            stringBuilder.append(StringEscapeUtils.urlEncode(link)).append('?');
            stringBuilder.append(drillDownInfo.getPipeName()).append('=').append(StringEscapeUtils.urlEncode(drillDownInfo.getGuid()));

            // The variables attribute is a semicolon-separated list of name:select pairs, such as
            // "id:/row/id;name:/row/name". Each pair becomes an encoded "name:value;" entry after
            // "&props=".
            string attribute = tag.getAttribute("variables");
            // Add variables to DDP as a props
            if (attribute != null && attribute.Length > 0)
            {
                stringBuilder.append("&props=");
                StringUtils.EscapeStringTokenizer escapeStringTokenizer = new StringUtils.EscapeStringTokenizer(attribute, ";");
                while (escapeStringTokenizer.hasMoreTokens())
                {
                    string text = escapeStringTokenizer.nextToken();

                    // Find the separator and split on it
                    int separatorIndex = text.IndexOf(':');
                    // An entry with no colon has no value to evaluate and is dropped.
                    if (separatorIndex == -1)
                    {
                        TRAP.trap();
                        continue;
                    }
                    stringBuilder.append(StringEscapeUtils.urlEncode(text.Substring(0, separatorIndex))).append(':');

                    // Try to process. If error render as is
                    try
                    {
                        // The select part is evaluated like an out tag. Its = : ; characters are
                        // escaped so they cannot be mistaken for separators, and the result is
                        // URL-encoded.
                        string paramValue = psuedoOut(text.Substring(separatorIndex + 1), tag.getDatasource(), false);
                        paramValue = StringUtils.escapeString(paramValue, "=:;");
                        stringBuilder.append(StringEscapeUtils.urlEncode(paramValue));
                    }
                    catch (Exception)
                    {
                        // If evaluation throws, the unevaluated select text is appended as it is,
                        // without escaping or encoding.
                        stringBuilder.append(text.Substring(separatorIndex + 1));
                    }
                    stringBuilder.append(';');
                }
            }

            ElementLink element = new ElementLink(stringBuilder.toString(), 2);
            docIt = processElement(docIt, element, true);
            documentStack.getTopRunStack().setLinkState(LinkType.LINK_GOOD);
            documentStack.pushTagStack(tag, false);
            return docIt;
        }

        /// <summary>
        /// Flushes the cell text buffered on the top run stack into destBody as one text element
        /// and clears the buffer. A null or empty buffer adds nothing.
        /// </summary>
        private void addAllCellText()
        {
            java.lang.StringBuilder cellText = documentStack.getTopRunStack().getCellText();
            if (cellText != null && cellText.length() > 0)
            {
                destBody.add(new ElementText(cellText));
                documentStack.getTopRunStack().clearCellText();
            }
        }

        /// <summary>
        /// Counts ElementChar children only and stops at the second one. A paragraph with one char
        /// element plus text elements returns false.
        /// </summary>
        private bool paraContainsMultipleChars(ElementPara para)
        {
            int charCount = 0;
            Iterator iterator = para.getElementBody().iterator();
            while (iterator.hasNext())
            {
                Element element = (Element)iterator.next();
                if (element is ElementChar)
                    charCount++;
                if (charCount > 1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Copies a table cell and rewires vertical merges to the copies. A cell that starts a
        /// merge is registered under the source cell's reference id. A continuation cell looks up
        /// its copied parent through the source parent's reference id, so the parent must be copied
        /// first within the same VertMergeInfo.
        /// </summary>
        private ElementCell dupCell(DocIterator docIt, Element element, bool forTable)
        {
            ElementCell elementCell = new ElementCell((ElementCell)element, false, forTable);
            VertMergeInfo vertMergInfo = getVertMergInfo(docIt);
            if (elementCell.isFirstVertMerged())
                XmlSubNodeVisitor.VertMergeInfo.getVertCellParents(vertMergInfo).put(java.lang.Integer.valueOf(element.getReferenceId()), elementCell);
            if (elementCell.isChildVertMerged())
            {
                ElementCell mergeParent = (ElementCell)XmlSubNodeVisitor.VertMergeInfo.getVertCellParents(vertMergInfo).get(java.lang.Integer.valueOf(((ElementCell)element).getVertMergeParent().getReferenceId()));
                elementCell.setVertMergeParent(mergeParent);
            }
            return elementCell;
        }

        /// <summary>
        /// A url containing ';' and not starting with "http" is taken as a full connection string;
        /// any other url is wrapped, so "data.xml" becomes "Url=data.xml". The provider is found
        /// from the connection-string attribute, or else from that text. The url's properties are
        /// applied after the attribute's, so they win on duplicate keys. Without a provider, the
        /// attribute is appended verbatim. If no AccessProvider property results, one is appended:
        /// FileSystem when neither url nor baseDirectory is a URL, otherwise AllHttp.
        /// </summary>
        private string buildConnectionString(BaseTag importTag, string url, string baseDirectory)
        {
            string text;
            if (url.Contains(";") && !url.StartsWith("http"))
            {
                text = url;
                if (log.isDebugEnabled())
                    log.debug(new java.lang.StringBuilder().append("\"url\" returned by import tag select is a connection string. connStr = ").append(StringUtils.scrubPassword(url)).toString());
            }
            else
                text = new java.lang.StringBuilder().append("Url=").append(url).toString();
            string attribute;
            if (importTag.containsAttribute("connection-string"))
            {
                attribute = importTag.getAttribute("connection-string");
                BaseAccessProvider accessProvider = getAccessProvider(attribute, baseDirectory);
                if (accessProvider == null)
                    accessProvider = getAccessProvider(text, baseDirectory);
                if (accessProvider == null)
                {
                    TRAP.trap();
                    text = text + ';' + importTag.getAttribute("connection-string");
                }
                else
                {
                    Map dictionary = accessProvider.getConnectionStringProperties(text);
                    Map connectionStringProperties = accessProvider.getConnectionStringProperties(attribute);
                    connectionStringProperties.putAll(dictionary);
                    text = accessProvider.createConnectionString(connectionStringProperties);
                }
            }
            attribute = StringUtils.getConnectionStringProperty(text, "AccessProvider");
            if (attribute == null || attribute.Length == 0)
            {
                text = new java.lang.StringBuilder().append(text).append(";AccessProvider=").append((!FileUtils.isURL(url) && !FileUtils.isURL(baseDirectory)) ? "FileSystem;" : "AllHttp").toString();
            }
            return text;
        }

        /// <summary>
        /// Loads the provider list on the first call and reuses it from the providers field
        /// afterwards. The second argument is handed on as the default provider.
        /// </summary>
        private BaseAccessProvider getAccessProvider(string connectionString, string defaultAccessProvider)
        {
            if (providers == null)
                providers = AccessProviderFactory.providers();
            return AccessProviderFactory.getAccessProvider(providers, connectionString, defaultAccessProvider);
        }

        /// <summary>
        /// Returns the element unchanged when there is no embed data or the object type is not
        /// Excel, PowerPoint or Word. Otherwise the embedded package is processed recursively and
        /// stored as a new embed, optionally with a rendered first-page picture. Open and parse
        /// failures are rethrown as DataSourceException, naming the embed's file.
        /// </summary>
        private Element processObject(ElementObject element)
        {
            DocHeader.EmbedData embed = destHdr.getEmbed(element.getEmbedIndex());
            if (embed == null || embed.getData() == null)
                return element;
            ProcessOpenXml openXml;
            try
            {
                if (element.isExcelObject())
                {
                    openXml = new ProcessXlsx(new ByteArrayInputStream(embed.getData()));
                }
                else if (element.isPowerPointObject())
                {
                    openXml = new ProcessPptx(new ByteArrayInputStream(embed.getData()));
                }
                else if (element.isWordObject())
                {
                    openXml = new ProcessDocx(new ByteArrayInputStream(embed.getData()));
                }
                else
                {
                    if (log.isInfoEnabled())
                        log.info(new java.lang.StringBuilder().append("Don't know how to process embedded objects of type ").append(element.getName()).toString());
                    return element;
                }
            }
            catch (SetupException e)
            {
                string message = new java.lang.StringBuilder().append("Error opening embedded object ").append(embed.getFilename()).toString();
                Exception cause = e;
                throw new net.obteren.env.DataSourceException(message, cause, net.obteren.env.DataSourceException.UNKNOWN);
            }
            int imageIndex = -1;
            byte[] array;
            try
            {
                openXml.processSetup(16384);
                net.obteren.document.Document processed = process(this, null, openXml.docToken, openXml, null, null, phoneHomeStats, errorHandler);
                // When the embedded package contained no processed tags and the embedded mode is 2
                // or 4, the original bytes are copied into a new embed instead of the processed
                // output.
                if (!processed.getHeader().isProcessedTags() && (proc.getModeProcessEmbedded() == 2 || proc.getModeProcessEmbedded() == 4))
                {
                    int copiedEmbed = destHdr.addCopiedEmbed(embed.getFilename(), embed.getData(), embed.getRelationship());
                    ElementObject elementObject = new ElementObject(element);
                    elementObject.setEmbedIndex(copiedEmbed);
                    return elementObject;
                }
                openXml.docToken = processed;
                openXml.processComplete();
                array = ((ByteArrayOutputStream)openXml.getReport()).toByteArray();
                // In every mode except 4, page 0 of the processed output is rendered at the
                // DrawingML DPI and added as a picture, whose index becomes the object's image.
                if (proc.getModeProcessEmbedded() != 4)
                {
                    int resolution = DrawingMLGraphics.getDPI();
                    ProcessImage processImage = new ProcessImage(new ByteArrayInputStream(array), 1, resolution);
                    processImage.setRenderPages("0");
                    processImage.setRenderExtent(7);
                    processImage.processSetup();
                    processImage.processComplete();
                    java.awt.image.BufferedImage image = ImageHandler.bitmapToImage((byte[])processImage.getPages().get(0), 1);
                    byte[] bitmap = ImageHandler.imageToBitmap(image, resolution, 1);
                    imageIndex = destHdr.addPicture(null, 1, bitmap, false);
                }
            }
            catch (Exception e) when (e is AlreadyProcessedException || e is TemplateParseException || e is IOException || e is OutputLimitationException || e is SetupException)
            {
                string message = new java.lang.StringBuilder().append("Error parsing embedded object ").append(embed.getFilename()).toString();
                Exception cause = e;
                throw new net.obteren.env.DataSourceException(message, cause, net.obteren.env.DataSourceException.UNKNOWN);
            }
            // The processed bytes become a new embed, and a copy of the element points at it. Its
            // image index is set only if a picture was rendered.
            int embedIndex = destHdr.addCopiedEmbed(embed.getFilename(), array, embed.getRelationship());
            ElementObject processedObject = new ElementObject(element);
            processedObject.setEmbedIndex(embedIndex);
            if (imageIndex != -1)
                processedObject.setImageIndex(imageIndex);
            return processedObject;
        }
    }
}
