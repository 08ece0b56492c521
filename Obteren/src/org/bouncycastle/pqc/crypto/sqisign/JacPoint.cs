/*
 * Holds a point as three Fp2 coordinates x, y and z, and the no-argument constructor gives (0, 1,
 * 0). The three-argument constructor stores copy() of each argument, and the instance copy() goes
 * through that constructor. The static copy moves each coordinate between existing points with
 * Fp2.copy in the same argument order, keeping the final field references.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.bouncycastle.pqc.crypto.sqisign;

namespace org.bouncycastle.pqc.crypto.sqisign;

internal sealed class JacPoint : Object
{
    [Modifiers(Modifiers.Public | Modifiers.Final)]
    public Fp2 x;

    [Modifiers(Modifiers.Public | Modifiers.Final)]
    public Fp2 y;

    [Modifiers(Modifiers.Public | Modifiers.Final)]
    public Fp2 z;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public JacPoint()
    {
        x = Fp2.zero();
        y = Fp2.one();
        z = Fp2.zero();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public JacPoint(Fp2 a, Fp2 b, Fp2 c)
    {
        x = a.copy();
        y = b.copy();
        z = c.copy();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public JacPoint copy()
    {
        return new JacPoint(x, y, z);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void copy(JacPoint a, JacPoint b)
    {
        Fp2.copy(a.x, b.x);
        Fp2.copy(a.y, b.y);
        Fp2.copy(a.z, b.z);
    }
}
