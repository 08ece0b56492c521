/*
 * Signs and verifies BLS signatures on BLS12-381, with signatures in G2. Message bytes collect in
 * a private growable buffer. Signing hashes them to a G2 point under the stored domain tag and
 * multiplies that point by the secret scalar. Verification checks that a two-pairing product
 * equals one. init decides which key is held, sets the other to null and empties the buffer, so it
 * must come before update. Both generate and verify wipe the buffer in a finally block, so every
 * message needs fresh update calls.
 */
using org.bouncycastle.crypto.bls;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.math.ec;
using org.bouncycastle.util;
using java.lang;
using IKVM.Attributes;
namespace org.bouncycastle.crypto.signers
{
	public class BLSSigner : Object, Signer
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private byte[] dst;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private WipingBuffer buffer;

		private bool forSigning;

		private BLSPrivateKeyParameters privateKey;

		private BLSPublicKeyParameters publicKey;

		public virtual void reset()
		{
			buffer.wipeAndReset();
		}

		public BLSSigner(byte[] dst)
		{
			buffer = new WipingBuffer();
			if (dst == null)
			{
				string s = "dst must not be null";
				throw new IllegalArgumentException(s);
			}
			// The tag is cloned, so later changes to the caller's array cannot alter hashing.
			this.dst = Arrays.clone(dst);
		}

		public BLSSigner()
			: this(BLS12_381BasicScheme.DST_G2_POP)
		{
		}

		public virtual void init(bool forSigning, CipherParameters parameters)
		{
			this.forSigning = forSigning;
			if (forSigning)
			{
				if (!(parameters is BLSPrivateKeyParameters))
				{
					string s = "signing requires a BLSPrivateKeyParameters";
					throw new IllegalArgumentException(s);
				}
				privateKey = (BLSPrivateKeyParameters)parameters;
				publicKey = null;
			}
			else
			{
				if (!(parameters is BLSPublicKeyParameters))
				{
					string s2 = "verification requires a BLSPublicKeyParameters";
					throw new IllegalArgumentException(s2);
				}
				privateKey = null;
				publicKey = (BLSPublicKeyParameters)parameters;
			}
			reset();
		}

		public virtual void update(byte b)
		{
			buffer.write(b);
		}

		public virtual void update(byte[] inBuf, int inOff, int inLen)
		{
			if (inBuf == null)
			{
				string s = "input must not be null";
				throw new NullPointerException(s);
			}
			buffer.write(inBuf, inOff, inLen);
		}

		[Throws(new string[] { "org.bouncycastle.crypto.CryptoException" })]
		public virtual byte[] generateSignature()
		{
			if ((!forSigning) || (privateKey == null))
			{
				string s = "BLSSigner not initialised for signing";
				throw new IllegalStateException(s);
			}
			// The snapshot is zeroed in the finally block, and reset wipes the buffer even if
			// hashing or multiplication throws.
			byte[] msg = buffer.snapshot();
			byte[] result;
			try
			{
				BLS12_381G2HashToCurve h = new BLS12_381G2HashToCurve(dst);
				BLS12_381G2Point message = h.hashToCurve(msg);
				// The signature is H(m) multiplied by the secret, using a constant-time multiply.
				BLS12_381G2Point signature = message.constantTimeMultiply(privateKey.getSecret());
				byte[] tmp = BLS12_381Serialization.compressG2(signature);
				result = tmp;
			}
			finally
			{
				Arrays.fill(msg, 0);
				reset();
			}
			return result;
		}

