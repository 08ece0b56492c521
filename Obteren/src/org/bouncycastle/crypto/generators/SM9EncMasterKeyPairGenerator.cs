/*
 * Generates an SM9 encryption master key pair by rejection sampling a private value d from 1 to
 * SM9Curve.rze − 1, then deriving the public key from the private-key parameters built on d. init
 * only stores the random source.
 */
namespace org.bouncycastle.crypto.generators
{
    [global::IKVM.Attributes.SourceFile("org/bouncycastle/crypto/generators/SM9EncMasterKeyPairGenerator.java")]
    public class SM9EncMasterKeyPairGenerator : global::java.lang.Object, global::org.bouncycastle.crypto.AsymmetricCipherKeyPairGenerator
    {
        /// <summary>
        /// Caps how many candidate values are drawn before generation gives up.
        /// </summary>
        private const global::System.Int32 MAX_REDRAWS = 128;
        private global::java.security.SecureRandom random;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SM9EncMasterKeyPairGenerator() : base()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void init(global::org.bouncycastle.crypto.KeyGenerationParameters kgp)
        {
            random = kgp.getRandom();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::org.bouncycastle.crypto.AsymmetricCipherKeyPair generateKeyPair()
        {
            // The registrar supplies a default source when none was stored.
            global::java.security.SecureRandom random = global::org.bouncycastle.crypto.CryptoServicesRegistrar.getSecureRandom(this.random);
            global::java.math.BigInteger n = global::org.bouncycastle.math.ec.sm9.SM9Curve.rze;
            global::System.Int32 redraws = 0;
            global::java.math.BigInteger d;
            do
            {
                // The check runs before each draw, so at most 128 draws happen and the 129th pass
                // throws.
                if (redraws++ == MAX_REDRAWS)
                {
                    throw new global::java.lang.IllegalStateException("SM9 master key generation could not draw a usable key");
                }

                // Draws below 2 to the bit length of n; since n is at least half that bound,
                // roughly half or more of the draws are accepted.
                d = global::org.bouncycastle.util.BigIntegers.createRandomBigInteger(n.bitLength(), random);
            }
            while (d.signum() == 0 || d.compareTo(n) >= 0);
            global::org.bouncycastle.crypto.@params.SM9EncMasterPrivateKeyParameters privateKey = new global::org.bouncycastle.crypto.@params.SM9EncMasterPrivateKeyParameters(d);
            // The pair lists the public parameters first and the private parameters second.
            return new global::org.bouncycastle.crypto.AsymmetricCipherKeyPair(privateKey.getPublicKeyParameters(), privateKey);
        }
    }
}
