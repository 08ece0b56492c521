// Replacement for ZXing: com.google.zxing.oned.UPCEWriter, handing on to ZXing.Net's ZXing.OneD.UPCEWriter.

namespace com.google.zxing.oned
{
	public sealed class UPCEWriter : com.google.zxing.NetWriter
	{
		public UPCEWriter()
			: base(new global::ZXing.OneD.UPCEWriter())
		{
		}
	}
}
