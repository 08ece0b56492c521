/*
 * Converts BLS12-381 G1 and G2 points to and from compressed byte strings, and tests whether
 * points lie in the prime-order subgroups. Compression writes the x-coordinate big-endian into 48
 * bytes per Fp component and packs three flag bits (compressed, infinity, y-sign) into the top of
 * the first byte. Decompression reverses this, recovers y from the curve equation and picks the
 * root whose sign matches the flag. The subgroup checks compare an endomorphism of the point
 * (sigma on G1, psi on G2) against a scalar multiple by the constant X, doing G1 arithmetic in
 * hand-written Jacobian coordinates over Fp. Both classes read the prime from Fp2Element.P in
 * their static constructors, and the subgroup class derives its endomorphism constants there
 * before any check can run.
 */
using System;
using java.lang;
using java.math;
using org.bouncycastle.math.ec;
using org.bouncycastle.util;

namespace org.bouncycastle.crypto.bls
{
	/// <summary>
	/// Every method is static and the only state is P and HALF_P; decoding rejects malformed input
	/// with IllegalArgumentException.
	/// </summary>
	public class BLS12_381Serialization : global::java.lang.Object
	{
		private const int G1_COMPRESSED_SIZE = 48;

		private const int G2_COMPRESSED_SIZE = 96;

		/// <summary>
		/// The flags live in the three most significant bits of byte 0: 128 marks compressed form,
		/// 64 the point at infinity, 32 the sign of y; x must leave these bits zero.
		/// </summary>
		private const int FLAG_COMPRESSED = 128;

		private const int FLAG_INFINITY = 64;

		private const int FLAG_SIGN = 32;

		/// <summary>
		/// Union of the three flags (128|64|32); ~FLAG_MASK &amp; 0xFF keeps the five low bits of
		/// byte 0 that belong to x.
		/// </summary>
		private const int FLAG_MASK = 224;

		private static global::java.math.BigInteger P;

		/// <summary>
		/// Equals (P-1)/2 for an odd P; a coordinate above it is the larger of the pair y and P-y
		/// and gets sign 1.
		/// </summary>
		private static global::java.math.BigInteger HALF_P;

