/*
 * Doubles and differentially adds x-only points held as projective (X : Z) pairs of Fp2 values,
 * with every field operation routed through a caller-supplied GfField. The doubling variants
 * differ only in how they read the curve constant. The two overloads at the end fix the field to
 * the level-1 instance.
 */
using GfField = org.bouncycastle.pqc.crypto.sqisign.GfField;
using java.lang;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.pqc.crypto.sqisign{

	/// <summary>
	/// Elliptic-curve x-only point arithmetic.
	/// </summary>
	internal sealed class EcArith : Object {
		/// <summary>
		/// With t0 = (X+Z)^2, t1 = (X-Z)^2 and t2 = t0 - t1, Q gets X = 2·t0·t1 and Z = t2·(2·t1 +
		/// t2). P is fully read before Q is written, so Q may be P.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void xDBL_E0(GfField field, EcPoint Q, EcPoint P) {
			// Simplified version when the constant is 0
			Fp2 t0 = Fp2.zero();
			Fp2 t1 = Fp2.zero();
			Fp2 t2 = Fp2.zero();

			field.fp2Add(t0, P.x, P.z);
			field.fp2Sqr(t0, t0);
			field.fp2Sub(t1, P.x, P.z);
			field.fp2Sqr(t1, t1);
			field.fp2Sub(t2, t0, t1);
			field.fp2Add(t1, t1, t1);
			field.fp2Mul(Q.x, t0, t1);
			field.fp2Add(Q.z, t1, t2);
			field.fp2Mul(Q.z, Q.z, t2);
		}

		/// <summary>
		/// Q gets X = t0·t1 and Z = t2·(A24.x·t2 + t1), where t1 is (X-Z)^2 scaled by A24.z. When
		/// the flag is set, A24.z is taken as 1 and that multiply is skipped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void xDBL_A24(GfField field, EcPoint Q, EcPoint P, EcPoint A24, bool is_A24_computed_and_normalized) {
			int is_A24_computed_and_normalized_1 = is_A24_computed_and_normalized ? 1 : 0;
			Fp2 t0 = Fp2.zero();
			Fp2 t1 = Fp2.zero();
			Fp2 t2 = Fp2.zero();

			field.fp2Add(t0, P.x, P.z);
			field.fp2Sqr(t0, t0);
			field.fp2Sub(t1, P.x, P.z);
			field.fp2Sqr(t1, t1);
			field.fp2Sub(t2, t0, t1);
			if (is_A24_computed_and_normalized_1 == 0) {
				field.fp2Mul(t1, t1, A24.z);
			}

			field.fp2Mul(Q.x, t0, t1);
			field.fp2Mul(t0, t2, A24.x);
			field.fp2Add(t0, t0, t1);
			field.fp2Mul(Q.z, t0, t2);
		}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private EcArith(){
	}

		/// <summary>
		/// Uses A24.x + 2·A24.z as the constant and 4·A24.z·(X-Z)^2 for t1, so A24 needs no prior
		/// normalization.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void xDBL(GfField field, EcPoint Q, EcPoint P, EcPoint A24) {
			Fp2 t0 = Fp2.zero();
			Fp2 t1 = Fp2.zero();
			Fp2 t2 = Fp2.zero();
			Fp2 t3 = Fp2.zero();

			field.fp2Add(t0, P.x, P.z);
			field.fp2Sqr(t0, t0);
			field.fp2Sub(t1, P.x, P.z);
			field.fp2Sqr(t1, t1);
			field.fp2Sub(t2, t0, t1);
			field.fp2Add(t3, A24.z, A24.z);
			field.fp2Mul(t1, t1, t3);
			field.fp2Add(t1, t1, t1);
			field.fp2Mul(Q.x, t0, t1);
			field.fp2Add(t0, t3, A24.x);
			field.fp2Mul(t0, t0, t2);
			field.fp2Add(t0, t0, t1);
			field.fp2Mul(Q.z, t0, t2);
		}

		/// <summary>
		/// From P, Q and PQ, S gets X = PQ.z·(U+V)^2 and Z = PQ.x·(U-V)^2. Here U =
		/// (P.x+P.z)(Q.x-Q.z) and V = (P.x-P.z)(Q.x+Q.z).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void xADD(GfField field, EcPoint S, EcPoint P, EcPoint Q, EcPoint PQ) {
			Fp2 t0 = Fp2.zero();
			Fp2 t1 = Fp2.zero();
			Fp2 t2 = Fp2.zero();
			Fp2 t3 = Fp2.zero();

			field.fp2Add(t0, P.x, P.z);
			field.fp2Sub(t1, P.x, P.z);
			field.fp2Add(t2, Q.x, Q.z);
			field.fp2Sub(t3, Q.x, Q.z);
			field.fp2Mul(t0, t0, t3);
			field.fp2Mul(t1, t1, t2);
			field.fp2Add(t2, t0, t1);
			field.fp2Sub(t3, t0, t1);
			field.fp2Sqr(t2, t2);
			field.fp2Sqr(t3, t3);
			// S.x is built in t2 and copied last, so PQ.x is still intact for S.z even when S is
			// PQ.
			field.fp2Mul(t2, PQ.z, t2);
			field.fp2Mul(S.z, PQ.x, t3);
			Fp2.copy(S.x, t2);
		}

		/// <summary>
		/// Computes R = 2P and S = P + Q in one pass, given PQ = P - Q. (P.x+P.z)^2 and (P.x-P.z)^2
		/// are shared between the doubling and the addition.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void xDBLADD(GfField field, EcPoint R, EcPoint S, EcPoint P, EcPoint Q, EcPoint PQ, EcPoint A24, bool a24_normalized) {
			int a24_normalized_1 = a24_normalized ? 1 : 0;
			Fp2 t0 = Fp2.zero();
			Fp2 t1 = Fp2.zero();
			Fp2 t2 = Fp2.zero();

			field.fp2Add(t0, P.x, P.z);
			field.fp2Sub(t1, P.x, P.z);
			// R.x, R.z and S.x double as scratch. P and Q are read before those writes, so R may
			// be P and S may be Q. PQ is read only after S is overwritten.
			field.fp2Sqr(R.x, t0);
			field.fp2Sub(t2, Q.x, Q.z);
			field.fp2Add(S.x, Q.x, Q.z);
			field.fp2Mul(t0, t0, t2);
			field.fp2Sqr(R.z, t1);
			field.fp2Mul(t1, t1, S.x);
			field.fp2Sub(t2, R.x, R.z);
			// A set a24_normalized flag treats A24.z as 1.
			if (a24_normalized_1 == 0) {
				field.fp2Mul(R.z, R.z, A24.z);
			}

			field.fp2Mul(R.x, R.x, R.z);
			field.fp2Mul(S.x, A24.x, t2);
			field.fp2Sub(S.z, t0, t1);
			field.fp2Add(R.z, R.z, S.x);
			field.fp2Add(S.x, t0, t1);
			field.fp2Mul(R.z, R.z, t2);
			field.fp2Sqr(S.z, S.z);
			field.fp2Sqr(S.x, S.x);
			field.fp2Mul(S.z, S.z, PQ.x);
			field.fp2Mul(S.x, S.x, PQ.z);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void xDBL_E0(EcPoint Q, EcPoint P) {
			xDBL_E0((GfFieldLvl1.INSTANCE), Q, P);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void xDBL_A24(EcPoint Q, EcPoint P, EcPoint A24, bool is_A24_computed_and_normalized) {
			int is_A24_computed_and_normalized_1 = is_A24_computed_and_normalized ? 1 : 0;
			xDBL_A24((GfFieldLvl1.INSTANCE), Q, P, A24, is_A24_computed_and_normalized_1 != 0);
		}
	}
}
