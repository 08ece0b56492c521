/*
 * Implements arithmetic on pairs (fp1, fp2) read as fp1 + fp2·i modulo BLS12_381G1.P, where mul's
 * real part a0·b0 − a1·b1 makes i² = −1. Stored coordinates are kept in [0, p): of reduces with
 * mod, while ofReduced and the constructor take their input as given, and add, sub and neg rely on
 * that range to need at most one correction. Products are cut down by a Barrett step in reduce,
 * set up by the static constructor from the modulus bit length, with reduceSigned lifting negative
 * differences by p² first. inverse, sqrtOrNull and isSquare are built on modPow and these helpers.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.math;
#pragma warning disable 109


namespace org.bouncycastle.crypto.bls
{
	[SourceFile("Fp2Element.java")]
	public sealed class Fp2Element : Object
	{
		internal static BigInteger modulus;

		[Modifiers(Modifiers.Private | Modifiers.Static)]
		private static int K;

		/// <summary>
		/// Equals 2K + 2; MU is floor(2^(2K+2)/p).
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static)]
		private static int BARRETT_BITS;

		[Modifiers(Modifiers.Private | Modifiers.Static)]
		private static BigInteger MU;

		/// <summary>
		/// Added by reduceSigned so a difference of two products below p² becomes non-negative.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static)]
		private static BigInteger P_SQUARED;

		internal static Fp2Element zeroElement;

		internal static Fp2Element oneElement;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private BigInteger fp1;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private BigInteger fp2;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Fp2Element of(BigInteger bigInteger, BigInteger bigInteger2)
		{
			// BigInteger.mod returns a value in [0, p), so negative inputs wrap, e.g. −1 becomes p
			// − 1.
			return new Fp2Element(bigInteger.mod(modulus), bigInteger2.mod(modulus));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int sgn0()
		{
			int num = (fp1.testBit(0) ? 1 : 0);
			int num2 = ((fp1.signum() == 0) ? 1 : 0);
			int num3 = (fp2.testBit(0) ? 1 : 0);
			return num | (num2 & num3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isZero()
		{
			return fp1.signum() == 0 && fp2.signum() == 0;
		}

		public BigInteger c0()
		{
			return fp1;
		}

		public BigInteger c1()
		{
			return fp2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp2Element inverse()
		{
			// Uses 1/(a + b·i) = (a − b·i)/(a² + b²), inverting the norm once with modInverse;
			// zero throws first.
			if (isZero())
			{
				string message = "Fp2Element zero is not invertible";
				throw new ArithmeticException(message);
			}
			BigInteger base2 = reduce(fp1.multiply(fp1).add(fp2.multiply(fp2)));
			BigInteger val = base2.modInverse(modulus);
			return new Fp2Element(reduce(fp1.multiply(val)), reduce(negFp(fp2).multiply(val)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp2Element neg()
		{
			return new Fp2Element(negFp(fp1), negFp(fp2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp2Element square()
		{
			// (a + b)(a − b) gives a² − b² with no negative intermediate because subFp returns a
			// value in [0, p); the imaginary part 2ab comes from a shift.
			BigInteger bigInteger = fp1.add(fp2);
			BigInteger bigInteger2 = subFp(fp1, fp2);
			BigInteger base2 = reduce(bigInteger.multiply(bigInteger2));
			BigInteger base3 = reduce(fp1.multiply(fp2).shiftLeft(1));
			return new Fp2Element(base2, base3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Fp2Element of(long l1, long l2)
		{
			return of(BigInteger.valueOf(l1), BigInteger.valueOf(l2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp2Element add(Fp2Element fp2Element)
		{
			return new Fp2Element(addFp(fp1, fp2Element.fp1), addFp(fp2, fp2Element.fp2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp2Element mul(Fp2Element fp2Element)
		{
			// Karatsuba with three products: the real part a0b0 − a1b1 can be negative and goes
			// through reduceSigned, while the imaginary part equals a0b1 + a1b0 and is never
			// negative.
			BigInteger bigInteger = fp1.multiply(fp2Element.fp1);
			BigInteger bigInteger2 = fp2.multiply(fp2Element.fp2);
			BigInteger bigInteger3 = fp1.add(fp2).multiply(fp2Element.fp1.add(fp2Element.fp2));
			return new Fp2Element(reduceSigned(bigInteger.subtract(bigInteger2)), reduce(bigInteger3.subtract(bigInteger).subtract(bigInteger2)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			return fp1.hashCode() * 31 + fp2.hashCode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (!(obj is Fp2Element))
			{
				return false;
			}
			Fp2Element fp2Element = (Fp2Element)obj;
			return fp1.equals(fp2Element.fp1) && fp2.equals(fp2Element.fp2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp2Element mulFp(BigInteger bigInteger)
		{
			// Reduces the scalar first, so negative or oversized scalars are accepted.
			BigInteger bigInteger2 = bigInteger.mod(modulus);
			return new Fp2Element(reduce(fp1.multiply(bigInteger2)), reduce(fp2.multiply(bigInteger2)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp2Element sub(Fp2Element fp2Element)
		{
			return new Fp2Element(subFp(fp1, fp2Element.fp1), subFp(fp2, fp2Element.fp2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Fp2Element mulByNonResidue()
		{
			// Multiplies by 1 + i: (a + b·i)(1 + i) = (a − b) + (a + b)·i.
			return new Fp2Element(subFp(fp1, fp2), addFp(fp1, fp2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp2Element sqrtOrNull()
		{
			// Zero returns zero and null means no root. With a1 = x^((p−3)/4) and alpha = a1²·x, a
			// test value frobenius(alpha)·alpha equal to −1 means no root; otherwise x0 = a1·x,
			// the root being i·x0 when alpha is −1 and (1 + alpha)^((p−1)/2)·x0 otherwise.
			if (isZero())
			{
				return zeroElement;
			}
			BigInteger bigInteger = modulus.subtract(BigInteger.valueOf(3L)).shiftRight(2);
			Fp2Element fp2Element = modPow(bigInteger);
			Fp2Element fp2Element2 = fp2Element.square().mul(this);
			Fp2Element fp2Element3 = fp2Element2.frobenius().mul(fp2Element2);
			if (fp2Element3.equals(oneElement.neg()))
			{
				return null;
			}
			Fp2Element fp2Element4 = fp2Element.mul(this);
			if (fp2Element2.equals(oneElement.neg()))
			{
				// i·(c + d·i) = −d + c·i.
				return new Fp2Element(negFp(fp2Element4.fp2), fp2Element4.fp1);
			}
			BigInteger bigInteger2 = modulus.subtract(BigInteger.ONE).shiftRight(1);
			Fp2Element o = oneElement.add(fp2Element2).modPow(bigInteger2);
			return o.mul(fp2Element4);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp2Element frobenius()
		{
			// Negates the imaginary part, giving the conjugate a − b·i.
			return new Fp2Element(fp1, negFp(fp2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static BigInteger negFp(BigInteger bigInteger)
		{
			// Maps 0 to 0 rather than p, keeping results in [0, p); the input must already be in
			// that range.
			return (bigInteger.signum() == 0) ? bigInteger : modulus.subtract(bigInteger);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static BigInteger reduce(BigInteger bigInteger)
		{
			// Barrett reduction for non-negative x: q = ((x >> (K−1))·MU) >> (K+3) never exceeds
			// floor(x/p), since the shifts total 2K+2, so x − q·p is non-negative and the loop
			// subtracts p until it falls below p.
			BigInteger bigInteger2 = bigInteger.shiftRight(K - 1).multiply(MU).shiftRight(BARRETT_BITS - K + 1);
			BigInteger bigInteger3 = bigInteger.subtract(bigInteger2.multiply(modulus));
			while (bigInteger3.compareTo(modulus) >= 0)
			{
				bigInteger3 = bigInteger3.subtract(modulus);
			}
			return bigInteger3;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp2Element modPow(BigInteger bigInteger)
		{
			// Right-to-left square-and-multiply; exponent 0 returns one and a negative exponent
			// throws IllegalArgumentException.
			if (bigInteger.signum() < 0)
			{
				string message = "negative exponent";
				throw new IllegalArgumentException(message);
			}
			Fp2Element fp2Element = oneElement;
			Fp2Element fp2Element2 = this;
			for (int i = 0; i < bigInteger.bitLength(); i++)
			{
				if (bigInteger.testBit(i))
				{
					fp2Element = fp2Element.mul(fp2Element2);
				}
				fp2Element2 = fp2Element2.square();
			}
			return fp2Element;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static BigInteger addFp(BigInteger bigInteger, BigInteger bigInteger2)
		{
			// Inputs in [0, p) give a sum below 2p, so one subtraction suffices.
			BigInteger bigInteger3 = bigInteger.add(bigInteger2);
			return (bigInteger3.compareTo(modulus) < 0) ? bigInteger3 : bigInteger3.subtract(modulus);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static BigInteger subFp(BigInteger bigInteger, BigInteger bigInteger2)
		{
			// Inputs in [0, p) give a difference above −p, so adding p once suffices.
			BigInteger bigInteger3 = bigInteger.subtract(bigInteger2);
			return (bigInteger3.signum() < 0) ? bigInteger3.add(modulus) : bigInteger3;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static BigInteger reduceSigned(BigInteger bigInteger)
		{
			// Negative input is lifted by p² first because reduce expects a non-negative value.
			return reduce((bigInteger.signum() < 0) ? bigInteger.add(P_SQUARED) : bigInteger);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Fp2Element(BigInteger real, BigInteger imaginary)
		{
			fp1 = real;
			fp2 = imaginary;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Fp2Element ofReduced(BigInteger real, BigInteger imaginary)
		{
			return new Fp2Element(real, imaginary);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Fp2Element fromFp(BigInteger bigInteger)
		{
			return of(bigInteger, BigInteger.ZERO);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isSquare()
		{
			BigInteger bigInteger = modulus.multiply(modulus).subtract(BigInteger.ONE).shiftRight(1);
			Fp2Element fp2Element = modPow(bigInteger);
			return fp2Element.equals(oneElement);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			StringBuilder obj = new StringBuilder().append("(");
			BigInteger bigInteger = fp1;
			StringBuilder stringBuilder = obj.append(bigInteger.toString(16)).append(" + ");
			BigInteger bigInteger2 = fp2;
			return stringBuilder.append(bigInteger2.toString(16)).append(" * I)").toString();
		}

		static Fp2Element()
		{
			// K, BARRETT_BITS, MU and P_SQUARED all derive from modulus, so it must be set first.
			modulus = BLS12_381G1.P;
			K = modulus.bitLength();
			BARRETT_BITS = 2 * K + 2;
			MU = BigInteger.ONE.shiftLeft(BARRETT_BITS).divide(modulus);
			P_SQUARED = modulus.multiply(modulus);
			zeroElement = new Fp2Element(BigInteger.ZERO, BigInteger.ZERO);
			oneElement = new Fp2Element(BigInteger.ONE, BigInteger.ZERO);
		}

		[HideFromJava]
		public static BigInteger P
		{
			get
			{
				return modulus;
			}
		}

		[HideFromJava]
		public static Fp2Element ZERO
		{
			get
			{
				return zeroElement;
			}
		}

		[HideFromJava]
		public static Fp2Element ONE
		{
			get
			{
				return oneElement;
			}
		}
	}
}
