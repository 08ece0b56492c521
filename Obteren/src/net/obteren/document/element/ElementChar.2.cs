/*
 * Holds the character formatting of a run: values set on this element, plus calculated getters
 * that resolve each value through PropertyChaining, which walks this element and the levels above
 * it and folds them together with the merge strategies defined at the end (font, language, color,
 * toggle and plain object). Each nested PropertyElement class exposes one field, so the chaining
 * code can read that field at every level. Calculated results are kept in cache fields: most
 * setters null their own cache and clearCache nulls them all, so a change higher in the chain is
 * not seen until clearCache runs. Theme font names are resolved against the theme of a DocHeader,
 * reached through an ancestor or the propParent fallback, and the two diff methods turn inherited
 * or theme-derived values into explicit ones. The class also copies, compares and hashes runs and
 * rewrites hyperlink relationship ids held in its raw rPr XML.
 */
namespace net.obteren.document.element{

using java.lang;
using java.util;
using net.obteren.env.xml;
using net.obteren.format.pptx;
using net.obteren.util;
using Relationship = net.obteren.format.Relationship;
using RelationshipsPart = net.obteren.format.RelationshipsPart;
using TRAP = net.obteren.env.TRAP;

/// <summary>
/// Fields without the cache prefix hold what is set on this element itself, with null meaning not
/// set here. The cache-prefixed fields hold resolved results, with null meaning not yet computed.
/// Calculated getters read the plain fields through PropertyChaining, never directly, so a value
/// set here can still be overridden or combined according to the merge strategy of its getter.
/// </summary>
[System.Serializable]
public class ElementChar : Element, IPropParent
{
    private FontProperty font;
    private Integer fontSize;
    private Integer fontSizeCs;
    private ToggleProp bold;
    private ToggleProp boldCs;
    private ToggleProp italic;
    private ToggleProp italicCs;
    private UnderlineProperty underline;
    private LangProperty lang;
    private ToggleProp hidden;
    private ToggleProp allCaps;
    private ToggleProp smallCaps;
    /// <summary>
    /// ltr and cs are plain Booleans rather than ToggleProps. The no-argument path sets them to
    /// true and false, and isLtr consults the paragraph only when ltr is null.
    /// </summary>
    private Boolean ltr;
    private Boolean cs;
    private ToggleProp shadow;
    private ToggleProp emboss;
    private ToggleProp outline;
    private Boolean engrave;
    private Integer scaleChars;
    private Integer strikeThrough;
    private Integer position;
    private Integer vertAlign;
    private string style;
    private string bdr;
    private net.obteren.document.element.word.FitTextProperty fitText;
    private RgbProperty highlight;
    private Background background;
    private ColorProperty foreColor;
    private Integer kern;
    private Integer spacing;
    /// <summary>
    /// When set, fontname is returned by getFontName ahead of any font lookup. It takes no part in
    /// equals, hashCode or isNull, and setting it clears no cache.
    /// </summary>
    private string fontname;
    /// <summary>
    /// Chooses the region for the by-charset getters: 2 routes to the Cs sizes and styles and the
    /// bidi locale, 3 to the east Asian locale, anything else to the plain variants and the Latin
    /// locale. It starts at 0.
    /// </summary>
    private int charset;
    /// <summary>
    /// Raw XML element tagged a:rPr. getRPr creates an empty one on first call, so merely reading
    /// it makes isNull false and changes the results of equals and hashCode.
    /// </summary>
    private TinyElement rPr;
    /// <summary>
    /// Multiplier applied in getDisplayedFontSize; null means no scaling. It is not copied by the
    /// copy constructors or by assign, and reset leaves it as it is.
    /// </summary>
    private Float fontSizeScale;
    /// <summary>
    /// Fallback used for header, paragraph, cell, table, row and sub-list lookups when no suitable
    /// ancestor exists. The constructors that take it and the setParent methods replace it without
    /// clearing any cache.
    /// </summary>
    private IPropParent propParent;
    /// <summary>
    /// Each cache field mirrors one calculated getter; null means the next call walks the chain
    /// again and stores the result here.
    /// </summary>
    private LangProperty cacheLang;
    private FontProperty cacheFont;
    private FontProperty cacheFullyPopulatedFont;
    private Boolean cacheBold;
    private Boolean cacheBoldCs;
    private Boolean cacheItalic;
    private Boolean cacheItalicCs;
    private Integer cacheFontSize;
    private Integer cacheFontSizeCs;
    private Boolean cacheHidden;
    private Boolean cacheAllCaps;
    private Boolean cacheSmallCaps;
    private Integer cachePosition;
    private Integer cacheVertAlign;
    private Background cacheBackground;
    private RgbProperty cacheHighlight;
    private ColorProperty cacheForeColor;
    private UnderlineProperty cacheUnderline;
    private Integer cacheScaleChars;
    private Integer cacheStrikeThrough;
    private Boolean cacheShadow;
    private Boolean cacheEmboss;
    private Boolean cacheOutline;
    private Boolean cacheEngrave;
    private Integer cacheKern;
    private Integer cacheSpacing;

    /// <summary>
    /// Filled in the static constructor: the small-caps factor and one shared instance of each
    /// merge strategy handed to getProperty.
    /// </summary>
    private static readonly Float scaleSmallCaps;
    private static readonly ProcessLang processLang;
    private static readonly ProcessFont processFont;
    private static readonly ProcessColor processColor;
    private static readonly ProcessToggle processToggle;

    /// <summary>
    /// Picks one of the three locales of the calculated language by charset. For example, charset 3
    /// returns the east Asian locale, while 0, 1 or any unlisted value returns the Latin one.
    /// </summary>
    public virtual Locale getLocale()
    {
        switch (charset)
        {
            case 2:
                return getCalculatedLang().getBidi();
            case 3:
                return getCalculatedLang().getEastAsia();
            default:
                return getCalculatedLang().getLatin();
        }
    }

    /// <summary>
    /// Starts from DEFAULT_LOCALES and lets ProcessLang overlay the non-null locales of each level.
    /// The result is cached until setLang or clearCache.
    /// </summary>
    public virtual LangProperty getCalculatedLang()
    {
        if (cacheLang != null)
            return cacheLang;
        var langCache = cacheLang = (LangProperty) getProperty(new LangElement(), LangProperty.DEFAULT_LOCALES, processLang, false);
        return langCache;
    }

    /// <summary>
    /// Clears only the language cache; the fully populated font, which uses the language to resolve
    /// theme names, keeps its cached value until clearCache.
    /// </summary>
    public virtual void setLang(LangProperty lang)
    {
        this.lang = lang;
        cacheLang = null;
    }

    /// <summary>
    /// Uses the ctor defaults and has no propParent, so header and paragraph lookups depend on
    /// ancestors alone.
    /// </summary>
    public ElementChar(): base()
    {
        this.ctor();
    }

    public virtual void setFontSize(Integer fontSize)
    {
        this.fontSize = fontSize;
        cacheFontSize = null;
    }

    public virtual void setForeColor(ColorProperty foreColor)
    {
        this.foreColor = foreColor;
        cacheForeColor = null;
    }

    /// <summary>
    /// A header found by the base class's findDocHeader wins. propParent is asked only when that
    /// yields null, and with no propParent the result is null.
    /// </summary>
    public virtual DocHeader getDocHeader()
    {
        var docHeader = findDocHeader();
        if (docHeader != null)
            return docHeader;
        if (propParent == null)
            return null;
        return propParent.getDocHeader();
    }

    public virtual IPropParent getPropParent()
    {
        return propParent;
    }

    /// <summary>
    /// Both size getters start from 20 when no level sets a value and cache the boxed result, so
    /// later calls skip the chain entirely.
    /// </summary>
    public virtual int getCalculatedFontSize()
    {
        if (cacheFontSize != null)
            return cacheFontSize.intValue();
        var size = cacheFontSize = (Integer) getObjectProperty(new FontSizeElement(), Integer.valueOf(20));
        return size.intValue();
    }

    public virtual int getCalculatedFontSizeCs()
    {
        if (cacheFontSizeCs != null)
            return cacheFontSizeCs.intValue();
        var size = cacheFontSizeCs = (Integer) getObjectProperty(new FontSizeCsElement(), Integer.valueOf(20));
        return size.intValue();
    }

    /// <summary>
    /// Same defaults as the no-argument form, plus the fallback parent used when ancestor lookups
    /// find nothing.
    /// </summary>
    public ElementChar(IPropParent propParent): base()
    {
        this.ctor();
        this.propParent = propParent;
    }

    /// <summary>
    /// Always a deep copy: font, fitText and rPr are rebuilt through their copy constructors, other
    /// values are shared. propParent is not taken from src.
    /// </summary>
    public ElementChar(ElementChar src): base(src)
    {
        this.ctor(src, true);
    }

    /// <summary>
    /// Makes the header the fallback parent; getFontNameByRegion then uses it directly as the theme
    /// source. Caches already filled are kept.
    /// </summary>
    public virtual void setParentDocHeader(DocHeader header)
    {
        propParent = header;
    }

    public virtual void setFontSizeCs(Integer fontSizeCs)
    {
        this.fontSizeCs = fontSizeCs;
        cacheFontSizeCs = null;
    }

    /// <summary>
    /// Only the local font field is checked for a theme name, not the inherited one. When it names
    /// a theme font for the region, that name is looked up in the current theme with the locale
    /// matching the region: 0 or 1 Latin, 2 bidi, 3 east Asian, anything else null. Without a local
    /// theme name, or without a header to supply a theme, the explicit name of the fully populated
    /// font is returned instead.
    /// </summary>
    public virtual string getFontNameByRegion(int region)
    {
        if (font != null)
        {
            // if we have a theme font name then we use it (to get right even if theme changes)
            var theName = font.getThemeNameByRegion(region);
            if (theName != null)
            {
                Locale loc = null;
                switch (region)
                {
                    case 0:
                    case 1:
                        loc = getCalculatedLang().getLatin();
                        break;
                    case 2:
                        loc = getCalculatedLang().getBidi();
                        break;
                    case 3:
                        loc = getCalculatedLang().getEastAsia();
                        break;
                }
                // Uses propParent directly when it is the header; otherwise the nearest ancestor
                // of type 0, cast to Document, supplies its header, and the null-conditional
                // yields null when there is no such ancestor.
                DocHeader header = (propParent is DocHeader) ? (DocHeader) propParent :((Document) getParentOfType(0))?.getHeader();
                if (header != null)
                {
                    // The prefix test is ordinal and case-sensitive; any name not starting with
                    // major goes to the minor list.
                    if (theName.StartsWith("major", System.StringComparison.Ordinal))
                        return header.getTheme().getFontMajor(theName, loc);
                    return header.getTheme().getFontMinor(theName, loc);
                }
            }
        }

        // Reached for a region with no local theme name, or when no header could be found, so the
        // explicit slot name is used.
        return getFullyPopulatedFont().getExplicitNameByRegion(region);
    }

