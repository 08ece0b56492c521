/*
 * Holds a FAEST private key as owf input followed by owf key, checks its length against the
 * parameter set, and hands out copies so callers never share the stored array.
 */
using IKVM.Attributes;
using java.lang;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.util;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using SecurityUtils = org.bouncycastle.util.Arrays;

namespace org.bouncycastle.pqc.crypto.faest {
    [SourceFileAttribute((string)null)]
    public class FaestPrivateKeyParameters : AsymmetricKeyParameter {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private FaestParameters parameters;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private byte[] privateKey;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FaestPrivateKeyParameters(FaestParameters fp, byte[] barr) : base(true) {
            // The length must equal getSkSize exactly, e.g. 32 bytes for faest_128s; any other
            // length throws IllegalArgumentException.
            if (barr.Length != fp.getSkSize()) {
                string b = new StringBuilder().append("private key length must be ").append(fp.getSkSize()).append(", got ").append(barr.Length).toString();
                throw new IllegalArgumentException(b);
            } else {
                parameters = fp;
                privateKey = SecurityUtils.clone(barr);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getPrivateKey() {
            return SecurityUtils.clone(privateKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getEncoded() {
            return SecurityUtils.clone(privateKey);
        }

        public virtual FaestParameters getParameters() {
            return parameters;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual byte[] getOwfInput() {
            // Bytes 0 to owfInputSize - 1 are the input, the layout FaestKeyPairGenerator writes;
            // for faest_128s that is bytes 0..15.
            return SecurityUtils.copyOfRange(privateKey, 0, parameters.getOwfInputSize());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual byte[] getOwfKey() {
            // Everything after the input is the key, for faest_128s bytes 16..31.
            return SecurityUtils.copyOfRange(privateKey, parameters.getOwfInputSize(), privateKey.Length);
        }
    }
}
