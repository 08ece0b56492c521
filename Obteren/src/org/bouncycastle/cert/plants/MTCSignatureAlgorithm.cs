/*
 * Collects algorithm name strings as constants. The class is sealed and its only constructor is
 * private, so it cannot be instantiated or extended, and it is used only through these fields.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java = global::java;

namespace org.bouncycastle.cert.plants
{
    public sealed class MTCSignatureAlgorithm : java.lang.Object
    {
        public const string ECDSA_P256_SHA256 = "ECDSA-P256-SHA256";

        public const string ECDSA_P384_SHA384 = "ECDSA-P384-SHA384";

        public const string ED25519 = "Ed25519";

        public const string ML_DSA_44 = "ML-DSA-44";

        public const string ML_DSA_65 = "ML-DSA-65";

        public const string ML_DSA_87 = "ML-DSA-87";

        [MethodImpl(MethodImplOptions.NoInlining)]
        private MTCSignatureAlgorithm() : base()
        {
        }
    }
}
