/*
 * Measures text for report layout with iText fonts. It resolves font names to BaseFont objects
 * through BaseFontWrapper and a per-instance cache, then reports ascent, descent, leading and
 * advance widths. It also picks a fallback font when a string holds characters the requested font
 * lacks. The constructor loads fonts through ProcessPdf and fills an index-aligned pair of backup
 * font lists, either from the check.for.glyphs.fontnames property or from a fixed list chosen by
 * the Windows version. ParaFormatterIText walks a paragraph's format and text items, building a
 * measuring string in prepare and then per-character widths lazily in buildCharWidths. Several
 * maps are static, so their cached results and once-only warnings are shared by every instance in
 * the process.
 */
using com.itextpdf.text.pdf;
using IKVM.Runtime;
using net.obteren.env;
using net.obteren.format.pdf;

namespace net.obteren.xmlreport
{
    public class FormatEngineIText : java.lang.Object, FormatEngine
    {
        /// <summary>
        /// Static set of font names already warned about for zero-width glyphs, keyed and valued by
        /// the name. It is shared by all instances and emptied by any instance's close.
        /// </summary>
        private static java.util.Map zeroWidthFontNames;

        /// <summary>
        /// Per-instance cache passed to every BaseFontWrapper lookup. addEmbedFont also writes
        /// name-to-BaseFont entries into it.
        /// </summary>
        private java.util.Map fontCache;

        /// <summary>
        /// Backup fonts kept index-aligned with backupFontNames: entry i of each list describes the
        /// same font, and getFontWithGlyphs relies on this.
        /// </summary>
        private java.util.List backupFonts;

        private java.util.List backupFontNames;

        /// <summary>
        /// Static record of backup font names already reported as missing, so each missing font is
        /// warned about once per process.
        /// </summary>
        private static java.util.Map mapNotFoundFontNames;

        /// <summary>
        /// Optional name-to-name substitution table read by MapFontName. While it is null, names
        /// pass through unchanged.
        /// </summary>
        private static java.util.Map fontMap;

        /// <summary>
        /// Static map from a requested font name to the PostScript name of the font actually loaded
        /// for it, so checkFontName works once per name.
        /// </summary>
        private static java.util.Map checkedFontNames;

        private static java.util.Map cp1252FontNames;

        /// <summary>
        /// Static cache of doesFontExist results, keyed by "name:size:type:style" and storing both
        /// true and false answers.
        /// </summary>
        private static java.util.concurrent.ConcurrentHashMap fontExistsResultCache;

        private static Logger log;

        private readonly ReportProperties properties;

        static FormatEngineIText()
        {
            zeroWidthFontNames = new java.util.HashMap();
            mapNotFoundFontNames = new java.util.HashMap();
            checkedFontNames = new java.util.HashMap();
            cp1252FontNames = new java.util.HashMap();
            // Initial capacity 100, load factor 0.75 and concurrency level 1024, because the cache
            // is static and may be read from several threads.
            fontExistsResultCache = new java.util.concurrent.ConcurrentHashMap(100, 0.75f, 1024);
            log = Logger.getLogger(ikvm.@internal.ClassLiteral<FormatEngineIText>.Value);
        }

        /// <summary>
        /// Takes the font's ascent descriptor at the given size and adds 2 points only when the
        /// requested name is exactly "Helvetica". Callers apply Math.abs to the result.
        /// </summary>
        private float getFontAscent(BaseFont font, float fontSize, string fontName)
        {
            float ascent = font.getFontDescriptor(9, fontSize);
            if (java.lang.String.instancehelper_equals(fontName, "Helvetica"))
            {
                ascent += 2f;
            }
            return ascent;
        }

