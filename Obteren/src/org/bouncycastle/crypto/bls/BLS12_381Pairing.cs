/*
 * Computes pairings between G1 and G2 points as a product of Miller loops followed by one shared
 * final exponentiation. multiPair runs a single loop over the bits of ABS_X, in which each pair's
 * projective running point T is doubled, and added to Q when the bit is set, and each resulting
 * line value is multiplied into one Fp12 accumulator. The final exponentiation applies
 * (p^6−1)(p^2+1) cheaply through conjugation and Frobenius maps, then hardPart handles the
 * remaining factor using powers by the loop parameter. The static constructor derives X and
 * ONE_MINUS_X_OVER_3 from ABS_X and runs before any pairing.
 */
using java.lang;
using java.math;
using org.bouncycastle.math.ec;
namespace org.bouncycastle.crypto.bls
{
    public class BLS12_381Pairing : java.lang.Object
    {
        /// <summary>
        /// Absolute value of the loop parameter; its bits drive the Miller loop and expByX, while X
        /// holds its negation.
        /// </summary>
        private static BigInteger ABS_X;
        internal static BigInteger hardExponent;

        private static BigInteger X;

        /// <summary>
        /// (1 − X)/3 = (1 + ABS_X)/3, the first exponent used in hardPart; the static constructor
        /// checks that the division is exact.
        /// </summary>
        private static BigInteger ONE_MINUS_X_OVER_3;

        public static BigInteger HARD_EXPONENT => hardExponent;

        public static Fp12Element multiPair(ECPoint[] ecparr, BLS12_381G2Point[] blsgparr)
        {
            if (ecparr.Length != blsgparr.Length)
            {
                string text = "g1 / g2 arrays must be the same length";
                
                throw new IllegalArgumentException(text);
            }

            // Pairs with either point at infinity contribute one to the product and are skipped;
            // e.g. with pairs (P1,Q1), (∞,Q2), (P3,∞) count is 1. If no pair remains, the result
            // is ONE with no final exponentiation.
            int count = 0;
            for (int i = 0; i < ecparr.Length; i++)
            {
                if (!ecparr[i].isInfinity() && !blsgparr[i].isInfinity())
                {
                    count++;
                }
            }

            if (count == 0)
            {
                return Fp12Element.ONE;
            }

            BigInteger[] negPx = new BigInteger[count];
            BigInteger[] py = new BigInteger[count];
            Fp2Element[] qx = new Fp2Element[count];
            Fp2Element[] qy = new Fp2Element[count];
            Fp2Element[][] points = new Fp2Element[count][];
            int pos = 0;
            for (int j = 0; j < ecparr.Length; j++)
            {
                if (!ecparr[j].isInfinity() && !blsgparr[j].isInfinity())
                {
                    ECPoint p = ecparr[j].normalize();
                    // Storing −Px mod P once lets both line evaluations scale by it with mulFp
                    // instead of negating on every iteration.
                    negPx[pos] = p.getAffineXCoord().toBigInteger().negate().mod(Fp2Element.P);
                    py[pos] = p.getAffineYCoord().toBigInteger();
                    qx[pos] = blsgparr[j].x();
                    qy[pos] = blsgparr[j].y();
                    // Each running point T starts at Q in projective form with Z = 1; the step
                    // functions overwrite this array in place, so it carries T from one bit to the
                    // next.
                    points[pos] = new Fp2Element[]
                    {
                        qx[pos], qy[pos], Fp2Element.ONE
                    };
                    pos++;
                }
            }

            Fp12Element f = Fp12Element.ONE;
            // The loop starts one bit below the top because initializing T = Q already accounts
            // for the leading 1 bit.
            int topBit = ABS_X.bitLength() - 1;
            for (int k = topBit - 1; k >= 0; k--)
            {
                f = f.square();
                // All pairs share the one squaring of f per bit, which is why the loops over pairs
                // sit inside the bit loop rather than each pair running its own Miller loop.
                for (int n = 0; n < count; n++)
                {
                    f = doublingStep(f, points[n], negPx[n], py[n]);
                }

                if (ABS_X.testBit(k))
                {
                    for (int n = 0; n < count; n++)
                    {
                        f = additionStep(f, points[n], qx[n], qy[n], negPx[n], py[n]);
                    }
                }
            }

            // Conjugation equals inversion once the final exponentiation is applied, which
            // accounts for looping over ABS_X while X itself is negative.
            return finalExponentiation(f.conjugate());
        }

