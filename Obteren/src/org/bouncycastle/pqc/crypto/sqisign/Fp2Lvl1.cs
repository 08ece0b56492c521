/*
 * Arithmetic on elements of the quadratic extension field, each held as an Fp2 pair (re, im)
 * meaning re + im·u with u² = −1, built on the single-coordinate routines of FpLvl1. Addition,
 * subtraction, negation, halving and small scaling act on each coordinate separately, while
 * multiplication, squaring, inversion and square roots combine both coordinates through u² = −1.
 * Results are written into a caller-supplied Fp2, and tests return int masks joined with & instead
 * of bools. An element travels as 64 bytes through encode and decode: the real coordinate in the
 * first 32 bytes, then the imaginary one.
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
    internal sealed class Fp2Lvl1 : global::java.lang.Object
    {
        /// <summary>
        /// Two 32-byte coordinates: the real part at offset 0 and the imaginary part at offset 32,
        /// matching the offsets used by encode and decode.
        /// </summary>
        public const int ENCODED_BYTES = 64;


        /// <summary>
        /// Inverts a in place using 1/(re + im·u) = (re − im·u)/(re² + im²). The norm re² + im²
        /// lies in the base field, so one base-field inversion is enough, and its result scales the
        /// conjugate. Example: for 1 + 2u the norm is 5, so the result is (1 − 2u)/5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void inv(Fp2 a)
        {
            var t0 = new Fp();
            var t1 = new Fp();
            FpLvl1.sqr(t0, a.re);
            FpLvl1.sqr(t1, a.im);
            FpLvl1.add(t0, t0, t1);
            FpLvl1.inv(t0);
            FpLvl1.mul(a.re, a.re, t0);
            FpLvl1.mul(a.im, a.im, t0);
            FpLvl1.neg(a.im, a.im);
        }

        /// <summary>
        /// One in this field is the pair (1, 0).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void setOne(Fp2 a)
        {
            FpLvl1.setOne(a.re);
            FpLvl1.setZero(a.im);
        }

        /// <summary>
        /// Replaces a with a square root, working from the norm. t0 first holds a base-field square
        /// root of re² + im², and isZero(a.im) chooses between that value and re itself. Then t0
        /// becomes re plus the chosen value, and t2 = 2·t0 is passed to FpLvl1.progenitor. Its
        /// output t1 scales t0 into a real candidate and scales im into an imaginary candidate.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void sqrt(Fp2 a)
        {
            var t0 = new Fp();
            var t1 = new Fp();
            var t2 = new Fp();
            var t3 = new Fp();

            FpLvl1.sqr(t0, a.re);
            FpLvl1.sqr(t1, a.im);
            FpLvl1.add(t0, t0, t1);
            FpLvl1.sqrt(t0);

            FpLvl1.select(t0, t0, a.re, FpLvl1.isZero(a.im));

            FpLvl1.add(t0, t0, a.re);
            FpLvl1.add(t2, t0, t0);

            FpLvl1.progenitor(t1, t2);

            FpLvl1.mul(t0, t0, t1);
            FpLvl1.mul(t1, t1, a.im);
            // The test t2 − (2·t0)² == 0 decides between the candidate pair (t0, t1) and (t1,
            // −t0). The second pair is the first times −u, because (x + y·u)(−u) = y − x·u.
            FpLvl1.add(t3, t0, t0);

            FpLvl1.sqr(t3, t3);
            FpLvl1.sub(t2, t2, t3);

            var t2Zero = FpLvl1.isZero(t2);

            FpLvl1.neg(t3, t0);
            FpLvl1.copy(t2, t1);
            FpLvl1.select(t2, t2, t0, t2Zero);
            FpLvl1.select(t3, t3, t1, t2Zero);

            var t2IsZ = FpLvl1.isZero(t2);

            // e holds one 32-byte coordinate and is reused for the imaginary part. The expression
            // −(b & 1) turns the low bit of the first encoded byte into a mask: 0 for bit 0, and
            // −1 (all bits set) for bit 1, so e[0] = 0x05 gives −1. The real part's bit decides,
            // and the imaginary part's bit counts only when the real part is zero. The mask then
            // picks between the root and its negation for both coordinates.
            var e = new byte[32];
            FpLvl1.encode(e, 0, t2);
            int sgn0Re = -(((sbyte)e[0]) & 1);
            {
                FpLvl1.encode(e, 0, t3);
            }
            int sgn0Im = -(((sbyte)e[0]) & 1);
            int sgn0 = sgn0Re | (t2IsZ & sgn0Im);

            FpLvl1.neg(t0, t2);
            FpLvl1.select(a.re, t2, t0, sgn0);
            FpLvl1.neg(t0, t3);
            FpLvl1.select(a.im, t3, t0, sgn0);
        }

        /// <summary>
        /// Writes 64 bytes starting at ai, so the array needs room up to ai + 64.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void encode(byte[] a, int ai, Fp2 b)
        {
            FpLvl1.encode(a, ai, b.re);
            FpLvl1.encode(a, ai + 32, b.im);
        }

        /// <summary>
        /// The two coordinate masks are joined with &amp; rather than &amp;&amp;, so both
        /// comparisons always run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isEqual(Fp2 a, Fp2 b)
        {
            return FpLvl1.isEqual(a.re, b.re) & FpLvl1.isEqual(a.im, b.im);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void copy(Fp2 a, Fp2 b)
        {
            FpLvl1.copy(a.re, b.re);
            FpLvl1.copy(a.im, b.im);
        }

        /// <summary>
        /// Squares b into a with two base-field multiplications: re = (re + im)(re − im) = re² −
        /// im², and im = 2·re·im. Every read of b finishes before a is written, so a and b may be
        /// the same object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void sqr(Fp2 a, Fp2 b)
        {
            var t0 = new Fp();
            var t1 = new Fp();
            var t2 = new Fp();
            var t3 = new Fp();

            FpLvl1.add(t0, b.re, b.im);
            FpLvl1.sub(t1, b.re, b.im);
            FpLvl1.mul(t3, b.re, b.im);
            FpLvl1.add(t3, t3, t3);

            FpLvl1.mul(t2, t0, t1);

            FpLvl1.copy(a.re, t2);
            FpLvl1.copy(a.im, t3);
        }

        /// <summary>
        /// Karatsuba-style product using three base-field multiplications. re = b.re·c.re −
        /// b.im·c.im, and im = (b.re + b.im)(c.re + c.im) − b.im·c.im − b.re·c.re. Results pass
        /// through temporaries before being copied into a, so a may alias b or c. Example: (1 +
        /// 2u)(3 + 4u) gives t0 = 3·7 = 21, t1 = 8 and t2 = 3, so im = 21 − 8 − 3 = 10 and re = 3 −
        /// 8 = −5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void mul(Fp2 a, Fp2 b, Fp2 c)
        {
            var t0 = new Fp();
            var t1 = new Fp();
            var t2 = new Fp();
            var t3 = new Fp();

            FpLvl1.add(t0, b.re, b.im);
            FpLvl1.add(t1, c.re, c.im);
            FpLvl1.mul(t0, t0, t1);
            FpLvl1.mul(t1, b.im, c.im);
            FpLvl1.mul(t2, b.re, c.re);
            FpLvl1.sub(t3, t0, t1);
            FpLvl1.sub(t3, t3, t2);
            FpLvl1.sub(t2, t2, t1);

            FpLvl1.copy(a.re, t2);
            FpLvl1.copy(a.im, t3);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Fp2Lvl1()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Fp2 zero()
        {
            return new Fp2();
        }

        /// <summary>
        /// Each call returns a new object, so a caller may change it without affecting other
        /// callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Fp2 one()
        {
            var one = new Fp2();
            FpLvl1.setOne(one.re);
            return one;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void setZero(Fp2 a)
        {
            FpLvl1.setZero(a.re);
            FpLvl1.setZero(a.im);
        }

        /// <summary>
        /// Embeds the integer x as x + 0·u.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void setSmall(Fp2 a, long x)
        {
            FpLvl1.setSmall(a.re, x);
            FpLvl1.setZero(a.im);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void add(Fp2 a, Fp2 b, Fp2 c)
        {
            FpLvl1.add(a.re, b.re, c.re);
            FpLvl1.add(a.im, b.im, c.im);
        }

        /// <summary>
        /// Adding one changes only the real coordinate; the imaginary part is copied from b
        /// unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void addOne(Fp2 a, Fp2 b)
        {
            var one = FpLvl1.one();
            FpLvl1.add(a.re, b.re, one);
            FpLvl1.copy(a.im, b.im);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void sub(Fp2 a, Fp2 b, Fp2 c)
        {
            FpLvl1.sub(a.re, b.re, c.re);
            FpLvl1.sub(a.im, b.im, c.im);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void neg(Fp2 a, Fp2 b)
        {
            FpLvl1.neg(a.re, b.re);
            FpLvl1.neg(a.im, b.im);
        }

        /// <summary>
        /// Scaling by a base-field value acts on each coordinate alone, so this reduces to two
        /// per-coordinate calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void mulSmall(Fp2 a, Fp2 b, long x)
        {
            FpLvl1.mulSmall(a.re, b.re, x);
            FpLvl1.mulSmall(a.im, b.im, x);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void half(Fp2 a, Fp2 b)
        {
            FpLvl1.half(a.re, b.re);
            FpLvl1.half(a.im, b.im);
        }

        /// <summary>
        /// Inverts the first len entries of x in place with a single field inversion. ix[i] holds
        /// the prefix product x0·…·xi, and t[i] ends up holding the inverse of ix[len−1−i]. Each
        /// x[i] is then ix[i−1]·t[len−i−1] = 1/xi. Example with len = 3: t0 = 1/(x0x1x2) and t1 =
        /// t0·x2 = 1/(x0x1), so x1 = x0·1/(x0x1). Every entry must be nonzero, because one zero
        /// makes the shared product zero.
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
        /// Right-to-left binary exponentiation: r collects xx whenever bit i of k is set, and xx is
        /// squared every step. It branches on the bits of k, so its running time depends on k. For
        /// k = 0 the loop is skipped and r = 1. Example with k = 5 (binary 101): r = x, then x², x⁴
        /// in xx, then r = x·x⁴ = x⁵. Working on the copy xx lets r and x be the same object.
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
            return FpLvl1.isZero(a.re) & FpLvl1.isZero(a.im);
        }

        /// <summary>
        /// One is (1, 0), so re is compared with one and im must be zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isOne(Fp2 a)
        {
            var one = FpLvl1.one();
            return FpLvl1.isEqual(a.re, one) & FpLvl1.isZero(a.im);
        }

        /// <summary>
        /// An element of the quadratic extension is a square exactly when its norm re² + im² is a
        /// square in the base field, so one base-field check decides.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int isSquare(Fp2 a)
        {
            var t0 = new Fp();
            var t1 = new Fp();

            FpLvl1.sqr(t0, a.re);
            FpLvl1.sqr(t1, a.im);
            FpLvl1.add(t0, t0, t1);
            return FpLvl1.isSquare(t0);
        }

        /// <summary>
        /// Overwrites a with the output of sqrt even when a has no square root. The result squares
        /// that output and compares it with the copy saved in t0, so it tells whether a now holds a
        /// true root.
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

        /// <summary>
        /// The same ctl drives both coordinate selections, so both halves of d come from one input.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void select(Fp2 d, Fp2 a0, Fp2 a1, int ctl)
        {
            FpLvl1.select(d.re, a0.re, a1.re, ctl);
            FpLvl1.select(d.im, a0.im, a1.im, ctl);
        }

        /// <summary>
        /// Both coordinates are swapped under one selector, so each pair stays together.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void cswap(Fp2 a, Fp2 b, int selector)
        {
            FpLvl1.cswap(a.re, b.re, selector);
            FpLvl1.cswap(a.im, b.im, selector);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] encode(Fp2 a)
        {
            var buf = new byte[ENCODED_BYTES];
            encode(buf, 0, a);
            return buf;
        }

        /// <summary>
        /// Both coordinates are always decoded. The &amp; of the two per-coordinate results means a
        /// failure in either half shows in the return value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int decode(Fp2 d, byte[] enc, int encIndex)
        {
            var re = FpLvl1.decode(d.re, enc, encIndex);
            var im = FpLvl1.decode(d.im, enc, encIndex + 32);
            return re & im;
        }
    }
}
