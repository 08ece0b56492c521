#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable 219
using IKVM.Attributes;
using IKVM.Runtime;
using org.apache.commons.lang3;
using java.lang;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format.pptx;
using net.obteren.xmlreport.layout;
using net.obteren.xmlreport.xsnv;

namespace net.obteren.document.element
{
#pragma warning disable 1720
	/// <summary>
	/// Character/font properties.
	/// </summary>
	[Implements(new string[] {"net.obteren.document.IPropParent", "net.obteren.document.ICachePropParent"})]
	[System.Serializable]
	public class ElementChar : Element, IPropParent, ICachePropParent
	{
		/// <summary>Class initialisation (the IKVM static-init hook callers trigger).</summary>
		public static void __clinit()
		{
		}

		/// <summary>
		/// Returns the locale for this character.
		/// </summary>
		/// <returns> the locale for this character. </returns>
		public virtual java.util.Locale getLocale()
		{
			switch (charset)
			{
				case 2: // complex script
					return getCalculatedLang().getBidi();
				case 3: // East Asia
					return getCalculatedLang().getEastAsia();
			}
			return getCalculatedLang().getLatin();
		}

		/// <summary>
		/// Text language and theme information.
		/// </summary>
		/// <returns> Text language and theme information. </returns>
		public virtual LangProperty getCalculatedLang()
		{
			if (cacheLang != null)
				return cacheLang;

		    LangProperty property = cacheLang = (LangProperty)getProperty(new LangPropElement(), LangProperty.DEFAULT_LOCALES, processLang, false);
		    return property;
        }

