/*
 * Implements points on the SM9 G2 twist curve y² = x³ + B_TWIST over Fp2. Points are offered both
 * as immutable affine objects (add, twice, equals, encoding) and as constant-time Jacobian
 * routines on int arrays for scalar multiplication and the subgroup test. A Jacobian point is 48
 * ints: X at 0, Y at 16 and Z at 32, each an Fp2 of 16 limbs, standing for the affine point (X/Z²,
 * Y/Z³), with Z = 0 meaning infinity. multiply blinds the scalar, then either walks a lazily built
 * 32-entry comb table when the receiver is SM9Curve.P2 or runs a Montgomery ladder, and both paths
 * convert back through affine. The array helpers share one 428-int scratch buffer that each helper
 * lays out for itself, so callers keep no live data in it across calls.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.math;
using org.bouncycastle.crypto;
using org.bouncycastle.math.raw;
using org.bouncycastle.util;

namespace org.bouncycastle.math.ec.sm9
{
	[SourceFile(null)]
	public class SM9G2Point : java.lang.Object
	{
		/// <summary>
		/// Shared point at infinity, built by the private constructor with null coordinates, so
		/// code must test infinity before touching x or y.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static SM9G2Point INFINITY;

		[Modifiers(Modifiers.Final)]
		internal Fp2 x;

		[Modifiers(Modifiers.Final)]
		internal Fp2 y;

		[Modifiers(Modifiers.Final)]
		internal bool infinity;

		internal volatile int[] millerLines;

		/// <summary>
		/// Comb table for this point, built once by combTable and published through the volatile
		/// field; two threads racing here each build a complete table and the last write wins.
		/// </summary>
		private volatile int[] combCache;

		/// <summary>
		/// Offsets of X, Y and Z inside a 48-int Jacobian point (POINT ints long).
		/// </summary>
		private const int X = 0;

		private const int Y = 16;

		private const int Z = 32;

		private const int POINT = 48;

		/// <summary>
		/// An affine table point is 32 ints (X, Y), and a comb entry is 64 ints: a point followed
		/// by its double.
		/// </summary>
		private const int AFFINE = 32;

		/// <summary>
		/// Size of the shared scratch buffer, and the offset where sum leaves its 48-int result.
		/// </summary>
		private const int SCRATCH = 428;

		private const int SUM = 214;

		private const int ENTRY = 64;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Fp2 B_TWIST;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ensureInitialized()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SM9G2Point multiply(BigInteger bi)
		{
			// Scalars are limited to the bit length of the group order N, so anything longer is
			// rejected rather than reduced.
			if (bi.signum() < 0 || bi.bitLength() > SM9Curve.N.bitLength())
			{
				StringBuilder stringBuilder = new StringBuilder().append("scalar must be non-negative and at most ")
				                                                 .append(SM9Curve.N.bitLength()).append(" bits");
				throw new IllegalArgumentException(stringBuilder.toString());
			}
			if (infinity || bi.signum() == 0)
			{
				return INFINITY;
			}
			int[] table;
			int[] blinded;
			SM9G2Point result;
			// Reference comparison: only the SM9Curve.P2 instance itself gets the cached comb
			// table; an equal but distinct point takes the ladder.
			if (this == SM9Curve.P2)
			{
				table = combTable();
				blinded = SM9Curve.blind(bi);
				// Every comb entry includes one copy of P, so each of the 64 columns adds P on top
				// of the scalar's bits; the blinded scalar is reduced by SM9Curve.COMB_OFFSET
				// before the walk.
				Nat.subFrom(blinded.Length, SM9Curve.COMB_OFFSET, blinded);
				result = comb(table, blinded);
				Arrays.clear(blinded);
			}
			else
			{
				blinded = SM9Curve.blind(bi);
				// 320 bits matches the comb's 64 columns of 5 rows, and the ladder treats the top
				// bit as set.
				result = ladder(blinded, 320);
				Arrays.clear(blinded);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			if (infinity)
			{
				string message = "SM9 G2 point at infinity has no uncompressed encoding";
				throw new IllegalStateException(message);
			}
			// Uncompressed form: one 0x04 byte, then 64 bytes of x and 64 bytes of y, 129 bytes in
			// all.
			byte[] encoded = new byte[129];
			encoded[0] = 4;
			fp2Bytes(x, encoded, 1);
			fp2Bytes(y, encoded, 65);
			return encoded;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SM9G2Point decode(byte[] barr)
		{
			// Infinity has no encoding, so any other length or prefix is refused.
			if (barr.Length != 129 || barr[0] != 4)
			{
				string message = "invalid SM9 G2 point encoding";
				throw new IllegalArgumentException(message);
			}
			// fp2FromBytes throws if either Fp half is not below q, before any curve check runs.
			SM9G2Point point = new SM9G2Point(fp2FromBytes(barr, 1), fp2FromBytes(barr, 65));
			if (!point.isOnCurve(B_TWIST))
			{
				string message2 = "SM9 G2 point not on the twist curve";
				throw new IllegalArgumentException(message2);
			}
			// Being on the curve is not enough: the twist has points outside the order-N subgroup,
			// and isInSubgroup rejects them.
			if (!point.isInSubgroup())
			{
				string message3 = "SM9 G2 point not in the order-N subgroup";
				throw new IllegalArgumentException(message3);
			}
			return point;
		}

		public virtual bool isInfinity()
		{
			return infinity;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SM9G2Point add(SM9G2Point smgp)
		{
			if (infinity)
			{
				return smgp;
			}
			if (smgp.infinity)
			{
				return this;
			}
			// Equal x means the points are equal or negatives; the chord formula would divide by
			// zero, so y1 + y2 = 0 gives infinity and otherwise the tangent is used.
			if (x.equals(smgp.x))
			{
				if (y.add(smgp.y).isZero())
				{
					return INFINITY;
				}
				return twice();
			}
			Fp2 slope = smgp.y.subtract(y).multiply(smgp.x.subtract(x).invert());
			Fp2 x3 = slope.square().subtract(x).subtract(smgp.x);
			Fp2 y3 = slope.multiply(x.subtract(x3)).subtract(y);
			return new SM9G2Point(x3, y3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SM9G2Point(Fp2 x, Fp2 y)
		{
			this.x = x;
			this.y = y;
			infinity = false;
		}

		/// <summary>
		/// Only used for INFINITY; the null coordinates are never read because every method checks
		/// infinity first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private SM9G2Point()
			: base()
		{
			x = null;
			y = null;
			infinity = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isInSubgroup()
		{
			if (infinity)
			{
				return true;
			}
			int[] tPlusOne = new int[48];
			int[] frob = new int[48];
			int[] temp = new int[48];
			int[] scratch = new int[428];
			// frob gets [t]P and tPlusOne gets [t+1]P, where t is the multiplier whose signed
			// digits are SM9Pairing.T_NAF; the point is accepted when [t+1]P + ψ([t]P) + ψ²([t]P)
			// equals 2·ψ³([t]P), with ψ the frobenius helper.
			multiplyByT(frob, tPlusOne, scratch);
			frobenius(frob, frob);
			// addAny is used because the two summands may be the same point, which add alone does
			// not handle.
			addAny(tPlusOne, frob, tPlusOne, temp, scratch);
			frobenius(frob, frob);
			addAny(tPlusOne, frob, tPlusOne, temp, scratch);
			frobenius(frob, frob);
			twice(frob, frob, scratch);
			int same = samePoint(tPlusOne, frob, scratch);
			Arrays.clear(tPlusOne);
			Arrays.clear(frob);
			Arrays.clear(temp);
			Arrays.clear(scratch);
			return same != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int[] combTable()
		{
			// Entry e holds P + Σ 2^(64b)·P over the set bits b of e, with its double in the
			// entry's second half; for example entry 3 is P + P + 2^64·P.
			int[] table = combCache;
			if (table == null)
			{
				table = new int[2048];
				int[] acc = new int[48];
				int[] sumPoint = new int[48];
				int[] doubled = new int[48];
				int[] scratch = new int[428];
				ByteCodeHelper.arraycopy_primitive_4(x.limbs, 0, table, 0, 16);
				ByteCodeHelper.arraycopy_primitive_4(y.limbs, 0, table, 16, 16);
				ByteCodeHelper.arraycopy_primitive_4(table, 0, acc, 0, 32);
				ByteCodeHelper.arraycopy_primitive_4(Fp2.ONE.limbs, 0, acc, 32, 16);
				// Row i doubles acc 64 more times, so acc is 2^(64i)·P, then adds it to each of
				// the 2^i entries already built to fill entries 2^i … 2^(i+1)−1.
				for (int i = 0; i < 5; i++)
				{
					if (i > 0)
					{
						for (int j = 0; j < 64; j++)
						{
							twice(acc, acc, scratch);
						}
					}
					for (int j = 0; j < 1 << i; j++)
					{
						// At i = 0 acc equals entry 0, so addAffine detects equal points and
						// returns the double: entry 1 becomes 2P.
						addAffine(acc, table, j * 64, sumPoint, doubled, scratch);
						publicAffine(sumPoint, table, ((1 << i) + j) * 64, scratch);
						twice(sumPoint, sumPoint, scratch);
						publicAffine(sumPoint, table, ((1 << i) + j) * 64 + 32, scratch);
					}
				}
				// Entry 0's second half is never written by the loop, so it is filled from entry
				// 1's first half, which is 2P, the double of P.
				ByteCodeHelper.arraycopy_primitive_4(table, 64, table, 32, 32);
				combCache = table;
				// Ensures the table contents are visible before other threads can read the
				// published reference.
				System.Threading.Thread.MemoryBarrier();
			}
			return table;
		}

		/// <summary>
		/// Returns 1 when all 16 Z limbs are zero and 0 otherwise, without branching: bits = 0
		/// gives (0 &gt;&gt; 31) + 1 = 1, while bits = 5 gives (5 | −5) negative, &gt;&gt; 31 = −1,
		/// + 1 = 0.
		/// </summary>
		private static int atInfinity(int[] a)
		{
			int bits = 0;
			for (int i = 32; i < 48; i++)
			{
				bits |= a[i];
			}
			return ((bits | -bits) >> 31) + 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void representative(int[] r)
		{
			// A random nonzero z gives a fresh Jacobian form (x·z², y·z³, z) of the same affine
			// point on every call.
			Fp2 z = Fp2.randomNonZero();
			Fp2 z2 = z.square();
			ByteCodeHelper.arraycopy_primitive_4(x.multiply(z2).limbs, 0, r, 0, 16);
			ByteCodeHelper.arraycopy_primitive_4(y.multiply(z2.multiply(z)).limbs, 0, r, 16, 16);
			ByteCodeHelper.arraycopy_primitive_4(z.limbs, 0, r, 32, 16);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void lookup(int[] table, int size, int column, int selector, int[] result)
		{
			// Reads every entry and keeps only the one whose index equals column, so the memory
			// access pattern does not depend on column; size must be a power of two.
			Nat.zero(64, result);
			for (int i = 0; i < size; i++)
			{
				// selector only rotates the scan order, for example selector 5 with size 32 visits
				// 5, 6 … 31, 0 … 4.
				int index = selector + i & size - 1;
				int offset = index * 64;
				// index == column gives (0 − 1) >> 31 = −1, an all-ones mask; any other index
				// gives a non-negative difference and mask 0.
				int mask = (index ^ column) - 1 >> 31;
				for (int j = 0; j < 64; j++)
				{
					result[j] ^= (result[j] ^ table[offset + j]) & mask;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ladder(int[] k, int bits, int[] rx0, int[] rx1, int[] scratch)
		{
			representative(rx0);
			twice(rx0, rx1, scratch);
			int swap = 0;
			// A swap is applied only when consecutive bits differ. For k = 101b and bits = 3: bit
			// 1 = 0 gives (2P, 3P); bit 0 = 1 swaps, then gives 6P and 5P, and the final swap
			// leaves 5P in rx0.
			for (int bit = bits - 2; bit >= 0; bit--)
			{
				int kbit = k[bit >> 5] >> (bit & 0x1F) & 1;
				swap ^= kbit;
				Fp.cswap(swap, rx0, rx1);
				swap = kbit;
				add(rx0, rx1, rx1, scratch);
				twice(rx0, rx0, scratch);
			}
			Fp.cswap(swap, rx0, rx1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void frobenius(int[] x, int[] r)
		{
			Fp2.conj(x, 0, r, 0);
			Fp2.mulFp(r, 0, SM9Pairing.FROB1_X.limbs, 0, r, 0);
			Fp2.conj(x, 16, r, 16);
			Fp2.mulFp(r, 16, SM9Pairing.FROB1_Y.limbs, 0, r, 16);
			Fp2.conj(x, 32, r, 32);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int sum(int[] x1, int[] table2, int column2, int[] scratch)
		{
			int size = 16;
			int wideSize = size + 1;
			int half = 8;
			int wide0 = 0;
			int wide1 = wide0 + 2 * wideSize;
			int wide2 = wide1 + 2 * wideSize;
			int t0 = wide2 + 2 * wideSize;
			int t1 = t0 + size;
			int t2 = t1 + size;
			int t3 = t2 + size;
			int t4 = t3 + size;
			int t5 = t4 + size;
			int t6 = t5 + size;
			int combined = 262;
			int work = combined + wideSize;
			Fp2.sqr(x1, 32, scratch, t0, scratch, work);
			Fp2.mul(table2, column2 + 0, scratch, t0, scratch, t1, scratch, work);
			Fp2.sub(scratch, t1, x1, 0, scratch, t1);
			Fp2.mul(table2, column2 + 16, x1, 32, scratch, t2, scratch, work);
			Fp2.mul(scratch, t2, scratch, t0, scratch, t2, scratch, work);
			Fp2.sub(scratch, t2, x1, 16, scratch, t2);
			Fp2.sqr(scratch, t1, scratch, t3, scratch, work);
			Fp2.mulWide(scratch, t1, scratch, t3, scratch, wide0, scratch, work);
			Fp.reduceWide(scratch, wide0, scratch, t4);
			Fp.reduceWide(scratch, wide0 + wideSize, scratch, t4 + half);
			Fp2.mulWide(x1, 0, scratch, t3, scratch, wide1, scratch, work);
			Fp.reduceWide(scratch, wide1, scratch, t5);
			Fp.reduceWide(scratch, wide1 + wideSize, scratch, t5 + half);
			Fp2.sqrWide(scratch, t2, scratch, wide2, scratch, work);
			int i = 0;
			while (i < 2)
			{
				// Each Fp half of the wide products is combined and reduced on its own, 17 ints
				// per half and 8 limbs per reduced result.
				Fp.combine(scratch, wide2 + (i * wideSize), 1L, wide0 + (i * wideSize), -1L, wide1 + (i * wideSize), -2L, scratch, combined);
				Fp.reduceWide(scratch, combined, scratch, 214 + i * half);
				i++;
			}
			Fp2.sub(scratch, t5, scratch, 214, scratch, t6);
			Fp2.mulWide(scratch, t2, scratch, t6, scratch, wide2, scratch, work);
			Fp2.mulWide(x1, 16, scratch, t4, scratch, wide0, scratch, work);
			i = 0;
			while (i < 2)
			{
				Fp.combine(scratch, wide2 + (i * wideSize), 1L, wide0 + (i * wideSize), -1L, scratch, combined);
				Fp.reduceWide(scratch, combined, scratch, 230 + i * half);
				i++;
			}
			Fp2.mul(x1, 32, scratch, t1, scratch, 246, scratch, work);
			// Returns 1 when H and R are both zero, meaning x1 equals the table point and the
			// formula's result must be replaced by a doubling.
			return Fp2.zeroBit(scratch, t1) & Fp2.zeroBit(scratch, t2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void publicAffine(int[] p, int[] t, int to, int[] scratch)
		{
			int norm = 0;
			int zInv = 16;
			int zInv2 = 32;
			int work = 48;
			// The two squares are added as a² + b² + b², giving the norm with a single Fp
			// inversion.
			Fp.sqr(p, 32, scratch, norm);
			Fp.sqr(p, 40, scratch, zInv);
			Fp.add(scratch, norm, scratch, zInv, scratch, norm);
			Fp.add(scratch, norm, scratch, zInv, scratch, norm);
			Fp.inv(scratch, norm, scratch, norm);
			Fp2.conj(p, 32, scratch, zInv);
			Fp2.mulFp(scratch, zInv, scratch, norm, scratch, zInv);
			Fp2.sqr(scratch, zInv, scratch, zInv2, scratch, work);
			Fp2.mul(p, 0, scratch, zInv2, t, to, scratch, work);
			Fp2.mul(scratch, zInv2, scratch, zInv, scratch, zInv2, scratch, work);
			Fp2.mul(p, 16, scratch, zInv2, t, to + 16, scratch, work);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void addAffine(int[] x1, int[] table2, int column2, int[] p1p2, int[] x2p, int[] scratch)
		{
			twice(x1, x2p, scratch);
			int same = sum(x1, table2, column2, scratch);
			int inf = atInfinity(x1);
			// If x1 is at infinity, the result is the table point itself with Z = 1.
			Nat.cmov(48, same, x2p, 0, scratch, 214);
			Nat.cmov(32, inf, table2, column2, scratch, 214);
			Nat.cmov(16, inf, Fp2.ONE.limbs, 0, scratch, 246);
			ByteCodeHelper.arraycopy_primitive_4(scratch, 214, p1p2, 0, 48);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int samePoint(int[] p1p2, int[] x2p, int[] scratch)
		{
			int z1z1 = 0;
			int z2z2 = 16;
			int u1 = 32;
			int u2 = 48;
			int work = 64;
			Fp2.sqr(p1p2, 32, scratch, z1z1, scratch, work);
			Fp2.sqr(x2p, 32, scratch, z2z2, scratch, work);
			Fp2.mul(p1p2, 0, scratch, z2z2, scratch, u1, scratch, work);
			Fp2.mul(x2p, 0, scratch, z1z1, scratch, u2, scratch, work);
			Fp2.sub(scratch, u1, scratch, u2, scratch, u1);
			int sameX = Fp2.zeroBit(scratch, u1);
			Fp2.mul(scratch, z1z1, p1p2, 32, scratch, z1z1, scratch, work);
			Fp2.mul(scratch, z2z2, x2p, 32, scratch, z2z2, scratch, work);
			Fp2.mul(p1p2, 16, scratch, z2z2, scratch, u1, scratch, work);
			Fp2.mul(x2p, 16, scratch, z1z1, scratch, u2, scratch, work);
			Fp2.sub(scratch, u1, scratch, u2, scratch, u1);
			int sameY = Fp2.zeroBit(scratch, u1);
			int inf1 = atInfinity(p1p2);
			int inf2 = atInfinity(x2p);
			int finite = (inf1 | inf2) ^ 1;
			return (sameX & sameY & finite) | (inf1 & inf2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void multiplyByT(int[] r, int[] r2, int[] scratch)
		{
			// Signed-digit double-and-add from the top digit down, starting from P, so the top
			// digit is taken as 1.
			byte[] tNAF = SM9Pairing.T_NAF;
			int[] p = new int[48];
			int[] negP = new int[48];
			representative(p);
			ByteCodeHelper.arraycopy_primitive_4(p, 0, negP, 0, 48);
			Fp2.neg(p, 16, negP, 16);
			ByteCodeHelper.arraycopy_primitive_4(p, 0, r, 0, 48);
			for (int i = tNAF.Length - 2; i >= 0; i--)
			{
				twice(r, r, scratch);
				if (tNAF[i] != 0)
				{
					// Digits are stored as bytes, so −1 arrives as 255; casting to sbyte recovers
					// the sign and picks −P, which is P with Y negated.
					add(r, ((sbyte)tNAF[i] <= 0) ? negP : p, r, scratch);
				}
			}
			// r2 receives [t]P + P, the [t+1]P used by isInSubgroup.
			add(r, p, r2, scratch);
			Arrays.clear(p);
			Arrays.clear(negP);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void twice(int[] p0, int[] p2, int[] scratch)
		{
			int size = 16;
			int wideSize = size + 1;
			int half = 8;
			int wide0 = 0;
			int wide1 = wide0 + 2 * wideSize;
			int wide2 = wide1 + 2 * wideSize;
			int wide3 = wide2 + 2 * wideSize;
			int t0 = wide3 + 2 * wideSize;
			int t1 = t0 + size;
			int t2 = t1 + size;
			int t3 = t2 + size;
			int t4 = t3 + size;
			int t5 = t4 + size;
			int combined = t5 + size;
			int work = combined + wideSize;

			Fp2.sqrWide(p0, 0, scratch, wide0, scratch, work);
			Fp2.sqr(p0, 16, scratch, t0, scratch, work);
			Fp2.sqrWide(scratch, t0, scratch, wide1, scratch, work);
			Fp2.add(p0, 0, scratch, t0, scratch, t1);
			Fp2.sqrWide(scratch, t1, scratch, wide2, scratch, work);
			int i = 0;
			while (i < 2)
			{
				// The doubled squares and the 3X² sum are formed on unreduced wide values, then
				// reduced once per Fp half.
				Fp.combine(
					scratch, wide2 + i * wideSize, 2L, wide0 + i * wideSize, -2L, wide1 + i * wideSize, -2L, scratch, wide3 + i * wideSize);
				Fp.combine(scratch, wide0 + i * wideSize, 3L, scratch, combined);
				Fp.reduceWide(scratch, combined, scratch, t3 + i * half);
				i++;
			}
			Fp.reduceWide(scratch, wide3, scratch, t2);
			Fp.reduceWide(scratch, wide3 + wideSize, scratch, t2 + half);
			Fp2.add(p0, 16, p0, 16, scratch, t4);
			// Each output coordinate is written only after the last read of the same input
			// coordinate, so p0 and p2 may be the same array.
			Fp2.mul(scratch, t4, p0, 32, p2, 32, scratch, work);
			Fp2.sqrWide(scratch, t3, scratch, wide2, scratch, work);
			i = 0;
			while (i < 2)
			{
				Fp.combine(scratch, wide2 + i * wideSize, 1L, wide3 + i * wideSize, -2L, scratch, combined);
				Fp.reduceWide(scratch, combined, p2, 0 + i * half);
				i++;
			}
			Fp2.sub(scratch, t2, p2, 0, scratch, t5);
			Fp2.mulWide(scratch, t3, scratch, t5, scratch, wide0, scratch, work);
			i = 0;
			while (i < 2)
			{
				Fp.combine(scratch, wide0 + i * wideSize, 1L, wide1 + i * wideSize, -8L, scratch, combined);
				Fp.reduceWide(scratch, combined, p2, 16 + i * half);
				i++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void add(int[] x1, int[] x2, int[] x3, int[] scratch)
		{
			int size = 16;
			int wideSize = size + 1;
			int half = 8;
			int wide0 = 0;
			int wide1 = wide0 + 2 * wideSize;
			int wide2 = wide1 + 2 * wideSize;
			int t0 = wide2 + 2 * wideSize;
			int t1 = t0 + size;
			int t2 = t1 + size;
			int t3 = t2 + size;
			int t4 = t3 + size;
			int t5 = t4 + size;
			int t6 = t5 + size;
			int t7 = t6 + size;
			int t8 = t7 + size;
			int t9 = t8 + size;
			int result = t9 + size;
			int combined = result + 48;
			int work = combined + wideSize;
			Fp2.sqr(x1, 32, scratch, t0, scratch, work);
			Fp2.sqr(x2, 32, scratch, t1, scratch, work);
			Fp2.mul(x1, 0, scratch, t1, scratch, t2, scratch, work);
			Fp2.mul(x1, 16, x2, 32, scratch, t3, scratch, work);
			Fp2.mul(scratch, t3, scratch, t1, scratch, t3, scratch, work);
			Fp2.mul(x2, 0, scratch, t0, scratch, t4, scratch, work);
			Fp2.sub(scratch, t4, scratch, t2, scratch, t4);
			Fp2.mul(x2, 16, x1, 32, scratch, t5, scratch, work);
			Fp2.mul(scratch, t5, scratch, t0, scratch, t5, scratch, work);
			Fp2.sub(scratch, t5, scratch, t3, scratch, t5);
			Fp2.sqr(scratch, t4, scratch, t6, scratch, work);
			Fp2.mulWide(scratch, t4, scratch, t6, scratch, wide0, scratch, work);
			Fp.reduceWide(scratch, wide0, scratch, t7);
			Fp.reduceWide(scratch, wide0 + wideSize, scratch, t7 + half);
			Fp2.mulWide(scratch, t2, scratch, t6, scratch, wide1, scratch, work);
			Fp.reduceWide(scratch, wide1, scratch, t8);
			Fp.reduceWide(scratch, wide1 + wideSize, scratch, t8 + half);
			Fp2.sqrWide(scratch, t5, scratch, wide2, scratch, work);
			int i = 0;
			while (i < 2)
			{
				Fp.combine(
					scratch, wide2 + (i * wideSize), 1L, wide0 + (i * wideSize), -1L, wide1 + (i * wideSize), -2L, scratch, combined);
				Fp.reduceWide(scratch, combined, scratch, result + 0 + i * half);
				i++;
			}
			Fp2.sub(scratch, t8, scratch, result + 0, scratch, t9);
			Fp2.mulWide(scratch, t5, scratch, t9, scratch, wide2, scratch, work);
			Fp2.mulWide(scratch, t3, scratch, t7, scratch, wide0, scratch, work);
			i = 0;
			while (i < 2)
			{
				Fp.combine(scratch, wide2 + (i * wideSize), 1L, wide0 + (i * wideSize), -1L, scratch, combined);
				Fp.reduceWide(scratch, combined, scratch, result + 16 + i * half);
				i++;
			}
			Fp2.mul(x1, 32, x2, 32, scratch, result + 32, scratch, work);
			Fp2.mul(scratch, result + 32, scratch, t4, scratch, result + 32, scratch, work);
			int inf1 = atInfinity(x1);
			int inf2 = atInfinity(x2);
			// Infinity inputs are handled by masked copies: if x2 is at infinity the result is x1,
			// and if x1 is at infinity it is x2. The result goes to x3 last, so x3 may alias an
			// input.
			Nat.cmov(48, inf2, x1, 0, scratch, result);
			Nat.cmov(48, inf1, x2, 0, scratch, result);
			ByteCodeHelper.arraycopy_primitive_4(scratch, result, x3, 0, 48);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void addEntry(int[] p, int[] table, int[] r, int[] scratch)
		{
			int same = sum(p, table, 0, scratch);
			int inf = atInfinity(p);
			Nat.cmov(32, same, table, 32, scratch, 214);
			Nat.cmov(32, inf, table, 0, scratch, 214);
			Nat.cmov(16, same | inf, Fp2.ONE.limbs, 0, scratch, 246);
			ByteCodeHelper.arraycopy_primitive_4(scratch, 214, r, 0, 48);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void addAny(int[] p1, int[] p2, int[] r, int[] t, int[] scratch)
		{
			// Computes both the double and the sum every time and keeps the double only when
			// samePoint says the inputs are equal, so the work done does not depend on that test.
			int mask = samePoint(p1, p2, scratch);
			twice(p1, t, scratch);
			add(p1, p2, r, scratch);
			Nat.cmov(48, mask, t, 0, r, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool isOnCurve(Fp2 b)
		{
			if (infinity)
			{
				return true;
			}
			// Affine check of y² = x³ + b; callers pass the curve constant, as decode does with
			// B_TWIST.
			return y.square().equals(x.square().multiply(x).add(b));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void fp2Bytes(Fp2 v, byte[] r, int o)
		{
			// Each Fp half is 32 bytes; limbs 8–15 are written first and limbs 0–7 second, and
			// fp2FromBytes reads them in the same order.
			Fp.encode(v.limbs, 8, r, o);
			Fp.encode(v.limbs, 0, r, o + 16 + 16);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Fp2 fp2FromBytes(byte[] b, int o)
		{
			int[] limbs = new int[16];
			// The non-short-circuit & decodes both halves before either result is tested.
			if (!(Fp.decode(b, o, limbs, 8) & Fp.decode(b, o + 16 + 16, limbs, 0)))
			{
				string message = "SM9 G2 point coordinate is not reduced modulo q";
				throw new IllegalArgumentException(message);
			}
			return new Fp2(limbs);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual SM9G2Point twice()
		{
			// A point with y = 0 has a vertical tangent, so its double is infinity.
			if (infinity || y.isZero())
			{
				return INFINITY;
			}
			Fp2 xx = x.square();
			Fp2 threeXX = xx.add(xx).add(xx);
			Fp2 twoY = y.add(y);
			Fp2 slope = threeXX.multiply(twoY.invert());
			Fp2 x3 = slope.square().subtract(x).subtract(x);
			Fp2 y3 = slope.multiply(x.subtract(x3)).subtract(y);
			return new SM9G2Point(x3, y3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static SM9G2Point affine(int[] p)
		{
			// Converts a Jacobian array back to an immutable point, returning the shared INFINITY
			// when Z is zero.
			Fp2.ensureInitialized();
			Fp2 z = new Fp2(Arrays.copyOfRange(p, 32, 48));
			if (z.isZero())
			{
				return INFINITY;
			}
			Fp2 zInv = z.invert();
			Fp2 zInv2 = zInv.square();
			Fp2.ensureInitialized();
			Fp2 x = new Fp2(Arrays.copyOfRange(p, 0, 16)).multiply(zInv2);
			Fp2.ensureInitialized();
			Fp2 y = new Fp2(Arrays.copyOfRange(p, 16, 32)).multiply(zInv2.multiply(zInv));
			return new SM9G2Point(x, y);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SM9G2Point ladder(int[] k, int bits)
		{
			int[] rx0 = new int[48];
			int[] rx1 = new int[48];
			int[] scratch = new int[428];
			// Allocates the ladder buffers and clears them once the affine result is built.
			ladder(k, bits, rx0, rx1, scratch);
			SM9G2Point result = affine(rx0);
			Arrays.clear(rx0);
			Arrays.clear(rx1);
			Arrays.clear(scratch);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static SM9G2Point comb(int[] table, int[] k)
		{
			int[] scratch = new int[428];
			// Multiplying each table x by z² and y by z³ gives the table points a shared hidden Z
			// = z, so the comb runs on masked coordinates that differ on every call.
			int[] z = Fp2.randomNonZero().limbs;
			int[] z2 = new int[16];
			int[] z3 = new int[16];
			Fp2.sqr(z, 0, z2, 0, scratch, 0);
			Fp2.mul(z2, 0, z, 0, z3, 0, scratch, 0);
			int[] masked = new int[table.Length];
			for (int i = 0; i < masked.Length; i += 32)
			{
				Fp2.mul(table, i + 0, z2, 0, masked, i + 0, scratch, 0);
				Fp2.mul(table, i + 16, z3, 0, masked, i + 16, scratch, 0);
			}
			byte[] noise = new byte[64];
			// Random bytes pick the scan start for each column's constant-time lookup.
			CryptoServicesRegistrar.getSecureRandom().nextBytes(noise);
			int[] acc = new int[48];
			int[] entry = new int[64];
			// Starts from the top column with Z = 1, then for columns 62 down to 0 doubles and
			// adds the looked-up entry.
			lookup(masked, 32, SM9Curve.combColumn(k, 63), noise[63], entry);
			ByteCodeHelper.arraycopy_primitive_4(entry, 0, acc, 0, 32);
			ByteCodeHelper.arraycopy_primitive_4(Fp2.ONE.limbs, 0, acc, 32, 16);
			for (int column = 62; column >= 0; column--)
			{
				twice(acc, acc, scratch);
				lookup(masked, 32, SM9Curve.combColumn(k, column), noise[column], entry);
				addEntry(acc, entry, acc, scratch);
			}
			// Multiplying Z by the mask z turns the accumulator back into the coordinates of the
			// unmasked points.
			Fp2.mul(acc, 32, z, 0, acc, 32, scratch, 0);
			SM9G2Point result = affine(acc);
			Arrays.clear(z);
			Arrays.clear(z2);
			Arrays.clear(z3);
			Arrays.clear(noise);
			Arrays.clear(masked);
			Arrays.clear(acc);
			Arrays.clear(entry);
			Arrays.clear(scratch);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (!(obj is SM9G2Point))
			{
				return false;
			}
			SM9G2Point other = (SM9G2Point)obj;
			// Infinity equals only infinity, which also keeps the null coordinates of INFINITY
			// from being read.
			if (infinity || other.infinity)
			{
				return infinity == other.infinity;
			}
			return x.equals(other.x) && y.equals(other.y);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			if (!infinity)
			{
				// Infinity hashes to 0; finite points hash their affine coordinates, in line with
				// equals.
				return x.hashCode() ^ y.hashCode() * 31;
			}
			return 0;
		}

		static SM9G2Point()
		{
			// B_TWIST is the Fp2 value built from the pair (0, 5) and is the curve constant decode
			// checks against.
			INFINITY = new SM9G2Point();
			Fp2.ensureInitialized();
			B_TWIST = new Fp2(BigInteger.ZERO, BigInteger.valueOf(5L));
		}
	}
}
