/*
 * Produces and checks BLS signatures in G2 where each message is first prefixed with the signer's
 * compressed G1 public key and then hashed to a G2 point under a fixed domain tag. sign and verify
 * both build the hashed input through augment, so the prefix bytes must match exactly for a
 * signature to verify. Single verification tests a two-pair pairing product against one. The
 * aggregate check hashes each augmented message and hands the resulting points to a shared
 * aggregation routine.
 */
using java.lang;
using java.math;
using org.bouncycastle.math.ec;
using org.bouncycastle.util;
namespace org.bouncycastle.crypto.bls
{
    public class BLS12_381MessageAugmentation : java.lang.Object
    {
        /// <summary>
        /// Domain separation tag given to every hash-to-curve instance in this class; DST returns
        /// this same array, so a write through it changes hashing for every caller.
        /// </summary>
        internal static byte[] dst;
	
        static BLS12_381MessageAugmentation()
        {
            dst = Strings.toUTF8ByteArray("BLS_SIG_BLS12381G2_XMD:SHA-256_SSWU_RO_AUG_");
        }

        public static byte[] DST => dst;

        /// <summary>
        /// The output is the compressed key bytes followed by the message bytes, so two keys
        /// signing the same message hash to different G2 points.
        /// </summary>
        internal static byte[] augment(ECPoint publicKey, byte[] message)
        {
            byte[] ser = BLS12_381Serialization.compressG1(publicKey);
            return Arrays.concatenate(ser, message);
        }

        private BLS12_381MessageAugmentation()
        {
        }

        /// <summary>
        /// Derives the public key from bi, hashes the key-prefixed barr to G2, and multiplies that
        /// point by bi to form the signature.
        /// </summary>
        public static BLS12_381G2Point sign(BigInteger bi, byte[] barr)
        {
            ECPoint pk = BLS12_381BasicScheme.skToPk(bi);

            byte[] augmented = augment(pk, barr);
            
            BLS12_381G2HashToCurve hashToCurve = new BLS12_381G2HashToCurve(dst);
            
            BLS12_381G2Point hashed = hashToCurve.hashToCurve(augmented);
            return hashed.constantTimeMultiplyInG2(bi);
        }

        public static bool verify(ECPoint ecp, byte[] barr, BLS12_381G2Point blsgp)
        {
            if (barr == null)
            {
                string text = "message must not be null";
                throw new NullPointerException(text);
            }

            if (!BLS12_381BasicScheme.keyValidate(ecp))
            {
                return false;
            }

            // A signature that is null, at infinity or outside the G2 subgroup is rejected before
            // any hashing or pairing work.
            if (blsgp == null || blsgp.isInfinity() || !BLS12_381SubgroupCheck.isInG2Subgroup(blsgp))
            {
                return false;
            }

            byte[] augmented = augment(ecp, barr);
            
            BLS12_381G2HashToCurve hashToCurve = new BLS12_381G2HashToCurve(dst);
            BLS12_381G2Point hashed = hashToCurve.hashToCurve(augmented);
            ECCurve curve = BLS12_381G1.createCurve();
            ECPoint gen = BLS12_381G1.getGenerator(curve);
            // The product e(G1 generator, sig)·e(−pk, H) equals one exactly when e(g, sig) = e(pk,
            // H), so one multi-pairing with a single final exponentiation replaces two separate
            // pairings.
            Fp12Element result = BLS12_381Pairing.multiPair(new ECPoint[]
            {
                gen, ecp.negate()
            }, new BLS12_381G2Point[]
            {
                blsgp, hashed
            });
            return Fp12Element.ONE.equals(result);
        }


        // 
        // Verify an aggregate BLS signature computed over possibly different messages by possibly different keys
        // 
        public static bool aggregateVerify(ECPoint[] ecparr, byte[][] barr, BLS12_381G2Point blsgp)
        {
            if (ecparr == null || barr == null || ecparr.Length != barr.Length || ecparr.Length == 0)
            {
                return false;
            }
            // Every entry is null-checked before any key is validated, so a null at any index
            // throws, e.g. "pks[2] must not be null", even when an earlier key would have made the
            // method return false.
            for (int i = 0; i < barr.Length; i++)
            {
                if (ecparr[i] == null)
                {
                    string text = new StringBuilder().append("pks[").append(i).append("] must not be null")
                        .toString();
                    
                    throw new NullPointerException(text);
                }

                if (barr[i] == null)
                {
                    string text2 = new StringBuilder().append("messages[").append(i).append("] must not be null")
                        .toString();
                    
                    throw new NullPointerException(text2);
                }
            }

            BLS12_381G2HashToCurve hashToCurve = new BLS12_381G2HashToCurve(dst);
            BLS12_381G2Point[] hashedPoints = new BLS12_381G2Point[ecparr.Length];
            for (int j = 0; j < ecparr.Length; j++)
            {
                if (!BLS12_381BasicScheme.keyValidate(ecparr[j]))
                {
                    return false;
                }

                // Each message is prefixed with its own key before hashing, matching how sign
                // builds its input.
                hashedPoints[j] = hashToCurve.hashToCurve(augment(ecparr[j], barr[j]));
            }

            return BLS12_381Aggregation.aggregateVerifyHashed(ecparr, hashedPoints, blsgp);
        }
    }
}
