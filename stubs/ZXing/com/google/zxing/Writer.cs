// Replacement for ZXing: com.google.zxing.Writer, a barcode writer.

namespace com.google.zxing
{
	public interface Writer
	{
		// The symbol of the contents, scaled to at least width by height modules.
		com.google.zxing.common.BitMatrix encode(string contents, BarcodeFormat format, int width, int height, java.util.Map hints);
	}
}
