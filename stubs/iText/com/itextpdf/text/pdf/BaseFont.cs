// Replacement for iText 5 (com.itextpdf.text.pdf.BaseFont) over iTextSharp.LGPLv2.Core: a font program (a standard
// Type 1 font, a TrueType/OpenType file or font bytes) with its encoding, its metrics and its names.

using System.Runtime.CompilerServices;
using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class BaseFont : java.lang.Object
	{
		public const string IDENTITY_H = "Identity-H";

		private static readonly ConditionalWeakTable<I.BaseFont, BaseFont> wrappers = new ConditionalWeakTable<I.BaseFont, BaseFont>();

		internal readonly I.BaseFont font;

		private BaseFont(I.BaseFont font)
		{
			this.font = font;
		}

		/// <summary>The one wrapper of an iTextSharp font, so that a font compares equal to itself.</summary>
		internal static BaseFont of(I.BaseFont font)
		{
			return font == null ? null : wrappers.GetValue(font, f => new BaseFont(f));
		}

		public static BaseFont createFont(string name, string encoding, bool embedded)
		{
			try
			{
				return of(I.BaseFont.CreateFont(name, encoding, embedded));
			}
			catch (global::System.IO.IOException e)
			{
				throw new java.io.IOException(e.Message, e);
			}
			catch (iTextSharp.text.DocumentException e)
			{
				throw new DocumentException(e.Message);
			}
		}

		/// <summary>A font from its bytes (<paramref name="ttfAfm"/>) instead of the file <paramref name="name"/>.</summary>
		public static BaseFont createFont(string name, string encoding, bool embedded, bool cached, byte[] ttfAfm, byte[] pfb)
		{
			try
			{
				return of(I.BaseFont.CreateFont(name, encoding, embedded, cached, ttfAfm, pfb));
			}
			catch (global::System.IO.IOException e)
			{
				throw new java.io.IOException(e.Message, e);
			}
			catch (iTextSharp.text.DocumentException e)
			{
				throw new DocumentException(e.Message);
			}
		}

		/// <summary>Whether the font is a symbol font whose codes are its own (not a text encoding).</summary>
		public virtual bool isFontSpecific()
		{
			return font.IsFontSpecific();
		}

		public virtual bool charExists(int c)
		{
			return font.CharExists(c);
		}

		public virtual void correctArabicAdvance()
		{
			font.CorrectArabicAdvance();
		}

		public virtual string[][] getFamilyFontName()
		{
			return font.FamilyFontName;
		}

		public virtual string[][] getFullFontName()
		{
			return font.FullFontName;
		}

		public virtual string getPostscriptFontName()
		{
			return font.PostscriptFontName;
		}

		public virtual void setPostscriptFontName(string name)
		{
			font.PostscriptFontName = name;
		}

		/// <summary>A metric of the font at <paramref name="fontSize"/> (ascent, descent, leading...).</summary>
		public virtual float getFontDescriptor(int key, float fontSize)
		{
			return font.GetFontDescriptor(key, fontSize);
		}

		public virtual float getWidthPoint(string text, float fontSize)
		{
			return font.GetWidthPoint(text, fontSize);
		}

		public virtual float getWidthPoint(int c, float fontSize)
		{
			return font.GetWidthPoint(c, fontSize);
		}
	}
}
