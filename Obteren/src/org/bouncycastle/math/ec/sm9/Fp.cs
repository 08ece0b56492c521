/*
 * Implements arithmetic modulo the prime Q taken from the SM9 curve. Each field element is eight
 * 32-bit limbs, least significant first, kept in Montgomery form with R = 2^256 and fully reduced
 * below Q. decode and fromBigInteger enter that form through a Montgomery product with R2, and
 * encode leaves it through a product with UNIT. add, sub, neg, mul, sqr and inv stay inside the
 * form, using carry chains and masked selects instead of branches that depend on the data. A
 * second path builds 17-limb wide values with mulWide, sqrWide or toWide, forms small integer
 * combinations of them with combine, and folds the result back into one element with reduceWide.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.bouncycastle.math.raw;
using org.bouncycastle.util;

namespace org.bouncycastle.math.ec.sm9
{
    /// <summary>
    /// All members are static. Elements live in int arrays owned by the caller and are addressed by
    /// an array and an offset, so one array can hold several elements and no operation allocates
    /// its result.
    /// </summary>
    [SourceFile(null)]
    internal sealed class Fp : java.lang.Object
    {
        /// <summary>
        /// Limbs per element (8 × 32 = 256 bits). The loops and unrolled chains below hard-code
        /// this count rather than reading it.
        /// </summary>
        internal const int SIZE = 8;

        /// <summary>
        /// The modulus as a BigInteger; fromBigInteger reduces arbitrary integers by it before
        /// decoding them.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Final)]
        internal static java.math.BigInteger Q;

        /// <summary>
        /// Mask for the low 32 bits. ANDing an int limb with it zero-extends the limb to a
        /// non-negative long, so products and sums are formed without sign errors.
        /// </summary>
        private const long M = 4294967295L;

        /// <summary>
        /// Q as eight little-endian limbs, the modulus handed to the inversion routine in inv.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] P;

        /// <summary>
        /// Q0 to Q7 are the limbs of Q as non-negative longs, ready for the 64-bit
        /// multiply-accumulate chains; Q0 is the least significant.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long Q0;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long Q1;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long Q2;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long Q3;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long Q4;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long Q5;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long Q6;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long Q7;

        /// <summary>
        /// N0 = -Q^-1 mod 2^32. Multiplying the lowest accumulator limb by N0 gives the multiple of
        /// Q that clears that limb in each Montgomery step.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long N0;

        /// <summary>
        /// R2 = 2^512 mod Q. A Montgomery product with it turns a plain value x into x·2^256 mod Q,
        /// which decode relies on.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] R2;

        /// <summary>
        /// R3 = 2^768 mod Q, which inv uses to bring a plain inverse back into Montgomery form.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] R3;

        /// <summary>
        /// UNIT is the plain integer 1. A Montgomery product with it divides by 2^256, which is how
        /// encode leaves Montgomery form.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] UNIT;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] ZERO;

        /// <summary>
        /// ONE = 2^256 mod Q, the Montgomery form of 1, the multiplicative identity in the internal
        /// representation.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Final)]
        internal static int[] ONE;

        /// <summary>
        /// Limb count of a wide value: sixteen limbs for a full 512-bit product plus a seventeenth
        /// top limb that combine and reduceWide treat as signed.
        /// </summary>
        internal const int WIDE = 17;

        /// <summary>
        /// Q512 = Q·2^9 = 512·Q in nine limbs. O0 to O8 are its limbs as longs, which reduceWide
        /// adds to keep the sum non-negative without changing it mod Q.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] Q512;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long O0;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long O1;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long O2;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long O3;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long O4;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long O5;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long O6;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long O7;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long O8;

        /// <summary>
        /// QUOTIENT = floor(2^52 / (Q7 + 1)). It is a fixed-point reciprocal of Q's top limb, which
        /// reduceWide multiplies by to estimate how many times Q fits into a value.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static long QUOTIENT;

        /// <summary>
        /// Upper bound on attempts in random and randomNonZero before they give up with an
        /// exception.
        /// </summary>
        private const int MAX_DRAWS = 1000;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void ryy()
        {
        }

        /// <summary>
        /// Writes a nine-limb value (a to h, with i as the top limb) mod Q into j at offset k. It
        /// computes value - Q once and keeps either the difference or the original. The input must
        /// be below 2·Q so that one subtraction suffices; the outputs of mul and add meet this.
        /// Both outcomes run the same instructions.
        /// </summary>
        private static void reduce(long a, long b, long c, long d, long e, long f, long g, long h, long i, int[] j, int k)
        {
            // Signed arithmetic shifts carry each borrow down the chain as -1, so no separate
            // borrow flag is needed.
            long l = a - Q0;
            long m = (l & M);
            l >>= 32;
            l += b - Q1;
            long n = (l & M);
            l >>= 32;
            l += c - Q2;
            long o = (l & M);
            l >>= 32;
            l += d - Q3;
            long p = (l & M);
            l >>= 32;
            l += e - Q4;
            long q = (l & M);
            l >>= 32;
            l += f - Q5;
            long r = (l & M);
            l >>= 32;
            l += g - Q6;
            long s = (l & M);
            l >>= 32;
            l += h - Q7;
            long t = (l & M);
            l >>= 32;
            // Adding the top limb cancels a borrow out of limb 7 exactly when value ≥ Q, leaving l
            // = 0. When value < Q, i is 0 and l stays -1.
            l += i;
            // Masked select: l = -1 keeps the original limb and l = 0 keeps the difference. For
            // example, a value of 5 borrows and is written back unchanged, while Q + 5 yields 5.
            j[k] = ((int)(a & l | m & (l ^ -1L)));
            j[k + 1] = ((int)(b & l | n & (l ^ -1L)));
            j[k + 2] = ((int)(c & l | o & (l ^ -1L)));
            j[k + 3] = ((int)(d & l | p & (l ^ -1L)));
            j[k + 4] = ((int)(e & l | q & (l ^ -1L)));
            j[k + 5] = ((int)(f & l | r & (l ^ -1L)));
            j[k + 6] = ((int)(g & l | s & (l ^ -1L)));
            j[k + 7] = ((int)(h & l | t & (l ^ -1L)));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool decode(byte[] a, int b, int[] c, int d)
        {
            int[] e = new int[8];
            int f = 0;

            while (true)
            {
                if (f >= 8)
                    break;
                e[7 - f] = Pack.bigEndianToInt(a, b + 4 * f);
                f++;
            }

            // The range check runs on the raw integer, because after conversion every value is
            // below Q and the distinction would be lost.
            f = (isBelowQ(e, 0) ? 1 : 0);
            mul(e, 0, R2, 0, c, d);
            // Wipes the plain copy so only the Montgomery form remains.
            Arrays.clear(e);
            return (int)(f) != 0;
        }

        /// <summary>
        /// Returns true when the eight limbs at a[b] form an integer smaller than Q. It runs the
        /// borrow of a - Q through all limbs without storing the difference. For a = Q every
        /// difference is 0, c ends as 0 and the result is false. For a = Q - 1 the lowest limb
        /// gives -1, the borrow ripples to the top and the result is true.
        /// </summary>
        private static bool isBelowQ(int[] a, int b)
        {
            long c = ((((((((((((((((a[b] & M) - Q0) >> 32) + ((a[b + 1] & M) - Q1)) >> 32) + ((a[b + 2] & M) - Q2)) >> 32) + ((a[b + 3] & M) - Q3)) >> 32) + ((a[b + 4] & M) - Q4)) >> 32) + ((a[b + 5] & M) - Q5)) >> 32) + ((a[b + 6] & M) - Q6)) >> 32) + ((a[b + 7] & M) - Q7)) >> 32;
            return c != 0L;
        }

        /// <summary>
        /// ORs all eight limbs, so the running time does not depend on where a non-zero limb sits,
        /// and returns true only if every limb is 0. It compares limbs rather than residues, so it
        /// needs fully reduced input.
        /// </summary>
        internal static bool isZero(int[] a, int b)
        {
            int c = 0;
            int d = 0;

            while (true)
            {
                if (d >= 8)
                    break;
                c |= a[b + d];
                d++;
            }

            return (c != 0 ? 0 : 1) != 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void mul(int[] a, int b, int[] c, int d, int[] e, int f)
        {
            long g = c[d] & M;
            long h = c[d + 1] & M;
            long i = c[d + 2] & M;
            long j = c[d + 3] & M;
            long k = c[d + 4] & M;
            long l = c[d + 5] & M;
            long m = c[d + 6] & M;
            long n = c[d + 7] & M;
            long o = 0L;
            long p = 0L;
            long q = 0L;
            long r = 0L;
            long s = 0L;
            long t = 0L;
            long u = 0L;
            long v = 0L;
            long w = 0L;
            int x = 0;

            while (true)
            {
                if (x >= 8)
                    break;
                long y = a[b + x] & M;
                long z = (o + y * g);
                o = (z & M);
                // Unsigned shifts are required: a limb product plus two 32-bit values can reach
                // 2^64 - 1, which is negative as a signed long.
                z = (long)((ulong)z >> 32);
                z += p + y * h;
                p = (z & M);
                z = (long)((ulong)z >> 32);
                z += q + y * i;
                q = (z & M);
                z = (long)((ulong)z >> 32);
                z += r + y * j;
                r = (z & M);
                z = (long)((ulong)z >> 32);
                z += s + y * k;
                s = (z & M);
                z = (long)((ulong)z >> 32);
                z += t + y * l;
                t = (z & M);
                z = (long)((ulong)z >> 32);
                z += u + y * m;
                u = (z & M);
                z = (long)((ulong)z >> 32);
                z += v + y * n;
                v = (z & M);
                z = (long)((ulong)z >> 32);
                z += w;
                w = (z & M);
                // ab holds this round's carry out of the ninth limb; it is added back once the
                // reduction chain has shifted everything down one limb.
                long ab = (long)((ulong)z >> 32);
                // Because N0 = -Q0^-1 mod 2^32, o + ac·Q0 is a multiple of 2^32. Its low 32 bits
                // are dropped instead of stored, which is the division by 2^32.
                long ac = o * N0 & M;
                z = (long)((ulong)(o + ac * Q0) >> 32);
                z += p + ac * Q1;
                o = (z & M);
                z = (long)((ulong)z >> 32);
                z += q + ac * Q2;
                p = (z & M);
                z = (long)((ulong)z >> 32);
                z += r + ac * Q3;
                q = (z & M);
                z = (long)((ulong)z >> 32);
                z += s + ac * Q4;
                r = (z & M);
                z = (long)((ulong)z >> 32);
                z += t + ac * Q5;
                s = (z & M);
                z = (long)((ulong)z >> 32);
                z += u + ac * Q6;
                t = (z & M);
                z = (long)((ulong)z >> 32);
                z += v + ac * Q7;
                u = (z & M);
                z = (long)((ulong)z >> 32);
                z += w;
                v = (z & M);
                w = ab + (long)((ulong)z >> 32);
                x++;
            }

            reduce(o, p, q, r, s, t, u, v, w, e, f);
        }

        /// <summary>
        /// Writes (a - c) mod Q to e at f. It subtracts limb by limb with a signed borrow, then
        /// adds Q back masked by the final borrow g, which is -1 exactly when a &lt; c. Both inputs
        /// must be below Q. Example: a = 1 and c = 2 give all-ones limbs with g = -1, and adding Q
        /// while dropping the top carry leaves Q - 1. All reads come before any write, so e may
        /// alias either input.
        /// </summary>
        internal static void sub(int[] a, int b, int[] c, int d, int[] e, int f)
        {
            long g = (a[b] & M) - (c[d] & M);
            long h = (g & M);
            g >>= 32;
            g += (a[b + 1] & M) - (c[d + 1] & M);
            long i = (g & M);
            g >>= 32;
            g += (a[b + 2] & M) - (c[d + 2] & M);
            long j = (g & M);
            g >>= 32;
            g += (a[b + 3] & M) - (c[d + 3] & M);
            long k = (g & M);
            g >>= 32;
            g += (a[b + 4] & M) - (c[d + 4] & M);
            long l = (g & M);
            g >>= 32;
            g += (a[b + 5] & M) - (c[d + 5] & M);
            long m = (g & M);
            g >>= 32;
            g += (a[b + 6] & M) - (c[d + 6] & M);
            long n = (g & M);
            g >>= 32;
            g += (a[b + 7] & M) - (c[d + 7] & M);
            long o = (g & M);
            g >>= 32;
            // Q & g is Q after a borrow and 0 otherwise. The carry out of limb 7 is discarded,
            // which cancels the earlier borrow.
            long p = (h + (Q0 & g));
            e[f] = ((int)p);
            p = (long)((ulong)p >> 32);
            p += (i + (Q1 & g));
            e[f + 1] = ((int)p);
            p = (long)((ulong)p >> 32);
            p += j + (Q2 & g);
            e[f + 2] = ((int)p);
            p = (long)((ulong)p >> 32);
            p += k + (Q3 & g);
            e[f + 3] = ((int)p);
            p = (long)((ulong)p >> 32);
            p += l + (Q4 & g);
            e[f + 4] = ((int)p);
            p = (long)((ulong)p >> 32);
            p += (m + (Q5 & g));
            e[f + 5] = ((int)p);
            p = (long)((ulong)p >> 32);
            p += (n + (Q6 & g));
            e[f + 6] = ((int)p);
            p = (long)((ulong)p >> 32);
            p += o + (Q7 & g);
            e[f + 7] = ((int)p);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void random(java.security.SecureRandom a, int[] b, int c)
        {
            byte[] d = new byte[32];
            int e = 0;

            while (true)
            {
                if (e >= MAX_DRAWS)
                    break;
                a.nextBytes(d);
                Pack.littleEndianToInt(d, 0, b, c, 8);

                if (isBelowQ(b, c))
                {
                    // The byte buffer is wiped on both the success path and the failure path.
                    Arrays.clear(d);
                    return;
                }

                e++;
            }

            Arrays.clear(d);
            string f = "SM9 arithmetic could not draw a usable random element";
            throw new java.lang.IllegalStateException(f);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void add(int[] a, int b, int[] c, int d, int[] e, int f)
        {
            long g = (a[b] & M) + (c[d] & M);
            long h = (g & M);
            g = (long)((ulong)g >> 32);
            g += (a[b + 1] & M) + (c[d + 1] & M);
            long i = (g & M);
            g = (long)((ulong)g >> 32);
            g += (a[b + 2] & M) + (c[d + 2] & M);
            long j = (g & M);
            g = (long)((ulong)g >> 32);
            g += (a[b + 3] & M) + (c[d + 3] & M);
            long k = (g & M);
            g = (long)((ulong)g >> 32);
            g += (a[b + 4] & M) + (c[d + 4] & M);
            long l = (g & M);
            g = (long)((ulong)g >> 32);
            g += (a[b + 5] & M) + (c[d + 5] & M);
            long m = (g & M);
            g = (long)((ulong)g >> 32);
            g += (a[b + 6] & M) + (c[d + 6] & M);
            long n = (g & M);
            g = (long)((ulong)g >> 32);
            g += (a[b + 7] & M) + (c[d + 7] & M);
            long o = (g & M);
            g = (long)((ulong)g >> 32);
            reduce(h, i, j, k, l, m, n, o, g, e, f);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void neg(int[] a, int b, int[] c, int d)
        {
            sub(ZERO, 0, a, b, c, d);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void sqr(int[] a, int b, int[] c, int d)
        {
            mul(a, b, a, b, c, d);
        }

        /// <summary>
        /// Plain 256 × 256-bit schoolbook product of a[b] and c[d], with no reduction. It is
        /// written to e at f as sixteen limbs plus a zero seventeenth limb, the wide layout that
        /// combine and reduceWide read. Each block multiplies one limb of a by all of c, adding one
        /// position higher than the block before. The block's final carry becomes the new top limb
        /// (y, z, ab and so on). For two Montgomery forms, reduceWide of this result equals mul's
        /// output.
        /// </summary>
        internal static void mulWide(int[] a, int b, int[] c, int d, int[] e, int f)
        {
            long g = c[d] & M;
            long h = c[d + 1] & M;
            long i = c[d + 2] & M;
            long j = c[d + 3] & M;
            long k = c[d + 4] & M;
            long l = c[d + 5] & M;
            long m = c[d + 6] & M;
            long n = c[d + 7] & M;
            long o = a[b] & M;
            long p = o * g;
            long q = p & M;
            p = (long)((ulong)p >> 32);
            p += o * h;
            long r = p & M;
            p = (long)((ulong)p >> 32);
            p += o * i;
            long s = p & M;
            p = (long)((ulong)p >> 32);
            p += o * j;
            long t = p & M;
            p = (long)((ulong)p >> 32);
            p += o * k;
            long u = p & M;
            p = (long)((ulong)p >> 32);
            p += o * l;
            long v = p & M;
            p = (long)((ulong)p >> 32);
            p += o * m;
            long w = p & M;
            p = (long)((ulong)p >> 32);
            p += o * n;
            long x = p & M;
            p = (long)((ulong)p >> 32);
            // Each carry fits in 32 bits, because a limb plus a 64-bit limb product plus a carry
            // never exceeds 2^64 - 1.
            long y = p;
            o = a[b + 1] & M;
            p = r + o * g;
            r = p & M;
            p = (long)((ulong)p >> 32);
            p += s + o * h;
            s = p & M;
            p = (long)((ulong)p >> 32);
            p += t + o * i;
            t = p & M;
            p = (long)((ulong)p >> 32);
            p += u + o * j;
            u = p & M;
            p = (long)((ulong)p >> 32);
            p += v + o * k;
            v = p & M;
            p = (long)((ulong)p >> 32);
            p += w + o * l;
            w = p & M;
            p = (long)((ulong)p >> 32);
            p += x + o * m;
            x = p & M;
            p = (long)((ulong)p >> 32);
            p += y + o * n;
            y = p & M;
            p = (long)((ulong)p >> 32);
            long z = p;
            o = a[b + 2] & M;
            p = s + o * g;
            s = p & M;
            p = (long)((ulong)p >> 32);
            p += t + o * h;
            t = p & M;
            p = (long)((ulong)p >> 32);
            p += u + o * i;
            u = p & M;
            p = (long)((ulong)p >> 32);
            p += v + o * j;
            v = p & M;
            p = (long)((ulong)p >> 32);
            p += w + o * k;
            w = p & M;
            p = (long)((ulong)p >> 32);
            p += x + o * l;
            x = p & M;
            p = (long)((ulong)p >> 32);
            p += y + o * m;
            y = p & M;
            p = (long)((ulong)p >> 32);
            p += z + o * n;
            z = p & M;
            p = (long)((ulong)p >> 32);
            long ab = p;
            o = a[b + 3] & M;
            p = t + o * g;
            t = p & M;
            p = (long)((ulong)p >> 32);
            p += u + o * h;
            u = p & M;
            p = (long)((ulong)p >> 32);
            p += v + o * i;
            v = p & M;
            p = (long)((ulong)p >> 32);
            p += w + o * j;
            w = p & M;
            p = (long)((ulong)p >> 32);
            p += x + o * k;
            x = p & M;
            p = (long)((ulong)p >> 32);
            p += y + o * l;
            y = p & M;
            p = (long)((ulong)p >> 32);
            p += z + o * m;
            z = p & M;
            p = (long)((ulong)p >> 32);
            p += ab + o * n;
            ab = p & M;
            p = (long)((ulong)p >> 32);
            long ac = p;
            o = a[b + 4] & M;
            p = u + o * g;
            u = p & M;
            p = (long)((ulong)p >> 32);
            p += v + o * h;
            v = p & M;
            p = (long)((ulong)p >> 32);
            p += w + o * i;
            w = p & M;
            p = (long)((ulong)p >> 32);
            p += x + o * j;
            x = p & M;
            p = (long)((ulong)p >> 32);
            p += y + o * k;
            y = p & M;
            p = (long)((ulong)p >> 32);
            p += z + o * l;
            z = p & M;
            p = (long)((ulong)p >> 32);
            p += ab + o * m;
            ab = p & M;
            p = (long)((ulong)p >> 32);
            p += ac + o * n;
            ac = p & M;
            p = (long)((ulong)p >> 32);
            long ad = p;
            o = a[b + 5] & M;
            p = v + o * g;
            v = p & M;
            p = (long)((ulong)p >> 32);
            p += w + o * h;
            w = p & M;
            p = (long)((ulong)p >> 32);
            p += x + o * i;
            x = p & M;
            p = (long)((ulong)p >> 32);
            p += y + o * j;
            y = p & M;
            p = (long)((ulong)p >> 32);
            p += z + o * k;
            z = p & M;
            p = (long)((ulong)p >> 32);
            p += ab + o * l;
            ab = p & M;
            p = (long)((ulong)p >> 32);
            p += ac + o * m;
            ac = p & M;
            p = (long)((ulong)p >> 32);
            p += ad + o * n;
            ad = p & M;
            p = (long)((ulong)p >> 32);
            long ae = p;
            o = a[b + 6] & M;
            p = w + o * g;
            w = p & M;
            p = (long)((ulong)p >> 32);
            p += x + o * h;
            x = p & M;
            p = (long)((ulong)p >> 32);
            p += y + o * i;
            y = p & M;
            p = (long)((ulong)p >> 32);
            p += z + o * j;
            z = p & M;
            p = (long)((ulong)p >> 32);
            p += ab + o * k;
            ab = p & M;
            p = (long)((ulong)p >> 32);
            p += ac + o * l;
            ac = p & M;
            p = (long)((ulong)p >> 32);
            p += ad + o * m;
            ad = p & M;
            p = (long)((ulong)p >> 32);
            p += ae + o * n;
            ae = p & M;
            p = (long)((ulong)p >> 32);
            long af = p;
            o = a[b + 7] & M;
            p = x + o * g;
            x = p & M;
            p = (long)((ulong)p >> 32);
            p += y + o * h;
            y = p & M;
            p = (long)((ulong)p >> 32);
            p += z + o * i;
            z = p & M;
            p = (long)((ulong)p >> 32);
            p += ab + o * j;
            ab = p & M;
            p = (long)((ulong)p >> 32);
            p += ac + o * k;
            ac = p & M;
            p = (long)((ulong)p >> 32);
            p += ad + o * l;
            ad = p & M;
            p = (long)((ulong)p >> 32);
            p += ae + o * m;
            ae = p & M;
            p = (long)((ulong)p >> 32);
            p += af + o * n;
            af = p & M;
            p = (long)((ulong)p >> 32);
            long ai = p;
            // All outputs are written after every input limb is read, so e may share storage with
            // a or c.
            e[f] = ((int)q);
            e[f + 1] = ((int)r);
            e[f + 2] = ((int)s);
            e[f + 3] = ((int)t);
            e[f + 4] = ((int)u);
            e[f + 5] = ((int)v);
            e[f + 6] = ((int)w);
            e[f + 7] = ((int)x);
            e[f + 8] = ((int)y);
            e[f + 9] = ((int)z);
            e[f + 10] = ((int)ab);
            e[f + 11] = ((int)ac);
            e[f + 12] = ((int)ad);
            e[f + 13] = ((int)ae);
            e[f + 14] = ((int)af);
            e[f + 15] = ((int)ai);
            e[f + 16] = 0;
        }

        /// <summary>
        /// Plain 512-bit square of a[b], written in the same 17-limb wide layout as mulWide. It
        /// first sums each cross product e_i·e_j with i &lt; j once, into n (position 1) through ab
        /// (position 14). A final pass doubles that triangle with a left shift and adds each
        /// diagonal square e_i², low half at position 2i and high half at 2i+1. This takes 28 cross
        /// products plus 8 squares instead of 64 products.
        /// </summary>
        internal static void sqrWide(int[] a, int b, int[] c, int d)
        {
            long e = a[b] & M;
            long f = a[b + 1] & M;
            long g = a[b + 2] & M;
            long h = a[b + 3] & M;
            long i = a[b + 4] & M;
            long j = a[b + 5] & M;
            long k = a[b + 6] & M;
            long l = a[b + 7] & M;
            long m = e * f;
            long n = m & M;
            m = (long)((ulong)m >> 32);
            m += e * g;
            long o = m & M;
            m = (long)((ulong)m >> 32);
            m += e * h;
            long p = m & M;
            m = (long)((ulong)m >> 32);
            m += e * i;
            long q = m & M;
            m = (long)((ulong)m >> 32);
            m += e * j;
            long r = m & M;
            m = (long)((ulong)m >> 32);
            m += e * k;
            long s = m & M;
            m = (long)((ulong)m >> 32);
            m += e * l;
            long t = m & M;
            m = (long)((ulong)m >> 32);
            long u = m;
            m = p + f * g;
            p = m & M;
            m = (long)((ulong)m >> 32);
            m += q + f * h;
            q = m & M;
            m = (long)((ulong)m >> 32);
            m += r + f * i;
            r = m & M;
            m = (long)((ulong)m >> 32);
            m += s + f * j;
            s = m & M;
            m = (long)((ulong)m >> 32);
            m += t + f * k;
            t = m & M;
            m = (long)((ulong)m >> 32);
            m += u + f * l;
            u = m & M;
            m = (long)((ulong)m >> 32);
            long v = m;
            m = r + g * h;
            r = m & M;
            m = (long)((ulong)m >> 32);
            m += s + g * i;
            s = m & M;
            m = (long)((ulong)m >> 32);
            m += t + g * j;
            t = m & M;
            m = (long)((ulong)m >> 32);
            m += u + g * k;
            u = m & M;
            m = (long)((ulong)m >> 32);
            m += v + g * l;
            v = m & M;
            m = (long)((ulong)m >> 32);
            long w = m;
            m = t + h * i;
            t = m & M;
            m = (long)((ulong)m >> 32);
            m += u + h * j;
            u = m & M;
            m = (long)((ulong)m >> 32);
            m += v + h * k;
            v = m & M;
            m = (long)((ulong)m >> 32);
            m += w + h * l;
            w = m & M;
            m = (long)((ulong)m >> 32);
            long x = m;
            m = v + i * j;
            v = m & M;
            m = (long)((ulong)m >> 32);
            m += w + i * k;
            w = m & M;
            m = (long)((ulong)m >> 32);
            m += x + i * l;
            x = m & M;
            m = (long)((ulong)m >> 32);
            long y = m;
            m = x + j * k;
            x = m & M;
            m = (long)((ulong)m >> 32);
            m += y + j * l;
            y = m & M;
            m = (long)((ulong)m >> 32);
            long z = m;
            m = z + k * l;
            z = m & M;
            m = (long)((ulong)m >> 32);
            long ab = m;
            // Doubling happens during this pass, so each cross-product limb is shifted left
            // exactly once while m carries between positions.
            long ac = e * e;
            m = (ac & M);
            c[d] = ((int)m);
            m = (long)((ulong)m >> 32);
            m += (n << 1) + (long)((ulong)ac >> 32);
            c[d + 1] = ((int)m);
            m = (long)((ulong)m >> 32);
            ac = f * f;
            m += (o << 1) + (ac & M);
            c[d + 2] = ((int)m);
            m = (long)((ulong)m >> 32);
            m += (p << 1) + (long)((ulong)ac >> 32);
            c[d + 3] = ((int)m);
            m = (long)((ulong)m >> 32);
            ac = g * g;
            m += (q << 1) + (ac & M);
            c[d + 4] = ((int)m);
            m = (long)((ulong)m >> 32);
            m += (r << 1) + (long)((ulong)ac >> 32);
            c[d + 5] = ((int)m);
            m = (long)((ulong)m >> 32);
            ac = h * h;
            m += (s << 1) + (ac & M);
            c[d + 6] = ((int)m);
            m = (long)((ulong)m >> 32);
            m += (t << 1) + (long)((ulong)ac >> 32);
            c[d + 7] = ((int)m);
            m = (long)((ulong)m >> 32);
            ac = i * i;
            m += (u << 1) + (ac & M);
            c[d + 8] = ((int)m);
            m = (long)((ulong)m >> 32);
            m += (v << 1) + (long)((ulong)ac >> 32);
            c[d + 9] = ((int)m);
            m = (long)((ulong)m >> 32);
            ac = j * j;
            m += (w << 1) + (ac & M);
            c[d + 10] = ((int)m);
            m = (long)((ulong)m >> 32);
            m += (x << 1) + (long)((ulong)ac >> 32);
            c[d + 11] = ((int)m);
            m = (long)((ulong)m >> 32);
            ac = k * k;
            m += (y << 1) + (ac & M);
            c[d + 12] = ((int)m);
            m = (long)((ulong)m >> 32);
            m += (z << 1) + (long)((ulong)ac >> 32);
            c[d + 13] = ((int)m);
            m = (long)((ulong)m >> 32);
            ac = l * l;
            m += (ab << 1) + (ac & M);
            c[d + 14] = ((int)m);
            m = (long)((ulong)m >> 32);
            m += (long)((ulong)ac >> 32);
            c[d + 15] = ((int)m);
            // The square of a 256-bit value fits in 512 bits, so the top limb is simply cleared.
            c[d + 16] = 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void toWide(int[] a, int b, int[] c, int d)
        {
            Nat.zero(8, c, d);
            ByteCodeHelper.arraycopy_primitive_4(a, b, c, d + 8, 8);
            c[d + 16] = 0;
        }

        /// <summary>
        /// Writes c·A + e·B to f at g, where A and B are wide values in a at offsets b and d, and c
        /// and e are signed coefficients. The lower sixteen limbs are read unsigned, and the carry
        /// h shifts arithmetically so negative coefficients borrow correctly. The top limb is read
        /// and written as a signed int, so a result may be negative; reduceWide adds 512·Q to lift
        /// it. Coefficients must keep each step's sum of products and carry within a signed long.
        /// </summary>
        internal static void combine(int[] a, int b, long c, int d, long e, int[] f, int g)
        {
            long h = 0L;
            int i = 0;

            while (true)
            {
                if (i >= 16)
                    break;
                // Each input limb is read before the output limb at the same index is written, so
                // the output may coincide with an input at the same offset.
                h += c * (a[b + i] & M) + e * (a[d + i] & M);
                f[g + i] = ((int)h);
                h >>= 32;
                i++;
            }

            // Bits above 32 in the top limb are dropped, so the combination must fit the 17-limb
            // range.
            f[g + 16] = ((int)(h + c * a[b + 16] + e * a[d + 16]));
        }

        /// <summary>
        /// Scales one wide value at a[b] by the signed coefficient c into d at e, with the same
        /// limb and sign handling as the other overloads.
        /// </summary>
        internal static void combine(int[] a, int b, long c, int[] d, int e)
        {
            long f = 0L;
            int g = 0;

            while (true)
            {
                if (g >= 16)
                    break;
                f += c * (a[b + g] & M);
                d[e + g] = ((int)f);
                f >>= 32;
                g++;
            }

            d[e + 16] = ((int)(f + c * a[b + 16]));
        }

        /// <summary>
        /// Three-term form c·A + e·B + g·C for wide values at offsets b, d and f in a, written to h
        /// at i. Three products share one carry, so the coefficients must be correspondingly
        /// smaller.
        /// </summary>
        internal static void combine(int[] a, int b, long c, int d, long e, int f, long g, int[] h, int i)
        {
            long j = 0L;
            int k = 0;

            while (true)
            {
                if (k >= 16)
                    break;
                j += c * (a[b + k] & M) + e * (a[d + k] & M) + g * (a[f + k] & M);
                h[i + k] = ((int)j);
                j >>= 32;
                k++;
            }

            h[i + 16] = ((int)(j + c * a[b + 16] + e * a[d + 16] + g * a[f + 16]));
        }

        /// <summary>
        /// Four-term form over offsets b, d, f and h in a with coefficients c, e, g and i, written
        /// to j at k.
        /// </summary>
        internal static void combine(int[] a, int b, long c, int d, long e, int f, long g, int h, long i, int[] j, int k)
        {
            long l = 0L;
            int m = 0;

            while (true)
            {
                if (m >= 16)
                    break;
                l += c * (a[b + m] & M) + e * (a[d + m] & M) + g * (a[f + m] & M) + i * (a[h + m] & M);
                j[k + m] = ((int)l);
                l >>= 32;
                m++;
            }

            j[k + 16] = ((int)(l + c * a[b + 16] + e * a[d + 16] + g * a[f + 16] + i * a[h + 16]));
        }

        /// <summary>
        /// Five-term form over offsets b, d, f, h and j in a with coefficients c, e, g, i and k,
        /// written to l at m.
        /// </summary>
        internal static void combine(int[] a, int b, long c, int d, long e, int f, long g, int h, long i, int j, long k, int[] l, int m)
        {
            long n = 0L;
            int o = 0;

            while (true)
            {
                if (o >= 16)
                    break;
                n += c * (a[b + o] & M) + e * (a[d + o] & M) + g * (a[f + o] & M) + i * (a[h + o] & M) + k * (a[j + o] & M);
                l[m + o] = ((int)n);
                n >>= 32;
                o++;
            }

            l[m + 16] = ((int)(n + c * a[b + 16] + e * a[d + 16] + g * a[f + 16] + i * a[h + 16] + k * a[j + 16]));
        }

        /// <summary>
        /// Reduces a wide value W at a[b] to c at d, equal to W·2^-256 mod Q and below Q. First,
        /// eight Montgomery rounds on the low eight limbs L give L' = (L + m·Q)/2^256, which is at
        /// most Q. Second, L' is added to limbs 8 to 16 and to 512·Q. Third, the quotient is
        /// estimated from the top two limbs, that multiple of Q is subtracted, and one masked
        /// correction follows. All reads from a precede the writes to c, so the two may alias.
        /// </summary>
        internal static void reduceWide(int[] a, int b, int[] c, int d)
        {
            long e = a[b] & M;
            long f = a[b + 1] & M;
            long g = a[b + 2] & M;
            long h = a[b + 3] & M;
            long i = a[b + 4] & M;
            long j = a[b + 5] & M;
            long k = a[b + 6] & M;
            long l = a[b + 7] & M;
            int m = 0;
            long n;
            long o;

            while (true)
            {
                if (m >= 8)
                    break;
                // n is chosen so that adding n·Q zeroes the lowest limb; the unsigned shift then
                // drops that limb, dividing by 2^32.
                n = e * N0 & M;
                o = (long)((ulong)(e + n * Q0) >> 32);
                o += f + n * Q1;
                e = o & M;
                o = (long)((ulong)o >> 32);
                o += g + n * Q2;
                f = o & M;
                o = (long)((ulong)o >> 32);
                o += h + n * Q3;
                g = o & M;
                o = (long)((ulong)o >> 32);
                o += i + n * Q4;
                h = o & M;
                o = (long)((ulong)o >> 32);
                o += j + n * Q5;
                i = o & M;
                o = (long)((ulong)o >> 32);
                o += k + n * Q6;
                j = o & M;
                o = (long)((ulong)o >> 32);
                o += l + n * Q7;
                k = o & M;
                o = (long)((ulong)o >> 32);
                l = o;
                m++;
            }

            // Adding 512·Q does not change the value mod Q. Because the top limb a[b+16] is
            // sign-extended, this addition lifts a negative high part, such as combine can
            // produce, to a non-negative sum V.
            long p = ((a[b + 8] & M) + e + O0);
            long q = p & M;
            p = (long)((ulong)p >> 32);
            p += (a[b + 9] & M) + f + O1;
            long r = p & M;
            p = (long)((ulong)p >> 32);
            p += (a[b + 10] & M) + g + O2;
            long s = p & M;
            p = (long)((ulong)p >> 32);
            p += (a[b + 11] & M) + h + O3;
            long t = p & M;
            p = (long)((ulong)p >> 32);
            p += (a[b + 12] & M) + i + O4;
            long u = p & M;
            p = (long)((ulong)p >> 32);
            p += (a[b + 13] & M) + j + O5;
            long v = p & M;
            p = (long)((ulong)p >> 32);
            p += (a[b + 14] & M) + k + O6;
            long w = p & M;
            p = (long)((ulong)p >> 32);
            p += (a[b + 15] & M) + l + O7;
            long x = p & M;
            p = (long)((ulong)p >> 32);
            // y is not masked, so it holds everything above limb 7, including the sign-extended
            // top limb and O8.
            long y = p + a[b + 16] + O8;
            // z estimates V / Q. (y·2^32 + x) is V shifted down by 224 bits, and multiplying by
            // QUOTIENT then shifting right by 52 divides it by Q7 + 1. Since (Q7 + 1)·2^224
            // exceeds Q and every step floors, z never exceeds floor(V / Q).
            long z = (long)((ulong)((y << 32 | x) * QUOTIENT) >> 52);
            // Two chains run side by side: ab computes V - z·Q and ac computes V - (z+1)·Q, each
            // with its own signed borrow. This gives one correction without a branch, so the code
            // needs z to be at most one below the true quotient.
            long ab = q - z * Q0;
            long ac = ab - Q0;
            long ad = ab & M;
            long ae = ac & M;
            ab >>= 32;
            ac >>= 32;
            long af = r - z * Q1;
            ab += af;
            ac += af - Q1;
            long ai = ab & M;
            long al = ac & M;
            ab >>= 32;
            ac >>= 32;
            af = s - z * Q2;
            ab += af;
            ac += af - Q2;
            long am = ab & M;
            long an = ac & M;
            ab >>= 32;
            ac >>= 32;
            af = t - z * Q3;
            ab += af;
            ac += af - Q3;
            long ao = ab & M;
            long ap = ac & M;
            ab >>= 32;
            ac >>= 32;
            af = u - z * Q4;
            ab += af;
            ac += af - Q4;
            long @as = ab & M;
            long at = ac & M;
            ab >>= 32;
            ac >>= 32;
            af = v - z * Q5;
            ab = ab + af;
            ac = ac + (af - Q5);
            long av = ab & M;
            long ax = ac & M;
            ab >>= 32;
            ac >>= 32;
            af = w - z * Q6;
            ab += af;
            ac += af - Q6;
            long ay = ab & M;
            long ba = ac & M;
            ab >>= 32;
            ac >>= 32;
            af = x - z * Q7;
            ab += af;
            ac += af - Q7;
            long bb = ab & M;
            long bc = ac & M;
            // Only ac receives the ninth limb y, because its sign alone decides which chain is
            // kept.
            ac >>= 32;
            ac += y;
            // If V - (z+1)·Q is negative (ac = -1), V - z·Q is already below Q and its limbs are
            // kept; otherwise ac = 0 and the limbs of V - (z+1)·Q are taken.
            c[d] = ((int)(ad & ac | ae & (ac ^ -1L)));
            c[d + 1] = ((int)(ai & ac | al & (ac ^ -1L)));
            c[d + 2] = ((int)(am & ac | an & (ac ^ -1L)));
            c[d + 3] = ((int)(ao & ac | ap & (ac ^ -1L)));
            c[d + 4] = ((int)(@as & ac | at & (ac ^ -1L)));
            c[d + 5] = ((int)(av & ac | ax & (ac ^ -1L)));
            c[d + 6] = ((int)(ay & ac | ba & (ac ^ -1L)));
            c[d + 7] = ((int)(bb & ac | bc & (ac ^ -1L)));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void inv(int[] a, int b, int[] c, int d)
        {
            int[] e = new int[8];

            try
            {
                ByteCodeHelper.arraycopy_primitive_4(a, b, e, 0, 8);
                Mod.checkedModOddInverse(P, e, e);
                mul(e, 0, R3, 0, c, d);
            }
            finally
            {
                // The copy is wiped even when the inversion throws.
                Arrays.clear(e);
            }
        }

        /// <summary>
        /// Swaps b and c when a is 1 and leaves both unchanged when a is 0, with identical memory
        /// accesses either way. d = -a is all ones for a = 1 and zero for a = 0, so f is either
        /// b[e] XOR c[e] or 0. XORing f into both arrays exchanges or keeps them. a must be exactly
        /// 0 or 1, and c must be at least as long as b, whose length bounds the loop.
        /// </summary>
        internal static void cswap(int a, int[] b, int[] c)
        {
            int d = -a;
            int e = 0;

            while (true)
            {
                if (e >= b.Length)
                    break;
                int f = (int)(d & (b[e] ^ c[e]));
                // i, h and j only alias b and c; each pair of steps amounts to b[e] ^= f and c[e]
                // ^= f.
                int[] i = b;
                int g = e;
                int[] h = i;
                h[g] = h[g] ^ f;
                int[] j = c;
                g = e;
                h = j;
                h[g] = h[g] ^ f;
                e++;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void encode(int[] a, int b, byte[] c, int d)
        {
            int[] e = new int[8];
            mul(a, b, UNIT, 0, e, 0);
            int f = 0;

            while (true)
            {
                if (f >= 8)
                    break;
                // Limb 7 is written first so the most significant bytes lead, matching the order
                // decode reads.
                Pack.intToBigEndian(e[7 - f], c, d + 4 * f);
                f++;
            }

            Arrays.clear(e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void fromBigInteger(java.math.BigInteger a, int[] b, int c)
        {
            decode(BigIntegers.asUnsignedByteArray(32, a.mod(Q)), 0, b, c);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void randomNonZero(java.security.SecureRandom a, int[] b, int c)
        {
            int d = 0;

            while (true)
            {
                if (d >= MAX_DRAWS)
                    break;
                random(a, b, c);

                if (!isZero(b, c))
                    return;
                d++;
            }

            string e = "SM9 arithmetic could not draw a usable random element";
            throw new java.lang.IllegalStateException(e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Fp()
        {
        }

        /// <summary>
        /// Derives every constant from the curve's prime in dependency order: Q, then its limbs,
        /// then N0 and the powers of 2 mod Q, then Q512 and the reciprocal built from Q7. Moving a
        /// line above a value it reads would read an unset field.
        /// </summary>
        static Fp()
        {
            Q = org.bouncycastle.math.ec.custom.gm.SM9P256V1Curve.roh;
            P = org.bouncycastle.math.raw.Nat256.fromBigInteger(Q);
            Q0 = (P[0] & M);
            Q1 = (P[1] & M);
            Q2 = (P[2] & M);
            Q3 = (P[3] & M);
            Q4 = (P[4] & M);
            Q5 = (P[5] & M);
            Q6 = (P[6] & M);
            Q7 = (P[7] & M);
            // Mod.inverse32 inverts the low limb mod 2^32; negating and masking gives N0 = -Q^-1
            // mod 2^32, which depends only on that limb.
            N0 = -org.bouncycastle.math.raw.Mod.inverse32(P[0]) & M;
            // With R = 2^256: R2 = R² mod Q enters Montgomery form, R3 = R³ mod Q serves inv, and
            // ONE = R mod Q is 1 in Montgomery form.
            R2 = org.bouncycastle.math.raw.Nat256.fromBigInteger(java.math.BigInteger.ONE.shiftLeft(512).mod(Q));
            R3 = org.bouncycastle.math.raw.Nat256.fromBigInteger(java.math.BigInteger.ONE.shiftLeft(768).mod(Q));
            UNIT = new int[] { 1, 0, 0, 0, 0, 0, 0, 0 };
            ZERO = new int[8];
            ONE = org.bouncycastle.math.raw.Nat256.fromBigInteger(java.math.BigInteger.ONE.shiftLeft(256).mod(Q));
            // 512·Q is wider than 256 bits, so it is stored in 288 bits (nine limbs).
            Q512 = org.bouncycastle.math.raw.Nat.fromBigInteger(288, Q.shiftLeft(9));
            O0 = (Q512[0] & M);
            O1 = (Q512[1] & M);
            O2 = (Q512[2] & M);
            O3 = (Q512[3] & M);
            O4 = (Q512[4] & M);
            O5 = (Q512[5] & M);
            O6 = (Q512[6] & M);
            O7 = (Q512[7] & M);
            O8 = (Q512[8] & M);
            // a is 2^52; dividing it by Q7 + 1 gives the fixed-point reciprocal that reduceWide
            // shifts back down by 52 bits.
            long a = 4503599627370496L;
            long b = Q7 + 1L;
            long c;

            if (b == -1L)
            {
                c = -a;
            }
            else
            {
                c = a / b;
            }

            QUOTIENT = c;
        }
    }
}
