/*
 * Reads big-endian unsigned integers and length-prefixed byte strings from a window of a byte
 * array, moving a cursor forward after each read. Every read first calls ensure, so a request that
 * runs past the window's end throws IllegalArgumentException instead of reading bytes beyond it.
 * subReader returns a child reader over the next n bytes of the same array and moves the parent
 * past them.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace org.bouncycastle.cert.ct
{
	internal sealed class CTByteReader : global::java.lang.Object
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private byte[] buffer;
		
		/// <summary>
		/// Next byte to read. Each read advances it, and ensure keeps it from passing end.
		/// </summary>
		private int pos;
		
		/// <summary>
		/// Exclusive bound of this reader's window. For a sub-reader it can lie before the end of
		/// the array.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private int end;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal int readU16()
		{
			this.ensure(2);
			// Example: bytes 0x01 0x02 give (1 << 8) | 2 = 258.
			int @value = (((int)this.buffer[this.pos] & 255) << 8) | ((int)this.buffer[this.pos + 1] & 255);
			this.pos += 2;
			return @value;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal int readU8()
		{
			this.ensure(1);
			return (int)this.buffer[this.pos++] & 255;
		}
		
		internal int remaining()
		{
			return this.end - this.pos;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ensure(int n)
		{
			// A negative count is rejected too, so a bad length cannot move the cursor backwards.
			if (n < 0 || this.pos + n > this.end)
			{
				string message = new global::java.lang.StringBuilder().append("truncated CT structure: requested ").append(n).append(" bytes, only ").append(this.remaining()).append(" remain").toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal byte[] readBytes(int n)
		{
			this.ensure(n);
			// Returns a copy, so changes to the result do not touch the shared buffer.
			byte[] @out = global::org.bouncycastle.util.Arrays.copyOfRange(this.buffer, this.pos, this.pos + n);
			this.pos += n;
			return @out;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CTByteReader(byte[] buffer, int offset, int length)
		{
			this.buffer = buffer;
			this.pos = offset;
			this.end = offset + length;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CTByteReader(byte[] buffer)
			: this(buffer, 0, buffer.Length)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal long readU64()
		{
			this.ensure(8);
			long @value = 0L;
			for (int i = 0; i < 8; i++)
			{
				// Shifts in one byte at a time, most significant first. A first byte with its top
				// bit set gives a negative long.
				@value = (@value << 8) | ((long)this.buffer[this.pos + i] & 255L);
			}
			this.pos += 8;
			return @value;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal byte[] readOpaqueU16()
		{
			int length = this.readU16();
			return this.readBytes(length);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal byte[] readOpaqueU8()
		{
			int length = this.readU8();
			return this.readBytes(length);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CTByteReader subReader(int n)
		{
			this.ensure(n);
			// The child shares the buffer but has its own cursor, and its end is pos + n, so its
			// reads stay within these n bytes.
			CTByteReader sub = new CTByteReader(this.buffer, this.pos, n);
			this.pos += n;
			return sub;
		}
	}
}
