/*
 * Holds an SM9 encryption master secret scalar ke and derives user private keys from it. The
 * constructor checks that ke lies in [1, SM9Curve.rze - 1], then computes the matching master
 * public point once as ke times SM9Curve.rzf. Every user key comes from generateKey, which turns
 * identity and hid into a scalar through SM9KeyDerivation.t2 and multiplies SM9Curve.rzg by it;
 * the public entry points differ only in the hid checks and the usage they pass. After destroy the
 * scalar is dropped and every method that needs it throws IllegalStateException, while the public
 * parameters stay readable.
 */
using System.Runtime.CompilerServices;
using System.Threading;

using java.math;
using javax.security.auth;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util;

namespace org.bouncycastle.crypto.@params
{
	public class SM9EncMasterPrivateKeyParameters : AsymmetricKeyParameter, Destroyable, SM9EncUserKeyParametersGenerator
	{
		public const byte HID = 3;

		/// <summary>
		/// generateExchangeKey(byte[]) uses this as its default hid, and checkEncryptionHid refuses
		/// it for KEM or decryption keys.
		/// </summary>
		public const byte HID_EXCHANGE = 2;

		private BigInteger ke;

		/// <summary>
		/// Volatile because checkedKe and isDestroyed read it without the lock that destroy holds.
		/// </summary>
		private volatile bool destroyed;

		private readonly SM9EncMasterPublicKeyParameters publicParams;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SM9EncMasterPrivateKeyParameters(BigInteger bi)
			: base(true)
		{
			if (bi == null)
			{
				string text = "ke cannot be null";
				throw new global::java.lang.NullPointerException(text);
			}
			// signum rejects zero and negatives, and compareTo rejects SM9Curve.rze and anything
			// above it: ke = 0 fails, ke = rze - 1 passes.
			if (bi.signum() <= 0 || bi.compareTo(SM9Curve.rze) >= 0)
			{
				string text2 = "ke must be in [1, N-1]";
				throw new global::java.lang.IllegalArgumentException(text2);
			}
			ke = bi;
			// The public point is computed up front, so getPublicKeyParameters keeps working after
			// destroy clears ke.
			publicParams = new SM9EncMasterPublicKeyParameters(SM9Curve.multiplySecure(SM9Curve.rzf, bi).normalize());
		}

		public virtual SM9EncMasterPublicKeyParameters getPublicKeyParameters()
		{
			return publicParams;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void destroy()
		{
			if (!destroyed)
			{
				destroyed = true;
				// The flag is published before ke is cleared; checkedKe throws whether it sees the
				// flag set or ke already null.
				Thread.MemoryBarrier();
				ke = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void checkEncryptionHid(byte hid)
		{
			if ((sbyte)hid == 2)
			{
				string text = "hid must not be HID_EXCHANGE (0x02) for a KEM or decryption user key - that hid names the key exchange";
				throw new global::java.lang.IllegalArgumentException(text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private BigInteger checkedKe()
		{
			// Reading ke once into a local means the null check and the returned value refer to
			// the same object even if destroy runs in between.
			BigInteger bigInteger = ke;
			if (destroyed || (object)bigInteger == null)
			{
				string text = "key destroyed";
				throw new global::java.lang.IllegalStateException(text);
			}
			return bigInteger;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SM9EncMasterPrivateKeyParameters fromEncoded(byte[] barr)
		{
			// Only the length is checked here; new BigInteger(1, barr) reads the bytes as an
			// unsigned big-endian magnitude and the constructor then checks the range, so 32 zero
			// bytes give 0 and are rejected.
			SM9KeyDerivation.checkScalarEncoding(barr);
			return new SM9EncMasterPrivateKeyParameters(new BigInteger(1, barr));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SM9EncPrivateKeyParameters generateKey(byte[] identity, byte hid, int usage)
		{
			SM9SigPrivateKeyParameters.checkContext(publicParams, identity);
			// t2 yields ke / (H1(identity || hid) + ke) mod SM9Curve.rze and throws this message
			// when that sum is zero.
			BigInteger d = SM9KeyDerivation.t2(checkedKe(), identity, hid, "SM9 encryption master key must be regenerated for this identity");
			SM9G2Point dA = SM9Curve.rzg.multiply(d);
			return new SM9EncPrivateKeyParameters(dA, publicParams, identity, hid, usage);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SM9EncPrivateKeyParameters generateUserKey(byte[] barr, byte b, int i)
		{
			// Declared usage must be 0, 1 or 2 and hid 2 is refused, so this path can never
			// produce a key-exchange key.
			SM9EncPrivateKeyParameters.checkDeclaredUsage(i);
			checkEncryptionHid(b);
			return generateKey(barr, b, i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			// Always 32 bytes, left-padded with zeros, so the output passes checkScalarEncoding in
			// fromEncoded.
			return BigIntegers.asUnsignedByteArray(32, checkedKe());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SM9EncMasterPrivateKeyParameters fromEncoded(byte[] barr, SM9EncMasterPublicKeyParameters smempkp)
		{
			if ((object)smempkp == null)
			{
				string text = "publicKey cannot be null";
				throw new global::java.lang.NullPointerException(text);
			}
			SM9EncMasterPrivateKeyParameters sM9EncMasterPrivateKeyParameters = fromEncoded(barr);
			// Compares uncompressed encodings of the derived and the supplied public points; on a
			// mismatch the new key is destroyed before throwing, so its scalar is not left set.
			if (!Arrays.areEqual(sM9EncMasterPrivateKeyParameters.getPublicKeyParameters().getEncoded(), smempkp.getEncoded()))
			{
				sM9EncMasterPrivateKeyParameters.destroy();
				string text2 = "SM9 master private key does not match its master public key";
				throw new global::java.lang.IllegalArgumentException(text2);
			}
			return sM9EncMasterPrivateKeyParameters;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SM9EncPrivateKeyParameters generateUserKey(byte[] barr, byte b)
		{
			return generateUserKey(barr, b, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SM9EncPrivateKeyParameters generateExchangeKey(byte[] barr)
		{
			// Key exchange uses hid 2 and usage 3; these overloads skip checkEncryptionHid, so the
			// next one accepts any hid.
			return generateKey(barr, 2, 3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SM9EncPrivateKeyParameters generateExchangeKey(byte[] barr, byte b)
		{
			return generateKey(barr, b, 3);
		}

		public virtual bool isDestroyed()
		{
			return destroyed;
		}
	}
}