    public virtual FontProperty getFont()
    {
        return font;
    }

    /// <summary>
    /// Clears both font caches because the fully populated font is built from the calculated one.
    /// </summary>
    public virtual void setFont(FontProperty font)
    {
        this.font = font;
        cacheFont = cacheFullyPopulatedFont = null;
    }

    /// <summary>
    /// Deep copy as in the single-argument copy constructor, then attaches a new fallback parent.
    /// </summary>
    public ElementChar(IPropParent propParent, ElementChar src): base(src)
    {
        this.ctor(src, true);
        this.propParent = propParent;
    }

    /// <summary>
    /// copyProps 0 gives a blank element, 1 a shallow copy sharing every value, 3 a deep copy; any
    /// other value, 2 included, throws IllegalArgumentException.
    /// </summary>
    public virtual ElementChar duplicate(int copyProps, int copyBody)
    {
        switch (copyProps)
        {
            case 0:
                return new ElementChar();
            case 1:
                return new ElementChar(this, false);
            case 3:
                return new ElementChar(this, true);
            default:
                var ex = $"unknown copyProps = {copyProps}";
                throw new IllegalArgumentException(ex);
        }
    }

    /// <summary>
    /// Compares only the values set on each element, not calculated ones, so two runs that resolve
    /// to the same look through inheritance can still be unequal. propParent, fontname,
    /// fontSizeScale and bdr are not compared; fitText is compared by getVal, rPr with Equals,
    /// style with string Equals, and ltr and cs with the != operator.
    /// </summary>
    public override bool equals(object obj)
    {
        if (!(obj is ElementChar))
            return false;
        var elem = (ElementChar) obj;
        if (!ToggleProp.equals(elem.hidden, hidden))
            return false;
        if (!ToggleProp.equals(elem.allCaps, allCaps))
            return false;
        if (!ToggleProp.equals(elem.smallCaps, smallCaps))
            return false;
        // The ternaries map null to 1 and a value to 0, so the first test is true exactly when one
        // side is null and the other is not. For example, null against a set highlight gives 1 !=
        // 0 and returns false; two nulls give 1 == 1 and skip the value check.
        if (((elem.highlight != null) ? 0 : 1) != ((highlight != null) ? 0 : 1) || (highlight != null && !elem.highlight.equals(highlight)))
            return false;
        if (((elem.background != null) ? 0 : 1) != ((background != null) ? 0 : 1) || (background != null && !elem.background.equals(background)))
            return false;
        if (((elem.foreColor != null) ? 0 : 1) != ((foreColor != null) ? 0 : 1) || (foreColor != null && !elem.foreColor.equals(foreColor)))
            return false;
        if (((elem.scaleChars != null) ? 0 : 1) != ((scaleChars != null) ? 0 : 1) || (scaleChars != null && !elem.scaleChars.equals(scaleChars)))
            return false;
        if (((elem.position != null) ? 0 : 1) != ((position != null) ? 0 : 1) || (position != null && !elem.position.equals(position)))
            return false;
        if (((elem.vertAlign != null) ? 0 : 1) != ((vertAlign != null) ? 0 : 1) || (vertAlign != null && !elem.vertAlign.equals(vertAlign)))
            return false;
        if (((elem.strikeThrough != null) ? 0 : 1) != ((strikeThrough != null) ? 0 : 1) || (strikeThrough != null && !elem.strikeThrough.equals(strikeThrough)))
            return false;
        if (((elem.underline != null) ? 0 : 1) != ((underline != null) ? 0 : 1) || (underline != null && !elem.underline.equals(underline)))
            return false;
        if (elem.ltr != ltr)
            return false;
        if (elem.cs != cs)
            return false;
        if (!ToggleProp.equals(elem.shadow, shadow))
            return false;
        if (!ToggleProp.equals(elem.emboss, emboss))
            return false;
        if (!ToggleProp.equals(elem.outline, outline))
            return false;
        if (((elem.engrave != null) ? 0 : 1) != ((engrave != null) ? 0 : 1) || (engrave != null && !elem.engrave.equals(engrave)))
            return false;
        if (((elem.style != null) ? 0 : 1) != ((style != null) ? 0 : 1) || (style != null && !elem.style.Equals(style)))
            return false;
        if (((elem.font != null) ? 0 : 1) != ((font != null) ? 0 : 1) || (font != null && !elem.font.equals(font)))
            return false;
        if (elem.getCharset() != getCharset())
            return false;
        if (((elem.fontSize != null) ? 0 : 1) != ((fontSize != null) ? 0 : 1) || (fontSize != null && !elem.fontSize.equals(fontSize)))
            return false;
        if (((elem.fontSizeCs != null) ? 0 : 1) != ((fontSizeCs != null) ? 0 : 1) || (fontSizeCs != null && !elem.fontSizeCs.equals(fontSizeCs)))
            return false;
        if (!ToggleProp.equals(elem.bold, bold))
            return false;
        if (!ToggleProp.equals(elem.boldCs, boldCs))
            return false;
        if (!ToggleProp.equals(elem.italic, italic))
            return false;
        if (!ToggleProp.equals(elem.italicCs, italicCs))
            return false;
        if (((elem.lang != null) ? 0 : 1) != ((lang != null) ? 0 : 1) || (lang != null && !elem.lang.equals(lang)))
            return false;
        // fitText is compared by its getVal result, not by equals.
        if (((elem.fitText != null) ? 0 : 1) != ((fitText != null) ? 0 : 1) || (fitText != null && elem.fitText.getVal() != fitText.getVal()))
            return false;
        if (((elem.kern != null) ? 0 : 1) != ((kern != null) ? 0 : 1) || (kern != null && !elem.kern.equals(kern)))
            return false;
        if (((elem.spacing != null) ? 0 : 1) != ((spacing != null) ? 0 : 1) || (spacing != null && !elem.spacing.equals(spacing)))
            return false;
        if (((elem.rPr != null) ? 0 : 1) != ((rPr != null) ? 0 : 1) || (rPr != null && !elem.rPr.Equals(rPr)))
            return false;
        return true;
    }

    /// <summary>
    /// Defaults shared by the non-copy constructors and reset: every explicit value null except ltr
    /// true, cs false and charset 0. highlight, rPr, fontname, fontSizeScale and propParent are not
    /// touched, which is why reset clears the first three itself.
    /// </summary>
    private void ctor()
    {
        hidden = (allCaps = (smallCaps = null));
        background = null;
        foreColor = null;
        scaleChars = (position = (vertAlign = (strikeThrough = null)));
        underline = null;
        outline = (emboss = (shadow = null));
        engrave = null;
        style = null;
        ltr = Boolean.valueOf(true);
        cs = Boolean.valueOf(false);
        font = null;
        charset = 0;
        fontSize = (fontSizeCs = null);
        bold = (boldCs = null);
        italic = (italicCs = null);
        lang = null;
        bdr = null;
        fitText = null;
        spacing = (kern = null);
    }

    /// <summary>
    /// Copies every explicit value from src. With deepCopy, font, fitText and rPr are rebuilt
    /// through their copy constructors, while the remaining values are shared references in both
    /// branches. Caches start empty, and propParent and fontSizeScale are not taken from src.
    /// </summary>
    private void ctor(ElementChar src, bool deepCopy)
    {
        if (deepCopy)
        {
            this.hidden = src.hidden;
            this.allCaps = src.allCaps;
            this.smallCaps = src.smallCaps;
            this.highlight = src.highlight;
            this.background = src.background;
            this.foreColor = src.foreColor;
            this.scaleChars = src.scaleChars;
            this.position = src.position;
            this.vertAlign = src.vertAlign;
            this.strikeThrough = src.strikeThrough;
            this.underline = src.underline;
            this.shadow = src.shadow;
            this.emboss = src.emboss;
            this.outline = src.outline;
            this.engrave = src.engrave;
            this.style = src.style;
            this.ltr = src.ltr;
            this.cs = src.cs;
            // A null source font, fitText or rPr leaves the field at its default null instead of
            // being copied.
            if (src.font != null)
                this.font = new FontProperty(src.font);
            this.charset = src.charset;
            this.fontname = src.fontname;
            this.fontSize = src.fontSize;
            this.fontSizeCs = src.fontSizeCs;
            this.bold = src.bold;
            this.boldCs = src.boldCs;
            this.italic = src.italic;
            this.italicCs = src.italicCs;
            this.lang = src.lang;
            this.bdr = src.bdr;
            if (src.fitText != null)
                this.fitText = new net.obteren.document.element.word.FitTextProperty(src.fitText);
            this.kern = src.kern;
            this.spacing = src.spacing;
            if (src.rPr != null)
                this.rPr = new TinyElement(src.rPr);
        }
        else
        {
            this.hidden = src.hidden;
            this.allCaps = src.allCaps;
            this.smallCaps = src.smallCaps;
            this.highlight = src.highlight;
            this.background = src.background;
            this.foreColor = src.foreColor;
            this.scaleChars = src.scaleChars;
            this.position = src.position;
            this.vertAlign = src.vertAlign;
            this.strikeThrough = src.strikeThrough;
            this.underline = src.underline;
            this.shadow = src.shadow;
            this.emboss = src.emboss;
            this.outline = src.outline;
            this.engrave = src.engrave;
            this.style = src.style;
            this.ltr = src.ltr;
            this.cs = src.cs;
            this.font = src.font;
            this.charset = src.charset;
            this.fontname = src.fontname;
            this.fontSize = src.fontSize;
            this.fontSizeCs = src.fontSizeCs;
            this.bold = src.bold;
            this.boldCs = src.boldCs;
            this.italic = src.italic;
            this.italicCs = src.italicCs;
            this.lang = src.lang;
            this.bdr = src.bdr;
            this.fitText = src.fitText;
            this.kern = src.kern;
            this.spacing = src.spacing;
            this.rPr = src.rPr;
        }
    }

    /// <summary>
    /// Public form used by duplicate; deepCopy selects between the two branches of ctor(src,
    /// deepCopy).
    /// </summary>
    public ElementChar(ElementChar src, bool deepCopy): base(src)
    {
        this.ctor(src, deepCopy);
    }

