/*
 * Finishes a report run after setup: it closes the license handshake begun at setup, applies a
 * watermark when the license is restricted, lays out or finalizes the document, and writes it
 * through a local or external output builder. It then reports usage with the page count. The nonce
 * taken from the setup handshake in completePhoneHomeConnection is what flexRequestAsync sends
 * with the later usage request, so the handshake must finish before any usage request. getReport
 * is only valid once _processComplete has set processCompleteCalled, and numPages is -1 until
 * layout or an external builder supplies a count.
 */
using System;
using IKVM.Runtime;
using java.io;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.excel;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.format.pptx;
using net.obteren.format.wordml;
using net.obteren.format.xlsx;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.function;
using net.obteren.util.offlinelicense;
using net.obteren.xmlreport.layout;
using org.apache.commons.io;
using net.obteren.env.phoneHome;

namespace net.obteren.xmlreport
{
    public abstract partial class ProcessReport {
        /// <summary>
        /// Runs the whole completion in a fixed order: handshake, intermediate-report shortcut,
        /// repeat-call guards, watermark, data flush, layout, form renaming, output, usage
        /// reporting, then cleanup. It returns only the milliseconds spent in the layout or
        /// finalize step, or 0 when an intermediate report is delegated to the external builder.
        /// </summary>
        private long _processComplete(bool resetOutput)
        {
            // The setup connection is cleared after use so a second pass cannot wait on it again.
            if (phoneHomeConnSetup != null) {
                completePhoneHomeConnection(phoneHomeConnSetup);
                phoneHomeConnSetup = null;
            }

            // Only a batch run and an intermediate report ask for the reset; their @out is a
            // ByteArrayOutputStream.
            if (resetOutput && intermediateReport == null && @out != null)
                ((ByteArrayOutputStream) @out).reset();
            TRAP.trap(intermediateReport != null && this is ProcessOpenXml);
            // With an external builder, the intermediate report is completed first and its
            // in-memory bytes become the builder's input. Its completed flag is copied here, so
            // later getReport calls on this object succeed without going through the guards below.
            if (buildUsingExternalOutputBuilder() && intermediateReport != null && !(this is ProcessOpenXml))
            {
                intermediateReport.processComplete(true);
                processCompleteCalled = intermediateReport.processCompleteCalled;
                try
                {
                    buildReportExternal(new ByteArrayInputStream(((ByteArrayOutputStream)intermediateReport.getReport()).toByteArray()), @out);
                    // The usage request is sent with the page count that buildReportExternal just
                    // stored in numPages.
                    if (flexRequestAsync(numPages) is PhoneHomeWrapper.PhoneHomeConnection externalConnection) { flexRequestComplete(externalConnection); }
                    return 0L;
                }
                catch (ObterenException ex)
                {
                    throw new OutputLimitationException(3,
                        "Error using external output builder: " + ex.getMessage(), ex);
                }
            }

            // Setup must have run and completion must not have run yet; the flag is set right
            // after, so a second call fails with code 5.
            if (!processSetupCalled)
                throw new AlreadyProcessedException(4);

            if (processCompleteCalled)
                throw new AlreadyProcessedException(5);

            processCompleteCalled = true;
            if (!keyWrapper.isLicenseServerKey()) {
                keyWrapper.getDaemon().ranReport();
            }

            var runningUnderTool = LicenseKey.isRunningUnderCleanTemplate() || LicenseKey.isRunningUnderPreviewRunner();
            // Watermarking is skipped for auto-tag drag-drop runs and under the two tools. Test or
            // dev keys get the simpler text footer, other restricted keys get the picture
            // watermark, and protect is then applied in both cases.
            if (!isAutoTagDragDrop && !runningUnderTool && keyWrapper.license.isRestricted(keyWrapper.licenseKey))
            {
                if (keyWrapper.license.isTest() || keyWrapper.licenseKey.isDev()) {
                    watermarkFooter();
                } else {
                    addWatermark();
                }
                protect(keyWrapper);
            }

            AssertDocBody.verify(docToken);
            try
            {
                // The data document is completed and its stream flushed before layout.
                if (dataXmlDocument != null)
                {
                    dataXmlDocument.getDocument().complete();
                    dataStream.flush();
                }
            }
            catch (TinyException ex)
            {
                throw new IOException(ex.getMessage(), ex);
            }

            // The timer brackets only layout or finalize, so elapsed excludes output building and
            // usage reporting.
            var startTime = new Date();
            if (performLayout())
            {
                // layout may return a different document (the scaled one), so docToken is replaced
                // before the page count is read from its header.
                docToken = layout(docToken);
                numPages = docToken.getHeader().getNumPages();
            }
            else
            {
                try
                {
                    FinalFormatSetup.finalizeDocument(this, docToken);
                    // Without layout there is no page count; -1 later makes the usage report count
                    // body pages instead.
                    numPages = -1;
                }
                catch (EquationException ex)
                {
                    throw new DataSourceException("processComplete()", ex, 1);
                }
            }

            var elapsed = new Date().getTime() - startTime.getTime();
            // For report type 2, every form field ends up with a distinct name. The first field to
            // use a name keeps it. A later duplicate or an empty name becomes base plus underscore
            // plus a random number. Example: with one name already stored, a second "a" draws
            // nextInt(4)+1, so it becomes one of "a_1" to "a_4".
            if (getReportType() == 2)
            {
                var hashMap = new HashMap();
                var countdown = DEFAULT_CHECKPOINT_ITERATIONS;
                var docIterator = new DocIterator(docToken);
                while (docIterator.hasNext())
                {
                    // The countdown is passed back in so timeout checks stay throttled across
                    // iterations.
                    countdown = checkTimeoutThrottled(this, countdown);
                    var element = docIterator.next();
                    if (!(element is IElementForm elementForm))
                        continue;

                    var name = elementForm.getName();
                    var unnamed = name == null || name.Length == 0;
                    if (!unnamed && !hashMap.containsKey(name))
                    {
                        hashMap.put(name, "");
                    }
                    else
                    {
                        // An unnamed field takes a base from its kind: textbox, list, checkbox, or
                        // field for any other form type.
                        if (unnamed)
                            name = elementForm is IElementFormText
                                ? "textbox"
                                : elementForm is IElementFormDropDown
                                    ? "list"
                                    : elementForm is IElementFormCheckBox ? "checkbox" : "field";

                        while (true)
                        {
                            // The random range is twice the map size plus two, so there are always
                            // more candidates than stored names and the retry loop can find a free
                            // one.
                            var str = name + '_' + (rand.nextInt(hashMap.size() * 2 + 2) + 1);
                            if (hashMap.containsKey(str)) continue;
                            hashMap.put(str, "");
                            elementForm.setName(str);
                            break;
                        }
                    }
                }
            }

            // Report type 0 produces no output at all; the document is still verified and the
            // timeout checked.
            errorHandler.verify(docToken);
            checkTimeout();
            if (getReportType() != 0)
            {
                checkTimeout();
                if (buildUsingExternalOutputBuilder())
                {
                    // The document is first rendered to OpenXML that matches its template kind,
                    // into a temporary in-memory stream. The external builder then converts those
                    // bytes into the caller's real stream, which is restored afterwards.
                    TRAP.trap();
                    var finalOut = @out;
                    @out = new ByteArrayOutputStream();
                    OpenXmlOutputBuilder openXmlBuilder;
                    try
                    {
                        if (docToken.getHeader().isDocxTemplate())
                        {
                            openXmlBuilder = new WordMLOutputBuilder(docToken, @out, new ProcessDocx(this));
                        }
                        else if (docToken.getHeader().isExcelTemplate())
                        {
                            openXmlBuilder = new XlsxOutputBuilder(docToken, @out, new ProcessXlsx(this));
                        }
                        else
                        {
                            // Only docx, xlsx and pptx templates can go this route; any other
                            // format is rejected with code 3.
                            if (!docToken.getHeader().isPowerPointTemplate())
                                throw new OutputLimitationException(3,
                                    "Third party builder cannot process templates of type " + docToken.getHeader().getTemplateFormatString());

                            openXmlBuilder = new PptxOutputBuilder(docToken, @out, new ProcessPptx(this));
                        }
                    }
                    catch (SetupException ex)
                    {
                        throw new OutputLimitationException(3, "Problem making OpenXML copy of document", ex);
                    }

                    var outputDirector = new OutputDirector(docToken, openXmlBuilder);
                    // false is passed because performLayout is false whenever an external builder
                    // is used.
                    outputDirector.build(false);
                    checkTimeout();
                    try
                    {
                        buildReportExternal(new ByteArrayInputStream(((ByteArrayOutputStream) @out).toByteArray()), finalOut);
                    }
                    catch (ObterenException ex)
                    {
                        throw new OutputLimitationException(3,
                            "Error using external output builder: " + ex.getMessage(), ex);
                    }

                    @out = finalOut;
                }
                else
                {
                    // The local builder comes from OutputBuilder.getInstance for this report type,
                    // and layout is on exactly when performLayout says so.
                    var localBuilder = OutputBuilder.getInstance(docToken, this, @out);
                    var outputDirector = new OutputDirector(docToken, localBuilder);
                    outputDirector.build(performLayout());
                    checkTimeout();
                }
            }

            // Without a page count from layout or an external builder, pages are counted by
            // walking the body elements.
            var pageCount = numPages != -1 ? numPages : countBodyPages(docToken.getBody());
            var phoneHomeConnection = flexRequestAsync(pageCount);
            var licenseKey = keyWrapper.license;
            var localDate = docToken.getHeader().getNow();
            // The offline usage record is only sent when a local volume reporting id is set.
            if (licenseKey.getLocalVolumeReportingId() != null &&
                !string.IsNullOrEmpty(licenseKey.getLocalVolumeReportingId()))
            {
                // The host GUID is split on colons; the request takes the third part first, then
                // the first and second.
                var hostParts = SystemWrapper.getHostGUID().Split(':');
                var offlineUsageRequest =
                    new OfflineUsageRequest(java.lang.Integer.valueOf(licenseKey.getCertId()), hostParts[2], getVersion(), hostParts[0],
                        hostParts[1], java.lang.Integer.valueOf(numPages), localDate.toInstant().toString(), null);
                // The hash is computed over the fully built request and then stored back into it
                // before sending.
                var hash = OfflineUsageHashUtil.generateHash(offlineUsageRequest);
                offlineUsageRequest.setHash(hash);
                offlineLicenseServerClient.sendUsageToOfflineLicenseServer(offlineUsageRequest, licenseKey);
            }

            // The usage request started above is completed on a background thread, not awaited.
            if (phoneHomeConnection != null) flexRequestComplete(phoneHomeConnection);
            checkTimeout();
            @out.flush();
            // Counting, flushing and daemon checks happen before endingReport.
            if (keyWrapper.getDaemon() != null) keyWrapper.getDaemon().checkTooMany();
            endingReport();
            // When noOutput is set, the finished bytes are discarded after counting and flushing,
            // so the stream must be a ByteArrayOutputStream.
            if (noOutput) ((ByteArrayOutputStream) @out).reset();
            setDontCountMe(false);
            if (log.isDebugEnabled())
                log.debug("report completed");

            offlineLicenseServerClient?.shutdown();
            return elapsed;
        }

