/*
 * Holds a colour scheme name in the state inherited from DrawingColorProperty, with constructors
 * for a name, for copying another SchemeColor through the base copy constructor, and for .NET
 * deserialization, which the base class performs.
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
	/// <summary>
	/// Colour taken from the theme scheme by name, kept in themeColor.
	/// </summary>
	[Serializable]
	public class SchemeColor : DrawingColorProperty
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
		public SchemeColor(string val)
		{
			// The base parameterless constructor runs before this assignment; nothing checks the
			// name, so null is stored as given.
			this.themeColor = val;
		}

		[LineNumberTable(new byte[]
		{
			159,
			156,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SchemeColor(global::net.obteren.document.element.drawing.SchemeColor src) : base(src)
		{
		}

		[HideFromJava]
		static SchemeColor()
		{
			// Runs the base class initialiser before this class is first used.
			global::net.obteren.chart.DrawingColorProperty.__clinit();
		}

		[HideFromJava]
		protected SchemeColor(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
