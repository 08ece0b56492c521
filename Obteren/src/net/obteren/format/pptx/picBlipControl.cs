/*
 * Handles an a:blip element by saving the embedded image it names and sending the resulting index
 * to a picture shape or to a background.
 */
using IKVM.Attributes;
using net.obteren.env.xml;


namespace net.obteren.format.pptx
{
/// <summary>
/// image from blip Control. 
/// </summary>
[SourceFile("PptxControl.java")]
internal class picBlipControl : PptxControl
{
	/// <summary>
	/// A Picture shape gets its image saved and is added to the current shape tree; otherwise the
	/// index goes to the current slide's background, or inside a:theme to the last background fill
	/// style, and is otherwise dropped.
	/// </summary>
	internal static void  saveBlipEmbed(PptxParser parser, string rId)
	{
		if (parser.shapeOn is Picture)
		{
			parser.ppt_saveImage(rId, true);
			parser.shapeTreeOn.addShape(parser.shapeOn);
		}
		else
		{
			int ind = parser.ppt_saveImage(rId, false);
			if (parser.slideBaseOn != null)
			{
				parser.slideBaseOn.setBgPicInd(ind);
				if (parser.slideBaseOn is SlideNormal && parser.sectOn.background != null)
				{
					// Copies the section background with only the picture index overridden.
					parser.sectOn.background = parser.sectOn.background.dupWithOverrides(null, null, null, null, null, java.lang.Integer.valueOf(ind));
				}
			}
			else if (parser.pptxElemStack.containsD("a:theme"))
			{
				BgFillStyle bkg = parser.themeOn.getBgFillStyleLast();
				bkg.picInd = java.lang.Integer.valueOf(ind);
			}
		}
	}
	
	internal override void  startElement(PptxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
	{
		parser.setProcessControl(PptxParser.ppt_blipMap);
		string rid = attrs.getValue("r:embed");
		// Without r:embed nothing is saved.
		if (rid == null)
            return;
        saveBlipEmbed(parser, rid);
    }
    
	internal override void  endElement(PptxParser parser, string name)
	{
	}
}
}
