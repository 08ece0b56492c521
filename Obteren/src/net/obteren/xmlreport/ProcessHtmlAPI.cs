using net.obteren.env;
using net.obteren.format.htm;
using net.obteren.util;
using java.io;

namespace net.obteren.xmlreport
{
    /// <summary>
    /// <para>This is the API to generate an HTML report. This is an extension of the ProcessReportAPI API.
    /// </para>
    /// </summary>
    [System.Obsolete]
    public interface ProcessHtmlAPI : ProcessReportAPI
    {
        /// <summary>
        /// HTML2 (no custom dates).
        /// </summary>
        [System.Obsolete]
        public const int HTML_2 = 1;
        /// <summary>
        /// HTML 4.01 (no custom dates).
        /// </summary>
        [System.Obsolete]
        public const int HTML_4_1 = 2;
        /// <summary>
        /// Microsoft Internet Explorer 5.
        /// </summary>
        [System.Obsolete]
        public const int IE5 = 3;
        /// <summary>
        /// Microsoft Internet Explorer 5.5.
        /// </summary>
        [System.Obsolete]
        public const int IE5_5 = 4;
        /// <summary>
        /// Microsoft Internet Explorer 6.
        /// </summary>
        [System.Obsolete]
        public const int IE6 = 5;
        /// <summary>
        /// XHTML (http://www.w3.org/TR/xhtml1).
        /// </summary>
        [System.Obsolete]
        public const int XHTML = 6;

        // CSS modes
        /// <summary>
        /// Do not include CSS information.
        /// </summary>
        public const int CSS_NO = 0;
        /// <summary>
        /// Inline CSS information.
        /// </summary>
        public const int CSS_INCLUDE = 1;
        /// <summary>
        /// CSS file will be created and included.
        /// </summary>
        public const int CSS_SEPARATE = 2;
        /// <summary>
        /// CSS file exists. It includes all the styles in the HTML file, so don't also output them in the HTML.
        /// </summary>
        public const int CSS_EXISTS = 3;

        /// <summary>
        /// Returns one of the CSS_ constants below.
        /// </summary>
        int getCssType();

        /// <returns> the specification version (getSpec). </returns>
        int getSpec();

        /// <summary>
        /// Whether a complete HTML file is written rather than a fragment.
        /// </summary>
        bool isFullFile();

        /// <exception cref="AlreadyProcessedException"> </exception>
        /// <exception cref="LicenseException"> </exception>
        /// <exception cref="SetupException"> </exception>
        ProcessHtmlAPI duplicate(OutputStream os1, OutputStream os2);

        /// <returns> the type of output report.  </returns>
        int getReportType();

        /// <param name="hi"> the name of an image that we save when we write out to the client so we know the 
        /// names and locations of all the image files in the directory (useful for caching the files). </param>
        void addImageName(HtmlImage hi);

        /// <summary>
        /// The list is untyped; entries are expected to be HtmlImage, as with addImageName.
        /// </summary>
        void addImageNames(java.util.ArrayList al);

        /// <summary>
        /// WARNING!!! If you set this, you MUST create the directory BEFORE calling build() (processReport()).
        /// </summary>
        void setImagePath(string strDir, string strWeb, string strFile);

        /// <summary>
        /// Gets the directory that all images should be placed.
        /// </summary>
        string getFilePath();

        /// <summary>
        /// Gets the directory that all images should be placed.
        /// </summary>
        string getHtmlPath();
        
        /// <summary>
        /// Gets the prefix (directory plus any base name ('prefix')) that file should be named with.
        /// </summary>
        string getFilePrefix();

        /// <summary>
        /// Names of the image files written, as added through addImageName and addImageNames.
        /// </summary>
        java.util.ArrayList getImageNames();

        /// <summary>
        /// Whether a complete HTML file is written rather than a fragment.
        /// </summary>
        void setFullFile(bool b);

        /// <summary>
        /// Always call this before the other setCss, and call it after the setSpec method.
        /// </summary>
        /// <exception cref="IllegalArgumentException"> if you set a bad CSS type. </exception>
        void setCss(int cssType, OutputStream os, string str);

        /// <returns> name of the CSS file generated, if type separate (else null). </returns>
        string getCssFilename();

        /// <returns> the css stream (else null). </returns>
        OutputStream getCssStream();

        /// <summary>
        /// Sets the specification. Call setCss first.
        /// </summary>
        /// <param name="i"> version (eg HTML_4_1 or XHTML_1_0_STRICT). </param>
        /// <exception cref="IllegalArgumentException"> if you set a bad spec. </exception>
        void setSpec(int i);

        /// <summary>
        /// Whether page headers and footers go into the HTML output.
        /// </summary>
        void setHeadersFooters(bool b);

        bool getHeadersFooters();

        /// <summary>
        /// Whether the HTML uses the page width from the template.
        /// </summary>
        void setUseTemplatePageWidth(bool b);

        bool getUseTemplatePageWidth();

        bool isEmbedImages();

        /// <summary>
        /// Whether images are written into the HTML itself rather than as separate files.
        /// </summary>
        void setEmbedImages(bool b);

        bool isSplitPages();

        /// <summary>
        /// Whether output is split at page boundaries.
        /// </summary>
        void setSplitPages(bool b);
    }

}
