using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.document.element.field;
using Math = java.lang.Math;

namespace net.obteren.xmlreport.layout
{
	/// <summary>
	/// Line measures shared by the layout handlers. The text of a line sits on its baseline, the
	/// line's top plus its ascent: when a later piece of the line is taller, the pieces already
	/// placed on it move down with the baseline.
	/// </summary>
	public sealed class FinalFormatHelper : java.lang.Object
	{
		private FinalFormatHelper()
		{
		}

		/// <summary>
		/// Raise the ascent of a line to at least ascent (its text ascent, or its block ascent for
		/// a block placed in the line). When that lowers the line's baseline, the text already
		/// placed on the line moves down by as much: the walk starts at element index of the body
		/// at iterator level levelToBody and goes back to the start of the line, out of fields and
		/// content controls into the paragraph that holds them.
		/// </summary>
		/// <param name="doc">the iterator of the layout, at the element being placed</param>
		/// <param name="levelToBody">the iterator level of the body the element is in</param>
		/// <param name="index">the index in that body of the last element placed before the new one</param>
		/// <param name="line">the line (the paragraph for its first line, else the line break that starts it)</param>
		/// <param name="useBlockAscent">true to raise the block ascent, false the text ascent</param>
		/// <param name="negativeHeight">true when the block has no height of its own: the line is left as it is</param>
		/// <param name="ascent">the ascent in twips</param>
		public static void setAscent(DocIterator doc, int levelToBody, int index, ElementLine line, bool useBlockAscent, bool negativeHeight, int ascent)
		{
			if (line == null || negativeHeight)
			{
				return;
			}
			int before = line.getLineAscent();
			if (useBlockAscent)
			{
				line.setBlockAscent(Math.max(line.getBlockAscent(), ascent));
			}
			else
			{
				line.setTextAscent(Math.max(line.getTextAscent(), ascent));
			}
			int delta = line.getLineAscent() - before;
			if (delta <= 0 || doc == null)
			{
				return;
			}

			int level = levelToBody;
			int start = index;
			while (level >= 0 && level < doc.getDepth())
			{
				TableIterator ti = doc.getTableIterator(level);
				ListBody body = ti.getBody();
				if (body == null)
				{
					return;
				}
				for (int i = Math.min(start, body.size() - 1); i >= 0; i--)
				{
					Element elem = (Element)body.get(i);
					if (elem == line || elem is ElementLine)
					{
						return;
					}
					shiftDown(elem, delta);
				}
				// The start of a field or content control body is not the start of the line: the
				// line goes on before the element that holds the body.
				IElementBody owner = ti.getElemBody();
				if (!(owner is ElementField) && !(owner is ElementContentControl))
				{
					return;
				}
				level--;
				if (level < 0)
				{
					return;
				}
				ListBody outer = doc.getTableIterator(level).getBody();
				if (outer == null)
				{
					return;
				}
				start = -1;
				for (int i = 0; i < outer.size(); i++)
				{
					if (outer.get(i) == owner)
					{
						start = i - 1;
						break;
					}
				}
			}
		}

		/// <summary>Move the text of an element placed on a line (and of the body of a field or content control) down.</summary>
		private static void shiftDown(Element elem, int delta)
		{
			if (elem is ElementDisplay)
			{
				ElementDisplay display = (ElementDisplay)elem;
				display.setYPos(display.getYPos() + delta);
				return;
			}
			if (elem is ElementField || elem is ElementContentControl)
			{
				java.util.Iterator it = ((IElementBody)elem).getElementBody().iterator();
				while (it.hasNext())
				{
					shiftDown((Element)it.next(), delta);
				}
			}
		}

		/// <summary>
		/// Set the baseline of each line of a paragraph: the position of the text placed on the
		/// line, or, for a line without text, the line below the previous one (the first line of
		/// the paragraph starts at the top of its rectangle).
		/// </summary>
		public static void setBaselines(ElementPara para)
		{
			BaselineWalk walk = new BaselineWalk();
			walk.line = para;
			walk.lineTop = para.getRect().y;
			walk.textY = int.MinValue;
			walkBody(para.getElementBody(), walk);
			walk.closeLine();
		}

		private static void walkBody(ListBody body, BaselineWalk walk)
		{
			java.util.Iterator it = body.iterator();
			while (it.hasNext())
			{
				Element elem = (Element)it.next();
				if (elem is ElementLine)
				{
					walk.closeLine();
					walk.line = (ElementLine)elem;
					walk.textY = int.MinValue;
				}
				else if (elem is ElementDisplay)
				{
					if (walk.textY == int.MinValue)
					{
						walk.textY = ((ElementDisplay)elem).getYPos();
					}
				}
				else if (elem is ElementField || elem is ElementContentControl)
				{
					walkBody(((IElementBody)elem).getElementBody(), walk);
				}
			}
		}

		private sealed class BaselineWalk
		{
			internal ElementLine line;

			internal int lineTop;

			internal int textY;

			/// <summary>Set the baseline of the line gathered; the next line starts below it.</summary>
			internal void closeLine()
			{
				int baseline = textY != int.MinValue ? textY : lineTop + line.getLineAscent();
				line.setBaseline(baseline);
				lineTop = baseline + line.getDescent() + line.getLeading();
			}
		}
	}
}
