/*
 * Prepares a report run: it buffers the template, chooses an output builder, enforces license and
 * usage limits, loads the template and sets the deadline that later steps check. The constructor
 * helper must run first, because it fixes the template stream, the output stream and the offline
 * license client. processSetup is then allowed once per instance, and a second call throws
 * AlreadyProcessedException. checkTimeout is called between the costly setup steps so that an
 * abort or an expired deadline stops the run early. The type predicates compare getReportType()
 * with fixed codes, or read the header of the loaded template in docToken.
 */
namespace net.obteren.xmlreport
{
	/// <summary>
	/// Base type that handles the logic common to all report types, such as loading the
	/// template, checking the license and handling timeouts.
	/// </summary>
	public abstract partial class ProcessReport
	{
		/// <summary>
		/// Reads the header of docToken, which processSetup fills from loadTemplate, so it reflects
		/// the template rather than the requested output type.
		/// </summary>
		public virtual bool isTemplateTypeOpenXml() {
			return this.docToken.getHeader().isOpenXmlTemplate();
		}
	
		public virtual bool isReportTypeOpenXml() {
			// Code 8, code 9 and TEMPLATE_TYPE_PPTX all count as OpenXml output, so this is true
			// whenever any of isReportTypeDocx, isReportTypeExcel or isReportTypePpt is true.
			return this.getReportType() == 8 || this.getReportType() == 9 || this.getReportType() == TEMPLATE_TYPE_PPTX;
		}
	
		public virtual bool isTemplateTypeDOCX() {
			return this.docToken.getHeader().isDocxTemplate();
		}
	
		public virtual bool isReportTypeWord() {
			// Codes 8 and 1 both count, so this is true for every report type that
			// isReportTypeDocx accepts, and also for type 1.
			return this.getReportType() == 8 || this.getReportType() == 1;
		}
	
		public virtual bool isTemplateTypeXLSX() {
			return this.docToken.getHeader().isExcelTemplate();
		}
	
		public virtual bool isReportTypeExcel() {
			return this.getReportType() == 9;
		}
	
		public virtual bool isReportTypePpt() {
			return this.getReportType() == TEMPLATE_TYPE_PPTX;
		}
	
		public virtual bool isReportTypeDocx() {
			return this.getReportType() == 8;
		}
	
		/// <summary>
		/// Reads the whole template into memory so it can be loaded later from a
		/// ByteArrayInputStream. If the copy fails, the exception is logged and the caller's stream
		/// is used as it stands. A null output stream is replaced by an in-memory buffer, and
		/// closeOutWhenDone records that this replacement happened.
		/// </summary>
		private void ctor(net.obteren.datasource.DataSourceProvider dataSource, java.io.InputStream template, java.io.OutputStream outstr) {
			_init();
			this.closeOutWhenDone = outstr == null;
			if (outstr == null) {
				outstr = new java.io.ByteArrayOutputStream();
			}
			this.dataSource = dataSource;
			try {
				java.io.ByteArrayOutputStream buffer = new java.io.ByteArrayOutputStream();
				org.apache.commons.io.IOUtils.copy(template, buffer);
				byte[] bytes = buffer.toByteArray();
				this.template = new java.io.ByteArrayInputStream(bytes);
			}
			catch (global::System.Exception ex) {
				global::net.obteren.xmlreport.ProcessReport.log.warn("Exception copying template stream to bytes");
				global::net.obteren.xmlreport.ProcessReport.log.error(ex);
				this.template = template;
			}
			this.@out = outstr;
			this.phoneHomeStats = new global::net.obteren.xmlreport.ProcessReport.PhoneHomeStats();
			this.eventHandler = new global::net.obteren.xmlreport.ObterenEventHandler();
			// Runs last and can throw LicenseException, so a construction that fails here has
			// already set every field above.
			this.beginCheckOfflineLicenseServerRunning();
		}
	
		/// <summary>
		/// Serializes the static initialization on the class object, so concurrent constructors
		/// call _init(false) one at a time.
		/// </summary>
		private static void _init() {
			lock (ikvm.@internal.ClassLiteral<global::net.obteren.xmlreport.ProcessReport>.Value) {
				net.obteren.xmlreport.ProcessReport._init(false);
			}
		}
	
