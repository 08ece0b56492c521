/*
 * Arithmetic on elements x0 + x1·u over Fp, where u² = −2: the product formulas subtract twice
 * x1·y1 from the real part. Each element is 16 int limbs, with the real part in limbs 0–7 and the
 * u coefficient in limbs 8–15, and each half is handled by Fp. Instance methods allocate a fresh
 * result and delegate to static routines that work on caller-supplied arrays and offsets. Multiply
 * and square first build a 34-limb unreduced value (two 17-limb halves) in scratch, then reduce
 * each half with Fp.reduceWide. Inversion multiplies the conjugate by the inverse of the norm x0²
 * + 2·x1².
 */
using System;

using java.math;
using java.security;
using org.bouncycastle.crypto;
using org.bouncycastle.util;

namespace org.bouncycastle.math.ec.sm9
{
    internal class Fp2 : java.lang.Object
    {
        internal const int SIZE = 16;

        /// <summary>
        /// mulWide scratch is 8 + 8 limbs for the two sums plus three 17-limb products (16 + 51 =
        /// 67), and sqrWide scratch is three 17-limb products (51). The non-wide forms add the
        /// 34-limb wide result that they reduce (34 + 67 = 101, 34 + 51 = 85).
        /// </summary>
        internal const int MUL_WIDE_SCRATCH = 67;
        internal const int SQR_WIDE_SCRATCH = 51;
        internal const int MUL_SCRATCH = 101;
        internal const int SQR_SCRATCH = 85;

        /// <summary>
        /// Masks an int limb so it is read as an unsigned 32-bit value inside a long.
        /// </summary>
        private const long M = 0xFFFFFFFFL;

        /// <summary>
        /// mulU passes ZERO.limbs as the zero addend, so this array must stay all zero.
        /// </summary>
        internal static readonly Fp2 ZERO = new Fp2(new int[SIZE]);
        internal static readonly Fp2 ONE = new Fp2(BigInteger.ONE, BigInteger.ZERO);

        internal readonly int[] limbs;

        /// <summary>
        /// Keeps the caller's array by reference without copying, so the caller must not change it
        /// afterwards.
        /// </summary>
        internal Fp2(int[] limbs)
        {
            this.limbs = limbs;
        }

        internal Fp2(BigInteger a, BigInteger b)
        {
            limbs = new int[SIZE];
            Fp.fromBigInteger(a, limbs, 0);
            Fp.fromBigInteger(b, limbs, 8);
        }

        /// <summary>
        /// The real part is drawn nonzero, so the whole element is nonzero whatever the u
        /// coefficient turns out to be.
        /// </summary>
        internal static Fp2 randomNonZero()
        {
            SecureRandom random = CryptoServicesRegistrar.getSecureRandom();
            int[] limbs = new int[SIZE];

            Fp.randomNonZero(random, limbs, 0);
            Fp.random(random, limbs, 8);

            return new Fp2(limbs);
        }

        internal virtual bool isZero()
        {
            // The non-short-circuit & always tests both halves.
            return Fp.isZero(limbs, 0) & Fp.isZero(limbs, 8);
        }

        internal virtual Fp2 add(Fp2 addend)
        {
            int[] result = new int[SIZE];

            add(limbs, 0, addend.limbs, 0, result, 0);

            return new Fp2(result);
        }

        internal virtual Fp2 subtract(Fp2 subtrahend)
        {
            int[] result = new int[SIZE];

            sub(limbs, 0, subtrahend.limbs, 0, result, 0);

            return new Fp2(result);
        }

        internal virtual Fp2 negate()
        {
            int[] result = new int[SIZE];

            neg(limbs, 0, result, 0);

            return new Fp2(result);
        }

        internal virtual Fp2 multiply(Fp2 multiplicand)
        {
            int[] result = new int[SIZE];

            mul(limbs, 0, multiplicand.limbs, 0, result, 0, new int[MUL_SCRATCH], 0);

            return new Fp2(result);
        }

        internal virtual Fp2 square()
        {
            int[] result = new int[SIZE];

            sqr(limbs, 0, result, 0, new int[SQR_SCRATCH], 0);

            return new Fp2(result);
        }

        internal virtual Fp2 mulU()
        {
            int[] result = new int[SIZE];

            // Computes 0 + this·u through addMulU, so (a, b) becomes (−2b, a).
            addMulU(ZERO.limbs, 0, limbs, 0, result, 0);

            return new Fp2(result);
        }

