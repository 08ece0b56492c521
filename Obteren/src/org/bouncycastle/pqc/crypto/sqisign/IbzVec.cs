/*
 * Length-4 Ibz vector helpers plus a general init, which IbzMat uses for its vectors. Most work
 * cell by cell into a caller-supplied destination, and the predicates AND int flags over all four
 * cells without stopping early.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using static org.bouncycastle.pqc.crypto.sqisign.Ibz;

namespace org.bouncycastle.pqc.crypto.sqisign;

internal sealed class IbzVec : Object
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Ibz[] init4()
    {
        Ibz[] result = init(4);
        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void copy4(Ibz[] a, Ibz[] b)
    {
        for (int i = 0; i < 4; i++)
        {
            Ibz.copy(a[i], b[i]);
        }
    }

    /// <summary>
    /// Computes a = b·c + d·e component-wise in scratch, then copies it out, so a may be c or e.
    /// For b = 2, c = (1,0,0,0), d = 3 and e = (0,1,0,0) it gives (2,3,0,0).
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void linearCombination4(Ibz[] a, Ibz b, Ibz[] c, Ibz d, Ibz[] e)
    {
        Ibz v1 = new Ibz();
        Ibz[] v2 = init4();
        for (int i = 0; i < 4; i++)
        {
            mul(v2[i], b, c[i]);
            mul(v1, d, e[i]);
            add(v2[i], v2[i], v1);
        }
        copy4(a, v2);
    }

    /// <summary>
    /// Each cell gets its own new Ibz, so in-place operations on one cell never reach another.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Ibz[] init(int dim)
    {
        Ibz[] a = new Ibz[dim];
        for (int i = 0; i < dim; i++)
        {
            a[i] = new Ibz();
        }
        return a;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private IbzVec()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void set4(Ibz[] a, long b, long c, long d, long e)
    {
        @set(a[0], b);
        @set(a[1], c);
        @set(a[2], d);
        @set(a[3], e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void negate4(Ibz[] a, Ibz[] b)
    {
        for (int i = 0; i < 4; i++)
        {
            neg(a[i], b[i]);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void add4(Ibz[] a, Ibz[] b, Ibz[] c)
    {
        for (int i = 0; i < 4; i++)
        {
            add(a[i], b[i], c[i]);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void sub4(Ibz[] a, Ibz[] b, Ibz[] c)
    {
        for (int i = 0; i < 4; i++)
        {
            sub(a[i], b[i], c[i]);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int isZero4(Ibz[] a)
    {
        int v1 = 1;
        for (int i = 0; i < 4; i++)
        {
            v1 &= isZero(a[i]);
        }
        return v1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void scalarMul4(Ibz[] a, Ibz b, Ibz[] c)
    {
        for (int i = 0; i < 4; i++)
        {
            mul(a[i], c[i], b);
        }
    }

    /// <summary>
    /// Uses the same flag scheme as scalarDiv4x4: a bitwise AND of isZero on div's second output
    /// over all four cells.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int scalarDiv4(Ibz[] a, Ibz b, Ibz[] c)
    {
        int v1 = 1;
        Ibz v2 = new Ibz();
        for (int i = 0; i < 4; i++)
        {
            div(a[i], v2, c[i], b);
            v1 &= isZero(v2);
        }
        return v1;
    }

    /// <summary>
    /// Accumulates the gcd of the four entries in a, which is overwritten first, so a must not be
    /// b[2] or b[3]. For (6, 10, 15, 0) the running value goes 2, then 1, then 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void content4(Ibz a, Ibz[] b)
    {
        gcd(a, b[0], b[1]);
        gcd(a, b[2], a);
        gcd(a, b[3], a);
    }
}
