/*
 * Arithmetic modulo q on 8-limb little-endian int arrays holding values in Montgomery form, so a
 * value a is stored as a·2^256 mod q. multiply is Montgomery multiplication, so the product of two
 * stored values is again in stored form. fromBigInteger, toBigInteger and inv use the precomputed
 * powers of 2^256 to move into and out of that form. add and multiply finish through reduce, which
 * conditionally subtracts q, while subtract conditionally adds q. For inputs below q, results stay
 * below q.
 */
using System;

using org.bouncycastle.math.raw;
using org.bouncycastle.util;

namespace org.bouncycastle.math.ec.custom.gm
{
    /// <summary>
    /// SM9P256V1Field — Montgomery arithmetic over the SM9P256V1 prime q.
    /// </summary>
    public class SM9P256V1Field
    {
        // 32-bit limb mask
        private const long M = 0xFFFFFFFFL;

        internal static readonly java.math.BigInteger Q = SM9P256V1FieldElement.Q;

        /// <summary>Limb layout of q (low → high limbs).</summary>
        internal static readonly int[] P = Nat256.fromBigInteger(Q);

        /// <summary>
        /// The limbs of q are widened to non-negative longs so the carry chains never sign-extend
        /// them.
        /// </summary>
        private static readonly long Q0 = P[0] & M, Q1 = P[1] & M, Q2 = P[2] & M, Q3 = P[3] & M,
            Q4 = P[4] & M, Q5 = P[5] & M, Q6 = P[6] & M, Q7 = P[7] & M;

        // 2^32 - inverse(q, 2^32)
        private static readonly long N0 = -Mod.inverse32(P[0]) & M;

        // 1 << 512 mod q
        private static readonly int[] R2 = Nat256.fromBigInteger(java.math.BigInteger.ONE.shiftLeft(512).mod(Q));
        // 1 << 256 mod q
        internal static readonly int[] ONE = Nat256.fromBigInteger(java.math.BigInteger.ONE.shiftLeft(256).mod(Q));
        // 1 << 768 mod q
        private static readonly int[] R3 = Nat256.fromBigInteger(java.math.BigInteger.ONE.shiftLeft(768).mod(Q));
        private static readonly int[] UNIT = { 1, 0, 0, 0, 0, 0, 0, 0 };
        private static readonly int[] ZERO = new int[8];

        /// <summary>
        /// Maximum number of rejection-sampling attempts before random or randomMult throws.
        /// </summary>
        private const int MAX_DRAWS = 1000;

        private SM9P256V1Field()
        {
        }

        /// <summary>
        /// Draws 256 random bits and retries while the value is q or more, giving a uniform value
        /// below q. The limbs are used directly as the stored form. Because a ↦ a·2^256 mod q is a
        /// bijection, the field element is still uniform.
        /// </summary>
        public static void random(java.security.SecureRandom r, int[] z)
        {
            byte[] bytes = new byte[32];

            for (int i = 0; i < MAX_DRAWS; ++i)
            {
                r.nextBytes(bytes);

                Pack.littleEndianToInt(bytes, 0, z, 0, 8);

                if (0 != Nat.lessThan(8, z, P))
                {
                    // The random bytes are cleared on both the success path and the failure path.
                    Arrays.clear(bytes);
                    return;
                }
            }

            Arrays.clear(bytes);
            throw new java.lang.IllegalStateException("SM9 arithmetic could not draw a usable random element");
        }

        /// <summary>
        /// Same as random, but zero is also rejected.
        /// </summary>
        public static void randomMult(java.security.SecureRandom r, int[] z)
        {
            for (int i = 0; i < MAX_DRAWS; ++i)
            {
                random(r, z);

                if (!Nat256.isZero(z))
                    return;
            }

            throw new java.lang.IllegalStateException("SM9 arithmetic could not draw a usable random element");
        }

