// Replacement for iText 5 (com.itextpdf.text.BaseColor) over iTextSharp.LGPLv2.Core: an RGB colour with alpha.

using I = iTextSharp.text;

namespace com.itextpdf.text
{
	public class BaseColor : java.lang.Object
	{
		/// <summary>
		/// Only WHITE here; iText 5 also declares BLACK, RED and other colours.
		/// </summary>
		public static readonly BaseColor WHITE = new BaseColor(255, 255, 255);

		internal readonly I.BaseColor color;

		public BaseColor(int red, int green, int blue, int alpha)
		{
			color = new I.BaseColor(red, green, blue, alpha);
		}

		public BaseColor(int red, int green, int blue)
			: this(red, green, blue, 255)
		{
		}

		public override bool equals(object obj)
		{
			return obj is BaseColor other && other.color.ToArgb() == color.ToArgb();
		}

		public override int hashCode()
		{
			return color.ToArgb();
		}

		internal static I.BaseColor of(BaseColor c)
		{
			return c == null ? null : c.color;
		}
	}
}