        public virtual int getNumPages()
        {
            return numPages;
        }

        /// <summary>
        /// Waits for the license reply started at setup. A transport failure is only logged and
        /// leaves phoneHomeNonce unchanged. A reply that parses as unsuccessful throws
        /// LicenseException 28 with the server message. A successful reply stores its Nonce for the
        /// later usage request.
        /// </summary>
        private void completePhoneHomeConnection(PhoneHomeWrapper.PhoneHomeConnection connection)
        {
            TinyDocument tinyDocument;
            try
            {
                tinyDocument = PhoneHomeWrapper.waitForLicenseQuery(connection);
            }
            catch (Exception ex)
            {
                var mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                // Exceptions that do not map to a Java exception are rethrown unchanged.
                if (mapped == null) throw;
                log.warn(LICENSE_CONNECTION_WARNING_MESSAGE, mapped);
                return;
            }

            var authorizeResponse = AuthorizeResponse.parse(tinyDocument);
            if (!authorizeResponse.isSuccess()) throw new LicenseException(28, authorizeResponse.getMessage());

            phoneHomeNonce = tinyDocument.getRootElement().valueOf("Nonce");
        }

        public virtual long processComplete(bool batchMode)
        {
            return _processComplete(batchMode);
        }

        public virtual OutputStream getReport()
        {
            // Code 6 marks a request for output before completion has run.
            if (!processCompleteCalled) throw new AlreadyProcessedException(6);

            return @out;
        }

