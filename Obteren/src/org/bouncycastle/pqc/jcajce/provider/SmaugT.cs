/*
 * Registers the SMAUGT key-encapsulation algorithm family with a configurable provider, so that
 * lookups by name, alias or object identifier reach the matching service classes. The nested
 * Mappings class does all the work in configure. For each of the key factory, key pair generator,
 * key generator and cipher services it adds a generic SMAUGT entry plus four parameter-set
 * entries: MODE1, MODE3, MODE5 and MODET. One key factory instance is created there and shared as
 * the converter for the generic and per-mode identifiers. KEM services and their aliases are added
 * only when the runtime reports KEM support.
 */
using System;

namespace org.bouncycastle.pqc.jcajce.provider
{
	#region Types

	/// <summary>
	/// Outer holder with no behaviour of its own; it only scopes the constant and the Mappings
	/// class.
	/// </summary>
	public class SmaugT : global::java.lang.Object
	{
		#region Constructors
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SmaugT()
		{
		}
		#endregion
		#region Fields
		/// <summary>
		/// Package prefix of the SPI classes named in configure.
		/// </summary>
		private const string PREFIX = "org.bouncycastle.pqc.jcajce.provider.smaugt.";
		#endregion

		#region Nested Types
		/// <summary>
		/// Supplies the SMAUGT registrations through the configure override; the add*Algorithm and
		/// registerOid helpers that configure calls are inherited from the base class.
		/// </summary>
		public class Mappings : global::org.bouncycastle.jcajce.provider.util.AsymmetricAlgorithmProvider
		{
			#region Constructors
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public Mappings()
			{
			}
			#endregion
			#region Instance Methods
			/// <summary>
			/// Maps an underscore spelling to an existing hyphenated name for four services by
			/// writing "Alg.Alias.&lt;Service&gt;.&lt;alias&gt;" keys. For aliasName
			/// "SMAUGT_MODE1", the first line adds the key "Alg.Alias.KeyFactory.SMAUGT_MODE1" with
			/// the value "SMAUGT-MODE1". KEM is left out here because the KEM service may not be
			/// registered at all; configure adds those aliases itself inside the hasKEM branch.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private void addParameterSetNameAliases(org.bouncycastle.jcajce.provider.config.ConfigurableProvider provider, string aliasName, string algorithmName)
			{
				provider.addAlgorithm(new java.lang.StringBuilder().append("Alg.Alias.KeyFactory.").append(aliasName).toString(), algorithmName);
				provider.addAlgorithm(new java.lang.StringBuilder().append("Alg.Alias.KeyPairGenerator.").append(aliasName).toString(), algorithmName);
				provider.addAlgorithm(new java.lang.StringBuilder().append("Alg.Alias.KeyGenerator.").append(aliasName).toString(), algorithmName);
				provider.addAlgorithm(new java.lang.StringBuilder().append("Alg.Alias.Cipher.").append(aliasName).toString(), algorithmName);
			}
			#endregion
			#region Virtual Methods
			/// <summary>
			/// Within each service the order is: the generic SMAUGT class, its "SMAUG-T" alias,
			/// then one entry per mode that names a nested class of the same SPI together with that
			/// mode's identifier. The mode name strings must match across services, because later
			/// alias lines point at them.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override void configure(org.bouncycastle.jcajce.provider.config.ConfigurableProvider provider)
			{
				// Generic key factory that is not tied to one mode.
				provider.addAlgorithm("KeyFactory.SMAUGT", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyFactorySpi");
				provider.addAlgorithm("Alg.Alias.KeyFactory.SMAUG-T", "SMAUGT");
				// Unlike the other per-mode helpers, the key factory one also receives a fresh
				// instance of the mode's factory class along with its class name and identifier.
				addKeyFactoryAlgorithm(provider, "SMAUGT-MODE1", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyFactorySpi$Mode1", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode1, new global::org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyFactorySpi.Mode1());
				addKeyFactoryAlgorithm(provider, "SMAUGT-MODE3", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyFactorySpi$Mode3", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode3, new global::org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyFactorySpi.Mode3());
				addKeyFactoryAlgorithm(provider, "SMAUGT-MODE5", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyFactorySpi$Mode5", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode5, new global::org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyFactorySpi.Mode5());
				addKeyFactoryAlgorithm(provider, "SMAUGT-MODET", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyFactorySpi$ModeT", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_modet, new global::org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyFactorySpi.ModeT());
				provider.addAlgorithm("KeyPairGenerator.SMAUGT", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyPairGeneratorSpi");
				provider.addAlgorithm("Alg.Alias.KeyPairGenerator.SMAUG-T", "SMAUGT");
				addKeyPairGeneratorAlgorithm(provider, "SMAUGT-MODE1", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyPairGeneratorSpi$Mode1", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode1);
				addKeyPairGeneratorAlgorithm(provider, "SMAUGT-MODE3", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyPairGeneratorSpi$Mode3", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode3);
				addKeyPairGeneratorAlgorithm(provider, "SMAUGT-MODE5", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyPairGeneratorSpi$Mode5", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode5);
				addKeyPairGeneratorAlgorithm(provider, "SMAUGT-MODET", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyPairGeneratorSpi$ModeT", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_modet);
				// The key generator service gets no "SMAUG-T" alias, unlike the key factory, key
				// pair generator and cipher services.
				provider.addAlgorithm("KeyGenerator.SMAUGT", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyGeneratorSpi");
				addKeyGeneratorAlgorithm(provider, "SMAUGT-MODE1", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyGeneratorSpi$Mode1", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode1);
				addKeyGeneratorAlgorithm(provider, "SMAUGT-MODE3", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyGeneratorSpi$Mode3", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode3);
				addKeyGeneratorAlgorithm(provider, "SMAUGT-MODE5", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyGeneratorSpi$Mode5", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode5);
				addKeyGeneratorAlgorithm(provider, "SMAUGT-MODET", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyGeneratorSpi$ModeT", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_modet);
				// One generic factory instance, reused below for the generic identifier and as the
				// key info converter for all four mode identifiers.
				global::org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyFactorySpi keyFactory = new global::org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKeyFactorySpi();
				provider.addAlgorithm("Cipher.SMAUGT", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTCipherSpi$Base");
				provider.addAlgorithm("Alg.Alias.Cipher.SMAUG-T", "SMAUGT");
				// Builds the cipher alias key from the generic KEM identifier. A null identifier
				// yields the literal key "Alg.Alias.Cipher.null" instead of throwing; otherwise
				// the identifier's string form is appended. Either way the alias resolves to
				// "SMAUGT".
				provider.addAlgorithm(new java.lang.StringBuilder().append((object)global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.pqc_kem_smaugt == null ? "Alg.Alias.Cipher.null" : "Alg.Alias.Cipher." + global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.pqc_kem_smaugt.ToString()).toString(), "SMAUGT");
				addCipherAlgorithm(provider, "SMAUGT-MODE1", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTCipherSpi$Mode1", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode1);
				addCipherAlgorithm(provider, "SMAUGT-MODE3", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTCipherSpi$Mode3", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode3);
				addCipherAlgorithm(provider, "SMAUGT-MODE5", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTCipherSpi$Mode5", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode5);
				addCipherAlgorithm(provider, "SMAUGT-MODET", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTCipherSpi$ModeT", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_modet);
				// These aliases target names registered above, so they must come after the mode
				// registrations.
				this.addParameterSetNameAliases(provider, "SMAUGT_MODE1", "SMAUGT-MODE1");
				this.addParameterSetNameAliases(provider, "SMAUGT_MODE3", "SMAUGT-MODE3");
				this.addParameterSetNameAliases(provider, "SMAUGT_MODE5", "SMAUGT-MODE5");
				this.addParameterSetNameAliases(provider, "SMAUGT_MODET", "SMAUGT-MODET");
				// Ties the generic identifier to the "SMAUGT" name and to the shared factory.
				registerOid(provider, global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.pqc_kem_smaugt, "SMAUGT", keyFactory);
				// Registers the shared generic factory as the key info converter for each mode
				// identifier, one call per mode.
				provider.addKeyInfoConverter(global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode1, keyFactory);
				provider.addKeyInfoConverter(global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode3, keyFactory);
				provider.addKeyInfoConverter(global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode5, keyFactory);
				provider.addKeyInfoConverter(global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_modet, keyFactory);
				// When hasKEM returns false, none of the KEM entries are added, including the
				// underscore and "SMAUG-T" aliases; the other services stay registered.
				if(global::org.bouncycastle.jcajce.util.SpiUtil.hasKEM())
				{
					addKEMAlgorithm(provider, "SMAUGT", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKEMSpi$Base", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.pqc_kem_smaugt);
					addKEMAlgorithm(provider, "SMAUGT-MODE1", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKEMSpi$Mode1", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode1);
					addKEMAlgorithm(provider, "SMAUGT-MODE3", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKEMSpi$Mode3", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode3);
					addKEMAlgorithm(provider, "SMAUGT-MODE5", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKEMSpi$Mode5", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_mode5);
					addKEMAlgorithm(provider, "SMAUGT-MODET", "org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTKEMSpi$ModeT", global::org.bouncycastle.asn1.bc.BCObjectIdentifiers.smaugt_modet);
					// Same underscore-to-hyphen aliases that addParameterSetNameAliases writes,
					// here written directly for the KEM service.
					provider.addAlgorithm("Alg.Alias.KEM.SMAUGT_MODE1", "SMAUGT-MODE1");
					provider.addAlgorithm("Alg.Alias.KEM.SMAUGT_MODE3", "SMAUGT-MODE3");
					provider.addAlgorithm("Alg.Alias.KEM.SMAUGT_MODE5", "SMAUGT-MODE5");
					provider.addAlgorithm("Alg.Alias.KEM.SMAUGT_MODET", "SMAUGT-MODET");
					provider.addAlgorithm("Alg.Alias.KEM.SMAUG-T", "SMAUGT");
				}
			}
			#endregion
		} /* class Mappings */
		#endregion
	} /* class SmaugT */
	#endregion
}