		/// <summary>
		/// Sets the language and theme for this character.
		/// </summary>
		/// <param name="lang"> the language and theme for this character. </param>
		public virtual void setLang(LangProperty lang)
		{
			this.lang = lang;
			cacheLang = null;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ElementChar() : base()
		{
			ctor();
		}

		/// <summary>
		/// Sets the font size for this character, in half points.
		/// </summary>
		/// <param name="fontSize"> the font size for this character, in half points. </param>
		public virtual void setFontSize(Integer fontSize)
		{
			this.fontSize = fontSize;
			cacheFontSize = null;
		}

		/// <summary>
		/// Sets the text color for this character.
		/// </summary>
		/// <param name="foreColor"> the text color for this character. </param>
		public virtual void setForeColor(ColorProperty foreColor)
		{
			this.foreColor = foreColor;
			cacheForeColor = null;
		}

		/// <summary>
		/// Returns the document header (the header that this properties element is a child of).
		/// </summary>
		/// <returns> the document header (the header that this properties element is a child of). </returns>
		public virtual DocHeader getDocHeader()
		{
			DocHeader header = this.findDocHeader();
			if (header != null)
				return header;
			if (propParent == null)
				return null;
			return propParent.getDocHeader();
		}

		/// <summary>
		/// Returns the parent of this property element that we are directly provide a value for.
		/// </summary>
		/// <returns> the parent of this property element that we are directly provide a value for. </returns>
		public virtual IPropParent getPropParent()
		{
			return this.propParent;
		}

		/// <summary>
		/// Returns the font size in half-points.
		/// </summary>
		/// <returns> the font size in half-points. </returns>
		public virtual int getCalculatedFontSize()
		{
			if (cacheFontSize != null)
				return cacheFontSize.intValue();

            Integer intValue = cacheFontSize = (Integer)getObjectProperty(new FontSizePropElement(), Integer.valueOf(20));
		    return intValue.intValue();
        }

		/// <summary>
		/// Returns the font size in half-points.
		/// </summary>
		/// <returns> the font size in half-points. </returns>
		public virtual int getCalculatedFontSizeCs()
		{
			if (cacheFontSizeCs != null)
				return cacheFontSizeCs.intValue();

            Integer intValue = cacheFontSizeCs = (Integer)getObjectProperty(new FontSizeCsPropElement(), Integer.valueOf(20));
		    return intValue.intValue();
        }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="propParent"> the class (the header or style) that this element provide a value for. </param>
		public ElementChar(IPropParent propParent) : base()
		{
			ctor();
			this.propParent = propParent;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="src"> the element to copy from. </param>
		public ElementChar(ElementChar src) : base(src)
		{
			ctor(src, true);
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="src"> the element to copy from. </param>
		/// <param name="deepCopy"> true to copy all of the properties; false to share the property objects. </param>
		public ElementChar(ElementChar src, bool deepCopy) : base(src)
		{
			ctor(src, deepCopy);
		}

		/// <summary>
		/// Sets the parent document header for this element portion. 
		/// </summary>
		/// <param name="header"> the parent document header for this element portion. </param>
		public virtual void setParentDocHeader(DocHeader header)
		{
			this.propParent = header;
		}

		/// <summary>
		/// Sets the complex script font size for this character, in half points.
		/// </summary>
		/// <param name="fontSizeCs"> the complex script font size for this character, in half points. </param>
		public virtual void setFontSizeCs(Integer fontSizeCs)
		{
			this.fontSizeCs = fontSizeCs;
			cacheFontSizeCs = null;
		}

		/// <summary>
		/// Returns the fontname for the specified region (ASCII, EAST_ASIA...).
		/// </summary>
		/// <returns> the fontname. </returns>
		public virtual string getFontNameByRegion(int region)
		{
		    string themeName;
			if (font != null && (themeName = font.getThemeNameByRegion(region)) != null)
			{
				java.util.Locale locale = null;
				switch (region)
				{
					case 0:
					case 1:
						locale = getCalculatedLang().getLatin();
						break;
					case 2:
						locale = getCalculatedLang().getBidi();
						break;
					case 3:
						locale = getCalculatedLang().getEastAsia();
						break;
				}
				DocHeader header;
				if (propParent is DocHeader)
					header = (DocHeader)propParent;
				else
				{
					Document document = (Document)getParentOfType(0);
					header = document == null ? null : document.getHeader();
				}
				if (header != null)
				{
					if (StringUtils.startsWith(themeName, "major"))
						return header.getTheme().getFontMajor(themeName, locale);
					return header.getTheme().getFontMinor(themeName, locale);
				}
			}
			return getFullyPopulatedFont().getExplicitNameByRegion(region);
		}

		/// <summary>
		/// Returns the name of the font for this character.
		/// </summary>
		/// <returns> the name of the font for this character. </returns>
		public virtual FontProperty getFont()
		{
			return font;
		}

		/// <summary>
		/// Sets the name of the font for this character.
		/// </summary>
		/// <param name="font"> the name of the font for this character. </param>
		public virtual void setFont(FontProperty font)
		{
			this.font = font;
			cacheFullyPopulatedFont = null;
            cacheFont = null;
		}

		/// <summary>
		/// Return a duplicate of the given properties element.
		/// </summary>
		/// <param name="copyProps"> if NONE, no properties copied; if EXPLICIT, all explicit properties copied;
		/// didn't copy imported styled properties. </param>
		/// <param name="copyBody">  if NONE, no children copied; if ALL, the children were also copied (deep copy). </param>
		/// <returns> duplicate of this but can be passed to PropertyChaining. </returns>
		public virtual ElementChar duplicate(int copyProps, int copyBody)
		{
		    switch (copyProps)
		    {
                case 0: // none
		            return new ElementChar();
                case 1: // explicit
                    return new ElementChar(this, false);
                case 3: // all
                    return new ElementChar(this, true);
                default:
                    string str = "unknown copyProps = " + copyProps;
                    throw new IllegalArgumentException(str);
		    }
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		/// <summary>
		/// Test two elements for equality (for the purpose of eliminating unneeded duplicates).
		/// </summary>
		/// <param name="obj"> element to test against. </param>
		/// <returns> true if the objects are the same, false else. </returns>
		public  override bool equals(object obj)
		{
			if (!(obj is ElementChar))
				return false;
			ElementChar cfe = (ElementChar)obj;

			if (!ToggleProp.equals((cfe.hidden),hidden))
				return false;
			if (!ToggleProp.equals((cfe.allCaps),allCaps))
				return false;
			if (!ToggleProp.equals(cfe.smallCaps,smallCaps))
				return false;

			if ((cfe.highlight != null ? 0 : 1) != (highlight != null ? 0 : 1) || (highlight != null) && !cfe.highlight.equals(highlight))
				return false;
			if ((cfe.background != null ? 0 : 1) != (background != null ? 0 : 1) || (background != null) && !cfe.background.equals(background))
				return false;
			if ((cfe.foreColor != null ? 0 : 1) != (foreColor != null ? 0 : 1) || (foreColor != null) && !cfe.foreColor.equals(foreColor))
				return false;
			if ((cfe.scaleChars != null ? 0 : 1) != (scaleChars != null ? 0 : 1) || (scaleChars != null) && !cfe.scaleChars.equals(scaleChars))
				return false;
			if ((cfe.position != null ? 0 : 1) != (position != null ? 0 : 1) || (position != null) && !cfe.position.equals(position))
				return false;
			if ((cfe.vertAlign != null ? 0 : 1) != (vertAlign != null ? 0 : 1) || (vertAlign != null) && !cfe.vertAlign.equals(vertAlign))
				return false;
			if ((cfe.strikeThrough != null ? 0 : 1) != (strikeThrough != null ? 0 : 1) || (strikeThrough != null) && !cfe.strikeThrough.equals(strikeThrough))
				return false;
			if ((cfe.underline != null ? 0 : 1) != (underline != null ? 0 : 1) || (underline != null) && !cfe.underline.equals(underline))
				return false;

            if (cfe.ltr != ltr)
                return false;

            if (cfe.cs != cs)
                return false;

			if (!ToggleProp.equals((cfe.shadow),shadow))
				return false;
			if (!ToggleProp.equals(cfe.emboss,emboss))
				return false;
			if (!ToggleProp.equals(cfe.outline,outline))
				return false;
            if ((cfe.engrave != null ? 0 : 1) != (engrave != null ? 0 : 1) || (engrave != null) && !cfe.engrave.equals(engrave))
                return false;

            if ((cfe.style != null ? 0 : 1) != (style != null ? 0 : 1) || (style != null) && !net.obteren.NetCompatibility.StringSupport.Equals(cfe.style, style))
                return false;
 
 			if ((cfe.font!=null ? 0 : 1) != (font!=null ? 0 : 1) || (font!=null) && !cfe.font.equals(font))
				return false;
			if (cfe.getCharset() != getCharset())
				return false;
			if ((cfe.fontSize!=null ? 0 : 1) != (fontSize!=null ? 0 : 1) || (fontSize!=null) && !cfe.fontSize.equals(fontSize))
				return false;
			if ((cfe.fontSizeCs!=null ? 0 : 1) != (fontSizeCs!=null ? 0 : 1) || (fontSizeCs!=null) && !cfe.fontSizeCs.equals(fontSizeCs))
				return false;

			if (!ToggleProp.equals((cfe.bold),bold))
				return false;
			if (!ToggleProp.equals(cfe.boldCs,boldCs))
				return false;
			if (!ToggleProp.equals(cfe.italic,italic))
				return false;
			if (!ToggleProp.equals(cfe.italicCs,italicCs))
				return false;

			if ((cfe.lang!=null ? 0 : 1) != (lang!=null ? 0 : 1) || (lang!=null) && !cfe.lang.equals(lang))
				return false;
			if ((cfe.fitText!=null ? 0 : 1) != (fitText!=null ? 0 : 1) || (fitText!=null) && cfe.fitText.getVal() != fitText.getVal())
				return false;
			if ((cfe.kern!=null ? 0 : 1) != (kern!=null ? 0 : 1) || (kern!=null) && !cfe.kern.equals(kern))
				return false;
			if ((cfe.spacing!=null ? 0 : 1) != (spacing!=null ? 0 : 1) || (spacing!=null) && !cfe.spacing.equals(spacing))
				return false;

            if ((cfe.rPr != null ? 0 : 1) != (rPr != null ? 0 : 1) || (rPr != null) && !cfe.rPr.Equals(rPr))
                return false;

            return true;
		}

		/// <summary>
		/// Bold.
		/// </summary>
		private ToggleProp bold;

		/// <summary>
		/// Complex script: bold.
		/// </summary>
		private ToggleProp boldCs;

		/// <summary>
		/// Italic.
		/// </summary>
		private ToggleProp italic;

		/// <summary>
		/// Complex script: italic.
		/// </summary>
		private ToggleProp italicCs;

		/// <summary>
		/// Underline of the font. If null, undefined.
		/// </summary>
		private UnderlineProperty underline;

		/// <summary>
		/// The explicit highlighting value for this character, or null if unset.
		/// </summary>
		private RgbProperty highlight;

		/// <summary>
		/// Highlighting background.
		/// </summary>
		private Background background;

		/// <summary>
		/// Text should be hidden if true.
		/// </summary>
		private ToggleProp hidden;

		/// <summary>
		/// Text should be displayed in capitals, if true.
		/// </summary>
		private ToggleProp allCaps;

		/// <summary>
		/// Text should be displayed in small capitals, if true.
		/// </summary>
		private ToggleProp smallCaps;

		/// <summary>
		/// Display text with shadow, if true.
		/// </summary>
		private ToggleProp shadow;

		/// <summary>
		/// Emboss display of this text (3D), if true.
		/// </summary>
		private ToggleProp emboss;

		/// <summary>
		/// Outline text display, if true.
		/// </summary>
		private ToggleProp outline;

		/// <summary>
		/// Engrave (3D reverse of embossing) display of this text, if true.
		/// </summary>
		private Boolean engrave;

		/// <summary>
		/// Character scaling (in percent relative to normal).
		/// </summary>
		private Integer scaleChars;

		/// <summary>
		/// Strike-through text.
		/// </summary>
        private Integer strikeThrough;

		/// <summary>
		/// Shift up/down of text.
		/// </summary>
		private Integer position;

		/// <summary>
		/// Super/subscript text.
		/// </summary>
		private Integer vertAlign;

		/// <summary>
		/// DOCX style name for the para. This is used in place of explicit props.
		/// </summary>
		private string style;

		/// <summary>
		/// Font to use for chars.
		/// </summary>
		private FontProperty font;

		/// <summary>
		/// Size of font in 1/2 points.
		/// </summary>
		private Integer fontSize;

		/// <summary>
		/// Size of a complex script font in 1/2 points.
		/// </summary>
		private Integer fontSizeCs;

		/// <summary>
		/// The character set region the text is in: 0 = ANSI, 2 = complex script, 3 = East Asia.
		/// </summary>
		private int charset;

		/// <summary>
		/// What language the font is written in (US, France, Israel, Japan...).
		/// </summary>
		private LangProperty lang;

		/// <summary>
		/// Color of the text.
		/// </summary>
		private ColorProperty foreColor;

		/// <summary>
		/// Kerning in fractions of a point.
		/// </summary>
		private Integer kern;

		/// <summary>
		/// Spacing in fractions of a point.
		/// </summary>
		private Integer spacing;

		/// <summary>Values of the strike-through: none, single, double.</summary>
		public const int STRIKE_NONE = 0;
		public const int STRIKE_SINGLE = 1;
		public const int STRIKE_DOUBLE = 2;

		/// <summary>Values of the vertical alignment of the run.</summary>
		public const int ALIGN_BASELINE = 0;
		public const int ALIGN_SUPERSCRIPT = 1;
		public const int ALIGN_SUBSCRIPT = 2;

		/// <summary>
		/// If true, text left-to-right, else right-to-left.
		/// </summary>
		internal Boolean ltr;

		/// <summary>
		/// If true, text uses Complex Script, else not.
		/// </summary>
		internal Boolean cs;

		/// <summary>
		/// Explicitly set font name. If set, it is used instead of the font name for the character set.
		/// </summary>
		private string fontname;

		/// <summary>
		/// If the fitText is in effect for this run.
		/// </summary>
		internal net.obteren.document.element.word.FitTextProperty fitText;

		/// <summary>
		/// Char borders.
		/// </summary>
		internal string bdr;

        /// <summary>
        /// Scaling factor applied to the displayed font size.
        /// </summary>
        private Float fontSizeScale;

        /// <summary>
        /// Scaling factor for small caps.
        /// </summary>
        private static Float scaleSmallCaps = Float.valueOf(0.65f);

        /// <summary>
		/// Raw rPr element. Null by default; created to keep unknown properties across imports/exports.
		/// </summary>
		public TinyElement rPr;

		/// <summary>
		/// The class (the header or style) that this element provides a value for.
		/// </summary>
		private IPropParent propParent;

		/// <summary>
		/// True if the cached values were saved as explicit properties.
		/// </summary>
		private bool cacheValuesSaved;

		/// <summary>
		/// True if this style is based on the imported style.
		/// </summary>
		private bool styleSetFromImport;

		/// <summary>
		/// The cached Font value, since creating it is relatively expensive (we do it MANY times.
		/// </summary>
		private FontProperty cacheFont;

		/// <summary>
		/// The cached fully populated Font value, since creating it is relatively expensive (we do it MANY times.
		/// </summary>
		private FontProperty cacheFullyPopulatedFont;

		/// <summary>
		/// The cached Boolean value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Boolean cacheBold;

		/// <summary>
		/// The cached Boolean value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Boolean cacheBoldCs;

		/// <summary>
		/// The cached Boolean value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Boolean cacheItalic;

		/// <summary>
		/// The cached Boolean value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Boolean cacheItalicCs;

		/// <summary>
		/// The cached Locale value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private LangProperty cacheLang;

		/// <summary>
		/// The cached Integer value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Integer cacheFontSize;

        /// <summary>
        /// The cached Integer value, since looking it up is relatively expensive (we do it MANY times.
        /// </summary>
        private Integer cacheFontSizeCs;

        /// <summary>
		/// The cached Hidden value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Boolean cacheHidden;

		/// <summary>
		/// The cached allCaps value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Boolean cacheAllCaps;

		/// <summary>
		/// The cached smallCaps value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Boolean cacheSmallCaps;

		/// <summary>
		/// The cached Integer value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Integer cachePosition;

		/// <summary>
		/// The cached Integer value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Integer cacheVertAlign;

		/// <summary>
		/// The cached RgbProperty value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private RgbProperty cacheHighlight;

		/// <summary>
		/// The cached Background value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Background cacheBackground;

		/// <summary>
		/// The cached ColorProperty value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private ColorProperty cacheForeColor;

		/// <summary>
		/// The cached UnderlineProperty value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private UnderlineProperty cacheUnderline;

		/// <summary>
		/// The cached Integer value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Integer cacheScaleChars;

		/// <summary>
		/// The cached Integer value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
        private Integer cacheStrikeThrough;

		/// <summary>
		/// The cached Boolean value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Boolean cacheShadow;

		/// <summary>
		/// The cached Boolean value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Boolean cacheEmboss;

		/// <summary>
		/// The cached Boolean value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Boolean cacheOutline;

		/// <summary>
		/// The cached Boolean value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
		private Boolean cacheEngrave;

		/// <summary>
		/// The cached Integer value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
        private Integer cacheKern;

		/// <summary>
		/// The cached Integer value, since looking it up is relatively expensive (we do it MANY times.
		/// </summary>
        private Integer cacheSpacing;


        /// <summary>
        /// Typed value for toggle processing.
        /// </summary>
		public class ProcessToggle : PropertyChaining.ProcessProperty
		{
			/// <summary>
			/// Combines the property at this level of the hierarchy with the result so far.
			/// </summary>
			/// <param name="combinedResult"> result of all properties processed till now. </param>
            /// <param name="thisLevel"> property applied at this level of the hierarchy. </param>
			/// <param name="hierarchy"> the level in the element hierarchy this property comes from. </param>
            /// <param name="tableStyleType"> the table style type of the element. </param>
            /// <param name="propertyType"> the kind of property it is. </param>
			/// <returns> the new cumulative property value. </returns>
			public virtual PropertyChaining.ProcessStatus process(object combinedResult, object thisLevel, int hierarchy, int tableStyleType, int propertyType)
			{
				Boolean result = (Boolean)combinedResult;
				ToggleProp thisLevelProp = (ToggleProp)thisLevel;
				if (hierarchy == 7 || hierarchy == 3)
				{
					// allow para to disable (and reenable) character property
					switch (thisLevelProp.getState())
					{
						case ToggleProp.STATE_OFF: // force false
							return new PropertyChaining.ProcessStatus(Boolean.FALSE, true);
						case ToggleProp.STATE_ON: // force true
							return new PropertyChaining.ProcessStatus(Boolean.TRUE, true);
						case ToggleProp.STATE_TOGGLE: // flip on repeated use
							if (hierarchy == 3)
								// a flip at the document default level turns the property on
								return new PropertyChaining.ProcessStatus(Boolean.TRUE, true);
							return new PropertyChaining.ProcessStatus(Boolean.valueOf(result.booleanValue() != true),true);
					}
				}
				if (thisLevelProp.getState() == ToggleProp.STATE_OFF)
					return new PropertyChaining.ProcessStatus(result, true);
				return new PropertyChaining.ProcessStatus(Boolean.valueOf(result.booleanValue() ^ Boolean.TRUE.booleanValue()),true);
			}
		}

		/// <summary>
		/// Typed value for para chaining.
		/// </summary>
		internal class ProcessLang : PropertyChaining.ProcessProperty
		{
			/// <summary>
			/// Combines the property at this level of the hierarchy with the result so far.
			/// </summary>
			/// <param name="combinedResult"> result of all properties processed till now. </param>
            /// <param name="thisLevel"> property applied at this level of the hierarchy. </param>
			/// <param name="hierarchy"> the level in the element hierarchy this property comes from. </param>
            /// <param name="tableStyleType"> the table style type of the element. </param>
			/// <param name="propertyType"> the kind of property it is. </param>
			/// <returns> the new cumulative property value. </returns>
			public virtual PropertyChaining.ProcessStatus process(object combinedResult, object thisLevel, int hierarchy, int tableStyleType, int propertyType)
			{
				LangProperty result = (LangProperty)combinedResult;
				LangProperty thisLevelProp = (LangProperty)thisLevel;
				if (thisLevelProp.getLatin() != null || thisLevelProp.getBidi() != null || thisLevelProp.getEastAsia() != null)
					result = new LangProperty(thisLevelProp.getLatin() == null ? result.getLatin() : thisLevelProp.getLatin(), thisLevelProp.getBidi() == null ? result.getBidi() : thisLevelProp.getBidi(), thisLevelProp.getEastAsia() == null ? result.getEastAsia() : thisLevelProp.getEastAsia());
				return new PropertyChaining.ProcessStatus(result, false);
			}
		}

		/// <summary>
		/// Typed value for para chaining.
		/// </summary>
		internal class ProcessFont : PropertyChaining.ProcessProperty
		{
			/// <summary>
			/// Combines the property at this level of the hierarchy with the result so far.
			/// </summary>
			/// <param name="combinedResult"> result of all properties processed till now. </param>
            /// <param name="thisLevel"> property applied at this level of the hierarchy. </param>
			/// <param name="hierarchy"> the level in the element hierarchy this property comes from. </param>
            /// <param name="tableStyleType"> the table style type of the element. </param>
			/// <param name="propertyType"> the kind of property it is. </param>
			/// <returns> the new cumulative property value. </returns>
			public virtual PropertyChaining.ProcessStatus process(object combinedResult, object thisLevel, int hierarchy, int tableStyleType, int propertyType)
			{
				FontProperty result = (FontProperty)combinedResult;
				string ascii = result.getAscii();
				string hAnsi = result.gethAnsi();
				string cs = result.getCs();
				string eastAsia = result.getEastAsia();
				string asciiTheme = result.getAsciiTheme();
				string hAnsiTheme = result.gethAnsiTheme();
				string csTheme = result.getCsTheme();
				string eastAsiaTheme = result.getEastAsiaTheme();
				Integer hint = result.getHint();
				FontProperty thisLevelProp = (FontProperty)thisLevel;
				if (thisLevelProp.getAscii() != null)
				{
					ascii = thisLevelProp.getAscii();
					asciiTheme = null;
				}
				if (thisLevelProp.gethAnsi() != null)
				{
					hAnsi = thisLevelProp.gethAnsi();
					hAnsiTheme = null;
				}
				if (thisLevelProp.getCs() != null)
				{
					cs = thisLevelProp.getCs();
					csTheme = null;
				}
				if (thisLevelProp.getEastAsia() != null)
				{
					eastAsia = thisLevelProp.getEastAsia();
					eastAsiaTheme = null;
				}
				if (thisLevelProp.getAsciiTheme() != null)
					asciiTheme = thisLevelProp.getAsciiTheme();
				if (thisLevelProp.gethAnsiTheme() != null)
					hAnsiTheme = thisLevelProp.gethAnsiTheme();
				if (thisLevelProp.getCsTheme() != null)
					csTheme = thisLevelProp.getCsTheme();
				if (thisLevelProp.getEastAsiaTheme() != null)
					eastAsiaTheme = thisLevelProp.getEastAsiaTheme();
				if (thisLevelProp.getHint() != null)
					hint = thisLevelProp.getHint();
				return new PropertyChaining.ProcessStatus(new FontProperty(ascii, hAnsi, cs, eastAsia, asciiTheme, hAnsiTheme, csTheme, eastAsiaTheme, hint), false);
			}
		}

		/// <summary>
		/// Typed value for para chaining.
		/// </summary>
		internal class ProcessColor : PropertyChaining.ProcessProperty
		{
			/// <summary>
			/// Combines the property at this level of the hierarchy with the result so far.
			/// </summary>
			/// <param name="combinedResult"> result of all properties processed till now. </param>
            /// <param name="thisLevel"> property applied at this level of the hierarchy. </param>
			/// <param name="hierarchy"> the level in the element hierarchy this property comes from. </param>
            /// <param name="tableStyleType"> the table style type of the element. </param>
			/// <param name="propertyType"> the kind of property it is. </param>
			/// <returns> the new cumulative property value. </returns>
			public virtual PropertyChaining.ProcessStatus process(object combinedResult, object thisLevel, int hierarchy, int tableStyleType, int propertyType)
			{
			    return new PropertyChaining.ProcessStatus(thisLevel, true);
            }
		}

		// static instances of all the above
	    private static readonly ProcessLang processLang = new ProcessLang();
	    private static readonly ProcessFont processFont = new ProcessFont();
	    private static readonly ProcessColor processColor = new ProcessColor();
	    private static readonly ProcessToggle processToggle = new ProcessToggle();

        /// <summary>
        /// Explicit defaults.
        /// </summary>
        private void ctor()
        {
            smallCaps = allCaps = hidden = null;
            background = null;
            highlight = null;
            foreColor = null;
            strikeThrough = vertAlign = position = scaleChars = null;
            underline = null;
            outline = emboss = shadow = null;
            engrave = null;
            style = null;
            this.ltr = Boolean.valueOf(true);
            cs = Boolean.valueOf(false);
            font = null;
            fontname = null;
            rPr = null;
            charset = 0;
            fontSize = null;
            fontSizeCs = null;
            boldCs = bold = null;
            italicCs = italic = null;
            lang = null;
            bdr = null;
            fitText = null;
            spacing = kern = null;
	        cacheValuesSaved = false;
        }

		/// <summary>
		/// Explicit defaults.
		/// </summary>
		/// <param name="src"> the element to copy from </param>
		/// <param name="deepCopy"> true if we copy all of the properties; false if we only copy the explicitly set properties </param>
		private void ctor(ElementChar src, bool deepCopy)
		{
			if (deepCopy)
			{
				this.hidden = src.hidden;
				this.allCaps = src.allCaps;
				this.smallCaps = src.smallCaps;
				this.highlight = src.highlight;
				this.background = src.background;
				this.foreColor = src.foreColor;
                this.scaleChars = src.scaleChars;
                this.position = src.position;
                this.vertAlign = src.vertAlign;
                this.strikeThrough = src.strikeThrough;
                this.underline = src.underline;
                this.shadow = src.shadow;
                this.emboss = src.emboss;
                this.outline = src.outline;
                this.engrave = src.engrave;
                this.style = src.style;
                this.ltr = src.ltr;
                this.cs = src.cs;
                if (src.font!=null)
                    this.font = new FontProperty(src.font);
                this.charset = src.charset;
                this.fontname = src.fontname;
                this.fontSize = src.fontSize;
                this.fontSizeCs = src.fontSizeCs;
                this.bold = src.bold;
                this.boldCs = src.boldCs;
                this.italic = src.italic;
                this.italicCs = src.italicCs;
                this.lang = src.lang;
                this.bdr = src.bdr;
                if (src.fitText!=null)
                    this.fitText = new net.obteren.document.element.word.FitTextProperty(src.fitText);
                this.kern = src.kern;
                this.spacing = src.spacing;
                this.cacheValuesSaved = src.cacheValuesSaved;
                if (src.rPr != null)
                    this.rPr = new TinyElement(src.rPr);
            }
			else
			{
				this.hidden = src.hidden;
				this.allCaps = src.allCaps;
				this.smallCaps = src.smallCaps;
				this.highlight = src.highlight;
				this.background = src.background;
				this.foreColor = src.foreColor;
                this.scaleChars = src.scaleChars;
                this.position = src.position;
                this.vertAlign = src.vertAlign;
                this.strikeThrough = src.strikeThrough;
                this.underline = src.underline;
                this.shadow = src.shadow;
                this.emboss = src.emboss;
                this.outline = src.outline;
                this.engrave = src.engrave;
                this.style = src.style;
                this.ltr = src.ltr;
                this.cs = src.cs;
                this.font = src.font;
                this.charset = src.charset;
                this.fontname = src.fontname;
                this.fontSize = src.fontSize;
                this.fontSizeCs = src.fontSizeCs;
                this.bold = src.bold;
                this.boldCs = src.boldCs;
                this.italic = src.italic;
                this.italicCs = src.italicCs;
                this.lang = src.lang;
                this.bdr = src.bdr;
                this.fitText = src.fitText;
                this.kern = src.kern;
                this.spacing = src.spacing;
                this.rPr = src.rPr;

                this.cacheValuesSaved = src.cacheValuesSaved;
            }
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="src"> the element to copy from. </param>
		/// <param name="propParent"> the class (the header or style) that this element provide a value for. </param>
		public ElementChar(IPropParent propParent, ElementChar src) : base(src)
		{
			ctor(src, true);
			this.propParent = propParent;
		}

		/// <summary>
		/// If true, this is effectively the same as the default properties here.
		/// </summary>
		/// <returns> true if effectively the same as the default properties here. </returns>
		public virtual bool isNull()
		{
			return (hidden == null && allCaps == null && smallCaps == null && highlight == null && background == null && scaleChars == null && position == null && vertAlign == null && strikeThrough == null && underline == null && shadow == null && emboss == null && outline == null && engrave == null && this.style == null && foreColor == null && bold == null && boldCs == null && italic == null && italicCs == null && lang == null && bdr == null && fitText == null && kern == null && spacing == null && rPr == null?1:0) != 0;
		}

		/// <summary>
		/// Sets the rPr element.
		/// </summary>
		/// <param name="value"> the rPr element. </param>
		public virtual void setRPr(TinyElement value)
		{
			rPr = value;
		}

		/// <summary>
		/// Returns the rPr element for this element (creates one if there isn't already one).
		/// </summary>
		/// <returns> the rPr element. </returns>
		public virtual TinyElement getRPr()
		{
			lazyCreatePropProp();
			return rPr;
		}

		/// <summary>
		/// Turn rPr into a real element if it isn't already.
		/// </summary>
		private void lazyCreatePropProp()
		{
			if (rPr == null)
				rPr = TinyElement.fromTagName("a:rPr", "xmlns:a", (string)PptxControl.pptxNamespaces.get("a")); // start w/ correct begin/end tag
		}

		/// <summary>
		/// Returns a toggle property, chained through the hierarchy.
		/// </summary>
		/// <param name="propElement"> the element containing the properties we need. </param>
		/// <param name="defaultValue"> the value if not found in any inheritable parent. </param>
		/// <returns> the desired property. </returns>
		private Boolean getToggleProperty(PropertyElement propElement, Boolean defaultValue)
		{
			return (Boolean)getProperty(propElement, defaultValue, processToggle, true);
		}

		/// <summary>
		/// Returns if text should be displayed bold.
		/// </summary>
		/// <returns> true if this should be bold. </returns>
		public virtual bool isBold()
		{
			if (cacheBold != null)
				return cacheBold.booleanValue();

			Boolean value = cacheBold = getToggleProperty(new BoldPropElement(), Boolean.valueOf(false));
			return value.booleanValue();
		}

		/// <summary>
		/// Returns if complex script text should be displayed bold.
		/// </summary>
		/// <returns> true if this should be bold. </returns>
		public virtual bool isBoldCs()
		{
			if (cacheBoldCs != null)
				return cacheBoldCs.booleanValue();

			Boolean value = cacheBoldCs = getToggleProperty(new BoldCsPropElement(), Boolean.valueOf(false));
			return value.booleanValue();
		}

		/// <summary>
		/// Returns if text should be displayed italic.
		/// </summary>
		/// <returns> true if this should be italic. </returns>
		public virtual bool isItalic()
		{
			if (cacheItalic != null)
				return cacheItalic.booleanValue();

			Boolean value = cacheItalic = getToggleProperty(new ItalicPropElement(), Boolean.valueOf(false));
			return value.booleanValue();
		}

		/// <summary>
		/// Returns if complex script text should be displayed italic.
		/// </summary>
		/// <returns> true if this should be italic. </returns>
		public virtual bool isItalicCs()
		{
			if (cacheItalicCs != null)
				return cacheItalicCs.booleanValue();

			Boolean value = cacheItalicCs = getToggleProperty(new ItalicCsPropElement(), Boolean.valueOf(false));
			return value.booleanValue();
		}

		/// <summary>
		/// Returns a property, chained through the hierarchy.
		/// </summary>
		/// <param name="propElement"> the element containing the properties we need. </param>
		/// <param name="defaultValue"> the value if not found in any inheritable parent. </param>
		/// <param name="processProp"> combines the property values of the levels. </param>
		/// <param name="outerIn"> the order the levels are processed in. </param>
		/// <returns> the desired property. </returns>
		public virtual object getProperty(PropertyElement propElement, object defaultValue, PropertyChaining.ProcessProperty processProp, bool outerIn)
		{
			return PropertyChaining.getProperty(this, PropertyChaining.PROPERTY_CHAR, propElement, defaultValue, processProp, outerIn);
		}

		/// <summary>
		/// Returns the parent paragraph for this element (null if none).
		/// </summary>
		/// <returns> parent paragraph, or null if none. </returns>
		public virtual ElementPara getPara()
		{
			ElementPara para = (ElementPara)getParentOfType(6);
			if (para != null)
				return para;
			if (propParent == null)
				return null;
			return propParent.getPara();
		}

		/// <summary>
		/// Returns if text should be displayed in capitals.
		/// </summary>
		/// <returns> true if text should be displayed in capitals. </returns>
		public virtual bool isAllCaps()
		{
			if (cacheAllCaps != null)
				return cacheAllCaps.booleanValue();

			Boolean value = cacheAllCaps = getToggleProperty(new AllCapsPropElement(), Boolean.valueOf(false));
			return value.booleanValue();
		}

		/// <summary>
		/// Returns if text should be embossed.
		/// </summary>
		/// <returns> true if text should be embossed. </returns>
		public virtual bool isEmboss()
		{
			if (cacheEmboss != null)
				return cacheEmboss.booleanValue();

			Boolean value = cacheEmboss = getToggleProperty(new EmbossPropElement(), Boolean.valueOf(false));
			return value.booleanValue();
		}

		/// <summary>
		/// Returns the explicitly set font size, in half points.
		/// </summary>
		/// <returns> the explicitly set font size, or null. </returns>
		public virtual Integer getFontSize()
		{
			return fontSize;
		}

		/// <summary>
		/// Returns the explicitly set complex script font size, in half points.
		/// </summary>
		/// <returns> the explicitly set complex script font size, or null. </returns>
		public virtual Integer getFontSizeCs()
		{
			return fontSizeCs;
		}

		/// <summary>
		/// Returns if text should be hidden.
		/// </summary>
		/// <returns> true if text should be hidden. </returns>
		public virtual bool isHidden()
		{
			if (cacheHidden != null)
				return cacheHidden.booleanValue();

			Boolean value = cacheHidden = getToggleProperty(new HiddenPropElement(), Boolean.valueOf(false));
			return value.booleanValue();
		}

		/// <summary>
		/// Returns the explicitly set kerning.
		/// </summary>
		/// <returns> the explicitly set kerning, or null. </returns>
		public virtual Integer getKern()
		{
			return kern;
		}

		/// <summary>
		/// Returns if text should be outlined.
		/// </summary>
		/// <returns> true if text should be outlined. </returns>
		public virtual bool isOutline()
		{
			if (cacheOutline != null)
				return cacheOutline.booleanValue();

			Boolean value = cacheOutline = getToggleProperty(new OutlinePropElement(), Boolean.valueOf(false));
			return value.booleanValue();
		}

		/// <summary>
		/// Returns the explicitly set position.
		/// </summary>
		/// <returns> the explicitly set position, or null. </returns>
		public virtual Integer getPosition()
		{
			return position;
		}

		/// <summary>
		/// Returns the explicitly set character scaling.
		/// </summary>
		/// <returns> the explicitly set character scaling, or null. </returns>
		public virtual Integer getScaleChars()
		{
			return scaleChars;
		}

		/// <summary>
		/// Returns if text should have a shadow.
		/// </summary>
		/// <returns> true if text should have a shadow. </returns>
		public virtual bool isCalculatedShadow()
		{
			if (cacheShadow != null)
				return cacheShadow.booleanValue();

			Boolean value = cacheShadow = getToggleProperty(new ShadowPropElement(), Boolean.valueOf(false));
			return value.booleanValue();
		}

		/// <summary>
		/// Returns if text should be displayed in small capitals. Never for para bullets.
		/// </summary>
		/// <returns> true if text should be displayed in small capitals. </returns>
		public virtual bool isSmallCaps()
		{
			if (cacheSmallCaps != null)
				return cacheSmallCaps.booleanValue();

			Boolean value = cacheSmallCaps = Boolean.valueOf(!isParaBulletProps() && getToggleProperty(new SmallCapsPropElement(), Boolean.valueOf(false)).booleanValue());
			return value.booleanValue();
		}

		/// <summary>
		/// Returns the explicitly set spacing.
		/// </summary>
		/// <returns> the explicitly set spacing, or null. </returns>
		public virtual Integer getSpacing()
		{
			return spacing;
		}

		/// <summary>
		/// Returns the explicitly set strike-through.
		/// </summary>
		/// <returns> the explicitly set strike-through, or null. </returns>
		public virtual Integer getStrikeThrough()
		{
			return strikeThrough;
		}

		/// <summary>
		/// Returns the explicitly set super/subscript.
		/// </summary>
		/// <returns> the explicitly set super/subscript, or null. </returns>
		public virtual Integer getVertAlign()
		{
			return vertAlign;
		}

		/// <summary>
		/// Returns the explicitly set highlight.
		/// </summary>
		/// <returns> the explicitly set highlight, or null. </returns>
		public virtual RgbProperty getHighlight()
		{
			return highlight;
		}

		/// <summary>
		/// Returns the explicitly set background.
		/// </summary>
		/// <returns> the explicitly set background, or null. </returns>
		public virtual Background getBackground()
		{
			return background;
		}

		/// <summary>
		/// Returns the explicitly set text color.
		/// </summary>
		/// <returns> the explicitly set text color, or null. </returns>
		public virtual ColorProperty getForeColor()
		{
			return foreColor;
		}

		/// <summary>
		/// Returns the explicitly set language.
		/// </summary>
		/// <returns> the explicitly set language, or null. </returns>
		public virtual LangProperty getLang()
		{
			return lang;
		}

		/// <summary>
		/// Returns the explicitly set underline.
		/// </summary>
		/// <returns> the explicitly set underline, or null. </returns>
		public virtual UnderlineProperty getUnderline()
		{
			return underline;
		}

		/// <summary>
		/// Clears all of the cached values.
		/// </summary>
		public override void clearCache()
		{
			cacheFullyPopulatedFont = null;
			cacheFont = null;
			cacheBold = null;
			cacheBoldCs = null;
			cacheItalic = null;
			cacheItalicCs = null;
			cacheLang = null;
			cacheFontSize = null;
			cacheFontSizeCs = null;
			cacheHidden = null;
			cacheAllCaps = null;
			cacheSmallCaps = null;
			cachePosition = null;
			cacheVertAlign = null;
			cacheBackground = null;
			cacheHighlight = null;
			cacheForeColor = null;
			cacheUnderline = null;
			cacheScaleChars = null;
			cacheStrikeThrough = null;
			cacheShadow = null;
			cacheEmboss = null;
			cacheOutline = null;
			cacheEngrave = null;
			cacheKern = null;
			cacheSpacing = null;
		}

		/// <summary>
		/// Return what type of Element this is.
		/// </summary>
		/// <returns> what type of Element this is. </returns>
		public override int getType()
		{
			return TYPE_CHAR;
		}

		/// <summary>
		/// Sets the parent paraStyle for this element portion. 
		/// </summary>
		/// <param name="paraStyle"> the paraStyle for this element portion. </param>
		public virtual void setParentStyle(ParaStyle paraStyle)
		{
			this.propParent = paraStyle;
		}

		/// <summary>
		/// Returns if text should be displayed bold for the specified region.
		/// </summary>
		/// <param name="region"> the region; the complex script region uses the complex script setting. </param>
		/// <returns> true if this should be bold. </returns>
		public virtual bool isBoldByRegion(int region)
		{
			return region == 2 ? isBoldCs() : isBold();
		}

		/// <summary>
		/// Sets the bold value for the given region. Use complex script form value if CS, else non-CS form.
		/// </summary>
		/// <param name="region"> either CS or another. </param>
		/// <param name="value"> true if bold. </param>
		public virtual void setBoldByRegion(int region, bool value)
		{
			if (region == 2)
			{
				boldCs = new ToggleProp(value);
				cacheBoldCs = null;
			}
			else
			{
				bold = new ToggleProp(value);
				cacheBold = null;
			}
		}

		/// <summary>
		/// Returns if text should be displayed bold for this character set.
		/// </summary>
		/// <returns> true if this should be bold. </returns>
		public virtual bool isBoldByCharset()
		{
			return charset == 2 ? isBoldCs() : isBold();
		}

		/// <summary>
		/// Returns if text should be displayed italic for the specified region.
		/// </summary>
		/// <param name="region"> the region; the complex script region uses the complex script setting. </param>
		/// <returns> true if this should be italic. </returns>
		public virtual bool isItalicByRegion(int region)
		{
			return region == 2 ? isItalicCs() : isItalic();
		}

		/// <summary>
		/// Sets the italic value for the given region. Use complex script form value if CS, else non-CS form.
		/// </summary>
		/// <param name="region"> either CS or another. </param>
		/// <param name="value"> true if italic. </param>
		public virtual void setItalicByRegion(int region, bool value)
		{
			if (region == 2)
			{
				italicCs = new ToggleProp(value);
				cacheItalicCs = null;
			}
			else
			{
				italic = new ToggleProp(value);
				cacheItalic = null;
			}
		}

		/// <summary>
		/// Returns if text should be displayed italic for this character set.
		/// </summary>
		/// <returns> true if this should be italic. </returns>
		public virtual bool isItalicByCharset()
		{
			return charset == 2 ? isItalicCs() : isItalic();
		}

		/// <summary>
		/// Returns the direction for this section of text (if true, left-to-right, else right-to-left).
		/// </summary>
		/// <returns> the direction for this section of text (if true, left-to-right, else right-to-left). </returns>
		public virtual bool isLtr()
		{
            if(ltr != null)
			    return ltr.booleanValue();
            net.obteren.env.TRAP.trap();
            ElementPara para = getPara();
		    if (para == null)
		    {
	            net.obteren.env.TRAP.trap();
                return true;
            }
	        net.obteren.env.TRAP.trap();
            return !para.getProps().getCalculatedBidi();
		}

		/// <summary>
		/// Used at import to set every property that is not set here to the explicitly set value of the
		/// desired properties (toggles use their calculated value).
		/// </summary>
		/// <param name="desiredProperties"> the settings we want this output to have (typically from some other format). </param>
		public  override void setDiffAsExplicitNoCalculated(Element desiredProperties)
		{
			ElementChar desired = (ElementChar)desiredProperties;

			if (allCaps == null)
				this.allCaps = new ToggleProp(desired.isAllCaps());
			if (bold == null)
				this.bold = new ToggleProp(desired.isBold());
			if (boldCs == null)
				this.boldCs = new ToggleProp(desired.isBoldCs());
			if (emboss == null)
				this.emboss = new ToggleProp(desired.isEmboss());
		    if (font == null)
				this.font = desired.getFont();
			if (fontSize == null)
				this.fontSize = desired.getFontSize();
			if (fontSizeCs == null)
				this.fontSizeCs = desired.getFontSizeCs();
			if (hidden == null)
				this.hidden = new ToggleProp(desired.isHidden());
			if (italic == null)
				this.italic = new ToggleProp(desired.isItalic());
			if (italicCs == null)
				this.italicCs = new ToggleProp(desired.isItalicCs());
			if (kern == null)
				kern = desired.getKern();
			if (outline == null)
				this.outline = new ToggleProp(desired.isOutline());
			if (position == null)
				position = desired.getPosition();
			if (scaleChars == null)
				scaleChars = desired.getScaleChars();
			if (shadow == null)
				this.shadow = new ToggleProp(desired.isCalculatedShadow());
			if (smallCaps == null)
				this.smallCaps = new ToggleProp(desired.isSmallCaps());
			if (spacing == null)
				spacing = desired.getSpacing();
			if (strikeThrough == null)
				strikeThrough = desired.getStrikeThrough();
			if (vertAlign == null)
				vertAlign = desired.getVertAlign();
			if (highlight == null)
				highlight = desired.getHighlight();
			if (background == null)
				background = desired.getBackground();
			if (foreColor == null)
				foreColor = desired.getForeColor();
			if (lang == null)
				lang = desired.getLang();
			if (underline == null)
				underline = desired.getUnderline();

			clearCache();
		}

        /// <summary>
        /// Used at import to set up explicit properties for styling text dynamically. After such a call, everything
        /// will be defined, None of the properties will be inherited and all of the properties will have
        /// whatever unique settings we normally apply.
        /// </summary>
        /// <param name="desiredProperties"> the settings we want this output to have (typically from some other format). </param>
        public virtual void forceDiffAsExplicit(Element desiredProperties)
        {
            setDiffAsExplicit(desiredProperties, true);
        }

        /// <summary>
        /// Used at import to set up explicit properties for styling text dynamically. After such a call, everything
        /// will be defined, None of the properties will be inherited and all of the properties will have
        /// whatever unique settings we normally apply.
        /// </summary>
        /// <param name="desiredProperties"> the settings we want this output to have (typically from some other format). </param>
        public  override void setDiffAsExplicit(Element desiredProperties)
        {
            setDiffAsExplicit(desiredProperties, false);
        }

		/// <summary>
		/// Used at import to set up explicit properties for styling text dynamically. After such a call, everything
		/// will be defined, None of the properties will be inherited and all of the properties will have
		/// whatever unique settings we normally apply.
		/// </summary>
		/// <param name="desiredProperties"> the settings we want this output to have (typically from some other format). </param>
        /// <param name="forceProps"> if true, force all but null (default) values to be explicit properties. </param>
		public virtual void setDiffAsExplicit(Element desiredProperties, bool forceProps)
		{
			ElementChar desired = (ElementChar)desiredProperties;

			if (forceProps || (this.allCaps == null && this.isAllCaps() != desired.isAllCaps()))
				this.allCaps = new ToggleProp(desired.isAllCaps());
			if (forceProps || (this.bold == null && this.isBold() != desired.isBold()))
				this.bold = new ToggleProp(desired.isBold());
			if (forceProps || (this.boldCs == null && this.isBoldCs() != desired.isBoldCs()))
				this.boldCs = new ToggleProp(desired.isBoldCs());
			if (forceProps || (this.emboss == null && this.isEmboss() != desired.isEmboss()))
				this.emboss = new ToggleProp(desired.isEmboss());
			if (forceProps || (!(this.getFullyPopulatedFont().equals(desired.getFullyPopulatedFont()))))
			{
				if (font == null)
					font = desired.getCalculatedFont();
				else
				{
					FontProperty fillInProps = desired.getCalculatedFont();
					string asciiTheme = forceProps || font.getAsciiTheme() == null ? fillInProps.getAsciiTheme() : font.getAsciiTheme();
					string hAnsiTheme = forceProps || font.gethAnsiTheme() == null ? fillInProps.gethAnsiTheme() : font.gethAnsiTheme();
					string csTheme = forceProps || font.getCsTheme() == null ? fillInProps.getCsTheme() : font.getCsTheme();
					string eastAsiaTheme = forceProps || font.getEastAsiaTheme() == null ? fillInProps.getEastAsiaTheme() : font.getEastAsiaTheme();
					string ascii;
					if (font.getAscii() != null && font.getAsciiTheme() == null)
					{
						ascii = font.getAscii();
						asciiTheme = null; // explicit beats a theme if both set
					}
					else
						ascii = asciiTheme == null ? fillInProps.getAscii() : null;
					string hAnsi;
					if (font.gethAnsi() != null && font.gethAnsiTheme() == null)
					{
						hAnsi = font.gethAnsi();
						hAnsiTheme = null; // explicit beats a theme if both set
					}
					else
						hAnsi = hAnsiTheme == null ? fillInProps.gethAnsi() : null;
					string cs;
					if (font.getCs() != null && font.getCsTheme() == null)
					{
						cs = font.getCs();
						csTheme = null; // explicit beats a theme if both set
					}
					else
						cs = csTheme == null ? fillInProps.getCs() : null;
					string eastAsia;
					if (font.getEastAsia() != null && font.getEastAsiaTheme() == null)
					{
						eastAsia = font.getEastAsia();
						eastAsiaTheme = null; // explicit beats a theme if both set
					}
					else
						eastAsia = eastAsiaTheme == null ? fillInProps.getEastAsia() : null;
					font = new FontProperty(ascii, hAnsi, cs, eastAsia, asciiTheme, hAnsiTheme, csTheme, eastAsiaTheme, (font.getHint() == null ? fillInProps.getHint() : font.getHint()));
				}
			}
		    if (forceProps || (this.fontSize == null && this.getCalculatedFontSize() != desired.getCalculatedFontSize()))
				this.fontSize = Integer.valueOf(desired.getCalculatedFontSize());
		    if (forceProps || (this.fontSizeCs == null && this.getCalculatedFontSizeCs() != desired.getCalculatedFontSizeCs()))
				this.fontSizeCs = Integer.valueOf(desired.getCalculatedFontSizeCs());
		    if (forceProps || (this.hidden == null && this.isHidden() != desired.isHidden()))
				this.hidden = new ToggleProp(desired.isHidden());
			if (forceProps || (this.italic == null && this.isItalic() != desired.isItalic()))
				this.italic = new ToggleProp(desired.isItalic());
			if (forceProps || (this.italicCs == null && this.isItalicCs() != desired.isItalicCs()))
				this.italicCs = new ToggleProp(desired.isItalicCs());
            if (forceProps || (this.kern == null && this.getCalculatedKern() != desired.getCalculatedKern()))
                kern = Integer.valueOf(desired.getCalculatedKern());
			if (forceProps || (this.outline == null && this.isOutline() != desired.isOutline()))
				this.outline = new ToggleProp(desired.isOutline());
            if (forceProps || (this.position == null && getCalculatedPosition() != desired.getCalculatedPosition()))
                position = Integer.valueOf(desired.getCalculatedPosition());
            if (forceProps || (this.scaleChars == null && getCalculatedScaleChars() != desired.getCalculatedScaleChars()))
                scaleChars = Integer.valueOf(desired.getCalculatedScaleChars());
            if (forceProps || (this.shadow == null && this.isCalculatedShadow() != desired.isCalculatedShadow()))
				this.shadow = new ToggleProp(desired.isCalculatedShadow());
			if (forceProps || (this.smallCaps == null && this.isSmallCaps() != desired.isSmallCaps()))
				this.smallCaps = new ToggleProp(desired.isSmallCaps());
			if (forceProps || (this.spacing == null && getCalculatedSpacing() != desired.getCalculatedSpacing()))
				this.spacing = Integer.valueOf(desired.getCalculatedSpacing());
            if (forceProps || (this.strikeThrough == null && getCalculatedStrikeThrough() != desired.getCalculatedStrikeThrough()))
                strikeThrough = Integer.valueOf(desired.getCalculatedStrikeThrough());
            if (forceProps || (this.vertAlign == null && getCalculatedVertAlign() != desired.getCalculatedVertAlign()))
				this.vertAlign = Integer.valueOf(desired.getCalculatedVertAlign());
			if (forceProps || (this.highlight == null && getCalculatedHighlight() != desired.getCalculatedHighlight()))
				highlight = desired.getCalculatedHighlight();
			if (getCalculatedBackground() != null && (!(getCalculatedBackground().equals(desired.getCalculatedBackground()))))
				background = desired.getCalculatedBackground();
			if (getCalculatedForeColor() != null && (!(getCalculatedForeColor().equals(desired.getCalculatedForeColor()))))
				foreColor = desired.getForeColorProp();
			if (getCalculatedLang() != null && (!(getCalculatedLang().equals(desired.getCalculatedLang()))))
				lang = desired.getCalculatedLang();
			if (getCalculatedUnderline() != null && (!(getCalculatedUnderline().equals(desired.getCalculatedUnderline()))))
                this.underline = desired.getCalculatedUnderline();
						
			clearCache();
		}

		/// <summary>
		/// Where a theme font name maps to a different font in the other theme, sets the font of our theme explicitly.
		/// </summary>
		/// <param name="selfTheme"> our theme. </param>
		/// <param name="otherTheme"> the other theme. </param>
		public override void setThemeDiffAsExplicit(Theme selfTheme, Theme otherTheme)
		{
			FontProperty calculatedFont = getCalculatedFont();
			string asciiTheme = calculatedFont.getAsciiTheme();
			string hAnsiTheme = calculatedFont.gethAnsiTheme();
			string csTheme = calculatedFont.getCsTheme();
			string eastAsiaTheme = calculatedFont.getEastAsiaTheme();
			java.util.Locale locale = getLocale();
			if (locale == null)
				locale = java.util.Locale.US;
			string ascii = mapFontName(asciiTheme, selfTheme, otherTheme, locale);
			string hAnsi = mapFontName(hAnsiTheme, selfTheme, otherTheme, locale);
			string cs = mapFontName(csTheme, selfTheme, otherTheme, locale);
			string eastAsia = mapFontName(eastAsiaTheme, selfTheme, otherTheme, locale);
			FontProperty original = calculatedFont;
			if (ascii != null)
				calculatedFont = calculatedFont.dupWithOverrides(ascii, calculatedFont.gethAnsi(), calculatedFont.getCs(), calculatedFont.getEastAsia(), null, calculatedFont.gethAnsiTheme(), calculatedFont.getCsTheme(), calculatedFont.getEastAsiaTheme(), calculatedFont.getHint());
			if (hAnsi != null)
				calculatedFont = calculatedFont.dupWithOverrides(calculatedFont.getAscii(), hAnsi, calculatedFont.getCs(), calculatedFont.getEastAsia(), calculatedFont.getAsciiTheme(), null, calculatedFont.getCsTheme(), calculatedFont.getEastAsiaTheme(), calculatedFont.getHint());
			if (cs != null)
				calculatedFont = calculatedFont.dupWithOverrides(calculatedFont.getAscii(), calculatedFont.gethAnsi(), cs, calculatedFont.getEastAsia(), calculatedFont.getAsciiTheme(), calculatedFont.gethAnsiTheme(), null, calculatedFont.getEastAsiaTheme(), calculatedFont.getHint());
			if (eastAsia != null)
				calculatedFont = calculatedFont.dupWithOverrides(calculatedFont.getAscii(), calculatedFont.gethAnsi(), calculatedFont.getCs(), eastAsia, calculatedFont.getAsciiTheme(), calculatedFont.gethAnsiTheme(), calculatedFont.getCsTheme(), null, calculatedFont.getHint());
			if (original != calculatedFont)
				setFont(calculatedFont);
		}

		public virtual ToggleProp getBold()
		{
			return bold;
		}

		public virtual void setBold(ToggleProp bold)
		{
			this.bold = bold;
			cacheBold = null;
		}

		public virtual ToggleProp getBoldCs()
		{
			return boldCs;
		}

		public virtual void setBoldCs(ToggleProp boldCs)
		{
			this.boldCs = boldCs;
			cacheBoldCs = null;
		}

		public virtual ToggleProp getItalic()
		{
			return italic;
		}

		public virtual void setItalic(ToggleProp italic)
		{
			this.italic = italic;
			cacheItalic = null;
		}

		public virtual ToggleProp getItalicCs()
		{
			return italicCs;
		}

		public virtual void setItalicCs(ToggleProp italicCs)
		{
			this.italicCs = italicCs;
			cacheItalicCs = null;
		}

		public virtual void setUnderline(UnderlineProperty underline)
		{
			this.underline = underline;
			cacheUnderline = null;
		}

		public virtual void setHighlight(RgbProperty highlight)
		{
			this.highlight = highlight;
			cacheHighlight = null;
		}

		public virtual void setBackground(Background background)
		{
			this.background = background;
			cacheBackground = null;
		}

		public virtual ToggleProp getHidden()
		{
			return hidden;
		}

		public virtual void setHidden(ToggleProp hidden)
		{
			this.hidden = hidden;
			cacheHidden = null;
		}

		public virtual ToggleProp getAllCaps()
		{
			return allCaps;
		}

		public virtual void setAllCaps(ToggleProp allCaps)
		{
			this.allCaps = allCaps;
			cacheAllCaps = null;
		}

		public virtual ToggleProp getSmallCaps()
		{
			return smallCaps;
		}

		public virtual void setSmallCaps(ToggleProp smallCaps)
		{
			this.smallCaps = smallCaps;
			cacheSmallCaps = null;
		}

		public virtual ToggleProp getShadow()
		{
			return shadow;
		}

		public virtual void setShadow(ToggleProp shadow)
		{
			this.shadow = shadow;
			cacheShadow = null;
		}

		public virtual ToggleProp getEmboss()
		{
			return emboss;
		}

		public virtual void setEmboss(ToggleProp emboss)
		{
			this.emboss = emboss;
			cacheEmboss = null;
		}

		public virtual ToggleProp getOutline()
		{
			return outline;
		}

		public virtual void setOutline(ToggleProp outline)
		{
			this.outline = outline;
			cacheOutline = null;
		}

		public virtual Boolean getEngrave()
		{
			return engrave;
		}

		public virtual void setEngrave(Boolean engrave)
		{
			this.engrave = engrave;
			cacheEngrave = null;
		}

		public virtual void setScaleChars(Integer scaleChars)
		{
			this.scaleChars = scaleChars;
			cacheScaleChars = null;
		}

		public virtual void setStrikeThrough(Integer strikeThrough)
		{
			this.strikeThrough = strikeThrough;
			cacheStrikeThrough = null;
		}

		public virtual void setPosition(Integer position)
		{
			this.position = position;
			cachePosition = null;
		}

		public virtual void setVertAlign(Integer vertAlign)
		{
			this.vertAlign = vertAlign;
			cacheVertAlign = null;
		}

		public virtual void setKern(Integer kern)
		{
			this.kern = kern;
			cacheKern = null;
		}

		public virtual void setSpacing(Integer spacing)
		{
			this.spacing = spacing;
			cacheSpacing = null;
		}

		/// <summary>
		/// Renames the theme color of the text color where the resolver renamed it.
		/// </summary>
		/// <param name="resolver"> resolves theme conflicts. </param>
		public virtual void resolveThemes(ThemeConflictResolver resolver)
		{
			if (foreColor != null)
				foreColor.setThemeColor(resolver.getRenamedColorName(foreColor.getThemeColor()));
		}

		/// <summary>
		/// Sets the font for this character, overriding the current font where one is set.
		/// </summary>
		public virtual void setFont(string ascii, string hAnsi, string cs, string eastAsia, string asciiTheme, string hAnsiTheme, string csTheme, string eastAsiaTheme, Integer hint)
		{
			if (font == null)
				font = new FontProperty(ascii, hAnsi, cs, eastAsia, asciiTheme, hAnsiTheme, csTheme, eastAsiaTheme, hint);
			else
				font = font.dupWithOverrides(ascii, hAnsi, cs, eastAsia, asciiTheme, hAnsiTheme, csTheme, eastAsiaTheme, hint);
			cacheFullyPopulatedFont = null;
			cacheFont = null;
		}

		/// <summary>
		/// Sets the explicit font name.
		/// </summary>
		/// <param name="fontname"> the explicit font name. </param>
		public virtual void setFontName(string fontname)
		{
			this.fontname = fontname;
		}

        /// <summary>
        /// Retrieves the fully populated illustration of the font, the theme and explicit settings.
        /// 
        /// This is complicated by a wide range of possibilities:
        /// <ul>
        /// <li>The font is populated with a specified font and theme (normal).</li>
        /// <li>The font is populated with a specified font only.</li>
        /// <li>The font is populated with a theme only (either list or font table can be missing).</li>
        /// <li>The font is not populated at all.</li>
        /// </ul>
        /// The current definition of fully populated is that all four of the non-theme fonts are population.
        /// </summary>
        /// <returns> the fully populated illustration of the font (the theme and explicit settings). </returns>
        public virtual FontProperty getFullyPopulatedFont()
        {
            if (cacheFullyPopulatedFont != null)
                return cacheFullyPopulatedFont;
            FontProperty calculatedFont = getCalculatedFont();
            DocHeader header = this.getDocHeader();
            if (header != null && header.getTheme() != null)
            {
                LangProperty langProperty = getCalculatedLang();
                string ascii = calculatedFont.getAsciiTheme() == null ? null : getThemedFont(calculatedFont.getAsciiTheme(), header, langProperty.getLatin());
                string hAnsi = calculatedFont.gethAnsiTheme() == null ? null : getThemedFont(calculatedFont.gethAnsiTheme(), header, langProperty.getLatin());
                string cs = 	calculatedFont.getCsTheme() == null ? null : getThemedFont(calculatedFont.getCsTheme(), header, langProperty.getBidi());
                string eastAsia = calculatedFont.getEastAsiaTheme() == null ? null : getThemedFont(calculatedFont.getEastAsiaTheme(), header, langProperty.getEastAsia());
                if (ascii == null && calculatedFont.getAscii() == null && calculatedFont.getAsciiTheme() == null)
                    ascii = "Calibri";
                if (hAnsi == null && calculatedFont.gethAnsi() == null && calculatedFont.gethAnsiTheme() == null)
                    hAnsi = "Calibri";
                if (cs == null && calculatedFont.getCs() == null && calculatedFont.getCsTheme() == null)
                    cs = "Calibri";
                if (eastAsia == null && calculatedFont.getEastAsia() == null && calculatedFont.getEastAsiaTheme() == null)
                    eastAsia = "Calibri";
                return cacheFullyPopulatedFont = new FontProperty(ascii == null ? calculatedFont.getAscii() : ascii, hAnsi == null ? calculatedFont.gethAnsi() : hAnsi, cs == null ? calculatedFont.getCs() : cs, eastAsia == null ? calculatedFont.getEastAsia() : eastAsia, calculatedFont.getAsciiTheme(), calculatedFont.gethAnsiTheme(), calculatedFont.getCsTheme(), calculatedFont.getEastAsiaTheme(), calculatedFont.getHint());
            }
            if (calculatedFont.getAscii() != null && calculatedFont.gethAnsi() != null && calculatedFont.getCs() != null && calculatedFont.getEastAsia() != null)
                return cacheFullyPopulatedFont = calculatedFont;
            return cacheFullyPopulatedFont = new FontProperty(calculatedFont.getAscii() == null ? "Calibri" : calculatedFont.getAscii(), calculatedFont.gethAnsi() == null ? "Calibri" : calculatedFont.gethAnsi(), calculatedFont.getCs() == null ? "Calibri" : calculatedFont.getCs(), calculatedFont.getEastAsia() == null ? "Calibri" : calculatedFont.getEastAsia(), calculatedFont.getAsciiTheme(), calculatedFont.gethAnsiTheme(), calculatedFont.getCsTheme(), calculatedFont.getEastAsiaTheme(), Integer.valueOf(calculatedFont.getHint() == null ? 0 : calculatedFont.getHint().intValue()));
        }

		/// <summary>
		/// Returns the name of the font for this element.
		/// </summary>
		/// <returns> the name of the font for this element. </returns>
		public virtual FontProperty getCalculatedFont()
		{
			if (cacheFont != null)
				return cacheFont;

		    FontProperty property  = cacheFont = (FontProperty)getProperty(new FontPropElement(), new FontProperty(), processFont, false);
		    return property;
        }

		/// <summary>
		/// Returns the kerning for this element.
		/// </summary>
		/// <returns> the kerning for this element. </returns>
		public virtual int getCalculatedKern()
		{
			if (cacheKern != null)
				return cacheKern.intValue();

            Integer intValue = cacheKern = (Integer)getObjectProperty(new KernPropElement(), Integer.valueOf(0));
		    return intValue.intValue();
        }

		/// <summary>
		/// Returns the position for this element.
		/// </summary>
		/// <returns> the position for this element. </returns>
		public virtual int getCalculatedPosition()
		{
			if (cachePosition != null)
				return cachePosition.intValue();

            Integer intValue = cachePosition = (Integer)getObjectProperty(new PositionPropElement(), Integer.valueOf(0));
		    return intValue.intValue();
        }

		/// <summary>
		/// Returns the scale chars for this element.
		/// </summary>
		/// <returns> the scale chars for this element. </returns>
		public virtual int getCalculatedScaleChars()
		{
			if (cacheScaleChars != null)
				return cacheScaleChars.intValue();

            Integer intValue = cacheScaleChars = (Integer)getObjectProperty(new ScaleCharsPropElement(), Integer.valueOf(100));
		    return intValue.intValue();
        }

        /// <summary>
        /// Returns the spacing for this element.
        /// </summary>
        /// <returns> the spacing for this element. </returns>
        public virtual int getCalculatedSpacing()
        {
            if (cacheSpacing != null)
                return cacheSpacing.intValue();

            Integer integer = cacheSpacing = (Integer)getObjectProperty(new SpacingPropElement(), Integer.valueOf(0));
            return integer.intValue();
        }

		/// <summary>
		/// Returns the strike-through for this element.
		/// </summary>
		/// <returns> the strike-through for this element. </returns>
		public virtual int getCalculatedStrikeThrough()
		{
			if (cacheStrikeThrough != null)
				return cacheStrikeThrough.intValue();

            Integer intValue = cacheStrikeThrough = (Integer)getObjectProperty(new StrikeThroughPropElement(), Integer.valueOf(0));
		    return intValue.intValue();
        }

		/// <summary>
		/// Returns the super/subscript value for this element.
		/// </summary>
		/// <returns> the super/subscript value for this element. </returns>
		public virtual int getCalculatedVertAlign()
		{
			if (cacheVertAlign != null)
				return cacheVertAlign.intValue();

            Integer intValue = cacheVertAlign = (Integer)getObjectProperty(new VertAlignPropElement(), Integer.valueOf(0));
		    return intValue.intValue();
        }

		/// <summary>
		/// Returns the highlighting color for this element, or null if there is no highlighting.
		/// </summary>
		/// <returns> the highlighting color for this element, or null if there is no highlighting. </returns>
		public virtual RgbProperty getCalculatedHighlight()
		{
			if (cacheHighlight != null)
				return cacheHighlight;

		    RgbProperty rgbProperty = (RgbProperty)getObjectProperty(new HighlightPropElement(), RgbProperty.AUTO);
		    if (rgbProperty.isAuto())
		        return null;
            RgbProperty p = cacheHighlight = rgbProperty;
		    return p;
        }

		/// <summary>
		/// Returns the background for this element.
        /// 
        /// Note this does not work if shading sets a pattern.
		/// </summary>
		/// <returns> the background for this element. </returns>
		public virtual Background getCalculatedBackground()
		{
			if (cacheBackground != null)
				return cacheBackground;

		    Background background = cacheBackground = (Background)getObjectProperty(new BackgroundPropElement(), Background.DEFAULT_NONE);
		    return background;
        }

		/// <summary>
		/// Returns the color of the text.
		/// </summary>
		/// <returns> the color of the text. </returns>
		public virtual RgbColor getCalculatedForeColor()
		{
            RgbColor background = this.getCalculatedBackColorIncludingParaAndCell();
            if (background == null)
                background = RgbColor.WHITE;
		    ColorProperty property = this.getForeColorProp();
		    DocHeader docHeader = getDocHeader();
		    return property.getRgbColor(docHeader == null ? null : docHeader.getTheme(), background);
		}

		/// <summary>
		/// Returns the color of the text.
		/// </summary>
		/// <returns> the color of the text. </returns>
		public virtual ColorProperty getForeColorProp()
		{
			if (cacheForeColor != null)
				return cacheForeColor;

            ColorProperty property = cacheForeColor = (ColorProperty)getProperty(new ForeColorPropElement(), ColorProperty.AUTO, processColor, true);
		    return property;
        }

		/// <summary>
		/// Returns the underline definition.
		/// </summary>
		/// <returns> the underline definition. </returns>
		public virtual UnderlineProperty getCalculatedUnderline()
		{
			if (cacheUnderline != null)
				return cacheUnderline;

            UnderlineProperty underline = (UnderlineProperty)getProperty(new UnderlinePropElement(), UnderlineProperty.NO_UNDERLINE, (PropertyChaining.ProcessProperty)PropertyChaining.processObject, true);
		    UnderlineProperty property;
		    if (underline.getColor()!=null)
		        return property = cacheUnderline = underline;
		    return property = cacheUnderline = new UnderlineProperty(underline.getType(), new ColorProperty(this.getCalculatedForeColor()));
        }

        /// <summary>
        /// Maps the given mapped theme font name into the actual Themes used.
        /// If the fonts are the same, we return null.
        /// </summary>
        /// <param name="fontName"> the mapped theme font name. </param>
        /// <param name="selfTheme"> our theme. </param>
        /// <param name="otherTheme"> the other ('this theme) theme. </param>
        /// <param name="locale"> the language being used. </param>
        /// <returns> the actual Theme name to use, or null if none set. </returns>
        private string mapFontName(string fontName, Theme selfTheme, Theme otherTheme, java.util.Locale locale)
        {
            string fontSelf = null;
            if (fontName != null)
            {
                fontSelf = selfTheme.getFontMajorOrMinor(fontName, locale);
                string fontThem = otherTheme.getFontMajorOrMinor(fontName, locale);
                if (fontSelf == null || fontThem == null || net.obteren.NetCompatibility.StringSupport.Equals(fontSelf, fontThem))
                    fontSelf = null;
            }
            return fontSelf;
        }

        /// <summary>
        /// Returns the fontname appropriate for the current character set.
        /// </summary>
        /// <returns> the fontname appropriate for the current character set. </returns>
        public virtual string getFontNameByCharset()
        {
            return getFontNameByRegion(charset);
        }

        /// <summary>
        /// Returns the font name for the specified theme and language.
        /// </summary>
        /// <param name="theme"> the theme to use in binding to a font. </param>
        /// <param name="docHeader"> the document header so we can look up font names by theme. </param>
        /// <param name="locale"> language we want to use. </param>
        /// <returns> the font name for the specified theme and language. </returns>
        private static string getThemedFont(string theme, DocHeader docHeader, java.util.Locale locale)
        {
            string name;
            if (StringUtils.startsWith(theme, "major"))
                name = docHeader.getTheme().getFontMajor(theme, locale);
            else
                name = docHeader.getTheme().getFontMinor(theme, locale);
            FontAttributes fa = docHeader.getFont(name);
            if (fa != null)
                return fa.getName();
            return name;
        }

        /// <summary>
        /// Returns an object property (not boolean or number, but an object).
        /// </summary>
        /// <param name="propElement"> the element containing the properties we need. </param>
        /// <param name="defaultValue"> the value if not found in any inheritable parent. </param>
        /// <returns> the desired property. </returns>
        private object getObjectProperty(PropertyElement propElement, object defaultValue)
        {
            return getProperty(propElement, defaultValue, (PropertyChaining.ProcessProperty)PropertyChaining.processObject, true);
        }

        /// <summary>
        /// Returns the reduced font size for a SUPER or SUB SCRIPT.
        /// </summary>
        /// <param name="halfPoints"> the original font size. </param>
        /// <returns> the reduced font size. </returns>
        public static int reduceFontSizeForScript(int halfPoints)
        {
            return halfPoints * 2 / 3;
        }

        /// <summary>
        /// Returns the full font size, adjusted for SUB and SUPER script characters.
        /// </summary>
        /// <param name="region"> the version to return (CS or non-CS). </param>
        /// <returns> the full font size, adjusted for SUB and SUPER script characters. </returns>
        public virtual int getDisplayedFontSize(int region)
        {
            int size = region == 2 ? getCalculatedFontSizeCs() : getCalculatedFontSize();
            if (getCalculatedVertAlign() != 0)
            {
                size = reduceFontSizeForScript(size);
            }
            if (fontSizeScale != null)
                return (int)(size * fontSizeScale.floatValue() + 0.5f);
            return size;
        }

		/// <summary>
		/// If true, this is a para bullet rather than chars in the para.
		/// </summary>
		/// <returns> If true, this is a para bullet rather than chars in the para. </returns>
		public virtual bool isParaBulletProps()
		{
			return propParent is ElementParaProps;
		}

		/// <summary>
		/// Returns the parent Cell for this element (null if none).
		/// </summary>
		/// <returns> parent Cell, or null if none. </returns>
		public virtual net.obteren.document.element.table.ElementCell getCell()
		{
			net.obteren.document.element.table.ElementCell cell = (net.obteren.document.element.table.ElementCell)getParentOfType(2);
			if (cell != null)
				return cell;
			if (propParent == null)
				return null;
			return propParent.getCell();
		}

        /// <summary>
        /// Returns the color of the background - note that this may not always return a highlight or a background;
        /// it may include the para or cell.
        /// </summary>
        /// <returns> the color of the background (or paragraph, cell...) or null for none. </returns>
        public virtual RgbColor getCalculatedBackColorIncludingParaAndCell()
        {
            RgbProperty highlight = getCalculatedHighlight();
            if (highlight != null)
                return highlight.getRgbColor(null);
            Background background = getCalculatedBackground();
            if (background.isNull())
            {
                ElementPara para = getPara();
                if (para != null)
                {
                    background = para.getProps().getCalculatedBackground();
                    if (background.isNull())
                    {
                        net.obteren.document.element.table.ElementCell cell = getCell();
                        if (cell != null)
                            background = cell.getProps().getCalculatedBackground();
                    }                    
                }
            }
            if (background.isNull())
                return null;
            DocHeader docHeader = getDocHeader();
            return background.getAsSolidColor(docHeader == null ? null : docHeader.getTheme(), null);
        }

        /// <summary>
        /// Returns the explicitly set fontname.
        /// </summary>
        /// <returns> the explicitly set fontname. </returns>
        public virtual string getFontName()
        {
            if (fontname != null)
                return fontname;
            return getFontNameByCharset();
        }

        /// <summary>
        /// Returns the PDF font name to use for this char.
        /// The PDF font name is the most common font name used when creating PDFs.
        /// </summary>
        /// <param name="docState"> the current PdfDocument state. </param>
        /// <returns> the PDF font name to use for this char. </returns>
        public virtual string calcFontName(DocState docState)
        {
            string name = getFontName();				// what they actually specified
            FontAttributes fa = docState.getDocHeader().getFont(name);
            if (docState.getProc() != null)				// if a processor is being used
            {
                name = docState.getProc().adjustFontName(docState.getDocHeader(), name);	// set what the processor will use
                fa = docState.getDocHeader().getFont(name);
            }
            else if (fa != null)
                name = fa.getName();						// use actual name

            if (!docState.getFormatter().doesFontExist(name) && fa != null)
            {
                // the font doesn't exist, try the alternative font name
                string altname = fa.getAltName();
                if (!StringUtils.isEmpty(altname) && docState.getFormatter().doesFontExist(altname))
                    name = altname;
            }

            TRAP.trap(name == null || name.Length == 0);
            return name;					// if we didn't find it, we leave it alone
        }

        /// <summary>
        /// Returns the character set (how font and language are defined) name for the current character set.
        /// </summary>
        /// <returns> the character set (how font and language are defined) name for the current character set. </returns>
        public virtual int getCharset()
        {
            return charset;
        }

        /// <summary>
        /// Returns the full font size, adjusted for SUB and SUPER script characters.
        /// </summary>
        /// <returns> the full font size, adjusted for SUB and SUPER script characters. </returns>
        public virtual int getDisplayedFontSize()
        {
            return getDisplayedFontSize(charset);
        }

        /// <summary>
        /// Returns if characters should have an engrave effect.
        /// </summary>
        /// <returns> true if characters should have an engrave effect. </returns>
        public virtual bool isCalculatedEngrave()
        {
			if (cacheEngrave != null)
				return cacheEngrave.booleanValue();

            Boolean value = cacheEngrave = (Boolean)getObjectProperty(new EngravePropElement(), Boolean.valueOf(false));
		    return value.booleanValue();
        }

		/// <summary>
		/// Scales our width and height by the given amount.
		/// </summary>
		/// <param name="section"> our parent section, if we need it to figure stuff. </param>
		/// <param name="pct"> what to scale values by. </param>
		public  override void scale(ElementSection section, double pct)
		{
			base.scale(section, pct);
			if (fontSize != null)
				fontSize = Integer.valueOf(scaleWidth(fontSize.intValue(), pct));
			if (fontSizeCs != null)
				fontSizeCs = Integer.valueOf(scaleWidth(fontSizeCs.intValue(), pct));
		}

        /// <summary>
        /// Returns the font size for the region.
        /// </summary>
        /// <param name="region"> the version to return (CS or non-CS). </param>
        /// <returns> the font size. </returns>
        public virtual int getFontSizeByRegion(int region)
        {
            return region == 2 ? getCalculatedFontSizeCs() : getCalculatedFontSize();
        }

		/// <summary>
		/// Sets the explicitly set fontsize.
		/// </summary>
		/// <param name="region"> the version to set (CS or non-CS). </param>
        /// <param name="size">  the explicitly set font size. </param>
		public virtual void setFontSizeByRegion(int region, int size)
		{
			if (region == 2)
			{
				fontSizeCs = Integer.valueOf(size);
				cacheFontSizeCs = null;
			}
			else
			{
				fontSize = Integer.valueOf(size);
				cacheFontSize = null;
			}
		}

		/// <summary>
		/// Returns the font size for the current character set.
		/// </summary>
		/// <returns> the font size. </returns>
		public virtual int getFontSizeByCharset()
		{
		    return charset == 2 ? getCalculatedFontSizeCs() : getCalculatedFontSize();
		}

	    public virtual void setCharset (int charset)
	    {
	        this.charset = charset;
	    }

	    public virtual Float getFontSizeScale()
	    {
	        return fontSizeScale;
	    }

	    public virtual void setFontSizeScale(Float fontSizeScale)
	    {
	        this.fontSizeScale = fontSizeScale;
	    }

        public static float reduceFontSizeForSmallCaps(float halfPoints)
        {
            return halfPoints * scaleSmallCaps.floatValue();
        }

        /// <summary>
        /// Returns the shift up or down of the baseline. Used for SUPERSCRIPT and SUBSCRIPT.
        /// </summary>
        /// <param name="region"> using the font for this region. </param>
        /// <returns> the shift amount. </returns>
        public virtual int getVerticalShift(int region)
        {
            int p = getCalculatedPosition();
            if (p != 0) return 10 * p;
            int align = getCalculatedVertAlign();
            int fsize;
            switch(align) {
                case 1: // SUBSCRIPT
                    fsize = region == 2 ? getCalculatedFontSizeCs() : getCalculatedFontSize();
                    return 2 * fsize;
                case 2: // SUPERSCRIPT
                    fsize = region == 2 ? getCalculatedFontSizeCs() : getCalculatedFontSize();
                    return -(8 * fsize) / 10;
            }
            return 0;
        }

        /// <summary>
        /// Returns true if characters are on the same baseline as normal text (not subscripted, superscripted or shifted).
        /// </summary>
        /// <returns> true if characters are on the same baseline as normal text. </returns>
        public virtual bool isOnBaseline()
        {
            return getCalculatedVertAlign() == 0 && getCalculatedPosition() == 0;
        }

        /// <summary>
        /// Returns the color of the background.
        /// </summary>
        /// <returns> the color of the background (or null for none). </returns>
        public virtual RgbColor getCalculatedBackColor()
        {
            RgbProperty highlight = getCalculatedHighlight();
            if (highlight != null)
                return highlight.getRgbColor(null);
            Background background = getCalculatedBackground();
            if (background.isNull())
                return null;
            DocHeader docHeader = getDocHeader();
            return background.getAsSolidColor(docHeader == null ? null : docHeader.getTheme(), null);
        }

        /// <summary>
        /// Return if this section has a background or a highlight.
        /// </summary>
        /// <returns> if this section has a background or a highlight. </returns>
        public virtual bool hasBackgroundOrHighlight()
        {
            if (getCalculatedHighlight() != null)
                return true;
            Background background = getCalculatedBackground();
            return (background.getBackPattern() != null && background.getBackPattern().intValue() != -1 ? 1 : 0) != 0;
        }

        /// <summary>
        /// Returns the PDF font family to use for this char, taken from the font table.
        /// </summary>
        /// <param name="docState"> the current PdfDocument state. </param>
        /// <returns> the font family to use for this char. </returns>
        public virtual int calcFontFamily(DocState docState)
        {
            FontAttributes fa = docState.getDocHeader().getFont(calcFontName(docState));
            if (fa != null)
                return fa.getFamily();
            fa = docState.getDocHeader().getFont(getFontNameByRegion(getCharset()));
            if (fa != null)
                return fa.getFamily();
            TRAP.trap();
            return 4;
        }

        /// <summary>
        /// Return the size of this text. Reduces for super/sub scripting.
        /// </summary>
        /// <param name="docState"> the current document state. </param>
        /// <returns> our calculated font size. </returns>
        public virtual int calcFontSize(DocState docState)
        {
            int size = this.getDisplayedFontSize();
            if (docState.getProc() != null)
                return docState.getProc().adjustFontSize(size);
            else
                return size;
        }

        /// <summary>
        /// Resets the properties to an empty state.
        /// </summary>
        public virtual void reset()
        {
            ctor();
            clearCache();
        }

        /// <summary>
        /// Assigns the properties of the given element to the properties of this.
        /// </summary>
        /// <param name="src"> the element to copy properties from. </param>
        public virtual void assign(ElementChar src)
        {
            this.font = src.font;
            this.fontSize = src.fontSize;
            this.fontSizeCs = src.fontSizeCs;
            this.bold = src.bold;
            this.boldCs = src.boldCs;
            this.italic = src.italic;
            this.italicCs = src.italicCs;
            this.underline = src.underline;
            this.lang = src.lang;
            this.hidden = src.hidden;
            this.allCaps = src.allCaps;
            this.smallCaps = src.smallCaps;
            this.ltr = src.ltr;
            this.cs = src.cs;
            this.shadow = src.shadow;
            this.emboss = src.emboss;
            this.outline = src.outline;
            this.engrave = src.engrave;
            this.scaleChars = src.scaleChars;
            this.strikeThrough = src.strikeThrough;
            this.position = src.position;
            this.vertAlign = src.vertAlign;
            this.style = src.style;
            this.bdr = src.bdr;
            this.fitText = src.fitText;
            this.kern = src.kern;
            this.spacing = src.spacing;
            this.fontname = src.fontname;
            this.charset = src.charset;
            this.foreColor = src.foreColor;
            this.background = src.background;
            this.highlight = src.highlight;
            if (src.rPr != null)
                this.rPr = new TinyElement(src.rPr);
            else
                this.rPr = null;

            clearCache();
        }

        /// <summary>
        /// Returns the defined style name.
        /// </summary>
        /// <returns> the defined style name, or null if none. </returns>
        public virtual string getStyleOrDefault()
        {
            return style;
        }

        /// <summary>
        /// Returns the defined style name if there is one.
        /// </summary>
        /// <returns> the defined style name if there is one or null if not defined. </returns>
        public virtual string getStyle()
        {
            return style;
        }

        /// <summary>
        /// Sets the style name.
        /// This is used to copy the info from other formats (docx, htm, pdf).
        /// </summary>
        /// <param name="style"> the style name. </param>
        public virtual void setStyle(string style)
        {
            this.style = style;
            clearCache();
        }

        /// <summary>
        /// Returns true if this element belongs to paragraph properties that are a list.
        /// </summary>
        /// <returns> true if this element belongs to paragraph properties that are a list. </returns>
        public virtual bool isSubList()
        {
            if (propParent is ElementParaProps && ((ElementParaProps)propParent).isList())
                return true;
            return false;
        }

        /// <summary>
        /// Returns the sub-list of the parent paragraph properties, or null.
        /// </summary>
        /// <returns> the sub-list of the parent <seealso cref="ElementParaProps"/>, or null. </returns>
        public virtual ParaSubList getSubList()
        {
            if (propParent is ElementParaProps)
                return propParent.getSubList();
            return null;
        }

        /// <summary>
        /// Returns the parent table for this element (null if none).
        /// </summary>
        /// <returns> parent table, or null if none. </returns>
        public virtual net.obteren.document.element.table.ElementTable getTable()
        {
            net.obteren.document.element.table.ElementTable table = (net.obteren.document.element.table.ElementTable)getParentOfType(15);
            if (table != null)
                return table;
            if (propParent == null)
                return null;
            return propParent.getTable();
        }

        /// <summary>
        /// Returns the parent row for this element (null if none).
        /// </summary>
        /// <returns> parent row, or null if none. </returns>
        public virtual net.obteren.document.element.table.ElementRow getRow()
        {
            net.obteren.document.element.table.ElementRow row = (net.obteren.document.element.table.ElementRow)getParentOfType(16);
            if (row != null)
                return row;
            if (propParent == null)
                return null;
            return propParent.getRow();
        }

        /// <summary>
        /// Returns true if this style is base on the imported (RTF) style.
        /// </summary>
        /// <returns> true if this style is base on the imported style. </returns>
        public virtual bool isStyleSetFromImport()
        {
            return styleSetFromImport;
        }

        /// <summary>
        /// Sets if this style is based on the imported style.
        /// </summary>
        /// <param name="styleSetForImport"> true if this style is based on the imported style. </param>
        public virtual void setStyleSetFromImport(bool styleSetForImport)
        {
            styleSetFromImport = styleSetForImport;
        }

        /// <summary>
        /// Set our values that currently are calculated (such as all the "getCalculated..." functions) to the
        /// values that they are currently giving.
        /// </summary>
        public virtual void setAllCacheValues()
        {
            this.getCalculatedFont();
            this.getCalculatedFontSize();
            this.getCalculatedFontSizeCs();
            this.isBold();
            this.isBoldCs();
            this.isItalic();
            this.isItalicCs();
            this.getCalculatedLang();
            this.isHidden();
            this.isAllCaps();
            this.isSmallCaps();
            this.getCalculatedPosition();
            this.getCalculatedVertAlign();
            this.getCalculatedBackground();
            this.getCalculatedHighlight();
            this.getCalculatedForeColor();
            this.getCalculatedUnderline();
            this.getCalculatedScaleChars();
            this.getCalculatedStrikeThrough();
            this.isCalculatedShadow();
            this.isEmboss();
            this.isOutline();
            this.isCalculatedEngrave();
            this.getCalculatedKern();
            this.getCalculatedSpacing();
        }

        /// <summary>
        /// Saves the cached properties to the set (non-cache) properties of this.
        /// This is used when we know we are going to use import information to layout this file and we don't want to
        /// change the styles (so we don't want to flip defaults).
        /// </summary>
        public virtual void saveCacheValues()
        {
            if (font == null)
                font = cacheFont;
            if (bold == null)
                bold = new ToggleProp(cacheBold.booleanValue());
            if (boldCs == null)
                boldCs = new ToggleProp(cacheBoldCs.booleanValue());
            if (italic == null)
                italic = new ToggleProp(cacheItalic.booleanValue());
            if (italicCs == null)
                italicCs = new ToggleProp(cacheItalicCs.booleanValue());
            if (lang == null)
                lang = cacheLang;
            if (fontSize == null)
                fontSize = cacheFontSize;
            if (fontSizeCs == null)
                fontSizeCs = cacheFontSizeCs;
            if (hidden == null)
                hidden = new ToggleProp(cacheHidden.booleanValue());
            if (allCaps == null)
                allCaps = new ToggleProp(cacheAllCaps.booleanValue());
            if (smallCaps == null)
                smallCaps = new ToggleProp(cacheSmallCaps.booleanValue());
            if (position == null)
                position = cachePosition;
            if (vertAlign == null)
                vertAlign = cacheVertAlign;
            if (background == null)
                background = cacheBackground;
            if (highlight == null)
                highlight = cacheHighlight;
            if (foreColor == null)
                foreColor = cacheForeColor;
            if (underline == null)
                underline = cacheUnderline;
            if (scaleChars == null)
                scaleChars = cacheScaleChars;
            if (strikeThrough == null)
                strikeThrough = cacheStrikeThrough;
            if (shadow == null)
                shadow = new ToggleProp(cacheShadow.booleanValue());
            if (emboss == null)
                emboss = new ToggleProp(cacheEmboss.booleanValue());
            if (outline == null)
                outline = new ToggleProp(cacheOutline.booleanValue());
            if (engrave == null)
                engrave = cacheEngrave;
            if (kern == null)
                kern = cacheKern;
            if (spacing == null)
                spacing = cacheSpacing;

            cacheValuesSaved = true;
        }

        /// <summary>
        /// Returns true if the cache values where saved.
        /// </summary>
        /// <returns> true if the cache values where saved. </returns>
        public virtual bool isCacheValuesSaved()
        {
            return cacheValuesSaved;
        }

		/// <summary>
		/// Returns the hash code of this element.
		/// </summary>
		/// <returns> the hash code of this element. </returns>
		public override int hashCode()
		{
			int hash = (font == null ? 0 : font.hashCode()) ^
					(fontSize == null ? 0 : fontSize.hashCode()) ^ (fontSizeCs == null ? 0 : fontSizeCs.hashCode()) ^
					(scaleChars == null ? 0 : scaleChars.hashCode()) ^ (strikeThrough == null ? 0 : strikeThrough.hashCode()) ^
					(position == null ? 0 : position.hashCode()) ^ (vertAlign == null ? 0 : vertAlign.hashCode()) ^
					(kern == null ? 0 : kern.hashCode()) ^ (spacing == null ? 0 : spacing.hashCode()) ^ (underline == null ? 0 : underline.hashCode()) ^
					(bdr == null ? 0 : java.lang.String.instancehelper_hashCode(bdr)) ^ (fitText == null ? 0 : fitText.hashCode());
			if (style != null)
				hash ^= java.lang.String.instancehelper_hashCode(style);
			if (bold != null)
				hash ^= bold.hashCode() << 2;
			if (italic != null)
				hash ^= italic.hashCode() << 3;
			if (allCaps != null)
				hash ^= allCaps.hashCode() << 3;
			if (smallCaps != null)
				hash ^= smallCaps.hashCode() << 4;
			if (shadow != null)
				hash ^= shadow.hashCode() << 6;
			if (emboss != null)
				hash ^= emboss.hashCode() << 7;
			if (outline != null)
				hash ^= outline.hashCode() << 1;
			if (engrave != null)
				hash ^= engrave.hashCode() << 2;
			if (hidden != null)
				hash ^= hidden.hashCode() << 3;
			if (boldCs != null)
				hash ^= boldCs.hashCode() << 4;
			if (italicCs != null)
				hash ^= italicCs.hashCode() << 5;
			if (highlight != null)
				hash ^= highlight.hashCode() << 6;
			if (rPr != null)
				hash ^= rPr.GetHashCode() << 7;
			return hash;
		}

		/// <summary>
		/// Returns the primary characteristics of this run's properties.
		/// </summary>
		/// <returns> the primary characteristics of this run's properties. </returns>
		public override string toString()
		{
		    return "char{" + (bold == null ? "" : "bold=" + bold + ",") +	(italic == null ? "" : "italic=" + italic + ",") + "Fnt:" + font + ",FntSz:" + fontSize + ',' + (ltr != null && !ltr.booleanValue() ? "RTL," : "LTR,") + (cs == null || !cs.booleanValue() ? "" : "CS,") + (allCaps == null ? "" : "allCaps=" + allCaps + ",") + (smallCaps == null ? "" : "smallCaps=" + smallCaps + ",") + ((foreColor == null) && (background == null) ? "" : "clr:" + foreColor + ',' + background + ',') + (underline == null ? "" : "" + underline) + "style:" + style + "}";
		}

        /// <summary>
        /// Returns the type of this component
        /// </summary>
        /// <returns> "chars". </returns>
        public override string queryableName()
        {
            return "chars";
        }

        /// <summary>
        /// Returns true if these are default properties (topmost properties that do NOT turn anything on).
        /// </summary>
        /// <returns> true if these are default properties. </returns>
        public virtual bool isDefault()
        {
            ElementChar c = new ElementChar();
            if (this.equals(c))
                return true;
            return false;
        }

		/// <summary>
		/// Reads the bold setting of a property parent.
		/// </summary>
		internal class BoldPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).bold;
			}
		}

		/// <summary>
		/// Reads the all caps setting of a property parent.
		/// </summary>
		internal class AllCapsPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).allCaps;
			}
		}

