/*
 * Multiplication in a 64-bit binary field whose elements are single longs, with reduction by
 * XORing MODULUS on overflow, plus conversion of an element to and from eight little-endian bytes.
 */
#pragma warning disable CS0162

using IKVM.Attributes;
using System.Runtime.CompilerServices;
using org.bouncycastle.util;
namespace org.bouncycastle.pqc.crypto.faest {
    [SourceFile("BF64.java")]
    internal sealed class BF64 : java.lang.Object {
        internal const long MODULUS = 27L;
        internal const int BYTES = 8;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BF64() {
        }

        internal static long mul(long x, long y) {
            long result = (long) ((ulong) -(y & 1L) & (ulong) x);
            // Shift-and-add over the bits of y: x doubles each pass, folding in 27 when its top
            // bit falls off, and is added wherever y has a set bit. For example, mul(x, 2) is x <<
            // 1, XORed with 27 if x was negative.
            for (int index = 1; index < 64 /*0x40*/; ++index) {
                long mask = -(x >>> 63 /*0x3F*/ & 1L);
                x = x << 1 ^ mask & 27L;
                result ^= (long) ((ulong) -(y >>> index & 1L) & (ulong) x);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long load(byte[] bytes, int offset) {
            return Pack.littleEndianToLong(bytes, offset);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void store(byte[] bytes, int offset, long value) {
            Pack.longToLittleEndian(value, bytes, offset);
        }
    }
}