        internal virtual Fp2 conjugate()
        {
            int[] result = new int[SIZE];

            conj(limbs, 0, result, 0);

            return new Fp2(result);
        }

        internal virtual Fp2 invert()
        {
            int[] result = new int[SIZE];

            if (!inv(limbs, 0, result, 0))
            {
                string msg = "Inverse does not exist.";
                throw new java.lang.ArithmeticException(msg);
            }

            return new Fp2(result);
        }

        public override bool equals(object o)
        {
            if ((object)this == o)
            {
                return true;
            }
            if (!(o is Fp2))
            {
                return false;
            }

            Fp2 other = (Fp2)o;

            // Compares every limb with no early exit.
            return isEqual(limbs, other.limbs);
        }

        public override int hashCode()
        {
            return Arrays.hashCode(limbs);
        }

        /// <summary>
        /// Ors all 16 limbs together; (r | −r) &gt;&gt; 31 is −1 for any nonzero r and 0 for r = 0,
        /// so the method returns 1 for zero and 0 otherwise.
        /// </summary>
        internal static int zeroBit(int[] a, int aOff)
        {
            int result = 0;
            for (int i = 0; i < SIZE; ++i)
            {
                result |= a[aOff + i];
            }
            return 1 + ((result | -result) >> 31);
        }

        internal static void neg(int[] a, int aOff, int[] z, int zOff)
        {
            Fp.neg(a, aOff, z, zOff);
            Fp.neg(a, aOff + 8, z, zOff + 8);
        }

        /// <summary>
        /// Computes z = (x0 − x1·u)/N with N = x0² + 2·x1², since (x0 + x1·u)(x0 − x1·u) = x0² −
        /// u²·x1². Returns false without writing z when N is zero.
        /// </summary>
        internal static bool inv(int[] x, int xOff, int[] z, int zOff)
        {
            int t0Off = 0, t1Off = 8;
            int[] t = new int[SIZE];
            Fp.sqr(x, xOff, t, t0Off);
            Fp.sqr(x, xOff + 8, t, t1Off);
            // Adding x1² twice yields x0² + 2·x1².
            Fp.add(t, t0Off, t, t1Off, t, t0Off);
            Fp.add(t, t0Off, t, t1Off, t, t0Off);

            if (Fp.isZero(t, t0Off))
            {
                return false;
            }

            {
                // Multiplies N by a random nonzero r before Fp.inv and by r again afterwards, so
                // the result is 1/(N·r)·r = 1/N and Fp.inv never sees N itself. This overwrites
                // x1², which is no longer needed.
                Fp.randomNonZero(CryptoServicesRegistrar.getSecureRandom(), t, t1Off);
                Fp.mul(t, t0Off, t, t1Off, t, t0Off);
                Fp.inv(t, t0Off, t, t0Off);
                Fp.mul(t, t0Off, t, t1Off, t, t0Off);
            }

            mulFp(x, xOff, t, t0Off, z, zOff);
            Fp.neg(z, zOff + 8, z, zOff + 8);

            // Zeroes the scratch holding N and r before returning.
            Arrays.clear(t);
            return true;
        }

        internal static void add(int[] x, int xOff, int[] y, int yOff, int[] z, int zOff)
        {
            Fp.add(x, xOff, y, yOff, z, zOff);
            Fp.add(x, xOff + 8, y, yOff + 8, z, zOff + 8);
        }

        /// <summary>
        /// Computes z = x + y·u; because y·u = −2·y1 + y0·u, the real part is x0 − y1 − y1 and the
        /// u part is x1 + y0. The real half of z must not overlap y's real half, since y0 is read
        /// after z's real half has been written.
        /// </summary>
        internal static void addMulU(int[] x, int xOff, int[] y, int yOff, int[] z, int zOff)
        {
            Fp.sub(x, xOff, y, yOff + 8, z, zOff);
            Fp.sub(z, zOff, y, yOff + 8, z, zOff);
            Fp.add(x, xOff + 8, y, yOff, z, zOff + 8);
        }

