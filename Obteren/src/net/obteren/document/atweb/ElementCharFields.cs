/*
 * Character run formatting: font and font name, charset, sizes, toggle effects such as bold,
 * italic, caps and hidden, underline, language, colours, direction, scaling, strike, position,
 * kerning, spacing, style, and a raw rPr XML element. Several settings come in pairs, one plain
 * and one with a Cs suffix, such as fontSize and fontSizeCs.
 */
using System.Runtime.CompilerServices;
using net.obteren.document.element;
using net.obteren.document.element.word;
using net.obteren.util.xml;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.atweb
{
	public class ElementCharFields : ElementFields
	{
		public FontProperty font;
		public Integer charset;
		public string fontname;
		public Integer fontSize;
		public Integer fontSizeCs;
		public ToggleProp bold;
		public ToggleProp boldCs;
		public ToggleProp italic;
		public ToggleProp italicCs;
		public UnderlineProperty underline;
		public LangProperty lang;
		public Background backColor;
		public ColorProperty foreColor;
		public ToggleProp hidden;
		public ToggleProp allCaps;
		public ToggleProp smallCaps;
		public Boolean ltr;
		public Boolean cs;
		public ToggleProp shadow;
		public ToggleProp emboss;
		public ToggleProp outline;
		/// <summary>
		/// engrave is a bare Boolean, while shadow, emboss and outline above are ToggleProp
		/// objects.
		/// </summary>
		public Boolean engrave;
		public Integer scaleChars;
		public Integer strikeThrough;
		public Integer position;
		public Integer vertAlign;
		public XmlElement rPr;
		public string style;
		public string bdr;
		public FitTextProperty fitText;
		public Integer kern;
		public Integer spacing;
		public IPropParent propParent;
	}
}
