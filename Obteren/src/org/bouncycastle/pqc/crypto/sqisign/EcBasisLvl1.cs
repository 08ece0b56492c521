/*
 * Builds a level-1 x-only basis, from fixed points when A = 0 or otherwise from a point derived
 * from A after cofactor clearing. toHint searches for the starting x-coordinate and packs the
 * result into an int. fromHint rebuilds that x-coordinate from the int, searching only when the
 * packed counter is 0.
 */
using Fp = org.bouncycastle.pqc.crypto.sqisign.Fp;
using BigInteger = java.math.BigInteger;
using java.lang;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.pqc.crypto.sqisign{

	/// <summary>
	/// Level 1 elliptic curve basis.
	/// </summary>
	internal sealed class EcBasisLvl1 : Object {
		private static GfField field = GfFieldLvl1.INSTANCE;

		// p + 1 = 5 * 2^248
		public static BigInteger P_COFACTOR_FOR_2F = BigInteger.valueOf(5);

		/// <summary>
		/// Bit length of 5 (binary 101), passed with it to the ladder.
		/// </summary>
		public const int P_COFACTOR_FOR_2F_BITLENGTH = 3;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void basisE02f(EcBasis B, EcCurve E, int f) {
			// Fp2.isZero returns nonzero for zero, so this rejects any nonzero A.
			if (Fp2.isZero(E.A) == 0) {
				throw new java.lang.IllegalArgumentException("basisE02f requires A = 0");
			}

			EcPoint xP = new EcPoint(E0BasisLvl1.BASIS_E0_PX, Fp2.one());
			EcPoint xQ = new EcPoint(E0BasisLvl1.BASIS_E0_QX, Fp2.one());

			// With f = 248 the fixed points are used undoubled.
			for (int i = 0; i < 248 - f; ++i) {
				EcArith.xDBL_E0(xP, xP);
				EcArith.xDBL_E0(xQ, xQ);
			}

			EcPoint.copy(B.P, xP);
			EcPoint.copy(B.Q, xQ);
			EcBasisOps.differencePoint(B.PmQ, xP, xQ, E);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void clearCofactorForMaximalEvenOrder(EcPoint P, EcCurve E, int f) {
			// Multiplies by 5 from p + 1 = 5·2^248, then doubles 248 - f times.
			EcLadder.mul(P, P_COFACTOR_FOR_2F, P_COFACTOR_FOR_2F_BITLENGTH, P, E);
			for (int i = 0; i < 248 - f; ++i) {
				EcArith.xDBL_A24(P, P, E.A24, E.isA24ComputedAndNormalized);
			}
		}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private EcBasisLvl1(){
	}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int toHint(EcBasis B, EcCurve E, int f) {
			EcOps.normalizeCurveAndA24(E);

			if (Fp2.isZero(E.A) != 0) {
				basisE02f(B, E, f);
				return 0;
			}

			EcPoint P = new EcPoint();
			EcPoint Q = new EcPoint();
			// Whether A is a square picks the search and becomes bit 0 of the hint.
			int sqrt_A = field.fp2IsSquare(E.A) == 0 ? 0 : 1;
			int t;
			if (sqrt_A == 0) {
				t = EcBasisOps.findNaXCoord(P.x, E, 1);
			} else {
				t = EcBasisOps.findNqrFactor(P.x, E, 1);
			}

			Fp2.setOne(P.z);
			field.fp2Add(Q.x, E.A, P.x);
			field.fp2Neg(Q.x, Q.x);
			Fp2.setOne(Q.z);

			clearCofactorForMaximalEvenOrder(P, E, f);
			clearCofactorForMaximalEvenOrder(Q, E, f);

			// B.Q receives the difference point, while the point built from -(A + P.x) becomes
			// B.PmQ.
			EcBasisOps.differencePoint(B.Q, P, Q, E);
			EcPoint.copy(B.P, P);
			EcPoint.copy(B.PmQ, Q);

			// t = 5 with a square A packs to 11. Any multiple of 128 leaves 0 in bits 1 to 7.
			return ((t & 127) << 1) | sqrt_A;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int fromHint(EcBasis B, EcCurve E, int f, int hint) {
			EcOps.normalizeCurveAndA24(E);

			if (Fp2.isZero(E.A) != 0) {
				basisE02f(B, E, f);
				return 1;
			}

			int sqrt_A = hint & 1;
			int t = (hint >> 1) & 127;

			EcPoint P = new EcPoint();
			EcPoint Q = new EcPoint();
			// A zero counter reruns the search from 128 instead of deriving P.x from t.
			if (t == 0) {
				if (sqrt_A == 0) {
					EcBasisOps.findNaXCoord(P.x, E, 128);
				} else {
					EcBasisOps.findNqrFactor(P.x, E, 128);
				}
			} else {
				// P.x is t·A when A is not a square, otherwise -A/(1 + t·i).
				if (sqrt_A == 0) {
					field.fp2MulSmall(P.x, E.A, t);
				} else {
					Fp.setOne(P.x.re);
					Fp.setSmall(P.x.im, t);
					field.fp2Inv(P.x);
					field.fp2Mul(P.x, P.x, E.A);
					field.fp2Neg(P.x, P.x);
				}
			}

			Fp2.setOne(P.z);
			field.fp2Add(Q.x, E.A, P.x);
			field.fp2Neg(Q.x, Q.x);
			Fp2.setOne(Q.z);

			clearCofactorForMaximalEvenOrder(P, E, f);
			clearCofactorForMaximalEvenOrder(Q, E, f);

			EcBasisOps.differencePoint(B.Q, P, Q, E);
			EcPoint.copy(B.P, P);
			EcPoint.copy(B.PmQ, Q);
			return 1;
		}

		/// <summary>
		/// Returns a new Fp2 equal to 1 + b·i.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Fp2 onePlusIB(int b) {
			Fp2 res = Fp2.one();
			Fp.setSmall(res.im, b);
			return res;
		}
	}
}
