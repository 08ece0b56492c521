/*
 * Exposes SM9 key encapsulation through javax.crypto.KeyGenerator. A KEMGenerateSpec sets up
 * encapsulation to a recipient's SM9 encryption public key, and a KEMExtractSpec sets up
 * decapsulation with a user private key, building the extractor once. All checks run in
 * engineInit, which clears every field first and assigns all four together only after the checks
 * pass. After a failed init, engineGenerateKey therefore throws instead of using stale state.
 * engineGenerateKey branches on whichever spec is set, returns a SecretKeyWithEncapsulation and
 * wipes its working copy of the raw secret.
 */
namespace org.bouncycastle.jcajce.provider.asymmetric.sm9
{
    #region Namespace Imports
    
    using global::System;
    using global::org.bouncycastle.crypto;
    using global::org.bouncycastle.crypto.@params;
    using global::org.bouncycastle.crypto.kems;
    using global::org.bouncycastle.jcajce.spec;

    #endregion
    
    public class SM9KEMKeyGeneratorSpi : global::javax.crypto.KeyGeneratorSpi
    {
        static SM9KEMKeyGeneratorSpi()
        {
            // KDF3 over SHA-256 is the only explicit KDF identifier engineInit accepts; a null
            // identifier is also accepted.
            global::org.bouncycastle.jcajce.provider.asymmetric.sm9.SM9KEMKeyGeneratorSpi.DEFAULT_KDF = new global::org.bouncycastle.asn1.x509.AlgorithmIdentifier(global::org.bouncycastle.asn1.x9.X9ObjectIdentifiers.id_kdf_kdf3, new global::org.bouncycastle.asn1.x509.AlgorithmIdentifier(global::org.bouncycastle.asn1.nist.NISTObjectIdentifiers.id_sha256));
        }
        #region Fields
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        private static global::org.bouncycastle.asn1.x509.AlgorithmIdentifier DEFAULT_KDF;
        
        private global::org.bouncycastle.jcajce.spec.KEMGenerateSpec genSpec;
        
        private global::org.bouncycastle.jcajce.spec.KEMExtractSpec extSpec;
        
        private global::org.bouncycastle.crypto.kems.SM9KEMExtractor extractor;
        
        private global::java.security.SecureRandom random;
        #endregion
        #region Constructors
        
        /// <summary>
        /// Called first in every engineInit overload, so any rejected or failed init leaves both
        /// specs null and engineGenerateKey throws IllegalStateException.
        /// </summary>
        private void uninitialise()
        {
            this.genSpec = null;
            this.extSpec = null;
            this.extractor = null;
            this.random = null;
        }
        #endregion

