// Replacement for ZXing: com.google.zxing.oned.Code93Writer, handing on to ZXing.Net's ZXing.OneD.Code93Writer.

namespace com.google.zxing.oned
{
	public sealed class Code93Writer : com.google.zxing.NetWriter
	{
		public Code93Writer()
			: base(new global::ZXing.OneD.Code93Writer())
		{
		}
	}
}
