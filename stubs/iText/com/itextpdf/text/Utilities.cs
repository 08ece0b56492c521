// Replacement for iText 5 (com.itextpdf.text.Utilities) over iTextSharp.LGPLv2.Core: text helpers.

namespace com.itextpdf.text
{
	public class Utilities : java.lang.Object
	{
		/// <summary>True for the first unit of a surrogate pair.</summary>
		public static bool isSurrogateHigh(char c)
		{
			return c >= '\ud800' && c <= '\udbff';
		}
	}
}
