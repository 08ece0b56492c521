/*
 * Runs the shared key generation with level-3 constants and returns its secret key data and hint
 * as a KeyPair. Two stateless adapter classes route the shared routine's isogeny step and hint
 * step to Dim2Id2IsoLvl3 and EcBasisLvl3. A new pair of adapters is made on each
 * protocolsKeygenFull call.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using org.bouncycastle.pqc.crypto.sqisign;
using org.bouncycastle.util;
using java.lang;
using java.math;
using java.security;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    [SourceFile("SQIsignKeyGenLvl3.java")]
    internal sealed class SQIsignKeyGenLvl3 : object
    {
        /// <summary>
        /// A public holder for the result, whose readonly fields mirror SQIsignKeyGen.Result so
        /// code outside the shared class can read the secret data and hint.
        /// </summary>
        [SourceFile("SQIsignKeyGenLvl3.java")]
        public sealed class KeyPair : object
        {
            public readonly SQIsignSecretKeyData sk;

            public readonly int hintPk;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public KeyPair(SQIsignSecretKeyData sqiskd, int i)
            {
                sk = sqiskd;
                hintPk = i;
            }
        }

        [SourceFile("SQIsignKeyGenLvl3.java")]
        [EnclosingMethod(null, "protocolsKeygenFull", "(Ljava.security.SecureRandom;)Lorg.bouncycastle.pqc.crypto.sqisign.SQIsignKeyGenLvl3$KeyPair;")]
        internal class IdealToIsogenyLvl3 : object, SQIsignKeyGen.IdealToIsogeny
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IdealToIsogenyLvl3()
            {
            }

            /// <summary>
            /// Forwards unchanged; a return of 0 makes the shared loop sample a new ideal.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int arbitraryIsogenyEvaluation(EcBasis canBasis, EcCurve curve, QuatLeftIdeal secretIdeal, SecureRandom rng)
            {
                return Dim2Id2IsoLvl3.arbitraryIsogenyEvaluation(canBasis, curve, secretIdeal, rng);
            }
        }

        [SourceFile("SQIsignKeyGenLvl3.java")]
        [EnclosingMethod(null, "protocolsKeygenFull", "(Ljava.security.SecureRandom;)Lorg.bouncycastle.pqc.crypto.sqisign.SQIsignKeyGenLvl3$KeyPair;")]
        internal class ToHintLvl3 : object, SQIsignKeyGen.ToHint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ToHintLvl3()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int toHint(EcBasis canonicalBasis, EcCurve curve, int f)
            {
                // Forwards to the level-3 basis code; f arrives as the torsion exponent 376 passed
                // below.
                return EcBasisLvl3.toHint(canonicalBasis, curve, f);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private SQIsignKeyGenLvl3()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KeyPair protocolsKeygenFull(SecureRandom rand)
        {
            // Passes 32 and 64 as the reduction's generator and conjugate exponents, 376 as the
            // torsion exponent for the hint and the change-of-basis matrix, and the precomputed
            // cofactor as a long; longValueExact throws if that value does not fit. The quaternion
            // algebra comes from QuatRepresentIntegerParamsLvl3.
            SQIsignKeyGen.Result result = SQIsignKeyGen.protocolsKeygenFull(PrecompLvl3.IBZ_SEC_DEGREE, QuatRepresentIntegerParamsLvl3.INSTANCE, QuatRepresentIntegerParamsLvl3.QUATALG_PINFTY, 32, 64, 376, BigIntegers.longValueExact(PrecompLvl3.P_COFACTOR_FOR_2F), new IdealToIsogenyLvl3(), new ToHintLvl3(), rand);
            return new KeyPair(result.sk, result.hintPk);
        }
    }
}
