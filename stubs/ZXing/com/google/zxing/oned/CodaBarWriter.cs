// Replacement for ZXing: com.google.zxing.oned.CodaBarWriter, handing on to ZXing.Net's ZXing.OneD.CodaBarWriter.

namespace com.google.zxing.oned
{
	public sealed class CodaBarWriter : com.google.zxing.NetWriter
	{
		public CodaBarWriter()
			: base(new global::ZXing.OneD.CodaBarWriter())
		{
		}
	}
}
