/*
 * Implements arithmetic modulo P = 27·2^500 − 1, keeping each Fp as one BigInteger in Fp.v.
 * Constants derived once from P serve division by 2 and 3, square roots, the square test and
 * Barrett reduction. mul, sqr, mulSmall, half and div3 all reduce through barrettMod. Each
 * operation computes its result in full before writeV stores it, so the output Fp may be the same
 * object as an input. Byte conversion uses 64-byte little-endian strings.
 */
using System;
using System.Runtime.CompilerServices;
using BigInteger = java.math.BigInteger;

namespace org.bouncycastle.pqc.crypto.sqisign
{
	internal sealed class FpLvl5 : java.lang.Object
	{
		/// <summary>
		/// 2^500 is divisible by 4, so P ≡ 3 mod 4; this makes (P+1)/4 and (P−3)/4 whole numbers,
		/// and sqrt needs only one exponentiation.
		/// </summary>
		public static BigInteger P = BigInteger.valueOf(27L).shiftLeft(500).subtract(BigInteger.ONE);

		private static BigInteger TWO;

		private static BigInteger TWO_INV;

		private static BigInteger THREE_INV;

		private static BigInteger P_PLUS_1_DIV_4;

		private static BigInteger P_MINUS_1_DIV_2;

		private static int BARRETT_K;

		private static int BARRETT_SHIFT;

		private static BigInteger BARRETT_MU;

		public const int ENCODED_BYTES = 64;

