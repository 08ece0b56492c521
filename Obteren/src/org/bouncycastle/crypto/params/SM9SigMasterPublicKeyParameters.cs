/*
 * Wraps an SM9 signature master public key, a G2 point, and lazily caches that point's pairing
 * with rzf so repeated callers usually compute it only once per instance. Instances come from the
 * master private key or from fromEncoded, and the constructor stores the point without checks.
 */
using System.Runtime.CompilerServices;
using System.Threading;

using ikvm.@internal;

using @java.lang;

using org.bouncycastle.asn1;
using org.bouncycastle.asn1.x9;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.math.ec;
using org.bouncycastle.math.ec.rfc7748;
using org.bouncycastle.math.ec.rfc8032;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util.encoders;

namespace org.bouncycastle.crypto.@params
{
	[global::IKVM.Attributes.SourceFile("org/bouncycastle/crypto/params/SM9SigMasterPublicKeyParameters.java")]
	public class SM9SigMasterPublicKeyParameters : AsymmetricKeyParameter
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private global::org.bouncycastle.math.ec.sm9.SM9G2Point pPub;
		
		/// <summary>
		/// Null until pairingWithP1 first runs.
		/// </summary>
		private volatile global::org.bouncycastle.math.ec.sm9.Fp12 cachedPairingWithP1;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			return pPub.getEncoded();
		}
		
		/// <summary>
		/// base(false) marks this as public key material; the point is stored as given.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SM9SigMasterPublicKeyParameters(global::org.bouncycastle.math.ec.sm9.SM9G2Point a)
			: base(false)
		{
			SM9SigMasterPublicKeyParameters sM9SigMasterPublicKeyParameters = this;
			pPub = a;
		}
		
		public virtual global::org.bouncycastle.math.ec.sm9.SM9G2Point getPointG2()
		{
			return pPub;
		}
		
		/// <summary>
		/// Two threads that find the cache empty may each compute the pairing; both results come
		/// from the same inputs, and the later write replaces the earlier one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::org.bouncycastle.math.ec.sm9.Fp12 pairingWithP1()
		{
			global::org.bouncycastle.math.ec.sm9.Fp12 fp = cachedPairingWithP1;
			if (fp == null)
			{
				fp = global::org.bouncycastle.math.ec.sm9.SM9Pairing.multiPair(new global::org.bouncycastle.math.ec.ECPoint[] { global::org.bouncycastle.math.ec.sm9.SM9Curve.rzf }, new global::org.bouncycastle.math.ec.sm9.SM9G2Point[] { pPub });
				cachedPairingWithP1 = fp;
				global::System.Threading.Thread.MemoryBarrier();
			}
			return fp;
		}
		
		/// <summary>
		/// Parsing and any point checks are left to SM9G2Point.decode.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SM9SigMasterPublicKeyParameters fromEncoded(byte[] barr)
		{
			return new SM9SigMasterPublicKeyParameters(global::org.bouncycastle.math.ec.sm9.SM9G2Point.decode(barr));
		}
	}
}
