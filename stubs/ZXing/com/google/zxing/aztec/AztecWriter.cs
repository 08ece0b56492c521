// Replacement for ZXing: com.google.zxing.aztec.AztecWriter, handing on to ZXing.Net's ZXing.Aztec.AztecWriter.

namespace com.google.zxing.aztec
{
	public sealed class AztecWriter : com.google.zxing.NetWriter
	{
		public AztecWriter()
			: base(new global::ZXing.Aztec.AztecWriter())
		{
		}
	}
}