		/// <summary>
		/// Acts only for a license key that is present, is not a license-server key and has a
		/// non-empty local volume reporting id, and only while no client exists yet, so each
		/// instance creates at most one client.
		/// </summary>
		private void beginCheckOfflineLicenseServerRunning() {
			global::net.obteren.util.LicenseKey licenseKey = global::net.obteren.env.KeyWrapper.getLicense();
			if (((licenseKey is object) && !licenseKey.isLicenseServerKey() && (licenseKey.getLocalVolumeReportingId() is object) && licenseKey.getLocalVolumeReportingId().Length > 0) && (this.offlineLicenseServerClient is null)) {
				string localServer = net.obteren.env.ObterenWrapper.getProperty("local-report-usage-server");
				if (net.obteren.util.StringUtils.isNullOrEmpty(localServer)) {
					// A missing "local-report-usage-server" property is a license error, so such a
					// key cannot run without that property.
					int licErrMissingKeys = 30;
					throw new net.obteren.util.LicenseException(licErrMissingKeys);
				}
				this.offlineLicenseServerClient = new net.obteren.util.offlinelicense.OfflineLicenseServerClient(localServer);
				this.offlineLicenseServerClient.checkServerStatus();
			}
		}
	
		/// <summary>
		/// Returns 0 here, and subclasses can override it.
		/// </summary>
		public virtual int getCopyMetadata() {
			return 0;
		}
	
		public virtual void processSetup(int inputType) {
			// Passing a null cache handler leaves the current cacheHandler unchanged.
			this.processSetup(inputType, null);
		}
	