    /// <summary>
    /// Creates an empty a:rPr element bound to the namespace that PptxControl maps to prefix a, but
    /// only when none exists yet, so an existing element and its children are kept.
    /// </summary>
    private void lazyCreatePropProp()
    {
        if (rPr == null)
            rPr = TinyElement.fromTagName("a:rPr", "xmlns:a", (string) PptxControl.pptxNamespaces.get("a"));
    }

    /// <summary>
    /// Folds a toggle down the chain with ProcessToggle, starting from defaultValue; the cast
    /// assumes the chain yields a Boolean.
    /// </summary>
    private Boolean getToggleProperty(PropertyElement pe, Boolean defaultValue)
    {
        return (Boolean) getProperty(pe, defaultValue, processToggle, true);
    }

    /// <summary>
    /// The toggle getters share one pattern: return the cached Boolean if present, otherwise
    /// resolve from false through ProcessToggle and cache the result. Because the result is kept, a
    /// later change in a style or paragraph above this run is not seen until clearCache.
    /// </summary>
    public virtual bool isBold()
    {
        if (cacheBold != null)
            return cacheBold.booleanValue();
        var bold = cacheBold = getToggleProperty(new BoldElement(), Boolean.valueOf(false));
        return bold.booleanValue();
    }

    public virtual bool isBoldCs()
    {
        if (cacheBoldCs != null)
            return cacheBoldCs.booleanValue();
        var bold = cacheBoldCs = getToggleProperty(new BoldCsElement(), Boolean.valueOf(false));
        return bold.booleanValue();
    }

    public virtual bool isItalic()
    {
        if (cacheItalic != null)
            return cacheItalic.booleanValue();
        var italic = cacheItalic = getToggleProperty(new ItalicElement(), Boolean.valueOf(false));
        return italic.booleanValue();
    }

    public virtual bool isItalicCs()
    {
        if (cacheItalicCs != null)
            return cacheItalicCs.booleanValue();
        var italic = cacheItalicCs = getToggleProperty(new ItalicCsElement(), Boolean.valueOf(false));
        return italic.booleanValue();
    }

    /// <summary>
    /// Entry point for the calculated getters. It passes this element, the fixed argument 1, the
    /// field accessor, the starting value, the merge strategy and outerIn, which is false for the
    /// font and language lookups here and true for the rest.
    /// </summary>
    public virtual object getProperty(PropertyElement propElement, object defaultValue, PropertyChaining.ProcessProperty processProp, bool outerIn)
    {
        return PropertyChaining.getProperty(this, 1, propElement, defaultValue, processProp, outerIn);
    }

    /// <summary>
    /// Looks for an ancestor of type 6 first and falls back to propParent, so a run with no such
    /// ancestor can still reach a paragraph through its property parent.
    /// </summary>
    public virtual ElementPara getPara()
    {
        var el = (ElementPara) getParentOfType(6);
        if (el != null)
            return el;
        if (propParent == null)
            return null;
        return propParent.getPara();
    }

    public virtual bool isAllCaps()
    {
        if (cacheAllCaps != null)
            return cacheAllCaps.booleanValue();
        var allCaps = cacheAllCaps = getToggleProperty(new AllCapsElement(), Boolean.valueOf(false));
        return allCaps.booleanValue();
    }

    public virtual bool isEmboss()
    {
        if (cacheEmboss != null)
            return cacheEmboss.booleanValue();
        var emboss = cacheEmboss = getToggleProperty(new EmbossElement(), Boolean.valueOf(false));
        return emboss.booleanValue();
    }

    /// <summary>
    /// Builds a font with a concrete name in each of the four slots and caches it. With a header
    /// that has a theme, each slot naming a theme font is resolved through getThemedFont with the
    /// matching locale, and the theme names are kept alongside. The hint is passed through
    /// unchanged in that branch.
    /// </summary>
    public virtual FontProperty getFullyPopulatedFont()
    {
        if (cacheFullyPopulatedFont != null)
            return cacheFullyPopulatedFont;

        // ensure all font names are explicit because they might be from a theme
        var calcFont = getCalculatedFont();
        // The header is found through ancestors or propParent; without one, or without a theme,
        // the branch below fills gaps with the fallback name only.
        var docHeader = getDocHeader();
        if (docHeader != null && docHeader.getTheme() != null)
        {
            var ourLang = getCalculatedLang();

            var latinName = (calcFont.getAsciiTheme() == null) ? null : getThemedFont(calcFont.getAsciiTheme(), docHeader, ourLang.getLatin());
            var hAnsiName = (calcFont.gethAnsiTheme() == null) ? null : getThemedFont(calcFont.gethAnsiTheme(), docHeader, ourLang.getLatin());
            var csName = (calcFont.getCsTheme() == null) ? null : getThemedFont(calcFont.getCsTheme(), docHeader, ourLang.getBidi());
            var eastAsiaName = (calcFont.getEastAsiaTheme() == null) ? null : getThemedFont(calcFont.getEastAsiaTheme(), docHeader, ourLang.getEastAsia());

            // The fallback applies only when the slot has neither an explicit name nor a theme
            // name. A theme name that resolves to null falls back to the slot's explicit name,
            // which may itself be null.
            if (latinName == null && calcFont.getAscii() == null && calcFont.getAsciiTheme() == null)
                latinName = "Calibri";
            if (hAnsiName == null && calcFont.gethAnsi() == null && calcFont.gethAnsiTheme() == null)
                hAnsiName = "Calibri";
            if (csName == null && calcFont.getCs() == null && calcFont.getCsTheme() == null)
                csName = "Calibri";
            if (eastAsiaName == null && calcFont.getEastAsia() == null && calcFont.getEastAsiaTheme() == null)
                eastAsiaName = "Calibri";
            // The null-coalescing picks the resolved or fallback name first and the slot's
            // explicit name second.
            var newFont = cacheFullyPopulatedFont =
                new FontProperty(latinName ?? calcFont.getAscii(), hAnsiName ?? calcFont.gethAnsi(), csName ?? calcFont.getCs(), eastAsiaName ?? calcFont.getEastAsia(),
                                 calcFont.getAsciiTheme(), calcFont.gethAnsiTheme(), calcFont.getCsTheme(), calcFont.getEastAsiaTheme(), calcFont.getHint());
            return newFont;
        }

        // all populated?
        if (calcFont.getAscii() != null && calcFont.gethAnsi() != null && calcFont.getCs() != null && calcFont.getEastAsia() != null)
            return cacheFullyPopulatedFont = calcFont;
        // Without a theme, a font whose four names are all set is cached and returned as the
        // calculated object itself. Otherwise each missing name takes the fallback and a null hint
        // becomes 0, so a run with no font anywhere yields the fallback in all four slots and hint
        // 0.
        var defFont = cacheFullyPopulatedFont =
            new FontProperty(calcFont.getAscii() ?? "Calibri", calcFont.gethAnsi() ?? "Calibri", calcFont.getCs() ?? "Calibri", calcFont.getEastAsia() ?? "Calibri",
                             calcFont.getAsciiTheme(), calcFont.gethAnsiTheme(), calcFont.getCsTheme(), calcFont.getEastAsiaTheme(),
                             Integer.valueOf(calcFont.getHint() == null ? 0 : calcFont.getHint().intValue()));
        return defFont;
    }

    /// <summary>
    /// Merges font settings down the chain with ProcessFont from an empty FontProperty. Unlike
    /// getFullyPopulatedFont, slots may stay null or hold only a theme name.
    /// </summary>
    public virtual FontProperty getCalculatedFont()
    {
        if (cacheFont != null)
            return cacheFont;
        var calcFont = cacheFont = (FontProperty) getProperty(new FontElement(), new FontProperty(), processFont, false);
        return calcFont;
    }

    public virtual bool isHidden()
    {
        if (cacheHidden != null)
            return cacheHidden.booleanValue();
        var hidden = cacheHidden = getToggleProperty(new HiddenElement(), Boolean.valueOf(false));
        return hidden.booleanValue();
    }

    /// <summary>
    /// The numeric getters follow one pattern through getObjectProperty: defaults are 0 for kern,
    /// position, spacing, strike-through and vertical alignment, and the first resolved value is
    /// cached.
    /// </summary>
    public virtual int getCalculatedKern()
    {
        if (cacheKern != null)
            return cacheKern.intValue();
        var kernProp = cacheKern = (Integer) getObjectProperty(new KernElement(), Integer.valueOf(0));
        return kernProp.intValue();
    }

    public virtual bool isOutline()
    {
        if (cacheOutline != null)
            return cacheOutline.booleanValue();
        var outline = cacheOutline = getToggleProperty(new OutlineElement(), Boolean.valueOf(false));
        return outline.booleanValue();
    }

    public virtual int getCalculatedPosition()
    {
        if (cachePosition != null)
            return cachePosition.intValue();
        var position = cachePosition = (Integer) getObjectProperty(new PositionElement(), Integer.valueOf(0));
        return position.intValue();
    }

    public virtual int getCalculatedScaleChars()
    {
        if (cacheScaleChars != null)
            return cacheScaleChars.intValue();
        // Defaults to 100 rather than 0 when no level sets a value.
        var scaleProp = cacheScaleChars = (Integer) getObjectProperty(new ScaleCharsElement(), Integer.valueOf(100));
        return scaleProp.intValue();
    }

    public virtual bool isCalculatedShadow()
    {
        if (cacheShadow != null)
            return cacheShadow.booleanValue();
        var shadow = cacheShadow = getToggleProperty(new ShadowElement(), Boolean.valueOf(false));
        return shadow.booleanValue();
    }

    public virtual bool isSmallCaps()
    {
        if (cacheSmallCaps != null)
            return cacheSmallCaps.booleanValue();
        var smallCaps = cacheSmallCaps = getToggleProperty(new SmallCapsElement(), Boolean.valueOf(false));
        return smallCaps.booleanValue();
    }

    public virtual int getCalculatedSpacing()
    {
        if (cacheSpacing != null)
            return cacheSpacing.intValue();
        var spacingProp = cacheSpacing = (Integer) getObjectProperty(new SpacingElement(), Integer.valueOf(0));
        return spacingProp.intValue();
    }

    public virtual int getCalculatedStrikeThrough()
    {
        if (cacheStrikeThrough != null)
            return cacheStrikeThrough.intValue();
        var strikeProp = cacheStrikeThrough = (Integer) getObjectProperty(new StrikeThroughElement(), Integer.valueOf(0));
        return strikeProp.intValue();
    }

    public virtual int getCalculatedVertAlign()
    {
        if (cacheVertAlign != null)
            return cacheVertAlign.intValue();
        var vertProp = cacheVertAlign = (Integer) getObjectProperty(new VertAlignElement(), Integer.valueOf(0));
        return vertProp.intValue();
    }

