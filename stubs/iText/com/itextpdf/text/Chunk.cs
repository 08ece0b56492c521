// Replacement for iText 5 (com.itextpdf.text.Chunk) over iTextSharp.LGPLv2.Core: a run of text in one font with
// its decorations (underlines, background, rise, skew, scaling, render mode, link action), and its identity and
// role in a tagged document.

using I = iTextSharp.text;

namespace com.itextpdf.text
{
	public class Chunk : java.lang.Object, Element
	{
		/// <summary>Holds the text, the font and the decorations.</summary>
		internal readonly I.Chunk chunk;

		private Font font;
		private float characterSpacing;
		private AccessibleElementId id;
		private pdf.PdfName role = pdf.PdfName.ahna;
		private java.util.HashMap accessibleAttributes;

		public Chunk(string content, Font font)
		{
			this.font = font ?? new Font(new I.Font());
			chunk = new I.Chunk(content ?? "", this.font.font);
		}

		public virtual string getContent()
		{
			return chunk.Content;
		}

		public virtual Font getFont()
		{
			return font;
		}

		public virtual java.lang.StringBuffer append(string s)
		{
			chunk.Append(s);
			return new java.lang.StringBuffer(chunk.Content);
		}

		public override string toString()
		{
			return getContent();
		}

		/// <summary>The width of the text in points, scaled horizontally.</summary>
		public virtual float getWidthPoint()
		{
			pdf.BaseFont bf = getFont().getBaseFont();
			I.pdf.BaseFont baseFont = bf != null ? bf.font : getFont().font.GetCalculatedBaseFont(false);
			return baseFont.GetWidthPoint(getContent(), getFont().font.CalculatedSize) * chunk.HorizontalScaling + characterSpacing * getContent().Length;
		}

		/// <summary>The decorations (a copy), to be given to another chunk with setAttributes.</summary>
		public virtual java.util.HashMap getAttributes()
		{
			java.util.HashMap map = new java.util.HashMap();
			if (chunk.Attributes != null)
			{
				foreach (var pair in chunk.Attributes)
					map.put(pair.Key, pair.Value);
			}
			return map;
		}

		public virtual void setAttributes(java.util.HashMap attributes)
		{
			var map = new global::System.util.NullValueDictionary<string, object>();
			if (attributes != null)
			{
				java.util.Iterator it = attributes.keySet().iterator();
				while (it.hasNext())
				{
					string key = (string)it.next();
					map[key] = attributes.get(key);
				}
			}
			chunk.Attributes = map;
		}

		public virtual float getCharacterSpacing()
		{
			return characterSpacing;
		}

		public virtual Chunk setCharacterSpacing(float spacing)
		{
			characterSpacing = spacing;
			return this;
		}

		public virtual Chunk setHorizontalScaling(float scale)
		{
			chunk.SetHorizontalScaling(scale);
			return this;
		}

		public virtual Chunk setTextRise(float rise)
		{
			chunk.SetTextRise(rise);
			return this;
		}

		public virtual Chunk setSkew(float alpha, float beta)
		{
			chunk.SetSkew(alpha, beta);
			return this;
		}

		public virtual Chunk setTextRenderMode(int mode, float strokeWidth, BaseColor strokeColor)
		{
			chunk.SetTextRenderMode(mode, strokeWidth, BaseColor.of(strokeColor));
			return this;
		}

		public virtual Chunk setBackground(BaseColor color, float extraLeft, float extraBottom, float extraRight, float extraTop)
		{
			chunk.SetBackground(BaseColor.of(color), extraLeft, extraBottom, extraRight, extraTop);
			return this;
		}

		/// <summary>Adds a line (an underline, a strike-through...) under, through or over the text.</summary>
		public virtual Chunk setUnderline(BaseColor color, float thickness, float thicknessMul, float yPosition, float yPositionMul, int cap)
		{
			chunk.SetUnderline(BaseColor.of(color), thickness, thicknessMul, yPosition, yPositionMul, cap);
			return this;
		}

		/// <summary>Makes the text a link that runs the action.</summary>
		public virtual Chunk setAction(pdf.PdfAction action)
		{
			chunk.SetAction(action.action);
			return this;
		}

		// The chunk in a tagged document.

		public virtual AccessibleElementId getId()
		{
			if (id == null)
				id = new AccessibleElementId();
			return id;
		}

		public virtual void setId(AccessibleElementId id)
		{
			this.id = id;
		}

		public virtual pdf.PdfName getRole()
		{
			return role;
		}

		/// <summary>The structure type of the chunk; null leaves the chunk untagged.</summary>
		public virtual void setRole(pdf.PdfName role)
		{
			this.role = role;
		}

		public virtual void setAccessibleAttribute(pdf.PdfName key, pdf.PdfObject value)
		{
			if (accessibleAttributes == null)
				accessibleAttributes = new java.util.HashMap();
			accessibleAttributes.put(key, value);
		}

		/// <summary>The chunk as drawn: the text and font the chunk gives now, with its decorations.</summary>
		internal I.Chunk toChunk()
		{
			I.Chunk c = new I.Chunk(getContent() ?? "", getFont().font);
			if (chunk.Attributes != null)
			{
				var map = new global::System.util.NullValueDictionary<string, object>();
				foreach (var pair in chunk.Attributes)
					map[pair.Key] = pair.Value;
				c.Attributes = map;
			}
			return c;
		}
	}
}
