/*
 * Marks drawing colors of the system kind as a separate, serializable subtype of
 * DrawingColorProperty. It adds no fields or behavior of its own, and every constructor passes
 * straight through to the base class.
 */
#pragma warning disable 108,1958
using System;

namespace net.obteren.document.element.drawing
{
	
	[Serializable]
	public class SystemColor : net.obteren.chart.DrawingColorProperty
	{
		/// <summary>
		/// Empty hook with nothing to run.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void  InitializeClass()
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 149, 104 })]
		public SystemColor() : base()
		{
		}
		/// <summary>
		/// Copy constructor that leaves all copying to the DrawingColorProperty copy constructor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 154, 105 })]
		public SystemColor(net.obteren.document.element.drawing.SystemColor src) : base(src)
		{
		}
		[global::IKVM.Attributes.HideFromJava]
		static SystemColor()
		{
			// Runs the base class's __clinit before this type is first used, so the base's static
			// setup is done first.
			net.obteren.chart.DrawingColorProperty.__clinit();
		}
		/// <summary>
		/// Serialization constructor that hands the stored data to the base class unchanged.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		protected SystemColor(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
		{
		}
	}
}
