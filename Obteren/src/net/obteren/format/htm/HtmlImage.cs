using IKVM.Attributes;
using java.io;
using java.lang;

namespace net.obteren.format.htm {
public class HtmlImage : java.lang.Object {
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
    internal HtmlImageInternal img;
    
    /// <summary>
    /// Maps a bitmap type constant back to its extension. Any value outside 1 to 12, including
    /// BITMAP_UNKNOWN, throws IllegalArgumentException.
    /// </summary>
    [LineNumberTable(new byte[] {160, 163, 159, 27, 134, 134, 134, 134, 134, 134, 134, 134, 134, 134, 134, 134})]
    public static string typeToStr(int type) {
        switch (type) {
            case 1:
                return "png";
            case 2:
                return "jpg";
            case 3:
                return "tif";
            case 4:
                return "bmp";
            case 5:
                return "gif";
            case 6:
                return "wmf";
            case 7:
                return "wmz";
            case 8:
                return "emf";
            case 9:
                return "emz";
            case 10:
                return "svg";
            case 11:
                return "pdf";
            case 12:
                return "eps";
            default:
                string message = "Unknown file type: " + type;
                throw new java.lang.IllegalArgumentException(message);
        }
    }

    [LineNumberTable(new byte[] {160, 122, 105, 100, 107, 136, 122, 98, 109, 98, 109, 99, 109, 98, 122, 98, 109, 98, 122, 98, 109, 98, 109, 98, 109, 99, 109, 99, 109, 131})]
    public static int stringToTypeNoError(string ext) {
        int num = ext.LastIndexOf('.');
        if (num != -1) {
            ext = ext.Substring(num + 1);
        }
        string lowerCase = ext.ToLower();
        if (lowerCase == "bmp" || lowerCase == "dib") {
            return 4;
        }
        if (lowerCase == "emf") {
            return 8;
        }
        if (lowerCase == "emz") {
            return 9;
        }
        if (lowerCase == "gif") {
            return 5;
        }
        if (lowerCase == "jpg" || lowerCase == "jpeg") {
            return 2;
        }
        if (lowerCase == "png") {
            return 1;
        }
        if (lowerCase == "tif" || lowerCase == "tiff") {
            return 3;
        }
        if (lowerCase == "wmf") {
            return 6;
        }
        if (lowerCase == "wmz") {
            return 7;
        }
        if (lowerCase == "svg") {
            return 10;
        }
        if (lowerCase == "pdf") {
            return 11;
        }
        return lowerCase == "eps" ? 12 : 0;
    }

    /// <summary>
    /// Only the WMF, WMZ, EMF and EMZ types count as metafiles.
    /// </summary>
    public static bool isMetafile(int bitmapType) {
        return bitmapType == 6 || bitmapType == 7 || bitmapType == 8 || bitmapType == 9;
    }

    [LineNumberTable(new byte[] {160, 109, 103, 99, 127, 6})]
    public static int stringToType(string ext) {
        int num = HtmlImage.stringToTypeNoError(ext);
        if (num == 0) {
            string message = "unknown bitmap type " + ext;
            throw new java.lang.IllegalArgumentException(message);
        }
        return num;
    }

    
    [LineNumberTable(173)]
    public virtual string getName() {
        return this.img.getName();
    }

    [LineNumberTable(317)]
    public virtual string mimeString() {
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

    
    [LineNumberTable(new byte[] {159, 102, 130, 104, 108})]
    public HtmlImage(bool embedded) {
        this.img = new HtmlImageInternal(embedded);
    }

    [LineNumberTable(201)]
    public virtual int getBitmapType() {
        return this.img.getBitmapType();
    }

    
    [LineNumberTable(new byte[] {75, 136, 107})]
    public HtmlImage() {
        this.img = new HtmlImageInternal();
    }

    
    [LineNumberTable(new byte[] {89, 136, 109})]
    public HtmlImage(string fileName, OutputStream fileStream) {
        this.img = new HtmlImageInternal(fileName, fileStream);
    }

    
    [LineNumberTable(new byte[] {101, 136, 108})]
    public HtmlImage(string fileName) {
        this.img = new HtmlImageInternal(fileName);
    }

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
