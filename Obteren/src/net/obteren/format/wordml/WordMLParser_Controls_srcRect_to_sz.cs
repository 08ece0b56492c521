/*
 * These nested control classes each handle one WordML element while the document is parsed. They
 * do this by overriding startElement, endElement or addText, and they write into parser state
 * reached through WordMLParser's static accessors: the current sublist, list index, block item,
 * paragraph status and current style. Several handlers (stretch, style, styles) call setControls
 * so that child elements are dispatched through a different control map. styleControl pushes
 * paragraph properties onto the border stack when its element opens and pops them when it closes,
 * so the two calls must stay paired. Every class has a private constructor that passes null to the
 * base and, in most cases, an internal AccessMarker overload that only chains to it.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.io;
using java.lang;
using java.text;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;
using net.obteren.env.xml;

namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		/// <summary>
		/// Handles the start value of the list level (sublist) that is currently being read.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class startControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// This overload exists so the enclosing parser can build the control; it only chains
			/// to the private constructor and adds no state.
			/// </summary>
			[LineNumberTable(2505)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal startControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				169,
				90,
				127,
				3
			})]
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				// w:val is parsed as a base-10 integer, so "3" makes the sublist start at 3. A
				// missing or non-numeric value makes parseInt throw before anything is stored.
				WordMLParser.getSubListOn(wordMLParser).getStartAt().setValue(Integer.parseInt(officeMLAttributes.getValue("w:val")));
			}

			[LineNumberTable(2505)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private startControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Sets a start override for one level of the current list index, using the level that the
		/// parser holds as its override level.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class startOverrideControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(2361)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal startOverrideControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				168,
				202,
				113,
				116
			})]
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				// The value is parsed as decimal. The level is not read from this element but from
				// the parser's override level, so that level must already be set when this element
				// opens.
				int startValue = Integer.parseInt(officeMLAttributes.getValue("w:val"));
				WordMLParser.getListIndexOn(wordMLParser).setStartOverride(WordMLParser.getOverrideLevel(wordMLParser), startValue);
			}

			[Throws(new string[]
			{
				"net.obteren.env.xml.TinyException",
				"net.obteren.format.TemplateParseException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				168,
				207,
				104
			})]
			internal override void endElement(WordMLParser wordMLParser, string text)
			{
				// The override level is cleared when this element closes, so later elements see
				// null until something sets the level again.
				WordMLParser.setOverrideLevel(wordMLParser, null);
			}

			[LineNumberTable(2361)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private startOverrideControl()
				: base(null)
			{
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class strokeControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(6559)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal strokeControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			/// <summary>
			/// Maps the stroke's color and dash style onto the border of the block being built.
			/// </summary>
			[Throws(new string[]
			{
				"net.obteren.format.TemplateParseException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				185,
				48,
				108,
				108,
				101,
				191,
				17,
				108,
				114,
				109,
				127,
				19,
				125,
				127,
				16,
				125,
				159,
				14
			})]
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				// Only a non-empty color overrides the border. dupWithOverrides returns a border
				// that replaces blockOn.border, and every argument other than the color is passed
				// as null.
				string value = officeMLAttributes.getValue("color");
				if (value != null && value.Length > 0)
				{
					TRAP.trap();
					WordMLParser.getBlockItem(wordMLParser).blockOn.border = WordMLParser.getBlockItem(wordMLParser).blockOn.border.dupWithOverrides(null, null, new ColorProperty(value), null, null, null);
				}
				// Dash styles are matched in order: an exact "solid" gives 1, then any value
				// containing "dash" gives 5, then any value containing "dot" gives 4. For example,
				// "dashDot" contains "dash" and so gets 5 even though it also contains "dot".
				// Contains is case-sensitive, so "longDash" matches neither test and leaves the
				// border as it was.
				value = officeMLAttributes.getValue("dashstyle");
				if (value != null && value.Length > 0)
				{
					if (value.Equals("solid"))
					{
						WordMLParser.getBlockItem(wordMLParser).blockOn.border = WordMLParser.getBlockItem(wordMLParser).blockOn.border.dupWithOverrides(Integer.valueOf(1), null, null);
					}
					else
					{
						if (value.Contains("dash"))
						{
							WordMLParser.getBlockItem(wordMLParser).blockOn.border = WordMLParser.getBlockItem(wordMLParser).blockOn.border.dupWithOverrides(Integer.valueOf(5), null, null);
						}
						else
						{
							if (value.Contains("dot"))
							{
								WordMLParser.getBlockItem(wordMLParser).blockOn.border = WordMLParser.getBlockItem(wordMLParser).blockOn.border.dupWithOverrides(Integer.valueOf(4), null, null);
							}
						}
					}
				}
			}

			[LineNumberTable(6559)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private strokeControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Declares no handler overrides of its own, only the private constructor.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class srgbClrControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(9050)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private srgbClrControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Like srgbClrControl, this adds no handler overrides, only the private constructor.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class sysClrControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(9058)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private sysClrControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Reads the picture's source rectangle into the crop of the picture being built.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class srcRectControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(5836)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal srcRectControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				182,
				93,
				127,
				4
			})]
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				// readSourceRect receives the current block together with the element's
				// attributes. The result is stored as the crop of pictOn, and both blockOn and
				// pictOn come from the same block item.
				WordMLParser.getBlockItem(wordMLParser).pictOn.crop = WordMLParser.readSourceRect(WordMLParser.getBlockItem(wordMLParser).blockOn, officeMLAttributes);
			}

			[LineNumberTable(5836)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private srcRectControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Switches the parser to the stretch controls for child elements and makes sure the
		/// picture ends up with a stretch setting.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class stretchControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(5890)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal stretchControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				182,
				146,
				109
			})]
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				// From here on, child elements are looked up in stretchMap instead of the map that
				// was active before.
				WordMLParser.setControls(wordMLParser, WordMLParser.stretchMap);
			}

			[Throws(new string[]
			{
				"net.obteren.env.xml.TinyException",
				"net.obteren.format.TemplateParseException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				182,
				152,
				114,
				120
			})]
			internal override void endElement(WordMLParser wordMLParser, string name)
			{
				// When the element closes, an ElementStretch built with null is set only if no
				// child element has already set a stretch, so an empty stretch element still marks
				// the picture as stretched.
				if (WordMLParser.getBlockItem(wordMLParser).pictOn.getStretch() == null)
				{
					WordMLParser.getBlockItem(wordMLParser).pictOn.setStretch(new ElementPict.ElementStretch(null));
				}
			}

			[LineNumberTable(5890)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private stretchControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Sets strike-through on the character properties of the current run.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class strikeControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(3869)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal strikeControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				174,
				175,
				108,
				127,
				4
			})]
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				string value = officeMLAttributes.getValue("w:val");
				// The raw w:val is passed to isOnValue, and the result is stored as Integer 1 for
				// on and 0 for off rather than as a boolean.
				WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(wordMLParser)).setStrikeThrough(Integer.valueOf(WordMLParser.isOnValue(value) ? 1 : 0));
			}

			[LineNumberTable(3869)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private strikeControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Emits a single symbol character in a font named by the element.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class symControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(5269)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal symControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[Throws(new string[]
			{
				"net.obteren.format.TemplateParseException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				180,
				39,
				118,
				127,
				2,
				118,
				141,
				108,
				114,
				99,
				104,
				159,
				4,
				167,
				116,
				104,
				120,
				127,
				5
			})]
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				// The ltr flag is read before charOn is replaced, then written back onto the new
				// ElementChar built from the old one. This keeps the run direction across the
				// replacement.
				bool leftToRight = WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(wordMLParser)).ltr.booleanValue();
				WordMLParser.ParaStatus status = WordMLParser.getParaStatus(wordMLParser);
				WordMLParser.ParaStatus.setCharOn(status, new ElementChar(WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(wordMLParser))));
				WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(wordMLParser)).ltr = java.lang.Boolean.valueOf(leftToRight);
				// Marks that the paragraph now has run-level character properties.
				WordMLParser.ParaStatus.setHaveRunChar(WordMLParser.getParaStatus(wordMLParser), true);
				// The font is looked up in the document header by its w:font name, and createFont
				// is used only when the header has no entry for that name.
				string value = officeMLAttributes.getValue("w:font");
				FontAttributes fontAttributes = wordMLParser.doc.getHeader().getFont(value);
				if (fontAttributes == null)
				{
					fontAttributes = WordMLParser.createFont(wordMLParser, value);
				}
				// The font name is passed in both of the first two positions and every other
				// argument is null.
				WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(wordMLParser)).setFont(fontAttributes.getName(), fontAttributes.getName(), null, null, null, null, null, null, null);
				// Clears the parser's in-text flag.
				WordMLParser.setInText(wordMLParser, false);
				// w:char is parsed as hexadecimal. For example, "F0B7" is 15·4096 + 11·16 + 7 =
				// 61623, which becomes one char with that code. The cast to char keeps only the
				// low 16 bits of the value.
				int charCode = Integer.parseInt(officeMLAttributes.getValue("w:char"), 16);
				string symbol = ((char)charCode).ToString();
				WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(wordMLParser)).add(new ElementText(symbol));
				// The charset is computed from the symbol and the current character properties
				// after the text element has been added to the body.
				WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(wordMLParser)).setCharset(WordMLParser.calculateFontRegion(symbol, WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(wordMLParser))));
			}

			[LineNumberTable(5269)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private symControl()
				: base(null)
			{
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal partial class szControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// The AccessMarker overload only chains to the private constructor.
			/// </summary>
			[LineNumberTable(3981)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal szControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[LineNumberTable(3981)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private szControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Creates or updates the style being defined, makes it current for child elements, and
		/// exposes its paragraph properties through the border stack while the element is open.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class styleControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(2715)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal styleControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				170,
				44,
				136,
				140,
				140,
				102,
				159,
				160,
				93,
				99,
				130,
				99,
				130,
				99,
				162,
				99,
				130,
				101,
				195,
				127,
				0,
				152,
				108,
				116,
				142,
				101,
				172,
				108,
				99,
				191,
				10,
				107,
				125
			})]
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				// The based-on style from any earlier style definition is cleared first, so it
				// cannot carry over to this one.
				WordMLParser.setBasedOnStyle(wordMLParser, null);
				string value = officeMLAttributes.getValue("w:styleId");
				string value2 = officeMLAttributes.getValue("w:type");
				if (value2 != null)
				{
					int styleType;
					// Style types map as follows: paragraph is 1, character is 2, table is 3, and
					// both list and numbering are 4. Any other type value falls back to 1.
					switch (value2)
					{
					case "paragraph":
						styleType = 1;
						break;
					case "character":
						styleType = 2;
						break;
					case "table":
						styleType = 3;
						break;
					case "list":
					case "numbering":
						styleType = 4;
						break;
					default:
						TRAP.trap();
						styleType = 1;
						break;
					}
					// The id returned by addImportStyle, not the raw w:styleId, is used for the
					// header lookup, so that returned id is the one the current style is known by.
					value = wordMLParser.doc.getHeader().addImportStyle(ParaStyle.createStyle(wordMLParser.doc, value, styleType));
					WordMLParser.setCurrentStyle(wordMLParser, wordMLParser.doc.getHeader().getStyle(value));
					value2 = officeMLAttributes.getValue("w:default");
					// The default flag is set only for a non-empty value that isOnValue accepts.
					if (value2 != null && value2.Length > 0 && WordMLParser.isOnValue(value2))
					{
						WordMLParser.getCurrentStyle(wordMLParser).setDefaultStyle(true);
					}
				}
				else
				{
					// Without a w:type a paragraph style is created, the type's default, unless a
					// style is already current; then the id is applied to it.
					TRAP.trap();
					if (WordMLParser.getCurrentStyle(wordMLParser) == null)
					{
						value = wordMLParser.doc.getHeader().addImportStyle(ParaStyle.createStyle(wordMLParser.doc, value, 1));
						WordMLParser.setCurrentStyle(wordMLParser, wordMLParser.doc.getHeader().getStyle(value));
					}
					else
					{
						WordMLParser.getCurrentStyle(wordMLParser).setId(value);
					}
				}
				// Only the exact strings "1" and "true" mark the style as custom. Any other
				// present value, such as "on", sets it to not custom. getCurrentStyle is expected
				// to be non-null here because one of the branches above has made a style current.
				value2 = officeMLAttributes.getValue("w:customStyle");
				if (value2 != null)
				{
					WordMLParser.getCurrentStyle(wordMLParser).setCustom(value2.Equals("1") || value2.Equals("true"));
				}
				// Child elements of the style are dispatched through styleMap.
				WordMLParser.setControls(wordMLParser, WordMLParser.styleMap);
				// The style's paragraph properties are pushed onto the front of the border stack.
				// endElement removes them, so the stack returns to its earlier depth.
				WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(wordMLParser)).addFirst(WordMLParser.getCurrentStyle(wordMLParser).getParaProps());
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				170,
				93,
				104,
				109,
				109,
				113
			})]
			internal override void endElement(WordMLParser wordMLParser, string text)
			{
				// Clears the current style and the paragraph and character properties that the
				// style's children may have set, so none of them leak into whatever is parsed
				// next.
				WordMLParser.setCurrentStyle(wordMLParser, null);
				WordMLParser.ParaStatus.setParaOn(WordMLParser.getParaStatus(wordMLParser), null);
				WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(wordMLParser), null);
				// This pops the entry that startElement pushed onto the front of the stack, so the
				// two handlers must run as a pair.
				WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(wordMLParser)).removeFirst();
			}

			[LineNumberTable(2715)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private styleControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Sets the display name of the style being defined.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class style_nameControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(2813)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal style_nameControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				170,
				142,
				108,
				110
			})]
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				string value = officeMLAttributes.getValue("w:val");
				// Depends on styleControl having made a style current, so it only works inside a
				// style element.
				WordMLParser.getCurrentStyle(wordMLParser).setName(value);
			}

			[LineNumberTable(2813)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private style_nameControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Records the style link of the list currently being read.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class styleLinkControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(2413)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal styleLinkControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				168,
				254,
				120
			})]
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				// The w:val string is stored exactly as read, and nothing here looks up or
				// resolves the style it refers to.
				WordMLParser.getListOn(wordMLParser).setStyleLink(officeMLAttributes.getValue("w:val"));
			}

			[LineNumberTable(2413)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private styleLinkControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Records the UI priority of the style being defined.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class style_uiPriorityControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(2822)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal style_uiPriorityControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				170,
				151,
				108,
				110
			})]
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				string value = officeMLAttributes.getValue("w:val");
				// The priority is kept as the raw attribute string without being parsed, and it
				// needs a current style just as the name handler does.
				WordMLParser.getCurrentStyle(wordMLParser).setUiPriority(value);
			}

			[LineNumberTable(2822)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private style_uiPriorityControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Handles the whole styles section. Child elements go through stylesMap, and the
		/// style-to-sublist links collected along the way are resolved once the section ends.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class stylesControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(2585)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal stylesControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				169,
				170,
				109
			})]
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				// Child elements of the styles section are dispatched through stylesMap.
				WordMLParser.setControls(wordMLParser, WordMLParser.stylesMap);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				169,
				176,
				127,
				9,
				98,
				124,
				131,
				130,
				118,
				109,
				127,
				3,
				100,
				136,
				101
			})]
			internal override void endElement(WordMLParser wordMLParser, string text)
			{
				// Each entry maps a style id to a ParaSubList. Links are resolved here, after
				// every style in the section has been added to the header, so a style defined
				// after the list that names it can still be found.
				Iterator iterator = WordMLParser.styleListLinks(wordMLParser).entrySet().iterator();
				while (iterator.hasNext())
				{
					Map.Entry entry = (Map.Entry)iterator.next();
					// Ids with no matching style in the header are skipped, leaving their sublist
					// unchanged.
					ParaStyle style = wordMLParser.doc.getHeader().getStyle((string)entry.getKey());
					if (style != null)
					{
						((ParaSubList)entry.getValue()).setStyle(style.getId());
						// When the linked style's paragraph properties carry a list index, the
						// header list with that index is marked as an outline. If no list has that
						// index, nothing happens.
						if (style.getParaProps().getListIndex() != null)
						{
							ParaList listByIndex = wordMLParser.doc.getHeader().getListByIndex(style.getParaProps().getListIndex().getIndex());
							if (listByIndex != null)
							{
								listByIndex.setOutline(true);
							}
						}
					}
				}
			}

			[LineNumberTable(2585)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private stylesControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Sets the suffix of the sublist being read from w:val.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class suffControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(2486)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal suffControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				169,
				71,
				108,
				159,
				84,
				113,
				130,
				113,
				130,
				179
			})]
			internal override void startElement(WordMLParser wordMLParser, string text, OfficeMLParserBase.OfficeMLAttributes officeMLAttributes)
			{
				string value = officeMLAttributes.getValue("w:val");
				// The values map as tab to 0, space to 1 and nothing to 2. Any other value,
				// including a missing attribute, matches no case and leaves the suffix unchanged.
				switch (value)
				{
				case "tab":
					WordMLParser.getSubListOn(wordMLParser).getSuffix().setValue(0);
					break;
				case "nothing":
					WordMLParser.getSubListOn(wordMLParser).getSuffix().setValue(2);
					break;
				case "space":
					WordMLParser.getSubListOn(wordMLParser).getSuffix().setValue(1);
					break;
				}
			}

			[LineNumberTable(2486)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private suffControl()
				: base(null)
			{
			}
		}

		/// <summary>
		/// Builds the document subject from the element's text.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class SubjectControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(1982)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			internal SubjectControl(WordMLParser.AccessMarker marker)
				: this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				167,
				79,
				159,
				24
			})]
			internal override void addText(WordMLParser wordMLParser, string name, string text)
			{
				// Each text chunk is appended to the subject already stored in the header, so text
				// that arrives in several addText calls is joined into one subject rather than the
				// last chunk replacing the earlier ones.
				wordMLParser.doc.getHeader().setSubject(new java.lang.StringBuilder().append(wordMLParser.doc.getHeader().getSubject()).append(text).toString());
			}

			[LineNumberTable(1982)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private SubjectControl()
				: base(null)
			{
			}
		}
	}
}
