/*
 * Runs the shared key generation with level-1 constants and returns its secret key data and hint
 * as a KeyPair. Two small adapter classes route the shared routine's isogeny step and hint step to
 * Dim2Id2IsoLvl1 and EcBasisLvl1. Each protocolsKeygenFull call creates fresh adapter instances,
 * which hold no fields of their own.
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
    [SourceFile("SQIsignKeyGenLvl1.java")]
    internal sealed class SQIsignKeyGenLvl1 : object
    {
        /// <summary>
        /// A public holder for the result, whose readonly fields mirror SQIsignKeyGen.Result so
        /// callers outside the shared class can read the secret data and hint.
        /// </summary>
        [SourceFile("SQIsignKeyGenLvl1.java")]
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

        [SourceFile("SQIsignKeyGenLvl1.java")]
        [EnclosingMethod(null, "protocolsKeygenFull", "(Ljava.security.SecureRandom;)Lorg.bouncycastle.pqc.crypto.sqisign.SQIsignKeyGenLvl1$KeyPair;")]
        internal class IdealToIsogenyLvl1 : object, SQIsignKeyGen.IdealToIsogeny
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal IdealToIsogenyLvl1()
            {
            }

            /// <summary>
            /// Forwards unchanged; a return of 0 makes the shared loop sample a new ideal.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int arbitraryIsogenyEvaluation(EcBasis canBasis, EcCurve curve, QuatLeftIdeal secretIdeal, SecureRandom rng)
            {
                return Dim2Id2IsoLvl1.arbitraryIsogenyEvaluation(canBasis, curve, secretIdeal, rng);
            }
        }

        [SourceFile("SQIsignKeyGenLvl1.java")]
        [EnclosingMethod(null, "protocolsKeygenFull", "(Ljava.security.SecureRandom;)Lorg.bouncycastle.pqc.crypto.sqisign.SQIsignKeyGenLvl1$KeyPair;")]
        internal class ToHintLvl1 : object, SQIsignKeyGen.ToHint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ToHintLvl1()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual int toHint(EcBasis canonicalBasis, EcCurve curve, int f)
            {
                // Forwards to the level-1 basis code; f arrives as the torsion exponent 248 passed
                // below.
                return EcBasisLvl1.toHint(canonicalBasis, curve, f);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private SQIsignKeyGenLvl1()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KeyPair protocolsKeygenFull(SecureRandom rand)
        {
            // Passes 32 and 64 as the reduction's generator and conjugate exponents, 248 as the
            // torsion exponent for the hint and the change-of-basis matrix, and the precomputed
            // cofactor as a long; longValueExact throws if that value does not fit. The quaternion
            // algebra comes from PrecompLvl1.
            SQIsignKeyGen.Result result = SQIsignKeyGen.protocolsKeygenFull(PrecompLvl1.IBZ_SEC_DEGREE, QuatRepresentIntegerParamsLvl1.INSTANCE, PrecompLvl1.QUATALG_PINFTY, 32, 64, 248, BigIntegers.longValueExact(PrecompLvl1.P_COFACTOR_FOR_2F), new IdealToIsogenyLvl1(), new ToHintLvl1(), rand);
            return new KeyPair(result.sk, result.hintPk);
        }
    }
}
