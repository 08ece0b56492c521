/*
 * Static helpers for DrawingML paragraph XML. They find or remove a paragraph's last run, derive
 * its list level and the matching level-properties tag, sort tag names into colour, theme-colour,
 * table-band and first/last row-column groups, and convert spacing elements to twips. Lookups use
 * PptxControl.pptxNamespaces, so every path and tag name carries an a: or p: prefix.
 */
using net.obteren.env.xml;

namespace net.obteren.format.pptx
{
	public sealed class PptxUtils
	{
		public const string TAG_P_PIC = "p:pic";
		public const string TAG_P_GRAPHICFRAME = "p:graphicFrame";
		public const string TAG_A_GRAPHICDATA = "a:graphicData";
		public const string TAG_A_BGFILLSTYLELST = "a:bgFillStyleLst";
		public const string TAG_A_THEME = "a:theme";

		public static void deleteLastRun(TinyElement ndP)
		{
			// Only direct children are scanned, and the last one named a:r wins, so only the final
			// run is removed. A paragraph with no direct run is left as it is.
			java.util.Iterator ienum = ndP.children().iterator();
			TinyElement lastNdR = null;
			while (ienum.hasNext())
			{
				TinyElement ele = (TinyElement)ienum.next();
				if (ele.getQualifiedName().Equals("a:r"))
					lastNdR = ele;
			}
			if (lastNdR != null)
				lastNdR.remove();
		}

		public static TinyElement getLastRun(TinyElement ndP)
		{
			// This is the same scan as deleteLastRun, but it returns the final direct a:r child,
			// or null when the paragraph has none.
			java.util.Iterator ienum = ndP.children().iterator();
			TinyElement lastNdR = null;
			while (ienum.hasNext())
			{
				TinyElement ele = (TinyElement)ienum.next();
				if (ele.getQualifiedName().Equals("a:r"))
					lastNdR = ele;
			}
			return lastNdR;
		}

		public static string getLvlPPrTag(TinyElement paragraph)
		{
			// lvl is zero-based while the level tags count from one, so lvl="4" gives "a:lvl5pPr"
			// and a paragraph without lvl gives "a:lvl1pPr".
			int level = getListLevel(paragraph) + 1;
			return "a:lvl" + level + "pPr";
		}

		public static int getListLevel(TinyElement ndP)
		{
			// <a:pPr  lvl="4">
			TinyElement pPr = (TinyElement)ndP.selectSingleNode(PptxControl.pptxNamespaces, "./a:pPr");
			// Only the direct a:pPr child is checked. A missing pPr or lvl attribute means level
			// 0, and a non-numeric lvl makes parseInt throw.
			if (pPr != null && pPr.containsAttribute("lvl"))
				return java.lang.Integer.parseInt(pPr.getAttribute("lvl"));
			return 0;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool is_ClrTag(string tag)
		{
			// Compares against the six colour-choice element names exactly and case-sensitively,
			// so an unprefixed name returns false.
			if (tag.Equals("a:hslClr") || tag.Equals("a:prstClr") || tag.Equals("a:schemeClr") || tag.Equals("a:scrgbClr") || tag.Equals("a:srgbClr") || tag.Equals("a:sysClr"))
				return true;
			return false;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool isThemeColorTag(string tag)
		{
			// Compares against the twelve theme colour slot names: lt1, lt2, dk1, dk2, accent1 to
			// accent6, hlink and folHlink.
			if (tag.Equals("a:lt1") || tag.Equals("a:lt2") || tag.Equals("a:dk1") || tag.Equals("a:dk2") || tag.Equals("a:accent1") || tag.Equals("a:accent2") || tag.Equals("a:accent3") || tag.Equals("a:accent4") || tag.Equals("a:accent5") || tag.Equals("a:accent6") || tag.Equals("a:folHlink") || tag.Equals("a:hlink"))
				return true;
			return false;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool isBandTag(string tag)
		{
			if (tag.Equals("a:band1V") || tag.Equals("a:band2V") || tag.Equals("a:band1H") || tag.Equals("a:band2H"))
				return true;
			return false;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool isFirstLastColRowTag(string tag)
		{
			if (tag.Equals("a:lastCol") || tag.Equals("a:lastRow") || tag.Equals("a:firstCol") || tag.Equals("a:firstRow"))
				return true;
			return false;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int getSpaceTwips(TinyElement spc, int largestFontSzInPara)
		{
			TinyElement space_pts = (TinyElement)spc.selectSingleNode(PptxControl.pptxNamespaces, "./a:spcPts");
			TinyElement space_pct = (TinyElement)spc.selectSingleNode(PptxControl.pptxNamespaces, "./a:spcPct");
			// When both are present, spcPts wins over spcPct; with neither, the spacing is 0.
			if (space_pts != null)
			{
				float pt = java.lang.Integer.parseInt(space_pts.getAttribute("val"));
				// val is in hundredths of a point, and the cast drops fractional points before the
				// multiplication by 20 twips per point, so val=1250 gives 12 * 20 = 240.
				return (int)(pt / 100) * 20;
			}
			else if (space_pct != null)
			{
				float pt = java.lang.Integer.parseInt(space_pct.getAttribute("val"));
				// val=100000 means 100%, so val=150000 with largestFontSzInPara=2400 gives
				// pct=3600, then 3600 / 100 * 20 = 720 twips.
				float pct = (float)(largestFontSzInPara * (pt / 100000));
				return (int)((pct / 100) * 20);
			}
			return 0;
		}
	}
}
