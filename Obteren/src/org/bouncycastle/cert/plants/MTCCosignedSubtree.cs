/*
 * Builds the byte string a cosigner signs for a log subtree. Every encode overload ends in the
 * six-argument form. That form writes a fixed label, the cosigner name, a 64-bit timestamp, the
 * log name, start, end and the subtree hash. Overloads without a timestamp pass zero. Each name is
 * an identifier's dotted relative-OID text behind a fixed ASCII prefix, written with a one-byte
 * length. The class holds no instance state.
 */
using System;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.cert.plants
{
	public class MTCCosignedSubtree
		: global::java.lang.Object
	{
		private static readonly byte[] SUBTREE_LABEL;

		private static readonly byte[] OID_PREFIX;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public static byte[] encode(byte[] logId, long start, long end, byte[] subtreeHash, byte[] cosignerId)
		{
			// The timestamp is fixed at zero in this form.
			byte[] encoded = encode(logId, 0L, start, end, subtreeHash, cosignerId);
			return encoded;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] asciiName(byte[] relativeOid)
		{
			string id = global::org.bouncycastle.asn1.ASN1RelativeOID.fromContents(relativeOid).getId();
			byte[] idBytes = global::org.bouncycastle.util.Strings.toByteArray(id);
			byte[] array = new byte[OID_PREFIX.Length + idBytes.Length];
			Array.Copy(OID_PREFIX, 0, array, 0, OID_PREFIX.Length);
			Array.Copy(idBytes, 0, array, OID_PREFIX.Length, idBytes.Length);
			return array;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public static byte[] encode(byte[] logId, long timestamp, long start, long end, byte[] subtreeHash, byte[] cosignerId)
		{
			// Both names are built before anything is written, so an identifier that fails to
			// parse throws before output starts.
			byte[] cosignerName = asciiName(cosignerId);
			byte[] logName = asciiName(logId);
			global::java.io.ByteArrayOutputStream byteArrayOutputStream = new global::java.io.ByteArrayOutputStream();
			byteArrayOutputStream.write(SUBTREE_LABEL);
			// writeOpaque1 rejects names longer than 255 bytes, so a very long identifier throws
			// IllegalArgumentException here.
			writeOpaque1(byteArrayOutputStream, cosignerName);
			writeUint64(byteArrayOutputStream, timestamp);
			writeOpaque1(byteArrayOutputStream, logName);
			writeUint64(byteArrayOutputStream, start);
			writeUint64(byteArrayOutputStream, end);
			// The subtree hash is written with no length prefix; its size follows from the hash
			// function.
			byteArrayOutputStream.write(subtreeHash);
			return byteArrayOutputStream.toByteArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void writeUint64(global::java.io.ByteArrayOutputStream output, long value)
		{
			output.write((int)((sbyte)(int)(value >> 56)));
			output.write((int)((sbyte)(int)(value >> 48)));
			output.write((int)((sbyte)(int)(value >> 40)));
			output.write((int)((sbyte)(int)(value >> 32)));
			output.write((int)((sbyte)(int)(value >> 24)));
			output.write((int)((sbyte)(int)(value >> 16)));
			output.write((int)((sbyte)(int)(value >> 8)));
			output.write((int)((sbyte)(int)value));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void writeOpaque1(global::java.io.ByteArrayOutputStream output, byte[] data)
		{
			// The one-byte length limits data to 255 bytes, and empty data is also rejected. For
			// example, a 20-byte name becomes 0x14 followed by the 20 bytes.
			if (data.Length < 1 || data.Length > 255)
			{
				string message = new global::java.lang.StringBuilder().append("opaque<1..255> length must be 1..255 bytes, got ").append(data.Length).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			output.write(data.Length);
			output.write(data, 0, data.Length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal MTCCosignedSubtree()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public static byte[] encode(global::org.bouncycastle.cert.plants.MTCLog log, byte[] subtreeHash, byte[] cosignerId)
		{
			// Takes the log id, start and end from the log. Ids from MTCCertAuth.logId carry the
			// label and zero padding, and all of that is parsed as OID contents by asciiName.
			byte[] encoded = encode(log.getLogId(), 0L, log.getStart(), log.getEnd(), subtreeHash, cosignerId);
			return encoded;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public static byte[] encode(global::org.bouncycastle.cert.plants.MTCLog log, long timestamp, byte[] subtreeHash, byte[] cosignerId)
		{
			byte[] encoded = encode(log.getLogId(), timestamp, log.getStart(), log.getEnd(), subtreeHash, cosignerId);
			return encoded;
		}

		static MTCCosignedSubtree()
		{
			byte[] array = new byte[12]
			{
				(byte)115, (byte)117, (byte)98, (byte)116, (byte)114, (byte)101, (byte)101,
				(byte)47, (byte)118, (byte)49, (byte)10, (byte)0
			};
			SUBTREE_LABEL = array;
			// Prefix placed before each dotted name by asciiName.
			OID_PREFIX = global::org.bouncycastle.util.Strings.toByteArray("oid/1.3.6.1.4.1.");
		}
	}
}