		public virtual void processSetup(int inputType, global::net.obteren.util.AccessProviders.models.ICacheHandler iCacheHandler) {
			if (iCacheHandler != null) {
				cacheHandler = iCacheHandler;
			}
			// An existing builder is kept. Otherwise a builder named by the "output.builder"
			// property wins, and SimpleOutputBuilderEngine is the fallback except under J#, where
			// outputBuilder may stay null.
			if (this.outputBuilder == null) {
				net.obteren.format.IOutputBuilderEngine customBuilder = net.obteren.env.SystemWrapper.loadCustomOutputBuilders(this.getProperties().getString("output.builder"));
				if (customBuilder != null) {
					this.outputBuilder = customBuilder;
				}
				else if (!net.obteren.env.SystemWrapper.isJSharp()) {
					this.outputBuilder = new net.obteren.util.SimpleOutputBuilderEngine();
				}
			}
			// PDF/UA and PDF/A are rejected before any license work when an external builder is in
			// use.
			if (this.isUseExternalOutputBuilder() && this.isPdfUA()) {
				throw new net.obteren.env.OutputLimitationException(11, "PDF/UA is not supported with the selected output builder. Please use the native Fluent PDF engine for PDF/UA.");
			}
			if (this.isUseExternalOutputBuilder() && this.isPdfA()) {
				throw new net.obteren.env.OutputLimitationException(11, "PDF/A is not supported with the selected output builder. Please use the native Fluent PDF engine for PDF/A.");
			}
			this.checkTimeout();
			this.keyWrapper = this.getLicenseForReport(true, this.userLicense);
			this.checkOutputFormat();
			this.validatePdfACompatibleWithLicense();
			// A title equal to DRAG_DROP_MAGIC_STRING marks the run as not counted toward usage.
			this.isAutoTagDragDrop = DRAG_DROP_MAGIC_STRING.Equals(this.getTitle());
			if (this.isAutoTagDragDrop) {
				this.setDontCountMe(true);
			}
			// Bit 16384 of inputType skips the usage limits, the inProcess increment, the
			// phone-home connection and the intermediate-report build below.
			bool skipUsageCheck = (16384 & inputType) != 0;
			if (this.processSetupCalled) {
				throw new global::net.obteren.xmlreport.AlreadyProcessedException(0);
			}
			this.processSetupCalled = true;
			// The deadline is later measured from this moment, so time spent on the license checks
			// counts against the timeout.
			java.util.GregorianCalendar now = new java.util.GregorianCalendar();
			if (global::net.obteren.xmlreport.ProcessReport.log.isDebugEnabled()) {
				global::net.obteren.xmlreport.ProcessReport.log.debug(new java.lang.StringBuilder().append("process: locale = ").append(this.getLocale()).append(", type = ").append(this.getReportType()).append(", debugMode = ").append(this.isDebugMode()).toString());
				// Each case casts this to the API subclass that matches the report type, so a
				// report type must only be set on its matching subclass.
				switch (this.getReportType()) {
					case 3:
						global::net.obteren.xmlreport.ProcessReport.log.debug(new java.lang.StringBuilder().append("css type = ").append(((global::net.obteren.xmlreport.ProcessHtmlAPI) this).getCssType()).append(", spec = ").append(((global::net.obteren.xmlreport.ProcessHtmlAPI) this).getSpec()).append(", full = ").append(((global::net.obteren.xmlreport.ProcessHtmlAPI) this).isFullFile()).toString());
						break;
					case 2:
						global::net.obteren.xmlreport.ProcessReport.log.debug(new java.lang.StringBuilder().append("comp level = ").append(((global::net.obteren.xmlreport.ProcessPdfAPI) this).getCompressionLevel()).append(", font level = ").append(((global::net.obteren.xmlreport.ProcessPdfAPI) this).getFontLevel()).toString());
						break;
					case 1:
						global::net.obteren.xmlreport.ProcessReport.log.debug(new java.lang.StringBuilder().append("copy all = ").append(((global::net.obteren.xmlreport.ProcessRtfAPI) this).isCopyAllTags()).toString());
						break;
					case 4:
						global::net.obteren.xmlreport.ProcessReport.log.debug(new java.lang.StringBuilder().append("render = ").append(this.getRenderExtent()).toString());
						break;
				}
			}
			this.keyWrapper.licenseKey.checkCallStack();
			this.phoneHomeConnSetup = null;
			if (!skipUsageCheck) {
				// A one-at-a-time license fails if any other processSetup is between its increment
				// and the decrement in the finally below.
				if (this.keyWrapper.licenseKey.isOneAtATime() && inProcess > 0) {
					statBanner();
					statLine(global::net.obteren.xmlreport.ObriTro.getResource("main.onlyOne"), true);
					statBanner();
					global::net.obteren.xmlreport.ProcessReport.log.warn("Only 1 request (thread) at a time allowed for this version.");
					throw new net.obteren.util.LicenseException(5);
				}
				// Fails only at random, about one call in 100, and only once today's total exceeds
				// twice the licensed daily number. For example, with getNumReports() of 10, a dev
				// key can fail only after more than 20 reports in a day.
				if (this.keyWrapper.licenseKey.isDev() && this.keyWrapper.getTotalReportsToday() > this.keyWrapper.licenseKey.getNumReports() * 2 && rnd.nextInt(100) == 3) {
					statBanner();
					statLine("Dev server cannot be used as a production server", true);
					statBanner();
					global::net.obteren.xmlreport.ProcessReport.log.warn("Dev server cannot be used as a production server");
					throw new net.obteren.util.LicenseException(5);
				}
				// The day rollover runs before the daily-limit check, so the first run of a new
				// day compares against a counter that startNewDay has just reset.
				if (now.get(java.util.Calendar.DAY_OF_YEAR) != today) {
					global::net.obteren.xmlreport.ProcessReport.log.info(new java.lang.StringBuilder().append("Total processes run yesterday: ").append(this.keyWrapper.getTotalReportsToday()).toString());
					today = now.get(java.util.Calendar.DAY_OF_YEAR);
					this.keyWrapper.startNewDay();
				}
				if (!this.keyWrapper.licenseKey.isNumUnlimited() && this.keyWrapper.getTotalReportsToday() >= this.keyWrapper.licenseKey.getNumReports()) {
					statBanner();
					statLine(global::net.obteren.xmlreport.ObriTro.getResource("main.limit", java.lang.Integer.toString(this.keyWrapper.licenseKey.getNumReports())), true);
					statBanner();
					global::net.obteren.xmlreport.ProcessReport.log.warn(new java.lang.StringBuilder().append("only ").append(this.keyWrapper.licenseKey.getNumReports()).append(" reports a day in development & limited version servers.").toString());
					throw new net.obteren.util.LicenseException(4);
				}
				if (this.keyWrapper.license.isExpired()) {
					statBanner();
					statLine(global::net.obteren.xmlreport.ObriTro.getResource("main.expired"), true);
					statLine(global::net.obteren.xmlreport.ObriTro.getResource("main.emailSales"), true);
					statBanner();
					throw new net.obteren.util.LicenseException(3);
				}
				// This increment is undone in the finally around loadTemplate, so the count covers
				// only the template load.
				inProcess++;
				this.phoneHomeConnSetup = this.getPhoneHomeConnection(this.keyWrapper.licenseKey, this.keyWrapper.license);
			}
			this.checkTimeout();
			// A timeout set through the API takes precedence over the "report.timeout" property. A
			// value of 0 or less means no deadline.
			if (!this.timeoutSetByApi) {
				this.timeout = this.getProperties().getInt("report.timeout");
			}
			if (this.timeout > 0) {
				now.add(java.util.Calendar.SECOND, this.timeout);
				this.timeoutDate = now.getTime();
			}
			else {
				this.timeoutDate = null;
			}
			if (this.isTrackImports() || this.getDebugHandler() != null) {
				this.importInfo = new java.util.ArrayList();
			}
			// With noOutput set, output goes into a private memory buffer and the caller's stream
			// is not written to.
			if (this.noOutput && !(this.@out is java.io.ByteArrayOutputStream)) {
				this.@out = new java.io.ByteArrayOutputStream();
			}
			this.checkTimeout();
			try {
				// Loads the template with the JVM default file encoding. An unsupported charset is
				// reported on stderr and then rethrown.
				this.docToken = this.loadTemplate(this.template, inputType, null, null, this.isRemoveUnusedFormats(), java.lang.System.getProperty("file.encoding"), null, false);
			}
			catch (java.io.UnsupportedEncodingException ex) {
				java.lang.System.err.println(global::net.obteren.xmlreport.ObriTro.getResource("error.charset", ex.getMessage()));
				throw;
			}
			finally {
				inProcess--;
			}
			// PDF/UA is allowed only for PdfProcess runs whose template header reports DOCX.
			if (!this.docToken.getHeader().isDocxTemplate() && this is global::net.obteren.xmlreport.ProcessPdf && ((global::net.obteren.xmlreport.ProcessPdf) this).isPdfUA()) {
				throw new net.obteren.env.OutputLimitationException(8, "PDF/UA output can only be generated with DOCX based templates.");
			}
			this.applyDefaultPptxToPdfBuilder();
			this.checkTimeout();
			// License template bits gate each template family: 1 for cases 8 and 12, 2 for 9 and
			// XLSM, 4 for PPTX and PPTM. For example, getTemplate() of 3 passes the first two
			// families and throws LicenseException 18 for a PPTX template.
			switch (this.docToken.getHeader().getTemplateFormat()) {
				case 8:
				case 12:
					if ((this.keyWrapper.licenseKey.getTemplate() & 1) == 0) {
						throw new net.obteren.util.LicenseException(18, "License does not include Word-based templates");
					}
					break;
				case 9:
				case TEMPLATE_TYPE_XLSM:
					if ((this.keyWrapper.licenseKey.getTemplate() & 2) == 0) {
						throw new net.obteren.util.LicenseException(18, "License does not include Excel-based templates");
					}
					break;
				case TEMPLATE_TYPE_PPTX:
				case TEMPLATE_TYPE_PPTM:
					if ((this.keyWrapper.licenseKey.getTemplate() & 4) == 0) {
						throw new net.obteren.util.LicenseException(18, "License does not include PowerPoint-based templates");
					}
					break;
			}
			try {
				// Any nonzero dataMode captures the data as XML under a "obteren" root element. If
				// no stream was supplied, the capture goes into memory.
				if (this.dataMode != 0) {
					if (this.dataStream == null) {
						this.dataStream = new java.io.ByteArrayOutputStream();
					}
					net.obteren.util.xml.ITinyWriteDocument dataDoc = net.obteren.env.xml.TinyWriteDocument.createDocument(this.dataStream, false);
					dataDoc.addComment("data.xml file created by Obteren");
					net.obteren.util.xml.ITinyWriteElement root = dataDoc.addElement("obteren");
					this.dataXmlDocument = new global::net.obteren.xmlreport.ProcessReport.DataWriter(dataDoc, root);
				}
			}
			catch (net.obteren.env.xml.TinyException ex) {
				throw new java.io.IOException(java.lang.Throwable.instancehelper_getMessage(ex), ex);
			}
			// With an external builder, a non-OpenXml report first renders into a ProcessDocx,
			// ProcessXlsx or ProcessPptx chosen by template family. Any other family throws
			// IllegalArgumentException.
			if (!skipUsageCheck && this.buildUsingExternalOutputBuilder() && !(this is global::net.obteren.xmlreport.ProcessOpenXml)) {
				this.checkTimeout();
				try {
					if (this.docToken.getHeader().isWordTemplate()) {
						this.intermediateReport = new global::net.obteren.xmlreport.ProcessDocx(this);
					}
					else if (this.docToken.getHeader().isExcelTemplate()) {
						this.intermediateReport = new global::net.obteren.xmlreport.ProcessXlsx(this);
					}
					else if (this.docToken.getHeader().isPowerPointTemplate()) {
						this.intermediateReport = new global::net.obteren.xmlreport.ProcessPptx(this);
					}
					else {
						throw new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append("Cannot use external builder with templates of type ").append(this.docToken.getHeader().getTemplateFormatString()).toString());
					}
				}
				catch (global::net.obteren.xmlreport.SetupException ex) {
					// A SetupException from building the intermediate report is rethrown as
					// OutputLimitationException 7 with the same message.
					throw new net.obteren.env.OutputLimitationException(7, ex.getMessage(), ex);
				}
				// The intermediate report takes its own license using the same user license, and
				// its layout-document flag follows whether this license reports usage to the
				// license server.
				this.intermediateReport.getLicenseForReport(true, this.userLicense);
				this.intermediateReport.setLayoutDocument(this.keyWrapper.license.isReportUsageToLicenseServer());
			}
		}
	
