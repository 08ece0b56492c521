/*
 * Pairs the image description inherited from ImageInfo with its raw bytes. Either constructor
 * copies an existing ImageInfo or takes size, resolution and format values, and stores the byte
 * array reference as given, which getData returns.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
namespace net.obteren.util
{
	public class FullImage : ImageInfo
	{
		private byte[] data;

		public virtual byte[] getData()
		{
			return data;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 175, 105, 103 })]
		public FullImage(ImageInfo info, byte[] data)
			: base(info)
		{
			this.data = data;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 164, 111, 104 })]
		public FullImage(int sizeX, int sizeY, int dpiX, int dpiY, int format, byte[] data)
			: base(sizeX, sizeY, dpiX, dpiY, format)
		{
			this.data = data;
		}
	}
}
