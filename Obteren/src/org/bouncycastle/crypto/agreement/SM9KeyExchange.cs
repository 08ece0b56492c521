/*
 * Runs one side of an SM9 key exchange, with the role fixed when the object is built. The caller
 * must call generateEphemeral, send its point, then call calculateKey with the peer's point; only
 * after that do the confirmation methods work. Drawing a new ephemeral clears the previous
 * session's pairing values and transcript, and calculateKey consumes the ephemeral, so one draw
 * serves exactly one key. The shared key comes from the SM3 KDF, and each confirmation tag is a
 * nested SM3 hash over the same stored values.
 */
using java.lang;
using java.math;
using java.security;
using org.bouncycastle.crypto.digests;
using org.bouncycastle.crypto.generators;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.math.ec;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util;


namespace org.bouncycastle.crypto.agreement {
	/// <summary>
	/// SM9 mutual key exchange protocol.
	/// <p>
	/// Protocol summary:
	/// <ul>
	/// <li>one party acts as initiator and the other as responder;</li>
	/// <li>each party owns an SM9 key-exchange user key and knows the
	/// identity of its peer;</li>
	/// <li>each party draws a random scalar and sends its ephemeral point
	/// computed from the peer identity;</li>
	/// <li>both parties calculate three pairing values and derive the keying
	/// material with the SM3 KDF over
	/// [idA, idB, RA, RB, g1, g2, g3];</li>
	/// <li>initiator and responder confirmation tags are computed with
	/// distinct prefix bytes.</li>
	/// </ul>
	/// </summary>
	public class SM9KeyExchange : Object {
		/// <summary>
		/// The peer identity is copied, so later changes to the caller's array do not reach the
		/// exchange; the key object itself is kept by reference.
		/// </summary>
		public SM9KeyExchange(SM9EncPrivateKeyParameters privateKey, byte[] peerId, bool isInitiator) {
			if (!privateKey.isExchangeKey()) {
				throw new IllegalArgumentException("SM9 key exchange requires a key-exchange user key from generateExchangeKey");
			}
			if (peerId == null) {
				throw new NullPointerException("peerIdentity cannot be null");
			}
			if (peerId.Length == 0) {
				throw new IllegalArgumentException("peerIdentity cannot be empty");
			}
			key = privateKey;
			peerIdentity = Arrays.clone(peerId);
			initiator = isInitiator;
		}

		public virtual ECPoint generateEphemeral(SecureRandom random) {
			// Clears the previous session so that a confirmation cannot be computed from stale
			// values before calculateKey runs again.
			g1 = null;
			g2 = null;
			g3 = null;
			identityA = null;
			identityB = null;
			raBytes = null;
			rbBytes = null;
			SecureRandom rng = CryptoServicesRegistrar.getSecureRandom(random);
			BigInteger order = SM9Curve.ORDER;
			// Draws candidates with as many bits as the group order and keeps the first one in [1,
			// order-1]; after 128 rejected draws it gives up with IllegalStateException.
			for (int i = 0; i != MAX_REDRAWS; i++) {
				BigInteger candidate = BigIntegers.createRandomBigInteger(order.bitLength(), rng);
				if (!(candidate.signum() == 0 || candidate.compareTo(order) >= 0)) {
					// The unchecked cast keeps only the low 8 bits of the hid value.
					byte hid = unchecked((byte)key.getHid());
					ECPoint ecPoint = key.getMasterPublicKey()
								   .multiplyRecipientPoint(peerIdentity, hid, candidate);
					ephemeralScalar = candidate;
					ephemeralPoint = ecPoint;
					return ephemeralPoint;
				}
			}
			throw new
			   IllegalStateException("SM9 key exchange could not draw a usable ephemeral");
		}

