/*
 * Wraps the HTML engine process in a .NET report. The constructors build or duplicate a
 * ProcessHtml over .NET streams, and the properties forward to it. CSS output is set through one
 * engine call, setCss, which takes type, stream and filename together. So the class caches the
 * stream wrapper and the filename, and each of the three CSS setters sends all three again. After
 * a run, Bitmaps and Pages copy the engine's Java collections into .NET arrays and lists.
 */
using System;
using System.IO;

namespace net.obteren.api.csharp
{
    public class ReportHtml : Report
    {
        public enum CSS
        {
            NO = 0,
            INCLUDE = 1,
            SEPARATE = 2,
            EXISTS = 3
        }

        [Obsolete("We have never used this inside the engine.")]
        public enum BROWSER
        {
            HTML = 1,
            HTML4 = 2,
            NETSCAPE = 3,
            IE = 5,
            OP5 = 8,
            DHTML = 9,
            XHTML = 10
        }
        /// <summary>
        /// Casts the base engineProcess on each access; every constructor in this class stores a
        /// ProcessHtml there.
        /// </summary>
        private net.obteren.xmlreport.ProcessHtml proc => (net.obteren.xmlreport.ProcessHtml)engineProcess;

        /// <summary>
        /// These hold the last values given through CssStream and CssFilename, so the CSS setters
        /// can pass the full set to setCss. A duplicate starts with all three null.
        /// </summary>
        private Stream cssStream;
        private morph.JavaOutputStream cssJOS;
        private string cssFilename;

        /// <summary>
        /// Backs Duplicate: the engine copy writes to the new output, but the cached CSS fields are
        /// not carried over to the new wrapper.
        /// </summary>
        private ReportHtml(net.obteren.xmlreport.ProcessHtml src, Stream report)
        {
            ctorOutput(report);
            engineProcess = src.duplicate(outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public ReportHtml(Stream template)
        {
            // With no report stream, ctorOutput gets null, and outJava is still handed to the
            // engine.
            ctorOutput(null);
            engineProcess = new net.obteren.xmlreport.ProcessHtml(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public ReportHtml(Stream template, Stream report)
        {
            ctorOutput(report);
            // When the engine's property-driven split-pages flag is on, the engine is built
            // without the output stream.
            if (SplitPagesStatic)
                engineProcess = new net.obteren.xmlreport.ProcessHtml(new morph.JavaInputStream(template));
            else
                engineProcess = new net.obteren.xmlreport.ProcessHtml(new morph.JavaInputStream(template), outJava);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public override Report Duplicate(Stream output)
        {
            return new ReportHtml(proc, output);
        }

        public bool FullFile
        {
            get { return proc.isFullFile(); }
            set { proc.setFullFile(value); }
        }

        [Obsolete("We have never used this inside the engine. Use Properties[HTML_SET_XHTML] for XHTML spec.")]
        public BROWSER Spec
        {
            get { return (BROWSER)proc.getSpec(); }
            set { proc.setSpec((int)value); }
        }

#pragma warning disable 618
        public CSS CssType
        {
            get { return (CSS)proc.getCssType(); }
            // Sends the cached filename, not the engine's current one; if CssFilename was never
            // set on this instance, that is null.
            set { proc.setCss((int)value, cssJOS, cssFilename); }
        }
#pragma warning restore 618

        public string CssFilename
        {
            get { return proc.getCssFilename(); }
            set
            {
                cssFilename = value;
                // Keeps the engine's current CSS type and stream wrapper and replaces only the
                // filename.
                proc.setCss(proc.getCssType(), cssJOS, value);
            }
        }

        public bool EmbedImages
        {
            get { return proc.isEmbedImages(); }
            set { proc.setEmbedImages(value); }
        }

        public bool SplitPages
        {
            get { return proc.isSplitPages(); }
            set { proc.setSplitPages(value); }
        }

        [Obsolete("There is no global value for this now.")]
        public static bool SplitPagesStatic => net.obteren.xmlreport.ProcessHtml.isSplitPagesFromProperties();

        public Stream CssStream
        {
            get { return cssStream; }
            set
            {
                cssStream = value;
                // Assigning null clears the wrapper, so setCss then gets a null stream.
                cssJOS = null == value ? null : new net.obteren.morph.JavaOutputStream(cssStream);
                proc.setCss(proc.getCssType(), cssJOS, cssFilename);
            }
        }

        public HtmlBitmap[] Bitmaps
        {
            get
            {
                // Each entry must be an HtmlImage, and its stream, if any, a
                // ByteArrayOutputStream; any other type makes the cast throw InvalidCastException.
                // A null stream gives a bitmap with null data. The numeric bitmap type is cast
                // straight to HtmlBitmap.FORMAT.
                java.util.ArrayList bitmaps = proc.getImageNames();
                HtmlBitmap[] retval = new HtmlBitmap[bitmaps.size()];
                for (int i = 0; i < retval.Length; i++)
                {
                    net.obteren.format.htm.HtmlImage bmp = (net.obteren.format.htm.HtmlImage)bitmaps.get(i);
                    java.io.ByteArrayOutputStream jb = (java.io.ByteArrayOutputStream)bmp.getStream();
                    byte[] data = null == jb ? null : jb.toByteArray();
                    retval[i] = new HtmlBitmap(bmp.getName(), data, (HtmlBitmap.FORMAT)bmp.getBitmapType());
                }
                return retval;
            }
        }

        public System.Collections.Generic.List<byte[]> Pages
        {
            get
            {
                byte[][] jPages = proc.getPagesByteArrays();
                // A null from the engine is passed on as null, while an empty array gives an empty
                // list; ReportImage.Pages turns null into an empty list instead.
                if (null == jPages)
                    return null;

                var retval = new System.Collections.Generic.List<byte[]>(jPages.Length);
                for (int i = 0; i < jPages.Length; i++)
                    retval.Add(jPages[i]);

                return retval;
            }
        }
        public void AddImageName(string filename)
        {
            proc.addImageName(new net.obteren.format.htm.HtmlImage(filename));
        }

        public void SetImagePath(string path, string html, string prefix)
        {
            proc.setImagePath(path, html, prefix);
        }

    }
}