        /// <summary>
        /// In the cyclotomic subgroup conjugation is inversion, so this returns f^X = f^(−ABS_X); f
        /// must already lie in that subgroup.
        /// </summary>
        private static Fp12Element expByX(Fp12Element f)
        {
            return f.cyclotomicPowCompressed(ABS_X).conjugate();
        }

        // 
        // Raises the value to (p^6 - 1) * (p^2 + 1) * ((p^4 - p^2 + 1) / r)
        // 
        private static Fp12Element finalExponentiation(Fp12Element f)
        {
            // Conjugation is the p^6 Frobenius, so conj(f)·f^−1 = f^(p^6−1); the Frobenius-squared
            // product then applies (p^2+1). The result lies in the cyclotomic subgroup, which the
            // cyclotomic power routines in hardPart depend on.
            Fp12Element easy1 = f.conjugate().mul(f.inverse());
            Fp12Element easy2 = easy1.frobeniusSquared().mul(easy1);
            return hardPart(easy2);
        }

        // 
        // Hard part (up to permutation)
        // 
        // Performs the "hard part" of the final exponentiation with the simplest addition-chain
        // exponentiation known.
        // 
        // Adapted from https://eprint.iacr.org/2020/875.pdf Algorithm 6.
        // 
        public static Fp12Element hardPart(Fp12Element fe)
        {
            Fp12Element t0 = fe.cyclotomicPow(ONE_MINUS_X_OVER_3);
            // t1 = t0^ABS_X · t0 = t0^(1−X) because X = −ABS_X; with t0 = fe^((1−X)/3) this gives
            // fe^((1−X)²/3).
            Fp12Element t1 = t0.cyclotomicPowCompressed(ABS_X).mul(t0);
            Fp12Element t2 = expByX(t1).mul(t1.frobenius());
            Fp12Element t3 = expByX(expByX(t2));
            Fp12Element t4 = t3.mul(t2.frobeniusSquared()).mul(t2.conjugate());
            return t4.mul(fe);
        }

        private static Fp12Element doublingStep(Fp12Element f, Fp2Element[] t, BigInteger negPx, BigInteger py)
        {
            Fp2Element x = t[0];
            Fp2Element y = t[1];
            Fp2Element z = t[2];
            // A zero Y means T has order 2, which cannot happen for a point in the prime-order
            // subgroup, so the G2 input is reported as outside it.
            if (y.isZero())
            {
                string text = "Miller loop doubled a point of order 2: G2 input not in the subgroup";
                throw new ArithmeticException(text);
            }

            Fp2Element yy = y.square();
            Fp2Element zz = z.square();
            // bzz = 12·ξ·Z², where ξ is the factor applied by mulByNonResidue: 3·Z² is multiplied
            // by ξ and then doubled twice. bzz3 is three times that.
            Fp2Element bzz = zz.add(zz).add(zz).mulByNonResidue();
            bzz = bzz.add(bzz);
            bzz = bzz.add(bzz);
            Fp2Element bzz3 = bzz.add(bzz).add(bzz);
            // (Y+Z)² − Y² − Z² yields 2YZ using a squaring instead of a multiplication.
            Fp2Element yz2 = y.add(z).square().sub(yy).sub(zz);
            Fp2Element xx = x.square();
            Fp2Element bzzSq = bzz.square();
            Fp2Element xy = x.mul(y);
            // New coordinates: X' = 2XY(Y² − bzz3), Y' = (Y² + bzz3)² − 12·bzz², and Z' = 4·Y²·2YZ
            // = 8Y³Z.
            Fp2Element newX = xy.add(xy).mul(yy.sub(bzz3));
            Fp2Element bzzSq12 = bzzSq.add(bzzSq).add(bzzSq);
            bzzSq12 = bzzSq12.add(bzzSq12);
            bzzSq12 = bzzSq12.add(bzzSq12);
            Fp2Element newY = yy.add(bzz3).square().sub(bzzSq12);
            Fp2Element newZ = yy.mul(yz2);
            newZ = newZ.add(newZ);
            newZ = newZ.add(newZ);
            // Tangent-line coefficients fill slots 0, 1 and 4 of the sparse Fp12 product: Y² −
            // bzz, 3X²·(−Px) and 2YZ·Py.
            Fp2Element l0 = yy.sub(bzz);
            Fp2Element l1 = xx.add(xx).add(xx).mulFp(negPx);
            Fp2Element l4 = yz2.mulFp(py);
            // T is overwritten only after the line coefficients have used the old X, Y and Z.
            t[0] = newX;
            t[1] = newY;
            t[2] = newZ;
            return f.mulBy014(l0, l1, l4);
        }