        /// <summary>
        /// For A = a + c·2^256 below 2q, writes A mod q into z without branching. The h limbs hold
        /// A − q, and the final t0 acts as a select mask. Example: a = q, c = 0 gives no borrow and
        /// t0 = 0, so z = h = 0. With a = q − 1, c = 0, the borrow makes t0 = −1, so z keeps a.
        /// </summary>
        private static void reduce(long a0, long a1, long a2, long a3, long a4, long a5, long a6, long a7, long c, int[] z)
        {
            long t0 = a0 - Q0;
            long h0 = t0 & M;
            // The arithmetic shift carries the borrow into the next limb as −1.
            t0 >>= 32;
            t0 += a1 - Q1;
            long h1 = t0 & M;
            t0 >>= 32;
            t0 += a2 - Q2;
            long h2 = t0 & M;
            t0 >>= 32;
            t0 += a3 - Q3;
            long h3 = t0 & M;
            t0 >>= 32;
            t0 += a4 - Q4;
            long h4 = t0 & M;
            t0 >>= 32;
            t0 += a5 - Q5;
            long h5 = t0 & M;
            t0 >>= 32;
            t0 += a6 - Q6;
            long h6 = t0 & M;
            t0 >>= 32;
            t0 += a7 - Q7;
            long h7 = t0 & M;
            t0 >>= 32;
            // The carry above 2^256 cancels a final borrow, so t0 ends as 0 when A ≥ q (take h) or
            // −1 when A < q (keep a).
            t0 += c;

            z[0] = (int)((a0 & t0) | (h0 & ~t0));
            z[1] = (int)((a1 & t0) | (h1 & ~t0));
            z[2] = (int)((a2 & t0) | (h2 & ~t0));
            z[3] = (int)((a3 & t0) | (h3 & ~t0));
            z[4] = (int)((a4 & t0) | (h4 & ~t0));
            z[5] = (int)((a5 & t0) | (h5 & ~t0));
            z[6] = (int)((a6 & t0) | (h6 & ~t0));
            z[7] = (int)((a7 & t0) | (h7 & ~t0));
        }

        public static void square(int[] x, int[] z)
        {
            multiply(x, x, z);
        }

        public static void add(int[] x, int[] y, int[] z)
        {
            // Full 256-bit add; the carry feeds the subtractive reduction's correction step
            long c = (x[0] & M) + (y[0] & M);
            long a0 = c & M;
            c >>= 32; c += (x[1] & M) + (y[1] & M);
            long a1 = c & M;
            c >>= 32; c += (x[2] & M) + (y[2] & M);
            long a2 = c & M;
            c >>= 32; c += (x[3] & M) + (y[3] & M);
            long a3 = c & M;
            c >>= 32; c += (x[4] & M) + (y[4] & M);
            long a4 = c & M;
            c >>= 32; c += (x[5] & M) + (y[5] & M);
            long a5 = c & M;
            c >>= 32; c += (x[6] & M) + (y[6] & M);
            long a6 = c & M;
            c >>= 32; c += (x[7] & M) + (y[7] & M);
            long a7 = c & M;
            c >>= 32;

            // With x and y below q, the sum is below 2q, as reduce requires. Example: x = q − 1, y
            // = 1 sums to q and reduces to 0.
            reduce(a0, a1, a2, a3, a4, a5, a6, a7, c, z);
        }

        /// <summary>
        /// Computes x·y·2^−256 mod q, limb by limb. Each of the 8 rounds adds x[i]·y to the
        /// accumulator, then adds the multiple of q that zeroes the low limb. Shifting down one
        /// limb then divides exactly by 2^32. For inputs below q, the accumulator ends below 2q for
        /// reduce.
        /// </summary>
        public static void multiply(int[] x, int[] y, int[] z)
        {
            long y0 = (y[0] & M);
            long y1 = (y[1] & M);
            long y2 = (y[2] & M);
            long y3 = (y[3] & M);
            long y4 = (y[4] & M);
            long y5 = (y[5] & M);
            long y6 = (y[6] & M);
            long y7 = (y[7] & M);

            // 1st pass

            long z0 = 0, z1 = 0, z2 = 0, z3 = 0, z4 = 0, z5 = 0, z6 = 0, z7 = 0, zc = 0;

            for (int i = 0; i < 8; ++i)
            {
                long xi = (x[i] & M);

                long c = z0 + xi * y0;
                z0 = c & M;
                // The shift must be unsigned: a limb plus a 32×32-bit product plus a carry can
                // reach 2^64 − 1, which is negative as a long.
                c = (long)((ulong)c >> 32); c += z1 + xi * y1;
                z1 = c & M;
                c = (long)((ulong)c >> 32); c += z2 + xi * y2;
                z2 = c & M;
                c = (long)((ulong)c >> 32); c += z3 + xi * y3;
                z3 = c & M;
                c = (long)((ulong)c >> 32); c += z4 + xi * y4;
                z4 = c & M;
                c = (long)((ulong)c >> 32); c += z5 + xi * y5;
                z5 = c & M;
                c = (long)((ulong)c >> 32); c += z6 + xi * y6;
                z6 = c & M;
                c = (long)((ulong)c >> 32); c += z7 + xi * y7;
                z7 = c & M;
                c = (long)((ulong)c >> 32); c += zc;
                zc = c & M;
                // The carry above the ninth limb is held apart and folded into zc after the
                // reduction pass.
                long zic = (long)((ulong)c >> 32);

                // 2nd pass

                long u = z0 * N0 & M;
                // The low 32 bits of this sum are zero and are dropped. Each following limb is
                // written one position lower, which performs the division by 2^32.
                c = z0 + u * Q0;
                c = (long)((ulong)c >> 32); c += z1 + u * Q1;
                z0 = c & M;
                c = (long)((ulong)c >> 32); c += z2 + u * Q2;
                z1 = c & M;
                c = (long)((ulong)c >> 32); c += z3 + u * Q3;
                z2 = c & M;
                c = (long)((ulong)c >> 32); c += z4 + u * Q4;
                z3 = c & M;
                c = (long)((ulong)c >> 32); c += z5 + u * Q5;
                z4 = c & M;
                c = (long)((ulong)c >> 32); c += z6 + u * Q6;
                z5 = c & M;
                c = (long)((ulong)c >> 32); c += z7 + u * Q7;
                z6 = c & M;
                c = (long)((ulong)c >> 32); c += zc;
                z7 = c & M;
                zc = zic + (long)((ulong)c >> 32);
            }

            reduce(z0, z1, z2, z3, z4, z5, z6, z7, zc, z);
        }

