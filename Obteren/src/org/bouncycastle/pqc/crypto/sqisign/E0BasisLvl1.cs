/*
 * Holds fixed Fp2 x-coordinates that start the level-1 basis on the A = 0 curve. BASIS_E0_PX and
 * BASIS_E0_QX come from limb arrays converted through mkFp2 during class initialization.
 * BASIS_E0_PmQX is built directly from hexadecimal BigIntegers without that conversion.
 */
using Fp = org.bouncycastle.pqc.crypto.sqisign.Fp;
using Fp2 = org.bouncycastle.pqc.crypto.sqisign.Fp2;
using BigInteger = java.math.BigInteger;
using java.lang;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.pqc.crypto.sqisign{

	/// <summary>
	/// The E0 basis coefficients for level 1.
	/// </summary>
	internal sealed class E0BasisLvl1 : Object {
		public static Fp2 BASIS_E0_PX = mkFp2(new long[]{1614817810975752L, 1216494915997778L, 685552833202698L, 964260534641131L, 20282547949851L}, new long[]{1892673535885052L, 736268336508121L, 440326401133535L, 1834099864956421L, 21405131542886L});

		public static Fp2 BASIS_E0_QX = mkFp2(new long[]{595752155317039L, 581585062274733L, 114399940404118L, 698402732058279L, 87942233415698L}, new long[]{2046809959634915L, 1293226983867910L, 754529935845508L, 2199264989214188L, 87664842463826L});

		public static Fp2 BASIS_E0_PmQX = new Fp2(new Fp(new BigInteger("0017ed1ded6dce3c56831deae1dadeabad269e104cf932fae5b7b99c0128dd27",16)), new Fp(new BigInteger("03cdd6007c4f727655ecab154c6425fb0ec882078cca9770b17c2e4640d7234e",16)));

		/// <summary>
		/// Converts both limb arrays in one call to MontgomeryLvl1.fp2FromMontgomery5x51. Element 0
		/// of the returned array becomes the first Fp and element 1 the second.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Fp2 mkFp2(long[] re, long[] im) {
			BigInteger[] conv = MontgomeryLvl1.fp2FromMontgomery5x51(re, im);
			return new Fp2(new Fp(conv[0]), new Fp(conv[1]));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private E0BasisLvl1(){
		}
	}
}