		/// <summary>
		/// An abort request takes precedence over the deadline and throws TimeoutException(1),
		/// chained to the exception that recorded where the abort came from. A passed deadline
		/// throws TimeoutException(0). A null timeoutDate means no deadline applies.
		/// </summary>
		public virtual void checkTimeout() {
			if (this.abortReport) {
				global::net.obteren.xmlreport.TimeoutException abortException = new global::net.obteren.xmlreport.TimeoutException(1);
				global::System.Exception cause = this.abortRequestedFrom;
				if (cause is object) {
					abortException.initCause(cause);
				}
				java.lang.Thread observer = java.lang.Thread.currentThread();
				string requestedFrom = "unknown";
				if (cause is object) {
					java.lang.StackTraceElement[] stackTrace = java.lang.Throwable.instancehelper_getStackTrace(cause);
					if ((stackTrace is object) && (stackTrace.Length > 0)) {
						// Only the top stack frame of the abort cause is logged, and "unknown" is
						// used when there is no cause or no frame.
						requestedFrom = stackTrace[0].ToString();
					}
				}
				global::net.obteren.xmlreport.ProcessReport.log.warn(new java.lang.StringBuilder().append("ProcessReport abort observed [reportId=").append(global::java.lang.System.identityHashCode(this)).append(", requestedBy=").append(this.abortRequestedByThread).append(", observedBy=").append(observer.getName()).append("#").append(observer.getId()).append(", requestedAtMillis=").append(this.abortRequestedAtMillis).append(", observedAtMillis=").append(global::java.lang.System.currentTimeMillis()).append(", requestedFrom=").append(requestedFrom).append("]; report thread will exit").toString(), abortException);
				throw abortException;
			}
			if (this.timeoutDate is null) {
				return;
			}
			if (new global::java.util.Date().after(this.timeoutDate)) {
				java.lang.Thread observer = java.lang.Thread.currentThread();
				global::net.obteren.xmlreport.TimeoutException timeoutException = new global::net.obteren.xmlreport.TimeoutException(0);
				global::net.obteren.xmlreport.ProcessReport.log.warn(new java.lang.StringBuilder().append("ProcessReport timeout observed [reportId=").append(global::java.lang.System.identityHashCode(this)).append(", observedBy=").append(observer.getName()).append("#").append(observer.getId()).append(", configuredSeconds=").append(this.timeout).append(", deadlineMillis=").append(this.timeoutDate.getTime()).append(", observedAtMillis=").append(global::java.lang.System.currentTimeMillis()).append(", exceededByMillis=").append(global::java.lang.System.currentTimeMillis() - this.timeoutDate.getTime()).append("]; report thread will exit").toString(), timeoutException);
				throw timeoutException;
			}
		}
	
