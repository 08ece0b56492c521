using System;
using ArrayList = java.util.ArrayList;
using Calendar = java.util.Calendar;
using HashMap = java.util.HashMap;
using Iterator = java.util.Iterator;
using List = java.util.List;
using Map = java.util.Map;
using OutputStream = java.io.OutputStream;
using Math = java.lang.Math;
using Thread = java.lang.Thread;
using Throwable = java.lang.Throwable;
using IllegalArgumentException = java.lang.IllegalArgumentException;
using DataSourceProvider = net.obteren.datasource.DataSourceProvider;
using Document = net.obteren.document.Document;
using PageHeader = net.obteren.document.PageHeader;
using Element = net.obteren.document.element.Element;
using ElementPara = net.obteren.document.element.ElementPara;
using ElementPict = net.obteren.document.element.ElementPict;
using ElementSection = net.obteren.document.element.ElementSection;
using ElementWorksheet = net.obteren.document.element.excel.ElementWorksheet;
using ElementCell = net.obteren.document.element.table.ElementCell;
using ElementTable = net.obteren.document.element.table.ElementTable;
using TRAP = net.obteren.env.TRAP;
using PhoneHomeWrapper = net.obteren.env.phoneHome.PhoneHomeWrapper;
using TinyDocument = net.obteren.env.xml.TinyDocument;
using AuthorizeResponse = net.obteren.util.AuthorizeResponse;
using Key = net.obteren.util.LicenseKey.Key;
using StringUtils = net.obteren.util.StringUtils;
using ErrorHandler = net.obteren.xmlreport.errorhandling.ErrorHandler;
using FinalFormat = net.obteren.xmlreport.layout.FinalFormat;

namespace net.obteren.xmlreport
{
    public abstract partial class ProcessReport
    {
        /// <summary>
        /// Minor version number. </summary>
        public static int getVersionMinor()
        {
            return 3;
        }
        /// <summary>
        /// Release version number. </summary>
        public static int getVersionRelease()
        {
            return 2;
        }
        /// <summary>
        /// Numeric version, of the form "9.3.1.0", aka getVersionMajor().getVersionMinor().getVersionRelease().getSubVersion(). </summary>
        public static string getNumericVersion()
        {
            return "26.3.2.0";
        }

        /// <summary>
        /// Adds the given *.pptx template's Slide Master's visual elements as a watermark
        /// to all the Slides in this report's *.pptx template.
        /// </summary>
        /// <param name="elementPict">the Slide Master's visual elements from a *.pptx template ( see PptxReportBuilder.makeSlideMasterElementPict() )</param>
        private void addWatermarksToPPTX(ElementPict elementPict)
        {
            ElementSection elementSectionFirstSlide = (ElementSection)docToken.getBody().get(0);
            elementPict.setSpTree(elementSectionFirstSlide.getTemplateSlide().getRootShapeTree());

            //  Add imageShapeForSlideMasterWatermark ElementPict to the very beginning of the root shape tree:
            //  This ensures that the watermark is the first thing added to the root shape tree & hence serialized
            //  (meaning that the watermark gets written first and therefore Z-Ordered below all the other
            //  PowerPoint shapes),
            docToken.getElementBody().add(1, elementPict);

            // Add the watermark into all of the ElementSections w/ page.break=1:
            for (int i = 0; i < docToken.getElementBody().size(); ++i)
            {
                Element element = (Element)docToken.getElementBody().get(i);

                if (element is ElementSection && ((ElementSection)element).getPageBreak() == 1)
                {
                    docToken.getElementBody().add(i + 1, elementPict);
                }
            }
        }

        /// <summary>
        /// Gets a string to output as a watermark, if any. This will be null/empty, or hardcoded string or the custom string provided in the license.
        /// This is public only so we can access it in yuor testcases. Having it in a seperate function allows you to re-implement this and write
        /// your own watermark into a report.
        /// @return the string to output, or null/empty if none.
        /// </summary>
        internal virtual string makeWatermarkText()
        {
            string text;
            if (keyWrapper.license.getFooter() != null && keyWrapper.license.getFooter().Length > 0)
            { // if custom footer based on license...
                text = keyWrapper.license.getFooter();
            }
            else if (keyWrapper.license.isTest()) // test
            {
                text = "Report created by Fluent test version - www.reports-vendor.example";
            }
            else if (keyWrapper.license.isExpress()) // express
            {
                text = "Report created by Fluent - www.reports-vendor.example";
            }
            else if (keyWrapper.licenseKey.isDev()) // dev (don't know why this was not marked as an express, but when source was released it was left as a dev) 
            {
                text = "Report created by Fluent Developer System - www.reports-vendor.example";
            }
            else  // demo
            {
                text = "Created by demo version of Fluent - www.reports-vendor.example";
            }
            return text;
        }