        /// <summary>
        /// Returns true when fontName equals the font's PostScript name, or equals the fourth
        /// element of any full-name or family-name entry. The comparison is exact and
        /// case-sensitive.
        /// </summary>
        private static bool doesFontNameMatch(string fontName, BaseFont baseFont)
        {
            if (java.lang.String.instancehelper_equals(fontName, baseFont.getPostscriptFontName()))
            {
                return true;
            }
            foreach (string[] fullName in baseFont.getFullFontName())
            {
                if (java.lang.String.instancehelper_equals(fullName[3], fontName))
                {
                    return true;
                }
            }
            foreach (string[] familyName in baseFont.getFamilyFontName())
            {
                if (java.lang.String.instancehelper_equals(familyName[3], fontName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks whether a font of this name really loads, rather than being silently substituted.
        /// The result is cached under the unmapped name, so two calls with different names that map
        /// to the same font get separate entries.
        /// </summary>
        public static bool doesFontExist(string fontname, float fontsize, int fonttype, int style)
        {
            string key = new java.lang.StringBuilder().append(fontname).append(':').append(fontsize).append(':').append(fonttype).append(':').append(style).toString();
            java.lang.Boolean cached = (java.lang.Boolean)fontExistsResultCache.get(key);
            if (cached != null)
            {
                return cached.booleanValue();
            }
            try
            {
                // Mapping happens after the cache key is built, so the key always uses the
                // caller's name.
                fontname = MapFontName(fontname);
                // The font is requested with Identity-H encoding and no embedding. A non-null
                // result alone is not trusted, because the factory may return a different font, so
                // the name is then checked with doesFontNameMatch.
                com.itextpdf.text.Font font = com.itextpdf.text.FontFactory.getFont(fontname, "Identity-H", false, fontsize, style);
                if (font != null && font.getBaseFont() != null)
                {
                    BaseFont baseFont = font.getBaseFont();
                    if (doesFontNameMatch(fontname, baseFont))
                    {
                        fontExistsResultCache.put(key, java.lang.Boolean.valueOf(true));
                        return true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Java exceptions are swallowed and fall through to caching false. Any other
                // exception, which maps to null, is rethrown uncached.
                if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
                {
                    throw;
                }
            }
            // Reached both when the name did not match and when a Java exception occurred, so
            // failures are also remembered.
            fontExistsResultCache.put(key, java.lang.Boolean.valueOf(false));
            return false;
        }

        /// <summary>
        /// Returns the fontMap entry for fontName, or fontName itself when the map is null or has
        /// no entry for it.
        /// </summary>
        public static string MapFontName(string fontName)
        {
            if (fontMap == null)
            {
                return fontName;
            }
            string mapped = (string)fontMap.get(fontName);
            if (mapped != null)
            {
                return mapped;
            }
            return fontName;
        }

        /// <summary>
        /// Stores the first BaseFont given for a name. A later call with the same name is ignored
        /// unless the stored value is null.
        /// </summary>
        private void addEmbedFont(string fontName, BaseFont baseFont)
        {
            if (fontCache.get(fontName) == null)
            {
                fontCache.put(fontName, baseFont);
            }
        }

        /// <summary>
        /// A null properties argument is replaced by a default ReportProperties, so the property
        /// lookup below always has an object to query.
        /// </summary>
        public FormatEngineIText(ReportProperties properties)
        {
            fontCache = new java.util.HashMap();
            backupFontNames = new java.util.ArrayList();
            this.properties = properties == null ? new ReportProperties() : properties;
            try
            {
                // Font loading must succeed before anything else, because the backup fonts below
                // are resolved through the same font machinery.
                ProcessPdf.loadFonts(1);
            }
            catch (System.Exception ex)
            {
                // Only NoClassDefFoundError is handled here. It is logged as fatal with the
                // current java.class.path in the message and then rethrown, so construction still
                // fails.
                java.lang.NoClassDefFoundError error = ByteCodeHelper.MapException<java.lang.NoClassDefFoundError>(ex, ByteCodeHelper.MapFlags.None);
                if (error == null)
                {
                    throw;
                }
                lock (this)
                {
                    string message = ObriTro.getResource("error.itext", java.lang.System.getProperty("java.class.path"));
                    log.fatal(message, error);
                }
                throw error;
            }

            // The property holds semicolon-separated names. Tokens are trimmed and empty ones
            // dropped, so "SimSun; ;Yu Gothic" yields two names.
            string glyphFontNames = this.properties.get("check.for.glyphs.fontnames").stringValue();
            if (!net.obteren.util.StringUtils.isNullOrEmpty(glyphFontNames))
            {
                java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(glyphFontNames, ";", false);
                while (tokenizer.hasMoreTokens())
                {
                    string token = tokenizer.nextToken();
                    token = java.lang.String.instancehelper_trim(token);
                    if (java.lang.String.instancehelper_length(token) > 0)
                    {
                        backupFontNames.add(token);
                    }
                }
            }
            else
            {
                // With no configured names, the OS name picks a default list. windowsVersion is 0
                // for a non-Windows OS, 1 for older Windows and 2 for version 10 or higher.
                string osName = java.lang.System.getProperty("os.name");
                osName = ((osName != null) ? java.lang.String.instancehelper_trim(java.lang.String.instancehelper_toLowerCase(osName)) : "");
                int windowsVersion = 0;
                if (java.lang.String.instancehelper_startsWith(osName, "windows"))
                {
                    windowsVersion = 1;
                    // Keeps the text after the last space. "Windows 10" becomes "10" and gives 2,
                    // while "Windows 7" gives 7 and stays 1. If the text does not parse as a
                    // number, the exception is swallowed and the value stays 1.
                    osName = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(osName, java.lang.String.instancehelper_lastIndexOf(osName, 32) + 1));
                    try
                    {
                        int version = java.lang.Integer.parseInt(osName);
                        if (version >= 10)
                        {
                            windowsVersion = 2;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
                        {
                            throw;
                        }
                    }
                }
                // On a non-Windows OS without the property, both lists stay empty, and
                // getFontWithGlyphs then returns the requested name unchanged.
                if (windowsVersion == 1)
                {
                    TRAP.trap();
                    backupFontNames.add("MS Mincho");
                    backupFontNames.add("SimSun");
                    backupFontNames.add("PMingLiU");
                    backupFontNames.add("Malgun Gothic");
                    backupFontNames.add("Arial Unicode MS");
                }
                else if (windowsVersion == 2)
                {
                    backupFontNames.add("Yu Gothic");
                    backupFontNames.add("SimSun");
                    backupFontNames.add("MingLiU-ExtB");
                    backupFontNames.add("Malgun Gothic");
                    backupFontNames.add("Lucida Sans Unicode");
                    backupFontNames.add("Arial Unicode MS");
                }
            }

            backupFonts = new java.util.ArrayList();
            int i = 0;
            // Each name is resolved at size 12. A name that fails to load or throws is removed
            // from backupFontNames, and i is decremented so the following i++ revisits the same
            // index. This keeps both lists aligned.
            while (i < backupFontNames.size())
            {
                string fontName = (string)backupFontNames.get(i);
                try
                {
                    BaseFont specifiedFont = BaseFontWrapper.getSpecifiedFont(fontCache, fontName, 12f, 4, 0);
                    if (specifiedFont != null)
                    {
                        backupFonts.add(specifiedFont);
                    }
                    else
                    {
                        // The warning goes out only the first time a name is missing, because
                        // mapNotFoundFontNames is static.
                        if (!mapNotFoundFontNames.containsKey(fontName))
                        {
                            log.warn(new java.lang.StringBuilder().append("the backup font ").append(fontName).append(" is not installed on this system.").toString());
                            mapNotFoundFontNames.put(fontName, fontName);
                        }
                        backupFontNames.remove(i);
                        i += -1;
                    }
                }
                catch (System.Exception ex)
                {
                    // A Java exception during loading drops the font with a warning. Any other
                    // exception is rethrown and aborts construction.
                    java.lang.Exception error = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                    if (error == null)
                    {
                        throw;
                    }
                    TRAP.trap();
                    backupFontNames.remove(i);
                    i += -1;
                    log.warn(new java.lang.StringBuilder().append("the backup font ").append(fontName).append(" threw an exception when loading. It is not used.").toString(), error);
                }
                i++;
            }
        }

        /// <summary>
        /// Each entry goes through addEmbedFont, so names already present in fontCache keep their
        /// existing font.
        /// </summary>
        public virtual void addEmbedFonts(java.util.Map embedFontMap)
        {
            embedFontMap.forEach(new EmbedFontConsumer(this));
        }

        /// <summary>
        /// Clears this instance's caches and backup lists. zeroWidthFontNames is static, so its
        /// clearing also re-enables the zero-width warnings for every other instance.
        /// </summary>
        public virtual void close()
        {
            zeroWidthFontNames.clear();
            fontCache.clear();
            backupFonts.clear();
            backupFontNames.clear();
        }

        /// <summary>
        /// On the first call for a name, records the loaded font's PostScript name. If the font
        /// does not match the request, logs a warning naming the substitute.
        /// </summary>
        private static void checkFontName(string fontname, BaseFont baseFont)
        {
            if (checkedFontNames.containsKey(fontname))
            {
                return;
            }
            checkedFontNames.put(fontname, baseFont.getPostscriptFontName());
            if (doesFontNameMatch(fontname, baseFont))
            {
                return;
            }
            // seenNames removes duplicates among the full and family names. A result looks like
            // "PSName;Full Name;Family;", with the PostScript name listed even if it repeats.
            java.util.HashMap seenNames = new java.util.HashMap();
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(new java.lang.StringBuilder().append(baseFont.getPostscriptFontName()).append(';').toString());
            foreach (string[] fullName in baseFont.getFullFontName())
            {
                if (!seenNames.containsKey(fullName[3]))
                {
                    seenNames.put(fullName[3], "");
                    stringBuilder.append(fullName[3]).append(';');
                }
            }
            foreach (string[] familyName in baseFont.getFamilyFontName())
            {
                if (!seenNames.containsKey(familyName[3]))
                {
                    seenNames.put(familyName[3], "");
                    stringBuilder.append(familyName[3]).append(';');
                }
            }
            log.warn(new java.lang.StringBuilder().append("The requested font '").append(fontname).append("' does not exist on this system. Substituting the font '").append(stringBuilder).append("'").toString());
        }

        /// <summary>
        /// Delegates to the static check with size 12, fonttype 0 and style 4.
        /// </summary>
        public virtual bool doesFontExist(string fontname)
        {
            return doesFontExist(fontname, 12f, 0, 4);
        }

        public virtual ParaFormatter createFormatter()
        {
            return new ParaFormatterIText(this);
        }

        /// <summary>
        /// Loads the font with style 0 and fills a layout for the whole string. Ascent, descent and
        /// leading are stored as absolute values, the advance is the string's point width, and the
        /// character count is the UTF-16 length.
        /// </summary>
        public virtual TextBlockLayout getLayout(string text, string fontname, float fontsize, int fonttype)
        {
            BaseFont baseFont = BaseFontWrapper.getFont(fontCache, fontname, fontsize, fonttype, 0);
            TextBlockLayout textBlockLayout = new TextBlockLayout();
            textBlockLayout.setAscent(java.lang.Math.abs(getFontAscent(baseFont, fontsize, fontname)));
            textBlockLayout.setDescent(java.lang.Math.abs(baseFont.getFontDescriptor(10, fontsize)));
            textBlockLayout.setLeading(java.lang.Math.abs(baseFont.getFontDescriptor(11, fontsize)));
            textBlockLayout.setAdvance(baseFont.getWidthPoint(text, fontsize));
            textBlockLayout.setCharacterCount(java.lang.String.instancehelper_length(text));
            return textBlockLayout;
        }

        /// <summary>
        /// When trim is true, leading and trailing whitespace is removed before measuring, so "  ab
        /// " is measured as "ab".
        /// </summary>
        public virtual float getWidth(string fontname, float fontsize, int fonttype, int style, string str, bool trim)
        {
            BaseFont baseFont = BaseFontWrapper.getFont(fontCache, fontname, fontsize, fonttype, style);
            if (trim)
            {
                str = java.lang.String.instancehelper_trim(str);
            }
            return baseFont.getWidthPoint(str, fontsize);
        }

        /// <summary>
        /// Returns the name of the font to use for text. This is the requested name when no backup
        /// fonts exist, when the text is plain, when the requested font has every glyph, or when
        /// lookup throws a Java exception. Otherwise it is the backup font covering the most
        /// characters.
        /// </summary>
        public virtual string getFontWithGlyphs(string fontname, string text)
        {
            if (backupFonts.size() == 0)
            {
                TRAP.trap();
                return fontname;
            }
            bool plainText = true;
            int i = 0;
            while (i < java.lang.String.instancehelper_length(text))
            {
                int ch = java.lang.String.instancehelper_charAt(text, i);
                // Characters up to 127, and characters whose high byte gives 0xF000 (U+F000 to
                // U+F0FF), do not count as non-plain. So "abc" returns at once, while "é" goes on
                // to the glyph checks.
                if (ch > 127 && (ch & 65280) != 61440)
                {
                    plainText = false;
                    break;
                }
                i++;
            }
            if (plainText)
            {
                return fontname;
            }
            bool hasAllGlyphs = true;
            try
            {
                // The requested font is loaded at size 12 with the same fonttype and style values
                // used for the backup fonts, so the coverage tests are comparable.
                BaseFont font = BaseFontWrapper.getFont(fontCache, fontname, 12f, 4, 0);
                int j = 0;
                while (j < java.lang.String.instancehelper_length(text))
                {
                    // This pass steps by code point, moving two positions over a surrogate pair,
                    // and checks every code point above 127, including the U+F0xx range skipped by
                    // the earlier scan.
                    int ch = net.obteren.util.StringUtils.getSurrogatableChar(text, j);
                    if (ch > 127 && !font.charExists(ch))
                    {
                        hasAllGlyphs = false;
                        break;
                    }
                    j += net.obteren.util.StringUtils.getSurrogatableLength(text, j);
                }
                if (hasAllGlyphs)
                {
                    return fontname;
                }
                // glyphCounts[l] counts the code points above 127 that backup font l can draw. A
                // character found in several fonts counts for each of them.
                int[] glyphCounts = new int[backupFonts.size()];
                int k = 0;
                while (k < java.lang.String.instancehelper_length(text))
                {
                    int ch = net.obteren.util.StringUtils.getSurrogatableChar(text, k);
                    if (ch > 127)
                    {
                        int l = 0;
                        while (l < glyphCounts.Length)
                        {
                            if (((BaseFont)backupFonts.get(l)).charExists(ch))
                            {
                                glyphCounts[l]++;
                            }
                            l++;
                        }
                    }
                    k += net.obteren.util.StringUtils.getSurrogatableLength(text, k);
                }
                int bestCount = 0;
                string bestFontName = fontname;
                int m = 0;
                while (m < glyphCounts.Length)
                {
                    // The comparison is strictly greater, so ties go to the earlier font in the
                    // list. If every count is 0, the requested name is returned.
                    if (glyphCounts[m] > bestCount)
                    {
                        bestCount = glyphCounts[m];
                        // This works only because backupFontNames and backupFonts share indices,
                        // as maintained in the constructor.
                        bestFontName = (string)backupFontNames.get(m);
                    }
                    m++;
                }
                return bestFontName;
            }
            catch (System.Exception ex)
            {
                if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
                {
                    throw;
                }
            }
            TRAP.trap();
            return fontname;
        }

        /// <summary>
        /// Paragraph measurer tied to one engine, whose fontCache it shares for every font lookup.
        /// prepare must run before buildCharWidths, which reads the items, measuring text and
        /// length it sets.
        /// </summary>
        internal class ParaFormatterIText : ParaFormatter
        {
            private readonly FormatEngineIText engine;

            internal ParaFormatterIText(FormatEngineIText engine)
            {
                this.engine = engine;
            }

            public override void prepare(java.util.ArrayList items)
            {
                // Resets the formatter state for a new item list. charWidths is set to null below,
                // so the next buildCharWidths recomputes it.
                this.currentPosition = 0;
                this.items = items;
                // originalBuilder keeps the text as given. measuredBuilder holds the form used for
                // measuring, with all-caps and F0xx mapping applied.
                java.lang.StringBuilder originalBuilder = new java.lang.StringBuilder();
                java.lang.StringBuilder measuredBuilder = new java.lang.StringBuilder();
                ParaFormatItems.Format format = null;
                java.util.Iterator iterator = this.items.iterator();
                while (iterator.hasNext())
                {
                    ParaFormatItems.Base item = (ParaFormatItems.Base)iterator.next();
                    if (item is ParaFormatItems.Format)
                    {
                        format = (ParaFormatItems.Format)item;
                        continue;
                    }
                    if (!(item is ParaFormatItems.Text))
                    {
                        continue;
                    }
                    string text = ((ParaFormatItems.Text)item).getText();
                    originalBuilder.append(text);
                    // The Format item most recently seen applies to the texts that follow it.
                    if (format != null && format.isAllCaps())
                    {
                        string upper = java.lang.String.instancehelper_toUpperCase(text);
                        // Uppercasing can change the length, since "ß" becomes "SS". In that case
                        // each character is uppercased alone, which keeps the length, because
                        // buildCharWidths finds item boundaries by summing the original text
                        // lengths.
                        if (java.lang.String.instancehelper_length(upper) == java.lang.String.instancehelper_length(text))
                        {
                            text = upper;
                        }
                        else
                        {
                            java.lang.StringBuilder upperBuilder = new java.lang.StringBuilder();
                            int i = 0;
                            while (i < java.lang.String.instancehelper_length(text))
                            {
                                upperBuilder.append(java.lang.Character.toUpperCase(java.lang.String.instancehelper_charAt(text, i)));
                                i++;
                            }
                            text = upperBuilder.toString();
                        }
                    }
                    int j = 0;
                    while (j < java.lang.String.instancehelper_length(text))
                    {
                        int ch = java.lang.String.instancehelper_charAt(text, j);
                        // A character in U+F000 to U+F0FF is measured as its low byte, so 0xF041
                        // becomes 0x41, "A". This keeps the length the same.
                        if ((ch & 65280) == 61440)
                        {
                            measuredBuilder.append((char)(ch & 255));
                        }
                        else
                        {
                            measuredBuilder.append((char)ch);
                        }
                        j++;
                    }
                }
                this.textOriginal = originalBuilder.toString();
                this.textForMeasurer = measuredBuilder.toString();
                this.strlen = measuredBuilder.length();
                this.charWidths = null;
            }

            /// <summary>
            /// Fills charWidths once per prepare, with one width per UTF-16 unit of
            /// textForMeasurer. It walks the items in step with the characters to keep the active
            /// format and fonts current.
            /// </summary>
            protected internal override void buildCharWidths()
            {
                if (this.charWidths != null)
                {
                    return;
                }
                this.charWidths = new float[this.strlen];
                ParaFormatItems.Format format = null;
                ParaFormatItems.Format previousFormat = null;
                int textEnd = 0;
                int itemIndex = 0;
                bool formatChanged = true;
                BaseFont baseFont = null;
                BaseFont smallCapsFont = null;
                float fontSize = 0f;
                float spacing = 0f;
                float scaling = 0f;
                float position = 0f;
                int i = 0;
                while (i < this.strlen)
                {
                    // Consumes items until the current text item covers index i. Each Format item
                    // consumed replaces the active format and marks it changed. textEnd
                    // accumulates the text lengths, and the loop stops when the items run out.
                    while (textEnd <= i)
                    {
                        if (itemIndex >= this.items.size())
                        {
                            break;
                        }
                        ParaFormatItems.Base item = (ParaFormatItems.Base)this.items.get(itemIndex);
                        itemIndex++;
                        if (item is ParaFormatItems.Format)
                        {
                            previousFormat = format;
                            format = (ParaFormatItems.Format)item;
                            formatChanged = true;
                        }
                        else
                        {
                            textEnd += java.lang.String.instancehelper_length(((ParaFormatItems.Text)item).getText());
                        }
                    }
                    if (formatChanged)
                    {
                        // The fonts are reloaded only when name, size, bold, italic or type
                        // differ, or when small caps is newly switched on. Switching small caps
                        // off needs no reload, because smallCapsFont is read only while
                        // isSmallCaps is true.
                        if (baseFont == null || previousFormat == null || !java.lang.String.instancehelper_equals(format.getFontName(), previousFormat.getFontName()) || (format.isSmallCaps() && !previousFormat.isSmallCaps()) || format.getFontSize() != previousFormat.getFontSize() || format.isBold() != previousFormat.isBold() || format.isItalic() != previousFormat.isItalic() || format.getFontType() != previousFormat.getFontType())
                        {
                            // Bold sets bit 1 and italic sets bit 2, so bold italic gives style 3.
                            int style = 0;
                            if (format.isBold())
                            {
                                style |= 1;
                            }
                            if (format.isItalic())
                            {
                                style |= 2;
                            }
                            // The stored size is halved, so 24 gives 12 points. The small-caps
                            // font uses the reduced size from reduceFontSizeForSmallCaps, halved
                            // the same way.
                            fontSize = format.getFontSize() / 2f;
                            baseFont = BaseFontWrapper.getFont(this.engine.fontCache, format.getFontName(), fontSize, format.getFontType(), style);
                            if (!format.isSmallCaps())
                            {
                                smallCapsFont = null;
                            }
                            else
                            {
                                float smallCapsSize = net.obteren.document.element.ElementChar.reduceFontSizeForSmallCaps(format.getFontSize()) / 2f;
                                smallCapsFont = BaseFontWrapper.getFont(this.engine.fontCache, format.getFontName(), smallCapsSize, format.getFontType(), style);
                            }
                            // position is a running offset within the current font. Widths are
                            // taken as differences of positions, so resetting it here only rebases
                            // the offsets.
                            position = 0f;
                        }
                        // Scaling and spacing are recomputed on every format change, even when the
                        // font is kept. Scaling 100 gives a factor of 1.0, and spacing 40 gives 2
                        // points added per character.
                        scaling = format.getScaling() / 100f;
                        spacing = format.getSpacing() / 20f;
                        formatChanged = false;
                    }
                    bool widthSet = false;
                    float newPosition = 0f;
                    int ch = java.lang.String.instancehelper_charAt(this.textForMeasurer, i);
                    // Arabic characters found in ArabicHashMap are replaced by the form that
                    // CheckArabicCharPosition returns for position i in the measuring string and
                    // the current font name, and that form is measured.
                    if (net.obteren.format.pdf.output.pdf.ArabicCharMap.ArabicHashMap.containsKey(java.lang.Integer.valueOf(ch)))
                    {
                        ch = net.obteren.format.pdf.output.pdf.ArabicCharMap.CheckArabicCharPosition((char)ch, i, this.textForMeasurer, format.getFontName());
                    }
                    bool isSurrogate = com.itextpdf.text.Utilities.isSurrogateHigh((char)ch);
                    if (java.lang.Character.isLetterOrDigit((char)ch) || isSurrogate)
                    {
                        // For a letter, digit or high surrogate, this width serves only as a zero
                        // test. When it is positive, the normal path below overwrites it with the
                        // scaled and spaced width.
                        newPosition = baseFont.getWidthPoint(ch, fontSize);
                        if (newPosition <= 0f)
                        {
                            // For a glyph the font gives zero width, twice the space width is
                            // used, with no scaling or spacing; a high surrogate gets fontSize
                            // instead. If a space is 3 points at size 12, the glyph gets 6.
                            newPosition = position + ((!isSurrogate) ? (baseFont.getWidthPoint(32, fontSize) * 2f) : fontSize);
                            widthSet = true;
                            if (!zeroWidthFontNames.containsKey(format.getFontName()))
                            {
                                zeroWidthFontNames.put(format.getFontName(), format.getFontName());
                                log.warn(new java.lang.StringBuilder().append("font ").append(format.getFontName()).append(" returns zero width for some glyphs. Using 2x width of space for those glyphs").toString());
                            }
                        }
                    }
                    // Code point 8209 is given exactly one space width, replacing any width set
                    // above.
                    if (ch == 8209)
                    {
                        newPosition = position + baseFont.getWidthPoint(32, fontSize);
                        widthSet = true;
                    }
                    if (!widthSet)
                    {
                        float charWidth;
                        // Lowercase characters under small caps are measured with smallCapsFont,
                        // but at the full fontSize. Every other character uses the main font.
                        if (!format.isSmallCaps() || !java.lang.Character.isLowerCase((char)ch))
                        {
                            charWidth = baseFont.getWidthPoint(ch, fontSize);
                        }
                        else
                        {
                            charWidth = smallCapsFont.getWidthPoint(ch, fontSize);
                        }
                        newPosition = position + (charWidth * scaling + spacing);
                    }
                    // The stored width is the step from the previous position. In the normal case
                    // this equals charWidth * scaling + spacing, for example 5 * 1.0 + 2 = 7.
                    this.charWidths[i] = newPosition - position;
                    position = newPosition;
                    i++;
                }
            }

            /// <summary>
            /// Applies a format's font to a running layout. Ascent, descent and leading grow to the
            /// larger of the current value and the new font's absolute value, and never shrink.
            /// Returns the width of character 45 at the format's halved size as hyphenWidth.
            /// </summary>
            protected internal override float applyFormattingChange(TextBlockLayout thislayout, ParaFormatItems.Format fmt)
            {
                int style = 0;
                if (fmt.isBold())
                {
                    style |= 1;
                }
                if (fmt.isItalic())
                {
                    style |= 2;
                }
                float fontSize = fmt.getFontSize() / 2f;
                BaseFont font = BaseFontWrapper.getFont(this.engine.fontCache, fmt.getFontName(), fontSize, fmt.getFontType(), style);
                float hyphenWidth = font.getWidthPoint(45, fontSize);
                thislayout.setAscent(java.lang.Math.max(thislayout.getAscent(), java.lang.Math.abs(this.engine.getFontAscent(font, fontSize, fmt.getFontName()))));
                thislayout.setDescent(java.lang.Math.max(thislayout.getDescent(), java.lang.Math.abs(font.getFontDescriptor(10, fontSize))));
                thislayout.setLeading(java.lang.Math.max(thislayout.getLeading(), java.lang.Math.abs(font.getFontDescriptor(11, fontSize))));
                return hyphenWidth;
            }
        }

        /// <summary>
        /// Adapts addEmbedFonts to java.util.Map.forEach, casting each key to a string name and
        /// each value to a BaseFont.
        /// </summary>
        private sealed class EmbedFontConsumer : java.util.function.BiConsumer
        {
            private readonly FormatEngineIText engine;

            internal EmbedFontConsumer(FormatEngineIText engine)
            {
                this.engine = engine;
            }

            public void accept(object fontName, object baseFont)
            {
                this.engine.addEmbedFont((string)fontName, (BaseFont)baseFont);
            }

            /// <summary>
            /// Forwards to the interface's default andThen implementation, as the BiConsumer
            /// contract requires.
            /// </summary>
            public java.util.function.BiConsumer andThen(java.util.function.BiConsumer after)
            {
                return java.util.function.BiConsumer.__DefaultMethods.andThen(this, after);
            }
        }
    }
}
