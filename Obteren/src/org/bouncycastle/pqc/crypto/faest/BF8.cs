/*
 * Arithmetic on bytes as elements of an 8-bit binary field reduced by MODULUS: a shift-and-add
 * multiply, squaring through that multiply, inversion built from squares and products, a squaring
 * that works on one coefficient per byte, and a parity bit.
 */
#pragma warning disable CS0162

using IKVM.Attributes;
using System.Runtime.CompilerServices;
namespace org.bouncycastle.pqc.crypto.faest {
    [SourceFile("BF8.java")]
    internal sealed class BF8 : java.lang.Object {
        internal const int MODULUS = 27;

        /// <summary>
        /// Squares, in place, an element spread one coefficient per entry (entry i holds
        /// coefficient i). Each output entry is the XOR of the input entries whose squares
        /// contribute that coefficient. Because XOR treats each bit position separately, all eight
        /// bit positions of the bytes are squared independently. For example, [0,1,0,0,0,0,0,0]
        /// becomes [0,0,1,0,0,0,0,0].
        /// </summary>
        internal static void bits_sq(byte[] bits) {
            int b0 = (int) (sbyte) bits[0];
            int b1 = (int) (sbyte) bits[1];
            int b2 = (int) (sbyte) bits[2];
            int b3 = (int) (sbyte) bits[3];
            int b4 = (int) (sbyte) bits[4];
            int b5 = (int) (sbyte) bits[5];
            int b6 = (int) (sbyte) bits[6];
            int b7 = (int) (sbyte) bits[7];
            bits[0] = (byte) (sbyte) (b0 ^ b4 ^ b6);
            bits[1] = (byte) (sbyte) (b4 ^ b6 ^ b7);
            bits[2] = (byte) (sbyte) (b1 ^ b5);
            bits[3] = (byte) (sbyte) (b4 ^ b5 ^ b6 ^ b7);
            bits[4] = (byte) (sbyte) (b2 ^ b4 ^ b7);
            bits[5] = (byte) (sbyte) (b5 ^ b6);
            bits[6] = (byte) (sbyte) (b3 ^ b5);
            bits[7] = (byte) (sbyte) (b6 ^ b7);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int square(int value) {
            return BF8.mul(value, value);
        }

        /// <summary>
        /// Both inputs are cut to 8 bits. For example, mul(0x80, 2) doubles 0x80, overflows,
        /// reduces by 27, and returns 27.
        /// </summary>
        internal static int mul(int a, int b) {
            int x = a & (int) byte.MaxValue;
            int y = b & (int) byte.MaxValue;
            int result = -(y & 1) & x;
            for (int index = 1; index < 8; ++index) {
                int mask = -(x >>> 7 & 1);
                x = (x << 1 ^ mask & 27) & (int) byte.MaxValue;
                result ^= -(y >>> index & 1) & x;
            }
            return result & (int) byte.MaxValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BF8() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int inv(int value) {
            // Raises value to the 254th power through the chain 2, 3, 5, 7, 14, 28, 56, 63, 126,
            // 252, 254. Every nonzero byte raised to the 255th power is 1, so this result is its
            // inverse, and inv(0) returns 0.
            int x2 = BF8.square(value);
            int x3 = BF8.mul(value, x2);
            int x5 = BF8.mul(x3, x2);
            int x7 = BF8.mul(x5, x2);
            int x14 = BF8.square(x7);
            int x28 = BF8.square(x14);
            int x56 = BF8.square(x28);
            int x63 = BF8.mul(x56, x7);
            int x126 = BF8.square(x63);
            int x252 = BF8.square(x126);
            return BF8.mul(x252, x2);
        }

        internal static int parity(int value) {
            int num = value & (int) byte.MaxValue;
            // Folds the low byte onto itself by halves until one bit remains, e.g. 0b1011 gives 1
            // because three bits are set.
            int n = num ^ num >>> 4;
            int num1 = n ^ n >>> 2;
            return (num1 ^ num1 >>> 1) & 1;
        }
    }
}
