/*
 * Holds the metrics of one laid-out line of a document element and derives heights from them.
 * Layout code fills the ascents, descent, leading, width and baseline through setters. resetLayout
 * zeroes them before another pass. A line can also be built by copying another line, from stored
 * fields or from serialized data. Line height takes the larger of the text and block ascents, so a
 * block taller than the text makes the line taller.
 */
using java.lang;

namespace net.obteren.document.element
{
	
	
	[global::System.Serializable()]
	public abstract class ElementLine:Element
	{
		public virtual int getTextWidth()
		{
			return textWidth;
		}
		
		public virtual int getTextHeight()
		{
			// Uses the text ascent alone, while getLineHeight uses the larger ascent. For example,
			// text ascent 200, block ascent 300, descent 50 and leading 20 give 270 here and 370
			// there.
			return textAscent + descent + leading;
		}
		
		public virtual int getBaseline()
		{
			return baseline;
		}
		
		public ElementLine()
		{
			contentWrapped = false;
			textAscent = 0;
			blockAscent = 0;
			descent = 0;
			leading = 0;
			baseline = 0;
			textWidth = 0;
			interlineSpacing = 0;
		}

		public virtual int getLineAscent()
		{
			return Math.max(textAscent, blockAscent);
		}
		
		public virtual int getDescent()
		{
			return descent;
		}
		
		private int textAscent;
		
		private int blockAscent;
		
		private int descent;
		
		private int leading;
		
		private int baseline;
		
		private int textWidth;
		
		private int interlineSpacing;
		
		/// <summary>
		/// Public flag that starts false in every constructor shown and is not copied by assign.
		/// </summary>
		public bool contentWrapped;
		
		/// <summary>
		/// Copy constructor: contentWrapped is reset to false instead of taken from src, while
		/// assign copies all seven metrics.
		/// </summary>
		protected internal ElementLine(ElementLine src):base(src)
		{
			contentWrapped = false;
			assign(src);
		}

		/// <summary>
		/// Builds a line from its stored state; a null metric stays 0. The line holds no space
		/// width of its own, so that field is not read here.
		/// </summary>
		protected internal ElementLine(net.obteren.document.atweb.ElementLineFields fields):base(fields)
		{
			contentWrapped = false;
			textAscent = fields.textAscent != null ? fields.textAscent.intValue() : 0;
			blockAscent = fields.blockAscent != null ? fields.blockAscent.intValue() : 0;
			descent = fields.descent != null ? fields.descent.intValue() : 0;
			leading = fields.leading != null ? fields.leading.intValue() : 0;
			baseline = fields.baseline != null ? fields.baseline.intValue() : 0;
			textWidth = fields.textWidth != null ? fields.textWidth.intValue() : 0;
			interlineSpacing = fields.interlineSpacing != null ? fields.interlineSpacing.intValue() : 0;
		}

        /// <summary>
        /// Equality looks at text ascent, block ascent, descent, leading and width only. Baseline,
        /// interline spacing and contentWrapped do not affect it.
        /// </summary>
        public override bool equals(System.Object obj)
		{
			if (!(obj is ElementLine))
				return false;
			
			ElementLine src = (ElementLine) obj;
			if (src.textAscent != textAscent)
				return false;
			if (src.blockAscent != blockAscent)
				return false;
			if (src.descent != descent)
				return false;
			if (src.leading != leading)
				return false;
			if (src.textWidth != textWidth)
				return false;
			
			return true;
		}
		
		public override int hashCode()
		{
			// blockAscent is left out of the hash. Lines that are equal under equals also match on
			// the four fields used here, so they still hash alike.
			return textAscent ^ descent ^ leading ^ textWidth;
		}
		
		/// <summary> Resets layout AND clears any temporary layout data - ie. it is not just a reset for a cloned object. </summary>
        public override void resetLayout()
		{
			base.resetLayout();
			textWidth = 0;
			textAscent = 0;
			blockAscent = 0;
			descent = 0;
			leading = 0;
			baseline = 0;
			textWidth = 0;
			interlineSpacing = 0;
		}
		
		
		public virtual void  setTextAscent(int twips)
		{
			textAscent = twips;
		}
		public virtual int getTextAscent()
		{
			return textAscent;
		}
		
		public virtual int getBlockAscent()
		{
			return blockAscent;
		}
		public virtual void  setBlockAscent(int twips)
		{
			blockAscent = twips;
		}

		
		public virtual void  setDescent(int twips)
		{
			descent = twips;
		}
		
		public virtual void  setLeading(int twips)
		{
			leading = twips;
		}
		public virtual int getLeading()
		{
			return leading;
		}
		
		public virtual void  setTextWidth(int twips)
		{
			textWidth = twips;
		}

        public virtual int getLineHeight()
		{
			return getLineAscent() + descent + leading;
		}

        public virtual int getInterlineSpacing()
		{
			return interlineSpacing;
		}
		public virtual void  setInterlineSpacing(int interlineSpacing)
		{
			this.interlineSpacing = interlineSpacing;
		}
		
        /// <summary>
        /// Besides what the base class scales, this override rescales only the baseline. Ascents,
        /// descent, leading, width and spacing keep their values.
        /// </summary>
        public override void scale(ElementSection section, double pct)
		{
			base.scale(section, pct);
			
			setBaseline(scaleY(section, getBaseline(), pct));
		}

        public override string toString()
		{
			return new StringBuilder().append("as:").append(textAscent).append(",de:").append(descent).append(",ld:").append(leading).append(",wid:").append(textWidth).toString();
		}

        /// <summary>
        /// Copies the seven metric fields only; base-class state and contentWrapped are untouched.
        /// </summary>
        public virtual void assign(ElementLine src)
		{
			textAscent = src.textAscent;
			blockAscent = src.blockAscent;
			descent = src.descent;
			leading = src.leading;
			baseline = src.baseline;
			textWidth = src.textWidth;
			interlineSpacing = src.interlineSpacing;
		}

        public virtual void setBaseline(int baseline)
		{
			this.baseline = baseline;
		}
		
		/// <summary>
		/// Restores only base-class state, so all metrics and contentWrapped start at their default
		/// of zero or false.
		/// </summary>
		[IKVM.Attributes.HideFromJava()]
		protected ElementLine(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):base(info, context)
		{
		}
	}
}
