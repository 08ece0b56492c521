/*
 * Implements MessageSigner for SQIsign over three parameter sets. init puts the object into one
 * mode. Signing keeps a private key and random source and clears the public key; verification
 * keeps a public key and clears the other two. generateSignature and verifySignature each throw
 * unless their own key is set. Both then pick a level by comparing the stored parameters with
 * SQIsignParameters.snt, snu and snv and call the matching private method. Signing decodes the
 * private key, runs that level's protocolsSign and encodes the result. Verification checks the
 * signature length, decodes key and signature, and turns decoding or runtime failures into false.
 */
using System;
using System.Runtime;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;
using System.Reflection.Emit;
namespace org.bouncycastle.pqc.crypto.sqisign
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class SQIsignSigner : global::java.lang.Object, MessageSigner
	{
		
		/// <summary>
		/// Taken by init from whichever key was supplied; it chooses the level in generateSignature
		/// and verifySignature.
		/// </summary>
		private SQIsignParameters @params;
		
		/// <summary>
		/// Non-null only in verification mode, which is what verifySignature checks.
		/// </summary>
		private SQIsignPublicKeyParameters pubKey;
		
		/// <summary>
		/// Non-null only in signing mode, which is what generateSignature checks.
		/// </summary>
		private SQIsignPrivateKeyParameters privKey;
		
		/// <summary>
		/// Set from ParametersWithRandom when one is supplied, otherwise from
		/// CryptoServicesRegistrar's default; null in verification mode.
		/// </summary>
		private java.security.SecureRandom random;
		
		/// <summary>
		/// Decodes the full private key from offset 0. The same call fills the fresh public key
		/// data, whose curve is then used for signing. A status other than 1 throws, and the
		/// signature is encoded only after success.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] signLvl1(byte[] array)
		{
			global::org.bouncycastle.pqc.crypto.sqisign.SQIsignPublicKeyData sqisignPublicKeyData = new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignPublicKeyData();
			// The private key bytes must be a level-1 encoding, because the level-1 decoder reads
			// them.
			global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSecretKeyData data = 
			org.bouncycastle.pqc.crypto.sqisign.SQIsignEncodeLvl1.secretKeyFromBytesFull(this.privKey.getPrivateKey(), 0, sqisignPublicKeyData);
			org.bouncycastle.pqc.crypto.sqisign.SQIsignSignatureLvl1 sig = new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignatureLvl1();
			int num = global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignLvl1.protocolsSign(sig, sqisignPublicKeyData.curve, data, array, this.random);
			if (num != 1)
			{
				string message = "SQIsign sign: protocols_sign failed";
				throw new java.lang.IllegalStateException(message);
			}
			return global::org.bouncycastle.pqc.crypto.sqisign.SQIsignEncodeLvl1.signatureToBytes(sig);
		}
		
		/// <summary>
		/// Same steps as signLvl1, using the level-3 decoder, signing class and encoder together,
		/// since the signature object's type ties them to one level.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] signLvl3(byte[] array)
		{
			global::org.bouncycastle.pqc.crypto.sqisign.SQIsignPublicKeyData sqisignPublicKeyData = new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignPublicKeyData();
			global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSecretKeyData data = 
			org.bouncycastle.pqc.crypto.sqisign.SQIsignEncodeLvl3.secretKeyFromBytesFull(this.privKey.getPrivateKey(), 0, sqisignPublicKeyData);
			org.bouncycastle.pqc.crypto.sqisign.SQIsignSignatureLvl3 sig = new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignatureLvl3();
			int num = global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignLvl3.protocolsSign(sig, sqisignPublicKeyData.curve, data, array, this.random);
			if (num != 1)
			{
				string message = "SQIsign sign: protocols_sign failed";
				throw new java.lang.IllegalStateException(message);
			}
			return global::org.bouncycastle.pqc.crypto.sqisign.SQIsignEncodeLvl3.signatureToBytes(sig);
		}
		
		/// <summary>
		/// Same steps as signLvl1, using the level-5 decoder, signing class and encoder together.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] signLvl5(byte[] array)
		{
			global::org.bouncycastle.pqc.crypto.sqisign.SQIsignPublicKeyData sqisignPublicKeyData = new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignPublicKeyData();
			global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSecretKeyData data = 
			org.bouncycastle.pqc.crypto.sqisign.SQIsignEncodeLvl5.secretKeyFromBytesFull(this.privKey.getPrivateKey(), 0, sqisignPublicKeyData);
			org.bouncycastle.pqc.crypto.sqisign.SQIsignSignatureLvl5 sig = new global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignatureLvl5();
			int num = global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignLvl5.protocolsSign(sig, sqisignPublicKeyData.curve, data, array, this.random);
			if (num != 1)
			{
				string message = "SQIsign sign: protocols_sign failed";
				throw new java.lang.IllegalStateException(message);
			}
			return global::org.bouncycastle.pqc.crypto.sqisign.SQIsignEncodeLvl5.signatureToBytes(sig);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool verifyLvl1(byte[] array1, byte[] array2)
		{
			// Only 148-byte input is accepted at level 1. For example, a null, 147-byte or
			// 149-byte signature returns false before any decoding.
			if (array2 == null || array2.Length != 148)
			{
				return false;
			}
			// This call sits outside both try blocks, so an exception while decoding the stored
			// public key reaches the caller instead of becoming false.
			global::org.bouncycastle.pqc.crypto.sqisign.SQIsignPublicKeyData sqisignPublicKeyData = 
			org.bouncycastle.pqc.crypto.sqisign.SQIsignEncodeLvl1.publicKeyFromBytes(this.pubKey.getPublicKey());
			org.bouncycastle.pqc.crypto.sqisign.SQIsignSignatureLvl1 sig;
			try
			{
				// A malformed encoding that the decoder rejects with IllegalArgumentException
				// counts as an invalid signature.
				sig = 
				org.bouncycastle.pqc.crypto.sqisign.SQIsignEncodeLvl1.signatureFromBytes(array2);
			}
			catch (java.lang.IllegalArgumentException)
			{
				return false;
			}
			try
			{
				// Only a status of exactly 1 means valid. An exception that maps to a Java
				// RuntimeException yields false; any other exception propagates.
				return org.bouncycastle.pqc.crypto.sqisign.SQIsignVerifyLvl1.protocolsVerify(sig, sqisignPublicKeyData.curve, sqisignPublicKeyData.hintPk, array1) == 1;
			}
			catch (global::System.Exception ex) when (global::ikvm.runtime.Util.mapException(ex) is java.lang.RuntimeException)
			{
				return false;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool verifyLvl3(byte[] array1, byte[] array2)
		{
			// Only 224-byte input is accepted at level 3; any other length, or null, returns false
			// at once.
			if (array2 == null || array2.Length != 224)
			{
				return false;
			}
			// Like level 1, a failure decoding the public key here is not caught.
			global::org.bouncycastle.pqc.crypto.sqisign.SQIsignPublicKeyData sqisignPublicKeyData = 
			org.bouncycastle.pqc.crypto.sqisign.SQIsignEncodeLvl3.publicKeyFromBytes(this.pubKey.getPublicKey());
			org.bouncycastle.pqc.crypto.sqisign.SQIsignSignatureLvl3 sig;
			try
			{
				sig = 
				org.bouncycastle.pqc.crypto.sqisign.SQIsignEncodeLvl3.signatureFromBytes(array2);
			}
			catch (java.lang.IllegalArgumentException)
			{
				return false;
			}
			try
			{
				return org.bouncycastle.pqc.crypto.sqisign.SQIsignVerifyLvl3.protocolsVerify(sig, sqisignPublicKeyData.curve, sqisignPublicKeyData.hintPk, array1) == 1;
			}
			catch (global::System.Exception ex) when (global::ikvm.runtime.Util.mapException(ex) is java.lang.RuntimeException)
			{
				return false;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool verifyLvl5(byte[] array1, byte[] array2)
		{
			// Only 292-byte input is accepted at level 5; any other length, or null, returns false
			// at once.
			if (array2 == null || array2.Length != 292)
			{
				return false;
			}
			// Like the other levels, a failure decoding the public key here is not caught.
			global::org.bouncycastle.pqc.crypto.sqisign.SQIsignPublicKeyData sqisignPublicKeyData = 
			org.bouncycastle.pqc.crypto.sqisign.SQIsignEncodeLvl5.publicKeyFromBytes(this.pubKey.getPublicKey());
			org.bouncycastle.pqc.crypto.sqisign.SQIsignSignatureLvl5 sig;
			try
			{
				sig = 
				org.bouncycastle.pqc.crypto.sqisign.SQIsignEncodeLvl5.signatureFromBytes(array2);
			}
			catch (java.lang.IllegalArgumentException)
			{
				return false;
			}
			try
			{
				return org.bouncycastle.pqc.crypto.sqisign.SQIsignVerifyLvl5.protocolsVerify(sig, sqisignPublicKeyData.curve, sqisignPublicKeyData.hintPk, array1) == 1;
			}
			catch (global::System.Exception ex) when (global::ikvm.runtime.Util.mapException(ex) is java.lang.RuntimeException)
			{
				return false;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SQIsignSigner()
		{
		}
		
		/// <summary>
		/// A cp of the wrong class fails at the cast. Each branch nulls the other mode's fields, so
		/// a re-initialized signer keeps only the key for its new mode.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void init(bool forSigning, org.bouncycastle.crypto.CipherParameters cp)
		{
			int flag = forSigning ? 1 : 0;
			if (flag != 0)
			{
				this.pubKey = null;
				// Unwrapping ParametersWithRandom uses the caller's random source. A bare private
				// key falls back to CryptoServicesRegistrar.getSecureRandom().
				if (cp is org.bouncycastle.crypto.@params.ParametersWithRandom)
				{
					global::org.bouncycastle.crypto.@params.ParametersWithRandom parametersWithRandom = (global::org.bouncycastle.crypto.@params.ParametersWithRandom)cp;
					this.privKey = (global::org.bouncycastle.pqc.crypto.sqisign.SQIsignPrivateKeyParameters)parametersWithRandom.getParameters();
					this.random = parametersWithRandom.getRandom();
				}
				else
				{
					this.privKey = (global::org.bouncycastle.pqc.crypto.sqisign.SQIsignPrivateKeyParameters)cp;
					this.random = global::org.bouncycastle.crypto.CryptoServicesRegistrar.getSecureRandom();
				}
				// The parameters come from the key itself, so the level chosen later follows the
				// key's own parameter set.
				this.@params = this.privKey.getParameters();
			}
			else
			{
				this.pubKey = (global::org.bouncycastle.pqc.crypto.sqisign.SQIsignPublicKeyParameters)cp;
				this.@params = this.pubKey.getParameters();
				this.privKey = null;
				this.random = null;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] generateSignature(byte[] barr)
		{
			// privKey is non-null only after init(true, ...), so this rejects a signer that is
			// uninitialized or in verify mode.
			if (this.privKey == null)
			{
				string message = "SQIsign signer not initialized for signing";
				throw new java.lang.IllegalStateException(message);
			}
			// Checks snt, snu and snv in turn with ==. A parameter set matching none of them
			// reaches the exception at the end.
			if (this.@params == SQIsignParameters.snt)
			{
				return this.signLvl1(barr);
			}
			if (this.@params == SQIsignParameters.snu)
			{
				return this.signLvl3(barr);
			}
			if (this.@params == SQIsignParameters.snv)
			{
				return this.signLvl5(barr);
			}
			string message2 = new java.lang.StringBuilder().append("Unknown SQIsign parameter set: ").append(this.@params).toString();
			throw new java.lang.IllegalStateException(message2);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool verifySignature(byte[] barr1, byte[] barr2)
		{
			// pubKey is non-null only after init(false, ...), so a signer that is uninitialized or
			// in signing mode throws here rather than returning false.
			if (this.pubKey == null)
			{
				string message = "SQIsign signer not initialized for verification";
				throw new java.lang.IllegalStateException(message);
			}
			// Uses the same == dispatch as generateSignature. An unknown set throws instead of
			// reporting the signature as invalid.
			if (this.@params == SQIsignParameters.snt)
			{
				return this.verifyLvl1(barr1, barr2);
			}
			if (this.@params == SQIsignParameters.snu)
			{
				return this.verifyLvl3(barr1, barr2);
			}
			if (this.@params == SQIsignParameters.snv)
			{
				return this.verifyLvl5(barr1, barr2);
			}
			string message2 = new java.lang.StringBuilder().append("Unknown SQIsign parameter set: ").append(this.@params).toString();
			throw new java.lang.IllegalStateException(message2);
		}
	}
}
