/*
 * Computes scalar multiples of points, and sums of two such multiples, on the SM9 G1 curve with a
 * fixed-base comb. A 32-entry table per base point is built once by makeCombTable and cached on
 * the curve under PRECOMP_NAME through CombTableCallback. Each public comb adjusts the blinded
 * scalar and passes the tables to the array-based comb. That comb rescales the tables by a random
 * λ, runs 64 columns of doubling plus a masked lookup-and-add per table, then turns the Jacobian
 * result back into an ECPoint with toPoint. Field elements are 8 ints, Jacobian points 24 ints,
 * and one shared scratch array of SCRATCH ints is passed between the helpers.
 */
using System.Runtime.CompilerServices;
namespace org.bouncycastle.math.ec.sm9;

using java.math;

using org.bouncycastle.crypto;
using org.bouncycastle.util;
using org.bouncycastle.math.ec;
using org.bouncycastle.math.raw;
using System;


internal sealed class SM9G1Multiplier
{
    /// <summary>
    /// Word offsets of X, Y and Z inside a 24-int Jacobian point; X/Z² and Y/Z³ are the affine
    /// coordinates.
    /// </summary>
    private const int X = 0, Y = 8, Z = 16;
    private const int POINT = 24;

    /// <summary>
    /// An affine point is x then y, 16 ints; SCRATCH is exactly twice's largest offset, W = 116
    /// plus a 17-int wide value.
    /// </summary>
    private const int AFFINE = 16;
    private const int SCRATCH = 133;

    /// <summary>
    /// Offset in the scratch array where sum writes its 24-int result and where addAffine and
    /// addEntry pick their output.
    /// </summary>
    private const int SUM = 90;
    /// <summary>
    /// A table entry is an affine point followed by its affine double, so 32 entries fill 1024
    /// ints.
    /// </summary>
    private const int ENTRY = 32;

    internal const string PRECOMP_NAME = "bc_sm9_g1_comb";