    /// <summary>
    /// AUTO is the starting value, and an AUTO result is reported as null without being cached, so
    /// callers test for null and the chain is walked again on each call for such runs.
    /// </summary>
    public virtual RgbProperty getCalculatedHighlight()
    {
        if (cacheHighlight != null)
            return cacheHighlight;
        var property = (RgbProperty) getObjectProperty(new HighlightElement(), RgbProperty.AUTO);
        if (property.isAuto())
            return null;
        return cacheHighlight = property;
    }

    /// <summary>
    /// Defaults to Background.DEFAULT_NONE rather than null, so callers test isNull on the result
    /// instead of comparing with null.
    /// </summary>
    public virtual Background getCalculatedBackground()
    {
        if (cacheBackground != null)
            return cacheBackground;
        var bkgrnd = cacheBackground = (Background) getObjectProperty(new BackgroundElement(), Background.DEFAULT_NONE);
        return bkgrnd;
    }

    /// <summary>
    /// Resolves the foreground against the effective background, which checks highlight, run,
    /// paragraph and cell in that order and becomes white when all are empty, and against the
    /// header theme, which is null when no header is found. Nothing is cached at this level.
    /// </summary>
    public virtual RgbColor getCalculatedForeColor()
    {
        var bkgrnd = getCalculatedBackColorIncludingParaAndCell();
        if (bkgrnd == null)
            bkgrnd = RgbColor.WHITE;
        ColorProperty foreProp = getForeColorProp();
        return foreProp.getRgbColor(getDocHeader()?.getTheme(), bkgrnd);
    }

    /// <summary>
    /// Folds the color with ProcessColor from AUTO; the unresolved property is cached, not an RGB
    /// value.
    /// </summary>
    public virtual ColorProperty getForeColorProp()
    {
        if (cacheForeColor != null)
            return cacheForeColor;
        var foreProp = cacheForeColor = (ColorProperty) getProperty(new ForeColorElement(), ColorProperty.AUTO, processColor, true);
        return foreProp;
    }

    /// <summary>
    /// Folds the underline with the plain object merge from UNDERLINE_NONE.
    /// </summary>
    public virtual UnderlineProperty getCalculatedUnderline()
    {
        if (cacheUnderline != null)
            return cacheUnderline;
        var unlProp = (UnderlineProperty) getProperty(new UnderlineElement(),
                                                      UnderlineProperty.UNDERLINE_NONE,
                                                      PropertyChaining.processObject, true);
        // An underline with its own color is cached as merged; otherwise a new one keeps the type
        // and takes the resolved foreground color, so the cached underline carries a color in both
        // cases.
        if (unlProp.getColor() != null)
            return cacheUnderline = unlProp;
        return cacheUnderline = new UnderlineProperty(unlProp.getType(), new ColorProperty(getCalculatedForeColor()));
    }

    /// <summary>
    /// Resets every cache so the next calculated getter walks the chain again. setStyle, assign,
    /// reset and setDiffAsExplicit call it, and callers need it after anything above this run
    /// changes.
    /// </summary>
    public override void clearCache()
    {
        cacheFullyPopulatedFont = cacheFont = null;
        cacheBold = cacheBoldCs = cacheItalic = cacheItalicCs = null;
        cacheLang = null;
        cacheFontSize = cacheFontSizeCs = null;
        cacheHidden = cacheAllCaps = cacheSmallCaps = null;
        cachePosition = cacheVertAlign = null;
        cacheBackground = null;
        cacheHighlight = null;
        cacheForeColor = null;
        cacheUnderline = null;
        cacheScaleChars = cacheStrikeThrough = null;
        cacheShadow = cacheEmboss = cacheOutline = cacheEngrave = null;
        cacheKern = cacheSpacing = null;
    }

    /// <summary>
    /// Resolves a theme font name in both themes with the same locale and returns the selfTheme
    /// name only when both resolve and differ. For example, A against B gives A, while A against A,
    /// or a null on either side, gives null; a null themeName also gives null.
    /// </summary>
    private string mapFontName(string themeName, Theme selfTheme, Theme otherTheme, Locale lang)
    {
        string retName = null;
        if (themeName != null)
        {
            retName = selfTheme.getFontMajorOrMinor(themeName, lang);
            var oName = otherTheme.getFontMajorOrMinor(themeName, lang);
            // they want it if different from the other - so only return if they are different
            if (retName == null || oName == null || retName.Equals(oName))
                retName = null;
        }
        return retName;
    }

    /// <summary>
    /// Same as getFontNameByRegion with charset as the region, so charset values follow the same
    /// routing.
    /// </summary>
    public virtual string getFontNameByCharset()
    {
        return getFontNameByRegion(charset);
    }

    /// <summary>
    /// Chooses the major or minor list by an ordinal prefix test on the theme name, then consults
    /// the header's font entries for the resolved name.
    /// </summary>
    private static string getThemedFont(string themeName, DocHeader docHeader, Locale lang)
    {
        var fontName = themeName.StartsWith("major", System.StringComparison.Ordinal) ? docHeader.getTheme().getFontMajor(themeName, lang) : docHeader.getTheme().getFontMinor(themeName, lang);
        // When the header has an entry for that name, the entry's own name replaces it; otherwise
        // the theme result is kept as is.
        var attribs = docHeader.getFont(fontName);
        if (attribs != null)
            fontName = attribs.getName();
        return fontName;
    }

    private object getObjectProperty(PropertyElement pe, object defaultValue)
    {
        return getProperty(pe, defaultValue, PropertyChaining.processObject, true);
    }

    /// <summary>
    /// Integer arithmetic with the multiply first: 20 becomes 40 / 3 = 13, and 9 becomes 18 / 3 =
    /// 6.
    /// </summary>
    public static int reduceFontSizeForScript(int halfPoints)
    {
        return halfPoints * 2 / 3;
    }

    /// <summary>
    /// Uses the Cs size for region 2 and the other size otherwise, shrinks it through
    /// reduceFontSizeForScript when vertical alignment is non-zero, then applies fontSizeScale with
    /// rounding. For example, size 20 with alignment set gives 13, and a scale of 1.5 then gives
    /// 19.5 plus 0.5, truncated by the cast to 20.
    /// </summary>
    public virtual int getDisplayedFontSize(int region)
    {
        var size = (region == 2) ? getCalculatedFontSizeCs() : getCalculatedFontSize();
        // Any non-zero alignment shrinks the size, whichever direction getVerticalShift applies.
        if (getCalculatedVertAlign() != 0)
            size = reduceFontSizeForScript(size);
        if (fontSizeScale != null)
            // we need to round at the end
            return (int) ((float) (size * fontSizeScale.floatValue()) + 0.5f);
        return size;
    }

    /// <summary>
    /// Same ancestor-then-propParent lookup as getPara, for ancestor type 2.
    /// </summary>
    public virtual net.obteren.document.element.table.ElementCell getCell()
    {
        var el = (net.obteren.document.element.table.ElementCell) getParentOfType(2);
        if (el != null)
            return el;
        if (propParent == null)
            return null;
        return propParent.getCell();
    }

    /// <summary>
    /// A highlight wins outright; otherwise the run's background is used, then the paragraph's,
    /// then the cell's. Returns null when all are empty, which getCalculatedForeColor replaces with
    /// white.
    /// </summary>
    public virtual RgbColor getCalculatedBackColorIncludingParaAndCell()
    {
        RgbColor color;
        RgbProperty highlightRgb = getCalculatedHighlight();
        if (highlightRgb != null)
        {
            color = highlightRgb.getRgbColor(null);
        }
        else
        {
            // The paragraph and cell backgrounds come from their own property objects' calculated
            // getters, not from this run's chain.
            var bk = getCalculatedBackground();
            if (bk.isNull())
            {
                ElementPara elemPara = getPara();
                if (elemPara != null)
                {
                    bk = elemPara.getProps().getCalculatedBackground();
                    if (bk.isNull())
                    {
                        // The cell is only consulted when a paragraph exists and its background is
                        // also empty; with no paragraph the cell is skipped.
                        net.obteren.document.element.table.ElementCell cell = getCell();
                        if (cell != null)
                            bk = cell.getProps().getCalculatedBackground();
                    }
                }
            }

            // bk is the last background tried, so null is returned only when every consulted level
            // was empty.
            if (bk.isNull())
                return null;
            color = bk.getAsSolidColor(getDocHeader()?.getTheme(), null);
        }

        return color;
    }

    public virtual int getCharset()
    {
        return charset;
    }

    /// <summary>
    /// True when none of the listed explicit values is set. font, fontSize, fontSizeCs, ltr, cs,
    /// charset and fontname are not in the list, so a run with only a font size still reports true.
    /// </summary>
    public virtual bool isNull()
    {
        return ((hidden != null || allCaps != null || smallCaps != null) || highlight != null || background != null || scaleChars != null ||
                position != null || vertAlign != null || strikeThrough != null || underline != null || shadow != null || emboss != null || outline != null || engrave != null ||
                style != null || foreColor != null || bold != null || boldCs != null || italic != null || italicCs != null || lang != null || bdr != null || fitText != null ||
                kern != null || spacing != null || rPr != null) ? false : true;
    }

    /// <summary>
    /// Checks only the fallback parent, not ancestors: true when it is paragraph properties rather
    /// than a style or header.
    /// </summary>
    public virtual bool isParaBulletProps()
    {
        return propParent is ElementParaProps;
    }

    public virtual void setRPr(TinyElement value)
    {
        rPr = value;
    }

    /// <summary>
    /// Creates the element on first access so callers get a non-null result, but the run then
    /// counts as having explicit properties.
    /// </summary>
    public virtual TinyElement getRPr()
    {
        lazyCreatePropProp();

        return rPr;
    }

