// Replacement for ZXing: com.google.zxing.EncodeHintType, the hints the engine hands to the writers (the same names as
// ZXing.Net's ZXing.EncodeHintType).

namespace com.google.zxing
{
	[global::System.Serializable]
	public sealed class EncodeHintType : java.lang.Enum
	{
		// The error correction level of a QR code (L, M, Q or H).
		public static readonly EncodeHintType ERROR_CORRECTION = new EncodeHintType("ERROR_CORRECTION", 0, global::ZXing.EncodeHintType.ERROR_CORRECTION);

		// The quiet zone around the symbol, in modules (pixels for 1D formats).
		public static readonly EncodeHintType MARGIN = new EncodeHintType("MARGIN", 5, global::ZXing.EncodeHintType.MARGIN);

		internal readonly global::ZXing.EncodeHintType hint;

		private EncodeHintType(string name, int ordinal, global::ZXing.EncodeHintType hint)
			: base(name, ordinal)
		{
			this.hint = hint;
		}
	}
}
