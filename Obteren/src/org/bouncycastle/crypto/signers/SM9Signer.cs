using System;
using java.lang;
using java.math;
using java.security;

using org.bouncycastle.crypto;
using org.bouncycastle.crypto.digests;
using org.bouncycastle.crypto.generators;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.math.ec;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util;

namespace org.bouncycastle.crypto.signers
{
    /// <summary>
    /// SM9 digital signature (signing side and verification side).
    /// See GB/T 38635.2-2020.
    /// <para>
    /// The signature output is the concatenation of {@code h} (32-byte big-endian, the 32nd octet being the
    /// least significant byte) and the uncompressed encoding of S.
    /// </para>
    /// </summary>
    public class SM9Signer : Signer
    {
        /// <summary>
        /// Bounds the rejection loop in sign, so a faulty random source ends in an exception
        /// instead of looping forever.
        /// </summary>
        private const int MAX_REDRAWS = 128;
        private static readonly byte[] ZEROS = new byte[64];

        /// <summary>
        /// Length of the H2 output in octets <i>hlen</i> (320 bits = 40 octets).
        /// </summary>
        private const int HLEN = 40;

        /// <summary>
        /// Holds the 0x02 prefix followed by the message. h2 copies this state instead of finishing
        /// it, so it stays intact until restart.
        /// </summary>
        private readonly SM3Digest digest = new SM3Digest();
        private bool forSigning;
        private SM9SigPrivateKeyParameters signKey;
        private SM9SigMasterPublicKeyParameters verifyKey;
        private byte[] identity;
        private SecureRandom random;
        private Fp12 g;

        /// <summary>
        /// Returns the digest to the H2 starting state of the 0x02 prefix byte, with the message to
        /// follow through update. It runs on init and after every signature or verification, so no
        /// message data carries over.
        /// </summary>
        private void restart()
        {
            digest.reset();
            digest.update(ZEROS, 0, ZEROS.Length);
            digest.reset();
            digest.update((byte)0x02);
        }

        private byte[] sign()
        {
            ECPoint ds;
            // A destroyed key throws IllegalStateException. That is rethrown as the
            // CryptoException documented on generateSignature.
            try
            {
                ds = signKey.getPrivatePoint();
            }
            catch (IllegalStateException e)
            {
                throw new CryptoException("SM9 signing key destroyed", e);
            }

            BigInteger N = SM9Curve.N;

            for (int i = 0; i < MAX_REDRAWS; ++i)
            {
                // Step 2: w = g^r, with r drawn from [1, N-1].
                BigInteger r = BigIntegers.createRandomBigInteger(N.bitLength(), random);
                // r has as many bits as N, so it is below 2^bitLength(N). Rejecting 0 and values
                // at or above N keeps r uniform over [1, N-1], which reducing mod N would not.
                if (r.signum() == 0)
                {
                    continue;
                }
                if (r.compareTo(N) >= 0)
                {
                    continue;
                }

                // g was precomputed in init from the master public key. t depends on the secret
                // nonce r.
                Fp12 t = g.powSecureFixedBase(r);

                byte[] w = SM9Pairing.toBytes(t);
                BigInteger h;
                try
                {
                    h = h2(w);
                }
                finally
                {
                    // w is derived from the secret nonce, so it is wiped even if h2 throws.
                    Arrays.clear(w);
                }

                // l = (r - h) mod N
                BigInteger l = BigIntegers.modSubtract(N, r, h);

                // When l is 0, S would be the point at infinity, which verify rejects, so another
                // nonce is drawn.
                if (l.signum() == 0)
                {
                    continue;
                }

                // Step 3: S = [l] dS.
                ECPoint S = SM9Curve.multiplySecure(ds, l).normalize();

                // Step 4: encode (h, S).
                return encodeSignature(h, S);
            }

            // Statistically impossible without extreme bad luck or a broken RNG.
            throw new CryptoException("SM9 signing could not draw a usable nonce");
        }