		/// <summary>
		/// Prints each newline-separated line as "* text", padded with spaces to 66 columns and
		/// closed by "*". For example, "ab" becomes "* ab", then 62 spaces, then "*". An empty
		/// message prints nothing, and a trailing newline adds no extra line.
		/// </summary>
		public static void statLine(string msg, bool logIt) {
			if (logIt) {
				global::net.obteren.xmlreport.ProcessReport.log.info(msg);
			}
			for (int ptr = 0; ptr < msg.Length; ) {
				int next = msg.IndexOf('\n', ptr);
				if (next == -1) {
					next = msg.Length;
				}
				string line1 = msg.Substring(ptr, next - ptr);
				ptr = next + 1;
				java.lang.StringBuilder line2 = new java.lang.StringBuilder().append("* ").append(line1);
				for (int j = 0; j < line2.length(); ++ j) {
					// Each tab becomes five spaces. The index skips past the inserted spaces, so
					// the tab is not scanned again.
					if (line2.charAt(j) == 9) {
						line2.deleteCharAt(j);
						line2.insert(j, "     ");
						j += 4;
					}
				}
				int numChars = 66;
				line1 = line2.toString();
				for (int k = 0; k < line1.Length; ++ k) {
					// Characters at or above 256 count as two columns. A line that already fills
					// 66 or more columns gets no padding and no closing "*".
					if (line1[k] < 256) {
						-- numChars;
					}
					else {
						numChars -= 2;
					}
				}
				if (numChars > 0) {
					int k;
					while ((k = numChars--) > 0) {
						line2.append(' ');
					}
					line2.append('*');
				}
				line1 = line2.toString();
				global::java.lang.System.@out.println(line1);
			}
		}
	
