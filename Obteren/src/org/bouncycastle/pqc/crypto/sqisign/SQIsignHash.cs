/*
 * Derives a challenge integer from two curves and a message. hashToChallenge encodes one field
 * value taken from each curve through EcOps.jInv and absorbs both encodings and the message into
 * SHAKE256. It then rehashes the 2*lambda-bit digest repeatedly, masking the digest's top byte
 * each time, and squeezes a final, shorter output. leBytesToBigInteger reads that output as an
 * unsigned little-endian integer before the result is reduced modulo 2^lambda. The level wrappers
 * supply the field and every numeric size.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.math;
using org.bouncycastle.crypto.digests;
using org.bouncycastle.pqc.crypto.sqisign;
using org.bouncycastle.util;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    [SourceFile("SQIsignHash.java")]
    internal sealed class SQIsignHash : object
    {
        /// <summary>
        /// Copies the little-endian input into big-endian order behind a leading zero byte, so
        /// BigInteger's two's-complement constructor always sees a non-negative number; {0x01,
        /// 0x02} becomes {0x00, 0x02, 0x01}, which is 513, and an empty array gives zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static BigInteger leBytesToBigInteger(byte[] a)
        {
            byte[] array = new byte[a.Length + 1];
            array[0] = 0;
            int num = 0;
            while (true)
            {
                if (num >= a.Length)
                {
                    break;
                }
                array[1 + num] = a[a.Length - 1 - num];
                num++;
            }
            return new BigInteger(array);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private SQIsignHash()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static BigInteger hashToChallenge(GfField field, EcCurve A1, EcCurve A2, byte[] m, int lambda, int iterations, int lengthBits, int reductionBits)
        {
            int num = field.fp2EncodedBytes();
            Fp2 value = Fp2.zero();
            Fp2 value2 = Fp2.zero();
            EcOps.jInv(field, value, A1);
            EcOps.jInv(field, value2, A2);
            // The two curve values sit back to back, each taking fp2EncodedBytes bytes, so the
            // encoding for A2 starts at offset num.
            byte[] array = new byte[2 * num];
            field.fp2Encode(array, 0, value);
            field.fp2Encode(array, num, value2);
            // The iterated digest is 2*lambda bits rounded up to whole bytes; with lambda 128 that
            // is 32 bytes, and 256 & 7 is 0, so there is no partial byte.
            int num2 = (2 * lambda + 7) / 8;
            int num3 = 2 * lambda;
            int num4 = num3 & 7;
            // The last-byte mask keeps the low num4 bits when the bit length is not a multiple of
            // 8, and is otherwise 0xFF, which the sbyte cast turns into -1 so the AND keeps every
            // bit.
            int num5 = (sbyte)((num4 != 0) ? ((1 << num4) - 1) : byte.MaxValue);
            byte[] array2 = new byte[num2];
            SHAKEDigest sHAKEDigest = new SHAKEDigest(256);
            sHAKEDigest.update(array, 0, array.Length);
            sHAKEDigest.update(m, 0, m.Length);
            sHAKEDigest.doOutput(array2, 0, num2);
            byte[] array3 = array2;
            int num6 = num2 - 1;
            byte[] array4 = array3;
            array4[num6] = (byte)((sbyte)array4[num6] & num5);
            // Starting at 2 gives iterations-2 rehashes, so with the first and last hashes there
            // are iterations SHAKE calls in all, e.g. 64 for level 1. Each rehash overwrites
            // array2 in place, which works because update absorbs it before output is written.
            for (int i = 2; i < iterations; i++)
            {
                sHAKEDigest = new SHAKEDigest(256);
                sHAKEDigest.update(array2, 0, num2);
                sHAKEDigest.doOutput(array2, 0, num2);
                byte[] array5 = array2;
                int num7 = num2 - 1;
                byte[] array6 = array5;
                array6[num7] = (byte)((sbyte)array6[num7] & num5);
            }

            sHAKEDigest = new SHAKEDigest(256);
            sHAKEDigest.update(array2, 0, num2);
            // The final output is lengthBits-reductionBits bits; level 1 gives 248-126 = 122 bits,
            // which is 16 bytes with the top byte masked to its low 2 bits (122 & 7 = 2, mask 3).
            int num8 = lengthBits - reductionBits;
            int num9 = (num8 + 7) / 8;
            int num10 = num8 & 7;
            int num11 = (sbyte)((num10 != 0) ? ((1 << num10) - 1) : byte.MaxValue);
            byte[] array7 = new byte[num9];
            sHAKEDigest.doOutput(array7, 0, num9);
            byte[] array8 = array7;
            int num12 = num9 - 1;
            byte[] array9 = array8;
            array9[num12] = (byte)((sbyte)array9[num12] & num11);
            BigInteger val = leBytesToBigInteger(array7);
            // The modulus is 2^lambda; for level 1 the masked value is at most 2^122 - 1.
            BigInteger val2 = BigInteger.ONE.shiftLeft(lambda);
            return val.mod(val2);
        }
    }
}