        /// <summary>
        /// Adds the given watermark text to the given PageHeader.
        /// </summary>
        /// <param name="watermarkElementPara"> watermarkElementPara the watermark to add </param>
        /// <param name="pageHeader">The page header that we should add the watermark to. Generally this is the 'right' header, though left would be possible.</param>
        private void writeWatermark(ElementPara watermarkElementPara, PageHeader pageHeader)
        {
            if (isReportTypeExcel())
            {
                pageHeader.getBody().clear();
            }
            else
            { // problem is that the layout calculations are to work out the height so we add a blank line in.
                // well it messes up the calc's so lets 'back off' by one of the hard blanks by deleting it.
                // ugly fix, but since the watermark doesn't count for user tags, it shouldn't be a problem.
                Element eo = !pageHeader.getBody().isEmpty() ? pageHeader.getBody().getLast() : null;
                if (eo is ElementPara && ((ElementPara)eo).isEmpty())
                {
                    pageHeader.getBody().removeLast();
                }
            }
            pageHeader.getBody().add(new ElementPara(watermarkElementPara, 3, 3));
        }

        /// <summary>
        /// Places the given watermark text (whether it be text associated with a watermark picture code license key or text generated
        /// by makeWatermarkText()) into specific places within the report docToken. These places are as defined in the
        /// PageHeader.header enum. Specifically, we add the watermark text to the BODY_PAGE, HEADFOOT_EVEN, HEADFOOT_FIRST, and HEADFOOT_ODD.
        /// <p>
        ///  NOTE - You'll notice that the header type constants in PageHeader are used, because a watermark is basically
        ///  a fake 'header'. We're replacing headers in various places with the watermark instead.
        /// </p>
        /// </summary>
        /// <param name="watermarkElementPara"> watermarkElementPara the watermark text to add </param>
        private void addWatermarkSection(ElementSection elementSection, ElementPara watermarkElementPara)
        {
            for (int header = 4; header < 8; ++header)
            {
                PageHeader pageHeader = elementSection.getHeader(header);

                if (isReportTypeExcel())
                {
                    pageHeader.getBody().clear();
                }
                writeWatermark(watermarkElementPara, pageHeader);
            }
        }

