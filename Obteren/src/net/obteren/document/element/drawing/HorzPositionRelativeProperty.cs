#pragma warning disable 1522, 109, 1591, 1690
using System;

namespace net.obteren.document.element.drawing
{

	/**
	 * Describes the horizontal coordinate system to be applied to a positioning value.
	 */
	
	[Serializable()]
	public sealed partial class HorzPositionRelativeProperty : net.obteren.document.element.drawing.PositionRelativeProperty
	{
		/**
		 * Positions will be measured in relation to the current column.
		 */
        public const  byte POSITION_HORZ_COLUMN = 10;

		/**
		 * Positions will be measured in relation to the current character.
		 */
        public const  byte POSITION_HORZ_CHAR = 11;
		/**
		 * Positions will be measured in relation to the inside margin.
		 */
        public const  byte POSITION_HORZ_INSIDE_MARGIN = 12;

		/**
		 * Positions will be measured in relation to the outside margin.
		 */
        public const  byte POSITION_HORZ_OUTSIDE_MARGIN = 13;

		/**
		 * Positions will be measured in relation to the left margin.
		 */
        public const  byte POSITION_HORZ_LEFT_MARGIN = 14;

        /**
		 * Positions will be measured in relation to the right margin.
		 */
        public const  byte POSITION_HORZ_RIGHT_MARGIN = 15;

        // Column, character and page under the short names callers use.
        public const byte COLUMN = POSITION_HORZ_COLUMN;
        public const byte CHARACTER = POSITION_HORZ_CHAR;
        public const byte PAGE = POSITION_PAGE;

		/**
		 * Create a positioning relative location with only the coordinate system set.
		 */
		public HorzPositionRelativeProperty()
			: base(POSITION_HORZ_COLUMN)
		{
		}

		/**
		 * Create a positioning relative location with the coordinate system given (a POSITION_ value).
		 */
		public HorzPositionRelativeProperty(byte position)
			: base(position)
		{
		}

        /**
		 * Create a copy of a source property.
		 *
		 * @param src Source Property
		 */
		public HorzPositionRelativeProperty(PositionRelativeProperty src)
		    : base(src)
		{
		}

		/// <summary>
		/// Values 2 and 1 are written as numbers here and read back by getDocxPositionRelative as
		/// "page" and "margin".
		/// </summary>
		public static HorzPositionRelativeProperty createDocxPositionRelative(string val)
		{
			// Defined by ST_RelFromH
			if (java.lang.String.instancehelper_equals(val, "page"))
			{
				return new HorzPositionRelativeProperty(2);
			}
			else if (java.lang.String.instancehelper_equals(val, "text"))
			{
				return new HorzPositionRelativeProperty(POSITION_HORZ_COLUMN);
			}
			else if (java.lang.String.instancehelper_equals(val, "margin"))
			{
				return new HorzPositionRelativeProperty(1);
			}
			else if (java.lang.String.instancehelper_equals(val, "char"))
			{
				return new HorzPositionRelativeProperty(POSITION_HORZ_CHAR);
			}
			// Unknown text trips the trap and falls back to the default, which is the column value
			// and so is written as "text".
			net.obteren.env.TRAP.trap();
			return new HorzPositionRelativeProperty();
		}

        /// <summary>
        /// True only for the numeric values 2 and 1, the ones read from "page" and "margin";
        /// column, character and the margin-area values are false.
        /// </summary>
        public  bool isAbsolute()
		{
			return (sbyte) this.getValue() == 2 || (sbyte) this.getValue() == 1;
		}

        /// <summary>
        /// Covers only the values createDocxPositionRelative produces; the margin-area values fall
        /// to the default and are written as "margin".
        /// </summary>
        public  string getDocxPositionRelative()
        {
            switch((sbyte)base.getValue())
            {
            case (sbyte) POSITION_HORZ_COLUMN/*10*/: return "text";
            case 1:  return "margin";
            case 2:    return "page";
            case (sbyte) POSITION_HORZ_CHAR/*11*/:   return "char";
            // Any other value trips the trap and is written as "margin", not "page" as in
            // getDocxPositionH.
            default:
                net.obteren.env.TRAP.trap();
                return "margin";
            }
        }

        /// <summary>
        /// Reads a wider set of names than createDocxPositionRelative and builds a new property
        /// each time.
        /// </summary>
        public static HorzPositionRelativeProperty createDocxPositionH(string val)
		{
			// Defined by ST_AlignH
			if (java.lang.String.instancehelper_equals(val, "page"))
			{
				return new HorzPositionRelativeProperty(2);
			}
				else if (java.lang.String.instancehelper_equals(val, "margin"))
			{
				return new HorzPositionRelativeProperty(1);
			}
				else if (java.lang.String.instancehelper_equals(val, "column"))
			{
				return new HorzPositionRelativeProperty(POSITION_HORZ_COLUMN);
			}
			else if (java.lang.String.instancehelper_equals(val, "character"))
			{
				return new HorzPositionRelativeProperty(POSITION_HORZ_CHAR);
			}
			else if (java.lang.String.instancehelper_equals(val, "insideMargin"))
			{
				return new HorzPositionRelativeProperty(POSITION_HORZ_INSIDE_MARGIN);
			}
			else if (java.lang.String.instancehelper_equals(val, "leftMargin"))
			{
				return new HorzPositionRelativeProperty(POSITION_HORZ_LEFT_MARGIN);
			}
			else if (java.lang.String.instancehelper_equals(val, "outsideMargin"))
			{
				return new HorzPositionRelativeProperty(POSITION_HORZ_OUTSIDE_MARGIN);
			}
			else if (java.lang.String.instancehelper_equals(val, "rightMargin"))
			{
				return new HorzPositionRelativeProperty(POSITION_HORZ_RIGHT_MARGIN);
			}
			// Unknown text trips the trap and falls back to value 2, which getDocxPositionH writes
			// as "page".
			net.obteren.env.TRAP.trap();
			return new HorzPositionRelativeProperty(2);
		}

		/// <summary>
		/// Each value made by createDocxPositionH maps back to the same text, so reading and
		/// writing round-trips.
		/// </summary>
		public  string getDocxPositionH()
		{
			switch((sbyte) this.getValue())
			{

                case (sbyte) POSITION_HORZ_CHAR/*11*/: 
				return "character";

			case (sbyte) POSITION_HORZ_COLUMN/*10*/: 
				return "column";

			case (sbyte) POSITION_HORZ_INSIDE_MARGIN/*12*/: 
				return "insideMargin";

			case (sbyte) POSITION_HORZ_LEFT_MARGIN/*14*/: 
				return "leftMargin";

			case 1: 
				return "margin";

			case (sbyte) POSITION_HORZ_OUTSIDE_MARGIN/*13*/: 
				return "outsideMargin";

			case 2: 
				return "page";

			case (sbyte) POSITION_HORZ_RIGHT_MARGIN/*15*/: 
				return "rightMargin";
			// Any other value trips the trap and is written as "page".
			default:
				net.obteren.env.TRAP.trap();
				return "page";
			}
		}
	}
}
