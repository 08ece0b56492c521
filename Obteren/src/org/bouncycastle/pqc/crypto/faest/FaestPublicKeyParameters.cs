/*
 * Holds a FAEST public key as a length-checked private copy of its bytes, tied to its parameter
 * set. For the signer it splits the key in two: the leading OWF-input bytes and the trailing
 * OWF-output bytes, with the boundary set by the parameters.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using j = org.bouncycastle.crypto;
using org.bouncycastle.crypto;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.pqc.crypto.faest;
using org.bouncycastle.util;
using Object = java.lang.Object;

namespace org.bouncycastle.pqc.crypto.faest
{
    [SourceFile("FaestPublicKeyParameters.java")]
    public class FaestPublicKeyParameters : AsymmetricKeyParameter
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private FaestParameters parameters;

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private byte[] publicKey;

        /// <summary>
        /// Rejects any key whose length differs from the parameter set's public key size, throwing
        /// IllegalArgumentException. base(false) marks the key as public. The input array is
        /// cloned, so later changes by the caller cannot alter the stored key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FaestPublicKeyParameters(FaestParameters fp, byte[] barr)
            : base(false)
        {
            if (barr.Length != fp.getPkSize())
            {
                string text;
                text = new StringBuilder().append("public key length must be ").append(fp.getPkSize()
                    ).append(", got ").append(barr.Length).toString();
                throw new IllegalArgumentException(text);
            }
            parameters = fp;
            publicKey = (byte[])Arrays.clone(barr);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getPublicKey()
        {
            // Returns a fresh copy on each call, so edits to the result leave the key intact;
            // getEncoded yields the same bytes.
            return (byte[])Arrays.clone(publicKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] getEncoded()
        {
            return (byte[])Arrays.clone(publicKey);
        }

        public virtual FaestParameters getParameters()
        {
            return parameters;
        }

        /// <summary>
        /// Bytes [0, getOwfInputSize()) form the OWF input and the rest, up to the key's end, form
        /// the OWF output, so the two slices split the key with no overlap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual byte[] getOwfInput()
        {
            return Arrays.copyOfRange(publicKey, 0, parameters.getOwfInputSize());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual byte[] getOwfOutput()
        {
            return Arrays.copyOfRange(publicKey, parameters.getOwfInputSize(), publicKey.Length);
        }
    }
}
