/*
 * Models a chart style document whose root holds style definitions for data points, data labels
 * and the title, and turns scheme color names into RGB colors. Each definition carries fill and
 * font references, shape properties and default text run properties. GetThemeColorFromString reads
 * a color name with an optional tint from a comma-separated string, resolves the name through the
 * theme's color map or through fixed RGB values when no theme is given, then passes the result to
 * TintColor, which lightens or darkens it through HSL.
 */
using java.util;

namespace net.obteren.chart.chartml
{
	using BaseXmlProperty = net.obteren.document.xml.BaseXmlProperty;
	using XmlValueProperty = net.obteren.document.xml.XmlValueProperty;
	using RgbColor = net.obteren.document.RgbColor;
	using HSLColor = net.obteren.document.HSLColor;
	using DataSourceException = net.obteren.env.DataSourceException;
	using BaseColor = net.obteren.format.drawingml.color.BaseColor;
	using ShapeProps = net.obteren.format.drawingml.shape.ShapeProps;
	using TextRunProperties = net.obteren.format.drawingml.shape.TextRunProperties;
	using PptxTheme = net.obteren.format.pptx.PptxTheme;
	using XmlAttribute = javax.xml.bind.annotation.XmlAttributeAttribute;
	using XmlElement = javax.xml.bind.annotation.XmlElementAttribute;
	using XmlRootElement = javax.xml.bind.annotation.XmlRootElementAttribute;

	[XmlRootElement(name = "chartStyle")]
	public class ChartStyle : BaseXmlProperty
	{
		/// <summary>
		/// One styled chart part: fill and font references, shape properties and default run
		/// properties, each filled from the matching child element.
		/// </summary>
		public class StyleDefinition : java.lang.Object
		{
			[XmlElement(name = "fillRef")]
			public StyleReference fillReference;

			[XmlElement(name = "fontRef")]
			public StyleReference font;

			[XmlElement(name = "spPr")]
			public ShapeProps shapeProps;

			[XmlElement(name = "defRPr")]
			private TextRunProperties defaultTextProperties;

			public virtual TextRunProperties getTextProperties()
			{
				return this.defaultTextProperties;
			}

			/// <summary>
			/// Both references start as empty objects, so a definition made in code never holds
			/// null references.
			/// </summary>
			public StyleDefinition()
			{
				font = new StyleReference();
				fillReference = new StyleReference();
			}
		}

		/// <summary>
		/// Points at a theme style entry by its idx attribute and may carry a scheme color and a
		/// style color element.
		/// </summary>
		public class StyleReference : java.lang.Object
		{
			[XmlAttribute(name = "idx")]
			private string idx;

			[XmlElement(name = "schemeClr")]
			private BaseColor.SchemeColor schemeColor;

			[XmlElement(name = "styleClr")]
			private XmlValueProperty styleColor;

			/// <summary>
			/// Returns false only when the style color is set and its value is exactly "auto"; it
			/// returns true when the style color is unset or holds any other value.
			/// </summary>
			public virtual bool isNoFill()
			{
				return (styleColor.isSet() && java.lang.String.instancehelper_equals(styleColor.getValue(), "auto") ? 0 : 1) != 0;
			}

			public StyleReference()
			{
				// Made here so isNoFill can call isSet without a null check.
				styleColor = new XmlValueProperty();
			}
		}

		[XmlElement(name = "dataPoint")]
		public StyleDefinition dataPointStyle;

		[XmlElement(name = "dataLabel")]
		public StyleDefinition dataLabelStyle;

		/// <summary>
		/// Unlike the data point and data label styles, this one is not created by the constructor
		/// and stays null unless the XML provides it.
		/// </summary>
		[XmlElement(name = "title")]
		private StyleDefinition titleStyle;

		public virtual StyleDefinition getTitleStyle()
		{
			return titleStyle;
		}

		/// <summary>
		/// A value of zero or more tints by tintAmount/100 (40 gives 0.4). A negative value shades
		/// by its magnitude/100 (-25 gives a shade of 0.25).
		/// </summary>
		public static RgbColor TintColor(RgbColor color, float tintAmount)
		{
			HSLColor hsl = new HSLColor(color);
			if (tintAmount >= 0f)
			{
				hsl.tintForChartThemes(tintAmount / 100f);
			}
			else
			{
				hsl.shade((-1f * tintAmount) / 100f);
			}

			RgbColor result = hsl.getRGBColor();
			// Builds a fresh RgbColor from the HSL result's red, green and blue components.
			return new RgbColor(result.getRed(), result.getGreen(), result.getBlue());
		}

