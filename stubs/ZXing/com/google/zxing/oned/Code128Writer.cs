// Replacement for ZXing: com.google.zxing.oned.Code128Writer, handing on to ZXing.Net's ZXing.OneD.Code128Writer.

namespace com.google.zxing.oned
{
	public sealed class Code128Writer : com.google.zxing.NetWriter
	{
		public Code128Writer()
			: base(new global::ZXing.OneD.Code128Writer())
		{
		}
	}
}
