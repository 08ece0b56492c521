/*
 * Maps a chart legend element through JAXB annotations and answers where it sits, whether it
 * overlays the plot, and which shape and text properties apply. Position and overlay are worked
 * out on each call from the raw element values instead of being stored already parsed. A manual
 * layout whose overrides are set takes precedence over the named position.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.xml.bind;
using javax.xml.bind.annotation;
using System.Runtime.CompilerServices;
using net.obteren.document.xml;
using net.obteren.format.drawingml.shape;
using net.obteren.format.drawingml.text;

namespace net.obteren.format.chartml
{
	[XmlRootElement(new object[]
	{
		(byte)64,
		"Ljavax/xml/bind/annotation/XmlRootElement;",
		"name",
		"legend"
	})]
	public class Legend : BaseXmlProperty
	{
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class LegendLayout : java.lang.Object
		{
			[XmlElement(new object[]
			{
				(byte)64,
				"Ljavax/xml/bind/annotation/XmlElement;",
				"name",
				"manualLayout"
			})]
			public LayoutOverrides overrides;

			[LineNumberTable(60), MethodImpl(MethodImplOptions.NoInlining)]
			private LegendLayout()
			{
			}
		}

		// Created empty by the constructor, so a legend read without spPr still returns a
		// ShapeProps.
		[XmlElement(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlElement;",
			"name",
			"spPr"
		})]
		private ShapeProps shapeProps;

		[XmlElement(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlElement;",
			"name",
			"legendPos"
		})]
		private XmlValueProperty legendPosition;

		[XmlElement(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlElement;",
			"name",
			"overlay"
		})]
		private XmlValueProperty overlay;

		[XmlElement(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlElement;",
			"name",
			"txPr"
		})]
		private TextProperties textProperties;

		[XmlElement(new object[]
		{
			(byte)64,
			"Ljavax/xml/bind/annotation/XmlElement;",
			"name",
			"layout"
		})]
		private Legend.LegendLayout layout;

		[LineNumberTable(new byte[]
		{
			159,
			180,
			103,
			107,
			134
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getLegendPos()
		{
			// Overrides that exist but are not set do not count, so the named position is used
			// instead.
			LayoutOverrides layoutOverrides = this.getLayoutOverrides();
			bool flag = layoutOverrides != null && layoutOverrides.isSet();
			string result;
			if (flag)
			{
				result = "OVERRIDDEN";
			}
			else
			{
				// The field is not initialised here, so a legend without a legendPos element
				// reports the schema's default position, right ("r").
				result = this.legendPosition == null ? "r" : this.legendPosition.getValue();
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			4,
			104,
			130
		})]
		public virtual LayoutOverrides getLayoutOverrides()
		{
			// Null both when there is no layout element and when the layout has no manualLayout
			// child.
			LayoutOverrides result;
			bool flag = this.layout == null;
			if (flag)
			{
				result = null;
			}
			else
			{
				result = this.layout.overrides;
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159,
			173,
			117,
			130
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLegendOverlay()
		{
			bool result;
			if (this.overlay != null)
			{
				// Only the exact, case-sensitive strings "on", "1" and "true" count as true. "0",
				// "off", "TRUE", an unset value or a missing element all give false.
				bool flag = !this.overlay.isSet();
				if (!flag)
				{
					if (java.lang.String.instancehelper_equals("on", this.overlay.getValue()))
					{
						result = true;
						return result;
					}
					if (java.lang.String.instancehelper_equals("1", this.overlay.getValue()))
					{
						result = true;
						return result;
					}
					result = java.lang.String.instancehelper_equals("true", this.overlay.getValue());
					return result;
				}
			}
			result = false;
			return result;
		}

		public virtual TextProperties getDefTxProps()
		{
			// Returns whatever was read for txPr; nothing here supplies a default.
			return this.textProperties;
		}

		public virtual ShapeProps getShapeProperties()
		{
			return this.shapeProps;
		}

		[LineNumberTable(new byte[]
		{
			159,
			156,
			104,
			235,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Legend()
		{
			this.shapeProps = new ShapeProps();
		}
	}
}
