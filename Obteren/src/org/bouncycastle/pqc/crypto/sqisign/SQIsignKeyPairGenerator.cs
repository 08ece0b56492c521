/*
 * Produces SQIsign key pairs as encoded byte arrays. init must run first: it stores the parameter
 * set and the random source and sets the flag that generateKeyPair checks. generateKeyPair picks a
 * level by comparing the parameter set's reference with the level1, level3 and level5 instances.
 * The matching generateLvl method then runs that level's key generation, builds public key data
 * from the secret curve and hint, and encodes both keys with that level's encoder.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using org.bouncycastle.crypto;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.pqc.crypto.sqisign;
using java.lang;
using java.security;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    [SourceFile("SQIsignKeyPairGenerator.java")]
    public class SQIsignKeyPairGenerator : object, AsymmetricCipherKeyPairGenerator
    {
        private SQIsignParameters @params;

        private SecureRandom random;

        private bool initialized;

        /// <summary>
        /// The public key data gets its own copy of the secret curve, with
        /// isA24ComputedAndNormalized set false on the copy, plus the hint. The secret key encoder
        /// also takes this public data, so the public data must be built before either key is
        /// encoded. Only the byte arrays leave the method, each wrapped with the same parameter
        /// set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private AsymmetricCipherKeyPair generateLvl1()
        {
            SQIsignKeyGenLvl1.KeyPair keyPair = SQIsignKeyGenLvl1.protocolsKeygenFull(random);
            SQIsignPublicKeyData sQIsignPublicKeyData = new SQIsignPublicKeyData();
            EcCurve.copy(sQIsignPublicKeyData.curve, keyPair.sk.curve);
            sQIsignPublicKeyData.curve.isA24ComputedAndNormalized = false;
            sQIsignPublicKeyData.hintPk = keyPair.hintPk;
            byte[] pk = SQIsignEncodeLvl1.publicKeyToBytes(sQIsignPublicKeyData);
            byte[] sk = SQIsignEncodeLvl1.secretKeyToBytes(keyPair.sk, sQIsignPublicKeyData, PrecompLvl1.QUATALG_PINFTY);
            return new AsymmetricCipherKeyPair(new SQIsignPublicKeyParameters(this.@params, pk), new SQIsignPrivateKeyParameters(this.@params, sk));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private AsymmetricCipherKeyPair generateLvl3()
        {
            SQIsignKeyGenLvl3.KeyPair keyPair = SQIsignKeyGenLvl3.protocolsKeygenFull(random);
            SQIsignPublicKeyData sQIsignPublicKeyData = new SQIsignPublicKeyData();
            EcCurve.copy(sQIsignPublicKeyData.curve, keyPair.sk.curve);
            sQIsignPublicKeyData.curve.isA24ComputedAndNormalized = false;
            sQIsignPublicKeyData.hintPk = keyPair.hintPk;
            byte[] pk = SQIsignEncodeLvl3.publicKeyToBytes(sQIsignPublicKeyData);
            // Level 3 takes its quaternion algebra from QuatRepresentIntegerParamsLvl3, the same
            // source SQIsignKeyGenLvl3 uses.
            byte[] sk = SQIsignEncodeLvl3.secretKeyToBytes(keyPair.sk, sQIsignPublicKeyData, QuatRepresentIntegerParamsLvl3.QUATALG_PINFTY);
            return new AsymmetricCipherKeyPair(new SQIsignPublicKeyParameters(this.@params, pk), new SQIsignPrivateKeyParameters(this.@params, sk));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private AsymmetricCipherKeyPair generateLvl5()
        {
            SQIsignKeyGenLvl5.KeyPair keyPair = SQIsignKeyGenLvl5.protocolsKeygenFull(random);
            SQIsignPublicKeyData sQIsignPublicKeyData = new SQIsignPublicKeyData();
            EcCurve.copy(sQIsignPublicKeyData.curve, keyPair.sk.curve);
            sQIsignPublicKeyData.curve.isA24ComputedAndNormalized = false;
            sQIsignPublicKeyData.hintPk = keyPair.hintPk;
            byte[] pk = SQIsignEncodeLvl5.publicKeyToBytes(sQIsignPublicKeyData);
            // Level 5 likewise takes its quaternion algebra from QuatRepresentIntegerParamsLvl5.
            byte[] sk = SQIsignEncodeLvl5.secretKeyToBytes(keyPair.sk, sQIsignPublicKeyData, QuatRepresentIntegerParamsLvl5.QUATALG_PINFTY);
            return new AsymmetricCipherKeyPair(new SQIsignPublicKeyParameters(this.@params, pk), new SQIsignPrivateKeyParameters(this.@params, sk));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SQIsignKeyPairGenerator()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void init(KeyGenerationParameters kgp)
        {
            // The cast throws InvalidCastException for any other KeyGenerationParameters type;
            // calling init again replaces the parameter set and the random source.
            SQIsignKeyGenerationParameters sQIsignKeyGenerationParameters = (SQIsignKeyGenerationParameters)kgp;
            this.@params = sQIsignKeyGenerationParameters.getParameters();
            random = sQIsignKeyGenerationParameters.getRandom();
            initialized = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AsymmetricCipherKeyPair generateKeyPair()
        {
            // Without a prior init, params is unset, so the call stops here rather than reaching
            // the level comparisons.
            if (!initialized)
            {
                IllegalStateException ex = new IllegalStateException("SQIsign key pair generator not initialized");
                throw ex;
            }

            // Matching is by reference, so only the three static instances are recognised; any
            // other object, including null, falls through to the exception below.
            if ((object)this.@params == (object)SQIsignParameters.level1)
            {
                return generateLvl1();
            }

            if ((object)this.@params == (object)SQIsignParameters.level3)
            {
                return generateLvl3();
            }

            if ((object)this.@params == (object)SQIsignParameters.level5)
            {
                return generateLvl5();
            }

            IllegalStateException ex2 = new IllegalStateException(new StringBuilder().append("Unknown SQIsign parameter set: ").append((object)this.@params).toString());
            throw ex2;
        }
    }
}
