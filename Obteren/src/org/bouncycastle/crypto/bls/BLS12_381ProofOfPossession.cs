/*
 * Signs and verifies BLS signatures in G2 under a proof-of-possession scheme, in which messages
 * are hashed directly under dst and a separate popDst tag is used when a key signs its own
 * compressed encoding. Each single verification goes through verifyImpl, which validates the key
 * and the signature and tests a two-pair pairing product against one. Aggregate checks either hash
 * each message and delegate to the shared aggregation routine, or, for one common message, sum the
 * public keys and verify once against the sum.
 */
using java.lang;
using java.math;
using org.bouncycastle.math.ec;
using org.bouncycastle.util;
namespace org.bouncycastle.crypto.bls
{
    public class BLS12_381ProofOfPossession : java.lang.Object
    {
        /// <summary>
        /// Tag for ordinary message signatures; popDst differs, so a proof of possession over the
        /// key bytes hashes to a different point than a signature over the same bytes as a message.
        /// The properties return these stored arrays themselves.
        /// </summary>
        internal static byte[] dst;
        internal static byte[] popDst;

        public static byte[] DST => dst;

        public static byte[] POP_DST => popDst;

        static BLS12_381ProofOfPossession()
        {
            dst = Strings.toUTF8ByteArray("BLS_SIG_BLS12381G2_XMD:SHA-256_SSWU_RO_POP_");
            popDst = Strings.toUTF8ByteArray("BLS_POP_BLS12381G2_XMD:SHA-256_SSWU_RO_POP_");
        }

        /// <summary>
        /// domain selects the tag the message is hashed under; a null message throws, while a
        /// failed key check or a signature that is null, at infinity or outside G2 returns false.
        /// </summary>
        private static bool verifyImpl(byte[] domain, ECPoint ecp, byte[] barr, BLS12_381G2Point blsgp)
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

            if (blsgp == null || blsgp.isInfinity() || !BLS12_381SubgroupCheck.isInG2Subgroup(blsgp))
            {
                return false;
            }

            BLS12_381G2HashToCurve hashToCurve = new BLS12_381G2HashToCurve(domain);
            BLS12_381G2Point hashed = hashToCurve.hashToCurve(barr);
            ECCurve curve = BLS12_381G1.createCurve();
            ECPoint gen = BLS12_381G1.getGenerator(curve);
            // e(g, sig)·e(−pk, H(m)) equals one exactly when e(g, sig) = e(pk, H(m)); the
            // multi-pairing shares a single final exponentiation.
            Fp12Element result = BLS12_381Pairing.multiPair(new ECPoint[]
            {
                gen, ecp.negate()
            }, new BLS12_381G2Point[]
            {
                blsgp, hashed
            });
            return Fp12Element.ONE.equals(result);
        }

        private BLS12_381ProofOfPossession()
        {
        }

        // 
        // Returns a G2 point representing a signature over barr with the secret key bi
        // 
        public static BLS12_381G2Point sign(BigInteger bi, byte[] barr)
        {
            // Rejects a null key, zero, negative values and any value at or above the group order,
            // so only 1 ≤ bi < ORDER is used.
            if (bi == null || bi.signum() <= 0 || bi.compareTo(BLS12_381G1.ORDER) >= 0)
            {
                string text = "invalid secret key";
                throw new IllegalArgumentException(text);
            }

            BLS12_381G2HashToCurve hashToCurve = new BLS12_381G2HashToCurve(dst);
            BLS12_381G2Point hashed = hashToCurve.hashToCurve(barr);
            return hashed.constantTimeMultiplyInG2(bi);
        }

        // 
        // Verifies a signature blsgp computed on message barr using the public key ecp
        // 
        public static bool verify(ECPoint ecp, byte[] barr, BLS12_381G2Point blsgp)
        {
            return verifyImpl(dst, ecp, barr, blsgp);
        }

        public static BLS12_381G2Point popProve(BigInteger bi)
        {
            ECPoint pk = BLS12_381BasicScheme.skToPk(bi);

            // The proof is a signature over the key's own compressed encoding, hashed under
            // popDst.
            byte[] ser = BLS12_381Serialization.compressG1(pk);
            
            BLS12_381G2HashToCurve hashToCurve = new BLS12_381G2HashToCurve(popDst);
            
            BLS12_381G2Point hashed = hashToCurve.hashToCurve(ser);
            return hashed.constantTimeMultiplyInG2(bi);
        }

        public static bool popVerify(ECPoint ecp, BLS12_381G2Point blsgp)
        {
            if (!BLS12_381BasicScheme.keyValidate(ecp))
            {
                return false;
            }

            // The key is validated here before compressG1 sees the point, and again inside
            // verifyImpl.
            byte[] ser = BLS12_381Serialization.compressG1(ecp);
            return verifyImpl(popDst, ecp, ser, blsgp);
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

            // As in the augmentation scheme, every entry is null-checked before any key is
            // validated.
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

                // Messages are hashed as given, with no key prefix.
                hashedPoints[j] = hashToCurve.hashToCurve(barr[j]);
            }

            return BLS12_381Aggregation.aggregateVerifyHashed(ecparr, hashedPoints, blsgp);
        }

        // 
        // Verify an aggregate BLS signature computed over the same message by possibly different keys
        // 
        public static bool fastAggregateVerify(ECPoint[] ecparr, byte[] barr, BLS12_381G2Point blsgp)
        {
            if (ecparr == null || ecparr.Length == 0)
            {
                return false;
            }

            // sum starts at key 0 and adds keys from index 1 on; every key, including the first,
            // is validated before the sum is used.
            ECPoint sum = ecparr[0];
            for (int i = 0; i < ecparr.Length; i++)
            {
                if (!BLS12_381BasicScheme.keyValidate(ecparr[i]))
                {
                    return false;
                }

                if (i > 0)
                {
                    sum = sum.add(ecparr[i]);
                }
            }

            sum = sum.normalize();
            // Keys whose sum lands at infinity are rejected rather than passed on for
            // verification.
            if (sum.isInfinity())
            {
                return false;
            }

            // Verifying against the summed key works because the pairing is bilinear in G1: e(Σpk,
            // H(m)) = Π e(pk_i, H(m)).
            return verifyImpl(dst, sum, barr, blsgp);
        }
    }
}