		public virtual bool verifySignature(byte[] signature)
		{
			if ((forSigning) || (publicKey == null))
			{
				string s = "BLSSigner not initialised for verification";
				throw new IllegalStateException(s);
			}
			try
			{
				BLS12_381G2Point decoded;
				try
				{
					// A malformed encoding returns false rather than throwing; only
					// IllegalArgumentException is caught here.
					decoded = BLS12_381Serialization.decompressG2(signature);
				}
				catch (IllegalArgumentException)
				{
					return false;
				}
				ECPoint publicPoint = publicKey.getPublicPoint();
				// Points at infinity or outside the G2 subgroup are rejected before any pairing is
				// computed.
				if (decoded.isInfinity() || (!BLS12_381SubgroupCheck.isInG2Subgroup(decoded)))
				{
					return false;
				}
				byte[] msg = buffer.snapshot();
				try
				{
					BLS12_381G2HashToCurve h = new BLS12_381G2HashToCurve(dst);
					BLS12_381G2Point messagePoint = h.hashToCurve(msg);
					ECCurve curve = BLS12_381G1.createCurve();
					ECPoint g = BLS12_381G1.getGenerator(curve);
					// The pairs (g, sig) and (-pk, H(m)) give e(g,sig)·e(-pk,H(m)), which equals
					// one exactly when e(g,sig) equals e(pk,H(m)).
					ECPoint[] g1Points = new ECPoint[2] { g, publicPoint.negate() };
					BLS12_381G2Point[] g2Points = new BLS12_381G2Point[2] { decoded, messagePoint };
					Fp12Element product = BLS12_381Pairing.multiPair(g1Points, g2Points);
					return Fp12Element.ONE.equals(product);
				}
				finally
				{
					Arrays.fill(msg, 0);
				}
			}
			finally
			{
				reset();
			}
		}

		/// <summary>
		/// Growable byte array that zeroes its old contents when it grows or is reset, so message
		/// bytes do not linger in discarded arrays.
		/// </summary>
		internal sealed class WipingBuffer : Object
		{
			private const int MaxArraySize = 2147483639;

			private byte[] buf;

			private int count;

			internal WipingBuffer()
			{
				buf = new byte[64];
			}

			internal void wipeAndReset()
			{
				// Only the first count bytes are cleared, because every byte past count is already
				// zero after growth or an earlier wipe.
				Arrays.fill(buf, 0, count, (byte)0);
				count = 0;
			}

			internal byte[] snapshot()
			{
				byte[] copy = new byte[count];
				System.Array.Copy(buf, 0, copy, 0, count);
				return copy;
			}

			internal void write(byte b)
			{
				// The sum is done as a long, so a count near the int maximum cannot wrap negative
				// and slip past the capacity check.
				ensureCapacity(longSize(count, 1));
				buf[count++] = b;
			}

			internal void write(byte[] input, int off, int len)
			{
				if (input == null)
				{
					string s = "input array must not be null";
					throw new NullPointerException(s);
				}
				if (off < 0 || len < 0 || (long)off + (long)len > input.Length)
				{
					string s2 = "off=" + off + " len=" + len + " in.length=" + input.Length;
					throw new IndexOutOfBoundsException(s2);
				}
				ensureCapacity(longSize(count, len));
				System.Array.Copy(input, off, buf, count, len);
				count += len;
			}

			private static long longSize(int a, int b)
			{
				return (long)a + (long)b;
			}

			/// <summary>
			/// Doubles the current length until the required size fits, capping at MaxArraySize.
			/// For example, a 64-byte buffer that needs 200 bytes grows 64→128→256. The old array
			/// is zeroed after its bytes are copied.
			/// </summary>
			private void ensureCapacity(long required)
			{
				if (required <= buf.Length)
				{
					return;
				}
				if (required > MaxArraySize)
				{
					string s = "BLSSigner buffer would exceed maximum array size";
					throw new OutOfMemoryError(s);
				}
				int newSize = buf.Length;
				while (newSize < required)
				{
					long doubled = (long)newSize << 1;
					if (doubled > MaxArraySize)
					{
						newSize = MaxArraySize;
						break;
					}
					newSize = (int)doubled;
				}
				byte[] newBuf = new byte[newSize];
				System.Array.Copy(buf, 0, newBuf, 0, count);
				Arrays.fill(buf, 0, count, (byte)0);
				buf = newBuf;
			}
		}
	}
}