    /// <summary>
    /// Moves a click hyperlink held under rPr from one relationships part to another. Other
    /// relationship types, an absent hyperlink node and an empty id are left untouched.
    /// </summary>
    public virtual void checkHLink(RelationshipsPart srcRels, RelationshipsPart destRels)
    {
        if (rPr != null)
        {
            var hlinkNode = (TinyElement) rPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:hlinkClick");
            if (hlinkNode != null)
            {
                var rid = hlinkNode.getAttribute("r:id", (string) PptxControl.pptxNamespaces.get("r"));
                if (!StringUtils.isNullOrEmpty(rid))
                {
                    var rel = srcRels.getRelationship(rid);
                    // An id with no relationship in srcRels removes the hyperlink node rather than
                    // keeping a dangling reference.
                    if (rel == null)
                        hlinkNode.remove();
                    else if (rel.getType().Equals("http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink"))
                    {
                        // The target is lowercased before the ordinal prefix test, so the prefix
                        // matches in any case; such links are removed and the method returns.
                        if (rel.getTarget().ToLower().StartsWith("wrdp://", System.StringComparison.Ordinal))
                        {
                            hlinkNode.remove();
                            return;
                        }
                        // Any other hyperlink target gets a new external relationship in destRels,
                        // leaving srcRels unchanged.
                        var add = destRels.addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", rel.getTarget(), "External");
                        // The new id is read back from the generated XML: its first three
                        // characters are dropped and the rest parsed, so Id rId12 gives 12 and the
                        // attribute is written back as rId12. An Id whose tail is not a number
                        // makes parseInt throw.
                        var t = add.generateOpenXML().getRootElement();

                        // get the new RID
                        int destRIDnum = Integer.parseInt(t.getAttribute("Id").Substring(3));

                        hlinkNode.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", "rId" + destRIDnum);
                    }
                }
            }
        }
    }

    public override int getType()
    {
        return 3;
    }

    /// <summary>
    /// Makes a paragraph style the fallback parent; caches already filled are kept, so clearCache
    /// is needed if values were calculated before.
    /// </summary>
    public virtual void setParentStyle(ParaStyle paraStyle)
    {
        propParent = paraStyle;
    }

    /// <summary>
    /// Region 2 maps to the Cs variant; any other region, including out-of-range values, maps to
    /// the plain one. The by-charset forms apply the same rule to the charset field.
    /// </summary>
    public virtual bool isBoldByRegion(int region)
    {
        return (region == 2) ? isBoldCs() : isBold();
    }

    /// <summary>
    /// Sets if the language for the given region should be Bold or not.
    /// </summary>
    /// <param name="region"> Which region dah lang is. </param>
    public virtual void setBoldByRegion(int region, bool value)
    {
        // The bool goes through an int and back unchanged. A new ToggleProp replaces any inherited
        // or toggling state on this level with a fixed one, and only the matching cache is
        // cleared.
        var val = value ? 1 : 0;
        if (region == 2)
        {
            boldCs = new ToggleProp(val != 0);
            cacheBoldCs = null;
        }
        else
        {
            bold = new ToggleProp(val != 0);
            cacheBold = null;
        }
    }

    public virtual bool isBoldByCharset()
    {
        return (charset == 2) ? isBoldCs() : isBold();
    }

    public virtual bool isItalicByRegion(int region)
    {
        return (region == 2) ? isItalicCs() : isItalic();
    }

    public virtual void setItalicByRegion(int region, bool value)
    {
        var val = value ? 1 : 0;
        if (region == 2)
        {
            italicCs = new ToggleProp(val != 0);
            cacheItalicCs = null;
        }
        else
        {
            italic = new ToggleProp(val != 0);
            cacheItalic = null;
        }
    }

    public virtual bool isItalicByCharset()
    {
        return (charset == 2) ? isItalicCs() : isItalic();
    }

    /// <summary>
    /// An explicit ltr wins. It is null only when assign copies a null or the fields constructor
    /// receives none, since the other constructors set it to true. Then the paragraph's calculated
    /// bidi setting is negated, and with no paragraph the run counts as left to right.
    /// </summary>
    public virtual bool isLtr()
    {
        if (ltr != null)
            return ltr.booleanValue();
        TRAP.trap();
        // if language is a RTL language then all chars are RTL - unless told different
        var elemPara = getPara();
        if (elemPara == null)
        {
            TRAP.trap();
            return true;

        }
        TRAP.trap();
        return !elemPara.getProps().getCalculatedBidi();
    }

    /// <summary>
    /// Makes this element resolve like desiredProperties: for each value not set here whose
    /// calculated result differs from the other's, the other's result becomes explicit. Background,
    /// foreground, language and underline are overwritten whenever their results differ, even if
    /// set here. Fields are written directly, so comparisons read caches filled before any change,
    /// and clearCache at the end makes later reads see the new values. The cast throws if
    /// desiredProperties is not an ElementChar.
    /// </summary>
    public override void setDiffAsExplicit(Element desiredProperties)
    {
        var other = (ElementChar) desiredProperties;

        // Toggles are stored as fixed on or off states taken from the other's resolved value, so a
        // toggle inherited from above no longer affects this run.
        if (allCaps == null && isAllCaps() != other.isAllCaps())
            allCaps = new ToggleProp(other.isAllCaps());
        if (bold == null && isBold() != other.isBold())
            bold = new ToggleProp(other.isBold());
        if (boldCs == null && isBoldCs() != other.isBoldCs())
            boldCs = new ToggleProp(other.isBoldCs());
        if (emboss == null && isEmboss() != other.isEmboss())
            emboss = new ToggleProp(other.isEmboss());
        // Fonts are compared after full population, so theme-derived and explicit names that
        // resolve alike count as equal. With no local font, the other's calculated font is taken
        // whole.
        if (!getFullyPopulatedFont().equals(other.getFullyPopulatedFont()))
        {
            // only overide the properties we have
            if (font == null)
            {
                font = other.getCalculatedFont();
            }
            else
            {
                // Per slot, a local explicit name without a local theme wins and drops the theme;
                // otherwise the theme is the local one or the other's, and the other's explicit
                // name is used only when no theme results. For example, local ascii theme T with
                // no name against other ascii X keeps theme T with a null name; local ascii A with
                // no theme keeps A.
                FontProperty otherF = other.getCalculatedFont();
                var newAsciiTheme = (font.getAsciiTheme() == null) ? otherF.getAsciiTheme() : font.getAsciiTheme();
                var newHAnsiTheme = (font.gethAnsiTheme() == null) ? otherF.gethAnsiTheme() : font.gethAnsiTheme();
                var newCsTheme = (font.getCsTheme() == null) ? otherF.getCsTheme() : font.getCsTheme();
                var newEastAsiaTheme = (font.getEastAsiaTheme() == null) ? otherF.getEastAsiaTheme() : font.getEastAsiaTheme();
                string newAsciiFont;
                if (font.getAscii() != null && font.getAsciiTheme() == null)
                {
                    newAsciiFont = font.getAscii();
                    newAsciiTheme = null;
                }
                else
                {
                    newAsciiFont = (newAsciiTheme == null) ? otherF.getAscii() : null;
                }
                string newHAnsiFont;
                if (font.gethAnsi() != null && font.gethAnsiTheme() == null)
                {
                    newHAnsiFont = font.gethAnsi();
                    newHAnsiTheme = null;
                }
                else
                {
                    newHAnsiFont = (newHAnsiTheme == null) ? otherF.gethAnsi() : null;
                }
                string newCsFont;
                if (font.getCs() != null && font.getCsTheme() == null)
                {
                    newCsFont = font.getCs();
                    newCsTheme = null;
                }
                else
                {
                    newCsFont = (newCsTheme == null) ? otherF.getCs() : null;
                }
                string newEastAsiaFont;
                if (font.getEastAsia() != null && font.getEastAsiaTheme() == null)
                {
                    newEastAsiaFont = font.getEastAsia();
                    newEastAsiaTheme = null;
                }
                else
                {
                    newEastAsiaFont = (newEastAsiaTheme == null) ? otherF.getEastAsia() : null;
                }

                // The local hint wins; the other's hint fills it only when the local one is null.
                font = new FontProperty(newAsciiFont, newHAnsiFont, newCsFont, newEastAsiaFont, newAsciiTheme, newHAnsiTheme, newCsTheme, newEastAsiaTheme,
                                        font.getHint() ?? otherF.getHint());
            }
        }
        if (fontSize == null && getCalculatedFontSize() != other.getCalculatedFontSize())
            fontSize = Integer.valueOf(other.getCalculatedFontSize());
        if (fontSizeCs == null && getCalculatedFontSizeCs() != other.getCalculatedFontSizeCs())
            fontSizeCs = Integer.valueOf(other.getCalculatedFontSizeCs());
        if (hidden == null && isHidden() != other.isHidden())
            hidden = new ToggleProp(other.isHidden());
        if (italic == null && isItalic() != other.isItalic())
            italic = new ToggleProp(other.isItalic());
        if (italicCs == null && isItalicCs() != other.isItalicCs())
            italicCs = new ToggleProp(other.isItalicCs());
        if (kern == null && getCalculatedKern() != other.getCalculatedKern())
            kern = Integer.valueOf(other.getCalculatedKern());
        if (outline == null && isOutline() != other.isOutline())
            outline = new ToggleProp(other.isOutline());
        if (position == null && getCalculatedPosition() != other.getCalculatedPosition())
            position = Integer.valueOf(other.getCalculatedPosition());
        if (scaleChars == null && getCalculatedScaleChars() != other.getCalculatedScaleChars())
            scaleChars = Integer.valueOf(other.getCalculatedScaleChars());
        if (shadow == null && isCalculatedShadow() != other.isCalculatedShadow())
            shadow = new ToggleProp(other.isCalculatedShadow());
        if (smallCaps == null && isSmallCaps() != other.isSmallCaps())
            smallCaps = new ToggleProp(other.isSmallCaps());
        if (spacing == null && getCalculatedSpacing() != other.getCalculatedSpacing())
            spacing = Integer.valueOf(other.getCalculatedSpacing());
        if (strikeThrough == null && getCalculatedStrikeThrough() != other.getCalculatedStrikeThrough())
            strikeThrough = Integer.valueOf(other.getCalculatedStrikeThrough());
        if (vertAlign == null && getCalculatedVertAlign() != other.getCalculatedVertAlign())
            vertAlign = Integer.valueOf(other.getCalculatedVertAlign());
        // Only when unset here; the calculated highlight is null for auto, so an auto result on
        // either side counts as no highlight.
        if (highlight == null && getCalculatedHighlight() != other.getCalculatedHighlight())
            highlight = other.getCalculatedHighlight();
        // Compared with equals and copied whenever the results differ, whether or not a background
        // is set here.
        if (!getCalculatedBackground().equals(other.getCalculatedBackground()))
            background = other.getCalculatedBackground();
        // The test uses resolved RGB values, but what is stored is the other's unresolved color
        // property, so a theme or auto color stays symbolic.
        if (!getCalculatedForeColor().equals(other.getCalculatedForeColor()))
            foreColor = other.getForeColorProp();
        if (!getCalculatedLang().equals(other.getCalculatedLang()))
            lang = other.getCalculatedLang();
        if (!getCalculatedUnderline().equals(other.getCalculatedUnderline()))
            underline = other.getCalculatedUnderline();

        // Needed because the fields above were written without their setters, so their caches
        // still hold the old results.
        clearCache();
    }

