/*
 * Wraps the PDF engine process behind typed properties. Each public constructor calls ctorOutput
 * with the report stream, or null, before building the ProcessPdf, because the engine is handed
 * outJava when it is created. It then reads the engine's properties into Properties. Every
 * property forwards to an engine getter or setter and casts enums to and from int. Duplicate
 * builds a new wrapper around the engine's own duplicate, aimed at a new output stream.
 */
using System;
using System.IO;

namespace net.obteren.api.csharp
{
    public class ReportPdf : Report
    {
        public enum COMP
        {
            NONE = 0,
            FAST = 1,
            MAX = 2
        }

        /// <summary>
        /// These numbers reach the engine unchanged through the int casts in FontLevel, so
        /// renumbering a member changes what the engine is told.
        /// </summary>
        public enum FONT
        {
            INTERNAL = 0,
            NO_EMBED = 1,
            EMBEDED = 2
        }

        /// <summary>
        /// Bit flags that can be combined; ALL is 511, the sum of every flag from 2 to 256.
        /// </summary>
        [Flags()]
        public enum ALLOW
        {
            ASSEMBLY = 2,
            COPY = 4,
            DEGRADED_PRINTING = 8,
            FILL_IN = 16,
            MOD_ANNOTATIONS = 32,
            MOD_CONTENTS = 64,
            PRINTING = 128,
            SCREEN_READERS = 256,
            ALL = 511
        }

        private net.obteren.xmlreport.ProcessPdf proc => (net.obteren.xmlreport.ProcessPdf)engineProcess;

        /// <summary>
        /// ctorOutput runs before src.duplicate(outJava) so that the copy is given the new output
        /// target, and Properties is then built from the copy's properties.
        /// </summary>
        private ReportPdf(net.obteren.xmlreport.ProcessPdf src, Stream report)
        {
            ctorOutput(report);
            engineProcess = src.duplicate(outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        /// <summary>
        /// Leaves no engine; the accessors will fail until a derived constructor sets one.
        /// </summary>
        public ReportPdf()
        {
        }

        public ReportPdf(Stream template)
        {
            ctorOutput(null);
            // The .NET template stream is wrapped as a Java input stream for the engine.
            engineProcess = new net.obteren.xmlreport.ProcessPdf(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        /// <summary>
        /// Same as the single-stream constructor except that output goes to the given report
        /// stream.
        /// </summary>
        public ReportPdf(Stream template, Stream report)
        {
            ctorOutput(report);
            engineProcess = new net.obteren.xmlreport.ProcessPdf(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public override Report Duplicate(Stream output)
        {
            // The copy keeps this engine's settings, including passwords and the security flags.
            return new ReportPdf(proc, output);
        }

        public FONT FontLevel
        {
            // An engine value outside 0–2 casts to an unnamed FONT value and does not throw.
            get { return (FONT)proc.getFontLevel(); }
            set { proc.setFontLevel((int)value); }
        }

        public COMP CompressionLevel
        {
            get { return (COMP)proc.getCompressionLevel(); }
            set { proc.setCompressionLevel((int)value); }
        }

        public ALLOW Security
        {
            get { return (ALLOW)proc.getSecurity(); }
            // Combined flags become one int, for example COPY | PRINTING gives 4 + 128 = 132
            // passed to setSecurity.
            set { proc.setSecurity((int)value); }
        }

        public bool IncludeHeaderFooterOnPdfImport
        {
            get => proc.getIncludeHeaderFooterOnPdfImport();
            set => proc.setIncludeHeaderFooterOnPdfImport(value);
        }

        public string OwnerPassword
        {
            get { return proc.getOwnerPassword(); }
            set { proc.setOwnerPassword(value); }
        }

        public string UserPassword
        {
            get { return proc.getUserPassword(); }
            set { proc.setUserPassword(value); }
        }

        public int KeyLength
        {
            get { return proc.getKeyLength(); }
            // The value is passed as is, with no range check on this side.
            set { proc.setKeyLength(value); }
        }

        public bool PdfA
        {
            get { return proc.isPdfA(); }
            set { proc.setPdfA(value); }
        }

        public bool PdfUA
        {
            get { return proc.isPdfUA(); }
            set { proc.setPdfUA(value); }
        }
    }
}
