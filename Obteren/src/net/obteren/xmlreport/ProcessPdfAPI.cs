using net.obteren.env;
using net.obteren.format.pdf;

namespace net.obteren.xmlreport
{
    /// <summary>
    /// <para>
    /// This is an extension of the ProcessReportAPI API.
    /// </para>
    /// </summary>
    [System.Obsolete]
    public interface ProcessPdfAPI : ProcessReportAPI
    {
        // what sort of fonts are included
        /// <summary>
        /// Do not embed the font.
        /// </summary>
        public const int FONT_INTERNAL = 0;
        /// <summary>
        /// Embed the font's metrics but don't describe glyphs - seen as small, outlined fonts
        /// (which is okay in this day of rich text editors that don't need glyphs to find out
        /// how things are aligned - and there are so many fonts out there).
        /// </summary>
        public const int FONT_NO_EMBED = 1;
        /// <summary>
        /// This embeds the entire font.
        /// </summary>
        public const int FONT_EMBEDED = 2;

        // how much to compress
        /// <summary>
        /// No compression.
        /// </summary>
        public const int COMP_NONE = 0;
        /// <summary>
        /// Moderate compression.
        /// </summary>
        public const int COMP_FAST = 1;
        /// <summary>
        /// Maximum compression.
        /// </summary>
        public const int COMP_MAX = 2;

        // Prevent degraded printing.
        /// <summary>
        /// Ignored: Do not allow.
        /// </summary>
        public const int ALLOW_NONE = 1;
        /// <summary>
        /// Permit insertion, rotation, and deletion of pages and creation of bookmarks or thumbnail images.
        /// </summary>
        public const int ALLOW_ASSEMBLY = 2;
        /// <summary>
        /// Permit the extraction of text and graphics (including images) from the document, and extraction of text and graphics.
        /// </summary>
        public const int ALLOW_COPY = 4;
        /// <summary>
        /// Permit fill-in of interactive form fields (including signature fields), even if permitModify(int) is not set.
        /// </summary>
        public const int ALLOW_DEGRADED_PRINTING = 8;
        /// <summary>
        /// Permit modification of annotations, creation or modification of interactive form fields (including signature fields),
        /// and, if permitAssembly(int) is set, creation or modification of bookmarks or thumbnail images.
        /// </summary>
        public const int ALLOW_FILL_IN = 16;
        /// <summary>
        /// The ALLOW_ values are single bits (1 to 256), so they combine with a bitwise OR.
        /// ALLOW_ALL is 511, the sum of all nine bits.
        /// </summary>
        public const int ALLOW_MOD_ANNOTATIONS = 32;
        /// <summary>
        /// Permit modification of the document by operations other than those controlled by the other flags.
        /// </summary>
        public const int ALLOW_MOD_CONTENTS = 64;
        /// <summary>
        /// Permit printing of the document. If this flag is not set, printing is prevented and the FaultTolerantPrintDocument setting
        /// (bit position 9) is ignored.
        /// </summary>
        public const int ALLOW_PRINTING = 128;
        /// <summary>
        /// Permit the extraction of text and graphics to support an application, such as a screen reader.
        /// </summary>
        public const int ALLOW_SCREEN_READERS = 256;
        /// <summary>
        /// No security.
        /// </summary>
        public const int ALLOW_ALL = 511;

        /// <summary>
        /// Accepted values for setPdfVersion are these strings, not numbers.
        /// </summary>
        public const string VERSION_1_2 = "1.2";
        public const string VERSION_1_3 = "1.3";
        public const string VERSION_1_4 = "1.4";
        public const string VERSION_1_5 = "1.5";
        public const string VERSION_1_6 = "1.6";
        public const string VERSION_1_7 = "1.7";

        /// <returns> the level of compression.  </returns>
        int getCompressionLevel();

        /// <returns> the level of fonts in the report.  </returns>
        int getFontLevel();

        /// <returns> the type of output report.  </returns>
        int getReportType();

        /// <summary>
        /// Set the level of fonts for the report (embed, no embed (glyphs), or internal (not embedded)).
        /// </summary>
        /// <param name="ilvl"> level to set. </param>
        /// <exception cref="IllegalArgumentException"> if you pass a level other than FONT_INTERNAL, FONT_NO_EMBED, or FONT_EMBEDED. </exception>
        void setFontLevel(int i);

        /// <summary>
        /// Set the level of compression for the report.
        /// <p>
        /// Setting this to FALSE will keep the platypus tags (in PDF, eg startelement_dtexpression_columns).
        /// </summary>
        /// <exception cref="IllegalArgumentException"> if you pass a level other than COMP_NONE, COMP_FAST, or COMP_MAX. </exception>
        void setCompressionLevel(int i);

        /// <summary>
        /// Setting this to false will cause header or footer templates to replace the headers/footers of the PDF template (if any).
        /// Setting this to true will include both headers and footers (of the template and any header/footer templates.
        /// </summary>
        void setIncludeHeaderFooterOnPdfImport(bool b);

        /// <summary>
        /// Whether template and import headers and footers are both kept when a PDF is imported.
        /// </summary>
        bool getIncludeHeaderFooterOnPdfImport();

        /// <summary>
        /// Sets the owner password for the PDF document. Anyone can open the document and look at it as if it were just a normal
        /// document, but if they try to use any functionalty described in the report's security level (setSecurity)
        /// then they must know this password. The owner can also view the document as if they typed in the user password
        /// (useful if you create the password randomly) - the benefit is that if anyone ever gets the password, you can tell from this
        /// what level of security the report was issued at.
        /// </summary>
        void setOwnerPassword(string str);

        /// <returns> will be Obteren by default - unless the user has called setSecurity. </returns>
        string getOwnerPassword();

        /// <summary>
        /// Sets the user password for the PDF document. Anyone can open the document and look at it as if it were just a normal
        /// document, but if they try to use any functionalty described in the report's security level (setSecurity)
        /// then they must know this password. The user can also view the document as if they typed in the owner password.
        /// <p>
        /// If you don't care how a particular user uses the document and just want them to view it, leave this as NULL. Setting this to
        /// empty string will make a document that can be read, written and modified by anyone and is therefore not secure.
        /// </summary>
        void setUserPassword(string str);

        /// <returns> will be Obteren by default (the document can be opened but no security). </returns>
        string getUserPassword();

        /// <summary>
        /// Sets the security level for the PDF. This describes what the user can do with the PDF. This should be set to
        /// any combination of the SEC_* constants (for example ProcessPdfAPI.SEC_ENCRYPT_READ | ProcessPdfAPI.SEC_ALLOW_PRINT).
        /// </summary>
        void setSecurity(int i);

        /// <returns> will be ALLOW_ALL by default. </returns>
        int getSecurity();

        /// <summary>
        /// Sets the PDF encryption level of 40bit (RC4_40), 128bit (RC4_128), or AES 128bit (AES_128).
        /// @exception IllegalArgumentException If byessically not 40 or 128.
        /// </summary>
        void setKeyLength(int i);

        /// <returns> will be RC4_40 by default </returns>
        int getKeyLength();

        /// <summary>
        /// Whether the PDF is produced as PDF/A.
        /// </summary>
        bool isPdfA();

        void setPdfA(bool b);

        /// <summary>
        /// Sets the PDF Version (e.g. 1.3)
        /// @exception IllegalArgumentException If given an invalid PDF Version.
        /// 
        /// </summary>
        void setPdfVersion(string str);

        /// <summary>
        /// <para>Get the PDF Version.
        /// </para>
        /// </summary>
        string getPdfVersion();
    }

}
