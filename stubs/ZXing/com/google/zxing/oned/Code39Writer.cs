// Replacement for ZXing: com.google.zxing.oned.Code39Writer, handing on to ZXing.Net's ZXing.OneD.Code39Writer.

namespace com.google.zxing.oned
{
	public sealed class Code39Writer : com.google.zxing.NetWriter
	{
		public Code39Writer()
			: base(new global::ZXing.OneD.Code39Writer())
		{
		}
	}
}
