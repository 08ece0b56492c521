/*
 * Computes a 2×2 matrix of exponents relating two bases, PQ and RS, on a curve through discrete
 * logarithms of Fp2 values. ecDlog2Tate normalizes the curve and both bases to z = 1 with one
 * batched inversion, builds the difference points P−R, P−S, R−Q and S−Q, and passes everything to
 * tateDlogPartial. That method runs EcBiext ladders, forms five ratios, maps each ratio v to
 * conj(v)/v, applies the cofactor power and extra squarings, and takes logarithms of four values
 * against the first through fp2Dlog2e and the recursive dlogRec. Any failed logarithm makes the
 * whole chain return null.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    [NonNestedInnerClass("org.bouncycastle.pqc.crypto.sqisign.EcDlog$DlogResult")]
    internal sealed class EcDlog : java.lang.Object
    {
        /// <summary>
        /// Lifts both normalized bases to Jacobian points and stores smw = P − R, smx = P − S, smy
        /// = R − Q and smz = S − Q, each formed by negating and then adding. It runs after
        /// cubicalNormalizationDlog, so the bases and curve it lifts already have z = 1 and C = 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void computeDifferencePoints(GfField gfField, PairingDlogParams pairingDlogParams, EcCurve ecCurve)
        {
            JacPoint jacPoint = new JacPoint();
            JacPoint jacPoint2 = new JacPoint();
            JacPoint jacPoint3 = new JacPoint();
            JacPoint jacPoint4 = new JacPoint();
            JacPoint jacPoint5 = new JacPoint();
            EcJac.init(jacPoint);
            EcJac.init(jacPoint2);
            EcJac.init(jacPoint3);
            EcJac.init(jacPoint4);
            EcJac.init(jacPoint5);
            EcBasisOps.liftBasisNormalized(gfField, jacPoint, jacPoint2, pairingDlogParams.PQ, ecCurve);
            EcBasisOps.liftBasisNormalized(gfField, jacPoint3, jacPoint4, pairingDlogParams.RS, ecCurve);
            EcJac.neg(gfField, jacPoint5, jacPoint3);
            EcJac.add(gfField, jacPoint5, jacPoint5, jacPoint, ecCurve);
            EcJac.toXz(gfField, pairingDlogParams.diff.smw, jacPoint5);
            EcJac.neg(gfField, jacPoint5, jacPoint4);
            EcJac.add(gfField, jacPoint5, jacPoint5, jacPoint, ecCurve);
            EcJac.toXz(gfField, pairingDlogParams.diff.smx, jacPoint5);
            EcJac.neg(gfField, jacPoint5, jacPoint2);
            EcJac.add(gfField, jacPoint5, jacPoint5, jacPoint3, ecCurve);
            EcJac.toXz(gfField, pairingDlogParams.diff.smy, jacPoint5);
            EcJac.neg(gfField, jacPoint5, jacPoint2);
            EcJac.add(gfField, jacPoint5, jacPoint5, jacPoint4, ecCurve);
            EcJac.toXz(gfField, pairingDlogParams.diff.smz, jacPoint5);
        }

        /// <summary>
        /// Inverts eleven values in one batch: x and z of P, Q and PmQ, x and z of R and S, and the
        /// curve's C. It then sets each point to (x/z : 1), stores ixP, ixQ, ixR and ixS as z/x,
        /// and rescales the caller's curve to (A/C, 1).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void cubicalNormalizationDlog(GfField gfField, PairingDlogParams pairingDlogParams, EcCurve ecCurve)
        {
            EcBasis pq = pairingDlogParams.PQ;
            EcBasis rs = pairingDlogParams.RS;
            Fp2[] array = new Fp2[11];
            array[0] = Fp2.zero();
            Fp2.copy(array[0], pq.P.x);
            array[1] = Fp2.zero();
            Fp2.copy(array[1], pq.P.z);
            array[2] = Fp2.zero();
            Fp2.copy(array[2], pq.Q.x);
            array[3] = Fp2.zero();
            Fp2.copy(array[3], pq.Q.z);
            array[4] = Fp2.zero();
            Fp2.copy(array[4], pq.PmQ.x);
            array[5] = Fp2.zero();
            Fp2.copy(array[5], pq.PmQ.z);
            array[6] = Fp2.zero();
            Fp2.copy(array[6], rs.P.x);
            array[7] = Fp2.zero();
            Fp2.copy(array[7], rs.P.z);
            array[8] = Fp2.zero();
            Fp2.copy(array[8], rs.Q.x);
            array[9] = Fp2.zero();
            Fp2.copy(array[9], rs.Q.z);
            array[10] = Fp2.zero();
            Fp2.copy(array[10], ecCurve.C);
            gfField.fp2BatchedInv(array, 11);
            gfField.fp2Mul(pairingDlogParams.ixP, pq.P.z, array[0]);
            gfField.fp2Mul(pq.P.x, pq.P.x, array[1]);
            Fp2.setOne(pq.P.z);
            gfField.fp2Mul(pairingDlogParams.ixQ, pq.Q.z, array[2]);
            gfField.fp2Mul(pq.Q.x, pq.Q.x, array[3]);
            Fp2.setOne(pq.Q.z);
            gfField.fp2Mul(pq.PmQ.x, pq.PmQ.x, array[5]);
            Fp2.setOne(pq.PmQ.z);
            gfField.fp2Mul(pairingDlogParams.ixR, rs.P.z, array[6]);
            gfField.fp2Mul(rs.P.x, rs.P.x, array[7]);
            Fp2.setOne(rs.P.z);
            gfField.fp2Mul(pairingDlogParams.ixS, rs.Q.z, array[8]);
            gfField.fp2Mul(rs.Q.x, rs.Q.x, array[9]);
            Fp2.setOne(rs.Q.z);
            gfField.fp2Mul(ecCurve.A, ecCurve.A, array[10]);
            Fp2.setOne(ecCurve.C);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DlogResult tateDlogPartial(GfField gfField, PairingDlogParams pairingDlogParams, int pow_dbl_a, long cofactor)
        {
            // This is the count of extra squarings applied after the cofactor power; if it is zero
            // or negative, no squaring happens.
            int num = pow_dbl_a - pairingDlogParams.e;
            EcPoint ecPoint = new EcPoint();
            EcPoint ecPoint2 = new EcPoint();
            EcPoint ecPoint3 = new EcPoint();
            EcPoint ecPoint4 = new EcPoint();
            EcPoint ecPoint5 = new EcPoint();
            EcPoint ecPoint6 = new EcPoint();
            EcPoint ecPoint7 = new EcPoint();
            EcPoint ecPoint8 = new EcPoint();
            EcPoint ecPoint9 = new EcPoint();
            EcPoint.copy(ecPoint, pairingDlogParams.PQ.P);
            EcPoint.copy(ecPoint2, pairingDlogParams.PQ.Q);
            EcPoint.copy(ecPoint3, pairingDlogParams.RS.P);
            EcPoint.copy(ecPoint4, pairingDlogParams.RS.Q);
            EcPoint.copy(ecPoint5, pairingDlogParams.PQ.PmQ);
            EcPoint.copy(ecPoint6, pairingDlogParams.diff.smw);
            EcPoint.copy(ecPoint7, pairingDlogParams.diff.smx);
            EcPoint.copy(ecPoint8, pairingDlogParams.diff.smy);
            EcPoint.copy(ecPoint9, pairingDlogParams.diff.smz);
            // Doubles P pow_dbl_a − 1 times while PmQ accumulates differential sums against it,
            // using ixQ.
            for (int i = 0; i < pow_dbl_a - 1; i++)
            {
                EcBiext.cubicalDBLADD(gfField, ecPoint5, ecPoint, ecPoint5, ecPoint, pairingDlogParams.ixQ, pairingDlogParams.A24);
            }
            // In each round, R and S are first used in a differential add and only then doubled,
            // so every sum uses that round's multiple. If e = 1, this loop does not run.
            for (int i = 0; i < pairingDlogParams.e - 1; i++)
            {
                EcBiext.cubicalADD(gfField, ecPoint6, ecPoint6, ecPoint3, pairingDlogParams.ixP);
                EcBiext.cubicalDBLADD(gfField, ecPoint8, ecPoint3, ecPoint8, ecPoint3, pairingDlogParams.ixQ, pairingDlogParams.A24);
                EcBiext.cubicalADD(gfField, ecPoint7, ecPoint7, ecPoint4, pairingDlogParams.ixP);
                EcBiext.cubicalDBLADD(gfField, ecPoint9, ecPoint4, ecPoint9, ecPoint4, pairingDlogParams.ixQ, pairingDlogParams.A24);
            }
            // The cross translations come before the self-translations, since translate(x, x)
            // overwrites x.
            EcBiext.translate(gfField, ecPoint5, ecPoint);
            EcBiext.translate(gfField, ecPoint6, ecPoint3);
            EcBiext.translate(gfField, ecPoint8, ecPoint3);
            EcBiext.translate(gfField, ecPoint7, ecPoint4);
            EcBiext.translate(gfField, ecPoint9, ecPoint4);
            EcBiext.translate(gfField, ecPoint, ecPoint);
            EcBiext.translate(gfField, ecPoint2, ecPoint2);
            EcBiext.translate(gfField, ecPoint3, ecPoint3);
            EcBiext.translate(gfField, ecPoint4, ecPoint4);
            EcPoint ecPoint10 = new EcPoint();
            Fp2[] array = new Fp2[5];
            Fp2[] array2 = new Fp2[5];
            for (int i = 0; i < 5; i++)
            {
                array[i] = Fp2.zero();
                array2[i] = Fp2.zero();
            }
            // Each ratio is stored as numerator and denominator. Entries 2 and 4 store their two
            // parts the other way round, so their quotient is the inverse of what pointRatio
            // returns.
            EcBiext.pointRatio(gfField, ecPoint10, ecPoint5, ecPoint, pairingDlogParams.PQ.Q);
            Fp2.copy(array[0], ecPoint10.x);
            Fp2.copy(array2[0], ecPoint10.z);
            EcBiext.pointRatio(gfField, ecPoint10, ecPoint6, ecPoint3, pairingDlogParams.PQ.P);
            Fp2.copy(array[1], ecPoint10.x);
            Fp2.copy(array2[1], ecPoint10.z);
            EcBiext.pointRatio(gfField, ecPoint10, ecPoint8, ecPoint3, pairingDlogParams.PQ.Q);
            Fp2.copy(array2[2], ecPoint10.x);
            Fp2.copy(array[2], ecPoint10.z);
            EcBiext.pointRatio(gfField, ecPoint10, ecPoint7, ecPoint4, pairingDlogParams.PQ.P);
            Fp2.copy(array[3], ecPoint10.x);
            Fp2.copy(array2[3], ecPoint10.z);
            EcBiext.pointRatio(gfField, ecPoint10, ecPoint9, ecPoint4, pairingDlogParams.PQ.Q);
            Fp2.copy(array2[4], ecPoint10.x);
            Fp2.copy(array[4], ecPoint10.z);
            // Because num is copied before array[i] is overwritten, the pair becomes den·conj(num)
            // over num·conj(den), giving conj(v)/v for v = num/den.
            for (int i = 0; i < 5; i++)
            {
                Fp2 fp = Fp2.zero();
                Fp2 fp2 = Fp2.zero();
                Fp2.copy(fp2, array[i]);
                EcBiext.fp2Frob(gfField, fp, array[i]);
                gfField.fp2Mul(array[i], array2[i], fp);
                EcBiext.fp2Frob(gfField, fp, array2[i]);
                gfField.fp2Mul(array2[i], fp2, fp);
            }
            // A single batched inversion handles all five denominators.
            gfField.fp2BatchedInv(array2, 5);
            for (int i = 0; i < 5; i++)
            {
                gfField.fp2Mul(array[i], array[i], array2[i]);
            }
            // Each value is raised to cofactor and then squared num times, which multiplies its
            // exponent by 2^num.
            for (int i = 0; i < 5; i++)
            {
                EcBiext.clearCofac(gfField, array[i], array[i], cofactor);
                for (int j = 0; j < num; j++)
                {
                    gfField.fp2Sqr(array[i], array[i]);
                }
            }
            // fp2Dlog2e returns x with target = base^x; the base is always array[0].
            DlogResult dlogResult = new DlogResult();
            dlogResult.r2 = EcDlog.fp2Dlog2e(gfField, array[1], array[0], pairingDlogParams.e);
            dlogResult.r1 = EcDlog.fp2Dlog2e(gfField, array[2], array[0], pairingDlogParams.e);
            dlogResult.s2 = EcDlog.fp2Dlog2e(gfField, array[3], array[0], pairingDlogParams.e);
            dlogResult.s1 = EcDlog.fp2Dlog2e(gfField, array[4], array[0], pairingDlogParams.e);
            if (dlogResult.r1 == null || dlogResult.r2 == null || dlogResult.s1 == null || dlogResult.s2 == null)
            {
                return null;
            }
            return dlogResult;
        }

        /// <summary>
        /// Returns x such that Q = R^x, recovered bit by bit over e bits. It returns zero when e ≤
        /// 0 and null when a bit cannot be matched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static java.math.BigInteger fp2Dlog2e(GfField gfField, Fp2 Q, Fp2 R, int e)
        {
            if (e <= 0)
            {
                return java.math.BigInteger.ZERO;
            }
            // The scratch arrays get floor(log2 e) + 2 slots, one for each recursion depth; for
            // example, e = 5 gives 4 slots.
            int num = 1;
            int num2 = e;
            while (num2 > 1)
            {
                num2 >>= 1;
                num++;
            }
            num++;
            Fp2[] array = new Fp2[num];
            Fp2[] array2 = new Fp2[num];
            for (int i = 0; i < num; i++)
            {
                array[i] = Fp2.zero();
                array2[i] = Fp2.zero();
            }
            Fp2.copy(array[0], Q);
            Fp2.copy(array2[0], R);
            java.math.BigInteger[] array3 = new java.math.BigInteger[1];
            array3[0] = java.math.BigInteger.ZERO;
            if (!EcDlog.dlogRec(gfField, array3, e, array, array2, 1))
            {
                return null;
            }
            return array3[0];
        }

        /// <summary>
        /// Solves g[depth−1] = h[depth−1]^x for an x of numPoints bits. Results go into outBi[0],
        /// and slots at other depths are updated along the way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool dlogRec(GfField gfField, java.math.BigInteger[] outBi, int numPoints, Fp2[] g, Fp2[] h, int depth)
        {
            if (numPoints == 0)
            {
                outBi[0] = java.math.BigInteger.ZERO;
                return true;
            }
            // A single bit is 0 when the target is 1 and 1 when the target equals the base;
            // anything else fails. For bit 0, every shallower base is squared. For bit 1, every
            // shallower target is first multiplied by its base, and then the base is squared.
            if (numPoints == 1)
            {
                Fp2 fp = g[depth - 1];
                Fp2 fp2 = h[depth - 1];
                if (Fp2.isOne(fp) != 0)
                {
                    outBi[0] = java.math.BigInteger.ZERO;
                    for (int i = 0; i < depth - 1; i++)
                    {
                        gfField.fp2Sqr(h[i], h[i]);
                    }
                    return true;
                }
                if (Fp2.isEqual(fp, fp2) != 0)
                {
                    outBi[0] = java.math.BigInteger.ONE;
                    for (int i = 0; i < depth - 1; i++)
                    {
                        gfField.fp2Mul(g[i], g[i], h[i]);
                        gfField.fp2Sqr(h[i], h[i]);
                    }
                    return true;
                }
                return false;
            }
            else
            {
                // Splits into num low bits and num2 high bits. Raising target and base to 2^num2
                // in the next depth slot lets the deeper call solve the low bits first. The high
                // bits are then solved at this depth on the values the base cases have updated.
                int num = numPoints >> 1;
                int num2 = numPoints - num;
                Fp2.copy(g[depth], g[depth - 1]);
                Fp2.copy(h[depth], h[depth - 1]);
                for (int i = 0; i < num2; i++)
                {
                    gfField.fp2Sqr(g[depth], g[depth]);
                    gfField.fp2Sqr(h[depth], h[depth]);
                }
                java.math.BigInteger[] array = new java.math.BigInteger[]
                {
                    java.math.BigInteger.ZERO
                };
                if (!EcDlog.dlogRec(gfField, array, num, g, h, depth + 1))
                {
                    return false;
                }
                java.math.BigInteger[] array2 = new java.math.BigInteger[]
                {
                    java.math.BigInteger.ZERO
                };
                if (!EcDlog.dlogRec(gfField, array2, num2, g, h, depth))
                {
                    return false;
                }
                // For example, numPoints = 3 gives num = 1, so x = low + (high << 1).
                outBi[0] = array[0].add(array2[0].shiftLeft(num));
                return true;
            }
        }

        /// <summary>
        /// Passes B2 as PQ and B1 as RS, with F as e and dim as the squaring level, and arranges
        /// r1, r2, s1, s2 into the first and second columns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static java.math.BigInteger[][] changeOfBasisMatrixTate(GfField gfField, EcBasis B1, EcBasis B2, EcCurve curve, int F, int dim, long cofactor)
        {
            DlogResult tateBasisChange = EcDlog.ecDlog2Tate(gfField, B2, B1, curve, F, dim, cofactor);
            if (tateBasisChange == null)
            {
                return null;
            }
            java.math.BigInteger[][] array = (java.math.BigInteger[][])ByteCodeHelper.multianewarray(typeof(java.math.BigInteger[][]).TypeHandle, new int[]
            {
                2,
                2
            });
            array[0][0] = tateBasisChange.r1;
            array[1][0] = tateBasisChange.r2;
            array[0][1] = tateBasisChange.s1;
            array[1][1] = tateBasisChange.s2;
            return array;
        }

        /// <summary>
        /// Passes B1 as PQ and B2 as RS, then returns the inverse of the matrix mod 2^F. It returns
        /// null when the discrete logarithm or the inversion fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static java.math.BigInteger[][] changeOfBasisMatrixTateInvert(GfField gfField, EcBasis B1, EcBasis B2, EcCurve curve, int F, int dim, long cofactor)
        {
            DlogResult tateBasisChange = EcDlog.ecDlog2Tate(gfField, B1, B2, curve, F, dim, cofactor);
            if (tateBasisChange == null)
            {
                return null;
            }
            java.math.BigInteger[][] array = (java.math.BigInteger[][])ByteCodeHelper.multianewarray(typeof(java.math.BigInteger[][]).TypeHandle, new int[]
            {
                2,
                2
            });
            array[0][0] = tateBasisChange.r1;
            array[1][0] = tateBasisChange.r2;
            array[0][1] = tateBasisChange.s1;
            array[1][1] = tateBasisChange.s2;
            java.math.BigInteger bigInteger = java.math.BigInteger.ONE.shiftLeft(F);
            java.math.BigInteger bigInteger2 = array[0][0].multiply(array[1][1]).subtract(array[0][1].multiply(array[1][0])).mod(bigInteger);
            java.math.BigInteger bigInteger3;
            // modInverse throws ArithmeticException when the determinant is even and so has no
            // inverse mod 2^F; that case returns null.
            try
            {
                bigInteger3 = bigInteger2.modInverse(bigInteger);
            }
            catch (java.lang.ArithmeticException)
            {
                return null;
            }
            java.math.BigInteger[][] array2 = (java.math.BigInteger[][])ByteCodeHelper.multianewarray(typeof(java.math.BigInteger[][]).TypeHandle, new int[]
            {
                2,
                2
            });
            // The result is the adjugate times the inverse determinant, with 2^F − x standing for
            // −x. mod keeps each entry in [0, 2^F). Example, F = 2 and M = [[1,0],[1,1]]: the
            // determinant is 1, so the result is [[1,0],[3,1]].
            array2[0][0] = array[1][1].multiply(bigInteger3).mod(bigInteger);
            array2[0][1] = bigInteger.subtract(array[0][1]).multiply(bigInteger3).mod(bigInteger);
            array2[1][0] = bigInteger.subtract(array[1][0]).multiply(bigInteger3).mod(bigInteger);
            array2[1][1] = array[0][0].multiply(bigInteger3).mod(bigInteger);
            return array2;
        }

        /// <summary>
        /// The caller's curve is normalized and rescaled in place. The bases are normalized as the
        /// copies held in pairingDlogParams. The order matters, because the difference points need
        /// the normalized values and tateDlogPartial needs both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DlogResult ecDlog2Tate(GfField gfField, EcBasis A_PQ, EcBasis A_RS, EcCurve curve, int e, int verifyLevel, long cofactor)
        {
            EcOps.normalizeCurveAndA24(curve);
            PairingDlogParams pairingDlogParams = new PairingDlogParams();
            pairingDlogParams.e = e;
            EcBasis.copy(pairingDlogParams.PQ, A_PQ);
            EcBasis.copy(pairingDlogParams.RS, A_RS);
            EcPoint.copy(pairingDlogParams.A24, curve.A24);
            EcDlog.cubicalNormalizationDlog(gfField, pairingDlogParams, curve);
            EcDlog.computeDifferencePoints(gfField, pairingDlogParams, curve);
            return EcDlog.tateDlogPartial(gfField, pairingDlogParams, verifyLevel, cofactor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private EcDlog()
        {
        }

        /// <summary>
        /// Takes the field from curve.field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static java.math.BigInteger[][] changeOfBasisMatrixTate(EcBasis B1, EcBasis B2, EcCurve curve, int F, int dim, long cofactor)
        {
            return EcDlog.changeOfBasisMatrixTate(curve.@field, B1, B2, curve, F, dim, cofactor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static java.math.BigInteger[][] changeOfBasisMatrixTateInvert(EcBasis B1, EcBasis B2, EcCurve curve, int F, int dim, long cofactor)
        {
            return EcDlog.changeOfBasisMatrixTateInvert(curve.@field, B1, B2, curve, F, dim, cofactor);
        }
    }
}
