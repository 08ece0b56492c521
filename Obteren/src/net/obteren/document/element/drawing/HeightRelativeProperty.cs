#pragma warning disable 1522, 109, 1591, 1690
using System;

namespace net.obteren.document.element.drawing
{

	/**
	 * Describes the verticle coordinate system to be applied to a positioning value.
	 */
		
	[Serializable()]
	public class HeightRelativeProperty : net.obteren.document.element.drawing.DistanceRelativeProperty
	{
		/**
		 * If the first paragraph returnReport this indent then the position will be from the top of the margin.
		 */
        public const  byte TOP_MARGIN       = 0x14;

		/**
		 * If the last paragraph returnReport this indent then the position will be from the bottom of the margin.
		 */
        public const  byte BOTTOM_MARGIN    = 0x15;

		/// <summary>
		/// A new property measures from the page until another value is set.
		/// </summary>
		public HeightRelativeProperty()
			: base(PAGE)
		{
		}

		/**
		 * Create a copy of a source property.
		 *
		 * @param src Source Property
		 */
		public HeightRelativeProperty(HeightRelativeProperty src)
		    : base(src)
		{
		}

		/// <summary>
		/// Unknown text, null included, trips the trap and then falls back to page, so a later
		/// getDocxHeightRelative writes "page" instead of the value read.
		/// </summary>
		public virtual  void setDocxHeightRelative(string val)
		{
			// Defined by ST_RelFromV
			if (java.lang.String.instancehelper_equals(val, "page"))
			{
				this.setValue(PAGE);
			}
			else if (java.lang.String.instancehelper_equals(val, "margin"))
			{
				this.setValue(MARGIN);
			}
			else if (java.lang.String.instancehelper_equals(val, "top-margin-area"))
			{
				this.setValue(TOP_MARGIN);
			}
			else if (java.lang.String.instancehelper_equals(val, "bottom-margin-area"))
			{
				this.setValue(BOTTOM_MARGIN);
			}
			else if (java.lang.String.instancehelper_equals(val, "inner-margin-area"))
			{
				this.setValue(INNER_MARGIN);
			}
			else if (java.lang.String.instancehelper_equals(val, "outer-margin-area"))
			{
				this.setValue(OUTER_MARGIN);
			}
			else
			{
				// Flags the unexpected value, then continues with the page default.
				net.obteren.env.TRAP.trap();
				this.setValue(PAGE);
			}
		}

		/// <summary>
		/// Each value set by setDocxHeightRelative maps back to the same text, so reading and
		/// writing round-trips.
		/// </summary>
		public virtual  string getDocxHeightRelative()
		{
			switch((sbyte) this.getValue())
			{
			case (sbyte) MARGIN/*1*/:
				return "margin";

			case (sbyte) PAGE/*2*/:
				return "page";

			case (sbyte) INNER_MARGIN/*3*/:
				return "inner-margin-area";

			case (sbyte) OUTER_MARGIN/*4*/:
				return "outer-margin-area";

			case (sbyte) TOP_MARGIN/*20*/:
				return "top-margin-area";

			case (sbyte) BOTTOM_MARGIN/*21*/:
				return "bottom-margin-area";
			// Any other stored value trips the trap and is written as "page".
			default:
				net.obteren.env.TRAP.trap();
				return "page";
			}
		}
	}
}
