/*
 * Wraps SM9 signature user private key parameters as a Java private key that can be exported,
 * compared and destroyed. Encoding, identity lookup, destruction and equality all go through the
 * held parameters object, whose destroyed state blocks getEncoded and makes equals fail. The hash
 * is fixed at construction from the master public key encoding and the identity, so it does not
 * change after destroy. Java serialization of an instance fails both when writing and when
 * reading.
 */
using System;
using org.bouncycastle.asn1;
using org.bouncycastle.asn1.gm;
using org.bouncycastle.asn1.pkcs;
using org.bouncycastle.asn1.x509;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.jcajce.interfaces;
using org.bouncycastle.util;
using ikvm.runtime;

namespace org.bouncycastle.jcajce.provider.asymmetric.sm9
{
	[global::System.Serializable]
	[global::IKVM.Attributes.Implements(new string[] { "org.bouncycastle.jcajce.interfaces.SM9SigUserPrivateKey", "javax.security.auth.Destroyable" })]
	internal class BCSM9SigPrivateKey : global::java.lang.Object, SM9SigUserPrivateKey, global::java.security.PrivateKey, global::java.io.Serializable.__Interface, global::javax.security.auth.Destroyable, global::System.Runtime.Serialization.ISerializable
	{
		private const long serialVersionUID = 1L;

		// Held for the key's lifetime and marked transient, so no serialized form ever carries the
		// private key material.
		[global::System.NonSerialized]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Transient | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private SM9SigPrivateKeyParameters keyParams;

		// Cached hash computed once in the constructor; hashCode returns it without touching the
		// key parameters again.
		[global::System.NonSerialized]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Transient | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private int hash;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal BCSM9SigPrivateKey(SM9SigPrivateKeyParameters keyParams)
			: base()
		{
			this.keyParams = keyParams;
			// Combines two array hashes as 31 * master + identity; for example, a master encoding
			// hash of 2 and an identity hash of 5 give 67. Equal keys share both the master
			// encoding and the identity, so they also share this hash.
			this.hash = 31 * Arrays.hashCode(keyParams.getMasterPublicKey().getEncoded()) + Arrays.hashCode(keyParams.getIdentity());
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool isDestroyed()
		{
			return this.keyParams.isDestroyed();
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal virtual SM9SigPrivateKeyParameters getKeyParameters()
		{
			return this.keyParams;
		}
		public virtual string getAlgorithm()
		{
			return "SM9-SIGN";
		}
		public virtual string getFormat()
		{
			return "PKCS#8";
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			// Once the parameters are destroyed, export is refused instead of encoding wiped
			// material.
			if (this.keyParams.isDestroyed())
			{
				throw new global::java.lang.IllegalStateException("key destroyed");
			}
			try
			{
				// Builds a PKCS#8 PrivateKeyInfo whose algorithm identifier is the SM9 signing OID
				// with no parameters, and whose private key field is the raw parameter encoding
				// wrapped in an octet string.
				PrivateKeyInfo pki = new PrivateKeyInfo(new AlgorithmIdentifier(GMObjectIdentifiers.sm9sign), new DEROctetString(this.keyParams.getEncoded()));
				return pki.getEncoded("DER");
			}
			catch (global::java.io.IOException e)
			{
				// Turns the checked IOException into an unchecked IllegalStateException, so
				// callers of getEncoded need not handle an I/O failure.
				throw global::org.bouncycastle.util.Exceptions.illegalStateException("unable to encode SM9 user private key", e);
			}
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual byte[] getIdentity()
		{
			return this.keyParams.getIdentity();
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (o == (object)this)
			{
				return true;
			}
			if (!(o is global::org.bouncycastle.jcajce.provider.asymmetric.sm9.BCSM9SigPrivateKey))
			{
				return false;
			}
			// A destroyed key never equals another instance, even one with the same contents; only
			// the identity check above can still return true.
			if (this.isDestroyed() || ((BCSM9SigPrivateKey)o).isDestroyed())
			{
				return false;
			}
			BCSM9SigPrivateKey other = (BCSM9SigPrivateKey)o;
			// The master public key and identity are public values, so they are compared with an
			// ordinary array comparison before the private encodings are read at all.
			if (!Arrays.areEqual(this.keyParams.getMasterPublicKey().getEncoded(), other.keyParams.getMasterPublicKey().getEncoded()) || !Arrays.areEqual(this.keyParams.getIdentity(), other.keyParams.getIdentity()))
			{
				return false;
			}
			byte[] a = this.keyParams.getEncoded();
			byte[] b = other.keyParams.getEncoded();
			try
			{
				// Uses a constant-time comparison so that the time taken does not show where the
				// two private encodings first differ.
				return Arrays.constantTimeAreEqual(a, b);
			}
			finally
			{
				// The finally block wipes both arrays returned by getEncoded, even if the
				// comparison throws, which shortens the time the private bytes remain in memory.
				Arrays.clear(a);
				Arrays.clear(b);
			}
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			return this.hash;
		}
		// Synchronized on this instance, so concurrent destroy calls on the same key are
		// serialized.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void destroy()
		{
			this.keyParams.destroy();
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.ObjectStreamException" })]
		private object writeReplace()
		{
			// Java serialization calls writeReplace before writing any state, so throwing here
			// stops every attempt to serialize this key.
			throw new global::java.io.NotSerializableException("SM9 user identity keys are not serializable standalone; re-derive from the master key via generateUserKeyPair");
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.InvalidObjectException" })]
		private void readObject(global::java.io.ObjectInputStream _in_0)
		{
			// Rejects deserialization of any stream that claims to hold this class, so no instance
			// can be rebuilt from bytes.
			throw new global::java.io.InvalidObjectException("SM9 user keys are not serializable");
		}
		[global::System.Security.SecurityCritical]
		[global::IKVM.Attributes.HideFromJava]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// The .NET ISerializable hook passes the work to the ikvm serialization helper,
			// keeping a single serialization path.
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[global::IKVM.Attributes.HideFromJava]
		protected BCSM9SigPrivateKey(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// The .NET deserialization constructor likewise hands off to the ikvm helper.
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
