/*
 * Presents SM9 encryption user public-key parameters (a master public key plus an identity and
 * hid) as a JCA PublicKey. The key has no standalone encoding, so getFormat and getEncoded both
 * return null. Callers reach the material through getMasterPublicKey and getIdentity instead.
 * Equality and hashing use the hid, the master public key encoding and the identity, and Java
 * serialization is refused in both directions.
 */
#nullable disable
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using java.io;
using java.lang;
using java.security;

using org.bouncycastle.asn1.gm;
using org.bouncycastle.asn1.x509;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.jcajce.interfaces;
using org.bouncycastle.math.ec;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util;
using System.Runtime.Serialization;


namespace org.bouncycastle.jcajce.provider.asymmetric.sm9
{
	[Implements(new string[] {
		"org.bouncycastle.jcajce.interfaces.SM9EncUserPublicKey"
	})]
	[Serializable]
	[SourceFile(default)]
	internal class BCSM9EncPublicKey : java.lang.Object, SM9EncUserPublicKey, PublicKey, Key, Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Transient)]
		[NonSerialized]
		private SM9EncPublicKeyParameters keyParams;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Transient)]
		[NonSerialized]
		private BCSM9EncMasterPublicKey masterPublicKey;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BCSM9EncPublicKey(SM9EncPublicKeyParameters parameters)
		{
			keyParams = parameters;
			// Wrapped once here, so getMasterPublicKey returns the same instance on every call.
			masterPublicKey = new BCSM9EncMasterPublicKey(parameters.getMasterPublicKey());
		}

		internal virtual SM9EncPublicKeyParameters getKeyParameters()
		{
			return keyParams;
		}

		public virtual SM9EncMasterPublicKey getMasterPublicKey()
		{
			return masterPublicKey;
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
			// Null tells JCA callers there is no standard encoded form, and getEncoded returns
			// null to match.
			return null;
		}

		public virtual byte[] getEncoded()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (o == (object)this)
			{
				return true;
			}

			if (!(o is BCSM9EncPublicKey))
			{
				return false;
			}

			BCSM9EncPublicKey other = (BCSM9EncPublicKey)o;

			// Compares the hid, the master public key encoding and the identity. The usage value
			// is not part of this comparison.
			return (byte)keyParams.getHid() == (byte)other.keyParams.getHid() && Arrays.areEqual(keyParams.getMasterPublicKey().getEncoded(), other.keyParams.getMasterPublicKey().getEncoded()) && Arrays.areEqual(keyParams.getIdentity(), other.keyParams.getIdentity());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Recomputed on each call with the same formula the encryption private key fixes at
			// construction. Given equal master public key encodings, identities and hid values,
			// both key types yield the same hash.
			return 31 * (31 * Arrays.hashCode(keyParams.getMasterPublicKey().getEncoded()) + Arrays.hashCode(keyParams.getIdentity())) + (sbyte)keyParams.getHid();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		private object writeReplace()
		{
			// Serialization is blocked here. The message directs callers to store the master
			// public key and the identity instead.
			throw new NotSerializableException("SM9 recipient public keys are not serializable standalone; persist the master public key and identity separately");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.InvalidObjectException" })]
		private void readObject(ObjectInputStream inputStream)
		{
			// Rejects any stream that tries to rebuild this class directly.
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
		protected BCSM9EncPublicKey(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
