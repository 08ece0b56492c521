// Replacement for iText 5 (com.itextpdf.text.Rectangle) over iTextSharp.LGPLv2.Core: a rectangle in points (a page
// size, a field's box), with its background colour.

using I = iTextSharp.text;

namespace com.itextpdf.text
{
	public class Rectangle : java.lang.Object, Element
	{
		internal readonly I.Rectangle rect;

		internal Rectangle(I.Rectangle rect)
		{
			this.rect = rect;
		}

		public Rectangle(float llx, float lly, float urx, float ury)
			: this(new I.Rectangle(llx, lly, urx, ury))
		{
		}

		/// <summary>A rectangle from the origin.</summary>
		public Rectangle(float urx, float ury)
			: this(new I.Rectangle(urx, ury))
		{
		}

		public virtual float getWidth()
		{
			return rect.Width;
		}

		public virtual float getHeight()
		{
			return rect.Height;
		}

		public virtual void setBackgroundColor(BaseColor color)
		{
			rect.BackgroundColor = BaseColor.of(color);
		}
	}
}