        /// <summary>
        /// When scaling is on, this will handle it. </summary>
        private Document layoutWithScale(Document report)
        {
            // is scaling turned on, if so we will calculate the scaling.
            List sections = report.listSections();
            bool fixedScale = false;
            bool autoScale = false;
            Iterator i = sections.iterator();
            ElementSection elementSection;
            while (i.hasNext())
            {
                elementSection = (ElementSection)i.next();
                if (elementSection is ElementWorksheet)
                {
                    ElementWorksheet elementWorksheet = (ElementWorksheet)elementSection;
                    if (elementWorksheet.getFitToPage().getValue())
                    {
                        autoScale = true;
                        elementWorksheet.setScaled(true);
                    }
                    else if (elementWorksheet.getScale().isSet() && elementWorksheet.getScale().getValue() != 100)
                    {
                        fixedScale = true;
                        elementWorksheet.setScaled(true);
                        elementWorksheet.setScaleRatio(elementWorksheet.getScale().getValue() / 100D);
                    }
                }
            }
            if (!fixedScale && !autoScale)
            { // nothing is scaled
                FinalFormat.process(this, report, true);
                return report;
            }
            if (autoScale) // had to do this later!
            {
                Document docTemp = new Document(report);
                FinalFormat.process(this, docTemp, false);
                // the sizes are now correct but there is no idea of horizontal vs vertical yet
                ElementWorksheet elementWorksheetSrc = null;
                ElementTable elementTable = null;
                int countWorksheet = 0;
                ElementWorksheet elementWorksheet = null;
                Iterator bodyIterator = docTemp.getBody().iterator();
                while (bodyIterator.hasNext())
                {
                    Element e = (Element)bodyIterator.next();
                    if (e is ElementWorksheet)
                    {
                        calculateHeightScale(elementWorksheet, elementWorksheetSrc, elementTable);
                        elementWorksheetSrc = (ElementWorksheet)e;
                        elementWorksheet = (ElementWorksheet)sections.get(countWorksheet++);
                        continue;
                    }
                    else if (!(e is ElementTable) || !elementWorksheetSrc.getFitToPage().getValue())
                    { // don't care about it, we already have our width...we need to scale above/below
                        continue;
                    }
                    elementTable = (ElementTable)e;
                    // calculate the scale that gives us our desired result.
                    // can't use 'simple' algorithm because ratio varies by zoom.
                    // we just iterate, reducing the ratio until we have the correct number of pages.
                    // start at full size.
                    double scale = 1;
                    while (true)
                    { // loop when more than 1 page.
                        if (numPagesScaled(elementWorksheetSrc, elementTable, scale) > elementWorksheetSrc.getFitToWidth().getValue())
                        { // too many pages wide, scale smaller, can't scale larger which seems stupid but we don't know what the pad would be
                            int cols = numColsFirstPage(elementWorksheetSrc, elementTable, scale);
                            scale = calculateScaleForColumnsFirstPage(elementWorksheetSrc, elementTable, cols + 1);
                            // seriously bad scaling
                            if (scale < 0.1)
                            {
                                TRAP.trap();
                                scale = 0.10;
                                break;
                            }
                            continue;
                        }
                        // we have less pages than needed, set the correct
                        // scale based on just the length
                        break;
                    }
                    // if we got anything, save it.
                    if (scale != 1)
                    {
                        if (elementWorksheet.isScaled())
                        {
                            // Fixed scale is a scale < 1, autoscale being > 1, always use < 1.
                            elementWorksheet.setScaleRatio(Math.min(scale, elementWorksheet.getScaleRatio()));
                        }
                        else
                        {
                            elementWorksheet.setScaled(true);
                            elementWorksheet.setScaleRatio(scale);
                        }
                    }
                }
                calculateHeightScale(elementWorksheet, elementWorksheetSrc, elementTable);
            }
            FinalFormat.process(this, report, true);
            return report;
        }

        /// <summary>
        /// Height scale calculations for the final worksheet. </summary>
        /// <param name="dst"> Item to be scaled. </param>
        /// <param name="src"> Unscaled details. </param>
        /// <param name="elementTable"> Table that is part of src on dst (to be scaled). </param>
        private void calculateHeightScale(ElementWorksheet dst, ElementWorksheet src, ElementTable elementTable)
        {
            if (dst != null && src != null && elementTable != null && src.getFitToHeight().getValue() != 0 && src.getNumPages() > src.getFitToHeight().getValue())
            { // too many vertical pages
                // get the row height for the table (i wanted it in 'true size') so must calc it
                int minRowHeight = elementTable.getLastRow().getRect().getBottom() - elementTable.getRow(0).getRect().y;
                int height = (src.getNumPages() - 1) * src.getTextHeight() + minRowHeight;
                double scale = (double)(src.getFitToHeight().getValue() * src.getTextHeight()) / height; // the current scaling.
                scale = scale * 0.99; // a little space for the scaling rounding errors

                if (dst.isScaled())
                {
                    dst.setScaleRatio(Math.min(scale, dst.getScaleRatio()));
                }
                else
                {
                    dst.setScaled(true);
                    dst.setScaleRatio(scale);
                }
            }
        }

        /// <summary>
        /// Calculate the number of pages wide we will be for the given scaling. 
        /// This does the same things as computeVertical in Table but does not change the cells.
        /// </summary>
        /// <param name="elementWorksheet"> Where & how we will print. </param>
        /// <param name="elementTable"> What we will print. </param>
        /// <param name="scale">  </param>
        /// <returns> Number of pages wide we will be.  </returns>
        private int numPagesScaled(ElementWorksheet elementWorksheet, ElementTable elementTable, double scale)
        {
            int pageWidth = elementWorksheet.getTextWidth();
            int lineWidth = 0;
            int colsInLine = 1;
            for (int i = 0; i < elementTable.getNumCells(); ++i)
            {
                int cellWidth = (int)(elementTable.getColumnAutoWidth(i).getColumnWidth() * scale);
                if (i == 0 || lineWidth + cellWidth <= pageWidth)
                {
                    lineWidth = lineWidth + cellWidth;
                }
                else
                {
                    lineWidth = cellWidth;
                    colsInLine++;
                }
            }
            return colsInLine;
        }