        /// <summary>
        /// Malformed input yields false, never an exception. Only 97 octets are accepted: a
        /// 32-octet h, then a 65-octet point starting with 0x04.
        /// </summary>
        private bool verify(byte[] sig)
        {
            // Step 1: fixed encoding h || point(S).
            if (sig.Length != 32 + 65 || sig[32] != 0x04)
            {
                return false;
            }

            BigInteger N = SM9Curve.N;

            BigInteger h = new BigInteger(1, Arrays.copyOfRange(sig, 0, 32));
            // h2 only yields values in [1, N-1], so anything outside that range is rejected before
            // the costly pairing.
            if (h.compareTo(ECConstants.ONE) < 0 || h.compareTo(N.subtract(ECConstants.ONE)) > 0)
            {
                return false;
            }

            // decodePoint throws on bad encodings, which is mapped to false. Infinity and points
            // failing validation are rejected after decoding.
            ECPoint S;
            try
            {
                S = SM9Curve.Q.decodePoint(Arrays.copyOfRange(sig, 32, sig.Length));
            }
            catch (IllegalArgumentException)
            {
                return false;
            }
            if (S.isInfinity() || !S.isValid())
            {
                return false;
            }

            // Step 4: h1 = H1(ID || hid).
            BigInteger h1 = SM9Sm3.h1(Arrays.append(identity, (byte)0x01), N);

            // Step 5-7.
            ECPoint P = SM9Curve.multiplyPublic(S, h1);
            ECPoint Q = S.add(new FixedPointCombMultiplier().multiply(SM9Curve.g1, h));

            // w = e(P, P2) * e(Q, Ppub-s) in a single multi-pairing.
            Fp12 t = SM9Pairing.multiPair(new ECPoint[] { P, Q }, new SM9G2Point[] { SM9Curve.g2, verifyKey.getPointG2() });

            // w is wiped after the comparison whether it matches or not.
            byte[] w = SM9Pairing.toBytes(t);
            try
            {
                // hi' = H2(M' || w)
                return h2(w).equals(h);
            }
            finally
            {
                Arrays.clear(w);
            }
        }

        /// <summary>
        /// H2 over the 0x02 prefix, the message and t. T is 40 octets from SM3 with counters 1 and
        /// 2. Counter 1 fills T[0..31], and only 8 octets of counter 2 fill T[32..39]. Then h = (T
        /// mod (N-1)) + 1, so h always lies in [1, N-1].
        /// </summary>
        private BigInteger h2(byte[] t)
        {
            // Copying leaves the message state in digest unconsumed for later calls.
            SM3Digest sm3 = new SM3Digest(digest);
            sm3.update(t, 0, t.Length);
            // Snapshot after t. Each counter block restarts from it.
            SM3Digest lCtx = new SM3Digest(sm3);
            // HLEN octets of MGF1-SM3 keystream.
            byte[] T = new byte[HLEN];
            int ct = 1;
            for (int off = 0; off < HLEN; off += 32, ++ct)
            {
                sm3.reset(lCtx);
                // Counter as 4 big-endian octets, e.g. 2 gives 00 00 00 02.
                sm3.update((byte)(int)((uint)ct >> 24));
                sm3.update((byte)(int)((uint)ct >> 16));
                sm3.update((byte)(int)((uint)ct >> 8));
                sm3.update((byte)ct);
                if (HLEN - off >= 32)
                {
                    sm3.doFinal(T, off);
                }
                else
                {
                    byte[] tmp = new byte[32];
                    sm3.doFinal(tmp, 0);
                    Array.Copy(tmp, 0, T, off, HLEN - off);
                    Arrays.clear(tmp);
                }
            }
            // Scratch hash state holds derived material; reset before discarding.
            lCtx.reset(new SM3Digest());

            BigInteger h = new BigInteger(1, T).mod(SM9Curve.N.subtract(ECConstants.ONE)).add(ECConstants.ONE);
            return h;
        }


        /// <summary>
        /// Encode the signature {@code (h, S)}:
        /// {@code h} (32-byte big-endian) followed by the uncompressed encoding of S.
        /// </summary>
        private static byte[] encodeSignature(BigInteger h, ECPoint S)
        {
            // h is left-padded to exactly 32 octets, the fixed width verify splits on.
            return Arrays.concatenate(BigIntegers.asUnsignedByteArray(32, h), S.getEncoded(false));
        }

        // --- Signer ---

