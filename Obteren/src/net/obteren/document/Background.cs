/*
 * Describes the fill behind a document element: a pattern number from the constants below, a
 * pattern colour and a background colour, a shading amount in hundredths of a percent, a source
 * value string, an optional picInd, and optional gradient geometry with a list of colour stops.
 * Two constructors parse text: one takes word-processor shading values with colours, and the other
 * takes spreadsheet pattern names. The rest store their arguments directly, copy another fill, or
 * set up a shading-only or gradient fill. getDocxVal turns pattern and shading back into a
 * word-processor value, isNull decides whether anything is painted, and getAsSolidColor resolves
 * both colours against a Theme and blends them by shading into one RgbColor. Every instance field
 * except colorBackground is marked final, so altered fills come from dupWithOverrides or the copy
 * constructor.
 */
namespace net.obteren.document {
    using System;
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;
    /// <summary>
    /// Marked serializable both for .NET and as java.io.Serializable. The ISerializable members
    /// near the end of the class carry the field data in both directions.
    /// </summary>
    [Serializable()]
    [Implements(new string[] {
            "java.io.Serializable"})]
    public sealed class Background : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable {
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        public static void __clinit() {
        }
        // A shared empty fill built by the parameterless constructor. Its pattern is NONE, shading
        // is 0 and both colours are WHITE, so isNull reports true for it.
        [Modifiers(Modifiers.Public | Modifiers.Static)]
        public static Background DEFAULT_NONE;
        // -1 means no fill. isNull treats this value, or a null pattern, as empty before it looks
        // at anything else.
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int NONE = -1;
        // 0 is the pattern for a solid fill and also for every percentage shading ("pct15",
        // "pct-25"). docxValueToPattern returns it for names it does not know.
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int SOLID = 0;
        // Values 1 to 6 are the thin hatches, and 7 to 12 are the dark hatches in the same order,
        // so each dark value is its thin value plus 6. getDocxVal maps exactly the values 1 to 12
        // to names.
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int HORZ = 1;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int VERT = 2;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int FWD_DIAG = 3;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int BACK_DIAG = 4;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int CROSS = 5;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int DIAG_CROSS = 6;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int DK_HORZ = 7;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int DK_VERT = 8;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int DK_FWD_DIAG = 9;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int DK_BACK_DIAG = 10;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int DK_CROSS = 11;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int DK_DIAG_CROSS = 12;
        // 13 and 14 are set only by the spreadsheet names darkTrellis and lightTrellis. getDocxVal
        // has no name for them and handles them through the shading checks.
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int DK_TRELLIS = 13;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int TRELLIS = 14;
        // The gradient-geometry constructor sets this pattern. No other parsing branch produces
        // it.
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int GRADIENT = 15;
        // Unlike NONE, a CLEAR fill is not empty from its pattern alone; isNull also inspects both
        // colours.
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public const int CLEAR = 16;
        // The hatch colour. getRgbPattern resolves it with white as the second argument to
        // getRgbColor.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private ColorProperty colorPattern;
        // The background colour. getRgbBackground resolves it with black as the second argument to
        // getRgbColor, and getAsSolidColor reads its channels for the background share of the
        // blend.
        private ColorProperty colorBackground;
        // Holds the source text. For word-processor stripes and crosses this is the camel-case
        // form; otherwise it is the text as given, including spreadsheet names. isNull compares it
        // with "none".
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string val;
        // Measured in hundredths of a percent, so 10000 is 100% and 2500 is 25%. It is null for
        // hatch patterns, for the word-processor "none" value and for gradients. The spreadsheet
        // gray names set it while leaving the pattern at -1.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Integer shadingPercent;
        // Holds one of the constants above. Constructors that take it as an argument store it
        // unchecked and may leave it null, and isNull then reports true.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Integer backPattern;
        // Only constructors that take picInd as an argument, the copy constructor and
        // dupWithOverrides give it a value. Every parsing constructor leaves it null.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Integer picInd;
        // A list of GradientStop objects. It is null unless the fill came from the
        // gradient-geometry constructor, from the 13-argument constructor with a list, or from a
        // copy of such a fill.
        [Signature("Ljava/util/List<Lnet/obteren/document/Background$GradientStop;>;")]
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.util.List gradientStops;
        // Stored exactly as passed. This class never parses or checks the gradient type string.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string gradientType;
        // A boxed Double, so null can mean unset. It is stored as passed and takes part only in
        // equals, hashCode and its getter.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Double gradientDegree;
        // The four edge values (left, top, right, bottom) are boxed Doubles like the degree. Each
        // one is null on every non-gradient fill.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Double gradientLeft;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Double gradientTop;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Double gradientRight;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private java.lang.Double gradientBottom;
        // Stores the six arguments as given, with no check that backPattern agrees with val. Every
        // gradient field stays null, and the shorter dupWithOverrides builds its result through
        // this constructor.
        [LineNumberTable(new byte[] {
            160, 76, 104, 103, 103, 103, 104, 104, 136, 103,
            103, 127, 20}), MethodImpl(MethodImplOptions.NoInlining)]
        public Background(ColorProperty colorPattern, ColorProperty colorBackground, string val, java.lang.Integer shadingPercent, java.lang.Integer backPattern, java.lang.Integer picInd) {
            this.colorPattern = colorPattern;
            this.colorBackground = colorBackground;
            this.val = val;
            this.shadingPercent = shadingPercent;
            this.backPattern = backPattern;
            this.picInd = picInd;
            this.gradientStops = null;
            this.gradientType = null;
            this.gradientDegree = null;
            this.gradientLeft = null;
            this.gradientTop = null;
            this.gradientRight = null;
            this.gradientBottom = null;
        }
        
