using net.obteren.format;
using java.io;

namespace net.obteren.xmlreport
{
    /// <summary>
    /// The iText implementation of the FormEngine.
    /// </summary>
    public interface FormatEngine
    {
        // styles
        /// <summary>
        /// No special styles.
        /// </summary>
        public const int STYLE_NONE = 0;

        /// <summary>
        /// Bolded.
        /// </summary>
        public const int STYLE_BOLD = 1;

        /// <summary>
        /// Italics.
        /// </summary>
        public const int STYLE_ITALIC = 2;

        /// <summary>
        /// Return the position where the string goes. (x 2 is the end).
        /// </summary>
        /// <param name="strText"> text to be measured. </param>
        /// <param name="pFont"> the font the text is presented in </param>
        /// <param name="fltSize"> the size of the font in points </param>
        /// <param name="iStyles"> Styles that the text be written in. </param>
        /// <exception cref="OutputLimitationException"> if you have used up all the memory allowed to the report. </exception>
        /// <exception cref="IOException"> </exception>
        TextBlockLayout getLayout(string strText, string pFont, float fltSize, int iStyles);

        /// <summary>
        /// Returns the width of a given string when rendered with the font and size given.
        /// </summary>
        /// <exception cref="OutputLimitationException"> if you have used up all the memory allowed to the report. </exception>
        /// <exception cref="IOException"> </exception>
        float getWidth(string strText, float fltSize, int iFontStyle, int iStyles, string fontName, bool embedForm);

        /// <summary>
        /// Create a new instance of the ParaFormatter class.
        /// </summary>
        ParaFormatter createFormatter();

        /// <summary>
        /// Return the name of the font that we have embedded which contains the glyphs for the font name passed in.
        /// Or if the font is unknown, return "Times". Or we have the glyphs already, we return the font name.
        /// </summary>
        string getFontWithGlyphs(string unknownFontName, string charSequence);

        /// <summary>
        /// Releases font resources; the engine should not be used after it.
        /// </summary>
        void close();

        /// <summary>
        /// First checks to see if the given font name is in the cache of prechecked fonts.
        /// If not, it checks the font on disk and then adds it to the cache of
        /// checked fonts. Finally it returns the whether or not the font exists
        /// based on what is now in the cache.
        /// </summary>
        /// <param name="fontName"> the name of the font to be checked for existence. </param>
        /// <returns> true if the font exists, false if not </returns>
        bool doesFontExist(string fontName);
    }
}
