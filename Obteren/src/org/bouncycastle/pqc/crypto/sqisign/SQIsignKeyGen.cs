/*
 * Runs key generation shared by all three levels. protocolsKeygenFull repeatedly samples a secret
 * ideal of the given norm and reduces it to an equivalent ideal of prime norm. It then passes that
 * ideal to the level's IdealToIsogeny, retrying until that step returns nonzero. Afterwards it
 * takes a hint from the level's ToHint and stores the change-of-basis matrix between the key's
 * canonical basis and the computed basis. The two interfaces are how each level class plugs its
 * own curve arithmetic into this routine.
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
    [SourceFile("SQIsignKeyGen.java")]
    internal sealed class SQIsignKeyGen : object
    {
        /// <summary>
        /// Pairs the finished secret key data with the hint value; the level classes copy both
        /// fields into their own KeyPair.
        /// </summary>
        [SourceFile("SQIsignKeyGen.java")]
        internal sealed class Result : object
        {
            [Modifiers(Modifiers.Final)]
            internal SQIsignSecretKeyData sk;

            [Modifiers(Modifiers.Final)]
            internal int hintPk;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal Result(SQIsignSecretKeyData sk, int hintPk)
            {
                this.sk = sk;
                this.hintPk = hintPk;
            }
        }

        /// <summary>
        /// Level-specific step that receives a fresh basis, the key's curve and the secret ideal; a
        /// return of 0 makes protocolsKeygenFull sample again, and any other value ends the loop.
        /// </summary>
        [SourceFile("SQIsignKeyGen.java")]
        internal interface IdealToIsogeny
        {
            int arbitraryIsogenyEvaluation(EcBasis canBasis, EcCurve curve, QuatLeftIdeal secretIdeal, SecureRandom rng);
        }

        /// <summary>
        /// Level-specific hint computed from the key's canonical basis and curve, with f the
        /// torsion exponent.
        /// </summary>
        [SourceFile("SQIsignKeyGen.java")]
        internal interface ToHint
        {
            int toHint(EcBasis canonicalBasis, EcCurve curve, int f);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int reduceToPrimeNormEquivalent(QuatLeftIdeal lideal, QuatAlg bpoo, int generatorExponent, int conjugateExponent, SecureRandom rng)
        {
            return LllApplications.primeNormReducedEquivalent(lideal, bpoo, generatorExponent, conjugateExponent, rng);
        }

        /// <summary>
        /// Samples with the two extra arguments fixed to true and null; protocolsKeygenFull treats
        /// only a return of 1 as success.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int sampleSecretIdeal(QuatLeftIdeal secretIdeal, Ibz secretNorm, QuatRepresentIntegerParams @params, SecureRandom rng)
        {
            return Normeq.samplingRandomIdealO0GivenNorm(secretIdeal, secretNorm, true, @params, null, rng);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private SQIsignKeyGen()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result protocolsKeygenFull(Ibz secretSodN, QuatRepresentIntegerParams @params, QuatAlg bpoo, int generatorExponent, int conjugateExponent, int torsionExponent, long powerOfTwoTorsion, IdealToIsogeny idealToIsogeny, ToHint toHint, SecureRandom rng)
        {
            SQIsignSecretKeyData sQIsignSecretKeyData = new SQIsignSecretKeyData();
            EcBasis EcBasis = new EcBasis();
            int num = 0;
            // This is the key's own ideal object, so whatever the sampling and reduction steps
            // store in it becomes the returned key's ideal.
            QuatLeftIdeal secretIdeal = sQIsignSecretKeyData.secretIdeal;
            while (num == 0)
            {
                int num2 = SQIsignKeyGen.sampleSecretIdeal(secretIdeal, secretSodN, @params, rng);
                // Reduction runs only after a successful sample; a failed sample leaves num3 at 0,
                // so both failures reach continue and retry with fresh randomness.
                int num3 = ((num2 != 1) ? 0 : SQIsignKeyGen.reduceToPrimeNormEquivalent(secretIdeal, bpoo, generatorExponent, conjugateExponent, rng));

                if (num2 != 1 || num3 != 1)
                {
                    continue;
                }

                // Reached only when both earlier steps returned 1; a nonzero result ends the loop,
                // and EcBasis and the key's curve are read below.
                num = idealToIsogeny.arbitraryIsogenyEvaluation(EcBasis, sQIsignSecretKeyData.curve, secretIdeal, rng);
            }

            // The hint uses the key's canonicalBasis and curve at torsionExponent bits and does
            // not depend on the matrix computed next.
            int num4 = toHint.toHint(sQIsignSecretKeyData.canonicalBasis, sQIsignSecretKeyData.curve, torsionExponent);
            // Expresses the computed EcBasis against the key's canonicalBasis as a 2x2 matrix of
            // integers; a null return ends key generation with IllegalStateException instead of
            // another retry.
            BigInteger[][] array = EcDlog.changeOfBasisMatrixTate(sQIsignSecretKeyData.canonicalBasis, EcBasis, sQIsignSecretKeyData.curve, torsionExponent, torsionExponent, powerOfTwoTorsion);
            if (array != null)
            {
                Ibz.set(sQIsignSecretKeyData.matBAcanToBA0Two[0][0], 0L);
                // Each matrix entry takes the BigInteger reference straight from the result array.
                sQIsignSecretKeyData.matBAcanToBA0Two[0][0].v = array[0][0];
                sQIsignSecretKeyData.matBAcanToBA0Two[0][1].v = array[0][1];
                sQIsignSecretKeyData.matBAcanToBA0Two[1][0].v = array[1][0];
                sQIsignSecretKeyData.matBAcanToBA0Two[1][1].v = array[1][1];
                return new Result(sQIsignSecretKeyData, num4);
            }

            IllegalStateException ex = new IllegalStateException("change_of_basis_matrix_tate: dlog failed");
            throw ex;
        }
    }
}
