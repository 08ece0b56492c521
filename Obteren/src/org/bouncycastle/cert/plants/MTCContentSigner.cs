/*
 * Acts as a content signer that turns a TBS certificate into a Merkle-tree proof for one log
 * instead of signing it. The caller writes the DER TBS certificate into the stream from
 * getOutputStream and then calls getSignature. getSignature reads the serial to find the entry
 * index, hashes the entry and folds the stored inclusion proof up to the log's subtree hash. The
 * cosigner then signs that subtree, and the encoded proof is returned with that single
 * cosignature. The buffer is reused, so each getOutputStream call discards earlier writes.
 */
using System;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.cert.plants
{
	public class MTCContentSigner
		: global::java.lang.Object, global::org.bouncycastle.@operator.ContentSigner
	{
		/// <summary>
		/// Algorithm identifier reported for every certificate this signer produces; it names the
		/// Merkle-tree proof algorithm.
		/// </summary>
		private static readonly global::org.bouncycastle.asn1.x509.AlgorithmIdentifier MTC_SIG_ALG;

		/// <summary>
		/// Keeps the low 48 bits of a serial, which hold the entry index within the log.
		/// </summary>
		private static readonly global::java.math.BigInteger UINT48_MASK;

		private readonly global::org.bouncycastle.cert.plants.MerkleTreeHash hashFunc;

		private readonly global::org.bouncycastle.cert.plants.MTCLog log;

		/// <summary>
		/// Copied in the constructor so that the caller cannot change the proof afterward.
		/// </summary>
		private readonly byte[] inclusionProof;

		private readonly global::org.bouncycastle.cert.plants.MTCCosigner cosigner;

		private readonly global::java.io.ByteArrayOutputStream tbsBuf;

		static MTCContentSigner()
		{
			MTC_SIG_ALG = new global::org.bouncycastle.asn1.x509.AlgorithmIdentifier(global::org.bouncycastle.asn1.plants.MTCObjectIdentifiers.id_alg_mtcProof);
			UINT48_MASK = global::java.math.BigInteger.valueOf(281474976710655L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MTCContentSigner(global::org.bouncycastle.cert.plants.MTCLog log, byte[] inclusionProof, global::org.bouncycastle.cert.plants.MTCCosigner cosigner)
		{
			tbsBuf = new global::java.io.ByteArrayOutputStream();
			// The hash function comes from the log's authority, so entry and subtree hashes use
			// the same function as the log.
			hashFunc = log.getCa().getHashFunc();
			this.log = log;
			this.inclusionProof = global::org.bouncycastle.util.Arrays.clone(inclusionProof);
			this.cosigner = cosigner;
		}

		public virtual global::org.bouncycastle.asn1.x509.AlgorithmIdentifier getAlgorithmIdentifier()
		{
			return MTC_SIG_ALG;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::java.io.OutputStream getOutputStream()
		{
			// Reset so that bytes from a previous certificate don't carry into the next one.
			tbsBuf.reset();
			return tbsBuf;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getSignature()
		{
			try
			{
				try
				{
					byte[] tbsCertificate = tbsBuf.toByteArray();
					global::java.math.BigInteger serial = global::org.bouncycastle.asn1.x509.TBSCertificate.getInstance((object)tbsCertificate).getSerialNumber().getValue();
					// The serial must be positive, fit in 64 bits and carry this log's number
					// above bit 48. For example, log 3 with index 5 needs serial 3·2^48+5 =
					// 844424930131973.
					if (serial.signum() <= 0 || serial.bitLength() > 64 || serial.shiftRight(48).longValue() != log.getLogNumber())
					{
						string message = new global::java.lang.StringBuilder().append("certificate serial ").append((object)serial).append(" does not name issuance log ").append(log.getLogNumber()).toString();
						throw new global::java.lang.IllegalStateException(message);
					}
					long index = serial.and(UINT48_MASK).longValue();
					// This proof has no cosignatures and is used only to split the raw inclusion
					// proof into a list of hashes of the hash size.
					global::org.bouncycastle.cert.plants.MTCProof unsignedProof = new global::org.bouncycastle.cert.plants.MTCProof(log, inclusionProof, new global::org.bouncycastle.cert.plants.MTCCosignature[0]);
					byte[] entryHash = global::org.bouncycastle.cert.plants.MerkleTreeCertificateValidator.computeEntryHash(tbsCertificate, hashFunc);
					// Folds the entry hash through the proof path for this index, within the log's
					// start and end, to recompute the subtree hash.
					byte[] subtreeHash = global::org.bouncycastle.cert.plants.MerkleTreePrimitives.evaluateSubtreeInclusionProof(index, log.getStart(), log.getEnd(), entryHash, unsignedProof.getHashList(hashFunc.getHashSize()), hashFunc);
					global::org.bouncycastle.cert.plants.MTCCosignature cosignature = cosigner.cosignSubtree(log, subtreeHash);
					// The result holds the same inclusion proof plus the one cosignature over the
					// computed subtree.
					return new global::org.bouncycastle.cert.plants.MTCProof(log, inclusionProof, new global::org.bouncycastle.cert.plants.MTCCosignature[1] { cosignature }).encode();
				}
				catch (global::java.io.IOException ex)
				{
					// I/O failures and invalid proofs are both rethrown as IllegalStateException,
					// with the original exception kept as the cause.
					string message = new global::java.lang.StringBuilder().append("MTC content signing failed: ").append(global::java.lang.Throwable.instancehelper_getMessage(ex)).toString();
					throw new global::java.lang.IllegalStateException(message, ex);
				}
			}
			catch (global::org.bouncycastle.cert.plants.InvalidProofException ex)
			{
				string message = new global::java.lang.StringBuilder().append("MTC content signing failed: ").append(global::java.lang.Throwable.instancehelper_getMessage(ex)).toString();
				throw new global::java.lang.IllegalStateException(message, ex);
			}
		}
	}
}
