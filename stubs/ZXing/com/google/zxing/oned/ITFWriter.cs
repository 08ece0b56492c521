// Replacement for ZXing: com.google.zxing.oned.ITFWriter, handing on to ZXing.Net's ZXing.OneD.ITFWriter.

namespace com.google.zxing.oned
{
	public sealed class ITFWriter : com.google.zxing.NetWriter
	{
		public ITFWriter()
			: base(new global::ZXing.OneD.ITFWriter())
		{
		}
	}
}
