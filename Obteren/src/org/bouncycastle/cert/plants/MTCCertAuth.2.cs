/*
 * Represents an issuing authority by a hash function and a non-empty identifier, and derives
 * per-log identifiers from them. The identifier is copied when the object is built and whenever it
 * is read, so callers can't change it in place. logId builds a byte string from a fixed label, the
 * identifier, ten zero bytes and a two-byte log number. getDottedCaId renders the identifier as
 * relative-OID text.
 */
using System;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.cert.plants
{
	public class MTCCertAuth
		: global::java.lang.Object
	{
		/// <summary>
		/// Fixed prefix written first in every log identifier that logId builds.
		/// </summary>
		private static byte[] MTC_LABEL;

		private global::org.bouncycastle.cert.plants.MerkleTreeHash hashFunc;

		private byte[] caId;

		static MTCCertAuth()
		{
			byte[] array = new byte[18]
			{
				(byte)109, (byte)116, (byte)99, (byte)45, (byte)99, (byte)97, (byte)47,
				(byte)118, (byte)49, (byte)10, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0,
				(byte)0, (byte)0, (byte)1
			};
			MTC_LABEL = array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getCaId()
		{
			return global::org.bouncycastle.util.Arrays.clone(caId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::org.bouncycastle.cert.plants.MerkleTreeHash getHashFunc()
		{
			return hashFunc;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MTCCertAuth(global::org.bouncycastle.cert.plants.MerkleTreeHash hashFunc, byte[] caId)
		{
			if (hashFunc == null)
			{
				throw new global::java.lang.NullPointerException("hashFunc cannot be null");
			}
			if (caId == null || caId.Length == 0)
			{
				throw new global::java.lang.IllegalArgumentException("caId cannot be null or empty");
			}
			this.hashFunc = hashFunc;
			// Copied so that later changes to the caller's array don't alter this authority.
			this.caId = global::org.bouncycastle.util.Arrays.clone(caId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] logId(long logNumber)
		{
			global::java.io.ByteArrayOutputStream byteArrayOutputStream = new global::java.io.ByteArrayOutputStream();
			{
				// Layout is label, caId, ten zero bytes, then the log number as two big-endian
				// bytes. Only the low 16 bits of logNumber are kept, so 258 gives 0x01 0x02.
				byteArrayOutputStream.write(MTC_LABEL);
				byteArrayOutputStream.write(caId);
				byteArrayOutputStream.write(new byte[10]);
				byteArrayOutputStream.write((int)((sbyte)(int)(logNumber >> 8)));
				byteArrayOutputStream.write((int)((sbyte)(int)(logNumber & 0xFF)));
				return byteArrayOutputStream.toByteArray();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDottedCaId()
		{
			// caId is read as relative-OID contents and returned in dotted form; e.g. contents
			// bytes 0x2C 0x05 become "44.5".
			string id = global::org.bouncycastle.asn1.ASN1RelativeOID.fromContents(caId).getId();
			return id;
		}
	}
}
