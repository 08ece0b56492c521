// Replacement for iText 5 (com.itextpdf.text.Image) over iTextSharp.LGPLv2.Core: a picture read from its bytes
// (PNG, JPEG, GIF, BMP, TIFF...), scaled and placed on the page; in a tagged document it keeps its identity and
// accessibility attributes.

using I = iTextSharp.text;

namespace com.itextpdf.text
{
	public class Image : Rectangle
	{
		private AccessibleElementId id;
		private java.util.HashMap accessibleAttributes;

		private Image(I.Image image)
			: base(image)
		{
		}

		internal I.Image image
		{
			get { return (I.Image)rect; }
		}

		/// <summary>The picture in <paramref name="imgb"/>; bytes of no known picture format throw.</summary>
		public static Image getInstance(byte[] imgb)
		{
			try
			{
				return new Image(I.Image.GetInstance(imgb));
			}
			catch (I.BadElementException e)
			{
				throw new BadElementException(e.Message);
			}
			catch (global::System.IO.IOException e)
			{
				throw new java.io.IOException(e.Message, e);
			}
			catch (java.lang.Throwable)
			{
				throw;
			}
			catch (global::System.Exception e)
			{
				throw new java.lang.RuntimeException(e.Message, e);
			}
		}

		public virtual float getAbsoluteX()
		{
			return image.AbsoluteX;
		}

		public virtual float getAbsoluteY()
		{
			return image.AbsoluteY;
		}

		public virtual void setAbsolutePosition(float x, float y)
		{
			image.SetAbsolutePosition(x, y);
		}

		public virtual float getScaledWidth()
		{
			return image.ScaledWidth;
		}

		public virtual float getScaledHeight()
		{
			return image.ScaledHeight;
		}

		public virtual float getPlainWidth()
		{
			return image.PlainWidth;
		}

		public virtual float getPlainHeight()
		{
			return image.PlainHeight;
		}

		public virtual void scaleAbsolute(float width, float height)
		{
			image.ScaleAbsolute(width, height);
		}

		public virtual void scalePercent(float percent)
		{
			image.ScalePercent(percent);
		}

		public virtual void setId(AccessibleElementId id)
		{
			this.id = id;
		}

		public virtual pdf.PdfObject getAccessibleAttribute(pdf.PdfName key)
		{
			return accessibleAttributes == null ? null : (pdf.PdfObject)accessibleAttributes.get(key);
		}

		public virtual void setAccessibleAttribute(pdf.PdfName key, pdf.PdfObject value)
		{
			if (accessibleAttributes == null)
				accessibleAttributes = new java.util.HashMap();
			accessibleAttributes.put(key, value);
		}
	}
}
