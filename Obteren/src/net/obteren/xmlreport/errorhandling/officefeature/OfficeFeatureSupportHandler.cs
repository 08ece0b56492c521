/*
 * Decides, for each report node, whether Office feature rules apply, and records messages for
 * features the output format cannot fully handle. checkUnsupportedFeature first calls
 * shouldCheckUnsupportedFeature as a gate, which requires a report, a document, the
 * enable-feature-support-checks property set to true, and a rule set with rules for the node. It
 * then asks that rule set for results and turns UNSUPPORTED and PARTIALLY_SUPPORTED results into
 * messages on the report's error handler. The rule set is chosen from the document header's
 * template format. Word, Excel and PowerPoint each have one shared instance, created once in the
 * static constructor.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java;
using java.util;
using net.obteren.document;
using net.obteren.env;
using net.obteren.xmlreport;
using net.obteren.xmlreport.errorhandling.officefeature;

namespace net.obteren.xmlreport.errorhandling.officefeature
{

    /**
     * Handles the checks for unsupported features in Office formats.
     */
    public class OfficeFeatureSupportHandler : java.lang.Object
    {
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Logger log;
        /// <summary>
        /// One rule set instance per Office family is shared by every call and every document.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static WordFeatureSupport WordFeatureSupport;
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static ExcelFeatureSupport ExcelFeatureSupport;
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static PowerPointFeatureSupport PowerPointFeatureSupport;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 14, 103, 113, 162, 103 })]
        public static bool shouldCheckUnsupportedFeature(string node, Document document, ProcessReport processReport)
        {
            // The null checks run before getProperties, so a missing report or document yields
            // false rather than an exception; because the property test comes before the format
            // lookup, disabled checks never log the unknown-format warning.
            if (processReport == null || document == null || !processReport.getProperties().getBoolean("enable-feature-support-checks"))
                return false;
            FeatureSupport a = OfficeFeatureSupportHandler.getFeatureSupport(document);
            // A null rule set means getFeatureSupport did not recognise the template format; nodes
            // that have no rules are skipped as well.
            return a != null && a.hasFeatureRules(node);
        }

        [Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;Ljava/util/List<Ljava/lang/String;>;Lnet/obteren/document/Document;Lnet/obteren/xmlreport/ProcessReport;)V")]
        [LineNumberTable(new byte[] { 159, 177, 107, 161, 108, 98, 126, 109, 99, 141, 127, 28, 110, 101, 112, 99, 141, 127, 22, 123, 142, 101 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void checkUnsupportedFeature(string node, Map attributes, List parentNodes, Document document, ProcessReport processReport)
        {
            // Passing this gate also means getFeatureSupport inside isFeatureUnsupported returns
            // non-null, since both calls resolve the same document format.
            if (!OfficeFeatureSupportHandler.shouldCheckUnsupportedFeature(node, document, processReport))
                return;
            List a = OfficeFeatureSupportHandler.isFeatureUnsupported(node, attributes, parentNodes, document, processReport);
            // b caches the upper-cased report type string, so it is computed at most once and only
            // when a result needs a message; a report type string "pdf", for example, appears as
            // PDF.
            string b = null;
            Iterator c = a.iterator();
            while (c.hasNext())
            {
                FeatureSupportResult d = (FeatureSupportResult)c.next();
                string e;
                // Comparing by reference works because each SupportStatus constant has exactly one
                // instance; SUPPORTED results match neither branch and produce no message.
                if (d.getStatus() == FeatureSupportResult.SupportStatus.UNSUPPORTED)
                {
                    if (b == null)
                        b = java.lang.String.instancehelper_toUpperCase(processReport.getReportTypeString());
                    e = new java.lang.StringBuilder().append("The feature [").append(d.getFeatureDescription()).append("] is not supported for the ").append(b).append(" output format.").toString();
                    processReport.getErrorHandler().addUnsupportedFeature(e);
                }
                else if (d.getStatus() == FeatureSupportResult.SupportStatus.PARTIALLY_SUPPORTED)
                {
                    if (b == null)
                        b = java.lang.String.instancehelper_toUpperCase(processReport.getReportTypeString());
                    // Only the partial case appends the additional info, giving for a feature X
                    // "The feature [X] is partially supported for the PDF output format.
                    // Additional info: [...]."
                    e = new java.lang.StringBuilder().append("The feature [").append(d.getFeatureDescription()).append("] is partially supported for the ").append(b).append(" output format. Additional info: [").append(d.getAdditionalInfo()).append("].").toString();
                    processReport.getErrorHandler().addUnsupportedFeature(e);
                }
            }
        }

        [Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;Ljava/util/List<Ljava/lang/String;>;Lnet/obteren/document/Document;Lnet/obteren/xmlreport/ProcessReport;)Ljava/util/List<Lnet/obteren/xmlreport/errorhandling/officefeature/FeatureSupportResult;>;")]
        [LineNumberTable(81)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List isFeatureUnsupported(string a, Map b, List c, Document d, ProcessReport e)
        {
            // Passes the report type rather than its string, so the rule set can decide per output
            // format; the caller iterates the returned list without a null check.
            return OfficeFeatureSupportHandler.getFeatureSupport(d).checkFeatureSupport(a, b, c, e.getReportType());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 35, 108, 122, 134, 122, 134, 122, 166, 127, 5 })]
        private static FeatureSupport getFeatureSupport(Document a)
        {
            // Matching ignores case, so "DOCX" and "docx" both select the Word rules, and each
            // macro-enabled variant (docm, xlsm, pptm) shares its plain counterpart's rules; a
            // null format string matches nothing.
            string b = a.getHeader().getTemplateFormatString();
            if (java.lang.String.instancehelper_equalsIgnoreCase("docx", b) || java.lang.String.instancehelper_equalsIgnoreCase("docm", b))
                return OfficeFeatureSupportHandler.WordFeatureSupport;
            if (java.lang.String.instancehelper_equalsIgnoreCase("xlsx", b) || java.lang.String.instancehelper_equalsIgnoreCase("xlsm", b))
                return OfficeFeatureSupportHandler.ExcelFeatureSupport;
            if (java.lang.String.instancehelper_equalsIgnoreCase("pptx", b) || java.lang.String.instancehelper_equalsIgnoreCase("pptm", b))
                return OfficeFeatureSupportHandler.PowerPointFeatureSupport;
            // Any other format logs a warning on every call and returns null, which
            // shouldCheckUnsupportedFeature treats as having no rules.
            OfficeFeatureSupportHandler.log.warn(new java.lang.StringBuilder().append("Feature support not implemented yet for template type: ").append(b).toString());
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(22)]
        public OfficeFeatureSupportHandler()
        {
        }

        /// <summary>
        /// The logger and the three rule sets are created once, when the class is first used and
        /// before any of its static methods run.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 166, 143, 106, 106 })]
        static OfficeFeatureSupportHandler()
        {
            OfficeFeatureSupportHandler.log = Logger.getLogger(ClassLiteral<OfficeFeatureSupportHandler>.Value);
            OfficeFeatureSupportHandler.WordFeatureSupport = new WordFeatureSupport();
            OfficeFeatureSupportHandler.ExcelFeatureSupport = new ExcelFeatureSupport();
            OfficeFeatureSupportHandler.PowerPointFeatureSupport = new PowerPointFeatureSupport();
        }
    }
}
