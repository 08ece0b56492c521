#pragma warning disable 1522, 109, 1591, 1684
using System;

namespace net.obteren.document.element.drawing
{

	/**
	 * A {@link Element} that represents the meta data about a shape -- auto shape, text box, picture or line -- contained in
	 * a chart in a session.  It has fill, line, shadow and various bits of styling information.<br/>
	 * Like ElementShape but an end tag - just a reference to the start element.
	 */
	[Serializable]
	public class ElementShapeEnd : ElementPsuedoEnd
	{
		internal ElementShape startElement;

		/// <summary>
		/// Holds a reference to the start element rather than a copy, so the end tag always
		/// resolves to the same shape object as its start.
		/// </summary>
		public ElementShapeEnd(ElementShape start)
			: base()
		{
			startElement = start;
		}

		/// <summary>
		/// The copy shares the source's start element; both end tags then point at one start shape.
		/// </summary>
		public ElementShapeEnd(ElementShapeEnd src)
			: base()
		{
			startElement = src.startElement;
		}

		/// <summary>
		/// Type code 60 is returned for every shape end tag, whatever the start shape holds.
		/// </summary>
		public override  int getType()
		{
			return TYPE_SHAPE_END;
		}

		public override  net.obteren.document.element.Element getStartElement()
		{
			return startElement;
		}

		/// <summary>
		/// Both copy flags are ignored; an end tag has nothing of its own to copy beyond the start
		/// reference.
		/// </summary>
		public override  net.obteren.document.element.Element duplicate(int copyProps, int copyBody)
		{
			return new ElementShapeEnd(this);
		}
	}
}
