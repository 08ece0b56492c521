/*
 * Holds one background reference while it is parsed: its idx attribute, its XML element and the
 * color passed to Duotone.applyPhColor.
 */
using System;

namespace net.obteren.format.pptx
{
	public class BgRef : java.lang.Object
	{
		public int idx;

		public net.obteren.env.xml.TinyElement ndBgRef;

		public net.obteren.document.RgbColor phColor;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable((ushort)17)]
		public BgRef()
			: base()
		{
		}
	}
}