    /// <summary>
    /// For each slot whose theme font name resolves differently in selfTheme and otherTheme, the
    /// selfTheme name is pinned as the slot's explicit name and its theme reference is dropped, so
    /// that slot no longer follows the theme. Slots that resolve alike in both, or have no theme
    /// name, are left as they are.
    /// </summary>
    public override void setThemeDiffAsExplicit(Theme selfTheme, Theme otherTheme)
    {
        FontProperty fp = getCalculatedFont();
        var asciiTheme = fp.getAsciiTheme();
        var hAnsiTheme = fp.gethAnsiTheme();
        var csTheme = fp.getCsTheme();
        var eastAsiaTheme = fp.getEastAsiaTheme();

        // we really only need to redo any names that were from a theme file before, based on the lang, as the lang setting we trust is right
        // but redo em all anyway, just to be safe
        var lang = getLocale();
        // All four slots use the single locale chosen by charset, with the US locale when none is
        // available.
        if (lang == null)
            lang = Locale.US;
        var newAsciiTheme = mapFontName(asciiTheme, selfTheme, otherTheme, lang);
        var newHAnsiTheme = mapFontName(hAnsiTheme, selfTheme, otherTheme, lang);
        var newCsTheme = mapFontName(csTheme, selfTheme, otherTheme, lang);
        var newEastAsiaTheme = mapFontName(eastAsiaTheme, selfTheme, otherTheme, lang);
        var oldFp = fp;
        // Each dupWithOverrides call starts from the current fp, so replacements made for earlier
        // slots carry into later ones.
        if (newAsciiTheme != null)
            fp = fp.dupWithOverrides(newAsciiTheme, fp.gethAnsi(), fp.getCs(), fp.getEastAsia(), null, fp.gethAnsiTheme(), fp.getCsTheme(), fp.getEastAsiaTheme(),
                                     fp.getHint());
        if (newHAnsiTheme != null)
            fp = fp.dupWithOverrides(fp.getAscii(), newHAnsiTheme, fp.getCs(), fp.getEastAsia(), fp.getAsciiTheme(), null, fp.getCsTheme(), fp.getEastAsiaTheme(),
                                     fp.getHint());
        if (newCsTheme != null)
            fp = fp.dupWithOverrides(fp.getAscii(), fp.gethAnsi(), newCsTheme, fp.getEastAsia(), fp.getAsciiTheme(), fp.gethAnsiTheme(), null, fp.getEastAsiaTheme(),
                                     fp.getHint());
        if (newEastAsiaTheme != null)
            fp = fp.dupWithOverrides(fp.getAscii(), fp.gethAnsi(), fp.getCs(), newEastAsiaTheme, fp.getAsciiTheme(), fp.gethAnsiTheme(), fp.getCsTheme(), null,
                                     fp.getHint());
        // setFont runs only when fp is no longer the calculated font object; it stores the merged
        // font, inherited slots included, as this element's own and clears both font caches.
        if (oldFp != fp)
            setFont(fp);
    }

    /// <summary>
    /// The plain getters return only the value set on this element, or null; the calculated getters
    /// give the effective value.
    /// </summary>
    public virtual Integer getFontSize()
    {
        return fontSize;
    }

    public virtual Integer getFontSizeCs()
    {
        return fontSizeCs;
    }

    public virtual ToggleProp getBold()
    {
        return bold;
    }

    /// <summary>
    /// Each plain setter stores the value and clears only its own cache.
    /// </summary>
    public virtual void setBold(ToggleProp bold)
    {
        this.bold = bold;
        cacheBold = null;
    }

    public virtual ToggleProp getBoldCs()
    {
        return boldCs;
    }

    public virtual void setBoldCs(ToggleProp boldCs)
    {
        this.boldCs = boldCs;
        cacheBoldCs = null;
    }

    public virtual ToggleProp getItalic()
    {
        return italic;
    }

    public virtual void setItalic(ToggleProp italic)
    {
        this.italic = italic;
        cacheItalic = null;
    }

    public virtual ToggleProp getItalicCs()
    {
        return italicCs;
    }

    public virtual void setItalicCs(ToggleProp italicCs)
    {
        this.italicCs = italicCs;
        cacheItalicCs = null;
    }

    public virtual UnderlineProperty getUnderline()
    {
        return underline;
    }

    public virtual void setUnderline(UnderlineProperty underline)
    {
        this.underline = underline;
        cacheUnderline = null;
    }

    public virtual LangProperty getLang()
    {
        return lang;
    }

    public virtual RgbProperty getHighlight()
    {
        return highlight;
    }

    public virtual void setHighlight(RgbProperty highlight)
    {
        this.highlight = highlight;
        cacheHighlight = null;
    }

    public virtual Background getBackground()
    {
        return background;
    }

    public virtual void setBackground(Background background)
    {
        this.background = background;
        cacheBackground = null;
    }

    public virtual ColorProperty getForeColor()
    {
        return foreColor;
    }

    public virtual ToggleProp getHidden()
    {
        return hidden;
    }

    public virtual void setHidden(ToggleProp hidden)
    {
        this.hidden = hidden;
        cacheHidden = null;
    }

    public virtual ToggleProp getAllCaps()
    {
        return allCaps;
    }

    public virtual void setAllCaps(ToggleProp allCaps)
    {
        this.allCaps = allCaps;
        cacheAllCaps = null;
    }

    public virtual ToggleProp getSmallCaps()
    {
        return smallCaps;
    }

    public virtual void setSmallCaps(ToggleProp smallCaps)
    {
        this.smallCaps = smallCaps;
        cacheSmallCaps = null;
    }

    public virtual ToggleProp getShadow()
    {
        return shadow;
    }

    public virtual void setShadow(ToggleProp shadow)
    {
        this.shadow = shadow;
        cacheShadow = null;
    }

    public virtual ToggleProp getEmboss()
    {
        return emboss;
    }

    public virtual void setEmboss(ToggleProp emboss)
    {
        this.emboss = emboss;
        cacheEmboss = null;
    }

    public virtual ToggleProp getOutline()
    {
        return outline;
    }

    public virtual void setOutline(ToggleProp outline)
    {
        this.outline = outline;
        cacheOutline = null;
    }

    /// <summary>
    /// engrave is a plain Boolean rather than a ToggleProp, and isCalculatedEngrave resolves it
    /// with the plain object merge instead of ProcessToggle.
    /// </summary>
    public virtual Boolean getEngrave()
    {
        return engrave;
    }

    public virtual void setEngrave(Boolean engrave)
    {
        this.engrave = engrave;
        cacheEngrave = null;
    }

    public virtual Integer getScaleChars()
    {
        return scaleChars;
    }

    public virtual void setScaleChars(Integer scaleChars)
    {
        this.scaleChars = scaleChars;
        cacheScaleChars = null;
    }

    public virtual Integer getStrikeThrough()
    {
        return strikeThrough;
    }

    public virtual void setStrikeThrough(Integer strikeThrough)
    {
        this.strikeThrough = strikeThrough;
        cacheStrikeThrough = null;
    }

    public virtual Integer getPosition()
    {
        return position;
    }

    public virtual void setPosition(Integer position)
    {
        this.position = position;
        cachePosition = null;
    }

    public virtual Integer getVertAlign()
    {
        return vertAlign;
    }

    public virtual void setVertAlign(Integer vertAlign)
    {
        this.vertAlign = vertAlign;
        cacheVertAlign = null;
    }

    public virtual Integer getKern()
    {
        return kern;
    }

    public virtual void setKern(Integer kern)
    {
        this.kern = kern;
        cacheKern = null;
    }

    public virtual Integer getSpacing()
    {
        return spacing;
    }

    public virtual void setSpacing(Integer spacing)
    {
        this.spacing = spacing;
        cacheSpacing = null;
    }

    /// <summary>
    /// An explicit fontname bypasses the font lookup; otherwise the name comes from the region
    /// given by charset.
    /// </summary>
    public virtual string getFontName()
    {
        if (fontname != null)
            return fontname;
        return getFontNameByCharset();
    }

    /// <summary>
    /// With no local font, one is built from the arguments; otherwise dupWithOverrides merges them
    /// into the existing font. Both font caches are cleared either way.
    /// </summary>
    public virtual void setFont(string ascii, string hAnsi, string cs, string eastAsia, string asciiTheme, string hAnsiTheme, string csTheme, string eastAsiaTheme,
                                Integer hint)
    {
        if (font == null)
            font = new FontProperty(ascii, hAnsi, cs, eastAsia, asciiTheme, hAnsiTheme, csTheme, eastAsiaTheme, hint);
        else
            font = font.dupWithOverrides(ascii, hAnsi, cs, eastAsia, asciiTheme, hAnsiTheme, csTheme, eastAsiaTheme, hint);
        cacheFont = cacheFullyPopulatedFont = null;
    }

    /// <summary>
    /// No cached value depends on fontname, so none is cleared.
    /// </summary>
    public virtual void setFontName(string fontname)
    {
        this.fontname = fontname;
    }

    public virtual int getFontSizeByRegion(int region)
    {
        return (region == 2) ? getCalculatedFontSizeCs() : getCalculatedFontSize();
    }

    /// <summary>
    /// Region 2 sets the Cs size; any other region sets the plain size, and only the matching cache
    /// is cleared.
    /// </summary>
    public virtual void setFontSizeByRegion(int region, int size)
    {
        if (region == 2)
        {
            fontSizeCs = Integer.valueOf(size);
            cacheFontSizeCs = null;
        }
        else
        {
            fontSize = Integer.valueOf(size);
            cacheFontSize = null;
        }
    }

    public virtual int getFontSizeByCharset()
    {
        return (charset == 2) ? getCalculatedFontSizeCs() : getCalculatedFontSize();
    }

    /// <summary>
    /// Only stored; the by-charset getters read it on each call, so nothing needs clearing.
    /// </summary>
    public virtual void setCharset(int charset)
    {
        this.charset = charset;
    }

    public virtual Float getFontSizeScale()
    {
        return fontSizeScale;
    }

    /// <summary>
    /// Read only by getDisplayedFontSize, which is not cached, so nothing needs clearing.
    /// </summary>
    public virtual void setFontSizeScale(Float fontSizeScale)
    {
        this.fontSizeScale = fontSizeScale;
    }

    /// <summary>
    /// Multiplies by the factor set in the static constructor: 20 becomes 13.0.
    /// </summary>
    public static float reduceFontSizeForSmallCaps(float halfPoints)
    {
        return (float) (halfPoints * scaleSmallCaps.floatValue());
    }

