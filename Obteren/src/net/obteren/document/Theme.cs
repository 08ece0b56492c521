/*
 * Holds the data of a document theme: major and minor font names by slot and by script, a color
 * map keyed by "a:"-prefixed slot names, per-theme color overrides, a relationships part and lists
 * of fill, background fill, outline and effect styles. Color lookups add the "a:" prefix, apply at
 * most one override, then follow the static fallback table for up to three map lookups. Font
 * lookups check the locale's script map before the four-slot arrays. setFileContents must run
 * before modifyFileContents, which edits the parsed XML and re-serializes it only when it adds a
 * color slot.
 */
using System;
using System.Runtime;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;


namespace net
{
	namespace obteren
	{
		namespace document
		{
			[Implements(new string[] {"java.io.Serializable"})]
			[Serializable]
			public class Theme : java.lang.Object, java.io.Serializable.__Interface, ISerializable
			{
				// Namespace bound to the "a" prefix in every XPath query in modifyFileContents.
				private const string THEME_NAMESPACE = "http://schemas.openxmlformats.org/drawingml/2006/main";

				// Compared against 9 and 11 in getThemeColor, where those two values allow a one-
				// or two-digit numeric color name to be read as an index.
				private int templateType;
				protected internal global::net.obteren.env.xml.TinyDocument themeDoc;
				protected internal string filename;
				protected internal string themeName;
				// Raw theme XML; setFileContents keeps it in step with themeDoc, and
				// modifyFileContents rewrites it from themeDoc after adding slots.
				private string fileContents;
				// Four font slots read by getFontMajor: 0 Ascii, 1 HAnsi, 2 Bidi, 3 EastAsia. Slot
				// 1 may be null, in which case HAnsi falls back to slot 0.
				private string[] fontMajor;
				private string[] fontMinor;
				// Script name to typeface; an entry here wins over the slot arrays for any theme
				// font name once the locale maps to that script.
				[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
				private global::java.util.Map themeMajorFontScripts;
				[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
				private global::java.util.Map themeMinorFontScripts;
				// Maps one "a:"-prefixed color name to another and is applied once, before the
				// fallback chain. Keys are matched after the prefix is added, so callers must
				// store them with "a:".
				[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
				protected internal global::java.util.Map themeClrOverrides;
				// Resolved colors keyed by "a:"-prefixed names, for example "a:accent1".
				[Signature("Ljava/util/Map<Ljava/lang/String;Lnet/obteren/document/RgbColor;>;")]
				private global::java.util.Map themeClrMap;
				// Shared by every instance: maps an alias to the next name to try when the map has
				// no entry, such as "a:tx1" to "a:dark1" to "a:dk1".
				[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
				private static global::java.util.Map themeClrFallbacks;
				private global::net.obteren.format.RelationshipsPart relationshipsPart;
				[Signature("Ljava/util/List<Lnet/obteren/document/FillStyle;>;")]
				private global::java.util.List fills;
				[Signature("Ljava/util/List<Lnet/obteren/format/pptx/BgFillStyle;>;")]
				private global::java.util.List backgroundFills;
				[Signature("Ljava/util/List<Lnet/obteren/document/OutlineStyle;>;")]
				private global::java.util.List outlines;
				[Signature("Ljava/util/List<Lnet/obteren/document/EffectStyle;>;")]
				private global::java.util.List effects;
				// The twelve clrScheme slot names; the position of a name is its numeric color
				// index, so index 0 is "lt1" and index 4 is "accent1".
				private static string[] clrOrder;

				// ISerializable support goes through IKVM's Serialization helpers so the object is
				// written and read like its Java form.
				[HideFromJava]
				[System.Security.SecurityCritical]
				protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
				{
					Serialization.writeObject(this, info);
				}

				void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
				{
					this.GetObjectData(info, context);
				}

				// Deserialization constructor; field contents come from Serialization.readObject,
				// not from the default constructor's initializers.
				[HideFromJava]
				protected Theme(SerializationInfo info, StreamingContext context)
				{
					Serialization.readObject(this, info);
				}

				// Resolves a minor theme font name such as "minorEastAsia" to a typeface. The
				// parameter themeName shadows the field of the same name.
				[LineNumberTable(new byte[] { 160, 215, 103, 110, 114, 98, 109, 110, 109, 127, 0, 109, 107, 109, 139, 101, 108, 98, 101 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual string getFontMinor(string themeName, global::java.util.Locale locale)
				{
					// A script entry for the locale takes priority over the slot arrays, whatever
					// slot name was asked for.
					string text = global::net.obteren.util.CharsetTranslate.LocaleToScript(locale);
					if (this.themeMinorFontScripts.containsKey(text))
					{
						return (string) this.themeMinorFontScripts.get(text);
					}
					// Stays null when the name matches no slot, so an unknown name reaches both
					// TRAP.trap calls if the first one returns.
					string flag = default(string);
					if (global::java.lang.String.instancehelper_equals(themeName, "minorAscii"))
					{
						flag = this.fontMinor[0];
					}
					else if (global::java.lang.String.instancehelper_equals(themeName, "minorHAnsi"))
					{
						// The constructor leaves slot 1 null, so by default HAnsi resolves to the
						// Ascii font, "Times New Roman".
						flag = this.fontMinor[1] != null ? this.fontMinor[1] : this.fontMinor[0];
					}
					else if (global::java.lang.String.instancehelper_equals(themeName, "minorBidi"))
					{
						flag = this.fontMinor[2];
					}
					else if (global::java.lang.String.instancehelper_equals(themeName, "minorEastAsia"))
					{
						flag = this.fontMinor[3];
					}
					else
					{
						global::net.obteren.env.TRAP.trap();
					}
					// A null or empty slot is treated as unresolved: TRAP.trap is called and null
					// is returned.
					if (flag != null && global::java.lang.String.instancehelper_length(flag) > 0)
					{
						return flag;
					}
					global::net.obteren.env.TRAP.trap();
					return null;
				}

				// Same logic as getFontMinor over fontMajor and themeMajorFontScripts, with the
				// "major" slot names.
				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 160, 186, 103, 110, 114, 98, 109, 110, 109, 127, 0, 109, 107, 109, 139, 101, 108, 98, 101 })]
				public virtual string getFontMajor(string themeName, global::java.util.Locale locale)
				{
					string text = global::net.obteren.util.CharsetTranslate.LocaleToScript(locale);
					if (this.themeMajorFontScripts.containsKey(text))
					{
						return (string) this.themeMajorFontScripts.get(text);
					}
					string flag = default(string);
					if (global::java.lang.String.instancehelper_equals(themeName, "majorAscii"))
					{
						flag = this.fontMajor[0];
					}
					else if (global::java.lang.String.instancehelper_equals(themeName, "majorHAnsi"))
					{
						flag = this.fontMajor[1] != null ? this.fontMajor[1] : this.fontMajor[0];
					}
					else if (global::java.lang.String.instancehelper_equals(themeName, "majorBidi"))
					{
						flag = this.fontMajor[2];
					}
					else if (global::java.lang.String.instancehelper_equals(themeName, "majorEastAsia"))
					{
						flag = this.fontMajor[3];
					}
					else
					{
						global::net.obteren.env.TRAP.trap();
					}
					if (flag != null && global::java.lang.String.instancehelper_length(flag) > 0)
					{
						return flag;
					}
					global::net.obteren.env.TRAP.trap();
					return null;
				}

				// Like getThemeColor, but takes only a bare name and returns a new RgbColor built
				// from the stored components, so the caller can change it without touching
				// themeClrMap.
				[LineNumberTable(new byte[] { 161, 202, 176, 188, 110, 179, 134, 114, 99, 159, 0, 109, 98, 242, 56, 230, 75 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual global::net.obteren.document.RgbColor getColorFromClrMap(string themeColor)
				{
					// The name must be given without a prefix, since "a:" is added next; a name
					// such as "a:accent1" fails this assertion.
					global::net.obteren.util.AssertException._assert(global::java.lang.String.instancehelper_indexOf(themeColor, '\u003a') == -1);
					themeColor = new global::java.lang.StringBuilder().append("a:").append(themeColor).toString();
					if (this.themeClrOverrides.containsKey(themeColor))
					{
						themeColor = (string) this.themeClrOverrides.get(themeColor);
					}
					// At most three lookups: "tx1" becomes "a:tx1", misses, falls back to
					// "a:dark1", misses, then "a:dk1" is found on the third pass. A chain that
					// needs a fourth lookup returns null.
					for (int i = 0; i < 3; i++)
					{
						global::net.obteren.document.RgbColor rgbColor = (global::net.obteren.document.RgbColor) this.themeClrMap.get(themeColor);
						if (rgbColor != null)
						{
							return new global::net.obteren.document.RgbColor(rgbColor.getRed(), rgbColor.getGreen(), rgbColor.getBlue());
						}
						// A miss on a name with no fallback entry ends the search at once.
						if (!global::net.obteren.document.Theme.themeClrFallbacks.containsKey(themeColor))
						{
							return null;
						}
						themeColor = (string) global::net.obteren.document.Theme.themeClrFallbacks.get(themeColor);
					}
					return null;
				}

				public virtual string getFileContents()
				{
					return this.fileContents;
				}

				// Resolves a color name, or a numeric index in the cases below, to the RgbColor
				// stored in themeClrMap. The returned object is the stored one, not a copy.
				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 161, 82, 125, 119, 104, 103, 201, 188, 110, 179, 134, 114, 99, 130, 109, 98, 242, 56, 230, 75 })]
				public virtual global::net.obteren.document.RgbColor getThemeColor(string themeColor)
				{
					// Numeric names are considered when the name is one character long, or for any
					// length when templateType is 9 or 11.
					if (global::java.lang.String.instancehelper_length(themeColor) == 1 || this.templateType == 9 || this.templateType == 11)
					{
						// Only names of one or two digits are parsed. "4" becomes index 4, which
						// maps to "accent1". Valid indices are 0 to 11, the positions in clrOrder.
						if (global::java.lang.String.instancehelper_length(themeColor) <= 2 && global::java.lang.Character.isDigit(global::java.lang.String.instancehelper_charAt(themeColor, 0)) && global::net.obteren.util.StringUtils.isNonNegIntNoFrac(themeColor))
						{
							int text = global::java.lang.Integer.parseInt(themeColor);
							themeColor = this.getIndexedThemeName(text);
						}
					}
					// The prefix is added here, so callers pass bare names such as "accent1" or
					// "tx1".
					themeColor = new global::java.lang.StringBuilder().append("a:").append(themeColor).toString();
					if (this.themeClrOverrides.containsKey(themeColor))
					{
						themeColor = (string) this.themeClrOverrides.get(themeColor);
					}
					// Same three-step fallback walk as getColorFromClrMap.
					for (int i = 0; i < 3; i++)
					{
						global::net.obteren.document.RgbColor rgbColor = (global::net.obteren.document.RgbColor) this.themeClrMap.get(themeColor);
						if (rgbColor != null)
						{
							return rgbColor;
						}
						if (!global::net.obteren.document.Theme.themeClrFallbacks.containsKey(themeColor))
						{
							return null;
						}
						themeColor = (string) global::net.obteren.document.Theme.themeClrFallbacks.get(themeColor);
					}
					return null;
				}

				// A theme counts as present only when a non-empty filename has been set; loaded
				// contents or colors do not affect the result.
				[LineNumberTable((ushort)171)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual bool hasTheme()
				{
					return this.filename != null && global::java.lang.String.instancehelper_length(this.filename) > 0;
				}

				// Sets the default fonts in slots 0, 2 and 3 and leaves slot 1 (HAnsi) null so it
				// falls back to slot 0. All collections start empty and templateType starts at 0.
				[LineNumberTable(new byte[] { 47, 136, 108, 109, 109, 109, 108, 109, 109, 141, 107, 139, 107, 139, 139, 107, 107, 107, 107 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public Theme()
				{
					this.fontMajor = new string[4];
					this.fontMajor[0] = "Times New Roman";
					this.fontMajor[2] = "Times New Roman";
					this.fontMajor[3] = "MS Mincho";
					this.fontMinor = new string[4];
					this.fontMinor[0] = "Times New Roman";
					this.fontMinor[2] = "Times New Roman";
					this.fontMinor[3] = "MS Mincho";
					this.themeMajorFontScripts = new global::java.util.HashMap();
					this.themeMinorFontScripts = new global::java.util.HashMap();
					this.themeClrOverrides = new global::java.util.HashMap();
					this.themeClrMap = new global::java.util.HashMap();
					this.relationshipsPart = new global::net.obteren.format.RelationshipsPart();
					this.fills = new global::java.util.ArrayList();
					this.backgroundFills = new global::java.util.ArrayList();
					this.outlines = new global::java.util.ArrayList();
					this.effects = new global::java.util.ArrayList();
				}

				// Copies another theme into this one, keeping this instance's map and list objects
				// and refilling them.
				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 74, 140, 108, 108, 108, 140, 108, 122, 108, 154, 107, 113, 107, 145, 107, 113, 107, 145, 150, 107, 114, 107, 114, 107, 114, 107, 114 })]
				public virtual void assign(global::net.obteren.document.Theme src)
				{
					this.templateType = src.templateType;
					this.filename = src.filename;
					this.themeName = src.themeName;
					this.fileContents = src.fileContents;
					// The parsed document is shared, not copied, so a later modifyFileContents on
					// either theme edits the same XML tree.
					this.themeDoc = src.themeDoc;
					// Fresh four-element arrays, so a later setFontMajor or setFontMinor on one
					// theme does not change the other.
					this.fontMajor = new string[4];
					global::System.Array.Copy(src.fontMajor, 0, fontMajor, 0, this.fontMajor.Length);
					this.fontMinor = new string[4];
					global::System.Array.Copy(src.fontMinor, 0, fontMinor, 0, this.fontMinor.Length);
					// Each map is cleared before putAll so no entries from this theme's earlier
					// state remain. Keys and values are shared with src.
					this.themeMajorFontScripts.clear();
					this.themeMajorFontScripts.putAll(src.themeMajorFontScripts);
					this.themeMinorFontScripts.clear();
					this.themeMinorFontScripts.putAll(src.themeMinorFontScripts);
					this.themeClrOverrides.clear();
					this.themeClrOverrides.putAll(src.themeClrOverrides);
					this.themeClrMap.clear();
					this.themeClrMap.putAll(src.themeClrMap);
					global::net.obteren.document.Theme _ref = this;
					// Built through the RelationshipsPart constructor that takes src's part,
					// instead of sharing src's reference.
					_ref.relationshipsPart = new global::net.obteren.format.RelationshipsPart(src.relationshipsPart);
					// The lists are refilled with the same style objects that src holds.
					this.fills.clear();
					this.fills.addAll(src.fills);
					this.backgroundFills.clear();
					this.backgroundFills.addAll(src.backgroundFills);
					this.outlines.clear();
					this.outlines.addAll(src.outlines);
					this.effects.clear();
					this.effects.addAll(src.effects);
				}

				public virtual string[] getFontMajor()
				{
					return this.fontMajor;
				}

				public virtual void setTemplateType(int templateType)
				{
					this.templateType = templateType;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 162, 1, 99, 134 })]
				public virtual global::net.obteren.document.OutlineStyle getOutline(int index)
				{
					// Index 0 always means the shared OutlineStyle.NIL. Stored outlines start at
					// index 1, so index n reads the list at n - 1.
					if (index == 0)
					{
						return global::net.obteren.document.OutlineStyle.NIL;
					}
					// Valid indices run from 0 to outlines.size(); a larger index makes List.get
					// throw.
					return (global::net.obteren.document.OutlineStyle) this.outlines.get(index - 1);
				}

				// Chooses the major or minor lookup by a case-sensitive substring test. A name
				// containing both words goes to the major path, and a name containing neither
				// reaches TRAP.trap and then returns null.
				[LineNumberTable(new byte[] { 160, 243, 125, 107, 125, 139, 101 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual string getFontMajorOrMinor(string themeName, global::java.util.Locale locale)
				{
					if (themeName.Contains("major"))
					{
						return this.getFontMajor(themeName, locale);
					}
					if (themeName.Contains("minor"))
					{
						return this.getFontMinor(themeName, locale);
					}
					global::net.obteren.env.TRAP.trap();
					return null;
				}

				// Linear search of the twelve clrOrder names; the name must be bare, without "a:".
				[LineNumberTable(new byte[] { 160, 103, 115, 105, 2, 166 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				private static bool isClrSchemeSlot(string name)
				{
					string[] array = global::net.obteren.document.Theme.clrOrder;
					int length = array.Length;
					for (int i = 0; i < length; i++)
					{
						string value0 = array[i];
						if (global::java.lang.String.instancehelper_equals(value0, name))
						{
							return true;
						}
					}
					return false;
				}

				// Throws for any index outside 0 to 11.
				[LineNumberTable((ushort)420)]
				public virtual string getIndexedThemeName(int index)
				{
					return global::net.obteren.document.Theme.clrOrder[index];
				}

				public virtual global::net.obteren.env.xml.TinyDocument getThemeDoc()
				{
					return this.themeDoc;
				}

				public virtual int getTemplateType()
				{
					return this.templateType;
				}

				// The contents must be set through here before modifyFileContents, which needs the
				// parsed themeDoc.
				[LineNumberTable(new byte[] { 160, 65, 103, 108 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void setFileContents(string fileContents)
				{
					this.fileContents = fileContents;
					this.themeDoc = global::net.obteren.env.xml.TinyDocument.loadFromUtf8String(fileContents);
				}

				// Adds colors to the theme XML's clrScheme for slots it lacks. Keys may be given
				// with or without "a:"; values are copied into the srgbClr val attribute
				// unchanged. themeClrMap is not updated.
				[LineNumberTable(new byte[] { 160, 74, 127, 1, 99, 129, 98, byte.MaxValue, 4, 69, 121, 105, 130, 125, 116, 133, 106, 110, 121, 98, 133, 99, 113 })]
				[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void modifyFileContents(global::java.util.Map newNodes)
				{
					global::net.obteren.env.xml.TinyElement tinyElement = this.themeDoc == null ? null : (global::net.obteren.env.xml.TinyElement) this.themeDoc.selectSingleNode("a", global::net.obteren.document.Theme.THEME_NAMESPACE, "//a:theme/a:themeElements/a:clrScheme");
					// If the document has no theme file or no clrScheme element, the call does
					// nothing and fileContents stays as it was.
					if (tinyElement == null)
					{
						return;
					}
					bool slotAdded = false;
					global::java.util.Iterator iterator = newNodes.keySet().iterator();
					while (iterator.hasNext())
					{
						string key = (string) iterator.next();
						// "a:accent1" and "accent1" both become "accent1", so the slot check and
						// the tag built below see the same name.
						string slotName = !global::java.lang.String.instancehelper_startsWith(key, "a:") ? key : global::java.lang.String.instancehelper_substring(key, 2);
						// Keys that are not one of the twelve clrScheme slots, such as "tx1", are
						// skipped.
						if (global::net.obteren.document.Theme.isClrSchemeSlot(slotName))
						{
							string slotTag = new global::java.lang.StringBuilder().append("a:").append(slotName).toString();
							// Existing slots are never overwritten; only a missing slot gets a new
							// element.
							if (tinyElement.selectSingleNode("a", global::net.obteren.document.Theme.THEME_NAMESPACE, slotTag) == null)
							{
								// For key "accent1" with value "ABCDEF", the result is an
								// a:accent1 element holding an a:srgbClr with val="ABCDEF",
								// appended after the existing children.
								global::net.obteren.env.xml.TinyElement slotElement = tinyElement.addElement(slotTag);
								global::net.obteren.env.xml.TinyElement colorElement = slotElement.addElement("a:srgbClr");
								colorElement.addAttribute("val", (string) newNodes.get(key));
								slotAdded = true;
							}
						}
					}
					// Re-serializing only when something was added leaves fileContents
					// byte-for-byte unchanged when every requested slot already existed.
					if (slotAdded)
					{
						this.fileContents = this.themeDoc.asXML();
					}
				}

				public virtual string getFilename()
				{
					return this.filename;
				}

				public virtual void setFilename(string filename)
				{
					this.filename = filename;
				}

				public virtual string getThemeName()
				{
					return this.themeName;
				}

				public virtual void setThemeName(string themeName)
				{
					this.themeName = themeName;
				}

				// ind selects the slot: 0 Ascii, 1 HAnsi, 2 Bidi, 3 EastAsia. Any other value
				// throws.
				[LineNumberTable(new byte[] { 160, 144, 105 })]
				public virtual void setFontMajor(int ind, string font)
				{
					this.fontMajor[ind] = font;
				}

				[LineNumberTable(new byte[] { 160, 154, 105 })]
				public virtual void setFontMinor(int ind, string font)
				{
					this.fontMinor[ind] = font;
				}

				// The script key must match what CharsetTranslate.LocaleToScript returns for a
				// locale, or the lookups never reach this entry.
				[LineNumberTable(new byte[] { 160, 164, 110 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void setThemeMajorFont(string script, string typeface)
				{
					this.themeMajorFontScripts.put(script, typeface);
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 160, 174, 110 })]
				public virtual void setThemeMinorFont(string script, string typeface)
				{
					this.themeMinorFontScripts.put(script, typeface);
				}

				// Both names should carry the "a:" prefix: the key is matched after getThemeColor
				// adds it, and the value is used directly as a themeClrMap key.
				[LineNumberTable(new byte[] { 161, 7, 110 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void addThemeOverride(string origThemeName, string newThemeName)
				{
					this.themeClrOverrides.put(origThemeName, newThemeName);
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 161, 17, 110 })]
				public virtual void addColorToTheme(string themeName, global::net.obteren.document.RgbColor color)
				{
					this.themeClrMap.put(themeName, color);
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 161, 26, 110 })]
				[Signature("(Ljava/util/Map<Ljava/lang/String;Lnet/obteren/document/RgbColor;>;)V")]
				public virtual void addColorsToTheme(global::java.util.Map colors)
				{
					this.themeClrMap.putAll(colors);
				}

				// Stores the color twice: under themeName as given, with no prefix added, and
				// under "a:" plus sysName, so either name resolves.
				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 161, 36, 142, 127, 8 })]
				public virtual void addSysColorToTheme(string themeName, string sysName, global::net.obteren.document.RgbColor color)
				{
					this.themeClrMap.put(themeName, color);
					this.themeClrMap.put(new global::java.lang.StringBuilder().append("a:").append(sysName).toString(), color);
				}

				// Index to slot name through clrOrder, then a normal lookup with overrides and
				// fallbacks; index 0 resolves "lt1".
				[LineNumberTable((ushort)430)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual global::net.obteren.document.RgbColor getIndexedThemeColor(int index)
				{
					return this.getThemeColor(this.getIndexedThemeName(index));
				}

				// Returns the live override map, the same object getThemeClrOverrides returns;
				// changes to it affect later lookups.
				[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
				public virtual global::java.util.Map getThemeOverrideMap()
				{
					return themeClrOverrides;
				}

				// Merges rels into the existing part; a null or empty argument leaves the part as
				// it was.
				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 161, 119, 107, 97, 110 })]
				public virtual void setRelsMap(global::net.obteren.format.RelationshipsPart rels)
				{
					if (rels == null || rels.isEmpty())
					{
						return;
					}
					this.relationshipsPart.addAllRelationships(rels);
				}

				// Replaces the part by reference, unlike setRelsMap, so later changes through rels
				// also show here.
				public virtual void setRelationshipsPart(global::net.obteren.format.RelationshipsPart rels)
				{
					this.relationshipsPart = rels;
				}

				public virtual global::net.obteren.format.RelationshipsPart getRelsFile()
				{
					return this.relationshipsPart;
				}

				public virtual global::net.obteren.format.RelationshipsPart getRelationshipsPart()
				{
					return this.relationshipsPart;
				}

				[Signature("()Ljava/util/Map<Ljava/lang/String;Lnet/obteren/document/RgbColor;>;")]
				public virtual global::java.util.Map getThemeClrMap()
				{
					return themeClrMap;
				}

				[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
				public virtual global::java.util.Map getThemeMinorFontScripts()
				{
					return themeMinorFontScripts;
				}

				[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
				public virtual global::java.util.Map getThemeMajorFontScripts()
				{
					return themeMajorFontScripts;
				}

				[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
				public virtual global::java.util.Map getThemeClrOverrides()
				{
					return themeClrOverrides;
				}

				public virtual string[] getFontMinor()
				{
					return this.fontMinor;
				}

				[LineNumberTable(new byte[] { 161, 232, 109 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void appendFill(global::net.obteren.document.FillStyle fill)
				{
					this.fills.add(fill);
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 161, 236, 109 })]
				public virtual void appendBackgroundFill(global::net.obteren.format.pptx.BgFillStyle fill)
				{
					this.backgroundFills.add(fill);
				}

				// Zero-based, unlike getOutline, which reserves index 0.
				[LineNumberTable((ushort)610)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual global::net.obteren.format.pptx.BgFillStyle getBgFillStyle(int index)
				{
					return (global::net.obteren.format.pptx.BgFillStyle) this.backgroundFills.get(index);
				}

				// The list must not be empty; with no entries the index is -1 and List.get throws.
				[LineNumberTable((ushort)614)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual global::net.obteren.format.pptx.BgFillStyle getLastBgFillStyle()
				{
					return (global::net.obteren.format.pptx.BgFillStyle) this.backgroundFills.get(this.backgroundFills.size() - 1);
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 161, 253, 109 })]
				public virtual void appendOutline(global::net.obteren.document.OutlineStyle outline)
				{
					this.outlines.add(outline);
				}

				[LineNumberTable(new byte[] { 162, 13, 109 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void appendEffect(global::net.obteren.document.EffectStyle effect)
				{
					this.effects.add(effect);
				}

				// Compares fonts, script maps, overrides, the color map and the relationships
				// part. templateType, the file fields, themeDoc and the style lists are ignored.
				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 162, 18, 102, 147, 135, 117, 117, 117, 117, 117, 117 })]
				public override bool equals(object o)
				{
					if (this == o)
					{
						return true;
					}
					// Exact runtime type match, so an instance of a subclass is never equal to a
					// plain Theme.
					if (o == null || this.GetType() != o.GetType())
					{
						return false;
					}
					global::net.obteren.document.Theme theme = (global::net.obteren.document.Theme) o;
					if (!global::java.util.Arrays.equals(fontMajor, theme.fontMajor))
					{
						return false;
					}
					if (!global::java.util.Arrays.equals(fontMinor, theme.fontMinor))
					{
						return false;
					}
					if (!this.themeMajorFontScripts.equals(theme.themeMajorFontScripts))
					{
						return false;
					}
					if (!this.themeMinorFontScripts.equals(theme.themeMinorFontScripts))
					{
						return false;
					}
					if (!this.themeClrOverrides.equals(theme.themeClrOverrides))
					{
						return false;
					}
					if (!this.themeClrMap.equals(theme.themeClrMap))
					{
						return false;
					}
					return this.relationshipsPart.equals(theme.relationshipsPart);
				}

				// Combines the same fields that equals compares, in the same order, with the
				// multiplier 31; overflow wraps, so equal themes always produce equal hashes.
				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 162, 34, 108, 113, 113, 113, 113, 113, 113 })]
				public override int hashCode()
				{
					int hash = global::java.util.Arrays.hashCode(fontMajor);
					hash = 31 * hash + global::java.util.Arrays.hashCode(fontMinor);
					hash = 31 * hash + this.themeMajorFontScripts.hashCode();
					hash = 31 * hash + this.themeMinorFontScripts.hashCode();
					hash = 31 * hash + this.themeClrOverrides.hashCode();
					hash = 31 * hash + this.themeClrMap.hashCode();
					return 31 * hash + this.relationshipsPart.hashCode();
				}

				// Fills the shared fallback table and the slot order once, before any instance
				// does a lookup.
				[LineNumberTable(new byte[] { 11, 106, 117, 117, 117, 117, 117, 117, 117, 117, 117, 117, 117, 117, 117, 117, 117, 245, 161, 78 })]
				static Theme()
				{
					global::net.obteren.document.Theme.themeClrFallbacks = new global::java.util.HashMap();
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:t1", "a:tx1");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:t2", "a:tx2");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:text1", "a:dk1");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:text2", "a:dk2");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:background1", "a:lt1");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:background2", "a:lt2");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:dark1", "a:dk1");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:dark2", "a:dk2");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:light1", "a:lt1");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:light2", "a:lt2");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:hyperlink", "a:hlink");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:followedHyperlink", "a:folHlink");
					// These entries chain further: "a:tx1" goes to "a:dark1", which in turn goes
					// to "a:dk1", so resolving tx1 takes three lookups.
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:tx1", "a:dark1");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:tx2", "a:dark2");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:bg1", "a:light1");
					global::net.obteren.document.Theme.themeClrFallbacks.put("a:bg2", "a:light2");
					// The array order defines the numeric color indices used by
					// getIndexedThemeName and getThemeColor.
					var a64 = new string[] {"lt1", "dk1", "lt2", "dk2", "accent1", "accent2", "accent3", "accent4", "accent5", "accent6", "hlink", "folHlink"};
					global::net.obteren.document.Theme.clrOrder = a64;
				}
			}
		}
	}
}
