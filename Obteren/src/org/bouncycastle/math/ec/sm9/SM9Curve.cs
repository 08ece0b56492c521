/*
 * Holds the SM9 G1 curve, its order and the two generator points as static state built once in the
 * static constructor, and offers G1 point encoding, decoding and scalar multiplication on top of
 * it. Decoders call notBelowQ to reject any coordinate not below the field characteristic before a
 * point is created or decoded. The secure multiply paths check the point and scalar with
 * checkArguments, delegate to SM9G1Multiplier.comb, then check the output with checkResult. The
 * public path uses a GLV multiplier built from createEndomorphism. blind and combColumn work on
 * 320-bit word arrays, least significant word first, matching a comb of five teeth spaced 64 bits
 * apart.
 */
using System;
using IKVM.Runtime;

namespace org.bouncycastle.math.ec.sm9
{
	/// <summary>
	/// Never instantiated: the constructor is private and every member is static.
	/// </summary>
	public class SM9Curve
		: global::java.lang.Object
	{
		/// <summary>
		/// Set from a fixed hex value in the static constructor; LOOP and every constant in
		/// createEndomorphism are polynomials in it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		internal static global::java.math.BigInteger T;

		/// <summary>
		/// Set to 6·T + 2 in the static constructor.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		internal static global::java.math.BigInteger LOOP;

		/// <summary>
		/// Every point passed to checkArguments must report a curve equal to this one. It is
		/// created before order, p1 and the endomorphism, which all read it.
		/// </summary>
		internal static global::org.bouncycastle.math.ec.ECCurve curve;

		/// <summary>
		/// Group order n from curve.getOrder(); checkArguments limits scalars to its bit length,
		/// and blind adds multiples of it.
		/// </summary>
		internal static global::java.math.BigInteger order;

		/// <summary>
		/// G1 generator built from fixed affine coordinates and exposed through P1.
		/// </summary>
		internal static global::org.bouncycastle.math.ec.ECPoint p1;

		/// <summary>
		/// G2 generator over Fp2 coordinates, exposed through P2.
		/// </summary>
		internal static global::org.bouncycastle.math.ec.sm9.SM9G2Point p2;

		/// <summary>
		/// Equals COMB_TEETH × COMB_SPACING (5 × 64), the bit width of the array blind returns;
		/// blind itself passes the literal 320.
		/// </summary>
		internal const int BLINDED_BITS = 320;

		/// <summary>
		/// Mask that turns a signed int widened to long into its unsigned 32-bit value, so the word
		/// additions in blind carry correctly.
		/// </summary>
		private const long M = 0x00000000FFFFFFFFL;

		/// <summary>
		/// Two words holding ceil(2^319 / n), so BLIND_BASE · n is at least 2^319.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)] 
		private static int[] BLIND_BASE;

		/// <summary>
		/// The order n as eight 32-bit words, least significant first, multiplied into the scalar
		/// by blind.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)] 
		private static int[] N_WORDS;

		/// <summary>
		/// Five bits are taken per comb column, so a column index lies in 0..31.
		/// </summary>
		internal const int COMB_TEETH = 5;

		/// <summary>
		/// Teeth are 64 bits apart; 5 × 64 = 320 bits are covered. The value 64 is also reused as
		/// the byte length of a G1 encoding.
		/// </summary>
		internal const int COMB_SPACING = 64;

		/// <summary>
		/// 2^5 = 32 table entries; the value 32 is also reused as the byte length of one coordinate
		/// and as the shift for a 32-bit carry.
		/// </summary>
		internal const int COMB_ENTRIES = 32;

		/// <summary>
		/// The value 2^64 − 1 as ten 32-bit words.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		internal static int[] COMB_OFFSET;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)] 
		private static global::org.bouncycastle.math.ec.endo.GLVTypeBEndomorphism G1_ENDOMORPHISM;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)] 
		private static global::org.bouncycastle.math.ec.sm9.GLVMultiplier G1_PUBLIC_MULTIPLIER;

		/// <summary>
		/// Empty body; calling it has no effect.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void rzh()
		{
		}

		/// <summary>
		/// Encodes a G1 point as 64 bytes: affine x then affine y, each as a 32-byte unsigned
		/// big-endian value. Normalizing first makes the affine coordinates available.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte[] g1ToBytes(global::org.bouncycastle.math.ec.ECPoint ecp)
		{
			global::org.bouncycastle.math.ec.ECPoint val = ecp.normalize();

			return global::org.bouncycastle.util.Arrays.concatenate(global::org.bouncycastle.util.BigIntegers.asUnsignedByteArray(global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_ENTRIES, val.getAffineXCoord().toBigInteger()),
				global::org.bouncycastle.util.BigIntegers.asUnsignedByteArray(global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_ENTRIES, val.getAffineYCoord().toBigInteger()));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::org.bouncycastle.math.ec.ECPoint g1FromBytes(byte[] barr, int i)
		{
			// Needs a non-negative offset and at least 64 bytes from i; shorter input is rejected,
			// and extra trailing bytes are ignored.
			if ((i >= 0) && barr.Length - i >= global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_SPACING)
			{
				// Both 32-byte halves must decode to values below the field characteristic, so a
				// non-reduced coordinate cannot alias a reduced one.
				if (!notBelowQ(barr, i) && !notBelowQ(barr, i + global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_ENTRIES))
				{
					global::java.math.BigInteger val = new global::java.math.BigInteger(1, global::org.bouncycastle.util.Arrays.copyOfRange(barr, i, i + global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_ENTRIES));
					global::java.math.BigInteger val2 = new global::java.math.BigInteger(1, global::org.bouncycastle.util.Arrays.copyOfRange(barr, i + global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_ENTRIES, i + global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_SPACING));

					// x comes from bytes i..i+31 and y from i+32..i+63, read as unsigned values.
					return global::org.bouncycastle.math.ec.sm9.SM9Curve.curve.createPoint(val, val2);
				}

				// Reached when either coordinate is at least the characteristic.
				string text = "invalid SM9 G1 point encoding";

				throw new global::java.lang.IllegalArgumentException(text);
			}

			string text2 = "invalid SM9 G1 point encoding";

			throw new global::java.lang.IllegalArgumentException(text2);
		}

		/// <summary>
		/// Checks the base point and scalar, runs the comb multiplication, then checks that the
		/// product is a valid point before returning it.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::org.bouncycastle.math.ec.ECPoint multiplySecure(global::org.bouncycastle.math.ec.ECPoint ecp, global::java.math.BigInteger bi)
		{
			global::org.bouncycastle.math.ec.sm9.SM9Curve.checkArguments(ecp, bi);

			return global::org.bouncycastle.math.ec.sm9.SM9Curve.checkResult(global::org.bouncycastle.math.ec.sm9.SM9G1Multiplier.comb(ecp, bi));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::org.bouncycastle.math.ec.ECPoint g1FromUncompressed(byte[] barr)
		{
			// num is 1 only for the one-byte encoding 0x00; every other input goes through the
			// length and range checks below.
			int num = ((barr.Length != 1 || (sbyte)barr[0] != 0) ? 0 : 1);

			if (num == 0)
			{
				// Other input must be 65 bytes: a 0x04 prefix, x in bytes 1..32 and y in bytes
				// 33..64, each below the characteristic. Compressed or hybrid prefixes are
				// rejected here.
				if (barr.Length != 65 || (sbyte)barr[0] != 4 || notBelowQ(barr, 1) || notBelowQ(barr, 33))
				{
					string text = "invalid SM9 G1 point encoding";

					throw new global::java.lang.IllegalArgumentException(text);
				}
			}

			// Both accepted forms, 0x00 and 0x04 plus coordinates, go to the curve's standard
			// decoder.
			return global::org.bouncycastle.math.ec.sm9.SM9Curve.curve.decodePoint(barr);
		}

		/// <summary>
		/// Computes bi1·ecp1 + bi2·ecp2 in one comb pass. Both pairs are checked before any work
		/// starts, and the sum is checked afterwards.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::org.bouncycastle.math.ec.ECPoint sumOfTwoMultipliesSecure(global::org.bouncycastle.math.ec.ECPoint ecp1, global::java.math.BigInteger bi1, global::org.bouncycastle.math.ec.ECPoint ecp2, global::java.math.BigInteger bi2)
		{
			global::org.bouncycastle.math.ec.sm9.SM9Curve.checkArguments(ecp1, bi1);

			global::org.bouncycastle.math.ec.sm9.SM9Curve.checkArguments(ecp2, bi2);

			return global::org.bouncycastle.math.ec.sm9.SM9Curve.checkResult(global::org.bouncycastle.math.ec.sm9.SM9G1Multiplier.comb(ecp1, bi1, ecp2, bi2));
		}

		/// <summary>
		/// Checks the inputs and multiplies with the GLV multiplier; unlike multiplySecure, the
		/// result is not passed through checkResult.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::org.bouncycastle.math.ec.ECPoint multiplyPublic(global::org.bouncycastle.math.ec.ECPoint ecp, global::java.math.BigInteger bi)
		{
			global::org.bouncycastle.math.ec.sm9.SM9Curve.checkArguments(ecp, bi);

			return global::org.bouncycastle.math.ec.sm9.SM9Curve.G1_PUBLIC_MULTIPLIER.multiply(ecp, bi);
		}

		/// <summary>
		/// Builds the 5-bit comb index for column b, reading bits b, b+64, b+128, b+192 and b+256
		/// from the word array, with the highest tooth as the top bit. For b = 3 the result is
		/// bit259·16 + bit195·8 + bit131·4 + bit67·2 + bit3. The array must hold at least 320 bits
		/// when b is up to 63.
		/// </summary>
		internal static int combColumn(int[] a, int b)
		{
			int num = 0;
			int num2 = 4;
			while (true)
			{
				if (num2 < 0)
				{
					break;
				}

				int num3 = b + num2 * global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_SPACING;

				// Bit k is in word k / 32 at position k mod 32; each step shifts the result left
				// and appends that bit.
				num = (num << 1) | ((a[num3 >>> 5] >>> (num3 & 0x1F)) & 1);

				num2 += -1;
			}

			return num;
		}

		/// <summary>
		/// Returns a as a 320-bit word array plus k·n, where k = BLIND_BASE + r and r is a fresh
		/// random 63-bit value. Adding a multiple of n keeps the value congruent to a modulo n, and
		/// since k·n is at least 2^319, the top region of the comb is filled.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int[] blind(global::java.math.BigInteger a)
		{
			byte[] array = new byte[8];

			global::org.bouncycastle.crypto.CryptoServicesRegistrar.getSecureRandom().nextBytes(array);

			byte[] array2 = array;
			// Clearing the top bit of the first byte limits r to 63 bits, below 2^63.
			array2[0] = (byte)(array2[0] & 127);

			// Low word of k: low word of BLIND_BASE plus the low 32 bits of r (bytes 4..7 read
			// big-endian); the low 32 bits of this sum are kept as k's word 0.
			long num = (global::org.bouncycastle.math.ec.sm9.SM9Curve.BLIND_BASE[0] & global::org.bouncycastle.math.ec.sm9.SM9Curve.M) + ((global::org.bouncycastle.util.Pack.bigEndianToInt(array, 4) & global::org.bouncycastle.math.ec.sm9.SM9Curve.M));

			long num2 = num & global::org.bouncycastle.math.ec.sm9.SM9Curve.M;

			// Next word: the carry from word 0 plus the high word of BLIND_BASE and the high 32
			// bits of r (bytes 0..3).
			num = (num >>> global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_ENTRIES) + (global::org.bouncycastle.math.ec.sm9.SM9Curve.BLIND_BASE[1] & global::org.bouncycastle.math.ec.sm9.SM9Curve.M) + (global::org.bouncycastle.util.Pack.bigEndianToInt(array, 0) & global::org.bouncycastle.math.ec.sm9.SM9Curve.M);

			// k as three 32-bit words held in longs: word 0, word 1, and the final carry as word
			// 2.
			long[] array3 = new long[]{num2, (num & global::org.bouncycastle.math.ec.sm9.SM9Curve.M), ((num >>> global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_ENTRIES))};

			// The random bytes are wiped once folded into k.
			global::org.bouncycastle.util.Arrays.clear(array);

			// a becomes ten 32-bit words, least significant first.
			int[] array4 = global::org.bouncycastle.math.raw.Nat.fromBigInteger(320, a);

			int num4 = 0;

			// Schoolbook multiply-add: for each word j of k, adds k[j]·n shifted by j words into
			// the array.
			while (num4 < array3.Length)
			{
				long num3 = 0L;

				int num5 = 0;

				while (num5 < global::org.bouncycastle.math.ec.sm9.SM9Curve.N_WORDS.Length)
				{
					// Adds one product word and the running carry to the word at position num5 +
					// num4; the low 32 bits are stored and the rest carried.
					num3 += ((array4[num5 + num4] & global::org.bouncycastle.math.ec.sm9.SM9Curve.M) + (array3[num4]) * (global::org.bouncycastle.math.ec.sm9.SM9Curve.N_WORDS[num5] & global::org.bouncycastle.math.ec.sm9.SM9Curve.M));

					array4[num5 + num4] = (int)num3;

					num3 >>>= global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_ENTRIES;

					num5++;
				}

				num5 = num4 + global::org.bouncycastle.math.ec.sm9.SM9Curve.N_WORDS.Length;

				// Propagates the carry through the remaining higher words; any carry out of word 9
				// is dropped, so the sum is taken modulo 2^320.
				while (num5 < array4.Length)
				{
					num3 += ((array4[num5] & 0x00000000FFFFFFFFL));

					array4[num5] = (int)num3;

					num3 >>>= global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_ENTRIES;

					num5++;
				}

				num4++;
			}

			// k is wiped before the blinded scalar is returned.
			global::org.bouncycastle.util.Arrays.clear(array3);
			return array4;
		}

		/// <summary>
		/// True when the 32 bytes at offset b, read as an unsigned big-endian number, are at least
		/// the field characteristic, meaning the coordinate is out of range.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool notBelowQ(byte[] a, int b)
		{
			return new global::java.math.BigInteger(1, global::org.bouncycastle.util.Arrays.copyOfRange(a, b, b + global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_ENTRIES)).compareTo(global::org.bouncycastle.math.ec.sm9.SM9Curve.curve.getField().getCharacteristic()) >= 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::org.bouncycastle.math.ec.endo.GLVTypeBEndomorphism createEndomorphism()
		{
			global::java.math.BigInteger characteristic = global::org.bouncycastle.math.ec.sm9.SM9Curve.curve.getField().getCharacteristic();

			global::java.math.BigInteger val = global::org.bouncycastle.math.ec.sm9.SM9Curve.T.multiply(global::org.bouncycastle.math.ec.sm9.SM9Curve.T);

			global::java.math.BigInteger val2 = val.multiply(global::org.bouncycastle.math.ec.sm9.SM9Curve.T);

			global::java.math.BigInteger val3 = characteristic.subtract(val2.multiply(global::java.math.BigInteger.valueOf(18L)).@add(val.multiply(global::java.math.BigInteger.valueOf(18L))).@add(global::org.bouncycastle.math.ec.sm9.SM9Curve.T.
				multiply(global::java.math.BigInteger.valueOf(9L))).@add(global::java.math.BigInteger.valueOf(2L)));

			global::java.math.BigInteger val4 = global::org.bouncycastle.math.ec.sm9.SM9Curve.order.subtract(val2.multiply(global::java.math.BigInteger.valueOf(36L)).@add(val.multiply(global::java.math.BigInteger.valueOf(18L))).@add(global::org.bouncycastle.math.ec.sm9.SM9Curve.T.multiply(global::java.math.BigInteger.valueOf(6L))).@add(global::java.math.BigInteger.valueOf(2L)));

			global::java.math.BigInteger val5 = global::org.bouncycastle.math.ec.sm9.SM9Curve.T.shiftLeft(1).@add(global::java.math.BigInteger.ONE);

			global::java.math.BigInteger val6 = val.multiply(global::java.math.BigInteger.valueOf(6L)).@add(global::org.bouncycastle.math.ec.sm9.SM9Curve.T.shiftLeft(1));

			global::java.math.BigInteger val7 = val6.@add(val5);

			// Precision of the split multipliers: 16 bits beyond the order's length, so the
			// rounded quotients below keep that many extra bits.
			int bitLength = global::org.bouncycastle.math.ec.sm9.SM9Curve.order.bitLength() + 16;

			// The two multipliers are round(v2[1]·2^bits / n) and round(v2[0]·2^bits / n), with v2
			// = (2T+1, 6T²+4T+1).
			global::org.bouncycastle.math.ec.endo.ScalarSplitParameters scalarSplitParameters = new global::org.bouncycastle.math.ec.endo.ScalarSplitParameters(new global::java.math.BigInteger[]{
				val6,
				(val5.negate())
			}, new global::java.math.BigInteger[]{
				val5,
				val7
			}, rounded(val7.shiftLeft(bitLength), global::org.bouncycastle.math.ec.sm9.SM9Curve.order), rounded(val5.shiftLeft(bitLength), global::org.bouncycastle.math.ec.sm9.SM9Curve.order), bitLength);

			global::org.bouncycastle.math.ec.endo.GLVTypeBParameters parameters = new global::org.bouncycastle.math.ec.endo.GLVTypeBParameters(val3, val4, scalarSplitParameters);

			return new global::org.bouncycastle.math.ec.endo.GLVTypeBEndomorphism(global::org.bouncycastle.math.ec.sm9.SM9Curve.curve, parameters);
		}

		/// <summary>
		/// Throws IllegalArgumentException unless the point is non-null, on this curve and valid,
		/// and the scalar is non-null and non-negative with no more bits than n.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void checkArguments(global::org.bouncycastle.math.ec.ECPoint a, global::java.math.BigInteger b)
		{
			if ((object)a == null || !global::org.bouncycastle.math.ec.sm9.SM9Curve.curve.equals(a.getCurve()) || !a.isValid())
			{
				string text = "base point is not a point of SM9's G1";

				throw new global::java.lang.IllegalArgumentException(text);
			}

			// Zero is accepted, and so is a scalar that has the same bit length as n while being
			// at least n.
			if (((object)b == null) || (b.signum() < 0) || (b.bitLength() > global::org.bouncycastle.math.ec.sm9.SM9Curve.order.bitLength()))
			{
				throw new global::java.lang.IllegalArgumentException(new global::java.lang.StringBuilder().append("scalar must be non-negative and at most ").append(global::org.bouncycastle.math.ec.sm9.SM9Curve.order.bitLength()).append(" bits").toString());
			}
		}

		/// <summary>
		/// Throws IllegalStateException when a computed point fails isValid; otherwise returns the
		/// point unchanged.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::org.bouncycastle.math.ec.ECPoint checkResult(global::org.bouncycastle.math.ec.ECPoint a)
		{
			if (!a.isValid())
			{
				String text = "Invalid result";

				throw new global::java.lang.IllegalStateException(text);
			}

			return a;
		}

		/// <summary>
		/// Rounds a / b to the nearest integer for positive values by adding half of b before
		/// dividing: a = 7, b = 2 gives (7 + 1) / 2 = 4, and a = 5, b = 3 gives (5 + 1) / 3 = 2.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::java.math.BigInteger rounded(global::java.math.BigInteger a, global::java.math.BigInteger b)
		{
			return a.@add(b.shiftRight(1)).divide(b);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private SM9Curve()
		{
		}

		/// <summary>
		/// The order of assignments matters: curve comes before order, order comes before
		/// BLIND_BASE and N_WORDS, and T, curve and order all come before createEndomorphism, which
		/// reads all three.
		/// </summary>
		static SM9Curve()
		{
			global::org.bouncycastle.math.ec.sm9.SM9Curve.T = new global::java.math.BigInteger("600000000058F98A", 16);
			global::org.bouncycastle.math.ec.sm9.SM9Curve.LOOP = global::org.bouncycastle.math.ec.sm9.SM9Curve.T.multiply(global::java.math.BigInteger.valueOf(6L)).@add(global::java.math.BigInteger.valueOf(2L));
			global::org.bouncycastle.math.ec.sm9.SM9Curve.curve = new global::org.bouncycastle.math.ec.custom.gm.SM9P256V1Curve();
			global::org.bouncycastle.math.ec.sm9.SM9Curve.order = global::org.bouncycastle.math.ec.sm9.SM9Curve.curve.getOrder();
			global::org.bouncycastle.math.ec.sm9.SM9Curve.p1 = global::org.bouncycastle.math.ec.sm9.SM9Curve.curve.createPoint(new global::java.math.BigInteger("93DE051D62BF718FF5ED0704487D01D6E1E4086909DC3280E8C4E4817C66DDDD", 16), new global::java.math.BigInteger("21FE8DDA4F21E607631065125C395BBC1C1C00CBFA6024350C464CD70A3EA616", 16));
			global::org.bouncycastle.math.ec.sm9.SM9G2Point.rzl();
			global::org.bouncycastle.math.ec.sm9.Fp2.rzb();
			global::org.bouncycastle.math.ec.sm9.Fp2 val = new global::org.bouncycastle.math.ec.sm9.Fp2(new global::java.math.BigInteger("3722755292130B08D2AAB97FD34EC120EE265948D19C17ABF9B7213BAF82D65B", 16), new global::java.math.BigInteger("85AEF3D078640C98597B6027B441A01FF1DD2C190F5E93C454806C11D8806141", 16));
			global::org.bouncycastle.math.ec.sm9.Fp2.rzb();
			global::org.bouncycastle.math.ec.sm9.SM9Curve.p2 = new global::org.bouncycastle.math.ec.sm9.SM9G2Point(val, new global::org.bouncycastle.math.ec.sm9.Fp2(new global::java.math.BigInteger("A7CF28D519BE3DA65F3170153D278FF247EFBA98A71A08116215BBA5C999A7C7", 16), new global::java.math.BigInteger("17509B092E845C1266BA0D262CBEE6ED0736A96FA347C8BD856DC76B84EBEB96", 16)));
			// ceil(2^319 / n) computed as (2^319 + n − 1) / n with integer division, then stored
			// as two words.
			global::org.bouncycastle.math.ec.sm9.SM9Curve.BLIND_BASE = global::org.bouncycastle.math.raw.Nat.fromBigInteger(64, global::java.math.BigInteger.ONE.shiftLeft(319).@add(global::org.bouncycastle.math.ec.sm9.SM9Curve.order).subtract(global::java.math.BigInteger.ONE).divide(global::org.bouncycastle.math.ec.sm9.SM9Curve.order));
			// The order n as eight 32-bit words for the multiply in blind.
			global::org.bouncycastle.math.ec.sm9.SM9Curve.N_WORDS = global::org.bouncycastle.math.raw.Nat.fromBigInteger(256, global::org.bouncycastle.math.ec.sm9.SM9Curve.order);
			global::org.bouncycastle.math.ec.sm9.SM9Curve.COMB_OFFSET = global::org.bouncycastle.math.raw.Nat.fromBigInteger(320, global::java.math.BigInteger.ONE.shiftLeft(64).subtract(global::java.math.BigInteger.ONE));
			// The endomorphism and the public multiplier are built last, from the finished curve,
			// order and T.
			global::org.bouncycastle.math.ec.sm9.SM9Curve.G1_ENDOMORPHISM = global::org.bouncycastle.math.ec.sm9.SM9Curve.createEndomorphism();
			global::org.bouncycastle.math.ec.sm9.SM9Curve.G1_PUBLIC_MULTIPLIER = new global::org.bouncycastle.math.ec.sm9.GLVMultiplier(global::org.bouncycastle.math.ec.sm9.SM9Curve.curve, global::org.bouncycastle.math.ec.sm9.SM9Curve.G1_ENDOMORPHISM);
		}

		/// <summary>
		/// Read-only access to the G1 curve.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static global::org.bouncycastle.math.ec.ECCurve G1 { [global::IKVM.Attributes.HideFromJava] get { return curve; } }

		/// <summary>
		/// Read-only access to the group order n.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static global::java.math.BigInteger N { [global::IKVM.Attributes.HideFromJava] get { return order; } }

		/// <summary>
		/// Read-only access to the G1 generator.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static global::org.bouncycastle.math.ec.ECPoint P1 { [global::IKVM.Attributes.HideFromJava] get { return p1; } }

		/// <summary>
		/// Read-only access to the G2 generator.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static global::org.bouncycastle.math.ec.sm9.SM9G2Point P2 { [global::IKVM.Attributes.HideFromJava] get { return p2; } }
	}
}
