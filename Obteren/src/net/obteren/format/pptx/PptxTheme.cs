/*
 * Keeps a presentation theme's XML and answers questions about it. generatePresentationML returns
 * the document from TinyDocument.load(themeDoc) with the common namespaces added and a name
 * attribute filled from themeName when it is absent. convertToFontName resolves theme font
 * references such as "+mj-lt" to the typeface named in the theme's font scheme, and getImageIndex
 * maps relationship ids to image indexes. The map-taking constructor also stores the colour
 * overrides.
 */
using net.obteren.env.xml;
using net.obteren.document;
using net.obteren.env;

namespace net.obteren.format.pptx
{
	[System.Serializable]
	public class PptxTheme : Theme, PptxObject, IPresentationMLGenerator
	{
		/// <summary>
		/// Maps relationship id strings to boxed java.lang.Integer image indexes that getImageIndex
		/// reads.
		/// </summary>
		private java.util.Map imageIndexs;

		/// <summary>
		/// Background fill styles kept in insertion order, so the tail is the one added most
		/// recently.
		/// </summary>
		private java.util.LinkedList bgFillStyleList;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PptxTheme()
		{
			bgFillStyleList = new java.util.LinkedList();
		}

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual BgFillStyle getBgFillStyleLast()
		{
			// LinkedList.getLast throws NoSuchElementException on an empty list, so at least one
			// style must have been added before this is called.
			return (BgFillStyle)bgFillStyleList.getLast();
		}

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual TinyDocument generatePresentationML()
		{
			TinyDocument newThemeDoc = TinyDocument.load(themeDoc);
			TinyElement newRootElement = newThemeDoc.getRootElement();
			PptxOutputBuilder.addCommonNamespaces(newRootElement);
			if (! newRootElement.containsAttribute("name"))
			{
				// Missing a mandatory name attribute on the root element, use the cached name value
				newRootElement.addAttribute("name", themeName);
			}
			return newThemeDoc;
		}

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual string convertToFontName(string typeface)
		{
			// Plain font names pass through unchanged, and only references beginning with "+" are
			// looked up in the font scheme.
			if (typeface.StartsWith("+") == false) return typeface;

			TRAP.trap(themeDoc == null);
			TinyElement root = themeDoc.getRootElement();
			TinyNode fonts = root.selectSingleNode(PptxControl.pptxNamespaces, "//a:themeElements/a:fontScheme");

			// For "+mn-ea", tmpMj is "mn" (the text between "+" and the first "-") and tmpLt is
			// "ea"; if there is no "-" after the "+", Substring throws.
			string tmpMj = typeface.Substring(typeface.IndexOf("+")+1, typeface.IndexOf("-") - (typeface.IndexOf("+")+1));
			string tmpLt = typeface.Substring(typeface.IndexOf("-")+1);
			string result = "";
			TinyNode majMinFont;
			if (tmpMj.Equals("mj"))
				majMinFont = fonts.selectSingleNode(PptxControl.pptxNamespaces, "//a:majorFont");
			else
				majMinFont = fonts.selectSingleNode(PptxControl.pptxNamespaces, "//a:minorFont");

			// Any prefix other than "mj" has already selected the minor font, and a suffix other
			// than lt, ea or cs leaves result as the empty string.
			if (tmpLt.Equals("lt"))
				result = ((TinyElement)majMinFont.selectSingleNode(PptxControl.pptxNamespaces, "a:latin")).getAttribute("typeface");
			else if (tmpLt.Equals("ea"))
				result = ((TinyElement)majMinFont.selectSingleNode(PptxControl.pptxNamespaces, "a:ea")).getAttribute("typeface");
			else if (tmpLt.Equals("cs"))
				result = ((TinyElement)majMinFont.selectSingleNode(PptxControl.pptxNamespaces, "a:cs")).getAttribute("typeface");

			return result;
		}

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PptxTheme(java.util.Map themeClrOverrides)
		{
			this.themeClrOverrides = themeClrOverrides;
			imageIndexs = new java.util.HashMap();
			bgFillStyleList = new java.util.LinkedList();
		}

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int getImageIndex(string rid)
		{
			// The cast assumes rid is in the map; an unknown id yields null, and the intValue call
			// then throws.
			return ((java.lang.Integer) imageIndexs.get(rid)).intValue();
		}	

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return themeDoc.asXML();
		}
	}	
}
