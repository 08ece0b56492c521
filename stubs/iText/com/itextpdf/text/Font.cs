// Replacement for iText 5 (com.itextpdf.text.Font) over iTextSharp.LGPLv2.Core: a font (font program, size, style
// and colour) of text.

using I = iTextSharp.text;

namespace com.itextpdf.text
{
	public class Font : java.lang.Object
	{
		public const int NORMAL = 0;
		public const int BOLD = 1;
		public const int ITALIC = 2;
		public const int BOLDITALIC = 3;

		internal readonly I.Font font;

		internal Font(I.Font font)
		{
			this.font = font;
		}

		/// <summary>A copy.</summary>
		public Font(Font other)
			: this(new I.Font(other.font))
		{
		}

		public Font(pdf.BaseFont baseFont, float size, int style)
			: this(new I.Font(baseFont.font, size, style))
		{
		}

		/// <summary>The font program, or null when the font is a standard font without one.</summary>
		public virtual pdf.BaseFont getBaseFont()
		{
			return pdf.BaseFont.of(font.BaseFont);
		}

		public virtual float getSize()
		{
			return font.Size;
		}

		public virtual void setColor(BaseColor color)
		{
			font.Color = BaseColor.of(color);
		}
	}
}
