/*
 * Holds the DrawingML colour-transform children of a colour element, each as a value property that
 * records whether it was set. The constructor allocates every field, so assign, isSet and the
 * alpha accessors call through without null checks. assign and isSet look at only a subset of the
 * fields. Alpha is kept on its XML scale, and getAlpha converts it to 0 to 255 on each read.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using javax.xml.bind.annotation;
using net.obteren.document.xml;
using IKVM.Attributes;
using Debug=System.Diagnostics.Debug;

namespace net.obteren.format.drawingml.color
{
	public class ColorTransformation : java.lang.Object
	{
		[XmlElement(name = "lumMod")]
		public XmlValueProperty lumMod;
		
		[XmlElement(name = "lumOff")]
		public XmlValueProperty lumOff;
		
		[XmlElement(name = "tint")]
		public XmlValueProperty tint;
		
		[XmlElement(name = "shade")]
		public XmlValueProperty shade;
		
		[XmlElement(name = "comp")]
		public XmlValueProperty comp;
		
		[XmlElement(name = "inv")]
		public XmlValueProperty inv;
		
		[XmlElement(name = "gray")]
		public XmlValueProperty gray;
		
		[XmlElement(name = "alpha")]
		private XmlValueProperty.XmlIntProperty alpha;
		
		[XmlElement(name = "alphaOff")]
		public XmlValueProperty alphaOff;
		
		[XmlElement(name = "alphaMod")]
		public XmlValueProperty alphaMod;
		
		[XmlElement(name = "hue")]
		public XmlValueProperty hue;
		
		[XmlElement(name = "hueOff")]
		public XmlValueProperty hueOff;
		
		[XmlElement(name = "hueMod")]
		public XmlValueProperty hueMod;
		
		[XmlElement(name = "sat")]
		public XmlValueProperty sat;
		
		[XmlElement(name = "satOff")]
		public XmlValueProperty satOff;
		
		[XmlElement(name = "satMod")]
		public XmlValueProperty satMod;
		
		[XmlElement(name = "lum")]
		public XmlValueProperty lum;
		
		[XmlElement(name = "red")]
		public XmlValueProperty red;
		
		[XmlElement(name = "redOff")]
		public XmlValueProperty redOff;
		
		[XmlElement(name = "redMod")]
		public XmlValueProperty redMod;
		
		[XmlElement(name = "green")]
		public XmlValueProperty green;
		
		[XmlElement(name = "greenOff")]
		public XmlValueProperty greenOff;
		
		[XmlElement(name = "greenMod")]
		public XmlValueProperty greenMod;
		
		[XmlElement(name = "blue")]
		public XmlValueProperty blue;
		
		[XmlElement(name = "blueOff")]
		public XmlValueProperty blueOff;
		
		[XmlElement(name = "blueMod")]
		public XmlValueProperty blueMod;
		
		[XmlElement(name = "gamma")]
		public XmlValueProperty gamma;
		
		[XmlElement(name = "invGamma")]
		public XmlValueProperty invGamma;
		
		[LineNumberTable(new byte[]
		{
			159, 151, 104, 171, 171, 171, 171, 171, 
			171, 171, 171, 171, 171, 171, 171, 171, 
			171, 171, 171, 171, 171, 171, 171, 171, 
			171, 171, 171, 171, 171, 171
		})]
		public ColorTransformation()
		{
			// Each field starts as an unset property rather than null, which assign, isSet and
			// getAlpha rely on.
			alpha = new XmlValueProperty.XmlIntProperty();
			hueOff = new XmlValueProperty();
			lumMod = new XmlValueProperty();
			lumOff = new XmlValueProperty();
			tint = new XmlValueProperty();
			shade = new XmlValueProperty();
			comp = new XmlValueProperty();
			inv = new XmlValueProperty();
			gray = new XmlValueProperty();
			alphaOff = new XmlValueProperty();
			alphaMod = new XmlValueProperty();
			hue = new XmlValueProperty();
			hueMod = new XmlValueProperty();
			sat = new XmlValueProperty();
			satOff = new XmlValueProperty();
			satMod = new XmlValueProperty();
			lum = new XmlValueProperty();
			red = new XmlValueProperty();
			redOff = new XmlValueProperty();
			redMod = new XmlValueProperty();
			green = new XmlValueProperty();
			greenOff = new XmlValueProperty();
			greenMod = new XmlValueProperty();
			blue = new XmlValueProperty();
			blueOff = new XmlValueProperty();
			blueMod = new XmlValueProperty();
			gamma = new XmlValueProperty();
			invGamma = new XmlValueProperty();
		}
		
		[LineNumberTable(new byte[]
		{
			60, 113, 113, 113, 113, 113, 113, 115
		})]
		public virtual void assign(ColorTransformation assignFrom)
		{
			// Copies only lumMod, lumOff, tint, shade, lum, alpha and satMod, each through the
			// property's own assign. All other fields keep their current values, and a null
			// assignFrom throws on the first line.
			lumMod.assign(assignFrom.lumMod);
			lumOff.assign(assignFrom.lumOff);
			tint.assign(assignFrom.tint);
			shade.assign(assignFrom.shade);
			lum.assign(assignFrom.lum);
			alpha.assign(assignFrom.alpha);
			satMod.assign(assignFrom.satMod);
		}
		
		[LineNumberTable(95)]
		public virtual bool isSet()
		{
			// True when any of these six fields is set; lum is copied by assign but not tested, so
			// an object with only lum set reports false.
			return lumMod.isSet() || lumOff.isSet() || tint.isSet() || shade.isSet() || satMod.isSet() || alpha.isSet();
		}
		
		[LineNumberTable(new byte[]
		{
			49, 102, 109, 125
		})]
		public virtual XmlValueProperty.XmlIntProperty getAlpha()
		{
			// A fresh property is returned on every call and left unset when alpha is unset, so
			// callers test isSet instead of null, and changing it does not touch the stored alpha.
			XmlValueProperty.XmlIntProperty xmlIntProperty = new XmlValueProperty.XmlIntProperty();
			if (alpha.isSet())
			{
				// Rescales from the XML range of 0 to 100000 to 0 to 255 with integer division:
				// 50000 gives 50000 * 255 / 100000 = 127, and 100000 gives 255.
				xmlIntProperty.setValue(alpha.getValue() * 255 / 100000);
			}
			return xmlIntProperty;
		}
		
		[LineNumberTable(new byte[]
		{
			56, 110
		})]
		public virtual void setAlpha(int alpha)
		{
			// Stored without scaling, so the argument is on the scale that getAlpha divides down:
			// setAlpha(100000) reads back as 255.
			this.alpha.setValue(alpha);
		}
	}
}
