/*
 * Configures HTML report output on top of ProcessReport. Most options (split pages, embedded
 * images, CSS type and filename, full file, the XHTML flag) live in the shared ReportProperties,
 * and the rest live in fields. When html.split_pages is on, output goes to a list of per-page
 * streams instead of one OutputStream, so the stream-taking constructors refuse a report stream
 * and create that list; getPages and getPagesByteArrays read it afterwards. Images are located
 * either by a list of image names or by an image path, and each setter refuses once the other has
 * been used. duplicate copies these settings onto a new output and CSS stream.
 */
namespace net.obteren.xmlreport {
    using System;
    using java.lang;
    using java.util;
    using ikvm.extensions;
    using ikvm.@internal;
    

    public class ProcessHtml : net.obteren.xmlreport.ProcessReport, net.obteren.xmlreport.ProcessHtmlAPI {
        /// <summary>
        /// Builds the copy returned by duplicate. Paths, prefix, image names and page list come
        /// from copyFrom, but the CSS stream is the one passed in, and the headers and page-width
        /// flags start at their defaults instead of being copied. The images and pages lists are
        /// new ArrayLists holding the same elements, so adding to the copy leaves the source's
        /// lists unchanged; pages stays null when the source has none.
        /// </summary>
        private ProcessHtml(ProcessHtml copyFrom, java.io.OutputStream @out, java.io.OutputStream cssStream) : base(copyFrom, @out)
        {
            this.css = null;
            this.filePath = null;
            this.htmlPath = null;
            this.filePrefix = null;
            this.headers = false;
            this.setUsePageWidth = true;
            this.images = new java.util.ArrayList();
            this.css = cssStream;
            this.filePath = copyFrom.filePath;
            this.htmlPath = copyFrom.htmlPath;
            this.filePrefix = copyFrom.filePrefix;
            net.obteren.env.TRAP.trap(copyFrom.images.size() > 0);
            this.images = new java.util.ArrayList(copyFrom.images);
            if (copyFrom.pages != null)
            {
                this.pages = new java.util.ArrayList(copyFrom.pages);
            }
        }

        /// <summary>
        /// Strips trailing backslashes (92) and slashes (47) but never the first character. For
        /// "out//", i goes 4, 3 and stops at 2, returning "out". "/" stays "/" because the loop
        /// stops at index 0, and an empty string gives i = -1 and returns "".
        /// </summary>
        private string removeEnd(string path)
        {
            int i = global::java.lang.String.instancehelper_length(path) - 1;
            while (i > 0 && ((int)global::java.lang.String.instancehelper_charAt(path, i) == 92 || 
                (int)global::java.lang.String.instancehelper_charAt(path, i) == 47))
            {
                i--;
            }

            return global::java.lang.String.instancehelper_substring(path, 0, i + 1);
        }

        /// <summary>
        /// Checked after the base constructor has run. With split pages enabled, an empty page list
        /// is created to receive the per-page streams; otherwise pages stays null, and getPages and
        /// getPagesByteArrays return null.
        /// </summary>
        public ProcessHtml(java.io.InputStream template) : base(template)
        {
            this.css = null;
            this.filePath = null;
            this.htmlPath = null;
            this.filePrefix = null;
            this.headers = false;
            this.setUsePageWidth = true;
            this.images = new java.util.ArrayList();
            if (isSplitPages() != false)
            {
                this.pages = new java.util.ArrayList();
            }
        }

        /// <summary>
        /// Split pages and a single report stream exclude each other, so a non-null report with
        /// html.split_pages on throws before any page list is made. A null report with split pages
        /// on gets the list instead.
        /// </summary>
        public ProcessHtml(java.io.InputStream template, java.io.OutputStream report) : base(template, report)
        {
            this.css = null;
            this.filePath = null;
            this.htmlPath = null;
            this.filePrefix = null;
            this.headers = false;
            this.setUsePageWidth = true;
            this.images = new java.util.ArrayList();
            if (isSplitPages() != false && report != null)
            {
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("cannot pass in an OutputStream when html.split_pages is enabled");
                throw ex;
            }

            if (isSplitPages() != false)
            {
                this.pages = new java.util.ArrayList();
            }
        }