        // Stores every argument as given. The stops list reference is kept rather than copied, so
        // whoever still holds that list can change this fill's stops.
        [LineNumberTable(new byte[] {
            160, 117, 104, 103, 103, 103, 104, 104, 104, 104, 
            104, 104, 104, 104, 104, 104}), MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lnet/obteren/document/ColorProperty;Lnet/obteren/document/ColorProperty;" +
            "Ljava/lang/String;Ljava/lang/Integer;Ljava/lang/Integer;Ljava/lang/Integer;Ljav" +
            "a/util/List<Lnet/obteren/document/Background$GradientStop;>;Ljava/lang/String" +
            ";Ljava/lang/Double;Ljava/lang/Double;Ljava/lang/Double;Ljava/lang/Double;Ljava/l" +
            "ang/Double;)V")]
        public Background(ColorProperty colorPattern, ColorProperty colorBackground, string val, java.lang.Integer shadingPercent, java.lang.Integer backPattern, java.lang.Integer picInd, java.util.List gradientStops, string gradientType, java.lang.Double gradientDegree, java.lang.Double gradientLeft, java.lang.Double gradientTop, java.lang.Double gradientRight, java.lang.Double gradientBottom) {
            this.colorPattern = colorPattern;
            this.colorBackground = colorBackground;
            this.val = val;
            this.shadingPercent = shadingPercent;
            this.backPattern = backPattern;
            this.picInd = picInd;
            this.gradientStops = gradientStops;
            this.gradientType = gradientType;
            this.gradientDegree = gradientDegree;
            this.gradientLeft = gradientLeft;
            this.gradientTop = gradientTop;
            this.gradientRight = gradientRight;
            this.gradientBottom = gradientBottom;
        }
        
        // Supplies the background share for getAsSolidColor.
        [LineNumberTable(new byte[] {
            162, 74, 104, 98}), MethodImpl(MethodImplOptions.NoInlining)]
        public RgbColor getRgbBackground(Theme theme) {

            if (colorBackground == null) {
                return null;
            }
            // Returns null when there is no background colour. Otherwise the colour is resolved
            // against the theme.
            return colorBackground.getRgbColor(theme, RgbColor.black);
        }
        
        // The hatch-colour counterpart of getRgbBackground. It passes white instead of black as
        // the second argument.
        [LineNumberTable(new byte[] {
            162, 50, 104, 98}), MethodImpl(MethodImplOptions.NoInlining)]
        public RgbColor getRgbPattern(Theme theme) {

            if (colorPattern == null) {
                return null;
            }
            return colorPattern.getRgbColor(theme, RgbColor.white);
        }
        
        // Boxed so that null can mean no shading. getDocxVal unboxes it through this getter.
        public java.lang.Integer getShadingPercent() {
            return shadingPercent;
        }
        
        // Because shading is 0 rather than null, getDocxVal on this fill returns "clear": pattern
        // -1 skips the twelve hatch branches and then meets the zero-shading check.
        [LineNumberTable(new byte[] {
            97, 104, 107, 107, 103, 108, 108, 135, 103, 103, 
            127, 20}), MethodImpl(MethodImplOptions.NoInlining)]
        public Background() {
            this.colorPattern = ColorProperty.WHITE;
            this.colorBackground = ColorProperty.WHITE;
            this.val = null;
            // The default fill is NONE (-1) with white colours, so isNull reports true.
            // DEFAULT_NONE is built from this.
            this.shadingPercent = java.lang.Integer.valueOf(0);
            this.backPattern = java.lang.Integer.valueOf(-1);
            this.picInd = null;
            this.gradientStops = null;
            this.gradientType = null;
            this.gradientDegree = null;
            this.gradientLeft = null;
            this.gradientTop = null;
            this.gradientRight = null;
            this.gradientBottom = null;
        }
        
        // For example, new Background(2500) makes a 25% shade with pattern 0. getDocxVal then
        // skips the hatch branches, finds 2500 is neither 0 nor 10000, and returns "pct" +
        // 2500/100 = "pct25".
        [LineNumberTable(new byte[] {
            114, 104, 107, 107, 103, 108, 108, 135, 103, 103, 
            127, 20}), MethodImpl(MethodImplOptions.NoInlining)]
        public Background(int shadingPercent) {
            this.colorPattern = ColorProperty.BLACK;
            this.colorBackground = ColorProperty.BLACK;
            this.val = null;
            this.shadingPercent = java.lang.Integer.valueOf(shadingPercent);
            // A shading-only fill: the pattern is SOLID and both colours are BLACK, so the blend
            // depends on shadingPercent alone.
            this.backPattern = java.lang.Integer.valueOf(0);
            this.picInd = null;
            this.gradientStops = null;
            this.gradientType = null;
            this.gradientDegree = null;
            this.gradientLeft = null;
            this.gradientTop = null;
            this.gradientRight = null;
            this.gradientBottom = null;
        }
        
        // Behaves like the six-argument constructor with picInd left null.
        [LineNumberTable(new byte[] {
            127, 104, 103, 103, 103, 104, 104, 135, 103, 103, 
            127, 20}), MethodImpl(MethodImplOptions.NoInlining)]
        public Background(ColorProperty colorPattern, ColorProperty colorBackground, string val, java.lang.Integer shadingPercent, java.lang.Integer backPattern) {
            this.colorPattern = colorPattern;
            this.colorBackground = colorBackground;
            this.val = val;
            this.shadingPercent = shadingPercent;
            this.backPattern = backPattern;
            this.picInd = null;
            this.gradientStops = null;
            this.gradientType = null;
            this.gradientDegree = null;
            this.gradientLeft = null;
            this.gradientTop = null;
            this.gradientRight = null;
            this.gradientBottom = null;
        }

