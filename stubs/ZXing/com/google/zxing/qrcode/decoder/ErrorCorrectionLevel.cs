// Replacement for ZXing: com.google.zxing.qrcode.decoder.ErrorCorrectionLevel, a QR code's error correction level; the
// writers hand its name (L, M, Q or H) on to ZXing.Net, which reads the level from it.

namespace com.google.zxing.qrcode.decoder
{
	[global::System.Serializable]
	public sealed class ErrorCorrectionLevel : java.lang.Enum
	{
		public static readonly ErrorCorrectionLevel L = new ErrorCorrectionLevel("L", 0);

		public static readonly ErrorCorrectionLevel M = new ErrorCorrectionLevel("M", 1);

		public static readonly ErrorCorrectionLevel Q = new ErrorCorrectionLevel("Q", 2);

		public static readonly ErrorCorrectionLevel H = new ErrorCorrectionLevel("H", 3);

		private ErrorCorrectionLevel(string name, int ordinal)
			: base(name, ordinal)
		{
		}
	}
}
