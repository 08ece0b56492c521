/*
 * Arithmetic on 576-bit binary field elements, each held as nine 64-bit limbs at a caller-given
 * offset in a long array, with limb 0 least significant. Addition is a limb-wise XOR.
 * Multiplication is a shift-and-add that never branches on the bits of y, and it folds each bit
 * that overflows the top limb back in by XORing MODULUS into limb 0. load and store convert
 * between this limb layout and 72 little-endian bytes, so a stored element loads back unchanged.
 * No method allocates or keeps state; callers own all arrays and offsets.
 */
#pragma warning disable CS0162

using IKVM.Attributes;
using System.Runtime.CompilerServices;
using org.bouncycastle.util;
namespace org.bouncycastle.pqc.crypto.faest {
    [SourceFile("BF576.java")]
    internal sealed class BF576 : java.lang.Object {
        /// <summary>
        /// XORed into limb 0 whenever doubling an element pushes a bit out of the top of limb 8,
        /// which brings the value back within 576 bits.
        /// </summary>
        internal const long MODULUS = 8217L;
        internal const int LIMBS = 9;
        internal const int BYTES = 72;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BF576() {
        }

        internal static void zero(long[] z, int zOff) {
            for (int index = 0; index < 9; ++index)
                z[zOff + index] = 0L;
        }

        internal static void one(long[] z, int zOff) {
            // Setting limb 0 to 1 and clearing all other limbs gives the element 1, which leaves x
            // unchanged when passed as y to mul192.
            z[zOff] = 1L;
            for (int index = 1; index < 9; ++index)
                z[zOff + index] = 0L;
        }

        internal static bool equals(long[] x, int xOff, long[] y, int yOff) {
            for (int index = 0; index < 9; ++index) {
                if (x[xOff + index] != y[yOff + index])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Each output limb depends only on the input limbs at the same index, so z may be the same
        /// array region as x or y.
        /// </summary>
        internal static void @add(long[] z, int zOff, long[] x, int xOff, long[] y, int yOff) {
            for (int index = 0; index < 9; ++index)
                z[zOff + index] = x[xOff + index] ^ y[yOff + index];
        }

        internal static void addInPlace(long[] z, int zOff, long[] x, int xOff) {
            for (int index = 0; index < 9; ++index)
                z[zOff + index] ^= x[xOff + index];
        }

        /// <summary>
        /// Multiplies the full nine-limb x by only the low 192 bits of y (limbs 0 to 2); limbs 3 to
        /// 8 of y are never read. All inputs are copied to locals before z is written, so z may
        /// overlap x or y.
        /// </summary>
        internal static void mul192(long[] z, int zOff, long[] x, int xOff, long[] y, int yOff) {
            long x0 = x[xOff];
            long x1 = x[xOff + 1];
            long x2 = x[xOff + 2];
            long x3 = x[xOff + 3];
            long x4 = x[xOff + 4];
            long x5 = x[xOff + 5];
            long x6 = x[xOff + 6];
            long x7 = x[xOff + 7];
            long x8 = x[xOff + 8];
            long y0 = y[yOff];
            long y1 = y[yOff + 1];
            long y2 = y[yOff + 2];
            // -(bit & 1) is either 0 or all ones, so the AND adds either x or nothing without a
            // branch; bit 0 of y chooses the starting sum.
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
            for (int index = 1; index < 192; ++index) {
                // Each pass doubles x across the limbs. The bit leaving limb 8 becomes carry, and
                // -carry & MODULUS XORs MODULUS into limb 0 only when carry is 1.
                long carry = x8 >>> 63;
                x8 = x8 << 1 | x7 >>> 63;
                x7 = x7 << 1 | x6 >>> 63;
                x6 = x6 << 1 | x5 >>> 63;
                x5 = x5 << 1 | x4 >>> 63;
                x4 = x4 << 1 | x3 >>> 63;
                x3 = x3 << 1 | x2 >>> 63;
                x2 = x2 << 1 | x1 >>> 63;
                x1 = x1 << 1 | x0 >>> 63;
                x0 = x0 << 1 ^ -carry & MODULUS;
                // Picks bit number index of y from the limb that holds it, e.g. index 130 reads
                // bit 2 of y2; >>> keeps the shift logical, so no sign bits are copied in.
                long bit = index >= 64 ? (index >= 128 ? y2 >>> index - 128 : y1 >>> index - 64) : y0 >>> index;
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
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void load(long[] z, int zOff, byte[] bytes, int offset) {
            for (int index = 0; index < 9; ++index)
                z[zOff + index] = Pack.littleEndianToLong(bytes, offset + index * 8);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void store(byte[] bytes, int offset, long[] x, int xOff) {
            for (int index = 0; index < 9; ++index)
                Pack.longToLittleEndian(x[xOff + index], bytes, offset + index * 8);
        }
    }
}
