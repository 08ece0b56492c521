/*
 * Arithmetic on elements a + b·v with a and b in Fp2 and v² = u, so u·(a1·b1) lands in the first
 * component of a product. Each element is 32 limbs, with a in limbs 0–15 and b in limbs 16–31.
 * Multiplication and squaring form three unreduced Fp2 products: the two halves' products and the
 * product of the sums. karatsuba combines them into four 17-limb Fp values, and reduce turns each
 * into 8 limbs. Inversion instead goes through the Fp2 instance methods.
 */
using System;

using org.bouncycastle.util;

namespace org.bouncycastle.math.ec.sm9
{
    internal class Fp4 : java.lang.Object
    {
        internal const int SIZE = Fp2.SIZE * 2;

        /// <summary>
        /// mulWide scratch holds three 34-limb products, two 16-limb sums and the 67 limbs
        /// Fp2.mulWide needs (102 + 32 + 67 = 201). sqrWide scratch holds three products, one sum
        /// and Fp2.sqrWide's 51 limbs (169). The non-wide forms add the 68-limb wide result (269,
        /// 237).
        /// </summary>
        internal const int MUL_WIDE_SCRATCH = Fp2.MUL_WIDE_SCRATCH * 3;
        internal const int SQR_WIDE_SCRATCH = 169;
        internal const int MUL_SCRATCH = 269;
        internal const int SQR_SCRATCH = 237;

        private const long M = 0xFFFFFFFFL;

        internal static readonly Fp4 ZERO = new Fp4(Fp2.ZERO, Fp2.ZERO);
        internal static readonly Fp4 ONE = new Fp4(Fp2.ONE, Fp2.ZERO);

        internal readonly int[] limbs;

        internal Fp4(Fp2 a, Fp2 b)
        {
            limbs = new int[SIZE];
            Array.Copy(a.limbs, 0, limbs, 0, Fp2.SIZE);
            Array.Copy(b.limbs, 0, limbs, Fp2.SIZE, Fp2.SIZE);
        }

        /// <summary>
        /// Keeps the caller's array by reference, whereas the Fp2-pair constructor copies.
        /// </summary>
        internal Fp4(int[] limbs)
        {
            this.limbs = limbs;
        }

        internal virtual Fp4 add(Fp4 addend)
        {
            int[] result = new int[SIZE];

            add(limbs, 0, addend.limbs, 0, result, 0);

            return new Fp4(result);
        }

        internal virtual Fp4 subtract(Fp4 subtrahend)
        {
            int[] result = new int[SIZE];

            sub(limbs, 0, subtrahend.limbs, 0, result, 0);
            return new Fp4(result);
        }

        internal virtual Fp4 multiply(Fp4 multiplicand)
        {
            int[] result = new int[SIZE];

            mul(limbs, 0, multiplicand.limbs, 0, result, 0, new int[MUL_SCRATCH], 0);

            return new Fp4(result);
        }

        internal virtual Fp4 invert()
        {
            Fp2 x0 = a();
            Fp2 x1 = b();

            // Norm (a + b·v)(a − b·v) = a² − b²·v² = a² − u·b². invert throws ArithmeticException
            // when the norm is zero.
            Fp2 norm = x0.square().subtract(x1.square().mulU());
            Fp2 normInv = norm.invert();

            return new Fp4(x0.multiply(normInv), x1.negate().multiply(normInv));
        }

        internal virtual Fp4 mulV()
        {
            int[] result = new int[SIZE];

            // Computes 0 + this·v through addMulV, so (a, b) becomes (u·b, a).
            addMulV(ZERO.limbs, 0, limbs, 0, result, 0);

            return new Fp4(result);
        }

        internal virtual Fp4 square()
        {
            int[] result = new int[SIZE];

            sqr(limbs, 0, result, 0, new int[SQR_SCRATCH], 0);

            return new Fp4(result);
        }

        /// <summary>
        /// Inputs are unreduced Fp2 products with 17-limb real and u halves: P = a0·b0 at a0R, Q =
        /// a1·b1 at a1R, S = (a0 + a1)(b0 + b1) at a2R. Writes P + u·Q (real P_re − 2·Q_im, u part
        /// P_im + Q_re) and S − P − Q = a0·b1 + a1·b0 as four 17-limb values.
        /// </summary>
        private static void karatsuba(int[] x, int a0R, int a1R, int a2R, int[] z, int zOff)
        {
            int stride = 17, count = 16;
            long c = 0L, d = 0L, e = 0L, f = 0L;

            for (int i = 0; i < count; ++i)
            {
                long p0 = x[a0R + i] & M, p1 = x[a0R + stride + i] & M;
                long q0 = x[a1R + i] & M, q1 = x[a1R + stride + i] & M;

                c += p0 - (q1 << 1);
                z[zOff + i] = unchecked((int)c); c >>= 32;

                d += p1 + q0;
                z[zOff + stride + i] = unchecked((int)d); d >>= 32;

                e += (x[a2R + i] & M) - p0 - q0;
                z[zOff + 2 * stride + i] = unchecked((int)e); e >>= 32;

                f += (x[a2R + stride + i] & M) - p1 - q1;
                z[zOff + 3 * stride + i] = unchecked((int)f); f >>= 32;
            }

            // The 17th limbs hold signed carries, so they are read sign-extended rather than
            // masked and added to the final carries; only the low 32 bits are stored.
            long gLo = x[a0R + count], gHi = x[a0R + stride + count];
            long bLo = x[a1R + count], bHi = x[a1R + stride + count];

            z[zOff + count] = unchecked((int)(c + gLo - (bHi << 1)));
            z[zOff + stride + count] = unchecked((int)(d + gHi + bLo));
            z[zOff + 2 * stride + count] = unchecked((int)(e + x[a2R + count] - gLo - bLo));
            z[zOff + 3 * stride + count] = unchecked((int)(f + x[a2R + stride + count] - gHi - bHi));
        }

