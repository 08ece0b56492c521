/*
 * A DrawingColorProperty subtype whose string constructor stores its argument in the inherited
 * themeColor field. The static constructor calls DrawingColorProperty.__clinit, so the base
 * class's static initialization runs before PresetColor is used. Calling the empty __clinit on
 * this class triggers that static constructor. The copy and serialization constructors pass their
 * work to the base class.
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
	public class PresetColor : DrawingColorProperty
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void __clinit()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			150,
			104,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PresetColor(string val)
		{
			// themeColor is inherited from DrawingColorProperty; this class declares no fields of
			// its own.
			this.themeColor = val;
		}

		[LineNumberTable(new byte[]
		{
			159,
			156,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PresetColor(global::net.obteren.document.element.drawing.PresetColor src) : base(src)
		{
		}

		[HideFromJava]
		static PresetColor()
		{
			global::net.obteren.chart.DrawingColorProperty.__clinit();
		}

		[HideFromJava]
		protected PresetColor(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
