/*
 * Computes SM9 pairings between G1 points (ECPoint on the SM9 curve) and SM9G2Point values, giving
 * Fp12 target-group elements and a 384-byte encoding. For each G2 point, lines() walks the NAF of
 * SM9Curve.LOOP with doublings and additions, then two Frobenius-mapped additions, and stores
 * 48-int line coefficients. millerLoop evaluates those lines at the G1 coordinates into one
 * accumulator; in multiPair every pair shares it. The result then goes through an easy part
 * (frobenius6, inversion, frobenius2) and hardPart, built on powT and the Frobenius maps.
 * pairing() computes lines from a randomly scaled copy of the G2 point and folds a random element
 * from the lazily built kernelTable into the exponentiation; multiPair reuses lines cached on each
 * point and omits that element.
 */
using IKVM.Runtime;
using org.bouncycastle.crypto;
using org.bouncycastle.util;
using java.math;
using java.lang;

namespace org.bouncycastle.math.ec.sm9
{
	/// <summary>
	/// SM9 application pairing functions.
	/// </summary>
	public class SM9Pairing : Object
	{
		/// <summary>
		/// Static initialisers run in textual order, so Q and GAMMA must stay above the gammaPower
		/// fields that read them, and LOOP_NAF above LINES.
		/// </summary>
		private static  BigInteger Q = Fp.Q;
		/// <summary>
		/// GAMMA is (Q − 2) raised to (Q − 1)/12 mod Q; gammaPower(i) turns GAMMA^i into an Fp2
		/// whose second component is zero.
		/// </summary>
		private static  BigInteger GAMMA = Q.subtract(BigInteger.valueOf(2L)).modPow(Q.subtract(BigInteger.ONE).divide(BigInteger.valueOf(12L)), Q);
		internal static  Fp2 FROB1_X = gammaPower(10);
		internal static  Fp2 FROB1_Y = gammaPower(9);
		private static  Fp2 FROB2_X = gammaPower(8);
		private static  Fp2 GAMMA1 = gammaPower(1);
		private static  Fp2 GAMMA2 = gammaPower(2);
		private static  Fp2 GAMMA3 = gammaPower(3);
		private static  Fp2 GAMMA4 = gammaPower(4);
		private static  Fp2 GAMMA5 = gammaPower(5);
		/// <summary>
		/// Offsets of the three Fp2 coordinates (16 ints, two 8-limb Fp values each) in a 48-int
		/// projective point, the layout lineDouble and lineAdd update in place.
		/// </summary>
		private const  int X = 0;
		private const  int Y = 16;
		private const  int Z = 32;
		private const  int POINT = 48;
		/// <summary>
		/// A line is three Fp2 coefficients, 48 ints, and line i starts at i·48 in the arrays built
		/// by lines().
		/// </summary>
		private const  int LINE = 48;
		private const  int LINE_SCRATCH = 416;
		private const  int LOOP_SCRATCH = 670;
		private static  byte[] LOOP_NAF = WNafUtil.generateNaf(SM9Curve.LOOP);
		/// <summary>
		/// lines() emits one doubling per NAF digit below the top, one addition per nonzero digit
		/// below the top, and two Frobenius additions; the top NAF digit is nonzero, so this is
		/// Length + nonZeroDigits, e.g. length 5 with 2 nonzero digits gives 4 + 1 + 2 = 7.
		/// </summary>
		private static  int LINES = LOOP_NAF.Length + nonZeroDigits(LOOP_NAF);
		/// <summary>
		/// Six teeth spaced 11 bits apart span bits 0 to 65 of a 64-bit exponent in 11 columns,
		/// each column choosing one of 2⁶ = 64 table entries.
		/// </summary>
		private const  int COMB_TEETH = 6;
		private const  int COMB_SPACING = 11;
		private const  int COMB_ENTRIES = 64;
		/// <summary>
		/// Built once under KERNEL_TABLE_LOCK by kernelTable and then shared by every later call.
		/// </summary>
		private static  int[] kernelTableCache;
		private static  object KERNEL_TABLE_LOCK = new Object();
		internal static  byte[] T_NAF = WNafUtil.generateNaf(SM9Curve.T);
		/// <summary>
		/// Offsets of the six 16-int Fp2 slots in a 96-int Fp12 limb array.
		/// </summary>
		private const  int A0 = 0;
		private const  int A1 = 16;
		private const  int B0 = 32;
		private const  int B1 = 48;
		private const  int C0 = 64;
		private const  int C1 = 80;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void rzn()
		{
		}