        /// <summary>
        /// Initialise with a {@link SM9SigPrivateKeyParameters} (signing, optionally {@link
        /// ParametersWithRandom}) or a {@link SM9SigMasterPublicKeyParameters} wrapped in {@link
        /// ParametersWithID} (verifying).
        /// </summary>
        public virtual void init(bool _forSigning, CipherParameters cp)
        {
            // Everything is cleared before validation. If init throws, forSigning is false and
            // verifyKey is null, so both generateSignature and verifySignature refuse.
            forSigning = false;
            signKey = null;
            verifyKey = null;
            identity = null;
            random = null;
            g = null;
            restart();

            CipherParameters _param = cp;
            byte[] _identity = null;
            if (_param is ParametersWithID)
            {
                // The identity is cloned, so later changes to the caller's array do not affect
                // verification.
                _identity = Arrays.clone(((ParametersWithID)_param).getID());
                _param = ((ParametersWithID)_param).getParameters();
            }

            SM9SigPrivateKeyParameters _signKey = null;
            SecureRandom _random = null;
            SM9SigMasterPublicKeyParameters mpk;

            if (_forSigning)
            {
                if (_param is ParametersWithRandom)
                {
                    _random = ((ParametersWithRandom)_param).getRandom();
                    _param = ((ParametersWithRandom)_param).getParameters();
                }
                if (!(_param is SM9SigPrivateKeyParameters))
                {
                    throw new IllegalArgumentException(
                        "SM9 signing requires an SM9SigPrivateKeyParameters user key");
                }
                _signKey = (SM9SigPrivateKeyParameters)_param;
                mpk = _signKey.getMasterPublicKey();
            }
            else
            {
                if (!(_param is SM9SigMasterPublicKeyParameters))
                {
                    throw new IllegalArgumentException(
                        "SM9 verification requires an SM9SigMasterPublicKeyParameters master public key");
                }
                if (_identity == null)
                {
                    throw new IllegalArgumentException(
                        "SM9 verification requires the signer identity (ParametersWithID)");
                }
                if (_identity.Length == 0)
                {
                    throw new IllegalArgumentException("identity cannot be empty");
                }
                mpk = (SM9SigMasterPublicKeyParameters)_param;
            }

            // The pairing value is computed once per init and reused for every signature.
            // Verification does not need it.
            Fp12 _g = _forSigning ? mpk.pairingWithP1() : null;

            // Single commit — all the new state in one sequence.
            signKey = _signKey;
            verifyKey = mpk;
            identity = _identity;
            // Uses the supplied random source, or the registrar's default when none was given.
            random = _forSigning ? CryptoServicesRegistrar.getSecureRandom(_random) : null;
            g = _g;
            forSigning = _forSigning;
        }

        public virtual void update(byte b)
        {
            digest.update(b);
        }

        public virtual void update(byte[] barr, int i1, int i2)
        {
            // This form avoids i1 + i2 overflowing. For example, i1 = int.MaxValue and i2 = 1
            // would wrap negative and pass a naive sum check.
            if (i1 < 0 || i2 < 0 || i1 > barr.Length - i2)
            {
                throw new IndexOutOfBoundsException();
            }

            digest.update(barr, i1, i2);
        }

        /// <summary>
        /// Sign the data appended via {@link #update(byte[],int,int)}. The signer is reset
        /// whatever the result.
        /// </summary>
        /// <exception cref="CryptoException">If signing fails (e.g. the signing key has been destroyed).</exception>
        public virtual byte[] generateSignature()
        {
            if (!forSigning)
            {
                throw new IllegalStateException("SM9Signer not initialised for signing");
            }

            try
            {
                return sign();
            }
            finally
            {
                // The message state is cleared even when signing throws, so the next signature
                // starts from an empty message.
                restart();
            }
        }

        /// <summary>
        /// Verify a signature over the data appended via {@link #update(byte[],int,int)}. All
        /// session resources are released whatever the result.
        /// </summary>
        public virtual bool verifySignature(byte[] barr)
        {
            // verifyKey is null when init was never called or threw.
            if (forSigning || verifyKey == null)
            {
                throw new IllegalStateException("SM9Signer not initialised for verification");
            }

            try
            {
                return verify(barr);
            }
            finally
            {
                restart();
            }
        }

        public virtual void reset()
        {
            restart();
        }
    }
}
