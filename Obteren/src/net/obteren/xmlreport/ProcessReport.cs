/*
 * Performs the one-time static startup for ProcessReport, serialized by a lock on the class
 * object. It probes resources, then loads the properties file through readInPropertiesFile and
 * configures logging through configureLogger. It then checks the required and optional libraries,
 * runs a license check, and loads importing and the chart provider. Finally it logs which defined
 * properties are system, report, obsolete or unrecognized, and loads fonts. Unless loadAll ends up
 * true, progress is printed as status lines between two banners. The first setup, license or
 * runtime failure is kept in prevInitException, and runtime failures are wrapped with the step
 * counter loc.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using net.obteren.env;

namespace net.obteren.xmlreport {
    abstract public partial class ProcessReport : java.lang.Object, ProcessReportAPI, ProcessReportAPIBase {
        /// <summary>Loads all the static resources. This must be called before any ProcessReport methods are called. This does NOT mean you still don't get the performance hit for starting up, it just means it will only be taken once. This should be called from within your main() method or the first method called by your server.
        /// </summary>
        /// <param name="loadAll">true to load all static resources (all formats, images for PDFs, etc), false to just the minimum resources needed to run (you do not get the performance hit at start up, but you do while running in some cases). We recommend not loading them all and thus the default is false.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static private void _init(bool loadAll) {
            lock (ikvm.@internal.ClassLiteral<ProcessReport>.Value){
                // Built before the guards, and used later for the layout.document check and for
                // creating the chart provider.
                ReportProperties props = new ReportProperties();
                
                // Calling again after a shutdown, once init has run, is rejected. This throw sits
                // outside the try, so it is never stored in prevInitException.
                if (wrShutdown && initCalled) {
                    throw new SetupException(1);
                }
                wrShutdown = false;
                
                // Step marker reported as "Error location N" when a runtime exception escapes. The
                // values are not contiguous. For example, a failure inside configureLogger reports
                // 9, since loc only becomes 14 after it returns.
                int loc = 0;
                try {
                    // The flag is set before any work. A call after a failed attempt therefore
                    // returns here silently instead of retrying, and a successful run is never
                    // repeated.
                    if (initCalled)
                        return;
                    initCalled = true;
                    loc = 1;

                    // make sure we can get resources to do languages in other languages
                    try {
                        // Probes resource lookup early, so a classpath problem fails with a
                        // readable message before anything else. An exception that does not map to
                        // a Java RuntimeException is rethrown unchanged.
                        ObriTro.getResource("error.client");
                    }
                    catch (Exception t) {
                        java.lang.RuntimeException ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.RuntimeException>(t, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                        if (ex == null)
                            throw;
                        java.lang.System.err.println("Could not load resources. This is probably a classpath issue in your application server.");
                        throw ex;
                    }
                    
                    loc = 2;
                    // This is the non-IKVM branch (isJSharp selects the "IKVM" label below). It
                    // warns when a classpath entry contains ObriTroClient, using the same resource
                    // text that was probed above.
                    if (!net.obteren.env.SystemWrapper.isJSharp()) {
                        var prop = java.lang.System.getProperty("java.class.path");
                        if (prop != null && prop.Contains("ObriTroClient")) {
                            String msg = ObriTro.getResource("error.client");
                            java.lang.System.err.println(msg);
                            log.warn(msg);
                        }
                    }

                    loc = 3;
                    // Returns null when no properties file was found. That null drives the
                    // file-not-found status line at 79.
                    var fn = readInPropertiesFile();

                    loc = 9;
                    // loadAll also acts as the "no status output" switch. Setting the
                    // processreport.init.nostat property turns it on, which hides every statLine
                    // guarded by !loadAll.
                    if (!loadAll)
                        loadAll = ObterenWrapper.getBooleanProperty("processreport.init.nostat");

                    // Returns a display string, or "" when the logger state is unrecognized. The
                    // empty string is skipped at 83.
                    var logfn = configureLogger();
                    loc = 14;
                    // The host details are only gathered when debug logging is enabled, to avoid
                    // the lookups otherwise.
                    SystemWrapper.registerObterenCallbacks();
                    if (log.isDebugEnabled()) {
                        log.debug("MAC address(es): " + net.obteren.util.StringUtils.listToString(SystemWrapper.getAllMacAddress(), ";"));
                        log.debug("Host name: " + SystemWrapper.getHostName());
                        log.debug("Host address(es): " + net.obteren.util.StringUtils.listToString(SystemWrapper.getAllHostAddressesAsStrings(), ";"));
                        log.debug("Host GUID: " + SystemWrapper.getHostGUID());
                    }
                    CheckLibraries.checkRequired();
                    loc = 15;
                    if (!loadAll) {
                        java.lang.System.@out.println();
                        statBanner();
                        statLine(ObriTro.getResource("main.start", ProcessReport.getVersion()), true);
                        statLine("Copyright (c) 2007 - 2022 by Obteren Studios, Inc.", true);
                        statLine("All Rights Reserved", true);
                        if (net.obteren.env.SystemWrapper.isDotNet())
                            statLine("Copyrights for 3rd party libraries are in the respective library DLL file(s)", true);
                        else
                            statLine("Copyrights for 3rd party libraries are in the respective library JAR file(s)", true);
                        // On this path fn is null, so the message is formatted with a null file
                        // name.
                        if (fn == null)
                            statLine(ObriTro.getResource("error.fileNotFound", fn), true);
                        if (fn != null)
                            statLine(ObriTro.getResource("main.propertiesFile", fn), true);
                        if (!net.obteren.util.StringUtils.isNullOrEmpty(logfn))
                            statLine(logfn, true);
                    }
                    loc = 16;
                    // The optional library check always runs. Only printing its messages depends
                    // on loadAll.
                    var msgs = CheckLibraries.checkOptional();
                    if (!loadAll) {
                        for (int i = 0; i < msgs.Length; i++) {
                            statLine(msgs[i], true);
                        }
                    }
                    // Debug mode is on if either the TRAP flag or the "debug" property is true.
                    if (TRAP.isDebugMode() || ObterenWrapper.getBooleanProperty("debug")) {
                        if (!loadAll)
                            statLine(ObriTro.getResource("main.debugMode"), true);
                        log.info("Debug mode on");
                    }
                    if (!loadAll && !props.getBoolean("layout.document"))
                        statLine("Document layout is turned off", true);
                    
                    loc = 17;
                    log.info("classpath = " + java.lang.System.getProperty("java.class.path"));
                    if (log.isDebugEnabled() && !loadAll)
                        statLine(ObriTro.getResource("main.loggingOn"), true);
                    // The JVM part shows "IKVM" under IKVM, or else the Java specification
                    // version. The OS name and version follow.
                    String str = "jvm: " + (net.obteren.env.SystemWrapper.isJSharp() ? "IKVM" : java.lang.System.getProperty("java.specification.version")) + ", os: " + java.lang.System.getProperty("os.name") + ", ver: " + java.lang.System.getProperty("os.version");
                    if (!loadAll)
                        statLine(str, true);
                    // The ChartDirector check always runs, even when the result is not printed.
                    str = ObriTro.getResource("main.chartDirectorVersion", CheckLibraries.checkChartDirector());
                    if (!loadAll)
                        statLine(str, true);
                    if (!loadAll)
                        statLine(CheckLibraries.checkSaxon(), true);
                    loc = 18;
                    try {
                        // Only a LicenseException whose type is not 1 stops init. A type-1
                        // LicenseException and any other Java exception are ignored here.
                        // Exceptions that don't map to java.lang.Exception are rethrown.
                        new ProcessReport.LicenseChecker().getLicenseForReport(false, null);
                    }
                    catch (Exception t) {
                        var ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(t, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                        if (ex == null)
                            throw;
                        if (ex is net.obteren.util.LicenseException le1 && le1.getType() != 1) {
                            throw le1;
                        }
                    }

                    loc = 19;
                    CheckLibraries.loadImporting(loadAll);
                    
                    loc = 20;
                    try {
                        // A failed chart provider is not fatal. It is reported as a status line,
                        // even when loadAll is set, and init continues.
                        net.obteren.env.ObterenWrapper.createDefaultChartProvider(props);
                    }
                    catch (Exception t) {
                        var ex = IKVM.Runtime.ByteCodeHelper.MapException<Exception>(t, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                        statLine("Error: Charting provider not loaded: " + java.lang.Throwable.instancehelper_getMessage(ex), true);
                    }

                    loc = 21;
                    // The map is classified in passes, and each pass removes the entries it
                    // claims. Later passes and the final "unrecognized" log only see what earlier
                    // passes left.
                    java.util.Map map = ObterenWrapper.getAllDefindedProperties();
                    java.lang.StringBuilder sb = new java.lang.StringBuilder();

                    java.util.Iterator it = map.entrySet().iterator();
                    while (it.hasNext()) {
                        java.util.Map.Entry entry = (java.util.Map.Entry) it.next();
                        if (!SystemProperties.props.isDefinedName((String) entry.getKey()))
                            continue;
                        sb.append((String) entry.getKey()).append("=").append((String) entry.getValue()).append(";");
                        // Removing through the iterator is what lets the map be changed during the
                        // loop without breaking the iteration.
                        it.remove();
                    }
                    if (log.isInfoEnabled()) {
                        if (sb.length() == 0)
                            log.info("No system properties defined");
                        else
                            log.info("System properties defined: " + sb.toString());
                    }

                    sb = new java.lang.StringBuilder();
                    ReportProperties report = new ReportProperties();
                    it = map.entrySet().iterator();
                    while (it.hasNext()) {
                        java.util.Map.Entry entry = (java.util.Map.Entry) it.next();
                        if (!report.isDefinedName((String) entry.getKey()))
                            continue;
                        sb.append((String) entry.getKey()).append("=").append((String) entry.getValue()).append(";");
                        it.remove();
                    }
                    if (log.isInfoEnabled()) {
                        if (sb.length() == 0)
                            log.info("No report properties globally defined");
                        else
                            log.info("Report properties globally defined: " + sb.toString());
                    }

                    // Secret properties are dropped without logging, so their values never reach
                    // the unrecognized list. Obsolete ones are warned about and dropped. With C#
                    // String, == compares content.
                    it = map.entrySet().iterator();
                    while (it.hasNext()) {
                        java.util.Map.Entry entry = (java.util.Map.Entry) it.next();
                        foreach (String element in secretProps) {
                            if (element == (String) entry.getKey()) {
                                it.remove();
                                break;
                            }
                        }
                        foreach (String element in obsoleteProps) {
                            if (element == (String) entry.getKey()) {
                                log.warn("You are setting the obsolete (and ignored) property " + (String) entry.getKey() + "=" + (String) entry.getValue());
                                it.remove();
                                break;
                            }
                        }
                    }

                    // Whatever survived all the passes matched no known system, report, secret or
                    // obsolete name, and is logged as unrecognized.
                    if (log.isInfoEnabled()) {
                        sb = new java.lang.StringBuilder();
                        it = map.entrySet().iterator();
                        while (it.hasNext()) {
                            java.util.Map.Entry entry = (java.util.Map.Entry) it.next();
                            sb.append((String) entry.getKey()).append("=").append((String) entry.getValue()).append(";");
                        }
                        if (sb.length() != 0)
                            log.info("Unrecognized properties globally defined: " + sb.toString());
                    }

                    ProcessPdf.loadFonts(1);

                    if (!loadAll) {
                        statBanner();
                        java.lang.System.@out.println();
                    }
                    // Flushes stdout so the status block appears even if later output buffers
                    // differently.
                    java.lang.System.@out.flush();
                }
                catch (Exception t) when (t is SetupException || t is net.obteren.util.LicenseException) {
                    // Setup and license failures propagate unchanged. Only the first such failure
                    // is kept in prevInitException.
                    if (prevInitException == null)
                        prevInitException = t;
                    throw;
                }
                catch (Exception t) {
                    java.lang.RuntimeException ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.RuntimeException>(t, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                    if (ex == null)
                        throw;
                    var x = ex;
                    if (prevInitException == null)
                        prevInitException = x;
                    // Any other Java runtime exception is recorded once and wrapped with the
                    // current loc, so the failing step can be identified.
                    throw new java.lang.RuntimeException("Error location " + loc, x);
                }
            }
        }
        public static String getVersion() {
            // Returns the constant version string that is shown in the start-up status line.
            return ProcessReport.VERSION_STR;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static public String readInPropertiesFile() {
            // fn first holds the configured name and is then replaced by the resolved name. Error
            // messages after that point show the resolved name.
            String fn = null;
            bool found = true;
            if (!net.obteren.env.SystemWrapper.isJSharp()) {
                try {
                    fn = SystemProperties.props.getString("ObriTro.properties.filename");
                    String name = fn;
                    var props = new java.util.Properties();
                    // The display name is resolved separately from loading the stream. A missing
                    // resource makes the method return null, not throw.
                    fn = SystemWrapper.resourceName(null, name, 31);
                    var @is = SystemWrapper.loadResource(name, 31);
                    if (@is == null) {
                        found = false;
                    }
                    else {
                        props.load(@is.getStream());
                        // Loaded entries are merged into the global property set. These are among
                        // the properties _init later classifies and logs.
                        ObterenWrapper.addProperties(props);
                        @is.close();
                    }
                }
                catch (java.io.FileNotFoundException x) {
                    statLine(ObriTro.getResource("error.fileNotFound", fn), true);
                    statLine(ObriTro.getResource("error.exception", x.getMessage()), true);
                    // A missing file while loading becomes a LicenseException, which _init
                    // rethrows without wrapping.
                    throw new net.obteren.util.LicenseException(6, x.toString() + " " + fn);
                }
                catch (java.io.IOException x) {
                    statLine(ObriTro.getResource("error.exception", x.getMessage()), true);
                    throw new net.obteren.util.LicenseException(6, x.toString());
                }
                catch (Exception t) {
                    // Other runtime exceptions are rethrown as they are after the status lines are
                    // printed. Non-Java exceptions are rethrown by the bare throw.
                    java.lang.RuntimeException ex = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.RuntimeException>(t, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                    if (ex == null)
                        throw;
                    var x = ex;
                    if (fn != null)
                        statLine(ObriTro.getResource("error.fileNotFound", fn), true);
                    statLine(ObriTro.getResource("error.exception", x.getMessage()), true);
                    throw x;
                }
            }
            else {
                // Under IKVM no file is read. Only the config file name is resolved and logged,
                // and found stays true, so the name is returned.
                fn = SystemWrapper.resourceName(null, null, 32);
                log.info("app.exe.config file: " + fn);
            }
            if (!found)
                return null;
            return fn;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static private String configureLogger() {
            // The logging.filename property is passed to the logger. The returned mode decides
            // which file name is shown in the start-up status.
            String fn = SystemProperties.props.getString("logging.filename");
            switch (net.obteren.env.Logger.configure(fn).ordinal()) {
            case net.obteren.env.Logger.DOT_NET: {
                return ObriTro.getResource("main.log4jFilename", fn);
            }
            case net.obteren.env.Logger.LOG_4_J: {
                // In log4j mode the shown name comes from the log4j.configurationFile system
                // property, not from logging.filename.
                String cf = java.lang.System.getProperty("log4j.configurationFile");
                return ObriTro.getResource("main.log4jFilename", cf);
            }
            case net.obteren.env.Logger.OFF: {
                return ObriTro.getResource("main.log4jOff");
            }
            case net.obteren.env.Logger.DEFAULT: {
                return ObriTro.getResource("main.log4jFilename", "default");
            }
            default: {
                return "";
            }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static public void statBanner() {
            // Prints the separator line that opens and closes the start-up status block in _init.
            java.lang.System.@out.println("*******************************************************************");
        }
    }
}
