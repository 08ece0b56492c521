/*
 * Converts SM9 keys between JCA key specs, ASN.1 key structures and the provider's BC key objects.
 * Encodings go through a DER canonicity check, checks for absent parameters and attributes, and
 * dispatch on the sm9sign or sm9encrypt OID. The raw octets then go to the matching parameter
 * decoder, and the result is wrapped in a BC key. User private keys also need master public key
 * parameters, taken directly from BC master keys or re-parsed from another implementation's X.509
 * encoding. Failures surface as IOException in the converter methods and as
 * InvalidKeySpecException in the engine methods; no state is kept between calls.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Runtime;
using org.bouncycastle.asn1;
using org.bouncycastle.asn1.gm;
using org.bouncycastle.asn1.pkcs;
using org.bouncycastle.asn1.x509;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.jcajce.interfaces;
using org.bouncycastle.jcajce.provider.util;
using org.bouncycastle.jcajce.spec;
using org.bouncycastle.util;

namespace org.bouncycastle.jcajce.provider.asymmetric.sm9
{
	/// <summary>Key factory for SM9 signature and encryption keys.</summary>
	/// <remarks>
	/// <para>X.509 and PKCS#8 encodings decode to master keys only. User private keys are built from an
	/// <c>SM9SigUserPrivateKeySpec</c> or <c>SM9EncUserPrivateKeySpec</c> together with their master
	/// public key and identity.</para>
	/// <para><c>engineGetKeySpec</c> yields user private key specs for user private keys,
	/// <c>X509EncodedKeySpec</c> for master public keys and <c>PKCS8EncodedKeySpec</c> for master
	/// private keys.</para>
	/// <para><c>engineTranslateKey</c> recognizes every SM9 key type.</para>
	/// </remarks>
	public class KeyFactorySpi : global::java.security.KeyFactorySpi, AsymmetricKeyInfoConverter
	{
		public KeyFactorySpi() : base()
		{
		}

		private static bool isSM9(global::java.security.Key key)
		{
			// Accepts nine concrete BC key classes, including the key-exchange ephemeral public
			// key, so engineTranslateKey passes each of them through unchanged.
			return key is BCSM9SigMasterPublicKey || key is BCSM9SigMasterPrivateKey
				|| key is BCSM9SigPrivateKey || key is BCSM9SigPublicKey
				|| key is BCSM9EncMasterPublicKey || key is BCSM9EncMasterPrivateKey
				|| key is BCSM9EncPrivateKey || key is BCSM9EncPublicKey
				|| key is BCSM9ExchangeEphemeralPublicKey;
		}

		private static byte[] publicKeyOctets(ASN1BitString data)
		{
			// A null BIT STRING means the PKCS#8 structure carries no public key; masterPrivateKey
			// then decodes the private scalar without a paired public key.
			if (data == null)
			{
				return null;
			}
			// Unused trailing bits would make the octets misrepresent the encoded point, so only
			// byte-aligned strings are decoded.
			if (data.getPadBits() != 0)
			{
				throw new global::java.io.IOException("SM9 master public key must be an octet-aligned BIT STRING");
			}
			return data.getOctets();
		}

		/// <summary>
		/// Rejects SM9 keys whose outer ASN.1 container is not DER-canonical.
		/// </summary>
		private static void checkDER(ASN1Object encoded, byte[] input)
		{
			// Re-encodes the parsed structure as DER and compares it byte for byte with the input.
			// BER forms such as indefinite or non-minimal lengths, and any bytes beyond the first
			// object, produce a different array and are rejected.
			if (!Arrays.areEqual(encoded.getEncoded("DER"), input))
			{
				throw new global::java.io.IOException("SM9 key encoding is not DER");
			}
		}

		/// <summary>Validates a PrivateKeyInfo as an SM9 user key of the given scheme.</summary>
		/// <returns>the raw d-octets of the user private key</returns>
		private static byte[] userKeyOctets(byte[] encoding, global::org.bouncycastle.asn1.ASN1ObjectIdentifier scheme)
		{
			PrivateKeyInfo pki = PrivateKeyInfo.getInstance(encoding);
			// The outer PrivateKeyInfo is checked here; the inner private key OCTET STRING is
			// checked separately in privateKeyOctets.
			checkDER(pki, encoding);
			checkNoParametersOrAttributes(pki);
			global::org.bouncycastle.asn1.ASN1ObjectIdentifier oid = pki.getPrivateKeyAlgorithm().getAlgorithm();
			// The spec's own scheme decides the expected OID, so a signature user key presented in
			// an encryption spec, or the reverse, is refused before any decoding.
			if (!scheme.Equals(oid))
			{
				throw new global::java.lang.IllegalArgumentException("not an SM9 user private key: " + oid);
			}
			return privateKeyOctets(pki);
		}

		private static void checkNoParametersOrAttributes(global::org.bouncycastle.asn1.pkcs.PrivateKeyInfo pki)
		{
			checkNoParameters(pki.getPrivateKeyAlgorithm());
			if (pki.getAttributes() != null)
			{
				throw new global::java.io.IOException("SM9 private key takes no attributes");
			}
		}

		/// <returns>the raw d-octets, with DER validated and a v2 "no public key" rule enforced</returns>
		private static byte[] privateKeyOctets(global::org.bouncycastle.asn1.pkcs.PrivateKeyInfo pki)
		{
			// A version value of 1 denotes the v2 OneAsymmetricKey form, which is only accepted
			// when the optional public key field is present. A v1 structure may omit it.
			if (pki.getVersion().hasValue(1) && !pki.hasPublicKey())
			{
				throw new global::java.io.IOException("SM9 private key of version v2 carries no public key");
			}
			// The private key field holds a nested DER object. Parsing it and re-encoding it must
			// reproduce the exact field bytes, so a non-canonical inner encoding is refused even
			// when the outer one passed checkDER.
			ASN1Primitive innerDer = pki.parsePrivateKey().toASN1Primitive();
			if (!Arrays.areEqual(innerDer.getEncoded("DER"), pki.getPrivateKey().getOctets()))
			{
				throw new global::java.io.IOException("SM9 key encoding is not DER");
			}
			// The inner object must be an OCTET STRING; its contents are the raw scalar bytes the
			// parameter decoders expect.
			return ASN1OctetString.getInstance(innerDer).getOctets();
		}

		private static void checkNoParameters(global::org.bouncycastle.asn1.x509.AlgorithmIdentifier algorithmIdentifier)
		{
			if (algorithmIdentifier.getParameters() != null)
			{
				throw new global::java.io.IOException("SM9 key algorithm identifier takes no parameters");
			}
		}

		private static string specName(global::java.security.spec.KeySpec spec)
		{
			// Reports a null spec by the literal text so the exception message can still be built.
			return spec != null ? global::java.lang.Object.instancehelper_getClass(spec).getName() : "null";
		}

		/// <summary>Decodes a standalone SM9 PKCS#8 master private key (fails closed otherwise).</summary>
		private static global::java.security.PrivateKey masterPrivateKey(global::org.bouncycastle.asn1.pkcs.PrivateKeyInfo pki)
		{
			// Runs before the OID dispatch, so a key with parameters or attributes fails even when
			// its scheme is unknown.
			checkNoParametersOrAttributes(pki);
			global::org.bouncycastle.asn1.ASN1ObjectIdentifier scheme = pki.getPrivateKeyAlgorithm().getAlgorithm();
			byte[] s = privateKeyOctets(pki);
			// A 32-byte scalar is the only length taken as a master key. Any other length is
			// refused with a message that sends callers to the user key specs, which also supply
			// the master public key and identity.
			if (s.Length != 32)
			{
				throw new global::java.io.IOException("SM9 user private keys cannot be decoded standalone - use an SM9SigUserPrivateKeySpec / SM9EncUserPrivateKeySpec, or derive them from a master key");
			}
			byte[] pubEncoded = publicKeyOctets(pki.getPublicKeyData());
			if (GMObjectIdentifiers.sm9sign.Equals(scheme))
			{
				// When the PKCS#8 structure includes the master public key, it is decoded and
				// passed alongside the scalar; otherwise only the scalar is given to the decoder.
				SM9SigMasterPrivateKeyParameters master = pubEncoded != null
					? SM9SigMasterPrivateKeyParameters.fromEncoded(s, SM9SigMasterPublicKeyParameters.fromEncoded(pubEncoded))
					: SM9SigMasterPrivateKeyParameters.fromEncoded(s);
				return new BCSM9SigMasterPrivateKey(master);
			}
			if (GMObjectIdentifiers.sm9encrypt.Equals(scheme))
			{
				SM9EncMasterPrivateKeyParameters master = pubEncoded != null
					? SM9EncMasterPrivateKeyParameters.fromEncoded(s, SM9EncMasterPublicKeyParameters.fromEncoded(pubEncoded))
					: SM9EncMasterPrivateKeyParameters.fromEncoded(s);
				return new BCSM9EncMasterPrivateKey(master);
			}
			throw new global::java.io.IOException("not an SM9 master private key: " + scheme);
		}

		/// <summary>Decodes an SM9 SubjectPublicKeyInfo master public key.</summary>
		private static global::java.security.PublicKey masterPublicKey(SubjectPublicKeyInfo subjectPublicKeyInfo)
		{
			// Parameters are rejected before the OID is inspected, matching the order used for
			// private keys.
			checkNoParameters(subjectPublicKeyInfo.getAlgorithm());
			global::org.bouncycastle.asn1.ASN1ObjectIdentifier scheme = subjectPublicKeyInfo.getAlgorithm().getAlgorithm();
			if (GMObjectIdentifiers.sm9sign.Equals(scheme))
			{
				byte[] octets = publicKeyOctets(subjectPublicKeyInfo.getPublicKeyData());
				return new BCSM9SigMasterPublicKey(SM9SigMasterPublicKeyParameters.fromEncoded(octets));
			}
			if (GMObjectIdentifiers.sm9encrypt.Equals(scheme))
			{
				byte[] octets = publicKeyOctets(subjectPublicKeyInfo.getPublicKeyData());
				return new BCSM9EncMasterPublicKey(SM9EncMasterPublicKeyParameters.fromEncoded(octets));
			}
			throw new global::java.io.IOException("not an SM9 master public key: " + scheme);
		}

		private static void checkAlgorithm(SubjectPublicKeyInfo subjectPublicKeyInfo, global::org.bouncycastle.asn1.ASN1ObjectIdentifier scheme)
		{
			// Used only for master public keys from other implementations, so a key of the wrong
			// SM9 scheme or a non-SM9 algorithm is caught before its octets are decoded.
			if (!scheme.Equals(subjectPublicKeyInfo.getAlgorithm().getAlgorithm()))
			{
				throw new global::java.lang.IllegalArgumentException(
					"master public key is not an SM9 key: " + subjectPublicKeyInfo.getAlgorithm().getAlgorithm());
			}
		}

		private static SM9EncMasterPublicKeyParameters encMasterParameters(SM9EncMasterPublicKey masterPublicKey)
		{
			// BC master keys already hold decoded parameters and are used as they are. Other
			// implementations are re-parsed from their X.509 encoding, with only the algorithm OID
			// checked.
			if (masterPublicKey is BCSM9EncMasterPublicKey)
			{
				return ((BCSM9EncMasterPublicKey)masterPublicKey).getKeyParameters();
			}
			SubjectPublicKeyInfo spki = SubjectPublicKeyInfo.getInstance(((global::java.security.Key)masterPublicKey).getEncoded());
			checkAlgorithm(spki, GMObjectIdentifiers.sm9encrypt);
			return SM9EncMasterPublicKeyParameters.fromEncoded(publicKeyOctets(spki.getPublicKeyData()));
		}

		private static SM9SigMasterPublicKeyParameters sigMasterParameters(SM9SigMasterPublicKey masterPublicKey)
		{
			if (masterPublicKey is BCSM9SigMasterPublicKey)
			{
				return ((BCSM9SigMasterPublicKey)masterPublicKey).getKeyParameters();
			}
			SubjectPublicKeyInfo spki = SubjectPublicKeyInfo.getInstance(((global::java.security.Key)masterPublicKey).getEncoded());
			checkAlgorithm(spki, GMObjectIdentifiers.sm9sign);
			return SM9SigMasterPublicKeyParameters.fromEncoded(publicKeyOctets(spki.getPublicKeyData()));
		}

		/// <summary>Decodes a standalone SM9 master public key (fails closed otherwise).</summary>
		public virtual global::java.security.PublicKey generatePublic(global::org.bouncycastle.asn1.x509.SubjectPublicKeyInfo spki)
		{
			try
			{
				return masterPublicKey(spki);
			}
			catch (global::java.lang.IllegalArgumentException e)
			{
				throw global::org.bouncycastle.util.Exceptions.ioException("unable to decode SM9 public key: " + e.getMessage(), e);
			}
		}

		/// <summary>Decodes a standalone SM9 master private key (fails closed otherwise).</summary>
		public virtual global::java.security.PrivateKey generatePrivate(global::org.bouncycastle.asn1.pkcs.PrivateKeyInfo pki)
		{
			try
			{
				return masterPrivateKey(pki);
			}
			catch (global::java.lang.IllegalArgumentException e)
			{
				throw global::org.bouncycastle.util.Exceptions.ioException("unable to decode SM9 private key: " + e.getMessage(), e);
			}
		}

		/// <summary>
		/// Only X509EncodedKeySpec is accepted, and it only yields master public keys; user public
		/// keys have no spec path here.
		/// </summary>
		protected internal override global::java.security.PublicKey engineGeneratePublic(global::java.security.spec.KeySpec ks)
		{
			if (!(ks is global::java.security.spec.X509EncodedKeySpec))
			{
				throw new global::java.security.spec.InvalidKeySpecException("unsupported key spec: " + specName(ks));
			}
			try
			{
				byte[] input = ((global::java.security.spec.X509EncodedKeySpec)ks).getEncoded();
				SubjectPublicKeyInfo spki = SubjectPublicKeyInfo.getInstance(input);
				// The DER check runs before masterPublicKey, so non-canonical input fails even
				// when its content would decode.
				checkDER(spki, input);
				return masterPublicKey(spki);
			}
			catch (global::java.io.IOException e)
			{
				throw org.bouncycastle.jcajce.provider.util.SecurityExceptions.invalidKeySpecException(e.getMessage(), e);
			}
			catch (global::System.Exception e)
			{
				// Converts the runtime exception to its Java form. Runtime failures such as
				// argument errors from getInstance become InvalidKeySpecException; when the
				// mapping yields no RuntimeException, the original is rethrown as it was.
				global::java.lang.RuntimeException mapped = ByteCodeHelper.MapException<global::java.lang.RuntimeException>(e, ByteCodeHelper.MapFlags.None);
				if (mapped == null) { throw; }
				throw org.bouncycastle.jcajce.provider.util.SecurityExceptions.invalidKeySpecException("unable to decode SM9 public key: " + mapped.getMessage(), mapped);
			}
		}

		protected internal override global::java.security.PrivateKey engineGeneratePrivate(global::java.security.spec.KeySpec ks)
		{
			// User key specs are tested before the PKCS#8 check, so a spec of these types always
			// goes down the user key path and never through masterPrivateKey.
			if (ks is org.bouncycastle.jcajce.spec.SM9SigUserPrivateKeySpec)
			{
				org.bouncycastle.jcajce.spec.SM9SigUserPrivateKeySpec spec = (org.bouncycastle.jcajce.spec.SM9SigUserPrivateKeySpec)ks;
				try
				{
					// Combines three inputs: the d-octets validated against sm9sign, the master
					// public key parameters, and the identity from the spec.
					SM9SigPrivateKeyParameters d = SM9SigPrivateKeyParameters.fromEncoded(
						userKeyOctets(spec.getEncoded(), GMObjectIdentifiers.sm9sign),
						sigMasterParameters(spec.getMasterPublicKey()), spec.getIdentity());
					return new BCSM9SigPrivateKey(d);
				}
				catch (global::java.io.IOException e)
				{
					throw org.bouncycastle.jcajce.provider.util.SecurityExceptions.invalidKeySpecException(
						"unable to decode SM9 user private key: " + e.getMessage(), e);
				}
				catch (global::System.Exception e)
				{
					global::java.lang.RuntimeException mappedS = ByteCodeHelper.MapException<global::java.lang.RuntimeException>(e, ByteCodeHelper.MapFlags.None);
					if (mappedS == null) { throw; }
					throw org.bouncycastle.jcajce.provider.util.SecurityExceptions.invalidKeySpecException(
						"unable to decode SM9 user private key: " + mappedS.getMessage(), mappedS);
				}
			}
			if (ks is org.bouncycastle.jcajce.spec.SM9EncUserPrivateKeySpec)
			{
				org.bouncycastle.jcajce.spec.SM9EncUserPrivateKeySpec spec = (org.bouncycastle.jcajce.spec.SM9EncUserPrivateKeySpec)ks;
				try
				{
					byte[] s = userKeyOctets(spec.getEncoded(), GMObjectIdentifiers.sm9encrypt);
					SM9EncMasterPublicKeyParameters publicKey = encMasterParameters(spec.getMasterPublicKey());
					// The spec's exchange flag picks the decoder. Exchange keys are built without
					// a usage value; ordinary encryption keys take the spec's usage. In both cases
					// the hid is narrowed to a byte.
					SM9EncPrivateKeyParameters d = spec.isExchangeKey()
						? SM9EncPrivateKeyParameters.fromEncodedExchangeKey(s, publicKey,
							spec.getIdentity(), (byte)spec.getHid())
						: SM9EncPrivateKeyParameters.fromEncoded(s, publicKey,
							spec.getIdentity(), (byte)spec.getHid(), spec.getUsage());
					return new BCSM9EncPrivateKey(d);
				}
				catch (global::java.io.IOException e)
				{
					throw org.bouncycastle.jcajce.provider.util.SecurityExceptions.invalidKeySpecException(
						"unable to decode SM9 user private key: " + e.getMessage(), e);
				}
				catch (global::System.Exception e)
				{
					global::java.lang.RuntimeException mappedE = ByteCodeHelper.MapException<global::java.lang.RuntimeException>(e, ByteCodeHelper.MapFlags.None);
					if (mappedE == null) { throw; }
					throw org.bouncycastle.jcajce.provider.util.SecurityExceptions.invalidKeySpecException(
						"unable to decode SM9 user private key: " + mappedE.getMessage(), mappedE);
				}
			}
			// Anything other than the two user specs must be a PKCS8EncodedKeySpec, and it only
			// yields master private keys.
			if (!(ks is global::java.security.spec.PKCS8EncodedKeySpec))
			{
				throw new global::java.security.spec.InvalidKeySpecException("unsupported key spec: " + specName(ks));
			}
			try
			{
				byte[] input = ((global::java.security.spec.PKCS8EncodedKeySpec)ks).getEncoded();
				PrivateKeyInfo pki = PrivateKeyInfo.getInstance(input);
				checkDER(pki, input);
				return masterPrivateKey(pki);
			}
			catch (global::java.io.IOException e)
			{
				throw org.bouncycastle.jcajce.provider.util.SecurityExceptions.invalidKeySpecException(e.getMessage(), e);
			}
			catch (global::System.Exception e)
			{
				global::java.lang.RuntimeException mapped = ByteCodeHelper.MapException<global::java.lang.RuntimeException>(e, ByteCodeHelper.MapFlags.None);
				if (mapped == null) { throw; }
				throw org.bouncycastle.jcajce.provider.util.SecurityExceptions.invalidKeySpecException("unable to decode SM9 private key: " + mapped.getMessage(), mapped);
			}
		}

		protected internal override global::java.security.spec.KeySpec engineGetKeySpec(global::java.security.Key k, global::java.lang.Class c)
		{
			// A null class cannot be used with isAssignableFrom, so it is rejected up front with a
			// spec-specific exception.
			if (c == null)
			{
				throw new global::java.security.spec.InvalidKeySpecException("keySpec is null");
			}
			// Checked before any getEncoded call, so a destroyed key is reported as such rather
			// than failing while being encoded.
			if (k is global::javax.security.auth.Destroyable && ((global::javax.security.auth.Destroyable)k).isDestroyed())
			{
				throw new global::java.security.spec.InvalidKeySpecException("key destroyed");
			}
			// isAssignableFrom also matches supertypes. For example, asking for KeySpec with a
			// BCSM9SigPrivateKey returns an SM9SigUserPrivateKeySpec carrying the key's encoding,
			// a BC master public key and the identity.
			if (c.isAssignableFrom(ikvm.@internal.ClassLiteral<SM9SigUserPrivateKeySpec>.Value) && k is BCSM9SigPrivateKey)
			{
				SM9SigPrivateKeyParameters parameters = ((BCSM9SigPrivateKey)k).getKeyParameters();
				return new SM9SigUserPrivateKeySpec(k.getEncoded(),
					new BCSM9SigMasterPublicKey(parameters.getMasterPublicKey()), parameters.getIdentity());
			}
			if (c.isAssignableFrom(ikvm.@internal.ClassLiteral<SM9EncUserPrivateKeySpec>.Value) && k is BCSM9EncPrivateKey)
			{
				SM9EncPrivateKeyParameters parameters = ((BCSM9EncPrivateKey)k).getKeyParameters();
				byte[] encoded = k.getEncoded();
				SM9EncMasterPublicKey masterPublicKey = new BCSM9EncMasterPublicKey(parameters.getMasterPublicKey());
				// Mirrors the decoding choice in engineGeneratePrivate: exchange keys are rebuilt
				// with the exchange flag set, other keys with their usage, so the spec round-trips
				// to an equivalent key.
				return parameters.isExchangeKey()
					? new SM9EncUserPrivateKeySpec(encoded, masterPublicKey, parameters.getIdentity(),
						(byte)parameters.getHid(), true)
					: new SM9EncUserPrivateKeySpec(encoded, masterPublicKey, parameters.getIdentity(),
						(byte)parameters.getHid(), parameters.getUsage());
			}
			// Checked after the user specs. For example, KeySpec requested for a
			// BCSM9SigMasterPublicKey skips the first two branches, because the key type fails,
			// and lands here.
			if (c.isAssignableFrom(ikvm.@internal.ClassLiteral<global::java.security.spec.X509EncodedKeySpec>.Value))
			{
				// Non-master keys fall through even when the requested class matches, and end at
				// the final exception.
				if (k is BCSM9SigMasterPublicKey || k is BCSM9EncMasterPublicKey)
				{
					return new global::java.security.spec.X509EncodedKeySpec(k.getEncoded());
				}
			}
			if (c.isAssignableFrom(ikvm.@internal.ClassLiteral<global::java.security.spec.PKCS8EncodedKeySpec>.Value))
			{
				if (k is BCSM9SigMasterPrivateKey || k is BCSM9EncMasterPrivateKey)
				{
					return new global::java.security.spec.PKCS8EncodedKeySpec(k.getEncoded());
				}
			}
			// Reached for foreign keys, user public keys, ephemeral keys and unmatched classes
			// alike; the message names the requested class only.
			throw new global::java.security.spec.InvalidKeySpecException("not an SM9 key or unsupported spec: " + c.getName());
		}

		protected internal override global::java.security.Key engineTranslateKey(global::java.security.Key k)
		{
			if (isSM9(k))
			{
				// Recognized keys are returned as the same instance, and no conversion from other
				// providers' keys is attempted.
				return k;
			}
			throw new global::java.security.InvalidKeyException("key is not an SM9 key");
		}
	}
}
