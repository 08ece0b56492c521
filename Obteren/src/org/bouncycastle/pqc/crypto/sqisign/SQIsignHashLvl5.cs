/*
 * Fixes the level-5 challenge hash over GfFieldLvl5: lambda 256 gives 64-byte intermediate digests
 * across 512 SHAKE calls, and the final output is 500 - 253 = 247 bits, 31 bytes whose top byte
 * keeps its low 7 bits.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.math;
using org.bouncycastle.pqc.crypto.sqisign;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    [SourceFile("SQIsignHashLvl5.java")]
    internal sealed class SQIsignHashLvl5 : object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SQIsignHashLvl5()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BigInteger hashToChallenge(EcCurve A1, EcCurve A2, byte[] m)
        {
            return SQIsignHash.hashToChallenge(GfFieldLvl5.INSTANCE, A1, A2, m, 256, 512, 500, 253);
        }
    }
}
