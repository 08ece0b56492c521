/*
 * Captures a picture's spPr subtree and, when it closes, sets the current picture's position,
 * size, crop and scaling. startElement opens an XML fragment and switches child handling to the
 * spPr map; endElement closes the fragment, stores it on the current shape, and finds the
 * transform on the shape or else on the matching layout or master placeholder. Crop and stretch
 * rectangles go from parts of 100000 to twips through adjustPctRectangle, and pixel size and scale
 * are then derived from the stored image data.
 */
using System;

using IKVM.Attributes;
using net.obteren.env.xml;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.env.image;


namespace net.obteren.format.pptx
{
using Convert = net.obteren.util.Convert;

/// <summary>
/// pic:spPr Control. 
/// </summary>
[SourceFile("PptxControl.java")]
internal class picSpPrControl : PptxControl
{
	/// <summary>
	/// The shown width covers what the edges leave, so the full width is width / (1 - left/100000 -
	/// right/100000): width 8000 with left and right 10000 gives 10000, and each edge becomes 1000
	/// twips. Null or unset rectangles return unchanged; null edges count as 0 and stay null.
	/// </summary>
	private EdgeProperty adjustPctRectangle(ElementPict picOn, EdgeProperty field)
	{
		if (field == null || !field.isSet())
			return field;
		
		java.lang.Integer left = field.left;
		java.lang.Integer top = field.top;
		java.lang.Integer right = field.right;
		java.lang.Integer bottom = field.bottom;
		
		// f2i truncates the full size to an integer before it is kept as a float.
		float width = IKVM.Runtime.ByteCodeHelper.f2i((picOn.getWidth() / (float) (1.0f - ((left == null ? 0 : left.intValue()) / 100000.0f) - ((right == null ? 0 : right.intValue()) / 100000.0f))));
		float height = IKVM.Runtime.ByteCodeHelper.f2i((picOn.getHeight() / (float) (1.0f - ((top == null ? 0 : top.intValue()) / 100000.0f) - ((bottom == null ? 0 : bottom.intValue()) / 100000.0f))));
		
		if (left != null)
			left = java.lang.Integer.valueOf(IKVM.Runtime.ByteCodeHelper.f2i((Convert.roundDirectionally((left.intValue() * width) / 100000.0f))));
		if (right != null)
			right = java.lang.Integer.valueOf(IKVM.Runtime.ByteCodeHelper.f2i((Convert.roundDirectionally((right.intValue() * width) / 100000.0f))));
		
		if (top != null)
			top = java.lang.Integer.valueOf(IKVM.Runtime.ByteCodeHelper.f2i((Convert.roundDirectionally((top.intValue() * height) / 100000.0f))));
		if (bottom != null)
			bottom = java.lang.Integer.valueOf(IKVM.Runtime.ByteCodeHelper.f2i((Convert.roundDirectionally((bottom.intValue() * height) / 100000.0f))));
		
		return new EdgeProperty(left, top, right, bottom);
	}
	
	internal override void  startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
	{
		startFragment(parser);
		parser.setProcessControl(PptxParser.ppt_spPrMap);
	}
	
	internal override void  endElement(PptxParser parser, string name)
	{
		TinyDocument frag = endFragment(parser);
		
		parser.shapeOn.setNdSpPr(frag.getRootElement());
		
		TinyElement ndShapeProps = parser.shapeOn.getNdXfrm();
		// With no xfrm of its own the picture takes one from the placeholder of the same type and
		// index, first on the slide's layout, then on that layout's master; this path casts the
		// shape to Picture and placeholders to TextBox.
		if (ndShapeProps == null)
		{
			string relLayout = parser.getRelLayoutOn(parser.slideNormalOn);
			Picture pic = (Picture) parser.shapeOn;
			string phType = pic.getPHtype();
			string idx = pic.getPHidx();
			SlideLayout layout = parser.presentationOn.getLayout(relLayout);
			TextBox ph = (TextBox) layout.getPlaceholder(phType, idx);
			if (ph != null)
				ndShapeProps = ph.getNdXfrm();
			if (ndShapeProps == null)
			{
				SlideMaster master = parser.presentationOn.getMaster(layout.getMasterName());
				ph = (TextBox) master.getPlaceholder(phType, idx);
				if (ph != null)
					ndShapeProps = ph.getNdXfrm();
			}
		}

		// The position comes from an xfrm on the shape or a placeholder; if none was found,
		// ndShapeProps is null here and the picture keeps its default position.
		TinyElement offsetNode = ndShapeProps == null ? null : (TinyElement) ndShapeProps.selectSingleNode(pptxNamespaces, "/a:xfrm/a:off");
		if (offsetNode != null)
		{
			int x = java.lang.Integer.parseInt(offsetNode.getAttribute("x"));
			int y = java.lang.Integer.parseInt(offsetNode.getAttribute("y"));
			
			// Offsets are EMUs in the XML and are stored as twips.
			parser.pictOn.left = java.lang.Integer.valueOf(net.obteren.util.Convert.emuToTwips(x));
			parser.pictOn.top = java.lang.Integer.valueOf(net.obteren.util.Convert.emuToTwips(y));
		}
		
		TinyElement extNode = ndShapeProps == null ? null : (TinyElement) ndShapeProps.selectSingleNode(pptxNamespaces, "/a:xfrm/a:ext");
		if (extNode != null)
		{
			int x = java.lang.Integer.parseInt(extNode.getAttribute("cx"));
			int y = java.lang.Integer.parseInt(extNode.getAttribute("cy"));
			// Each extent is clamped to at least 1 twip.
			parser.pictOn.setExtent(new ExtentProperty(java.lang.Integer.valueOf(System.Math.Max(net.obteren.util.Convert.emuToTwips(x), 1)) , java.lang.Integer.valueOf(System.Math.Max(net.obteren.util.Convert.emuToTwips(y), 1))));
		}
		parser.pictOn.msoWrap = new WrapProperty(110);
		parser.pictOn.positionHorizontalRelative = new HorzPositionRelativeProperty(2);
		parser.pictOn.positionVerticalRelative = new VertPositionRelativeProperty(2);
		parser.pictOn.setPadding(java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0));
		parser.pictOn.setShapeTreeElement(parser.shapeOn);
		
