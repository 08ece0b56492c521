// Replacement for ZXing: com.google.zxing.qrcode.decoder.ErrorCorrectionLevel, a QR code's error correction level (the
// engine names L only); the writers hand its name on to ZXing.Net, which reads the level from it.

namespace com.google.zxing.qrcode.decoder
{
	[global::System.Serializable]
	public sealed class ErrorCorrectionLevel : java.lang.Enum
	{
		public static readonly ErrorCorrectionLevel L = new ErrorCorrectionLevel("L", 0);

		private ErrorCorrectionLevel(string name, int ordinal)
			: base(name, ordinal)
		{
		}
	}
}
