// Replacement for ZXing: com.google.zxing.client.j2se.MatrixToImageWriter, the member the engine calls.

namespace com.google.zxing.client.j2se
{
	public sealed class MatrixToImageWriter : java.lang.Object
	{
		private const int BLACK = unchecked((int)0xFF000000);

		private const int WHITE = unchecked((int)0xFFFFFFFF);

		// TYPE_BYTE_BINARY, the image type of two-colour images.
		private const int TYPE_BYTE_BINARY = 12;

		private MatrixToImageWriter()
		{
		}

		// One pixel per module: black for dark modules, white for light ones.
		public static java.awt.image.BufferedImage toBufferedImage(com.google.zxing.common.BitMatrix matrix)
		{
			int width = matrix.getWidth();
			int height = matrix.getHeight();
			java.awt.image.BufferedImage image = new java.awt.image.BufferedImage(width, height, TYPE_BYTE_BINARY);
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					image.setRGB(x, y, matrix.get(x, y) ? BLACK : WHITE);
				}
			}
			return image;
		}
	}
}
