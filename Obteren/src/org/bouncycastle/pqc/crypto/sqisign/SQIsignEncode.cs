/*
 * Serializes SQIsign public keys, secret keys and signatures to fixed-length byte arrays and back,
 * with every length, the field and the level-specific precomputed objects supplied through a
 * Params instance. Integers are written little-endian through two pairs of helpers:
 * decodeLE/encodeLE for the java BigInteger signature fields, and ibzFromBytes/ibzToBytes for the
 * Ibz key fields, the latter optionally as two's complement. Field elements go through the Params
 * field's fp2 codec, and a curve held projectively as (A : C) is written as the single value A/C
 * and read back with C set to one. The secret key begins with the full public key encoding, so its
 * parser reuses publicKeyFromBytes, reads the remaining fields, and then rebuilds the canonical
 * basis through the level's FromHint callback.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using org.bouncycastle.pqc.crypto.sqisign;

namespace org.bouncycastle.pqc.crypto.sqisign
{
	internal sealed class SQIsignEncode : java.lang.Object
	{
		/// <summary>
		/// Bundles one security level's sizes and constants; each level class builds one in its
		/// static constructor and passes it to every static method here.
		/// </summary>
		internal sealed class Params : java.lang.Object
		{
			internal GfField field;

			internal int fpEncodedBytes;

			internal int fp2EncodedBytes;

			internal int torsion2PowerBytes;

			internal int publicKeyBytes;

			internal int secretKeyBytes;

			internal int signatureBytes;

			internal int responseMatEntryBytes;

			internal int challCoeffBytes;

			internal int torsionEvenPower;

			internal QuatLattice maxordO0;

			internal QuatAlg quatalgPinfty;

			internal FromHint fromHint;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal Params(GfField fieldIn, int fpEncodedBytesIn, int torsion2PowerBytesIn, int publicKeyBytesIn, int secretKeyBytesIn, int signatureBytesIn, int responseMatEntryBytesIn, int challCoeffBytesIn, int torsionEvenPowerIn, QuatLattice maxordO0In, QuatAlg quatalgPinftyIn, FromHint fromHintIn)
			{
                this.field = fieldIn;
				fpEncodedBytes = fpEncodedBytesIn;
				// An Fp2 element is encoded as two Fp encodings, so its size is derived rather
				// than passed in; a 32-byte Fp gives a 64-byte Fp2.
				fp2EncodedBytes = 2 * fpEncodedBytesIn;
				torsion2PowerBytes = torsion2PowerBytesIn;
				publicKeyBytes = publicKeyBytesIn;
				secretKeyBytes = secretKeyBytesIn;
				signatureBytes = signatureBytesIn;
				responseMatEntryBytes = responseMatEntryBytesIn;
				challCoeffBytes = challCoeffBytesIn;
				torsionEvenPower = torsionEvenPowerIn;
				maxordO0 = maxordO0In;
				quatalgPinfty = quatalgPinftyIn;
				fromHint = fromHintIn;
			}
		}

		/// <summary>
		/// Lets the shared secret-key decoder call a level-specific basis reconstruction without
		/// depending on that level's type.
		/// </summary>
		internal interface FromHint
		{
			int fromHint(EcBasis p0, EcCurve p1, int p2, int p3);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private SQIsignEncode()
		{
		}

		/// <summary>
		/// Reads len little-endian bytes as a non-negative integer: the bytes are reversed into
		/// big-endian order behind a leading zero byte, so the BigInteger constructor never sees a
		/// set sign bit. Example: bytes 01 80 with len 2 become 00 80 01, which is 32769; len 0
		/// yields zero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static java.math.BigInteger decodeLE(byte[] src, int offset, int len)
		{
			byte[] be = new byte[len + 1];
			be[0] = 0;
			for (int i = 0; i < len; i++)
			{
				be[1 + i] = (byte)src[offset + len - 1 - i];
			}

			return new java.math.BigInteger(be);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void encodeLE(byte[] dst, int offset, java.math.BigInteger val, int len)
		{
			// A negative value is shifted up by 2^(8*len) so the bytes written are its len-byte
			// two's complement; -1 with len 2 becomes 65535 and is written as FF FF.
			byte[] be = ((val.signum() >= 0) ? val.toByteArray() : (val.add(java.math.BigInteger.ONE.shiftLeft(len * 8)).toByteArray()));

			// toByteArray may prefix a zero byte to keep a positive value's sign bit clear; that
			// byte is skipped, so 255 gives 00 FF and only FF is copied.
			int start = (((be.Length > 1) && ((be[0] & 0xFF) == 0)) ? 1 : 0);
			int beLen = be.Length - start;

			// A value longer than len bytes keeps only its low-order len bytes.
			if (beLen > len)
			{
				start += (beLen - len);
				beLen = len;
			}

			for (int i = 0; i < beLen; i++)
			{
				dst[offset + i] = (byte)be[start + beLen - 1 - i];
			}

			// The remaining high-order positions are zero-filled, so dst needs no prior clearing.
			for (int i = beLen; i < len; i++)
			{
				dst[offset + i] = 0;
			}
		}

		/// <summary>
		/// Builds the value starting from the most significant byte, which is the last one, then,
		/// when sgn is true and that byte's top bit is set, subtracts 2^(8*len) to read it as two's
		/// complement. Example: the single byte FF gives 255 unsigned or -1 signed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Ibz ibzFromBytes(byte[] src, int offset, int len, bool sgn)
		{
			int signed = (sgn ? 1 : 0);
			java.math.BigInteger acc = java.math.BigInteger.ZERO;

			for (int i = len - 1; i >= 0; i += -1)
			{
				acc = acc.shiftLeft(8).or(java.math.BigInteger.valueOf(((long)((long)((int)src[offset + i]) & (long)0xFF))));
			}

			if ((signed != 0) && ((src[offset + len - 1] & (long)0x80) != 0))
			{
				acc = acc.subtract(java.math.BigInteger.ONE.shiftLeft(8 * len));
			}

			return new Ibz(acc);
		}

		/// <summary>
		/// Writes the low len bytes, least significant first. A negative value is accepted only
		/// when sgn is true and is then replaced by 2^(8*len) + v, the inverse of ibzFromBytes;
		/// bits above len bytes are not written.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ibzToBytes(byte[] dst, int offset, Ibz val, int len, bool sgn)
		{
			int signed = (sgn ? 1 : 0);
			java.math.BigInteger v = val.v;

			if (v.signum() < 0)
			{
				if (signed == 0)
				{
					const string msg = "ibzToBytes: negative value, sgn=false";
					throw new java.lang.IllegalArgumentException((msg));
				}

				v = java.math.BigInteger.ONE.shiftLeft(8 * len).add(v);
			}

			for (int i = 0; i < len; i++)
			{
				dst[offset + i] = (byte)(v.intValue() & 0xFF);
				v = v.shiftRight(8);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int fp2FromBytes(Params p, Fp2 x, byte[] src, int offset)
		{
			return p.field.fp2Decode(x, src, offset);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void fp2ToBytes(Params p, byte[] dst, int offset, Fp2 a)
		{
			p.field.fp2Encode(dst, offset, a);
		}

		/// <summary>
		/// Layout: the curve value A/C in fp2EncodedBytes bytes, then one hint byte, so
		/// publicKeyBytes equals 2*fpEncodedBytes + 1 at each level.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void writePublicKey(Params p, SQIsignPublicKeyData pk, byte[] dst, int offset)
		{
			projToBytes(p, dst, offset, pk.curve.A, pk.curve.C);
			dst[offset + p.fp2EncodedBytes] = (byte)(pk.hintPk & 0xFF);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static SQIsignPublicKeyData publicKeyFromBytes(Params p, byte[] src, int offset)
		{
			SQIsignPublicKeyData pk = new SQIsignPublicKeyData();
			pk.curve.field = p.field;
			Fp2.setZero(pk.curve.A);
			Fp2.setZero(pk.curve.C);

			projFromBytes(p, pk.curve.A, pk.curve.C, src, offset);
			// A and C were just overwritten, so the curve is marked as not having its A24 value
			// computed.
			pk.curve.isA24ComputedAndNormalized = false;
			// The hint comes back as 0 to 255 because C# bytes are unsigned.
			pk.hintPk = src[offset + p.fp2EncodedBytes];
			return pk;
		}

		/// <summary>
		/// Decodes the stored affine value into alpha and sets z to one, so (alpha : 1) matches
		/// what projToBytes wrote; the field decoder's return value is passed through unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int projFromBytes(Params p, Fp2 alpha, Fp2 z, byte[] src, int offset)
		{
			int ret = fp2FromBytes(p, alpha, src, offset);
			Fp2.setOne(z);
			return ret;
		}

		/// <summary>
		/// Normalizes (x : z) to x/z so that projectively equal pairs encode identically. z is
		/// inverted on a copy, leaving the caller's z unchanged, and a zero z is refused because it
		/// has no inverse.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void projToBytes(Params p, byte[] dst, int offset, Fp2 x, Fp2 z)
		{
			if (Fp2.isZero(z) != 0)
			{
				const string msg = "projToBytes: z is zero";
				throw new java.lang.IllegalArgumentException((msg));
			}

			Fp2 zCopy = z.copy();
			p.field.fp2Inv(zCopy);
			p.field.fp2Mul(zCopy, x, zCopy);
			fp2ToBytes(p, dst, offset, zCopy);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte[] publicKeyToBytes(Params p, SQIsignPublicKeyData pk)
		{
            byte[] dst = new byte[p.publicKeyBytes];
			writePublicKey(p, pk, dst, 0);
			return dst;
		}

		/// <summary>
		/// After the public key come the ideal's sng as fpEncodedBytes unsigned, then four signed
		/// generator entries of fpEncodedBytes each, then the four entries of matBAcanToBA0Two row
		/// by row at torsion2PowerBytes each. At level 1 this totals 65 + 32 + 4*32 + 4*32 = 353
		/// bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte[] secretKeyToBytes(Params p, SQIsignSecretKeyData sk, SQIsignPublicKeyData pk, QuatAlg Quatalg)
		{
            byte[] dst = new byte[p.secretKeyBytes];
			writePublicKey(p, pk, dst, 0);
			int offset = p.publicKeyBytes;
			ibzToBytes(dst, offset, sk.secretIdeal.sng, p.fpEncodedBytes, false);
			offset += p.fpEncodedBytes;

			aih gen = new aih();
			// The ideal is stored as a generator plus sng, so encoding needs a generator; any
			// return other than 1 aborts.
			int genRet = QuatLeftIdeal.generator(gen, sk.secretIdeal, Quatalg);
			if (genRet != 1)
			{
				const string msg = "secretKeyToBytes: no generator found";
				throw new java.lang.IllegalStateException((msg));
			}

			for (int i = 0; i < 4; i++)
			{
				ibzToBytes(dst, offset, gen.sne[i], p.fpEncodedBytes, true);
				offset += p.fpEncodedBytes;
			}

			ibzToBytes(dst, offset, sk.matBAcanToBA0Two[0][0], p.torsion2PowerBytes, false);
			offset += p.torsion2PowerBytes;
			ibzToBytes(dst, offset, sk.matBAcanToBA0Two[0][1], p.torsion2PowerBytes, false);
			offset += p.torsion2PowerBytes;
			ibzToBytes(dst, offset, sk.matBAcanToBA0Two[1][0], p.torsion2PowerBytes, false);
			offset += p.torsion2PowerBytes;
			ibzToBytes(dst, offset, sk.matBAcanToBA0Two[1][1], p.torsion2PowerBytes, false);
			offset += p.torsion2PowerBytes;

			// Confirms that the field sizes in Params add up to secretKeyBytes; a mismatch means
			// the constants are inconsistent with one another.
			if (offset != p.secretKeyBytes)
			{
				java.lang.StringBuilder sb = new java.lang.StringBuilder();
				sb.append("secretKeyToBytes: length mismatch ");
				sb.append(offset);
				sb.append(" vs ");
				sb.append(p.secretKeyBytes);
				string msg = sb.toString();
				throw new java.lang.IllegalStateException((msg));
			}

			return dst;
		}

		/// <summary>
		/// Reverses secretKeyToBytes. The caller's pk is filled in as an output with the decoded
		/// curve and hint, and the secret key gets its own copy of that curve.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static SQIsignSecretKeyData secretKeyFromBytesFull(Params p, byte[] src, int offset, SQIsignPublicKeyData pk)
		{
			SQIsignPublicKeyData pkFull = publicKeyFromBytes(p, src, offset);
			EcCurve.copy(pk.curve, pkFull.curve);
			pk.hintPk = pkFull.hintPk;

			SQIsignSecretKeyData sk = new SQIsignSecretKeyData();
			EcCurve.copy(sk.curve, pkFull.curve);
			sk.curve.field = p.field;

			int off = offset + p.publicKeyBytes;
			Ibz secretIdealSng = ibzFromBytes(src, off, p.fpEncodedBytes, false);
			off += p.fpEncodedBytes;

			aih generator = new aih();
			for (int i = 0; i < 4; i++)
			{
				// Entries are decoded as signed to match the encoder; only the v value is moved
				// into the generator's existing entries.
				generator.sne[i].v = ibzFromBytes(src, off, p.fpEncodedBytes, true).v;
				off += p.fpEncodedBytes;
			}
			// The stored generator carries no denominator, so snd is set to 1 before the ideal is
			// rebuilt from the generator and sng with maxordO0.
			Ibz.set(generator.snd, 1);
			QuatLeftIdeal.create(sk.secretIdeal, generator, secretIdealSng, p.maxordO0, p.quatalgPinfty);

			sk.matBAcanToBA0Two[0][0].v = ibzFromBytes(src, off, p.torsion2PowerBytes, false).v;
            off += p.torsion2PowerBytes;
			sk.matBAcanToBA0Two[0][1].v = ibzFromBytes(src, off, p.torsion2PowerBytes, false).v;
            off += p.torsion2PowerBytes;
			sk.matBAcanToBA0Two[1][0].v = ibzFromBytes(src, off, p.torsion2PowerBytes, false).v;
            off += p.torsion2PowerBytes;
			sk.matBAcanToBA0Two[1][1].v = ibzFromBytes(src, off, p.torsion2PowerBytes, false).v;

			// The canonical basis is not stored. It is regenerated on the secret key's curve from
			// the public-key hint and torsionEvenPower, so sk.curve must already be set at this
			// point.
			p.fromHint.fromHint(sk.canonicalBasis, sk.curve, p.torsionEvenPower, pkFull.hintPk);
			return sk;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte[] signatureToBytes(Params p, SQIsignSignature sig)
		{
            byte[] dst = new byte[p.signatureBytes];
			int j = 0;
			fp2ToBytes(p, dst, j, sig.eAuxA);
			j += p.fp2EncodedBytes;
			// Single-byte fields keep only their low 8 bits.
			dst[j++] = (byte)(sig.backtracking & 0xFF);
			dst[j++] = (byte)(sig.twoRespLength & 0xFF);
			encodeLE(dst, j, sig.matBchallCanToBChall[0][0], p.responseMatEntryBytes);
            j += p.responseMatEntryBytes;
			encodeLE(dst, j, sig.matBchallCanToBChall[0][1], p.responseMatEntryBytes);
            j += p.responseMatEntryBytes;
			encodeLE(dst, j, sig.matBchallCanToBChall[1][0], p.responseMatEntryBytes);
            j += p.responseMatEntryBytes;
			encodeLE(dst, j, sig.matBchallCanToBChall[1][1], p.responseMatEntryBytes);
            j += p.responseMatEntryBytes;
			encodeLE(dst, j, sig.challCoeff, p.challCoeffBytes);
			j += p.challCoeffBytes;
			dst[j++] = (byte)(sig.hintAux & 0xFF);
			dst[j++] = (byte)(sig.hintChall & 0xFF);
			// Confirms the written length matches signatureBytes, as secretKeyToBytes does for the
			// key.
			if (j != p.signatureBytes)
			{
				java.lang.StringBuilder sb = new java.lang.StringBuilder();
				sb.append("signatureToBytes: length mismatch ");
				sb.append(j);
				sb.append(" vs ");
				sb.append(p.signatureBytes);
				string msg = sb.toString();
				throw new java.lang.IllegalStateException((msg));
			}

			return dst;
		}

		/// <summary>
		/// Fills the supplied sig, reading fields in exactly the order signatureToBytes writes
		/// them. The upfront length check keeps every read below in range. Byte fields come back as
		/// 0 to 255, and the matrix entries and challCoeff are always non-negative because they
		/// pass through decodeLE.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void signatureFromBytes(Params p, SQIsignSignature sig, byte[] src, int offset)
		{
			if (src.Length - offset < p.signatureBytes)
			{
				java.lang.StringBuilder sb = new java.lang.StringBuilder();
				sb.append("signatureFromBytes: input too short, expected at least ");
				sb.append(p.signatureBytes);
				sb.append(" bytes from offset ");
				sb.append(offset);
				string msg = sb.toString();
				throw new java.lang.IllegalArgumentException((msg));
			}

			int j = offset;
			fp2FromBytes(p, sig.eAuxA, src, j);
			j += p.fp2EncodedBytes;
			sig.backtracking = src[j++];
			sig.twoRespLength = src[j++];
			sig.matBchallCanToBChall[0][0] = decodeLE(src, j, p.responseMatEntryBytes);
			j += p.responseMatEntryBytes;
			sig.matBchallCanToBChall[0][1] = decodeLE(src, j, p.responseMatEntryBytes);
			j += p.responseMatEntryBytes;
			sig.matBchallCanToBChall[1][0] = decodeLE(src, j, p.responseMatEntryBytes);
			j += p.responseMatEntryBytes;
			sig.matBchallCanToBChall[1][1] = decodeLE(src, j, p.responseMatEntryBytes);
			j += p.responseMatEntryBytes;
			sig.challCoeff = decodeLE(src, j, p.challCoeffBytes);
			j += p.challCoeffBytes;
			sig.hintAux = src[j++];
			sig.hintChall = src[j];
		}
	}
}
