/*
 * Wraps SM9 signature master public-key parameters as a JCA PublicKey with an X.509
 * SubjectPublicKeyInfo encoding. It can produce the user public key for any identity without the
 * master secret. It compares and hashes by its full encoding, and serializes through SM9KeyProxy
 * carrying that encoding.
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
using org.bouncycastle.util;
using System.Runtime.Serialization;


namespace org.bouncycastle.jcajce.provider.asymmetric.sm9
{
	[Implements(new string[] {
		"org.bouncycastle.jcajce.interfaces.SM9SigMasterPublicKey"
	})]
	[Serializable]
	[SourceFile(default)]
	internal class BCSM9SigMasterPublicKey : java.lang.Object, SM9SigMasterPublicKey, PublicKey, Key, Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Transient)]
		[NonSerialized]
		private SM9SigMasterPublicKeyParameters keyParams;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			try
			{
				// The sm9sign OID names the algorithm and the parameters' encoding becomes the key
				// bit string, then the whole structure is DER-encoded.
				SubjectPublicKeyInfo subjectPublicKeyInfo = new SubjectPublicKeyInfo(new AlgorithmIdentifier(GMObjectIdentifiers.sm9sign), keyParams.getEncoded());
				return subjectPublicKeyInfo.getEncoded("DER");
			}
			catch (IOException e)
			{
				// An IOException during encoding surfaces as an unchecked IllegalStateException,
				// so equals and hashCode, which call getEncoded, need no checked exception
				// handling.
				throw Exceptions.illegalStateException("unable to encode SM9 master public key", e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BCSM9SigMasterPublicKey(SM9SigMasterPublicKeyParameters parameters)
		{
			keyParams = parameters;
		}

		internal virtual SM9SigMasterPublicKeyParameters getKeyParameters()
		{
			return keyParams;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual PublicKey getUserPublicKey(byte[] identity)
		{
			// Built from the master public parameters and the identity alone, the same way the
			// master private key builds the public half in generateUserKeyPair.
			return new BCSM9SigPublicKey(keyParams, identity);
		}

		public virtual string getAlgorithm()
		{
			return "SM9-SIGN";
		}

		public virtual string getFormat()
		{
			return "X.509";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (o == (object)this)
			{
				return true;
			}

			if (!(o is BCSM9SigMasterPublicKey))
			{
				return false;
			}

			// Both encodings are rebuilt on every call, and keys match when their DER
			// SubjectPublicKeyInfo bytes match.
			return Arrays.areEqual(getEncoded(), ((BCSM9SigMasterPublicKey)o).getEncoded());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			return Arrays.hashCode(getEncoded());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private object writeReplace()
		{
			// The stream carries the X.509 encoding inside SM9KeyProxy with the flag false, where
			// the master private key's proxy uses true.
			return new SM9KeyProxy(false, getEncoded());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.InvalidObjectException" })]
		private void readObject(ObjectInputStream inputStream)
		{
			// Only the proxy path rebuilds this class, so its direct stream form is rejected.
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
		protected BCSM9SigMasterPublicKey(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