        /// <summary>
        /// Calculate the number of columns that will fit on worksheet 1. </summary>
        /// <param name="elementWorksheet"> Where & how we will print. </param>
        /// <param name="elementTable"> What we will print. </param>
        /// <param name="scale">  </param>
        /// <returns> Number of pages wide we will be.  </returns>
        private int numColsFirstPage(ElementWorksheet elementWorksheet, ElementTable elementTable, double scale)
        {
            int pageWidth = elementWorksheet.getTextWidth();
            int lineWidth = 0;
            int cols = 0;
            for (int i = 0; i < elementTable.getNumCells(); ++i)
            {
                int cellWidth = (int)(elementTable.getColumnAutoWidth(i).getColumnWidth() * scale);
                lineWidth = lineWidth + cellWidth;
                if (i != 0 && lineWidth > pageWidth)
                {
                    break;
                }
                cols++;
            }
            return cols;
        }

        /// <summary>
        /// This will calculate what scale you need to apply to the cells/columns so the columns will render
        /// on the given number of columns on the first page.
        /// </summary>
        /// <param name="elementWorksheet">how we are printing</param>
        /// <param name="elementTable">what we are printing</param>
        /// <returns> the scale to apply.</returns>
        private double calculateScaleForColumnsFirstPage(ElementWorksheet elementWorksheet, ElementTable elementTable, int cols)
        {
            int maxCellWidthsSum = 0;
            for (int col = 0; col < cols; ++col)
            {
                int colWidth = elementTable.getColumnAutoWidth(col).getColumnWidth();
                int maxStringInColWidth = -1;
                // go thru each row to find the widest string in the given column
                for (int row = 0; row < elementTable.getNumRows(); ++row)
                {
                    if (col >= elementTable.getRow(row).getNumCells())
                    {
                        continue;
                    }
                    ElementCell elementCell = elementTable.getRow(row).getTrueCell(col);
                    if (elementCell.getColumnIndex() != col)
                    {
                        continue;
                    }
                    // for each row find the widest real string in the given column
                    int maxStringInRowWidth = -1;
                    for (int paraIndex = 0; paraIndex < elementCell.getBody().size(); ++paraIndex)
                    {
                        Element paraElement = (Element)elementCell.getBody().get(paraIndex);
                        if (paraElement is ElementPara)
                        {
                            int tw = ((ElementPara)paraElement).getTextWidth();
                            maxStringInRowWidth = Math.max(maxStringInRowWidth, tw);
                        }
                    }
                    maxStringInColWidth = Math.max(maxStringInColWidth, maxStringInRowWidth);
                }
                maxCellWidthsSum = maxCellWidthsSum + Math.max(colWidth, maxStringInColWidth);
            }
            double scale = (elementWorksheet.getTextWidth() / (double)(maxCellWidthsSum + (cols - 1)));
            return scale;
        }

        /// <summary>
        /// Core of the report process. </summary>
        public virtual void processData(DataSourceProvider datasourceProvider, string datasourceName)
        {
            HashMap map = new HashMap(1);
            if (datasourceProvider != null)
            {
                if (datasourceName == null)
                    datasourceName = "";
                map.put(datasourceName, datasourceProvider);
            }
            processData(map);
        }

        /// <summary>
        /// Waits for the license server's answer to a usage update and logs a warning if it failed or was rejected.
        /// </summary>
        private static void handleLicenseQueryResponse(PhoneHomeWrapper.PhoneHomeConnection connection)
        {
            TinyDocument doc;
            try
            {
                doc = PhoneHomeWrapper.waitForLicenseQuery(connection);
            }
            catch (java.lang.Exception except)
            {
                log.warn("Error connecting with license server. Continued connection errors will result in license errors.", except);
                return;
            }
            AuthorizeResponse response = AuthorizeResponse.parse(doc);
            if (!response.isSuccess())
                log.warn("License server rejected update usage request: " + response.getMessage());
        }

