/*
 * Holds a checked SM9 G1 point used as the ephemeral public value of a key exchange. Bytes enter
 * through the byte-array constructor, which decodes, checks and normalizes the point. getEncoded
 * re-encodes the point on every call, and equals and hashCode both work on that encoding. Java
 * serialization is refused, and the encoded bytes serve as the transport form.
 */
#nullable disable
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using java.io;
using java.lang;
using java.security;

using org.bouncycastle.math.ec;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util;
using System.Runtime.Serialization;


namespace org.bouncycastle.jcajce.provider.asymmetric.sm9
{
	[Implements(new string[] {
		"java.security.PublicKey"
	})]
	[Serializable]
	[SourceFile(default)]
	internal class BCSM9ExchangeEphemeralPublicKey : java.lang.Object, PublicKey, Key, Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Transient)]
		[NonSerialized]
		private ECPoint point;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BCSM9ExchangeEphemeralPublicKey(byte[] encoding)
		{
			// Null input and any length other than exactly 64 bytes are rejected before decoding.
			if (encoding == null || encoding.Length != 64)
			{
				throw new IllegalArgumentException("SM9 exchange ephemeral encoding must be 64 bytes");
			}

			ECPoint decoded = SM9Curve.g1FromBytes(encoding, 0);

			// Both the point at infinity and points that fail isValid are rejected.
			if (decoded.isInfinity() || !decoded.isValid())
			{
				throw new IllegalArgumentException("invalid SM9 exchange ephemeral point");
			}

			// Normalized so the stored point is in affine form before any later encoding or
			// arithmetic.
			point = decoded.normalize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			return SM9Curve.g1ToBytes(point);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal BCSM9ExchangeEphemeralPublicKey(ECPoint ecPoint)
		{
			// Stores the given point as is. The length, infinity and validity checks of the
			// byte-array constructor do not run on this path.
			point = ecPoint;
		}

		internal virtual ECPoint getPoint()
		{
			return point;
		}

		public virtual string getAlgorithm()
		{
			return "SM9";
		}

		public virtual string getFormat()
		{
			// RAW matches getEncoded, which returns the bare point bytes from SM9Curve.g1ToBytes
			// with no ASN.1 wrapper.
			return "RAW";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (o == (object)this)
			{
				return true;
			}

			if (!(o is BCSM9ExchangeEphemeralPublicKey))
			{
				return false;
			}

			// Points are compared through their byte encodings, so two instances match when
			// g1ToBytes yields the same bytes for both.
			return Arrays.areEqual(getEncoded(), ((BCSM9ExchangeEphemeralPublicKey)o).getEncoded());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			return Arrays.hashCode(getEncoded());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.ObjectStreamException" })]
		private object writeReplace()
		{
			throw new NotSerializableException("SM9 exchange ephemeral keys are not serializable; transport the getEncoded() form");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.io.InvalidObjectException" })]
		private void readObject(ObjectInputStream inputStream)
		{
			throw new InvalidObjectException("SM9 exchange ephemeral keys are not serializable");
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
		protected BCSM9ExchangeEphemeralPublicKey(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