		/// <summary>
		/// Reads the small caps setting of a property parent.
		/// </summary>
		internal class SmallCapsPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).smallCaps;
			}
		}

		/// <summary>
		/// Reads the position setting of a property parent.
		/// </summary>
		internal class PositionPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).position;
			}
		}

		/// <summary>
		/// Reads the super/subscript setting of a property parent.
		/// </summary>
		internal class VertAlignPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).vertAlign;
			}
		}

		/// <summary>
		/// Reads the background setting of a property parent.
		/// </summary>
		internal class BackgroundPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).background;
			}
		}

		/// <summary>
		/// Reads the highlight setting of a property parent.
		/// </summary>
		internal class HighlightPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).highlight;
			}
		}

		/// <summary>
		/// Reads the text color setting of a property parent.
		/// </summary>
		internal class ForeColorPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).foreColor;
			}
		}

		/// <summary>
		/// Reads the underline setting of a property parent.
		/// </summary>
		internal class UnderlinePropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).underline;
			}
		}

		/// <summary>
		/// Reads the character scaling setting of a property parent.
		/// </summary>
		internal class ScaleCharsPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).scaleChars;
			}
		}

		/// <summary>
		/// Reads the strike-through setting of a property parent.
		/// </summary>
		internal class StrikeThroughPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).strikeThrough;
			}
		}

		/// <summary>
		/// Reads the complex script bold setting of a property parent.
		/// </summary>
		internal class BoldCsPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).boldCs;
			}
		}

		/// <summary>
		/// Reads the shadow setting of a property parent.
		/// </summary>
		internal class ShadowPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).shadow;
			}
		}

		/// <summary>
		/// Reads the emboss setting of a property parent.
		/// </summary>
		internal class EmbossPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).emboss;
			}
		}

		/// <summary>
		/// Reads the outline setting of a property parent.
		/// </summary>
		internal class OutlinePropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).outline;
			}
		}

		/// <summary>
		/// Reads the engrave setting of a property parent.
		/// </summary>
		internal class EngravePropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).engrave;
			}
		}

		/// <summary>
		/// Reads the kerning setting of a property parent.
		/// </summary>
		internal class KernPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).kern;
			}
		}

		/// <summary>
		/// Reads the spacing setting of a property parent.
		/// </summary>
		internal class SpacingPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).spacing;
			}
		}

		/// <summary>
		/// Reads the italic setting of a property parent.
		/// </summary>
		internal class ItalicPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).italic;
			}
		}

		/// <summary>
		/// Reads the complex script italic setting of a property parent.
		/// </summary>
		internal class ItalicCsPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).italicCs;
			}
		}

		/// <summary>
		/// Reads the language setting of a property parent.
		/// </summary>
		internal class LangPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).lang;
			}
		}

		/// <summary>
		/// Reads the font setting of a property parent.
		/// </summary>
		internal class FontPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).font;
			}
		}

		/// <summary>
		/// Reads the font size setting of a property parent.
		/// </summary>
		internal class FontSizePropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).fontSize;
			}
		}

		/// <summary>
		/// Reads the complex script font size setting of a property parent.
		/// </summary>
		internal class FontSizeCsPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).fontSizeCs;
			}
		}

		/// <summary>
		/// Reads the hidden setting of a property parent.
		/// </summary>
		internal class HiddenPropElement : PropertyElement
		{
			public override object getElement(IPropParent parent)
			{
				return ((ElementChar)parent).hidden;
			}
		}

		public virtual void checkHLink(net.obteren.format.RelationshipsPart srcRels, net.obteren.format.RelationshipsPart destRels)
		{
		    if (rPr != null)
		    {
		        var hlinkNode = (TinyElement) rPr.selectSingleNode(PptxControl.pptxNamespaces, "./a:hlinkClick");
		        if (hlinkNode != null)
		        {
		            var rid = hlinkNode.getAttribute("r:id", (string) PptxControl.pptxNamespaces.get("r"));
		            if (!net.obteren.util.StringUtils.isNullOrEmpty(rid))
		            {
		                var rel = srcRels.getRelationship(rid);
		                if (rel == null)
		                    hlinkNode.remove();
		                else if (rel.getType().Equals("http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink"))
		                {
		                    if (rel.getTarget().ToLower().StartsWith("wrdp://", System.StringComparison.Ordinal))
		                    {
		                        hlinkNode.remove();
		                        return;
		                    }
		                    var add = destRels.addRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink", rel.getTarget(), "External");
		                    var t = add.generateOpenXML().getRootElement();

		                    // get the new RID
		                    int destRIDnum = Integer.parseInt(t.getAttribute("Id").Substring(3));

		                    hlinkNode.addAttribute("r:id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", "rId" + destRIDnum);
		                }
		            }
		        }
		    }
		}

		protected ElementChar(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
		{
		}

		public ElementChar(net.obteren.document.atweb.ElementCharFields fields): base(fields)
		{
		    if (fields.font != null)
		        this.font = fields.font;
		    if (fields.charset != null)
		        this.charset = fields.charset.intValue();
		    if (fields.fontname != null)
		        this.fontname = fields.fontname;
		    if (fields.fontSize != null)
		        this.fontSize = fields.fontSize;
		    if (fields.fontSizeCs != null)
		        this.fontSizeCs = fields.fontSizeCs;
		    if (fields.bold != null)
		        this.bold = fields.bold;
		    if (fields.boldCs != null)
		        this.boldCs = fields.boldCs;
		    if (fields.italic != null)
		        this.italic = fields.italic;
		    if (fields.italicCs != null)
		        this.italicCs = fields.italicCs;
		    if (fields.underline != null)
		        this.underline = fields.underline;
		    if (fields.lang != null)
		        this.lang = fields.lang;
		    if (fields.backColor != null)
		        this.background = fields.backColor;
		    if (fields.foreColor != null)
		        this.foreColor = fields.foreColor;
		    if (fields.hidden != null)
		        this.hidden = fields.hidden;
		    if (fields.allCaps != null)
		        this.allCaps = fields.allCaps;
		    if (fields.smallCaps != null)
		        this.smallCaps = fields.smallCaps;
		    if (fields.ltr != null)
		        this.ltr = fields.ltr;
		    if (fields.cs != null)
		        this.cs = fields.cs;
		    if (fields.shadow != null)
		        this.shadow = fields.shadow;
		    if (fields.emboss != null)
		        this.emboss = fields.emboss;
		    if (fields.outline != null)
		        this.outline = fields.outline;
		    if (fields.engrave != null)
		        this.engrave = fields.engrave;
		    if (fields.scaleChars != null)
		        this.scaleChars = fields.scaleChars;
		    if (fields.strikeThrough != null)
		        this.strikeThrough = fields.strikeThrough;
		    if (fields.position != null)
		        this.position = fields.position;
		    if (fields.vertAlign != null)
		        this.vertAlign = fields.vertAlign;
		    if (fields.rPr != null)
		        this.rPr = fields.rPr.toTiny();
		    if (fields.style != null)
		        this.style = fields.style;
		    if (fields.bdr != null)
		        this.bdr = fields.bdr;
		    if (fields.fitText != null)
		        this.fitText = fields.fitText;
		    if (fields.kern != null)
		        this.kern = fields.kern;
		    if (fields.spacing != null)
		        this.spacing = fields.spacing;
		}
	}

}

#pragma warning restore 1720
