/*
 * Carries a random source and a chosen SQIsign parameter set to SQIsignKeyPairGenerator.init,
 * which reads both back.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using org.bouncycastle.crypto;
using org.bouncycastle.pqc.crypto.sqisign;
using java.lang;
using java.security;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    [SourceFile("SQIsignKeyGenerationParameters.java")]
    public class SQIsignKeyGenerationParameters : KeyGenerationParameters
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private SQIsignParameters @params;

        /// <summary>
        /// Strength is passed as -1; the level is taken from the parameter set that getParameters
        /// returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SQIsignKeyGenerationParameters(SecureRandom sr, SQIsignParameters sqip)
            : base(sr, -1)
        {
            this.@params = sqip;
        }

        public virtual SQIsignParameters getParameters()
        {
            return @params;
        }
    }
}
