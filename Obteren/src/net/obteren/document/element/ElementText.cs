using System.ComponentModel;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;

namespace net.obteren.document.element
{
	/// <summary>
	/// A run of text. The text is held in a buffer that callers may append to; a volatile run is
	/// never merged with its neighbours when the layout is reset.
	/// </summary>
	[System.Serializable]
	public class ElementText : ElementDisplay
	{
		private StringBuilder buf;
		private bool isVolatile_;
		// Width of the trailing spaces of the run, set by the layout.
		private int spaceWidth;

		public ElementText()
		{
			buf = new StringBuilder();
		}

		public ElementText(string text)
		{
			buf = new StringBuilder(text);
		}

		// The text is copied: the caller may clear its builder afterwards.
		public ElementText(StringBuilder text)
		{
			buf = new StringBuilder(text.toString());
		}

		public ElementText(ElementText src) : base(src)
		{
			buf = new StringBuilder(src.buf.toString());
			isVolatile_ = src.isVolatile_;
			spaceWidth = src.spaceWidth;
		}

		// A text run that shows what another display element shows, at its place and width.
		public ElementText(ElementDisplay src) : base(src)
		{
			buf = new StringBuilder(src.getText());
		}

		public virtual ElementText duplicate(int copyProps, int copyBody)
		{
			return new ElementText(this);
		}

		public virtual void assign(ElementText src)
		{
			base.assign(src);
			buf = new StringBuilder(src.buf.toString());
			isVolatile_ = src.isVolatile_;
			spaceWidth = src.spaceWidth;
		}

		public override string getText()
		{
			return buf.toString();
		}

		public virtual void setText(string text)
		{
			buf.setLength(0);
			buf.append(text);
		}

		// Sets the text to text.substring(start, end).
		public virtual void setText(string text, int start, int end)
		{
			buf.setLength(0);
			buf.append(text, start, end);
		}

		public virtual StringBuilder getBuffer()
		{
			return buf;
		}

		public virtual void append(string text)
		{
			buf.append(text);
		}

		public virtual bool isVolatile()
		{
			return isVolatile_;
		}

		public virtual void setVolatile(bool isVolatile)
		{
			isVolatile_ = isVolatile;
		}

		public virtual int getSpaceWidth()
		{
			return spaceWidth;
		}

		public virtual void setSpaceWidth(int spaceWidth)
		{
			this.spaceWidth = spaceWidth;
		}

		public override int getType()
		{
			return TYPE_TEXT;
		}

		public override bool equals(object o)
		{
			if (object.ReferenceEquals(this, o))
			{
				return true;
			}
			if (o == null || GetType() != (object)o.GetType())
			{
				return false;
			}
			ElementText other = (ElementText)o;
			return isVolatile_ == other.isVolatile_ && String.instancehelper_equals(buf.toString(), other.buf.toString());
		}

		public override int hashCode()
		{
			return String.instancehelper_hashCode(buf.toString());
		}

		public override string toString()
		{
			return buf.toString();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementText(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}
	}
}
