/*
 * Gives a drawing's vertical anchor as a byte code held by PositionRelativeProperty, and converts
 * between that code and DOCX attribute strings. There are two string sets:
 * createDocxPositionRelative and getDocxPositionRelative use page, text, margin and line, while
 * createDocxPositionV and getDocxPositionV use eight names. Codes 1 and 2 stand for margin and
 * page, and 20 to 25 are defined here. Both text and paragraph map to 20, so a value built from
 * "text" is written back as "paragraph" by getDocxPositionV. Unknown input asserts and then falls
 * back to a default.
 */
#pragma warning disable 108,1958
using System;
using net.obteren.util;

namespace net.obteren.document.element.drawing
{
	
	[Serializable]
	public sealed partial class VertPositionRelativeProperty:PositionRelativeProperty
	{
		/// <summary>
		/// These vertical codes sit above codes 1 and 2, which this class treats as margin and
		/// page.
		/// </summary>
		public const byte POSITION_VERT_PARAGRAPH = 20;
		public const byte POSITION_VERT_LINE = 21;
		public const byte POSITION_VERT_BOTTOM_MARGIN = 22;
		public const byte POSITION_VERT_TOP_MARGIN = 23;
		public const byte POSITION_VERT_INSIDE_MARGIN = 24;
		public const byte POSITION_VERT_OUTSIDE_MARGIN = 25;
		// Paragraph and line under the short names callers use.
		public const byte PARAGRAPH = POSITION_VERT_PARAGRAPH;
		public const byte LINE = POSITION_VERT_LINE;
		/// <summary>
		/// Starts at code 1, which the getters read back as "margin".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 186, 105 })]
		public VertPositionRelativeProperty() : base(1)
		{
		}
		/// <summary>
		/// Accepts any PositionRelativeProperty as its source, not only a vertical one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 12, 105 })]
		public VertPositionRelativeProperty(net.obteren.document.element.drawing.PositionRelativeProperty src) : base(src)
		{
		}

		/// <summary>A positioning relative location with the coordinate system given (a POSITION_ value).</summary>
		public VertPositionRelativeProperty(byte position) : base(position)
		{
		}
		/// <summary>
		/// True only for codes 1 and 2 (margin and page). Paragraph, line and the codes 22 to 25
		/// all give false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(71)]
		public bool isAbsolute()
		{
			return (sbyte) base.getValue() == 2 || (sbyte) base.getValue() == 1;
		}
		/// <summary>
		/// Matches the string exactly and case-sensitively against four names. For example, "line"
		/// gives code 21 and "page" gives code 2.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 31, 109, 137, 109, 138, 109, 137, 109, 170, 102 })]
		public static net.obteren.document.element.drawing.VertPositionRelativeProperty createDocxPositionRelative(string val)
		{
			if (java.lang.String.instancehelper_equals(val, "page"))
				return new VertPositionRelativeProperty(2);
			if (java.lang.String.instancehelper_equals(val, "text"))
				return new VertPositionRelativeProperty(POSITION_VERT_PARAGRAPH);
			if (java.lang.String.instancehelper_equals(val, "margin"))
				return new VertPositionRelativeProperty(1);
			if (java.lang.String.instancehelper_equals(val, "line"))
				return new VertPositionRelativeProperty(POSITION_VERT_LINE);
			// If the assert returns, the result is the default code 1, which reads as margin.
			net.obteren.util.AssertException._assert(false);
			return new VertPositionRelativeProperty();
		}
		/// <summary>
		/// Reverses createDocxPositionRelative for codes 1, 2, 20 and 21 only. A value made by
		/// createDocxPositionV("topMargin") has code 23, so it reaches the assert and then yields
		/// "margin".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 53, 159, 9, 134, 134, 134, 134, 102 })]
		public string getDocxPositionRelative()
		{
			switch ((sbyte) base.getValue())
			{
				case 1:
					return "margin";
				case 2:
					return "page";
				case 20:
					return "text";
				case 21:
					return "line";
			}
			net.obteren.util.AssertException._assert(false);
			return "margin";
		}
		/// <summary>
		/// Accepts the full set of eight vertical names. The order of the checks does not matter
		/// because each name maps to a single code.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 74, 109, 137, 109, 138, 109, 137, 109, 138, 109, 138, 109, 138, 109, 138, 109, 138, 102 })]
		public static net.obteren.document.element.drawing.VertPositionRelativeProperty createDocxPositionV(string val)
		{
			if (java.lang.String.instancehelper_equals(val, "page"))
				return new VertPositionRelativeProperty(2);
			if (java.lang.String.instancehelper_equals(val, "paragraph"))
				return new VertPositionRelativeProperty(POSITION_VERT_PARAGRAPH);
			if (java.lang.String.instancehelper_equals(val, "margin"))
				return new VertPositionRelativeProperty(1);
			if (java.lang.String.instancehelper_equals(val, "line"))
				return new VertPositionRelativeProperty(POSITION_VERT_LINE);
			if (java.lang.String.instancehelper_equals(val, "bottomMargin"))
				return new VertPositionRelativeProperty(POSITION_VERT_BOTTOM_MARGIN);
			if (java.lang.String.instancehelper_equals(val, "topMargin"))
				return new VertPositionRelativeProperty(POSITION_VERT_TOP_MARGIN);
			if (java.lang.String.instancehelper_equals(val, "insideMargin"))
				return new VertPositionRelativeProperty(POSITION_VERT_INSIDE_MARGIN);
			if (java.lang.String.instancehelper_equals(val, "outsideMargin"))
				return new VertPositionRelativeProperty(POSITION_VERT_OUTSIDE_MARGIN);
			// If the assert returns, an unknown name becomes code 1 (margin).
			net.obteren.util.AssertException._assert(false);
			return new VertPositionRelativeProperty(1);
		}
		/// <summary>
		/// Covers all eight codes that createDocxPositionV can produce, so each of its names comes
		/// back unchanged. Other codes assert and then return "page".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 107, 159, 85, 134, 134, 134, 134, 134, 134, 134, 134, 102 })]
		public string getDocxPositionV()
		{
			switch ((sbyte) base.getValue())
			{
				case 22:
					return "bottomMargin";
				case 24:
					return "insideMargin";
				case 21:
					return "line";
				case 1:
					return "margin";
				case 25:
					return "outsideMargin";
				case 2:
					return "page";
				case 20:
					return "paragraph";
				case 23:
					return "topMargin";
			}
			net.obteren.util.AssertException._assert(false);
			return "page";
		}
		/// <summary>
		/// Serialization constructor that passes the stored data to the base class.
		/// </summary>
		[IKVM.Attributes.HideFromJava]
		protected VertPositionRelativeProperty(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
		{
		}
	}
}