		/// <summary>
		/// Encodes a G1 point as 48 bytes. Infinity becomes 0xC0 followed by zeros (compressed and
		/// infinity flags); any other point becomes its affine x with the compressed flag and, at
		/// bit 5, the sign of y. normalize converts the point to affine form so that the affine
		/// coordinates can be read.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte[] compressG1(global::org.bouncycastle.math.ec.ECPoint ecp)
		{
			byte[] result;
			if (ecp.isInfinity())
			{
				result = new byte[48];
				result[0] = (byte)0xC0;
				return result;
			}
			global::org.bouncycastle.math.ec.ECPoint eCPoint = ecp.normalize();
			global::java.math.BigInteger bigInteger = eCPoint.getAffineXCoord().toBigInteger();
			global::java.math.BigInteger bigInteger2 = eCPoint.getAffineYCoord().toBigInteger();
			// asUnsignedByteArray left-pads x to 48 big-endian bytes; the flags are OR-ed into
			// byte 0 afterwards, so the top three bits of x must already be zero.
			byte[] arr = BigIntegers.asUnsignedByteArray(48, bigInteger);
			// Example: if y > HALF_P, ySignFp gives 1, 1 << 5 = 32, and num = 128 | 32 = 160.
			int num = 128 | (ySignFp(bigInteger2) << 5);
			arr[0] = (byte)(arr[0] | num);
			return arr;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int ySignFp(global::java.math.BigInteger bigInteger)
		{
			return bigInteger.compareTo(HALF_P) > 0 ? 1 : 0;
		}

		/// <summary>
		/// The sign of an Fp2 value is decided by c1 when it is non-zero, otherwise by c0, each
		/// compared against HALF_P as in ySignFp. For c1 = 0 and c0 = P-1 the result is 1; for c1 =
		/// 1 it is 0 whatever c0 is.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int ySignFp2(Fp2Element fp2Element)
		{
			if (fp2Element.c1().signum() != 0)
			{
				return fp2Element.c1().compareTo(HALF_P) > 0 ? 1 : 0;
			}
			return fp2Element.c0().compareTo(HALF_P) > 0 ? 1 : 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private BLS12_381Serialization()
		{
		}

		/// <summary>
		/// Parses 48 bytes into a point on ecc. It rejects a wrong length, a missing compressed
		/// flag, a malformed infinity, and an x that is outside [0, P) or has no square root. The
		/// result only satisfies y^2 = x^3 + 4; G1 subgroup membership is a separate call to
		/// isInG1Subgroup.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::org.bouncycastle.math.ec.ECPoint decompressG1(byte[] barr, global::org.bouncycastle.math.ec.ECCurve ecc)
		{
			if (barr == null || barr.Length != 48)
			{
				string text = "G1 compressed encoding must be 48 bytes";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			int num = (int)barr[0];
			if ((num & 128) == 0)
			{
				string text2 = "G1 compressed flag must be set";
				throw new global::java.lang.IllegalArgumentException(text2);
			}
			if ((num & 64) != 0)
			{
				if ((num & 32) != 0)
				{
					string text3 = "G1 infinity encoding has sign flag set";
					throw new global::java.lang.IllegalArgumentException(text3);
				}
				// With the infinity flag set, the five low bits of byte 0 and all other bytes must
				// be zero, so 0xC0 followed by 47 zeros is the only accepted infinity encoding.
				if ((barr[0] & ~FLAG_MASK & 0xFF) != 0)
				{
					string text4 = "G1 infinity encoding has non-zero x";
					throw new global::java.lang.IllegalArgumentException(text4);
				}
				for (int i = 1; i < 48; i++)
				{
					if (barr[i] != 0)
					{
						string text5 = "G1 infinity encoding has non-zero x";
						throw new global::java.lang.IllegalArgumentException(text5);
					}
				}
				return ecc.getInfinity();
			}
			int num2 = ((num & 32) != 0) ? 1 : 0;
			// Copying before masking leaves the caller's array unchanged; & 0x1F clears the three
			// flag bits so that only x remains.
			byte[] array = new byte[48];
			global::java.lang.System.arraycopy(barr, 0, array, 0, 48);
			array[0] = (byte)(array[0] & 0x1F);
			global::java.math.BigInteger bigInteger = new global::java.math.BigInteger(1, array);
			if (bigInteger.compareTo(P) >= 0)
			{
				string text6 = "G1 x-coordinate not in [0, p)";
				throw new global::java.lang.IllegalArgumentException(text6);
			}
			// Right-hand side x^3 + 4 mod P, reduced after each multiplication to keep the
			// intermediate values small.
			global::java.math.BigInteger bigInteger2 = bigInteger.multiply(bigInteger).mod(P).multiply(bigInteger)
				.mod(P)
				.add(global::java.math.BigInteger.valueOf(4L))
				.mod(P);
			// Candidate root via the exponent (P+1)/4, which yields a square root when P ≡ 3 mod 4
			// and a root exists. Squaring it back and comparing rejects x values whose right-hand
			// side is not a square.
			global::java.math.BigInteger bigInteger3 = bigInteger2.modPow((P.add(global::java.math.BigInteger.ONE)).shiftRight(2), P);
			if (!bigInteger3.multiply(bigInteger3).mod(P).equals(bigInteger2))
			{
				string text7 = "G1 x-coordinate is not on the curve";
				throw new global::java.lang.IllegalArgumentException(text7);
			}
			// The root and P minus it are the two possible y values; a root whose sign differs
			// from the flag is replaced, e.g. a root with sign 0 and flag 1 becomes P - root.
			if (ySignFp(bigInteger3) != num2)
			{
				bigInteger3 = P.subtract(bigInteger3);
			}
			return ecc.createPoint(bigInteger, bigInteger3);
		}

		/// <summary>
		/// Encodes a G2 point as 96 bytes: c1 of x goes in bytes 0-47 and c0 in bytes 48-95, with
		/// the flags OR-ed into byte 0 and the sign taken from y via ySignFp2. Infinity is 0xC0
		/// followed by 95 zeros.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte[] compressG2(BLS12_381G2Point blsgp)
		{
			byte[] array = new byte[96];
			if (blsgp.isInfinity())
			{
				array[0] = (byte)0xC0;
				return array;
			}
			Fp2Element fp2Element = blsgp.x();
			Fp2Element fp2Element2 = blsgp.y();
			byte[] array2 = BigIntegers.asUnsignedByteArray(48, fp2Element.c1());
			byte[] array3 = BigIntegers.asUnsignedByteArray(48, fp2Element.c0());
			global::java.lang.System.arraycopy(array2, 0, array, 0, 48);
			global::java.lang.System.arraycopy(array3, 0, array, 48, 48);
			int num = 128 | (ySignFp2(fp2Element2) << 5);
			array[0] = (byte)(array[0] | num);
			return array;
		}

		/// <summary>
		/// Mirror of decompressG1 for 96 bytes: the first half, with its flags stripped, is c1 of x
		/// and the second half is c0, matching compressG2. y^2 = x^3 + B is solved in Fp2 by
		/// sqrtOrNull, and null means no point has this x.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static BLS12_381G2Point decompressG2(byte[] barr)
		{
			if (barr == null || barr.Length != 96)
			{
				string text = "G2 compressed encoding must be 96 bytes";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			int num = (int)barr[0];
			if ((num & 128) == 0)
			{
				string text2 = "G2 compressed flag must be set";
				throw new global::java.lang.IllegalArgumentException(text2);
			}
			if ((num & 64) != 0)
			{
				if ((num & 32) != 0)
				{
					string text3 = "G2 infinity encoding has sign flag set";
					throw new global::java.lang.IllegalArgumentException(text3);
				}
				if ((barr[0] & ~FLAG_MASK & 0xFF) != 0)
				{
					string text4 = "G2 infinity encoding has non-zero x";
					throw new global::java.lang.IllegalArgumentException(text4);
				}
				for (int i = 1; i < 96; i++)
				{
					if (barr[i] != 0)
					{
						string text5 = "G2 infinity encoding has non-zero x";
						throw new global::java.lang.IllegalArgumentException(text5);
					}
				}
				return BLS12_381G2Point.INFINITY;
			}
			int num2 = ((num & 32) != 0) ? 1 : 0;
			byte[] array = new byte[48];
			global::java.lang.System.arraycopy(barr, 0, array, 0, 48);
			array[0] = (byte)(array[0] & 0x1F);
			global::java.math.BigInteger bigInteger = new global::java.math.BigInteger(1, array);
			byte[] array2 = new byte[48];
			global::java.lang.System.arraycopy(barr, 48, array2, 0, 48);
			global::java.math.BigInteger bigInteger2 = new global::java.math.BigInteger(1, array2);
			// Flags are masked from the first half only; the second half is compared against P
			// exactly as read.
			if (bigInteger2.compareTo(P) >= 0 || bigInteger.compareTo(P) >= 0)
			{
				string text6 = "G2 x-coordinate components not in [0, p)";
				throw new global::java.lang.IllegalArgumentException(text6);
			}
			// The argument order (second half, first half) mirrors compressG2, which wrote c1
			// first and c0 second.
			Fp2Element fp2 = Fp2Element.of(bigInteger2, bigInteger);
			Fp2Element fp2Element = fp2.square().mul(fp2).add(BLS12_381G2Point.B);
			Fp2Element fp2Element2 = fp2Element.sqrtOrNull();
			if (fp2Element2 == null)
			{
				string text7 = "G2 x-coordinate is not on the curve";
				throw new global::java.lang.IllegalArgumentException(text7);
			}
			// neg yields the other root. Whenever the deciding component is non-zero, ySignFp2 of
			// a value and of its negation differ, so one of the two roots always matches the flag.
			if (ySignFp2(fp2Element2) != num2)
			{
				fp2Element2 = fp2Element2.neg();
			}
			return BLS12_381G2Point.of(fp2, fp2Element2);
		}

		/// <summary>
		/// P comes from Fp2Element, and HALF_P = P &gt;&gt; 1 is the threshold used by both sign
		/// helpers.
		/// </summary>
		static BLS12_381Serialization()
		{
			P = Fp2Element.P;
			HALF_P = P.shiftRight(1);
		}
	}
	/// <summary>
	/// All state is static and set once in the static constructor. The Jacobian helpers take
	/// three-element arrays (X, Y, Z), meaning the affine point (X/Z^2, Y/Z^3), with Z = 0 for
	/// infinity.
	/// </summary>
	public class BLS12_381SubgroupCheck : global::java.lang.Object
	{
		private static global::java.math.BigInteger X;

		private static global::java.math.BigInteger ABS_X;

		private static global::java.math.BigInteger BETA;

		/// <summary>
		/// Every helper treats an array with Z = 0 as infinity; jacobianAdd returns this shared
		/// array for P + (-P), so callers must not modify what they get back.
		/// </summary>
		private static global::java.math.BigInteger[] JACOBIAN_INFINITY;

		/// <summary>
		/// Multipliers that psiG2 applies after Frobenius; derived in the static constructor.
		/// </summary>
		private static Fp2Element PSI_X;

		private static Fp2Element PSI_Y;

		/// <summary>
		/// Null returns false and infinity returns true. Otherwise the point passes when psi(P)
		/// equals [X]P, using BLS12_381G2Point.equals.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool isInG2Subgroup(BLS12_381G2Point blsgp)
		{
			if (blsgp == null)
			{
				return false;
			}
			if (blsgp.isInfinity())
			{
				return true;
			}
			return psiG2(blsgp).equals(blsgp.multiply(X));
		}

		/// <summary>
		/// Accepts the point when sigma(P) = [-X^2]P, tested on its normalized affine coordinates
		/// by sigmaIsMinusXSquared with the BETA chosen at startup.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool isInG1Subgroup(global::org.bouncycastle.math.ec.ECPoint ecp)
		{
			if (ecp == null)
			{
				return false;
			}
			if (ecp.isInfinity())
			{
				return true;
			}
			global::org.bouncycastle.math.ec.ECPoint eCPoint = ecp.normalize();
			return sigmaIsMinusXSquared(eCPoint.getAffineXCoord().toBigInteger(), eCPoint.getAffineYCoord().toBigInteger(), BETA);
		}

		/// <summary>
		/// Applies Frobenius to the x and y coordinates and scales them by PSI_X and PSI_Y;
		/// infinity maps to itself.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static BLS12_381G2Point psiG2(BLS12_381G2Point blsgp)
		{
			if (blsgp.isInfinity())
			{
				return blsgp;
			}
			return BLS12_381G2Point.ofUnchecked(blsgp.x().frobenius().mul(PSI_X), blsgp.y().frobenius().mul(PSI_Y));
		}

		/// <summary>
		/// Squaring in Fp reduced by Fp2Element.reduce. The Jacobian helpers combine only this,
		/// mulFp, addFp, subFp and negFp, so every coordinate stays reduced.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::java.math.BigInteger sqrFp(global::java.math.BigInteger bigInteger)
		{
			return Fp2Element.reduce(bigInteger.multiply(bigInteger));
		}

		/// <summary>
		/// Doubles a Jacobian point on a curve with no x term: A = X^2, B = Y^2, C = B^2, D =
		/// 2((X+B)^2 - A - C), E = 3A, then X' = E^2 - 2D, Y' = E(D - X') - 8C and Z' = 2YZ. An
		/// input with Z = 0 gives Z' = 0, so infinity stays infinity.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::java.math.BigInteger[] jacobianDouble(global::java.math.BigInteger[] array)
		{
			global::java.math.BigInteger a = array[0];
			global::java.math.BigInteger a2 = array[1];
			global::java.math.BigInteger bigInteger = array[2];
			global::java.math.BigInteger bigInteger2 = sqrFp(a);
			global::java.math.BigInteger bigInteger3 = sqrFp(a2);
			global::java.math.BigInteger bigInteger4 = sqrFp(bigInteger3);
			global::java.math.BigInteger bigInteger5 = Fp2Element.subFp(Fp2Element.subFp(sqrFp(Fp2Element.addFp(a, bigInteger3)), bigInteger2), bigInteger4);
			global::java.math.BigInteger bigInteger6 = Fp2Element.addFp(bigInteger5, bigInteger5);
			global::java.math.BigInteger bigInteger7 = Fp2Element.addFp(Fp2Element.addFp(bigInteger2, bigInteger2), bigInteger2);
			global::java.math.BigInteger bigInteger8 = Fp2Element.subFp(sqrFp(bigInteger7), Fp2Element.addFp(bigInteger6, bigInteger6));
			// 8C is built by three doublings: C to 2C to 4C to 8C.
			global::java.math.BigInteger bigInteger9 = Fp2Element.addFp(bigInteger4, bigInteger4);
			bigInteger9 = Fp2Element.addFp(bigInteger9, bigInteger9);
			bigInteger9 = Fp2Element.addFp(bigInteger9, bigInteger9);
			global::java.math.BigInteger bigInteger10 = Fp2Element.subFp(mulFp(bigInteger7, Fp2Element.subFp(bigInteger6, bigInteger8)), bigInteger9);
			global::java.math.BigInteger bigInteger11 = mulFp(a2, bigInteger);
			return new global::java.math.BigInteger[3]
			{
				bigInteger8,
				bigInteger10,
				Fp2Element.addFp(bigInteger11, bigInteger11)
			};
		}

		/// <summary>
		/// Left-to-right double-and-add by ABS_X. Starting at p consumes the top bit; each lower
		/// bit then doubles and, if set, adds p. Example with ABS_X = 5 (binary 101): p; bit 1 is
		/// clear, giving 2p; bit 0 is set, giving 4p and then 5p.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::java.math.BigInteger[] jacobianMulAbsX(global::java.math.BigInteger[] p)
		{
			global::java.math.BigInteger[] array = p;
			for (int num = ABS_X.bitLength() - 2; num >= 0; num--)
			{
				array = jacobianDouble(array);
				if (ABS_X.testBit(num))
				{
					array = jacobianAdd(array, p);
				}
			}
			return array;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::java.math.BigInteger mulFp(global::java.math.BigInteger bigInteger, global::java.math.BigInteger bigInteger2)
		{
			return Fp2Element.reduce(bigInteger.multiply(bigInteger2));
		}

		/// <summary>
		/// Computes [ABS_X]([ABS_X]P) = [X^2]P in Jacobian form and checks, without inversion, that
		/// it equals (beta*x, -y), the negative of sigma(P): X must equal beta*x*Z^2 and Y must
		/// equal -y*Z^3. beta is a parameter so that the static constructor can test both
		/// candidates before BETA is set.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool sigmaIsMinusXSquared(global::java.math.BigInteger xAff, global::java.math.BigInteger yAff, global::java.math.BigInteger bigInteger)
		{
			global::java.math.BigInteger[] array = jacobianMulAbsX(jacobianMulAbsX(new global::java.math.BigInteger[3]
			{
				xAff,
				yAff,
				global::java.math.BigInteger.ONE
			}));
			// Z = 0 means [X^2]P is infinity, which cannot equal the finite point (beta*x, -y).
			if (array[2].signum() == 0)
			{
				return false;
			}
			global::java.math.BigInteger bigInteger2 = sqrFp(array[2]);
			return array[0].equals(mulFp(mulFp(bigInteger, xAff), bigInteger2)) && array[1].equals(Fp2Element.negFp(mulFp(yAff, mulFp(bigInteger2, array[2]))));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::java.math.BigInteger[] jacobianAdd(global::java.math.BigInteger[] a, global::java.math.BigInteger[] b)
		{
			global::java.math.BigInteger bigInteger = a[0];
			global::java.math.BigInteger a2 = a[1];
			global::java.math.BigInteger a3 = a[2];
			global::java.math.BigInteger a4 = b[0];
			global::java.math.BigInteger a5 = b[1];
			global::java.math.BigInteger bigInteger2 = b[2];
			if (a3.signum() == 0)
			{
				return b;
			}
			if (bigInteger2.signum() == 0)
			{
				return a;
			}
			global::java.math.BigInteger bigInteger3 = sqrFp(a3);
			global::java.math.BigInteger bigInteger4 = sqrFp(bigInteger2);
			global::java.math.BigInteger bigInteger5 = mulFp(bigInteger, bigInteger4);
			global::java.math.BigInteger bigInteger6 = mulFp(a4, bigInteger3);
			global::java.math.BigInteger bigInteger7 = mulFp(mulFp(a2, bigInteger2), bigInteger4);
			global::java.math.BigInteger bigInteger8 = mulFp(mulFp(a5, a3), bigInteger3);
			global::java.math.BigInteger bigInteger9 = Fp2Element.subFp(bigInteger6, bigInteger5);
			global::java.math.BigInteger bigInteger10 = Fp2Element.subFp(bigInteger8, bigInteger7);
			// H = 0 means the affine x values are equal. If the y values also match, the inputs
			// are the same point and these formulas cannot handle it, so the point is doubled;
			// otherwise the points are negatives and the sum is infinity.
			if (bigInteger9.signum() == 0)
			{
				return (bigInteger10.signum() != 0) ? JACOBIAN_INFINITY : jacobianDouble(a);
			}
			global::java.math.BigInteger bigInteger11 = Fp2Element.addFp(bigInteger9, bigInteger9);
			global::java.math.BigInteger bigInteger12 = sqrFp(bigInteger11);
			global::java.math.BigInteger bigInteger13 = mulFp(bigInteger9, bigInteger12);
			global::java.math.BigInteger bigInteger14 = Fp2Element.addFp(bigInteger10, bigInteger10);
			global::java.math.BigInteger bigInteger15 = mulFp(bigInteger5, bigInteger12);
			global::java.math.BigInteger bigInteger16 = Fp2Element.subFp(Fp2Element.subFp(sqrFp(bigInteger14), bigInteger13), Fp2Element.addFp(bigInteger15, bigInteger15));
			global::java.math.BigInteger bigInteger17 = mulFp(bigInteger7, bigInteger13);
			global::java.math.BigInteger bigInteger18 = Fp2Element.subFp(mulFp(bigInteger14, Fp2Element.subFp(bigInteger15, bigInteger16)), Fp2Element.addFp(bigInteger17, bigInteger17));
			global::java.math.BigInteger bigInteger19 = sqrFp(Fp2Element.addFp(a3, bigInteger2));
			global::java.math.BigInteger bigInteger20 = mulFp(Fp2Element.subFp(Fp2Element.subFp(bigInteger19, bigInteger3), bigInteger4), bigInteger9);
			return new global::java.math.BigInteger[3] { bigInteger16, bigInteger18, bigInteger20 };
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private BLS12_381SubgroupCheck()
		{
		}

		/// <summary>
		/// Maps (x, y) to (BETA*x mod P, y) on the input's own curve; infinity maps to itself.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::org.bouncycastle.math.ec.ECPoint sigmaG1(global::org.bouncycastle.math.ec.ECPoint ecp)
		{
			if (ecp.isInfinity())
			{
				return ecp;
			}
			global::org.bouncycastle.math.ec.ECPoint eCPoint = ecp.normalize();
			global::java.math.BigInteger bigInteger = eCPoint.getAffineXCoord().toBigInteger();
			global::java.math.BigInteger affineYCoord = eCPoint.getAffineYCoord().toBigInteger();
			return eCPoint.getCurve().createPoint(bigInteger.multiply(BETA).mod(Fp2Element.P), affineYCoord);
		}

		/// <summary>
		/// Order matters here: ABS_X and JACOBIAN_INFINITY must be set before sigmaIsMinusXSquared
		/// runs on the generator, and BETA is assigned only after a candidate passes.
		/// </summary>
		static BLS12_381SubgroupCheck()
		{
			X = new global::java.math.BigInteger("-d201000000010000", 16);
			ABS_X = X.negate();
			JACOBIAN_INFINITY = new global::java.math.BigInteger[3]
			{
				BigInteger.ONE,
				BigInteger.ONE,
				BigInteger.ZERO
			};
			global::java.math.BigInteger p = Fp2Element.P;
			// The exponent (P+1)/4 gives a square root of P-3, that is of -3, and the square is
			// checked before use.
			global::java.math.BigInteger bigInteger = p.subtract(BigInteger.valueOf(3L));
			global::java.math.BigInteger bigInteger2 = bigInteger.modPow(p.add(BigInteger.ONE).shiftRight(2), p);
			if (!bigInteger2.multiply(bigInteger2).mod(p).equals(bigInteger))
			{
				string text = "could not derive sqrt(-3) in Fp";
				throw new global::java.lang.IllegalStateException(text);
			}
			global::java.math.BigInteger bigInteger3 = BigInteger.valueOf(2L).modInverse(p);
			// beta = (sqrt(-3) - 1)/2, computed with the inverse of 2; the check beta^2 + beta + 1
			// = 0 confirms it is a non-trivial cube root of unity.
			global::java.math.BigInteger bigInteger4 = bigInteger2.subtract(BigInteger.ONE).multiply(bigInteger3).mod(p);
			if (bigInteger4.multiply(bigInteger4).add(bigInteger4).add(BigInteger.ONE).mod(p).signum() != 0)
			{
				string text2 = "derived beta does not satisfy beta^2 + beta + 1 = 0";
				throw new global::java.lang.IllegalStateException(text2);
			}
			global::org.bouncycastle.math.ec.ECPoint generator = BLS12_381G1.getGenerator(BLS12_381G1.createCurve());
			global::java.math.BigInteger bigInteger5 = generator.getAffineXCoord().toBigInteger();
			global::java.math.BigInteger affineYCoord = generator.getAffineYCoord().toBigInteger();
			// The two non-trivial cube roots are beta and P - 1 - beta, since their sum is -1. The
			// generator test keeps whichever makes sigma act as [-X^2], and initialisation fails
			// with IllegalStateException if neither does.
			if (!sigmaIsMinusXSquared(bigInteger5, affineYCoord, bigInteger4))
			{
				bigInteger4 = p.subtract(BigInteger.ONE).subtract(bigInteger4);
				if (!sigmaIsMinusXSquared(bigInteger5, affineYCoord, bigInteger4))
				{
					string text3 = "neither cube root of unity gives sigma = [-x^2] on G1";
					throw new global::java.lang.IllegalStateException(text3);
				}
			}
			BETA = bigInteger4;
			// Element with both components 1; PSI_X is its (P-1)/3 power inverted and PSI_Y its
			// (P-1)/2 power inverted.
			Fp2Element fp2Element = Fp2Element.of(1L, 1L);
			PSI_X = fp2Element.modPow(p.subtract(BigInteger.ONE).divide(BigInteger.valueOf(3L))).inverse();
			PSI_Y = fp2Element.modPow(p.subtract(BigInteger.ONE).divide(BigInteger.valueOf(2L))).inverse();
		}
	}
}
