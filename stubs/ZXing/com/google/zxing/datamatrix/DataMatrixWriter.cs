// Replacement for ZXing: com.google.zxing.datamatrix.DataMatrixWriter, handing on to ZXing.Net's ZXing.Datamatrix.DataMatrixWriter.

namespace com.google.zxing.datamatrix
{
	public sealed class DataMatrixWriter : com.google.zxing.NetWriter
	{
		public DataMatrixWriter()
			: base(new global::ZXing.Datamatrix.DataMatrixWriter())
		{
		}
	}
}
