/*
 * Represents an SM9 signature user public key as a master public key plus an identity byte string,
 * with no standalone encoded form. The constructor rejects a null or empty identity, keeps its own
 * copy, and builds one BCSM9SigMasterPublicKey wrapper that getMasterPublicKey then returns.
 * Equality and the hash both rest on the master parameters' encoding and the identity bytes, and
 * both are recomputed on every call. Java serialization of an instance fails both when writing and
 * when reading.
 */
using System;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.jcajce.interfaces;
using org.bouncycastle.util;
using ikvm.runtime;

namespace org.bouncycastle.jcajce.provider.asymmetric.sm9
{
	[global::System.Serializable]
	[global::IKVM.Attributes.Implements(new string[] { "org.bouncycastle.jcajce.interfaces.SM9SigUserPublicKey" })]
	internal class BCSM9SigPublicKey : global::java.lang.Object, SM9SigUserPublicKey, global::java.security.PublicKey, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		private const long serialVersionUID = 1L;

		[global::System.NonSerialized]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Transient | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private SM9SigMasterPublicKeyParameters masterParams;

		// A private copy of the identity; it is never handed out directly, so outside code cannot
		// change it.
		[global::System.NonSerialized]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Transient | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private byte[] identity;

		// Built once in the constructor, so repeated getMasterPublicKey calls return the same
		// wrapper object.
		[global::System.NonSerialized]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Transient | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private BCSM9SigMasterPublicKey masterPublicKey;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal BCSM9SigPublicKey(SM9SigMasterPublicKeyParameters masterParams, byte[] identity)
			: base()
		{
			// A null identity fails with NullPointerException and an empty one with
			// IllegalArgumentException, before any field is set.
			if (identity == null)
			{
				throw new global::java.lang.NullPointerException("identity cannot be null");
			}
			if (identity.Length == 0)
			{
				throw new global::java.lang.IllegalArgumentException("identity cannot be empty");
			}
			this.masterParams = masterParams;
			// Copies the caller's array, so later changes to that array do not alter this key's
			// identity, hash or equality.
			this.identity = Arrays.clone(identity);
			this.masterPublicKey = new BCSM9SigMasterPublicKey(masterParams);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual SM9SigMasterPublicKeyParameters getMasterPublicKeyParameters()
		{
			return this.masterParams;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual SM9SigMasterPublicKey getMasterPublicKey()
		{
			return this.masterPublicKey;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual byte[] getIdentity()
		{
			// Returns a fresh copy on each call so that callers cannot change the stored identity.
			return Arrays.clone(this.identity);
		}
		public virtual string getAlgorithm()
		{
			return "SM9-SIGN";
		}
		public virtual string getFormat()
		{
			// A null format together with a null getEncoded signals that this key has no standard
			// encoding; to rebuild it, keep the master public key and the identity.
			return null;
		}
		public virtual byte[] getEncoded()
		{
			return null;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (o == (object)this)
			{
				return true;
			}
			if (!(o is global::org.bouncycastle.jcajce.provider.asymmetric.sm9.BCSM9SigPublicKey))
			{
				return false;
			}
			BCSM9SigPublicKey pubKey = (BCSM9SigPublicKey)o;
			// Two keys are equal only when both the master parameter encodings and the identity
			// bytes match exactly.
			return Arrays.areEqual(this.masterParams.getEncoded(), pubKey.masterParams.getEncoded()) && Arrays.areEqual(this.identity, pubKey.identity);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Recomputed on each call with the same formula as the private key; for example, a
			// master encoding hash of 3 and an identity hash of 4 give 31 * 3 + 4 = 97.
			return 31 * Arrays.hashCode(this.masterParams.getEncoded()) + Arrays.hashCode(this.identity);
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.ObjectStreamException" })]
		private object writeReplace()
		{
			// Throwing from writeReplace stops Java serialization before any state is written; the
			// message directs callers to store the master public key and identity instead.
			throw new global::java.io.NotSerializableException("SM9 user public keys are not serializable standalone; persist the master public key and identity separately");
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.InvalidObjectException" })]
		private void readObject(global::java.io.ObjectInputStream _in_0)
		{
			// Rejects any incoming serialized stream for this class, so deserialization cannot
			// build a key that skipped the constructor's identity checks.
			throw new global::java.io.InvalidObjectException("SM9 user keys are not serializable");
		}
		[global::System.Security.SecurityCritical]
		[global::IKVM.Attributes.HideFromJava]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// The .NET ISerializable hook hands off to the ikvm serialization helper.
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[global::IKVM.Attributes.HideFromJava]
		protected BCSM9SigPublicKey(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// The .NET deserialization constructor likewise hands off to the ikvm helper.
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
