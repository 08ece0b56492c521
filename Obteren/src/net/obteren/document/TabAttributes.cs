using System;
using net.obteren.env;
using net.obteren.util;
using java.io;
using System.ComponentModel;
namespace net.obteren.document
{
	/// <summary> A TabAttributes contains tab stop information (tab stop position, tab stop type and tab
	/// stop leading character).  This is a read-only class.  Once created it can not be
	/// changed.</summary>
	/// <seealso cref="ListProperties">
	/// </seealso>
	[Serializable]
	public sealed class TabAttributes : java.lang.Object, java.lang.Comparable, java.io.Serializable.__Interface
	{
		/// <summary> The horizontal position (in twips) of the tab<p>
		/// (<code>position</code>)</p>
		/// </summary>
		private int position;

		/// <summary> The type of character to be used for the tab.<p>
		/// (<code>tabStop</code>)</p>
		/// </summary>
		/// <seealso cref="TAB_STOP_LEFT">
		/// </seealso>
		/// <seealso cref="TAB_STOP_CENTER">
		/// </seealso>
		/// <seealso cref="TAB_STOP_RIGHT">
		/// </seealso>
		/// <seealso cref="TAB_STOP_CLEAR">
		/// </seealso>
		/// <seealso cref="TAB_STOP_BAR">
		/// </seealso>
		/// <seealso cref="TAB_STOP_DECIMAL">
		/// </seealso>
		/// <seealso cref="TAB_STOP_NUM">
		/// </seealso>
		private char tabStop;

		/// <summary> The leader character to be used with the tab.<p>
		/// (<code>leader</code>)</p>
		/// <dl><dt><b>See Also:</b></dt><dd><code>LEADER_NONE</code></dd>
		/// <dd><code>LEADER_DOT</code></dd>
		/// <dd><code>LEADER_MIDDLE_DOT</code></dd>
		/// <dd><code>LEADER_HYPHEN</code></dd>
		/// <dd><code>LEADER_UNDERSCORE</code></dd>
		/// </dl>
		/// </summary>
		private char leader;

		/// <summary> Left aligned.</summary>
		public const char TAB_STOP_LEFT = 'l';

		/// <summary> Center aligned.</summary>
		public const char TAB_STOP_CENTER = 'c';

		/// <summary> Right aligned.</summary>
		public const char TAB_STOP_RIGHT = 'r';

		/// <summary> Clear the tabstop.</summary>
		public const char TAB_STOP_CLEAR = 'x';

		/// <summary> Bar alignement.</summary>
		public const char TAB_STOP_BAR = '|';

		/// <summary> Aligned on decimal character.</summary>
		public const char TAB_STOP_DECIMAL = '#';

		/// <summary> Aligned on numeral character.</summary>
		public const char TAB_STOP_NUM = 'n';

		/// <summary> No leader character</summary>
		public const char LEADER_NONE = ' ';

		/// <summary> Dotted leader character.</summary>
		public const char LEADER_DOT = '.';

		/// <summary> Medium dotted leader character.</summary>
		public const char LEADER_MIDDLE_DOT = '\'';

		/// <summary> Link leader character.</summary>
		public const char LEADER_HYPHEN = '-';

		/// <summary> Underscore leader character.</summary>
		public const char LEADER_UNDERSCORE = '_';

		/// <summary> Returns the horizontal position (from the start of the line to the left of the 
		/// left margin) up to which the text must be moved to align with the tab.</summary>
		/// <returns> horizontal position
		/// (<code>position</code>)
		/// </returns>
		public int getPosition()
		{
			// Value is in twips, so 1440 is one inch; see the no-argument constructor's 720
			// default.
			return position;
		}

		/// <summary> Returns the tab stop type.</summary>
		/// <returns> tab stop type
		/// (<code>tabStop</code>)
		/// </returns>
		/// <seealso cref="TAB_STOP_LEFT">
		/// </seealso>
		/// <seealso cref="TAB_STOP_CENTER">
		/// </seealso>
		/// <seealso cref="TAB_STOP_RIGHT">
		/// </seealso>
		/// <seealso cref="TAB_STOP_CLEAR">
		/// </seealso>
		/// <seealso cref="TAB_STOP_BAR">
		/// </seealso>
		/// <seealso cref="TAB_STOP_DECIMAL">
		/// </seealso>
		/// <seealso cref="TAB_STOP_NUM">
		/// </seealso>
		public char getTabStop()
		{
			return tabStop;
		}

		/// <summary>
		/// Stores the values as given, with no checks; a tab stop or leader outside the listed
		/// constants makes the DOCX converters trap and fall back to a default.
		/// </summary>
		public TabAttributes(int position, char tabStop, char leader)
		{
			this.position = position;
			this.tabStop = tabStop;
			this.leader = leader;
		}

		/// <summary> Returns the leader character.</summary>
		/// <returns> the leader character
		/// (<code>leader</code>)
		/// </returns>
		public char getLeader()
		{
			return leader;
		}

