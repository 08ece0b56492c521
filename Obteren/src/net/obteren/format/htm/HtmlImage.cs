/*
 * Maps image file extensions to integer type codes and back, and derives MIME strings from those
 * codes. Each HtmlImage instance forwards its name, type, stream and write flag to one
 * HtmlImageInternal, created by the constructor. The static methods need no instance.
 * stringToTypeNoError and stringToType accept a file name or a bare extension. typeToStr and
 * mimeString accept only codes 1 to 12.
 */
using IKVM.Attributes;
using java.io;
using java.lang;

namespace net.obteren.format.htm {
public class HtmlImage : java.lang.Object {
    /// <summary>
    /// Codes 1 to 9 are bitmap and metafile formats and 10 to 12 are rendered formats. 0 marks a
    /// type that is not recognized.
    /// </summary>
    public const int BITMAP_UNKNOWN = 0;
    public const int BITMAP_PNG = 1;
    public const string BITMAP_PNG_STR = "png";
    public const int BITMAP_JPG = 2;
    public const int BITMAP_TIF = 3;
    public const int BITMAP_BMP = 4;
    public const int BITMAP_GIF = 5;
    public const int BITMAP_WMF = 6;
    public const int BITMAP_WMZ = 7;
    public const int BITMAP_EMF = 8;
    public const int BITMAP_EMZ = 9;
    public const int RENDER_SVG = 10;
    public const string RENDER_SVG_STR = "svg";
    public const int RENDER_PDF = 11;
    public const int RENDER_EPS = 12;
    /// <summary>
    /// Set only by the constructors. Every instance getter and setter reads or writes through it.
    /// </summary>
    internal HtmlImageInternal img;
    
    /// <summary>
    /// Maps a bitmap type constant back to its extension. Any value outside 1 to 12, including
    /// BITMAP_UNKNOWN, throws IllegalArgumentException.
    /// </summary>
    [LineNumberTable(new byte[] {160, 163, 159, 27, 134, 134, 134, 134, 134, 134, 134, 134, 134, 134, 134, 134})]
    public static string typeToStr(int type) {
        switch (type) {
            case BITMAP_PNG:
                return "png";
            case BITMAP_JPG:
                return "jpg";
            case BITMAP_TIF:
                return "tif";
            case BITMAP_BMP:
                return "bmp";
            case BITMAP_GIF:
                return "gif";
            case BITMAP_WMF:
                return "wmf";
            case BITMAP_WMZ:
                return "wmz";
            case BITMAP_EMF:
                return "emf";
            case BITMAP_EMZ:
                return "emz";
            case RENDER_SVG:
                return "svg";
            case RENDER_PDF:
                return "pdf";
            case RENDER_EPS:
                return "eps";
            default:
                string message = "Unknown file type: " + type;
                throw new java.lang.IllegalArgumentException(message);
        }
    }

    [LineNumberTable(new byte[] {160, 122, 105, 100, 107, 136, 122, 98, 109, 98, 109, 99, 109, 98, 122, 98, 109, 98, 122, 98, 109, 98, 109, 98, 109, 99, 109, 99, 109, 131})]
    public static int stringToTypeNoError(string ext) {
        // Everything up to and including the last dot is dropped, so "scan.Tiff" and "Tiff" both
        // become "tiff". Lowercasing makes the match case-insensitive.
        int lastDot = ext.LastIndexOf('.');
        if (lastDot != -1) {
            ext = ext.Substring(lastDot + 1);
        }
        string lowerCase = ext.ToLower();
        // The aliases dib, jpeg and tiff map to the same codes as bmp, jpg and tif. typeToStr
        // returns only the short forms, so a round trip can change the extension.
        if (lowerCase == "bmp" || lowerCase == "dib") {
            return BITMAP_BMP;
        }
        if (lowerCase == "emf") {
            return BITMAP_EMF;
        }
        if (lowerCase == "emz") {
            return BITMAP_EMZ;
        }
        if (lowerCase == "gif") {
            return BITMAP_GIF;
        }
        if (lowerCase == "jpg" || lowerCase == "jpeg") {
            return BITMAP_JPG;
        }
        if (lowerCase == "png") {
            return BITMAP_PNG;
        }
        if (lowerCase == "tif" || lowerCase == "tiff") {
            return BITMAP_TIF;
        }
        if (lowerCase == "wmf") {
            return BITMAP_WMF;
        }
        if (lowerCase == "wmz") {
            return BITMAP_WMZ;
        }
        if (lowerCase == "svg") {
            return RENDER_SVG;
        }
        if (lowerCase == "pdf") {
            return RENDER_PDF;
        }
        // An unrecognized extension returns BITMAP_UNKNOWN and does not throw.
        return lowerCase == "eps" ? RENDER_EPS : BITMAP_UNKNOWN;
    }

