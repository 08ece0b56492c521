/*
 * Writes the same little-endian layouts MetaInputStream reads: words and dwords low byte first,
 * and colours as red, green, blue and a zero byte. All output goes through writeByte, which keeps
 * only the low eight bits.
 */
using System;
using System.Drawing;
using System.IO;
using IKVM.Attributes;
using IKVM.Runtime;


namespace net.obteren.util.image
{
	public class MetaOutputStream : java.lang.Object
	{
		internal java.io.OutputStream stream;
		
		[LineNumberTable(new byte[] {159, 185, 116}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public virtual void  writeByte(int byt)
		{
			stream.write(byt & 0xff);
		}
		
		[LineNumberTable(new byte[] {159, 166, 104, 103}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public MetaOutputStream(java.io.OutputStream stream)
		{
			this.stream = stream;
		}

        [LineNumberTable(new byte[] {159, 172, 109, 113}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public virtual void  writeWord(int word)
		{
			// A word of 0x1234 is written as 0x34 then 0x12.
			writeByte(word & 0xff);
			writeByte(word >> 8 & 0xff);
		}
		
		[LineNumberTable(new byte[] {159, 178, 109, 111, 112, 114}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public virtual void  writeDword(int dword)
		{
			// Masking after each shift keeps eight bits, so negative values work too: -1 writes FF
			// FF FF FF.
			writeByte(dword & 0xff);
			writeByte(dword >> 8 & 0xff);
			writeByte(dword >> 16 & 0xff);
			writeByte(dword >> 24 & 0xff);
		}
		
		[LineNumberTable(new byte[] {159, 190, 114, 114, 114, 105}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public virtual void  writeColor(java.awt.Color clr)
		{
			writeByte(clr.getRed() & 0xff);
			writeByte(clr.getGreen() & 0xff);
			writeByte(clr.getBlue() & 0xff);
			// The zero byte fills the fourth position that readColor skips.
			writeByte(0);
		}
		
		[LineNumberTable(new byte[] {5, 112}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public virtual void  write(byte[] data, int off, int len)
		{
			stream.write(data, off, len);
		}
		
		[LineNumberTable(new byte[] {9, 109}), ThrowsAttribute(new string[]{"java.io.IOException"})]
		public virtual void  flush()
		{
			stream.flush();
		}
	}
}
