/*
 * Holds the font and encoding rules shared by PDF output. It picks a built-in PDF font name from a
 * document font's family, name, style and codepage, turns a numeric codepage into an encoding
 * name, and checks whether a string or a font name can be handled. The static constructor builds
 * the alias tables and reads the pdf.font_mapping property once per process into static flags and
 * a rename map that all instances share. getInternalFontName and getCodePage both read the
 * per-instance asianSupport flag, so setAsianSupport has to be called before them to have any
 * effect.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.net;
using java.security;
using java.util;
using net.obteren.document;
using net.obteren.format.pdf.output;
using net.obteren.format.pdf.output.pdf;
using net.obteren.xmlreport;
using org.xmlpull.mxp1;
using org.xmlpull.v1;
using Class = java.lang.Class;
using Exception = java.lang.Exception;
using String = System.String;

namespace net.obteren.format.pdf;

public class PdfWrapperBase : java.lang.Object
{
	protected internal bool pdfA;

	protected internal bool pdfUA;

	protected internal PageOutputBuilder parent;

	protected internal static Map notFoundFonts;

	protected internal Document wrDoc;

	/// <summary>
	/// When this is nonzero, getInternalFontName also matches the font's base name against the
	/// fontMap aliases; zero skips that step.
	/// </summary>
	protected internal int fontLevel;

	private bool asianSupport;

	/// <summary>
	/// Set only in the static constructor: this stays true unless pdf.font_mapping is "auto" or
	/// produces at least one rename pair.
	/// </summary>
	protected internal static bool fontRenameNone;

	protected internal static bool fontRenameAuto;

	protected internal static Map fontRenameMap;

	private static String[] cour;

	private static String[] helv;

	private static String[] tr;

	private static String[] sym;

	private static String[] zap;

	/// <summary>
	/// In each row, the first entry is the canonical name that is returned when any alias in that
	/// row matches.
	/// </summary>
	private static String[][] fontMap;

	private static String[] cour2;

	private static String[] helv2;

	private static String[] tr2;

	/// <summary>
	/// Each row holds a base font followed by its bold, italic and bold-italic names, in columns 1,
	/// 2 and 3.
	/// </summary>
	private static String[][] fontMap2;

	/// <summary>
	/// Names for which asianCanDoIdentity returns true; matching is exact and case-sensitive.
	/// </summary>
	private String[] asianFonts;

	private static net.obteren.env.Logger log;

	/// <summary>
	/// Linear scan of asianFonts; a name that is not listed, or is listed with different case,
	/// gives false.
	/// </summary>
	[LineNumberTable(new byte[]
	{
		90, 108, 112, 2, 198
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal virtual bool asianCanDoIdentity(String fontname)
	{
		for (int i = 0; i < asianFonts.Length; i++)
		{
			if (java.lang.String.instancehelper_equals(asianFonts[i], fontname))
			{
				return true;
			}
		}
		return false;
	}

	[LineNumberTable(new byte[]
	{
		159, 187, 232, 77, 167, 231,
		87
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public PdfWrapperBase()
	{
		pdfA = false;
		pdfUA = false;
		fontLevel = 0;
		asianSupport = true;
		asianFonts = new String[]
		{
			"HeiseiMin-W3", "HeiseiKakuGo-W5", "KozMinPro-Regular", "STSong-Light", "STSongStd-Light", "MHei-Medium", "MSung-Light", "MSungStd-Light", "HYGoThic-Medium", "HYSMyeongJo-Medium",
			"HYSMyeongJoStd-Medium", "Yu Gothic", "SimSun", "MingLiU-ExtB", "Malgun Gothic", "Lucida Sans Unicode", "Arial Unicode MS", "MS Mincho", "PMingLiU"
		};
	}

	/// <summary>
	/// First asks iText's FontFactory whether the name is registered, then falls back to the fixed
	/// asian font list.
	/// </summary>
	[LineNumberTable(new byte[]
	{
		78, 104, 98
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal virtual bool canDoIdentity(String fontname)
	{
		if (com.itextpdf.text.FontFactory.contains(fontname))
		{
			return true;
		}
		return asianCanDoIdentity(fontname);
	}

	/// <summary>
	/// Builds the name in four stages, and each stage can override the one before: family choice,
	/// alias remapping, style variant, then codepage override. Example: family 4, bold and italic,
	/// charset not 2, fontLevel 0 and codepage 0 gives "Helvetica", which becomes row helv2 column
	/// 3, "Helvetica-BoldOblique".
	/// </summary>
	[LineNumberTable(new byte[]
	{
		159, 105, 100, 204, 159, 0, 102, 130,
		102, 130, 102, 130, 230, 69, 105, 109,
		136, 198, 107, 112, 112, 115, 107, 130,
		105, 226, 58, 232, 72, 105, 226, 54,
		235, 79, 107, 114, 102, 109, 99, 109,
		99, 235, 57, 235, 75, 107, 159, 22,
		102, 130, 102, 130, 102, 130, 198
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal virtual String getInternalFontName(FontAttributes fntAttr, bool isBold, bool isItalic)
	{
		int b = isBold ? 1 : 0;
		int i = isItalic ? 1 : 0;
		String replace = FontAttributes.getBaseName(fntAttr.getName());
		String text;
		switch (fntAttr.getFamily())
		{
		case 3:
			text = "Courier";
			break;
		case 4:
			text = "Helvetica";
			break;
		case 6:
			text = "Times-Roman";
			break;
		default:
			text = "Helvetica";
			break;
		}
		// Charset 2 replaces the family choice: a base name equal to "symbol" (ignoring case)
		// gives Symbol, and any other name gives ZapfDingbats.
		if (fntAttr.getCharset() == 2)
		{
			text = ((java.lang.String.instancehelper_compareToIgnoreCase(replace, "symbol") != 0) ? "ZapfDingbats" : "Symbol");
		}
		// Alias matching ignores case, so a base name "arial" becomes "Helvetica" through the helv
		// row. The loops stop early once the result already equals the base name.
		if (fontLevel != 0)
		{
			for (int i2 = 0; i2 < fontMap.Length; i2++)
			{
				for (int j = 0; j < fontMap[i2].Length; j++)
				{
					if (java.lang.String.instancehelper_compareToIgnoreCase(fontMap[i2][j], replace) == 0)
					{
						text = fontMap[i2][0];
						break;
					}
					if (java.lang.String.instancehelper_equals(text, replace))
					{
						break;
					}
				}
				if (java.lang.String.instancehelper_equals(text, replace))
				{
					break;
				}
			}
		}
		// Only the three fontMap2 rows get styled variants, so Symbol and ZapfDingbats keep their
		// names whatever the bold and italic flags are.
		for (int i3 = 0; i3 < 3; i3++)
		{
			if (java.lang.String.instancehelper_compareToIgnoreCase(fontMap2[i3][0], text) == 0)
			{
				if (b != 0 && i != 0)
				{
					text = fontMap2[i3][3];
				}
				else if (b != 0)
				{
					text = fontMap2[i3][1];
				}
				else if (i != 0)
				{
					text = fontMap2[i3][2];
				}
			}
		}
		// This runs last, so for codepages 932, 936, 949 and 950 the fixed font replaces any
		// family, alias or bold/italic choice made above.
		if (asianSupport)
		{
			switch (fntAttr.getCodepage())
			{
			case 932:
				text = "HeiseiKakuGo-W5";
				break;
			case 936:
				text = "STSong-Light";
				break;
			case 949:
				text = "HYGoThic-Medium";
				break;
			case 950:
				text = "MHei-Medium";
				break;
			}
		}
		return text;
	}

	/// <summary>
	/// Codepages 0 and 2 give Cp1252, and any unlisted number is prefixed with "Cp", so 1250
	/// becomes "Cp1250". The four codepages below map to UCS2 CMap encodings only while
	/// asianSupport is on; otherwise they give Cp1252.
	/// </summary>
	[LineNumberTable(new byte[]
	{
		160, 111, 191, 31, 134, 104, 102, 134,
		104, 102, 134, 104, 102, 134, 104, 102,
		134
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal virtual String getCodePage(int intCodePage)
	{
		switch (intCodePage)
		{
		case 0:
		case 2:
			return "Cp1252";
		case 932:
			if (asianSupport)
			{
				return "UniJIS-UCS2-H";
			}
			return "Cp1252";
		case 936:
			if (asianSupport)
			{
				return "UniGB-UCS2-H";
			}
			return "Cp1252";
		case 949:
			if (asianSupport)
			{
				return "UniKS-UCS2-H";
			}
			return "Cp1252";
		case 950:
			if (asianSupport)
			{
				return "UniCNS-UCS2-H";
			}
			return "Cp1252";
		default:
			return new StringBuilder().append("Cp").append(intCodePage).toString();
		}
	}

	protected internal virtual void setAsianSupport(bool value)
	{
		asianSupport = value;
	}

	/// <summary>
	/// Returns true when every char is at most 255, so an empty string passes and a single char
	/// above 255 fails the whole string.
	/// </summary>
	[LineNumberTable(new byte[]
	{
		160, 143, 107, 110, 2, 166
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal virtual bool isCodePageOk(String text)
	{
		for (int i = 0; i < java.lang.String.instancehelper_length(text); i++)
		{
			if (java.lang.String.instancehelper_charAt(text, i) > 255)
			{
				return false;
			}
		}
		return true;
	}

	[LineNumberTable(new byte[]
	{
		2, 234, 76, 102, 102, 234, 69, 127,
		20, 127, 4, 127, 28, 115, 115, 159,
		20, 127, 12, 127, 12, 127, 12, 255,
		4, 73, 207, 112, 127, 3, 109, 102,
		102, 148, 111, 108, 107, 103, 105, 103,
		106, 107, 127, 3, 108, 127, 13, 175,
		101, 181
	})]
	static PdfWrapperBase()
	{
		notFoundFonts = new HashMap();
		fontRenameNone = true;
		fontRenameAuto = false;
		fontRenameMap = new HashMap();
		cour = new String[]
		{
			"Courier", "CourierNew", "Courier New", "Courier Old", "CourierPSMT"
		};
		helv = new String[]
		{
			"Helvetica", "Arial", "ArialMT"
		};
		tr = new String[]
		{
			"Times-Roman", "Times Roman", "Times New Roman", "TimesNewRoman", "TimesNewRomanPS", "TimesNewRomanPSMT"
		};
		sym = new String[]
		{
			"Symbol"
		};
		zap = new String[]
		{
			"ZapfDingbats"
		};
		fontMap = new String[][]
		{
			cour, helv, tr, sym, zap
		};
		cour2 = new String[]
		{
			"Courier", "Courier-Bold", "Courier-Oblique", "Courier-BoldOblique"
		};
		helv2 = new String[]
		{
			"Helvetica", "Helvetica-Bold", "Helvetica-Oblique", "Helvetica-BoldOblique"
		};
		tr2 = new String[]
		{
			"Times-Roman", "Times-Bold", "Times-Italic", "Times-BoldItalic"
		};
		fontMap2 = new String[][]
		{
			cour2, helv2, tr2
		};
		log = net.obteren.env.Logger.getLogger(ClassLiteral<PdfWrapperBase>.Value);
		// Read once per process. A null, empty or "none" value keeps fontRenameNone true; "auto"
		// sets the auto flag and skips explicit pairs.
		String text = SystemProperties.props.getString("pdf.font_mapping");
		if (text != null && java.lang.String.instancehelper_length(text) > 0 && !java.lang.String.instancehelper_equals(text, "none"))
		{
			if (java.lang.String.instancehelper_equals(text, "auto"))
			{
				fontRenameNone = false;
				fontRenameAuto = true;
				log.info("PDF font mapping set to auto");
				return;
			}
			log.info("PDF font mapping set to explicit values");
			// Explicit mode expects semicolon-separated from=to pairs, split at the first '='
			// (61), so "A=B=C" maps A to "B=C". Tokens without '=' or with an empty side are
			// skipped, and the first pair for a name wins over later ones.
			StringTokenizer stringTokenizer = new StringTokenizer(text, ";");
			while (stringTokenizer.hasMoreElements())
			{
				String pair = stringTokenizer.nextToken();
				int equalsIndex = java.lang.String.instancehelper_indexOf(pair, 61);
				if (-1 == equalsIndex)
				{
					continue;
				}
				String fromName = java.lang.String.instancehelper_substring(pair, 0, equalsIndex);
				String toName = java.lang.String.instancehelper_substring(pair, equalsIndex + 1);
				if (java.lang.String.instancehelper_length(fromName) > 0 && java.lang.String.instancehelper_length(toName) > 0 && !fontRenameMap.containsKey(fromName))
				{
					if (log.isInfoEnabled())
					{
						log.info(new StringBuilder().append(fromName).append(" -> ").append(toName).toString());
					}
					fontRenameMap.put(fromName, toName);
				}
			}
			// If no pair survived, for example with "Foo;=X", explicit mode ends up with no
			// renaming.
			fontRenameNone = fontRenameMap.size() == 0;
		}
	}
}
