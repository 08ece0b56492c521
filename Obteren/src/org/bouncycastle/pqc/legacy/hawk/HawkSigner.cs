/*
 * Signs messages and checks signatures using two kinds of polynomial arithmetic: carry-less
 * products of bit polynomials modulo x^n + 1, and coefficient arithmetic modulo 18433 with a
 * number-theoretic transform. Callers run init first, which keeps either a private key with a
 * SecureRandom or a public key. They then call generateSignature, or verifySignature, which defers
 * to HawkVerifier. Signing hashes the message with SHAKE256, derives salted hash bits and samples
 * a small vector whose coefficient parities follow bits derived from them, retrying in
 * signFinishInner until the norm, range and encoding checks pass. The transform and sampler tables
 * are static and shared by every instance.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using org.bouncycastle.crypto;
using org.bouncycastle.crypto.digests;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.util;
using java.lang;

namespace org.bouncycastle.pqc.legacy.hawk
{
    /// <summary>
    /// Each init call leaves an instance set up for either signing or verifying. The static helpers
    /// and the mq18433 instance methods read no instance fields, so only the sampling and signing
    /// paths depend on what init stored.
    /// </summary>
    [global::IKVM.Attributes.SourceFile(null)]
    public class HawkSigner : global::java.lang.Object, global::org.bouncycastle.pqc.crypto.MessageSigner
    {
        /// <summary>
        /// Source for salts and sampler seeds. Only init for signing sets it; init for verifying
        /// clears it. sigGauss, sigGaussAlt and signFinishInner read it, so calling them before a
        /// signing init hits a null reference.
        /// </summary>
        private global::java.security.SecureRandom random;

        /// <summary>
        /// Modulus of the coefficient arithmetic. The mq18433 methods write the literal 18433
        /// instead of using this name.
        /// </summary>
        private const int Q = 18433;

        /// <summary>
        /// SHAKE256 instance created by the constructor; the signing and verification paths below
        /// each create their own digests.
        /// </summary>
        private global::org.bouncycastle.crypto.digests.SHAKEDigest digest;

        /// <summary>
        /// Multipliers read by mq18433NTT as GM[j + 2^i] at stage i and treated as unsigned 16-bit
        /// values. With 1024 entries they cover transforms up to logn 10.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        private static short[] GM;

        /// <summary>
        /// Multiplier used by mq18433MontyRed; only the low 32 bits of the product with it are
        /// kept.
        /// </summary>
        private const long Q0I = 3955247103L;

        /// <summary>
        /// Factor that mq18433ToMonty multiplies in before reducing.
        /// </summary>
        private const int R2 = 806;

        /// <summary>
        /// Sampler tables for logn 8. The short table holds 15-bit high words and the long table
        /// 63-bit low words, both stored as even/odd pairs chosen by the target parity. The long
        /// table is longer, and the samplers compare its extra pairs against an implied zero high
        /// word.
        /// </summary>
        internal static short[] sigGaussHiHawk256;

        /// <summary>
        /// Entry count of the matching table, taken from the array length in the static
        /// constructor; sigGauss loops up to it.
        /// </summary>
        internal static int sgMaxHiHawk256;

        internal static long[] sigGaussLoHawk256;

        internal static int sgMaxLoHawk256;

        /// <summary>
        /// Same layout for logn 9, with 10 high entries and 26 low entries.
        /// </summary>
        internal static short[] sigGaussHiHawk512;

        internal static int sgMaxHiHawk512;

        internal static long[] sigGaussLoHawk512;

        internal static int sgMaxLoHawk512;

        /// <summary>
        /// Same layout for logn 10, again 10 high entries and 26 low entries.
        /// </summary>
        internal static short[] sigGaussHiHawk1024;

        internal static int sgMaxHiHawk1024;

        internal static long[] sigGaussLoHawk1024;

        internal static int sgMaxLoHawk1024;

        /// <summary>
        /// Replaced by a new HawkEngine on every init call.
        /// </summary>
        private HawkEngine engine;

        /// <summary>
        /// Parameter set of the current key. Its logn picks the sizes used by generateSignature and
        /// verifySignature.
        /// </summary>
        private HawkParameters @params;

        /// <summary>
        /// After a successful init exactly one of pubKey and privKey is set, matching the chosen
        /// mode.
        /// </summary>
        private HawkPublicKeyParameters pubKey;

        private HawkPrivateKeyParameters privKey;

        /// <summary>
        /// Operand bit sizes accepted by bpMuladd and getTmpSize. The BYTES_ constants below are
        /// the same sizes divided by 8.
        /// </summary>
        public const int SIZE_64 = 64;

        public const int SIZE_128 = 128;

        public const int SIZE_256 = 256;

        public const int SIZE_512 = 512;

        private const int BYTES_64 = 8;

        private const int BYTES_128 = 16;

        private const int BYTES_256 = 32;

        private const int BYTES_512 = 64;

        /// <summary>
        /// Maps a signed byte into 1..18433 without a branch: num2 &gt;&gt;&gt; 16 is nonzero only
        /// when num2 is negative, and in exactly that case 18433 is added. For b = 5, num2 = -5
        /// becomes 18428 and the result is 5. For b = -3, num2 = 3 and the result is 18430. For b =
        /// 0 the result is 18433, so zero is represented by the modulus itself rather than by 0.
        /// </summary>
        public virtual short mq18433SetSmall(byte b)
        {
            int num = (sbyte)b;
            int num2 = -num;
            num2 += 18433 & num2 >>> 16;
            return (short)(18433 - num2);
        }

        /// <summary>
        /// Byte length of the expanded key layout read by signFinishInner, with n = 2^logn: two
        /// n-byte polynomials, two n/8-byte bit fields and one n/16-byte field. For logn 8 that is
        /// 512 + 64 + 16 = 592 bytes.
        /// </summary>
        private static int HAWK_PRIVKEY_DECODED_SIZE(int logn)
        {
            int num = 1 << logn;
            return 2 * num + 2 * (num >> 3) + (num >> 4);
        }

        /// <summary>
        /// Byte length of the compact key layout: an (8 + n/32)-byte seed followed by the same two
        /// n/8-byte fields and the n/16-byte field. For logn 8 that is 16 + 64 + 16 = 96 bytes; for
        /// logn 10 it is 40 + 256 + 64 = 360. logn must be at least 5 so the shift count stays
        /// non-negative.
        /// </summary>
        private static int HAWK_PRIVKEY_SIZE(int logn)
        {
            int num = 1 << logn;
            return 8 + (1 << logn - 5) + 2 * (num >> 3) + (num >> 4);
        }

        /// <summary>
        /// Fixed signature length. 2 &gt;&gt; (10 - logn) is 0, 1, 2 and 1 &gt;&gt; (10 - logn) is
        /// 0, 0, 1 for logn 8, 9, 10, which gives 249, 555 and 1221 bytes. Below logn 8 both terms
        /// vanish and the result stays 249.
        /// </summary>
        private static int HAWK_SIG_SIZE(int logn)
        {
            return 249 + 306 * (2 >> 10 - logn) + 360 * (1 >> 10 - logn);
        }

        /// <summary>
        /// Same formula as HAWK_PRIVKEY_SIZE. hawkSignFinish passes this value as the key length,
        /// so that path always selects the compact layout.
        /// </summary>
        public static int hawkPrivKeySize(int i)
        {
            int num = 1 << i;
            return 8 + (1 << i - 5) + 2 * (num >> 3) + (num >> 4);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int hawkSigSize(int i)
        {
            return HAWK_SIG_SIZE(i);
        }

        /// <summary>
        /// Scratch size that callers hand to signFinishInner: 6n + 1024 bytes, for example 2560 for
        /// logn 8. This passes its 6 &lt;&lt; logn check, and the binary products use scratch from
        /// offset 6n/8 onward.
        /// </summary>
        public static int hawkTmpSizeSign(int i)
        {
            int num = 1 << i;
            return 6 * num + 1024;
        }

        /// <summary>
        /// Halves modulo 18433 without a branch: an odd input first gets 18433 added so the sum is
        /// even. For i = 3 the result is (3 + 18433) &gt;&gt; 1 = 9218, and 2 * 9218 = 18436 ≡ 3.
        /// For i = 4 the result is 2. Inputs in 1..18433 stay in that range.
        /// </summary>
        public virtual int mq18433Half(int i)
        {
            return i + (18433 & -(i & 1)) >> 1;
        }

        /// <summary>
        /// Montgomery-style reduction. It multiplies by Q0I keeping the low 32 bits, multiplies the
        /// top 16 bits of that by 18433, then takes the top 16 bits of the product plus one. The
        /// result lies in 1..18433 for any nonzero input, and the mask makes a zero input return 0.
        /// </summary>
        public virtual int mq18433MontyRed(int i)
        {
            // For any int i the product with Q0I fits in a long, so the checked block never
            // throws; the cast to int then keeps the low 32 bits.
            int num = (int)checked((long)i * 3955247103L);
            int num2 = (num >>> 16) * 18433;
            int num3 = (num2 >>> 16) + 1;
            // (i | -i) has its sign bit set for every nonzero i, including int.MinValue. So num4
            // is -1 for those inputs and 0 only for i = 0.
            int num4 = -((i | -i) >>> 31);
            return num3 & num4;
        }

        /// <summary>
        /// Moves a value in 1..18433 to the centered range -9216..9216. num is -1 exactly when i
        /// &gt; 9216, and then 18433 is subtracted. So 9216 stays 9216, 9217 becomes -9216 and
        /// 18433 becomes 0.
        /// </summary>
        public static int mq18433Snorm(int i)
        {
            int num = 9216 - i >> 31;
            return i - (18433 & num);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int mq18433ToMonty(int i)
        {
            return mq18433MontyRed(i * 806);
        }

        /// <summary>
        /// Adds modulo 18433, giving results in 1..18433 for inputs in that range. num goes
        /// negative exactly when the sum exceeds 18433, and num &gt;&gt; 16 is then -1, so 18433 is
        /// added back. Example: 10000 + 10000 gives num = -1567, then 16866, and the result is
        /// 1567. A sum of exactly 18433 yields 18433, not 0.
        /// </summary>
        public virtual int mq18433Add(int i1, int i2)
        {
            int num = 18433 - (i1 + i2);
            num += 18433 & num >> 16;
            return 18433 - num;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int mq18433MontyMul(int i1, int i2)
        {
            return mq18433MontyRed(i1 * i2);
        }

        /// <summary>
        /// Computes i1 - i2 modulo 18433 in 1..18433 by working on the negated difference. For i1 =
        /// 5 and i2 = 10, num = 5 and the result is 18428 ≡ -5. Equal operands give 18433.
        /// </summary>
        public virtual int mq18433Sub(int i1, int i2)
        {
            int num = i2 - i1;
            num += 18433 & num >> 16;
            return 18433 - num;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static long bpMul32(int i1, int i2)
        {
            int num = i1 & 286331153;
            int num2 = i1 & 572662306;
            int num3 = i1 & 1145324612;
            int num4 = i1 & -2004318072;
            int num5 = i2 & 286331153;
            int num6 = i2 & 572662306;
            int num7 = i2 & 1145324612;
            int num8 = i2 & -2004318072;
            long num9 = mul64(num, num5) ^ mul64(num2, num8) ^ mul64(num3, num7) ^ mul64(num4, num6);
            long num10 = mul64(num, num6) ^ mul64(num2, num5) ^ mul64(num3, num8) ^ mul64(num4, num7);
            long num11 = mul64(num, num7) ^ mul64(num2, num6) ^ mul64(num3, num5) ^ mul64(num4, num8);
            long num12 = mul64(num, num8) ^ mul64(num2, num7) ^ mul64(num3, num6) ^ mul64(num4, num5);
            num9 &= 1229782938247303441L;
            num10 &= 2459565876494606882L;
            num11 &= 4919131752989213764L;
            num12 &= -8608480567731124088L;
            return num9 | num10 | num11 | num12;
        }

        /// <summary>
        /// Zero-extends both words, so the bit pattern is the unsigned 32 x 32 bit product. The
        /// multiplication runs unchecked, so it wraps silently even where the value would pass
        /// long.MaxValue.
        /// </summary>
        private static long mul64(int a, int b)
        {
            return (a & 4294967295L) * (b & 4294967295L);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void bpMulmodGeneric(int logn1, int logn2, byte[] gb, int gbOff, byte[] b1, int b1Off, byte[] b2, int b2Off, byte[] tb, int tbOff)
        {
            int num = logn1 / 8;
            int num2 = logn2 / 8;
            int num3 = tbOff;
            int num4 = num3 + num;
            bpXor(logn2, gb, gbOff, b1, b1Off, b1, b1Off + num2);
            bpXor(logn2, gb, gbOff + num2, b2, b2Off, b2, b2Off + num2);
            bpXor(logn1, tb, num3, gb, gbOff, gb, gbOff + num2);
            // Clears the product area, because bpMuladd XORs into its target; the result is then
            // just (a0 ^ a1)(b0 ^ b1).
            Arrays.fill(tb, num3, num3 + num, (byte)0);
            bpMuladd(logn2, tb, num3, gb, gbOff, gb, gbOff + num2, tb, num4);
            // gb is cleared after its half sums have been used. Both half products below are XORed
            // into the same unshifted place, because x^logn1 wraps to 1.
            Arrays.fill(gb, gbOff, gbOff + num, (byte)0);
            bpMuladd(logn2, gb, gbOff, b1, b1Off, b2, b2Off, tb, num4);
            bpMuladd(logn2, gb, gbOff, b1, b1Off + num2, b2, b2Off + num2, tb, num4);
            // tb now holds the middle term (a0 ^ a1)(b0 ^ b1) ^ a0·b0 ^ a1·b1, which belongs at a
            // shift of half the length.
            bpXor(logn1, tb, num3, tb, num3, gb, gbOff);
            // Shifting the middle term by half the length sends its high half past x^logn1, where
            // it wraps into gb's low half; its low half lands in gb's high half.
            bpXor(logn2, gb, gbOff, gb, gbOff, tb, num3 + num2);
            bpXor(logn2, gb, gbOff + num2, gb, gbOff + num2, tb, num3);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool encodeSig(int logn, byte[] sigBuf, int off, int sigMaxLen, byte[] salt, int saltOff, int saltLen, short[] s2, int s2Off)
        {
            int num = 1 << logn;
            int num2 = ((logn == 10) ? 6 : 5);
            int num3 = off;
            int num4 = sigMaxLen;
            if (num4 < saltLen + (num2 + 2 << logn - 3))
            {
                return false;
            }
            global::System.Array.Copy(salt, saltOff, sigBuf, num3, saltLen);
            num3 += saltLen;
            num4 -= saltLen;
            int num5 = 0;
            while (num5 < num)
            {
                int num6 = 0;
                for (int i = 0; i < 8; i++)
                {
                    // s2 holds shorts, so >> 15 yields -1 or 0, and bit i is 1 exactly for a
                    // negative coefficient. Bits are packed least significant first.
                    int num7 = (s2[s2Off + num5 + i] >> 15) & 1;
                    num6 |= num7 << i;
                }
                sigBuf[num3 + (num5 >> 3)] = (byte)num6;
                num5 += 8;
            }
            num3 += num >> 3;
            num4 -= num >> 3;
            // num8 keeps the low num2 bits of each folded coefficient.
            int num8 = (int)(1u << num2) - 1;
            for (int j = 0; j < num; j += 8)
            {
                // Eight coefficients of num2 bits each, at most 48 bits, are gathered into one
                // long and written out as num2 little-endian bytes.
                long num9 = 0L;
                int num10 = 0;
                for (int k = 0; k < 8; k++)
                {
                    int num11 = s2[s2Off + j + k];
                    int num12 = HawkEngine.tbmask(num11);
                    num11 ^= num12;
                    num9 |= (long)((ulong)(num11 & num8) << (num10 & 0x3F));
                    num10 += num2;
                }
                for (int l = 0; l < num2; l++)
                {
                    // In this section each byte is only checked against the budget. The whole
                    // section's size is subtracted once, after the loop.
                    if (num4 <= 0)
                    {
                        return false;
                    }
                    sigBuf[num3++] = (byte)(num9 & 0xFF);
                    num9 = (long)((ulong)num9 >> 8);
                }
            }
            // Removes the num2 * n/8 bytes the low-bit section used from the remaining budget.
            num4 -= num2 << logn - 3;
            int num13 = 0;
            int num14 = 0;
            for (int m = 0; m < num; m++)
            {
                int num15 = s2[s2Off + m];
                int num16 = HawkEngine.tbmask(num15);
                num15 ^= num16;
                // The high part is coded as that many zero bits followed by a one. num13 buffers
                // the pending bits and num14 counts them, and whole bytes are flushed as soon as
                // eight are pending. With a high part of 2 and 3 bits pending, bit 5 is set and 6
                // bits are then pending.
                int num17 = (int)((uint)num15 >> num2);
                num13 |= 1 << (num14 + num17);
                num14 = num14 + 1 + num17;
                while (num14 >= 8)
                {
                    if (num4 <= 0)
                    {
                        return false;
                    }
                    sigBuf[num3++] = (byte)(num13 & 0xFF);
                    num4--;
                    num13 = (int)((uint)num13 >> 8);
                    num14 -= 8;
                }
            }
            // Emits the last partial byte; its unused top bits are zero.
            if (num14 > 0)
            {
                if (num4 <= 0)
                {
                    return false;
                }
                sigBuf[num3++] = (byte)(num13 & 0xFF);
                num4--;
            }
            // Zero-pads the rest, so the output always fills exactly sigMaxLen bytes.
            for (int n = 0; n < num4; n++)
            {
                sigBuf[num3 + n] = 0;
            }
            return true;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int sigGaussAlt(int logn, byte[] t2, int t2Off, byte[] hm, int hmOff)
        {
            HawkSigner.GaussianTable gaussianTable = getGaussianTable(logn);
            short[] hiTable = gaussianTable.hiTable;
            long[] loTable = gaussianTable.loTable;
            int hiLength = gaussianTable.hiLength;
            int loLength = gaussianTable.loLength;
            int num = 1 << logn;
            int num2 = 0;
            int num3 = 0;
            while (true)
            {
                if (num3 >= num << 1)
                {
                    break;
                }
                byte[] array = new byte[160];
                random.nextBytes(array);
                for (int i = 0; i < 4; i++)
                {
                    int num4 = 0;
                    while (true)
                    {
                        if (num4 >= 4)
                        {
                            break;
                        }
                        int num5 = num3 + (i << 2) + num4;
                        int num6 = (i << 3) + (num4 << 5);
                        int num7 = (i << 3) + 128 + (num4 << 1);
                        long num8 = dec64le(array, num6);
                        int num9 = dec16le(array, num7);
                        // The top bit of the 64-bit word becomes the sign mask num10, which is 0
                        // or -1. The remaining 63 bits and the 15 low bits of the 16-bit word form
                        // the random value.
                        int num10 = (int)(-(num8 >>> 63));
                        num8 &= long.MaxValue;
                        num9 &= 32767;
                        int num11 = hmOff + (num5 >> 3);
                        int num12 = num5 & 7;
                        // Target parity of this coefficient, read from the packed bits of hm.
                        // num14 and num15 are 0 or all ones and pick the even or odd entry of each
                        // table pair without a branch.
                        int num13 = (hm[num11] >> num12) & 1;
                        long num14 = 0 - num13;
                        int num15 = (int)num14;
                        int num16 = 0;
                        int num17 = 0;
                        // Counts the pairs whose selected (15-bit high, 63-bit low) entry is
                        // greater than the random value. The borrow from the low subtraction feeds
                        // the high one, and a negative high difference adds 1.
                        while (true)
                        {
                            if (num17 >= hiLength)
                            {
                                break;
                            }
                            long num18 = loTable[num17];
                            long num19 = loTable[num17 + 1];
                            long num20 = num18 ^ (num14 & (num18 ^ num19));
                            int num21 = hiTable[num17] & 0xFFFF;
                            int num22 = hiTable[num17 + 1] & 0xFFFF;
                            int num23 = num21 ^ (num15 & (num21 ^ num22));
                            long num24 = num8 - num20;
                            int num25 = (int)(num24 >>> 63);
                            int num26 = num9 - num23 - num25;
                            num16 += num26 >>> 31;
                            num17 += 2;
                        }
                        // num17 is 1 only when the random high word is 0. The trailing pairs have
                        // no high word, so they can exceed the random value only in that case.
                        num17 = (num9 - 1) >>> 31;
                        for (int j = hiLength; j < loLength; j += 2)
                        {
                            long num27 = loTable[j];
                            long num28 = loTable[j + 1];
                            long num29 = num27 ^ (num14 & (num27 ^ num28));
                            long num30 = num8 - num29;
                            int num31 = (int)(num30 >>> 63);
                            num16 += num17 & num31;
                        }
                        // Turns the count into 2 * count - parity, which has the target parity,
                        // then applies the sign: (x ^ num10) - num10 negates x when num10 is -1.
                        // For example, parity 1, count 2 and a set sign bit give 4 - 1 = 3, then
                        // -3.
                        num16 = ((num16 << 1) - num15 ^ num10) - num10;
                        t2[t2Off + num5] = (byte)num16;
                        // The squared norm accumulates over all 2n samples and is the return
                        // value.
                        num2 += num16 * num16;
                        num4++;
                    }
                }
                num3 += 16;
            }
            return num2;
        }

        private static void bpXor(int logn, byte[] barr1, int i1, byte[] barr2, int i2, byte[] barr3, int i3)
        {
            int num = logn / 8;
            for (int i = 0; i < num; i++)
            {
                barr1[i1 + i] = (byte)((sbyte)barr2[i2 + i] ^ (sbyte)barr3[i3 + i]);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void bpMuladd(int size, byte[] barr1, int i1, byte[] barr2, int i2, byte[] barr3, int i3, byte[] barr4, int i4)
        {
            int num = size;
            switch (num)
            {
                case 64:
                    bpMuladd64(barr1, i1, barr2, i2, barr3, i3, barr4, i4);
                    break;
                case 128:
                    bpMuladd128(barr1, i1, barr2, i2, barr3, i3, barr4, i4);
                    break;
                case 256:
                    bpMuladd256(barr1, i1, barr2, i2, barr3, i3, barr4, i4);
                    break;
                case 512:
                    bpMuladd512(barr1, i1, barr2, i2, barr3, i3, barr4, i4);
                    break;
                default:
                {
                    string text = new global::java.lang.StringBuilder().append("Unsupported size: ").append(size)
                        .toString();
                    throw new global::java.lang.IllegalArgumentException(text);
                }
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void basisM2Mul(int logn, byte[] barr1, int i1, byte[] barr2, int i2, byte[] barr3, int i3, byte[] barr4, int i4, byte[] barr5, int i5, byte[] barr6, int i6, byte[] barr7, int i7, byte[] barr8, int i8, byte[] barr9, int i9)
        {
            int num = 1 << logn;
            int num2 = num >> 3;
            int num3 = i9;
            int num4 = num3 + num2;
            switch (logn)
            {
                case 8:
                    bpMulmod256(barr1, i1, barr3, i3, barr5, i5, barr9, num4);
                    bpMulmod256(barr9, num3, barr4, i4, barr7, i7, barr9, num4);
                    bpXor256(barr1, i1, barr1, i1, barr9, num3);
                    bpMulmod256(barr2, i2, barr3, i3, barr6, i6, barr9, num4);
                    bpMulmod256(barr9, num3, barr4, i4, barr8, i8, barr9, num4);
                    bpXor256(barr2, i2, barr2, i2, barr9, num3);
                    break;
                case 9:
                    bpMulmod512(barr1, i1, barr3, i3, barr5, i5, barr9, num4);
                    bpMulmod512(barr9, num3, barr4, i4, barr7, i7, barr9, num4);
                    bpXor512(barr1, i1, barr1, i1, barr9, num3);
                    bpMulmod512(barr2, i2, barr3, i3, barr6, i6, barr9, num4);
                    bpMulmod512(barr9, num3, barr4, i4, barr8, i8, barr9, num4);
                    bpXor512(barr2, i2, barr2, i2, barr9, num3);
                    break;
                case 10:
                    bpMulmod1024(barr1, i1, barr3, i3, barr5, i5, barr9, num4);
                    bpMulmod1024(barr9, num3, barr4, i4, barr7, i7, barr9, num4);
                    bpXor1024(barr1, i1, barr1, i1, barr9, num3);
                    bpMulmod1024(barr2, i2, barr3, i3, barr6, i6, barr9, num4);
                    bpMulmod1024(barr9, num3, barr4, i4, barr8, i8, barr9, num4);
                    bpXor1024(barr2, i2, barr2, i2, barr9, num3);
                    break;
                default:
                {
                    string text = new global::java.lang.StringBuilder().append("Unsupported logn: ").append(logn)
                        .toString();
                    throw new global::java.lang.IllegalArgumentException(text);
                }
            }
        }

        private static void extract_lowbit(int logn, byte[] dst, byte[] src)
        {
            int num = 1 << logn;
            for (int i = 0; i < num; i += 8)
            {
                int num2 = 0;
                for (int j = 0; j < 8; j++)
                {
                    num2 = (sbyte)(num2 | (((sbyte)src[i + j] & 1) << j));
                }
                dst[i >> 3] = (byte)num2;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int polySymBreak(int logn, short[] a, int aOff)
        {
            int num = 1 << logn;
            int num2 = 0;
            int num3 = -1;
            for (int i = 0; i < num; i++)
            {
                int num4 = a[aOff + i];
                int num5 = num3 & HawkEngine.tbmask(num4 | -num4);
                num3 &= num5 ^ -1;
                num2 |= num5 & (HawkEngine.tbmask(num4) | 1);
            }
            return num2;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void mq18433INTT(int logn, short[] a, int aOff)
        {
            if (logn == 0)
            {
                return;
            }
            int num = 1;
            for (int i = 0; i < logn; i++)
            {
                int num2 = 1 << logn - 1 - i;
                int num3 = num << 1;
                int num4 = 0;
                int num5 = 0;
                while (true)
                {
                    if (num5 >= num2)
                    {
                        break;
                    }
                    int num6 = HawkParameters.iGM[num5 + num2] & 0xFFFF;
                    for (int j = 0; j < num; j++)
                    {
                        int num7 = aOff + num4 + j;
                        int num8 = num7 + num;
                        int num9 = a[num7] & 0xFFFF;
                        int num10 = a[num8] & 0xFFFF;
                        a[num7] = (short)mq18433Half(mq18433Add(num9, num10));
                        a[num8] = (short)mq18433MontyMul(num6, mq18433Sub(num9, num10));
                    }
                    num4 += num3;
                    num5++;
                }
                num = num3;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void mq18433NTT(int logn, short[] a, int aOff)
        {
            if (logn == 0)
            {
                return;
            }
            int num = 1 << logn;
            for (int i = 0; i < logn; i++)
            {
                int num2 = 1 << i;
                int num3 = num >> 1;
                int num4 = 0;
                for (int j = 0; j < num2; j++)
                {
                    int num5 = GM[j + num2] & 0xFFFF;
                    for (int k = 0; k < num3; k++)
                    {
                        int num6 = aOff + num4 + k;
                        int num7 = num6 + num3;
                        int num8 = a[num6] & 0xFFFF;
                        int num9 = a[num7] & 0xFFFF;
                        int num10 = mq18433MontyMul(num9, num5);
                        a[num6] = (short)mq18433Add(num8, num10);
                        a[num7] = (short)mq18433Sub(num8, num10);
                    }
                    num4 += num;
                }
                num = num3;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void mq18433PolySetSmallInplaceLow(int logn, short[] a, int aOff)
        {
            int num = 1 << logn;
            int num2 = num;
            while (true)
            {
                if (num2 <= 0)
                {
                    break;
                }
                num2 -= 2;
                int num3 = aOff + (num2 >> 1);
                int num4 = a[num3] & 0xFFFF;
                int num5 = (sbyte)(num4 & 0xFF);
                int num6 = (sbyte)((num4 >> 8) & 0xFF);
                a[aOff + num2] = mq18433SetSmall((byte)num5);
                a[aOff + num2 + 1] = mq18433SetSmall((byte)num6);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void mq18433PolySnorm(int logn, short[] a, int aOff)
        {
            int num = 1 << logn;
            for (int i = 0; i < num; i++)
            {
                a[aOff + i] = (short)mq18433Snorm(a[aOff + i] & 0xFFFF);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void mq18433PolySetSmall(int logn, short[] a, int aOff, byte[] b, int bOff)
        {
            int num = 1 << logn;
            for (int i = 0; i < num; i++)
            {
                a[aOff + i] = mq18433SetSmall(b[bOff + i]);
            }
        }

        private static void longToBytes(long a, byte[] b, int bOff)
        {
            for (int i = 0; i < 8; i++)
            {
                b[bOff + i] = (byte)((a >> i * 8) & 0xFF);
            }
        }

        public static int dec16le(byte[] barr, int i)
        {
            return barr[i] | (barr[i + 1] << 8);
        }

        public static int dec32le(byte[] barr, int i)
        {
            return barr[i] | (barr[i + 1] << 8) | (barr[i + 2] << 16) | (barr[i + 3] << 24);
        }

        private static long bytesToLong(byte[] a, int bOff)
        {
            long num = 0L;
            for (int i = 0; i < 8; i++)
            {
                num |= (long)a[bOff + i] << i * 8;
            }
            return num;
        }

        public static long dec64le(byte[] barr, int i)
        {
            return (int)barr[i] | ((long)(int)barr[i + 1] << 8) | ((long)(int)barr[i + 2] << 16) | ((long)(int)barr[i + 3] << 24) | ((long)(int)barr[i + 4] << 32) | ((long)(int)barr[i + 5] << 40) | ((long)(int)barr[i + 6] << 48) | ((long)(int)barr[i + 7] << 56);
        }

        public static void enc32le(byte[] barr, int i1, int i2)
        {
            barr[i1] = (byte)(i2 & 0xFF);
            barr[i1 + 1] = (byte)((i2 >>> 8) & 0xFF);
            barr[i1 + 2] = (byte)((i2 >>> 16) & 0xFF);
            barr[i1 + 3] = (byte)((i2 >>> 24) & 0xFF);
        }

        public static void enc64le(byte[] barr, int i, long l)
        {
            barr[i] = (byte)(l & 0xFF);
            barr[i + 1] = (byte)((l >>> 8) & 0xFF);
            barr[i + 2] = (byte)((l >>> 16) & 0xFF);
            barr[i + 3] = (byte)((l >>> 24) & 0xFF);
            barr[i + 4] = (byte)((l >>> 32) & 0xFF);
            barr[i + 5] = (byte)((l >>> 40) & 0xFF);
            barr[i + 6] = (byte)((l >>> 48) & 0xFF);
            barr[i + 7] = (byte)((l >>> 56) & 0xFF);
        }

        private static void bpXor1024(byte[] a, int aOff, byte[] b, int bOff, byte[] c, int cOff)
        {
            int num = 128;
            for (int i = 0; i < num; i++)
            {
                a[aOff + i] = (byte)((sbyte)b[bOff + i] ^ (sbyte)c[cOff + i]);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void bpXor128(byte[] barr1, int i1, byte[] barr2, int i2, byte[] barr3, int i3)
        {
            bpXor64(barr1, i1, barr2, i2, barr3, i3);
            bpXor64(barr1, i1 + 8, barr2, i2 + 8, barr3, i3 + 8);
        }

        private static void bpXor256(byte[] a, int aOff, byte[] b, int bOff, byte[] c, int cOff)
        {
            int num = 32;
            for (int i = 0; i < num; i++)
            {
                a[aOff + i] = (byte)((sbyte)b[bOff + i] ^ (sbyte)c[cOff + i]);
            }
        }

        private static void bpXor512(byte[] a, int aOff, byte[] b, int bOff, byte[] c, int cOff)
        {
            int num = 64;
            for (int i = 0; i < num; i++)
            {
                a[aOff + i] = (byte)((sbyte)b[bOff + i] ^ (sbyte)c[cOff + i]);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void bpXor64(byte[] barr1, int i1, byte[] barr2, int i2, byte[] barr3, int i3)
        {
            long num = bytesToLong(barr2, i2);
            long num2 = bytesToLong(barr3, i3);
            long num3 = num ^ num2;
            longToBytes(num3, barr1, i1);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void bpMuladd128(byte[] barr1, int i1, byte[] barr2, int i2, byte[] barr3, int i3, byte[] barr4, int i4)
        {
            int num = i4;
            int num2 = num + 16;
            bpXor64(barr4, num2, barr2, i2, barr2, i2 + 8);
            bpXor64(barr4, num2 + 8, barr3, i3, barr3, i3 + 8);
            bpXor128(barr4, num, barr1, i1, barr1, i1 + 16);
            bpMuladd64(barr4, num, barr4, num2, barr4, num2 + 8, barr4, num2 + 16);
            bpMuladd64(barr1, i1, barr2, i2, barr3, i3, barr4, num2);
            bpMuladd64(barr1, i1 + 16, barr2, i2 + 8, barr3, i3 + 8, barr4, num2);
            bpXor128(barr4, num, barr4, num, barr1, i1);
            bpXor128(barr4, num, barr4, num, barr1, i1 + 16);
            bpXor128(barr1, i1 + 8, barr1, i1 + 8, barr4, num);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void bpMuladd256(byte[] barr1, int i1, byte[] barr2, int i2, byte[] barr3, int i3, byte[] barr4, int i4)
        {
            int num = i4;
            int num2 = num + 32;
            int num3 = num2 + 32;
            bpXor128(barr4, num2, barr2, i2, barr2, i2 + 16);
            bpXor128(barr4, num2 + 16, barr3, i3, barr3, i3 + 16);
            bpXor256(barr4, num, barr1, i1, barr1, i1 + 32);
            bpMuladd128(barr4, num, barr4, num2, barr4, num2 + 16, barr4, num3);
            bpMuladd128(barr1, i1, barr2, i2, barr3, i3, barr4, num3);
            bpMuladd128(barr1, i1 + 32, barr2, i2 + 16, barr3, i3 + 16, barr4, num3);
            bpXor256(barr4, num, barr4, num, barr1, i1);
            bpXor256(barr4, num, barr4, num, barr1, i1 + 32);
            bpXor256(barr1, i1 + 16, barr1, i1 + 16, barr4, num);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void bpMuladd512(byte[] barr1, int i1, byte[] barr2, int i2, byte[] barr3, int i3, byte[] barr4, int i4)
        {
            int num = i4;
            int num2 = num + 64;
            int num3 = num2 + 64;
            bpXor256(barr4, num2, barr2, i2, barr2, i2 + 32);
            bpXor256(barr4, num2 + 32, barr3, i3, barr3, i3 + 32);
            bpXor512(barr4, num, barr1, i1, barr1, i1 + 64);
            bpMuladd256(barr4, num, barr4, num2, barr4, num2 + 32, barr4, num3);
            bpMuladd256(barr1, i1, barr2, i2, barr3, i3, barr4, num3);
            bpMuladd256(barr1, i1 + 64, barr2, i2 + 32, barr3, i3 + 32, barr4, num3);
            bpXor512(barr4, num, barr4, num, barr1, i1);
            bpXor512(barr4, num, barr4, num, barr1, i1 + 64);
            bpXor512(barr1, i1 + 32, barr1, i1 + 32, barr4, num);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void bpMuladd64(byte[] barr1, int i1, byte[] barr2, int i2, byte[] barr3, int i3, byte[] barr4, int i4)
        {
            int num = dec32le(barr2, i2);
            int num2 = dec32le(barr2, i2 + 4);
            int num3 = dec32le(barr3, i3);
            int num4 = dec32le(barr3, i3 + 4);
            long num5 = bpMul32(num, num3);
            long num6 = bpMul32(num2, num4);
            // num7 is the cross term a0·b1 ^ a1·b0. Its low 32 bits go into the top of the low
            // word, and its high 32 bits, shifted without sign, into the bottom of the high word.
            long num7 = bpMul32(num ^ num2, num3 ^ num4) ^ num5 ^ num6;
            long l = dec64le(barr1, i1) ^ num5 ^ (num7 << 32);
            long l2 = dec64le(barr1, i1 + 8) ^ num6 ^ ((long)((ulong)num7 >> 32));
            enc64le(barr1, i1, l);
            enc64le(barr1, i1 + 8, l2);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void bpMulmod1024(byte[] a, int aOff, byte[] b, int bOff, byte[] c, int cOff, byte[] d, int dOff)
        {
            bpMulmodGeneric(1024, 512, a, aOff, b, bOff, c, cOff, d, dOff);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void bpMulmod256(byte[] a, int aOff, byte[] b, int bOff, byte[] c, int cOff, byte[] d, int dOff)
        {
            bpMulmodGeneric(256, 128, a, aOff, b, bOff, c, cOff, d, dOff);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void bpMulmod512(byte[] a, int aOff, byte[] b, int bOff, byte[] c, int cOff, byte[] d, int dOff)
        {
            bpMulmodGeneric(512, 256, a, aOff, b, bOff, c, cOff, d, dOff);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int cryptoSign(byte[] sm, long[] smlen, byte[] m, long mlen, byte[] sk, int logn)
        {
            int num = hawkTmpSizeSign(logn);
            byte[] tmp = new byte[num];
            global::org.bouncycastle.crypto.digests.SHAKEDigest sHAKEDigest = new global::org.bouncycastle.crypto.digests.SHAKEDigest(256);
            if (m != sm)
            {
                global::System.Array.Copy(m, 0, sm, 0, (int)mlen);
            }
            hawkSignStart(sHAKEDigest);
            sHAKEDigest.update(sm, 0, (int)mlen);
            byte[] array = new byte[HAWK_SIG_SIZE(logn)];
            int num2 = hawkSignFinish(logn, array, sHAKEDigest, sk, tmp, tmp.Length);
            if (num2 == 0)
            {
                return -1;
            }
            global::System.Array.Copy(array, 0, sm, (int)mlen, array.Length);
            smlen[0] = mlen + HAWK_SIG_SIZE(logn);
            return 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int signFinishInner(int logn, int hashSalt, byte[] sig, global::org.bouncycastle.crypto.digests.SHAKEDigest shaked, byte[] sk, int skLen, byte[] tmp, int tmpLen)
        {
            if (tmpLen < 7)
            {
                return 0;
            }
            if (logn < 8 || logn > 10)
            {
                return 0;
            }
            int num = 0;
            // Rounding offset 0 up to a multiple of 8 still gives 0, so tmpLen is unchanged.
            int num2 = (num + 7) & -8;
            tmpLen -= num2 - num;
            // At least 6n bytes of scratch are required.
            if (tmpLen < 6 << logn)
            {
                return 0;
            }
            int num3 = HAWK_PRIVKEY_SIZE(logn);
            int num4 = HAWK_PRIVKEY_DECODED_SIZE(logn);
            int num5;
            // The key's length selects its layout: the compact form, which starts with a seed, or
            // the decoded form, which holds both small polynomials directly.
            if (skLen == num3)
            {
                num5 = 0;
            }
            else if (skLen == num4)
            {
                num5 = 1;
            }
            else
            {
                return 0;
            }
            int num6 = 1 << logn;
            int num7;
            int num8;
            switch (logn)
            {
                case 8:
                    // For each logn: the salt length in bytes (num7) and the largest accepted
                    // squared norm of the sampled vector (num8).
                    num7 = 14;
                    num8 = 2223;
                    break;
                case 9:
                    num7 = 24;
                    num8 = 8317;
                    break;
                case 10:
                    num7 = 40;
                    num8 = 20218;
                    break;
                default:
                    return 0;
            }
            // num9 is the seed length of the compact form (16 bytes for logn 8), and num10 is the
            // length n/16 of the trailing field.
            int num9 = 8 + (1 << logn - 5);
            int num10 = 1 << logn - 4;
            byte[] array = new byte[num6];
            byte[] array2 = new byte[2 * num6];
            byte[] array3 = new byte[2 * num6];
            byte[] array5 = new byte[num6];
            byte[] array6;
            byte[] array7;
            byte[] array8;
            if (num5 != 0)
            {
                // Decoded layout: array5 is bytes [0, n), array is [n, 2n), followed by array6,
                // array7 and array8.
                global::System.Array.Copy(sk, 0, array5, 0, num6);
                global::System.Array.Copy(sk, num6, array, 0, num6);
                array6 = new byte[num6 >> 3];
                array7 = new byte[num6 >> 3];
                array8 = new byte[num10];
                global::System.Array.Copy(sk, 2 * num6, array6, 0, num6 >> 3);
                global::System.Array.Copy(sk, 2 * num6 + (num6 >> 3), array7, 0, num6 >> 3);
                global::System.Array.Copy(sk, 2 * num6 + 2 * (num6 >> 3), array8, 0, num10);
            }
            else
            {
                byte[] array9 = new byte[num9];
                global::System.Array.Copy(sk, 0, array9, 0, num9);
                // Compact layout: Hawk_regen_fg fills array5 and array from the seed, and the
                // fields after the seed are copied as in the decoded case.
                HawkEngine.Hawk_regen_fg(logn, array5, 0, array, 0, array9);
                global::System.Array.Copy(array9, 0, tmp, 0, num9);
                array6 = new byte[num6 >> 3];
                array7 = new byte[num6 >> 3];
                array8 = new byte[num10];
                global::System.Array.Copy(sk, num9, array6, 0, num6 >> 3);
                global::System.Array.Copy(sk, num9 + (num6 >> 3), array7, 0, num6 >> 3);
                global::System.Array.Copy(sk, num9 + 2 * (num6 >> 3), array8, 0, num10);
            }
            byte[] array13 = new byte[64];
            // The caller's digest already holds the message. Adding array8 and finishing gives
            // array13, the 64-byte value that every hash inside the loop starts from.
            shaked.update(array8, 0, num10);
            shaked.doFinal(array13, 0, array13.Length);
            int num13 = 0;
            while (true)
            {
                // Offsets of n/8-byte slots in array2: num14 and num15 receive basisM2Mul's two
                // outputs, and num16 and num17 hold the two halves of the hash bits.
                int num14 = 0;
                int num15 = num14 + (num6 >> 3);
                int num16 = num15 + (num6 >> 3);
                int num17 = num16 + (num6 >> 3);
                int num18 = num17 + (num6 >> 3);
                int num19 = num18 + (num6 >> 3);
                int num20 = num19 + (num6 >> 3);
                byte[] array15 = new byte[num7];
                // The salt starts as fresh random bytes. With hashSalt set it is replaced by
                // SHAKE256 over array13, the key material (2n bytes of the decoded form or the
                // compact seed), the counter num13 as 4 little-endian bytes, and those random
                // bytes.
                random.nextBytes(array15);
                if (hashSalt != 0)
                {
                    byte[] array16 = new byte[4];
                    enc32le(array16, 0, num13);
                    global::org.bouncycastle.crypto.digests.SHAKEDigest sHAKEDigest = new global::org.bouncycastle.crypto.digests.SHAKEDigest(256);
                    sHAKEDigest.update(array13, 0, array13.Length);
                    if (num5 != 0)
                    {
                        sHAKEDigest.update(sk, 0, num6 * 2);
                    }
                    else
                    {
                        sHAKEDigest.update(sk, 0, num9);
                    }
                    sHAKEDigest.update(array16, 0, array16.Length);
                    sHAKEDigest.update(array15, 0, num7);
                    sHAKEDigest.doFinal(array15, 0, num7);
                }
                // Hash bits for this salt: SHAKE256(array13 || salt) gives 2n bits (n/4 bytes) at
                // array2[num16].
                global::org.bouncycastle.crypto.digests.SHAKEDigest sHAKEDigest2 = new global::org.bouncycastle.crypto.digests.SHAKEDigest(256);
                sHAKEDigest2.update(array13, 0, array13.Length);
                sHAKEDigest2.update(array15, 0, num7);
                sHAKEDigest2.doFinal(array2, num16, num6 >> 2);
                byte[] array17 = new byte[num6 >> 3];
                byte[] array18 = new byte[num6 >> 3];
                // With h0 and h1 the two halves of the hash bits, and p5 and p the parities of
                // array5 and array, basisM2Mul writes array2[num14] = h0·p5 ^ h1·array6 and
                // array2[num15] = h0·p ^ h1·array7.
                extract_lowbit(logn, array17, array5);
                extract_lowbit(logn, array18, array);
                basisM2Mul(logn, array2, num14, array2, num15, array2, num16, array2, num17, array17, 0, array18, 0, array6, 0, array7, 0, tmp, num20);
                int num21;
                // The sampler gets the counter num13 + 1, which differs from the salt's num13.
                // Each retry adds 2, so no counter value repeats. Its parity source is the 2n bits
                // starting at array2[num14].
                if (hashSalt != 0)
                {
                    byte[] array19 = new byte[4];
                    enc32le(array19, 0, num13 + 1);
                    global::org.bouncycastle.crypto.digests.SHAKEDigest sHAKEDigest = new global::org.bouncycastle.crypto.digests.SHAKEDigest(256);
                    sHAKEDigest.update(array13, 0, array13.Length);
                    if (num5 != 0)
                    {
                        sHAKEDigest.update(sk, 0, num6 * 2);
                    }
                    else
                    {
                        sHAKEDigest.update(sk, 0, num9);
                    }
                    sHAKEDigest.update(array19, 0, array19.Length);
                    num21 = sigGauss(logn, sHAKEDigest, array3, 0, array2, num14);
                }
                else
                {
                    num21 = sigGaussAlt(logn, array3, 0, array2, num14);
                }
                // A squared norm above num8 rejects the sample. In the compact case array5 and
                // array are regenerated from sk before the retry.
                if (num21 > num8)
                {
                    if (num5 == 0)
                    {
                        HawkEngine.Hawk_regen_fg(logn, array5, 0, array, 0, sk);
                    }
                    num13 += 2;
                    continue;
                }
                // With x0 = array3[0, n) and x1 = array3[n, 2n), computes array5·x1 - array·x0
                // modulo 18433 pointwise in the transform domain. A single inverse transform and
                // centering then leave the result in array22.
                short[] array20 = new short[num6];
                short[] array21 = new short[num6];
                short[] array22 = new short[num6];
                mq18433PolySetSmall(logn, array20, 0, array, 0);
                mq18433PolySetSmall(logn, array21, 0, array3, 0);
                mq18433NTT(logn, array20, 0);
                mq18433NTT(logn, array21, 0);
                for (int i = 0; i < num6; i++)
                {
                    array20[i] = (short)mq18433MontyMul(array20[i] & 0xFFFF, array21[i] & 0xFFFF);
                }
                mq18433PolySetSmall(logn, array21, 0, array3, num6);
                mq18433PolySetSmall(logn, array22, 0, array5, 0);
                mq18433NTT(logn, array21, 0);
                mq18433NTT(logn, array22, 0);
                for (int i = 0; i < num6; i++)
                {
                    array22[i] = (short)mq18433ToMonty(mq18433Sub(mq18433MontyMul(array21[i] & 0xFFFF, array22[i] & 0xFFFF), array20[i] & 0xFFFF));
                }
                mq18433INTT(logn, array22, 0);
                mq18433PolySnorm(logn, array22, 0);
                short[] a = array22;
                int num22 = polySymBreak(logn, a, 0);
                // Accepted range of the halved coefficients: -512..511 for logn 8 and 9, and
                // -1024..1023 for logn 10.
                int num23 = 1 << ((logn != 10) ? 9 : 10);
                // num24 is built from polySymBreak's result through HawkEngine.tbmask. Used as a 0
                // or -1 mask, (v ^ num24) - num24 keeps or negates every coefficient in the loop
                // below.
                int num24 = HawkEngine.tbmask(num22 - 1) ^ -1;
                byte[] array23 = new byte[num6 >> 3];
                global::System.Array.Copy(array2, num17, array23, 0, num6 >> 3);
                int num25 = 0;
                for (int j = 0; j < num6; j++)
                {
                    int num26 = a[j];
                    // Adds the matching bit of the second hash half (copied from array2 at num17),
                    // then halves with an arithmetic shift that rounds toward minus infinity. For
                    // example -3 + 1 gives -1, and 5 + 0 gives 2.
                    num26 = (num26 ^ num24) - num24 + (((sbyte)array23[j >> 3] >> (j & 7)) & 1);
                    int num27 = num26 >> 1;
                    // num28 is negative exactly when num27 < -num23 or num27 > num23 - 1. OR-ing
                    // it into num25 records any violation without a per-coefficient branch.
                    int num28 = ((num27 + num23) >> 31) | ((num23 - 1 - num27) >> 31);
                    num25 |= num28;
                    a[j] = (short)num27;
                }
                if (num25 != 0)
                {
                    if (num5 == 0)
                    {
                        HawkEngine.Hawk_regen_fg(logn, array5, 0, array, 0, sk);
                    }
                    num13 += 2;
                    continue;
                }
                int num29 = HAWK_SIG_SIZE(logn);
                // Encodes the salt and coefficients into tmp first and copies them to sig only
                // when encoding succeeds. A null sig still returns 1.
                if (encodeSig(logn, tmp, 0, num29, array15, 0, num7, a, 0))
                {
                    if (sig != null)
                    {
                        global::System.Array.Copy(tmp, 0, sig, 0, num29);
                    }
                    return 1;
                }
                // Encoding overflow is handled like the other rejections: regenerate in the
                // compact case and retry with a new counter.
                if (num5 == 0)
                {
                    HawkEngine.Hawk_regen_fg(logn, array5, 0, array, 0, sk);
                }
                num13 += 2;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int sigGauss(int logn, global::org.bouncycastle.crypto.digests.SHAKEDigest shaked, byte[] t2, int t2Off, byte[] hm, int hmOff)
        {
            short[] array;
            long[] array2;
            int num;
            int num2;
            switch (logn)
            {
                case 8:
                    array = sigGaussHiHawk256;
                    array2 = sigGaussLoHawk256;
                    num = sgMaxHiHawk256;
                    num2 = sgMaxLoHawk256;
                    break;
                case 9:
                    array = sigGaussHiHawk512;
                    array2 = sigGaussLoHawk512;
                    num = sgMaxHiHawk512;
                    num2 = sgMaxLoHawk512;
                    break;
                case 10:
                    array = sigGaussHiHawk1024;
                    array2 = sigGaussLoHawk1024;
                    num = sgMaxHiHawk1024;
                    num2 = sgMaxLoHawk1024;
                    break;
                default:
                {
                    string text = new global::java.lang.StringBuilder().append("Unsupported logn: ").append(logn)
                        .toString();
                    throw new global::java.lang.IllegalArgumentException(text);
                }
            }
            int num3 = 1 << logn;
            byte[] array3 = new byte[41];
            byte[] array4 = new byte[40];
            // One random draw seeds all four streams; only the final byte, set to the stream
            // index, tells them apart.
            random.nextBytes(array4);
            global::System.Array.Copy(array4, 0, array3, 0, array4.Length);
            int num4 = 0;
            for (int i = 0; i < 4; i++)
            {
                global::org.bouncycastle.crypto.digests.SHAKEDigest sHAKEDigest;
                if (shaked != null)
                {
                    // Copying shaked rather than updating it leaves the caller's digest untouched
                    // and gives every stream the same absorbed prefix.
                    sHAKEDigest = new global::org.bouncycastle.crypto.digests.SHAKEDigest(shaked);
                }
                else
                {
                    sHAKEDigest = new global::org.bouncycastle.crypto.digests.SHAKEDigest(256);
                }
                array3[40] = (byte)i;
                sHAKEDigest.update(array3, 0, 41);
                byte[] array5 = new byte[40];
                for (int j = 0; j < num3 * 2; j += 16)
                {
                    // Each 40-byte squeeze feeds four samples: sample k reads bytes 8k..8k+7 and
                    // bytes 32 + 2k..33 + 2k.
                    sHAKEDigest.doOutput(array5, 0, 40);
                    for (int k = 0; k < 4; k++)
                    {
                        int num5 = j + (i << 2) + k;
                        long num6 = dec64le(array5, k * 8);
                        int num7 = dec16le(array5, 32 + k * 2);
                        int num8 = (int)(-(num6 >>> 63));
                        num6 &= long.MaxValue;
                        num7 &= 32767;
                        int num9 = hmOff + (num5 >> 3);
                        int num10 = num5 & 7;
                        int num11 = (hm[num9] >> num10) & 1;
                        long num12 = 0 - num11;
                        int num13 = (int)num12;
                        int num14 = 0;
                        // Same pairwise comparison as in sigGaussAlt: the low-word borrow feeds
                        // the high-word subtraction, and a negative result counts the entry.
                        for (int l = 0; l < num; l += 2)
                        {
                            long num15 = array2[l];
                            long num16 = array2[l + 1];
                            long num17 = num15 ^ (num12 & (num15 ^ num16));
                            int num18 = array[l] & 0xFFFF;
                            int num19 = array[l + 1] & 0xFFFF;
                            int num20 = num18 ^ (num13 & (num18 ^ num19));
                            long num21 = num6 - num17;
                            int num22 = (int)((ulong)num21 >> 63);
                            int num23 = num7 - num20 - num22;
                            num14 += num23 >>> 31;
                        }
                        // num24 is 1 only when the 15-bit high word is 0, which is the only case
                        // where the trailing low-only pairs can count.
                        int num24 = (num7 - 1) >>> 31;
                        for (int l = num; l < num2; l += 2)
                        {
                            long num25 = array2[l];
                            long num26 = array2[l + 1];
                            long num27 = num25 ^ (num12 & (num25 ^ num26));
                            long num28 = num6 - num27;
                            int num29 = (int)((ulong)num28 >> 63);
                            num14 += num24 & num29;
                        }
                        // Builds 2 * count - parity, so the sample has the target parity, and then
                        // negates it when num8 is -1.
                        num14 = ((num14 << 1) - num13 ^ num8) - num8;
                        t2[t2Off + num5] = (byte)num14;
                        num4 += num14 * num14;
                    }
                }
            }
            return num4;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int hawkSignFinish(int i, byte[] sig, org.bouncycastle.crypto.digests.SHAKEDigest shaked, byte[] sk, byte[] tmp2, int tmpLen)
        {
            return signFinishInner(i, 1, sig, shaked, sk, hawkPrivKeySize(i), tmp2, tmpLen);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void hawkSignStart(org.bouncycastle.crypto.digests.SHAKEDigest shaked)
        {
            shaked.reset();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::org.bouncycastle.pqc.legacy.hawk.HawkSigner.GaussianTable getGaussianTable(int i)
        {
            switch (i)
            {
                case 8:
                    return new global::org.bouncycastle.pqc.legacy.hawk.HawkSigner.GaussianTable(sigGaussHiHawk256, sigGaussLoHawk256);
                case 9:
                    return new global::org.bouncycastle.pqc.legacy.hawk.HawkSigner.GaussianTable(sigGaussHiHawk512, sigGaussLoHawk512);
                case 10:
                    return new global::org.bouncycastle.pqc.legacy.hawk.HawkSigner.GaussianTable(sigGaussHiHawk1024, sigGaussLoHawk1024);
                default:
                {
                    string text = new global::java.lang.StringBuilder().append("Unsupported logn: ").append(i)
                        .append(". Supported values are 8, 9, 10.")
                        .toString();
                    throw new global::java.lang.IllegalArgumentException(text);
                }
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HawkSigner()
        {
            digest = new global::org.bouncycastle.crypto.digests.SHAKEDigest(256);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void init(bool forSigning, global::org.bouncycastle.crypto.CipherParameters param)
        {
            int num = (forSigning ? 1 : 0);
            if (num != 0)
            {
                pubKey = null;
                if (param is ParametersWithRandom)
                {
                    ParametersWithRandom parametersWithRandom = (ParametersWithRandom)(object)param;
                    privKey = (HawkPrivateKeyParameters)parametersWithRandom.getParameters();
                    random = parametersWithRandom.getRandom();
                }
                else
                {
                    privKey = (HawkPrivateKeyParameters)(object)param;
                    random = CryptoServicesRegistrar.getSecureRandom();
                }
                @params = privKey.getParameters();
            }
            else
            {
                pubKey = (HawkPublicKeyParameters)(object)param;
                @params = pubKey.getParameters();
                privKey = null;
                random = null;
            }
            engine = new HawkEngine();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual byte[] generateSignature(byte[] message)
        {
            int num = @params.logn;
            int num2 = hawkSigSize(num);
            byte[] array = new byte[num2];
            org.bouncycastle.crypto.digests.SHAKEDigest sHAKEDigest = new org.bouncycastle.crypto.digests.SHAKEDigest(256);
            sHAKEDigest.update(message, 0, message.Length);
            byte[] tmp = new byte[hawkTmpSizeSign(num)];
            int num3 = hawkSignFinish(num, array, sHAKEDigest, privKey.getEncoded(), tmp, tmp.Length);
            if (num3 == 0)
            {
                throw new global::java.lang.IllegalStateException("Signing failed");
            }
            return array;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool verifySignature(byte[] message, byte[] signature)
        {
            if (pubKey == null)
            {
                throw new global::java.lang.IllegalStateException("HawkSigner not initialized for verification");
            }
            int num = @params.logn;
            if (signature.Length != HawkVerifier.hawkSigSize(num))
            {
                return false;
            }
            org.bouncycastle.crypto.digests.SHAKEDigest sHAKEDigest = new org.bouncycastle.crypto.digests.SHAKEDigest(256);
            sHAKEDigest.update(message, 0, message.Length);
            return global::org.bouncycastle.pqc.legacy.hawk.HawkVerifier.verifyInner(num, signature, 0, sHAKEDigest, pubKey.getEncoded());
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::org.bouncycastle.crypto.digests.SHAKEDigest hawkSignStart()
        {
            return new global::org.bouncycastle.crypto.digests.SHAKEDigest(256);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int getTmpSize(int size)
        {
            switch (size)
            {
                case 64:
                    return 32;
                case 128:
                    return 48;
                case 256:
                    return 96;
                case 512:
                    return 192;
                default:
                {
                    string text = new global::java.lang.StringBuilder().append("Unsupported size: ").append(size)
                        .toString();
                    throw new global::java.lang.IllegalArgumentException(text);
                }
            }
        }

        /// <summary>
        /// Branching mapping of a signed byte into 0..18432: negatives gain 18433, so -3 gives
        /// 18430. Unlike mq18433SetSmall, 0 stays 0.
        /// </summary>
        public virtual short mq18433SetSmallSafe(byte b)
        {
            int num = (sbyte)b;
            int num2 = num;
            if (num2 < 0)
            {
                num2 += 18433;
            }
            return (short)num2;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void mq18433PolySetSmallBatch(int logn, short[][] polys, int[] polyOffsets, byte[][] sources, int[] sourceOffsets)
        {
            for (int i = 0; i < polys.Length; i++)
            {
                mq18433PolySetSmall(logn, polys[i], polyOffsets[i], sources[i], sourceOffsets[i]);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void mq18433PolySetSmallInplaceLowBatch(int logn, short[][] polys, int[] offsets)
        {
            for (int i = 0; i < polys.Length; i++)
            {
                mq18433PolySetSmallInplaceLow(logn, polys[i], offsets[i]);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void mq18433PolySetSmallInplaceHigh(int logn, short[] a, int aOff)
        {
            int num = 1 << logn;
            int num2 = num >> 1;
            int num3 = 0;
            while (true)
            {
                if (num3 >= num)
                {
                    break;
                }
                int num4 = aOff + num2 + (num3 >> 1);
                int num5 = a[num4] & 0xFFFF;
                int num6 = (sbyte)(num5 & 0xFF);
                int num7 = (sbyte)((num5 >> 8) & 0xFF);
                a[aOff + num3] = mq18433SetSmall((byte)num6);
                a[aOff + num3 + 1] = mq18433SetSmall((byte)num7);
                num3 += 2;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void mq18433NTTSafe(int logn, short[] a, int aOff)
        {
            if (logn == 0)
            {
                return;
            }
            int num = 1 << logn;
            int num2 = num;
            for (int i = 0; i < logn; i++)
            {
                int num3 = 1 << i;
                int num4 = num2 >> 1;
                if (GM.Length < num3 * 2)
                {
                    string text = new global::java.lang.StringBuilder().append("GM table too small for logn=").append(logn)
                        .toString();
                    throw new global::java.lang.IllegalArgumentException(text);
                }
                for (int j = 0; j < num3; j++)
                {
                    int num5 = GM[j + num3] & 0xFFFF;
                    for (int k = 0; k < num4; k++)
                    {
                        int num7 = j * num2;
                        int num8 = aOff + num7 + k;
                        int num9 = num8 + num4;
                        if (num8 >= a.Length || num9 >= a.Length)
                        {
                            string text2 = new global::java.lang.StringBuilder().append("NTT indices out of bounds: k1=").append(num8)
                                .append(", k2=")
                                .append(num9)
                                .toString();
                            throw new global::java.lang.ArrayIndexOutOfBoundsException(text2);
                        }
                        int num10 = a[num8] & 0xFFFF;
                        int num11 = a[num9] & 0xFFFF;
                        int num12 = mq18433MontyMul(num11, num5);
                        a[num8] = (short)mq18433Add(num10, num12);
                        a[num9] = (short)mq18433Sub(num10, num12);
                    }
                }
                num2 = num4;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int computeQ0I()
        {
            int num = 18433;
            int num2 = 65536;
            int num3 = 0;
            int num4 = 1;
            while (num2 != 0)
            {
                int num5 = num / num2;
                int num6 = num2;
                num2 = num - num5 * num2;
                num = num6;
                num6 = num4;
                num4 = num3 - num5 * num4;
                num3 = num6;
            }
            if (num != 1)
            {
                throw new global::java.lang.ArithmeticException("Modular inverse doesn't exist");
            }
            return -num3 & 0xFFFF;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int modInverse(int a, int b)
        {
            int num = 0;
            int num2 = 1;
            int num3 = b;
            int num4 = a;
            while (num4 != 0)
            {
                int num5 = num3 / num4;
                int num6 = num2;
                num2 = num - num5 * num2;
                num = num6;
                num6 = num4;
                num4 = num3 - num5 * num4;
                num3 = num6;
            }
            if (num3 > 1)
            {
                string text = new global::java.lang.StringBuilder().append(a).append(" is not invertible mod ").append(b)
                    .toString();
                throw new global::java.lang.ArithmeticException(text);
            }
            if (num < 0)
            {
                num += b;
            }
            return num;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void mq18433INTTWithScaling(int logn, short[] a, int aOff)
        {
            mq18433INTT(logn, a, aOff);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int mq18433HalfMonty(int i)
        {
            int i2 = 9217;
            return mq18433MontyMul(i, i2);
        }

        private int computeR2()
        {
            long num = 65536L;
            long num2 = num * num;
            return (int)(num2 % 18433L);
        }

        public static int mq18433SnormSafe(int i)
        {
            i = i % 18433;
            if (i > 9216)
            {
                return i - 18433;
            }
            if (i < -9216)
            {
                return i + 18433;
            }
            return i;
        }

        public static int polySymBreakExplicit(int logn, short[] a, int aOff)
        {
            int num = 1 << logn;
            for (int i = 0; i < num; i++)
            {
                int num2 = a[aOff + i];
                if (num2 != 0)
                {
                    if (num2 <= 0)
                    {
                        return -1;
                    }
                    return 1;
                }
            }
            return 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual byte[] sign(byte[] m, byte[] privKey, int logn)
        {
            long num = m.Length;
            long[] array = new long[1];
            byte[] array2 = new byte[m.Length + hawkSigSize(logn)];
            global::System.Array.Copy(m, 0, array2, 0, m.Length);
            int num2 = cryptoSign(array2, array, m, num, privKey, logn);
            if (num2 != 0)
            {
                throw new global::java.lang.IllegalStateException("Signing failed");
            }
            return array2;
        }

        /// <summary>
        /// Builds the transform table and the per-logn sampler tables. Each sgMax value is taken
        /// from its array's length, so the loops in sigGauss always match the data.
        /// </summary>
        static HawkSigner()
        {
            GM = new short[1024]
            {
                4564, 17110, 12162, 16208, 10701, 9705, 3451, 5078, 12400, 10202,
                8245, 13131, 4631, 3492, 17179, 5622, 5537, 3399, 2485, 9938,
                345, 14064, 10152, 789, 5092, 15713, 12632, 6516, 16107, 2314,
                15385, 17281, 383, 5515, 5019, 13218, 3293, 4728, 9704, 14263,
                4417, 218, 16011, 2568, 5635, 8516, 18352, 12887, 13102, 15257,
                14316, 12813, 8886, 11051, 13356, 15353, 12059, 6880, 17926, 11710,
                8052, 1737, 16384, 18094, 3410, 14787, 13788, 14210, 2656, 17550,
                7950, 4311, 18150, 4973, 11548, 7848, 15326, 15517, 97, 11648,
                17990, 17685, 10847, 14695, 282, 1558, 6535, 10743, 2399, 181,
                10165, 8051, 12204, 18401, 13377, 7233, 10892, 15728, 15002, 11766,
                8462, 15245, 12420, 8613, 5053, 12360, 17415, 12678, 4606, 870,
                8429, 9572, 6542, 1892, 4008, 17045, 371, 10155, 819, 15114,
                1522, 13638, 16576, 17586, 16840, 7671, 13873, 12065, 7433, 7599,
                2497, 5298, 16406, 3443, 9437, 6905, 14589, 17851, 209, 17496,
                1698, 7028, 4444, 8211, 9159, 16089, 16741, 9085, 2658, 4488,
                8650, 3995, 6532, 11903, 508, 192, 4039, 17347, 12742, 6993,
                14812, 17645, 4527, 695, 8380, 16230, 2153, 3136, 2133, 4725,
                9230, 13213, 6548, 18005, 6108, 16097, 16952, 13519, 16207, 12802,
                16047, 7081, 12818, 8328, 17091, 8927, 9558, 9273, 9301, 10337,
                11142, 5082, 11846, 15508, 17108, 8498, 16135, 3776, 6752, 12857,
                3590, 486, 3056, 4203, 10364, 17125, 14532, 3025, 18386, 12029,
                1983, 7426, 13553, 623, 6269, 15287, 16399, 12294, 6987, 8011,
                1378, 14019, 3042, 3472, 4734, 12820, 16363, 7781, 3644, 16472,
                3523, 14104, 11521, 18288, 13956, 4549, 6314, 16320, 16373, 16203,
                15299, 7524, 9080, 15914, 17765, 12520, 5829, 13379, 9482, 7938,
                760, 13350, 9526, 15502, 16160, 6398, 7067, 1655, 3428, 7827,
                10564, 1235, 10800, 8291, 15614, 14755, 8732, 3010, 12821, 7168,
                8131, 1912, 8093, 10461, 12301, 11616, 13947, 8029, 15138, 8334,
                13345, 13462, 7201, 11285, 8232, 5869, 5652, 8087, 9232, 151,
                5425, 15984, 9061, 10972, 874, 6136, 9299, 4966, 10442, 5398,
                6605, 14398, 7625, 7091, 10974, 14743, 6836, 17243, 504, 7883,
                10503, 12533, 3111, 13658, 1303, 6153, 12791, 335, 16064, 6652,
                14432, 10970, 558, 5436, 300, 13031, 12835, 7899, 8435, 7252,
                2970, 12879, 2786, 16438, 16584, 2204, 5974, 6467, 7971, 14624,
                9637, 9448, 18144, 7293, 18121, 10042, 1398, 12430, 157, 6881,
                18084, 12060, 5783, 444, 14853, 7936, 13337, 10411, 4401, 12549,
                17699, 1174, 1162, 5374, 3796, 709, 1424, 8521, 2238, 991,
                9114, 15056, 4900, 16221, 731, 18419, 14885, 1707, 11644, 7594,
                14783, 4281, 12810, 5277, 10528, 15155, 16633, 13979, 5573, 7912,
                15085, 4250, 13224, 11094, 1717, 11970, 4689, 11787, 613, 14891,
                6892, 1734, 15910, 17044, 1022, 16497, 7473, 4421, 17061, 2094,
                17491, 14013, 1872, 13480, 10045, 17585, 1562, 10460, 12143, 11266,
                2168, 15769, 3047, 7683, 14260, 9889, 14090, 14179, 4404, 11389,
                11461, 4622, 18349, 14047, 7466, 13272, 5005, 12487, 615, 1829,
                13229, 15305, 3467, 11180, 2855, 8191, 3868, 9735, 18383, 13189,
                933, 7900, 18340, 17527, 4316, 14694, 5680, 9549, 15669, 5777,
                17938, 7070, 11080, 4478, 1466, 10714, 15409, 8001, 7888, 3707,
                14283, 7140, 3046, 14214, 15419, 16423, 18200, 10217, 10615, 18381,
                13138, 1337, 8483, 7125, 6741, 10966, 18359, 4036, 11656, 2954,
                5907, 1652, 12095, 11393, 12093, 6022, 11472, 6513, 15239, 12291,
                16914, 3635, 2907, 373, 12897, 8503, 16298, 8337, 10348, 11023,
                8932, 5553, 12984, 11729, 9882, 13024, 556, 65, 10270, 4317,
                14404, 9508, 9191, 9860, 14257, 11049, 13040, 14653, 13038, 9282,
                10349, 4492, 6555, 9154, 8558, 14991, 4583, 3619, 379, 13206,
                11105, 7100, 15820, 14978, 7277, 12620, 3196, 11513, 7268, 16100,
                46, 12935, 10191, 4142, 9281, 11926, 14900, 14340, 16894, 5224,
                9309, 13388, 13942, 3818, 2937, 7206, 14135, 15212, 7925, 1689,
                8800, 1294, 5524, 14570, 16368, 11992, 9491, 4458, 3910, 11928,
                13598, 1656, 3586, 8177, 13056, 2322, 16649, 1648, 14699, 18328,
                1843, 116, 10016, 4221, 3330, 2710, 5358, 11169, 13567, 1354,
                8715, 3439, 8805, 5505, 10680, 17825, 14534, 8396, 4185, 3904,
                8543, 2358, 13314, 13160, 14784, 16183, 3842, 13644, 17524, 1253,
                13782, 16530, 12687, 15971, 13700, 17515, 2420, 10494, 7049, 8615,
                15561, 10671, 10485, 1060, 1583, 2340, 6599, 16718, 5525, 8039,
                12196, 15350, 10577, 8497, 16786, 10118, 13406, 2164, 696, 7375,
                3971, 630, 13829, 4501, 10704, 8545, 8124, 10763, 4718, 6718,
                13636, 11540, 16886, 2173, 13510, 4961, 9652, 3648, 3009, 16232,
                2469, 3836, 4933, 3461, 12281, 13205, 11756, 13442, 4041, 4285,
                3661, 16043, 9473, 11418, 13814, 10301, 5454, 10915, 8727, 17232,
                13005, 3609, 9965, 5508, 3913, 10768, 11368, 3716, 15705, 10290,
                10822, 12073, 8935, 4393, 3878, 18157, 11691, 13998, 11637, 16445,
                17690, 4654, 12911, 9234, 2765, 6125, 12586, 12014, 18046, 2176,
                17540, 7355, 811, 12063, 17878, 11837, 8513, 13958, 16653, 12390,
                3722, 4745, 7749, 8299, 2499, 10669, 16214, 3951, 15969, 375,
                13937, 18040, 11638, 9914, 16136, 15678, 7102, 12699, 9368, 15152,
                16159, 12929, 14186, 13925, 6623, 7438, 5741, 16684, 153, 14572,
                14261, 3358, 14440, 14021, 15097, 18043, 12112, 10964, 5242, 13012,
                9833, 1249, 16386, 5032, 2437, 10065, 1738, 3850, 11, 1891,
                3970, 7161, 7025, 17895, 6303, 14429, 12523, 17941, 6931, 5087,
                11127, 10882, 13926, 16149, 7788, 11652, 8944, 913, 15223, 6189,
                9511, 2869, 10910, 8768, 6262, 5705, 16606, 5986, 10784, 2189,
                14068, 10397, 14897, 15500, 15844, 5698, 5743, 3622, 853, 14256,
                9576, 2313, 15227, 16931, 3810, 1440, 6324, 6309, 3400, 6365,
                10288, 15790, 16146, 5667, 10602, 11119, 5700, 7960, 4236, 2617,
                12801, 8757, 1131, 5072, 16068, 17394, 1735, 5010, 2908, 12275,
                3985, 1361, 17206, 13615, 12942, 9536, 12505, 6468, 8129, 14974,
                2983, 1708, 11802, 7944, 17712, 8436, 5712, 3320, 13774, 13479,
                9887, 17235, 4487, 3873, 3645, 9941, 16825, 13471, 8623, 14435,
                5656, 396, 7269, 9569, 935, 13271, 13889, 18167, 6320, 14000,
                40, 15255, 4382, 7607, 3761, 8098, 15702, 11450, 2666, 7539,
                13722, 2864, 10120, 7018, 11627, 8023, 14190, 6234, 15359, 2757,
                11647, 6434, 1917, 14513, 7362, 10475, 985, 82, 12956, 10267,
                10798, 2920, 535, 8185, 17135, 16491, 6525, 2321, 11245, 14410,
                9521, 11291, 4326, 4683, 2594, 16946, 12878, 3561, 9648, 11339,
                9944, 13628, 14996, 14086, 16837, 8831, 12823, 12539, 2930, 16057,
                11685, 16318, 11722, 14300, 10574, 9657, 17379, 8165, 18193, 635,
                17483, 10962, 17727, 2636, 16666, 1219, 8272, 2691, 15755, 15534,
                2783, 17598, 9028, 5299, 7757, 11350, 9421, 803, 16276, 4555,
                2408, 15134, 13315, 6629, 2575, 12004, 16466, 17109, 14006, 9793,
                17355, 17445, 9993, 6970, 13713, 6344, 17481, 5591, 17027, 2952,
                268, 827, 1635, 12955, 8609, 13704, 8571, 3820, 15205, 13149,
                13046, 12333, 8005, 13766, 18367, 7087, 5414, 14093, 14734, 10939,
                12282, 6674, 3811, 13342
            };
            // Each high table is shorter than its low table; the samplers treat the pairs past the
            // high length as having a zero high word.
            sigGaussHiHawk256 = new short[8] { 19824, 9867, 3968, 1274, 324, 65, 10, 1 };
            sgMaxHiHawk256 = sigGaussHiHawk256.Length;
            sigGaussLoHawk256 = new long[20]
            {
                8213393110597914704L, 1443584762865719473L, 6057709963033869001L, 7009124721383058889L, 4825407841495264865L, 1521192877244238243L, 2679115467278087563L, 2541732442884637474L, 1143459216725842172L, 87075287308976279L,
                5193156055846586L, 242501973835026L, 8864948995400L, 253671188720L, 5681637806L, 99601817L, 1366602L, 14675L, 123L, 0L
            };
            sgMaxLoHawk256 = sigGaussLoHawk256.Length;
            sigGaussHiHawk512 = new short[10] { 22539, 13817, 7476, 3543, 1463, 524, 162, 43, 10, 1 };
            sgMaxHiHawk512 = sigGaussHiHawk512.Length;
            sigGaussLoHawk512 = new long[26]
            {
                875829224277602919L, 4352902290567634377L, 2040114671642124376L, 8903770953232896591L, 6801321900863229949L, 5674251375264953208L, 6246175682488581080L, 5055497750067048854L, 440827014535733708L, 9184689095815410287L,
                3145035196792576231L, 461887661020151695L, 58282390657937417L, 6316537092129925L, 587829680073541L, 46964949132626L, 3220969196164L, 189603282561L, 9578984167L, 415320767L,
                15453290L, 493422L, 13519L, 317L, 6L, 0L
            };
            sgMaxLoHawk512 = sigGaussLoHawk512.Length;
            sigGaussHiHawk1024 = new short[10] { 22704, 14078, 7738, 3744, 1586, 586, 188, 52, 12, 2 };
            sgMaxHiHawk1024 = sigGaussHiHawk1024.Length;
            sigGaussLoHawk1024 = new long[26]
            {
                4227242565449344352L, 121081619691729630L, 8133993775765350462L, 7638307468906482835L, 6182780807299275848L, 2775865745429911204L, 3596252616033704887L, 4828301315553645827L, 6323167590425859495L, 6004350813234435803L,
                4417300512040417312L, 689431534123777006L, 92915924804437816L, 10809299619417439L, 1085168560241441L, 93994583717783L, 7023447487487L, 452680833811L, 25164756550L, 1206496056L,
                49885240L, 1778757L, 54695L, 1450L, 33L, 0L
            };
            sgMaxLoHawk1024 = sigGaussLoHawk1024.Length;
        }

        /// <summary>
        /// These properties expose the shared arrays themselves, not copies, so a write through
        /// them changes what every sampler reads.
        /// </summary>
        public static short[] SIG_GAUSS_HI_HAWK_256
        {
            get { return sigGaussHiHawk256; }
        }

        public static int SG_MAX_HI_HAWK_256
        {
            get { return sgMaxHiHawk256; }
        }

        public static long[] SIG_GAUSS_LO_HAWK_256
        {
            get { return sigGaussLoHawk256; }
        }

        public static int SG_MAX_LO_HAWK_256
        {
            get { return sgMaxLoHawk256; }
        }

        public static short[] SIG_GAUSS_HI_HAWK_512
        {
            get { return sigGaussHiHawk512; }
        }

        public static int SG_MAX_HI_HAWK_512
        {
            get { return sgMaxHiHawk512; }
        }

        public static long[] SIG_GAUSS_LO_HAWK_512
        {
            get { return sigGaussLoHawk512; }
        }

        public static int SG_MAX_LO_HAWK_512
        {
            get { return sgMaxLoHawk512; }
        }

        public static short[] SIG_GAUSS_HI_HAWK_1024
        {
            get { return sigGaussHiHawk1024; }
        }

        public static int SG_MAX_HI_HAWK_1024
        {
            get { return sgMaxHiHawk1024; }
        }

        public static long[] SIG_GAUSS_LO_HAWK_1024
        {
            get { return sigGaussLoHawk1024; }
        }

        public static int SG_MAX_LO_HAWK_1024
        {
            get { return sgMaxLoHawk1024; }
        }

        /// <summary>
        /// Bundles one logn's sampler tables with their lengths for sigGaussAlt, holding references
        /// to the static arrays.
        /// </summary>
        [global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
        [global::IKVM.Attributes.SourceFile(null)]
        public class GaussianTable : global::java.lang.Object
        {
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
            internal short[] hiTable;

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
            internal long[] loTable;

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
            internal int hiLength;

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final)]
            internal int loLength;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal GaussianTable(short[] hiTable, long[] loTable)
            {
                this.hiTable = hiTable;
                this.loTable = loTable;
                // The lengths are fixed at construction, while the arrays are stored by reference.
                hiLength = hiTable.Length;
                loLength = loTable.Length;
            }
        }
    }
}
