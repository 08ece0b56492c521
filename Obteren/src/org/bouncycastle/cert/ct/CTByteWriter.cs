/*
 * Writes big-endian unsigned integers and length-prefixed byte strings to a ByteArrayOutputStream
 * supplied by the caller. Its methods mirror the reader's, so encode and decode round-trip. The
 * width checks in writeU8 and writeU16 throw IllegalArgumentException before any byte is written,
 * so an out-of-range value leaves the stream unchanged.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace org.bouncycastle.cert.ct
{
	internal sealed class CTByteWriter : global::java.lang.Object
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private global::java.io.ByteArrayOutputStream @out;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		internal void writeU16(int @value)
		{
			// -65536 is 0xFFFF0000, so any bit above the low 16 fails, including the sign bit.
			// 65535 passes and 65536 fails.
			if ((@value & -65536) != 0)
			{
				string message = new global::java.lang.StringBuilder().append("value ").append(@value).append(" does not fit in a uint16").toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			// High byte first: 258 writes 0x01, then 0x02.
			this.@out.write(@value >> 8 & 255);
			this.@out.write(@value & 255);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		internal void writeU8(int @value)
		{
			if ((@value & -256) != 0)
			{
				string message = new global::java.lang.StringBuilder().append("value ").append(@value).append(" does not fit in a uint8").toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			this.@out.write(@value);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CTByteWriter(global::java.io.ByteArrayOutputStream @out)
		{
			this.@out = @out;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		internal void writeU64(long @value)
		{
			for (int i = 7; i >= 0; i--)
			{
				// i runs from 7 down to 0, so the most significant byte goes first. All 64 bits
				// are written, so a negative value goes out in its two's-complement form.
				this.@out.write((int)(@value >> i * 8 & 255L));
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		internal void writeBytes(byte[] data)
		{
			((global::java.io.OutputStream)this.@out).write(data);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		internal void writeOpaqueU16(byte[] data)
		{
			// If the length is over 65535, the prefix check throws before any byte of the data is
			// written.
			this.writeU16(data.Length);
			((global::java.io.OutputStream)this.@out).write(data);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		internal void writeOpaqueU8(byte[] data)
		{
			// If the length is over 255, this throws before the data is written.
			this.writeU8(data.Length);
			((global::java.io.OutputStream)this.@out).write(data);
		}
	}
}
