/*
 * Fixes the level-3 challenge hash over GfFieldLvl3: lambda 192 gives 48-byte intermediate digests
 * across 256 SHAKE calls, and the final output is 376 - 192 = 184 bits, exactly 23 bytes with no
 * partial-byte mask.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.math;
using org.bouncycastle.pqc.crypto.sqisign;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    [SourceFile("SQIsignHashLvl3.java")]
    internal sealed class SQIsignHashLvl3 : object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SQIsignHashLvl3()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BigInteger hashToChallenge(EcCurve A1, EcCurve A2, byte[] m)
        {
            return SQIsignHash.hashToChallenge(GfFieldLvl3.INSTANCE, A1, A2, m, 192, 256, 376, 192);
        }
    }
}
