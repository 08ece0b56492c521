/*
 * Implements key generation, signing and verification. Inputs are hashed through tagged SHAKE
 * instances from MQOMSymmetric, and the commitment, opening and proof steps are handed to MQOMBLC
 * and MQOMPiop. keyGen expands a seed into a secret vector x0 and an equation seed, evaluates each
 * quadratic block on x0, and builds pk from the seed and the results; sk is pk followed by x0.
 * sign commits to x0, derives transcript rows, hashes them into a second commitment, then retries
 * a counter until the challenge passes a w-bit zero check, and writes the openings last. verify
 * replays the same hashes from pk and the signature and accepts only if the recomputed second
 * commitment equals the stored one. Scratch buffers are allocated once per instance and reused by
 * every call, so calls on one instance must not overlap.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using org.bouncycastle.crypto.digests;
using org.bouncycastle.util;

namespace org.bouncycastle.pqc.crypto.mqom
{
	internal sealed class MQOMEngine : global::java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MQOMParameters @params;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MQOMSymmetric sym;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MQOMBLC blc;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MQOMPiop piop;

		// cached fields for frequently used sizes
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int seedSize;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int saltSize;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int digestSize;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int tau;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int nbEvalsLog;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int w;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int mqN;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int eta;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int extBytesPerElt;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int extLog2;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int pkSize;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int skSize;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int sigSize;

		/// <summary>
		/// Holds the tag-2 message digest in sign and verify; like the other scratch fields it is
		/// overwritten on every call.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private byte[] scratchMsgHash;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private byte[] scratchCom1;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private byte[] scratchCom2;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private byte[] scratchHash;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int[] scratchIStar;

		/// <summary>
		/// Two bytes per challenge index plus two bytes for the w-bit check, so tau = 17 gives 36
		/// bytes.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private byte[] scratchTmp;

		/// <summary>
		/// Derives the tau opened indices from the challenge hash by retrying a counter until the
		/// extra 16-bit value has its low w bits all zero. The accepted counter is left in
		/// sigScratch, so verify can read it back and repeat the derivation once.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void sampleChallenge(byte[] hash, int[] iStar, byte[] sigScratch, int hoffset)
		{
			long ctr = 0;
			int tmpLen = scratchTmp.Length;
			byte[] tmp = scratchTmp;
			while (true)
			{
				// The counter is written little-endian into four bytes at hoffset; only its low 32
				// bits are recorded, and sign passes the last four bytes of sigma.
				sigScratch[hoffset] = unchecked((byte)(sbyte)(int)(ctr & unchecked((int)(0xff))));
				sigScratch[hoffset + 1] = unchecked((byte)(sbyte)(int)((ctr >> 8) & unchecked((int)(0xff))));
				sigScratch[hoffset + 2] = unchecked((byte)(sbyte)(int)((ctr >> 16) & unchecked((int)(0xff))));
				sigScratch[hoffset + 3] = unchecked((byte)(sbyte)(int)((ctr >> 24) & unchecked((int)(0xff))));
				SHAKEDigest xof = sym.newXof();
				sym.xofUpdateTag(xof, 5);
				xof.update(hash, 0, digestSize);
				xof.update(sigScratch, hoffset, 4);
				sym.xofSqueeze(xof, tmp, 0, tmpLen);
				for (int j = 0; j < tau; j++)
				{
					// Bytes 0x34, 0x12 form 0x1234; with nbEvalsLog = 8 the mask keeps 0x34, so
					// each index lies in 0 .. 2^nbEvalsLog - 1.
					iStar[j] = (tmp[2 * j] + 256 * tmp[2 * j + 1]) & ((1 << nbEvalsLog) - 1);
				}
				// With w = 2, bytes 0x04, 0x00 give 4 & 3 = 0 and are accepted, while 0x05 gives 1
				// and forces another round.
				int jj = (tmp[2 * tau] + 256 * tmp[2 * tau + 1]) & ((1 << w) - 1);
				if (jj == 0)
				{
					return;
				}
				ctr += 1;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MQOMEngine(MQOMParameters p)
		{
			this.@params = p;
			this.sym = new MQOMSymmetric(p);
			this.blc = new MQOMBLC(sym);
			this.piop = new MQOMPiop(sym);
			this.seedSize = p.getSeedSize();
			this.saltSize = p.getSaltSize();
			this.digestSize = p.getDigestSize();
			this.tau = p.getTau();
			this.nbEvalsLog = p.getNbEvalsLog();
			this.w = p.getW();
			this.mqN = p.getMqN();
			this.eta = p.getEta();
			this.extLog2 = p.getExtFieldLog2();
			// Byte width of one extension-field element: 8 bits gives 1 byte, 16 bits gives 2; the
			// branches in keyGen depend on these two cases.
			this.extBytesPerElt = extLog2 / 8;
			this.pkSize = p.getPublicKeySize();
			this.skSize = p.getPrivateKeySize();
			this.sigSize = p.getSignatureSize();
			this.scratchMsgHash = new byte[digestSize];
			this.scratchCom1 = new byte[digestSize];
			this.scratchCom2 = new byte[digestSize];
			this.scratchHash = new byte[digestSize];
			this.scratchIStar = new int[tau];
			// Sized to the two-bytes-per-value layout that sampleChallenge and verify read.
			this.scratchTmp = new byte[tau * 2 + 2];
		}

		/// <summary>
		/// Rejects a null parameter set with a NullPointerException before any allocation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static MQOMEngine getInstance(MQOMParameters p)
		{
			if (p == null)
			{
				string message = "params";
				throw new global::java.lang.NullPointerException(message);
			}
			return new MQOMEngine(p);
		}

		public MQOMParameters getParameters()
		{
			return @params;
		}

		/// <summary>
		/// Returns rows separate zero-filled arrays, so each row can be passed and filled on its
		/// own.
		/// </summary>
		private static byte[][] newMatrix(int rows, int cols)
		{
			byte[][] matrix = new byte[rows][];
			for (int i = 0; i < rows; i++)
			{
				matrix[i] = new byte[cols];
			}
			return matrix;
		}

		// ------------------------------------------------------------------
		// KeyGenAlg
		// ------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void keyGen(byte[] seedKey, byte[] sk, byte[] pk)
		{
			// Every buffer length is checked up front, and pk and sk are filled in place, so the
			// caller must allocate them at the exact sizes.
			if (seedKey.Length != 2 * seedSize)
			{
				string message = new global::java.lang.StringBuilder().append("seedKey length wrong: expected ").append(2 * seedSize).append(" bytes, got ").append(seedKey.Length).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			if (sk.Length != skSize)
			{
				string message = new global::java.lang.StringBuilder().append("sk length wrong: expected ").append(skSize).append(" bytes, got ").append(sk.Length).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			if (pk.Length != pkSize)
			{
				string message = new global::java.lang.StringBuilder().append("pk length wrong: expected ").append(pkSize).append(" bytes, got ").append(pk.Length).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			// Derive secret vector and equation seed
			int mpkRawLen = @params.getByteSizeFieldBase(mqN);
			byte[] x0 = new byte[mpkRawLen];
			byte[] seedEq = new byte[2 * seedSize];
			SHAKEDigest xof = sym.newXof();
			sym.xofUpdateTag(xof, 0);
			xof.update(seedKey, 0, 2 * seedSize);
			byte[] tmp = new byte[mpkRawLen + 2 * seedSize];
			// One tag-0 squeeze yields x0 first and then the equation seed, so the split order
			// must match sign, which reads x0 back from the end of sk.
			sym.xofSqueeze(xof, tmp, 0, tmp.Length);
			Array.Copy(tmp, 0, x0, 0, mpkRawLen);
			Array.Copy(tmp, mpkRawLen, seedEq, 0, 2 * seedSize);
			// Derive mq/mu triangular systems
			int m = @params.getMqM();
			int mu = @params.getMu();
			// Number of quadratic blocks; each block has its own matrix and vector from
			// MQOMExpand.
			int mTilde = (mu == -1) ? -m : (m / mu);
			// Every block's triangular matrix is stored as a full mqN by mqN grid, with the unused
			// upper part zeroed by MQOMExpand.
			int matsRowSize = mTilde * mqN * mqN * extBytesPerElt;
			int vecsRowSize = mTilde * mqN * extBytesPerElt;
			byte[] mats = new byte[matsRowSize];
			byte[] vecs = new byte[vecsRowSize];
			new MQOMExpand(sym).expand(seedEq, mats, vecs);
			// pr computation, per mu-block
			int prByteSize = mTilde * extBytesPerElt;
			byte[] pr = new byte[prByteSize];
			byte[] temp = new byte[mqN * extBytesPerElt];
			// Each block gives r = x0 · (A_k x0) XOR x0 · b_k, since addition in a binary field is
			// XOR.
			for (int k = 0; k < mTilde; k++)
			{
				int matOffset = k * mqN * mqN * extBytesPerElt;
				int vecOffset = k * mqN * extBytesPerElt;
				int r;
				if (extLog2 == 8)
				{
					MQOMField.extBaseMatMultTriInf_gf256(@params.getBaseFieldLog2(), mats, matOffset, x0, 0, temp, 0, mqN);
					r = MQOMField.baseExtVectMult_baseToGf256(@params.getBaseFieldLog2(), x0, 0, temp, 0, mqN);
					r ^= MQOMField.baseExtVectMult_baseToGf256(@params.getBaseFieldLog2(), x0, 0, vecs, vecOffset, mqN);
					// With one-byte elements, block k's result is simply byte k of pr.
					pr[k] = unchecked((byte)(sbyte)(r & unchecked((int)(0xff))));
				}
				else
				{
					MQOMField.extBaseMatMultTriInf_gf256to2(@params.getBaseFieldLog2(), mats, matOffset, x0, 0, temp, 0, mqN);
					r = MQOMField.baseExtVectMult_baseToGf256to2(@params.getBaseFieldLog2(), x0, 0, temp, 0, mqN);
					r ^= MQOMField.baseExtVectMult_baseToGf256to2(@params.getBaseFieldLog2(), x0, 0, vecs, vecOffset, mqN);
					// With two-byte elements, r is stored as element k of pr through the field
					// helper instead of as a single byte.
					MQOMField.gf256to2PutElt(pr, 0, k, r);
				}
			}
			// pk is the equation seed followed by the block results, so verify can split it at 2 *
			// seedSize.
			Array.Copy(seedEq, 0, pk, 0, 2 * seedSize);
			Array.Copy(pr, 0, pk, 2 * seedSize, prByteSize);
			// sk = pk || x0'
			Array.Copy(pk, 0, sk, 0, pkSize);
			Array.Copy(x0, 0, sk, pkSize, x0.Length);
		}

		// ------------------------------------------------------------------
		// SignAlg
		// ------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] sign(byte[] sk, byte[] msg, byte[] salt, byte[] mseed)
		{
			if (sk.Length != skSize)
			{
				string message = new global::java.lang.StringBuilder().append("sk length wrong: expected ").append(skSize).append(" bytes, got ").append(sk.Length).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			if (salt.Length != saltSize)
			{
				string message = new global::java.lang.StringBuilder().append("salt length wrong: expected ").append(saltSize).append(" bytes, got ").append(salt.Length).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			if (mseed.Length != seedSize)
			{
				string message = new global::java.lang.StringBuilder().append("mseed length wrong: expected ").append(seedSize).append(" bytes, got ").append(mseed.Length).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			byte[] sigma = new byte[sigSize];
			// Signature layout: salt, first commitment at hoffset, second commitment at
			// salthashoffset, tau delta rows, openings, and a 4-byte counter at the end. With
			// saltSize = digestSize = 32 the offsets are 32, 64 and 96.
			int idx = 0;
			Array.Copy(salt, 0, sigma, idx, saltSize);
			idx += saltSize;
			int hoffset = idx;
			idx += digestSize;
			int salthashoffset = idx;
			idx += digestSize;
			int deltasoffset = idx;
			int transcriptByteSize = @params.getByteSizeFieldBase(eta * @params.getMu());
			idx += tau * transcriptByteSize;
			int openoffset = idx;
			int cntSize = sigSize - 4;
			// Extract pk elements and sk data
			byte[] seedEq = new byte[2 * seedSize];
			Array.Copy(sk, 0, seedEq, 0, 2 * seedSize);
			int mpkByteSize = @params.getByteSizeFieldBase(mqN);
			byte[] x0 = new byte[mpkByteSize];
			// x0 is read from just past the embedded pk, which matches where keyGen wrote it.
			Array.Copy(sk, pkSize, x0, 0, x0.Length);
			// Message hashing
			byte[] msghashScratch = scratchMsgHash;
			SHAKEDigest hashMsgXof = sym.newXof();
			sym.xofUpdateTag(hashMsgXof, 2);
			hashMsgXof.update(msg, 0, msg.Length);
			sym.xofSqueeze(hashMsgXof, msghashScratch, 0, digestSize);
			// Commit
			MQOMBLC.Key bKey = new MQOMBLC.Key();
			int gammaRowBytes = mqN * extBytesPerElt;
			int accRowBytes = eta * extBytesPerElt;
			byte[][] Gamma = newMatrix(tau, gammaRowBytes);
			byte[][] Betas = newMatrix(tau, accRowBytes);
			byte[][] Lambdas = newMatrix(tau, accRowBytes);
			byte[] com1Scratch = scratchCom1;
			// Fills bKey and the Gamma, Betas and Lambdas matrices that the proof step and open
			// then consume.
			blc.commit(mseed, salt, x0, com1Scratch, bKey, Gamma, Betas, Lambdas);
			Array.Copy(com1Scratch, 0, sigma, hoffset, digestSize);
			// PIOP: P-side
			byte[][] a0Prime = newMatrix(tau, accRowBytes);
			byte[][] a1Prime = newMatrix(tau, accRowBytes);
			// Produces the two rows per repetition that feed the second commitment.
			piop.computePAlpha(com1Scratch, seedEq, x0, Gamma, Betas, Lambdas, a0Prime, a1Prime);
			// Second commitment over transcripts and delta_a1
			byte[] com2Scratch = scratchCom2;
			SHAKEDigest c2Xof = sym.newXof();
			sym.xofUpdateTag(c2Xof, 3);
			// The second commitment absorbs all a0' rows first and then all a1' rows.
			for (int i = 0; i < tau; i++)
			{
				c2Xof.update(a0Prime[i], 0, transcriptByteSize);
			}
			for (int i = 0; i < tau; i++)
			{
				c2Xof.update(a1Prime[i], 0, transcriptByteSize);
				// Only the a1' rows go into the signature as deltas; verify rebuilds the rest.
				Array.Copy(a1Prime[i], 0, sigma, deltasoffset + i * transcriptByteSize, transcriptByteSize);
			}
			sym.xofSqueeze(c2Xof, com2Scratch, 0, digestSize);
			// Write h1
			Array.Copy(com2Scratch, 0, sigma, salthashoffset, digestSize);
			// Sample challenge
			byte[] cxofScratch = scratchHash;
			SHAKEDigest cxof = sym.newXof();
			sym.xofUpdateTag(cxof, 4);
			// These bytes are the public key, because sk begins with pk.
			cxof.update(sk, 0, pkSize);
			cxof.update(com1Scratch, 0, digestSize);
			cxof.update(com2Scratch, 0, digestSize);
			cxof.update(msghashScratch, 0, digestSize);
			sym.xofSqueeze(cxof, cxofScratch, 0, digestSize);
			int[] iStar = scratchIStar;
			// Must run before open, because the openings depend on the chosen indices; it also
			// fills sigma's last four bytes with the counter.
			sampleChallenge(cxofScratch, iStar, sigma, cntSize);
			blc.open(bKey, iStar, sigma, openoffset);
			return sigma;
		}

		// ------------------------------------------------------------------
		// VerifyAlg
		// ------------------------------------------------------------------
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool verify(byte[] pk, byte[] msg, byte[] sigma)
		{
			// Basic length checks
			if (pk.Length != pkSize || sigma.Length != sigSize)
			{
				// Inputs of the wrong size give false rather than an exception.
				return false;
			}
			int idx = 0;
			int saltoffset = idx;
			idx += saltSize;
			int hoffset = idx;
			idx += digestSize;
			int salthashoffset = idx;
			idx += digestSize;
			int transcriptByteSize = @params.getByteSizeFieldBase(eta * @params.getMu());
			int deltasoffset = idx;
			idx += tau * transcriptByteSize;
			// The openings start here, right after the delta rows.
			int transcriptoffset = idx; // openoffset
			int cntSize = sigSize - 4;
			// Re-compute message hash
			byte[] msghashScratch = scratchMsgHash;
			SHAKEDigest xof = sym.newXof();
			sym.xofUpdateTag(xof, 2);
			xof.update(msg, 0, msg.Length);
			sym.xofSqueeze(xof, msghashScratch, 0, digestSize);
			// Recompute challenge
			byte[] cxofScratch = scratchHash;
			SHAKEDigest cxof = sym.newXof();
			sym.xofUpdateTag(cxof, 4);
			cxof.update(pk, 0, pkSize);
			cxof.update(sigma, hoffset, digestSize);
			cxof.update(sigma, salthashoffset, digestSize);
			cxof.update(msghashScratch, 0, digestSize);
			sym.xofSqueeze(cxof, cxofScratch, 0, digestSize);
			// Re-derive iStar
			int[] iStar = scratchIStar;
			int tmpLen = scratchTmp.Length;
			byte[] tmp = scratchTmp;
			// The counter stored in sigma is used directly, so no search is needed; a counter that
			// fails the w-bit check rejects the signature.
			SHAKEDigest x2 = sym.newXof();
			sym.xofUpdateTag(x2, 5);
			x2.update(cxofScratch, 0, digestSize);
			x2.update(sigma, cntSize, 4);
			sym.xofSqueeze(x2, tmp, 0, tmpLen);
			for (int j = 0; j < tau; j++)
			{
				iStar[j] = (tmp[2 * j] + 256 * tmp[2 * j + 1]) & ((1 << nbEvalsLog) - 1);
			}
			int jj = (tmp[2 * tau] + 256 * tmp[2 * tau + 1]) & ((1 << w) - 1);
			if (jj != 0)
			{
				return false;
			}
			// Compute (a0', a1') and transcript
			int gammaRowBytes = mqN * extBytesPerElt;
			int accRowBytes = eta * extBytesPerElt;
			byte[][] Gamma = newMatrix(tau, gammaRowBytes);
			byte[][] Betas = newMatrix(tau, accRowBytes);
			byte[] salt = Arrays.copyOfRange(sigma, saltoffset, saltoffset + saltSize);
			byte[] h = Arrays.copyOfRange(sigma, hoffset, hoffset + digestSize);
			// Rebuilds Gamma and Betas from the openings at the chosen indices; a failed
			// evaluation rejects the signature early.
			if (!blc.eval(salt, h, sigma, transcriptoffset, iStar, Gamma, Betas))
			{
				return false;
			}
			byte[][] Lambdas = newMatrix(tau, accRowBytes);
			for (int i = 0; i < tau; i++)
			{
				// The delta rows from sigma are used as the Lambdas input to the recomputation.
				Array.Copy(sigma, deltasoffset + i * transcriptByteSize, Lambdas[i], 0, transcriptByteSize);
			}
			byte[][] a1Prime = newMatrix(tau, accRowBytes);
			byte[] seedEq = Arrays.copyOfRange(pk, 0, 2 * seedSize);
			byte[] prPart = Arrays.copyOfRange(pk, 2 * seedSize, pkSize);
			piop.recomputePAlpha(h, seedEq, prPart, iStar, Gamma, Betas, Lambdas, a1Prime);
			// Recompute second commitment
			byte[] com2Scratch = scratchCom2;
			SHAKEDigest c2Xof = sym.newXof();
			sym.xofUpdateTag(c2Xof, 3);
			// The recomputed rows are absorbed first, then the delta rows stored in sigma.
			for (int i = 0; i < tau; i++)
			{
				c2Xof.update(a1Prime[i], 0, transcriptByteSize);
			}
			for (int i = 0; i < tau; i++)
			{
				c2Xof.update(sigma, deltasoffset + i * transcriptByteSize, transcriptByteSize);
			}
			sym.xofSqueeze(c2Xof, com2Scratch, 0, digestSize);
			// Constant-time comparison with the stored commitment
			int acc = 0;
			for (int i = 0; i < digestSize; i++)
			{
				// Bytes are XORed and OR-accumulated over the whole digest with no early exit, so
				// acc is zero only if every byte matches.
				acc |= ((sbyte)com2Scratch[i] ^ (sbyte)sigma[salthashoffset + i]) & unchecked((int)(0xff));
			}
			bool equal = acc == 0;
			return equal;
		}
	}
}