		/// <summary>
		/// Serialises a target-group element into its 384-byte external encoding,
		/// twelve 32-byte field elements.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte[] toBytes(Fp12 f)
		{
			// Output element i is read from limb offset (11 − i)·8, so the order is reversed: i =
			// 0 encodes limbs 88–95 into bytes 0–31, i = 11 encodes limbs 0–7 into bytes 352–383.
			byte[] b = new byte[384];
			for (int i = 0; i < 12; ++i)
			{
				Fp.encode(f.limbs, (COMB_SPACING - i) * 8, b, 32 * i);
			}
			return b;
		}

		/// <summary>
		/// Pairs two curve points to produce a target-group element.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Fp12 pairing(ECPoint ecp, SM9G2Point smgp)
		{
			// Infinity is rejected on both sides here; G2 membership is only checked further
			// through checkZ while lines are computed.
			checkArguments(ecp, smgp);
			// coordinates reads affine x and y, so the point must be normalised first.
			return pair(coordinates(ecp.normalize()), smgp);
		}

		/// <summary>
		/// Computes the product of several pairings with one shared Miller loop and one
		/// final exponentiation.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Fp12 multiPair(ECPoint[] ecparr, SM9G2Point[] smgparr)
		{
			if (ecparr == null || smgparr == null)
			{
				throw new NullPointerException("SM9 pairing arguments cannot be null");
			}
			if (ecparr.Length != smgparr.Length)
			{
				throw new IllegalArgumentException("SM9 multi-pairing needs as many G1 points as G2 points");
			}
			// Sized for every input but filled only up to m; slots of skipped pairs stay null, and
			// millerLoop reads just the first m.
			int[][][] pts = new int[ecparr.Length][][];
			int[][] lines = new int[ecparr.Length][];
			int m = 0;
			for (int i = 0; i < ecparr.Length; ++i)
			{
				if (ecparr[i] == null || smgparr[i] == null)
				{
					throw new NullPointerException("SM9 pairing arguments cannot be null");
				}
				// This runs before the infinity skip, so even a skipped pair must carry a point of
				// the SM9 curve.
				if (!SM9Curve.rzd.equals(ecparr[i].getCurve()) || !ecparr[i].isValid())
				{
					throw new IllegalArgumentException("SM9 pairing first argument is not a point of G1");
				}
				// Unlike pairing(), a pair with an infinity point is dropped instead of rejected,
				// since it adds nothing to the product.
				if (ecparr[i].isInfinity() || smgparr[i].isInfinity())
				{
					continue;
				}
				ECPoint[] r = new ECPoint[] { ecparr[i] };
				// normalizeAll works on a separate one-element array, so the affine point lands in
				// r[0] and the caller's array slot is not replaced.
				ecparr[i].getCurve().normalizeAll(r);
				pts[m] = coordinates(r[0]);
				lines[m] = publicLines(smgparr[i]);
				++m;
			}
			if (m == 0)
			{
				// With every pair skipped, the product is the identity.
				return Fp12.ONE;
			}
			return publicFinalExponentiation(millerLoop(pts, lines, m));
		}

		/// <summary>
		/// Evaluates the p-power Frobenius endomorphism on a target-group element.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Fp12 frobenius(Fp12 a)
		{
			// Slot 0 is only conjugated; the slots at 16, 32, 48, 64 and 80 are conjugated and
			// scaled by γ³, γ¹, γ⁴, γ², γ⁵. Results go to a new array, leaving the input
			// unchanged.
			int[] r = a.limbs;
			int[] t = new int[96];
			Fp2.conj(r, 0, t, 0);
			conjugateTimes(r, 16, GAMMA3, t);
			conjugateTimes(r, 32, GAMMA1, t);
			conjugateTimes(r, 48, GAMMA4, t);
			conjugateTimes(r, 64, GAMMA2, t);
			conjugateTimes(r, 80, GAMMA5, t);
			return new Fp12(t);
		}