        /// <summary>
        /// Runs the configured external builder from input to output and takes its page count as
        /// numPages.
        /// </summary>
        private void buildReportExternal(InputStream input, OutputStream output)
        {
            outputBuilder.buildReport(this, outputBuilderData, input, output);
            numPages = outputBuilder.getPageCount();
        }

        /// <summary>
        /// Starts a usage request and returns it, or returns null when this run is marked not to
        /// count, when no message GUID exists, or when starting fails. Failures are logged, not
        /// thrown, so licensing connection trouble does not fail the report.
        /// </summary>
        private PhoneHomeWrapper.PhoneHomeConnection flexRequestAsync(int pageCount)
        {
            if (_dontCountMe) return null;
            if (!string.IsNullOrEmpty(phoneHomeMsgGuid))
                try
                {
                    var templateFormat = docToken.getHeader().getTemplateFormatString();
                    var reportTypeString = getReportTypeString();
                    var phoneHomeConnection = keyWrapper.startUpdateUsageRequest(phoneHomeMsgGuid, phoneHomeNonce,
                        templateFormat, reportTypeString, pageCount, phoneHomeStats);
                    return phoneHomeConnection;
                }
                catch (LicenseException ex)
                {
                    log.warn(LICENSE_CONNECTION_WARNING_MESSAGE, ex);
                }
                catch (Exception ex)
                {
                    var mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                    if (mapped == null) throw;
                    log.warn(LICENSE_CONNECTION_WARNING_MESSAGE, mapped);
                }

            return null;
        }

