/*
 * Converts sizes between twips, pixels, points and half-points for HTML output, using 1440 twips
 * per inch and 20 twips per point.
 */
using System;
using IKVM.Attributes;
using j = java;

namespace net.obteren.format.htm {
public class HtmlFontSizeConverters : java.lang.Object {
    
    [LineNumberTable(new byte[] {159, 167, 99, 98, 176, 100, 130})]
    public static int TwipsToPixels(int twips, int screenDPI) {
        if (twips == 0) {
            return 0;
        } else {
            // Adding 720, half of 1440, rounds to the nearest pixel: 15 twips at 96 DPI gives
            // (1440 + 720) / 1440 = 1. Any nonzero input that rounds below one pixel becomes 1.
            int pixels = (twips * screenDPI + 720) / 1440;
            if (pixels < 1) {
                pixels = 1;
            }
            return pixels;
        }
    }

    [LineNumberTable(new byte[] {159, 181, 127, 24, 112, 102, 116, 134, 98, 106})]
    public static string TwipsToPts(int twips) {
        double wholePoints = twips / 20;
        int remainder = twips % 20;
        double points = wholePoints + 0.1 * (remainder / 2) + 0.1 * ((twips & 1) == 0 ? 0 : 5);
        if (points < 1.0 && points > 0.0) {
            return "1pt";
        }
        if (points > -1.0 && points < 0.0) {
            return "-1pt";
        }
        int sign = 1;
        if (points < 0.0) {
            sign = -1;
        }
        // The text is built from integers: 251 twips gives "12." plus 11 / 2 = 5 plus "5", which
        // is "12.55pt".
        string wholePart = j.lang.Integer.toString(twips / 20) + '.';
        int absTwips = sign * twips;
        int absRemainder = absTwips % 20;
        string fractionPart = j.lang.Integer.toString(absRemainder / 2) + ((twips & 1) == 0 ? "" : "5") + "pt";
        return wholePart + fractionPart;
    }

    
    [LineNumberTable(17)]
    public HtmlFontSizeConverters() {
    }

    [LineNumberTable(19)]
    public static int PixelsToHalfPoints(int pixels) {
        // Each pixel is 0.75 points, so 16 pixels gives 12 points, which is 24 half-points.
        return j.lang.Math.round((float) (pixels * 0.75f) * 2f);
    }
}
}
