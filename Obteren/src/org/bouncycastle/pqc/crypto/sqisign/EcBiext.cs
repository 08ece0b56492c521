/*
 * Provides x-only (x : z) arithmetic over Fp2 for weil and for the ratios EcDlog builds. weil
 * normalizes P and Q with one batched inversion into a per-call PairingParams, then weilN runs
 * monodromyI once per point and divides the two resulting ratios. monodromyI drives biextLadder2e,
 * which repeats cubicalDBLADD (a differential add against a fixed difference, given as the inverse
 * of its x, together with a doubling), then finishes with translate and pointRatio. The methods
 * keep no shared state; every result is written into an object the caller supplies.
 */
using System;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.pqc.crypto.sqisign
{
    internal sealed class EcBiext : java.lang.Object
    {
        /// <summary>
        /// Writes to outFp2 the value weilN derives from P, Q and PQ with e = pow2power. params_ is
        /// modified in place by curveNormalizeA24 before its A24 is copied, and cubicalDBLADD later
        /// reads only that copy's x coordinate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void weil(GfField gfField, Fp2 outFp2, int pow2power, EcPoint P, EcPoint Q, EcPoint PQ, EcCurve params_)
        {
            PairingParams pairingParams = new PairingParams();
            pairingParams.e = pow2power;
            EcBiext.cubicalNormalization(gfField, pairingParams, P, Q);
            EcPoint.copy(pairingParams.PQ, PQ);
            EcOps.curveNormalizeA24(params_);
            EcPoint.copy(pairingParams.A24, params_.A24);
            EcBiext.weilN(gfField, outFp2, pairingParams);
        }

        /// <summary>
        /// Replaces T by (xP·xT − zP·zT : zP·xT − xP·zT). If xP is zero, the selects give T
        /// swapped, (zT : xT); if zP is zero, they give T unchanged. The zP test runs second, so it
        /// decides when both are zero. Everything stays in temporaries until the final two copies,
        /// so xyT and xyP may be the same point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void translate(GfField gfField, EcPoint xyT, EcPoint xyP)
        {
            Fp2 fp2 = Fp2.zero();
            Fp2 fp2_ = Fp2.zero();
            Fp2 fp2_2 = Fp2.zero();
            Fp2 fp2_3 = Fp2.zero();
            gfField.fp2Mul(fp2, xyP.x, xyT.x);
            gfField.fp2Mul(fp2_, xyP.z, xyT.z);
            gfField.fp2Sub(fp2_2, fp2, fp2_);
            gfField.fp2Mul(fp2, xyP.z, xyT.x);
            gfField.fp2Mul(fp2_, xyP.x, xyT.z);
            gfField.fp2Sub(fp2_3, fp2, fp2_);
            int num = Fp2.isZero(xyP.x);
            Fp2.select(fp2_2, fp2_2, xyT.z, num);
            Fp2.select(fp2_3, fp2_3, xyT.x, num);
            int num2 = Fp2.isZero(xyP.z);
            Fp2.select(fp2_2, fp2_2, xyT.x, num2);
            Fp2.select(fp2_3, fp2_3, xyT.z, num2);
            Fp2.copy(xyT.x, fp2_2);
            Fp2.copy(xyT.z, fp2_3);
        }

        /// <summary>
        /// With isP true the base is Q, and the ladder starts from PQ and P using ixQ. With isP
        /// false the base is P, and it starts from PQ and Q using ixP. After e − 1 steps, outPoint
        /// = (second.x · base.x : first.x), where first and second are the ladder outputs after
        /// translation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void monodromyI(GfField gfField, EcPoint outPoint, PairingParams pairingParams, bool isP)
        {
            int num = (isP ? 1 : 0);
            Fp2 fp2 = Fp2.zero();
            EcPoint ecPoint = new EcPoint();
            EcPoint ecPoint2 = new EcPoint();
            EcPoint ecPoint3 = new EcPoint();
            EcPoint other = new EcPoint();
            if (num == 0)
            {
                EcPoint.copy(ecPoint, pairingParams.P);
                EcPoint.copy(ecPoint2, pairingParams.Q);
                Fp2.copy(fp2, pairingParams.ixP);
            }
            else
            {
                EcPoint.copy(ecPoint, pairingParams.Q);
                EcPoint.copy(ecPoint2, pairingParams.P);
                Fp2.copy(fp2, pairingParams.ixQ);
            }
            EcBiext.biextLadder2e(gfField, pairingParams.e - 1, ecPoint3, other, pairingParams.PQ, ecPoint2, fp2, pairingParams.A24);
            // The cross translation must come before the self-translation, because translating
            // other by itself overwrites the value this step needs.
            EcBiext.translate(gfField, ecPoint3, other);
            EcBiext.translate(gfField, other, other);
            EcBiext.pointRatio(gfField, outPoint, ecPoint3, other, ecPoint);
        }

        /// <summary>
        /// Returns (z1·x2)/(x1·z2), the ratio from isP false divided by the ratio from isP true,
        /// using a single inversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void weilN(GfField gfField, Fp2 outFp2, PairingParams pairingParams)
        {
            EcPoint ecPoint = new EcPoint();
            EcPoint ecPoint2 = new EcPoint();
            EcBiext.monodromyI(gfField, ecPoint, pairingParams, true);
            EcBiext.monodromyI(gfField, ecPoint2, pairingParams, false);
            gfField.fp2Mul(outFp2, ecPoint.x, ecPoint2.z);
            gfField.fp2Inv(outFp2);
            gfField.fp2Mul(outFp2, outFp2, ecPoint.z);
            gfField.fp2Mul(outFp2, outFp2, ecPoint2.x);
        }

        /// <summary>
        /// One batched inversion gives pairingParams.P and Q with z = 1, and also ixP = P.z/P.x and
        /// ixQ = Q.z/Q.x, the inverses of their affine x. For example, P = (6 : 3) gives P.x = 2
        /// and ixP = 1/2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void cubicalNormalization(GfField gfField, PairingParams pairingParams, EcPoint projectiveP, EcPoint projectiveQ)
        {
            Fp2[] array = new Fp2[]
            {
                projectiveP.x.copy(),
                projectiveP.z.copy(),
                projectiveQ.x.copy(),
                projectiveQ.z.copy()
            };
            gfField.fp2BatchedInv(array, 4);
            gfField.fp2Mul(pairingParams.ixP, projectiveP.z, array[0]);
            gfField.fp2Mul(pairingParams.ixQ, projectiveQ.z, array[2]);
            gfField.fp2Mul(pairingParams.P.x, projectiveP.x, array[1]);
            gfField.fp2Mul(pairingParams.Q.x, projectiveQ.x, array[3]);
            Fp2.setOne(pairingParams.P.z);
            Fp2.setOne(pairingParams.Q.z);
        }

        /// <summary>
        /// Writes (tPoint.x · tTranslated.x : basePoint.x); only x coordinates of the inputs are
        /// read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void pointRatio(GfField gfField, EcPoint ratioPoint, EcPoint basePoint, EcPoint tPoint, EcPoint tTranslated)
        {
            gfField.fp2Mul(ratioPoint.x, tPoint.x, tTranslated.x);
            Fp2.copy(ratioPoint.z, basePoint.x);
        }

        /// <summary>
        /// Sets t = p and u = q, then runs k in-place cubicalDBLADD steps. Each step replaces t by
        /// the differential sum of t and u and replaces u by its double. If k ≤ 0, t and u are left
        /// as plain copies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void biextLadder2e(GfField gfField, int k, EcPoint t, EcPoint u, EcPoint p, EcPoint q, Fp2 ixp, EcPoint a24)
        {
            EcPoint.copy(t, p);
            EcPoint.copy(u, q);
            for (int i = 0; i < k; i++)
            {
                EcBiext.cubicalDBLADD(gfField, t, u, t, u, ixp, a24);
            }
        }

        /// <summary>
        /// pPlusQ = (ixp·(U+V)² : (U−V)²) with U = (xp+zp)(xq−zq) and V = (xp−zp)(xq+zq). pMinusQ
        /// is the double of q: (X·Z : (X−Z)(Z + a24·(X−Z))) with X = (xq+zq)² and Z = (xq−zq)².
        /// Only ab24.x is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void cubicalDBLADD(GfField gfField, EcPoint pPlusQ, EcPoint pMinusQ, EcPoint p, EcPoint q, Fp2 ixp, EcPoint ab24)
        {
            Fp2 fp2 = Fp2.zero();
            Fp2 fp2_ = Fp2.zero();
            Fp2 fp2_2 = Fp2.zero();
            Fp2 fp2_3 = Fp2.zero();
            gfField.fp2Add(fp2, p.x, p.z);
            gfField.fp2Sub(fp2_, p.x, p.z);
            // p is fully read before pPlusQ.x is written, and q before pMinusQ.z is written. This
            // is what lets callers pass pPlusQ = p and pMinusQ = q.
            gfField.fp2Add(pPlusQ.x, q.x, q.z);
            gfField.fp2Sub(fp2_3, q.x, q.z);
            gfField.fp2Sqr(fp2_2, pPlusQ.x);
            gfField.fp2Sqr(pMinusQ.z, fp2_3);
            gfField.fp2Mul(fp2, fp2, fp2_3);
            gfField.fp2Mul(fp2_, fp2_, pPlusQ.x);
            gfField.fp2Add(pPlusQ.x, fp2, fp2_);
            gfField.fp2Sub(fp2_3, fp2, fp2_);
            gfField.fp2Sqr(pPlusQ.z, fp2_3);
            gfField.fp2Sqr(pPlusQ.x, pPlusQ.x);
            gfField.fp2Mul(pPlusQ.x, ixp, pPlusQ.x);
            gfField.fp2Sub(fp2_3, fp2_2, pMinusQ.z);
            gfField.fp2Mul(pMinusQ.x, fp2_2, pMinusQ.z);
            gfField.fp2Mul(fp2, fp2_3, ab24.x);
            gfField.fp2Add(fp2, fp2, pMinusQ.z);
            gfField.fp2Mul(pMinusQ.z, fp2, fp2_3);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private EcBiext()
        {
        }

        /// <summary>
        /// Performs only the differential-sum half of cubicalDBLADD, with U = (xm+zm)(xn−zn) and V
        /// = (xm−zm)(xn+zn). pm and pn are read in full first, so pPlusQ may be pm.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void cubicalADD(GfField gfField, EcPoint pPlusQ, EcPoint pm, EcPoint pn, Fp2 ixp)
        {
            Fp2 fp2 = Fp2.zero();
            Fp2 fp2_ = Fp2.zero();
            Fp2 fp2_2 = Fp2.zero();
            Fp2 fp2_3 = Fp2.zero();
            gfField.fp2Add(fp2, pm.x, pm.z);
            gfField.fp2Sub(fp2_, pm.x, pm.z);
            gfField.fp2Add(fp2_2, pn.x, pn.z);
            gfField.fp2Sub(fp2_3, pn.x, pn.z);
            gfField.fp2Mul(fp2, fp2, fp2_3);
            gfField.fp2Mul(fp2_, fp2_, fp2_2);
            gfField.fp2Add(fp2_2, fp2, fp2_);
            gfField.fp2Sub(fp2_3, fp2, fp2_);
            gfField.fp2Sqr(pPlusQ.z, fp2_3);
            gfField.fp2Sqr(fp2_2, fp2_2);
            gfField.fp2Mul(pPlusQ.x, ixp, fp2_2);
        }

        /// <summary>
        /// Maps a + b·i to a − b·i; each half is read before it is written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void fp2Frob(GfField gfField, Fp2 outFp2, Fp2 inFp2)
        {
            Fp.copy(outFp2.re, inFp2.re);
            gfField.fpNeg(outFp2.im, inFp2.im);
        }

        /// <summary>
        /// Sets result to vector raised to cofactor by square-and-multiply. vector is copied first,
        /// so result may be the same object. Example, cofactor 5 = 101b: start at bit 2 with v; bit
        /// 1 squares to v²; bit 0 squares to v⁴, then multiplies to v⁵.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void clearCofac(GfField gfField, Fp2 result, Fp2 vector, long cofactor)
        {
            // Shifting as unsigned keeps a negative cofactor from looping on sign bits; the loop
            // then walks the remaining bits from high to low, each square doubling the exponent so
            // far.
            int bit = 63;
            while (bit > 0 && (((ulong)cofactor >> bit) & 1UL) == 0UL)
            {
                bit--;
            }
            Fp2 fp2 = Fp2.zero();
            Fp2.copy(fp2, vector);
            Fp2.copy(result, vector);
            while (--bit >= 0)
            {
                gfField.fp2Sqr(result, result);
                if ((((ulong)cofactor >> bit) & 1UL) != 0UL)
                {
                    gfField.fp2Mul(result, result, fp2);
                }
            }
        }
    }
}