        /// <summary>
        /// Completes the usage request on a new thread, so report completion does not block on the
        /// network.
        /// </summary>
        private void flexRequestComplete(PhoneHomeWrapper.PhoneHomeConnection connection)
        {
            var thread = new java.lang.Thread(new FlexRequestCompleteTask(connection));
            thread.start();
        }

        /// <summary>
        /// Builds one centered red paragraph at size 18 and adds it to headers 4 through 7 of the
        /// document section, marking each as a first-page header. It then adds the same paragraph
        /// to every section element in the body through addWatermarkSection.
        /// </summary>
        private void watermarkFooter()
        {
            var elementText = new ElementText(makeWatermarkText());
            var elementChar = new ElementChar();
            elementChar.setFontSize(java.lang.Integer.valueOf(18));
            elementChar.setForeColor(new ColorProperty(255, 0, 0));
            var elementPara = new ElementPara();
            elementPara.getProps().setAlignment(new HorzAlignProperty('c'));
            elementPara.getElementBody().add(elementChar);
            elementPara.getElementBody().add(elementText);
            var i = 4;
            while (i < 8)
            {
                var header = docToken.getHeader().getSection().getHeader(i);
                writeWatermark(elementPara, header);
                header.setFirst(true);
                i++;
            }

            var iterator = docToken.getBody().iterator();
            while (iterator.hasNext())
            {
                var element = (Element)iterator.next();
                if (!(element is ElementSection elementSection))
                    continue;

                addWatermarkSection(elementSection, elementPara);
            }
        }

