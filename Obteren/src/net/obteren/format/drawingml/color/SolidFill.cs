using System.Runtime.CompilerServices;
using javax.xml.bind.annotation;

namespace net.obteren.format.drawingml.color
{
	/// <summary>
	/// A solidFill element: one colour (from BaseFill's colour children).
	/// </summary>
	[XmlRootElement(name = "solidFill")]
	public class SolidFill : BaseFill
	{
		public SolidFill()
		{
		}

		/// <summary>
		/// A fill of the colour given as six hex digits RRGGBB.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SolidFill(string hexColor)
		{
			BaseColor.SrgbColor srgbColor = new BaseColor.SrgbColor();
			srgbColor.setSrgbValue(hexColor);
			this.srgbClr = srgbColor;
		}

		/// <summary>
		/// A fill of a chart colour 0xAARRGGBB, where AA is the transparency (0 opaque, 255 fully
		/// transparent); a transparency becomes the colour's alpha (in 1/1000 percent of opacity).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SolidFill createFromRgbInt(int argb)
		{
			SolidFill solidFill = new SolidFill(java.lang.String.format("%06X", new object[] { java.lang.Integer.valueOf(argb & 0xFFFFFF) }));
			int transparency = (int)((uint)argb >> 24);
			if (transparency != 0)
			{
				solidFill.srgbClr.setAlpha((255 - transparency) * 100000 / 255);
			}
			return solidFill;
		}
	}
}
