// Replacement for ZXing: com.google.zxing.pdf417.PDF417Writer, handing on to ZXing.Net's ZXing.PDF417.PDF417Writer.

namespace com.google.zxing.pdf417
{
	public sealed class PDF417Writer : com.google.zxing.NetWriter
	{
		public PDF417Writer()
			: base(new global::ZXing.PDF417.PDF417Writer())
		{
		}
	}
}
