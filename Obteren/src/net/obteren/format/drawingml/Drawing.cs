/*
 * Parses a DrawingML diagram drawing from an XML string into read-only objects for shapes, their
 * geometry, fills, outlines and text runs. The Drawing constructor loads the document and, if the
 * root is dsp:drawing, builds a ShapeTree from its dsp:spTree child. Each nested constructor
 * immediately looks up its own child elements and builds the next level down, so the whole object
 * graph exists once construction ends. Any part that is absent is stored as null, and getters pass
 * that null up the chain. Scheme colours are resolved through a theme held statically by
 * DrawingMLGraphics, so that theme must be set before parsing for fills to carry real colours.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.env.xml;

namespace net.obteren.format.drawingml
{
	public class Drawing : global::java.lang.Object
	{
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class ShapeTree : GroupShape
		{
			[LineNumberTable(new byte[] { 64, 105 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ShapeTree(TinyElement element)
				: base(element)
			{
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class GroupShape : global::java.lang.Object
		{
			/// <summary>
			/// Holds Shape instances in the order selectNodes returned their dsp:sp elements; it is
			/// fixed after construction.
			/// </summary>
			private global::java.util.ArrayList shapes;

			[LineNumberTable(new byte[] { 46, 134, 118, 131, 103, 104, 217 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private global::java.util.ArrayList findShapes(TinyElement element)
			{
				global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
				TinyList tinyList = element.selectNodes("dsp", "http://schemas.microsoft.com/office/drawing/2008/diagram", "dsp:sp");
				if (tinyList != null)
				{
					global::java.util.Iterator iterator = tinyList.iterator();
					while (iterator.hasNext())
					{
						arrayList.add(new Shape((TinyElement)iterator.next()));
					}
				}
				return arrayList;
			}

			[LineNumberTable(new byte[] { 35, 104, 109 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public GroupShape(TinyElement element)
			{
				shapes = findShapes(element);
			}

			[LineNumberTable(91)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual object[] getShapes()
			{
				return shapes.toArray();
			}
		}

		/// <summary>
		/// Wraps a single dsp:sp element, exposing its shape properties, text body and text
		/// transform through getters that return null when the matching child was absent.
		/// </summary>
		public class Shape : global::java.lang.Object
		{
			private ShapeProperties shapeProperties;

			private TextBody textBody;

			private Transform2D textTransform2D;

			[LineNumberTable(new byte[] { 74, 104, 109, 109, 109 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Shape(TinyElement element)
			{
				// Each part is looked up independently, so a shape with text but no dsp:spPr still
				// gets a TextBody while its geometry getters return null.
				shapeProperties = findShapeProperties(element);
				textBody = findTextBody(element);
				textTransform2D = findTextTransform2D(element);
			}

			[LineNumberTable(new byte[] { 92, 104, 142 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Transform2D.Offset getOffset()
			{
				if (shapeProperties != null)
				{
					return shapeProperties.getOffset();
				}
				return null;
			}

			[LineNumberTable(new byte[] { 100, 104, 142 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Transform2D.Extents getExtents()
			{
				if (shapeProperties != null)
				{
					return shapeProperties.getExtents();
				}
				return null;
			}

			[LineNumberTable(new byte[] { 160, 77, 130, 118, 99, 172 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private ShapeProperties findShapeProperties(TinyElement element)
			{
				ShapeProperties shapeProperties = null;
				// Matched in the 2008 diagram-drawing namespace under the dsp prefix, unlike the
				// DrawingML children read further down, which use the a prefix.
				TinyNode tinyNode = element.selectSingleNode("dsp", "http://schemas.microsoft.com/office/drawing/2008/diagram", "dsp:spPr");
				if (tinyNode != null)
				{
					shapeProperties = new ShapeProperties((TinyElement)(object)tinyNode);
				}
				return shapeProperties;
			}

			[LineNumberTable(new byte[] { 160, 88, 130, 118, 99, 172 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private TextBody findTextBody(TinyElement element)
			{
				TextBody textBody = null;
				TinyNode tinyNode = element.selectSingleNode("dsp", "http://schemas.microsoft.com/office/drawing/2008/diagram", "dsp:txBody");
				if (tinyNode != null)
				{
					textBody = new TextBody((TinyElement)(object)tinyNode);
				}
				return textBody;
			}

			[LineNumberTable(new byte[] { 160, 99, 118, 99, 142 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private Transform2D findTextTransform2D(TinyElement element)
			{
				// dsp:txXfrm is the placement of the text box, kept apart from the shape's own
				// a:xfrm, so text may sit at a different offset and size than the shape outline.
				TinyNode tinyNode = element.selectSingleNode("dsp", "http://schemas.microsoft.com/office/drawing/2008/diagram", "dsp:txXfrm");
				if (tinyNode != null)
				{
					return new Transform2D((TinyElement)(object)tinyNode);
				}
				return null;
			}

			[LineNumberTable(new byte[] { 82, 136, 174 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual PresetGeometry.PresetShape getPresetShape()
			{
				if (shapeProperties != null)
				{
					return shapeProperties.getPresetShape();
				}
				return null;
			}

			[LineNumberTable(new byte[] { 110, 104, 142 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual global::java.util.ArrayList getText()
			{
				if (textBody != null)
				{
					return textBody.getParagraphs();
				}
				return null;
			}

			public virtual Transform2D getTextTransform2D()
			{
				return textTransform2D;
			}

			[LineNumberTable(new byte[] { 124, 104, 142 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Outline getOutline()
			{
				if (shapeProperties != null)
				{
					return shapeProperties.getOutline();
				}
				return null;
			}

			[LineNumberTable(new byte[] { 160, 68, 104, 142 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual SolidFill getFill()
			{
				if (shapeProperties != null)
				{
					return shapeProperties.getFill();
				}
				return null;
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class ShapeProperties : global::java.lang.Object
		{
			private PresetGeometry presetGeometry;

			private Transform2D transform2D;

			private Outline outline;

			private SolidFill solidFill;

			[LineNumberTable(new byte[] { 160, 224, 136, 174 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual PresetGeometry.PresetShape getPresetShape()
			{
				if (presetGeometry != null)
				{
					return presetGeometry.getPresetShape();
				}
				return null;
			}

			[LineNumberTable(new byte[] { 160, 234, 104, 142 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Transform2D.Offset getOffset()
			{
				if (transform2D != null)
				{
					return transform2D.getOffset();
				}
				return null;
			}

			[LineNumberTable(new byte[] { 160, 242, 104, 142 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual Transform2D.Extents getExtents()
			{
				if (transform2D != null)
				{
					return transform2D.getExtents();
				}
				return null;
			}

			public virtual Outline getOutline()
			{
				return outline;
			}

			public virtual SolidFill getFill()
			{
				return solidFill;
			}

			[LineNumberTable(new byte[] { 160, 215, 136, 109, 109, 109, 109 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ShapeProperties(TinyElement element)
			{
				// All four lookups run against the same spPr element, and any missing child leaves
				// its field null, which the getters above pass on.
				presetGeometry = findPresetGeometry(element);
				transform2D = findTransform2D(element);
				outline = findOutline(element);
				solidFill = findSolidFill(element);
			}

			[LineNumberTable(new byte[] { 161, 3, 130, 118, 99, 172 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private PresetGeometry findPresetGeometry(TinyElement element)
			{
				PresetGeometry presetGeometry = null;
				TinyNode tinyNode = element.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:prstGeom");
				if (tinyNode != null)
				{
					presetGeometry = new PresetGeometry((TinyElement)(object)tinyNode);
				}
				return presetGeometry;
			}

			[LineNumberTable(new byte[] { 161, 15, 130, 118, 99, 172 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private Transform2D findTransform2D(TinyElement element)
			{
				Transform2D transform2D = null;
				TinyNode tinyNode = element.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:xfrm");
				if (tinyNode != null)
				{
					transform2D = new Transform2D((TinyElement)(object)tinyNode);
				}
				return transform2D;
			}

			[LineNumberTable(new byte[] { 161, 27, 118, 99, 142 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private Outline findOutline(TinyElement element)
			{
				TinyNode tinyNode = element.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ln");
				if (tinyNode != null)
				{
					return new Outline((TinyElement)(object)tinyNode);
				}
				return null;
			}

			[LineNumberTable(new byte[] { 161, 37, 118, 99, 142 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private SolidFill findSolidFill(TinyElement element)
			{
				TinyNode tinyNode = element.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill");
				if (tinyNode != null)
				{
					return new SolidFill((TinyElement)(object)tinyNode);
				}
				return null;
			}
		}

		/// <summary>
		/// Resolves an a:solidFill that names a theme scheme colour into an RgbColor; fills given
		/// in any other colour form keep the default colour.
		/// </summary>
		public class SolidFill : global::java.lang.Object
		{
			private RgbColor color;

			[LineNumberTable(new byte[] { 161, 83, 104, 171, 118, 102, 103, 112, 140, 103, 103, 116, 127, 15, 127, 15, 159, 15, 109, 109, 205, 109, 99, 110, 175 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public SolidFill(TinyElement element)
			{
				// Starts as opaque black, which is what callers see when there is no a:schemeClr,
				// no val attribute or no theme.
				color = new RgbColor();
				TinyNode tinyNode = element.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:schemeClr");
				if (tinyNode != null)
				{
					TinyElement tinyElement = (TinyElement)(object)tinyNode;
					string text = null;
					if (tinyElement.containsAttribute("val"))
					{
						text = tinyElement.getAttribute("val");
						// The theme comes from static state on DrawingMLGraphics, so the resulting
						// colour depends on which theme is set when this constructor runs, not
						// when the colour is later read.
						Theme theme = DrawingMLGraphics.getTheme();
						if (theme != null)
						{
							// The theme value is read as six hex digits RRGGBB; for example FF8000
							// yields red 255, green 128 and blue 0.
							string value = theme.getColorScheme().getColor(text).getValue();
							int red = global::java.lang.Integer.decode("0x" + global::java.lang.String.instancehelper_substring(value, 0, 2)).intValue();
							int green = global::java.lang.Integer.decode("0x" + global::java.lang.String.instancehelper_substring(value, 2, 4)).intValue();
							int blue = global::java.lang.Integer.decode("0x" + global::java.lang.String.instancehelper_substring(value, 4, 6)).intValue();
							color.setR(red);
							color.setG(green);
							color.setB(blue);
						}
					}
					// Alpha is read from an a:alpha child of a:schemeClr, and this runs even when
					// no theme colour was resolved, so a transparent black is possible.
					text = findColorValue("alpha", tinyElement);
					if (text != null)
					{
						// DrawingML alpha is in thousandths of a percent, so val 50000 becomes 50
						// here and setA then stores 50 * 255 / 100 = 127.
						int alphaPercent = global::java.lang.Integer.parseInt(text) / 1000;
						color.setA(alphaPercent);
					}
				}
			}

			[LineNumberTable(new byte[] { 161, 119, 127, 12, 99, 103, 109, 142 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private string findColorValue(string colorName, TinyElement element)
			{
				TinyNode tinyNode = element.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:" + colorName);
				if (tinyNode != null)
				{
					TinyElement tinyElement = (TinyElement)(object)tinyNode;
					if (tinyElement.containsAttribute("val"))
					{
						return tinyElement.getAttribute("val");
					}
				}
				return null;
			}

			public virtual RgbColor getColor()
			{
				return color;
			}
		}

		/// <summary>
		/// Holds the a:off and a:ext children of a transform element; either may be null if its
		/// child is missing.
		/// </summary>
		public class Transform2D : global::java.lang.Object
		{
			public class Offset : global::java.lang.Object
			{
				/// <summary>
				/// Coordinates are kept as raw attribute values, which DrawingML expresses in EMUs;
				/// nothing here converts them.
				/// </summary>
				private long x;

				private long y;

				public virtual long getX()
				{
					return x;
				}

				public virtual long getY()
				{
					return y;
				}

				[LineNumberTable(new byte[] { 161, 186, 136, 113, 113 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public Offset(TinyElement element)
				{
					// A missing x or y attribute becomes 0 instead of leaving the offset
					// incomplete.
					x = Transform2D.readAttributeAsLongOrZero(element, "x");
					y = Transform2D.readAttributeAsLongOrZero(element, "y");
				}
			}

			public class Extents : global::java.lang.Object
			{
				private long cx;

				private long cy;

				public virtual long getCx()
				{
					return cx;
				}

				public virtual long getCy()
				{
					return cy;
				}

				[LineNumberTable(new byte[] { 161, 212, 104, 103, 103 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public Extents(long cx, long cy)
				{
					this.cx = cx;
					this.cy = cy;
				}

				[LineNumberTable(new byte[] { 161, 206, 136, 113, 113 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public Extents(TinyElement element)
				{
					// Missing cx or cy attributes become 0, so a zero-sized extents is possible
					// and is not treated as absent.
					cx = Transform2D.readAttributeAsLongOrZero(element, "cx");
					cy = Transform2D.readAttributeAsLongOrZero(element, "cy");
				}
			}

			private Offset offset;

			private Extents extents;

			[LineNumberTable(new byte[] { 161, 143, 136, 109, 109 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Transform2D(TinyElement element)
			{
				offset = findOffset(element);
				extents = findExtents(element);
			}

			public virtual Offset getOffset()
			{
				return offset;
			}

			public virtual Extents getExtents()
			{
				return extents;
			}

			[LineNumberTable(new byte[] { 161, 136, 105, 143 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private static long getAttributeAsLongOrZero(TinyElement element, string attributeName)
			{
				if (element.containsAttribute(attributeName))
				{
					return global::java.lang.Long.parseLong(element.getAttribute(attributeName));
				}
				return 0L;
			}

			[LineNumberTable(new byte[] { 161, 159, 130, 118, 99, 172 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private Offset findOffset(TinyElement element)
			{
				Offset offset = null;
				// findOffset and findExtents search the same transform element, so a transform
				// with only a:ext still gets non-null extents but a null offset.
				TinyNode tinyNode = element.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:off");
				if (tinyNode != null)
				{
					offset = new Offset((TinyElement)(object)tinyNode);
				}
				return offset;
			}

			[LineNumberTable(new byte[] { 161, 171, 130, 118, 99, 172 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private Extents findExtents(TinyElement element)
			{
				Extents extents = null;
				TinyNode tinyNode = element.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:ext");
				if (tinyNode != null)
				{
					extents = new Extents((TinyElement)(object)tinyNode);
				}
				return extents;
			}

			[LineNumberTable(499)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic | Modifiers.Static)]
			internal static long readAttributeAsLongOrZero(TinyElement element, string attributeName)
			{
				return getAttributeAsLongOrZero(element, attributeName);
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class TextBody : global::java.lang.Object
		{
			private global::java.util.ArrayList paragraphs;

			[LineNumberTable(new byte[] { 160, 111, 104, 109 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public TextBody(TinyElement element)
			{
				paragraphs = findParagraphs(element);
			}

			public virtual global::java.util.ArrayList getParagraphs()
			{
				return paragraphs;
			}

			[LineNumberTable(new byte[] { 160, 120, 134, 118, 103, 104, 172, 137, 105, 130 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private global::java.util.ArrayList findParagraphs(TinyElement element)
			{
				global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
				TinyList tinyList = element.selectNodes("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:p");
				global::java.util.Iterator iterator = tinyList.iterator();
				while (iterator.hasNext())
				{
					TinyElement paragraph = (TinyElement)iterator.next();
					global::java.util.ArrayList textRuns = findTextRuns(paragraph);
					arrayList.add(textRuns);
				}
				return arrayList;
			}

			[LineNumberTable(new byte[] { 160, 138, 134, 118, 103, 107, 140, 103, 135, 119, 100, 105, 169, 119, 119, 184, 112, 133 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private global::java.util.ArrayList findTextRuns(TinyElement element)
			{
				global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
				TinyList tinyList = element.selectNodes("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:r");
				global::java.util.Iterator iterator = tinyList.iterator();
				while (iterator.hasNext())
				{
					TinyElement tinyElement = (TinyElement)iterator.next();
					string text = "";
					// The default 1200 is used when a:rPr or its sz attribute is missing;
					// DrawingML sz is in hundredths of a point, so this means 12 point.
					int fontSize = 1200;
					TinyNode tinyNode = tinyElement.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:t");
					if (tinyNode != null)
					{
						TinyElement textElement = (TinyElement)(object)tinyNode;
						text = textElement.getText();
					}
					tinyNode = tinyElement.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:rPr");
					if (tinyNode != null && ((TinyElement)(object)tinyNode).containsAttribute("sz"))
					{
						// A non-numeric sz makes Integer.parseInt throw and aborts the whole
						// Drawing construction.
						fontSize = global::java.lang.Integer.parseInt(((TinyElement)(object)tinyNode).getAttribute("sz"));
					}
					arrayList.add(new TextRun(fontSize, text));
				}
				return arrayList;
			}

			[LineNumberTable(new byte[] { 160, 170, 134, 118, 103, 104, 140, 119, 100, 105, 137, 137, 130 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private string extractText(TinyElement element)
			{
				// Concatenates the a:t text of every run with no separator, so runs "Hel" and "lo"
				// give "Hello".
				global::java.lang.StringBuffer stringBuffer = new global::java.lang.StringBuffer();
				TinyList tinyList = element.selectNodes("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:r");
				global::java.util.Iterator iterator = tinyList.iterator();
				while (iterator.hasNext())
				{
					TinyElement tinyElement = (TinyElement)iterator.next();
					TinyNode tinyNode = tinyElement.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:t");
					if (tinyNode != null)
					{
						TinyElement textElement = (TinyElement)(object)tinyNode;
						string text = textElement.getText();
						stringBuffer.append(text);
					}
				}
				return stringBuffer.toString();
			}
		}

		/// <summary>
		/// Immutable pair of a font size in the raw sz unit and the run's text.
		/// </summary>
		public class TextRun : global::java.lang.Object
		{
			private int sz;

			private string text;

			[LineNumberTable(new byte[] { 160, 194, 104, 103, 103 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public TextRun(int sz, string text)
			{
				this.sz = sz;
				this.text = text;
			}

			public virtual int getSize()
			{
				return sz;
			}

			public virtual string getText()
			{
				return text;
			}
		}

		/// <summary>
		/// Reads an a:ln element: its w attribute as the line width and its own a:solidFill as the
		/// line colour.
		/// </summary>
		public class Outline : global::java.lang.Object
		{
			private long lineWidth;

			private SolidFill solidFill;

			[LineNumberTable(new byte[] { 161, 71, 118, 99, 142 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private SolidFill findSolidFill(TinyElement element)
			{
				TinyNode tinyNode = element.selectSingleNode("a", "http://schemas.openxmlformats.org/drawingml/2006/main", "a:solidFill");
				if (tinyNode != null)
				{
					return new SolidFill((TinyElement)(object)tinyNode);
				}
				return null;
			}

			[LineNumberTable(new byte[] { 161, 51, 104, 136, 109, 182, 109 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Outline(TinyElement element)
			{
				// Width stays 0 when w is absent; a present w goes through Long.parseLong and
				// throws if it is not numeric.
				lineWidth = 0L;
				if (element.containsAttribute("w"))
				{
					lineWidth = global::java.lang.Long.parseLong(element.getAttribute("w"));
				}
				// This fill is separate from the shape's own fill, so a shape can have a line
				// colour but no fill or the reverse.
				solidFill = findSolidFill(element);
			}

			public virtual long getLineWidth()
			{
				return lineWidth;
			}

			public virtual SolidFill getFill()
			{
				return solidFill;
			}
		}

		/// <summary>
		/// Maps the prst attribute of a:prstGeom onto a small set of marker classes that callers
		/// tell apart by type.
		/// </summary>
		public class PresetGeometry : global::java.lang.Object
		{
			public class RectangleShape : PresetShape
			{
				[LineNumberTable(628)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public RectangleShape()
				{
				}
			}

			public class EllipseShape : PresetShape
			{
				[LineNumberTable(631)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public EllipseShape()
				{
				}
			}

			public class PresetShape : global::java.lang.Object
			{
				[LineNumberTable(625)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public PresetShape()
				{
				}
			}

			private PresetShape presetShape;

			[LineNumberTable(new byte[] { 161, 241, 130, 109, 140, 109, 104, 109, 166 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private PresetShape findPresetShape(TinyElement element)
			{
				PresetShape presetShape = null;
				if (element.containsAttribute("prst"))
				{
					string value = element.getAttribute("prst");
					if (global::java.lang.String.instancehelper_equals(value, "rect"))
					{
						presetShape = new RectangleShape();
					}
					else if (global::java.lang.String.instancehelper_equals(value, "ellipse"))
					{
						presetShape = new EllipseShape();
					}
				}
				return presetShape;
			}

			[LineNumberTable(new byte[] { 161, 231, 136, 109 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public PresetGeometry(TinyElement element)
			{
				presetShape = findPresetShape(element);
			}

			public virtual PresetShape getPresetShape()
			{
				return presetShape;
			}
		}

		/// <summary>
		/// Colour with channels in the 0 to 255 range as set by SolidFill; the setters do not
		/// clamp, so out-of-range input is stored as given.
		/// </summary>
		public class RgbColor : global::java.lang.Object
		{
			internal int r;

			internal int g;

			internal int b;

			internal int a;

			[LineNumberTable(new byte[] { 162, 12, 104, 125, 107 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public RgbColor()
			{
				// Defaults to opaque black so a fill without a resolvable colour still draws.
				r = g = b = 0;
				a = 255;
			}

			public virtual int getR()
			{
				return r;
			}

			public virtual int getG()
			{
				return g;
			}

			public virtual int getB()
			{
				return b;
			}

			public virtual int getA()
			{
				return a;
			}

			public virtual void setR(int value)
			{
				r = value;
			}

			public virtual void setG(int value)
			{
				g = value;
			}

			public virtual void setB(int value)
			{
				b = value;
			}

			/// <summary>
			/// Takes a percentage rather than a channel value and scales it with integer division,
			/// so 100 gives 255, 50 gives 127 and 0 gives 0.
			/// </summary>
			public virtual void setA(int percent)
			{
				a = percent * 255 / 100;
			}
		}

		/// <summary>
		/// Stays null when the root is not dsp:drawing or no dsp:spTree is found, which makes
		/// getShapes and getExtents return null.
		/// </summary>
		private ShapeTree shapeTree;

		[LineNumberTable(new byte[] { 23, 118, 99, 142 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ShapeTree findShapeTree(TinyElement element)
		{
			TinyNode tinyNode = element.selectSingleNode("dsp", "http://schemas.microsoft.com/office/drawing/2008/diagram", "dsp:spTree");
			if (tinyNode != null)
			{
				return new ShapeTree((TinyElement)(object)tinyNode);
			}
			return shapeTree;
		}

		[LineNumberTable(new byte[] { 15, 104, 142 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object[] getShapes()
		{
			if (shapeTree != null)
			{
				return shapeTree.getShapes();
			}
			return null;
		}

		[Throws(new string[] { "net.obteren.env.xml.TinyException" })]
		[LineNumberTable(new byte[] { 159, 155, 104, 113, 135, 114, 141 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Drawing(string xml)
		{
			// String.getBytes without a charset uses the platform default encoding, so characters
			// outside it may not survive the round trip into the parser.
			TinyDocument document = TinyDocument.load(new global::java.io.ByteArrayInputStream(global::java.lang.String.instancehelper_getBytes(xml)));
			TinyElement root = document.getRootElement();
			// The check compares the qualified name, so it depends on the document using the dsp
			// prefix, not only on the namespace.
			if (global::java.lang.String.instancehelper_equals(root.getQualifiedName(), "dsp:drawing"))
			{
				shapeTree = findShapeTree(root);
			}
		}

		[LineNumberTable(new byte[] { 159, 167, 140, 140, 104, 109, 140, 105, 137, 110, 105, 108, 101, 131, 101, 163, 105, 108, 101, 131, 101, 227, 42, 235, 92, 101, 133 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Transform2D.Extents getExtents()
		{
			long minX = long.MaxValue;
			long minY = long.MaxValue;
			long maxX = long.MinValue;
			long maxY = long.MinValue;
			object[] shapes = getShapes();
			if (shapes == null)
			{
				return null;
			}
			for (int i = 0; i < shapes.Length; i++)
			{
				Shape shape = (Shape)shapes[i];
				Transform2D.Offset offset = shape.getOffset();
				Transform2D.Extents extents = shape.getExtents();
				// Shapes lacking either transform part are skipped entirely and do not affect any
				// of the four bounds.
				if (offset != null && extents != null)
				{
					long x = offset.getX();
					// The right edge is offset plus width, so a shape at x 100 with cx 50 reaches
					// 150, and maxX becomes 150 if no shape extends further.
					long right = x + extents.getCx();
					if (minX > x)
					{
						minX = x;
					}
					if (maxX < right)
					{
						maxX = right;
					}
					long y = offset.getY();
					long bottom = y + extents.getCy();
					if (minY > y)
					{
						minY = y;
					}
					if (maxY < bottom)
					{
						maxY = bottom;
					}
				}
			}
			long cx = minX + maxX;
			long cy = minY + maxY;
			return new Transform2D.Extents(cx, cy);
		}
	}
}