		/// <summary> Compare this object to another object.
		/// Two <code>TabAttributes</code> objects are the same if and only if they have 
		/// identical attribute values.</summary>
		/// <returns> True if the objects are the same and false if they are different.
		/// </returns>
		/// <param name="obj">the other object the compare this object to</param>
		public override bool equals(object obj)
		{
			// Also false for null, since a null reference is not a TabAttributes.
			if (!(obj is TabAttributes))
				return false;

			TabAttributes oTa = (TabAttributes) obj;

			if (oTa.position != position)
				return false;

			if (oTa.tabStop != tabStop)
				return false;

			if (oTa.leader != leader)
				return false;

			return true;
		}

		/// <summary> Creates a scrambled version of itself so if put in a <code>HashMap</code> 
		/// or <code>Hashtable</code>, the hashcodes will be better distributed.
		/// Used by the HashMap and Hashtable classes.</summary>
		/// <returns> this object's hashcode</returns>
		/// <seealso cref="Object#hashCode">
		/// </seealso>
		public override int hashCode()
		{
			// XOR of the three fields, so equal objects always hash alike. Different stops can
			// also collide: position 0 with type 'l' and leader 'l' hashes to 0, the same as
			// position 0, type 'c', leader 'c'.
			return (position ^ tabStop ^ leader);
		}

		/// <summary> Returns true if this is a clear tab stop.</summary>
		/// <returns> true if this is a clear tab stop.
		/// </returns>
		public bool isClear()
		{
			// A clear stop removes an inherited stop at this position rather than adding one.
			return (tabStop == TAB_STOP_CLEAR);
		}

		/// <summary> Compares this <code>TabAttributes</code> to the specified tab. 
		/// The result is positive if this tab's position is 
		/// greater than the specified tab"s, zero if they are equal, 
		/// and negative if this tab's postion is less than the 
		/// specified tab"s.</summary>
		/// <returns> the difference between this tab's position and the specified tab's position.
		/// </returns>
		/// <param name="tabAttrib">the <code>TabAttributes</code> to be compared.</param>
		public int compareTo(TabAttributes tabAttrib)
		{
			// Orders by position only, so stops at the same position with different types compare
			// as 0 even though equals returns false. The subtraction can overflow for positions of
			// opposite sign far apart, e.g. int.MaxValue minus -1.
			return position - tabAttrib.position;
		}

		/// <summary> Create a blank tab properties with all attributes unset.  Unless set, the
		/// attributes are left aligned tab stop, at 0.5" without a leader.</summary>
		public TabAttributes()
		{
			// 720 twips is half an inch (1440 twips per inch).
			position = 720;
			tabStop = TAB_STOP_LEFT;
			leader = LEADER_NONE;
		}

		/// <summary> Creates a new copy of the supplied object.</summary>
		/// <param name="src">the source to copy attributes from.
		/// </param>
		public TabAttributes(TabAttributes src)
		{
			// A null src throws on the first field read.
			position = src.position;
			tabStop = src.tabStop;
			leader = src.leader;
		}

		/// <summary> Create a blank tab properties with all attributes unset.  Unless set, the
		/// attributes are left aligned tab stop, without a leader.</summary>
		public TabAttributes(int twips)
		{
			position = twips;
			tabStop = TAB_STOP_LEFT;
			leader = LEADER_NONE;
		}

		/// <summary> Create a new attributes with the same values as this one but with any
		/// value supplied as not null overridden.</summary>
		/// <param name="position"> new value to use or null to use the value in this object for this attribute.</param>
		/// <param name="tabStop"> new value to use or null to use the value in this object for this attribute.</param>
		/// <param name="leader"> new value to use or null to use the value in this object for this attribute.
		/// </param>
		public TabAttributes dupWithOverrides(java.lang.Integer position, java.lang.Character tabStop, java.lang.Character leader)
		{
			// Each null argument keeps this object's value. This object is never changed; a new
			// instance is always returned.
			return new TabAttributes(position == null ? this.position : position.intValue(), tabStop == null ? this.tabStop : tabStop.charValue(), leader == null ? this.leader : leader.charValue());
		}

		/// <summary> Converts the tab stop type to an alignment property value.</summary>
		/// <returns> the alignment property value to create a DOCX run containing a tab.
		/// </returns>
		public char getTabStopAsHorizAlignProp()
		{
			// Only left, center and right map to an alignment value. Bar, clear, decimal and num
			// trap and then return '*'.
			switch (tabStop)
			{
				case TAB_STOP_CENTER: 
					return 'c';
				
				case TAB_STOP_LEFT: 
					return 'l';
				
				case TAB_STOP_RIGHT: 
					return 'r';
				
				default:
					// TRAP.trap() does not stop execution here, so control falls through to the
					// return after the switch.
					net.obteren.env.TRAP.trap();
					break;
				
			}
			// Reached only for a type with no alignment mapping.
			return '*';
		}