        // isNull is false for this fill when it is first built. Its pattern is 15 and val is null,
        // so none of the four checks in isNull succeeds.
        [LineNumberTable(new byte[] {
            160, 98, 104, 103, 103, 103, 103, 109, 135, 107, 
            103, 103, 103, 104, 104, 104}), MethodImpl(MethodImplOptions.NoInlining)]
        public Background(string gradientType, java.lang.Double gradientDegree, java.lang.Double gradientLeft, java.lang.Double gradientTop, java.lang.Double gradientRight, java.lang.Double gradientBottom) {
            this.colorPattern = null;
            this.colorBackground = null;
            this.val = null;
            this.shadingPercent = null;
            // A gradient fill has no colours or shading. Its stops start as an empty list that is
            // filled in afterwards.
            this.backPattern = java.lang.Integer.valueOf(GRADIENT);
            this.picInd = null;
            this.gradientStops = new java.util.ArrayList();
            this.gradientType = gradientType;
            this.gradientDegree = gradientDegree;
            this.gradientLeft = gradientLeft;
            this.gradientTop = gradientTop;
            this.gradientRight = gradientRight;
            this.gradientBottom = gradientBottom;
        }

        // Reads a word-processor shading value. Every branch copies the two colour arguments
        // unchanged; only val, pattern and shading depend on the text. For example,
        // "thin-diag-stripe" gives pattern 4 with val "thinDiagStripe" and null shading, while
        // "pct-25" gives pattern 0 with shading 2500.
        [LineNumberTable(new byte[] {
            160, 139, 136, 103, 103, 159, 20, 109, 103, 103, 
            103, 135, 108, 108, 129, 109, 103, 103, 103, 135, 
            109, 108, 129, 109, 103, 103, 103, 135, 108, 112, 
            129, 122, 103, 103, 103, 135, 108, 107, 129, 122, 
            103, 103, 103, 135, 108, 107, 129, 122, 103, 103, 
            103, 135, 109, 107, 129, 122, 103, 103, 103, 135, 
            109, 107, 129, 122, 103, 103, 103, 135, 109, 107, 
            129, 122, 103, 103, 103, 135, 109, 107, 129, 122, 
            103, 103, 103, 135, 108, 107, 129, 122, 103, 103, 
            103, 135, 108, 107, 129, 122, 103, 103, 103, 135, 
            108, 107, 129, 122, 103, 103, 103, 135, 108, 107, 
            129, 122, 103, 103, 103, 135, 108, 107, 129, 122, 
            103, 103, 103, 135, 108, 107, 129, 109, 103, 103, 
            103, 108, 135, 109, 111, 129, 109, 103, 103, 135, 
            108, 135, 109, 111, 161, 112, 103, 103, 103, 103, 
            108, 103}), MethodImpl(MethodImplOptions.NoInlining)]
        public Background(string val, ColorProperty colorPattern, ColorProperty colorBackground) {
            // The gradient fields are set first, because every branch below leaves them empty.
            this.gradientStops = null;
            this.gradientType = null;
            this.gradientDegree = null;
            this.gradientLeft = null;
            this.gradientTop = null;
            this.gradientRight = null;
            this.gradientBottom = null;

            // Parses a word-processor shading value. Both the dashed and camel-case spellings are
            // accepted. For the stripe and cross patterns, val is stored in camel case so
            // getDocxVal and docxValueToPattern can map it back.
            if (java.lang.String.instancehelper_equals(val, "nil")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                this.val = val;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(-1);
                // "nil" stores the pattern as -1, so isNull reports true whatever the colours are.
                shadingPercent = java.lang.Integer.valueOf(0);
            }
            else if (java.lang.String.instancehelper_equals(val, "clear")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                this.val = val;
                picInd = null;
                // "clear" keeps shading at 0. getDocxVal relies on this to write "clear" back out.
                backPattern = java.lang.Integer.valueOf(CLEAR);
                shadingPercent = java.lang.Integer.valueOf(0);
            }
            else if (java.lang.String.instancehelper_equals(val, "solid")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                this.val = val;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(0);
                // A solid fill stores 10000, which is a full 100% in hundredths of a percent.
                shadingPercent = java.lang.Integer.valueOf(10000);
            }
            else if (java.lang.String.instancehelper_equals(val, "horz-stripe") || java.lang.String.instancehelper_equals(val, "horzStripe")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                shadingPercent = null;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(DK_HORZ);
                this.val = "horzStripe";
            }
            else if (java.lang.String.instancehelper_equals(val, "vert-stripe") || java.lang.String.instancehelper_equals(val, "vertStripe")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                shadingPercent = null;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(DK_VERT);
                this.val = "vertStripe";
            }
            else if (java.lang.String.instancehelper_equals(val, "reverse-diag-stripe") || java.lang.String.instancehelper_equals(val, "reverseDiagStripe")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                shadingPercent = null;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(DK_FWD_DIAG);
                this.val = "reverseDiagStripe";
            }
            else if (java.lang.String.instancehelper_equals(val, "diag-stripe") || java.lang.String.instancehelper_equals(val, "diagStripe")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                shadingPercent = null;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(DK_BACK_DIAG);
                this.val = "diagStripe";
            }
            else if (java.lang.String.instancehelper_equals(val, "horz-cross") || java.lang.String.instancehelper_equals(val, "horzCross")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                shadingPercent = null;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(DK_CROSS);
                this.val = "horzCross";
            }
            else if (java.lang.String.instancehelper_equals(val, "diag-cross") || java.lang.String.instancehelper_equals(val, "diagCross")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                shadingPercent = null;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(DK_DIAG_CROSS);
                this.val = "diagCross";
            }
            else if (java.lang.String.instancehelper_equals(val, "thin-horz-stripe") || java.lang.String.instancehelper_equals(val, "thinHorzStripe")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                shadingPercent = null;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(HORZ);
                this.val = "thinHorzStripe";
            }
            else if (java.lang.String.instancehelper_equals(val, "thin-vert-stripe") || java.lang.String.instancehelper_equals(val, "thinVertStripe")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                shadingPercent = null;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(VERT);
                this.val = "thinVertStripe";
            }
            else if (java.lang.String.instancehelper_equals(val, "thin-reverse-diag-stripe") || java.lang.String.instancehelper_equals(val, "thinReverseDiagStripe")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                shadingPercent = null;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(FWD_DIAG);
                this.val = "thinReverseDiagStripe";
            }
            else if (java.lang.String.instancehelper_equals(val, "thin-diag-stripe") || java.lang.String.instancehelper_equals(val, "thinDiagStripe")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                shadingPercent = null;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(BACK_DIAG);
                this.val = "thinDiagStripe";
            }
            else if (java.lang.String.instancehelper_equals(val, "thin-horz-cross") || java.lang.String.instancehelper_equals(val, "thinHorzCross")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                shadingPercent = null;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(CROSS);
                this.val = "thinHorzCross";
            }
            else if (java.lang.String.instancehelper_equals(val, "thin-diag-cross") || java.lang.String.instancehelper_equals(val, "thinDiagCross")) {
                this.colorPattern = colorPattern;
                this.colorBackground = colorBackground;
                shadingPercent = null;
                picInd = null;
                backPattern = java.lang.Integer.valueOf(DIAG_CROSS);
                this.val = "thinDiagCross";
            }
            else {
                // Holds the whole-number percent parsed from the text after the prefix, before it
                // is scaled by 100.
                int percent;
                // "pct-" must be tested before "pct", because every "pct-" value also starts with
                // "pct" and would fall into the wrong branch.
                if (java.lang.String.instancehelper_startsWith(val, "pct-")) {
                    this.colorPattern = colorPattern;
                    this.colorBackground = colorBackground;
                    this.val = val;
                    backPattern = java.lang.Integer.valueOf(0);
                    picInd = null;
                    // Word-processor "pct-" values hold a whole percent after the dash. It is
                    // stored times 100, so "pct-25" gives 2500. Like plain "pct", this branch sets
                    // the pattern to SOLID.
                    percent = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(val, 4));
                    shadingPercent = java.lang.Integer.valueOf(percent * 100);
                }
                else if (java.lang.String.instancehelper_startsWith(val, "pct")) {
                    this.colorPattern = colorPattern;
                    this.colorBackground = colorBackground;
                    this.val = val;
                    backPattern = java.lang.Integer.valueOf(0);
                    picInd = null;
                    // Plain "pct" values give the percent right after the prefix, so "pct15" gives
                    // 1500 and sets the pattern to SOLID. parseInt throws on a suffix that is not
                    // a number.
                    percent = java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(val, 3));
                    shadingPercent = java.lang.Integer.valueOf(percent * 100);
                }
                else {
                    // Any value not matched above has to be "none"; the assertion checks this
                    // before the fields are filled in.
                    net.obteren.util.AssertException._assert(java.lang.String.instancehelper_equals(val, "none"));
                    this.colorPattern = colorPattern;
                    this.colorBackground = colorBackground;
                    this.val = val;
                    shadingPercent = null;
                    // A "none" value gets pattern SOLID with null shading. isNull still reports
                    // true for it through the val check, even when colours are given.
                    backPattern = java.lang.Integer.valueOf(0);
                    picInd = null;
                }
            }
        }
        
        // Reads a spreadsheet pattern name. val keeps the name exactly as given, including unknown
        // names, so getVal returns the spreadsheet name and not a word-processor value.
        [LineNumberTable(new byte[] {
            161, 76, 136, 107, 107, 103, 135, 103, 103, 159,
            20, 120, 108, 103, 161, 109, 108, 112, 129, 109,
            109, 103, 161, 109, 108, 112, 161, 109, 109, 103,
            161, 109, 108, 103, 161, 109, 109, 103, 161, 109,
            109, 103, 161, 109, 108, 103, 161, 109, 108, 112,
            161, 109, 108, 112, 161, 109, 108, 103, 161, 109,
            108, 112, 161, 109, 108, 103, 161, 109, 108, 103,
            161, 109, 109, 103, 161, 109, 108, 103, 161, 109,
            108, 103, 161, 109, 108, 112, 161, 103, 108}), MethodImpl(MethodImplOptions.NoInlining)]
        public Background(string patternType) {
            // Both colours start as BLACK. The caller is expected to swap in the real colours
            // afterwards, for example with dupWithOverrides.
            this.colorPattern = ColorProperty.BLACK;
            this.colorBackground = ColorProperty.BLACK;
            this.val = patternType;
            this.picInd = null;
            this.gradientStops = null;
            this.gradientType = null;
            this.gradientDegree = null;
            this.gradientLeft = null;
            this.gradientTop = null;
            this.gradientRight = null;
            this.gradientBottom = null;
            // Parses a spreadsheet pattern name. A null, empty or "none" name, and any unknown
            // name, give pattern -1 with no shading, so isNull is true for them.
            if ((patternType == null) || java.lang.String.instancehelper_equals(patternType, "") || java.lang.String.instancehelper_equals(patternType, "none")) {
                backPattern = java.lang.Integer.valueOf(-1);
                shadingPercent = null;
            }
            else if (java.lang.String.instancehelper_equals(patternType, "solid")) {
                backPattern = java.lang.Integer.valueOf(0);
                shadingPercent = java.lang.Integer.valueOf(10000);
            }
            else if (java.lang.String.instancehelper_equals(patternType, "darkDown")) {
                backPattern = java.lang.Integer.valueOf(DK_FWD_DIAG);
                shadingPercent = null;
            }
            else if (java.lang.String.instancehelper_equals(patternType, "darkGray")) {
                // The gray names become shading percentages with no hatch: gray0625 gives 625
                // (6.25%), gray125 gives 1250, lightGray 2500, mediumGray 5000 and darkGray 7500.
                backPattern = java.lang.Integer.valueOf(-1);
                shadingPercent = java.lang.Integer.valueOf(7500);
            }
            else if (java.lang.String.instancehelper_equals(patternType, "darkGrid")) {
                backPattern = java.lang.Integer.valueOf(DK_CROSS);
                shadingPercent = null;
            }
            else if (java.lang.String.instancehelper_equals(patternType, "darkHorizontal")) {
                backPattern = java.lang.Integer.valueOf(DK_HORZ);
                shadingPercent = null;
            }
            else if (java.lang.String.instancehelper_equals(patternType, "darkTrellis")) {
                backPattern = java.lang.Integer.valueOf(DK_TRELLIS);
                shadingPercent = null;
            }
            else if (java.lang.String.instancehelper_equals(patternType, "darkUp")) {
                backPattern = java.lang.Integer.valueOf(DK_BACK_DIAG);
                shadingPercent = null;
            }
            else if (java.lang.String.instancehelper_equals(patternType, "darkVertical")) {
                backPattern = java.lang.Integer.valueOf(DK_VERT);
                shadingPercent = null;
            }
            else if (java.lang.String.instancehelper_equals(patternType, "gray0625")) {
                // Like the other gray names, this one leaves the pattern at -1. isNull checks the
                // pattern first, so it reports true for every gray fill even though shading is
                // set.
                backPattern = java.lang.Integer.valueOf(-1);
                shadingPercent = java.lang.Integer.valueOf(625);
            }
            else if (java.lang.String.instancehelper_equals(patternType, "gray125")) {
                backPattern = java.lang.Integer.valueOf(-1);
                shadingPercent = java.lang.Integer.valueOf(1250);
            }
            else if (java.lang.String.instancehelper_equals(patternType, "lightDown")) {
                backPattern = java.lang.Integer.valueOf(FWD_DIAG);
                shadingPercent = null;
            }
            else if (java.lang.String.instancehelper_equals(patternType, "lightGray")) {
                backPattern = java.lang.Integer.valueOf(-1);
                shadingPercent = java.lang.Integer.valueOf(2500);
            }
            else if (java.lang.String.instancehelper_equals(patternType, "lightGrid")) {
                backPattern = java.lang.Integer.valueOf(CROSS);
                shadingPercent = null;
            }
            else if (java.lang.String.instancehelper_equals(patternType, "lightHorizontal")) {
                backPattern = java.lang.Integer.valueOf(HORZ);
                shadingPercent = null;
            }
            else if (java.lang.String.instancehelper_equals(patternType, "lightTrellis")) {
                backPattern = java.lang.Integer.valueOf(TRELLIS);
                shadingPercent = null;
            }
            else if (java.lang.String.instancehelper_equals(patternType, "lightUp")) {
                backPattern = java.lang.Integer.valueOf(BACK_DIAG);
                shadingPercent = null;
            }
            else if (java.lang.String.instancehelper_equals(patternType, "lightVertical")) {
                backPattern = java.lang.Integer.valueOf(VERT);
                shadingPercent = null;
            }
            else if (java.lang.String.instancehelper_equals(patternType, "mediumGray")) {
                backPattern = java.lang.Integer.valueOf(-1);
                shadingPercent = java.lang.Integer.valueOf(5000);
            }
            else {
                shadingPercent = null;
                backPattern = java.lang.Integer.valueOf(-1);
            }
        }
        
        // Makes a field-for-field copy of src. src must not be null, because every field is read
        // from it. Colours and boxed values are shared references.
        [LineNumberTable(new byte[] {
            161, 209, 136, 108, 108, 108, 108, 108, 140, 104,
            152, 103, 108, 108, 108, 108, 108, 108}), MethodImpl(MethodImplOptions.NoInlining)]
        public Background(Background src) {
            this.colorPattern = src.colorPattern;
            this.colorBackground = src.colorBackground;
            this.val = src.val;
            this.shadingPercent = src.shadingPercent;
            this.backPattern = src.backPattern;
            this.picInd = src.picInd;
            // The stops list is copied so the two fills do not share one list. The stop objects
            // themselves are shared, and their fields are final.
            if (src.gradientStops != null) {
                this.gradientStops = new java.util.ArrayList(src.gradientStops);
            }
            else {
                this.gradientStops = null;
            }
            this.gradientType = src.gradientType;
            this.gradientDegree = src.gradientDegree;
            this.gradientLeft = src.gradientLeft;
            this.gradientTop = src.gradientTop;
            this.gradientRight = src.gradientRight;
            this.gradientBottom = src.gradientBottom;
        }

        // For example, new Background("darkGrid").dupWithOverrides(red, white, null, null, null,
        // null) keeps pattern 11 and null shading, replaces both BLACK colours, and keeps val as
        // "darkGrid".
        [LineNumberTable(606), MethodImpl(MethodImplOptions.NoInlining)]
        public Background dupWithOverrides(ColorProperty colorPattern, ColorProperty colorBackground, string val, java.lang.Integer shadingPercent, java.lang.Integer backPattern, java.lang.Integer picInd) {
            // A null argument keeps the current value, so these overrides can never clear a field
            // back to null. This overload always drops every gradient field.
            return new Background((colorPattern == null) ? this.colorPattern : colorPattern, (colorBackground == null) ? this.colorBackground : colorBackground, (val == null) ? this.val : val, (shadingPercent == null) ? this.shadingPercent : shadingPercent, (backPattern == null) ? this.backPattern : backPattern, (picInd == null) ? this.picInd : picInd);
        }
        
        // Passing an empty list replaces the stops with an empty copy. Passing null keeps the
        // current list, so this overload cannot set the stops back to null.
        [LineNumberTable(624), Signature("(Lnet/obteren/document/ColorProperty;Lnet/obteren/document/ColorProperty;" +
            "Ljava/lang/String;Ljava/lang/Integer;Ljava/lang/Integer;Ljava/lang/Integer;Ljav" +
            "a/util/List<Lnet/obteren/document/Background$GradientStop;>;Ljava/lang/String" +
            ";Ljava/lang/Double;Ljava/lang/Double;Ljava/lang/Double;Ljava/lang/Double;Ljava/l" +
            "ang/Double;)Lnet/obteren/document/Background;"), MethodImpl(MethodImplOptions.NoInlining)]
        public Background dupWithOverrides(ColorProperty colorPattern, ColorProperty colorBackground, string val, java.lang.Integer shadingPercent, java.lang.Integer backPattern, java.lang.Integer picInd, java.util.List gradientStops, string gradientType, java.lang.Double gradientDegree, java.lang.Double gradientLeft, java.lang.Double gradientTop, java.lang.Double gradientRight, java.lang.Double gradientBottom) {

            // A given stops list is copied, so later changes the caller makes to that list do not
            // reach the new fill. When no list is given, the current list is passed to the
            // constructor and is shared as it stands.
            return new Background((colorPattern == null) ? this.colorPattern : colorPattern, (colorBackground == null) ? this.colorBackground : colorBackground, (val == null) ? this.val : val, (shadingPercent == null) ? this.shadingPercent : shadingPercent, (backPattern == null) ? this.backPattern : backPattern, (picInd == null) ? this.picInd : picInd, (gradientStops == null) ? this.gradientStops : new java.util.ArrayList(gradientStops), (gradientType == null) ? this.gradientType : gradientType, (gradientDegree == null) ? this.gradientDegree : gradientDegree, (gradientLeft == null) ? this.gradientLeft : gradientLeft, (gradientTop == null) ? this.gradientTop : gradientTop, (gradientRight == null) ? this.gradientRight : gradientRight, (gradientBottom == null) ? this.gradientBottom : gradientBottom);
        }
        
        // Reports whether the fill paints nothing. A CLEAR fill with non-auto colours is not null,
        // while the NONE, nil, unknown-spreadsheet and gray fills all are, because their pattern
        // is -1.
        [LineNumberTable(new byte[] {
            162, 19, 118, 98, 125, 98, 122, 194, 127, 6,
            127, 8, 121, 98}), MethodImpl(MethodImplOptions.NoInlining)]
        public bool isNull() {

            // A missing or -1 pattern always counts as no fill. The checks are ordered from the
            // cheapest to the most specific.
            if ((backPattern == null) || (backPattern.intValue() == -1)) {
                return true;
            }
            // A SOLID pattern with neither colour set has nothing to paint.
            if ((backPattern.intValue() == 0) && (colorBackground == null) && (colorPattern == null)) {
                return true;
            }
            // This catches the word-processor "none" value, whose pattern is SOLID and so passes
            // the earlier checks.
            if (((val != null)) && java.lang.String.instancehelper_equals(val, "none")) {
                return true;
            }
            // A clear fill counts as empty only when both colours are present and both are set to
            // auto.
            if ((((backPattern != null)) && (backPattern.intValue() == CLEAR) && ((colorBackground != null)) && ((colorBackground.getRgbProperty() != null)) && colorBackground.getRgbProperty().isAuto() && ((colorPattern != null)) && ((colorPattern.getRgbProperty() != null)) && colorPattern.getRgbProperty().isAuto())) {
                return true;
            }
            return false;
        }
        
        public ColorProperty getColorPattern() {
            return colorPattern;
        }
        
        public ColorProperty getColorBackground() {
            return colorBackground;
        }
        
        // This is the only setter. colorBackground is the one non-final field, so a fill already
        // placed in a hashed collection would change its hash if this is called.
        public void setColorBackground(ColorProperty background) {
            colorBackground = background;
        }
        
        // For example, a white background (255) with a black pattern at shading 2500 gives red =
        // 255 - 637500/10000 = 255 - 63 = 192 from the background and 0 from the pattern, so the
        // result is 192 on each channel. At 10000 the background share is 0, and the pattern keeps
        // every channel whole.
        [LineNumberTable(new byte[] {
            162, 87, 104, 119, 118, 118, 151, 123, 104, 126, 
            126, 223, 1}), MethodImpl(MethodImplOptions.NoInlining)]
        public RgbColor getAsSolidColor(Theme theme, net.obteren.document.element.ElementChar nextChar) {

            // The background colour is needed here: the channel reads below run on it with no null
            // check, so a fill with no background colour cannot be flattened.
            RgbColor rgbColor = getRgbBackground(theme);
            // When shading is null the weight is 1 out of 10000, so the background is kept almost
            // whole and the pattern contributes almost nothing.
            int shading = (shadingPercent == null) ? 1 : shadingPercent.intValue();
            // Shading is in hundredths of a percent (10000 = 100%). The background keeps (10000 -
            // shading)/10000 of each channel; for example red 200 at 2500 keeps 200 - 50 = 150.
            int red = rgbColor.getRed() - ((rgbColor.getRed() * shading) / 10000);
            int green = rgbColor.getGreen() - ((rgbColor.getGreen() * shading) / 10000);
            int blue = rgbColor.getBlue() - ((rgbColor.getBlue() * shading) / 10000);
            // The pattern is blended in only when both the pattern colour and its toString result
            // are present; otherwise the result is the background share alone.
            if ((colorPattern != null) && (colorPattern.toString() != null)) {
                rgbColor = getRgbPattern(theme);
                // The pattern keeps shading/10000 of each channel, so the two shares add to one whole;
                // for example at 2500, pattern red 100 adds 100 - 75 = 25 to the background's
                // share.
                red += rgbColor.getRed() - ((rgbColor.getRed() * (10000 - shading)) / 10000);
                green += rgbColor.getGreen() - ((rgbColor.getGreen() * (10000 - shading)) / 10000);
                blue += rgbColor.getBlue() - ((rgbColor.getBlue() * (10000 - shading)) / 10000);
            }
            RgbColor.__clinit();
            
            // Each channel is capped at 255. Integer division truncates each share, so the sum of
            // the two shares can fall just short of a full blend.
            return new RgbColor(java.lang.Math.min(255, red), java.lang.Math.min(255, green), java.lang.Math.min(255, blue));
        }
        
        public string getVal() {
            return val;
        }
        
        public java.lang.Integer getBackPattern() {
            return backPattern;
        }
        
        public java.lang.Integer getPicInd() {
            return picInd;
        }
        
        [LineNumberTable(new byte[] {
            162, 145, 159, 37, 134, 134, 134, 134, 134, 134,
            134, 134, 134, 134, 134, 134, 109, 102, 114, 102}), MethodImpl(MethodImplOptions.NoInlining)]
        public string getDocxVal() {
            // Converts the pattern back to a word-processor value. Patterns 1 to 12 map by number.
            // Any other pattern, including NONE, SOLID, both trellis values, GRADIENT and CLEAR,
            // falls through to the shading checks, which unbox shadingPercent and so need it to be
            // non-null there.
            int pattern = backPattern.intValue();
            // Numbers 1 to 9 are tested as literals and 10 to 12 by constant, so both forms give
            // the same twelve names. Each name is the camel-case value that the word-processor
            // constructor stores.
            if (pattern == 1) {
                return "thinHorzStripe";
            }
            else if (pattern == 2) {
                return "thinVertStripe";
            }
            else if (pattern == 3) {
                return "thinReverseDiagStripe";
            }
            else if (pattern == 4) {
                return "thinDiagStripe";
            }
            else if (pattern == 5) {
                return "thinHorzCross";
            }
            else if (pattern == 6) {
                return "thinDiagCross";
            }
            else if (pattern == 7) {
                return "horzStripe";
            }
            else if (pattern == 8) {
                return "vertStripe";
            }
            else if (pattern == 9) {
                return "reverseDiagStripe";
            }
            else if (pattern == DK_BACK_DIAG) {
                return "diagStripe";
            }
            else if (pattern == DK_CROSS) {
                return "horzCross";
            }
            else if (pattern == DK_DIAG_CROSS) {
                return "diagCross";
            }
            else if (getShadingPercent().intValue() == 0) {
                return "clear";
            }
            else if (getShadingPercent().intValue() == 10000) {
                return "solid";
            }
            else {
                // The shading is divided by 100 with truncation, so 1250 gives "pct12" and loses
                // the fraction.
                return new java.lang.StringBuilder().append("pct").append(getShadingPercent().intValue() / 100).toString();
            }
        }
        
        // Inverts the first twelve branches of getDocxVal, so each camel-case name maps to the
        // number that getDocxVal turns back into it. Names such as "clear" or "pct25" are not
        // hatch names, so they also give SOLID, and only shadingPercent keeps them apart.
        [LineNumberTable(new byte[] {
            162, 180, 99, 130, 109, 98, 109, 98, 109, 98, 
            109, 98, 109, 98, 109, 98, 109, 98, 109, 98, 
            109, 99, 109, 99, 109, 99, 109, 163}), MethodImpl(MethodImplOptions.NoInlining)]
        private static int docxValueToPattern(string value) {
            // A null value maps to SOLID, the same result as any unknown name.
            if (value == null) {
                return 0;
            }
            if (java.lang.String.instancehelper_equals(value, "thinHorzStripe")) {
                return HORZ;
            }
            else if (java.lang.String.instancehelper_equals(value, "thinVertStripe")) {
                return VERT;
            }
            else if (java.lang.String.instancehelper_equals(value, "thinReverseDiagStripe")) {
                return FWD_DIAG;
            }
            else if (java.lang.String.instancehelper_equals(value, "thinDiagStripe")) {
                return BACK_DIAG;
            }
            else if (java.lang.String.instancehelper_equals(value, "thinHorzCross")) {
                return CROSS;
            }
            else if (java.lang.String.instancehelper_equals(value, "thinDiagCross")) {
                return DIAG_CROSS;
            }
            else if (java.lang.String.instancehelper_equals(value, "horzStripe")) {
                return DK_HORZ;
            }
            else if (java.lang.String.instancehelper_equals(value, "vertStripe")) {
                return DK_VERT;
            }
            else if (java.lang.String.instancehelper_equals(value, "reverseDiagStripe")) {
                return DK_FWD_DIAG;
            }
            else if (java.lang.String.instancehelper_equals(value, "diagStripe")) {
                return DK_BACK_DIAG;
            }
            else if (java.lang.String.instancehelper_equals(value, "horzCross")) {
                return DK_CROSS;
            }
            else if (java.lang.String.instancehelper_equals(value, "diagCross")) {
                return DK_DIAG_CROSS;
            }
            else {
                return SOLID;
            }
        }
        
        [LineNumberTable(844), MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/List<Lnet/obteren/document/Background$GradientStop;>;")]
        public java.util.List getGradientStops() {
            // Returns a copy so callers cannot change the stops. This throws when gradientStops is
            // null, which is the case for every constructor except the gradient ones.
            return new java.util.ArrayList(gradientStops);
        }
        
        [LineNumberTable(new byte[] {
            162, 227, 108, 100, 148}), MethodImpl(MethodImplOptions.NoInlining)]
        public GradientStop getLastGradientStop() {

            // Like getGradientStops, this needs a non-null stops list. An empty list gives null.
            int stopCount = gradientStops.size();
            // Returns the last element in list order. This class never sorts the stops by
            // position.
            if (stopCount > 0) {
                return (GradientStop)gradientStops.get(stopCount - 1);
            }
            return null;
    }

        // Returns the type string exactly as stored. This class never parses or checks it.
        public string getGradientType() {
            return gradientType;
        }
        
        public java.lang.Double getGradientDegree() {
            return gradientDegree;
        }
        
        public java.lang.Double getGradientLeft() {
            return gradientLeft;
        }
        
        public java.lang.Double getGradientTop() {
            return gradientTop;
        }
        
        public java.lang.Double getGradientRight() {
            return gradientRight;
        }
        
        public java.lang.Double getGradientBottom() {
            return gradientBottom;
        }
        
        [LineNumberTable(new byte[] {
            163, 14, 102, 147, 135, 127, 8, 127, 6, 98,
            127, 8, 127, 6, 98, 127, 8, 127, 8, 127,
            6, 98, 127, 8, 127, 6, 98, 127, 8, 127,
            8, 127, 6, 98, 127, 6, 130}), MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object o) {
            if (this == o) {
                return true;
            }
            // The comparison uses exact runtime types. Every field takes part, including the
            // gradient ones, and this must stay in step with hashCode.
            if ((o == null) || (GetType() != o.GetType())) {
                return false;
            }
            Background background = (Background)o;
            // Each step compares through the field's own equals when this side is non-null, and
            // otherwise requires the other side to be null as well.
            if ((colorPattern != null) ? !colorPattern.equals(background.colorPattern) : (background.colorPattern != null)) {
                return false;
            }
            if ((colorBackground != null) ? !colorBackground.equals(background.colorBackground) : (background.colorBackground != null)) {
                return false;
            }
            if ((val != null) ? !java.lang.String.instancehelper_equals(val, background.val) : (background.val != null)) {
                return false;
            }
            if ((shadingPercent != null) ? !shadingPercent.equals(background.shadingPercent) : (background.shadingPercent != null)) {
                return false;
            }
            if ((backPattern != null) ? !backPattern.equals(background.backPattern) : (background.backPattern != null)) {
                return false;
            }
            if ((picInd != null) ? !picInd.equals(background.picInd) : (background.picInd != null)) {
                return false;
            }
            // Stops are compared as lists in order, using GradientStop.equals. GradientStop
            // declares no equals of its own here.
            if ((gradientStops != null) ? !gradientStops.equals(background.gradientStops) : (background.gradientStops != null)) {
                return false;
            }
            if ((gradientType != null) ? !java.lang.String.instancehelper_equals(gradientType, background.gradientType) : (background.gradientType != null)) {
                return false;
            }
            // java.lang.Double.equals compares bit patterns, so NaN equals NaN while 0.0 and -0.0
            // are not equal.
            if ((gradientDegree != null) ? !gradientDegree.equals(background.gradientDegree) : (background.gradientDegree != null)) {
                return false;
            }
            if ((gradientLeft != null) ? !gradientLeft.equals(background.gradientLeft) : (background.gradientLeft != null)) {
                return false;
            }
            if ((gradientTop != null) ? !gradientTop.equals(background.gradientTop) : (background.gradientTop != null)) {
                return false;
            }
            if ((gradientRight != null) ? !gradientRight.equals(background.gradientRight) : (background.gradientRight != null)) {
                return false;
            }
            return (gradientBottom != null) ? gradientBottom.equals(background.gradientBottom) : (background.gradientBottom == null);
        }
        
        [LineNumberTable(new byte[] {
            163, 44, 119, 124, 124, 124, 124, 124, 124, 124,
            124, 124, 124, 124, 124, 124}), MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode() {
            // This uses the same fields as equals, combined with the usual multiplier of 31, so
            // equal fills always hash alike.
            int result = (colorPattern == null) ? 0 : colorPattern.hashCode();
            result = 31 * result + ((colorBackground == null) ? 0 : colorBackground.hashCode());
            result = 31 * result + ((val == null) ? 0 : java.lang.String.instancehelper_hashCode(val));
            result = 31 * result + ((shadingPercent == null) ? 0 : shadingPercent.hashCode());
            result = 31 * result + ((backPattern == null) ? 0 : backPattern.hashCode());
            result = 31 * result + ((picInd == null) ? 0 : picInd.hashCode());
            // The list hash is built element by element from each stop's hashCode, which
            // GradientStop inherits unchanged. Stops therefore hash alike only when they are the
            // same objects.
            result = 31 * result + ((gradientStops == null) ? 0 : gradientStops.hashCode());
            result = 31 * result + ((gradientType == null) ? 0 : java.lang.String.instancehelper_hashCode(gradientType));
            result = 31 * result + ((gradientDegree == null) ? 0 : gradientDegree.hashCode());
            result = 31 * result + ((gradientLeft == null) ? 0 : gradientLeft.hashCode());
            result = 31 * result + ((gradientTop == null) ? 0 : gradientTop.hashCode());
            result = 31 * result + ((gradientRight == null) ? 0 : gradientRight.hashCode());
            return 31 * result + ((gradientBottom == null) ? 0 : gradientBottom.hashCode());
        }
        
        [LineNumberTable(943), MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString() {
            // Only the colours, val, shading and pattern are printed. Gradient fields and picInd
            // are left out.
            return new java.lang.StringBuilder().append("Background{colorPattern=").append(colorPattern).append(", colorBackground=").append(colorBackground).append(", val=").append(val).append(", shadingPercent=").append(shadingPercent).append(", backPattern=").append(backPattern).append('}').toString();
        }
        
        [LineNumberTable(44)]
        static Background() {
            // The shared default is set up when the type is first used. Its field is not readonly,
            // so it can be replaced.
            DEFAULT_NONE = new Background();
        }
        
        // Lets a Background be passed wherever the runtime's java.io.Serializable type is
        // expected.
        [HideFromJava]
        public static implicit operator java.io.Serializable(Background value) => java.io.Serializable.Cast(value);

        // Writes the fields through the runtime's serialization helper. The protected constructor
        // below reads them back through the matching helper.
        [HideFromJava]
        [System.Security.SecurityCritical]
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            ikvm.@internal.Serialization.writeObject(this, info);
        }
        
        [HideFromJava]
        protected Background(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
            ikvm.@internal.Serialization.readObject(this, info);
        }
        
        // A single colour stop in a gradient, at the given position. Both fields are fixed when
        // the stop is created.
        public sealed class GradientStop : java.lang.Object {
            /// <summary>
            /// Position of the stop, stored as given. Nothing in this class checks its range or
            /// orders the stops by it.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private double position;
            /// <summary>
            /// The stop's colour, kept as a ColorProperty and not resolved to RGB here.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private ColorProperty color;
            
            [LineNumberTable(new byte[] {
                163, 77, 104, 105, 103}), MethodImpl(MethodImplOptions.NoInlining)]
            public GradientStop(double position, ColorProperty color) {
                this.position = position;
                this.color = color;
            }
            
            public double getPosition() {
                return this.position;
            }
            
            public ColorProperty getColor() {
                return color;
            }
        }
    }
}
