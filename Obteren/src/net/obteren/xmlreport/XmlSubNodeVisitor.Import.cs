/*
 * Resolves the file an import tag points at, reads it through an access provider and puts its
 * content into the output according to its file type. The name comes from the select attribute or
 * from the top data source node, and a resource-cache name is turned into a cached file plus a
 * resource type. The name then goes through display handling, the "default" fallback,
 * connection-string building and a read that retries with the default on failure. The response is
 * then routed to a document or template include, a PDF element, plain text or a picture. Along the
 * way the method updates shared visitor state: the import filename on docPosOn, the importInfo
 * log, pendingImports and listDataXmlElements. Data source failures go to errorHandler, which may
 * skip the tag, while missing or unreadable files become TagExceptions, or placeholder text in
 * debug mode.
 */
using System;
using java.io;
using net.obteren.env;

namespace net.obteren.xmlreport
{
    public partial class XmlSubNodeVisitor
    {
        /// <summary>
        /// Returns the iterator to continue from. When processingPending is true, the XLSX deferral
        /// further down is skipped, so the import is processed at once.
        /// </summary>
        private net.obteren.document.DocIterator processImport(net.obteren.document.DocIterator iterator, net.obteren.tags.ImportTag tag, bool processingPending)
        {
            var select = tag.getAttribute("select");
            // Stays empty unless the name resolves through the resource cache; a non-empty value
            // later replaces a "resourcecache" file type.
            var resourceType = "";
            string filename;
            net.obteren.datasource.DataSourceNode topNode;
            try
            {
                // The macro state is passed to both the resource lookup and the node's import
                // lookup, and is released once a filename is known.
                var macroState = getMacroState();
                topNode = nodeStack.getTopNode(tag.getDatasource());
                // A select holding the resource prefix goes straight to the cache. Otherwise the
                // top node evaluates the tag, and its result is checked for the same prefix, so
                // either path can end in a cached resource. Item1 of the pair is the filename and
                // item2 the resource type.
                if (select.Contains("file://resources/"))
                {
                    var cachedResource = getCachedResourceFilename(tag, topNode, select, macroState);
                    filename = (string) cachedResource.item1;
                    resourceType = (string) cachedResource.item2;
                }
                else
                {
                    filename = topNode.getImport(tag, nodeStack.getArray(),
                        net.obteren.util.LocaleUtils.getSpecifiedLocaleForDataRetrieval(procReport, locale), macroState);
                    if (filename != null && filename.Contains("file://resources/"))
                    {
                        var cachedResource = getCachedResourceFilename(tag, topNode, filename, macroState);
                        filename = (string) cachedResource.item1;
                        resourceType = (string) cachedResource.item2;
                    }
                }

                releaseMacroState(macroState);
            }
            catch (DataSourceException ex)
            {
                // If the handler ignores the failure, the tag produces nothing and the caller
                // continues from the unchanged iterator.
                if (!errorHandler.ignore(tag, ex))
                {
                    log.warn("processImport", ex);
                    throw;
                }

                return iterator;
            }

            // Runs before any null or empty check, so it receives the filename exactly as
            // resolved, possibly null.
            errorHandler.check(tag, filename, nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray());
            docPosOn.setImportFilename(filename);
            // A non-null iterator means the display attribute handled the tag itself, so the file
            // is never read.
            var displayIterator = handleDisplay(tag.getAttribute("display"), filename, iterator, tag.getDatasource());
            if (displayIterator != null)
            {
                TRAP.trap(importInfo != null);
                if (importInfo != null)
                {
                    importInfo.add(new ImportInfo(0, tag.toText(), filename));
                }

                return displayIterator;
            }

            // The default is used only when the resolved name is null or empty, and the recorded
            // import filename changes only if the default is non-empty.
            if (tag.containsAttribute("default") && (filename == null || filename.Length == 0))
            {
                filename = tag.getAttribute("default");
                if (filename != null && filename.Length > 0)
                {
                    docPosOn.setImportFilename(filename);
                }
            }

            // Still empty after the default: nothing is imported, and debug mode emits visible
            // text naming the tag instead.
            if (filename == null || filename.Length == 0)
            {
                TRAP.trap(importInfo != null);
                if (importInfo != null)
                {
                    importInfo.add(new ImportInfo(0, tag.toText(), null));
                }

                if (procReport.isDebugMode())
                {
                    return processElement(iterator,
                        new net.obteren.document.element.ElementText("Nonexistent node: " + tag.toText()),
                        true);
                }

                return iterator;
            }

            // The name is trimmed and standardized once here, and every later step and error
            // message uses this form.
            filename = net.obteren.util.FileUtils.standardizePath(java.lang.String.instancehelper_trim(filename));
            try
            {
                if (tag.containsAttribute("connection-string"))
                {
                    var connectionAttribute = java.lang.String.instancehelper_trim(tag.getAttribute("connection-string"));
                    // A value of the form ${name} is replaced by that report parameter. For
                    // "${db}" (length 5), Substring(2, 2) gives "db". The value is written back
                    // into the tag's attributes so buildConnectionString sees it.
                    if (connectionAttribute.StartsWith("${", StringComparison.Ordinal) && connectionAttribute.EndsWith("}", StringComparison.Ordinal))
                    {
                        var parameter = procReport.getParameters()
                            .get(connectionAttribute.Substring(2, connectionAttribute.Length - 3));
                        if (parameter == null)
                        {
                            // An undefined parameter stops the import with the
                            // unsupported-tag-property code.
                            throw new DataSourceException("Import tag has undefined connection string " + connectionAttribute, DataSourceException.UNSUPPORTED_TAG_PROPERTY);
                        }

                        tag.getAttributes().put("connection-string", parameter.ToString());
                    }
                }

                net.obteren.util.AccessProviders.BaseAccessProvider.Response response = null;
                // Starts as the filename so failure messages still have a value if building the
                // connection string throws.
                var connectionString = filename;
                try
                {
                    var baseDirectory = procReport.getProperties().getString("base.directory");
                    try
                    {
                        connectionString = buildConnectionString(tag, filename, baseDirectory);
                        if (log.isDebugEnabled())
                        {
                            // Passwords are scrubbed before the connection string reaches the log
                            // or any exception text.
                            log.debug("read import tag file. connection string = " +
                                net.obteren.util.StringUtils.scrubPassword(connectionString));
                        }

                        var accessProvider = getAccessProvider(connectionString, baseDirectory);
                        if (accessProvider == null)
                        {
                            throw new DataSourceException("Import tag uses unsupported connection string " +
                                net.obteren.util.StringUtils.scrubPassword(connectionString), 12);
                        }

                        if (filename.StartsWith("http", StringComparison.Ordinal) && filename.Contains(";"))
                        {
                            response = accessProvider.readImport(connectionString, baseDirectory,
                                java.lang.String.instancehelper_split(filename, ";").Length - 1);
                        }
                        else
                        {
                            response = accessProvider.readImport(connectionString, baseDirectory);
                        }
                    }
                    catch (java.lang.Exception)
                    {
                        try
                        {
                            // Any failure of the primary read is retried once with the default
                            // attribute. The retry builds a fresh connection string and passes no
                            // segment count.
                            if (tag.containsAttribute("default"))
                            {
                                filename = tag.getAttribute("default");
                                if (filename != null && filename.Length > 0)
                                {
                                    TRAP.trap(filename.Contains(";"));
                                    TRAP.trap(tag.containsAttribute("connection-string"));
                                    docPosOn.setImportFilename(filename);
                                    connectionString = buildConnectionString(tag, filename, baseDirectory);
                                    if (log.isDebugEnabled())
                                    {
                                        log.debug("read import tag default file. connection string = " +
                                            net.obteren.util.StringUtils.scrubPassword(connectionString));
                                    }

                                    var defaultAccessProvider = getAccessProvider(connectionString, baseDirectory);
                                    if (defaultAccessProvider == null)
                                    {
                                        TRAP.trap();
                                        throw new DataSourceException("Import tag uses unsupported connection string " +
                                            net.obteren.util.StringUtils.scrubPassword(connectionString), 12);
                                    }

                                    response = defaultAccessProvider.readImport(connectionString, baseDirectory);
                                }
                            }

                            // With no default or nothing read, the original failure is rethrown
                            // and reaches the conversion below.
                            if (response == null)
                            {
                                throw;
                            }
                        }
                        catch (java.lang.Exception loadException)
                        {
                            // Whatever escapes the retry is normalized to a DataSourceException,
                            // and other exceptions are wrapped with a "Could not load file"
                            // message naming the scrubbed connection string.
                            DataSourceException dataSourceException;
                            if (loadException is DataSourceException)
                            {
                                dataSourceException = (DataSourceException) loadException;
                            }
                            else
                            {
                                dataSourceException = new DataSourceException("Could not load file: " +
                                    net.obteren.util.StringUtils.scrubPassword(connectionString), loadException, 27);
                            }

                            throw dataSourceException;
                        }
                    }
                }
                catch (DataSourceException ex)
                {
                    // The exception is filled in with data source details, the full tag text and
                    // the tag's properties before the error handler decides whether to skip the
                    // tag.
                    var dataSourceProvider = topNode.getDataSourceProvider();
                    dataSourceProvider.populateDatasourceException(ex, tag, nodeStack.getArray());
                    ex.setFullTag(tag.safeToText());
                    ex.setProperties(tag);
                    if (!errorHandler.ignore(tag, ex))
                    {
                        log.warn("processImport", ex);
                        throw;
                    }

                    return iterator;
                }

                // A read that returned no response without throwing is reported as BAD_FILE, using
                // the name joined with the report's base directory.
                if (response == null)
                {
                    filename = net.obteren.util.FileUtils.safeCombine(procReport.getBaseDirectory(), filename);
                    TRAP.trap(importInfo != null);
                    if (importInfo != null)
                    {
                        importInfo.add(new ImportInfo(0, tag.toText(), filename));
                    }

                    throw new net.obteren.tags.TagException(net.obteren.tags.TagException.BAD_FILE, filename, tag);
                }

                // When present, this element carries the filename as its value and stays on
                // listDataXmlElements only while a document include runs.
                var dataXmlElement = writeDataXml(tag, null);
                if (dataXmlElement != null)
                {
                    TRAP.trap();
                    dataXmlElement.addAttribute("value", filename);
                }

                // Keeps the name that was asked for. The provider's reported name replaces
                // filename for type detection, while the XLSX check and linked pictures still use
                // requestedFilename.
                var requestedFilename = filename;
                if (response != null && response.getFilename() != null && response.getFilename().Length > 0)
                {
                    filename = response.getFilename();
                    docPosOn.setImportFilename(filename);
                }

                // The type is the lowercased text after the last dot, so "Logo.PNG" gives "png"
                // and a name with no dot gives "".
                var dotIndex = filename.LastIndexOf('.');
                string fileType;
                if (dotIndex == -1)
                {
                    fileType = "";
                }
                else
                {
                    fileType = java.lang.String.instancehelper_toLowerCase(filename.Substring(dotIndex + 1));
                }

                if (tag.containsAttribute("type"))
                {
                    // An explicit type attribute overrides the extension. hex_template and
                    // base64_template both become "TEMPLATE", which the lowercasing at 261 turns
                    // into "template".
                    var typeAttribute = java.lang.String.instancehelper_toLowerCase(tag.getAttribute("type"));
                    if (typeAttribute == "hex_template" || typeAttribute == "base64_template")
                    {
                        typeAttribute = "TEMPLATE";
                    }

                    // A "bitmap" type does not override an svg extension, so an SVG file keeps its
                    // svg type.
                    if (typeAttribute != "bitmap" || fileType != "svg")
                    {
                        fileType = typeAttribute;
                    }
                }

                fileType = java.lang.String.instancehelper_toLowerCase(fileType);
                // A resource-cache import takes its real type from the cache lookup made earlier.
                if (fileType == "resourcecache" && resourceType != null && resourceType.Length != 0)
                {
                    fileType = resourceType;
                }

                if (isDoc(fileType) || fileType == "template")
                {
                    // Outside pending processing, an XLSX-template report defers imports whose
                    // requested name has an "xls..." extension. The tag and current section are
                    // stored under the filename, and the response is closed without being read.
                    if (!processingPending && procReport.isTemplateTypeXLSX() &&
                        org.apache.commons.io.FilenameUtils.getExtension(requestedFilename).StartsWith("xls", StringComparison.Ordinal))
                    {
                        pendingImports.put(filename, new net.obteren.util.TwoTuple(tag, sectOn));
                        response.close();
                        return iterator;
                    }

                    if (dataXmlElement != null)
                    {
                        TRAP.trap();
                        listDataXmlElements.add(dataXmlElement);
                    }

                    if (importInfo != null)
                    {
                        importInfo.add(new ImportInfo(1, tag.toText(), response.getFilename()));
                    }

                    // The use-parent-format and inline attributes override the visitor's current
                    // values only when present. They are compared with "true" exactly, so any
                    // other value counts as false.
                    var overwriteParentHeaderValue =
                        net.obteren.tags.TagPropUtil.getOverwriteParentHeaderValue(tag.getAttribute(
                            "overwrite-parent-headers"));
                    // The document content is read from the response stream, and the iterator
                    // returned by the include replaces the caller's.
                    iterator = processRtfInclude(iterator, filename, response.getStream(), tag.getInlineMode(), tag.getAttribute("break"),
                        null, net.obteren.tags.BaseTag.useChildStyles(tag, properties),
                        tag.containsAttribute("use-parent-format")
                            ? tag.getAttribute("use-parent-format") == "true"
                            : useParentFormat,
                        false,
                        !tag.containsAttribute("inline")
                            ? isInline
                            : tag.getAttribute("inline") == "true",
                        templateImportUtils, overwriteParentHeaderValue);
                    response.close();
                    if (dataXmlElement != null)
                    {
                        TRAP.trap();
                        // Pops the data XML element pushed just before the include, keeping the
                        // list balanced.
                        listDataXmlElements.removeLast();
                    }

                    return iterator;
                }

                if (fileType == "pdf")
                {
                    TRAP.trap(importInfo != null);
                    if (importInfo != null)
                    {
                        importInfo.add(new ImportInfo(3, tag.toText(), response.getFilename()));
                    }

                    // The PDF becomes an element added straight to destBody rather than going
                    // through processElement.
                    destBody.add(new net.obteren.document.element.ElementPdf(tag, response.getStream()));
                    response.close();
                    return iterator;
                }

                if (fileType == "txt")
                {
                    TRAP.trap(importInfo != null);
                    if (importInfo != null)
                    {
                        importInfo.add(new ImportInfo(4, tag.toText(), response.getFilename()));
                    }

                    // The whole stream is read into memory and decoded by Java's String
                    // constructor, which uses the platform default charset.
                    var bytes = org.apache.commons.io.IOUtils.toByteArray(response.getStream());
                    response.close();
                    return processText(iterator, java.lang.String.newhelper(bytes));
                }

                // A type the image handler cannot take, other than "bitmap", is rejected. An empty
                // name reports NO_NODE_VALUE and any other name ILLEGAL_FILE_TYPE.
                if (!net.obteren.env.image.ImageHandler.CanHandle(fileType) && fileType != "bitmap")
                {
                    TRAP.trap(importInfo != null);
                    if (importInfo != null)
                    {
                        importInfo.add(new ImportInfo(0, tag.toText(), response.getFilename()));
                    }

                    if (filename.Length == 0)
                    {
                        throw new net.obteren.tags.TagException(net.obteren.tags.TagException.NO_NODE_VALUE, "", tag);
                    }

                    throw new net.obteren.tags.TagException(net.obteren.tags.TagException.ILLEGAL_FILE_TYPE, filename, tag);
                }

                var isLinked = false;
                // A picture is linked only when image-source is "linked", the type is not svg, and
                // the type attribute is absent or exactly "BITMAP", compared case-sensitively.
                if (tag.containsAttribute("image-source") &&
                    "linked" == tag.getAttribute("image-source") &&
                    fileType != "svg")
                    if ("BITMAP" == tag.getAttribute("type") || !tag.containsAttribute("type"))
                    {
                        isLinked = true;
                    }

                try
                {
                    if (importInfo != null)
                    {
                        importInfo.add(new ImportInfo(2, tag.toText(), response.getFilename()));
                    }

                    // The picture gets its own macro state. For a linked image, the header picture
                    // at the element's index records the requested name as its link.
                    var pictMacroState = getMacroState();
                    var elementPict =
                        addToOrCreateElementPict(tag, response.getStream(), fileType, nodeStack, pictMacroState);
                    releaseMacroState(pictMacroState);
                    if (isLinked)
                    {
                        var pictData = destHdr.getPicture(elementPict.getImageIndex());
                        pictData.setLinked(requestedFilename);
                    }

                    iterator = processElement(iterator, elementPict, true);
                    response.close();
                    return iterator;
                }
                catch (DataSourceException ex)
                {
                    // When the tag's error handling ignores type errors, a bad image is logged as
                    // a formatting issue and the import is skipped.
                    if (!tag.getErrorHandling().ignoreType())
                    {
                        log.warn("processBitmap", ex);
                        throw;
                    }

                    errorHandler.getErrors()
                        .add(net.obteren.xmlreport.errorhandling.Issue.newInstance(net.obteren.xmlreport.errorhandling.Issue.Type.FORMATTING, tag, "invalid bitmap"));
                    return iterator;
                }
            }
            catch (FileNotFoundException ex)
            {
                log.warn("processImport", ex);
                if (filename.IndexOf(':') < 2)
                {
                    var file = new File(filename);
                    if (!file.isAbsolute())
                    {
                        if (procReport.getBaseDirectory() != null && procReport.getBaseDirectory().Length > 0)
                        {
                            file = new File(procReport.getBaseDirectory(), filename);
                        }

                        filename = file.getAbsolutePath();
                    }
                }

                // Outside debug mode a missing file fails the tag; in debug mode the path is shown
                // inline as text.
                if (!procReport.isDebugMode())
                {
                    throw new net.obteren.tags.TagException(net.obteren.tags.TagException.MISSING_FILE, filename, tag);
                }

                return processElement(iterator, new net.obteren.document.element.ElementText("File not found: " + filename),
                    true);
            }
            catch (IOException ex)
            {
                log.warn("processImport", ex);
                // Names without semicolons get their absolute path appended, as in "a.rtf
                // (/base/a.rtf)", and a failure while building that annotation is ignored.
                if (filename != null && filename.IndexOf(';') == -1)
                {
                    try
                    {
                        var file = new File(filename);
                        if (!file.isAbsolute() && procReport.getBaseDirectory() != null &&
                            procReport.getBaseDirectory().Length != 0)
                        {
                            file = new File(procReport.getBaseDirectory(), filename);
                        }

                        filename = filename + " (" + file.getAbsolutePath() + ")";
                    }
                    catch (java.lang.Exception)
                    {
                        TRAP.trap();
                    }
                }

                // The exception message is appended after a comma when present, so the report
                // shows both the file and the IO cause.
                var message = ex.getMessage() != null
                    ? filename + ", " + ex.getMessage()
                    : filename;
                // A null procReport is treated like non-debug mode and throws BAD_FILE with the IO
                // exception as its cause.
                if (procReport == null || !procReport.isDebugMode())
                {
                    throw new net.obteren.tags.TagException(net.obteren.tags.TagException.BAD_FILE, message, tag, ex);
                }

                return processElement(iterator, new net.obteren.document.element.ElementText("File IO error: " + message),
                    true);
            }
        }
    }
}
