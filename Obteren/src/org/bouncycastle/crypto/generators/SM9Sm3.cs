/*
 * Implements SM3-based derivations for SM9: a key derivation function producing a requested number
 * of bytes, and hash-to-range functions h1 and h2 that map data to an integer from 1 to n − 1.
 * Both go through counterHash, which absorbs the input once, then finalizes copies of that state
 * followed by a 32-bit big-endian counter starting at 1 and concatenates the outputs.
 */
using System;
using IKVM.Runtime;
using org.bouncycastle.util;

namespace org.bouncycastle.crypto.generators
{
    [global::IKVM.Attributes.SourceFile("org/bouncycastle/crypto/generators/SM9Sm3.java")]
    public class SM9Sm3 : global::java.lang.Object
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] kdf(byte[] z, int klenBits)
        {
            // klenBits must be positive and divisible by 8; 0 or 12 is rejected.
            if (klenBits <= 0 || klenBits % 8 != 0)
            {
                throw new global::java.lang.IllegalArgumentException("klenBits must be a positive whole number of bytes");
            }

            global::System.Int32 klenBytes = klenBits / 8;

            global::org.bouncycastle.crypto.digests.SM3Digest sm3 = new global::org.bouncycastle.crypto.digests.SM3Digest();
            sm3.update(z, 0, z.Length);

            byte[] key = new byte[klenBytes];
            // Example: klenBits 520 gives 65 bytes, filled by the full outputs for counters 1 and
            // 2 and the first byte of counter 3's output.
            counterHash(sm3, key);
            return key;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void counterHash(global::org.bouncycastle.crypto.digests.SM3Digest baseDigest, byte[] block)
        {
            // Saves the absorbed prefix so each round can restart from it.
            global::org.bouncycastle.crypto.digests.SM3Digest stateDigest = new global::org.bouncycastle.crypto.digests.SM3Digest(baseDigest);

            int c = 1;
            for (int offset = 0; offset < block.Length; offset += baseDigest.getDigestSize(), ++c)
            {
                baseDigest.reset(stateDigest);

                baseDigest.update((byte)((c >> 24) & 0xFF));
                baseDigest.update((byte)((c >> 16) & 0xFF));
                baseDigest.update((byte)((c >> 8) & 0xFF));
                baseDigest.update((byte)(c & 0xFF));

                // A final block shorter than the 32-byte digest is hashed into a scratch buffer,
                // only its leading bytes are copied, and the buffer is zeroed.
                if (block.Length - offset >= baseDigest.getDigestSize())
                {
                    baseDigest.doFinal(block, offset);
                }
                else
                {
                    byte[] buf = new byte[baseDigest.getDigestSize()];
                    baseDigest.doFinal(buf, 0);
                    ByteCodeHelper.arraycopy_primitive_1(buf, 0, block, offset, block.Length - offset);
                    Arrays.clear(buf);
                }
            }

            // Overwrites the saved copy with a fresh state so the absorbed input is not kept in
            // it.
            stateDigest.reset(new global::org.bouncycastle.crypto.digests.SM3Digest());
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static global::java.math.BigInteger hash(byte hid, byte[] data, global::java.math.BigInteger n)
        {
            global::System.Int32 hashId = hid & 0xFF;
            // An n below 2 is refused because n − 1 would be zero and the final mod could not be
            // taken.
            if (n.compareTo(global::java.math.BigInteger.valueOf(2L)) < 0)
            {
                throw new global::java.lang.IllegalArgumentException("n must be at least 2");
            }
            
            int bits = n.pow(5).subtract(global::java.math.BigInteger.ONE).bitLength();
            // The byte length is ceil(bits / 32); any 256-bit n gives n^5 − 1 of 1276 to 1280
            // bits, and so 40 bytes.
            var length = (int)(((uint)bits + 31) / 32);

            global::org.bouncycastle.crypto.digests.SM3Digest sm3 = new global::org.bouncycastle.crypto.digests.SM3Digest();
            sm3.update((byte)hashId);
            sm3.update(data, 0, data.Length);

            byte[] ha = new byte[length];
            counterHash(sm3, ha);

            global::java.math.BigInteger v = new global::java.math.BigInteger(1, ha);
            // Reducing mod n − 1 and adding 1 maps the output onto 1 to n − 1; for n = 2 the
            // result is always 1.
            return v.mod(n.subtract(global::java.math.BigInteger.ONE)).add(global::java.math.BigInteger.ONE);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static global::java.math.BigInteger h1(byte[] data, global::java.math.BigInteger n) => hash(0x01, data, n);

        /// <summary>
        /// Same computation as h1 but with prefix byte 0x02.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Obsolete]
        [global::java.lang.Deprecated]
        public static global::java.math.BigInteger h2(byte[] data, global::java.math.BigInteger n) => hash(0x02, data, n);

        /// <summary>
        /// Private, so the class, which has only static members, cannot be instantiated from
        /// outside.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private SM9Sm3() : base()
        {
        }
    }
}
