/*
 * Holds a drawing's text-wrap settings as four optional codes: horizontal anchor, vertical anchor,
 * wrap side and wrap type. Each is a boxed java.lang.Byte, where null means unset. The static to*
 * parsers turn document strings into codes, and the getDocx* methods turn codes back into strings.
 * Before that, the plain getters replace an unset field with a default. No shown method changes an
 * instance after construction; combine and the dupWith* methods build new instances, copying
 * fields through the private TupleOfFour holder.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using global::net.obteren.env;
using global::org.apache.commons.lang3.builder;

namespace net.obteren.document.element.drawing
{
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	public sealed class WrapProperty : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		// Horizontal anchor code, or null when not given. When null, getAnchorX reports
		// ANCHOR_TEXT and hasAnchorX returns false.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.lang.Byte anchorX;

		// Vertical anchor code, or null when not given. When null, getAnchorY reports ANCHOR_TEXT.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.lang.Byte anchorY;

		// Wrap side code, or null when not given. When null, getSide reports SIDE_BOTH.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.lang.Byte side;

		// Wrap type code, or null when not given. When null, getType reports TYPE_NONE, while
		// hasType still tells the two cases apart.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.lang.Byte type;
		
		// Codes repeat across groups: ANCHOR_TEXT and TYPE_TIGHT are both 116, and
		// ANCHOR_VERT_LINE and SIDE_LEFT are both 108. A code therefore has meaning only together
		// with the field that holds it.
		public const byte ANCHOR_MARGIN = 109;
		
		public const byte ANCHOR_PAGE = 112;
		
		public const byte ANCHOR_TEXT = 116;

		public const byte ANCHOR_HORZ_CHAR = 99;

		public const byte ANCHOR_VERT_LINE = 108;

		public const byte SIDE_BOTH = 120;

		public const byte SIDE_LARGEST = 97;

		public const byte SIDE_LEFT = 108;

		public const byte SIDE_RIGHT = 114;

		// toType never yields this code and getDocxType has no case for it. It can enter only
		// through the byte constructor, the Byte constructor or dupWithType.
		public const byte TYPE_INLINE = 105;

		public const byte TYPE_NONE = 110;

		// No wrap, drawn in front of the text, under the name callers use.
		public const byte FRONT = TYPE_NONE;

		public const byte TYPE_SQUARE = 115;

		public const byte TYPE_THROUGH = 104;

		public const byte TYPE_TIGHT = 116;

		public const byte TYPE_TOP_AND_BOTTOM = 98;

		// Sets only the wrap type. The three other fields stay null, so their getters fall back to
		// defaults and their has* checks return false.
		[LineNumberTable(new byte[] { 159, 114, 131, 104, 108, 103, 103, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WrapProperty(byte wrap)
		{
			type = java.lang.Byte.valueOf(wrap);
			anchorX = null;
			anchorY = null;
			side = null;
		}

		[LineNumberTable(new byte[] { 160, 91, 104, 99 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte getType()
		{
			// An unset type reads as 110, TYPE_NONE. A stored code is returned unchanged.
			return (byte)((type == null) ? 110 : ((sbyte)type.byteValue()));
		}

		// Parses the type string with toType. An unknown string still produces a code, because
		// toType falls back to TYPE_NONE.
		[LineNumberTable(new byte[] { 86, 136, 114, 103, 103, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WrapProperty(string type)
		{
			this.type = java.lang.Byte.valueOf(toType(type));
			anchorX = null;
			anchorY = null;
			side = null;
		}

		// Builds a new instance field by field: primary's value wins wherever it is set, and
		// secondary fills in the rest. For example, primary {type 115} with secondary {anchorX
		// 109, type 110} gives {anchorX 109, type 115}. primary must not be null; secondary is
		// read only for fields that primary leaves unset.
		[LineNumberTable(164)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static WrapProperty combine(WrapProperty primary, WrapProperty secondary)
		{
			return new WrapProperty((primary.anchorX == null) ? secondary.anchorX : primary.anchorX, (primary.anchorY == null) ? secondary.anchorY : primary.anchorY, (primary.side == null) ? secondary.side : primary.side, (primary.type == null) ? secondary.type : primary.type);
		}

		[LineNumberTable(new byte[] { 161, 102, 102, 147, 135, 127, 8, 127, 8, 127, 8, 159, 8 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (this == o)
			{
				return true;
			}
			// Comparing runtime types rejects objects of other classes. Each field check then
			// treats two nulls as equal and a null against a value as different.
			if (o == null || GetType() != o.GetType())
			{
				return false;
			}
			WrapProperty other = (WrapProperty)o;
			if ((anchorX != null) ? !anchorX.equals(other.anchorX) : (other.anchorX != null))
			{
				return false;
			}
			if ((anchorY != null) ? !anchorY.equals(other.anchorY) : (other.anchorY != null))
			{
				return false;
			}
			if ((side != null) ? !side.equals(other.side) : (other.side != null))
			{
				return false;
			}
			if ((type != null) ? !type.equals(other.type) : (other.type != null))
			{
				return false;
			}
			return true;
		}

		// Combines the four fields in order with multiplier 31, and an unset field adds 0. Because
		// it reads the same fields as equals, equal instances hash alike.
		[LineNumberTable(new byte[] { 161, 117, 119, 124, 124, 124 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			int hash = ((anchorX == null) ? 0 : anchorX.hashCode());
			hash = 31 * hash + ((anchorY == null) ? 0 : anchorY.hashCode());
			hash = 31 * hash + ((side == null) ? 0 : side.hashCode());
			return 31 * hash + ((type == null) ? 0 : type.hashCode());
		}

		// The comparison is exact and case-sensitive. Strings other than the five listed,
		// including "inline", call TRAP.trap and then return TYPE_NONE.
		[LineNumberTable(new byte[]
		{
			160,
			254,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			99,
			101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte toType(string type)
		{
			if (java.lang.String.instancehelper_equals(type, "none"))
			{
				return 110;
			}
			if (java.lang.String.instancehelper_equals(type, "square"))
			{
				return 115;
			}
			if (java.lang.String.instancehelper_equals(type, "through"))
			{
				return 104;
			}
			if (java.lang.String.instancehelper_equals(type, "tight"))
			{
				return 116;
			}
			if (java.lang.String.instancehelper_equals(type, "topAndBottom"))
			{
				return 98;
			}
			TRAP.trap();
			return 110;
		}

		// Recognises "char", "margin", "page" and "text". Any other string falls back to
		// ANCHOR_PAGE after TRAP.trap. That fallback differs from getAnchorX, which reports
		// ANCHOR_TEXT for an unset field.
		[LineNumberTable(new byte[]
		{
			160,
			212,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			99,
			101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte toAnchorX(string anchorX)
		{
			if (java.lang.String.instancehelper_equals(anchorX, "char"))
			{
				return 99;
			}
			if (java.lang.String.instancehelper_equals(anchorX, "margin"))
			{
				return 109;
			}
			if (java.lang.String.instancehelper_equals(anchorX, "page"))
			{
				return 112;
			}
			if (java.lang.String.instancehelper_equals(anchorX, "text"))
			{
				return 116;
			}
			TRAP.trap();
			return 112;
		}

		// Like toAnchorX, but accepts "line" instead of "char", and also falls back to
		// ANCHOR_PAGE.
		[LineNumberTable(new byte[]
		{
			160,
			226,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			99,
			101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte toAnchorY(string anchorY)
		{
			if (java.lang.String.instancehelper_equals(anchorY, "line"))
			{
				return 108;
			}
			if (java.lang.String.instancehelper_equals(anchorY, "margin"))
			{
				return 109;
			}
			if (java.lang.String.instancehelper_equals(anchorY, "page"))
			{
				return 112;
			}
			if (java.lang.String.instancehelper_equals(anchorY, "text"))
			{
				return 116;
			}
			TRAP.trap();
			return 112;
		}

		// Unknown side strings call TRAP.trap and fall back to SIDE_BOTH, which matches the
		// getSide default.
		[LineNumberTable(new byte[]
		{
			160,
			240,
			109,
			99,
			109,
			99,
			109,
			99,
			109,
			99,
			101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte toSide(string side)
		{
			if (java.lang.String.instancehelper_equals(side, "both"))
			{
				return 120;
			}
			if (java.lang.String.instancehelper_equals(side, "largest"))
			{
				return 97;
			}
			if (java.lang.String.instancehelper_equals(side, "left"))
			{
				return 108;
			}
			if (java.lang.String.instancehelper_equals(side, "right"))
			{
				return 114;
			}
			TRAP.trap();
			return 120;
		}

		// Stores the four boxed codes as given, nulls included. combine and the dupWith* methods
		// build their results through this constructor.
		[LineNumberTable(new byte[] { 75, 104, 103, 103, 103, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WrapProperty(java.lang.Byte anchorX, java.lang.Byte anchorY, java.lang.Byte side, java.lang.Byte type)
		{
			this.anchorX = anchorX;
			this.anchorY = anchorY;
			this.side = side;
			this.type = type;
		}

		// An unset anchor reads as 116, ANCHOR_TEXT.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 126, 104, 99 })]
		public byte getAnchorX()
		{
			return (byte)((anchorX == null) ? 116 : ((sbyte)anchorX.byteValue()));
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 72, 104, 99 })]
		public byte getAnchorY()
		{
			return (byte)((anchorY == null) ? 116 : ((sbyte)anchorY.byteValue()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 82, 104, 99 })]
		public byte getSide()
		{
			return (byte)((side == null) ? 120 : ((sbyte)side.byteValue()));
		}

		public bool hasType()
		{
			return type != null;
		}

		// Maps each code back to its document string through getType, so an unset type becomes
		// "none". A code without a case, such as TYPE_INLINE, calls TRAP.trap and also yields
		// "none".
		[LineNumberTable(new byte[]
		{
			160, 194, 159, 19, 134, 134, 134, 134, 134,
			101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getDocxType()
		{
			sbyte b = (sbyte)getType();
			switch (b)
			{
			case 98:
				return "topAndBottom";
			case 104:
				return "through";
			case 110:
				return "none";
			case 115:
				return "square";
			case 116:
				return "tight";
			default:
				TRAP.trap();
				return "none";
			}
		}

		// Copies the four fields of src into a fresh holder. A null src leaves all four null, so
		// the dupWith* methods also accept a null source.
		[LineNumberTable(new byte[]
		{
			161, 81, 135, 134, 119, 119, 119, 151
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static WrapProperty.TupleOfFour initValues(WrapProperty src)
		{
			WrapProperty.TupleOfFour tupleOfFour = new WrapProperty.TupleOfFour();
			if (src != null)
			{
				tupleOfFour.n1 = ((src.anchorX == null) ? null : src.anchorX);
				tupleOfFour.n2 = ((src.anchorY == null) ? null : src.anchorY);
				tupleOfFour.n3 = ((src.side == null) ? null : src.side);
				tupleOfFour.n4 = ((src.type == null) ? null : src.type);
			}
			return tupleOfFour;
		}

		// Shares src's boxed field values. src must not be null.
		[LineNumberTable(new byte[] { 52, 104, 108, 108, 108, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WrapProperty(WrapProperty src)
		{
			type = src.type;
			anchorX = src.anchorX;
			anchorY = src.anchorY;
			side = src.side;
		}
		
		// A null argument leaves its field unset. A non-null argument is parsed by the matching
		// to* method, so an unrecognised string becomes that parser's fallback code rather than
		// null.
		[LineNumberTable(new byte[] { 98, 104, 120, 120, 120, 122 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WrapProperty(string anchorX, string anchorY, string side, string type)
		{
			this.anchorX = ((anchorX != null) ? java.lang.Byte.valueOf(toAnchorX(anchorX)) : null);
			this.anchorY = ((anchorY != null) ? java.lang.Byte.valueOf(toAnchorY(anchorY)) : null);
			this.side = ((side != null) ? java.lang.Byte.valueOf(toSide(side)) : null);
			this.type = ((type != null) ? java.lang.Byte.valueOf(toType(type)) : null);
		}

		[LineNumberTable(215)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isAddToSpacing()
		{
			// True only for TYPE_INLINE and TYPE_TOP_AND_BOTTOM. The code reads the type through
			// getType, so an unset type counts as TYPE_NONE.
			return (sbyte)getType() == TYPE_INLINE || (sbyte)getType() == TYPE_TOP_AND_BOTTOM;
		}

		public bool hasAnchorX()
		{
			return anchorX != null;
		}

		public bool hasAnchorY()
		{
			return anchorY != null;
		}

		public bool hasSide()
		{
			return side != null;
		}

		// Reads through getAnchorX, so an unset anchor becomes "text". Unknown codes call
		// TRAP.trap and give "char".
		[LineNumberTable(new byte[]
		{
			160, 137, 159, 11, 134, 134, 134, 134, 101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getDocxAnchorX()
		{
			switch ((sbyte)getAnchorX())
			{
			case 99:
				return "char";
			case 109:
				return "margin";
			case 112:
				return "page";
			case 116:
				return "text";
			default:
				TRAP.trap();
				return "char";
			}
		}

		// Reads through getAnchorY, so an unset anchor becomes "text". Unknown codes call
		// TRAP.trap and give "line".
		[LineNumberTable(new byte[]
		{
			160, 156, 159, 22, 134, 134, 134, 134, 101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getDocxAnchorY()
		{
			switch ((sbyte)getAnchorY())
			{
			case 108:
				return "line";
			case 109:
				return "margin";
			case 112:
				return "page";
			case 116:
				return "text";
			default:
				TRAP.trap();
				return "line";
			}
		}

		// Reads through getSide, so an unset side becomes "both".
		[LineNumberTable(new byte[]
		{
			160, 175, 159, 11, 134, 134, 134, 134, 101
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getDocxSide()
		{
			switch ((sbyte)getSide())
			{
			case 97:
				return "largest";
			case 108:
				return "left";
			case 114:
				return "right";
			case 120:
				return "both";
			default:
				TRAP.trap();
				return "both";
			}
		}

		// Reports only the type. The raw code is followed, when set, by the same code cast to a
		// character in quotes; for example, a set type prints as 115 plus that quoted character.
		// The anchors and side are left out.
		[LineNumberTable(new byte[]
		{
			161, 15, 108, 127, 29, 127, 24, 106, 231, 60
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new ToStringBuilder(this).append("hasType", hasType()).append("type", new java.lang.StringBuilder().append(type).append((object)((type == null) ? "" : new java.lang.StringBuilder().append("'").append((char)(int)(sbyte)type.byteValue()).append("'").toString())).toString()).append("docxType", getDocxType()).toString();
		}

		// Translates a PositionRelativeProperty or HorzPositionRelativeProperty position code into
		// an anchor code and copies the other fields from src. A position code outside the four
		// cases leaves anchorX as src had it. For example, POSITION_PAGE stores ANCHOR_PAGE, 112.
		[LineNumberTable(new byte[]
		{
			159, 44, 99, 135, 159, 3, 109, 130, 109,
			130, 109, 130, 205
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static WrapProperty dupWithAnchorX(WrapProperty src, byte pos)
		{
			int posCode = (sbyte)pos;
			WrapProperty.TupleOfFour tupleOfFour = initValues(src);
			switch (posCode)
			{
			case PositionRelativeProperty.POSITION_MARGIN:
				tupleOfFour.n1 = java.lang.Byte.valueOf(ANCHOR_MARGIN);
				break;
			case PositionRelativeProperty.POSITION_PAGE:
				tupleOfFour.n1 = java.lang.Byte.valueOf(ANCHOR_PAGE);
				break;
			case HorzPositionRelativeProperty.POSITION_HORZ_COLUMN:
				tupleOfFour.n1 = java.lang.Byte.valueOf(ANCHOR_TEXT);
				break;
			case HorzPositionRelativeProperty.POSITION_HORZ_CHAR:
				tupleOfFour.n1 = java.lang.Byte.valueOf(ANCHOR_HORZ_CHAR);
				break;
			}
			return new WrapProperty(tupleOfFour.n1, tupleOfFour.n2, tupleOfFour.n3, tupleOfFour.n4);
		}
		
		// Same pattern for the vertical anchor. The paragraph position maps to ANCHOR_TEXT and the
		// line position maps to ANCHOR_VERT_LINE.
		[LineNumberTable(new byte[]
		{
			159, 39, 131, 135, 159, 3, 109, 130, 109,
			130, 109, 130, 205
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static WrapProperty dupWithAnchorY(WrapProperty src, byte pos)
		{
			int posCode = (sbyte)pos;
			WrapProperty.TupleOfFour tupleOfFour = initValues(src);
			switch (posCode)
			{
			case PositionRelativeProperty.POSITION_MARGIN:
				tupleOfFour.n2 = java.lang.Byte.valueOf(ANCHOR_MARGIN);
				break;
			case PositionRelativeProperty.POSITION_PAGE:
				tupleOfFour.n2 = java.lang.Byte.valueOf(ANCHOR_PAGE);
				break;
			case VertPositionRelativeProperty.POSITION_VERT_PARAGRAPH:
				tupleOfFour.n2 = java.lang.Byte.valueOf(ANCHOR_TEXT);
				break;
			case VertPositionRelativeProperty.POSITION_VERT_LINE:
				tupleOfFour.n2 = java.lang.Byte.valueOf(ANCHOR_VERT_LINE);
				break;
			}
			return new WrapProperty(tupleOfFour.n1, tupleOfFour.n2, tupleOfFour.n3, tupleOfFour.n4);
		}

		// Stores t as given, with no check that it is one of the TYPE_ codes.
		[LineNumberTable(new byte[]
		{
			159, 34, 163, 135, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static WrapProperty dupWithType(WrapProperty src, byte t)
		{
			WrapProperty.TupleOfFour tupleOfFour = initValues(src);
			tupleOfFour.n4 = java.lang.Byte.valueOf(t);
			return new WrapProperty(tupleOfFour.n1, tupleOfFour.n2, tupleOfFour.n3, tupleOfFour.n4);
		}
		
		// Stores s as given, with no check that it is one of the SIDE_ codes.
		[LineNumberTable(new byte[]
		{
			159, 32, 163, 135, 140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static WrapProperty dupWithSide(WrapProperty src, byte s)
		{
			WrapProperty.TupleOfFour tupleOfFour = initValues(src);
			tupleOfFour.n3 = java.lang.Byte.valueOf(s);
			return new WrapProperty(tupleOfFour.n1, tupleOfFour.n2, tupleOfFour.n3, tupleOfFour.n4);
		}

		// Hands this instance to the ikvm serialization helper. The protected constructor below
		// reads it back.
		[SecurityCritical]
		[HideFromJava]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		[HideFromJava]
		protected WrapProperty(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject(this, info);
		}

		// Temporary holder for the dupWith* methods. n1 to n4 follow the constructor order:
		// anchorX, anchorY, side, type.
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class TupleOfFour : java.lang.Object
		{
			public java.lang.Byte n1;

			public java.lang.Byte n2;

			public java.lang.Byte n3;

			public java.lang.Byte n4;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(463)]
			internal TupleOfFour()
			{
			}
		}
	}
}
