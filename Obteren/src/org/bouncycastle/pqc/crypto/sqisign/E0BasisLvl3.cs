/*
 * Fills the level-3 basis x-coordinates once, in the static constructor, from row 0 of
 * EndomorphismActionLvl3.CURVE_FP. Entries 8 and 9 form BASIS_E0_PX and entries 12 and 13 form
 * BASIS_E0_QX.
 */
using Fp = org.bouncycastle.pqc.crypto.sqisign.Fp;
using Fp2 = org.bouncycastle.pqc.crypto.sqisign.Fp2;
using BigInteger = java.math.BigInteger;
using java.lang;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.pqc.crypto.sqisign{

	/// <summary>
	/// Level 3 basis.
	/// </summary>
	internal sealed class E0BasisLvl3 : Object {
		public static Fp2 BASIS_E0_PX;

		public static Fp2 BASIS_E0_QX;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static BigInteger[] pickRow(int i) {
			return EndomorphismActionLvl3.CURVE_FP[i];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private E0BasisLvl3(){
		}

		static E0BasisLvl3() {
			BigInteger[] row = pickRow(0);
			BASIS_E0_PX = new Fp2(new Fp(row[8]), new Fp(row[9]));
			BASIS_E0_QX = new Fp2(new Fp(row[12]), new Fp(row[13]));
		}
	}
}
