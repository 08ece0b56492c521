using System;

using org.bouncycastle.crypto;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.crypto.generators;
using org.bouncycastle.crypto.paddings;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util;

using SecureRandom = java.security.SecureRandom;
using Arrays = org.bouncycastle.util.Arrays;
using ECPoint = org.bouncycastle.math.ec.ECPoint;
using Fp12 = org.bouncycastle.math.ec.sm9.Fp12;
using IllegalArgumentException = java.lang.IllegalArgumentException;
using IllegalStateException = java.lang.IllegalStateException;

namespace org.bouncycastle.crypto.engines
{
    public class SM9Engine
        : java.lang.Object
    {
        // The total number of bytes output on top of the encrypted message. The
        // layout is:
        //
        //   C1 (64 bytes, x || y of a G1 point) | C3 (32 bytes) | C2
        //
        // where C2 = M XOR the first |M| bytes of the KDF stream, or, in
        // SM4 mode, C2 = SM4/PKCS#7(M) keyed with the first 16 bytes of the
        // KDF stream, and is a positive multiple of 16.
        private const int K2_LEN = 32;  // SM3 digest output.

        // KDF mask length ceiling, in bytes, so that (K1 + K2) in bits still
        // fits an int.
        private const int MAX_K1_LEN = int.MaxValue / 8 - K2_LEN;

        /// <summary>
        /// This is both the SM4 key length and the SM4 block size.
        /// </summary>
        private const int SM4_K1_LEN = 16;

        // The encryption ephemeral k2 is drawn uniformly from [1, N-1] and is
        // redrawn when the derived mask is all zero. At most this many draws
        // are made before encryption fails.
        private const int MAX_REDRAWS = 128;

        // The mode of operation for the engine.
        public sealed class Mode
            : java.lang.Object
        {
            // C2 is the message XORed with the KDF stream.
            public static readonly SM9Engine.Mode STREAM = new SM9Engine.Mode();
            // C2 is the message encrypted with SM4 and PKCS#7 padding.
            public static readonly SM9Engine.Mode SM4 = new SM9Engine.Mode();

            private Mode()
            {
            }
        }

        // ---------------------------------------------------------------
        // Mode of operation
        // ---------------------------------------------------------------
        private readonly Mode mode;

        // Encryption state.
        private bool forEncryption;
        private SM9EncPublicKeyParameters recipient;
        private SM9EncPrivateKeyParameters userKey;

        // Optional caller-supplied random source, see init().
        private SecureRandom random;

        /// <summary>
        /// The mode is fixed for the engine's lifetime. Ciphertext made in one mode can only be
        /// decrypted by an engine built with the same mode.
        /// </summary>
        public SM9Engine(Mode smem)
        {
            if (smem == null)
            {
                throw new IllegalArgumentException("mode cannot be null");
            }

            this.mode = smem;
        }

        /// <summary>
        /// With no argument, the engine defaults to SM4 mode.
        /// </summary>
        public SM9Engine()
            : this(SM9Engine.Mode.SM4)
        {
        }

        /**
         * Initialise the engine.
         *
         * For encryption pass {@code new SM9EncPublicKeyParameters(params, identity)}
         * or, to supply your own random source,
         * {@code new ParametersWithRandom(publicKey, secureRandom)} (a null source
         * means the registry default). For decryption pass the
         * {@link SM9EncPrivateKeyParameters} user key.
         */
        public virtual void init(bool b, CipherParameters cp)
        {
            // Every init clears the recipient, user key and random source, so state left from an
            // earlier encrypt or decrypt initialisation cannot carry into the next use.
            var encrypt = b;

            // Prepare for re-use.
            this.recipient = null;
            this.userKey = null;
            this.random = null;

            forEncryption = encrypt;
            if (encrypt)
            {
                SecureRandom r = null;
                var cipherParameters = cp;
                // A ParametersWithRandom wrapper supplies the random source and is unwrapped to
                // reach the recipient key. A plain key leaves r null, which falls through to the
                // registry default.
                if (cp is ParametersWithRandom parametersWithRandom)
                {
                    r = parametersWithRandom.getRandom();
                    cipherParameters = parametersWithRandom.getParameters();
                }

                if (!(cipherParameters is SM9EncPublicKeyParameters recipientKeyParameters))
                {
                    throw new IllegalArgumentException(
                        "SM9 encryption requires an SM9EncPublicKeyParameters recipient key");
                }

                // A key-exchange public key carries the exchange HID (0x02).
                if ((sbyte)recipientKeyParameters.getHid() == 2)
                {
                    throw new IllegalArgumentException(
                        "SM9 encryption requires an encryption recipient key, not a key-exchange key under HID_EXCHANGE (0x02)");
                }

                // The source is resolved once at init, and every k2 draw in encrypt uses it.
                this.random = CryptoServicesRegistrar.getSecureRandom(r);

                this.recipient = recipientKeyParameters;
            }
            else
            {
                if (!(cp is SM9EncPrivateKeyParameters decryptionKeyParameters))
                {
                    throw new IllegalArgumentException(
                        "SM9 decryption requires an SM9EncPrivateKeyParameters user key");
                }

                // Key-exchange keys are refused for decryption.
                if (decryptionKeyParameters.isExchangeKey())
                {
                    throw new IllegalArgumentException(
                        "SM9 decryption requires an encryption user key, not a key-exchange key");
                }

                decryptionKeyParameters.recordUsage(2);
                this.userKey = decryptionKeyParameters;
                this.recipient = null;
                this.random = null;
            }
        }

        /**
         * @inheritDoc
         */
        public virtual int getOutputSize(int i)
        {
            // An engine counts as initialised when either key is set. Each branch of init sets
            // exactly one of them.
            if (recipient == null && userKey == null)
            {
                throw new IllegalStateException("SM9 engine not initialised");
            }

            if (i < 0)
            {
                throw new IllegalArgumentException("inputLen cannot be negative");
            }

            if (forEncryption)
            {
                // Both halves are computed in 64-bit arithmetic so that i values
                // near Int32.MaxValue cannot wrap into a negative size that the
                // caller would mistake for a sane buffer length. SM4 mode pads
                // the input with PKCS#7 and may add a full block of padding.
                long inputSize = (mode == Mode.SM4) ? (long)(((ulong)i >> 4) + 1) << 4 : i;
                // The 96 bytes are C1 (64) plus C3 (32). In SM4 mode a 20-byte input pads to 32,
                // so the result is 128; a 32-byte input gains a full padding block and pads to 48,
                // so the result is 144.
                long outputSize = 96 + inputSize;
                if (outputSize > int.MaxValue)
                {
                    throw new IllegalArgumentException(
                        "SM9 output for " + i + " bytes does not fit an array");
                }
                return (int)outputSize;
            }

            // For decryption this is the C2 length, 96 bytes less than the input. In SM4 mode it
            // is an upper bound, because padding is only removed during decryption. Inputs shorter
            // than 96 give 0.
            return java.lang.Math.max(0, i - 96);
        }

        /**
         * @inheritDoc
         */
        public virtual byte[] processBlock(byte[] barr, int i1, int i2)
        {
            // The bounds check is written as i1 > Length - i2 so that i1 + i2 cannot overflow int.
            if (i1 < 0 || i2 < 0 || i1 > barr.Length - i2)
            {
                throw new DataLengthException("input buffer too short");
            }

            // The input is worked on as a private copy, so the caller's buffer is never read again
            // or wiped.
            var bytesIn = new byte[i2];
            Array.Copy(barr, i1, bytesIn, 0, i2);

            // Encrypt (bytesIn is transient, scrubbed in both outcomes).
            if (forEncryption)
            {
                if (recipient == null)
                {
                    throw new IllegalStateException("SM9 engine not initialised for encryption");
                }

                try
                {
                    return encrypt(bytesIn);
                }
                finally
                {
                    Arrays.clear(bytesIn);
                }
            }

            // Decrypt.
            if (userKey == null)
            {
                throw new IllegalStateException("SM9 engine not initialised for decryption");
            }

            return decrypt(bytesIn);
        }

        // ---------------------------------------------------------------
        // Encryption
        // ---------------------------------------------------------------
        private byte[] encrypt(byte[] m)
        {
            // Stream-mode C2 is exactly |M| bytes long. An empty message would leave a zero-length
            // mask that the all-zero check could never reject.
            if (mode == Mode.STREAM && m.Length == 0)
            {
                // An empty message would need an empty stream mask; refuse it.
                throw new InvalidCipherTextException("SM9 stream mode cannot encrypt an empty message");
            }

            var mpk = recipient.getMasterPublicKey();
            var identity = recipient.getIdentity();
            var ppubE = mpk.pairingWithP2();
            var order = SM9Curve.rze;

            // K1 is the plaintext length in STREAM mode and the 16-byte SM4
            // key length in SM4 mode.
            var k1Len = mode != Mode.SM4 ? m.Length : SM4_K1_LEN;

            // MAX_K1_LEN is 268435455 - 32 = 268435423. At that length (K1 + 32) * 8 = 2147483640,
            // which still fits an int bit count for the KDF.
            if ((long)k1Len > MAX_K1_LEN)
            {
                throw new InvalidCipherTextException(
                    "SM9 message too long for the stream mode KDF");
            }

            // SM4 mode is 16-byte blocks with a full padding block, so only
            // plaintext lengths whose ciphertext still fits an array may start
            // an ephemeral draw.
            // This repeats the getOutputSize arithmetic in 64 bits. It fails before any ephemeral
            // is drawn, so no pairing work is wasted on a message whose ciphertext could not be
            // allocated.
            if (mode == Mode.SM4 && 96L + (((long)m.Length >> 4) + 1L << 4) > int.MaxValue)
            {
                throw new InvalidCipherTextException(
                    "SM9 message too long for an SM4-mode ciphertext to fit an array");
            }

            // Each pass is independent. Any key material from a rejected pass is cleared before
            // the next draw.
            for (var i = 0; i < MAX_REDRAWS; i++)
            {
                // Draw the ephemeral secret exponent k2 from [1, N-1].
                var k2 = BigIntegers.createRandomBigInteger(order.bitLength(), random);
                // createRandomBigInteger returns values in [0, 2^bitLength). Both zero and values
                // of N or above are rejected by redrawing rather than reducing mod N, so k2 is
                // uniform over [1, N-1].
                if (k2.signum() == 0 || k2.compareTo(order) >= 0)
                {
                    continue;
                }

                // C1 = k2 * Q_B for the recipient identity and HID.
                ECPoint c1;
                try
                {
                    // A failure to build the recipient point is reported as a cipher error,
                    // matching the exception type used elsewhere in encrypt.
                    c1 = mpk.multiplyRecipientPoint(identity, (byte)recipient.getHid(), k2);
                }
                catch (IllegalArgumentException e)
                {
                    throw new InvalidCipherTextException(e.Message);
                }
                // The pairing base is fixed per master key, so only this exponentiation depends on
                // k2.
                var ppubA = ppubE.powSecureFixedBase(k2);

                var xc1Raw = SM9Curve.g1ToBytes(c1);

                // K = KDF(C1 || w || IDB, K1 + 256 bits)
                var ct = kdf(xc1Raw, ppubA, identity, (k1Len + K2_LEN) * 8);
                var k1 = Arrays.copyOfRange(ct, 0, k1Len);
                var k2b = Arrays.copyOfRange(ct, k1Len, k1Len + K2_LEN);

                // An all-zero mask requires a fresh ephemeral.
                if (Arrays.areAllZeroes(k1, 0, k1Len))
                {
                    Arrays.clear(ct);
                    Arrays.clear(k1);
                    Arrays.clear(k2b);
                    continue;
                }

                try
                {
                    // C2 = M xor (first |M| bytes of the KDF stream), or - in SM4 mode -
                    // SM4(key = first 16 bytes of the KDF stream, M padded with PKCS#7).
                    var c2 = mode != Mode.SM4 ? xor(m, k1) : sm4(true, k1, m);

                    // C3 = MAC(K2, C2)
                    var c3 = mac(k2b, c2);

                    // The output order is C1 || C3 || C2. decrypt splits the input at offsets 64
                    // and 96 on the assumption of this same layout.
                    return Arrays.concatenate(xc1Raw, c3, c2);
                }
                finally
                {
                    Arrays.clear(ct);
                    Arrays.clear(k1);
                    Arrays.clear(k2b);
                }
            }

            throw new InvalidCipherTextException(
                "SM9 encryption could not draw a usable ephemeral");
        }

        // ---------------------------------------------------------------
        // Decryption
        // ---------------------------------------------------------------
        private byte[] decrypt(byte[] cipherTextIn)
        {
            // 96 bytes is the fixed C1 + C3 prefix. Anything shorter cannot be split.
            if (cipherTextIn.Length < 96)
            {
                throw new InvalidCipherTextException("SM9 ciphertext too short");
            }

            // An empty C2 carries no stream-mode message.
            if (mode == Mode.STREAM && cipherTextIn.Length == 96)
            {
                throw new InvalidCipherTextException("SM9 stream-mode ciphertext has an empty C2");
            }

            // An SM4-mode encryption always produces a whole number of 16-byte
            // blocks; reject any other C2 length before bothering with pairing.
            if (mode == Mode.SM4 && (cipherTextIn.Length == 96 || ((cipherTextIn.Length - 96) % SM4_K1_LEN) != 0))
            {
                throw new InvalidCipherTextException(
                    "SM9 SM4-mode ciphertext has a C2 length that is not a positive multiple of 16");
            }

            // Parse C1 = (x1, y1) into an ECPoint. C1 is attacker-controlled,
            // so a parse failure is a ciphertext error.
            ECPoint c1;
            try
            {
                // The point is parsed from offset 0 and takes the first 64 bytes.
                c1 = SM9Curve.g1FromBytes(cipherTextIn, 0);
            }
            catch (IllegalArgumentException e)
            {
                throw new InvalidCipherTextException("invalid SM9 ciphertext point C1", e);
            }

            // Ensure point is in G1.
            if (c1.isInfinity() || !c1.isValid())
            {
                throw new InvalidCipherTextException("invalid SM9 ciphertext point C1");
            }

            // The KDF input uses the re-encoded point instead of the raw input bytes, so it
            // matches what g1ToBytes produced at encryption time.
            var xc1Raw = SM9Curve.g1ToBytes(c1);

            // Split C1 || C3 || C2
            var c3 = Arrays.copyOfRange(cipherTextIn, 64, 96);
            var c2 = Arrays.copyOfRange(cipherTextIn, 96, cipherTextIn.Length);

            // K1 is |C2| in stream mode and the 16-byte SM4 key length in SM4 mode.
            var k1Len = mode != Mode.SM4 ? c2.Length : SM4_K1_LEN;

            if ((long)k1Len > MAX_K1_LEN)
            {
                throw new InvalidCipherTextException(
                    "SM9 ciphertext too long for the stream mode KDF");
            }

            // K = KDF(C1 || e(C1, de) || IDB, K1 + 256 bits)
            var gr = SM9Pairing.pairing(c1, userKey.getPrivatePoint());
            var ct = kdf(xc1Raw, gr, userKey.getIdentity(), (k1Len + K2_LEN) * 8);
            var k1 = Arrays.copyOfRange(ct, 0, k1Len);
            var k2 = Arrays.copyOfRange(ct, k1Len, k1Len + K2_LEN);
            try
            {
                // Check the mask before unmasking C2; C3 is compared in constant time.
                var maskInvalid = Arrays.areAllZeroes(k1, 0, k1Len) ? 1 : 0;

                // Check C3.
                var macOut = mac(k2, c2);
                // If this comparison is replaced with an early-exit compare, the time taken would
                // depend on where the first differing byte falls.
                var macInvalid = !Arrays.constantTimeAreEqual(c3, macOut) ? 1 : 0;
                Arrays.clear(macOut);

                if ((maskInvalid | macInvalid) != 0)
                {
                    throw new InvalidCipherTextException("SM9 MAC check failed");
                }

                // M = C2 xor (first |C2| bytes of the KDF stream), or - in SM4
                // mode - SM4-decrypt C2 (key = first 16 bytes of the KDF
                // stream) and strip the PKCS#7 padding.
                return mode != Mode.SM4 ? xor(c2, k1) : sm4(false, k1, c2);
            }
            finally
            {
                Arrays.clear(ct);
                Arrays.clear(k1);
                Arrays.clear(k2);
            }
        }

        // ---------------------------------------------------------------
        // SM4 with PKCS#7 padding, key = first 16 bytes of the KDF stream.
        // Used by the SM4-mode encrypt/decrypt paths.
        // ---------------------------------------------------------------
        private static byte[] sm4(bool encrypt, byte[] key, byte[] input)
        {
            var encryptInt = encrypt ? 1 : 0;

            // SM4 keys are 16 bytes; the caller's SM9Sm3-sourced K1 is exactly that.
            var keyParameter = new KeyParameter(key);
            byte[] result = null;
            byte[] output = null;
            try
            {
                // PKCS#7 always adds between 1 and 16 bytes on encryption. On decryption it
                // rejects bad padding with InvalidCipherTextException from doFinal.
                var padded = new PaddedBufferedBlockCipher(new SM4Engine(), new PKCS7Padding());
                padded.init(encryptInt != 0, keyParameter);

                result = new byte[padded.getOutputSize(input.Length)];
                var n = padded.processBytes(input, 0, input.Length, result, 0);
                n += padded.doFinal(result, n);

                // getOutputSize over-allocates on decryption because the padding length is not
                // known in advance. In that case the plaintext is copied into an exact-length
                // array.
                output = n != result.Length ? Arrays.copyOfRange(result, 0, n) : result;
                return output;
            }
            finally
            {
                // This wipes the key array held by KeyParameter, whether or not it shares storage
                // with the caller's k1. The caller also clears k1 itself.
                Arrays.clear(keyParameter.getKey());
                // The oversized working buffer is wiped only when it is not the array being
                // returned.
                if (result != output)
                {
                    Arrays.clear(result);
                }
            }
        }

        /// <summary>
        /// This is SM3(C2 || K2), a 32-byte digest. The data comes before the key, and encrypt and
        /// decrypt both rely on that same order.
        /// </summary>
        private static byte[] mac(byte[] key, byte[] data)
        {
            var digest = new org.bouncycastle.crypto.digests.SM3Digest();
            digest.update(data, 0, data.Length);
            digest.update(key, 0, key.Length);

            var kp = new byte[K2_LEN];
            digest.doFinal(kp, 0);

            return kp;
        }

        /// <summary>
        /// The output length follows x. Callers always pass a y of the same length, namely the
        /// stream-mode K1 that was sized to the message or C2.
        /// </summary>
        private static byte[] xor(byte[] x, byte[] y)
        {
            var output = new byte[x.Length];
            for (var i = 0; i < x.Length; i++)
            {
                output[i] = (byte)((int)x[i] ^ (int)y[i]);
            }

            return output;
        }

        /// <summary>
        /// The KDF input order C1 || w || ID must be identical on both sides. Encryption passes the
        /// ephemeral pairing power and decryption passes e(C1, de), which are expected to be the
        /// same GT element.
        /// </summary>
        private static byte[] kdf(byte[] xc1Raw, Fp12 g, byte[] id, int kLen)
        {
            var gEncoded = SM9Pairing.toBytes(g);

            // KDF(xC1 || yC1 || GT || IDB, kLen)
            var kdfInput = Arrays.concatenate(xc1Raw, gEncoded, id);
            try
            {
                return SM9Sm3.kdf(kdfInput, kLen);
            }
            finally
            {
                // The concatenated input holds the encoded GT element, so both it and its encoding
                // are wiped once the KDF output has been produced.
                Arrays.clear(kdfInput);
                Arrays.clear(gEncoded);
            }
        }
    }
}
