/*
 * Holds a fill's colour as up to four XML-bound colour elements and turns the one in force into a
 * drawing colour. getColor goes through getColorTransform, so whichever slot that picks decides
 * the result. replacePlaceholderColor writes only the scheme slot, which then overrides any sRGB,
 * system or preset colour already bound. createTransparentFill builds a ready SolidFill whose sRGB
 * colour is black with zero alpha.
 */
using System.Runtime.CompilerServices;
using java.lang;
using javax.xml.bind.annotation;
using net.obteren.document.xml;
using IKVM.Attributes;
using Debug=System.Diagnostics.Debug;

namespace net.obteren.format.drawingml.color
{
	public class BaseFill : BaseXmlProperty
	{
		[XmlElement(name = "schemeClr")]
		private BaseColor.SchemeColor schemeClr;
		
		[XmlElement(name = "srgbClr")]
		protected internal BaseColor.SrgbColor srgbClr;
		
		[XmlElement(name = "prstClr")]
		private BaseColor.PresetColor prstClr;
		
		[XmlElement(name = "sysClr")]
		private BaseColor.SystemColor sysClr;

        [LineNumberTable(new byte[]
		{
			159, 183, 104, 107, 110
		})]
		public virtual void replacePlaceholderColor(BaseColor.SchemeColor schemeColor)
		{
			// Created lazily so assign has a target; an existing scheme colour is updated in
			// place, not swapped for a new object.
			if (schemeClr == null)
			{
				schemeClr = new BaseColor.SchemeColor();
			}
			schemeClr.assign(schemeColor);
		}
		
		[LineNumberTable(new byte[]
		{
			159, 168, 104, 103, 104, 103, 104, 135
		})]
		public virtual BaseColor getColorTransform()
		{
			// Precedence is scheme, then sRGB, then system, then preset colour. With none set, an
			// empty BaseColor is returned rather than null, so getColor never meets a null.
			if (schemeClr != null)
			{
				return schemeClr;
			}
			if (srgbClr != null)
			{
				return srgbClr;
			}
			if (sysClr != null)
			{
				return sysClr;
			}
			if (prstClr != null)
			{
				return prstClr;
			}
			return new BaseColor();
		}
		
		[LineNumberTable(22)]
		public virtual net.obteren.chart.DrawingColorProperty getColor()
		{
			return getColorTransform().getColor();
		}
		
		[LineNumberTable(8)]
		public BaseFill()
		{
		}
		
		[LineNumberTable(new byte[]
		{
			159, 189, 102, 107, 135, 102, 103
		})]
		public static SolidFill createTransparentFill()
		{
			BaseColor.SrgbColor srgbColor = new BaseColor.SrgbColor();
			srgbColor.setSrgbValue("000000");
			srgbColor.setAlpha(0);
			SolidFill solidFill = new SolidFill();
			// Written straight into the field, since srgbClr is the one colour slot that
			// subclasses can reach.
			solidFill.srgbClr = srgbColor;
			return solidFill;
		}
		
		public virtual BaseColor.SchemeColor getSchemeColor()
		{
			return schemeClr;
		}
	}
}