        public static void subtract(int[] x, int[] y, int[] z)
        {
            // Full 256-bit subtract; the borrow folds into the conditional add of q
            long c = (x[0] & M) - (y[0] & M);
            // Using uint keeps each difference limb non-negative when it is widened back to long
            // below.
            uint d0 = (uint)c;
            c >>= 32; c += (x[1] & M) - (y[1] & M);
            uint d1 = (uint)c;
            c >>= 32; c += (x[2] & M) - (y[2] & M);
            uint d2 = (uint)c;
            c >>= 32; c += (x[3] & M) - (y[3] & M);
            uint d3 = (uint)c;
            c >>= 32; c += (x[4] & M) - (y[4] & M);
            uint d4 = (uint)c;
            c >>= 32; c += (x[5] & M) - (y[5] & M);
            uint d5 = (uint)c;
            c >>= 32; c += (x[6] & M) - (y[6] & M);
            uint d6 = (uint)c;
            c >>= 32; c += (x[7] & M) - (y[7] & M);
            uint d7 = (uint)c;
            c >>= 32;

            // c is now 0 or −1. As a mask it adds q only when x < y, and the carry out of the top
            // limb is dropped. Example: 0 − 1 gives 2^256 − 1 with c = −1, and adding q wraps to q
            // − 1.
            long t = (long)d0 + (Q0 & c);
            z[0] = (int)t;
            t >>= 32; t += (long)d1 + (Q1 & c);
            z[1] = (int)t;
            t >>= 32; t += (long)d2 + (Q2 & c);
            z[2] = (int)t;
            t >>= 32; t += (long)d3 + (Q3 & c);
            z[3] = (int)t;
            t >>= 32; t += (long)d4 + (Q4 & c);
            z[4] = (int)t;
            t >>= 32; t += (long)d5 + (Q5 & c);
            z[5] = (int)t;
            t >>= 32; t += (long)d6 + (Q6 & c);
            z[6] = (int)t;
            t >>= 32; t += (long)d7 + (Q7 & c);
            z[7] = (int)t;
        }

        public static void negate(int[] x, int[] z)
        {
            // For x = 0 there is no borrow and the result stays 0. Otherwise the result is q − x.
            subtract(ZERO, x, z);
        }

        [Obsolete]
        public static void twice(int[] x, int[] z)
        {
            add(x, x, z);
        }

        [Obsolete]
        public static void squareN(int[] x, int n, int[] z)
        {
            square(x, z);
            while (--n > 0)
            {
                square(z, z);
            }
        }

        public static int[] fromBigInteger(java.math.BigInteger x)
        {
            int[] z = Nat256.create();
            // Montgomery-multiplying by R2 = 2^512 mod q gives x·2^512·2^−256 = x·2^256 mod q,
            // which is the stored form.
            multiply(Nat256.fromBigInteger(x), R2, z);
            return z;
        }

        public static java.math.BigInteger toBigInteger(int[] x)
        {
            int[] z = Nat256.create();
            // Montgomery-multiplying by the plain integer 1 removes the factor: a·2^256·1·2^−256 =
            // a.
            multiply(x, UNIT, z);
            return Nat256.toBigInteger(z);
        }

        public static void inv(int[] x, int[] z)
        {
            // The inverse of the stored a·R, with R = 2^256, is a^−1·R^−1. Multiplying by R3 = R^3
            // gives a^−1·R^−1·R^3·R^−1 = a^−1·R, the stored form of the inverse.
            Mod.checkedModOddInverse(P, x, z);
            multiply(z, R3, z);
        }

        [Obsolete]
        public static bool isZero(int[] x)
        {
            return Nat256.isZero(x);
        }

    }
}
