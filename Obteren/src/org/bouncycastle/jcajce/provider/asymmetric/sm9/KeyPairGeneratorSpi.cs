/*
 * Generates SM9 master key pairs through the java.security.KeyPairGenerator interface: encryption
 * master keys by default, and signature master keys through the nested Sign class. The low-level
 * engine is initialised lazily on the first generateKeyPair call, using the stored random and a
 * fixed strength of 256. Calling initialize with a new random clears the initialised flag, so the
 * next generation re-initialises the engine with that random. wrap turns the engine's parameter
 * objects into provider key objects, and Sign overrides only that step. Initialisation by
 * AlgorithmParameterSpec is always rejected.
 */
namespace org.bouncycastle.jcajce.provider.asymmetric.sm9
{
    #region Namespace Imports
    
    using global::System;
    using global::org.bouncycastle.crypto;
    using global::org.bouncycastle.crypto.generators;
    using global::org.bouncycastle.crypto.@params;

    #endregion
    
    public class KeyPairGeneratorSpi : global::java.security.KeyPairGenerator
    {
        #region Fields
        
        /// <summary>
        /// Shared by every generateKeyPair call on this instance; init is called on it again only
        /// while initialised is false.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private global::org.bouncycastle.crypto.AsymmetricCipherKeyPairGenerator engine;
        
        /// <summary>
        /// Used only in the rejection message from the spec-based initialize, to tell callers where
        /// user key pairs come from.
        /// </summary>
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string userKeyPairSource;
        
        /// <summary>
        /// Starts as the registrar's default random, so generateKeyPair works without any
        /// initialize call; initialize(int, SecureRandom) replaces it.
        /// </summary>
        private global::java.security.SecureRandom random;
        
        /// <summary>
        /// True once engine.init has run with the current random; clearing it makes the next
        /// generateKeyPair pick up a replaced random.
        /// </summary>
        private bool initialised;
        #endregion

        #region Constructors
        
        /// <summary>
        /// Shared by the public default constructor and by Sign, which differ only in algorithm
        /// name, engine and user-key hint text.
        /// </summary>
        internal KeyPairGeneratorSpi(string algorithm, global::org.bouncycastle.crypto.AsymmetricCipherKeyPairGenerator engine, string userKeyPairSource) : 
                base(algorithm)
        {
            this.random = global::org.bouncycastle.crypto.CryptoServicesRegistrar.getSecureRandom();
            this.initialised = false;
            this.engine = engine;
            this.userKeyPairSource = userKeyPairSource;
        }
        
        public KeyPairGeneratorSpi() : 
                this("SM9-ENC", new global::org.bouncycastle.crypto.generators.SM9EncMasterKeyPairGenerator(), "SM9EncMasterPrivateKey.generateUserKeyPair(identity, hid)")
        {
        }
        #endregion

        #region Methods
        
        internal static void checkStrength(int strength)
        {
            // 256 is the only accepted strength; for example, initialize(128, sr) throws
            // InvalidParameterException with "not 128" in the message, and random is left
            // unchanged.
            if (strength != 256)
                throw new global::java.security.InvalidParameterException("SM9 is defined only on its 256-bit curve; strength must be 256, not " + strength);
        }
        
        /// <summary>
        /// The casts assume the engine yields encryption master parameters; a Sign engine would
        /// fail these casts, which is why Sign overrides this method.
        /// </summary>
        internal virtual global::java.security.KeyPair wrap(global::org.bouncycastle.crypto.AsymmetricCipherKeyPair keyPair)
        {
            return new global::java.security.KeyPair(
                new global::org.bouncycastle.jcajce.provider.asymmetric.sm9.BCSM9EncMasterPublicKey((global::org.bouncycastle.crypto.@params.SM9EncMasterPublicKeyParameters)keyPair.getPublic()),
                new global::org.bouncycastle.jcajce.provider.asymmetric.sm9.BCSM9EncMasterPrivateKey((global::org.bouncycastle.crypto.@params.SM9EncMasterPrivateKeyParameters)keyPair.getPrivate()));
        }
        
        public override void initialize(int i, global::java.security.SecureRandom sr)
        {
            // Runs before random is touched, so a rejected strength leaves the previous random and
            // initialised state intact.
            checkStrength(i);
            this.random = global::org.bouncycastle.crypto.CryptoServicesRegistrar.getSecureRandom(sr);
            // Forces the next generateKeyPair to call engine.init again with the random just set.
            this.initialised = false;
        }
        
        [global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.security.InvalidAlgorithmParameterException" })]
        public override void initialize(global::java.security.spec.AlgorithmParameterSpec aps, global::java.security.SecureRandom sr)
        {
            // Always throws; only the strength-based overload can configure this generator.
            throw new global::java.security.InvalidAlgorithmParameterException(this.getAlgorithm() + " master key generation takes no AlgorithmParameterSpec; user key pairs come from " + this.userKeyPairSource);
        }
        
        public override global::java.security.KeyPair generateKeyPair()
        {
            if (!this.initialised)
            {
                // Strength is passed as the constant 256 because checkStrength admits no other
                // value.
                this.engine.init(new global::org.bouncycastle.crypto.KeyGenerationParameters(this.random, 256));
                this.initialised = true;
            }
            return this.wrap(this.engine.generateKeyPair());
        }
        #endregion
        
        /// <summary>
        /// Inherits the lazy initialisation and the strength rule unchanged; only the engine, the
        /// algorithm name "SM9-SIGN" and the key classes built in wrap differ.
        /// </summary>
        public class Sign : global::org.bouncycastle.jcajce.provider.asymmetric.sm9.KeyPairGeneratorSpi
        {
            public Sign() : 
                    base("SM9-SIGN", new global::org.bouncycastle.crypto.generators.SM9SigMasterKeyPairGenerator(), "SM9SigMasterPrivateKey.generateUserKeyPair()")
            {
            }
            
            internal override global::java.security.KeyPair wrap(global::org.bouncycastle.crypto.AsymmetricCipherKeyPair keyPair)
            {
                return new global::java.security.KeyPair(
                    new global::org.bouncycastle.jcajce.provider.asymmetric.sm9.BCSM9SigMasterPublicKey((global::org.bouncycastle.crypto.@params.SM9SigMasterPublicKeyParameters)keyPair.getPublic()),
                    new global::org.bouncycastle.jcajce.provider.asymmetric.sm9.BCSM9SigMasterPrivateKey((global::org.bouncycastle.crypto.@params.SM9SigMasterPrivateKeyParameters)keyPair.getPrivate()));
            }
        }
    }
}