		/// <summary>
		/// Keys that report usage to the license server get the FLEX allowance, and all other keys
		/// get the PRO allowance.
		/// </summary>
		private static int getNumHoursOkNoLicenseCommunication(net.obteren.util.LicenseKey licenseKey) {
			return (licenseKey.isReportUsageToLicenseServer() ? NUM_HOURS_OK_NO_LICENSE_COMMUNICATION_FLEX : NUM_HOURS_OK_NO_LICENSE_COMMUNICATION_PRO);
		}
	
		/// <summary>
		/// Formats a packed version as major.minor.patch from its byte fields. For example,
		/// 0x00050A03 gives "5.10.3", a minor byte of 255 gives "5.*.*", and a patch byte of 255
		/// gives "5.10.*".
		/// </summary>
		private static string verToString(int ver) {
			string verString = new java.lang.StringBuilder().append(ver >> 16).append(".").toString();
			if ((ver >> 8 & 255) == 255) {
				verString = new java.lang.StringBuilder().append(verString).append("*.*").toString();
			}
			else {
				verString = new java.lang.StringBuilder().append(verString).append(ver >> 8 & 255).append(".").toString();
				if ((ver & 255) == 255) {
					verString = new java.lang.StringBuilder().append(verString).append("*").toString();
				}
				else {
					verString = new java.lang.StringBuilder().append(verString).append(ver & 255).toString();
				}
			}
			return verString;
		}
	}

}
