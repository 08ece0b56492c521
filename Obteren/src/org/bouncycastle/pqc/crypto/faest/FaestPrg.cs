/*
 * Expands a key and IV into bytes with AES in counter style: a copy of the 16-byte IV gets the
 * tweak added to its top 32-bit little-endian word, and each output block encrypts that counter
 * before its low 32-bit word is incremented.
 */
using IKVM.Attributes;
using org.bouncycastle.crypto;
using org.bouncycastle.crypto.engines;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.util;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.pqc.crypto.faest {
    [SourceFileAttribute((string)null)]
    internal sealed class FaestPrg : java.lang.Object {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void prg(byte[] key, int keyOffset, byte[] iv, int ivOffset, long tweak, int lambda, byte[] output, int outputOffset, int outputLength) {
            byte[] barr = new byte[16];
            java.lang.System.arraycopy(iv, ivOffset, barr, 0, 16);
            addToUpperWord(barr, tweak);
            byte[] barr2 = new byte[lambda / 8];
            // Only the first lambda / 8 key bytes are used, a 16, 24 or 32 byte AES key.
            java.lang.System.arraycopy(key, keyOffset, barr2, 0, (lambda / 8));
            AESEngine aese = new AESEngine();
            aese.init(true, new KeyParameter(barr2));
            byte[] barr3 = new byte[16];
            int num = 0;
            // Full blocks go straight into output; a trailing partial block is encrypted into
            // barr3 and truncated, e.g. outputLength 40 gives two full blocks and 8 bytes of a
            // third.
            while (num + 16 <= outputLength) {
                aese.processBlock(barr, 0, output, outputOffset + num);
                num += 16;
                incrementLow32(barr);
            }

            if (num < outputLength) {
                aese.processBlock(barr, 0, barr3, 0);
                java.lang.System.arraycopy(barr3, 0, output, outputOffset + num, outputLength - num);
            }
        }

        private static void incrementLow32(byte[] a) {
            int num = a[0] | a[1] << 8 | a[2] << 16 | a[3] << 24;
            ++num;
            a[0] = (byte)num;
            a[1] = (byte)(num >> 8);
            a[2] = (byte)(num >> 16);
            a[3] = (byte)(num >> 24);
        }

        private static void addToUpperWord(byte[] a, long b) {
            int num = 12;
            int num2 = a[num] | a[num + 1] << 8 | a[num + 2] << 16 | a[num + 3] << 24;
            // The 64-bit tweak is added, then cut to the low 32 bits, so only tweak mod 2^32
            // reaches bytes 12..15.
            num2 = (int)(num2 + b);
            a[num] = (byte)num2;
            a[num + 1] = (byte)(num2 >> 8);
            a[num + 2] = (byte)(num2 >> 16);
            a[num + 3] = (byte)(num2 >> 24);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FaestPrg() {
        }
    }
}
