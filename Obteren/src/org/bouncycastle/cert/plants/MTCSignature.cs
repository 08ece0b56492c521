/*
 * Kept as a deprecated alias that adds nothing to MTCCosignature; its constructor passes the id
 * and signature through unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java = global::java;

namespace org.bouncycastle.cert.plants
{
    [Obsolete]
    public class MTCSignature : MTCCosignature
    {
        [Obsolete]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MTCSignature(byte[] cosignerId, byte[] signature) : base(cosignerId, signature)
        {
        }
    }
}
