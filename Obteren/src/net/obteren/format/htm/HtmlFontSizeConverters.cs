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
            int num = (twips * screenDPI + 720) / 1440;
            if (num < 1) {
                num = 1;
            }
            return num;
        }
    }

    [LineNumberTable(new byte[] {159, 181, 127, 24, 112, 102, 116, 134, 98, 106})]
    public static string TwipsToPts(int twips) {
        double num1 = twips / 20;
        double num2 = 0.1;
        int num5 = twips % 20;
        double num7 = num1 + num2 * (num5 / 2) + 0.1 * ((twips & 1) == 0 ? 0 : 5);
        if (num7 < 1.0 && num7 > 0.0) {
            return "1pt";
        }
        if (num7 > -1.0 && num7 < 0.0) {
            return "-1pt";
        }
        int num8 = 1;
        if (num7 < 0.0) {
            num8 = -1;
        }
        string str1 = j.lang.Integer.toString(twips / 20) + '.';
        int num9 = num8 * twips;
        int num11 = num9 % 20;
        string str2 = j.lang.Integer.toString(num11 / 2) + ((twips & 1) == 0 ? "" : "5") + "pt";
        return str1 + str2;
    }

    
    [LineNumberTable(17)]
    public HtmlFontSizeConverters() {
    }

    [LineNumberTable(19)]
    public static int PixelsToHalfPoints(int pixels) {
        return j.lang.Math.round((float) (pixels * 0.75f) * 2f);
    }
}
}
