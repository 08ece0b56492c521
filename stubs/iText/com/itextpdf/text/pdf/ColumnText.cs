// Replacement for iText 5 (com.itextpdf.text.pdf.ColumnText) over iTextSharp.LGPLv2.Core: lays text (phrases and
// paragraphs of chunks) out in a rectangular column, line by line from its top: lines break at spaces, the text of
// a line ends where its BidiLine trims it, and each line is aligned left, centred, right or justified (between
// words and characters by the space/character ratio). Each piece of a line is drawn by iTextSharp with its chunk's
// font and decorations; links become link annotations; in a tagged document each chunk's text joins its structure
// element (or a paragraph's lines join the paragraph's).

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class ColumnText : java.lang.Object
	{
		public const int NO_MORE_TEXT = 1;
		public const int NO_MORE_COLUMN = 2;

		private const int ALIGN_LEFT = 0;
		private const int ALIGN_CENTER = 1;
		private const int ALIGN_RIGHT = 2;
		private const int ALIGN_JUSTIFIED = 3;
		private const int ALIGN_JUSTIFIED_ALL = 8;

		protected internal PdfContentByte canvas;
		protected internal BidiLine bidiLine = new BidiLine();
		protected internal int alignment = ALIGN_LEFT;
		protected internal int runDirection = PdfWriter.RUN_DIRECTION_DEFAULT;
		protected internal float spaceCharRatio = 2.5f;
		protected internal float fixedLeading = 16;
		protected internal float llx, lly, urx, ury;
		protected internal float yLine;
		private readonly java.util.List elements = new java.util.ArrayList();

		public ColumnText(PdfContentByte canvas)
		{
			this.canvas = canvas;
		}

		public virtual void setSimpleColumn(Phrase phrase, float llx, float lly, float urx, float ury, float leading, int alignment)
		{
			setText(phrase);
			setSimpleColumn(llx, lly, urx, ury);
			fixedLeading = leading;
			this.alignment = alignment;
		}

		public virtual void setSimpleColumn(float llx, float lly, float urx, float ury)
		{
			this.llx = global::System.Math.Min(llx, urx);
			this.urx = global::System.Math.Max(llx, urx);
			this.lly = global::System.Math.Min(lly, ury);
			this.ury = global::System.Math.Max(lly, ury);
			yLine = this.ury;
		}

		/// <summary>Replaces the text to lay out.</summary>
		public virtual void setText(Phrase phrase)
		{
			elements.clear();
			if (phrase != null)
				elements.add(phrase);
		}

		public virtual void setAlignment(int alignment)
		{
			this.alignment = alignment;
		}

		public virtual void setRunDirection(int runDirection)
		{
			this.runDirection = runDirection;
		}

		/// <summary>How much more of a justified line's extra room goes between words than between characters.</summary>
		public virtual void setSpaceCharRatio(float ratio)
		{
			spaceCharRatio = ratio;
		}

		public virtual int go()
		{
			return go(false);
		}

		/// <summary>Lays out (and, unless simulating, draws) the text that fits in the column; NO_MORE_TEXT when all
		/// of it did, NO_MORE_COLUMN when the column is full. The text laid out is consumed.</summary>
		public virtual int go(bool simulate)
		{
			while (!elements.isEmpty())
			{
				Phrase phrase = (Phrase)elements.get(0);
				Paragraph paragraph = phrase as Paragraph;
				float leading = paragraph != null && !float.IsNaN(paragraph.leading) ? paragraph.leading : fixedLeading;
				int align = paragraph != null && paragraph.getAlignment() >= 0 ? paragraph.getAlignment() : alignment;
				Layout layout = new Layout(phrase);
				bidiLine.setText(layout.text);
				PdfStructureElement paragraphElement = null;
				if (!simulate && paragraph != null && paragraph.getRole() != null && canvas.isTagging())
					paragraphElement = canvas.structureElementFor(paragraph.getId(), paragraph.getRole());
				int start = 0;
				bool afterWrap = false;
				while (start < layout.text.Length)
				{
					if (afterWrap)
						start = bidiLine.trimLeft(start, layout.text.Length - 1);
					if (start >= layout.text.Length)
						break;
					if (yLine - leading < lly)
					{
						layout.consume(start, phrase, elements);
						return NO_MORE_COLUMN;
					}
					yLine -= leading;
					int end, next;
					bool lastOfParagraph;
					layout.breakLine(start, urx - llx, out end, out next, out lastOfParagraph);
					int trimmed = next >= layout.text.Length ? bidiLine.trimRightEx(start, end) : bidiLine.trimRight(start, end);
					if (!simulate)
					{
						bool justify = align == ALIGN_JUSTIFIED_ALL || (align == ALIGN_JUSTIFIED && !lastOfParagraph);
						if (paragraphElement != null)
							canvas.cb.BeginMarkedContentSequence(paragraphElement.element);
						drawLine(canvas, layout, start, trimmed, llx, urx - llx, yLine, justify ? ALIGN_JUSTIFIED : align == ALIGN_JUSTIFIED || align == ALIGN_JUSTIFIED_ALL ? ALIGN_LEFT : align, spaceCharRatio, runDirection, paragraphElement == null);
						if (paragraphElement != null)
							canvas.cb.EndMarkedContentSequence();
					}
					afterWrap = next > end + 1 ? false : true;
					if (next > end + 1 && layout.text[end + 1] != '\n')
						afterWrap = true;
					start = next;
				}
				elements.remove(0);
			}
			return NO_MORE_TEXT;
		}

		/// <summary>Shows the phrase on one line at (x, y), aligned on that point and rotated about it.</summary>
		public static void showTextAligned(PdfContentByte canvas, int alignment, Phrase phrase, float x, float y, float rotation, int runDirection, int arabicOptions)
		{
			Layout layout = new Layout(phrase);
			int end = layout.text.Length - 1;
			float width = layout.width(0, end);
			float x0 = alignment == ALIGN_CENTER ? -width / 2 : alignment == ALIGN_RIGHT ? -width : 0;
			bool rotated = rotation != 0;
			if (rotated)
			{
				double a = rotation * global::System.Math.PI / 180;
				float cos = (float)global::System.Math.Cos(a), sin = (float)global::System.Math.Sin(a);
				canvas.cb.SaveState();
				canvas.cb.ConcatCtm(cos, sin, -sin, cos, x, y);
				drawLine(canvas, layout, 0, end, x0, width, 0, ALIGN_LEFT, 0, runDirection, true, false);
				canvas.cb.RestoreState();
			}
			else
				drawLine(canvas, layout, 0, end, x + x0, width, y, ALIGN_LEFT, 0, runDirection, true);
		}

		private static void drawLine(PdfContentByte canvas, Layout layout, int start, int end, float left, float room, float baseline, int align, float ratio, int runDirection, bool tagChunks)
		{
			drawLine(canvas, layout, start, end, left, room, baseline, align, ratio, runDirection, tagChunks, true);
		}

		/// <summary>Draws text[start..end] on the baseline, in [left, left + room].</summary>
		private static void drawLine(PdfContentByte canvas, Layout layout, int start, int end, float left, float room, float baseline, int align, float ratio, int runDirection, bool tagChunks, bool links)
		{
			if (end < start)
				return;
			float width = layout.width(start, end);
			float x = left;
			float wordSpace = 0, charSpace = 0;
			if (align == ALIGN_CENTER)
				x = left + (room - width) / 2;
			else if (align == ALIGN_RIGHT)
				x = left + room - width;
			else if (align == ALIGN_JUSTIFIED && room > width)
			{
				int spaces = 0;
				for (int i = start; i <= end; i++)
				{
					if (layout.text[i] == ' ')
						spaces++;
				}
				int chars = end - start;
				float extra = room - width;
				if (ratio <= 0)
					ratio = 2.5f;
				if (spaces == 0 && chars > 0)
					charSpace = extra / chars;
				else if (spaces > 0)
				{
					wordSpace = extra * ratio / (ratio * spaces + chars);
					charSpace = wordSpace / ratio;
				}
			}
			bool spread = wordSpace != 0 || charSpace != 0;
			bool rtl = runDirection == PdfWriter.RUN_DIRECTION_RTL;
			// Pieces: runs of one chunk, cut at spaces when words are spread apart, and single characters when
			// the characters are spread apart or the chunk is spaced.
			var pieces = new global::System.Collections.Generic.List<int[]>();
			int pieceStart = start;
			for (int i = start; i <= end; i++)
			{
				Chunk chunk = layout.chunkAt[i];
				bool single = charSpace > 0.001f || chunk.getCharacterSpacing() != 0;
				bool last = i == end || layout.chunkAt[i + 1] != chunk || single
					|| (wordSpace != 0 && (layout.text[i] == ' ' || layout.text[i + 1] == ' '));
				if (single && char.IsHighSurrogate(layout.text[i]) && i < end)
					last = false;
				if (last)
				{
					pieces.Add(new[] { pieceStart, i });
					pieceStart = i + 1;
				}
			}
			float total = width + (spread ? charSpace * (end - start) : 0);
			for (int i = start; i <= end; i++)
			{
				if (layout.text[i] == ' ')
					total += wordSpace;
			}
			float pos = rtl ? x + total : x;
			foreach (int[] p in pieces)
			{
				Chunk chunk = layout.chunkAt[p[0]];
				float w = layout.width(p[0], p[1]);
				float advance = w + charSpace * (p[1] - p[0] + 1) + (layout.text[p[1]] == ' ' ? wordSpace : 0);
				float px = rtl ? pos - w : pos;
				drawPiece(canvas, chunk, new string(layout.text, p[0], p[1] - p[0] + 1), px, baseline, w, runDirection, tagChunks, links);
				pos = rtl ? pos - advance : pos + advance;
			}
		}

		private static void drawPiece(PdfContentByte canvas, Chunk chunk, string text, float x, float y, float width, int runDirection, bool tagChunk, bool links)
		{
			if (text.Length == 0)
				return;
			iTextSharp.text.Chunk c = chunk.toChunk();
			// Spaces that end a piece would be trimmed when drawn: they are kept (with their underline or
			// background) as no-break spaces where the font has one.
			int keep = text.Length;
			while (keep > 0 && text[keep - 1] == ' ')
				keep--;
			I.BaseFont bf = c.Font.BaseFont ?? c.Font.GetCalculatedBaseFont(false);
			if (keep < text.Length && bf.CharExists(0xA0))
				text = text.Substring(0, keep) + new string('\u00A0', text.Length - keep);
			c = new iTextSharp.text.Chunk(text, c.Font) { Attributes = c.Attributes };
			object action = null;
			if (c.Attributes != null && c.Attributes.TryGetValue(iTextSharp.text.Chunk.ACTION, out action))
				c.Attributes.Remove(iTextSharp.text.Chunk.ACTION);
			PdfStructureElement element = null;
			if (tagChunk && chunk.getRole() != null && canvas.isTagging())
				element = canvas.structureElementFor(chunk.getId(), chunk.getRole());
			if (element != null)
				canvas.cb.BeginMarkedContentSequence(element.element);
			I.ColumnText.ShowTextAligned(canvas.cb, ALIGN_LEFT, new iTextSharp.text.Phrase(c), x, y, 0, runDirection == PdfWriter.RUN_DIRECTION_RTL ? PdfWriter.RUN_DIRECTION_RTL : PdfWriter.RUN_DIRECTION_NO_BIDI, 0);
			if (element != null)
				canvas.cb.EndMarkedContentSequence();
			if (links && action is I.PdfAction pdfAction && canvas.writer != null)
			{
				float size = chunk.getFont().getSize();
				canvas.setAction(new PdfAction(pdfAction), x, y - size * 0.25f, x + width, y + size * 0.85f);
			}
		}

		/// <summary>The characters of a phrase with the chunk and width of each.</summary>
		private sealed class Layout
		{
			internal readonly char[] text;
			internal readonly Chunk[] chunkAt;
			private readonly float[] widths;

			internal Layout(Phrase phrase)
			{
				java.util.List chunks = phrase.getChunks();
				var chars = new global::System.Text.StringBuilder();
				var owners = new global::System.Collections.Generic.List<Chunk>();
				var w = new global::System.Collections.Generic.List<float>();
				for (int k = 0; k < chunks.size(); k++)
				{
					Chunk chunk = (Chunk)chunks.get(k);
					string content = chunk.getContent() ?? "";
					iTextSharp.text.Font font = chunk.getFont().font;
					I.BaseFont bf = font.BaseFont ?? font.GetCalculatedBaseFont(false);
					float size = font.CalculatedSize;
					float scale = chunk.chunk.HorizontalScaling;
					for (int i = 0; i < content.Length; i++)
					{
						char ch = content[i];
						float cw;
						if (char.IsHighSurrogate(ch) && i + 1 < content.Length)
							cw = bf.GetWidthPoint(char.ConvertToUtf32(ch, content[i + 1]), size);
						else if (char.IsLowSurrogate(ch))
							cw = 0;
						else
							cw = ch == '\n' ? 0 : bf.GetWidthPoint(ch, size);
						chars.Append(ch);
						owners.Add(chunk);
						w.Add(cw * scale + (ch == '\n' ? 0 : chunk.getCharacterSpacing()));
					}
				}
				text = chars.ToString().ToCharArray();
				chunkAt = owners.ToArray();
				widths = w.ToArray();
			}

			internal float width(int start, int end)
			{
				float sum = 0;
				for (int i = start; i <= end; i++)
					sum += widths[i];
				return sum;
			}

			/// <summary>The line from <paramref name="start"/>: its last character, where the next line starts, and
			/// whether it ends the paragraph (the text or a line feed).</summary>
			internal void breakLine(int start, float room, out int end, out int next, out bool lastOfParagraph)
			{
				float sum = 0;
				int lastSpace = -1;
				for (int i = start; i < text.Length; i++)
				{
					if (text[i] == '\n')
					{
						end = i - 1;
						next = i + 1;
						lastOfParagraph = true;
						return;
					}
					sum += widths[i];
					if (sum > room + 0.001f && i > start && text[i] != ' ')
					{
						if (lastSpace >= start)
						{
							end = lastSpace;
							next = lastSpace + 1;
						}
						else
						{
							end = i - 1;
							if (char.IsLowSurrogate(text[i]))
								end--;
							next = end + 1;
						}
						lastOfParagraph = false;
						return;
					}
					if (text[i] == ' ')
						lastSpace = i;
				}
				end = text.Length - 1;
				next = text.Length;
				lastOfParagraph = true;
			}

			/// <summary>Leaves in the column's list the text not laid out yet.</summary>
			internal void consume(int start, Phrase phrase, java.util.List elements)
			{
				Phrase rest = phrase is Paragraph p ? copyParagraph(p) : new Phrase();
				rest.setLeading(phrase.leading);
				int i = start;
				while (i < text.Length)
				{
					Chunk chunk = chunkAt[i];
					int j = i;
					while (j < text.Length && chunkAt[j] == chunk)
						j++;
					Chunk part = new Chunk(new string(text, i, j - i), chunk.getFont());
					part.chunk.Attributes = chunk.toChunk().Attributes;
					part.setCharacterSpacing(chunk.getCharacterSpacing());
					part.setId(chunk.getId());
					part.setRole(chunk.getRole());
					rest.add(part);
					i = j;
				}
				elements.set(0, rest);
			}

			private static Paragraph copyParagraph(Paragraph p)
			{
				Paragraph copy = new Paragraph();
				copy.setAlignment(p.getAlignment());
				copy.setId(p.getId());
				copy.setRole(p.getRole());
				return copy;
			}
		}
	}
}
