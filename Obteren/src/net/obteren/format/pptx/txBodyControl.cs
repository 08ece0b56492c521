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
		internal override void startElement(PptxParser PptxParser_Renamed, string elemName, OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			// Starts capturing the raw txBody XML, which endElement reads back as the text body.
			startFragment(PptxParser_Renamed);
			PptxParser_Renamed.textboxOn = new ElementTextbox();
			PptxParser_Renamed.textboxOn.border = new Border(0, 0, null);
			// Saves the current position so that endElement's popPos restores the outer body after
			// the textbox body was made current.
			PptxParser_Renamed.pushPos(PptxParser_Renamed.posOn());
			PptxParser_Renamed.posOn().bodyOn = PptxParser_Renamed.textboxOn.getElementBody();
			// Outside PPT report processing, pictures from the slide's shape tree go into the root
			// body once, ahead of the text, at increasing indexes.
			if (PptxParser_Renamed.proc == null || !PptxParser_Renamed.proc.isReportTypePpt())
			{
				ShapeTree shapetree = PptxParser_Renamed.slideBaseOn.getRootShapeTree();
				java.util.Iterator shapeIterator = shapetree.getShapes().iterator();
				while (shapeIterator.hasNext())
				{
					object shape = shapeIterator.next();
					if (shape is Picture)
					{
						ElementPict elementpict = ((Picture)shape).getContainerPict();
						elementpict.setShapeTreeElement((Picture)shape);
						ListBody _ListBody = PptxParser_Renamed.rootBody();
						// A picture already in the root body after the current slide's section, from
						// an earlier text body or as the slide's own picture, is not inserted again.
						int k = _ListBody.size() - 1;
						while (k >= 0 && _ListBody.get(k) != elementpict && _ListBody.get(k) != PptxParser_Renamed.sectOn)
						{
							k--;
						}
						if (k >= 0 && _ListBody.get(k) == elementpict)
						{
							continue;
						}
						// An index of -1 means no picture has been inserted yet, so insertion
						// starts at the front of the root body.
						if (PptxParser_Renamed.pictInsertInd == -1)
						{
							PptxParser_Renamed.pictInsertInd = 0;
						}
						_ListBody.add(PptxParser_Renamed.pictInsertInd++, elementpict);
					}
				}
			}
			PptxParser_Renamed.usePicZLevel = false;
			PptxParser_Renamed.setProcessControl(PptxParser.ppt_txBodyMap);
		}

		/// <summary>
		/// Ends the txBody: sets the position, rotation, anchor, insets, line border and fill, then
		/// adds the textbox to the slide body.
		/// </summary>
		[LineNumberTable(new byte[] {172, 236, 104, 135, 172, 108, 214, 109, 120, 127, 4, 100, 138, 135, 99, 147, 127, 5, 100, 232, 69, 99, 99, 99, 99, 103, 102, 119, 115, 115, 119, 115, 147, 141, 110, 200, 127, 2, 200, 127, 2, 127, 2, 127, 2, 127, 2, 238, 71, 172, 99, 99, 183, 103, 127, 5, 127, 4, 138, 127, 11, 223, 5, 99, 105, 100, 103, 109, 141, 255, 4, 69, 145, 159, 5, 102, 109, 153, 156, 145, 103}), MethodImpl(MethodImplOptions.NoInlining)]
		internal override void endElement(PptxParser PptxParser_Renamed, string elemName)
		{
			TinyDocument tinydocument = endFragment(PptxParser_Renamed);
			TinyElement tinyelement = tinydocument.getRootElement();
			PptxParser_Renamed.textboxOn.setTxBody(tinyelement);
			TinyElement tinyelement2 = PptxParser_Renamed.shapeOn.getNdXfrm();
			// A placeholder with no own transform takes its transform from the matching layout
			// placeholder, or failing that from the master placeholder.
			if (tinyelement2 == null && PptxParser_Renamed.shapeOn.isPlaceholder())
			{
				SlideLayout slidelayout;
				if (PptxParser_Renamed.slideBaseOn is SlideNormal)
				{
					slidelayout = PptxParser_Renamed.presentationOn.getLayout(PptxParser_Renamed.getRelLayoutOn(PptxParser_Renamed.slideNormalOn));
					TextBox textbox = (TextBox)slidelayout.getPlaceholder(PptxParser_Renamed.shapeOn.getPHtype(), PptxParser_Renamed.shapeOn.getPHidx());
					if (textbox != null)
					{
						tinyelement2 = textbox.getNdXfrm();
					}
				}
				else
				{
					// On a layout, or any slide that is not a normal slide, the master lookup goes
					// straight to the current layout.
					slidelayout = PptxParser_Renamed.slideLayoutOn;
				}
				if (tinyelement2 == null)
				{
					SlideMaster slidemaster = PptxParser_Renamed.presentationOn.getMaster(slidelayout.getMasterName());
					TextBox textbox = (TextBox)slidemaster.getPlaceholder(PptxParser_Renamed.shapeOn.getPHtype(), PptxParser_Renamed.shapeOn.getPHidx());
					if (textbox != null)
					{
						tinyelement2 = textbox.getNdXfrm();
					}
				}
			}
			// With no transform anywhere, the textbox gets position 0,0, size 0 and rotation "0".
			int x = 0;
			int y = 0;
			int width = 0;
			int height = 0;
			string val = "0";
			if (tinyelement2 != null)
			{
				// This assumes an xfrm always has a:off and a:ext children; parseInt throws if x,
				// y, cx or cy is missing.
				TinyElement offElement = (TinyElement)tinyelement2.selectSingleNode(PptxControl.pptxNamespaces, "./a:off");
				x = java.lang.Integer.parseInt(offElement.getAttribute("x"));
				y = java.lang.Integer.parseInt(offElement.getAttribute("y"));
				TinyElement extElement = (TinyElement)tinyelement2.selectSingleNode(PptxControl.pptxNamespaces, "./a:ext");
				width = java.lang.Integer.parseInt(extElement.getAttribute("cx"));
				height = java.lang.Integer.parseInt(extElement.getAttribute("cy"));
				val = tinyelement2.getAttribute("rot");
			}
			PptxParser_Renamed.setTextboxPosition(x, y, width, height);
			PptxParser_Renamed.setTBoxRotation(val);
			string val2 = ((TinyElement)tinyelement.selectSingleNode(PptxControl.pptxNamespaces, "./a:bodyPr")).getAttribute("anchor");
			PptxParser_Renamed.setTBoxJustification(val2);
			val2 = ((TinyElement)tinyelement.selectSingleNode(PptxControl.pptxNamespaces, "./a:bodyPr")).getAttribute("bIns");
			string rightInset = ((TinyElement)tinyelement.selectSingleNode(PptxControl.pptxNamespaces, "./a:bodyPr")).getAttribute("rIns");
			string val4 = ((TinyElement)tinyelement.selectSingleNode(PptxControl.pptxNamespaces, "./a:bodyPr")).getAttribute("lIns");
			string topInset = ((TinyElement)tinyelement.selectSingleNode(PptxControl.pptxNamespaces, "./a:bodyPr")).getAttribute("tIns");
			PptxParser_Renamed.setTBoxInset(val2, rightInset, val4, topInset);
			tinyelement2 = PptxParser_Renamed.shapeOn.getNdSpPr();
			TinyElement lineElement = null;
			if (tinyelement2 != null)
			{
				lineElement = (TinyElement)tinyelement2.selectSingleNode(PptxControl.pptxNamespaces, "./a:ln");
			}
			if (lineElement != null)
			{
				// A line without a w attribute gets a width of 0.
				int lineWidth;
				if (lineElement.containsAttribute("w"))
				{
					lineWidth = java.lang.Integer.parseInt(lineElement.getAttribute("w"));
				}
				else
				{
					lineWidth = 0;
				}
				val4 = lineElement.containsAttribute("cmpd") ? lineElement.getAttribute("cmpd") : "";
				int compoundType = PptxParser_Renamed.borderTypeFromST_CompoundLine(val4);
				// Width, converted from EMU to twips, and compound type are applied in two steps,
				// each keeping the other border fields.
				PptxParser_Renamed.textboxOn.border = PptxParser_Renamed.textboxOn.border.dupWithOverrides(null, java.lang.Integer.valueOf(Convert.emuToTwips(lineWidth)), null);
				PptxParser_Renamed.textboxOn.border = PptxParser_Renamed.textboxOn.border.dupWithOverrides(java.lang.Integer.valueOf(compoundType), null, null);
			}
			if (tinyelement2 != null)
			{
				RgbColor rgbColor = PptxParser_Renamed.getColorFromElement(tinyelement2);
				if (rgbColor != null)
				{
					Background background = new Background();
					// A fill starts from the section background when there is one, so its other
					// settings carry through with the shape's colour on top.
					if (PptxParser_Renamed.sectOn.background != null)
					{
						background = PptxParser_Renamed.sectOn.background;
					}
					PptxParser_Renamed.textboxOn.background = background.dupWithOverrides(null, new ColorProperty(rgbColor), null, null, java.lang.Integer.valueOf(0), null);
				}
			}
			PptxParser_Renamed.textboxOn.setSpTree(PptxParser_Renamed.shapeTreeOn);
			// Each textbox takes the current z level, and the parser's level then goes up by one.
			int zIndex = PptxParser_Renamed.zLevel;
			PptxParser_Renamed.zLevel = zIndex + 1;
			PptxParser_Renamed.textboxOn.setZIndex(zIndex);
			PptxParser_Renamed.popPos();
			// Normal slides put the textbox in the restored body; layouts and masters put it in
			// their static content.
			if (PptxParser_Renamed.slideBaseOn is SlideNormal)
			{
				PptxParser_Renamed.posOn().bodyOn.add(PptxParser_Renamed.textboxOn);
			}
			else
			{
				((SlideWithPH)PptxParser_Renamed.slideBaseOn).getStaticContentBody().add(PptxParser_Renamed.textboxOn);
			}
			PptxParser_Renamed.textboxOn.setShapeTreeElement(PptxParser_Renamed.shapeOn);
			// Cleared so that a later fragment does not add to this finished textbox.
			PptxParser_Renamed.textboxOn = null;
		}
	}

}
