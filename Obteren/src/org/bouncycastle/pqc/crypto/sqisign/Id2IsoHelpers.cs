/*
 * Converts between quaternion data and 2x2 integer matrices that act on an elliptic-curve basis
 * modulo a power of two. A quaternion's four coordinates weight the identity and three
 * caller-supplied 2x2 matrices into one matrix. matrixApplicationEvenBasis then reduces that
 * matrix mod 2^d and applies its columns to the basis through EcBiLadder.biscalarMul.
 * kernelDlogsToIdealEven and idealToKernelDlogsEven move between a scalar pair and a
 * QuatLeftIdeal, throwing IllegalStateException when an inverse, a generator or a norm check
 * fails.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.bouncycastle.pqc.crypto.sqisign;
using static org.bouncycastle.pqc.crypto.sqisign.Ibz;

namespace org.bouncycastle.pqc.crypto.sqisign;

internal sealed class Id2IsoHelpers : Object
{
    /// <summary>
    /// Returns 0 without touching the basis when the scalar v2 from makePrimitive is even.
    /// Otherwise it forms v1[0]·I + v1[1]·f + v1[2]·g + v1[3]·h and scales every entry by v2; the
    /// identity term is added before the inner loop, so the scaling covers it too.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int endomorphismApplicationEvenBasis(EcBasis a,
        EcCurve b, aih c, int d, QuatLattice e, Ibz[][] f, Ibz[][] g,
        Ibz[][] h)
    {
        Ibz[] v1 = IbzVec.init4();
        Ibz v2 = new Ibz();
        QuatAlg.makePrimitive(v1, v2, c, e);
        if (!v2.v.testBit(0))
        {
            return 0;
        }
        Ibz[][] v3 = (Ibz[][])ByteCodeHelper.multianewarray(
            typeof(Ibz[][]).TypeHandle,
            [2, 2]);
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                v3[i][j] = new Ibz();
            }
        }
        Ibz v4 = new Ibz();
        for (int l = 0; l < 2; l++)
        {
            add(v3[l][l], v3[l][l], v1[0]);
            for (int k = 0; k < 2; k++)
            {
                mul(v4, f[l][k], v1[1]);
                add(v3[l][k], v3[l][k], v4);
                mul(v4, g[l][k], v1[2]);
                add(v3[l][k], v3[l][k], v4);
                mul(v4, h[l][k], v1[3]);
                add(v3[l][k], v3[l][k], v4);
                mul(v3[l][k], v3[l][k], v2);
            }
        }
        return matrixApplicationEvenBasis(a, b, v3, d);
    }

    /// <summary>
    /// Reduces each entry of c mod 2^d in place, which changes the caller's matrix. The images use
    /// the snapshot v2 of the original basis, because a.P is overwritten before a.Q is computed.
    /// PmQ takes column 0 minus column 1 mod 2^d, and only the result of the third biscalarMul is
    /// returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int matrixApplicationEvenBasis(EcBasis a,
        EcCurve b, Ibz[][] c, int d)
    {
        java.math.BigInteger v1 = java.math.BigInteger.ONE
            .shiftLeft(d);
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                c[i][j].v = c[i][j].v.mod(v1);
            }
        }
        EcBasis v2 = new EcBasis();
        EcBasis.copy(v2, a);
        EcBiLadder.biscalarMul(a.P, c[0][0].v, c[1][0].v, d, v2, b);
        EcBiLadder.biscalarMul(a.Q, c[0][1].v, c[1][1].v, d, v2, b);
        java.math.BigInteger v3 = c[0][0]
            .v.subtract(c[0][1].v)
            .mod(v1);
        java.math.BigInteger v4 = c[1][0]
            .v.subtract(c[1][1].v)
            .mod(v1);
        return EcBiLadder.biscalarMul(a.PmQ, v3, v4, d, v2, b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Id2IsoHelpers()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int ecBiscalarMulIbzVec(
        EcPoint a, Ibz[] b, int c, EcBasis d, EcCurve e)
    {
        return EcBiLadder.biscalarMul(a, b[0].v, b[1].v, c, d, e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void kernelDlogsToIdealEven(
        QuatLeftIdeal a, Ibz[] b, int c,
        Ibz[][] d, Ibz[][] e, Ibz[][] f,
        QuatLattice g, QuatAlg h, Ibz i, int j)
    {
        Ibz v1 = new Ibz();
        // The modulus is i when c equals j and 2^c otherwise; it bounds the matrix entries and the
        // inverse, and it is the norm the ideal must have.
        if (c == j)
        {
            copy(v1, i);
        }
        else
        {
            v1.v = java.math.BigInteger.ONE.shiftLeft(c);
        }
        Ibz[] v2 = IbzVec.init4();
        Ibz[][] v3 = IbzMat.init2x2();
        copy(v3[0][0], b[0]);
        copy(v3[1][0], b[1]);
        Ibz[] v4 = new Ibz[2];
        v4[0] = new Ibz();
        v4[1] = new Ibz();
        IbzMat.eval2x2(v4, e, b);
        copy(v3[0][1], v4[0]);
        copy(v3[1][1], v4[1]);
        IbzMat.eval2x2(v4, f, b);
        add(v3[0][1], v3[0][1], v4[0]);
        add(v3[1][1], v3[1][1], v4[1]);
        v3[0][1].v = v3[0][1].v.mod(v1.v);
        v3[1][1].v = v3[1][1].v.mod(v1.v);
        Ibz[][] v5 = IbzMat.init2x2();
        // Column 0 of v3 is b and column 1 is (e + f)·b reduced mod v1; if v3 has no inverse mod
        // v1, an IllegalStateException is thrown.
        int v6 = IbzMat.invMod2x2(v5, v3, v1);
        if (v6 != 1)
        {
            string v7 = "kernelDlogsToIdealEven: 2x2 matrix not invertible mod 2^f";
            throw new java.lang.IllegalStateException(v7);
        }
        IbzMat.eval2x2(v4, d, b);
        IbzMat.eval2x2(v4, v5, v4);
        // Builds the quaternion with denominator 2 and numerators (2·v4[0] + v4[1], -2, 2·v4[1],
        // v4[1]), where v4 is the inverse of v3 times d·b. For v4 = (3, 5) the numerators are (11,
        // -2, 10, 5).
        aih v8 = new aih();
        @set(v8.snd, 2L);
        add(v8.sne[0], v4[0], v4[0]);
        @set(v8.sne[1], -2L);
        add(v8.sne[2], v4[1], v4[1]);
        copy(v8.sne[3], v4[1]);
        add(v8.sne[0], v8.sne[0], v4[1]);
        QuatLeftIdeal.create(a, v8, v1, g, h);
        if (cmp(a.sng, v1) != 0)
        {
            string v9 = new java.lang.StringBuilder()
                .append("kernelDlogsToIdealEven: norm mismatch — expected 2^")
                .append(c)
                .append(", got ")
                .append((object)a.sng.v)
                .toString();
            throw new java.lang.IllegalStateException(v9);
        }
        @set(v2[0], 0L);
    }

    /// <summary>
    /// Takes a generator of the ideal, conjugates it in place, and maps its O0 coordinates to
    /// v4[0]·I + v4[1]·c + v4[2]·d + v4[3]·e with no scaling. a receives column 0 reduced mod the
    /// ideal's sng; if the gcd of that pair is even, column 1 is used instead, so (2, 4) mod 8 has
    /// gcd 2 and falls back.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void idealToKernelDlogsEven(
        Ibz[] a, QuatLeftIdeal b,
        Ibz[][] c, Ibz[][] d, Ibz[][] e,
        QuatAlg f)
    {
        aih v1 = new aih();
        int v2 = QuatLeftIdeal.generator(v1, b, f);
        if (v2 != 1)
        {
            string v3 = "idealToKernelDlogsEven: no generator found";
            throw new java.lang.IllegalStateException(v3);
        }
        QuatAlg.conj(v1, v1);
        Ibz[] v4 = IbzVec.init4();
        Normeq.changeToO0Basis(v4, v1);
        Ibz[][] v5 = IbzMat.init2x2();
        Ibz v6 = new Ibz();
        for (int i = 0; i < 2; i++)
        {
            add(v5[i][i], v5[i][i], v4[0]);
            for (int j = 0; j < 2; j++)
            {
                mul(v6, c[i][j], v4[1]);
                add(v5[i][j], v5[i][j], v6);
                mul(v6, d[i][j], v4[2]);
                add(v5[i][j], v5[i][j], v6);
                mul(v6, e[i][j], v4[3]);
                add(v5[i][j], v5[i][j], v6);
            }
        }
        Ibz v7 = b.sng;
        a[0].v = v5[0][0].v.mod(v7.v);
        a[1].v = v5[1][0].v.mod(v7.v);
        Ibz v8 = new Ibz();
        gcd(v8, a[0], a[1]);
        if (!v8.v.testBit(0))
        {
            a[0].v = v5[0][1].v.mod(v7.v);
            a[1].v = v5[1][1].v.mod(v7.v);
        }
    }
}
