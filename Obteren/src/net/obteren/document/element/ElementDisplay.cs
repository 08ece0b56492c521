using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;

namespace net.obteren.document.element
{
	/// <summary>
	/// An element that displays text at a position (a text run, a symbol, a footnote mark). Layout
	/// sets its width and the right edge of the line it sits on.
	/// </summary>
	[System.Serializable]
	public abstract class ElementDisplay : ElementPosition
	{
		protected internal int width;
		protected internal int rightEdge;

		/// <summary>The text this element displays.</summary>
		public abstract string getText();

		protected internal ElementDisplay()
		{
		}

		protected internal ElementDisplay(ElementDisplay src) : base(src)
		{
			width = src.width;
			rightEdge = src.rightEdge;
		}

		protected internal ElementDisplay(atweb.ElementDisplayFields fields) : base(fields)
		{
			if (fields.width != null)
				width = fields.width.intValue();
			if (fields.rightEdge != null)
				rightEdge = fields.rightEdge.intValue();
		}

		public virtual void assign(ElementDisplay src)
		{
			base.assign(src);
			width = src.width;
			rightEdge = src.rightEdge;
		}

		public virtual int getWidth()
		{
			return width;
		}

		public virtual void setWidth(int width)
		{
			this.width = width;
		}

		public virtual int getRightEdge()
		{
			return rightEdge;
		}

		public virtual void setRightEdge(int rightEdge)
		{
			this.rightEdge = rightEdge;
		}

		/// <summary>
		/// Scales the position (as any positioned element), the width and the right edge.
		/// </summary>
		public override void scale(ElementSection section, double pct)
		{
			base.scale(section, pct);
			width = scaleWidth(width, pct);
			rightEdge = scaleX(section, rightEdge, pct);
		}

		[HideFromJava]
		protected ElementDisplay(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}
	}
}
