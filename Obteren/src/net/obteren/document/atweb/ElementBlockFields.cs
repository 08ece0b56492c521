/*
 * Extends absolute position data with block layout: extent, effect extent and margin edges,
 * z-order, rotation, visibility, percentage and relative sizing, border, background, anchor cells,
 * preset geometry XML and a shape.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using net.obteren.document.element.drawing;
using net.obteren.format.pptx;
using net.obteren.util.xml;

namespace net.obteren.document.atweb
{
	public abstract class ElementBlockFields : ElementAbsPositionFields
	{
		public ExtentProperty extent;
		public EdgeProperty effectExtent;
		/// <summary>
		/// zIndex is a boxed Long, wider than the Integer fields around it, so z-order values
		/// beyond the int range fit.
		/// </summary>
		public Long zIndex;
		public EdgeProperty margin;
		public BlockPositionProperty position;
		public IntProperty rotation;
		public BoolProperty layoutInCell;
		public StringProperty gfxdata;
		public BoolProperty visible;
		public IntProperty widthPercent;
		public IntProperty heightPercent;
		public WidthRelativeProperty widthRelative;
		public HeightRelativeProperty heightRelative;
		public IntProperty leftPercent;
		public IntProperty topPercent;
		public Border border;
		public Background background;
		public IntProperty anchorCellX;
		public IntProperty anchorCellY;
		/// <summary>
		/// xDisplayCopy and yDisplayCopy are bare Integers, unlike the IntProperty fields above
		/// them.
		/// </summary>
		public Integer xDisplayCopy;
		public Integer yDisplayCopy;
		public XmlElement prstGeom;
		public ShapeBase shapeOrPic;
	}
}
