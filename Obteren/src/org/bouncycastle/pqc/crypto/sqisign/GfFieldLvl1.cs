/*
 * Implements GfField for one level by forwarding each call, with its arguments unchanged, to the
 * static methods of FpLvl1 for Fp values and Fp2Lvl1 for Fp2 values. The class holds no state of
 * its own, so the single shared INSTANCE can serve every caller. The private constructor means
 * INSTANCE is the only way to reach it. The int-returning methods pass the static results through
 * as they are.
 */
using System;
using System.Runtime.CompilerServices;
using BigInteger = java.math.BigInteger;

namespace org.bouncycastle.pqc.crypto.sqisign
{
	internal sealed class GfFieldLvl1 : java.lang.Object, GfField
	{
		/// <summary>
		/// The one instance the private constructor allows, created when the class loads.
		/// </summary>
		public static GfFieldLvl1 INSTANCE = new GfFieldLvl1();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void smn()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private GfFieldLvl1()
		{
		}

		public int fp2EncodedBytes()
		{
			// This is a fixed 64 rather than a value read from Fp2Lvl1. It has to agree with the
			// byte count fp2Encode writes and fp2Decode reads.
			return 64;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int fpIsSquare(Fp a)
		{
			return FpLvl1.isSquare(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fpAdd(Fp a, Fp b, Fp c)
		{
			FpLvl1.add(a, b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fpSub(Fp a, Fp b, Fp c)
		{
			FpLvl1.sub(a, b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fpNeg(Fp a, Fp b)
		{
			FpLvl1.neg(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fpDiv3(Fp a, Fp b)
		{
			FpLvl1.div3(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int fp2IsSquare(Fp2 a)
		{
			return Fp2Lvl1.isSquare(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fp2Add(Fp2 a, Fp2 b, Fp2 c)
		{
			Fp2Lvl1.add(a, b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fp2AddOne(Fp2 a, Fp2 b)
		{
			Fp2Lvl1.addOne(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fp2Sub(Fp2 a, Fp2 b, Fp2 c)
		{
			Fp2Lvl1.sub(a, b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fp2Neg(Fp2 a, Fp2 b)
		{
			Fp2Lvl1.neg(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fp2Mul(Fp2 a, Fp2 b, Fp2 c)
		{
			Fp2Lvl1.mul(a, b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fp2MulSmall(Fp2 a, Fp2 b, long c)
		{
			Fp2Lvl1.mulSmall(a, b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fp2Sqr(Fp2 a, Fp2 b)
		{
			Fp2Lvl1.sqr(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fp2Inv(Fp2 a)
		{
			Fp2Lvl1.inv(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fp2Half(Fp2 a, Fp2 b)
		{
			Fp2Lvl1.half(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fp2Sqrt(Fp2 a)
		{
			Fp2Lvl1.sqrt(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int fp2SqrtVerify(Fp2 a)
		{
			return Fp2Lvl1.sqrtVerify(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fp2PowVartime(Fp2 a, Fp2 b, BigInteger c)
		{
			Fp2Lvl1.powVartime(a, b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fp2BatchedInv(Fp2[] a, int b)
		{
			Fp2Lvl1.batchedInv(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void fp2Encode(byte[] a, int b, Fp2 c)
		{
			Fp2Lvl1.encode(a, b, c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int fp2Decode(Fp2 a, byte[] b, int c)
		{
			// Passes Fp2Lvl1.decode's status code through unchanged, so callers see the same
			// success and failure values.
			return Fp2Lvl1.decode(a, b, c);
		}
	}
}
