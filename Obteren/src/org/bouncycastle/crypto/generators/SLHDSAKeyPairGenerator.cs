/*
 * Generates SLH-DSA key pairs by drawing three random seeds, each as long as the parameter set's
 * n, and handing them to the SLH-DSA engine, which builds the pair. init must run before
 * generateKeyPair or internalGenerateKeyPair, because both read the stored parameters and the
 * random draw needs the stored source.
 */
namespace org.bouncycastle.crypto.generators
{
    [global::IKVM.Attributes.SourceFile("org/bouncycastle/crypto/generators/SLHDSAKeyPairGenerator.java")]
    public class SLHDSAKeyPairGenerator : global::java.lang.Object, global::org.bouncycastle.crypto.AsymmetricCipherKeyPairGenerator
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private byte[] sec_rand(int z)
        {
            byte[] _key = new byte[z];
            random.nextBytes(_key);
            return _key;
        }

        private global::java.security.SecureRandom random;

        private global::org.bouncycastle.crypto.@params.SLHDSAParameters parameters;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SLHDSAKeyPairGenerator() : base()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void init(global::org.bouncycastle.crypto.KeyGenerationParameters kgp)
        {
            random = kgp.getRandom();
            // The cast requires SLH-DSA key-generation parameters; any other
            // KeyGenerationParameters type fails here, after random has already been replaced.
            parameters = ((global::org.bouncycastle.crypto.@params.SLHDSAKeyGenerationParameters)kgp).getParameters();
            // The registrar check uses the set's classical security strength, so a policy that
            // forbids it makes init throw.
            global::org.bouncycastle.crypto.CryptoServicesRegistrar.checkConstraints(new global::org.bouncycastle.crypto.constraints.DefaultServiceProperties("SLH-DSAKeyGen", parameters.getClassicalSecurityStrength(), parameters, global::org.bouncycastle.crypto.CryptoServicePurpose.KEYGEN));
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::org.bouncycastle.crypto.AsymmetricCipherKeyPair internalGenerateKeyPair(byte[] skSeed, byte[] skPrf, byte[] pkSeed)
        {
            return global::org.bouncycastle.crypto.signers.slhdsa.SLHDSAEngine.implGenerateKeyPair(parameters, skSeed, skPrf, pkSeed);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::org.bouncycastle.crypto.AsymmetricCipherKeyPair generateKeyPair()
        {
            byte[] skSeed = sec_rand(parameters.getN());
            byte[] skPrf = sec_rand(parameters.getN());
            byte[] pkSeed = sec_rand(parameters.getN());
            global::org.bouncycastle.crypto.AsymmetricCipherKeyPair rslt = global::org.bouncycastle.crypto.signers.slhdsa.SLHDSAEngine.implGenerateKeyPair(parameters, skSeed, skPrf, pkSeed);

            // Only the two secret seeds are zeroed once the engine has returned; pkSeed is left as
            // it is.
            global::org.bouncycastle.util.Arrays.clear(skSeed);
            global::org.bouncycastle.util.Arrays.clear(skPrf);
            return rslt;
        }
    }
}
