/*
 * Turns a parsed fill into a brush of the type C that a subclass chooses. createFill tests the
 * fill's runtime type and hands it to one of four abstract builders. The one-argument form first
 * asks the subclass for its default area, which only gradients receive. The theme from the
 * constructor is kept for subclasses, and nothing here reads it. C exists only in the Signature
 * metadata, so every builder returns object and callers cast the result.
 */
using System;
using System.Runtime.CompilerServices;
using net.obteren.document;
using java.lang;
using java.awt.geom;
using java.util;
using IKVM.Attributes;
using Debug=System.Diagnostics.Debug;

namespace net.obteren.format.drawingml.color
{
    // The document theme; drawingml's own Theme reads only a colour scheme.
    using Theme = net.obteren.document.Theme;

    [Signature("<C:Ljava/lang/Object;>Ljava/lang/Object;")]
	public abstract class FillBrushFactory : java.lang.Object
	{
		protected internal Theme theme;

        [Signature("(Lnet/obteren/format/drawingml/color/BaseFill;)TC;")]
        [LineNumberTable(15)]
		public virtual object createFill(net.obteren.format.drawingml.color.BaseFill fill)
		{
			return this.createFill(fill, this.getDefaultFillArea());
		}
		
		[Signature("(Lnet/obteren/format/drawingml/color/BaseFill;Ljava/awt/geom/Rectangle2D$Double;)TC;")]
		[LineNumberTable(new byte[]
		{
			159, 162, 104, 135, 138, 104, 103, 159, 
			1, 107, 98, 104, 135, 170
		})]
		public virtual object createFill(net.obteren.format.drawingml.color.BaseFill fill, Rectangle2D.Double fillCalculationArea)
		{
            // A GradientFill never reaches the solid branch below, even when it has no stops,
            // because that branch is an else-if.
            if (fill is net.obteren.format.drawingml.color.PatternFill)
			{
				net.obteren.format.drawingml.color.PatternFill patternFill = (net.obteren.format.drawingml.color.PatternFill)fill;
				return createPatternColor(patternFill);
			}
            if (fill is net.obteren.format.drawingml.color.GradientFill)
			{
				net.obteren.format.drawingml.color.GradientFill gradientFill = (net.obteren.format.drawingml.color.GradientFill)fill;
				Iterator iterator = gradientFill.getStops().iterator();
				// Only a gradient with at least one stop becomes a gradient brush; one with none
				// falls through to createDefaultColor.
				if (iterator.hasNext())
				{
					net.obteren.format.drawingml.color.GradientFill.GradientStop gradientStop = (net.obteren.format.drawingml.color.GradientFill.GradientStop)iterator.next();
					return createGradientColor(gradientFill, fillCalculationArea);
				}
			}
            else if (fill is net.obteren.format.drawingml.color.SolidFill)
			{
				net.obteren.format.drawingml.color.SolidFill solidFill = (net.obteren.format.drawingml.color.SolidFill)fill;
				return createSolidColor(solidFill);
			}
			// Reached for a null fill, an empty gradient, or a BaseFill of any other type, such as
			// a BlipFill or an Effect.
			return createDefaultColor();
		}
		
		[LineNumberTable(new byte[]
		{
			159, 152, 104, 103
		})]
		public FillBrushFactory(Theme theme)
		{
			this.theme = theme;
		}
		
		/// <summary>
		/// Supplies the area that the one-argument createFill passes to createGradientColor.
		/// </summary>
		protected internal abstract Rectangle2D.Double getDefaultFillArea();
		
        [Signature("(Lnet/obteren/format/drawingml/color/GradientFill;Ljava/awt/geom/Rectangle2D$Double;)TC;")]
		protected internal abstract object createGradientColor(net.obteren.format.drawingml.color.GradientFill gf, java.awt.geom.Rectangle2D.Double rdd);
		
        [Signature("(Lnet/obteren/format/drawingml/color/PatternFill;)TC;")]
		protected internal abstract object createPatternColor(net.obteren.format.drawingml.color.PatternFill pf);
		
        [Signature("(Lnet/obteren/format/drawingml/color/SolidFill;)TC;")]
		protected internal abstract object createSolidColor(net.obteren.format.drawingml.color.SolidFill sf);

		
        [Signature("()TC;")]
		protected internal abstract object createDefaultColor();
	}
}
