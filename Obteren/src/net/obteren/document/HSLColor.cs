/*
 * Holds a colour as hue, saturation and luminance, normally each a fraction from 0 to 1. The
 * colour comes from an RgbColor or from raw values, and getRGBColor turns it back into an
 * RgbColor. The RgbColor constructor scales the channels to 0..1, and the private ctor derives the
 * three values and clamps them to 0..1. The float constructor stores its arguments unchanged.
 * Between construction and getRGBColor, tint, shade and the apply methods rewrite lum or sat in
 * place, so the order of those calls changes the result. Only ctor and applySatModRestricted
 * clamp; the other modifiers can leave values outside 0..1.
 */
#pragma warning disable 109, 1591


namespace net.obteren.document
{
    public class HSLColor : java.lang.Object
    {
        /// <summary>
        /// Hue as a fraction of the full circle, as ctor derives it: 0 and 1 are both red, 1/6
        /// yellow, 1/3 green.
        /// </summary>
        internal double hue;

        internal double sat;

        internal double lum;

        /// <summary>
        /// Shared logger, set once in the static constructor; used only to report arithmetic
        /// failures caught in ctor.
        /// </summary>
        private static net.obteren.env.Logger log;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 174, 104, 127, 28 })]
        public HSLColor(net.obteren.document.RgbColor clr) 
            //throws java.lang.ArithmeticException
        {
            // Divides each channel by 255 so ctor works on 0..1; a channel of 255 becomes 1.0 and
            // 128 becomes about 0.502.
            ctor(clr.getRed() / 255d, clr.getGreen() / 255d, clr.getBlue() / 255d);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 85, 111, 121 })]
        public virtual void tintForChartThemes(double tintPercent) 
            
        {
            // Same blend as tint: the percent is capped at 1 but not floored, then lum is pulled
            // toward 1 by the weight 1 - percent. With lum 0.5 and percent 0.4 the result is 0.2 +
            // 0.6 = 0.8.
            tintPercent = java.lang.Math.min(tintPercent, 1d);
            lum = lum * tintPercent + (1d - tintPercent);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 94, 111, 112 })]
        public virtual void shade(double shadePercent) 
            
        {
            // The factor is capped at 1, so a value above 1 cannot lighten; lum is scaled toward
            // 0, so lum 0.8 with 0.5 gives 0.4.
            shadePercent = java.lang.Math.min(shadePercent, 1d);
            lum = lum * shadePercent;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 107, 103, 103, 103, 103, 127, 37, 236, 71, 115, 107, 109, 104, 104, 107, 104, 104, 191, 5, 99, 99, 99, 133, 99, 99, 99, 130, 99, 99, 99, 130, 99, 99, 99, 130, 99, 99, 99, 130, 99, 99, 195 })]
        public virtual net.obteren.document.RgbColor getRGBColor() 
            
        {
            // Every channel starts at lum, so when high is not positive, as with lum 0, the result
            // is a grey of that luminance.
            double hueSixths = hue;
            double red = lum;
            double green = lum;
            double blue = lum;
            // high is the largest channel of the result: lum*(1+sat) for dark colours and
            // lum+sat-lum*sat for light ones. low below is its mirror 2*lum-high, which keeps lum
            // midway between them.
            double high = lum <= 0.5 ? lum * (1d + sat) : lum + sat - lum * sat;
            if (high > 0d)
            {
                double low = lum + lum - high;
                // Because saturation is (high-low)/high, the step below equals
                // (high-low)*fraction, the distance travelled across one sextant.
                double saturation = (high - low) / high;
                hueSixths = hueSixths * 6d;
                // A hue of exactly 1 becomes 6 here and wraps to sextant 0, which is how ctor's
                // value of 1.0 for pure red turns back into red.
                if (hueSixths >= 6d)
                {
                    hueSixths -= 6d;
                }
                // Truncation gives the sextant index; the remainder is the position inside that
                // sextant.
                int sextant = IKVM.Runtime.ByteCodeHelper.d2i(hueSixths);
                double fraction = hueSixths - sextant;
                double step = high * saturation * fraction;
                double rising = low + step;
                double falling = high - step;
                // Each sextant fixes one channel at high and one at low, and moves the third up or
                // down. Trace for lum 0.5, sat 1, hue 0: high is 1, low is 0 and step is 0, so
                // case 0 gives red 1, green 0, blue 0.
                switch (sextant)
                {
                    case 0:
                        red = high;
                        green = rising;
                        blue = low;
                        break;
                    case 1:
                        red = falling;
                        green = high;
                        blue = low;
                        break;
                    case 2:
                        red = low;
                        green = high;
                        blue = rising;
                        break;
                    case 3:
                        red = low;
                        green = falling;
                        blue = high;
                        break;
                    case 4:
                        red = rising;
                        green = low;
                        blue = high;
                        break;
                    case 5:
                        red = high;
                        green = low;
                        blue = falling;
                        break;
                }
            }
            // Each channel is multiplied by 255 and truncated rather than rounded, so 0.5 gives
            // 127; the products are not clamped here.
            return new net.obteren.document.RgbColor(IKVM.Runtime.ByteCodeHelper.d2i(red * 255d), IKVM.Runtime.ByteCodeHelper.d2i(green * 255d), IKVM.Runtime.ByteCodeHelper.d2i(blue * 255d));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 74, 103, 106, 105, 106 })]
        public virtual void setTintPercentage(string _tint) 
            
        {
            int tintValue = java.lang.Integer.parseInt(_tint);
            // The string is an integer in thousandths of a percent: "50000" gives fraction 0.5,
            // which is passed to tint() as the blend amount. A non-numeric string throws
            // NumberFormatException.
            float fraction = tintValue / 100000f;
            tint(fraction);
        }

        public virtual void applyLumMod(int mod) 
        {
            // mod is in units of 1/100000, so 75000 scales lum by 0.75, with no clamping. Order
            // with applyLumOff matters: from lum 0.5, mod 75000 then off 25000 gives 0.625, while
            // the reverse gives 0.5625.
            lum = lum * mod / 100000d;
        }

        [IKVM.Attributes.LineNumberTable(new byte[] { 160, 118, 122 })]
        public virtual void applyLumOff(int off) 
        {
            // Adds off/100000 to lum, so 20000 adds 0.2; lum can end up above 1 or below 0.
            lum = lum + off / 100000d;
        }

        /// <summary>
        /// Like applySatMod, but the product is clamped to 0..1: sat 0.8 with mod 150000 gives 1.2,
        /// which is stored as 1.
        /// </summary>
        public virtual void applySatModRestricted(int mod) 
        {
            double newSat = sat * mod / 100000d;
            if (newSat < 0d)
            {
                sat = 0d;
            }
            else if (newSat > 1d)
            {
                sat = 1d;
            }
            else
            {
                sat = newSat;
            }
        }

        [IKVM.Attributes.LineNumberTable(new byte[] { 160, 161, 122 })]
        public virtual void applySatOff(int off) 
        {
            // Adds off/100000 to sat without clamping, so repeated calls can push it outside 0..1.
            sat = sat + off / 100000d;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 69, 111, 121 })]
        public virtual void tint(double tintPercent) 
            
        {
            // Capping at 1 keeps the weight 1 - tintPercent from going negative; a percent of 1
            // leaves lum unchanged and 0 makes it 1.
            tintPercent = java.lang.Math.min(tintPercent, 1d);
            lum = lum * tintPercent + (1d - tintPercent);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 179, 230, 69, 108, 108, 140, 107, 106, 107, 106, 116, 141, 108, 133, 101, 104, 141, 223, 20, 108, 133, 104, 105, 105, 133, 159, 5, 133, 223, 4, 159, 6, 151, 109, 108, 109, 108, 109, 108, 109, 108, 109, 108, 109, 108, 109, 223, 8, 226, 61, 98, 127, 62, 136 })]
        private void ctor(double red, double green, double blue) 
            
        {
            double max = 0d;
            hue = 0d;
            sat = 0d;
            lum = 0d;
            try
            {
                max = java.lang.Math.max(red, green);
                max = java.lang.Math.max(max, blue);
                double min = java.lang.Math.min(red, green);
                min = java.lang.Math.min(min, blue);
                // lum is the midpoint of the largest and smallest channel, so 1,0,0 gives 0.5.
                lum = (min + max) / 2d;
                // A non-positive midpoint is treated as black: lum is forced to 0 and hue and sat
                // keep the 0 set above.
                if (lum <= 0d)
                {
                    lum = 0d;
                    return;
                }
                double delta = max - min;
                sat = delta;
                // A zero spread means grey, so sat and hue stay 0. Otherwise sat is delta over
                // max+min when dark, or over 2-max-min when light; for 1,0,0 that is 1/1 = 1.
                if (sat > 0d)
                {
                    sat = sat / (lum <= 0.5 ? max + min : 2d - max - min);
                }
                else
                {
                    sat = 0d;
                    return;
                }
                // These divisions run only after delta is known to be positive; each distance is 0
                // for the largest channel and 1 for the smallest.
                double redDist = (max - red) / delta;
                double greenDist = (max - green) / delta;
                double blueDist = (max - blue) / delta;
                // The branch picks the sextant from which channel is largest and whether the
                // middle channel differs from min. Traces: 1,0,0 gives 5+1 = 6, so hue 1.0; 0,1,0
                // gives 1+1 = 2, so hue 1/3; 1,1,0 gives 1-0 = 1, so hue 1/6.
                if (red == max)
                {
                    hue = green != min ? 1d - greenDist : 5d + blueDist;
                }
                else if (green == max)
                {
                    hue = blue != min ? 3d - blueDist : 1d + redDist;
                }
                else
                {
                    hue = red != min ? 5d - redDist : 3d + greenDist;
                }
                // Sixths become a fraction of the circle, and the checks that follow clamp hue,
                // lum and sat to 0..1.
                hue = hue / 6d;
                if (hue < 0d)
                {
                    hue = 0d;
                }
                if (hue > 1d)
                {
                    hue = 1d;
                }
                if (lum < 0d)
                {
                    lum = 0d;
                }
                if (lum > 1d)
                {
                    lum = 1d;
                }
                if (sat < 0d)
                {
                    sat = 0d;
                }
                if (sat > 1d)
                {
                    sat = 1d;
                }
            }
            catch (System.Exception ex)
            {
                // Non-arithmetic exceptions are rethrown untouched; arithmetic ones are logged as
                // a warning with some of the inputs and then rethrown, so the caller still sees
                // the failure.
                java.lang.ArithmeticException arithmetic = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.ArithmeticException>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (arithmetic == null)
                {
                    throw;
                }
                log.warn(new java.lang.StringBuilder().append("r=").append(red).append(", g=").append(getRGBColor()).append(", v=").append(max).append(", b=").append(blue).toString(), arithmetic);
                throw;
            }
        }
        
        
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 58, 104, 106, 106, 106 })]
        public HSLColor(float h, float s, float l) 
            
        {
            // Stores the values as given with no conversion or clamping; getRGBColor reads hue on
            // the same 0..1 scale that ctor produces.
            hue = h;
            lum = l;
            sat = s;
        }

        public virtual double getLuminance() 
        {
            return lum;
        }

        public virtual void applySatMod(int mod) 
        {
            // Scales sat by mod/100000 without clamping; applySatModRestricted is the clamped
            // form.
            sat = sat * mod / 100000d;
        }

        [IKVM.Attributes.LineNumberTable(30)]
        static HSLColor()
        {
            log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<net.obteren.document.HSLColor>.Value);
        }
        
    }
}