		public virtual byte[] calculateKey(int klenBits, ECPoint peerPoint) {
			if (klenBits <= 0) {
				throw new IllegalArgumentException("klenBits must be positive");
			}
			int bits = klenBits;
			int byteSize = 8;
			// Only whole bytes are accepted: for example 128 leaves remainder 0 and passes, while
			// 130 leaves 2 and is rejected.
			int remainder = ((byteSize != -1) ? (bits % byteSize) : 0);
			if (remainder != 0) {
				throw new IllegalArgumentException("klenBits must be a whole number of bytes");
			}
			if (ephemeralPoint == null) {
				throw new IllegalStateException("generateEphemeral must be called first");
			}
			// The peer point is normalized before it is checked, then rejected if it is at
			// infinity, lies on another curve or fails the validity test.
			peerPoint = peerPoint.normalize();
			if (peerPoint.isInfinity() || !SM9Curve.CURVE.equals(peerPoint.getCurve()) || !
				  peerPoint.isValid()) {
				throw new IllegalArgumentException("invalid SM9 peer ephemeral point");
			}
			BigInteger scalar = ephemeralScalar;
			Fp12 basePairing = key.getMasterPublicKey().pairingWithP2();
			SM9G2Point privatePoint = key.getPrivatePoint();
			Fp12 fpG1, fpG2, fpG3;
			// The responder swaps which pairing fills g1 and which fills g2, and raises the
			// pairing it computed with the peer point to its own scalar to get g3.
			if (initiator) {
				fpG1 = basePairing.powSecureFixedBase(scalar);
				fpG2 = SM9Pairing.pairing(peerPoint, privatePoint);
				fpG3 = fpG2.powSecure(scalar);
			} else {
				fpG1 = SM9Pairing.pairing(peerPoint, privatePoint);
				fpG2 = basePairing.powSecureFixedBase(scalar);
				fpG3 = fpG1.powSecure(scalar);
			}
			byte[] ownIdentity = key.getIdentity();
			// RA always holds the initiator's point and RB the responder's, whichever side is
			// computing.
			byte[] ra = SM9Curve.g1ToBytes(!initiator ? peerPoint : ephemeralPoint);
			byte[] rb = SM9Curve.g1ToBytes(!initiator ? ephemeralPoint : peerPoint);
			g1 = fpG1;
			g2 = fpG2;
			g3 = fpG3;
			identityA = !initiator ? peerIdentity : ownIdentity;
			identityB = !initiator ? ownIdentity : peerIdentity;
			raBytes = ra;
			rbBytes = rb;
			// Consuming the ephemeral means a second calculateKey without a new generateEphemeral
			// throws IllegalStateException.
			ephemeralScalar = null;
			ephemeralPoint = null;
			byte[] g1Bytes = SM9Pairing.toBytes(g1);
			byte[] g2Bytes = SM9Pairing.toBytes(g2);
			byte[] g3Bytes = SM9Pairing.toBytes(g3);
			byte[] kdfInput = Arrays.concatenate(new byte[][] { identityA, identityB, ra, rb, g1Bytes, g2Bytes, g3Bytes });
			// The finally block wipes the KDF input and the serialized pairings even when the KDF
			// throws.
			try {
				return SM9Sm3.kdf(kdfInput, klenBits);
			} finally {
				Arrays.clear(kdfInput);
				Arrays.clear(g1Bytes);
				Arrays.clear(g2Bytes);
				Arrays.clear(g3Bytes);
			}
		}

		public virtual byte[] getResponderConfirmation() {
			return confirmation(unchecked((byte)(-126)));
		}

		public virtual byte[] getInitiatorConfirmation() {
			return confirmation(unchecked((byte)(-125)));
		}

		/// <summary>
		/// Computes SM3(tag || g1 || SM3(g2 || g3 || idA || idB || RA || RB)); the two public
		/// methods differ only in the tag byte.
		/// </summary>
		private byte[] confirmation(byte tag) {
			int tagValue = (sbyte)tag;
			if (g1 == null) {
				throw new IllegalStateException("calculateKey must be called first");
			}
			SM3Digest digest = new SM3Digest();
			update(digest, g2);
			update(digest, g3);
			update(digest, identityA);
			update(digest, identityB);
			update(digest, raBytes);
			update(digest, rbBytes);
			byte[] inner = new byte[32];
			digest.doFinal(inner, 0);
			// The digest can be reused here because SM3Digest.doFinal resets it.
			digest.update((byte)tagValue);
			update(digest, g1);
			update(digest, inner);
			Arrays.clear(inner);
			byte[] result = new byte[32];
			digest.doFinal(result, 0);
			return result;
		}

		private static void update(SM3Digest digest, byte[] data) {
			digest.update(data, 0, data.Length);
		}

		/// <summary>
		/// Serializes the pairing value, feeds it to the digest, then wipes the temporary bytes.
		/// </summary>
		private static void update(SM3Digest digest, Fp12 value) {
			byte[] bytes = SM9Pairing.toBytes(value);
			update(digest, bytes);
			Arrays.clear(bytes);
		}

		private readonly SM9EncPrivateKeyParameters key;
		private readonly byte[] peerIdentity;
		private readonly bool initiator;
		private BigInteger ephemeralScalar;
		private ECPoint ephemeralPoint;
		private Fp12 g1;
		private Fp12 g2;
		private Fp12 g3;
		private byte[] identityA;
		private byte[] identityB;
		private byte[] raBytes;
		private byte[] rbBytes;
		private const int MAX_REDRAWS = 128;
	}
}
