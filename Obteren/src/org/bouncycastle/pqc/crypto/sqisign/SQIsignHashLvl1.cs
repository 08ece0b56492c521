/*
 * Fixes the level-1 challenge hash over GfFieldLvl1: lambda 128 gives 32-byte intermediate digests
 * across 64 SHAKE calls, and the final output is 248 - 126 = 122 bits.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.math;
using org.bouncycastle.pqc.crypto.sqisign;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    [SourceFile("SQIsignHashLvl1.java")]
    internal sealed class SQIsignHashLvl1 : object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SQIsignHashLvl1()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BigInteger hashToChallenge(EcCurve A1, EcCurve A2, byte[] m)
        {
            return SQIsignHash.hashToChallenge(GfFieldLvl1.INSTANCE, A1, A2, m, 128, 64, 248, 126);
        }
    }
}
