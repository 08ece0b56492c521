/*
 * Reads and writes big-endian unsigned integers of 16, 24 and 48 bits on in-memory byte streams,
 * for the log entry encoding. Readers throw IOException when the stream ends early. The 24- and
 * 48-bit writers reject out-of-range values, while writeUint16 keeps only the low 16 bits of
 * whatever it is given.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.cert.plants
{
	internal class MTCEncoding
		: global::java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal MTCEncoding()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		internal static int readUint24(global::java.io.ByteArrayInputStream input)
		{
			int num = input.read();
			int num2 = input.read();
			int num3 = input.read();
			// read returns -1 at end of stream, so OR-ing the three results is negative if any
			// byte was missing.
			if ((num | num2 | num3) < 0)
			{
				throw new global::java.io.IOException("Truncated uint24");
			}
			// For example, bytes 0x01 0x02 0x03 give 66051.
			return (num << 16) | (num2 << 8) | num3;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void writeUint24(global::java.io.ByteArrayOutputStream output, int value)
		{
			// The upper bound is the largest 24-bit value.
			if (value < 0 || value > 16777215)
			{
				string message = new global::java.lang.StringBuilder().append("uint24 out of range: ").append(value).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			output.write((int)((sbyte)(int)(value >> 16)));
			output.write((int)((sbyte)(int)(value >> 8)));
			output.write((int)((sbyte)value));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		internal static int readUint16(global::java.io.ByteArrayInputStream input)
		{
			int num = input.read();
			int num2 = input.read();
			// Same end-of-stream test as readUint24.
			if ((num | num2) < 0)
			{
				throw new global::java.io.IOException("Truncated uint16");
			}
			return (num << 8) | num2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void writeUint16(global::java.io.ByteArrayOutputStream output, int value)
		{
			// For example, 300 is written as 0x01 0x2C.
			output.write((int)((sbyte)(int)(value >> 8)));
			output.write((int)((sbyte)value));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void writeUint48(global::java.io.ByteArrayOutputStream output, long value)
		{
			// The upper bound is the largest 48-bit value.
			if (value < 0L || value > 281474976710655L)
			{
				string message = new global::java.lang.StringBuilder().append("uint48 out of range: ").append(value).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			output.write((int)((sbyte)(int)(value >> 40)));
			output.write((int)((sbyte)(int)(value >> 32)));
			output.write((int)((sbyte)(int)(value >> 24)));
			output.write((int)((sbyte)(int)(value >> 16)));
			output.write((int)((sbyte)(int)(value >> 8)));
			output.write((int)((sbyte)(int)value));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		internal static long readUint48(global::java.io.ByteArrayInputStream input)
		{
			byte[] array = new byte[6];
			// A short read counts as truncation.
			if (input.read(array) != 6)
			{
				throw new global::java.io.IOException("Truncated uint48");
			}
			// C# byte is unsigned, so each byte adds 0..255 without sign extension. For example,
			// bytes 00 00 00 00 01 00 give 256.
			return ((long)(int)array[0] << 40) | ((long)(int)array[1] << 32) | ((long)(int)array[2] << 24) | ((long)(int)array[3] << 16) | ((long)(int)array[4] << 8) | (int)array[5];
		}
	}
}
