/*
 * Provides a key-wrapping cipher built on the SmaugT key encapsulation mechanism. Only wrap and
 * unwrap modes are accepted, and update, doFinal, mode and padding calls are all rejected.
 * engineInit chooses the key-wrap spec, falling back to AES-KWP when none is given. For wrapping
 * it stores the public key and a KEM generator; for unwrapping it stores the private key. An
 * instance built from a fixed parameter set also rejects keys of any other set. engineWrap
 * encapsulates a secret against the public key, wraps the target key's encoding with it and
 * returns the encapsulation followed by the wrapped bytes. engineUnwrap splits that layout at the
 * encapsulation length, recovers the secret with the private key and unwraps the rest, so an init
 * call must come before either.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;

namespace org.bouncycastle.pqc.jcajce.provider.smaugt
{
	[SourceFile(null)]
	[NonNestedInnerClass("org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTCipherSpi$Mode1")]
	[NonNestedInnerClass("org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTCipherSpi$Mode3")]
	[NonNestedInnerClass("org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTCipherSpi$Mode5")]
	[NonNestedInnerClass("org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTCipherSpi$ModeT")]
	[NonNestedInnerClass("org.bouncycastle.pqc.jcajce.provider.smaugt.SmaugTCipherSpi$Base")]
	public class SmaugTCipherSpi : global::javax.crypto.CipherSpi
	{
		/// <summary>
		/// Used in error messages and as the AlgorithmParameters lookup name; it is uppercased when
		/// it comes from a parameter set.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string algorithmName;
		
		/// <summary>
		/// Created only in wrap mode, seeded with the SecureRandom that CryptoServicesRegistrar
		/// resolves from the caller's random.
		/// </summary>
		private global::org.bouncycastle.pqc.crypto.smaugt.SmaugTKEMGenerator kemGen;
		
		/// <summary>
		/// The key-wrap spec that turns the KEM secret into a wrapper or unwrapper in both
		/// directions.
		/// </summary>
		private global::org.bouncycastle.jcajce.@spec.KTSParameterSpec kemParameterSpec;
		
		private global::org.bouncycastle.pqc.jcajce.provider.smaugt.BCSmaugTPublicKey wrapKey;
		
		private global::org.bouncycastle.pqc.jcajce.provider.smaugt.BCSmaugTPrivateKey unwrapKey;
		
		private global::java.security.AlgorithmParameters engineParams;
		
		/// <summary>
		/// Set only by the constructor that takes parameters; when non-null, engineInit locks the
		/// cipher to this parameter set.
		/// </summary>
		private global::org.bouncycastle.pqc.crypto.smaugt.SmaugTParameters smaugTParameters;
		
		[Throws(new string[]{"java.security.InvalidKeyException", "java.security.InvalidAlgorithmParameterException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void engineInit(int opmode, global::java.security.Key key, global::java.security.spec.AlgorithmParameterSpec param, global::java.security.SecureRandom random)
		{
			// KEMParameterSpec is a KTSParameterSpec, so the AES-KWP default and a caller's spec
			// fill the same field.
			if (param == null)
			{
				kemParameterSpec = new global::org.bouncycastle.jcajce.@spec.KEMParameterSpec("AES-KWP");
			}
			else
			{
				if (!(param is global::org.bouncycastle.jcajce.@spec.KTSParameterSpec))
				{
					string text = new global::java.lang.StringBuilder().append(algorithmName).append(" can only accept KTSParameterSpec").toString();
					throw new global::java.security.InvalidAlgorithmParameterException(text);
				}
				kemParameterSpec = (global::org.bouncycastle.jcajce.@spec.KTSParameterSpec)param;
			}
			// Mode 3 is Cipher.WRAP_MODE and mode 4 is Cipher.UNWRAP_MODE; every other mode,
			// including encrypt and decrypt, is refused.
			if (opmode == 3)
			{
				if (key is global::org.bouncycastle.pqc.jcajce.provider.smaugt.BCSmaugTPublicKey)
				{
					wrapKey = (global::org.bouncycastle.pqc.jcajce.provider.smaugt.BCSmaugTPublicKey)key;
					kemGen = new global::org.bouncycastle.pqc.crypto.smaugt.SmaugTKEMGenerator(global::org.bouncycastle.crypto.CryptoServicesRegistrar.getSecureRandom(random));
				}
				else
				{
					string text2 = new global::java.lang.StringBuilder().append("Only a ").append(algorithmName).append(" public key can be used for wrapping").toString();
					throw new global::java.security.InvalidKeyException(text2);
				}
			}
			else
			{
				if (opmode != 4)
				{
					string text3 = "Cipher only valid for wrapping/unwrapping";
					throw new global::java.security.InvalidParameterException(text3);
				}
				if (key is global::org.bouncycastle.pqc.jcajce.provider.smaugt.BCSmaugTPrivateKey)
				{
					unwrapKey = (global::org.bouncycastle.pqc.jcajce.provider.smaugt.BCSmaugTPrivateKey)key;
				}
				else
				{
					string text4 = new global::java.lang.StringBuilder().append("Only a ").append(algorithmName).append(" private key can be used for unwrapping").toString();
					throw new global::java.security.InvalidKeyException(text4);
				}
			}
			// Compares the uppercased set name with key.getAlgorithm(); the SmaugT keys report
			// uppercased names too, so only keys of the locked set pass.
			if (smaugTParameters != null)
			{
				string text5 = global::org.bouncycastle.util.Strings.toUpperCase(smaugTParameters.getName());
				if (!text5.Equals(key.getAlgorithm()))
				{
					string text6 = new global::java.lang.StringBuilder().append("cipher locked to ").append(text5).toString();
					throw new global::java.security.InvalidKeyException(text6);
				}
			}
		}
		
		[Throws(new string[]{"java.security.NoSuchAlgorithmException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SmaugTCipherSpi(string algorithmName)
		{
			this.algorithmName = algorithmName;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SmaugTCipherSpi(global::org.bouncycastle.pqc.crypto.smaugt.SmaugTParameters smaugTParameters)
		{
			this.smaugTParameters = smaugTParameters;
			algorithmName = global::org.bouncycastle.util.Strings.toUpperCase(smaugTParameters.getName());
		}
		
		[Throws(new string[]{"java.security.NoSuchAlgorithmException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void engineSetMode(string mode)
		{
			string text = new global::java.lang.StringBuilder().append("Cannot support mode ").append(mode).toString();
			throw new global::java.security.NoSuchAlgorithmException(text);
		}
		
		[Throws(new string[]{"javax.crypto.NoSuchPaddingException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void engineSetPadding(string padding)
		{
			string text = new global::java.lang.StringBuilder().append("Padding ").append(padding).append(" unknown").toString();
			throw new global::javax.crypto.NoSuchPaddingException(text);
		}
		
		/// <summary>
		/// Returns a constant, whatever key is passed in.
		/// </summary>
		protected internal override int engineGetKeySize(global::java.security.Key key)
		{
			return 2048;
		}
		
		protected internal override int engineGetBlockSize()
		{
			return 0;
		}
		
		protected internal override int engineGetOutputSize(int inputLen)
		{
			return -1;
		}
		
		protected internal override byte[] engineGetIV()
		{
			return null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override global::java.security.AlgorithmParameters engineGetParameters()
		{
			// Built on the first call from the BCPQC provider under algorithmName and initialised
			// with the current wrap spec; later calls return the cached object, and any failure is
			// rethrown as IllegalStateException.
			if (engineParams == null)
			{
				try
				{
					engineParams = global::java.security.AlgorithmParameters.getInstance(algorithmName, "BCPQC");
					engineParams.init((global::java.security.spec.AlgorithmParameterSpec)kemParameterSpec);
				}
				catch (global::java.lang.Exception ex)
				{
					throw global::org.bouncycastle.util.Exceptions.illegalStateException(ex.toString(), ex);
				}
			}
			return engineParams;
		}
		
		[Throws(new string[]{"java.security.InvalidKeyException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void engineInit(int opmode, global::java.security.Key key, global::java.security.SecureRandom random)
		{
			try
			{
				// This overload cannot declare InvalidAlgorithmParameterException, so that
				// exception is rethrown as an unchecked IllegalArgumentException.
				engineInit(opmode, key, (global::java.security.spec.AlgorithmParameterSpec)null, random);
			}
			catch (global::java.security.InvalidAlgorithmParameterException ex)
			{
				throw global::org.bouncycastle.util.Exceptions.illegalArgumentException(ex.getMessage(), ex);
			}
		}
		
		[Throws(new string[]{"java.security.InvalidKeyException", "java.security.InvalidAlgorithmParameterException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void engineInit(int opmode, global::java.security.Key key, global::java.security.AlgorithmParameters parms, global::java.security.SecureRandom random)
		{
			global::java.security.spec.AlgorithmParameterSpec spec = null;
			if (parms != null)
			{
				try
				{
					// Any failure here, including parameters that hold another spec type, becomes
					// InvalidAlgorithmParameterException; null parameters pass a null spec on,
					// which selects the AES-KWP default.
					spec = (global::java.security.spec.AlgorithmParameterSpec)parms.getParameterSpec(ClassLiteral<global::org.bouncycastle.jcajce.@spec.KEMParameterSpec>.Value);
				}
				catch (global::java.lang.Exception)
				{
					string text = new global::java.lang.StringBuilder().append("can't handle parameter ").append(parms.toString()).toString();
					throw new global::java.security.InvalidAlgorithmParameterException(text);
				}
			}
			engineInit(opmode, key, spec, random);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override byte[] engineUpdate(byte[] input, int inputOffset, int inputLen)
		{
			// All four update and doFinal overloads throw, because data passes only through
			// engineWrap and engineUnwrap.
			string text = "Not supported in a wrapping mode";
			throw new global::java.lang.IllegalStateException(text);
		}
		
		[Throws(new string[]{"javax.crypto.ShortBufferException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int engineUpdate(byte[] input, int inputOffset, int inputLen, byte[] output, int outputOffset)
		{
			string text = "Not supported in a wrapping mode";
			throw new global::java.lang.IllegalStateException(text);
		}
		
		[Throws(new string[]{"javax.crypto.IllegalBlockSizeException", "javax.crypto.BadPaddingException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override byte[] engineDoFinal(byte[] input, int inputOffset, int inputLen)
		{
			string text = "Not supported in a wrapping mode";
			throw new global::java.lang.IllegalStateException(text);
		}
		
		[Throws(new string[]{"javax.crypto.ShortBufferException", "javax.crypto.IllegalBlockSizeException", "javax.crypto.BadPaddingException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int engineDoFinal(byte[] input, int inputOffset, int inputLen, byte[] output, int outputOffset)
		{
			string text = "Not supported in a wrapping mode";
			throw new global::java.lang.IllegalStateException(text);
		}
		
		[Throws(new string[]{"javax.crypto.IllegalBlockSizeException", "java.security.InvalidKeyException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override byte[] engineWrap(global::java.security.Key key)
		{
			// A key with no encoding is rejected up front; the encoding is fetched again below for
			// the actual wrapping.
			byte[] array = key.getEncoded();
			if (array == null)
			{
				string text = "Cannot wrap key, null encoding.";
				throw new global::java.security.InvalidKeyException(text);
			}
			try
			{
				try
				{
					// The encapsulated secret keys a wrapper built from kemParameterSpec; the
					// secret object is destroyed once the wrapper and the encapsulation have been
					// taken from it.
					global::org.bouncycastle.crypto.SecretWithEncapsulation secretWithEncapsulation = kemGen.generateEncapsulated(wrapKey.getKeyParams());
					global::org.bouncycastle.crypto.Wrapper keyWrapper = global::org.bouncycastle.jcajce.provider.asymmetric.util.WrapUtil.getKeyWrapper(kemParameterSpec, secretWithEncapsulation.getSecret());
					byte[] encapsulation = secretWithEncapsulation.getEncapsulation();
					secretWithEncapsulation.destroy();
					byte[] encoded = key.getEncoded();
					// Output is the encapsulation followed by the wrapped key; engineUnwrap relies
					// on the encapsulation coming first at its fixed length. The plain key
					// encoding is zeroed after wrapping.
					byte[] array2 = org.bouncycastle.util.Arrays.concatenate(encapsulation, keyWrapper.wrap(encoded, 0, encoded.Length));
					org.bouncycastle.util.Arrays.clear(encoded);
					return array2;
				}
				catch (global::java.lang.IllegalArgumentException ex)
				{
					// Argument errors from encapsulation or wrapping surface as
					// IllegalBlockSizeException, and so does a failure to destroy the secret.
					throw global::org.bouncycastle.jcajce.provider.util.SecurityExceptions.illegalBlockSizeException(new global::java.lang.StringBuilder().append("unable to generate KTS secret: ").append(ex.getMessage()).toString(), ex);
				}
			}
			catch (global::javax.security.auth.DestroyFailedException ex2)
			{
				throw global::org.bouncycastle.jcajce.provider.util.SecurityExceptions.illegalBlockSizeException(new global::java.lang.StringBuilder().append("unable to destroy interim values: ").append(ex2.getMessage()).toString(), ex2);
			}
		}
		
		[Throws(new string[]{"java.security.InvalidKeyException", "java.security.NoSuchAlgorithmException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override global::java.security.Key engineUnwrap(byte[] wrappedKey, string wrappedKeyAlgorithm, int wrappedKeyType)
		{
			// Only Cipher.SECRET_KEY (3) is supported, and the result is always a SecretKeySpec.
			if (wrappedKeyType != 3)
			{
				string text = "only SECRET_KEY supported";
				throw new global::java.security.InvalidKeyException(text);
			}
			try
			{
				try
				{
					global::org.bouncycastle.pqc.crypto.smaugt.SmaugTKEMExtractor sTKEMExtractor = new global::org.bouncycastle.pqc.crypto.smaugt.SmaugTKEMExtractor(unwrapKey.getKeyParams());
					// The first getEncapsulationLength() bytes are the encapsulation written by
					// engineWrap; the secret recovered from them keys the unwrapper and is zeroed
					// once the unwrapper exists.
					byte[] secret = sTKEMExtractor.extractSecret(org.bouncycastle.util.Arrays.copyOfRange(wrappedKey, 0, sTKEMExtractor.getEncapsulationLength()));
					global::org.bouncycastle.crypto.Wrapper keyUnwrapper = global::org.bouncycastle.jcajce.provider.asymmetric.util.WrapUtil.getKeyUnwrapper(kemParameterSpec, secret);
					org.bouncycastle.util.Arrays.clear(secret);
					// The rest of the input is the wrapped key: with encapsulation length E and
					// input length N, bytes E to N-1 are unwrapped.
					byte[] wrappedKey2 = org.bouncycastle.util.Arrays.copyOfRange(wrappedKey, sTKEMExtractor.getEncapsulationLength(), wrappedKey.Length);
					// The unwrapped bytes become a secret key under the caller's algorithm name,
					// which is not checked against the bytes.
					global::javax.crypto.spec.SecretKeySpec result = new global::javax.crypto.spec.SecretKeySpec(keyUnwrapper.unwrap(wrappedKey2, 0, wrappedKey2.Length), wrappedKeyAlgorithm);
					return result;
				}
				catch (global::java.lang.IllegalArgumentException ex)
				{
					// Argument errors map to NoSuchAlgorithmException, while an
					// InvalidCipherTextException from extraction or unwrapping becomes
					// InvalidKeyException.
					throw global::org.bouncycastle.jcajce.provider.util.SecurityExceptions.noSuchAlgorithmException(new global::java.lang.StringBuilder().append("unable to extract KTS secret: ").append(ex.getMessage()).toString(), ex);
				}
			}
			catch (global::org.bouncycastle.crypto.InvalidCipherTextException ex3)
			{
				throw global::org.bouncycastle.jcajce.provider.util.SecurityExceptions.invalidKeyException(new global::java.lang.StringBuilder().append("unable to extract KTS secret: ").append(ex3.getMessage()).toString(), ex3);
			}
		}
	}
}
