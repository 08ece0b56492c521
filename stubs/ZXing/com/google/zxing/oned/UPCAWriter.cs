// Replacement for ZXing: com.google.zxing.oned.UPCAWriter, handing on to ZXing.Net's ZXing.OneD.UPCAWriter.

namespace com.google.zxing.oned
{
	public sealed class UPCAWriter : com.google.zxing.NetWriter
	{
		public UPCAWriter()
			: base(new global::ZXing.OneD.UPCAWriter())
		{
		}
	}
}
