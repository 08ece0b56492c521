/*
 * Combines an RgbColor reference, Boolean isAuto and isHidden flags and a ColorMap colorMapping;
 * all four fields begin null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class RgbPropertyFields : Object
	{
		public RgbColor rgbColor;

		public Boolean isAuto;

		public Boolean isHidden;

		public ColorMap colorMapping;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RgbPropertyFields()
		{
		}
	}
}