        private static Fp12Element additionStep(Fp12Element f, Fp2Element[] t, Fp2Element qx, Fp2Element qy, BigInteger negPx,
            BigInteger py)
        {
            Fp2Element x = t[0];
            Fp2Element y = t[1];
            Fp2Element z = t[2];
            // theta = Y − qy·Z and lambda = X − qx·Z compare T with affine Q scaled to T's Z; a
            // zero lambda means equal x-coordinates, so T = ±Q.
            Fp2Element theta = y.sub(qy.mul(z));
            Fp2Element lambda = x.sub(qx.mul(z));
            if (lambda.isZero())
            {
                string text = "Miller loop reached T = +-Q: G2 input not in the subgroup";
                throw new ArithmeticException(text);
            }

            Fp2Element thetaSq = theta.square();
            Fp2Element lambdaSq = lambda.square();
            Fp2Element lambdaCu = lambda.mul(lambdaSq);
            Fp2Element xLambdaSq = x.mul(lambdaSq);
            // w = λ³ + Zθ² − 2Xλ², giving X' = λw, Y' = θ(Xλ² − w) − λ³Y and Z' = Zλ³.
            Fp2Element w = lambdaCu.add(z.mul(thetaSq)).sub(xLambdaSq.add(xLambdaSq));
            Fp2Element newX = lambda.mul(w);
            Fp2Element newY = theta.mul(xLambdaSq.sub(w)).sub(lambdaCu.mul(y));
            Fp2Element newZ = z.mul(lambdaCu);
            // Chord-line coefficients θ·qx − λ·qy, θ·(−Px) and λ·Py go into the same slots 0, 1
            // and 4 as in doubling.
            Fp2Element l0 = theta.mul(qx).sub(lambda.mul(qy));
            Fp2Element l1 = theta.mulFp(negPx);
            Fp2Element l4 = lambda.mulFp(py);
            t[0] = newX;
            t[1] = newY;
            t[2] = newZ;
            return f.mulBy014(l0, l1, l4);
        }

        private BLS12_381Pairing()
        {
        }

        /// <summary>
        /// Single-pair form of multiPair; it returns ONE if either point is at infinity.
        /// </summary>
        public static Fp12Element pair(ECPoint ecp, BLS12_381G2Point blsgp)
        {
            return multiPair(new ECPoint[]
            {
                ecp
            }, new BLS12_381G2Point[]
            {
                blsgp
            });
        }
        static BLS12_381Pairing()
        {
            // ABS_X is assigned first because X and ONE_MINUS_X_OVER_3 are derived from it.
            ABS_X = new BigInteger("d201000000010000", 16);
            // hardExponent = (p^4 − p^2 + 1) / ORDER using integer division, exposed through
            // HARD_EXPONENT.
            hardExponent = Fp2Element.P.pow(4).subtract(Fp2Element.P.pow(2)).add(BigInteger.ONE).divide(BLS12_381G1.ORDER);
            X = ABS_X.negate();
            BigInteger[] quotientAndRemainder =
                BigInteger.ONE.subtract(X).divideAndRemainder(BigInteger.valueOf(3L));
            // A nonzero remainder aborts type initialization with IllegalStateException, so
            // hardPart never runs with a truncated exponent.
            if (quotientAndRemainder[1].signum() != 0)
            {
                string text = "1 - x must be divisible by 3 for BLS12 family";
                throw new IllegalStateException(text);
            }

            ONE_MINUS_X_OVER_3 = quotientAndRemainder[0];
        }
    }
}
