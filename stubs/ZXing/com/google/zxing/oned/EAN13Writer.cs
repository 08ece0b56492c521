// Replacement for ZXing: com.google.zxing.oned.EAN13Writer, handing on to ZXing.Net's ZXing.OneD.EAN13Writer.

namespace com.google.zxing.oned
{
	public sealed class EAN13Writer : com.google.zxing.NetWriter
	{
		public EAN13Writer()
			: base(new global::ZXing.OneD.EAN13Writer())
		{
		}
	}
}