        /// <summary>
        /// Keeps the caller's list itself, not a copy, whatever html.split_pages says, so the
        /// caller and this object share one list. getPages and getPagesByteArrays still return null
        /// unless split pages is on.
        /// </summary>
        public ProcessHtml(java.io.InputStream template, java.util.ArrayList reportPages) : base(template)
        {
            this.css = null;
            this.filePath = null;
            this.htmlPath = null;
            this.filePrefix = null;
            this.headers = false;
            this.setUsePageWidth = true;
            this.images = new java.util.ArrayList();
            this.pages = reportPages;
        }

        /// <summary>
        /// Applies the same split-pages check as the template-and-report constructor, with XML data
        /// also passed to the base.
        /// </summary>
        [Obsolete]
        public ProcessHtml(java.io.InputStream xmlData, java.io.InputStream template, java.io.OutputStream report
            ) : base(xmlData, template, report)
        {
            this.css = null;
            this.filePath = null;
            this.htmlPath = null;
            this.filePrefix = null;
            this.headers = false;
            this.setUsePageWidth = true;
            this.images = new java.util.ArrayList();
            if (isSplitPages() != false && report != null)
            {
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("cannot pass in an OutputStream when html.split_pages is enabled");
                throw ex;
            }

            if (isSplitPages() != false)
            {
                this.pages = new java.util.ArrayList();
            }
        }

        /// <summary>
        /// Passes a null report stream to the base and shares the caller's page list, as the
        /// template-and-pages constructor does.
        /// </summary>
        [Obsolete]
        public ProcessHtml(java.io.InputStream xmlData, java.io.InputStream template, java.util.ArrayList reportPages
            ) : base(xmlData, template, null)
        {
            this.css = null;
            this.filePath = null;
            this.htmlPath = null;
            this.filePrefix = null;
            this.headers = false;
            this.setUsePageWidth = true;
            this.images = new java.util.ArrayList();
            this.pages = reportPages;
        }

        /// <summary>
        /// The single-argument form gives the copy no CSS stream.
        /// </summary>
        public override net.obteren.xmlreport.ProcessReportAPIBase duplicate(java.io.OutputStream @out)
        {
            return duplicate(@out, null);
        }

        public virtual net.obteren.xmlreport.ProcessHtmlAPI duplicate(java.io.OutputStream @out, java.io.OutputStream cssStream)
        {
            return new ProcessHtml(this, @out, cssStream);
        }

        public override void process()
        {
            getSpec();
            base.process();
        }

        /// <summary>
        /// Rejects any mode with bit 16 set, as its message states. Mode 17 throws, while mode 1
        /// returns without storing anything.
        /// </summary>
        public virtual void setEmbededDataMode(int mode)
        {
            if ((mode & 16) != 0)
            {
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("the HTML format does not support embedded data");
                throw ex;
            }
        }

        [Obsolete]
        public virtual bool isHeaders()
        {
            return headers;
        }

        [Obsolete]
        public virtual bool getHeadersFooters()
        {
            return headers;
        }

        /// <summary>
        /// Counts as page-based only while split pages is on, the only case in which output goes to
        /// the page list.
        /// </summary>
        public override bool isPageBasedReport()
        {
            return isSplitPages();
        }

        public override int getReportType()
        {
            return 3;
        }

        public override string getReportTypeString()
        {
            return "html";
        }

        /// <summary>
        /// Only whether spec equals 6 is kept, as html.set-xhtml, and every other value from 1 to
        /// 10 stores false. So setSpec(4) followed by getSpec returns 2, not 4.
        /// </summary>
        [Obsolete]
        public virtual void setSpec(int spec)
        {
            if (spec < 1 || spec > 10)
            {
                string message = new java.lang.StringBuilder().append("Unknown html spec: ").append(spec).toString();
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException(message);
                throw ex;
            }

            net.obteren.xmlreport.ReportProperties reportProperties = getProperties();
            reportProperties.set("html.set-xhtml", spec == 6);
        }

        [Obsolete]
        public virtual int getSpec()
        {
            int result;
            net.obteren.xmlreport.ReportProperties reportProperties = getProperties();
            if (reportProperties.getBoolean("html.set-xhtml"))
            {
                result = 6;
            }
            else
            {
                result = 2;
            }

            return result;
        }

        [Obsolete]
        public virtual bool isIE()
        {
            int spec = getSpec();
            return spec == 3 || spec == 4 || spec == 5;
        }

