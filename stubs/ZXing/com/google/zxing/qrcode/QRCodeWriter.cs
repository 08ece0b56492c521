// Replacement for ZXing: com.google.zxing.qrcode.QRCodeWriter, handing on to ZXing.Net's ZXing.QrCode.QRCodeWriter.

namespace com.google.zxing.qrcode
{
	public sealed class QRCodeWriter : com.google.zxing.NetWriter
	{
		public QRCodeWriter()
			: base(new global::ZXing.QrCode.QRCodeWriter())
		{
		}
	}
}