    /// <summary>
    /// Only the WMF, WMZ, EMF and EMZ types count as metafiles.
    /// </summary>
    public static bool isMetafile(int bitmapType) {
        return bitmapType == BITMAP_WMF || bitmapType == BITMAP_WMZ || bitmapType == BITMAP_EMF || bitmapType == BITMAP_EMZ;
    }

    [LineNumberTable(new byte[] {160, 109, 103, 99, 127, 6})]
    public static int stringToType(string ext) {
        // The throwing form of stringToTypeNoError. Callers that must reject unknown extensions
        // use it.
        int type = HtmlImage.stringToTypeNoError(ext);
        if (type == BITMAP_UNKNOWN) {
            string message = "unknown bitmap type " + ext;
            throw new java.lang.IllegalArgumentException(message);
        }
        return type;
    }

    
    [LineNumberTable(173)]
    public virtual string getName() {
        return this.img.getName();
    }

    [LineNumberTable(317)]
    public virtual string mimeString() {
        // JPG, TIF and SVG need explicit MIME subtypes because their extensions differ from the
        // subtype. Any other code uses its extension, so PNG gives image/png. A type that was
        // never set is 0, and typeToStr then throws.
        int type = this.getBitmapType();
        if (type == BITMAP_JPG) {
            return "image/jpeg";
        }
        if (type == BITMAP_TIF) {
            return "image/tiff";
        }
        if (type == RENDER_SVG) {
            return "image/svg+xml";
        }
        return "image/" + HtmlImage.typeToStr(type);
    }

    [LineNumberTable(310)]
    public virtual bool didWrite() {
        return this.img.didWrite();
    }

    
    /// <summary>
    /// Both choices write to an in-memory stream. The embedded form leaves the name null and the
    /// other sets it to an empty string.
    /// </summary>
    [LineNumberTable(new byte[] {159, 102, 130, 104, 108})]
    public HtmlImage(bool embedded) {
        this.img = new HtmlImageInternal(embedded);
    }

    [LineNumberTable(201)]
    public virtual int getBitmapType() {
        return this.img.getBitmapType();
    }

    
    /// <summary>
    /// Gives an empty name and an in-memory ByteArrayOutputStream that getStream exposes.
    /// </summary>
    [LineNumberTable(new byte[] {75, 136, 107})]
    public HtmlImage() {
        this.img = new HtmlImageInternal();
    }

    
    /// <summary>
    /// Image data is written to the caller's stream under the given name.
    /// </summary>
    [LineNumberTable(new byte[] {89, 136, 109})]
    public HtmlImage(string fileName, OutputStream fileStream) {
        this.img = new HtmlImageInternal(fileName, fileStream);
    }

    
    /// <summary>
    /// No stream is attached, so getStream returns null.
    /// </summary>
    [LineNumberTable(new byte[] {101, 136, 108})]
    public HtmlImage(string fileName) {
        this.img = new HtmlImageInternal(fileName);
    }

    /// <summary>
    /// Must be called before mimeString, because no constructor sets a type.
    /// </summary>
    [LineNumberTable(new byte[] {160, 77, 110})]
    public virtual void setBitmapType(int typ) {
        this.img.setBitmapType(typ);
    }

    [LineNumberTable(213)]
    public virtual OutputStream getStream() {
        return this.img.getStream();
    }
}
}
