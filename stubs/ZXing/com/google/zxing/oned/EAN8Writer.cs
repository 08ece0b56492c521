// Replacement for ZXing: com.google.zxing.oned.EAN8Writer, handing on to ZXing.Net's ZXing.OneD.EAN8Writer.

namespace com.google.zxing.oned
{
	public sealed class EAN8Writer : com.google.zxing.NetWriter
	{
		public EAN8Writer()
			: base(new global::ZXing.OneD.EAN8Writer())
		{
		}
	}
}
