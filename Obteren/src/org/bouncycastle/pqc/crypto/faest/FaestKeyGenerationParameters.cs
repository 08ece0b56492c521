/*
 * Bundles a SecureRandom with a FaestParameters set so FaestKeyPairGenerator.init can take both
 * from one KeyGenerationParameters object.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using java.io;
using java.security;
using org.bouncycastle.crypto;
using org.bouncycastle.util;

namespace org.bouncycastle.pqc.crypto.faest {
    [SourceFileAttribute((string)null)]
    public class FaestKeyGenerationParameters : KeyGenerationParameters {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private FaestParameters @params;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FaestKeyGenerationParameters(SecureRandom sr, FaestParameters fp) : base(sr, -1) {
            @params = fp;
        }

        public virtual FaestParameters getParameters() {
            return @params;
        }
    }
}
