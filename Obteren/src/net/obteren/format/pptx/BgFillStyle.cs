/*
 * A FillStyle carrying extra background data: a picture index, the blipFill XML element and a
 * duotone. bgRefControl recolors the background picture only when both picInd and duotone are
 * non-null.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.format.pptx
{
	[Serializable]
	public class BgFillStyle : net.obteren.document.FillStyle
	{
		public java.lang.Integer picInd;

		public net.obteren.env.xml.TinyElement ndBlipFill;

		public net.obteren.format.pptx.Duotone duotone;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable((ushort)17)]
		public BgFillStyle()
			: base()
		{
		}

		[IKVM.Attributes.HideFromJava]
		protected BgFillStyle(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