        /// <summary>
        /// Reduces four 17-limb values at stride 17 into four 8-limb values at stride 8.
        /// </summary>
        private static void reduce(int[] x, int xOff2, int[] z, int zOff)
        {
            for (int i = 0; i < 4; ++i)
            {
                Fp.reduceWide(x, xOff2 + i * 17, z, zOff + i * 8);
            }
        }

        /// <summary>
        /// Computes z = x + y·v; since y·v = u·y.b + y.a·v, z.a = x.a + u·y.b and z.b = x.b + y.a.
        /// </summary>
        internal static void addMulV(int[] x, int xOff, int[] y, int yOff, int[] z, int zOff)
        {
            Fp2.addMulU(x, xOff, y, yOff + Fp2.SIZE, z, zOff);
            Fp2.add(x, xOff + Fp2.SIZE, y, yOff, z, zOff + Fp2.SIZE);
        }

        internal static void sqr(int[] x, int xOff, int[] z, int zOff, int[] t, int tOff)
        {
            // The 68-limb wide square goes to t, and its scratch starts at t + 68.
            sqrWide(x, xOff, t, tOff, t, tOff + 68);
            reduce(t, tOff, z, zOff);
        }

        internal static void mul(int[] x, int xOffset, int[] y, int yOffset, int[] z, int zOffset,
            int[] buffer, int bufferOffset)
        {
            mulWide(x, xOffset, y, yOffset, buffer, bufferOffset, buffer, bufferOffset + 68);
            reduce(buffer, bufferOffset, z, zOffset);
        }

        /// <summary>
        /// Returns a copy, so changing the result does not touch this element.
        /// </summary>
        internal virtual Fp2 a()
        {
            return new Fp2(Arrays.copyOfRange(limbs, 0, Fp2.SIZE));
        }

        internal virtual Fp2 b()
        {
            return new Fp2(Arrays.copyOfRange(limbs, Fp2.SIZE, SIZE));
        }

        public override bool equals(object o)
        {
            if ((object)this == o)
            {
                return true;
            }
            if (!(o is Fp4))
            {
                return false;
            }

            Fp4 other = (Fp4)o;

            return Fp2.isEqual(limbs, other.limbs);
        }

        public override int hashCode()
        {
            return Arrays.hashCode(limbs);
        }

        internal static void add(int[] x, int xOff, int[] y, int yOff, int[] z, int zOff)
        {
            Fp2.add(x, xOff, y, yOff, z, zOff);
            Fp2.add(x, xOff + Fp2.SIZE, y, yOff + Fp2.SIZE, z, zOff + Fp2.SIZE);
        }

        internal static void sqrWide(int[] x, int xOff, int[] z, int zOff, int[] t, int tOff)
        {
            // Places a0² at t, a1² at t + 34, (a0 + a1)² at t + 68, the sum at t + 102 and Fp2
            // scratch at t + 118. The three calls share uR because each finishes before the next
            // starts.
            int r0_1R = tOff + 34, r1R = r0_1R + 34, qR = r1R + 34, uR = qR + Fp2.SIZE;

            Fp2.sqrWide(x, xOff, t, tOff, t, uR);
            Fp2.sqrWide(x, xOff + Fp2.SIZE, t, r0_1R, t, uR);

            Fp2.add(x, xOff, x, xOff + Fp2.SIZE, t, qR);
            Fp2.sqrWide(t, qR, t, r1R, t, uR);

            // With equal inputs, S − P − Q = (a0 + a1)² − a0² − a1² = 2·a0·a1.
            karatsuba(t, tOff, r0_1R, r1R, z, zOff);
        }

        internal static void sub(int[] x, int xOff, int[] y, int yOff, int[] z, int zOff)
        {
            Fp2.sub(x, xOff, y, yOff, z, zOff);
            Fp2.sub(x, xOff + Fp2.SIZE, y, yOff + Fp2.SIZE, z, zOff + Fp2.SIZE);
        }

        /// <summary>
        /// Multiplies both halves of x by the single Fp2 value y, giving 34-limb wide results at z
        /// and z + 34. The same scratch is reused one call after the other.
        /// </summary>
        internal static void mulFp2Wide(int[] x, int xOff, int[] y, int yOff, int[] z, int zOff, int[] t, int tOff)
        {
            Fp2.mulWide(x, xOff, y, yOff, z, zOff, t, tOff);
            Fp2.mulWide(x, xOff + Fp2.SIZE, y, yOff, z, zOff + 34, t, tOff);
        }

        internal static void mulWide(int[] x, int xOff, int[] y, int yOff, int[] z, int zOff, int[] t,
            int tOff)
        {
            // Places a0·b0 at t, a1·b1 at t + 34, the product of sums at t + 68, the two sums at t
            // + 102 and t + 118, and Fp2 scratch at t + 134.
            int r0_1R = tOff + 34, r1_1R = r0_1R + 34, qaR = r1_1R + 34, qbR = qaR + Fp2.SIZE, uR = qbR + Fp2.SIZE;

            Fp2.mulWide(x, xOff, y, yOff, t, tOff, t, uR);
            Fp2.mulWide(x, xOff + Fp2.SIZE, y, yOff + Fp2.SIZE, t, r0_1R, t, uR);

            Fp2.add(x, xOff, x, xOff + Fp2.SIZE, t, qaR);
            Fp2.add(y, yOff, y, yOff + Fp2.SIZE, t, qbR);
            Fp2.mulWide(t, qaR, t, qbR, t, r1_1R, t, uR);

            karatsuba(t, tOff, r0_1R, r1_1R, z, zOff);
        }
    }
}
