/*
 * Creates FAEST key pairs: init stores a parameter set and a random source, then each
 * generateKeyPair call draws a random key and input, runs Faest.owf to get the output, and packs
 * those bytes into public and private key objects. init must run first, or generateKeyPair throws
 * IllegalStateException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using java.io;
using java.security;
using org.bouncycastle.crypto;
using org.bouncycastle.crypto.engines;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.util;

namespace org.bouncycastle.pqc.crypto.faest {
    [SourceFileAttribute((string)null)]
    public class FaestKeyPairGenerator : java.lang.Object, AsymmetricCipherKeyPairGenerator {
        private FaestParameters @params;
        private SecureRandom random;
        private bool initialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FaestKeyPairGenerator() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void init(KeyGenerationParameters kgp) {
            // Any other KeyGenerationParameters subtype fails this cast with an exception, leaving
            // the generator uninitialized.
            FaestKeyGenerationParameters a = (FaestKeyGenerationParameters)kgp;
            @params = a.getParameters();
            random = a.getRandom();
            initialized = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AsymmetricCipherKeyPair generateKeyPair() {
            if (!initialized) {
                string i = "FAEST key pair generator not initialized";
                throw new java.lang.IllegalStateException(i);
            }
            else {
                int lambdaBytes = @params.getLambdaBytes();
                int owfInputSize = @params.getOwfInputSize();
                int owfOutputSize = @params.getOwfOutputSize();

                byte[] owfKey = new byte[lambdaBytes];
                // Redraws the whole key until byte 0 does not have both low bits set: a first byte
                // of 0x07 is rejected, while 0x06 or 0x05 is kept.
                do {
                    random.nextBytes(owfKey);
                } while ((owfKey[0] & 3) == 3);

                byte[] owfInput = new byte[owfInputSize];
                random.nextBytes(owfInput);

                byte[] owfOutput = new byte[owfOutputSize];
                Faest.owf(owfKey, owfInput, owfOutput, @params);

                // The public key is the input followed by the output; for faest_128s that is 16 +
                // 16 = 32 bytes, equal to getPkSize.
                byte[] pk = new byte[@params.getPkSize()];
                java.lang.System.arraycopy(owfInput, 0, pk, 0, owfInputSize);
                java.lang.System.arraycopy(owfOutput, 0, pk, owfInputSize, owfOutputSize);

                // The private key is the input followed by the key, the layout that
                // FaestPrivateKeyParameters.getOwfInput and getOwfKey split apart; for faest_192s
                // that is 16 + 24 = 40 bytes.
                byte[] sk = new byte[@params.getSkSize()];
                java.lang.System.arraycopy(owfInput, 0, sk, 0, owfInputSize);
                java.lang.System.arraycopy(owfKey, 0, sk, owfInputSize, lambdaBytes);

                return new AsymmetricCipherKeyPair(new FaestPublicKeyParameters(@params, pk), new FaestPrivateKeyParameters(@params, sk));
            }
        }
    }
}