		/// <summary>
		/// Evaluates the second Frobenius endomorphism on a target-group element.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Fp12 frobenius2(Fp12 a)
		{
			int[] r = a.limbs;
			int[] t = new int[96];
			// No conjugation here: slot 0 is copied, slot 16 negated, slots 32 and 48 scaled by
			// γ², slots 64 and 80 by γ⁴, and the slots at 48 and 80 also negated.
			ByteCodeHelper.arraycopy_primitive_4(r, 0, t, 0, 16);
			Fp2.neg(r, 16, t, 16);
			Fp2.mulFp(r, 32, GAMMA2.limbs, 0, t, 32);
			Fp2.mulFp(r, 48, GAMMA2.limbs, 0, t, 48);
			Fp2.neg(t, 48, t, 48);
			Fp2.mulFp(r, 64, GAMMA4.limbs, 0, t, 64);
			Fp2.mulFp(r, 80, GAMMA4.limbs, 0, t, 80);
			Fp2.neg(t, 80, t, 80);
			return new Fp12(t);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int[] kernelTable()
		{
			// The lock covers both the one-time build and every later read.
			lock (KERNEL_TABLE_LOCK)
			{
				if (kernelTableCache == null)
				{
					int[] table = new int[COMB_TEETH * COMB_ENTRIES * 16];
					int[] tmp = new int[690];
					// Entry 0 holds the random element g itself rather than one, so every entry
					// carries an extra factor g.
					int[] even = randomKernelElement().limbs;
					ByteCodeHelper.arraycopy_primitive_4(even, 0, table, 0, 12 * 8);
					for (int i = 0; i < COMB_TEETH; ++i)
					{
						int step = 1 << i;
						for (int j = 0; j < step; ++j)
						{
							// Tooth i fills entries 2^i to 2^(i+1) − 1 as the earlier entries
							// times the current power of g, e.g. entry 1 = g², entry 2 =
							// g^(1+2¹¹), entry 3 = g^(2+2¹¹).
							Fp12.mul(table, j * 96, even, 0, table, (step + j) * 96, tmp, 0);
						}
						for (int j = 0; j < COMB_SPACING; ++j)
						{
							// Eleven squarings per tooth move even from g^(2^(11i)) to
							// g^(2^(11(i+1))), so entry k ends as g^(1 + Σ k_j·2^(11j)).
							Fp12.cyclotomicSqr(even, 0, null, 0, even, 0, tmp, 0);
						}
					}
					Arrays.clear(even);
					Arrays.clear(tmp);
					kernelTableCache = table;
				}
				return kernelTableCache;
			}
		}

		/// <summary>
		/// Gathers bits t + 11j for j from 5 down to 0, so tooth 5 becomes the high bit of the
		/// 6-bit table index.
		/// </summary>
		private static int column(long v, int t)
		{
			int result = 0;
			for (int j = COMB_TEETH - 1; j >= 0; --j)
			{
				int bit = t + j * COMB_SPACING;
				// ((bit − 64) >> 31) is −1 for bit < 64 and 0 otherwise; C# masks 64-bit shift
				// counts to six bits, so without it bit 65 would read bit 1. column(v, 10) thus
				// drops bit 65 and column(v, 9) drops bit 64.
				result = (result << 1) | (int)((ulong)v >> bit) & 1 & ((bit - 64) >> 31);
			}
			return result;
		}

		private static int nonZeroDigits(byte[] v)
		{
			int result = 0;
			for (int i = 0; i < v.Length; ++i)
			{
				// A NAF digit of +1 or −1 is stored as 1 or 0xFF, both with the low bit set, so
				// this counts nonzero digits.
				result += (sbyte)v[i] & 1;
			}
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void checkZ(int[] line)
		{
			// Called right after a new Z is written; a zero Z means the G2 input stepped to
			// infinity, and it is refused as not a point of G2.
			if (Fp2.zeroBit(line, 32) != 0)
			{
				throw new IllegalArgumentException("SM9 pairing second argument is not a point of G2");
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void lineDouble(int[] r, int[] line, int lineOff, int[] tmp)
		{
			// Doubles the projective point in r in place and writes its three line coefficients at
			// lineOff. Wide slots (two unreduced 17-int Fp values) start at 0, a, b, c, d and hold
			// X², Y², Z²; reduced 16-int slots follow from e.
			int len = 16;
			int wideLen = 17;
			int limbLen = 8;
			int a = 0 + 2 * wideLen;
			int b = a + 2 * wideLen;
			int c = b + 2 * wideLen;
			int d = c + 2 * wideLen;
			int e = d + 2 * wideLen;
			int f = e + len;
			int g = f + len;
			int h = g + len;
			int i = h + len;
			int j = i + len;
			int k = j + len;
			int l = k + len;
			int u0 = l + wideLen;
			Fp2.sqrWide(r, 0, tmp, 0, tmp, u0);
			Fp2.sqrWide(r, 16, tmp, a, tmp, u0);
			Fp.reduceWide(tmp, a, tmp, e);
			Fp.reduceWide(tmp, a + wideLen, tmp, e + limbLen);
			Fp2.sqrWide(r, 32, tmp, b, tmp, u0);
			Fp2.add(r, 16, r, 32, tmp, i);
			Fp2.sqrWide(tmp, i, tmp, c, tmp, u0);
			// f becomes (Y+Z)² − Y² − Z², which is 2YZ.
			Fp.combine(tmp, c, 1, a, -1, b, -1, tmp, l);
			Fp.reduceWide(tmp, l, tmp, f);
			Fp.combine(tmp, c + wideLen, 1, a + wideLen, -1, b + wideLen, -1, tmp, l);
			Fp.reduceWide(tmp, l, tmp, f + limbLen);
			// g is Z² times a fixed constant, built one Fp half at a time with the halves swapped;
			// h then becomes 3g by two additions.
			Fp.combine(tmp, b + wideLen, -30, tmp, l);
			Fp.reduceWide(tmp, l, tmp, g);
			Fp.combine(tmp, b, 15, tmp, l);
			Fp.reduceWide(tmp, l, tmp, g + limbLen);
			Fp2.add(tmp, g, tmp, g, tmp, h);
			Fp2.add(tmp, h, tmp, g, tmp, h);
			Fp2.add(r, 0, r, 16, tmp, i);
			Fp2.sqrWide(tmp, i, tmp, c, tmp, u0);
			// j becomes (X+Y)² − X² − Y², which is 2XY.
			Fp.combine(tmp, c, 1, 0, -1, a, -1, tmp, l);
			Fp.reduceWide(tmp, l, tmp, j);
			Fp.combine(tmp, c + wideLen, 1, 0 + wideLen, -1, a + wideLen, -1, tmp, l);
			Fp.reduceWide(tmp, l, tmp, j + limbLen);
			Fp2.sub(tmp, e, tmp, h, tmp, k);
			// New X is 2XY·(Y² − 3g).
			Fp2.mul(tmp, j, tmp, k, r, 0, tmp, u0);
			Fp2.add(tmp, e, tmp, h, tmp, i);
			Fp2.sqrWide(tmp, i, tmp, c, tmp, u0);
			Fp2.sqrWide(tmp, g, tmp, d, tmp, u0);
			// New Y is (Y² + 3g)² combined with −12·g², reduced straight into r.
			Fp.combine(tmp, c, 1, d, -12L, tmp, l);
			Fp.reduceWide(tmp, l, r, 16);
			Fp.combine(tmp, c + wideLen, 1, d + wideLen, -12L, tmp, l);
			Fp.reduceWide(tmp, l, r, 16 + limbLen);
			// New Z is 4·Y²·2YZ, which is 8Y³Z.
			Fp2.mulWide(tmp, e, tmp, f, tmp, c, tmp, u0);
			Fp.combine(tmp, c, 4L, tmp, l);
			Fp.reduceWide(tmp, l, r, 32);
			Fp.combine(tmp, c + wideLen, 4L, tmp, l);
			Fp.reduceWide(tmp, l, r, 32 + limbLen);
			checkZ(r);
			// Line coefficients are Y² − g, 2YZ and 3X²; X² comes from tmp slot 0, which still
			// holds the old X after r was overwritten.
			Fp2.sub(tmp, e, tmp, g, line, lineOff);
			ByteCodeHelper.arraycopy_primitive_4(tmp, f, line, lineOff + len, len);
			Fp.combine(tmp, 0, 3, tmp, l);
			Fp.reduceWide(tmp, l, line, lineOff + 2 * len);
			Fp.combine(tmp, 0 + wideLen, 3, tmp, l);
			Fp.reduceWide(tmp, l, line, lineOff + 2 * len + limbLen);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int[] line(int[] res, int[] line, int lineOff, int[][] coords, int[] tmp)
		{
			int start = 0;
			int pr0 = start + 32;
			int lr = pr0 + 16;
			// Coefficient 0 is copied, coefficient 1 is scaled by y, and coefficient 2 by
			// coords[0], which coordinates() stores as −x.
			ByteCodeHelper.arraycopy_primitive_4(line, lineOff, tmp, start, 16);
			Fp2.mulFp(line, lineOff + 16, coords[1], 0, tmp, start + 16);
			Fp2.mulFp(line, lineOff + 32, coords[0], 0, tmp, pr0);
			// The first line allocates the accumulator, filling slots 0 and 16 and slot 64 with
			// everything else zero; callers must keep the returned array.
			if (res == null)
			{
				res = new int[96];
				ByteCodeHelper.arraycopy_primitive_4(tmp, start, res, 0, 32);
				ByteCodeHelper.arraycopy_primitive_4(tmp, pr0, res, 64, 16);
			}
			else
			{
				Fp12.mulSparse(res, 0, tmp, start, tmp, pr0, res, 0, tmp, lr);
			}
			return res;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void lineAdd(int[] r, int[] px, int[] py, int[] line, int lineOff, int[] tmp)
		{
			// Adds the affine point (px, py) into the projective r in place and writes the line
			// through them at lineOff. The comparisons px·Z − X and py·Z − Y treat r as
			// homogeneous, x = X/Z.
			int len = 16;
			int wideLen = 17;
			int limbLen = 8;
			int a = 0;
			int b = a + 2 * wideLen;
			int c = b + 2 * wideLen;
			int d = c + 2 * wideLen;
			int i = d + 2 * wideLen;
			int n = i + 2 * wideLen;
			int p = n + len;
			int k = p + len;
			int e = k + len;
			int f = e + len;
			int g = f + len;
			int h = g + len;
			int j = h + len;
			int m = j + len;
			int q = m + wideLen;
			Fp2.mul(py, 0, r, 32, tmp, n, tmp, q);
			Fp2.sub(tmp, n, r, 16, tmp, n);
			Fp2.mul(px, 0, r, 32, tmp, p, tmp, q);
			Fp2.sub(tmp, p, r, 0, tmp, p);
			Fp2.sqr(tmp, p, tmp, k, tmp, q);
			Fp2.mulWide(tmp, p, tmp, k, tmp, a, tmp, q);
			Fp.reduceWide(tmp, a, tmp, e);
			Fp.reduceWide(tmp, a + wideLen, tmp, e + limbLen);
			Fp2.mulWide(r, 0, tmp, k, tmp, b, tmp, q);
			Fp.reduceWide(tmp, b, tmp, f);
			Fp.reduceWide(tmp, b + wideLen, tmp, f + limbLen);
			Fp2.sqr(tmp, n, tmp, h, tmp, q);
			Fp2.mulWide(tmp, h, r, 32, tmp, c, tmp, q);
			// With n = py·Z − Y, p = px·Z − X, e = p³ and f = X·p², g becomes n²·Z − p³ − 2X·p².
			Fp.combine(tmp, c, 1, a, -1, b, -2, tmp, m);
			Fp.reduceWide(tmp, m, tmp, g);
			Fp.combine(tmp, c + wideLen, 1, a + wideLen, -1, b + wideLen, -2, tmp, m);
			Fp.reduceWide(tmp, m, tmp, g + limbLen);
			Fp2.sub(tmp, f, tmp, g, tmp, j);
			Fp2.mulWide(tmp, n, tmp, j, tmp, d, tmp, q);
			// Old Y is read here before the next steps overwrite it, giving new Y = n·(f − g) −
			// Y·p³.
			Fp2.mulWide(r, 16, tmp, e, tmp, i, tmp, q);
			Fp.combine(tmp, d, 1, i, -1, tmp, m);
			Fp.reduceWide(tmp, m, r, 16);
			Fp.combine(tmp, d + wideLen, 1, i + wideLen, -1, tmp, m);
			Fp.reduceWide(tmp, m, r, 16 + limbLen);
			// New X is p·g and new Z is Z·p³; the old X and Z were already used above.
			Fp2.mul(tmp, p, tmp, g, r, 0, tmp, q);
			Fp2.mul(r, 32, tmp, e, r, 32, tmp, q);
			checkZ(r);
			// Line coefficients are n·px − p·py, p and n.
			Fp2.mulWide(tmp, n, px, 0, tmp, d, tmp, q);
			Fp2.mulWide(tmp, p, py, 0, tmp, i, tmp, q);
			Fp.combine(tmp, d, 1, i, -1, tmp, m);
			Fp.reduceWide(tmp, m, line, lineOff);
			Fp.combine(tmp, d + wideLen, 1, i + wideLen, -1, tmp, m);
			Fp.reduceWide(tmp, m, line, lineOff + limbLen);
			ByteCodeHelper.arraycopy_primitive_4(tmp, p, line, lineOff + len, len);
			ByteCodeHelper.arraycopy_primitive_4(tmp, n, line, lineOff + 2 * len, len);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int[][] coordinates(ECPoint e)
		{
			int[] px = new int[8];
			int[] py = new int[8];
			// x is stored negated so line() can multiply by it directly.
			Fp.fromBigInteger(e.getAffineXCoord().toBigInteger().negate(), px, 0);
			Fp.fromBigInteger(e.getAffineYCoord().toBigInteger(), py, 0);
			return new int[][] { px, py };
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Fp12 hardPartKernel()
		{
			byte[] b = new byte[8];
			CryptoServicesRegistrar.getSecureRandom().nextBytes(b);
			// Eight random bytes, read big-endian, form the exponent for kernelPower and are then
			// wiped.
			long v = Pack.bigEndianToLong(b, 0);
			Arrays.clear(b);
			return kernelPower(v);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Fp12 randomKernelElement()
		{
			Fp12.rza();
			Fp4.rzc();
			Fp4 F = new Fp4(Fp2.randomNonZero(), Fp2.randomNonZero());
			Fp4.rzc();
			Fp4 G = new Fp4(Fp2.randomNonZero(), Fp2.randomNonZero());
			Fp4.rzc();
			Fp4 H = new Fp4(Fp2.randomNonZero(), Fp2.randomNonZero());
			Fp12 g = new Fp12(F, G, H);
			// r = frobenius6(g)·g⁻¹ and s = frobenius2(r)·r repeat the easy-part steps of
			// finalExponentiation.
			Fp12 r = frobenius6(g).multiply(g.invert());
			Fp12 s = frobenius2(r).multiply(r);
			Fp12 t = powT(powT(s));
			// t = powT(powT(s)) is raised to the sixth power as (t²·t)², and the result is
			// frobenius(s)·frobenius6(t).
			t = t.cyclotomicSquare().multiply(t).cyclotomicSquare();
			return frobenius(s).multiply(frobenius6(t));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Fp12 kernelPower(long v)
		{
			int[] table = kernelTable();
			byte[] mask = new byte[COMB_SPACING];
			CryptoServicesRegistrar.getSecureRandom().nextBytes(mask);
			int[] result = new int[96];
			int[] select = new int[96];
			int[] tmp = new int[690];
			// The top column (10) seeds result, then each lower column squares and multiplies in
			// one entry, using one random mask byte per lookup. Because every entry carries an
			// extra g, the output is g^(v + 2¹¹ − 1).
			Fp12.lookup(table, COMB_ENTRIES, column(v, COMB_SPACING - 1), (sbyte)mask[COMB_SPACING - 1], result);
			for (int i = COMB_SPACING - 2; i >= 0; --i)
			{
				Fp12.cyclotomicSqr(result, 0, null, 0, result, 0, tmp, 0);
				Fp12.lookup(table, COMB_ENTRIES, column(v, i), (sbyte)mask[i], select);
				Fp12.mul(result, 0, select, 0, result, 0, tmp, 0);
			}
			Arrays.clear(mask);
			Arrays.clear(select);
			Arrays.clear(tmp);
			return new Fp12(result);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Fp12 millerLoop(int[][][] pts, int[][] lines, int m)
		{
			// null stands for one, so the first squaring is skipped and the first line() call
			// allocates the accumulator.
			int[] standing = null;
			int[] tmp = new int[LOOP_SCRATCH];
			int lineIndex = 0;
			for (int loopBit = LOOP_NAF.Length - 2; loopBit >= 0; --loopBit)
			{
				if (standing != null)
				{
					Fp12.sqr(standing, 0, standing, 0, tmp, 0);
				}
				for (int i = 0; i < m; ++i)
				{
					// All pairs read their line at the same lineIndex, in the order lines()
					// produced them: a doubling line, then an addition line when the digit is
					// nonzero.
					standing = line(standing, lines[i], lineIndex * 48, pts[i], tmp);
				}
				++lineIndex;
				sbyte s = (sbyte)LOOP_NAF[loopBit];
				if (s != 0)
				{
					for (int i = 0; i < m; ++i)
					{
						standing = line(standing, lines[i], lineIndex * 48, pts[i], tmp);
					}
					++lineIndex;
				}
			}
			// The two remaining lines are the Frobenius additions, multiplied in without squaring.
			for (; lineIndex < LINES; ++lineIndex)
			{
				for (int i = 0; i < m; ++i)
				{
					standing = line(standing, lines[i], lineIndex * 48, pts[i], tmp);
				}
			}
			Arrays.clear(tmp);
			return new Fp12(standing);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Fp2 gammaPower(int i)
		{
			Fp2.rzb();
			return new Fp2(GAMMA.modPow(BigInteger.valueOf((long)i), Q), BigInteger.ZERO);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void conjugateTimes(int[] x, int off, Fp2 c, int[] z)
		{
			// Conjugates into z at the same offset, then scales by only the first Fp of c; the
			// gammaPower constants keep their second part zero.
			Fp2.conj(x, off, z, off);
			Fp2.mulFp(z, off, c.limbs, 0, z, off);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int[] publicLines(SM9G2Point p)
		{
			// Lines are cached on the point from the affine start (x, y, 1); lines() uses no
			// randomness, so concurrent first calls store equal data.
			int[] cached = p.millerLines;
			if (cached == null)
			{
				int[] a = new int[48];
				ByteCodeHelper.arraycopy_primitive_4(p.x.limbs, 0, a, 0, 2 * 8);
				ByteCodeHelper.arraycopy_primitive_4(p.y.limbs, 0, a, 16, 2 * 8);
				ByteCodeHelper.arraycopy_primitive_4(Fp2.ONE.limbs, 0, a, 32, 2 * 8);
				cached = lines(a, p);
				p.millerLines = cached;
				System.Threading.Thread.MemoryBarrier();
			}
			return cached;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int[] lines(int[] r, SM9G2Point p)
		{
			// t aliases r, so the caller's point array is advanced in place. Negative NAF digits
			// add the point with −y.
			int[] lines = new int[LINES * 48];
			int[] tmp = new int[LINE_SCRATCH];
			int[] px = p.x.limbs;
			int[] py = p.y.limbs;
			int[] np = p.y.negate().limbs;
			int[] t = r;
			int l = 0;
			for (int i = LOOP_NAF.Length - 2; i >= 0; --i)
			{
				lineDouble(t, lines, l * 48, tmp);
				++l;
				sbyte s = (sbyte)LOOP_NAF[i];
				if (s != 0)
				{
					lineAdd(t, px, s > 0 ? py : np, lines, l * 48, tmp);
					++l;
				}
			}
			// After the loop come two additions: one with (conj(x)·FROB1_X, conj(y)·FROB1_Y), one
			// with (x·FROB2_X, y), giving LINES lines in total.
			int[] x1 = p.x.conjugate().multiply(FROB1_X).limbs;
			int[] y1 = p.y.conjugate().multiply(FROB1_Y).limbs;
			lineAdd(t, x1, y1, lines, l * 48, tmp);
			++l;
			lineAdd(t, p.x.multiply(FROB2_X).limbs, py, lines, l * 48, tmp);
			Arrays.clear(tmp);
			return lines;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Fp12 finalExponentiation(Fp12 f)
		{
			int[] tmp = new int[690];
			// Same as publicFinalExponentiation except that f⁻¹ is first multiplied by the random
			// hardPartKernel() element.
			Fp12 r0 = frobenius6(f).multiply(f.invert().multiply(hardPartKernel(), tmp), tmp);
			Fp12 r1 = frobenius2(r0).multiply(r0, tmp);
			Arrays.clear(tmp);
			return hardPart(r1);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Fp12 frobenius6(Fp12 a)
		{
			// Works on a clone, so the input keeps its values; slots 16, 32 and 80 are negated and
			// slots 0, 48 and 64 kept.
			int[] r = Arrays.clone(a.limbs);
			Fp2.neg(r, 16, r, 16);
			Fp2.neg(r, 32, r, 32);
			Fp2.neg(r, 80, r, 80);
			return new Fp12(r);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Fp12 hardPart(Fp12 m)
		{
			// The only exponentiations are three powT calls; the rest combines Frobenius maps,
			// products and four cyclotomic squarings.
			Fp12 m1 = powT(m);
			Fp12 m2 = powT(m1);
			Fp12 m3 = powT(m2);
			int[] tmp = new int[690];
			Fp12 mFrob2 = frobenius2(m);
			Fp12 y3 = frobenius(m).multiply(mFrob2, tmp).multiply(frobenius(mFrob2), tmp);
			Fp12 y4 = frobenius6(m);
			Fp12 y1 = frobenius2(m2);
			Fp12 y0 = frobenius6(frobenius(m1));
			Fp12 y2 = frobenius6(m1.multiply(frobenius(m2), tmp));
			Fp12 t1 = frobenius6(m2);
			Fp12 t0 = frobenius6(m3.multiply(frobenius(m3), tmp));
			Fp12 w1 = t0.cyclotomicSquare(tmp).multiply(y2, tmp).multiply(t1, tmp);
			Fp12 w0 = y0.multiply(t1, tmp).multiply(w1, tmp);
			w1 = w1.multiply(y1, tmp);
			w0 = w0.cyclotomicSquare(tmp).multiply(w1, tmp).cyclotomicSquare(tmp);
			w1 = w0.multiply(y4, tmp);
			w0 = w0.multiply(y3, tmp);
			Fp12 result = w1.cyclotomicSquare(tmp).multiply(w0, tmp);
			Arrays.clear(tmp);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Fp12 powT(Fp12 x)
		{
			int nonZero = 0;
			for (int i = 0; i < T_NAF.Length; ++i)
			{
				nonZero += (sbyte)T_NAF[i] & 1;
			}
			int[] pc = new int[64];
			int[] pcs = new int[nonZero * 64];
			int[] tmp = new int[java.lang.Math.max(690, 388)];
			// Limbs 32 to 95 (four of the six Fp2 slots) act as a compressed form that
			// compressedSqr squares repeatedly, from NAF digit 0 upward.
			ByteCodeHelper.arraycopy_primitive_4(x.limbs, 32, pc, 0, 64);
			for (int i = 0, c = 0; i < T_NAF.Length; ++i)
			{
				sbyte t = (sbyte)T_NAF[i];
				if (t != 0)
				{
					// A snapshot is taken at each nonzero digit, and all of them are decompressed
					// together afterwards.
					ByteCodeHelper.arraycopy_primitive_4(pc, 0, pcs, (c++) * 64, 64);
				}
				if (i != T_NAF.Length - 1)
				{
					Fp12.compressedSqr(pc, 0, pc, 0, tmp, 0);
				}
			}
			Fp12[] xs = Fp12.decompress(pcs, nonZero);
			Fp12 result = null;
			for (int i = 0, c = 0; i < T_NAF.Length; ++i)
			{
				sbyte t = (sbyte)T_NAF[i];
				if (t != 0)
				{
					// Negative digits use frobenius6 of the snapshot; digits 1, 0, −1 at indices 0
					// to 2 give x·frobenius6(x⁴).
					Fp12 rx = t > 0 ? xs[c] : frobenius6(xs[c]);
					result = result == null ? rx : result.multiply(rx, tmp);
					++c;
				}
			}
			Arrays.clear(pc);
			Arrays.clear(pcs);
			Arrays.clear(tmp);
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Fp12 publicFinalExponentiation(Fp12 f)
		{
			int[] tmp = new int[690];
			Fp12 r0 = frobenius6(f).multiply(f.invert(), tmp);
			Fp12 r1 = frobenius2(r0).multiply(r0, tmp);
			Arrays.clear(tmp);
			return hardPart(r1);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Fp12 pair(int[][] PX, SM9G2Point S)
		{
			// A random nonzero k turns S into (kx, ky, k), the same point as (x, y, 1) in the
			// homogeneous form lineAdd uses.
			Fp2 k = Fp2.randomNonZero();
			int[] ro = new int[48];
			ByteCodeHelper.arraycopy_primitive_4(S.x.multiply(k).limbs, 0, ro, 0, 2 * 8);
			ByteCodeHelper.arraycopy_primitive_4(S.y.multiply(k).limbs, 0, ro, 16, 2 * 8);
			ByteCodeHelper.arraycopy_primitive_4(k.limbs, 0, ro, 32, 2 * 8);
			int[] lineData = lines(ro, S);
			Fp12 f = millerLoop(new int[][][] { PX }, new int[][] { lineData }, 1);
			Arrays.clear(ro);
			Arrays.clear(lineData);
			return finalExponentiation(f);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void checkArguments(ECPoint e, SM9G2Point p)
		{
			// Both arguments must be present; G1 must be a finite, valid point of the SM9 curve,
			// and G2 must be finite.
			if (e == null || p == null)
			{
				throw new NullPointerException("SM9 pairing arguments cannot be null");
			}
			if (e.isInfinity() || !SM9Curve.rzd.equals(e.getCurve()) || !e.isValid())
			{
				throw new IllegalArgumentException("SM9 pairing first argument is not a point of G1");
			}
			if (p.isInfinity())
			{
				throw new IllegalArgumentException("SM9 pairing second argument is not a point of G2");
			}
		}

		/// <summary>
		/// Private constructor: the class exposes only static members.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private SM9Pairing()
		{
		}

	}
}
