using System;
using System.Collections.Generic;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.time;
using java.util;
using net.obteren.env;
using net.obteren.env.phoneHome;
using net.obteren.format;
using net.obteren.util;
using net.obteren.util.datetime;
using net.obteren.xmlreport.errorhandling;
using Boolean = System.Boolean;
using Exception = System.Exception;
using Object = System.Object;
using String = System.String;
using StringBuilder = java.lang.StringBuilder;

namespace net.obteren.xmlreport
{
    /// <summary>
    /// Handles the tasks to be done for all report types, defining how the parts communicate with each other. This is
    /// the class to give the data and template to and it draws the report.
    /// </summary>
    public abstract partial class ProcessReport
    {
        /// <summary>
        /// This will finalize this class and all classes it calls. Note that this removes the Obteren license key and
        /// so ObriTro will no longer run unless you provide the key again. This is only needed if you want
        /// to shutdown the Engine and free all resources.
        /// </summary>
        public static void shutdown()
        {
            // Locks on the type object, so shutdown is serialized against any other code that
            // locks typeof(ProcessReport) while it clears the shared static license and engine
            // state.
            lock (typeof(ProcessReport))
            {
                // Both flags are set before any daemon or license is released, so they are already
                // in place if a later step throws.
                wrShutdown = true;
                initCalled = false;

                // Sigh. Have to shut everything down first, as the daemon communicates with the Engine.
                foreach (LicenseKeyWrapper lkw in cacheLicenseKeys.values())
                {
                    // Each daemon is closed in its own try, so one failure does not stop the
                    // remaining daemons from being closed.
                    try
                    {
                        var daemon = lkw.getDaemon();
                        if (daemon != null)
                            daemon.close();
                    }
                    catch (Exception ex)
                    {
                        // don't really care that the daemon shut-down failed
                        log.warn("license shutdown", ex);
                    }
                }

                // If any of the licenses were activated, notify the server that we aren't using them anymore.
                List<PhoneHomeWrapper.PhoneHomeConnection> returnMachine = new List<PhoneHomeWrapper.PhoneHomeConnection>();
                // Maps each connection to its license GUID, and is used only to name the key in
                // log messages.
                HashMap returnMachineKeys = new HashMap();
                foreach (LicenseKeyWrapper lkw in cacheLicenseKeys.values())
                {
                    // A license with a null or empty server instance GUID gets no return request.
                    if (StringUtils.isNullOrEmpty(lkw.license.getLicenseServerInstanceGuid()))
                        continue;

                    try
                    {
                        var returnMachineAck = java.lang.String.format(@"<ReturnMachineRequest><MessageGuid>%s</MessageGuid></ReturnMachineRequest>", lkw.license.getLicenseServerInstanceGuid());
                        // Every request is started before any reply is awaited, so all requests
                        // are in flight together and share the single deadline below.
                        var returnMachineConnection = PhoneHomeWrapper.beginLicenseQuery("v2/license/return_machine", returnMachineAck);
                        returnMachine.Add(returnMachineConnection);
                        returnMachineKeys.put(returnMachineConnection, lkw.license.getLicenseServerInstanceGuid());
                    }
                    catch (Exception ex)
                    {
                        // Failed to tell license server the machine is being returned - don't really care.
                        log.warn("license shutdown", ex);
                    }
                }

                // Now go through and wait for answers, but don't wait forever. Most locations that unknowingly
                // use Reports circumvent this because of separate class loaders so it will be common to not receive a response.
                Instant stopWaitingTime = Instant.now().plusMillis(PhoneHomeWrapper.WAIT_TIME);
                // The deadline is checked only between connections, so a wait already in progress
                // is not cut short. Once WAIT_TIME milliseconds have passed, the remaining
                // connections are abandoned without being awaited.
                while (returnMachine.Count > 0 && stopWaitingTime.isAfter(java.time.Instant.now()))
                {
                    // Always works on the head of the list. The RemoveAt(0) below runs whether the
                    // wait succeeded or threw, so each connection is awaited at most once.
                    var returnMachineConnection = returnMachine[0];
                    try
                    {
                        PhoneHomeWrapper.waitForLicenseQuery(returnMachineConnection);
                    }
                    catch (LicenseException ex)
                    {
                        // Really don't care if GUID not found...
                        if (!(ex.getCause() is FileNotFoundException))
                            log.warn(java.lang.String.format("Error %s waiting on shutdown reply for key %s", ex.getMessage(), returnMachineKeys.get(returnMachineConnection)), ex);

                        log.debug(java.lang.String.format("License server did not have a record of engine guid %s", returnMachineKeys));
                    }
                    catch (Exception ex)
                    {
                        // Don't care - shutting down
                        log.warn(java.lang.String.format( "Error %s waiting on shutdown reply for key %s", Throwable.instancehelper_getMessage(ex), returnMachineKeys.get(returnMachineConnection)), ex);
                    }

                    returnMachine.RemoveAt(0);
                }
                // Verify all requests returned
                if (returnMachine.Count > 0)
                {
                    // This count is the number of connections left unawaited when the deadline
                    // passed.
                    log.warn(java.lang.String.format("It did not wait for a license server reply for %d licenses", Integer.valueOf(returnMachine.Count)));
                }

                // Cleared only after both loops, because both of them iterate over these entries.
                cacheLicenseKeys.clear();

                // PDFNet is terminated last and only if it was initialized, so calling shutdown
                // without PDFNet ever being set up does not touch it.
                if (PDFTronInitializer.isPDFNetInitialized())
                    PDFTronInitializer.terminatePDFNet();

                log.info("ObriTro has been unloaded. It can no longer be called."); //NON-NLS
            }
        }

