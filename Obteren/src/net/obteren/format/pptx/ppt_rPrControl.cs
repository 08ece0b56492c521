/*
 * Handles run properties a:rPr. Start opens an XML fragment and switches to ppt_rPrMap. End closes
 * it, appends the resulting element to the run snapshot ndR, and, when the enclosing stack entry
 * is a:r, attaches it to the current character. On normal slides, for non-placeholder
 * ShapeNonTable shapes, it also sets bold, italic, strike-through, the sub-list font size and the
 * character font size. Any rPr carrying err="1" sets onSpellErr to -1.
 */
using System;
namespace net.obteren.format.pptx
{
	using ElementChar = net.obteren.document.element.ElementChar;
	using ToggleProp = net.obteren.document.element.ToggleProp;
	using TinyDocument = net.obteren.env.xml.TinyDocument;
	using TinyElement = net.obteren.env.xml.TinyElement;
	using TinyException = net.obteren.env.xml.TinyException;
	using TemplateParseException = net.obteren.format.TemplateParseException;
	using XmlElement = net.obteren.util.xml.XmlElement;
	using IKVM.Attributes;
	using IKVM.Runtime;
	
	[SourceFile("PptxControl.java")]
	internal class ppt_rPrControl:PptxControl
	{
		[LineNumberTable(2024)]
		internal ppt_rPrControl() : base()
		{
		}
		
		/// <summary>
		/// Finds the a:defRPr under the list-style level matching the current paragraph ndP, using
		/// the tag name PptxUtils.getLvlPPrTag derives from it. It returns null when the shape is
		/// not a TextBox, has no list style, there is no paragraph, or the level or defRPr element
		/// is absent.
		/// </summary>
		[LineNumberTable(new byte[]{167, 186, 98, 109, 177, 98, 107, 108, 127, 12, 99, 214})]
		private net.obteren.env.xml.TinyElement  getListStyleOverrides(PptxParser paramPptxParser)
		{
			net.obteren.env.xml.TinyElement listStyle = null;
			if (paramPptxParser.shapeOn is TextBox)
				listStyle = ((TextBox) paramPptxParser.shapeOn).getLstStyle();
			net.obteren.env.xml.TinyElement levelDefRPr = null;
			if ((listStyle != null) && (paramPptxParser.ndP != null))
			{
				System.String str = PptxUtils.getLvlPPrTag(paramPptxParser.ndP);
				net.obteren.env.xml.TinyElement levelPPr = (net.obteren.env.xml.TinyElement) listStyle.selectSingleNode(pptxNamespaces, "./" + str);
				if (levelPPr != null)
					levelDefRPr = (net.obteren.env.xml.TinyElement) levelPPr.selectSingleNode(pptxNamespaces, "./a:defRPr");
			}
			return levelDefRPr;
		}
		
		[LineNumberTable(new byte[]{167, 120, 135, 109})]
		[Throws(new System.String[]{"net.obteren.format.TemplateParseException"})]
		internal override void  startElement(PptxParser paramPptxParser, System.String paramString, OfficeMLParserBase.OfficeMLAttributes paramOfficeMLAttributes)
		{
			startFragment(paramPptxParser);
			paramPptxParser.setProcessControl(PptxParser.ppt_rPrMap);
		}
		