        protected internal ProcessReport()
        {
            isAutoTagDragDrop = false;
            dataSource = null;
            numDatasources = 0;
            template = null;
            @out = null;
            closeOutWhenDone = false;
            docToken = null;
            debugHandler = null;
            parseFlags = 0;
            debugMode = false;
            processSetupCalled = false;
            processCompleteCalled = false;
            processDataCalled = false;
            processBatchInitCalled = false;
            numPages = 1;
            parameters = new HashMap();
            chartProvider = null;
            drillDownInfo = null;
            preserveFraming = false;
            timeout = 0;
            timeoutDate = null;
            timeoutSetByApi = false;
            abortReport = false;
            abortRequestedFrom = null;
            abortRequestedByThread = null;
            System.Threading.Thread.MemoryBarrier();
            abortRequestedAtMillis = 0L;
            behx = false;
            intermediateReport = null;
            dataMode = 0;
            keyWrapper = null;
            ignoreTags = false;
            errorHandler = new ErrorHandler();
            _dontCountMe = false;
            noOutput = false;
            cleanTemplateErrors = new ArrayList();
            properties = new ReportProperties();
        }

        /// <summary>
        /// Major version number. </summary>
        public static int getVersionMajor()
        {
            return VERSION_MAJOR;
        }

        /// <summary>
        /// Reports on the the licensed company name.
        /// <p>
        /// If no company name is given in the license, it returns empty string.
        /// </summary>
        /// <returns>Licensed company name or empty string if there is no company name in the license.</returns>
        public virtual string getCompany()
        {
            if (keyWrapper == null || keyWrapper.license == null)
                return "";
            else
                return keyWrapper.license.getCompany();
        }

        /// <summary>
        /// Number of pages licensed for. </summary>
        public virtual int getMaxReportPages()
        {
            if (keyWrapper == null)
                keyWrapper = getLicenseForReport(true, userLicense);
            Key key = keyWrapper.license.getExKey(1, 3);
            if (key != null)
                return key.getMaxPages();
            return 0;
        }

        /// <summary>
        /// If the license has a previous version number and the license is a OK'ed 'expired version' license. </summary>
        internal virtual int getPrevProduct()
        {
            return keyWrapper.licenseKey.getExPrevProduct();
        }

        /// <summary>
        /// Bit mask for Tag.Write_*. See the getCommandText(bitOption) option
        /// for the options.
        /// <p>
        /// Those tags let you replace the text of any instruction in the template, so if you wanted to do it
        /// dynamically in the report, you could.
        /// </summary>
        public virtual int getWriteTags()
        {
            return getProperties().getApiInt("write.tags");
        }

        /// <summary>
        /// For .xlsx: Don't drop sheets that have nothing in them </summary>
        public virtual bool getKeepBlankSheets()
        {
            return getProperties().getBoolean("keep.blank.sheets");
        }

        /// <summary>
        /// Version of the template. Does not correspond to any particular version of any of our products, rather the
        /// version of the template definition that we understand. </summary>
        public virtual int getTemplateVersion()
        {
            return getProperties().getInt("report.template.version");
        }

        /// <summary>
        /// If true, we should preserve the POD image framings (changes the height and width of the image).
        /// </summary>
        [Obsolete]
        public virtual bool isPreservePodFraming()
        {
            return preserveFraming;
        }

        /// <summary>
        /// If true, we should preserve the POD image framings (changes the height and width of the image).
        /// </summary>
        [Obsolete]
        public virtual void setPreservePodFraming(bool preserve)
        {
            int preserve2 = (preserve ? 1 : 0);
            preserveFraming = (preserve2 != 0);
        }

        /// <summary>
        /// Changes the current value for setting the tracker's value of if we should be tracking images or not.
        /// 
        /// This document shows sample template expressions to be used to track images: "Instructions for Scaling a Single Image and
        /// Multiple Images within a Single Page or Across Multiple Pages."
        /// </summary>
        public virtual void setTrackImports(bool trackImports)
        {
            int trackImportsFlag = trackImports ? 1 : 0;
            if (processSetupCalled)
            {
                string s = "You must set TrackImports before calling processSetup()";
                throw new IllegalArgumentException(s);
            }
            getProperties().set("report.track-imports", trackImportsFlag != 0);
        }

