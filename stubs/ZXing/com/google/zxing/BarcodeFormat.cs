// Replacement for ZXing: com.google.zxing.BarcodeFormat, the barcode formats the engine writes (the same names as
// ZXing.Net's ZXing.BarcodeFormat).

namespace com.google.zxing
{
	[global::System.Serializable]
	public sealed class BarcodeFormat : java.lang.Enum
	{
		public static readonly BarcodeFormat AZTEC = new BarcodeFormat("AZTEC", 0, global::ZXing.BarcodeFormat.AZTEC);
		public static readonly BarcodeFormat CODABAR = new BarcodeFormat("CODABAR", 1, global::ZXing.BarcodeFormat.CODABAR);
		public static readonly BarcodeFormat CODE_39 = new BarcodeFormat("CODE_39", 2, global::ZXing.BarcodeFormat.CODE_39);
		public static readonly BarcodeFormat CODE_93 = new BarcodeFormat("CODE_93", 3, global::ZXing.BarcodeFormat.CODE_93);
		public static readonly BarcodeFormat CODE_128 = new BarcodeFormat("CODE_128", 4, global::ZXing.BarcodeFormat.CODE_128);
		public static readonly BarcodeFormat DATA_MATRIX = new BarcodeFormat("DATA_MATRIX", 5, global::ZXing.BarcodeFormat.DATA_MATRIX);
		public static readonly BarcodeFormat EAN_8 = new BarcodeFormat("EAN_8", 6, global::ZXing.BarcodeFormat.EAN_8);
		public static readonly BarcodeFormat EAN_13 = new BarcodeFormat("EAN_13", 7, global::ZXing.BarcodeFormat.EAN_13);
		public static readonly BarcodeFormat ITF = new BarcodeFormat("ITF", 8, global::ZXing.BarcodeFormat.ITF);
		/// <summary>
		/// Ordinals match ZXing's, whose MAXICODE, RSS_14, RSS_EXPANDED and UPC_EAN_EXTENSION
		/// constants this stub lacks.
		/// </summary>
		public static readonly BarcodeFormat PDF_417 = new BarcodeFormat("PDF_417", 10, global::ZXing.BarcodeFormat.PDF_417);
		public static readonly BarcodeFormat QR_CODE = new BarcodeFormat("QR_CODE", 11, global::ZXing.BarcodeFormat.QR_CODE);
		public static readonly BarcodeFormat UPC_A = new BarcodeFormat("UPC_A", 14, global::ZXing.BarcodeFormat.UPC_A);
		public static readonly BarcodeFormat UPC_E = new BarcodeFormat("UPC_E", 15, global::ZXing.BarcodeFormat.UPC_E);

		/// <summary>
		/// Unlike ZXing, each constant carries its ZXing.Net format, which NetWriter hands to the
		/// ZXing.Net writer.
		/// </summary>
		internal readonly global::ZXing.BarcodeFormat format;

		private BarcodeFormat(string name, int ordinal, global::ZXing.BarcodeFormat format)
			: base(name, ordinal)
		{
			this.format = format;
		}
	}
}
