/*
 * A DrawingColorProperty subtype that adds no state. The parameterless constructor leaves
 * inherited fields at their base defaults, and the copy and serialization constructors hand all
 * field handling to the base class. The static constructor runs the base class's static
 * initialization first.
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
	public class RGBHexColor : DrawingColorProperty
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
		public RGBHexColor()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			154,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RGBHexColor(global::net.obteren.document.element.drawing.RGBHexColor src) : base(src)
		{
		}

		[HideFromJava]
		static RGBHexColor()
		{
			// Forces DrawingColorProperty's static initialization before this type's members are
			// used.
			global::net.obteren.chart.DrawingColorProperty.__clinit();
		}

		[HideFromJava]
		protected RGBHexColor(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
