/*
 * Describes one border line: a style type code, a width held in twips, a color, optional frame,
 * shadow and space settings, and an optional raw style name. Factories convert from DOCX eighths
 * of a point or from EMUs, and getters convert back to eighths, EMUs, points and DOCX or XLSX
 * style names. Type codes double as indexes into two name tables, which stringToBorderType
 * searches and the style-name getters read. dupWithOverrides and scale build new instances, while
 * setType changes this one in place.
 */
using net.obteren.env;
using net.obteren.document.element;
using net.obteren.util;

namespace net.obteren.document
{
[System.Serializable]
public class Border : java.lang.Object, java.io.Serializable.__Interface
{
    public const int DEFAULT_DOCX_CELL_WIDTH = 1;
    public const int DEFAULT_XLSX_CELL_WIDTH = 24;
    public const int DEFAULT_TEXTBOX_WIDTH = 1;
    /// <summary>
    /// Codes 0 to 26 equal the indexes of their names in wordTypeNames; NIL repeats the value of
    /// type_nil.
    /// </summary>
    public const int NONE = 0;
    public const int type_single = 1;
    public const int type_thick = 2;
    public const int type_double = 3;
    public const int type_dotted = 4;
    public const int type_dashed = 5;
    public const int type_dotDash = 6;
    public const int type_dotDotDash = 7;
    public const int type_triple = 8;
    public const int type_thinThickSmallGap = 9;
    public const int type_thickThinSmallGap = 10;
    public const int type_thinThickThinSmallGap = 11;
    public const int type_thinThickMediumGap = 12;
    public const int type_thickThinMediumGap = 13;
    public const int type_thinThickThinMediumGap = 14;
    public const int type_thinThickLargeGap = 15;
    public const int type_thickThinLargeGap = 16;
    public const int type_thinThickThinLargeGap = 17;
    public const int type_wave = 18;
    public const int type_doubleWave = 19;
    public const int type_dashSmallGap = 20;
    public const int type_dashDotStroked = 21;
    public const int type_threeDEmboss = 22;
    public const int type_threeDEngrave = 23;
    public const int type_outset = 24;
    public const int type_inset = 25;
    public const int type_nil = 26;
    public const int type_medium = 27;
    public const int type_hair = 28;
    public const int type_mediumDashDot = 29;
    public const int type_mediumDashDotDot = 30;
    public const int type_mediumDashed = 31;
    public const int type_slantDashDot = 32;
    public const int type_thin = 33;
    public const int NIL = 26;
    
    public static readonly Border DEFAULT_NONE = new Border(0, 0);
    
    private ColorProperty color;
    private java.lang.Boolean frame;
    private java.lang.Boolean shadow;
    /// <summary>
    /// Boxed so null can mean not given; getSpaceOrDefault turns a null space into 0.
    /// </summary>
    private java.lang.Integer space;
    private int width;
    protected internal int type;
    /// <summary>
    /// Raw style name; when non-empty it takes precedence over type in getDocxBorderType and
    /// getXlsxBorderType.
    /// </summary>
    private string val;
    private static string[] wordTypeNames = new string[]{"none", "single", "thick", "double", "dotted", "dashed", "dotDash", "dotDotDash", "triple", "thinThickSmallGap", "thickThinSmallGap", "thinThickThinSmallGap", "thinThickMediumGap", "thickThinMediumGap", "thinThickThinMediumGap", "thinThickLargeGap", "thickThinLargeGap", "thinThickThinLargeGap", "wave", "doubleWave", "dashSmallGap", "dashDotStroked", "threeDEmboss", "threeDEngrave", "outset", "inset", "nil"};
    private static string[] excelTypeNames = new string[]{"none", "", "thick", "double", "dotted", "dashed", "dashDot", "dashDotDot", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "medium", "hair", "mediumDashDot", "mediumDashDotDot", "mediumDashed", "slantDashDot", "thin"};
    
    public static int stringToBorderType(string str)
        {
        int i;
        // C# string == compares contents. The Word table is searched first, so a name in both
        // tables, such as "thick", resolves to its Word index, while names only in the Excel
        // table, such as "medium" or "thin", give their Excel index.
        for (i = 0; i < wordTypeNames.Length; i++) if (wordTypeNames[i] == str) return i;
        for (i = 0; i < excelTypeNames.Length; i++) if (excelTypeNames[i] == str) return i;
        
        // Unknown names end here with -1, a value no type constant uses.
        TRAP.trap();
        return -1;
        }
    
    [System.Obsolete]
    public Border(int type, int width)
        {
        color = ColorProperty.BLACK;
        frame = null;
        shadow = null;
        space = null;
        val = null;
        this.type = type;
        this.width = width;
        }
    
