/*
 * Wraps a 16-bit versioned type and the raw bytes that follow it. getInstance takes the first two
 * bytes as the type and everything after them as unparsed data, and getEncoded writes both back
 * unchanged. getSignedCertificateTimestampDataV2 parses the data as V2 SCT data only for the two
 * SCT type codes.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace org.bouncycastle.cert.ct
{
	public class TransItem : global::java.lang.Object
	{
		/// <summary>
		/// Type codes for the two-byte versionedType field.
		/// </summary>
		public const int x509_entry_v2 = 256;
		
		public const int precert_entry_v2 = 257;
		
		public const int x509_sct_v2 = 258;
		
		public const int precert_sct_v2 = 259;
		
		public const int signed_tree_head_v2 = 260;
		
		public const int consistency_proof_v2 = 261;
		
		public const int inclusion_proof_v2 = 262;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private int versionedType;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private byte[] data;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TransItem(int versionedType, byte[] data)
		{
			if ((versionedType & -65536) != 0)
			{
				string message = "versionedType must fit in a uint16";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			if (data == null)
			{
				string message = "'data' cannot be null";
				throw new global::java.lang.NullPointerException(message);
			}
			this.versionedType = versionedType;
			this.data = global::org.bouncycastle.util.Arrays.clone(data);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TransItem getInstance(byte[] encoded)
		{
			CTByteReader r = new CTByteReader(encoded);
			int vt = r.readU16();
			// The data has no length prefix and runs to the end of the input, so no bytes are left
			// over. A two-byte input gives empty data.
			byte[] d = r.readBytes(r.remaining());
			return new TransItem(vt, d);
		}
		
		public virtual int getVersionedType()
		{
			return this.versionedType;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getRawData()
		{
			return global::org.bouncycastle.util.Arrays.clone(this.data);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual SignedCertificateTimestampDataV2 getSignedCertificateTimestampDataV2()
		{
			// Other types return null rather than throwing. For the SCT types, malformed data
			// makes the parser throw IllegalArgumentException.
			if (this.versionedType != x509_sct_v2 && this.versionedType != precert_sct_v2)
			{
				return null;
			}
			return global::org.bouncycastle.cert.ct.SignedCertificateTimestampDataV2.getInstance(this.data);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getEncoded()
		{
			global::java.io.ByteArrayOutputStream @out = new global::java.io.ByteArrayOutputStream();
			try
			{
				CTByteWriter w = new CTByteWriter(@out);
				w.writeU16(this.versionedType);
				// Written with no length prefix, which matches getInstance reading to the end of
				// the input.
				w.writeBytes(this.data);
			}
			catch (global::java.io.IOException e)
			{
				throw global::org.bouncycastle.util.Exceptions.illegalStateException(e.getMessage(), e);
			}
			return @out.toByteArray();
		}
	}
}
