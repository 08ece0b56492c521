/*
 * Models a version-1 signed certificate timestamp: a version byte, a 32-byte log ID, a 64-bit
 * timestamp, opaque extension bytes, hash and signature algorithm bytes, and a signature. The
 * constructor checks that the fixed-width fields fit. getEncoded writes the fields in a fixed
 * order through CTByteWriter, and getInstance reads them back in the same order through
 * CTByteReader, rejecting leftover bytes. Byte arrays are cloned on entry and by every getter.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace org.bouncycastle.cert.ct
{
	public class SignedCertificateTimestamp : global::java.lang.Object
	{
		public const int LOG_ID_LENGTH = 32;
		
		public const int VERSION_V1 = 0;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private int sctVersion;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private byte[] logID;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private long timestamp;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private byte[] extensions;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private int hashAlgorithm;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private int signatureAlgorithm;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private byte[] signature;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SignedCertificateTimestamp(int sctVersion, byte[] logID, long timestamp, byte[] extensions, int hashAlgorithm, int signatureAlgorithm, byte[] signature)
		{
			// The log ID is written with no length prefix, so decode relies on it being exactly
			// this length.
			if (logID == null || logID.Length != LOG_ID_LENGTH)
			{
				string message = "logID must be 32 bytes";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			// Null is not the same as empty: an empty array encodes as a two-byte zero length.
			if (extensions == null)
			{
				string message = "'extensions' cannot be null (use an empty array for no extensions)";
				throw new global::java.lang.NullPointerException(message);
			}
			if (signature == null)
			{
				string message = "'signature' cannot be null";
				throw new global::java.lang.NullPointerException(message);
			}
			// The version and both algorithm values must be 0..255 because each is written as one
			// byte.
			if ((sctVersion & -256) != 0)
			{
				string message = "sctVersion must fit in a uint8";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			if ((hashAlgorithm & -256) != 0 || (signatureAlgorithm & -256) != 0)
			{
				string message = "algorithm bytes must fit in a uint8";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			this.sctVersion = sctVersion;
			this.logID = global::org.bouncycastle.util.Arrays.clone(logID);
			this.timestamp = timestamp;
			this.extensions = global::org.bouncycastle.util.Arrays.clone(extensions);
			this.hashAlgorithm = hashAlgorithm;
			this.signatureAlgorithm = signatureAlgorithm;
			this.signature = global::org.bouncycastle.util.Arrays.clone(signature);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		internal virtual void encode(global::java.io.ByteArrayOutputStream @out)
		{
			// The field order here must match decode exactly. Swapping two writes would produce
			// bytes that decode misreads. An extensions or signature array longer than 65535 bytes
			// makes writeOpaqueU16 throw IllegalArgumentException.
			CTByteWriter w = new CTByteWriter(@out);
			w.writeU8(this.sctVersion);
			w.writeBytes(this.logID);
			w.writeU64(this.timestamp);
			w.writeOpaqueU16(this.extensions);
			w.writeU8(this.hashAlgorithm);
			w.writeU8(this.signatureAlgorithm);
			w.writeOpaqueU16(this.signature);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static SignedCertificateTimestamp decode(CTByteReader r)
		{
			// Each read throws IllegalArgumentException if the input ends early. The decoded
			// values then pass through the constructor's checks. The version is not compared with
			// VERSION_V1, so any byte value is accepted.
			int version = r.readU8();
			byte[] logID = r.readBytes(LOG_ID_LENGTH);
			long timestamp = r.readU64();
			byte[] ext = r.readOpaqueU16();
			int hashAlg = r.readU8();
			int sigAlg = r.readU8();
			byte[] sig = r.readOpaqueU16();
			return new SignedCertificateTimestamp(version, logID, timestamp, ext, hashAlg, sigAlg, sig);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SignedCertificateTimestamp getInstance(byte[] encoded)
		{
			CTByteReader r = new CTByteReader(encoded);
			SignedCertificateTimestamp sct = SignedCertificateTimestamp.decode(r);
			// decode stops after the signature, so without this check extra input would go
			// unnoticed. For example, a valid SCT followed by one extra byte is rejected.
			if (r.remaining() != 0)
			{
				string message = "trailing bytes after SignedCertificateTimestamp";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			return sct;
		}
		
		public virtual int getSctVersion()
		{
			return this.sctVersion;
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
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getExtensions()
		{
			return global::org.bouncycastle.util.Arrays.clone(this.extensions);
		}
		
		public virtual int getHashAlgorithm()
		{
			return this.hashAlgorithm;
		}
		
		public virtual int getSignatureAlgorithm()
		{
			return this.signatureAlgorithm;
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
				// Rewraps the exception as an unchecked IllegalStateException, so callers need no
				// IOException handling.
				throw global::org.bouncycastle.util.Exceptions.illegalStateException(e.getMessage(), e);
			}
			return @out.toByteArray();
		}
	}
}
