/*
 * Static helpers for square matrices of Ibz, mostly fixed at 4x4 with a few 2x2 forms. Matrices
 * are jagged Ibz[][] arrays from init, and computed matrices and vectors are written into
 * caller-supplied destinations. Products, transposes and matrix-vector evaluations fill scratch
 * storage and copy it out last, so the destination may also be an input. Determinant and inverse
 * work runs on java.math.BigInteger snapshots of the entries, using 3x3 minors that det3x3
 * evaluates on index sets built by removeAt.
 */
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using java.lang;
using org.bouncycastle.pqc.crypto.sqisign;
using static org.bouncycastle.pqc.crypto.sqisign.Ibz;

namespace org.bouncycastle.pqc.crypto.sqisign;

internal sealed class IbzMat : Object
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Ibz[][] init4x4()
    {
        Ibz[][] result = init(4);
        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void copy4x4(Ibz[][] a, Ibz[][] b)
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                copy(a[i][j], b[i][j]);
            }
        }
    }

    /// <summary>
    /// Evaluates c^T·b·c: eval4x4 forms b·c, then its dot product with c is accumulated in v3,
    /// seeded by copy at k = 0. With b the identity and c = (1, 2, 0, 3) the result is 1 + 4 + 0 +
    /// 9 = 14.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void qfEval(Ibz a, Ibz[][] b, Ibz[] c)
    {
        Ibz[] v1 = IbzVec.init4();
        eval4x4(v1, b, c);
        Ibz v2 = new Ibz();
        Ibz v3 = new Ibz();
        for (int k = 0; k < 4; k++)
        {
            mul(v2, v1[k], c[k]);
            if (k == 0)
            {
                copy(v3, v2);
            }
            else
            {
                add(v3, v3, v2);
            }
        }
        copy(a, v3);
    }

    /// <summary>
    /// Sums row i of b against c into scratch first, because a may be c, and writing a early would
    /// corrupt entries that later rows still read.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void eval4x4(Ibz[] a, Ibz[][] b, Ibz[] c)
    {
        Ibz[] v1 = IbzVec.init4();
        Ibz v2 = new Ibz();
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                mul(v2, b[i][j], c[j]);
                add(v1[i], v1[i], v2);
            }
        }
        IbzVec.copy4(a, v1);
    }

    /// <summary>
    /// Drops index b and keeps the order, so {0,1,2,3} with b = 1 gives {0,2,3}. b must be a valid
    /// index, or the writes overrun the shorter array.
    /// </summary>
    private static int[] removeAt(int[] a, int b)
    {
        int[] v1 = new int[a.Length - 1];
        int v2 = 0;
        for (int i = 0; i < a.Length; i++)
        {
            if (i == b)
            {
                continue;
            }
            v1[v2++] = a[i];
        }
        return v1;
    }

    /// <summary>
    /// Every cell gets its own new Ibz, so in-place operations on one cell never reach another.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Ibz[][] init(int dim)
    {
        Ibz[][] a = (Ibz[][])ByteCodeHelper.multianewarray(typeof(Ibz[][]).TypeHandle, [dim, dim]);
        for (int i = 0; i < dim; i++)
        {
            for (int j = 0; j < dim; j++)
            {
                a[i][j] = new Ibz();
            }
        }
        return a;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void zero4x4(Ibz[][] a)
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                @set(a[i][j], 0L);
            }
        }
    }

    /// <summary>
    /// Returns the determinant of the submatrix on rows b and columns c, expanded along row b[0].
    /// The cyclic indices (i+1)%3 and (i+2)%3 give each minor its sign, so no alternating sign is
    /// needed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static java.math.BigInteger det3x3(
        java.math.BigInteger[][] a, int[] b, int[] c)
    {
        java.math.BigInteger v1 = java.math.BigInteger.ZERO;
        for (int i = 0; i < 3; i++)
        {
            java.math.BigInteger v2 = a[b[1]][c[(i + 1) % 3]]
                .multiply(a[b[2]][c[(i + 2) % 3]]);
            java.math.BigInteger v3 = a[b[1]][c[(i + 2) % 3]]
                .multiply(a[b[2]][c[(i + 1) % 3]]);
            java.math.BigInteger v4 = a[b[0]][c[i]]
                .multiply(v2.subtract(v3));
            v1 = v1.add(v4);
        }
        return v1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private IbzMat()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Ibz[][] init2x2()
    {
        Ibz[][] result = init(2);
        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void identity4x4(Ibz[][] a)
    {
        zero4x4(a);
        for (int i = 0; i < 4; i++)
        {
            @set(a[i][i], 1L);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int equal4x4(Ibz[][] a, Ibz[][] b)
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (cmp(a[i][j], b[i][j]) != 0)
                {
                    return 0;
                }
            }
        }
        return 1;
    }

    /// <summary>
    /// Builds the full product in scratch, resetting each cell to zero before summing, so a may be
    /// b or c, as in mul4x4(m, m, m).
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void mul4x4(Ibz[][] a, Ibz[][] b, Ibz[][] c)
    {
        Ibz[][] v1 = init4x4();
        Ibz v2 = new Ibz();
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                @set(v1[i][j], 0L);
                for (int k = 0; k < 4; k++)
                {
                    mul(v2, b[i][k], c[k][j]);
                    add(v1[i][j], v1[i][j], v2);
                }
            }
        }
        copy4x4(a, v1);
    }

    /// <summary>
    /// Scratch is needed because with a == b, writing in place would overwrite b[j][i] before the
    /// mirrored cell reads it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void transpose4x4(Ibz[][] a, Ibz[][] b)
    {
        Ibz[][] v1 = init4x4();
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                copy(v1[i][j], b[j][i]);
            }
        }
        copy4x4(a, v1);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void scalarMul4x4(Ibz[][] a, Ibz b, Ibz[][] c)
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                mul(a[i][j], c[i][j], b);
            }
        }
    }

    /// <summary>
    /// ANDs isZero of div's second output over all 16 cells without stopping early, so a result of
    /// 1 means every check had bit 0 set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int scalarDiv4x4(Ibz[][] a, Ibz b, Ibz[][] c)
    {
        int v1 = 1;
        Ibz v2 = new Ibz();
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                div(a[i][j], v2, c[i][j], b);
                v1 &= isZero(v2);
            }
        }
        return v1;
    }

    /// <summary>
    /// Computes det(c) by cofactor expansion along row 0 and, when a is not null, the adjugate of
    /// c, so the inverse of c is a divided by the determinant put in b. Entries are snapshotted
    /// first as immutable BigInteger references, which lets a alias c. Returns 1 for a nonzero
    /// determinant; otherwise it returns 0 and zeroes a when a is given.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int invWithDetAsDenom4x4(Ibz[][] a, Ibz b, Ibz[][] c)
    {
        java.math.BigInteger[][] v1 = (java.math.BigInteger[][])ByteCodeHelper.multianewarray(
            typeof(java.math.BigInteger[][]).TypeHandle,
            [4, 4]);
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                v1[i][j] = c[i][j].v;
            }
        }
        int[] v2 = [0, 1, 2, 3];
        java.math.BigInteger v3 = java.math.BigInteger.ZERO;
        for (int k = 0; k < 4; k++)
        {
            int[] v4 = removeAt(v2, k);
            java.math.BigInteger v5 = det3x3(v1, [1, 2, 3], v4);
            java.math.BigInteger v6 = v1[0][k].multiply(v5);
            if ((k & 1) == 0)
            {
                v3 = v3.add(v6);
            }
            else
            {
                v3 = v3.subtract(v6);
            }
        }
        if ((object)b != null)
        {
            b.v = v3;
        }
        if (a != null)
        {
            if (v3.signum() == 0)
            {
                for (int l = 0; l < 4; l++)
                {
                    for (int m = 0; m < 4; m++)
                    {
                        a[l][m].v = java.math.BigInteger.ZERO;
                    }
                }
            }
            else
            {
                for (int n = 0; n < 4; n++)
                {
                    for (int p = 0; p < 4; p++)
                    {
                        // Rows skip p and columns skip n, so a[n][p] is cofactor (p, n), giving
                        // the transposed cofactor matrix. For c the identity only the diagonal
                        // minors are 1, so a is the identity and the determinant is 1.
                        int[] v7 = removeAt(v2, p);
                        int[] v8 = removeAt(v2, n);
                        java.math.BigInteger v9 = det3x3(v1, v7, v8);
                        if (((n + p) & 1) != 0)
                        {
                            v9 = v9.negate();
                        }
                        a[n][p].v = v9;
                    }
                }
            }
        }
        return (v3.signum() == 0) ? 0 : 1;
    }

    /// <summary>
    /// Folds gcd over all 16 entries starting from b[0][0]. For entries 4 and 6 with the rest 0,
    /// the result is 2.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void gcd4x4(Ibz a, Ibz[][] b)
    {
        Ibz v1 = b[0][0].copy();
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                gcd(v1, v1, b[i][j]);
            }
        }
        copy(a, v1);
    }

    /// <summary>
    /// Computes c^T·b: a[i] weights column i of c by b, built in scratch so a may be b.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void eval4x4T(Ibz[] a, Ibz[] b, Ibz[][] c)
    {
        Ibz[] v1 = IbzVec.init4();
        Ibz v2 = new Ibz();
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                mul(v2, c[j][i], b[j]);
                add(v1[i], v1[i], v2);
            }
        }
        IbzVec.copy4(a, v1);
    }

    /// <summary>
    /// Inverts b mod c as the adjugate times the inverse of the determinant. All entries are read
    /// into locals first, so a may be b. c must be positive, because BigInteger.mod throws before
    /// the try otherwise. A non-invertible determinant makes modInverse throw ArithmeticException,
    /// and the method then returns 0 with a untouched. Negated entries use c minus the reduced
    /// value, keeping results in [0, c). Mod 8, [[1,2],[0,3]] has determinant 3 with inverse 3 and
    /// is its own inverse.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int invMod2x2(Ibz[][] a, Ibz[][] b, Ibz c)
    {
        java.math.BigInteger v1 = b[0][0].v;
        java.math.BigInteger v2 = b[0][1].v;
        java.math.BigInteger v3 = b[1][0].v;
        java.math.BigInteger v4 = b[1][1].v;
        java.math.BigInteger v5 = c.v;
        java.math.BigInteger v6 = v1
            .multiply(v4)
            .subtract(v2.multiply(v3))
            .mod(v5);
        java.math.BigInteger v7;
        try
        {
            v7 = v6.modInverse(v5);
        }
        catch (java.lang.ArithmeticException)
        {
            return 0;
        }
        a[0][0].v = v4.multiply(v7).mod(v5);
        a[0][1].v = v5.subtract(v2.mod(v5)).multiply(v7).mod(v5);
        a[1][0].v = v5.subtract(v3.mod(v5)).multiply(v7).mod(v5);
        a[1][1].v = v1.multiply(v7).mod(v5);
        return 1;
    }

    /// <summary>
    /// Both results stay in temporaries until the end so a may be c, as in the eval2x2(v4, v5, v4)
    /// call in kernelDlogsToIdealEven.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void eval2x2(Ibz[] a, Ibz[][] b, Ibz[] c)
    {
        Ibz v1 = new Ibz();
        Ibz v2 = new Ibz();
        Ibz v3 = new Ibz();
        mul(v1, b[0][0], c[0]);
        mul(v3, b[0][1], c[1]);
        add(v1, v1, v3);
        mul(v2, b[1][0], c[0]);
        mul(v3, b[1][1], c[1]);
        add(v2, v2, v3);
        copy(a[0], v1);
        copy(a[1], v2);
    }
}
