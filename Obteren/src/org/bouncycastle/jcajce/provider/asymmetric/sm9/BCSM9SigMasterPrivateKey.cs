/*
 * Wraps SM9 signature master private-key parameters as a destroyable JCA PrivateKey that also
 * issues user key pairs. generateUserKeyPair derives a user private key for an identity from the
 * master secret. It pairs that key with a public key built from the master public parameters and
 * the same identity. The key exports as PKCS#8 and serializes through SM9KeyProxy carrying that
 * encoding, and direct deserialization is rejected.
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
		"org.bouncycastle.jcajce.interfaces.SM9SigMasterPrivateKey",
		"javax.security.auth.Destroyable"
	})]
	[Serializable]
	[SourceFile(default)]
	internal class BCSM9SigMasterPrivateKey : java.lang.Object, SM9SigMasterPrivateKey, PrivateKey, Key, Serializable.__Interface, Destroyable, SM9SigUserKeyGenerator, ISerializable
	{
		private const long serialVersionUID = 1L;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Transient)]
		[NonSerialized]
		private SM9SigMasterPrivateKeyParameters keyParams;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isDestroyed()
		{
			return keyParams.isDestroyed();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			try
			{
				// This exception is not an IOException, so the catch below lets it through
				// unchanged.
				if (keyParams.isDestroyed())
				{
					throw new IllegalStateException("key destroyed");
				}
				// PKCS#8 PrivateKeyInfo with the sm9sign OID, and the parameters' encoding as a
				// DER octet string.
				PrivateKeyInfo privateKeyInfo = new PrivateKeyInfo(new AlgorithmIdentifier(GMObjectIdentifiers.sm9sign), new DEROctetString(keyParams.getEncoded()));
				return privateKeyInfo.getEncoded("DER");
			}
			catch (IOException e)
			{
				throw Exceptions.illegalStateException("unable to encode SM9 master private key", e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BCSM9SigPrivateKey extractPrivateKey(byte[] identity)
		{
			// Each call creates a new user key object from the master parameters, and nothing is
			// cached between calls.
			return new BCSM9SigPrivateKey(keyParams.generateUserKey(identity));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BCSM9SigMasterPrivateKey(SM9SigMasterPrivateKeyParameters parameters)
		{
			keyParams = parameters;
		}

		internal virtual SM9SigMasterPrivateKeyParameters getKeyParameters()
		{
			return keyParams;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual KeyPair generateUserKeyPair(byte[] identity)
		{
			// The public half is built from the master public parameters and the identity, the
			// private half from the master secret, so both belong to the same identity.
			return new KeyPair(new BCSM9SigPublicKey(keyParams.getPublicKeyParameters(), identity), extractPrivateKey(identity));
		}

		public virtual string getAlgorithm()
		{
			return "SM9-SIGN";
		}

		public virtual string getFormat()
		{
			return "PKCS#8";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (o == (object)this)
			{
				return true;
			}

			if (!(o is BCSM9SigMasterPrivateKey))
			{
				return false;
			}

			// The identity check above comes first, so a destroyed instance still equals itself,
			// while distinct destroyed keys never match.
			if (isDestroyed() || ((BCSM9SigMasterPrivateKey)o).isDestroyed())
			{
				return false;
			}

			BCSM9SigMasterPrivateKey other = (BCSM9SigMasterPrivateKey)o;
			byte[] encoded = keyParams.getEncoded();
			byte[] otherEncoded = other.keyParams.getEncoded();

			try
			{
				// The whole secret encodings are compared in constant time, then both arrays from
				// getEncoded are zeroed in the finally block.
				return Arrays.constantTimeAreEqual(encoded, otherEncoded);
			}
			finally
			{
				Arrays.clear(encoded);
				Arrays.clear(otherEncoded);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Derived from the master public key encoding, so no secret bytes feed the hash.
			return Arrays.hashCode(keyParams.getPublicKeyParameters().getEncoded());
		}

		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		public virtual void destroy()
		{
			keyParams.destroy();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		private object writeReplace()
		{
			// getEncoded would throw IllegalStateException for a destroyed key. This check reports
			// the condition as a NotSerializableException instead.
			if (keyParams.isDestroyed())
			{
				throw new NotSerializableException("key destroyed");
			}
			// The stream carries the PKCS#8 bytes inside SM9KeyProxy. The flag is true here and
			// false in the master public key's proxy.
			return new SM9KeyProxy(true, getEncoded());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.InvalidObjectException" })]
		private void readObject(ObjectInputStream inputStream)
		{
			// Instances are rebuilt only through the proxy, so a stream holding this class's own
			// form is rejected.
			throw new InvalidObjectException("SM9 master keys are read through their serialization proxy");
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
		protected BCSM9SigMasterPrivateKey(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