        /// <summary>
        /// Set the maximum amount of time a .pod should take, in seconds. If the timeout is exceeded during
        /// processing we stop and throw an error. This does not take into account time to load the template, loading
        /// fonts or the data source, just the time spent processing. If you have a web server with a max page timeout of X
        /// seconds, you'd set this to like X - 3 seconds to account for these other times. There is also
        /// some possible variation because the timer is checked between tag calls, so if a template with no tags but
        /// lots of images (where processing could take awhile) this won't 'abort' during it.
        /// </summary>
        public virtual void setTimeout(int seconds)
        {
            if (seconds < 0)
            {
                string s = "timeout must be >= 0";
                throw new IllegalArgumentException(s);
            }
            timeout = seconds;
            timeoutSetByApi = true;
            System.Threading.Thread.MemoryBarrier();
            getProperties().set("report.timeout", seconds);
            if (processSetupCalled)
            {
                if (seconds > 0)
                {
                    Calendar c = Calendar.getInstance();
                    c.add(TEMPLATE_TYPE_PPTM, seconds);
                    timeoutDate = c.getTime();
                }
                else
                    timeoutDate = null;
            }
        }

        /// <summary>
        /// Get the maximum amount of time a .pod should take, in seconds. </summary>
        /// <seealso cref= #setTimeout(int) </seealso>
        /// <returns> maximum amount of time a .pod should take, in seconds </returns>
        public virtual int getTimeout()
        {
            return timeout;
        }

        /// <summary>
        /// Aborts report creation. This request is ignored if no report is being created.
        /// 
        /// Note that the requested is only checked at the top of the tag hierarchy. So if the report contains 10,000 tags,
        /// the abort request will not be detected until at least all 10,000 tags are completed.
        /// </summary>
        public virtual void abort()
        {
            Thread current = Thread.currentThread();
            abortRequestedByThread = current.getName() + "#" + current.getId();
            System.Threading.Thread.MemoryBarrier();
            System.Threading.Volatile.Write(ref abortRequestedAtMillis, java.lang.System.currentTimeMillis());
            abortRequestedFrom = new Throwable("Abort requested here");

            abortReport = true;
            System.Threading.Thread.MemoryBarrier();
            log.warn("ProcessReport abort requested [reportId=" + java.lang.System.identityHashCode(this) + ", requestedBy=" + abortRequestedByThread + ", requestedAtMillis=" + System.Threading.Volatile.Read(ref abortRequestedAtMillis) + "]", abortRequestedFrom);
        }

        /// <summary>
        /// Get the hyphenation mode for PPTX reports, wheter they want hyphenation or not. The system may not be able to
        /// honor this request. </summary>
        /// <returns> one of Properties HYPHENATE_NATIVE,HYPHENATE_SKIP, or HYPHENATE_MANUAL. </returns>
        public virtual int getHyphenate()
        {
            TRAP.trap();
            return properties.getApiInt("report.hyphenate");
        }

        /// <summary>
        /// Set the hyphenation mode for PPTX reports. The system only supports the default hyphenation. </summary>
        /// <param name="mode"> one of Properties HYPHENATE_NATIVE,HYPHENATE_SKIP, or HYPHENATE_MANUAL. </param>
        public virtual void setHyphenate(int mode)
        {
            TRAP.trap();
            if (mode < 0 || mode > 2)
            {
                string s = "setHyphenate(" + mode + ") must be a value of 0, 1, or 2";
                throw new IllegalArgumentException(s);
            }
            properties.setApiInt("report.hyphenate", mode);
        }

        /// <summary>
        /// Get the how hidden text/rows/columns are displayed.
        /// 
        /// The only mode currently supported is HIDDEN_MODE_SHOW_INVISIBLE.
        /// </summary>
        public virtual int getHiddenMode()
        {
            TRAP.trap((StringUtils.isNullOrEmpty(getProperties().getString("report.hidden-mode")) ? 0 : 1) != 0);
            return getProperties().getApiInt("report.hidden-mode");
        }

        /// <summary>
        /// Set the hidden text/rows/columns are displayed.
        /// 
        /// The only mode currently supported is HIDDEN_MODE_SHOW_INVISIBLE.
        /// </summary>
        public virtual void setHiddenMode(int mode)
        {
            TRAP.trap((mode == 0 ? 0 : 1) != 0);
            getProperties().setApiInt("report.hidden-mode", mode);
        }

