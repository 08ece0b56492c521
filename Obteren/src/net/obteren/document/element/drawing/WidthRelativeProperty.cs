/*
 * Gives the frame a drawing's width is measured against, as a byte code held by
 * DistanceRelativeProperty. setDocxWidthRelative and getDocxWidthRelative translate between that
 * code and six attribute strings, and the two are exact inverses over those six. Unknown input
 * calls TRAP.trap and then falls back to page, code 2.
 */
#pragma warning disable 108,1958
using System;
using net.obteren.util;
using net.obteren.util.xml;
using net.obteren.document;

namespace net.obteren.document.element.drawing
{
	
	[Serializable]
	public class WidthRelativeProperty : DistanceRelativeProperty
	{
		/// <summary>
		/// Left and right margin areas use 10 and 11. Codes 1 to 4 are written as literals below,
		/// standing for margin, page, inner and outer margin area.
		/// </summary>
		public const byte LEFT_MARGIN = 10;
		public const byte RIGHT_MARGIN = 11;
		/// <summary>
		/// Starts at code 2, which getDocxWidthRelative reads as "page".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 172, 105 })]
		public WidthRelativeProperty() : base(2)
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 190, 105 })]
		public WidthRelativeProperty(net.obteren.document.element.drawing.WidthRelativeProperty src) : base(src)
		{
		}
		/// <summary>
		/// Compares the input exactly and case-sensitively, and returns as soon as one name
		/// matches. For example, "inner-margin-area" sets code 3, and getDocxWidthRelative then
		/// returns the same string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 8, 109, 105, 129, 109, 105, 129, 109, 106, 129, 109, 106, 129, 109, 105, 129, 109, 105, 161, 101, 105 })]
		public virtual void setDocxWidthRelative(string val)
		{
			if (java.lang.String.instancehelper_equals(val, "page"))
			{
				setValue(2);
				return;
			}
			else if (java.lang.String.instancehelper_equals(val, "margin"))
			{
				setValue(1);
				return;
			}
			else if (java.lang.String.instancehelper_equals(val, "left-margin-area"))
			{
				setValue(LEFT_MARGIN);
				return;
			}
			else if (java.lang.String.instancehelper_equals(val, "right-margin-area"))
			{
				setValue(RIGHT_MARGIN);
				return;
			}
			else if (java.lang.String.instancehelper_equals(val, "inner-margin-area"))
			{
				setValue(3);
				return;
			}
			else if (java.lang.String.instancehelper_equals(val, "outer-margin-area"))
			{
				setValue(4);
				return;
			}
			// Reached only when none of the six names matched. If trap returns, the width falls
			// back to page.
			net.obteren.env.TRAP.trap();
			setValue(2);
		}
		/// <summary>
		/// Maps each of the six codes back to its name. Any other code, such as one copied in
		/// through the copy constructor, calls trap and then returns "page".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 42, 159, 29, 134, 134, 134, 134, 134, 134, 101 })]
		public virtual string getDocxWidthRelative()
		{
			switch ((sbyte) getValue())
			{
				case 2:
					return "page";
				case 1:
					return "margin";
				case 10:
					return "left-margin-area";
				case 11:
					return "right-margin-area";
				case 3:
					return "inner-margin-area";
				case 4:
					return "outer-margin-area";
			}
			net.obteren.env.TRAP.trap();
			return "page";
		}
		/// <summary>
		/// Serialization constructor that passes the stored data to the base class.
		/// </summary>
		[IKVM.Attributes.HideFromJava]
		protected WidthRelativeProperty(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
		{
		}
	}
}
