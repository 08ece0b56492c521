namespace net.obteren.document
{
#pragma warning disable 108,162
	
	using System;
	
	/// <summary>  This represents the line spacing of a word block. 
	/// All values are in TWIPS - 1/20th of a printers point (1/1440 inch). 
	/// </summary>
	/// <stereotype>Property</stereotype>
	[Serializable]
	public sealed class SpacingProperty : java.lang.Object
	{
		/// <summary>Class initialisation (the IKVM static-init hook callers trigger).</summary>
		public static void __clinit()
		{
		}

		/// <summary>
		/// These match the lineRule values in the constructor docs: -1 exact, 0 auto, and greater
		/// than 0 at-least.
		/// </summary>
		public const int LINE_RULE_AUTO = 0;
		public const int LINE_RULE_AT_LEAST = 1;
		public const int LINE_RULE_EXACT = - 1;
		
		/// <summary>
		/// Default: no space before or after, with line 240 under rule 0.
		/// </summary>
		public static SpacingProperty DEFAULT_SPACING = new SpacingProperty(java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(240), java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0));
		
		private java.lang.Integer before;
		private java.lang.Integer line;
		private java.lang.Integer lineRule;
		private java.lang.Integer after;
		private java.lang.Boolean autoBefore;
		private java.lang.Boolean autoAfter;
		
		
		/// <returns> the calculated amount of spacing after this element when used with a following element.
		/// </returns>
		public int getCalculatedAfter(int myLastLineHt, SpacingProperty nextElement)
		{
			// Adjacent gaps collapse to the larger one, not the sum. If after is 120 and the next
			// element's before is 240, this returns 240.
			int nextBefore;
			if (nextElement != null)
				nextBefore = nextElement.getCalculatedBefore(null);
			else
				nextBefore = 0;
			
			// Requires after to be non-null, or this throws.
			int spaceAfter = after.intValue();
			
			return System.Math.Max(nextBefore, spaceAfter);
		}
		
		public override bool equals(System.Object o)
		{
			if (this == o)
				return true;
			if (o == null || this.GetType() != o.GetType())
				return false;
			
			
			SpacingProperty prop = (SpacingProperty) o;
			// An empty statement means this field matches and the check continues. Two nulls count
			// as equal.
			if ((before != null && before.equals(prop.before)) || (before == null && prop.before == null))
				;
			else
				return false;
			if ((line != null && line.equals(prop.line)) || (line == null && prop.line == null))
				;
			else
				return false;
			if ((lineRule != null && lineRule.equals(prop.lineRule)) || (lineRule == null && prop.lineRule == null))
				;
			else
				return false;
			if ((after != null && after.equals(prop.after)) || (after == null && prop.after == null))
				;
			else
				return false;
			return true;
		}
		
		
		/// <summary>  Constructor</summary>
		/// <param name="before">Spacing before line in twips.
		/// </param>
		/// <param name="after">Spacing after line in twips.
		/// </param>
		/// <param name="line">If line rule==-1, absolute spacing in twips. Otherwise is multiplied by font size and divided by 20 (20 twips per point).
		/// </param>
		/// <param name="lineRule">Line spacing rule (-1, 0, or >0).
		/// </param>
		public SpacingProperty(java.lang.Integer before, java.lang.Integer line, java.lang.Integer lineRule, java.lang.Integer after)
		{
			this.before = before;
			this.line = line;
			this.lineRule = lineRule;
			this.after = after;
			this.autoBefore = null;
			this.autoAfter = null;
		}
		
		public SpacingProperty dupWithOverrides(java.lang.Integer before, java.lang.Integer line, java.lang.Integer lineRule, java.lang.Integer after, java.lang.Boolean autoBefore, java.lang.Boolean autoAfter)
		{
			// A null argument keeps this instance's value, so an override can never reset a field
			// to null.
			return new SpacingProperty(before == null?this.before:before, line == null?this.line:line, lineRule == null?this.lineRule:lineRule, after == null?this.after:after, autoBefore == null?this.autoBefore:autoBefore, autoAfter == null?this.autoAfter:autoAfter);
		}
		public SpacingProperty scale(double pct)
		{
			// Only before and after are scaled; line and lineRule are kept. Both before and after
			// must be non-null.
			return new SpacingProperty(java.lang.Integer.valueOf(net.obteren.document.element.Element.scaleWidth(before.intValue(), pct)), line, lineRule, java.lang.Integer.valueOf(net.obteren.document.element.Element.scaleWidth
                (after.intValue(), pct)));
		}
		public override System.String toString()
		{
			return (new System.Text.StringBuilder("SpacingProperty{" + "before=" + before + ", line=" + line + ", lineRule=" + lineRule + ", after=" + after + '}')).ToString();
		}
		
		public override int hashCode()
		{
			// Uses the same four fields as equals, so equal objects hash alike.
			int hashValue = (before == null?0:before.hashCode());
			hashValue = 31 * hashValue + (line == null?0:line.hashCode());
			hashValue = 31 * hashValue + (lineRule == null?0:lineRule.hashCode());
			hashValue = 31 * hashValue + (after == null?0:after.hashCode());
			return hashValue;
		}
		
		public java.lang.Integer getBefore()
		{
			return before;
		}
		
		public java.lang.Integer getLine()
		{
			return line;
		}
		
		public java.lang.Integer getLineRule()
		{
			return lineRule;
		}
		
		public java.lang.Integer getAfter()
		{
			return after;
		}
		public java.lang.Boolean getAutoBefore()
		{
			return autoBefore;
		}
		
		public java.lang.Boolean getAutoAfter()
		{
			return autoAfter;
		}
		
		
		/// <summary>  Constructor</summary>
		/// <param name="before">Spacing before line in twips.
		/// </param>
		/// <param name="after">Spacing after line in twips.
		/// </param>
		/// <param name="line">If line rule==-1, absolute spacing in twips. Otherwise is multiplied by font size and divided by 20 (20 twips per point).
		/// </param>
		/// <param name="lineRule">Line spacing rule (-1, 0, or >0).
		/// </param>
		/// <param name="autoBefore">Whether the spacing before is automatic.
		/// </param>
		/// <param name="autoAfter">Whether the spacing after is automatic.
		/// </param>
		public SpacingProperty(java.lang.Integer before, java.lang.Integer line, java.lang.Integer lineRule, java.lang.Integer after, java.lang.Boolean autoBefore, java.lang.Boolean autoAfter)
		{
			this.before = before;
			this.line = line;
			this.lineRule = lineRule;
			this.after = after;
			this.autoBefore = autoBefore;
			this.autoAfter = autoAfter;
		}
		
		/// <returns> the calculated amount of spacing before this element when used with a previous element.
		/// </returns>
		public int getCalculatedBefore(SpacingProperty prevElement)
		{
			int prevAfter;
			// Passing null stops the mutual call with getCalculatedAfter after one step. The
			// larger of the two gaps wins.
			if (prevElement != null)
				prevAfter = prevElement.getCalculatedAfter(0, null);
			else
				prevAfter = 0;
			
			// Requires before to be non-null, or this throws.
			int spaceBefore = before.intValue();
			
			return System.Math.Max(prevAfter, spaceBefore);
		}
		
		/// <summary> Copy constructor
		/// </summary>
		/// <param name="src">The instance to clone.
		/// </param>
		public SpacingProperty(SpacingProperty src)
		{
			before = src.before;
			line = src.line;
			lineRule = src.lineRule;
			after = src.after;
			
			autoBefore = src.autoBefore;
			autoAfter = src.autoAfter;
		}
	}
}