        /// <summary>
        /// Produces the unreduced real part x0² − 2·x1² in z[0..16] and the u part 2·x0·x1 in
        /// z[17..33]. The three products sit 17 limbs apart in t.
        /// </summary>
        internal static void sqrWide(int[] x, int xOff, int[] z, int zOff, int[] t, int tOff)
        {
            int t0R = tOff, t1R = t0R + 17, uR = t1R + 17;
            Fp.sqrWide(x, xOff, t, t0R);
            Fp.sqrWide(x, xOff + 8, t, t1R);
            Fp.mulWide(x, xOff, x, xOff + 8, t, uR);

            long c = 0L, d = 0L;
            for (int i = 0; i < SIZE; ++i)
            {
                // c is signed because the real part can go negative. The arithmetic shift carries
                // the borrow along, so the final carry becomes a signed 17th limb.
                c += (t[t0R + i] & M) - ((t[t1R + i] & M) << 1);
                z[zOff + i] = unchecked((int)c); c >>= 32;

                d += (t[uR + i] & M) << 1;
                z[zOff + 17 + i] = unchecked((int)d); d >>= 32;
            }
            z[zOff + SIZE] = unchecked((int)c);
            z[zOff + 17 + SIZE] = unchecked((int)d);
        }

        internal static void mul(int[] x, int xOff, int[] y, int yOff, int[] z, int zOff, int[] t,
            int tOff)
        {
            // The unreduced product fills t[0..33], and mulWide's own scratch starts at t + 34.
            mulWide(x, xOff, y, yOff, t, tOff, t, tOff + 34);

            Fp.reduceWide(t, tOff, z, zOff);
            Fp.reduceWide(t, tOff + 17, z, zOff + 8);
        }

        /// <summary>
        /// Uses three Fp products instead of four. With s = (x0 + x1)(y0 + y1), the real part is
        /// x0y0 − 2·x1y1 and the u part is s − x0y0 − x1y1 = x0y1 + x1y0. The sums go to t and t +
        /// 8, and the products to t + 16, t + 33 and t + 50.
        /// </summary>
        internal static void mulWide(int[] x, int xOff, int[] y, int yOff, int[] z, int zOff, int[] t,
            int tOff)
        {
            int t0R = tOff + 8, t1R = tOff + SIZE, t2R = t1R + 17, t3R = t2R + 17;

            Fp.add(x, xOff, x, xOff + 8, t, tOff);
            Fp.add(y, yOff, y, yOff + 8, t, t0R);
            Fp.mulWide(x, xOff, y, yOff, t, t1R);
            Fp.mulWide(x, xOff + 8, y, yOff + 8, t, t2R);
            Fp.mulWide(t, tOff, t, t0R, t, t3R);

            long s0 = 0L, s1 = 0L;
            for (int i = 0; i < SIZE; ++i)
            {
                long v0 = t[t1R + i] & M, v1 = t[t2R + i] & M;

                s0 += v0 - (v1 << 1);
                z[zOff + i] = unchecked((int)s0); s0 >>= 32;

                s1 += (t[t3R + i] & M) - v0 - v1;
                z[zOff + 17 + i] = unchecked((int)s1); s1 >>= 32;
            }
            z[zOff + SIZE] = unchecked((int)s0);
            z[zOff + 17 + SIZE] = unchecked((int)s1);
        }

        /// <summary>
        /// Runs in time fixed by x.Length, so it also serves Fp4's 32-limb arrays; y must be at
        /// least as long as x.
        /// </summary>
        internal static bool isEqual(int[] x, int[] y)
        {
            int d = 0;
            for (int i = 0; i < x.Length; ++i)
            {
                d |= x[i] ^ y[i];
            }
            return d == 0;
        }

        internal static void conj(int[] x, int xOff, int[] z, int zOff)
        {
            Array.Copy(x, xOff, z, zOff, 8);
            Fp.neg(x, xOff + 8, z, zOff + 8);
        }

        /// <summary>
        /// Multiplies both parts by the single Fp value at y.
        /// </summary>
        internal static void mulFp(int[] x, int xOff, int[] y, int yOff, int[] z, int zOff)
        {
            Fp.mul(x, xOff, y, yOff, z, zOff);
            Fp.mul(x, xOff + 8, y, yOff, z, zOff + 8);
        }

        internal static void sqr(int[] x, int xOff, int[] z, int zOff, int[] t, int tOff)
        {
            sqrWide(x, xOff, t, tOff, t, tOff + 34);

            Fp.reduceWide(t, tOff, z, zOff);
            Fp.reduceWide(t, tOff + 17, z, zOff + 8);
        }

        internal static void sub(int[] x, int xOff, int[] y, int yOff, int[] z, int zOff)
        {
            Fp.sub(x, xOff, y, yOff, z, zOff);
            Fp.sub(x, xOff + 8, y, yOff + 8, z, zOff + 8);
        }
    }
}
