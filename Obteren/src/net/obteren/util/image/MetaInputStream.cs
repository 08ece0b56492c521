/*
 * Reads little-endian words, dwords, floats and colours from a wrapped stream, counting consumed
 * bytes in length, which getPosition returns. The count grows by the requested size even when the
 * stream ends early.
 */
using System;
using System.Drawing;
using System.IO;
using IKVM.Attributes;
using IKVM.Runtime;


namespace net.obteren.util.image
{
	public class MetaInputStream : java.lang.Object
	{
		internal java.io.InputStream stream;
		internal int length;
		
		[LineNumberTable(new byte[] {159, 170, 104, 103})]
		public MetaInputStream(java.io.InputStream in_Renamed)
		{
			stream = in_Renamed;
		}
		
		[LineNumberTable(new byte[] {14, 110, 108, 100, 98, 110, 111}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public virtual int readDword()
		{
			// Bytes are combined low byte first, so 01 02 00 00 gives 0x0201, i.e. 513. If the
			// first read hits end of stream, 0 is returned.
			length += 4;
			int b1 = stream.read();
			if (b1 < 0)
				return 0;
			int b2 = stream.read() << 8;
			int b3 = stream.read() << 16;
			int b4 = stream.read() << 24;
			return b1 + b2 + b3 + b4;
		}
		
		[LineNumberTable(new byte[] {29, 110, 100, 149}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public virtual void  skip(int len)
		{
			length += len;
			while (len > 0)
			{
				// When skip makes no progress, a single read advances one byte instead; a read of
				// -1 ends the loop, so a truncated stream cannot loop forever.
				int skipped = (int) stream.skip(len);
				if (skipped <= 0)
				{
					if (stream.read() < 0)
						break;
					skipped = 1;
				}
				len -= skipped;
			}
		}
		
		public virtual int getPosition()
		{
			return length;
		}
		
		[LineNumberTable(new byte[] {159, 176, 103, 110, 109, 103, 102, 102, 102, 102}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public virtual float readFloat()
		{
			// The four bytes are reversed so that DataInputStream, which reads big-endian, decodes
			// the little-endian float.
			byte[] values = new byte[4];
			length += 4;
			stream.read(values);
			byte[] reverse = new byte[4];
			reverse[0] = values[3];
			reverse[1] = values[2];
			reverse[2] = values[1];
			reverse[3] = values[0];
			java.io.InputStream reversedIn = new java.io.ByteArrayInputStream(reverse);
			java.io.DataInputStream dataIn = new java.io.DataInputStream(reversedIn);
			float ret = dataIn.readFloat();
			return ret;
		}
		
		[LineNumberTable(new byte[] {40, 103, 103, 103, 103}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public virtual java.awt.Color readColor()
		{
			int r = readByte();
			int g = readByte();
			int b = readByte();
			// The fourth byte of each colour is read and discarded.
			readByte();
			return new java.awt.Color(r, g, b);
		}
		
		[LineNumberTable(new byte[] {24, 110}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public virtual int readByte()
		{
			length ++;
			return stream.read() & 0xff;
		}
		
		[LineNumberTable(new byte[] {6, 103, 104, 104}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public virtual int readShort()
		{
			int temp = readWord();
			// Sign-extends a 16-bit value, so 0xFFFE (65534) becomes -2.
			if (temp > 0x7fff)
				temp = temp - 0x10000;
			return temp;
		}
		
		[LineNumberTable(new byte[] {159, 189, 110, 108, 100, 98}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public virtual int readWord()
		{
			length += 2;
			int b1 = stream.read();
			if (b1 < 0)
				return 0;
			return (b1 + (stream.read() << 8)) & 0xffff;
		}
	}
}
