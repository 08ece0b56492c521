/*
 * Models one log entry: a list of typed extensions sorted by type, a 16-bit entry type and an
 * opaque body. An entry can be built from parts, which are validated and copied, or parsed from
 * bytes. encode writes a two-byte length for the extension block, then each extension as type,
 * length and data, then the type and the body with no length, so the body runs to the end of the
 * input. Type 0 must have an empty body. A type 1 body is read as a TBS certificate entry by
 * adding a DER SEQUENCE header. Both constructors require strictly increasing extension types.
 */
using System;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.cert.plants
{
	public class MTCLogEntry
		: global::java.lang.Object
	{
		[global::IKVM.Attributes.Signature("Ljava/util/List<Lorg/bouncycastle/cert/plants/MTCLogEntryExtension;>;")]
		private readonly global::java.util.List extensions;

		private readonly int type;

		/// <summary>
		/// For parsed entries this is every byte after the type; getBody hands out copies.
		/// </summary>
		private readonly byte[] body;

		/// <summary>
		/// Puts a DER SEQUENCE tag (0x30) and a definite length before the content. The short form
		/// is used below 128 bytes, and the long form with 1 to 4 length bytes otherwise. For
		/// example, 200 bytes of content get the header 0x30 0x81 0xC8.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] wrapInDerSequence(byte[] content)
		{
			global::java.io.ByteArrayOutputStream byteArrayOutputStream = new global::java.io.ByteArrayOutputStream();
			byteArrayOutputStream.write(48);
			int length = content.Length;
			if (length < 128)
			{
				byteArrayOutputStream.write(length);
			}
			else if (length < 256)
			{
				byteArrayOutputStream.write(129);
				byteArrayOutputStream.write(length);
			}
			else if (length < 65536)
			{
				byteArrayOutputStream.write(130);
				byteArrayOutputStream.write((length >> 8) & 0xFF);
				byteArrayOutputStream.write(length & 0xFF);
			}
			else if (length < 16777216)
			{
				byteArrayOutputStream.write(131);
				byteArrayOutputStream.write((length >> 16) & 0xFF);
				byteArrayOutputStream.write((length >> 8) & 0xFF);
				byteArrayOutputStream.write(length & 0xFF);
			}
			else
			{
				// Lengths of 16777216 and more use four length bytes.
				byteArrayOutputStream.write(132);
				byteArrayOutputStream.write((length >> 24) & 0xFF);
				byteArrayOutputStream.write((length >> 16) & 0xFF);
				byteArrayOutputStream.write((length >> 8) & 0xFF);
				byteArrayOutputStream.write(length & 0xFF);
			}
			byteArrayOutputStream.write(content, 0, content.Length);
			return byteArrayOutputStream.toByteArray();
		}

		/// <summary>
		/// Keeps reading until the buffer is full or the stream ends and returns the count read, so
		/// callers detect truncation by comparing it with the buffer length.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int readFully(global::java.io.ByteArrayInputStream input, byte[] buffer)
		{
			int num = 0;
			int num2 = buffer.Length;
			while (true)
			{
				if (num2 <= 0)
				{
					break;
				}
				// A negative result marks end of stream and returns the partial count.
				int num4 = input.read(buffer, num, num2);
				if (num4 < 0)
				{
					return num;
				}
				num += num4;
				num2 -= num4;
			}
			return num;
		}

		/// <summary>
		/// Walks the list once and requires each type to be greater than the previous one; starting
		/// from -1 lets type 0 come first. An equal neighbour is reported as a duplicate and a
		/// lower one as out of order, so types 1, 3, 3 fail on the second 3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/List<+Lorg/bouncycastle/cert/plants/MTCLogEntryExtension;>;)V")]
		private static void checkExtensionOrder(global::java.util.List list)
		{
			int num = -1;
			global::java.util.Iterator iterator = list.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				MTCLogEntryExtension mTCLogEntryExtension = (MTCLogEntryExtension)iterator.next();
				int extensionType = mTCLogEntryExtension.getExtensionType();
				if (extensionType == num)
				{
					string message = new global::java.lang.StringBuilder().append("Duplicate extension_type in MTCLogEntry.extensions: ").append(extensionType).toString();
					throw new global::java.lang.IllegalArgumentException(message);
				}
				if (extensionType < num)
				{
					string message2 = "MTCLogEntry.extensions not in ascending order by extension_type";
					throw new global::java.lang.IllegalArgumentException(message2);
				}
				num = extensionType;
			}
		}

		/// <summary>
		/// Parses a concatenation of extensions, each a uint16 type, a uint16 length and that many
		/// data bytes. It applies the same ordering rules as checkExtensionOrder but throws
		/// IOException. An empty block yields an empty list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		[global::IKVM.Attributes.Signature("([B)Ljava/util/List<Lorg/bouncycastle/cert/plants/MTCLogEntryExtension;>;")]
		private static global::java.util.List parseExtensions(byte[] data)
		{
			global::java.io.ByteArrayInputStream byteArrayInputStream = new global::java.io.ByteArrayInputStream(data);
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			int num = -1;
			while (true)
			{
				if (byteArrayInputStream.available() <= 0)
				{
					break;
				}
				// Fewer than four remaining bytes can't hold a type and a length.
				if (byteArrayInputStream.available() < 4)
				{
					throw new global::java.io.IOException("Truncated MTCLogEntryExtension header");
				}
				int num2 = global::org.bouncycastle.cert.plants.MTCEncoding.readUint16(byteArrayInputStream);
				int num3 = global::org.bouncycastle.cert.plants.MTCEncoding.readUint16(byteArrayInputStream);
				byte[] array = new byte[num3];
				if (readFully(byteArrayInputStream, array) != num3)
				{
					throw new global::java.io.IOException("Truncated extension_data");
				}
				// The order check runs after the data is read, so truncated data is reported
				// before an ordering error.
				if (num2 == num)
				{
					string message = new global::java.lang.StringBuilder().append("Duplicate extension_type in MTCLogEntry.extensions: ").append(num2).toString();
					throw new global::java.io.IOException(message);
				}
				if (num2 < num)
				{
					string message2 = "MTCLogEntry.extensions not in ascending order by extension_type";
					throw new global::java.io.IOException(message2);
				}
				arrayList.add((object)new MTCLogEntryExtension(num2, array));
				num = num2;
			}
			return arrayList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/List<+Lorg/bouncycastle/cert/plants/MTCLogEntryExtension;>;I[B)V")]
		public MTCLogEntry(global::java.util.List extensions, int type, byte[] body)
		{
			// The type must fit in the two bytes that encode writes.
			if (type < 0 || type > 65535)
			{
				string message = new global::java.lang.StringBuilder().append("MTCLogEntryType out of uint16 range: ").append(type).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			checkExtensionOrder(extensions);
			// Type 0 is the null entry, whose body must be empty.
			if (type == 0 && body.Length != 0)
			{
				throw new global::java.lang.IllegalArgumentException("null_entry body must be empty");
			}
			// The list is copied before being wrapped, so later changes to the caller's list don't
			// reach this entry.
			this.extensions = global::java.util.Collections.unmodifiableList(new global::java.util.ArrayList((global::java.util.Collection)extensions));
			this.type = type;
			this.body = (byte[])body.Clone();
		}

		/// <summary>
		/// Parses the encode layout: a uint16 length for the extension block, the block itself, a
		/// uint16 type, and every remaining byte as the body. Extra trailing bytes never cause an
		/// error, because they become part of the body.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public MTCLogEntry(byte[] encoded)
		{
			global::java.io.ByteArrayInputStream byteArrayInputStream = new global::java.io.ByteArrayInputStream(encoded);
			int num = global::org.bouncycastle.cert.plants.MTCEncoding.readUint16(byteArrayInputStream);
			byte[] array = new byte[num];
			// Fails when the declared extension block is longer than the bytes left.
			if (readFully(byteArrayInputStream, array) != num)
			{
				throw new global::java.io.IOException("Truncated extensions");
			}
			extensions = global::java.util.Collections.unmodifiableList(parseExtensions(array));
			// Gives a specific message before readUint16 would report a generic truncation.
			if (byteArrayInputStream.available() < 2)
			{
				throw new global::java.io.IOException("Truncated MTCLogEntryType");
			}
			type = global::org.bouncycastle.cert.plants.MTCEncoding.readUint16(byteArrayInputStream);
			// available on a ByteArrayInputStream is the exact number of bytes left, so this reads
			// the rest of the input.
			byte[] array2 = new byte[byteArrayInputStream.available()];
			readFully(byteArrayInputStream, array2);
			if (type == 0 && array2.Length != 0)
			{
				throw new global::java.io.IOException("null_entry has non-empty body");
			}
			// The array was freshly allocated here, so no copy is needed.
			body = array2;
		}

		[global::IKVM.Attributes.Signature("()Ljava/util/List<Lorg/bouncycastle/cert/plants/MTCLogEntryExtension;>;")]
		public virtual global::java.util.List getExtensions()
		{
			// The list is unmodifiable, so it is returned directly.
			return extensions;
		}

		public virtual int getType()
		{
			return type;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getBody()
		{
			return global::org.bouncycastle.util.Arrays.clone(body);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public virtual global::org.bouncycastle.asn1.x509.TBSCertificateLogEntry getTbsCertEntry()
		{
			// Only type 1 carries a TBS certificate entry.
			if (type != 1)
			{
				string message = new global::java.lang.StringBuilder().append("MTCLogEntry is not a tbs_cert_entry (type=").append(type).append(")")
					.toString();
				throw new global::java.lang.IllegalStateException(message);
			}
			// The body holds the sequence's contents without its header, so it is wrapped before
			// parsing.
			return global::org.bouncycastle.asn1.x509.TBSCertificateLogEntry.getInstance(wrapInDerSequence(body));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public virtual byte[] encode()
		{
			// Extensions go into a separate buffer first so that their total length can be written
			// before them.
			global::java.io.ByteArrayOutputStream byteArrayOutputStream = new global::java.io.ByteArrayOutputStream();
			global::java.io.ByteArrayOutputStream byteArrayOutputStream2 = new global::java.io.ByteArrayOutputStream();
			global::java.util.Iterator iterator = extensions.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				MTCLogEntryExtension mTCLogEntryExtension = (MTCLogEntryExtension)iterator.next();
				global::org.bouncycastle.cert.plants.MTCEncoding.writeUint16(byteArrayOutputStream2, mTCLogEntryExtension.getExtensionType());
				byte[] extensionData = mTCLogEntryExtension.getExtensionData();
				global::org.bouncycastle.cert.plants.MTCEncoding.writeUint16(byteArrayOutputStream2, extensionData.Length);
				byteArrayOutputStream2.write(extensionData);
			}
			byte[] array = byteArrayOutputStream2.toByteArray();
			// The block length is a uint16, so more than 65535 bytes throws IOException.
			if (array.Length > 65535)
			{
				string message = new global::java.lang.StringBuilder().append("extensions total length too long: ").append(array.Length).toString();
				throw new global::java.io.IOException(message);
			}
			global::org.bouncycastle.cert.plants.MTCEncoding.writeUint16(byteArrayOutputStream, array.Length);
			byteArrayOutputStream.write(array);
			global::org.bouncycastle.cert.plants.MTCEncoding.writeUint16(byteArrayOutputStream, type);
			// The body has no length prefix, so the parsing constructor takes all remaining bytes
			// as the body. For example, no extensions, type 1 and body B encode as 00 00 00 01
			// followed by B.
			byteArrayOutputStream.write(body);
			return byteArrayOutputStream.toByteArray();
		}
	}
}