        /// <summary>
        /// Returns null when there is no page list or split pages is off, even if a constructor
        /// supplied a list.
        /// </summary>
        public virtual byte[][] getPagesByteArrays()
        {
            if (pages == null)
            {
                return null;
            }

            byte[][] array = new byte[pages.size()][];
            if (isSplitPages() != false)
            {
                for (int i = 0; i < pages.size(); i++)
                {
                    try
                    {
                        // Each page must be a ByteArrayOutputStream. It is flushed and closed
                        // first, with failures only logged, and its bytes are still read
                        // afterwards because a ByteArrayOutputStream can be read after close.
                        global::java.io.ByteArrayOutputStream byteArrayOutputStream = (global::java.io.ByteArrayOutputStream)pages.get(i);
                        global::java.io.OutputStream os = byteArrayOutputStream;
                        os.flush();
                        byteArrayOutputStream.close();
                    }
                    catch (java.lang.Exception ex)
                    {
                        net.obteren.xmlreport.ProcessHtml.log.warn("getPagesByteArrays()", ex);
                    }

                    array[i] = ((global::java.io.ByteArrayOutputStream)pages.get(i)).toByteArray();
                }

                return array;
            }

            return null;
        }

        [Obsolete]
        public virtual void setHeadersFooters(bool headerOn)
        {
            headers = headerOn;
        }

        [Obsolete]
        public virtual void setUseTemplatePageWidth(bool setUsePageWidth)
        {
            this.setUsePageWidth = setUsePageWidth;
        }

        [Obsolete]
        public virtual bool getUseTemplatePageWidth()
        {
            return setUsePageWidth;
        }

