using System;
using ikvm.runtime;
using net.obteren;
namespace net.obteren.format.pdf
{
	
	/// <summary>
	/// Resolves report font requests to iText base fonts. It applies the font.map substitutions,
	/// caches results in the caller's map and falls back to standard built-in fonts. The static
	/// maps are shared by all callers.
	/// </summary>
	public class BaseFontWrapper : java.lang.Object
	{
		/// <summary> Map a font name to an actual one. Can be useful on systems where some of the typical fonts are
		/// unavailable.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static string mapFontName(string name)
		{
			// With no font.map configured, every name passes through unchanged.
			if (fontMap == null)
				return name;
			string newName = ((string) fontMap.get(name));
			if (newName != null)
				return newName;
			return name;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void checkFontName(string fontName, com.itextpdf.text.pdf.BaseFont f)
		{
			// Each requested name is checked and warned about at most once per process. The
			// recorded value is never read back; only the key matters.
			if (checkedFontNames.containsKey(fontName))
				// already checked this font
				return ;
			checkedFontNames.put(fontName, f.getPostscriptFontName());
			if (java.lang.String.instancehelper_equals(fontName, f.getPostscriptFontName()))
				// yep, name is the same (why do they have getPostscriptFontName, yet return the full name?)
				return ;
			// Each name entry from iText is a string array, and index 3 holds the name text. A
			// match on any full or family name counts as the font the report asked for.
			string[][] arrayOfObject;
			arrayOfObject = f.getFullFontName();
			for (int i = 0; i < arrayOfObject.Length; i++)
			{
				string[] strings = arrayOfObject[i];
				if (java.lang.String.instancehelper_equals(strings[3], fontName))
					// got it
					return ;
			}
			arrayOfObject = f.getFamilyFontName();
			for (int i = 0; i < arrayOfObject.Length; i++)
			{
				string[] strings = arrayOfObject[i];
				if (java.lang.String.instancehelper_equals(strings[3], fontName))
					// got it
					return ;
			}
			// The map only removes duplicates, so each name appears once in the warning. For
			// example, the warning might read "Arial;Arial;" becoming "ArialMT;Arial;".
			java.util.Map names = new java.util.HashMap();
			java.lang.StringBuilder sbuf = new java.lang.StringBuilder(f.getPostscriptFontName() + ';');
			arrayOfObject = f.getFullFontName();
			for (int i = 0; i < arrayOfObject.Length; i++)
			{
				string[] strings = arrayOfObject[i];
				if (!names.containsKey(strings[3]))
				{
					names.put(strings[3], "");
					sbuf.append(strings[3]).append(';');
				}
			}
			arrayOfObject = f.getFamilyFontName();
			for (int i = 0; i < arrayOfObject.Length; i++)
			{
				string[] strings = arrayOfObject[i];
				if (!names.containsKey(strings[3]))
				{
					names.put(strings[3], "");
					sbuf.append(strings[3]).append(';');
				}
			}
			log.warn("The requested font '" + fontName + "' does not exist on this system. Substituting the font '" + sbuf.toString() + "'");
		}
		
		/// <summary> Get specific font. </summary>
		/// <param name="fontname">the name of the font
		/// </param>
		/// <param name="fonttype">the type of font. See iText | BaseFont.getFont for the list. 
		/// </param>
		/// <param name="style">the style of the font. One or a combination of (see iText | com.lowagie.text.Font for the list):
		/// 
		/// BaseFont.NORMAL
		/// Font.BOLD
		/// Font.ITALIC
		/// Font.DEFAULTSIZE
		/// 
		/// </param>
		/// <returns> BaseFont the font. </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static com.itextpdf.text.pdf.BaseFont getSpecifiedFont(java.util.Map fontCache, string fontname, float fontsize, int fonttype, int style)
		{
			// The cache key combines name, size, type and style, for example "Arial:10.0:4:1". It
			// is built from the name before mapping, so it matches the key getFont writes after
			// falling back.
			string tfontname = new java.lang.StringBuilder().append(fontname).append(':').append(fontsize).append(':').append(fonttype).append(':').append(style).toString();
			if (fontCache.containsKey(tfontname))
				return (com.itextpdf.text.pdf.BaseFont) fontCache.get(tfontname);
			// see if a font mapping is set
			fontname = mapFontName(fontname);
			try
			{
				// A name that has failed once is never tried again with Identity-H, so repeated
				// misses skip straight to the fallback.
				if (!notIdentityFontNames.containsKey(fontname))
				{
					com.itextpdf.text.Font f1 = com.itextpdf.text.FontFactory.getFont(fontname, com.itextpdf.text.pdf.BaseFont.IDENTITY_H, false, fontsize, style);
					if (f1 != null)
					{
						com.itextpdf.text.pdf.BaseFont f = f1.getBaseFont();
						// When the Font carries no base font, this looks for an entry stored under
						// "name:style". That key shape is never written here.
						if (f == null)
							f = (com.itextpdf.text.pdf.BaseFont) fontCache.get(fontname + ":" + style);
						if (f != null)
						{
							f.correctArabicAdvance();
							checkFontName(fontname, f);
							fontCache.put(tfontname, f);
							return f;
						}
					}
					// A null Font or base font is recorded as a miss, just like an exception is.
					notIdentityFontNames.put(fontname, fontname);
				}
			}
			catch (System.Exception)
			{
				notIdentityFontNames.put(fontname, fontname);
			}
			
			// Null tells getFont to use a built-in standard font instead.
			return null;
		}
		
		/// <summary> Get font. </summary>
		/// <param name="fontname">the name of the font
		/// </param>
		/// <param name="fonttype">the type of font. See iText | BaseFont.getFont for the list. 
		/// </param>
		/// <param name="style">the style of the font. One or a combination of (see iText | com.lowagie.text.Font for the list):
		/// 
		/// BaseFont.NORMAL
		/// Font.BOLD
		/// Font.ITALIC
		/// Font.DEFAULTSIZE
		/// 
		/// </param>
		/// <returns> BaseFont the font. </returns>
		/// <throws>  IOException any underlying computation or conversion error. </throws>
		/// <throws>  Exception on failure. </throws>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static com.itextpdf.text.pdf.BaseFont getFont(java.util.Map fontCache, string fontname, float fontsize, int fonttype, int style)
		{
			
			com.itextpdf.text.pdf.BaseFont bf = getSpecifiedFont(fontCache, fontname, fontsize, fonttype, style);
			if (bf != null)
				return bf;
			// not a physical font - find a known one
			string styleName1 = "";
			string styleName2 = "";
			// Any other style value, including combinations with extra flags, gets no suffix and
			// so uses the regular face.
			switch (style)
			{
				
				case com.itextpdf.text.Font.BOLD: 
					styleName1 = styleName2 = "-Bold";
					break;
				
				case com.itextpdf.text.Font.ITALIC: 
					styleName1 = "-Oblique";
					styleName2 = "-Italic";
					break;
				
				case com.itextpdf.text.Font.BOLDITALIC: 
					styleName1 = "-BoldOblique";
					styleName2 = "-BoldItalic";
					break;
				
			}
			
			string font;
			// Types 3, 4, 6 and 7 choose Courier, Helvetica, Times and Symbol. Any other type uses
			// Helvetica.
			switch (fonttype)
			{
				case 3: 
					font = "Courier" + styleName1;
					break;
				
				case 4: 
					font = "Helvetica" + styleName1;
					break;
				
				// Times names its italic faces "-Italic" and its plain face "Times-Roman", while
				// Courier and Helvetica use "-Oblique".
				case 6: 
					if (java.lang.String.instancehelper_length(styleName2) > 0)
						font = "Times" + styleName2;
					else
						font = "Times-Roman";
					break;
				
				case 7: 
					font = "Symbol";
					break;
				
				default: 
					font = "Helvetica" + styleName1;
					break;
				
			}
			
			string tfontname = new java.lang.StringBuilder().append(fontname).append(':').append(fontsize).append(':').append(fonttype).append(':').append(style).toString();
			com.itextpdf.text.pdf.BaseFont f;
			// try the ansi font names first (for speed).
			try
			{
				// Fonts already known to need Cp1252 go straight to it. This avoids a failing
				// Identity-H attempt on every cache miss.
				if (cp1252FontNames.containsKey(font))
					f = createFont(font, "Cp1252", false);
				else
					f = createFont(font, "Identity-H", false);
				checkFontName(fontname, f);
				fontCache.put(tfontname, f);
				return f;
			}
			catch (System.Exception)
			{
				// font not found - assume ansi
			}

			// Reached only when the first attempt threw. A second failure here is fatal for the
			// output.
			try
			{
				f = createFont(font, "Cp1252", false);
				checkFontName(fontname, f);
				fontCache.put(tfontname, f);
				// This warns only on the first fallback for each font. After that, the first
				// attempt uses Cp1252 directly.
				if (!cp1252FontNames.containsKey(font))
				{
					cp1252FontNames.put(font, font);
					log.warn("The requested font '" + font + "' cannot use identity mapping. Using CP-1252 mapping. This is fine for European text but can be problematic for Asian text.");
				}
				return f;
			}
			catch (com.itextpdf.text.DocumentException e)
			{
				string msg;
				// Holding the class-wide lock keeps the log entry and the stderr copy of
				// concurrent failures from interleaving.
				lock (Util.getClassFromTypeHandle(typeof(BaseFontWrapper).TypeHandle))
				{
					msg = net.obteren.xmlreport.ObriTro.getResource("error.itextAsian.$", java.lang.System.getProperty("java.class.path"));
					log.fatal(msg, e);
					java.lang.System.err.println(msg);
				}
				// The message includes the Java class path.
				throw new net.obteren.env.OutputLimitationException(4, msg, e);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static com.itextpdf.text.pdf.BaseFont createFont(string name, string encoding, bool embedded)
		{
			com.itextpdf.text.pdf.BaseFont f = com.itextpdf.text.pdf.BaseFont.createFont(name, encoding, embedded);
			f.correctArabicAdvance();
			return f;
		}
		
		private static net.obteren.env.Logger log = net.obteren.env.Logger.getLogger(Util.getClassFromTypeHandle(typeof(BaseFontWrapper).TypeHandle));
		
		/// <summary>Substitution mapping</summary>
		private static java.util.Map fontMap;
		
		/// <summary>Fonts we have already checked that name matches request name. </summary>
		private static java.util.Map checkedFontNames = new java.util.concurrent.ConcurrentHashMap();
		
		/// <summary> Fonts that have to use CP-1252 mapping because they do not have
		/// identity mapping.
		/// </summary>
		private static java.util.Map cp1252FontNames = new java.util.concurrent.ConcurrentHashMap();
		
		/// <summary> Fonts that do not have identity mapping.</summary>
		private static java.util.Map notIdentityFontNames = new java.util.concurrent.ConcurrentHashMap();
		
		static BaseFontWrapper()
		{
			string fm = net.obteren.xmlreport.SystemProperties.props.getString("font.map");
			// The format is "from=to" pairs separated by ';', trimmed on both sides. A pair
			// without '=' makes indexOf return -1, and substring then throws, which fails class
			// initialisation.
			if (fm != null && java.lang.String.instancehelper_length(fm) > 0)
			{
				fontMap = new java.util.concurrent.ConcurrentHashMap();
				java.util.StringTokenizer st = new java.util.StringTokenizer(fm, ";");
				while (st.hasMoreTokens())
				{
					string mm = st.nextToken();
					int i = java.lang.String.instancehelper_indexOf(mm, '=');
					string s = java.lang.String.instancehelper_substring(mm, 0, i);
					fontMap.put(java.lang.String.instancehelper_trim(s), java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(mm, i + 1)));
				}
			}
		}
	}
}
