/*
 * Adapts an SM9Signer to the Java signature engine, holding either a signing private key with
 * optional randomness or a verifying public key that carries the signer's identity. The init
 * methods only clear earlier state and record the key. The signer itself is set up lazily on the
 * first update, sign or verify call. Signatures travel as a DER-encoded SM9Signature of h and s,
 * and verification re-encodes what it parsed so that only that exact form is accepted.
 */
using java.io;
using java.lang;
using java.security;
using java.security.spec;
using org.bouncycastle.asn1;
using org.bouncycastle.asn1.gm;
using org.bouncycastle.crypto;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.crypto.signers;
using org.bouncycastle.jcajce.provider.util;
using org.bouncycastle.util;

namespace org.bouncycastle.jcajce.provider.asymmetric.sm9;

public class SignatureSpi : global::java.security.SignatureSpi
{
	private readonly SM9Signer signer;

	private bool forSigning;

	private SM9SigPrivateKeyParameters signKey;

	private SecureRandom signRandom;

	private BCSM9SigPublicKey verifyKey;

	/// <summary>
	/// Marks that the signer has been initialised for the current key; uninitialise clears it so
	/// the next operation sets the signer up again.
	/// </summary>
	private bool initialised;

	/// <summary>
	/// Fails when neither init method recorded a key; otherwise it picks signing or verifying
	/// parameters from forSigning, with the signing randomness coming from the registrar given the
	/// caller's SecureRandom.
	/// </summary>
	private void ensureInitialised()
	{
		if (initialised)
		{
			return;
		}
		if (signKey == null && verifyKey == null)
		{
			string text = "SM9 signature not initialised";
			throw new global::java.security.SignatureException(text);
		}
		if (forSigning)
		{
			signer.init(forSigning: true, new ParametersWithRandom(signKey, CryptoServicesRegistrar.getSecureRandom(signRandom)));
		}
		else
		{
			signer.init(forSigning: false, new ParametersWithID(verifyKey.getMasterPublicKeyParameters(), verifyKey.getIdentity()));
		}
		initialised = true;
	}

	/// <summary>
	/// Clears both keys and resets the signer so nothing from a previous init carries into the new
	/// mode.
	/// </summary>
	private void uninitialise()
	{
		forSigning = false;
		signKey = null;
		signRandom = null;
		verifyKey = null;
		initialised = false;
		signer.reset();
	}

	/// <summary>
	/// Takes the first 32 bytes of the raw signer output as h and everything after them as s.
	/// </summary>
	private static byte[] encodeSignature(byte[] array)
	{
		return new SM9Signature(Arrays.copyOfRange(array, 0, 32), Arrays.copyOfRange(array, 32, array.Length)).getEncoded("DER");
	}

	protected override void engineInitSign(PrivateKey pk, SecureRandom sr)
	{
		uninitialise();
		if (!(pk is BCSM9SigPrivateKey))
		{
			string text = "SM9 signing requires the user private key from SM9SigMasterPrivateKey.generateUserKeyPair()";
			throw new InvalidKeyException(text);
		}
		if (((BCSM9SigPrivateKey)pk).isDestroyed())
		{
			string wat = "key destroyed";
			throw new InvalidKeyException(wat);
		}
		forSigning = true;
		signKey = ((BCSM9SigPrivateKey)pk).getKeyParameters();
		signRandom = sr;
	}

	public SignatureSpi()
	{
		signer = new SM9Signer();
	}

	/// <summary>
	/// A null SecureRandom leaves the choice of randomness to the registrar.
	/// </summary>
	protected override void engineInitSign(PrivateKey pk)
	{
		engineInitSign(pk, null);
	}

	protected override void engineInitVerify(PublicKey pk)
	{
		uninitialise();
		if (!(pk is BCSM9SigPublicKey))
		{
			string text = "SM9 verification requires the signer's public key from SM9SigMasterPublicKey.getUserPublicKey()";
			throw new InvalidKeyException(text);
		}
		verifyKey = (BCSM9SigPublicKey)pk;
	}

	protected override void engineSetParameter(AlgorithmParameterSpec aps)
	{
		string message = "SM9 takes no AlgorithmParameterSpec; the signer's identity travels in the key from SM9SigMasterPublicKey.getUserPublicKey()";
		throw new InvalidAlgorithmParameterException(message);
	}

	protected override void engineUpdate(byte b)
	{
		ensureInitialised();
		signer.update(b);
	}

	protected override void engineUpdate(byte[] barr, int i1, int i2)
	{
		ensureInitialised();
		signer.update(barr, i1, i2);
	}

	protected override byte[] engineSign()
	{
		ensureInitialised();
		// Checked again here because the key may be destroyed after init.
		if (signKey != null && signKey.isDestroyed())
		{
			string text = "key destroyed";
			throw new global::java.security.SignatureException(text);
		}
		try
		{
			return encodeSignature(signer.generateSignature());
		}
		catch (CryptoException ex)
		{
			throw SecurityExceptions.signatureException("unable to create SM9 signature: " + ex.getMessage(), ex);
		}
		catch (IOException ex2)
		{
			throw SecurityExceptions.signatureException("unable to encode SM9 signature: " + ex2.getMessage(), ex2);
		}
	}

	protected override bool engineVerify(byte[] barr)
	{
		ensureInitialised();
		try
		{
			SM9Signature instance = SM9Signature.getInstance(barr);
			// Comparing the re-encoded h and s with the input rejects any encoding other than the
			// one encodeSignature produces.
			byte[] array = Arrays.concatenate(instance.getH(), instance.getS());
			if (!Arrays.areEqual(encodeSignature(array), barr))
			{
				return false;
			}
			return signer.verifySignature(array);
		}
		catch (IOException ex)
		{
			throw SecurityExceptions.signatureException("unable to encode SM9 signature: " + ex.getMessage(), ex);
		}
		catch (RuntimeException)
		{
			return false;
		}
		finally
		{
			// Clears absorbed data so the next message starts fresh under the same key.
			signer.reset();
		}
	}

	protected override void engineSetParameter(string str, object obj)
	{
		string wat = "engineSetParameter unsupported";
		throw new UnsupportedOperationException(wat);
	}

	protected override object engineGetParameter(string str)
	{
		string wat = "engineGetParameter unsupported";
		throw new UnsupportedOperationException(wat);
	}

	protected override AlgorithmParameters engineGetParameters()
	{
		return null;
	}
}
