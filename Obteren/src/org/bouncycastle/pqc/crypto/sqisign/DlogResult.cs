/*
 * Holds the four exponents r1, r2, s1, s2 that EcDlog's tateDlogPartial recovers by discrete
 * logarithm; EcDlog's matrix methods use r1, r2 as the first column and s1, s2 as the second.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    [NonNestedOuterClass("org.bouncycastle.pqc.crypto.sqisign.EcDlog")]
    [InnerClass("org.bouncycastle.pqc.crypto.sqisign.EcDlog$DlogResult", Modifiers.Public | Modifiers.Static | Modifiers.Final)]
    public sealed class DlogResult : java.lang.Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DlogResult()
        {
        }

        public java.math.BigInteger r1;

        public java.math.BigInteger r2;

        public java.math.BigInteger s1;

        public java.math.BigInteger s2;
    }
}
