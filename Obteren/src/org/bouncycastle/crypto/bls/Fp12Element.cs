/*
 * Implements arithmetic on pairs (fe1, fe2) read as fe1 + fe2·w over Fp6Element, where mul folds
 * fe2·fe2 back through Fp6Element.mulByV, so w² acts as the Fp6 element v. Products use
 * Fp6Element's wide (unreduced) forms and are reduced once per coefficient. Besides generic add,
 * mul, square, inverse and modPow, it has exponentiation for elements whose conjugate is their
 * inverse: cyclotomicPow combines windowed NAF digits with cyclotomicSquare, and
 * cyclotomicPowCompressed squares a four-coordinate compressed form and rebuilds each result with
 * decompress, sharing one Fp2 inversion. The static constructor builds ZERO, ONE and the two
 * Frobenius factors from Fp2Element.modulus.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.math;
using org.bouncycastle.math.ec;
#pragma warning disable 109


namespace org.bouncycastle.crypto.bls
{
	[SourceFile("Fp12Element.java")]
	public sealed class Fp12Element : Object
	{
		internal static Fp12Element zeroElement;

		internal static Fp12Element oneElement;

		/// <summary>
		/// Factor applied to the w half after frobeniusSquared; set once in the static constructor.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static)]
		private static Fp2Element FROB_SQ_W;

		/// <summary>
		/// Factor applied to the w half after frobenius; set once in the static constructor.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static)]
		private static Fp2Element FROB_W;

		/// <summary>
		/// Constant part of fe1 + fe2·w; no method reassigns it, so every operation returns a new
		/// element.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Fp6Element fe1;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Fp6Element fe2;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (!(obj is Fp12Element))
			{
				return false;
			}

			Fp12Element fp12Element = (Fp12Element)obj;
			// Compares both halves through Fp6Element.equals, matching hashCode, which combines
			// the same two halves.
			return fe1.equals(fp12Element.fe1) && fe2.equals(fp12Element.fe2);
		}

		/// <summary>
		/// Negates the w part: (a + b·w) becomes (a − b·w). cyclotomicPow uses this as the inverse,
		/// which holds only when a² − v·b² is one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp12Element conjugate()
		{
			return new Fp12Element(fe1, fe2.neg());
		}

		/// <summary>
		/// Applies Fp6Element.frobenius to both halves, then scales the w half by the constant
		/// FROB_W.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp12Element frobenius()
		{
			return new Fp12Element(fe1.frobenius(), fe2.frobenius().mulFp2(FROB_W));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp12Element frobeniusSquared()
		{
			return new Fp12Element(fe1.frobeniusSquared(), fe2.frobeniusSquared().mulFp2(FROB_SQ_W));
		}

		/// <summary>
		/// Uses (a + b·w)⁻¹ = (a − b·w)/(a² − v·b²), so only one Fp6 inversion is needed; zero
		/// throws ArithmeticException before reaching it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp12Element inverse()
		{
			if (isZero())
			{
				string message = "Fp12Element zero is not invertible";
				throw new ArithmeticException(message);
			}
			Fp6Element other = fe1.square().sub(fe2.square().mulByV());
			Fp6Element inverse = other.inverse();
			return new Fp12Element(fe1.mul(inverse), fe2.neg().mul(inverse));
		}

		/// <summary>
		/// Squares with two Fp6 multiplications: with t = a·b, a² + v·b² equals (a + b)(a + v·b) −
		/// t − v·t, and the w part is 2t.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp12Element square()
		{
			Fp6Element other = fe1.mul(fe2);
			Fp6Element fp6Element = fe1.add(fe2);
			Fp6Element fp6Element2 = fe1.add(fe2.mulByV());
			Fp6Element new_fe = fp6Element.mul(fp6Element2).sub(other).sub(other.mulByV());
			Fp6Element new_fe2 = other.add(other);
			return new Fp12Element(new_fe, new_fe2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Fp12Element cyclotomicPow(BigInteger bigInteger)
		{
			// Width-4 window NAF digits, least significant first; nonzero digits are odd and may
			// be negative. An empty digit array returns one.
			byte[] array = WNafUtil.generateWindowNaf(4, bigInteger);
			if (array.Length == 0)
			{
				return oneElement;
			}
			// Finds the largest digit magnitude to size the table of odd powers.
			int num = 0;
			byte[] array2 = array;
			foreach (sbyte b in array2)
			{
				num = Math.max(num, Math.abs(b));
			}
			// Entry i holds this^(2i+1); a largest digit of 7 gives 4 entries x, x³, x⁵, x⁷, each
			// built from the previous one times x² from cyclotomicSquare.
			Fp12Element[] array3 = new Fp12Element[(num + 1) / 2];
			array3[0] = this;
			if (array3.Length > 1)
			{
				Fp12Element fp12Element = cyclotomicSquare();
				for (int i = 1; i < array3.Length; i++)
				{
					array3[i] = array3[i - 1].mul(fp12Element);
				}
			}
			int num2 = array.Length - 1;
			// The most significant digit seeds the result and is used as a positive index d >> 1,
			// so digit 5 picks x⁵ at index 2.
			Fp12Element fp12Element2 = array3[(sbyte)array[num2] >> 1];
			for (int j = num2 - 1; j >= 0; j--)
			{
				// Left to right: square once per lower digit, then multiply by the table entry for
				// a positive digit or its conjugate for a negative one; zero digits only square.
				fp12Element2 = fp12Element2.cyclotomicSquare();
				sbyte b2;
				if ((b2 = (sbyte)array[j]) > 0)
				{
					fp12Element2 = fp12Element2.mul(array3[b2 >> 1]);
				}
				else if (b2 < 0)
				{
					fp12Element2 = fp12Element2.mul(array3[-b2 >> 1].conjugate());
				}
			}
			return fp12Element2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Fp12Element cyclotomicPowCompressed(BigInteger bigInteger)
		{
			// One snapshot slot per set bit of the exponent.
			int num = bigInteger.bitCount();
			Fp2Element[][] array = new Fp2Element[num][];
			// Keeps only fe2.c0, fe1.c2, fe1.c1 and fe2.c2; decompress recovers fe1.c0 and fe2.c1
			// and puts each coordinate back in the same slot.
			Fp2Element[] array2 = new Fp2Element[4]
			{
				fe2.c0(),
				fe1.c2(),
				fe1.c1(),
				fe2.c2()
			};
			int num2 = 0;
			// Squares once per bit position after the first, so exponent 5 (bits 0 and 2) stores
			// snapshots of x and x⁴.
			for (int i = 0; i < bigInteger.bitLength(); i++)
			{
				if (i > 0)
				{
					array2 = compressedSquare(array2);
				}
				if (bigInteger.testBit(i))
				{
					array[num2++] = array2;
				}
			}
			// Batch inversion: array3[j] is the running product of 4·g over snapshots 0..j, g
			// being each snapshot's first coordinate; decompress needs 1/(4·g).
			Fp2Element[] array3 = new Fp2Element[num];
			Fp2Element fp2Element = Fp2Element.oneElement;
			for (int j = 0; j < num; j++)
			{
				Fp2Element fp2Element2 = array[j][0];
				// A zero first coordinate cannot be inverted, so the whole power falls back to
				// cyclotomicPow.
				if (fp2Element2.isZero())
				{
					return cyclotomicPow(bigInteger);
				}
				Fp2Element fp2Element3 = fp2Element2.add(fp2Element2);
				fp2Element = fp2Element.mul(fp2Element3.add(fp2Element3));
				array3[j] = fp2Element;
			}
			// One inversion of the full product; the backward loop peels factors off. With two
			// snapshots inv = 1/(16·g0·g1); step 1 uses inv·array3[0] = 1/(4·g1), then inv becomes
			// inv·4·g1 = 1/(4·g0) for step 0.
			Fp2Element fp2Element4 = fp2Element.inverse();
			Fp12Element fp12Element = oneElement;
			for (int num3 = num - 1; num3 >= 0; num3--)
			{
				Fp2Element fp2Element2 = array[num3][0];
				Fp2Element other = ((num3 != 0) ? fp2Element4.mul(array3[num3 - 1]) : fp2Element4);
				if (num3 > 0)
				{
					Fp2Element fp2Element5 = fp2Element2.add(fp2Element2);
					fp2Element4 = fp2Element4.mul(fp2Element5.add(fp2Element5));
				}
				Fp12Element fp12Element2 = decompress(array[num3], other);
				// The first decompressed value becomes the accumulator instead of being multiplied
				// into one; a zero exponent skips both loops and returns one.
				fp12Element = ((num3 != num - 1) ? fp12Element.mul(fp12Element2) : fp12Element2);
			}
			return fp12Element;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp12Element mul(Fp12Element fp12Element)
		{
			Fp2Wide[] right = fe1.mulWide(fp12Element.fe1);
			Fp2Wide[] right2 = fe2.mulWide(fp12Element.fe2);
			Fp2Wide[] r = Fp6Element.sub(Fp6Element.sub(fe1.add(fe2).mulWide(fp12Element.fe1.add(fp12Element.fe2)), right), right2);
			Fp2Wide[] r2 = Fp6Element.add(right, Fp6Element.mulByV(right2));
			return new Fp12Element(Fp6Element.reduce(r2), Fp6Element.reduce(r));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Fp12Element mulBy014(Fp2Element a, Fp2Element b, Fp2Element c)
		{
			Fp2Wide[] right = fe1.mulBy01Wide(a, b);
			Fp2Wide[] right2 = fe2.mulBy1Wide(c);
			Fp2Wide[] r = Fp6Element.sub(Fp6Element.sub(fe1.add(fe2).mulBy01Wide(a, b.add(c)), right), right2);
			return new Fp12Element(Fp6Element.reduce(Fp6Element.add(right, Fp6Element.mulByV(right2))), Fp6Element.reduce(r));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isZero()
		{
			return fe1.isZero() && fe2.isZero();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal Fp12Element cyclotomicSquare()
		{
			Fp2Element fp2Element = fe1.c0();
			Fp2Element fp2Element2 = fe1.c1();
			Fp2Element fp2Element3 = fe1.c2();
			Fp2Element fp2Element4 = fe2.c0();
			Fp2Element fp2Element5 = fe2.c1();
			Fp2Element fp2Element6 = fe2.c2();
			Fp2Element[] array = fp4Square(fp2Element, fp2Element5);
			Fp2Element[] array2 = fp4Square(fp2Element4, fp2Element3);
			Fp2Element[] array3 = fp4Square(fp2Element2, fp2Element6);
			fp2Element = triplePlusTwice(array[0], fp2Element.neg());
			fp2Element5 = triplePlusTwice(array[1], fp2Element5);
			fp2Element2 = triplePlusTwice(array2[0], fp2Element2.neg());
			fp2Element6 = triplePlusTwice(array2[1], fp2Element6);
			fp2Element4 = triplePlusTwice(array3[1].mulByNonResidue(), fp2Element4);
			fp2Element3 = triplePlusTwice(array3[0], fp2Element3.neg());
			return new Fp12Element(Fp6Element.of(fp2Element, fp2Element2, fp2Element3), Fp6Element.of(fp2Element4, fp2Element5, fp2Element6));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp12Element modPow(BigInteger bigInteger)
		{
			if (bigInteger.signum() < 0)
			{
				return inverse().modPow(bigInteger.negate());
			}
			Fp12Element fp12Element = oneElement;
			Fp12Element fp12Element2 = this;
			for (int i = 0; i < bigInteger.bitLength(); i++)
			{
				if (bigInteger.testBit(i))
				{
					fp12Element = fp12Element.mul(fp12Element2);
				}
				fp12Element2 = fp12Element2.square();
			}
			return fp12Element;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Fp2Element[] compressedSquare(Fp2Element[] fp2Elements)
		{
			Fp2Element fp2Element = fp2Elements[0];
			Fp2Element fp2Element2 = fp2Elements[1];
			Fp2Element fp2Element3 = fp2Elements[2];
			Fp2Element fp2Element4 = fp2Elements[3];
			Fp2Wide fp2Wide = Fp2Wide.square(fp2Element);
			Fp2Wide fp2Wide2 = Fp2Wide.square(fp2Element2);
			Fp2Wide fp2Wide3 = Fp2Wide.square(fp2Element3);
			Fp2Wide fp2Wide4 = Fp2Wide.square(fp2Element4);
			Fp2Element child = fp2Wide4.mulByNonResidue().add(fp2Wide3).reduce();
			Fp2Element child2 = fp2Wide2.mulByNonResidue().add(fp2Wide).reduce();
			Fp2Element child3 = Fp2Wide.square(fp2Element3.add(fp2Element4)).sub(fp2Wide3).sub(fp2Wide4).reduce();
			Fp2Element child4 = Fp2Wide.square(fp2Element.add(fp2Element2)).sub(fp2Wide).sub(fp2Wide2).reduce();
			return new Fp2Element[4]
			{
				triplePlusTwice(child3.mulByNonResidue(), fp2Element),
				triplePlusTwice(child, fp2Element2.neg()),
				triplePlusTwice(child2, fp2Element3.neg()),
				triplePlusTwice(child4, fp2Element4)
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Fp12Element(Fp6Element c0Value, Fp6Element c1Value)
		{
			fe1 = c0Value;
			fe2 = c1Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Fp12Element decompress(Fp2Element[] fp2Elements, Fp2Element inverseFactor)
		{
			Fp2Element fp2Element = fp2Elements[0];
			Fp2Element fp2Element2 = fp2Elements[1];
			Fp2Element fp2Element3 = fp2Elements[2];
			Fp2Element fp2Element4 = fp2Elements[3];
			Fp2Wide fp2Wide = Fp2Wide.square(fp2Element3);
			Fp2Wide child = fp2Wide.add(fp2Wide).add(fp2Wide).add(Fp2Wide.square(fp2Element4).mulByNonResidue());
			Fp2Element child2 = child.reduce().sub(fp2Element2.add(fp2Element2)).mul(inverseFactor);
			Fp2Wide fp2Wide2 = Fp2Wide.square(child2);
			Fp2Wide fp2Wide3 = Fp2Wide.mul(fp2Element2, fp2Element3);
			Fp2Element new_fe2 = fp2Wide2.add(fp2Wide2).add(Fp2Wide.mul(fp2Element, fp2Element4)).sub(fp2Wide3.add(fp2Wide3).add(fp2Wide3))
				.mulByNonResidue()
				.reduce()
				.add(Fp2Element.oneElement);
			return new Fp12Element(Fp6Element.of(new_fe2, fp2Element3, fp2Element2), Fp6Element.of(fp2Element, child2, fp2Element4));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Fp2Element triplePlusTwice(Fp2Element fp2Element, Fp2Element fp2Element2)
		{
			Fp2Element child = fp2Element.add(fp2Element2);
			Fp2Element fp2Element3 = child.add(child);
			return fp2Element3.add(fp2Element);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Fp2Element[] fp4Square(Fp2Element fp2Element, Fp2Element fp2Element2)
		{
			Fp2Wide fp2Wide = Fp2Wide.square(fp2Element);
			Fp2Wide fp2Wide2 = Fp2Wide.square(fp2Element2);
			Fp2Element child = fp2Wide2.mulByNonResidue().add(fp2Wide).reduce();
			Fp2Element child2 = Fp2Wide.square(fp2Element.add(fp2Element2)).sub(fp2Wide).sub(fp2Wide2).reduce();
			return new Fp2Element[2] { child, child2 };
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Fp12Element of(Fp6Element fe1, Fp6Element fe2)
		{
			return new Fp12Element(fe1, fe2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Fp12Element fromFp6(Fp6Element fe)
		{
			return new Fp12Element(fe, Fp6Element.ZERO);
		}

		public Fp6Element c0()
		{
			return fe1;
		}

		public Fp6Element c1()
		{
			return fe2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp12Element add(Fp12Element fp12Element)
		{
			return new Fp12Element(fe1.add(fp12Element.fe1), fe2.add(fp12Element.fe2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp12Element sub(Fp12Element fp12Element)
		{
			return new Fp12Element(fe1.sub(fp12Element.fe1), fe2.sub(fp12Element.fe2));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fp12Element neg()
		{
			return new Fp12Element(fe1.neg(), fe2.neg());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			return fe1.hashCode() * 31 + fe2.hashCode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			StringBuilder obj = new StringBuilder().append("Fp12{");
			Object obj2 = fe1;
			StringBuilder stringBuilder = obj.append(obj2).append(", ");
			Object obj3 = fe2;
			return stringBuilder.append(obj3).append("}").toString();
		}

		static Fp12Element()
		{
			// FROB_SQ_W is NON_RESIDUE^((p²−1)/6) and FROB_W is NON_RESIDUE^((p−1)/6), both
			// computed once from Fp2Element.modulus.
			zeroElement = new Fp12Element(Fp6Element.ZERO, Fp6Element.ZERO);
			oneElement = new Fp12Element(Fp6Element.ONE, Fp6Element.ZERO);
			BigInteger a = Fp2Element.modulus.pow(2).subtract(BigInteger.ONE).divide(BigInteger.valueOf(6L));
			FROB_SQ_W = Fp6Element.NON_RESIDUE.modPow(a);
			BigInteger a2 = Fp2Element.modulus.subtract(BigInteger.ONE).divide(BigInteger.valueOf(6L));
			FROB_W = Fp6Element.NON_RESIDUE.modPow(a2);
		}

		[HideFromJava]
		public static Fp12Element ZERO
		{
			get
			{
				return zeroElement;
			}
		}

		[HideFromJava]
		public static Fp12Element ONE
		{
			get
			{
				return oneElement;
			}
		}
	}
}
