/*
 * Wraps a java.math BigInteger in a mutable holder so integer routines can write results into
 * caller-supplied objects instead of returning new ones. Most operations are static, take their
 * destination(s) first and replace that object's v. Predicates and fallible routines return 1 for
 * true or success and 0 otherwise. Besides plain arithmetic it covers signed limb import, several
 * remainder conventions, extended gcd, integer and modular square roots, rejection-sampled random
 * ranges and a primality test; the static constructor builds the constants the last two rely on.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.math;
using java.security;
using System.Runtime.CompilerServices;
namespace org.bouncycastle.pqc.crypto.sqisign
{
	[SourceFile(null)]
	public sealed class Ibz : Object
	{
		/// <summary>
		/// The held value. Every method reads its inputs before assigning outputs, and BigInteger
		/// is immutable, so an output may be the same object as an input, as in add(x, x, y).
		/// </summary>
		public BigInteger v;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Ibz ZERO;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Ibz ONE;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Ibz TWO;

		/// <summary>
		/// Product of the 50 odd primes from 3 to 233, so probabPrime can screen small factors with
		/// one gcd.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		private static BigInteger SMALL_PRIME_PRODUCT;

		/// <summary>
		/// 2^64 − 1, used to read a sign-extended long as its unsigned 64-bit value.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Private | Modifiers.Final)]
		private static BigInteger MASK64;

		/// <summary>
		/// The sign of a gives the sign of the result and |a| the number of little-endian 64-bit
		/// limbs read from b; for example a = −2, b = {5, 1} gives −(2^64 + 5).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Ibz fromMpLimbs(int a, long[] b)
		{
			if (a == 0)
			{
				return new Ibz(BigInteger.ZERO);
			}
			int size = Math.abs(a);
			if (b.Length < size)
			{
				string msg = new StringBuilder().append("fromMpLimbs: limb array too short for mp_size ").append(a).toString();
				throw new IllegalArgumentException(msg);
			}
			BigInteger value = BigInteger.ZERO;
			for (int i = size - 1; i >= 0; i += -1)
			{
				// Masking is needed because valueOf(-1L) is −1, while the limb means 2^64 − 1.
				value = value.shiftLeft(64).or(BigInteger.valueOf(b[i]).and(MASK64));
			}
			return new Ibz((a <= 0) ? value.negate() : value);
		}

		public static void copy(Ibz target, Ibz from)
		{
			// Shares the reference; later operations replace either v rather than altering it.
			target.v = from.v;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Ibz()
		{
			v = BigInteger.ZERO;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int isOne(Ibz x)
		{
			return (!x.v.equals(BigInteger.ONE)) ? 0 : 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int isZero(Ibz x)
		{
			return (x.v.signum() != 0) ? 0 : 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void set(Ibz x, long val)
		{
			x.v = BigInteger.valueOf(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int cmp(Ibz x, Ibz y)
		{
			return x.v.compareTo(y.v);
		}

		/// <summary>
		/// Sets sqrtVal and returns 1 only for a perfect square; otherwise sqrtVal is left as it
		/// was. For 50 the floor root is 7, 49 ≠ 50, so it returns 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int sqrt(Ibz sqrtVal, Ibz toSqrt)
		{
			if (toSqrt.v.signum() < 0)
			{
				return 0;
			}
			Ibz floorRoot = new Ibz();
			sqrtFloor(floorRoot, toSqrt);
			BigInteger square = floorRoot.v.multiply(floorRoot.v);
			if (square.equals(toSqrt.v))
			{
				sqrtVal.v = floorRoot.v;
				return 1;
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void neg(Ibz res, Ibz a)
		{
			res.v = a.v.negate();
		}

		/// <summary>
		/// Treats p as an odd prime. It returns 0 with sqrt unchanged when a is a non-residue; for
		/// p ≡ 3 (mod 4) it uses a^((p+1)/4), e.g. p = 7, a = 2 gives 4, and 4² = 16 ≡ 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int sqrtModP(Ibz sqrt, Ibz a, Ibz p)
		{
			BigInteger modulus = p.v;
			BigInteger residue = a.v.mod(modulus);
			// Zero must be handled first, because Euler's test below yields 0 rather than 1 for
			// it.
			if (residue.signum() == 0)
			{
				sqrt.v = BigInteger.ZERO;
				return 1;
			}
			BigInteger pMinusOne = modulus.subtract(BigInteger.ONE);
			if (!residue.modPow(pMinusOne.shiftRight(1), modulus).equals(BigInteger.ONE))
			{
				return 0;
			}
			BigInteger mod4 = modulus.mod(BigInteger.valueOf(4L));
			if (mod4.equals(BigInteger.valueOf(3L)))
			{
				BigInteger exponent = modulus.add(BigInteger.ONE).shiftRight(2);
				sqrt.v = residue.modPow(exponent, modulus);
				return 1;
			}
			BigInteger mod8 = modulus.mod(BigInteger.valueOf(8L));
			if (mod8.equals(BigInteger.valueOf(5L)))
			{
				BigInteger quarterExponent = modulus.subtract(BigInteger.ONE).shiftRight(2);
				// For a residue this is ±1. If it is 1, a^((p+3)/8) is a root; otherwise
				// 2a·(4a)^((p−5)/8) is. Example: p = 13, a = 3 gives check 27 ≡ 1, so the root is
				// 3² = 9, and 81 ≡ 3.
				BigInteger check = residue.modPow(quarterExponent, modulus);
				if (check.equals(BigInteger.ONE))
				{
					BigInteger exponent = modulus.add(BigInteger.valueOf(3L)).shiftRight(3);
					sqrt.v = residue.modPow(exponent, modulus);
				}
				else
				{
					BigInteger exponent = modulus.subtract(BigInteger.valueOf(5L)).shiftRight(3);
					BigInteger fourA = residue.shiftLeft(2);
					BigInteger power = fourA.modPow(exponent, modulus);
					BigInteger twoA = residue.shiftLeft(1);
					sqrt.v = twoA.multiply(power).mod(modulus);
				}
				return 1;
			}
			// Writes p − 1 = oddPart · 2^twoPower. Here p ≡ 1 (mod 8), so twoPower ≥ 3 and the
			// shift by twoPower − 2 below is positive.
			BigInteger oddPart = pMinusOne;
			int twoPower = 0;
			while (!oddPart.testBit(0))
			{
				oddPart = oddPart.shiftRight(1);
				twoPower++;
			}
			// Finds the smallest non-residue starting from 2 by Euler's criterion.
			BigInteger nonResidue = BigInteger.valueOf(2L);
			while (nonResidue.modPow(pMinusOne.shiftRight(1), modulus).equals(BigInteger.ONE))
			{
				nonResidue = nonResidue.add(BigInteger.ONE);
			}
			BigInteger c = nonResidue.modPow(oddPart, modulus);
			BigInteger t = residue.modPow(oddPart, modulus);
			BigInteger root = residue.modPow(oddPart.add(BigInteger.ONE).shiftRight(1), modulus);
			BigInteger step = BigInteger.ONE.shiftLeft(twoPower - 2);
			// Each round keeps root² ≡ a·t (mod p). When t raised to step is −1, root gains a
			// factor c and t gains c². Then c is squared and step halved, pushing t toward 1 and
			// root toward a square root of a.
			for (int i = 0; i < twoPower; i++)
			{
				BigInteger test = t.modPow(step, modulus);
				if (test.equals(pMinusOne))
				{
					root = root.multiply(c).mod(modulus);
					t = t.multiply(c).multiply(c).mod(modulus);
				}
				c = c.modPow(BigInteger.valueOf(2L), modulus);
				step = step.shiftRight(1);
			}
			sqrt.v = root;
			return 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void add(Ibz sum, Ibz a, Ibz b)
		{
			sum.v = a.v.add(b.v);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void gcd(Ibz gvd, Ibz a, Ibz b)
		{
			gvd.v = a.v.gcd(b.v);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void mul(Ibz prod, Ibz a, Ibz b)
		{
			prod.v = a.v.multiply(b.v);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void sub(Ibz diff, Ibz a, Ibz b)
		{
			diff.v = a.v.subtract(b.v);
		}

		/// <summary>
		/// Java truncates toward zero, so the remainder takes n's sign: −7 and 2 give q = −3, r =
		/// −1. A zero d throws ArithmeticException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void div(Ibz q, Ibz r, Ibz n, Ibz d)
		{
			BigInteger[] array = n.v.divideAndRemainder(d.v);
			q.v = array[0];
			r.v = array[1];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Ibz(BigInteger val)
		{
			v = val;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int bitsize(Ibz x)
		{
			// Counts the bits of |x|, so 0 gives 0 and −8 gives 4.
			return x.v.abs().bitLength();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int get(Ibz x)
		{
			// Keeps only the low 32 bits of larger values.
			return x.v.intValue();
		}

		public static void swap(Ibz a, Ibz b)
		{
			BigInteger v = a.v;
			a.v = b.v;
			b.v = v;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int invmod(Ibz a, Ibz b, Ibz m)
		{
			// b is reduced into [0, |m|) before inversion. An ArithmeticException, as for a
			// non-invertible b or a zero m, becomes a 0 return with a unchanged; other exceptions
			// propagate.
			try
			{
				a.v = b.v.mod(m.v.abs()).modInverse(m.v.abs());
				return 1;
			}
			catch (System.Exception exception)
			{
				if (ByteCodeHelper.MapException<ArithmeticException>(exception, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
				return 0;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void mod(Ibz r, Ibz a, Ibz n)
		{
			// The result lies in [0, |n|); for example −7 mod 3 is 2.
			r.v = a.v.mod(n.v.abs());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Ibz copy()
		{
			return new Ibz(v);
		}

		/// <summary>
		/// Takes a representative of a in the range around zero bounded by mod/2. Values of the (0,
		/// mod] residue above floor(mod/2) are moved down by mod: a = 10, mod = 6 gives n = 4 &gt;
		/// 3, so r = −2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void centeredMod(Ibz r, Ibz a, Ibz mod)
		{
			Ibz rem = new Ibz();
			Ibz q = new Ibz();
			Ibz n = new Ibz();
			Ibz two = new Ibz(2L);
			divFloor(q, rem, mod, two);
			modNotZero(n, a, mod);
			if (n.v.compareTo(q.v) > 0)
			{
				r.v = n.v.subtract(mod.v);
			}
			else
			{
				r.v = n.v;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void divFloor(Ibz q, Ibz r, Ibz a, Ibz b)
		{
			BigInteger divisor = b.v;
			if (divisor.signum() == 0)
			{
				throw new ArithmeticException("divFloor: zero divisor");
			}
			// The remainder is always in [0, |b|), and a − remainder divides exactly, so a = q·b +
			// r. For example a = −7, b = 2 gives r = 1, q = −4.
			BigInteger remainder = a.v.mod(divisor.abs());
			q.v = a.v.subtract(remainder).divide(divisor);
			r.v = remainder;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void xgcdWithUNotZero(Ibz gcd, Ibz u, Ibz w, Ibz a, Ibz b)
		{
			if (isZero(a) == 1 && isZero(b) == 1)
			{
				gcd.v = BigInteger.ONE;
				u.v = BigInteger.ONE;
				w.v = BigInteger.ZERO;
				return;
			}
			// Captured before xgcd because gcd, u or w may be the same objects as a or b.
			BigInteger aVal = a.v;
			BigInteger bVal = b.v;
			xgcd(gcd, u, w, a, b);
			if (u.v.signum() == 0)
			{
				// u = 0 only when gcd = b·w, so b divides a; subtracting a/b from w keeps a·u +
				// b·w = gcd once u becomes 1.
				if (aVal.signum() != 0)
				{
					BigInteger divisor = (bVal.signum() != 0) ? bVal : BigInteger.ONE;
					BigInteger quotient = aVal.divide(divisor);
					w.v = w.v.subtract(quotient);
				}
				u.v = BigInteger.ONE;
			}
			if (aVal.signum() != 0)
			{
				BigInteger product = aVal.multiply(bVal);
				int negative = (product.signum() < 0) ? 1 : 0;
				BigInteger check;
				// Shifting u by b/g and w by a/g (both negated when a·b < 0) leaves a·u + b·w
				// unchanged. Each step raises a·u by |a·b|/g until it is positive.
				for (check = aVal.multiply(u.v); check.signum() <= 0; check = aVal.multiply(u.v))
				{
					BigInteger uStep = bVal.divide(gcd.v);
					BigInteger wStep = aVal.divide(gcd.v);
					if (negative != 0)
					{
						uStep = uStep.negate();
						wStep = wStep.negate();
					}
					u.v = u.v.add(uStep);
					w.v = w.v.subtract(wStep);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Ibz(long val)
		{
			v = BigInteger.valueOf(val);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void sqrtFloor(Ibz sqrt, Ibz a)
		{
			// Newton's method, started at 2^ceil(bits/2), which is at least √v, and stopped when
			// the estimate stops decreasing. For v = 10: 4 → 3 → 3, giving 3.
			BigInteger v = a.v;
			if (v.signum() < 0)
			{
				throw new ArithmeticException("ibz_sqrt_floor of negative");
			}
			if (v.signum() == 0)
			{
				sqrt.v = BigInteger.ZERO;
				return;
			}
			BigInteger val = BigInteger.ONE.shiftLeft(v.bitLength() + 1 >> 1);
			while (true)
			{
				BigInteger next = val.add(v.divide(val)).shiftRight(1);
				if (next.compareTo(val) >= 0)
				{
					sqrt.v = val;
					break;
				}
				val = next;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void modNotZero(Ibz r, Ibz a, Ibz mod)
		{
			// Maps multiples of mod to mod instead of 0, so a positive mod gives a result in [1,
			// mod]; Java's mod throws for a non-positive modulus.
			BigInteger val = a.v.mod(mod.v);
			r.v = ((val.signum() != 0) ? val : mod.v);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int randInterval(Ibz res, Ibz min, Ibz max, SecureRandom csprng)
		{
			BigInteger range = max.v.subtract(min.v);
			int sign = range.signum();
			if (sign == 0)
			{
				res.v = min.v;
				return 1;
			}
			if (sign < 0)
			{
				return 0;
			}
			int bits = range.bitLength();
			int byteCount = bits + 7 >> 3;
			// Masks the top byte so candidates lie below 2^bits, under twice the range. For range
			// 300: bits 9, 2 bytes, mask 1, candidates 0..511.
			int topBits = bits - (byteCount - 1) * 8;
			int topMask = (topBits >= 8) ? 255 : ((1 << topBits) - 1);
			byte[] array = new byte[byteCount];
			BigInteger candidate;
			do
			{
				try
				{
					csprng.nextBytes(array);
				}
				catch (System.Exception exception)
				{
					if (ByteCodeHelper.MapException<RuntimeException>(exception, ByteCodeHelper.MapFlags.Unused) == null)
					{
						throw;
					}
					return 0;
				}
				array[byteCount - 1] = (byte)(array[byteCount - 1] & topMask);
				candidate = BigInteger.ZERO;
				for (int i = byteCount - 1; i >= 0; i += -1)
				{
					// Bytes are read little-endian and, being C# bytes, contribute 0..255 each.
					candidate = candidate.shiftLeft(8).or(BigInteger.valueOf(array[i]));
				}
			}
			while (candidate.compareTo(range) > 0);
			res.v = candidate.add(min.v);
			return 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void xgcd(Ibz u, Ibz v, Ibz w, Ibz a, Ibz b)
		{
			BigInteger r0 = a.v;
			BigInteger r1 = b.v;
			BigInteger s0 = BigInteger.ONE;
			BigInteger s1 = BigInteger.ZERO;
			BigInteger t0 = BigInteger.ZERO;
			BigInteger t1 = BigInteger.ONE;
			while (true)
			{
				if (r1.signum() == 0)
				{
					break;
				}
				BigInteger[] array = r0.divideAndRemainder(r1);
				BigInteger quotient = array[0];
				BigInteger remainder = array[1];
				BigInteger s2 = s0.subtract(quotient.multiply(s1));
				BigInteger t2 = t0.subtract(quotient.multiply(t1));
				r0 = r1;
				r1 = remainder;
				s0 = s1;
				s1 = s2;
				t0 = t1;
				t1 = t2;
			}
			// Negating all three keeps the identity while making the gcd non-negative.
			if (r0.signum() < 0)
			{
				r0 = r0.negate();
				s0 = s0.negate();
				t0 = t0.negate();
			}
			u.v = r0;
			v.v = s0;
			w.v = t0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			return o is Ibz && v.equals(((Ibz)o).v);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			return v.hashCode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return v.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void abs(Ibz x, Ibz a)
		{
			x.v = a.v.abs();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void div2exp(Ibz res, Ibz a, int exp)
		{
			BigInteger v = a.v;
			// Rounds toward zero, unlike shiftRight alone: −5 gives −2 rather than −3.
			v = ((v.signum() >= 0) ? v.shiftRight(exp) : v.abs().shiftRight(exp).negate());
			res.v = v;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int divides(Ibz a, Ibz b)
		{
			// Zero divides only zero.
			if (b.v.signum() == 0)
			{
				return (a.v.signum() != 0) ? 0 : 1;
			}
			return (a.v.mod(b.v.abs()).signum() != 0) ? 0 : 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int twoAdic(Ibz x)
		{
			// Java gives −1 for zero.
			return x.v.getLowestSetBit();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int isEven(Ibz x)
		{
			int result;
			if (x.v.testBit(0))
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int isOdd(Ibz x)
		{
			return (!x.v.testBit(0)) ? 0 : 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int probabPrime(Ibz n, int reps)
		{
			BigInteger v = n.v;
			// Values up to 3 and even values are settled directly. A gcd above 1 with the
			// small-prime product settles the answer without calling isProbablePrime, which takes
			// reps as its certainty.
			if (v.signum() <= 0)
			{
				return 0;
			}
			if (v.compareTo(BigInteger.valueOf(3L)) <= 0)
			{
				return (v.compareTo(BigInteger.ONE) > 0) ? 1 : 0;
			}
			if (!v.testBit(0))
			{
				return 0;
			}
			BigInteger val = v.gcd(SMALL_PRIME_PRODUCT);
			if (val.compareTo(BigInteger.ONE) > 0)
			{
				return (!v.equals(val)) ? 0 : 1;
			}
			return (!v.isProbablePrime(reps)) ? 0 : 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int randIntervalMinmM(Ibz rand, int m, SecureRandom csprng)
		{
			// Draws from [0, 2m] and shifts by m, so m = 3 yields −3..3; 2L * m avoids int
			// overflow.
			Ibz max = new Ibz(BigInteger.valueOf(2L * m));
			int result = randInterval(rand, ZERO, max, csprng);
			if (result == 1)
			{
				rand.v = rand.v.subtract(BigInteger.valueOf(m));
			}
			return result;
		}

		static Ibz()
		{
			ZERO = new Ibz(BigInteger.ZERO);
			ONE = new Ibz(BigInteger.ONE);
			TWO = new Ibz(BigInteger.valueOf(2L));
			int[] primes = new int[]
			{
				3, 5, 7, 11, 13, 17, 19, 23, 29, 31,
				37, 41, 43, 47, 53, 59, 61, 67, 71, 73,
				79, 83, 89, 97, 101, 103, 107, 109, 113, 127,
				131, 137, 139, 149, 151, 157, 163, 167, 173, 179,
				181, 191, 193, 197, 199, 211, 223, 227, 229, 233
			};
			BigInteger product = BigInteger.ONE;
			for (int i = 0; i < primes.Length; i++)
			{
				product = product.multiply(BigInteger.valueOf(primes[i]));
			}
			SMALL_PRIME_PRODUCT = product;
			MASK64 = BigInteger.ONE.shiftLeft(64).subtract(BigInteger.ONE);
		}
	}
}
