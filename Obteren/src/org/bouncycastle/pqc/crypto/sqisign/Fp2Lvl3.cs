/*
 * Arithmetic on elements of the quadratic extension field with u² = −1, stored as Fp2 pairs (re,
 * im) and computed with the base-field routines of FpLvl3. Linear operations split into
 * per-coordinate calls; products, squares, inverses and roots mix the coordinates by the rule u² =
 * −1. Outputs go into Fp2 objects passed in by the caller, and predicates return int masks
 * combined with &. The byte form is 96 bytes: the 48-byte real coordinate followed by the 48-byte
 * imaginary coordinate.
 */
using System;

using java.lang;
using java.math;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    /// <summary>
    /// Fp2 arithmetic functions.
    /// Uses the u^2 + 1 = 0 irreducible polynomial.
    /// </summary>
    [global::IKVM.Attributes.SourceFileAttribute(null)]
    internal sealed class Fp2Lvl3 : global::java.lang.Object
    {
        /// <summary>
        /// Real coordinate at offset 0 and imaginary coordinate at offset 48, the offsets that
        /// encode and decode use.
        /// </summary>
        public const int ENCODED_BYTES = 96;


        /// <summary>
        /// In-place inverse as conjugate over norm: the norm re² + im² is a base-field value, so
        /// only one FpLvl3 inversion is needed. For example, 2 + u has norm 5 and inverse (2 −
        /// u)/5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void inv(Fp2 a)
        {
            var t0 = new Fp();
            var t1 = new Fp();
            FpLvl3.sqr(t0, a.re);
            FpLvl3.sqr(t1, a.im);
            FpLvl3.add(t0, t0, t1);
            FpLvl3.inv(t0);
            FpLvl3.mul(a.re, a.re, t0);
            FpLvl3.mul(a.im, a.im, t0);
            FpLvl3.neg(a.im, a.im);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void setOne(Fp2 a)
        {
            FpLvl3.setOne(a.re);
            FpLvl3.setZero(a.im);
        }

        /// <summary>
        /// Computes a square root of a in place. First, a base-field root of the norm re² + im² is
        /// taken, and isZero(a.im) selects between it and re. Adding re gives t0, and doubling
        /// gives t2, which goes to FpLvl3.progenitor. The returned t1 multiplies t0 to form one
        /// coordinate candidate and multiplies im to form the other.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void sqrt(Fp2 a)
        {
            var t0 = new Fp();
            var t1 = new Fp();
            var t2 = new Fp();
            var t3 = new Fp();

            FpLvl3.sqr(t0, a.re);
            FpLvl3.sqr(t1, a.im);
            FpLvl3.add(t0, t0, t1);
            FpLvl3.sqrt(t0);

            FpLvl3.select(t0, t0, a.re, FpLvl3.isZero(a.im));

            FpLvl3.add(t0, t0, a.re);
            FpLvl3.add(t2, t0, t0);

            FpLvl3.progenitor(t1, t2);

            FpLvl3.mul(t0, t0, t1);
            FpLvl3.mul(t1, t1, a.im);
            // If t2 − (2·t0)² is zero, the pair (t0, t1) is kept; otherwise (t1, −t0) is used,
            // which equals the first pair multiplied by −u.
            FpLvl3.add(t3, t0, t0);

            FpLvl3.sqr(t3, t3);
            FpLvl3.sub(t2, t2, t3);

            var t2Zero = FpLvl3.isZero(t2);

            FpLvl3.neg(t3, t0);
            FpLvl3.copy(t2, t1);
            FpLvl3.select(t2, t2, t0, t2Zero);
            FpLvl3.select(t3, t3, t1, t2Zero);

            var t2IsZ = FpLvl3.isZero(t2);

            // The 48-byte buffer holds one encoded coordinate at a time. −(b & 1) maps the low bit
            // of the first byte to 0 or −1; for example, e[0] = 0x02 gives 0. The imaginary part's
            // bit is used only when the real part is zero. The combined mask chooses between the
            // root and its negation.
            var e = new byte[48];
            FpLvl3.encode(e, 0, t2);
            int sgn0Re = -(((sbyte)e[0]) & 1);
            {
                FpLvl3.encode(e, 0, t3);
            }
            int sgn0Im = -(((sbyte)e[0]) & 1);
            int sgn0 = sgn0Re | (t2IsZ & sgn0Im);

            FpLvl3.neg(t0, t2);
            FpLvl3.select(a.re, t2, t0, sgn0);
            FpLvl3.neg(t0, t3);
            FpLvl3.select(a.im, t3, t0, sgn0);
        }

        /// <summary>
        /// Writes 96 bytes from ai onward.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void encode(byte[] a, int ai, Fp2 b)
        {
            FpLvl3.encode(a, ai, b.re);
            FpLvl3.encode(a, ai + 48, b.im);
        }

        /// <summary>
        /// Uses &amp; on the two masks, so both coordinate comparisons are always evaluated.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isEqual(Fp2 a, Fp2 b)
        {
            return FpLvl3.isEqual(a.re, b.re) & FpLvl3.isEqual(a.im, b.im);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void copy(Fp2 a, Fp2 b)
        {
            FpLvl3.copy(a.re, b.re);
            FpLvl3.copy(a.im, b.im);
        }

        /// <summary>
        /// re² − im² comes from one product (re + im)(re − im), and 2·re·im from another. Because b
        /// is fully read before a is written, this works in place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void sqr(Fp2 a, Fp2 b)
        {
            var t0 = new Fp();
            var t1 = new Fp();
            var t2 = new Fp();
            var t3 = new Fp();

            FpLvl3.add(t0, b.re, b.im);
            FpLvl3.sub(t1, b.re, b.im);
            FpLvl3.mul(t3, b.re, b.im);
            FpLvl3.add(t3, t3, t3);

            FpLvl3.mul(t2, t0, t1);

            FpLvl3.copy(a.re, t2);
            FpLvl3.copy(a.im, t3);
        }

        /// <summary>
        /// Three base-field products in place of four. The cross term is (b.re + b.im)(c.re + c.im)
        /// minus both direct products, and the real part is b.re·c.re − b.im·c.im. Temporaries
        /// allow a to alias b or c. For example, (2 + u)(1 + 3u): t0 = 3·4 = 12, t1 = 3 and t2 = 2,
        /// so im = 7 and re = −1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void mul(Fp2 a, Fp2 b, Fp2 c)
        {
            var t0 = new Fp();
            var t1 = new Fp();
            var t2 = new Fp();
            var t3 = new Fp();

            FpLvl3.add(t0, b.re, b.im);
            FpLvl3.add(t1, c.re, c.im);
            FpLvl3.mul(t0, t0, t1);
            FpLvl3.mul(t1, b.im, c.im);
            FpLvl3.mul(t2, b.re, c.re);
            FpLvl3.sub(t3, t0, t1);
            FpLvl3.sub(t3, t3, t2);
            FpLvl3.sub(t2, t2, t1);

            FpLvl3.copy(a.re, t2);
            FpLvl3.copy(a.im, t3);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Fp2Lvl3()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Fp2 zero()
        {
            return new Fp2();
        }

        /// <summary>
        /// A new object is returned on each call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Fp2 one()
        {
            var one = new Fp2();
            FpLvl3.setOne(one.re);
            return one;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void setZero(Fp2 a)
        {
            FpLvl3.setZero(a.re);
            FpLvl3.setZero(a.im);
        }

        /// <summary>
        /// Stores x + 0·u.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void setSmall(Fp2 a, long x)
        {
            FpLvl3.setSmall(a.re, x);
            FpLvl3.setZero(a.im);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void add(Fp2 a, Fp2 b, Fp2 c)
        {
            FpLvl3.add(a.re, b.re, c.re);
            FpLvl3.add(a.im, b.im, c.im);
        }

        /// <summary>
        /// Only re receives the added one, and im is copied across.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void addOne(Fp2 a, Fp2 b)
        {
            var one = FpLvl3.one();
            FpLvl3.add(a.re, b.re, one);
            FpLvl3.copy(a.im, b.im);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void sub(Fp2 a, Fp2 b, Fp2 c)
        {
            FpLvl3.sub(a.re, b.re, c.re);
            FpLvl3.sub(a.im, b.im, c.im);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void neg(Fp2 a, Fp2 b)
        {
            FpLvl3.neg(a.re, b.re);
            FpLvl3.neg(a.im, b.im);
        }

        /// <summary>
        /// Per-coordinate scaling, since the factor lies in the base field.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void mulSmall(Fp2 a, Fp2 b, long x)
        {
            FpLvl3.mulSmall(a.re, b.re, x);
            FpLvl3.mulSmall(a.im, b.im, x);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void half(Fp2 a, Fp2 b)
        {
            FpLvl3.half(a.re, b.re);
            FpLvl3.half(a.im, b.im);
        }

        /// <summary>
        /// Montgomery batch inversion over x[0..len): prefix products in ix, one call to inv on the
        /// full product, then a backward pass. In that pass, t[i] = t[i−1]·x[len−i] peels off one
        /// factor at a time, so t[i] is the inverse of ix[len−1−i]. Each output is a prefix product
        /// times an inverse prefix, for example x[2] = (x0x1)·1/(x0x1x2) = 1/x2. A zero entry makes
        /// the single product zero, so all entries must be nonzero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void batchedInv(Fp2[] x, int len)
        {
            if (len == 0)
                return;

            var ix = new Fp2[len];
            var t = new Fp2[len];
            for (var i = 0; i < len; i++)
            {
                ix[i] = new Fp2();
                t[i] = new Fp2();
            }

            copy(ix[0], x[0]);
            for (var i = 1; i < len; i++)
                mul(ix[i], ix[i - 1], x[i]);

            var allInv = new Fp2();
            copy(allInv, ix[len - 1]);
            inv(allInv);

            copy(t[0], allInv);
            for (var i = 1; i < len; i++)
                mul(t[i], t[i - 1], x[len - i]);

            copy(x[0], t[len - 1]);
            for (var i = 1; i < len; i++)
                mul(x[i], ix[i - 1], t[len - i - 1]);
        }

        /// <summary>
        /// Scans k from its lowest bit, multiplying r by the current power xx on set bits and
        /// squaring xx after each bit. The branch on k's bits makes the timing depend on k. For
        /// example, k = 6 (binary 110) gives r = x²·x⁴ = x⁶, and k = 0 gives r = 1. Because x is
        /// copied into xx, r may be x.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void powVartime(Fp2 r, Fp2 x, BigInteger k)
        {
            var xx = new Fp2();

            copy(xx, x);
            setOne(r);

            var len = k.bitLength();
            for (var i = 0; i < len; i++)
            {
                if (k.testBit(i))
                    mul(r, r, xx);
                sqr(xx, xx);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isZero(Fp2 a)
        {
            return FpLvl3.isZero(a.re) & FpLvl3.isZero(a.im);
        }

        /// <summary>
        /// Checks re against one and im against zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isOne(Fp2 a)
        {
            var one = FpLvl3.one();
            return FpLvl3.isEqual(a.re, one) & FpLvl3.isZero(a.im);
        }

        /// <summary>
        /// Squareness in the extension reduces to squareness of the norm in the base field, so a
        /// single FpLvl3.isSquare call answers it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isSquare(Fp2 a)
        {
            var t0 = new Fp();
            var t1 = new Fp();

            FpLvl3.sqr(t0, a.re);
            FpLvl3.sqr(t1, a.im);
            FpLvl3.add(t0, t0, t1);
            return FpLvl3.isSquare(t0);
        }

        /// <summary>
        /// a is replaced by the sqrt output whether or not a root exists. Squaring that output and
        /// comparing it with the saved copy in t0 reports whether it really is a root.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int sqrtVerify(Fp2 a)
        {
            var t0 = new Fp2();
            var t1 = new Fp2();

            copy(t0, a);
            sqrt(a);
            sqr(t1, a);
            return isEqual(t0, t1);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void select(Fp2 d, Fp2 a0, Fp2 a1, int ctl)
        {
            FpLvl3.select(d.re, a0.re, a1.re, ctl);
            FpLvl3.select(d.im, a0.im, a1.im, ctl);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] encode(Fp2 a)
        {
            var buf = new byte[ENCODED_BYTES];
            encode(buf, 0, a);
            return buf;
        }

        /// <summary>
        /// Decodes both halves unconditionally and joins their results with &amp;, so a failure in
        /// either coordinate is reflected in the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int decode(Fp2 d, byte[] enc, int encIndex)
        {
            var re = FpLvl3.decode(d.re, enc, encIndex);
            var im = FpLvl3.decode(d.im, enc, encIndex + 48);
            return re & im;
        }
    }
}
