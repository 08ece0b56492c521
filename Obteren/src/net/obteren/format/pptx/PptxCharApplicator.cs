/*
 * Copies the formatting of one document character onto a DrawingML run-properties element.
 * applyCharToRunProps is the single entry point and runs four steps in a fixed order: highlight
 * color, text fill color, attribute flags such as bold and baseline, then font size and Latin
 * typeface. Both color steps share applyColorElement, which reuses or creates the named child and
 * fills it with one a:srgbClr.
 */
using System;

using net.obteren.env.xml;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.format;


namespace net.obteren.format.pptx
{

public partial class PptxCharApplicator : System.Object
{
	
	internal const string SUPERSCRIPT_BASELINE = "30000";
	internal const string SUBSCRIPT_BASELINE = "-25000";
	
	private TinyElement runProps;
	
	/// <summary>
	/// The character whose properties are written into runProps.
	/// </summary>
	private ElementChar charProps;
	
	public PptxCharApplicator(TinyElement rPr, ElementChar chr)
	{
		this.runProps = rPr;
		this.charProps = chr;
	}
	
	/// <summary>
	/// New color elements are inserted at index 0, so when both are created here the solidFill
	/// added second ends up before the highlight.
	/// </summary>
	public virtual void  applyCharToRunProps()
	{
		applyBackgroundColor();
		applyTextColor();
		applyBasicTextOptions();
		applyFontOptions();
	}
	
	/// <summary>
	/// The character's own background wins; otherwise the paragraph background is used, and with
	/// neither colorName stays null and no a:highlight is written.
	/// </summary>
	private void  applyBackgroundColor()
	{
		string colorName = null;
		RgbColor color = charProps.getCalculatedBackColor();
		if (color == null)
		{
			ElementPara para = charProps.getPara();
			if (para != null && !para.getProps().getCalculatedBackground().isNull())
			{
				string str = para.getProps().getCalculatedBackground().getColorBackground().toString();
				// Keeps only the text after "0x", so "0xFFFF00" becomes "FFFF00"; without "0x", j
				// is -1, Max clamps it to 0 and the whole string is kept.
				int j = str.IndexOf("0x", StringComparison.Ordinal);
				if (j >= 0)
					j += 2;
				colorName = str.Substring(System.Math.Max(0, j));
			}
		}
		else
			colorName = color.getValue();
		
		applyColorElement("a:highlight", colorName);
	}
	
	private void  applyTextColor()
	{
		RgbColor color = charProps.getCalculatedForeColor();
		if (color == null)
			return;
		
		applyColorElement("a:solidFill", color.getValue());
	}
	
	private void  applyBasicTextOptions()
	{
		if (charProps.isItalic())
		{
			runProps.addAttribute("i", "1");
		}
		
		if (charProps.isBold())
		{
			runProps.addAttribute("b", "1");
		}
		
		if (charProps.getVertAlign() != null)
		{
			// Only 1 (superscript) and 2 (subscript) write a baseline; other values leave it
			// unset.
			if (charProps.getVertAlign().intValue() == 1)
				runProps.addAttribute("baseline", SUPERSCRIPT_BASELINE);
			else if (charProps.getVertAlign().intValue() == 2)
				runProps.addAttribute("baseline", SUBSCRIPT_BASELINE);
		}
		
		if (charProps.getCalculatedUnderline() != null && charProps.getCalculatedUnderline().getType() != UnderlineProperty.UNDER_NONE)
		{
			string underlineType = charProps.getCalculatedUnderline().getPptxVal();
			runProps.addAttribute("u", underlineType);
		}
		
		int strikeType = charProps.getCalculatedStrikeThrough();
		// 1 maps to single strike, any other nonzero value to double strike.
		if (strikeType != 0)
		{
			if (strikeType == 1)
				runProps.addAttribute("strike", "sngStrike");
			else
				runProps.addAttribute("strike", "dblStrike");
		}
	}
	
	private void  applyFontOptions()
	{

		java.lang.Integer fontSize = charProps.getFontSize();
		// A font size of 24 is written as sz="1200".
		if (fontSize != null)
			runProps.addAttribute("sz", "" + (fontSize.intValue() * 50));
		
		FontProperty font = charProps.getFont();
		if (font != null)
		{
			string typeface = font.getAscii();
			TinyElement fontNode = (TinyElement) runProps.selectSingleNode(PptxControl.pptxNamespaces, "a:latin");
			TinyElement newNode;
			// The old a:latin is removed and a new one inserted at the same index, keeping its
			// place among siblings while dropping its old attributes.
			if (fontNode != null)
			{
				int ch = runProps.indexOf(fontNode);
				fontNode.remove();
				newNode = runProps.insertElement(ch, (string) PptxControl.pptxNamespaces.get("a"), "a:latin");
			}
			else
			{
				newNode = runProps.addElement(PptxControl.pptxNamespaces, "a:latin");
			}
			
			newNode.addAttribute("typeface", typeface);
		}
	}
	
	private void  applyColorElement(string nodeName, string srgbColorVal)
	{
		if (srgbColorVal == null)
			return ;
		
		// An existing element is reused and its children cleared below, so repeated calls leave
		// one a:srgbClr instead of stacking them.
		TinyElement fillNode = (TinyElement) runProps.selectSingleNode(PptxControl.pptxNamespaces, nodeName);
		if (fillNode == null)
			fillNode = runProps.insertElement(0, (string) PptxControl.pptxNamespaces.get("a"), nodeName);
		
		TinyList fillNodeChildren = fillNode.children();
		if (fillNodeChildren != null)
			for (java.util.Iterator it = fillNodeChildren.iterator(); it.hasNext(); )
				((TinyNode) it.next()).remove();
		
        TinyElement srgbElement = fillNode.addElement(PptxControl.pptxNamespaces, "a:srgbClr");
        srgbElement.addAttribute("val", srgbColorVal);
	}
}
}