		static FpLvl5()
		{
			TWO = BigInteger.valueOf(2L);
			TWO_INV = TWO.modInverse(P);
			THREE_INV = BigInteger.valueOf(3L).modInverse(P);
			P_PLUS_1_DIV_4 = P.add(BigInteger.ONE).shiftRight(2);
			P_MINUS_1_DIV_2 = P.subtract(BigInteger.ONE).shiftRight(1);
			// P has bitLength 505, so BARRETT_SHIFT is 1010 and BARRETT_MU = floor(2^1010 / P).
			// The product of two values below P stays under 2^1010.
			BARRETT_K = P.bitLength();
			BARRETT_SHIFT = 2 * BARRETT_K;
			BARRETT_MU = BigInteger.ONE.shiftLeft(BARRETT_SHIFT).divide(P);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void smm()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Fp one()
		{
			Fp fp = new Fp();
			setOne(fp);
			return fp;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int isSquare(Fp a)
		{
			// Returns -1 for zero and for any a with a^((P−1)/2) equal to 1, and 0 otherwise.
			if (a.v.signum() == 0)
			{
				return -1;
			}
			BigInteger bigInteger = a.v.modPow(P_MINUS_1_DIV_2, P);
			if (!bigInteger.equals(BigInteger.ONE))
			{
				return 0;
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int isZero(Fp a)
		{
			return Fp.isZero(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void inv(Fp a)
		{
			// Zero is left unchanged, because modInverse would throw for it.
			if (a.v.signum() != 0)
			{
				BigInteger bigInteger = a.v.modInverse(P);
				writeV(a, bigInteger);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setOne(Fp a)
		{
			Fp.setOne(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setZero(Fp a)
		{
			Fp.setZero(a);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void sqrt(Fp a)
		{
			// For a square a, this result squared is a^((P+1)/2) = a·a^((P−1)/2) = a.
			BigInteger bigInteger = a.v.modPow(P_PLUS_1_DIV_4, P);
			writeV(a, bigInteger);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setSmall(Fp a, long b)
		{
			Fp.setSmall(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int decode(Fp a, byte[] b, int c)
		{
			// Reads b[c]..b[c+63] with b[c+63] as the most significant byte. If the value is below
			// P it is stored and -1 is returned; otherwise a is zeroed and 0 is returned.
			BigInteger bigInteger = BigInteger.ZERO;
			int num = 63;
			while (num >= 0)
			{
				bigInteger = bigInteger.shiftLeft(8).or(BigInteger.valueOf((long)b[c + num]));
				num--;
			}
			if (bigInteger.compareTo(P) < 0)
			{
				writeV(a, bigInteger);
				return -1;
			}
			Fp.setZero(a);
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void encode(byte[] a, int b, Fp c)
		{
			BigInteger bigInteger = c.v;
			int num = 0;
			while (num < 64)
			{
				// Emits the least significant byte first to match decode; 64 bytes cover P's 505
				// bits.
				a[b + num] = (byte)(bigInteger.intValue() & 0xFF);
				bigInteger = bigInteger.shiftRight(8);
				num++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int isEqual(Fp a, Fp b)
		{
			return Fp.isEqual(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void copy(Fp a, Fp b)
		{
			Fp.copy(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void half(Fp a, Fp b)
		{
			// Multiplying by TWO_INV divides exactly: for b = 1 the result is (P+1)/2, since
			// 2·(P+1)/2 = P+1 ≡ 1.
			BigInteger val = b.v.multiply(TWO_INV);
			BigInteger bigInteger = barrettMod(val);
			writeV(a, bigInteger);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void neg(Fp a, Fp b)
		{
			BigInteger v;
			// Zero maps to zero rather than P, so the result stays in [0, P).
			if (b.v.signum() != 0)
			{
				BigInteger subtrahend = b.v;
				v = P.subtract(subtrahend);
			}
			else
			{
				v = BigInteger.ZERO;
			}
			writeV(a, v);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void progenitor(Fp a, Fp b)
		{
			// Multiplying b^((P−3)/4) by b gives b^((P+1)/4), the exponent sqrt uses.
			BigInteger exponent = P.subtract(BigInteger.valueOf(3L)).shiftRight(2);
			BigInteger bigInteger = b.v.modPow(exponent, P);
			writeV(a, bigInteger);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void sqr(Fp a, Fp b)
		{
			BigInteger val = b.v.multiply(b.v);
			BigInteger bigInteger = barrettMod(val);
			writeV(a, bigInteger);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void mulSmall(Fp a, Fp b, long c)
		{
			// A negative c makes the product negative before barrettMod.
			BigInteger val = b.v.multiply(BigInteger.valueOf(c));
			BigInteger bigInteger = barrettMod(val);
			writeV(a, bigInteger);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void add(Fp a, Fp b, Fp c)
		{
			BigInteger bigInteger = b.v.add(c.v);
			// With both inputs in [0, P), the sum is below 2P, so one subtraction reduces it.
			if (bigInteger.compareTo(P) >= 0)
			{
				bigInteger = bigInteger.subtract(P);
			}
			writeV(a, bigInteger);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void mul(Fp a, Fp b, Fp c)
		{
			BigInteger val = b.v.multiply(c.v);
			BigInteger bigInteger = barrettMod(val);
			writeV(a, bigInteger);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void sub(Fp a, Fp b, Fp c)
		{
			BigInteger bigInteger = b.v.subtract(c.v);
			// With both inputs in [0, P), the difference is above −P, so adding P once is enough.
			if (bigInteger.signum() < 0)
			{
				bigInteger = bigInteger.add(P);
			}
			writeV(a, bigInteger);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void select(Fp a, Fp b, Fp c, int d)
		{
			Fp.select(a, b, c, d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static BigInteger barrettMod(BigInteger value)
		{
			// For inputs below 2^1010 the quotient estimate falls short by at most 2, which the
			// two conditional subtractions cover. The final mod handles anything larger or negative.
			BigInteger bigInteger = value.multiply(BARRETT_MU).shiftRight(BARRETT_SHIFT);
			BigInteger minuend = value.subtract(bigInteger.multiply(P));
			if (minuend.compareTo(P) >= 0)
			{
				minuend = minuend.subtract(P);
			}
			if (minuend.compareTo(P) >= 0)
			{
				minuend = minuend.subtract(P);
			}
			if (minuend.signum() < 0 || minuend.compareTo(P) >= 0)
			{
				minuend = minuend.mod(P);
			}
			return minuend;
		}

		private static void writeV(Fp a, BigInteger val)
		{
			// BigInteger is immutable, so swapping the reference leaves any other holder of the
			// old value untouched.
			a.v = val;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private FpLvl5()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Fp zero()
		{
			return new Fp();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void div3(Fp a, Fp b)
		{
			BigInteger val = b.v.multiply(THREE_INV);
			BigInteger bigInteger = barrettMod(val);
			writeV(a, bigInteger);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] encode(Fp a)
		{
			byte[] array = new byte[64];
			encode(array, 0, a);
			return array;
		}
	}
}
