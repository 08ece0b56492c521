/*
 * Wraps SM9 encryption user private-key parameters as a JCA PrivateKey that can be destroyed,
 * exported as PKCS#8 and compared, but not serialized. All key state, including the destroyed
 * flag, lives in the wrapped parameters object, and getKeyParameters hands that same object out,
 * so destroying through either path affects both. The hash is fixed at construction from public
 * parts only. equals checks those public parts before comparing the secret encoding in constant
 * time.
 */
#nullable disable
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using java.io;
using java.lang;
using java.security;
using javax.security.auth;

using org.bouncycastle.asn1;
using org.bouncycastle.asn1.gm;
using org.bouncycastle.asn1.pkcs;
using org.bouncycastle.asn1.x509;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.jcajce.interfaces;
using org.bouncycastle.util;
using org.bouncycastle.util.encoders;
using System.Runtime.Serialization;


namespace org.bouncycastle.jcajce.provider.asymmetric.sm9
{
	[Implements(new string[] {
		"org.bouncycastle.jcajce.interfaces.SM9EncUserPrivateKey",
		"javax.security.auth.Destroyable"
	})]
	[Serializable]
	[SourceFile(default)]
	internal class BCSM9EncPrivateKey : java.lang.Object, SM9EncUserPrivateKey, PrivateKey, Key, Serializable.__Interface, Destroyable, ISerializable
	{
		private const long serialVersionUID = 1L;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Transient)]
		[NonSerialized]
		private SM9EncPrivateKeyParameters keyParams;

		// Computed once in the constructor, so hashCode never reads keyParams and returns the same
		// value after destroy().
		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Transient)]
		[NonSerialized]
		private int hash;

		[MethodImpl(MethodImplOptions.NoInlining)]

		internal BCSM9EncPrivateKey(SM9EncPrivateKeyParameters parameters)
		{
			keyParams = parameters;
			// Combines the master public key encoding hash a, the identity hash b and hid h as
			// 31*(31*a+b)+h. For a=2, b=3, h=1 this gives 31*65+1 = 2016. No secret bytes enter
			// the hash.
			hash = 31 * (31 * Arrays.hashCode(parameters.getMasterPublicKey().getEncoded()) + Arrays.hashCode(parameters.getIdentity())) + (sbyte)parameters.getHid();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isDestroyed()
		{
			return keyParams.isDestroyed();
		}

		internal virtual SM9EncPrivateKeyParameters getKeyParameters()
		{
			return keyParams;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getIdentity()
		{
			return keyParams.getIdentity();
		}

		public virtual string getAlgorithm()
		{
			return "SM9-ENC";
		}

		public virtual string getFormat()
		{
			return "PKCS#8";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			try
			{
				// This IllegalStateException is not an IOException, so it passes through the catch
				// below unchanged.
				if (keyParams.isDestroyed())
				{
					throw new IllegalStateException("key destroyed");
				}
				// PKCS#8 PrivateKeyInfo: the sm9encrypt OID as the algorithm, and the parameters'
				// own encoding wrapped as a DER octet string.
				PrivateKeyInfo privateKeyInfo = new PrivateKeyInfo(new AlgorithmIdentifier(GMObjectIdentifiers.sm9encrypt), new DEROctetString(keyParams.getEncoded()));
				return privateKeyInfo.getEncoded("DER");
			}
			catch (IOException e)
			{
				throw Exceptions.illegalStateException("unable to encode SM9 user decryption key", e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			// The identity check comes first, so an instance equals itself even after it has been
			// destroyed.
			if (o == (object)this)
			{
				return true;
			}

			if (!(o is BCSM9EncPrivateKey))
			{
				return false;
			}

			// Two distinct key objects never compare equal once either of them is destroyed.
			if (isDestroyed() || ((BCSM9EncPrivateKey)o).isDestroyed())
			{
				return false;
			}

			BCSM9EncPrivateKey other = (BCSM9EncPrivateKey)o;

			// Public fields are compared with ordinary array equality first, so a mismatch returns
			// before any secret bytes are fetched.
			if ((byte)keyParams.getHid() != (byte)other.keyParams.getHid() || keyParams.getUsage() != other.keyParams.getUsage() || !Arrays.areEqual(keyParams.getMasterPublicKey().getEncoded(), other.keyParams.getMasterPublicKey().getEncoded()) || !Arrays.areEqual(keyParams.getIdentity(), other.keyParams.getIdentity()))
			{
				return false;
			}

			byte[] encoded = keyParams.getEncoded();
			byte[] otherEncoded = other.keyParams.getEncoded();

			try
			{
				// The comparison runs in constant time, so its duration does not depend on where
				// the secret encodings differ. The finally block zeroes both arrays returned by
				// getEncoded.
				return Arrays.constantTimeAreEqual(encoded, otherEncoded);
			}
			finally
			{
				Arrays.clear(encoded);
				Arrays.clear(otherEncoded);
			}
		}

		public override int hashCode()
		{
			return hash;
		}

		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		public virtual void destroy()
		{
			// Synchronized on this instance. The destroyed state is kept by keyParams, which
			// isDestroyed and getEncoded both consult.
			keyParams.destroy();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		private object writeReplace()
		{
			// Java serialization calls writeReplace before writing, so any attempt to serialize
			// this key fails here.
			throw new NotSerializableException("SM9 user identity keys are not serializable standalone; re-derive from the master key via generateUserKeyPair");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.InvalidObjectException" })]
		private void readObject(ObjectInputStream inputStream)
		{
			throw new InvalidObjectException("SM9 user keys are not serializable");
		}

		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			this.GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected BCSM9EncPrivateKey(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
