// Replacement for ZXing: com.google.zxing.common.BitMatrix, a symbol's modules (true: dark), over ZXing.Net's.

namespace com.google.zxing.common
{
	public sealed class BitMatrix : java.lang.Object
	{
		private readonly global::ZXing.Common.BitMatrix matrix;

		internal BitMatrix(global::ZXing.Common.BitMatrix matrix)
		{
			this.matrix = matrix;
		}

		public int getWidth()
		{
			return matrix.Width;
		}

		public int getHeight()
		{
			return matrix.Height;
		}

		public bool get(int x, int y)
		{
			return matrix[x, y];
		}
	}
}
