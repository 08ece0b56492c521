/*
 * Models version-2 SCT data: a log ID of 2 to 127 bytes with a one-byte length prefix, a 64-bit
 * timestamp, a list of typed extensions and a non-empty signature. encode stages the extensions in
 * a separate buffer so their total length can go in front of them. decode reads that length and
 * parses the extensions with a sub-reader bounded by it. The extension list is stored
 * unmodifiable, and byte arrays are cloned in and out.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace org.bouncycastle.cert.ct
{
	public class SignedCertificateTimestampDataV2 : global::java.lang.Object
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private byte[] logID;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private long timestamp;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private global::java.util.List sctExtensions;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private byte[] signature;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		internal virtual void encode(global::java.io.ByteArrayOutputStream @out)
		{
			CTByteWriter w = new CTByteWriter(@out);
			w.writeOpaqueU8(this.logID);
			w.writeU64(this.timestamp);
			// The extensions block must be preceded by its byte length, so the entries are staged
			// in their own buffer first. Example: one extension of type 1 with 3 data bytes stages
			// 2 + 2 + 3 = 7 bytes, which are written as 00 07 followed by those 7 bytes.
			global::java.io.ByteArrayOutputStream extsBuf = new global::java.io.ByteArrayOutputStream();
			CTByteWriter extsWriter = new CTByteWriter(extsBuf);
			for (int i = 0; i < this.sctExtensions.size(); i++)
			{
				SctExtension e = (SctExtension)(object)this.sctExtensions.get(i);
				extsWriter.writeU16(e.getExtensionType());
				extsWriter.writeOpaqueU16(e.getExtensionData());
			}
			w.writeOpaqueU16(extsBuf.toByteArray());
			w.writeOpaqueU16(this.signature);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SignedCertificateTimestampDataV2(byte[] logID, long timestamp, SctExtension[] sctExtensions, byte[] signature)
		{
			// Any length in this range fits in the single prefix byte that encode writes for the
			// log ID.
			if (logID == null || logID.Length < 2 || logID.Length > 127)
			{
				string message = "logID must be 2..127 bytes";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			if (signature == null || signature.Length < 1)
			{
				string message = "signature must be non-empty";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			// An empty array is allowed and encodes as a zero-length extensions block.
			if (sctExtensions == null)
			{
				string message = "'sctExtensions' cannot be null (use an empty array for none)";
				throw new global::java.lang.NullPointerException(message);
			}
			this.logID = global::org.bouncycastle.util.Arrays.clone(logID);
			this.timestamp = timestamp;
			global::java.util.ArrayList list = new global::java.util.ArrayList(sctExtensions.Length);
			for (int i = 0; i < sctExtensions.Length; i++)
			{
				// Null entries are rejected here, so encode can call the getters on every element.
				if ((object)sctExtensions[i] == null)
				{
					string message = new global::java.lang.StringBuilder().append("sctExtensions[").append(i).append("] is null").toString();
					throw new global::java.lang.NullPointerException(message);
				}
				list.add(sctExtensions[i]);
			}
			this.sctExtensions = global::java.util.Collections.unmodifiableList((global::java.util.List)list);
			this.signature = global::org.bouncycastle.util.Arrays.clone(signature);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static SignedCertificateTimestampDataV2 decode(CTByteReader r)
		{
			byte[] logID = r.readOpaqueU8();
			// Only the lower bound is checked here. A length over 127 is rejected by the
			// constructor call at the end.
			if (logID.Length < 2)
			{
				string message = new global::java.lang.StringBuilder().append("logID must be 2..127 bytes (got ").append(logID.Length).append(")").toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			long timestamp = r.readU64();
			int extLen = r.readU16();
			// The sub-reader confines extension parsing to extLen bytes, so an extension whose
			// data runs past the block throws. The outer reader has already moved past the block.
			CTByteReader extR = r.subReader(extLen);
			global::java.util.ArrayList exts = new global::java.util.ArrayList();
			// The loop ends only when all extLen bytes are consumed. An extLen of zero gives an
			// empty list.
			while (extR.remaining() > 0)
			{
				int extType = extR.readU16();
				byte[] extData = extR.readOpaqueU16();
				exts.add(new SctExtension(extType, extData));
			}
			byte[] sig = r.readOpaqueU16();
			return new SignedCertificateTimestampDataV2(logID, timestamp, (SctExtension[])exts.toArray(new SctExtension[exts.size()]), sig);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SignedCertificateTimestampDataV2 getInstance(byte[] encoded)
		{
			CTByteReader r = new CTByteReader(encoded);
			SignedCertificateTimestampDataV2 sct = SignedCertificateTimestampDataV2.decode(r);
			// Rejects input that has bytes left over after the signature.
			if (r.remaining() != 0)
			{
				string message = "trailing bytes after SignedCertificateTimestampDataV2";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			return sct;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getLogID()
		{
			return global::org.bouncycastle.util.Arrays.clone(this.logID);
		}
		
		public virtual long getTimestamp()
		{
			return this.timestamp;
		}
		
		public virtual global::java.util.List getSctExtensions()
		{
			// Returned as it is. The list cannot be modified, and each SctExtension clones its own
			// data.
			return this.sctExtensions;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getSignature()
		{
			return global::org.bouncycastle.util.Arrays.clone(this.signature);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			global::java.io.ByteArrayOutputStream @out = new global::java.io.ByteArrayOutputStream();
			try
			{
				this.encode(@out);
			}
			catch (global::java.io.IOException e)
			{
				throw global::org.bouncycastle.util.Exceptions.illegalStateException(e.getMessage(), e);
			}
			return @out.toByteArray();
		}
	}
}