    [MethodImpl(MethodImplOptions.NoInlining)]
    private SM9G1Multiplier()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static ECPoint comb(ECPoint a, BigInteger b)
    {
        ECCurve c = a.getCurve();
        // An infinite base or a zero scalar returns infinity before any table is built or cached.
        if (a.isInfinity() || b.signum() == 0)
        {
            return c.getInfinity();
        }

        int[] d = combTable(a);
        int[] e = SM9Curve.blind(b);

        // The table entries built by makeCombTable each carry one extra copy of the base point on
        // top of their bit combination, and the scalar has SM9Curve.COMB_OFFSET subtracted in
        // place before its columns are read.
        Nat.subFrom(e.Length, SM9Curve.COMB_OFFSET, e);

        ECPoint f = comb(c, d, e);

        Arrays.clear(e);

        return f;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static ECPoint comb(ECPoint a, BigInteger b, ECPoint c, BigInteger d)
    {
        // If either term is trivial the other term goes through the single-point comb, so the
        // two-table path always gets two nontrivial inputs.
        if (a.isInfinity() || b.signum() == 0)
        {
            return comb(c, d);
        }
        if (c.isInfinity() || d.signum() == 0)
        {
            return comb(a, b);
        }

        int[] e = combTable(a);
        int[] f = combTable(c);
        int[] g = SM9Curve.blind(b);
        int[] h = SM9Curve.blind(d);

        Nat.subFrom(g.Length, SM9Curve.COMB_OFFSET, g);
        Nat.subFrom(h.Length, SM9Curve.COMB_OFFSET, h);

        // Both tables share one doubling per column, so the two products cost the same 63
        // doublings as a single one.
        ECPoint i = comb(a.getCurve(), new int[][] { e, f }, new int[][] { g, h });

        Arrays.clear(g);
        Arrays.clear(h);

        return i;
    }

    private static int zeroBit(int[] a, int b)
    {
        int c = 0;
        for (int d = 0; d < 8; ++d)
        {
            c |=  a[b + d];
        }

        // (c | -c) is negative for any nonzero c, so the shift gives -1 and the result is 0. It
        // gives 0 only for c = 0, and the result is then 1.
        return 1 + ((c | -c) >> 31);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void lookup(int[] a, int b, int c, int d, int e, int[] f)
    {
        Nat.zero(c, f);
        for (int g = 0; g < b; ++g)
        {
            // b must be a power of two for the mask to wrap. A random start e rotates the visiting
            // order, for example e = -3 with b = 32 starts at 29.
            int h = ((e + g)) & (b - 1);
            int i = h * c;
            // This is -1 only when h equals d, because 0 - 1 is negative while h ^ d - 1 is
            // otherwise nonnegative. Every entry is read, and if d is outside 0..b-1 the output
            // stays zero.
            int j = ((h ^ d) - 1) >> 31;

            for (int k = 0; k < c; ++k)
            {
                f[k] ^= ((f[k] ^ a[i + k]) & j);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void normalize(int[] a, int b, int[] c, int d, int[] e)
    {
        // Uses one field inversion for all b points. f[g] holds the product Z0·…·Zg, its last
        // value is inverted, and the loop peels it back so that e[8] gets 1/Zj and e[0] the
        // inverse of the product up to j-1.
        int[] f = new int[b * 8];
        Array.Copy(a, 16, f, 0, 8);
        for (int g = 1; g < b; ++g)
        {
            Fp.mul(f, (g - 1) * 8, a, g * POINT + 16, f, g * 8);
        }
        int h = 0;
        int i = 8;
        Fp.inv(f, (b - 1) * 8, e, h);
        for (int j = b - 1; j > 0; --j)
        {
            Fp.mul(e, h, f, (j - 1) * 8, e, i);
            Fp.mul(e, h, a, j * POINT + 16, e, h);

            affine(a, j * POINT, e, i, c, d + j * 16);
        }
        affine(a, 0, e, h, c, d);

        Arrays.clear(f);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void affine(int[] a, int b, int[] c, int d, int[] e, int f)
    {
        // Reads the inverse Z at c[d] and uses c[16] and c[24] for its square and cube, so callers
        // must keep those slots free.
        int g = 16;
        int h = POINT;
        Fp.sqr(c, d, c, g);
        Fp.mul(c, g, c, d, c, h);
        Fp.mul(a, b + 0, c, g, e, f + 0);
        Fp.mul(a, b + 8, c, h, e, f + 8);
    }

    /// <summary>
    /// Writes the affine point at a[b] into c as a Jacobian point (xλ², yλ³, λ) for a random
    /// nonzero λ; it stands for the same point.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void randomRepresentative(int[] a, int b, int[] c, int[] d)
    {
        int e = 0;

        Fp.randomNonZero(CryptoServicesRegistrar.getSecureRandom(), c, 16);
        Fp.sqr(c, 16, d, e);
        Fp.mul(a, b + 0, d, e, c, 0);
        Fp.mul(d, e, c, 16, d, e);
        Fp.mul(a, b + 8, d, e, c, 8);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static int sum(int[] a, int[] b, int c, int[] d)
    {
        // Mixed Jacobian-plus-affine addition. The temporaries sit at 0..89, the 24-int result at
        // SUM, and the wide y3 at 114..130.
        int wide = 17, single = 8;
        int t0 = 0;
        int t1 = t0 + wide;
        int ZZ = t1 + wide;
        int H = ZZ + single;
        int R = H + single;
        int HH = R + single;
        int HHH = HH + single;
        int V = HHH + single;
        int W = V + single;

        int t2 = 114;

        /* ZZ  = */ Fp.sqr(a, Z, d, ZZ);
        /* H   = */ Fp.mul(b, c + X, d, ZZ, d, H);
        /* H   = */ Fp.sub(d, H, a, X, d, H);
        /* R   = */ Fp.mul(b, c + Y, a, Z, d, R);
        /* R   = */ Fp.mul(d, R, d, ZZ, d, R);
        /* R   = */ Fp.sub(d, R, a, Y, d, R);
        /* HH  = */ Fp.sqr(d, H, d, HH);
        /* HHH = */ Fp.mul(d, H, d, HH, d, HHH);
        /* V   = */ Fp.mul(a, X, d, HH, d, V);
        /* x3  = */ Fp.sqr(d, R, d, SUM);
        /* x3  = */ Fp.sub(d, SUM, d, HHH, d, SUM);
        /* x3  = */ Fp.sub(d, SUM, d, V, d, SUM);
        /* x3  = */ Fp.sub(d, SUM, d, V, d, SUM);
        /* W   = */ Fp.sub(d, V, d, SUM, d, W);
        /* y3  = */ Fp.mulWide(d, R, d, W, d, t0);
        /* y3  = */ Fp.mulWide(a, Y, d, HHH, d, t1);
        /* y3  = */ Fp.combine(d, t0, +1, t1, -1, d, t2);
        /* y3  = */ Fp.reduceWide(d, t2, d, SUM + Y);
        /* z3  = */ Fp.mul(a, Z, d, H, d, SUM + Z);

        // Returns 1 when H and R are both zero, meaning the affine point equals the Jacobian one.
        // The addition formula breaks in that case, so callers swap in a doubling.
        return zeroBit(d, H) & zeroBit(d, R);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void addAffine(int[] a, int[] b, int c, int[] d, int[] e, int[] f)
    {
        // The double of a goes into e first, because sum then reuses f as scratch.
        twice(a, e, f);
        int sameX = sum(a, b, c, f);
        int isinf = zeroBit(a, 16);
        Nat.cmov(POINT, sameX, e, 0, f, SUM);
        // The infinity case is applied after the equal case, so an infinite a always yields b with
        // Z = 1.
        Nat.cmov( AFFINE, isinf, b, c, f, SUM);
        Nat.cmov(8, isinf, Fp.ONE, 0, f, SUM + Z);
        Array.Copy(f, SUM, d, 0, POINT);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void twice(int[] a, int[] b, int[] c)
    {
        // Jacobian doubling with M = 3X², which holds for curves with coefficient a = 0. All reads
        // of a happen before each write to b, so twice(r, r, tmp) works in place. A zero Y or Z
        // gives Z3 = 0.
        int wide = 17, single = 8;
        int XX = 0;
        int YYYY = XX + wide;
        int T = YYYY + wide;
        int Swide = T + wide;
        int YY = Swide + wide;
        int XpYY = YY + single;
        int S = XpYY + single;
        int M = S + single;
        int Y2 = M + single;
        int D = Y2 + single;
        int W = D + single;

        /* XX   = */ Fp.sqrWide(a, X, c, XX);
        /* YY   = */ Fp.sqr(a, Y, c, YY);
        /* YYYY = */ Fp.sqrWide(c, YY, c, YYYY);
        /* XpYY = */ Fp.add(a, X, c, YY, c, XpYY);
        /* T    = */ Fp.sqrWide(c, XpYY, c, T);
        /* S    = */ Fp.combine(c, T, +2, XX, -2, YYYY, -2, c, Swide);
        /* S    = */ Fp.reduceWide(c, Swide, c, S);
        /* M    = */ Fp.combine(c, XX, +3, c, W);
        /* M    = */ Fp.reduceWide(c, W, c, M);
        /* Y2   = */ Fp.add(a, Y, a, Y, c, Y2);
        /* Z3   = */ Fp.mul(c, Y2, a, Z, b, Z);
        /* X3   = */ Fp.sqrWide(c, M, c, T);
        /* X3   = */ Fp.combine(c, T, +1, Swide, -2, c, W);
        /* X3   = */ Fp.reduceWide(c, W, b, X);
        /* D    = */ Fp.sub(c, S, b, X, c, D);
        /* Y3   = */ Fp.mulWide(c, M, c, D, c, XX);
        /* Y3   = */ Fp.combine(c, XX, +1, YYYY, -8, c, W);
        /* Y3   = */ Fp.reduceWide(c, W, b, Y);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void addEntry(int[] a, int[] b, int[] c, int[] d)
    {
        int sameX = sum(a, b, 0, d);
        int isinf = zeroBit(a, 16);
        // For an equal point the entry's stored double replaces the sum; for an infinite
        // accumulator its first half is taken. Either way Z becomes 1.
        Nat.cmov(AFFINE, sameX, b, AFFINE, d, SUM);
        Nat.cmov(16, isinf, b, 0, d, SUM);
        Nat.cmov(8, sameX | isinf, Fp.ONE, 0, d, SUM + Z);
        Array.Copy(d, SUM, c, 0, POINT);
    }

    /// <summary>
    /// The curve's precompute returns the cached CombTable for this point or builds one through
    /// CombTableCallback.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static int[] combTable(ECPoint a) =>
        ((CombTable)a.getCurve().precompute(a, PRECOMP_NAME, new CombTableCallback(a))).table;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static int[] makeCombTable(ECPoint a)
    {
        int[] raffine = new int[1024];
        int[] r = new int[POINT];
        int[] representativeEntries = new int[768];
        int[] entry = new int[POINT];
        int[] half2 = new int[POINT];
        int[] tmp = new int[SCRATCH];

        affineCoordinates(a, raffine, 0);

        randomRepresentative(raffine, 0, r, tmp);

        // Round i doubles r a further 64 times, so it holds 2^(64i)·P. It adds r to entries
        // 0..2^i−1 and normalizes the sums into entries 2^i..2^(i+1)−1. Entry k thus holds P plus
        // 2^(64b)·P for each set bit b of k, for example entry 3 holds P + P + 2^64·P.
        for (int i = 0; i < 5; ++i)
        {
            if (i > 0)
            {
                for (int j = 0; j < 64; ++j)
                {
                    twice(r, r, tmp);
                }
            }

            for (int j = 0; j < (1 << i); ++j)
            {
                // In round 0 r represents P itself, so addAffine takes its doubling branch and
                // entry 1 becomes 2P.
                addAffine(r, raffine, j * ENTRY, entry, half2, tmp);
                Array.Copy(entry, 0, representativeEntries, (2 * j + 0) * POINT, POINT);
                twice(entry, entry, tmp);
                Array.Copy(entry, 0, representativeEntries, (2 * j + 1) * POINT, POINT);
            }

            normalize(representativeEntries, 2 << i, raffine, ((1 << i)) * ENTRY, tmp);
        }

        // Entry 0 got only P from affineCoordinates; entry 1's point, 2P, becomes its double half.
        Array.Copy(raffine, ENTRY, raffine, AFFINE, AFFINE);

        Arrays.clear(r);
        Arrays.clear(representativeEntries);
        Arrays.clear(entry);
        Arrays.clear(half2);
        Arrays.clear(tmp);

        return raffine;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void affineCoordinates(ECPoint a, int[] b, int c)
    {
        ECPoint d = a.normalize();
        byte[] e = new byte[32];

        d.getAffineXCoord().encodeTo(e, 0);
        Fp.decode(e, 0, b, c + 0);
        d.getAffineYCoord().encodeTo(e, 0);
        Fp.decode(e, 0, b, c + 8);

        Arrays.clear(e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static ECPoint comb(ECCurve a, int[] b, int[] c) => comb(a, new int[][] { b }, new int[][] { c });

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static ECPoint toPoint(ECCurve a, int[] b, int[] c)
    {
        if (zeroBit(b, 16) != 0)
        {
            return a.getInfinity();
        }

        int t0 = 0, t1 = 8, t2 = ENTRY;

        // Z is inverted as 1/(Z·μ) times μ with a random nonzero μ, and a zero Z has already
        // returned infinity.
        Fp.randomNonZero(CryptoServicesRegistrar.getSecureRandom(), c, t0);
        Fp.mul(b, 16, c, t0, c, t1);
        Fp.inv(c, t1, c, t1);
        Fp.mul(c, t1, c, t0, c, t1);
        affine(b, 0, c, t1, c, t2);

        // Each coordinate is encoded into 32 bytes and read back as an unsigned BigInteger.
        byte[] bytes = new byte[64];
        Fp.encode(c, t2 + 0, bytes, 0);
        Fp.encode(c, t2 + 8, bytes, ENTRY);
        ECPoint result = a.createPoint(new BigInteger(1, Arrays.copyOfRange(bytes, 0, ENTRY)), new BigInteger(1, Arrays.copyOfRange(bytes, ENTRY, 64)));

        Arrays.clear(bytes);

        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static ECPoint comb(ECCurve a, int[][] b, int[][] c)
    {
        int[] tmp = new int[SCRATCH];

        int[] d = new int[8];
        // λ, λ² and λ³ rescale every table coordinate. The addition and doubling formulas never
        // use the curve's constant term, so the work stays consistent, and multiplying Z by λ at
        // the end restores the true coordinates.
        Fp.randomNonZero(CryptoServicesRegistrar.getSecureRandom(), d, 0);
        int[] e = new int[8];
        Fp.sqr(d, 0, e, 0);
        int[] f = new int[8];
        Fp.mul(e, 0, d, 0, f, 0);

        // Convert each "secret" to a projective representative.
        int[][] g = new int[b.Length][];
        for (int i = 0; i < b.Length; ++i)
        {
            // The scaled copy goes into a new array, leaving the cached table unchanged; the step
            // of 16 covers both halves of each entry.
            g[i] = new int[b[i].Length];
            for (int j = 0; j < g[i].Length; j += 16)
            {
                Fp.mul(b[i], j + 0, e, 0, g[i], j + 0);
                Fp.mul(b[i], j + 8, f, 0, g[i], j + 8);
            }
        }

        byte[] bytes = new byte[b.Length * 64];
        // One random byte per table and column picks where each lookup starts its scan.
        CryptoServicesRegistrar.getSecureRandom().nextBytes(bytes);

        int[] r = new int[POINT];
        int[] half2 = new int[ENTRY];

        int cf = 63;
        {
            // Column 63 starts the accumulator directly, and Z = 1 here stands for the λ scaling.
            lookup(g[0], 32, 32, SM9Curve.combColumn(c[0], cf), (sbyte)bytes[cf], half2);
            Array.Copy(half2, 0, r, 0, 16);
            Array.Copy(Fp.ONE, 0, r, 16, 8);

            for (int i = 1; i < b.Length; ++i)
            {
                lookup(g[i], 32, 32, SM9Curve.combColumn(c[i], cf), (sbyte)bytes[(i * 64) + cf], half2);
                addEntry(r, half2, r, tmp);
            }

            // Each lower column doubles once and then adds the masked entry from every table.
            for (int j = cf - 1; j >= 0; --j)
            {
                twice(r, r, tmp);

                for (int i = 0; i < b.Length; ++i)
                {
                    lookup(g[i], 32, 32, SM9Curve.combColumn(c[i], j), (sbyte)bytes[(i * 64) + j], half2);
                    addEntry(r, half2, r, tmp);
                }
            }
        }

        // Multiplying Z by λ undoes the coordinate scaling before conversion.
        Fp.mul(r, 16, d, 0, r, 16);

        ECPoint o = toPoint(a, r, tmp);

        Arrays.clear(d);
        Arrays.clear(e);
        Arrays.clear(f);

        // The scaled tables, scalar-derived values and randomness are zeroed before return.
        for (int i = 0; i < g.Length; ++i)
        {
            Array.Clear(g[i], 0, g[i].Length);
        }

        Arrays.clear(bytes);
        Arrays.clear(r);
        Arrays.clear(half2);
        Arrays.clear(tmp);

        return o;
    }

    internal sealed class CombTable : PreCompInfo
    {
        internal readonly int[] table;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CombTable(int[] a)
        {
            table = a;
        }
    }

    internal class CombTableCallback : PreCompCallback
    {
        internal readonly ECPoint point;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CombTableCallback(ECPoint a)
        {
            this.point = a;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PreCompInfo precompute(PreCompInfo a)
        {
            // An existing CombTable is reused as is, and any other content is replaced by a
            // freshly built table.
            if (a is CombTable)
            {
                return a;
            }
            return new CombTable(makeCombTable(point));
        }
    }
}
