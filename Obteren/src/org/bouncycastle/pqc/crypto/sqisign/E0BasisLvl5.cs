/*
 * Fills the level-5 basis x-coordinates once, in the static constructor, from row 0 of
 * EndomorphismActionLvl5.CURVE_FP. Entries 8 and 9 give BASIS_E0_PX and 12 and 13 give
 * BASIS_E0_QX.
 */
using Fp = org.bouncycastle.pqc.crypto.sqisign.Fp;
using Fp2 = org.bouncycastle.pqc.crypto.sqisign.Fp2;
using BigInteger = java.math.BigInteger;
using java.lang;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.pqc.crypto.sqisign{

	/// <summary>
	/// Level 5 basis.
	/// </summary>
	internal sealed class E0BasisLvl5 : Object {
		public static Fp2 BASIS_E0_PX;

		public static Fp2 BASIS_E0_QX;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private E0BasisLvl5(){
		}

		static E0BasisLvl5() {
			BigInteger[] row = EndomorphismActionLvl5.CURVE_FP[0];
			BASIS_E0_PX = new Fp2(new Fp(row[8]), new Fp(row[9]));
			BASIS_E0_QX = new Fp2(new Fp(row[12]), new Fp(row[13]));
		}
	}
}