        /// <summary>
        /// Only call this if you presume that the reports we will write will fully support the charts we created.
        /// <p>
        /// If you do <b>not</b> call setUseExternalOutputBuilder, we will presume we know which output builders support
        /// charts and will create them automatically when appropriate. Hence calling this will only affect charts.
        /// <p>
        /// Charts are a two part process. We create them, and then we give them to the output builders to do what they
        /// will.  Because of the potential flexibility of some output builders, we can not be sure the output builders are
        /// performing properly, hence this flag. So if you do not call this, you are stating explicitly that the output
        /// builder is able to handle charts and we should use that. 
        /// </summary>
        public virtual void setUseExternalOutputBuilder(bool useExternalOutputBuilder)
        {
            getProperties().set("use.external.output.builder", useExternalOutputBuilder);
        }

        /// <returns> the outputBuilderData </returns>
        public virtual object getOutputBuilderData()
        {
            return outputBuilderData;
        }

        /// <param name="outputBuilderData"> the outputBuilderData to set </param>
        public virtual void setOutputBuilderData(object outputBuilderData)
        {
            this.outputBuilderData = outputBuilderData;
        }

        public virtual bool isUseTemplateLocaleToParseData()
        {
            return getProperties().getBoolean("use-template-locale-for-data-parsing");
        }

        public virtual int getDataMode()
        {
            return dataMode;
        }

        /// <summary>
        /// Sets the DataMode - ignore, embed in target file or returned in an OutputStream. See the DATA_MODE_* constants
        /// for details and options. </summary>
        public virtual void setDataMode(int mode)
        {
            if ((mode & 16) != 0 && dataStream != null)
            {
                string s = "You may not set the DataMode to DATA_MODE_EMBED and set the data stream";
                throw new IllegalArgumentException(s);
            }
            dataMode = mode;
        }

        /// <summary>
        /// Returns the DataStream if the DataMode is DATA_MODE_SEND_TO_STREAM.
        /// </summary>
        /// <exception cref="AlreadyProcessedException">  </exception>
        /// <exception cref="IOException"> </exception>
        public virtual OutputStream getDataStream()
        {
            if (!processCompleteCalled)
            {
                int please = 6;
                throw new AlreadyProcessedException(please);
            }
            if (dataXmlDocument == null)
            {
                string s = "You must set DataMode to get a data stream";
                throw new IllegalArgumentException(s);
            }
            return dataStream;
        }

        /// <summary>
        /// Set the OutputStream that returns the data that was embeded in the report if 'DataMode' is set to
        /// DATA_MODE_SEND_TO_STREAM. You may not set the data stream if the DataMode is set to DATA_MODE_EMBED.
        /// </summary>
        public virtual void setDataStream(OutputStream stream)
        {
            if ((dataMode & 16) != 0)
            {
                string s = "You may not set the data stream and set the DataMode to DATA_MODE_EMBED";
                throw new IllegalArgumentException(s);
            }
            dataStream = stream;
        }

        /// <summary>
        /// Returns the DataWriter if the DataMode is DATA_MODE_SEND_TO_STREAM. If DataMode is set to DATA_MODE_SEND_TO_STREAM, this
        /// will return null until it is complete with the .pod, at which time it will contain a reference to the complete XML.
        /// </summary>
        public virtual DataWriter getDataWriter()
        {
            return dataXmlDocument;
        }

        /// <summary>
        /// If true, tags are ignored in the template and just show up as 'tag ignored...' strings.
        /// </summary>
        [Obsolete]
        public virtual bool isIgnoreTags()
        {
            return ignoreTags;
        }

        /// <summary>
        /// If true, tags are ignored in the template and just show up as 'tag ignored...' strings.
        /// </summary>
        [Obsolete]
        public virtual void setIgnoreTags(bool ignore)
        {
            int ignore2 = (ignore ? 1 : 0);
            ignoreTags = (ignore2 != 0);
        }

        /// <summary>
        /// Not implemented in OEM. Linux/Windows version can set it. </summary>
        public virtual int getCompressionLevel()
        {
            return -1;
        }

        /// <summary>
        /// Not implemented in OEM. Linux/Windows version can set it. </summary>
        public virtual string getPdfVersion()
        {
            return "noVersion";
        }

        /// <summary>
        /// Not implemented in OEM. Linux/Windows version can set it. </summary>
        public virtual int getFontLevel()
        {
            return 0;
        }
    }
}