		[LineNumberTable(new byte[]{167, 126, 104, 135, 141, 118, 112, 109, 145, 159, 17, 109, 159, 20, 109, 159, 20, 109, 108, 99, 109, 101, 109, 99, 151, 112, 108, 99, 107, 247, 69, 105, 120, 109, 114, 109, 102, 115, 109, 98, 109, 237, 69, 108, 112, 103})]
		[Throws(new System.String[]{"net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException"})]
		internal override void  endElement(PptxParser paramPptxParser, System.String paramString)
		{
			net.obteren.env.xml.TinyDocument localTinyDocument = endFragment(paramPptxParser);
			net.obteren.env.xml.TinyElement localTinyElement1 = localTinyDocument.getRootElement();
			// Appended whatever the parent is, so ndR, set when a run starts, must be non-null
			// here.
			paramPptxParser.ndR.addElement(localTinyElement1);
			System.String parentTag = ((net.obteren.util.xml.XmlElement) paramPptxParser.pptxElemStack.getLast()).getTagName();
			// Only an rPr whose enclosing stack entry is a:r updates the character; other parents
			// only add to ndR and may set the spell flag.
			if ("a:r".Equals(parentTag))
			{
				if (paramPptxParser.posOn().charOn != null)
					paramPptxParser.posOn().charOn.setRPr(localTinyElement1);
				if ((paramPptxParser.slideBaseOn is SlideNormal) && (paramPptxParser.shapeOn is ShapeNonTable) && (!paramPptxParser.shapeOn.isPlaceholder()))
				{
					// Any b value other than "1" gives OFF, so b="0" and b="true" both turn bold
					// off; an absent b leaves bold untouched.
					if ((paramPptxParser.posOn().charOn != null) && (localTinyElement1.containsAttribute("b")))
						paramPptxParser.posOn().charOn.setBold(!localTinyElement1.getAttribute("b").Equals("1")?net.obteren.document.element.ToggleProp.OFF:net.obteren.document.element.ToggleProp.ON);
					if ((paramPptxParser.posOn().charOn != null) && (localTinyElement1.containsAttribute("i")))
						paramPptxParser.posOn().charOn.setItalic(!localTinyElement1.getAttribute("i").Equals("1")?net.obteren.document.element.ToggleProp.OFF:net.obteren.document.element.ToggleProp.ON);
					if ((paramPptxParser.posOn().charOn != null) && (localTinyElement1.containsAttribute("strike")))
					{
						// sngStrike gives 1, dblStrike gives 2, and any other value, such as
						// noStrike, gives 0.
						System.String strike = localTinyElement1.getAttribute("strike");
						int j = 0;
                        if ("sngStrike".Equals(strike))
							j = 1;
                        else if ("dblStrike".Equals(strike))
							j = 2;
						paramPptxParser.posOn().charOn.setStrikeThrough(java.lang.Integer.valueOf(j));
					}
					if ((paramPptxParser.isParagraphOnAListItem()) && (paramPptxParser.getSubListOn() != null))
					{
						System.String size = localTinyElement1.getAttribute("sz");
						if (size != null)
						{
							// sz is divided by 100 with truncation before use, so sz 1850 gives a
							// sub-list font size of 18.
							int k = java.lang.Integer.parseInt(size) / 100;
							paramPptxParser.getSubListOn().getChar().setFontSize(java.lang.Integer.valueOf(k));
						}
					}
					net.obteren.env.xml.TinyElement listStyleDefRPr = getListStyleOverrides(paramPptxParser);
					// The character size falls back in three steps: the run's own sz, then sz on
					// this level's list-style defRPr, then the presentation's level-1 default.
					// Each value is passed unscaled, unlike the sub-list size above.
					int i = (listStyleDefRPr != null) && (listStyleDefRPr.containsAttribute("sz")) ? 1 : 0;
					int m;
					if (localTinyElement1.containsAttribute("sz"))
					{
						m = java.lang.Integer.parseInt(localTinyElement1.getAttribute("sz"));
						paramPptxParser.posOn().setCharOnFontSize(m);
					}
					else if (i != 0)
					{
						m = java.lang.Integer.parseInt(listStyleDefRPr.getAttribute("sz"));
						paramPptxParser.posOn().setCharOnFontSize(m);
					}
					else
					{
						m = paramPptxParser.presentationOn.get_defaultTextStyle_lvl1pPr_defaultFontSize();
						paramPptxParser.posOn().setCharOnFontSize(m);
					}
				}
			}
			// Checked for every rPr, whatever the parent or slide type. Only the exact string "1"
			// sets the flag, and nothing here clears it.
			System.String err = localTinyElement1.getAttribute("err");
			if ((err != null) && (err.Equals("1")))
				paramPptxParser.onSpellErr = - 1;
		}
	}
}