		/// <summary>
		/// colorType has the form "name" or "name,tint", for example "accent2,-25". Only the first
		/// two tokens are read. An empty string makes nextToken throw NoSuchElementException.
		/// </summary>
		public static RgbColor GetThemeColorFromString(string colorType, PptxTheme theme)
		{
			StringTokenizer tokens = new StringTokenizer(colorType, ",");
			colorType = tokens.nextToken();
			RgbColor rgbColor;
			// With a theme, the name maps to an "a:"-prefixed entry in the theme's color map.
			// Without a theme, each name gets a fixed RGB value below.
			if (theme != null)
			{
				if (java.lang.String.instancehelper_equals("tx1", colorType))
				{
					rgbColor = theme.getColorFromClrMap("a:text1");
				}
				else if (java.lang.String.instancehelper_equals("bg1", colorType))
				{
					rgbColor = theme.getColorFromClrMap("a:background1");
				}
				else if (java.lang.String.instancehelper_equals("dk1", colorType))
				{
					rgbColor = theme.getColorFromClrMap("a:dark1");
				}
				else if (java.lang.String.instancehelper_equals("lt1", colorType))
				{
					rgbColor = theme.getColorFromClrMap("a:light1");
				}
				else if (java.lang.String.instancehelper_equals("accent1", colorType))
				{
					rgbColor = theme.getColorFromClrMap("a:accent1");
				}
				else if (java.lang.String.instancehelper_equals("accent2", colorType))
				{
					rgbColor = theme.getColorFromClrMap("a:accent2");
				}
				else if (java.lang.String.instancehelper_equals("accent3", colorType))
				{
					rgbColor = theme.getColorFromClrMap("a:accent3");
				}
				else if (java.lang.String.instancehelper_equals("accent4", colorType))
				{
					rgbColor = theme.getColorFromClrMap("a:accent4");
				}
				else if (java.lang.String.instancehelper_equals("accent5", colorType))
				{
					rgbColor = theme.getColorFromClrMap("a:accent5");
				}
				else if (java.lang.String.instancehelper_equals("accent6", colorType))
				{
					rgbColor = theme.getColorFromClrMap("a:accent6");
				}
				else
				{
					// Any name outside tx1, bg1, dk1, lt1 and accent1 to accent6 is rejected with
					// code 20, both with and without a theme.
					throw new DataSourceException("Office theme object could not be found.", 20);
				}
			}
			else if (java.lang.String.instancehelper_equals("tx1", colorType))
			{
				rgbColor = new RgbColor(0, 0, 0);
			}
			else if (java.lang.String.instancehelper_equals("bg1", colorType))
			{
				rgbColor = new RgbColor(255, 255, 255);
			}
			else if (java.lang.String.instancehelper_equals("dk1", colorType))
			{
				rgbColor = new RgbColor(0, 0, 0);
			}
			else if (java.lang.String.instancehelper_equals("lt1", colorType))
			{
				rgbColor = new RgbColor(255, 255, 255);
			}
			else if (java.lang.String.instancehelper_equals("accent1", colorType))
			{
				rgbColor = new RgbColor(79, 129, 189);
			}
			else if (java.lang.String.instancehelper_equals("accent2", colorType))
			{
				rgbColor = new RgbColor(192, 80, 77);
			}
			else if (java.lang.String.instancehelper_equals("accent3", colorType))
			{
				rgbColor = new RgbColor(155, 187, 89);
			}
			else if (java.lang.String.instancehelper_equals("accent4", colorType))
			{
				rgbColor = new RgbColor(128, 100, 162);
			}
			else if (java.lang.String.instancehelper_equals("accent5", colorType))
			{
				rgbColor = new RgbColor(75, 172, 198);
			}
			else if (java.lang.String.instancehelper_equals("accent6", colorType))
			{
				rgbColor = new RgbColor(247, 150, 70);
			}
			else
			{
				throw new DataSourceException("Office theme object could not be found.", 20);
			}
			// Only the theme branch can leave this null, when the color map has no entry for a
			// name it accepts.
			if (rgbColor == null)
			{
				throw new DataSourceException((new java.lang.StringBuilder()).append("Office theme color ").append(colorType).append(" could not be found.").toString(), 20);
			}

			// With no second token the tint is 100, so TintColor calls tintForChartThemes(1.0). A
			// second token that is not a number makes parseFloat throw NumberFormatException.
			float tintAmount = 100f;
			if (tokens.hasMoreTokens())
			{
				colorType = tokens.nextToken();
				tintAmount = java.lang.Float.parseFloat(colorType);
			}

			return TintColor(rgbColor, tintAmount);
		}

		/// <summary>
		/// The data label and data point styles are created up front. The title style is left null.
		/// </summary>
		public ChartStyle()
		{
			dataLabelStyle = new StyleDefinition();
			dataPointStyle = new StyleDefinition();
		}
	}
}