    [System.Obsolete]
    public Border(int type, int width, ColorProperty color)
        {
        this.type = type;
        this.width = width;
        this.color = color;
        
        frame = null;
        shadow = null;
        space = null;
        val = null;
        }
    
    public Border(Border src)
        {
        // The copy refers to the same color object as src.
        color = src.color;
        val = src.val;
        frame = src.frame;
        shadow = src.shadow;
        space = src.space;
        width = src.width;
        type = src.type;
        }
    
    [System.Obsolete]
    public Border(string val, int width, ColorProperty color, java.lang.Boolean frame, java.lang.Boolean shadow, java.lang.Integer space)
        {
        this.val = val;
        // The type code is looked up from the name, while val keeps the name itself for output.
        type = stringToBorderType(val);
        this.width = width;
        this.color = color;
        
        this.frame = frame;
        this.shadow = shadow;
        this.space = space;
        }
    
    [System.Obsolete]
    public Border(int type, int width, ColorProperty color, java.lang.Boolean frame, java.lang.Boolean shadow, java.lang.Integer space)
        {
        this.type = type;
        this.width = width;
        this.color = color;
        
        this.frame = frame;
        this.shadow = shadow;
        this.space = space;
        
        val = null;
        }
    
    public Border(int type, string val, int width, ColorProperty color, java.lang.Boolean frame, java.lang.Boolean shadow, java.lang.Integer space)
        {
        this.type = type;
        this.val = val;
        this.width = width;
        this.color = color;
        
        this.frame = frame;
        this.shadow = shadow;
        this.space = space;
        }
    
    public virtual int getType()
        {
        return type;
        }
    
    public virtual int getWidthTwips()
        {
        return width;
        }
    
    public static Border fromTwips(int type, int twips, ColorProperty color)
        {
        return new Border(type, twips, color);
        }
    
    public static Border fromEmus(int type, int emus, ColorProperty color)
        {
        return new Border(type, Convert.emuToTwips(emus), color);
        }
    
    public virtual string getDocxBorderType()
        {
        // Order: the stored name, then the Word name for the type, then "single"; e.g. type_thin
        // (33) lies past the 27-entry Word table and comes back as "single".
        if (val != null && val.Length > 0) return val;
        if (0 <= type && type < wordTypeNames.Length) return wordTypeNames[type];
        return "single";
        }
    
    public static Border fromDocx(string val, int width, ColorProperty color, java.lang.Boolean frame, java.lang.Boolean shadow, java.lang.Integer space)
        {
        // DOCX sizes are eighths of a point and a point is 20 twips; type_dashSmallGap has the
        // value 20, so size 4 becomes 4 * 20 / 8 = 10 twips, integer division dropping any
        // remainder.
        return new Border(val, width * type_dashSmallGap / 8, color, frame, shadow, space);
        }
    
    public virtual Border dupWithOverrides(java.lang.Integer typeNew, java.lang.Integer width, ColorProperty color)
        {
        return dupWithOverrides(typeNew, width, color, false);
        }
    
    public virtual Border dupWithOverrides(java.lang.Integer typeNew, java.lang.Integer width, ColorProperty color, bool makeVisible)
        {
        // Each argument replaces its field only when given, and width must also be above 0. With
        // makeVisible, an omitted type on a NONE border becomes type_single. The three-value
        // constructor is used, so frame, shadow, space and val are not carried over.
        return new Border((typeNew != null) ? typeNew.intValue() : ((type != 0 || !makeVisible) ? type : 1), (width != null && width.intValue() > 0) ? width.intValue() : this.width, (color != null) ? color : this.color);
        }
    
    public virtual Border dupWithOverrides(java.lang.Integer type, java.lang.Integer width, ColorProperty color, java.lang.Boolean frame, java.lang.Boolean shadow, java.lang.Integer space)
        {
        // Unlike the four-argument form, a given width of 0 is accepted; val is not carried over
        // because this constructor clears it.
        return new Border((type != null) ? type.intValue() : this.type, (width != null) ? width.intValue() : this.width, (color != null) ? color : this.color, (frame != null) ? frame : this.frame, (shadow != null) ? shadow : this.shadow, (space != null) ? space : this.space);
        }
    
    public virtual bool isNil()
        {
        // NONE and NIL both count as no line here; isNone matches NONE alone.
        return ((type == NIL) || (type == NONE));
        }
    
    public virtual bool isNone()
        {
        return (type == NONE);
        }
    
    public virtual void setType(int type)
        {
        this.type = type;
        }
    
    public virtual string getVal()
        {
        return val;
        }
    
    public virtual int getWidth8ths()
        {
        // Reverses fromDocx with +1 before integer division: 10 twips gives 11 * 8 / 20 = 4
        // eighths, and 2 twips gives 1.
        return (width + 1) * 8 / type_dashSmallGap;
        }
    
