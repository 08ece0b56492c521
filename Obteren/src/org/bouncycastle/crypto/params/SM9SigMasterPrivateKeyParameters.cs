/*
 * Holds an SM9 signature master secret ks and derives per-identity signing keys from it. The
 * constructor checks that ks lies in [1, rze - 1] and computes the matching master public key
 * once. The two-argument fromEncoded also compares the result with a given public key. After
 * destroy, every path that reads ks through checkedKs throws, while the public parameters stay
 * usable.
 */
using System.Runtime.CompilerServices;
using System.Threading;

using ikvm.@internal;

using @java.lang;
using java.math;
using java.nio;

using org.bouncycastle.asn1;
using org.bouncycastle.asn1.sec;
using org.bouncycastle.asn1.x9;
using org.bouncycastle.crypto;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.crypto.digests;
using org.bouncycastle.crypto.ec;
using org.bouncycastle.crypto.generators;
using org.bouncycastle.jcajce.spec;
using org.bouncycastle.math.ec;
using org.bouncycastle.math.ec.rfc7748;
using org.bouncycastle.math.ec.rfc8032;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util;
using org.bouncycastle.util.encoders;

using @javax.security;

namespace org.bouncycastle.crypto.@params
{
	[global::IKVM.Attributes.SourceFile("org/bouncycastle/crypto/params/SM9SigMasterPrivateKeyParameters.java")]
	[global::IKVM.Attributes.Implements(new string[]
	{
		"javax.security.auth.Destroyable",
		"org.bouncycastle.crypto.params.SM9SigUserKeyParametersGenerator"
	})]
	public class SM9SigMasterPrivateKeyParameters : AsymmetricKeyParameter, javax.security.auth.Destroyable, SM9SigUserKeyParametersGenerator
	{
		// generateUserKey passes the same value 1 to SM9KeyDerivation.t2 as a literal.
		public const byte HID = 1;

		private BigInteger ks;

		// Volatile so that isDestroyed and checkedKs on other threads see a completed destroy.
		private volatile bool destroyed;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private SM9SigMasterPublicKeyParameters publicParams;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SM9SigMasterPrivateKeyParameters(BigInteger bi)
			: base(true)
		{
			SM9SigMasterPrivateKeyParameters sM9SigMasterPrivateKeyParameters = this;
			if (bi == null)
			{
				string text = "ks cannot be null";
				throw new global::java.lang.NullPointerException(text);
			}
			// signum() <= 0 rejects zero and negative values, and the upper check rejects rze and
			// above, so ks = 1 passes and ks = rze fails.
			if (bi.signum() <= 0 || bi.compareTo(global::org.bouncycastle.math.ec.sm9.SM9Curve.rze) >= 0)
			{
				string text2 = "ks must be in [1, N-1]";
				throw new global::java.lang.IllegalArgumentException(text2);
			}
			ks = bi;
			// Computed eagerly and never cleared, so getPublicKeyParameters still works on a
			// destroyed key.
			publicParams = new SM9SigMasterPublicKeyParameters(global::org.bouncycastle.math.ec.sm9.SM9Curve.rzg.multiply(bi));
		}
		
		public virtual SM9SigMasterPublicKeyParameters getPublicKeyParameters()
		{
			return publicParams;
		}
		
		// Synchronized; the flag is published before ks is cleared, and a second call does
		// nothing.
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void destroy()
		{
			if (!destroyed)
			{
				destroyed = true;
				global::System.Threading.Thread.MemoryBarrier();
				ks = null;
			}
		}
		
		// Reads ks into a local once, so the value that was checked is the one returned even if
		// destroy runs concurrently.
		[MethodImpl(MethodImplOptions.NoInlining)]
		private BigInteger checkedKs()
		{
			BigInteger bigInteger = ks;
			if (destroyed || bigInteger == null)
			{
				string text = "key destroyed";
				throw new global::java.lang.IllegalStateException(text);
			}
			return bigInteger;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SM9SigMasterPrivateKeyParameters fromEncoded(byte[] barr)
		{
			// The bytes are passed to SM9KeyDerivation.checkScalarEncoding before being read as an
			// unsigned big-endian number; the constructor then still enforces the range.
			SM9KeyDerivation.checkScalarEncoding(barr);
			return new SM9SigMasterPrivateKeyParameters(new BigInteger(1, barr));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			// Left-pads to 32 bytes, so ks = 1 encodes as 31 zero bytes followed by 0x01; throws
			// IllegalStateException after destroy.
			return BigIntegers.asUnsignedByteArray(32, checkedKs());
		}
		
		// A null smsmpkp is rejected before barr is parsed. On a public-key mismatch, the key just
		// built is destroyed before the exception so the parsed secret is dropped.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SM9SigMasterPrivateKeyParameters fromEncoded(byte[] barr, SM9SigMasterPublicKeyParameters smsmpkp)
		{
			if (smsmpkp == null)
			{
				string text = "publicKey cannot be null";
				throw new global::java.lang.NullPointerException(text);
			}
			SM9SigMasterPrivateKeyParameters sM9SigMasterPrivateKeyParameters = fromEncoded(barr);
			if (!Arrays.areEqual(sM9SigMasterPrivateKeyParameters.getPublicKeyParameters().getEncoded(), smsmpkp.getEncoded()))
			{
				sM9SigMasterPrivateKeyParameters.destroy();
				string text2 = "SM9 master private key does not match its master public key";
				throw new global::java.lang.IllegalArgumentException(text2);
			}
			return sM9SigMasterPrivateKeyParameters;
		}
		
		// Validates the master public key and a non-empty identity, then feeds ks, the identity
		// and 1 to SM9KeyDerivation.t2. It multiplies rzf by the resulting scalar with
		// multiplySecure and normalizes the point before wrapping it with the shared master public
		// key and the identity; throws if this key was destroyed.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SM9SigPrivateKeyParameters generateUserKey(byte[] barr)
		{
			SM9SigPrivateKeyParameters.checkContext(publicParams, barr);
			BigInteger bigInteger = SM9KeyDerivation.t2(checkedKs(), barr, 1, "SM9 signature master key must be regenerated for this identity");
			global::org.bouncycastle.math.ec.ECPoint eCPoint = global::org.bouncycastle.math.ec.sm9.SM9Curve.multiplySecure(global::org.bouncycastle.math.ec.sm9.SM9Curve.rzf, bigInteger).normalize();
			return new SM9SigPrivateKeyParameters(eCPoint, publicParams, barr);
		}
		
		public virtual bool isDestroyed()
		{
			return destroyed;
		}
	}
}
