/*
 * Builds a document text box from an a:txBody element. startElement opens an XML fragment and
 * creates an ElementTextbox with no border. It pushes a position whose body is the text box body,
 * so that content parsed inside lands in the text box, and outside PPT report processing it places
 * the slide's pictures in the root body. endElement closes the fragment and stores it on the text
 * box. It then takes position, rotation, anchor, insets, border and fill from the shape, using the
 * layout or master placeholder when the shape has no transform of its own. Finally it pops the
 * position, adds the text box to the slide, and clears parser.textboxOn.
 */
using System.Runtime.CompilerServices;
using net.obteren.format;
using net.obteren.env.xml;
using net.obteren.document;
using net.obteren.document.element.word;
using net.obteren.document.element;
using net.obteren;
using IKVM.Attributes;
using net.obteren.util;
using System.Resources;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// This is called when the <a:txBody> is found.
	/// </summary>
	[SourceFile("PptxControl.java")]
	internal class txBodyControl : PptxControl
	{

		/// <summary>
		/// Creates a new instance of txBodyControl  
		/// </summary>
		[LineNumberTable(3388), MethodImpl(MethodImplOptions.NoInlining)]
		internal txBodyControl()
		{
		}

		[LineNumberTable(new byte[] {172, 204, 135, 203, 147, 108, 182, 120, 108, 126, 104, 108, 108, 105, 103, 159, 5, 197, 135, 109}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override void startElement(PptxParser parser, string elemName, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			startFragment(parser);
			parser.textboxOn = new ElementTextbox();
			parser.textboxOn.border = new Border(Border.NONE, 0, null);
			// This pushPos is balanced by popPos in endElement; between the two, posOn().bodyOn
			// points at the text box body.
			parser.pushPos(parser.posOn());
			parser.posOn().bodyOn = parser.textboxOn.getElementBody();
			// Outside PPT report processing, pictures from the slide's shape tree go into the root
			// body once, ahead of the text, at increasing indexes.
			if (parser.proc == null || !parser.proc.isReportTypePpt())
			{
				ShapeTree shapetree = parser.slideBaseOn.getRootShapeTree();
				java.util.Iterator shapeIterator = shapetree.getShapes().iterator();
				while (shapeIterator.hasNext())
				{
					object shape = shapeIterator.next();
					if (shape is Picture)
					{
						ElementPict elementpict = ((Picture)shape).getContainerPict();
						elementpict.setShapeTreeElement((Picture)shape);
						ListBody _ListBody = parser.rootBody();
						// A picture already in the root body after the current slide's section, from
						// an earlier text body or as the slide's own picture, is not inserted again.
						int k = _ListBody.size() - 1;
						// The backward scan stops at this picture or at the current section,
						// whichever comes first. For example, with a root body of [sect, pic,
						// para], scanning for pic stops at index 1 and the picture is skipped.
						while (k >= 0 && _ListBody.get(k) != elementpict && _ListBody.get(k) != parser.sectOn)
						{
							k--;
						}
						if (k >= 0 && _ListBody.get(k) == elementpict)
						{
							continue;
						}
						// -1 means no insertion point yet. The index then starts at 0 and grows
						// after each insert, so two new pictures go to indexes 0 and 1 in
						// shape-tree order.
						if (parser.pictInsertInd == -1)
						{
							parser.pictInsertInd = 0;
						}
						_ListBody.add(parser.pictInsertInd++, elementpict);
					}
				}
			}
			parser.usePicZLevel = false;
			parser.setProcessControl(PptxParser.ppt_txBodyMap);
		}

		[LineNumberTable(new byte[] {172, 236, 104, 135, 172, 108, 214, 109, 120, 127, 4, 100, 138, 135, 99, 147, 127, 5, 100, 232, 69, 99, 99, 99, 99, 103, 102, 119, 115, 115, 119, 115, 147, 141, 110, 200, 127, 2, 200, 127, 2, 127, 2, 127, 2, 127, 2, 238, 71, 172, 99, 99, 183, 103, 127, 5, 127, 4, 138, 127, 11, 223, 5, 99, 105, 100, 103, 109, 141, 255, 4, 69, 145, 159, 5, 102, 109, 153, 156, 145, 103}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override void endElement(PptxParser parser, string elemName)
		{
			TinyDocument tinydocument = endFragment(parser);
			TinyElement tinyelement = tinydocument.getRootElement();
			parser.textboxOn.setTxBody(tinyelement);
			TinyElement tinyelement2 = parser.shapeOn.getNdXfrm();
			// A placeholder with no a:xfrm of its own inherits one: first from the matching layout
			// placeholder on a normal slide, then from the master placeholder.
			if (tinyelement2 == null && parser.shapeOn.isPlaceholder())
			{
				SlideLayout slidelayout;
				if (parser.slideBaseOn is SlideNormal)
				{
					slidelayout = parser.presentationOn.getLayout(parser.getRelLayoutOn(parser.slideNormalOn));
					TextBox textbox = (TextBox)slidelayout.getPlaceholder(parser.shapeOn.getPHtype(), parser.shapeOn.getPHidx());
					if (textbox != null)
					{
						tinyelement2 = textbox.getNdXfrm();
					}
				}
				else
				{
					// When the slide being parsed is not a normal slide, the current layout is
					// used and only the master is searched.
					slidelayout = parser.slideLayoutOn;
				}
				if (tinyelement2 == null)
				{
					SlideMaster slidemaster = parser.presentationOn.getMaster(slidelayout.getMasterName());
					TextBox textbox = (TextBox)slidemaster.getPlaceholder(parser.shapeOn.getPHtype(), parser.shapeOn.getPHidx());
					if (textbox != null)
					{
						tinyelement2 = textbox.getNdXfrm();
					}
				}
			}
			// Without any transform, position and size stay 0 and the rotation is "0".
			int x = 0;
			int y = 0;
			int width = 0;
			int height = 0;
			string val = "0";
			if (tinyelement2 != null)
			{
				TinyElement offElement = (TinyElement)tinyelement2.selectSingleNode(PptxControl.pptxNamespaces, "./a:off");
				// Integer.parseInt throws NumberFormatException if an offset or extent attribute
				// is missing or not a whole number.
				x = java.lang.Integer.parseInt(offElement.getAttribute("x"));
				y = java.lang.Integer.parseInt(offElement.getAttribute("y"));
				TinyElement extElement = (TinyElement)tinyelement2.selectSingleNode(PptxControl.pptxNamespaces, "./a:ext");
				width = java.lang.Integer.parseInt(extElement.getAttribute("cx"));
				height = java.lang.Integer.parseInt(extElement.getAttribute("cy"));
				val = tinyelement2.getAttribute("rot");
			}
			parser.setTextboxPosition(x, y, width, height);
			parser.setTBoxRotation(val);
			// The anchor of a:bodyPr sets the vertical justification.
			string val2 = ((TinyElement)tinyelement.selectSingleNode(PptxControl.pptxNamespaces, "./a:bodyPr")).getAttribute("anchor");
			parser.setTBoxJustification(val2);
			val2 = ((TinyElement)tinyelement.selectSingleNode(PptxControl.pptxNamespaces, "./a:bodyPr")).getAttribute("bIns");
			string rightInset = ((TinyElement)tinyelement.selectSingleNode(PptxControl.pptxNamespaces, "./a:bodyPr")).getAttribute("rIns");
			string val4 = ((TinyElement)tinyelement.selectSingleNode(PptxControl.pptxNamespaces, "./a:bodyPr")).getAttribute("lIns");
			string topInset = ((TinyElement)tinyelement.selectSingleNode(PptxControl.pptxNamespaces, "./a:bodyPr")).getAttribute("tIns");
			// The insets are passed in bottom, right, left, top order.
			parser.setTBoxInset(val2, rightInset, val4, topInset);
			tinyelement2 = parser.shapeOn.getNdSpPr();
			TinyElement lineElement = null;
			if (tinyelement2 != null)
			{
				lineElement = (TinyElement)tinyelement2.selectSingleNode(PptxControl.pptxNamespaces, "./a:ln");
			}
			if (lineElement != null)
			{
				int lineWidth;
				if (lineElement.containsAttribute("w"))
				{
					// A line with no w attribute gets width 0.
					lineWidth = java.lang.Integer.parseInt(lineElement.getAttribute("w"));
				}
				else
				{
					lineWidth = 0;
				}
				// val4 is reused here because its left inset has already been passed on; a missing
				// cmpd becomes an empty string.
				val4 = lineElement.containsAttribute("cmpd") ? lineElement.getAttribute("cmpd") : "";
				int compoundType = parser.borderTypeFromST_CompoundLine(val4);
				// The two overrides set first the width converted by Convert.emuToTwips and then
				// the compound line type, keeping the border's other fields.
				parser.textboxOn.border = parser.textboxOn.border.dupWithOverrides(null, java.lang.Integer.valueOf(Convert.emuToTwips(lineWidth)), null);
				parser.textboxOn.border = parser.textboxOn.border.dupWithOverrides(java.lang.Integer.valueOf(compoundType), null, null);
			}
			if (tinyelement2 != null)
			{
				RgbColor rgbColor = parser.getColorFromElement(tinyelement2);
				if (rgbColor != null)
				{
					Background background = new Background();
					// Starting from the section background keeps its other settings, and only the
					// colour is overridden.
					if (parser.sectOn.background != null)
					{
						background = parser.sectOn.background;
					}
					parser.textboxOn.background = background.dupWithOverrides(null, new ColorProperty(rgbColor), null, null, java.lang.Integer.valueOf(0), null);
				}
			}
			parser.textboxOn.setSpTree(parser.shapeTreeOn);
			// The z index is post-incremented, so with zLevel 3 this box gets 3 and the next one
			// gets 4.
			int zIndex = parser.zLevel;
			parser.zLevel = zIndex + 1;
			parser.textboxOn.setZIndex(zIndex);
			// The position is popped before the add, so posOn() is again the body outside the text
			// box. On non-normal slides the box goes instead to the static content body.
			parser.popPos();
			if (parser.slideBaseOn is SlideNormal)
			{
				parser.posOn().bodyOn.add(parser.textboxOn);
			}
			else
			{
				((SlideWithPH)parser.slideBaseOn).getStaticContentBody().add(parser.textboxOn);
			}
			parser.textboxOn.setShapeTreeElement(parser.shapeOn);
			// Cleared so that later elements are not written into a finished text box.
			parser.textboxOn = null;
		}
	}

}