        /// <summary>
        /// Initializes Obteren. This method is optional, but calling this method at application startup (and before
        /// running a lot of reports) can increase performance. In particular this will generate the font mapping. The
        /// Obteren class is general purpose in that it can create any type of report (though each method also has a
        /// specific class you can create). Years ago a large majority of the users were Word users and it was desired the
        /// overhead should be no-extra cost so you can make multiple calls to init without a performance penalty.
        /// </summary>
        /// @exception net.obteren.util.LicenseException launching Engine requires a license key and the key specified is invalid or expired.
        /// @exception net.obteren.xmlreport.SetupException if there is an error setting up the processor (eg an internal error parsing tags)
        [Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
        public static void init()
        {
            _init(false);
        }

        /// <summary>
        /// If for some reason you need to run this Report Engine instance with a different key, pass it here.
        /// This option exists in case you have established
        /// your environment in a way where loading additional configuration files or the ability
        /// to set "attributes" (i.e. -Dobteren.key) is restricted. Note that calling this function
        /// affects the entire instance of Reports, so it is not possible to have separate instances
        /// of Reports each running with a unique key and must only be used in specific situations.
        /// </summary>
        public static void applyLicenseKey(String key)
        {
            log.info("Using License Key Specified at Runtime...");
            // Stored in a static, so every report in the process uses this key. No validation
            // happens here.
            KeyWrapper.InjectedLicenseKey = key;
        }

        /// <summary>
        /// Sets an output engine to be used instead of triggering the output builder from the Reports engine.
        /// This method is applicable to any document type, such as PDF or XLSX.
        /// </summary>
        /// <param name="outputBuilder"></param>
        public virtual void setOutputBuilder(IOutputBuilderEngine outputBuilder)
        {
            // Stored as given. A null here leaves no output builder configured.
            this.outputBuilder = outputBuilder;
        }

        /// <summary>
        /// Returns the configured output builder, if any.
        /// </summary>
        public virtual IOutputBuilderEngine getOutputBuilder()
        {
            return outputBuilder;
        }

        /// <summary>
        /// An implementation of ProcessReport reads the template and data, inserts the data into the document based
        /// on the tags in the document, and generates the requested output. This routine determines if the template
        /// is the same type of the report that is being generated, eg DOCX template and DOCX report, ignoring any
        /// differences in the OpenXML variants such as DOCX vs DOCM.
        /// </summary>
        /// <returns>true if the document on which this report is based is the same kind of document as the report to be created.</returns>
        public virtual Boolean isSameOpenXml()
        {
            // Both the template and the report must be OpenXML, otherwise the result is false.
            if (!isTemplateTypeOpenXml() || !isReportTypeOpenXml())
                return false;

            // Compares document families rather than exact formats, so a DOCX template with a DOCM
            // report counts as the same.
            if (isTemplateTypeDOCX())
                return isReportTypeWord();
            if (isTemplateTypeXLSX())
                return isReportTypeExcel();
            if (isTemplateTypePPTX())
                return isReportTypePpt();

            // Reached only for an OpenXML template that is none of DOCX, XLSX or PPTX. The trap
            // fires and the method answers false.
            TRAP.trap();
            return false;
        }

        /// <summary>
        /// An implementation of ProcessReport reads the template and data, inserts the data into the document based
        /// on the tags in the document, and generates the requested output. This routine determines if the Template
        /// is the same OpenXML type of the requested report ie DOCX template with a DOCX report.
        /// </summary>
        public virtual Boolean isTemplateTypeEqualsReportType()
        {
            // A template check alone is not enough, because a non-OpenXML report is always
            // answered false here.
            if (!isReportTypeOpenXml())
                return false;

            // Unlike isSameOpenXml, the Word case checks isReportTypeDocx instead of
            // isReportTypeWord. The PowerPoint and Excel cases use the same checks in both
            // methods.
            return isTemplateTypeDOCX() && isReportTypeDocx()
                            || isTemplateTypePPTX() && isReportTypePpt()
                            || isTemplateTypeXLSX() && isReportTypeExcel();
        }

        /// <summary>
        /// Determines the type of the input template, based on the TEMPLATE_TYPE_* set of values defined in this
        /// class.
        /// </summary>
        public virtual String getTemplateTypeString()
        {
            return docToken.getHeader().getTemplateFormatString();
        }

        /// <summary>
        /// A Report Engine is capable of producing PDF results, but the same report could be exported in other formats.
        /// The form charts would be included in that output may depend on the format requested and this allows the
        /// consumer to discover which type of chart to create for the report.
        /// </summary>
        /// <returns>One of the ChartProvider RENDER values describing format of a chart for the current report.</returns>
        public virtual int getChartRenderType()
        {
            // Only report types 2 and 3 can give anything other than 1. Every other report type
            // returns 1.
            switch (getReportType())
            {
                case 2:
                    // With either pdf.PDF_A or pdf.PDF_UA set, type 2 returns 1. Otherwise it
                    // returns 11.
                    if (getProperties().getBoolean("pdf.PDF_A") || getProperties().getBoolean("pdf.PDF_UA"))
                        return 1;

                    return 11;

                case 3:
                    var ext = getProperties().getString("html.chart-extension");
                    // The match is exact and case-sensitive, so "PNG" or a missing extension gives
                    // 10.
                    if ("png".Equals(ext))
                        return 1;
                    return 10;
            }
            return 1;
        }

        /// <summary>
        /// If provided, rendering extent select.
        /// </summary>
        public virtual void setRenderExtent(int extent)
        {
            // Zero clears the setting by storing an empty string. It is allowed on every class, so
            // the type check below applies only to nonzero values.
            if (extent == 0)
            {
                getProperties().set("graphics.render-extent", ""); //NON-NLS
                return;
            }

            // Only ProcessImage, ProcessTxt and their subclasses accept a nonzero extent. Any
            // other class throws before the property is changed.
            if (!(this is ProcessImage) && !(this is ProcessTxt))
            {
                String msg = new StringBuilder().append("Class ").append(GetType().Name).append(" does not support setting the extent").toString(); //NON-NLS
                    throw new IllegalArgumentException(msg);
            }

            getProperties().setApiInt("graphics.render-extent", extent);
        }

        /// <summary>
        /// If provided, the pages to render as a string.
        /// </summary>
        public virtual String getRenderPages()
        {
            return getProperties().getString("graphics.render-pages");
        }

        /// <summary>
        /// If provided, limits rendering to the provided page numbers.
        /// </summary>
        public virtual void setRenderPages(String pages)
        {
            // No value is exempt here, so even a null or empty page string throws on classes other
            // than ProcessImage and ProcessTxt.
            if (!(this is ProcessImage) && !(this is ProcessTxt))
            {
                String msg = new StringBuilder().append("Class ").append(GetType().Name).append(" does not support selecting pages to be generated.").toString(); //NON-NLS
                throw new IllegalArgumentException(msg);
            }

            getProperties().set("graphics.render-pages", pages);
        }

        /// <summary>
        /// Sets the character set for the RTF file (RTF input only - has no impact when generating RTF). It's provided
        /// to set the charset when using the generic ProcessReport interface.
        /// </summary>
        public virtual void setCharset(int num)
        {
            getProperties().set("report.charset", num);
        }

        /// <summary>
        /// This returns the character set for the RTF file (RTF input only - has no impact when generating RTF). This call
        /// provides access to the charset when using the generic ProcessReport interface.
        /// </summary>
        public virtual int getCharset()
        {
            return getProperties().getInt("report.charset");
        }

        /// <summary>
        /// Sets a description for this report. Currently only supported by PDF - it sets the
        /// "Subject" for the PDF.
        /// </summary>
        public virtual void setDescription(String description)
        {
            getProperties().set("report.description", description);
        }

        /// <summary>
        /// Sets a title for this report. Currently only supported by PDF - it sets the "Title" attribute for the PDF.
        /// </summary>
        public virtual void setTitle(String docTitle)
        {
            getProperties().set("report.title", docTitle);
        }

        /// <summary>
        /// Sets the information on the file to embed in the report.
        /// </summary>
        public virtual void setEmbedInfo(String embedInfo)
        {
            getProperties().set("report.embed.info", embedInfo);
        }

        /// <summary>
        /// If provided via setEmbedInfo, returns the information on the embedded file.
        /// </summary>
        public virtual String getEmbedInfo()
        {
            return getProperties().getString("report.embed.info");
        }

        /// <summary>
        /// Sets a subject for this report.
        /// </summary>
        public virtual void setSubject(String docSubject)
        {
            getProperties().set("report.subject", docSubject);
        }

        /// <summary>
        /// Sets a descriptive keyword(s) for this report. Currently only supported by PDF - it sets the "Keywords" attribute
        /// for the PDF.
        /// </summary>
        public virtual void setKeywords(String docKeywords)
        {
            getProperties().set("report.keywords", docKeywords);
        }

        /// <summary>
        /// Sets whether to turn debug mode on (more error information).
        /// </summary>
        /// <param name="debugOn">True/on or false/off.</param>
        [Obsolete]
        public virtual void setDebugMode(Boolean debugOn)
        {
            debugMode = debugOn;
        }

        /// <summary>
        /// True if report generation is intended to strip all tags from the document.
        /// When true, the report is only useful for detailing template issues.
        /// </summary>
        public virtual Boolean isCleanTemplate()
        {
            return behx;
        }

        /// <summary>
        /// Add an error encountered when running Clean Template.
        /// </summary>
        /// <param name="tagText"></param>
        /// <param name="errorMessage"></param>
        public virtual void addCleanTemplateError(String tagText, String errorMessage)
        {
            cleanTemplateErrors.add(new CleanTemplateError(tagText, errorMessage));
        }

        /// <summary>
        /// Sets the parameters to use when generating the report. Values that are not strings are converted to
        /// date/times where possible.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public virtual void setParameters(Map parameters)
        {
            // The old parameters are always cleared first, so this replaces rather than merges,
            // and passing null leaves no parameters.
            this.parameters.clear();
            if (parameters == null)
                return;

            if (log.isDebugEnabled())
            {
                // Build a String with the parameters for debugging.
                StringBuilder sb = new StringBuilder("setParameters( "); //NON-NLS
                foreach (Map.Entry entry in parameters.entrySet())
                {
                    sb.append(entry.getKey()).append("=").append(entry.getValue()).append(", ");
                }

                // Removes the trailing separator. An empty map logs "setParameters(  )".
                if (sb.toString().EndsWith(", ", StringComparison.Ordinal))
                    sb.delete(sb.length() - 2, sb.length());
                sb.append(" )");
                log.debug(sb.toString());
            }

            // Parse datetimes, add parameters to internal report parameters.
            foreach (Map.Entry entry in parameters.entrySet())
            {
                Object val = entry.getValue();
                // String values are stored exactly as given. Every other value goes through
                // IxriZa.tryParse and its result is stored, whatever that result is.
                if (!(val is String))
#pragma warning disable 618
                    val = IxriZa.tryParse(val);
#pragma warning restore 618
                
                this.parameters.put(entry.getKey(), val);
            }
        }

        /// <summary>
        /// Returns the parameters being used or, at the time called, will be used to generate the report.
        /// </summary>
        /// <returns></returns>
        public virtual Map getParameters()
        {
            // A new map is built on each call, so adding or removing entries in it does not change
            // the stored parameters.
            var upRec = new HashMap();
            foreach (Map.Entry entry in parameters.entrySet())
            {
                // Unwraps date/times to their temporal form, giving the caller values in the form
                // setParameters received rather than the internal wrapper.
                if (entry.getValue() is IxriZa)
                    upRec.put(entry.getKey(), ((IxriZa)entry.getValue()).getTemporal());
                else 
                    upRec.put(entry.getKey(), entry.getValue());
            }

            return upRec;
        }

        /// <summary>
        /// Sets the path to use when accessing any file resources, such as additional template components.
        /// </summary>
        /// <param name="directory"></param>
        public virtual void setBaseDirectory(String directory)
        {
            getProperties().set("base.directory", directory);
            // The directory is copied into the intermediate report only if one exists at this
            // moment. An intermediate report created later does not get the value from here.
            intermediateReport?.getProperties().set("base.directory", directory);
        }

        /// <summary>
        /// Report engine resource path provided by caller, any additional file to be
        /// accessed in this implementation should use the same path.
        /// </summary>
        public virtual String getBaseDirectory()
        {
            return getProperties().getString("base.directory");
        }

        public virtual void setDrillDownInfo(DrillDownTemplate drillDownInfo)
        {
            this.drillDownInfo = drillDownInfo;
        }

        public virtual DrillDownTemplate getDrillDownInfo()
        {
            return drillDownInfo;
        }

        /// <summary>
        /// After a report is processed, this returns if it was a processed tag. It is generally only of interest after
        /// doing postprocess report steps.
        /// </summary>
        /// <returns></returns>
        public virtual Boolean hasProcessedTags()
        {
            return docToken.getHeader().isProcessedTags();
        }

        /// <summary>
        /// How to incorporate other templated files into the generation of a report.
        /// Available in OpenXML and RTF template and report formats.
        /// </summary>
        public virtual Int32 getModeProcessEmbedded()
        {
            return getProperties().getApiInt("report.mode-process-embedded");
        }

        /// <summary>
        /// How to incorporate other templated files into the generation of a report.
        /// Available in OpenXML and RTF template and report formats.
        /// </summary>
        public virtual void setModeProcessEmbedded(Int32 modeProcessEmbedded)
        {
            getProperties().setApiInt("report.mode-process-embedded", modeProcessEmbedded);
        }

        /// <summary>
        /// <p>
        /// Only use if you are using a Reports API that does not support iText licensing (e.g. engines in Excel or PowerPoint)
        /// and you are NOT generating from an OpenXML or RTF template, you own an iText Core Server license,
        /// and you want to use it. If this is enabled and you HAVE an iText Server
        /// license we will assume you are handling it and not attempt to validate it - this means you are
        /// bound to appropriate license restrictions (eg number of active cpu cores).
        /// Note that it is unlikely any APIs would trust iText if the Reports tag parser has also detected tags requiring iText.
        /// </p>
        /// Is <code>true</code> with supporting runtime libraries if you've provided an iText license you'd like to use,
        /// will ignore the Reports iText license.
        /// </summary>
        public virtual Boolean isSkipITextLicense()
        {
            return getProperties().getBoolean("skip.itext.license");
        }

        public virtual Boolean hasDatasourcesApplied()
        {
            // True only when the count is above zero. A zero count reports no datasources.
            return numDatasources > 0;
        }

        /// <summary>
        /// Constructs a ProcessReport (never call this, create ProcessDocx, ProcessRtf, ProcessXlsx or ProcessPdf).
        /// </summary>
        /// @exception net.obteren.util.LicenseException launching ObriTro requires a license key and the key specified is invalid or expired.
        /// @exception net.obteren.xmlreport.SetupException if there is an error setting up the processor (eg an internal error parsing tags)
        [Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
        public ProcessReport(InputStream templateStream) : this()
        {
            // No datasource is given, and the report stream is null.
            ctor(null, templateStream, null);
        }

        /// <summary>
        /// Constructs a ProcessReport (never call this, create ProcessDocx, ProcessRtf, ProcessXlsx or ProcessPdf).
        /// Used for report types with a binary report.
        /// </summary>
        /// @exception net.obteren.util.LicenseException launching ObriTro requires a license key and the key specified is invalid or expired.
        /// @exception net.obteren.xmlreport.SetupException if there is an error setting up the processor (eg an internal error parsing tags)
        [Throws(new string[] { "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
        public ProcessReport(InputStream templateStream, OutputStream report) : this()
        {
            ctor(null, templateStream, report);
        }

        /// <summary>
        /// Constructs a ProcessReport (never call this, create ProcessDocx, ProcessRtf, ProcessXlsx or ProcessPdf).
        /// </summary>
        /// <param name="xmlData">The XML stream.</param>
        /// <param name="templateStream">The template stream.</param>
        /// @exception net.obteren.util.LicenseException launching ObriTro requires a license key and the key specified is invalid or expired.
        /// @exception net.obteren.xmlreport.SetupException if there is an error setting up the processor (eg an internal error parsing tags)
        [Throws(new string[] { "net.obteren.env.DataConnectionException", "net.obteren.util.LicenseException", "net.obteren.xmlreport.SetupException" })]
        [Obsolete]
        public ProcessReport(InputStream xmlData, InputStream templateStream, OutputStream report) : this()
        {
            // The XML stream is wrapped as a datasource before construction, so creating that
            // datasource can throw DataConnectionException before ctor runs.
            ctor(ObterenWrapper.createXmlDatasource(xmlData), templateStream, report);
        }
    }
}
