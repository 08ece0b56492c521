/*
 * Runs the shared key generation with level-5 constants and returns its secret key data and hint
 * as a KeyPair. Two stateless adapter classes route the shared routine's isogeny step and hint
 * step to Dim2Id2IsoLvl5 and EcBasisLvl5. A new pair of adapters is made on each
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
    [SourceFile("SQIsignKeyGenLvl5.java")]
    internal sealed class SQIsignKeyGenLvl5 : object
    {
        /// <summary>
        /// A public holder for the result, whose readonly fields mirror SQIsignKeyGen.Result so
        /// code outside the shared class can read the secret data and hint.
        /// </summary>
        [SourceFile("SQIsignKeyGenLvl5.java")]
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

        [SourceFile("SQIsignKeyGenLvl5.java")]
        [EnclosingMethod(null, "protocolsKeygenFull", "(Ljava.security.SecureRandom;)Lorg.bouncycastle.pqc.crypto.sqisign.SQIsignKeyGenLvl5$KeyPair;")]
        internal class IdealToIsogenyLvl5 : object, SQIsignKeyGen.IdealToIsogeny
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IdealToIsogenyLvl5()
            {
            }

            /// <summary>
            /// Forwards unchanged; a return of 0 makes the shared loop sample a new ideal.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int arbitraryIsogenyEvaluation(EcBasis canBasis, EcCurve curve, QuatLeftIdeal secretIdeal, SecureRandom rng)
            {
                return Dim2Id2IsoLvl5.arbitraryIsogenyEvaluation(canBasis, curve, secretIdeal, rng);
            }
        }

        [SourceFile("SQIsignKeyGenLvl5.java")]
        [EnclosingMethod(null, "protocolsKeygenFull", "(Ljava.security.SecureRandom;)Lorg.bouncycastle.pqc.crypto.sqisign.SQIsignKeyGenLvl5$KeyPair;")]
        internal class ToHintLvl5 : object, SQIsignKeyGen.ToHint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ToHintLvl5()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int toHint(EcBasis canonicalBasis, EcCurve curve, int f)
            {
                // Forwards to the level-5 basis code; f arrives as the torsion exponent 500 passed
                // below.
                return EcBasisLvl5.toHint(canonicalBasis, curve, f);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private SQIsignKeyGenLvl5()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KeyPair protocolsKeygenFull(SecureRandom rand)
        {
            // Passes 32 and 64 as the reduction's generator and conjugate exponents, 500 as the
            // torsion exponent for the hint and the change-of-basis matrix, and the precomputed
            // cofactor as a long; longValueExact throws if that value does not fit. The quaternion
            // algebra comes from QuatRepresentIntegerParamsLvl5.
            SQIsignKeyGen.Result result = SQIsignKeyGen.protocolsKeygenFull(PrecompLvl5.IBZ_SEC_DEGREE, QuatRepresentIntegerParamsLvl5.INSTANCE, QuatRepresentIntegerParamsLvl5.QUATALG_PINFTY, 32, 64, 500, BigIntegers.longValueExact(PrecompLvl5.P_COFACTOR_FOR_2F), new IdealToIsogenyLvl5(), new ToHintLvl5(), rand);
            return new KeyPair(result.sk, result.hintPk);
        }
    }
}