        /// <summary>
        /// Loads the logo resource and configures it as an absolutely positioned, centered,
        /// overlapping picture. It then places it by output type: on worksheets for xlsx, in the
        /// body for rtf and html, in section headers for docx, by template kind for pdf, and on
        /// slides for pptx. Any other type, or any failure along the way, falls back to the text
        /// footer.
        /// </summary>
        protected internal virtual void addWatermark()
        {
            try
            {
                var loadStream = SystemWrapper.loadResource("fluentByPridatiaLogo.png", 31);
                var data = IOUtils.toByteArray(loadStream.getStream());
                loadStream.close();
                var elementPict = new ElementPict(docToken.getHeader().getDocHeader(), new ByteArrayInputStream(data), 1);
                elementPict.setAbsPositioned(true);
                elementPict.allowOverlap = java.lang.Boolean.valueOf(true);
                elementPict.setExtent(new ExtentProperty(java.lang.Integer.valueOf(11372), java.lang.Integer.valueOf(3960)));
                elementPict.msoWrap = new WrapProperty(110);
                elementPict.setWatermark(true);
                elementPict.setDescription("Fluent Watermark");
                elementPict.setCropMode(1);
                elementPict.positionVertical = new VertAlignProperty('c');
                elementPict.positionHorizontal = new HorzAlignProperty('c');
                elementPict.positionVerticalRelative = new VertPositionRelativeProperty(2);
                elementPict.positionHorizontalRelative = new HorzPositionRelativeProperty(2);
                if (this is ProcessXlsx)
                    addWatermarksToXLSX(elementPict);
                else if (this is ProcessRtf || this is ProcessHtml)
                    docToken.getElementBody().add(elementPict);
                else if (this is ProcessDocx)
                {
                    // An empty first header is marked as the first-page header before the picture
                    // goes into all headers.
                    if (docToken.getHeader().getSection().getHeader(0).getBody().size() == 0)
                        docToken.getHeader().getSection().getHeader(0)
                            .setFirst(true);

                    watermarkHeader(elementPict);
                }
                else if (this is ProcessPdf)
                {
                    if (isTemplateTypePPTX())
                        addWatermarksToPPTX(elementPict);
                    else if (isTemplateTypeXLSX())
                        addWatermarksToXLSX(elementPict);
                    else
                        watermarkHeader(elementPict);
                }
                else if (this is ProcessPptx)
                {
                    addWatermarksToPPTX(elementPict);
                }
                else
                {
                    watermarkFooter();
                }
            }
            catch (Exception ex)
            {
                var mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (mapped == null) throw;
                log.error("Failed to add watermark to watermarked output, reverting to footer.", mapped);
                watermarkFooter();
            }
        }

        /// <summary>
        /// Empty here; subclasses can override it, and it runs after watermarking for restricted
        /// licenses.
        /// </summary>
        protected internal virtual void protect(LicenseKeyWrapper keyWrapper)
        {
        }

        /// <summary>
        /// Layout is off whenever an external builder is used; otherwise it runs for layout
        /// documents or page-based reports.
        /// </summary>
        public virtual bool performLayout()
        {
            if (buildUsingExternalOutputBuilder()) return false;

            return isLayoutDocument() || isPageBasedReport();
        }

        private Document layout(Document document)
        {
            // Only page-based documents that allow scaling go through the scaling layout; all
            // others get a single final-format pass.
            if (document.mayScale() && isPageBasedReport())
                document = layoutWithScale(document);
            else
                FinalFormat.process(this, document, true);

            return document;
        }

        public static int checkTimeoutThrottled(ProcessReportAPI report, int countdown)
        {
            return checkTimeoutThrottled(report, countdown, DEFAULT_CHECKPOINT_ITERATIONS);
        }

        private int countBodyPages(ListBody listBody)
        {
            var pageCount = new PageCount();
            listBody.forEach(pageCount);
            return pageCount.getCount();
        }

        /// <summary>
        /// Inserts the picture right after each worksheet. Example: [W0, A, W1] becomes [W0, P, A,
        /// W1, P]. The index then lands on the inserted picture, which is not a worksheet, and the
        /// size is re-read on every pass.
        /// </summary>
        private void addWatermarksToXLSX(ElementPict picture)
        {
            var i = 0;
            while (true)
            {
                if (i >= docToken.getElementBody().size()) break;

                if (docToken.getElementBody().get(i) is ElementWorksheet)
                    docToken.getElementBody().add(i + 1, picture);

                i++;
            }
        }

        /// <summary>
        /// Adds the same picture instance to every header of the document section, with the count
        /// re-read on each pass.
        /// </summary>
        private void watermarkHeader(ElementPict picture)
        {
            var i = 0;
            while (true)
            {
                if (i >= docToken.getHeader().getSection().getAllHeaders().size()) break;

                docToken.getHeader().getSection().getHeader(i).addBody(picture);
                i++;
            }
        }
    }
}
