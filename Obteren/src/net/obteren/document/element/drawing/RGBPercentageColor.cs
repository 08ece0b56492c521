/*
 * A DrawingColorProperty subtype with no fields of its own. Construction, copying and
 * deserialization all rely on the base class's constructors. The empty __clinit exists only so
 * that calling it triggers the static constructor, which in turn runs the base class's static
 * initialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.chart;
using java.lang;
using ikvm.@internal;

namespace net.obteren.document.element.drawing
{
	[Serializable]
	public class RGBPercentageColor : DrawingColorProperty
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			149,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RGBPercentageColor()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			154,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RGBPercentageColor(global::net.obteren.document.element.drawing.RGBPercentageColor src) : base(src)
		{
		}

		[HideFromJava]
		static RGBPercentageColor()
		{
			// Makes sure the base class's static state is ready before any RGBPercentageColor
			// exists.
			global::net.obteren.chart.DrawingColorProperty.__clinit();
		}

		[HideFromJava]
		protected RGBPercentageColor(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