        #region Methods
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SM9KEMKeyGeneratorSpi() : 
                base()
        {
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Protected)]
        protected internal override void engineInit(global::java.security.SecureRandom sr)
        {
            // Without a spec there is no recipient key or private key to work with, so the
            // generator is cleared and the call is refused.
            this.uninitialise();
            throw new global::java.lang.UnsupportedOperationException("SM9-KEM requires a KEMGenerateSpec or KEMExtractSpec");
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Protected)]
        protected internal override void engineInit(int i, global::java.security.SecureRandom sr)
        {
            this.uninitialise();
            throw new global::java.lang.UnsupportedOperationException("SM9-KEM requires a KEMGenerateSpec or KEMExtractSpec");
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Protected)]
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.security.InvalidAlgorithmParameterException" })]
        protected internal override void engineInit(global::java.security.spec.AlgorithmParameterSpec aps, global::java.security.SecureRandom sr)
        {
            // Clearing first means a later exception in this method cannot leave the previous
            // configuration active.
            this.uninitialise();
            global::org.bouncycastle.jcajce.spec.KEMGenerateSpec gen;
            global::org.bouncycastle.jcajce.spec.KEMExtractSpec ext;
            if (aps is global::org.bouncycastle.jcajce.spec.KEMGenerateSpec)
            {
                gen = (global::org.bouncycastle.jcajce.spec.KEMGenerateSpec)aps;
                ext = null;
                // Type check before any later cast; a key of another type, or a null key, is
                // rejected here with InvalidAlgorithmParameterException.
                if (!(gen.getPublicKey() is global::org.bouncycastle.jcajce.provider.asymmetric.sm9.BCSM9EncPublicKey))
                    throw new global::java.security.InvalidAlgorithmParameterException("SM9-KEM encapsulation requires the recipient's SM9EncUserPublicKey, from SM9EncMasterPublicKey.getUserPublicKey(identity)");
            }
            else if (aps is global::org.bouncycastle.jcajce.spec.KEMExtractSpec)
            {
                ext = (global::org.bouncycastle.jcajce.spec.KEMExtractSpec)aps;
                gen = null;
                // Same type guard for decapsulation; it also protects the casts in the destroyed,
                // exchange-key and extractor steps below.
                if (!(ext.getPrivateKey() is global::org.bouncycastle.jcajce.provider.asymmetric.sm9.BCSM9EncPrivateKey))
                    throw new global::java.security.InvalidAlgorithmParameterException("SM9-KEM decapsulation requires the recipient's SM9EncUserPrivateKey, the KEM / decryption key from the KGC");
                // A destroyed private key is refused at init rather than failing later inside the
                // extractor.
                if (((global::org.bouncycastle.jcajce.provider.asymmetric.sm9.BCSM9EncPrivateKey)ext.getPrivateKey()).isDestroyed())
                    throw new global::java.security.InvalidAlgorithmParameterException("key destroyed");
            }
            else
                throw new global::java.security.InvalidAlgorithmParameterException("SM9-KEM requires a KEMGenerateSpec or KEMExtractSpec");
            // Both spec types are KEMKDFSpec, so the KDF and size checks below run the same way
            // for either branch.
            global::org.bouncycastle.jcajce.spec.KEMKDFSpec kdfSpec = (gen != null) ? (global::org.bouncycastle.jcajce.spec.KEMKDFSpec)gen : (global::org.bouncycastle.jcajce.spec.KEMKDFSpec)ext;
            byte[] otherInfo = kdfSpec.getOtherInfo();
            global::org.bouncycastle.asn1.x509.AlgorithmIdentifier kdfAlgorithm = kdfSpec.getKdfAlgorithm();
            // Null or empty otherInfo passes, and so does a null or DEFAULT_KDF identifier; for
            // example, a 4-byte otherInfo, or KDF3 with SHA-1, is rejected.
            if (((otherInfo != null) && (otherInfo.Length != 0)) || ((kdfAlgorithm != null) && (!global::org.bouncycastle.jcajce.provider.asymmetric.sm9.SM9KEMKeyGeneratorSpi.DEFAULT_KDF.equals(kdfAlgorithm))))
                throw new global::java.security.InvalidAlgorithmParameterException("SM9-KEM derives its key with the GM/T 0044.4 KDF and applies no other KDF or otherInfo - layer one through KEM.SM9-KEM with a KTSParameterSpec");
            int keySize = kdfSpec.getKeySize();
            // The size is in bits and must fill whole bytes: 256 passes, while 0, -8 and 100 (100
            // % 8 = 4) are rejected.
            if ((keySize <= 0) || ((keySize % 8) != 0))
                throw new global::java.security.InvalidAlgorithmParameterException("SM9-KEM key size must be a positive whole number of bytes: " + keySize);
            // Decapsulation accepts only a private key whose parameters are not marked as an
            // exchange key.
            if ((ext != null) && ((global::org.bouncycastle.jcajce.provider.asymmetric.sm9.BCSM9EncPrivateKey)ext.getPrivateKey()).getKeyParameters().isExchangeKey())
                throw new global::java.security.InvalidAlgorithmParameterException("SM9-KEM decapsulation requires a KEM / decryption user key, not a key-exchange key");
            // The HID byte is compared as signed; a recipient key with HID 2 is refused for
            // encapsulation.
            if ((gen != null) && ((sbyte)((global::org.bouncycastle.jcajce.provider.asymmetric.sm9.BCSM9EncPublicKey)gen.getPublicKey()).getKeyParameters().getHid() == 2))
                throw new global::java.security.InvalidAlgorithmParameterException("SM9-KEM encapsulation requires a KEM / encryption recipient key, not a key-exchange key under HID_EXCHANGE (0x02)");
            // Resolved for both branches, but only the encapsulation path in engineGenerateKey
            // reads it.
            global::java.security.SecureRandom rnd = global::org.bouncycastle.crypto.CryptoServicesRegistrar.getSecureRandom(sr);
            global::org.bouncycastle.crypto.kems.SM9KEMExtractor extr = null;
            if (ext != null)
            {
                try
                {
                    // Built once per init and reused by every engineGenerateKey call in extraction
                    // mode.
                    extr = new global::org.bouncycastle.crypto.kems.SM9KEMExtractor(((global::org.bouncycastle.jcajce.provider.asymmetric.sm9.BCSM9EncPrivateKey)ext.getPrivateKey()).getKeyParameters(), keySize);
                }
                catch (global::java.lang.IllegalArgumentException ex)
                {
                    // Rethrows constructor argument errors as the checked exception engineInit
                    // declares, keeping the original exception as the cause.
                    throw global::org.bouncycastle.jcajce.provider.util.SecurityExceptions.invalidAlgorithmParameterException(ex.getMessage(), ex);
                }
            }
            // Reached only after every check has passed, so the four fields are always set as a
            // consistent group.
            this.genSpec = gen;
            this.extSpec = ext;
            this.extractor = extr;
            this.random = rnd;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Protected)]
        protected internal override global::javax.crypto.SecretKey engineGenerateKey()
        {
            // Both specs are null before any successful engineInit and after any failed one.
            if ((genSpec == null) && (extSpec == null))
                throw new global::java.lang.IllegalStateException("SM9-KEM KeyGenerator not initialised - supply a KEMGenerateSpec or KEMExtractSpec");
            if (genSpec != null)
            {
                var publicKey = (global::org.bouncycastle.jcajce.provider.asymmetric.sm9.BCSM9EncPublicKey)genSpec.getPublicKey();
                // A fresh generator on each call gives every returned key its own encapsulation,
                // drawn from the stored random.
                var gen = new global::org.bouncycastle.crypto.kems.SM9KEMGenerator(genSpec.getKeySize(), this.random);
                var ctWithSecret = gen.generateEncapsulated(publicKey.getKeyParameters());
                byte[] secret = ctWithSecret.getSecret();
                try
                {
                    // SecretKeySpec keeps its own copy of the bytes, so clearing secret in the
                    // finally block does not empty the returned key.
                    var key = new global::javax.crypto.spec.SecretKeySpec(secret, genSpec.getKeyAlgorithmName());
                    return new global::org.bouncycastle.jcajce.provider.asymmetric.sm9.SecretKeyWithEncapsulation(key, ctWithSecret.getEncapsulation());
                }
                finally
                {
                    // Runs whether or not key construction throws, so the raw secret is wiped on
                    // every path.
                    global::org.bouncycastle.util.Arrays.clear(secret);
                    // A destroy failure is ignored so that it cannot replace the key being
                    // returned or the exception already in flight.
                    try { ctWithSecret.destroy(); } catch (global::javax.security.auth.DestroyFailedException) { }
                }
            }
            else
            {
                byte[] encapsulation = extSpec.getEncapsulation();
                // A failure here propagates to the caller, and secret is never assigned, so there
                // is nothing to clear.
                byte[] secret = this.extractor.extractSecret(encapsulation);
                try
                {
                    var key = new global::javax.crypto.spec.SecretKeySpec(secret, extSpec.getKeyAlgorithmName());
                    // The input encapsulation is attached unchanged, so both sides hold a key of
                    // the same type.
                    return new global::org.bouncycastle.jcajce.provider.asymmetric.sm9.SecretKeyWithEncapsulation(key, encapsulation);
                }
                finally
                {
                    global::org.bouncycastle.util.Arrays.clear(secret);
                }
            }
        }
        #endregion
    }
}