		/// <summary> Converts the tab stop type to a DOCX tab stop value.</summary>
		/// <returns> the DOCX tab stop value
		/// </returns>
		public string getDocxTabStop()
		{
			// Names match the DOCX tab stop values, so parseDocxTabStop maps each string back to
			// the same type.
			switch (tabStop)
			{
				case TAB_STOP_BAR: 
					return "bar";
				
				case TAB_STOP_CENTER: 
					return "center";
				
				case TAB_STOP_CLEAR: 
					return "clear";
				
				case TAB_STOP_DECIMAL: 
					return "decimal";
				
				case TAB_STOP_LEFT: 
					return "left";
				
				case TAB_STOP_NUM: 
					return "num";
				
				case TAB_STOP_RIGHT: 
					return "right";
				
				default:
					net.obteren.env.TRAP.trap();
					break;
				
			}
			// Fallback for an unknown type after the trap.
			return "left";
		}

		/// <summary> Converts a DOCX tab stop value to a tab stop type.  This converts the attribute name
		/// "tab" to the associated value.</summary>
		/// <param name="stop">the DOCX tab stop value</param>
		/// <returns> the tab stop type
		/// </returns>
		public static char parseDocxTabStop(string stop)
		{
			// A missing or empty attribute is read as a left stop.
			if (stop == null || "".Equals(stop))
				return TAB_STOP_LEFT;
			if (stop.Equals("left"))
				return TAB_STOP_LEFT;
			if (stop.Equals("center"))
				return TAB_STOP_CENTER;
			if (stop.Equals("right"))
				return TAB_STOP_RIGHT;
			if (stop.Equals("bar"))
				return TAB_STOP_BAR;
			if (stop.Equals("clear"))
				return TAB_STOP_CLEAR;
			if (stop.Equals("decimal"))
				return TAB_STOP_DECIMAL;
			if (stop.Equals("num"))
				return TAB_STOP_NUM;
			// "list" has no type of its own here and is stored as left. It will be written back as
			// "left".
			if (stop.Equals("list"))
				return TAB_STOP_LEFT;

			// An unknown value traps and then defaults to left, so parsing never fails.
			net.obteren.env.TRAP.trap();
			return TAB_STOP_LEFT;
		}

		/// <summary> Converts the tab stop leader to a DOCX leader value.</summary>
		/// <returns> the DOCX leader value
		/// </returns>
		public string getDocxLeader()
		{
			// Round-trips with parseDocxLeader for the five leader constants.
			switch (leader)
			{
				
				case LEADER_NONE:  return "none";
				
				case LEADER_DOT:  return "dot";
				
				case LEADER_HYPHEN:  return "hyphen";
				
				case LEADER_MIDDLE_DOT:  return "middleDot";
				
				case LEADER_UNDERSCORE:  return "underscore";
				
				default: 
					// An unknown leader traps and then writes "none".
					net.obteren.env.TRAP.trap();
					break;
				
			}
			return "none";
		}

		/// <summary> Converts a DOCX leader type to a leader type.</summary>
		/// <param name="leader">the DOCX tab leader type
		/// </param>
		/// <returns> the leader type
		/// </returns>
		public static char parseDocxLeader(string leader)
		{
			// A missing or empty attribute means no leader.
			if (leader == null || "".Equals(leader))
				return LEADER_NONE;
			if (leader.Equals("none"))
				return LEADER_NONE;
			if (leader.Equals("dot"))
				return LEADER_DOT;
			if (leader.Equals("hyphen"))
				return LEADER_HYPHEN;
			if (leader.Equals("middleDot"))
				return LEADER_MIDDLE_DOT;
			if (leader.Equals("underscore"))
				return LEADER_UNDERSCORE;
			// "heavy" has no constant of its own and is stored as underscore, so it is written
			// back as "underscore".
			if (leader.Equals("heavy"))
				return LEADER_UNDERSCORE;

			// An unknown value traps and then returns no leader.
			net.obteren.env.TRAP.trap();
			return LEADER_NONE;
		}

		/// <summary> True if this is a visible leader or false if it is not (it is none or a clear).</summary>
		public bool isVisibleLeader()
		{
			// A clear stop never shows a leader, whatever leader it holds.
			return (leader != LEADER_NONE && !isClear());
		}

		public override string toString()
		{
			// Shows position and type only; the leader is left out.
			return new System.Text.StringBuilder().Append("tabAttr{pos:").Append(position).Append("align:").Append(tabStop).Append("}").ToString();
		}

		/// <summary> Compares this <code>TabAttributes</code> to the specified tab. 
		/// The result is positive if this tab's position is 
		/// greater than the specified tab"s, zero if they are equal, 
		/// and negative if this tab's postion is less than the 
		/// specified tab"s.</summary>
		/// <returns> the difference between this tab's position and the specified tab's position.
		/// </returns>
		/// <param name="obj">the <code>TabAttributes</code> to be compared.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public int compareTo(object obj)
		{
			// A non-TabAttributes argument makes the cast throw.
			return compareTo((TabAttributes) obj);
		}

		int global::System.IComparable.CompareTo(object obj)
		{
			return compareTo(obj);
		}
	}
}