    /// <summary>
    /// A non-zero position wins and is multiplied by 10. Otherwise vertical alignment 1 gives twice
    /// the region's font size and 2 gives minus eight tenths of it, using integer division. For
    /// size 20, alignment 1 gives 40 and alignment 2 gives -160 / 10 = -16; position 3 gives 30
    /// whatever the alignment; any other alignment gives 0.
    /// </summary>
    public virtual int getVerticalShift(int region)
    {
        int position = getCalculatedPosition();
        // The position check comes first, so an explicit position overrides any alignment.
        if (position != 0)
            return position * 10;
        switch (getCalculatedVertAlign())
        {
            case 1:
                int size = (region == 2) ? getCalculatedFontSizeCs() : getCalculatedFontSize();
                return size * 2;
            case 2:
                size = (region == 2) ? getCalculatedFontSizeCs() : getCalculatedFontSize();
                return -(size * 8) / 10;
        }

        return 0;
    }

    public virtual int getDisplayedFontSize()
    {
        return getDisplayedFontSize(charset);
    }

    /// <summary>
    /// True only when both vertical alignment and position resolve to 0; the int round trip has the
    /// same effect as negating the condition.
    /// </summary>
    public virtual bool isOnBaseline()
    {
        return (getCalculatedVertAlign() != 0 || getCalculatedPosition() != 0 ? 0 : 1) != 0;
    }

    /// <summary>
    /// Like the including-para-and-cell variant but stops at the run's own highlight and
    /// background, returning null when both are empty.
    /// </summary>
    public virtual RgbColor getCalculatedBackColor()
    {
        var rgbVal = getCalculatedHighlight();
        if (rgbVal != null)
            return rgbVal.getRgbColor(null);

        Background bkgrnd = getCalculatedBackground();
        if (bkgrnd.isNull())
            return null;

        return bkgrnd.getAsSolidColor(getDocHeader()?.getTheme(), null);
    }

    /// <summary>
    /// A highlight counts; a background counts only when its back pattern is set and not -1, so a
    /// background whose pattern is null or -1 gives false.
    /// </summary>
    public virtual bool hasBackgroundOrHighlight()
    {
        if (getCalculatedHighlight() != null)
            return true;

        Background background = getCalculatedBackground();
        return (background.getBackPattern() != null && background.getBackPattern().intValue() != -1);
    }

    /// <summary>
    /// Defaults to false and is cached like the toggles, but resolved with the plain object merge.
    /// </summary>
    public virtual bool isCalculatedEngrave()
    {
        if (cacheEngrave != null)
            return cacheEngrave.booleanValue();
        var engrave = cacheEngrave = (Boolean) getObjectProperty(new EngraveElement(), Boolean.valueOf(false));
        return engrave.booleanValue();
    }

    /// <summary>
    /// Returns the element to the no-argument constructor state, also clearing highlight, rPr and
    /// fontname, which ctor does not touch, and then every cache. propParent and fontSizeScale are
    /// kept.
    /// </summary>
    public virtual void reset()
    {
        ctor();
        highlight = null;
        rPr = null;
        fontname = null;
        clearCache();
    }

    /// <summary>
    /// Copies every explicit value from src as a shared reference, except rPr, which is rebuilt
    /// with its copy constructor. propParent and fontSizeScale are kept, and caches are cleared
    /// because results computed from the old values no longer apply.
    /// </summary>
    public virtual void assign(ElementChar src)
    {
        font = src.font;
        fontSize = src.fontSize;
        fontSizeCs = src.fontSizeCs;
        bold = src.bold;
        boldCs = src.boldCs;
        italic = src.italic;
        italicCs = src.italicCs;
        underline = src.underline;
        lang = src.lang;
        hidden = src.hidden;
        allCaps = src.allCaps;
        smallCaps = src.smallCaps;
        ltr = src.ltr;
        cs = src.cs;
        shadow = src.shadow;
        emboss = src.emboss;
        outline = src.outline;
        engrave = src.engrave;
        scaleChars = src.scaleChars;
        strikeThrough = src.strikeThrough;
        position = src.position;
        vertAlign = src.vertAlign;
        style = src.style;
        bdr = src.bdr;
        fitText = src.fitText;
        kern = src.kern;
        spacing = src.spacing;
        fontname = src.fontname;
        charset = src.charset;
        foreColor = src.foreColor;
        background = src.background;
        highlight = src.highlight;
        // A null rPr in src is copied as null, replacing any element this run had.
        if (src.rPr != null)
            rPr = new TinyElement(src.rPr);
        else
            rPr = null;
        clearCache();
    }

    /// <summary>
    /// Returns style unchanged, null when none is set; no default is substituted here.
    /// </summary>
    public virtual string getStyleOrDefault()
    {
        return style;
    }

    public virtual string getStyle()
    {
        return style;
    }

    /// <summary>
    /// Clears every cache, not only one.
    /// </summary>
    public virtual void setStyle(string style)
    {
        this.style = style;
        clearCache();
    }

    /// <summary>
    /// Checks only the fallback parent: true when it is paragraph properties that report a list.
    /// </summary>
    public virtual bool isSubList()
    {
        // closest para props is used, which should not be the para style 
        if (propParent is ElementParaProps && ((ElementParaProps) propParent).isList())
            return true;
        return false;
    }

    /// <summary>
    /// Asks propParent only when it is paragraph properties; any other parent gives null.
    /// </summary>
    public virtual ParaSubList getSubList()
    {
        if (propParent is ElementParaProps)
            return propParent.getSubList();
        return null;
    }

    /// <summary>
    /// Same ancestor-then-propParent lookup as getPara, for ancestor type 15; getRow does the same
    /// for type 16.
    /// </summary>
    public virtual net.obteren.document.element.table.ElementTable getTable()
    {
        var el = (net.obteren.document.element.table.ElementTable) getParentOfType(15);
        if (el != null)
            return el;
        if (propParent == null)
            return null;
        return propParent.getTable();
    }

    public virtual net.obteren.document.element.table.ElementRow getRow()
    {
        var el = (net.obteren.document.element.table.ElementRow) getParentOfType(16);
        if (el != null)
            return el;
        if (propParent == null)
            return null;
        return propParent.getRow();
    }

    /// <summary>
    /// XORs the hashes of the explicit values, with null contributing 0. The toggles and several
    /// other values are shifted left by small amounts first, so the same value in two fields does
    /// not cancel whenever the shifts differ. lang, foreColor, background, ltr, cs and charset are
    /// compared by equals but left out of the hash.
    /// </summary>
    public override int hashCode()
    {
        var x = ((font != null) ? font.hashCode() : 0) ^ ((fontSize != null) ? fontSize.hashCode() : 0) ^ ((fontSizeCs != null) ? fontSizeCs.hashCode() : 0) ^
                ((scaleChars != null) ? scaleChars.hashCode() : 0) ^ ((strikeThrough != null) ? strikeThrough.hashCode() : 0) ^
                ((position != null) ? position.hashCode() : 0) ^ ((vertAlign != null) ? vertAlign.hashCode() : 0) ^ ((kern != null) ? kern.hashCode() : 0) ^
                ((spacing != null) ? spacing.hashCode() : 0) ^ ((underline != null) ? underline.hashCode() : 0) ^
                ((bdr != null) ? java.lang.String.instancehelper_hashCode(bdr) : 0) ^
                ((fitText != null) ? fitText.hashCode() : 0);
        if (style != null)
            x ^= java.lang.String.instancehelper_hashCode(style);
        // The shifts overlap: italic, allCaps and hidden each use 3, so equal values in those
        // fields still cancel.
        if (bold != null)
            x ^= bold.hashCode() << 2;
        if (italic != null)
            x ^= italic.hashCode() << 3;
        if (allCaps != null)
            x ^= allCaps.hashCode() << 3;
        if (smallCaps != null)
            x ^= smallCaps.hashCode() << 4;
        if (shadow != null)
            x ^= shadow.hashCode() << 6;
        if (emboss != null)
            x ^= emboss.hashCode() << 7;
        if (outline != null)
            x ^= outline.hashCode() << 1;
        if (engrave != null)
            x ^= engrave.hashCode() << 2;
        if (hidden != null)
            x ^= hidden.hashCode() << 3;
        if (boldCs != null)
            x ^= boldCs.hashCode() << 4;
        if (italicCs != null)
            x ^= italicCs.hashCode() << 5;
        if (highlight != null)
            x ^= highlight.hashCode() << 6;
        if (rPr != null)
            x ^= rPr.GetHashCode() << 7;
        return x;
    }