    public virtual int getWidthEmus()
        {
        return Convert.twipsToEmu(width);
        }
    
    public virtual float getWidthPoints()
        {
        // 20 twips per point, so 30 twips gives 1.5.
        return (float) width / 20;
        }
    
    public virtual string getWidthXlsx()
        {
        // Checked before width, so a double border is "double" whatever its width.
        if (getType() == type_double) return "double";
        
        // Width bands in twips: up to 19 (the value of type_doubleWave) is thin, 57 and above is
        // thick, and between, e.g. 20 twips, is medium.
        if (getWidthTwips() <= type_doubleWave) return "thin";
        if (getWidthTwips() >= 57) return "thick";
        return "medium";
        }
    
    public virtual int getTrueWidthTwips()
        {
        // Space taken by all strokes: double counts three times the stored width, triple five
        // times, and NONE or NIL count 0 whatever the width; e.g. width 10 double gives 30.
        switch (type)
            {
            case NONE:
            case NIL:
                return 0;
            
            case type_double:
                return 3 * width;
            
            case type_triple:
                return 5 * width;
            }
        
        return width;
        }
    
    public virtual bool isMultiLined()
        {
        switch (type)
            {
            case type_double:
            case type_triple:
                return true;
            }
        
        return false;
        }
    
    public virtual java.lang.Boolean isFrame()
        {
        return frame;
        }
    
    public virtual java.lang.Boolean isShadow()
        {
        return shadow;
        }
    
    public virtual java.lang.Integer getSpace()
        {
        return space;
        }
    
    public virtual int getSpaceOrDefault()
        {
        return (space != null) ? space.intValue() : 0;
        }
    
    public virtual ColorProperty getColor()
        {
        return color;
        }
    
    public virtual string getXlsxBorderType()
        {
        // Same order as getDocxBorderType, but the Excel name is tried before the Word name and an
        // empty Excel entry falls through; e.g. type_single has an empty Excel entry and yields
        // "single".
        if (val != null && val.Length > 0) return val;
        if (0 <= type && type < excelTypeNames.Length && excelTypeNames[type].Length > 0) return excelTypeNames[type];
        if (0 <= type && type < wordTypeNames.Length) return wordTypeNames[type];
        
        // Reached only with a null or empty val and a type outside both tables.
        TRAP.trap();
        return "none";
        }
    
    public virtual int getBorderWeight(Theme theme, int numLinesInBorder)
        {
        // A border with no line or zero width weighs 0 whatever its color.
        if (type == NONE || type == NIL || width == 0) return 0;
        RgbColor color = getColor().getRgbColor(theme, null);
        // Builds one comparable int: type times width is shifted highest, to bit 25, then type at
        // bit 20, then terms from the theme-resolved red, green and blue channels, all combined
        // with OR.
        return type * width << 25 | type << 20 | (1020 - color.getRed() + color.getBlue() + color.getGreen() * 2) << 10 |
               (765 - color.getBlue() + color.getGreen() * 2) << 8 | (255 - color.getGreen());
        }
    
    public override bool equals(object o)
        {
        if (this == o) return true;
        if (o == null || GetType() != o.GetType()) return false;
        
        Border border = (Border) o;
        
        // Every field takes part, val included, so a border built from a name differs from one of
        // the same type built from a code.
        if (width != border.width) return false;
        if (type != border.type) return false;
        if (color != null ? !color.equals(border.color) : border.color != null) return false;
        if (frame != null ? !frame.equals(border.frame) : border.frame != null) return false;
        if (shadow != null ? !shadow.equals(border.shadow) : border.shadow != null) return false;
        if (space != null ? !space.equals(border.space) : border.space != null) return false;
        if (val != null ? !val.Equals(border.val) : border.val != null) return false;
        
        return true;
        }
    
    public override int hashCode()
        {
        // Uses the same seven fields as equals, so equal borders hash alike.
        int result;
        result = (color != null ? color.hashCode() : 0);
        result = 31 * result + (frame != null ? frame.hashCode() : 0);
        result = 31 * result + (shadow != null ? shadow.hashCode() : 0);
        result = 31 * result + (space != null ? space.hashCode() : 0);
        result = 31 * result + width;
        result = 31 * result + type;
        result = 31 * result + (val != null ? java.lang.String.instancehelper_hashCode(val) : 0);
        return result;
        }
    
    public override string toString()
        {
        return new java.lang.StringBuilder().append(getDocxBorderType()).append(":").append(width).append(":").append(color).toString();
        }
    
    public virtual Border scale(double pct)
        {
        // A zero-width border comes back as this same instance; otherwise a new border keeps every
        // field but the scaled width.
        if (width == 0) return this;
        return new Border(type, val, Element.scaleWidth(width, pct), color, frame, shadow, space);
        }
    }
}