        public virtual bool isEmbedImages()
        {
            bool result;
            net.obteren.xmlreport.ReportProperties reportProperties = getProperties();
            if (reportProperties.getBoolean("html.embed_images"))
            {
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        public virtual void setEmbedImages(bool setEmbedImages)
        {
            net.obteren.xmlreport.ReportProperties reportProperties = getProperties();
            reportProperties.set("html.embed_images", setEmbedImages);
        }

        public virtual bool isSplitPages()
        {
            return getProperties().getBoolean("html.split_pages");
        }

        /// <summary>
        /// Only changes the property; the page list is created only in constructors. After the
        /// template-only constructor with split pages off, setSplitPages(true) leaves pages null,
        /// so getPages still returns null.
        /// </summary>
        public virtual void setSplitPages(bool setSplitPages)
        {
            getProperties().set("html.split_pages", setSplitPages);
        }

        /// <summary>
        /// Reads a newly created ReportProperties, so a value set on any report instance through
        /// setSplitPages is not seen here.
        /// </summary>
        [Obsolete]
        public static bool isSplitPagesFromProperties()
        {
            return new net.obteren.xmlreport.ReportProperties().get("html.split_pages").boolValue();
        }

        /// <summary>
        /// Image names and setImagePath exclude each other: once setImagePath has stored a non-null
        /// file path, adding names throws. setImagePath with a null file leaves filePath null, so
        /// names can still be added afterwards.
        /// </summary>
        [Obsolete]
        public virtual void addImageName(net.obteren.format.htm.HtmlImage img)
        {
            if (filePath != null)
            {
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("setImagePath already called");
                throw ex;
            }

            images.add(img);
        }

        [Obsolete]
        public virtual void addImageNames(java.util.ArrayList imgs)
        {
            if (filePath != null)
            {
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("setImagePath already called");
                throw ex;
            }

            images.addAll(imgs);
        }

        /// <summary>
        /// Throws once any image name is in the list. Otherwise it stores the file and HTML paths
        /// with trailing separators removed, and a prefix that becomes "" when null. Repeated calls
        /// are allowed, each replacing the earlier values.
        /// </summary>
        public virtual void setImagePath(string file, string html, string prefix)
        {
            if (images.size() > 0)
            {
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException(
                    "addImageName(s) already called");
                throw ex;
            }

            filePath = ((@file == null) ? null : removeEnd(@file));
            htmlPath = ((html == null) ? null : removeEnd(html));
            filePrefix = ((prefix == null) ? "" : prefix);
        }

        /// <summary>
        /// Checks run in this order: a method outside 0..3 throws; a stream is required for method
        /// 2 and refused for every other method; methods 2 and 3 need a non-empty filename; methods
        /// 0 and 1 must get a null filename, so even "" throws. For example, (3, null, "site.css")
        /// passes and (1, null, "") fails.
        /// </summary>
        public virtual void setCss(int cssMethod, java.io.OutputStream cssStream, string cssFileName)
        {
            if (cssMethod < 0 || 3 < cssMethod)
            {
                string message = new java.lang.StringBuilder().append("Unknown css type: ").append(cssMethod).toString();
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException(message);
                throw ex;
            }

            if (cssMethod != 2 && cssStream != null)
            {
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("Stream passed in for css");
                throw ex;
            }

            if (cssMethod == 2 && cssStream == null)
            {
                global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("No stream passed in for css");
                throw ex;
            }

            if (cssMethod == 2 || cssMethod == 3)
            {
                if (cssFileName == null || global::java.lang.String.instancehelper_length(cssFileName) == 0)
                {
                    global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("No css filename passed in");
                    throw ex;
                }
            }

            if (cssMethod != 2)
            {
                if (cssMethod != 3)
                {
                    if (cssFileName != null)
                    {
                        global::java.lang.IllegalArgumentException ex = new java.lang.IllegalArgumentException("css filename passed in - but not used");
                        throw ex;
                    }
                }
            }

            // A null filename is stored as "", so methods 0 and 1 store an empty filename and a
            // null stream.
            net.obteren.xmlreport.ReportProperties reportProperties = getProperties();
            reportProperties.setApiInt("html.css-type", cssMethod);
            css = cssStream;
            net.obteren.xmlreport.ReportProperties _this = reportProperties;
            string value = ((cssFileName == null) ? "" : cssFileName);
            _this.set("html.css-filename", value);
        }

        public virtual int getCssType()
        {
            net.obteren.xmlreport.ReportProperties reportProperties = getProperties();
            return reportProperties.getApiInt("html.css-type");
        }

        public virtual string getCssFilename()
        {
            net.obteren.xmlreport.ReportProperties reportProperties = getProperties();
            return reportProperties.getString("html.css-filename");
        }

        public virtual void setFullFile(bool fullDoc)
        {
            net.obteren.xmlreport.ReportProperties reportProperties = getProperties();
            reportProperties.set("html.full_file", fullDoc);
        }

        public virtual bool isFullFile()
        {
            bool result;
            net.obteren.xmlreport.ReportProperties reportProperties = getProperties();
            if (reportProperties.getBoolean("html.full_file"))
            {
                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        public virtual java.util.ArrayList getImageNames()
        {
            return images;
        }

        /// <summary>
        /// Returns null while split pages is off, even when a constructor was given a page list.
        /// </summary>
        public virtual java.util.ArrayList getPages()
        {
            if (isSplitPages())
            {
                return pages;
            }

            return null;
        }

        public virtual string getHtmlPath()
        {
            return htmlPath;
        }

        public virtual java.io.OutputStream getCssStream()
        {
            return css;
        }

        public virtual string getFilePath()
        {
            return filePath;
        }

        public virtual string getFilePrefix()
        {
            return filePrefix;
        }

        /// <summary>
        /// Set by setCss, which allows it only for method 2, or by the copy constructor's cssStream
        /// argument; null otherwise.
        /// </summary>
        private java.io.OutputStream css;

        /// <summary>
        /// Both paths have trailing separators removed by removeEnd, or are null until setImagePath
        /// gets a non-null value.
        /// </summary>
        private string filePath;

        private string htmlPath;

        /// <summary>
        /// Null until setImagePath runs, and never null afterwards.
        /// </summary>
        private string filePrefix;

        /// <summary>
        /// Read and written only by the obsolete getters and setters in this class.
        /// </summary>
        private bool headers;

        private bool setUsePageWidth;

        /// <summary>
        /// Image names added through addImageName(s); once it is non-empty, setImagePath throws.
        /// </summary>
        private java.util.ArrayList images;

        /// <summary>
        /// Holds per-page ByteArrayOutputStreams while split pages is on; null otherwise, unless a
        /// constructor was handed a list.
        /// </summary>
        private java.util.ArrayList pages;

        private static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<ProcessHtml>.Value);
    }
}
