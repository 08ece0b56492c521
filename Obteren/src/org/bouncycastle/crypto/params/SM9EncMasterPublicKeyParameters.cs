/*
 * Holds the SM9 encryption master public point and computes from it the per-identity points that
 * the encrypting or key-exchanging side needs. recipientPoint forms H1(identity || hid) times
 * SM9Curve.rzf plus the master point, and multiplyRecipientPoint gives r times that same point
 * through one combined multiplication. The pairing of the master point with SM9Curve.rzg is cached
 * on first use, so private-key validation in SM9EncPrivateKeyParameters computes it only once per
 * master key.
 */
using System.Runtime.CompilerServices;
using System.Threading;

using java.math;
using org.bouncycastle.crypto.generators;
using org.bouncycastle.math.ec;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util;

namespace org.bouncycastle.crypto.@params
{
	public class SM9EncMasterPublicKeyParameters : AsymmetricKeyParameter
	{
		private readonly ECPoint pPube;

		/// <summary>
		/// Volatile so that a value cached by one thread is visible to others; a race only makes
		/// two threads compute the same value.
		/// </summary>
		private volatile Fp12 pairingCache;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Fp12 pairingWithP2()
		{
			Fp12 fp = pairingCache;
			if ((object)fp == null)
			{
				fp = SM9Pairing.multiPair(new ECPoint[1] { pPube }, new SM9G2Point[1] { SM9Curve.rzg });
				pairingCache = fp;
				Thread.MemoryBarrier();
			}
			return fp;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ECPoint multiplyRecipientPoint(byte[] barr, byte b, BigInteger bi)
		{
			SM9SigPrivateKeyParameters.checkContext(this, barr);
			if (bi == null || bi.signum() <= 0 || bi.compareTo(SM9Curve.rze) >= 0)
			{
				string text = "SM9 ephemeral r must be in [1, N-1]";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			BigInteger k = SM9Sm3.h1(Arrays.append(barr, b), SM9Curve.rze);
			// r(k·rzf + master point) is expanded as (r·k mod rze)·rzf + r·master point, so no
			// separate recipient point has to be formed first.
			ECPoint eCPoint = SM9Curve.sumOfTwoMultipliesSecure(SM9Curve.rzf, BigIntegers.modMult(SM9Curve.rze, bi, k), pPube, bi).normalize();
			// An infinity result leaves no usable point for this identity and hid, and the key is
			// refused.
			if (eCPoint.isInfinity())
			{
				string text2 = "SM9 encryption master key must be regenerated for this identity";
				throw new global::java.lang.IllegalArgumentException(text2);
			}
			return eCPoint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			// Passing false selects the uncompressed form, which is what fromEncoded parses and
			// what the master private key's fromEncoded compares byte for byte.
			return pPube.getEncoded(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SM9EncMasterPublicKeyParameters(ECPoint point)
			: base(false)
		{
			// No checks are made here; fromEncoded refuses the point at infinity before calling
			// this.
			pPube = point;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ECPoint recipientPoint(byte[] barr, byte b)
		{
			SM9SigPrivateKeyParameters.checkContext(this, barr);
			BigInteger k = SM9Sm3.h1(Arrays.append(barr, b), SM9Curve.rze);
			ECPoint eCPoint = new FixedPointCombMultiplier().multiply(SM9Curve.rzf, k).add(pPube)
				.normalize();
			if (eCPoint.isInfinity())
			{
				string text = "SM9 encryption master key must be regenerated for this identity";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			return eCPoint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SM9EncPublicKeyParameters getUserPublicKey(byte[] barr)
		{
			return new SM9EncPublicKeyParameters(this, barr);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SM9EncPublicKeyParameters getUserPublicKey(byte[] barr, byte b)
		{
			return new SM9EncPublicKeyParameters(this, barr, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ECPoint recipientPoint(byte[] barr)
		{
			// Hid 3 is the default for encryption.
			return recipientPoint(barr, 3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SM9EncMasterPublicKeyParameters fromEncoded(byte[] barr)
		{
			ECPoint eCPoint = SM9Curve.g1FromUncompressed(barr);
			if (eCPoint.isInfinity())
			{
				string text = "SM9 encryption master public key cannot be the point at infinity";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			return new SM9EncMasterPublicKeyParameters(eCPoint);
		}
	}
}
