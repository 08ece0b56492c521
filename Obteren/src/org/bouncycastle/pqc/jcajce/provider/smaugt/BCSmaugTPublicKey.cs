/*
 * Wraps SmaugT public key parameters as a Java-style public key. The key can be built from raw
 * parameters or from a SubjectPublicKeyInfo structure, and it reports its algorithm, parameter
 * spec and X.509 encoding from those parameters. The parameters field is the only state: equality,
 * hashing, the algorithm name and the encoding all derive from it. Java serialization stores only
 * the encoded SubjectPublicKeyInfo bytes and rebuilds the parameters through the same init path
 * that the SubjectPublicKeyInfo constructor uses. .NET serialization is routed through the runtime
 * Serialization helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using ikvm.@internal;
using IKVM.Attributes;

namespace org.bouncycastle.pqc.jcajce.provider.smaugt
{
	[Implements(new string[]{"java.security.PublicKey", "org.bouncycastle.pqc.jcajce.interfaces.SmaugTKey"})]
	[Serializable]
	[SourceFile(null)]
	public class BCSmaugTPublicKey : global::java.security.PublicKey, global::org.bouncycastle.pqc.jcajce.interfaces.SmaugTKey, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		private const long serialVersionUID = 1L;
		
		// Kept out of default serialization; writeObject stores the key's encoding in its place,
		// and readObject restores this field from it.
		[NonSerialized]
		private global::org.bouncycastle.pqc.crypto.smaugt.SmaugTPublicKeyParameters @params;
		
		// Builds a SubjectPublicKeyInfo from the parameters and returns its DER bytes; an
		// IOException while encoding is swallowed and null is returned instead.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			try
			{
				global::org.bouncycastle.asn1.x509.SubjectPublicKeyInfo subjectPublicKeyInfo = global::org.bouncycastle.pqc.crypto.util.SubjectPublicKeyInfoFactory.createSubjectPublicKeyInfo((global::org.bouncycastle.crypto.@params.AsymmetricKeyParameter)this.@params);
				return subjectPublicKeyInfo.getEncoded();
			}
			catch (global::java.io.IOException)
			{
			}
			return null;
		}
		
		[Throws(new string[]{"java.io.IOException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void init(global::org.bouncycastle.asn1.x509.SubjectPublicKeyInfo subjectPublicKeyInfo)
		{
			// The factory result is cast to SmaugT parameters, so a SubjectPublicKeyInfo
			// describing another algorithm fails at this cast.
			this.@params = (global::org.bouncycastle.pqc.crypto.smaugt.SmaugTPublicKeyParameters)(object)global::org.bouncycastle.pqc.crypto.util.PublicKeyFactory.createKey(subjectPublicKeyInfo);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::org.bouncycastle.pqc.jcajce.@spec.SmaugTParameterSpec getParameterSpec()
		{
			// Looks the spec up by the parameter set's name, so the result depends on
			// SmaugTParameterSpec recognising that name.
			return global::org.bouncycastle.pqc.jcajce.@spec.SmaugTParameterSpec.fromName(this.@params.getParameters().getName());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BCSmaugTPublicKey(global::org.bouncycastle.pqc.crypto.smaugt.SmaugTPublicKeyParameters stpkp)
		{
			this.@params = stpkp;
		}
		
		[Throws(new string[]{"java.io.IOException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BCSmaugTPublicKey(global::org.bouncycastle.asn1.x509.SubjectPublicKeyInfo spki)
		{
			this.init(spki);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (obj == (object)this)
			{
				return true;
			}
			if (obj is global::org.bouncycastle.pqc.jcajce.provider.smaugt.BCSmaugTPublicKey)
			{
				global::org.bouncycastle.pqc.jcajce.provider.smaugt.BCSmaugTPublicKey bCSmaugTPublicKey = (global::org.bouncycastle.pqc.jcajce.provider.smaugt.BCSmaugTPublicKey)obj;
				// Two keys are equal when their parameter encodings match byte for byte, whichever
				// constructor built them.
				return global::org.bouncycastle.util.Arrays.areEqual(this.@params.getEncoded(), bCSmaugTPublicKey.@params.getEncoded());
			}
			return false;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Hashes the same encoding that equals compares, so equal keys get equal hash codes.
			return global::org.bouncycastle.util.Arrays.hashCode(this.@params.getEncoded());
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getAlgorithm()
		{
			// Returns the parameter-set name uppercased; SmaugTCipherSpi compares this value with
			// its own uppercased name when it is locked to a parameter set.
			return global::org.bouncycastle.util.Strings.toUpperCase(this.@params.getParameters().getName());
		}
		
		public virtual string getFormat()
		{
			return "X.509";
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.security.spec.AlgorithmParameterSpec getParams()
		{
			return global::org.bouncycastle.jcajce.provider.asymmetric.util.NamedParameterSpecUtil.getNamedParameterSpec(this.getParameterSpec().getName());
		}
		
		// Gives the cipher in this namespace the raw parameters it encapsulates against.
		internal virtual global::org.bouncycastle.pqc.crypto.smaugt.SmaugTPublicKeyParameters getKeyParams()
		{
			return this.@params;
		}
		
		[Throws(new string[]{"java.io.IOException", "java.lang.ClassNotFoundException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void readObject(global::java.io.ObjectInputStream stream)
		{
			// Must read in the order writeObject wrote: default fields first, then the encoded
			// SubjectPublicKeyInfo, which is re-parsed because params is not serialized.
			stream.defaultReadObject();
			byte[] array = (byte[])stream.readObject();
			this.init(global::org.bouncycastle.asn1.x509.SubjectPublicKeyInfo.getInstance((object)array));
		}
		
		[Throws(new string[]{"java.io.IOException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void writeObject(global::java.io.ObjectOutputStream stream)
		{
			stream.defaultWriteObject();
			stream.writeObject((object)this.getEncoded());
		}
		
		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Hands .NET serialization to the runtime Serialization helper rather than writing
			// fields here.
			Serialization.writeObject((object)this, info);
		}
		
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}
		
		[HideFromJava]
		protected BCSmaugTPublicKey(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject((object)this, info);
		}
	}
}
