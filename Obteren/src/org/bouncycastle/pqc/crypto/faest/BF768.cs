/*
 * Arithmetic on 768-bit binary field elements, each held as twelve 64-bit limbs at a caller-given
 * offset in a long array, with limb 0 least significant. Addition is a limb-wise XOR.
 * Multiplication shifts and adds without branching on the bits of y, and it folds each overflow
 * from the top limb back by XORing MODULUS into limb 0. load and store convert between this layout
 * and 96 little-endian bytes. No method allocates or keeps state, and callers supply every array
 * and offset.
 */
#pragma warning disable CS0162

using IKVM.Attributes;
using System.Runtime.CompilerServices;
using org.bouncycastle.util;
namespace org.bouncycastle.pqc.crypto.faest {
    [SourceFile("BF768.java")]
    internal sealed class BF768 : java.lang.Object {
        /// <summary>
        /// XORed into limb 0 whenever doubling pushes a bit out of limb 11, which keeps the value
        /// within 768 bits.
        /// </summary>
        internal const long MODULUS = 655377L;
        internal const int LIMBS = 12;
        internal const int BYTES = 96;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BF768() {
        }

        internal static void zero(long[] z, int zOff) {
            for (int index = 0; index < 12; ++index)
                z[zOff + index] = 0L;
        }

        internal static void one(long[] z, int zOff) {
            // Limb 0 = 1 with all other limbs cleared is the element 1, which leaves x unchanged
            // when passed as y to mul256.
            z[zOff] = 1L;
            for (int index = 1; index < 12; ++index)
                z[zOff + index] = 0L;
        }

        internal static bool equals(long[] x, int xOff, long[] y, int yOff) {
            for (int index = 0; index < 12; ++index) {
                if (x[xOff + index] != y[yOff + index])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Each output limb uses only the input limbs at the same index, so z may alias x or y.
        /// </summary>
        internal static void @add(long[] z, int zOff, long[] x, int xOff, long[] y, int yOff) {
            for (int index = 0; index < 12; ++index)
                z[zOff + index] = x[xOff + index] ^ y[yOff + index];
        }

        internal static void addInPlace(long[] z, int zOff, long[] x, int xOff) {
            for (int index = 0; index < 12; ++index)
                z[zOff + index] ^= x[xOff + index];
        }

        /// <summary>
        /// Multiplies all twelve limbs of x by just the low 256 bits of y (limbs 0 to 3); y limbs 4
        /// to 11 are not read. Every input is loaded into a local before z is written, so z may
        /// overlap x or y.
        /// </summary>
        internal static void mul256(long[] z, int zOff, long[] x, int xOff, long[] y, int yOff) {
            long x0 = x[xOff];
            long x1 = x[xOff + 1];
            long x2 = x[xOff + 2];
            long x3 = x[xOff + 3];
            long x4 = x[xOff + 4];
            long x5 = x[xOff + 5];
            long x6 = x[xOff + 6];
            long x7 = x[xOff + 7];
            long x8 = x[xOff + 8];
            long x9 = x[xOff + 9];
            long x10 = x[xOff + 10];
            long x11 = x[xOff + 11];
            long y0 = y[yOff];
            long y1 = y[yOff + 1];
            long y2 = y[yOff + 2];
            long y3 = y[yOff + 3];
            // -(bit & 1) is 0 or all ones; ANDing with it adds x or nothing without a branch, and
            // bit 0 of y sets the starting sum.
            long mask = -(y0 & 1L);
            long r0 = x0 & mask;
            long r1 = x1 & mask;
            long r2 = x2 & mask;
            long r3 = x3 & mask;
            long r4 = x4 & mask;
            long r5 = x5 & mask;
            long r6 = x6 & mask;
            long r7 = x7 & mask;
            long r8 = x8 & mask;
            long r9 = x9 & mask;
            long r10 = x10 & mask;
            long r11 = x11 & mask;
            for (int index = 1; index < 256; ++index) {
                // Doubles x across all twelve limbs. The bit leaving limb 11 is carry, and -carry
                // & MODULUS is nonzero only when carry is 1, so reduction happens without a
                // branch.
                long carry = x11 >>> 63;
                x11 = x11 << 1 | x10 >>> 63;
                x10 = x10 << 1 | x9 >>> 63;
                x9 = x9 << 1 | x8 >>> 63;
                x8 = x8 << 1 | x7 >>> 63;
                x7 = x7 << 1 | x6 >>> 63;
                x6 = x6 << 1 | x5 >>> 63;
                x5 = x5 << 1 | x4 >>> 63;
                x4 = x4 << 1 | x3 >>> 63;
                x3 = x3 << 1 | x2 >>> 63;
                x2 = x2 << 1 | x1 >>> 63;
                x1 = x1 << 1 | x0 >>> 63;
                x0 = x0 << 1 ^ -carry & MODULUS;
                // Reads bit number index of y from the limb that holds it: below 64 from y0, and
                // so on up to y3 from 192, e.g. index 200 reads bit 8 of y3.
                long bit = index >= 64 ? (index >= 128 ? (index >= 192 ? y3 >>> index - 192 : y2 >>> index - 128) : y1 >>> index - 64) : y0 >>> index;
                mask = -(bit & 1L);
                r0 ^= x0 & mask;
                r1 ^= x1 & mask;
                r2 ^= x2 & mask;
                r3 ^= x3 & mask;
                r4 ^= x4 & mask;
                r5 ^= x5 & mask;
                r6 ^= x6 & mask;
                r7 ^= x7 & mask;
                r8 ^= x8 & mask;
                r9 ^= x9 & mask;
                r10 ^= x10 & mask;
                r11 ^= x11 & mask;
            }
            z[zOff] = r0;
            z[zOff + 1] = r1;
            z[zOff + 2] = r2;
            z[zOff + 3] = r3;
            z[zOff + 4] = r4;
            z[zOff + 5] = r5;
            z[zOff + 6] = r6;
            z[zOff + 7] = r7;
            z[zOff + 8] = r8;
            z[zOff + 9] = r9;
            z[zOff + 10] = r10;
            z[zOff + 11] = r11;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void load(long[] z, int zOff, byte[] bytes, int offset) {
            for (int index = 0; index < 12; ++index)
                z[zOff + index] = Pack.littleEndianToLong(bytes, offset + index * 8);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void store(byte[] bytes, int offset, long[] x, int xOff) {
            for (int index = 0; index < 12; ++index)
                Pack.longToLittleEndian(x[xOff + index], bytes, offset + index * 8);
        }
    }
}
