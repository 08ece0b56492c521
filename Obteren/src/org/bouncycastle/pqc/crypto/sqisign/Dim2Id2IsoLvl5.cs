/*
 * Turns a quaternion left ideal into a curve and basis at level 5. It bundles the level-5 field,
 * curve, connecting-ideal and parameter tables into an AllPrecomp and hands it, with
 * QUATALG_PINFTY and the caller's random source, to Dim2Id2IsoClapotis.idealToIsogenyClapotis.
 * Results return through caller-supplied objects plus an int status.
 */
using GfField = org.bouncycastle.pqc.crypto.sqisign.GfField;
using java.lang;
using System.Runtime.CompilerServices;
using SecureRandom = java.security.SecureRandom;

namespace org.bouncycastle.pqc.crypto.sqisign{

	/// <summary>
	/// Ideal-to-isogeny evaluation, level 5.
	/// </summary>
	internal sealed class Dim2Id2IsoLvl5 : Object {
		/// <summary>
		/// A new AllPrecomp is built on every call to arbitraryIsogenyEvaluation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static AllPrecomp buildPrecomp() {
			CurveWithEndomorphismRing[] curves = CurvesWithEndomorphismsLvl5.CURVES_WITH_ENDOMORPHISMS;
			return new AllPrecomp((GfField) GfFieldLvl5.INSTANCE, curves,
				ConnectingIdealsLvl5.ALTERNATE_CONNECTING_IDEALS,
				ConnectingIdealsLvl5.CONNECTING_IDEALS,
				QuatRepresentIntegerParamsLvl5.INSTANCES, 6, 500, 2, 21, 3, 2400,
				PrecompLvl5.IBZ_TORSION_PLUS_2POWER);
		}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private Dim2Id2IsoLvl5(){
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
		public static int arbitraryIsogenyEvaluation(EcBasis basis, EcCurve curve, QuatLeftIdeal lideal, SecureRandom rand) {
			Dim2Id2IsoClapotis.IdealIsoResult r = Dim2Id2IsoClapotis.idealToIsogenyClapotis(lideal,
				QuatRepresentIntegerParamsLvl5.QUATALG_PINFTY, buildPrecomp(), rand);
			// A null result returns 0 and leaves basis and curve untouched; otherwise both are
			// overwritten by copy and 1 is returned.
			if (r == null) {
				return 0;
			}
			EcBasis.copy(basis, r.basis);
			EcCurve.copy(curve, r.curve);
			return 1;
		}
	}
}
