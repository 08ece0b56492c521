using System;
using java.security;
using java.util;
namespace com.itextpdf.licensekey.counter
{
    /// <summary>
    /// Several namespaces begin with ITEXT_NAMESPACE plus a dot, so a plain prefix test on
    /// "com.itextpdf" also matches DITO, layout, pdfHtml and pdfCalligraph. PDF_2_DATA_NAMESPACE
    /// does not share that prefix.
    /// </summary>
    public class EventConstant : java.lang.Object
    {
        /// <summary>iText base product namespace.</summary>
        public const String ITEXT_NAMESPACE = "com.itextpdf";

        /// <summary>DITO product namespace.</summary>
        public const String DITO_NAMESPACE = "com.itextpdf.dito";

        /// <summary>PDF2Data product namespace.</summary>
        public const String PDF_2_DATA_NAMESPACE = "com.duallab.pdf2data";

        /// <summary>pdfCalligraph product namespace.</summary>
        public const String PDF_CALLIGRAPH_NAMESPACE = "com.itextpdf.typography";

        /// <summary>Layout module namespace.</summary>
        public const String LAYOUT_NAMESPACE = "com.itextpdf.layout";

        /// <summary>pdfHtml product namespace.</summary>
        public const String PDF_HTML_NAMESPACE = "com.itextpdf.html2pdf";

        /// <summary>
        /// PDF2Data type prefix.
        /// </summary>
        public const String PDF_2_DATA_TYPE_PREFIX = "pdf2data-";

        /// <summary>
        /// Starts empty and stays mutable, so any lookup against it finds nothing until code adds
        /// entries. Being static, it is shared by every caller.
        /// </summary>
        public static Set STRICT_EVENTS_PREFIX = new HashSet(new ArrayList());
    }
}
