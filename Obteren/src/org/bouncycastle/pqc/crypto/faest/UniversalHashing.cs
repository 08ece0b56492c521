/*
 * Implements the binary-field universal hashes of FAEST for lambda of 128, 192 and 256. leafHash
 * computes x times head plus tail over a field three times lambda wide. voleHash compresses a byte
 * string u with a polynomial hash in sigma and a 64-bit polynomial hash, combines them with
 * challenge coefficients and masks the result with bytes from u. The ZkHash classes take field
 * elements one at a time and are finished with finalize. The per-lambda versions differ only in
 * element width and offsets.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using org.bouncycastle.pqc.crypto.faest;
using Object = java.lang.Object;

namespace org.bouncycastle.pqc.crypto.faest
{
    [SourceFile("UniversalHashing.java")]
    internal sealed class UniversalHashing : Object
    {
        /// <summary>
        /// Any lambda other than 192 or 256, not only 128, takes the 128-bit path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void leafHash(byte[] out_Renamed, int outOff, byte[] x, int xOff, byte[] ell, int ellOff, int lambda)
        {
            if (lambda == 192)
            {
                leafHash192(out_Renamed, outOff, x, xOff, ell, ellOff);
            }
            else if (lambda == 256)
            {
                leafHash256(out_Renamed, outOff, x, xOff, ell, ellOff);
            }
            else
            {
                leafHash128(out_Renamed, outOff, x, xOff, ell, ellOff);
            }
        }

        /// <summary>
        /// Same dispatch as leafHash: any unmatched lambda falls through to voleHash128.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void voleHash(byte[] out_Renamed, int outOff, byte[] chall, int challOff, byte[] u, int uOff, int ellHatBytes, int lambda)
        {
            if (lambda == 192)
            {
                voleHash192(out_Renamed, outOff, chall, challOff, u, uOff, ellHatBytes);
            }
            else if (lambda == 256)
            {
                voleHash256(out_Renamed, outOff, chall, challOff, u, uOff, ellHatBytes);
            }
            else
            {
                voleHash128(out_Renamed, outOff, chall, challOff, u, uOff, ellHatBytes);
            }
        }

        /// <summary>
        /// Evaluates a polynomial over the 64-bit field at c, reading u as 64-bit words from its
        /// end back toward uOff; the first word gets c^0. The final lambda-wide block is copied
        /// into a zeroed buffer so a partial tail is zero-padded. Example for lambda 128 and
        /// ellHatBytes 1000: blocks = 1383/128 = 10, tailBits = 104 and lastLen = 13. So 13 bytes
        /// at uOff+144 are padded to 16, and the loops consume 2 + 18 = 20 words.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static long computeH1(long c, byte[] u, int uOff, int lambda, int ellHatBytes)
        {
            int lambdaBytes = lambda / 8;
            int blocks = (ellHatBytes + 3 * lambda - 1) / lambda;
            // 32 bytes holds one block of the largest lambda, 256.
            byte[] lastBlock = new byte[32];
            // Adding lambda before the modulus still gives ellHatBytes % lambda for non-negative
            // input. A zero remainder means the last block is full, and tailBits/8 drops any bits
            // beyond whole bytes.
            int tailBits = (ellHatBytes + lambda) % lambda;
            int lastLen = (tailBits == 0) ? lambdaBytes : tailBits / 8;
            ByteCodeHelper.arraycopy_primitive_1(u, uOff + (blocks - 1) * lambdaBytes, lastBlock, 0, lastLen);

            long hash = 0L;
            long power = 1L;
            long value;
            int pos = 0;
            for (; pos < lambdaBytes; pos += 8)
            {
                value = BF64.load(lastBlock, lambdaBytes - pos - 8);
                hash ^= BF64.mul(power, value);
                power = BF64.mul(power, c);
            }

            // pos carries on from the first loop, so the powers of c continue into the earlier
            // blocks. These are read from uOff + (blocks-1)*lambdaBytes - 8 back down to uOff.
            for (; pos < blocks * lambdaBytes; pos += 8)
            {
                value = BF64.load(u, uOff + blocks * lambdaBytes - pos - 8);
                hash ^= BF64.mul(power, value);
                power = BF64.mul(power, c);
            }

            return hash;
        }

        private static void xorInto(byte[] r, int rOff, byte[] @in, int inOff, int len)
        {
            sbyte b;
            for (int i = 0; i < len; i++)
            {
                b = (sbyte)((sbyte)r[rOff + i] ^ (sbyte)@in[inOff + i]);
                r[rOff + i] = (byte)b;
            }
        }

        /// <summary>
        /// Computes x times head plus tail. x is read as a 384-bit element, head is the first 16
        /// bytes of ell and tail is the 384-bit element right after it. So ell supplies 64 bytes
        /// and out receives the 384-bit result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void leafHash128(byte[] out_Renamed, int outOff, byte[] x, int xOff, byte[] ell, int ellOff)
        {
            long[] xField;
            long[] ellHead;
            long[] ellTail;
            long[] result;
            xField = new long[6];
            BF384.load(xField, 0, x, xOff);
            ellHead = new long[2];
            BF128.load(ellHead, 0, ell, ellOff);
            ellTail = new long[6];
            BF384.load(ellTail, 0, ell, ellOff + 16);
            result = new long[6];
            BF384.mul128(result, 0, xField, 0, ellHead, 0);
            BF384.addInPlace(result, 0, ellTail, 0);
            BF384.store(out_Renamed, outOff, result, 0);
        }

        /// <summary>
        /// Same as leafHash128 with a 192-bit head at ellOff and a 576-bit x and tail, the tail
        /// starting 24 bytes into ell.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void leafHash192(byte[] out_Renamed, int outOff, byte[] x, int xOff, byte[] ell, int ellOff)
        {
            long[] xField;
            long[] ellHead;
            long[] ellTail;
            long[] result;
            xField = new long[9];
            BF576.load(xField, 0, x, xOff);
            ellHead = new long[3];
            BF192.load(ellHead, 0, ell, ellOff);
            ellTail = new long[9];
            BF576.load(ellTail, 0, ell, ellOff + 24);
            result = new long[9];
            BF576.mul192(result, 0, xField, 0, ellHead, 0);
            BF576.addInPlace(result, 0, ellTail, 0);
            BF576.store(out_Renamed, outOff, result, 0);
        }

        /// <summary>
        /// Same pattern with a 256-bit head and a 768-bit x and tail, the tail starting 32 bytes
        /// into ell.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void leafHash256(byte[] out_Renamed, int outOff, byte[] x, int xOff, byte[] ell, int ellOff)
        {
            long[] xField;
            long[] ellHead;
            long[] ellTail;
            long[] result;
            xField = new long[12];
            BF768.load(xField, 0, x, xOff);
            ellHead = new long[4];
            BF256.load(ellHead, 0, ell, ellOff);
            ellTail = new long[12];
            BF768.load(ellTail, 0, ell, ellOff + 32);
            result = new long[12];
            BF768.mul256(result, 0, xField, 0, ellHead, 0);
            BF768.addInPlace(result, 0, ellTail, 0);
            BF768.store(out_Renamed, outOff, result, 0);
        }

        /// <summary>
        /// Reads r0, r1, s0, s1 and sigma as 16-byte field elements at challenge offsets 0 to 64,
        /// then the 64-bit t at 80. u is hashed twice: by a polynomial in sigma over 128-bit
        /// blocks, and by computeH1 over 64-bit words. The two hashes are combined as r0·poly +
        /// r1·h1 and s0·poly + s1·h1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void voleHash128(byte[] out_Renamed, int outOff, byte[] challenge, int challengeOff, byte[] u, int uOff, int ellHatBytes)
        {
            long[] r0 = new long[2];
            BF128.load(r0, 0, challenge, challengeOff);
            long[] r1 = new long[2];
            BF128.load(r1, 0, challenge, challengeOff + 16);
            long[] s0 = new long[2];
            BF128.load(s0, 0, challenge, challengeOff + 32);
            long[] s1 = new long[2];
            BF128.load(s1, 0, challenge, challengeOff + 48);
            long[] sigma = new long[2];
            BF128.load(sigma, 0, challenge, challengeOff + 64);
            long t = BF64.load(challenge, challengeOff + 80);
            // The mask starts (ellHatBytes + 256)/8 bytes past uOff; for ellHatBytes 1000 that is
            // uOff+157.
            int maskOff = uOff + (ellHatBytes + 256) / 8;
            // blocks = ceil((ellHatBytes + 256)/128), which is at least 2 for non-negative
            // ellHatBytes. So the loop below, starting at 1 and stopping on i == blocks,
            // terminates.
            int blocks = (ellHatBytes + 384 - 1) / 128;

            byte[] lastBlock = new byte[16];
            int tailBits = (ellHatBytes + 128) % 128;
            int lastLen = (tailBits == 0) ? 16 : tailBits / 8;
            // The last block may be partial, so it is zero-padded in lastBlock before being
            // loaded; as in computeH1, lastLen is 16 when the remainder is zero.
            ByteCodeHelper.arraycopy_primitive_1(u, uOff + (blocks - 1) * 16, lastBlock, 0, lastLen);

            long[] polyHash = new long[2];
            BF128.load(polyHash, 0, lastBlock, 0);
            long[] power = new long[2];
            ByteCodeHelper.arraycopy_primitive_8(sigma, 0, power, 0, 2);
            long[] block = new long[2];
            long[] tmp = new long[2];
            // The last block takes sigma^0, and each earlier block, walking back toward uOff,
            // takes the next power of sigma, so power is multiplied once per block.
            for (int i = 1; i != blocks; i++)
            {
                BF128.load(block, 0, u, uOff + (blocks - 1 - i) * 16);
                BF128.mul(tmp, 0, power, 0, block, 0);
                BF128.addInPlace(polyHash, 0, tmp, 0);
                BF128.mul(power, 0, power, 0, sigma, 0);
            }

            // h1 reads the same range of u, with the same zero-padded tail, as 64-bit words, using
            // t as the evaluation point.
            long h1 = computeH1(t, u, uOff, 128, ellHatBytes);
            long[] h2 = new long[2];
            BF128.mul(h2, 0, r0, 0, polyHash, 0);
            BF128.mul64(tmp, 0, r1, 0, h1);
            BF128.addInPlace(h2, 0, tmp, 0);
            long[] h3 = new long[2];
            BF128.mul(h3, 0, s0, 0, polyHash, 0);
            BF128.mul64(tmp, 0, s1, 0, h1);
            BF128.addInPlace(h3, 0, tmp, 0);
            // Output is 16 + 2 = 18 bytes: all of h2 followed by the first 2 bytes of h3.
            // lastBlock is reused as scratch for h3, and the mask from u at maskOff is XORed over
            // all 18 bytes.
            BF128.store(out_Renamed, outOff, h2, 0);
            BF128.store(lastBlock, 0, h3, 0);
            ByteCodeHelper.arraycopy_primitive_1(lastBlock, 0, out_Renamed, outOff + 16, 2);
            xorInto(out_Renamed, outOff, u, maskOff, 18);
        }

        /// <summary>
        /// Same as voleHash128 at 192 bits. Challenge elements sit 24 bytes apart with t at 120,
        /// and the mask starts (ellHatBytes + 384)/8 bytes past uOff. blocks = ceil((ellHatBytes +
        /// 384)/192), and the output is 24 + 2 = 26 bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void voleHash192(byte[] out_Renamed, int outOff, byte[] challenge, int challengeOff, byte[] u, int uOff, int ellHatBytes)
        {
            long[] r0 = new long[3];
            BF192.load(r0, 0, challenge, challengeOff);
            long[] r1 = new long[3];
            BF192.load(r1, 0, challenge, challengeOff + 24);
            long[] s0 = new long[3];
            BF192.load(s0, 0, challenge, challengeOff + 48);
            long[] s1 = new long[3];
            BF192.load(s1, 0, challenge, challengeOff + 72);
            long[] sigma = new long[3];
            BF192.load(sigma, 0, challenge, challengeOff + 96);
            long t = BF64.load(challenge, challengeOff + 120);
            int maskOff = uOff + (ellHatBytes + 384) / 8;
            int blocks = (ellHatBytes + 576 - 1) / 192;

            byte[] lastBlock = new byte[24];
            int tailBits = (ellHatBytes + 192) % 192;
            int lastLen = (tailBits == 0) ? 24 : tailBits / 8;
            ByteCodeHelper.arraycopy_primitive_1(u, uOff + (blocks - 1) * 24, lastBlock, 0, lastLen);

            long[] polyHash = new long[3];
            BF192.load(polyHash, 0, lastBlock, 0);
            long[] power = new long[3];
            ByteCodeHelper.arraycopy_primitive_8(sigma, 0, power, 0, 3);
            long[] block = new long[3];
            long[] tmp = new long[3];
            for (int i = 1; i != blocks; i++)
            {
                BF192.load(block, 0, u, uOff + (blocks - 1 - i) * 24);
                BF192.mul(tmp, 0, power, 0, block, 0);
                BF192.addInPlace(polyHash, 0, tmp, 0);
                BF192.mul(power, 0, power, 0, sigma, 0);
            }

            long h1 = computeH1(t, u, uOff, 192, ellHatBytes);
            long[] h2 = new long[3];
            BF192.mul(h2, 0, r0, 0, polyHash, 0);
            BF192.mul64(tmp, 0, r1, 0, h1);
            BF192.addInPlace(h2, 0, tmp, 0);
            long[] h3 = new long[3];
            BF192.mul(h3, 0, s0, 0, polyHash, 0);
            BF192.mul64(tmp, 0, s1, 0, h1);
            BF192.addInPlace(h3, 0, tmp, 0);
            BF192.store(out_Renamed, outOff, h2, 0);
            BF192.store(lastBlock, 0, h3, 0);
            ByteCodeHelper.arraycopy_primitive_1(lastBlock, 0, out_Renamed, outOff + 24, 2);
            xorInto(out_Renamed, outOff, u, maskOff, 26);
        }

        /// <summary>
        /// Same as voleHash128 at 256 bits. Challenge elements sit 32 bytes apart with t at 160,
        /// and the mask starts (ellHatBytes + 512)/8 bytes past uOff. blocks = ceil((ellHatBytes +
        /// 512)/256), and the output is 32 + 2 = 34 bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void voleHash256(byte[] out_Renamed, int outOff, byte[] challenge, int challengeOff, byte[] u, int uOff, int ellHatBytes)
        {
            long[] r0 = new long[4];
            BF256.load(r0, 0, challenge, challengeOff);
            long[] r1 = new long[4];
            BF256.load(r1, 0, challenge, challengeOff + 32);
            long[] s0 = new long[4];
            BF256.load(s0, 0, challenge, challengeOff + 64);
            long[] s1 = new long[4];
            BF256.load(s1, 0, challenge, challengeOff + 96);
            long[] sigma = new long[4];
            BF256.load(sigma, 0, challenge, challengeOff + 128);
            long t = BF64.load(challenge, challengeOff + 160);
            int maskOff = uOff + (ellHatBytes + 512) / 8;
            int blocks = (ellHatBytes + 768 - 1) / 256;

            byte[] lastBlock = new byte[32];
            int tailBits = (ellHatBytes + 256) % 256;
            int lastLen = (tailBits == 0) ? 32 : tailBits / 8;
            ByteCodeHelper.arraycopy_primitive_1(u, uOff + (blocks - 1) * 32, lastBlock, 0, lastLen);

            long[] polyHash = new long[4];
            BF256.load(polyHash, 0, lastBlock, 0);
            long[] power = new long[4];
            ByteCodeHelper.arraycopy_primitive_8(sigma, 0, power, 0, 4);
            long[] block = new long[4];
            long[] tmp = new long[4];
            for (int i = 1; i != blocks; i++)
            {
                BF256.load(block, 0, u, uOff + (blocks - 1 - i) * 32);
                BF256.mul(tmp, 0, power, 0, block, 0);
                BF256.addInPlace(polyHash, 0, tmp, 0);
                BF256.mul(power, 0, power, 0, sigma, 0);
            }

            long h1 = computeH1(t, u, uOff, 256, ellHatBytes);
            long[] h2 = new long[4];
            BF256.mul(h2, 0, r0, 0, polyHash, 0);
            BF256.mul64(tmp, 0, r1, 0, h1);
            BF256.addInPlace(h2, 0, tmp, 0);
            long[] h3 = new long[4];
            BF256.mul(h3, 0, s0, 0, polyHash, 0);
            BF256.mul64(tmp, 0, s1, 0, h1);
            BF256.addInPlace(h3, 0, tmp, 0);
            BF256.store(out_Renamed, outOff, h2, 0);
            BF256.store(lastBlock, 0, h3, 0);
            ByteCodeHelper.arraycopy_primitive_1(lastBlock, 0, out_Renamed, outOff + 32, 2);
            xorInto(out_Renamed, outOff, u, maskOff, 34);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private UniversalHashing()
            : base()
        {
        }

        /// <summary>
        /// Incremental hash over 128-bit elements. The seed supplies r0 at seedOff, r1 at +16, s at
        /// +32 and the 64-bit t at +48. s and t are read at construction, but r0 and r1 are read
        /// from the seed array only in finalize, so that array must keep its contents until then.
        /// </summary>
        [SourceFile("UniversalHashing.java")]
        internal sealed class ZkHash128 : Object
        {
            /// <summary>
            /// Running sums: starting from zero, update(v1) then update(v2) gives h0 = v1·s + v2
            /// and h1 = v1·t + v2.
            /// </summary>
            [Modifiers(Modifiers.Final)]
            internal long[] h0;

            [Modifiers(Modifiers.Final)]
            internal long[] h1;

            [Modifiers(Modifiers.Final)]
            internal long[] s;

            [Modifiers(Modifiers.Final)]
            internal long t;

            [Modifiers(Modifiers.Final)]
            internal byte[] sd;

            [Modifiers(Modifiers.Final)]
            internal int sdOff;

            /// <summary>
            /// Scratch shared by every update call on this instance.
            /// </summary>
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private long[] tmp;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ZkHash128(byte[] seed, int seedOff)
                : base()
            {
                h0 = new long[2];
                h1 = new long[2];
                s = new long[2];
                tmp = new long[2];
                sd = seed;
                sdOff = seedOff;
                BF128.zero(h0, 0);
                BF128.zero(h1, 0);
                BF128.load(s, 0, seed, seedOff + 32);
                t = BF64.load(seed, seedOff + 48);
            }

            /// <summary>
            /// Produces r0·h0 + r1·h1 + x, where x is the 128-bit element at x[xOff]. h0 and h1 are
            /// left unchanged, so finalize does not reset the accumulator.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void finalize(byte[] out_Renamed, int outOff, long[] x, int xOff)
            {
                long[] r0;
                long[] r1;
                long[] result;
                long[] part;
                r0 = new long[2];
                BF128.load(r0, 0, sd, sdOff);
                r1 = new long[2];
                BF128.load(r1, 0, sd, sdOff + 16);
                result = new long[2];
                BF128.mul(result, 0, r0, 0, h0, 0);
                part = new long[2];
                BF128.mul(part, 0, r1, 0, h1, 0);
                BF128.addInPlace(result, 0, part, 0);
                BF128.addInPlace(result, 0, x, xOff);
                BF128.store(out_Renamed, outOff, result, 0);
            }

            /// <summary>
            /// Horner step for both accumulators: h0 becomes h0·s + v over the full field, and h1
            /// becomes h1·t + v using the 64-bit multiplier t.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void update(long[] v, int vOff)
            {
                BF128.mul(tmp, 0, h0, 0, s, 0);
                BF128.add(h0, 0, tmp, 0, v, vOff);
                BF128.mul64(tmp, 0, h1, 0, t);
                BF128.add(h1, 0, tmp, 0, v, vOff);
            }
        }

        /// <summary>
        /// Same as ZkHash128 with 192-bit elements; the seed holds r0, r1, s and t at offsets 0,
        /// 24, 48 and 72 from seedOff.
        /// </summary>
        [SourceFile("UniversalHashing.java")]
        internal sealed class ZkHash192 : Object
        {
            [Modifiers(Modifiers.Final)]
            internal long[] h0;

            [Modifiers(Modifiers.Final)]
            internal long[] h1;

            [Modifiers(Modifiers.Final)]
            internal long[] s;

            [Modifiers(Modifiers.Final)]
            internal long t;

            [Modifiers(Modifiers.Final)]
            internal byte[] sd;

            [Modifiers(Modifiers.Final)]
            internal int sdOff;

            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private long[] tmp;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ZkHash192(byte[] seed, int seedOff)
                : base()
            {
                h0 = new long[3];
                h1 = new long[3];
                s = new long[3];
                tmp = new long[3];
                sd = seed;
                sdOff = seedOff;
                BF192.zero(h0, 0);
                BF192.zero(h1, 0);
                BF192.load(s, 0, seed, seedOff + 48);
                t = BF64.load(seed, seedOff + 72);
            }

            /// <summary>
            /// As in ZkHash128, r0 and r1 come from the seed only now, at finalize time.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void finalize(byte[] out_Renamed, int outOff, long[] x, int xOff)
            {
                long[] r0;
                long[] r1;
                long[] result;
                long[] part;
                r0 = new long[3];
                BF192.load(r0, 0, sd, sdOff);
                r1 = new long[3];
                BF192.load(r1, 0, sd, sdOff + 24);
                result = new long[3];
                BF192.mul(result, 0, r0, 0, h0, 0);
                part = new long[3];
                BF192.mul(part, 0, r1, 0, h1, 0);
                BF192.addInPlace(result, 0, part, 0);
                BF192.addInPlace(result, 0, x, xOff);
                BF192.store(out_Renamed, outOff, result, 0);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void update(long[] v, int vOff)
            {
                BF192.mul(tmp, 0, h0, 0, s, 0);
                BF192.add(h0, 0, tmp, 0, v, vOff);
                BF192.mul64(tmp, 0, h1, 0, t);
                BF192.add(h1, 0, tmp, 0, v, vOff);
            }
        }

        /// <summary>
        /// Same as ZkHash128 with 256-bit elements; the seed holds r0, r1, s and t at offsets 0,
        /// 32, 64 and 96 from seedOff.
        /// </summary>
        [SourceFile("UniversalHashing.java")]
        internal sealed class ZkHash256 : Object
        {
            [Modifiers(Modifiers.Final)]
            internal long[] h0;

            [Modifiers(Modifiers.Final)]
            internal long[] h1;

            [Modifiers(Modifiers.Final)]
            internal long[] s;

            [Modifiers(Modifiers.Final)]
            internal long t;

            [Modifiers(Modifiers.Final)]
            internal byte[] sd;

            [Modifiers(Modifiers.Final)]
            internal int sdOff;

            [Modifiers(Modifiers.Private | Modifiers.Final)]
            private long[] tmp;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ZkHash256(byte[] seed, int seedOff)
                : base()
            {
                h0 = new long[4];
                h1 = new long[4];
                s = new long[4];
                tmp = new long[4];
                sd = seed;
                sdOff = seedOff;
                BF256.zero(h0, 0);
                BF256.zero(h1, 0);
                BF256.load(s, 0, seed, seedOff + 64);
                t = BF64.load(seed, seedOff + 96);
            }

            /// <summary>
            /// r0 and r1 are loaded from the seed here, so the seed bytes must be unchanged since
            /// construction.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void finalize(byte[] out_Renamed, int outOff, long[] x, int xOff)
            {
                long[] r0;
                long[] r1;
                long[] result;
                long[] part;
                r0 = new long[4];
                BF256.load(r0, 0, sd, sdOff);
                r1 = new long[4];
                BF256.load(r1, 0, sd, sdOff + 32);
                result = new long[4];
                BF256.mul(result, 0, r0, 0, h0, 0);
                part = new long[4];
                BF256.mul(part, 0, r1, 0, h1, 0);
                BF256.addInPlace(result, 0, part, 0);
                BF256.addInPlace(result, 0, x, xOff);
                BF256.store(out_Renamed, outOff, result, 0);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void update(long[] v, int vOff)
            {
                BF256.mul(tmp, 0, h0, 0, s, 0);
                BF256.add(h0, 0, tmp, 0, v, vOff);
                BF256.mul64(tmp, 0, h1, 0, t);
                BF256.add(h1, 0, tmp, 0, v, vOff);
            }
        }
    }
}