		// Must follow the extent step, since adjustPctRectangle reads the picture's width and
		// height.
		if (parser.pictOn.getCrop() != null)
			parser.pictOn.setCrop(this.adjustPctRectangle(parser.pictOn, parser.pictOn.getCrop()));
		
		if (parser.pictOn.getStretch().getFillRect() != null)
		{
			net.obteren.env.TRAP.trap();
			EdgeProperty fillRect = this.adjustPctRectangle(parser.pictOn, parser.pictOn.getStretch().getFillRect());
			parser.pictOn.setStretch(new ElementPict.ElementStretch(fillRect));
		}

		parser.pictOn.setSpTree(parser.shapeTreeOn);

		try
		{
			net.obteren.util.ImageInfo info = null;

            DocHeader.PictData pict = parser.doc.getHeader().getPicture(parser.pictOn.getImageIndex());
			// For these types no bitmap header is read: pixels come from twips at defaultDPI with
			// +720 rounding, so 2160 twips at 96 DPI gives 144, and the method returns without
			// setting scales.
			if ((pict.getBitmapType() == net.obteren.format.htm.HtmlImage.BITMAP_EMZ) || pict.getBitmapType() == net.obteren.format.htm.HtmlImage.BITMAP_WMZ || pict.getBitmapType() == net.obteren.format.htm.HtmlImage.RENDER_SVG)
			{
				parser.pictOn.setPixelWidth((parser.pictOn.getWidth() * parser.defaultDPI + 720) / 1440);
				parser.pictOn.setPixelHeight((parser.pictOn.getHeight() * parser.defaultDPI + 720) / 1440);
				return;
			}
			info = ImageHandler.readBitmapHeader(parser.doc.getHeader().getPicture(parser.pictOn.getImageIndex()).getData(), pict.getBitmapType(), parser.defaultDPI, parser.defaultDPI);
			
			parser.pictOn.setPixelWidth(info.getSizeX());
			parser.pictOn.setPixelHeight(info.getSizeY());
			
			// A missing crop is set to zeros so the sums below can read all four edges.
			if (parser.pictOn.getCrop() == null)
				parser.pictOn.setCrop(java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0));
			int tw = parser.pictOn.getWidth() + parser.pictOn.getCrop().getLeft() + parser.pictOn.getCrop().getRight();
			// Scale is the full twip width in inches times the image DPI (defaultDPI when the
			// header gives -1) over its pixel width: 1440 twips at 96 DPI over 192 pixels gives
			// 0.5.
			float scale_x = (float) ((tw / 1440.0f) * (info.getDpiX() != -1 ? info.getDpiX() : parser.defaultDPI) / info.getSizeX() );
			parser.pictOn.setxScale(scale_x);
			
			int th = parser.pictOn.getHeight() + parser.pictOn.getCrop().getTop() + parser.pictOn.getCrop().getBottom();
			float scale_y = (float) ((th / 1440.0f) * (info.getDpiY() != -1 ? info.getDpiY() : parser.defaultDPI) / info.getSizeY());
			parser.pictOn.setyScale(scale_y);
		}
		catch (java.io.IOException e)
		{
            // Read errors are rethrown as a parse error carrying the element path and count.
            throw new TemplateParseException(e, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.numElements);
        }
	}
}
}
