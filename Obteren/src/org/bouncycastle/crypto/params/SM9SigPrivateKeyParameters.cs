/*
 * Holds an SM9 user signing key: a G1 point ds, tied to its master public key and a copy of the
 * identity it was issued for. generateUserKey builds it directly. fromEncoded instead parses an
 * uncompressed point and runs @checked, which rejects a point that fails a randomized pairing
 * comparison against the master public key and identity. destroy drops the point and zeroes the
 * identity copy, after which the point and identity getters throw; the master public key stays
 * readable.
 */
using System.Runtime.CompilerServices;
using System.Threading;

using ikvm.@internal;

using @java.lang;
using java.math;
using java.security;

using org.bouncycastle.asn1;
using org.bouncycastle.asn1.x9;
using org.bouncycastle.crypto;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.crypto.generators;
using org.bouncycastle.math.ec;
using org.bouncycastle.math.ec.rfc7748;
using org.bouncycastle.math.ec.rfc8032;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util;
using org.bouncycastle.util.encoders;

using @javax.security;

namespace org.bouncycastle.crypto.@params
{
	[global::IKVM.Attributes.SourceFile("org/bouncycastle/crypto/params/SM9SigPrivateKeyParameters.java")]
	[global::IKVM.Attributes.Implements(new string[] { "javax.security.auth.Destroyable" })]
	public class SM9SigPrivateKeyParameters : AsymmetricKeyParameter, javax.security.auth.Destroyable
	{
		private global::org.bouncycastle.math.ec.ECPoint ds;

		private volatile bool destroyed;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private SM9SigMasterPublicKeyParameters masterPublicKey;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private byte[] identity;
		
		// Shared precondition for generateUserKey and fromEncoded: a null master key or null
		// identity raises NullPointerException, and a zero-length identity raises
		// IllegalArgumentException.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void checkContext(object a, byte[] b)
		{
			if (a == null)
			{
				string text = "masterPublicKey cannot be null";
				throw new global::java.lang.NullPointerException(text);
			}
			if (b == null)
			{
				string text2 = "identity cannot be null";
				throw new global::java.lang.NullPointerException(text2);
			}
			if (b.Length == 0)
			{
				string text3 = "identity cannot be empty";
				throw new global::java.lang.IllegalArgumentException(text3);
			}
		}
		
		// Clones the identity so later changes to the caller's array do not reach this key; the
		// point and master key are held by reference.
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SM9SigPrivateKeyParameters(global::org.bouncycastle.math.ec.ECPoint a, SM9SigMasterPublicKeyParameters b, byte[] c)
			: base(true)
		{
			SM9SigPrivateKeyParameters sM9SigPrivateKeyParameters = this;
			ds = a;
			masterPublicKey = b;
			identity = Arrays.clone(c);
		}
		
		// Reads ds into a local once, then checks both the flag and null, so a concurrent destroy
		// cannot slip between the check and the return.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::org.bouncycastle.math.ec.ECPoint checkedDs()
		{
			global::org.bouncycastle.math.ec.ECPoint eCPoint = ds;
			if (destroyed || eCPoint == null)
			{
				string text = "key destroyed";
				throw new global::java.lang.IllegalStateException(text);
			}
			return eCPoint;
		}
		
		// Feeds the identity with byte 1 appended, and rze, to SM9Sm3.h1 to get h, then forms
		// userPoint = rzg·h + pPub. It draws a fresh r in [uob, rze − uob] from the registrar's
		// SecureRandom and accepts a only if pairing(r·a, userPoint) equals pairingWithP1() raised
		// to r. Because r differs on every call, so do the values compared.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static SM9SigPrivateKeyParameters @checked(global::org.bouncycastle.math.ec.ECPoint a, SM9SigMasterPublicKeyParameters b, byte[] c)
		{
			BigInteger order = global::org.bouncycastle.math.ec.sm9.SM9Curve.rze;
			// The appended 1 equals HID in the master private key class.
			BigInteger bigInteger = SM9Sm3.h1(Arrays.append(c, (byte)1), order);
			global::org.bouncycastle.math.ec.sm9.SM9G2Point userPoint = global::org.bouncycastle.math.ec.sm9.SM9Curve.rzg.multiply(bigInteger).add(b.getPointG2());
			BigInteger bound = BigIntegers.uob;
			BigInteger bigInteger2 = BigIntegers.createRandomInRange(bound, order.subtract(bound), CryptoServicesRegistrar.getSecureRandom());
			// Short-circuits: the pairing is computed only when userPoint is not at infinity.
			if (userPoint.isInfinity() || !global::org.bouncycastle.math.ec.sm9.SM9Pairing.pairing(global::org.bouncycastle.math.ec.sm9.SM9Curve.multiplySecure(a, bigInteger2), userPoint).equals(b.pairingWithP1().powSecureFixedBase(bigInteger2)))
			{
				string text = "SM9 signature private key does not match its master public key and identity";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			return new SM9SigPrivateKeyParameters(a, b, c);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::org.bouncycastle.math.ec.ECPoint getPrivatePoint()
		{
			return checkedDs();
		}
		
		public virtual SM9SigMasterPublicKeyParameters getMasterPublicKey()
		{
			return masterPublicKey;
		}
		
		// Synchronized with destroy, so it never copies an array that is being cleared; each call
		// returns a fresh clone.
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual byte[] getIdentity()
		{
			if (destroyed)
			{
				string text = "key destroyed";
				throw new global::java.lang.IllegalStateException(text);
			}
			return Arrays.clone(identity);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			// Uncompressed form, the one fromEncoded reads back through g1FromUncompressed.
			return checkedDs().getEncoded(false);
		}
		
		// Order matters: the arguments are checked before parsing, the point at infinity is
		// rejected before @checked, and @checked throws rather than returning a key that fails the
		// comparison.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SM9SigPrivateKeyParameters fromEncoded(byte[] barr1, SM9SigMasterPublicKeyParameters smsmpkp, byte[] barr2)
		{
			checkContext(smsmpkp, barr2);
			global::org.bouncycastle.math.ec.ECPoint eCPoint = global::org.bouncycastle.math.ec.sm9.SM9Curve.g1FromUncompressed(barr1);
			if (eCPoint.isInfinity())
			{
				string text = "SM9 signature private key cannot be the point at infinity";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			return @checked(eCPoint, smsmpkp, barr2);
		}
		
		// Zeroes the identity in place without shortening it, so getIdentity must rely on the
		// flag; a second call does nothing.
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void destroy()
		{
			if (!destroyed)
			{
				destroyed = true;
				global::System.Threading.Thread.MemoryBarrier();
				ds = null;
				Arrays.clear(identity);
			}
		}
		
		public virtual bool isDestroyed()
		{
			return destroyed;
		}
	}
}
