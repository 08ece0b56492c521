/*
 * Shared scalar helpers for SM9 master keys: a length check for the 32-byte encoding, and t2,
 * which derives the scalar for a user private key from the master scalar, identity and hid.
 */
using System.Runtime.CompilerServices;

using java.math;
using org.bouncycastle.crypto.generators;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util;

namespace org.bouncycastle.crypto.@params
{
	internal sealed class SM9KeyDerivation : java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void checkScalarEncoding(byte[] encoding)
		{
			// Only the length is checked; the value's range is checked elsewhere.
			if (encoding.Length != 32)
			{
				string text = "SM9 master private key must be 32 bytes";
				throw new global::java.lang.IllegalArgumentException(text);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static BigInteger t2(BigInteger masterScalar, byte[] identity, byte hid, string failureMessage)
		{
			BigInteger rze = SM9Curve.rze;
			// t1 = (H1(identity || hid) + master scalar) mod SM9Curve.rze; a zero t1 has no
			// inverse, so it throws with the caller's message.
			BigInteger bigInteger = BigIntegers.modAdd(rze, SM9Sm3.h1(Arrays.append(identity, hid), rze), masterScalar);
			if (bigInteger.signum() == 0)
			{
				string text = failureMessage;
				throw new global::java.lang.IllegalStateException(text);
			}
			// The result is master scalar times the inverse of t1, mod SM9Curve.rze.
			return BigIntegers.modMult(rze, masterScalar, BigIntegers.modOddInverse(rze, bigInteger));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SM9KeyDerivation()
		{
		}
	}
}
