/*
 * Describes a curve by its coefficient pair A and C, a point A24, a flag about A24, and the field
 * arithmetic to use. The two copy methods move all five fields together, so A24 and its flag
 * travel with A and C.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    public sealed class EcCurve : java.lang.Object
    {
        /// <summary>
        /// Starts with A = 0, C = 1, the flag cleared, and the level-1 field instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EcCurve()
        {
            A = Fp2.zero();
            C = Fp2.one();
            A24 = new EcPoint();
            isA24ComputedAndNormalized = false;
            @field = GfFieldLvl1.INSTANCE;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void copy(EcCurve outParams, EcCurve inParams)
        {
            Fp2.copy(outParams.A, inParams.A);
            Fp2.copy(outParams.C, inParams.C);
            EcPoint.copy(outParams.A24, inParams.A24);
            outParams.isA24ComputedAndNormalized = inParams.isA24ComputedAndNormalized;
            outParams.@field = inParams.@field;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EcCurve copy()
        {
            EcCurve ecCurve = new EcCurve();
            Fp2.copy(ecCurve.A, A);
            Fp2.copy(ecCurve.C, C);
            EcPoint.copy(ecCurve.A24, A24);
            ecCurve.isA24ComputedAndNormalized = isA24ComputedAndNormalized;
            ecCurve.@field = @field;
            return ecCurve;
        }

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public Fp2 A;

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public Fp2 C;

        [Modifiers(Modifiers.Public | Modifiers.Final)]
        public EcPoint A24;

        public bool isA24ComputedAndNormalized;

        /// <summary>
        /// EcDlog's overloads without a GfField argument take the arithmetic from this field;
        /// copying assigns this reference rather than duplicating it.
        /// </summary>
        public GfField field;
    }
}