    /// <summary>
    /// Only the base class constructor runs; no field of this class is set here.
    /// </summary>
    protected ElementChar(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
    {
    }

    /// <summary>
    /// Builds a short text form. With only bold set and ltr true it reads
    /// char{bold=...,Fnt:null,FntSz:null,LTR,style:null}.
    /// </summary>
    public override string toString()
    {
        var sb = new StringBuilder();
        sb.append("char{");
        sb.append((bold == null) ? "" : new StringBuilder("bold=").append(bold).append(",").toString());
        sb.append((italic == null) ? "" : new StringBuilder("italic=").append(italic).append(",").toString());
        sb.append("Fnt:").append(font);
        sb.append(",FntSz:").append(fontSize);
        // RTL appears only when ltr is explicitly false; a null ltr prints LTR.
        sb.append(',').append((ltr != null && !ltr.booleanValue()) ? "RTL," : "LTR,");
        sb.append((cs == null || !cs.booleanValue()) ? "" : "CS,");
        sb.append((allCaps == null) ? "" : new StringBuilder("allCaps=").append(allCaps).append(",").toString());
        sb.append((smallCaps == null) ? "" : new StringBuilder("smallCaps=").append(smallCaps).append(",").toString());
        sb.append((foreColor == null && background == null) ? "" : new StringBuilder("clr:").append(foreColor).append(',').append(background).append(',').toString());
        sb.append((underline != null) ? (object) underline : "");
        sb.append("style:").append(style).append("}");
        return sb.toString();
    }

    public override string queryableName()
    {
        return "chars";
    }

    /// <summary>
    /// After the base scaling, only explicit sizes are scaled with scaleWidth; unset sizes stay
    /// unset, and caches are not cleared here.
    /// </summary>
    public override void scale(ElementSection section, double pct)
    {
        base.scale(section, pct);

        if (fontSize != null)
            fontSize = Integer.valueOf(scaleWidth(fontSize.intValue(), pct));
        if (fontSizeCs != null)
            fontSizeCs = Integer.valueOf(scaleWidth(fontSizeCs.intValue(), pct));
    }

    /// <summary>
    /// Builds from a field bag by copying each non-null entry; backColor feeds background and rPr
    /// is converted with toTiny. ctor is not run, so absent values keep the language defaults, null
    /// and 0 for charset, which leaves ltr null and sends isLtr to the paragraph.
    /// </summary>
    public ElementChar(net.obteren.document.atweb.ElementCharFields fields): base(fields)
    {
        if (fields.font != null)
            this.font = fields.font;
        if (fields.charset != null)
            this.charset = fields.charset.intValue();
        if (fields.fontname != null)
            this.fontname = fields.fontname;
        if (fields.fontSize != null)
            this.fontSize = fields.fontSize;
        if (fields.fontSizeCs != null)
            this.fontSizeCs = fields.fontSizeCs;
        if (fields.bold != null)
            this.bold = fields.bold;
        if (fields.boldCs != null)
            this.boldCs = fields.boldCs;
        if (fields.italic != null)
            this.italic = fields.italic;
        if (fields.italicCs != null)
            this.italicCs = fields.italicCs;
        if (fields.underline != null)
            this.underline = fields.underline;
        if (fields.lang != null)
            this.lang = fields.lang;
        if (fields.backColor != null)
            this.background = fields.backColor;
        if (fields.foreColor != null)
            this.foreColor = fields.foreColor;
        if (fields.hidden != null)
            this.hidden = fields.hidden;
        if (fields.allCaps != null)
            this.allCaps = fields.allCaps;
        if (fields.smallCaps != null)
            this.smallCaps = fields.smallCaps;
        if (fields.ltr != null)
            this.ltr = fields.ltr;
        if (fields.cs != null)
            this.cs = fields.cs;
        if (fields.shadow != null)
            this.shadow = fields.shadow;
        if (fields.emboss != null)
            this.emboss = fields.emboss;
        if (fields.outline != null)
            this.outline = fields.outline;
        if (fields.engrave != null)
            this.engrave = fields.engrave;
        if (fields.scaleChars != null)
            this.scaleChars = fields.scaleChars;
        if (fields.strikeThrough != null)
            this.strikeThrough = fields.strikeThrough;
        if (fields.position != null)
            this.position = fields.position;
        if (fields.vertAlign != null)
            this.vertAlign = fields.vertAlign;
        if (fields.rPr != null)
            this.rPr = fields.rPr.toTiny();
        if (fields.style != null)
            this.style = fields.style;
        if (fields.bdr != null)
            this.bdr = fields.bdr;
        if (fields.fitText != null)
            this.fitText = fields.fitText;
        if (fields.kern != null)
            this.kern = fields.kern;
        if (fields.spacing != null)
            this.spacing = fields.spacing;
    }

    /// <summary>
    /// Creates the shared strategy instances once; they hold no state, so every element uses the
    /// same ones.
    /// </summary>
    static ElementChar()
    {
        scaleSmallCaps = Float.valueOf(0.65f);
        processLang = new ProcessLang();
        processFont = new ProcessFont();
        processColor = new ProcessColor();
        processToggle = new ProcessToggle();
    }

    /// <summary>
    /// Each accessor class returns one raw field of the level it is given. PropertyChaining calls
    /// it for each level, and the cast requires every level to be an ElementChar.
    /// </summary>
    internal class BoldElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).bold;
        }
    }

    internal class AllCapsElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).allCaps;
        }
    }

    internal class SmallCapsElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).smallCaps;
        }
    }

    internal class PositionElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).position;
        }
    }

    internal class VertAlignElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).vertAlign;
        }
    }

    internal class BackgroundElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).background;
        }
    }

    internal class HighlightElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).highlight;
        }
    }

    internal class ForeColorElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).foreColor;
        }
    }

    internal class UnderlineElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).underline;
        }
    }

    internal class ScaleCharsElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).scaleChars;
        }
    }

    internal class StrikeThroughElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).strikeThrough;
        }
    }

    internal class BoldCsElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).boldCs;
        }
    }

    internal class ShadowElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).shadow;
        }
    }

    internal class EmbossElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).emboss;
        }
    }

    internal class OutlineElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).outline;
        }
    }

    internal class EngraveElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).engrave;
        }
    }

    internal class KernElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).kern;
        }
    }

    internal class SpacingElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).spacing;
        }
    }

    internal class ItalicElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).italic;
        }
    }

    internal class ItalicCsElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).italicCs;
        }
    }

    internal class LangElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).lang;
        }
    }

    internal class FontElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).font;
        }
    }

    internal class FontSizeElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).fontSize;
        }
    }

    internal class FontSizeCsElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).fontSizeCs;
        }
    }

    internal class HiddenElement : PropertyElement
    {
        public override object getElement(IPropParent x)
        {
            return ((ElementChar) x).hidden;
        }
    }

    /// <summary>
    /// Takes the current level's value as is, ignoring what was combined so far, and passes true
    /// with it, as ProcessToggle does, while the font and language merges pass false.
    /// </summary>
    internal class ProcessColor : Object, PropertyChaining.ProcessProperty
    {
        internal ProcessColor()
        {
        }

        public virtual PropertyChaining.ProcessStatus process(object combinedResult, object thisLevel, int hierarchy, int tableStyleType)
        {
            return new PropertyChaining.ProcessStatus(thisLevel, true);
        }
    }

    internal class ProcessFont : Object, PropertyChaining.ProcessProperty
    {
        internal ProcessFont()
        {
        }

        /// <summary>
        /// Overlays one level onto the font combined so far, slot by slot; the hint is replaced
        /// only when the new level sets one.
        /// </summary>
        public virtual PropertyChaining.ProcessStatus process(object combinedResult, object newResult, int hierarchy, int tableStyleType)
        {
            var oldProp = (FontProperty) combinedResult;
            var asciiName = oldProp.getAscii();
            var hAnsiName = oldProp.gethAnsi();
            var csName = oldProp.getCs();
            var eastAsiaName = oldProp.getEastAsia();
            var asciiThemeName = oldProp.getAsciiTheme();
            var hAnsiThemeName = oldProp.gethAnsiTheme();
            var csThemeName = oldProp.getCsTheme();
            var eastAsiaThemeName = oldProp.getEastAsiaTheme();
            var hintVal = oldProp.getHint();

            FontProperty newProp = (FontProperty) newResult;
            // A new explicit name replaces the name and clears that slot's theme; the theme checks
            // below then run, so a level giving both a name and a theme keeps both.
            if (newProp.getAscii() != null)
            {
                asciiName = newProp.getAscii();
                asciiThemeName = null;
            }
            if (newProp.gethAnsi() != null)
            {
                hAnsiName = newProp.gethAnsi();
                hAnsiThemeName = null;
            }
            if (newProp.getCs() != null)
            {
                csName = newProp.getCs();
                csThemeName = null;
            }
            if (newProp.getEastAsia() != null)
            {
                eastAsiaName = newProp.getEastAsia();
                eastAsiaThemeName = null;
            }
            // A new theme name replaces the theme but keeps the earlier explicit name. For
            // example, combined ascii A with no theme, then a level with theme T only, gives name
            // A with theme T.
            if (newProp.getAsciiTheme() != null)
                asciiThemeName = newProp.getAsciiTheme();
            if (newProp.gethAnsiTheme() != null)
                hAnsiThemeName = newProp.gethAnsiTheme();
            if (newProp.getCsTheme() != null)
                csThemeName = newProp.getCsTheme();
            if (newProp.getEastAsiaTheme() != null)
                eastAsiaThemeName = newProp.getEastAsiaTheme();
            if (newProp.getHint() != null)
                hintVal = newProp.getHint();

            FontProperty retProp = new FontProperty(asciiName, hAnsiName, csName, eastAsiaName, asciiThemeName, hAnsiThemeName, csThemeName, eastAsiaThemeName, hintVal);
            return new PropertyChaining.ProcessStatus(retProp, false);
        }
    }

    internal class ProcessLang : Object, PropertyChaining.ProcessProperty
    {
        internal ProcessLang()
        {
        }

        /// <summary>
        /// Replaces only the locales the new level sets. For example, combined Latin L and east
        /// Asian E, then a level with bidi B only, gives L, B and E.
        /// </summary>
        public virtual PropertyChaining.ProcessStatus process(object combinedResult, object newResult, int hierarchy, int tableStyleType)
        {
            var oldProp = (LangProperty) combinedResult;
            LangProperty newProp = (LangProperty) newResult;

            // A level that sets no locale leaves the combined object unchanged rather than
            // building a copy.
            if (newProp.getLatin() != null || newProp.getBidi() != null || newProp.getEastAsia() != null)
                oldProp = new LangProperty((newProp.getLatin() == null) ? oldProp.getLatin() : newProp.getLatin(),
                                           (newProp.getBidi() == null) ? oldProp.getBidi() : newProp.getBidi(),
                                           (newProp.getEastAsia() == null) ? oldProp.getEastAsia() : newProp.getEastAsia());

            return new PropertyChaining.ProcessStatus(oldProp, false);
        }
    }

    public class ProcessToggle : Object, PropertyChaining.ProcessProperty
    {
        public ProcessToggle(): base()
        {
        }

        /// <summary>
        /// Resolves a toggle by combining the value so far with the state found at one level.
        /// </summary>
        public virtual PropertyChaining.ProcessStatus process(object combinedResult, object thisLevel, int hierarchy, int tableStyleType)
        {
            var oldResult = (Boolean) combinedResult;

            var thisProp = (ToggleProp) thisLevel;
            // At levels 7 and 3, states 0 and 1 force false and true. Any other state at these
            // levels falls through to the general handling below.
            if (hierarchy == 7 || hierarchy == 3)
                switch (thisProp.getState())
                {
                    case 0:
                        return new PropertyChaining.ProcessStatus(Boolean.FALSE, true);
                    case 1:
                        return new PropertyChaining.ProcessStatus(Boolean.TRUE, true);
                    case 2:
                        // we want table style to replace caps
                        if (hierarchy == 3)
                            return new PropertyChaining.ProcessStatus(Boolean.TRUE, true);
                        // State 2 at level 7 negates the combined value: false before gives true,
                        // true before gives false.
                        return new PropertyChaining.ProcessStatus(Boolean.valueOf(!oldResult.booleanValue()), true);
                }

            // almost all are right toggles
            if (thisProp.getState() == 0)
                return new PropertyChaining.ProcessStatus(oldResult, true);
            // At other levels, state 0 keeps the combined value and any other state flips it,
            // since XOR with true negates. So two levels that both turn bold on cancel: false,
            // then true, then false again.
            return new PropertyChaining.ProcessStatus( Boolean.valueOf(oldResult.booleanValue() ^ Boolean.TRUE.booleanValue()), true);
        }
    }
}
}
