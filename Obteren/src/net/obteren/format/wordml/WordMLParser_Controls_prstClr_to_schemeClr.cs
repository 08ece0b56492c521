/*
 * Handles the start and end of WordprocessingML elements for colors, paragraph and run styles,
 * tabs, shape points, permission markers, run properties and table-row properties. Each handler is
 * a WordMLControl subclass that overrides startElement, and rPr and rPrDefault also override
 * endElement. The handlers share state through the parser's ParaStatus accessors: the current
 * run-prop target (getCharOn), the current body list (getBodyOn), the current row props and the
 * style being defined (getCurrentStyle). rPrControl.startElement chooses the run-prop target and
 * switches child handling to getRPrMap. Child handlers such as rFonts, rtl, spacing and rStyle
 * then write into that target, and rPrControl.endElement resolves the stored font attributes and
 * either drops or keeps the target.
 */
using IKVM.Attributes;
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.format;
using net.obteren.util;
using System.Runtime.CompilerServices;

namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal partial class prstClrControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Reads val and gives a new PresetColor to the object at the top of the colorables
			/// stack. The stack is only read with peek, so the same entry is still there for later
			/// color elements.
			/// </summary>
			[LineNumberTable(new byte[] {
				208, 35, 10, 108, 107, 113, 110
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] {
				"net.obteren.env.xml.TinyException",
				"net.obteren.format.TemplateParseException"
			})]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// The attribute name here is the unprefixed "val", unlike the "w:val" that the
				// other handlers in this class read.
				string value = attrs.getValue("val");
				// prstClr: an empty or missing val traps; the top of the getColorables stack must implement
				// Colorable or the cast throws.
				TRAP.trap(StringUtils.isNullOrEmpty(value));
				Colorable colorable = (Colorable)WordMLParser.getColorables(parser).peek();
				colorable.setColor(new PresetColor(value));
			}
		}

		/// <summary>
		/// Applies a paragraph style reference by looking up its id in the document header's style
		/// table.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class pStyleControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Both constructors pass null to the WordMLControl base; this one ignores its
			/// SyntheticAccess argument and chains to the private one.
			/// </summary>
			[Modifiers(Modifiers.Synthetic), LineNumberTable(2867)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal pStyleControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[LineNumberTable(2867)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private pStyleControl() : base(null)
			{
			}

			/// <summary>
			/// If the id is not in the table, only a warning is logged, and paragraph and run state
			/// stay untouched. With a named style open, the style id goes into the paragraph props,
			/// and the style's run props are copied into getCharOn when a run target exists.
			/// Otherwise they go into getCharPara, and applyParaStyle follows.
			/// </summary>
			[LineNumberTable(new byte[] {
				170, 196, 108, 178, 99, 127,
				17, 193, 107, 123, 109, 118,
				104, 118, 152, 161, 123, 150,
				104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string value = attrs.getValue("w:val");
				ParaStyle style = parser.doc.getHeader().getStyle(value);
				if (style == null)
				{
					// The message includes the raw w:val text, so the log shows which reference
					// failed to resolve.
					WordMLParser.getLogger().warn("Document uses style " + value + " that does not exist in the style table");
				}
				else
				{
					if (WordMLParser.getCurrentStyle(parser) != null)
					{
						WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setStyle(style.getId());
						// getCharOn can be null when no run-prop target is open, so the copy of
						// the style's run props is guarded.
						if (WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)) != null)
						{
							WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).assign(style.getRunProps());
						}
						if (WordMLParser.getCurrentStyle(parser) == null)
						{
							WordMLParser.ParaStatus.getCharSave(WordMLParser.getParaStatus(parser)).assign(style.getRunProps());
							WordMLParser.ParaStatus.getCharLast(WordMLParser.getParaStatus(parser)).assign(style.getRunProps());
						}
					}
					else
					{
						// When no named handler is active, the paragraph picks up the style id and
						// the current run state is overwritten with the style's run props before
						// applyParaStyle runs, so anything applyParaStyle reads already reflects the style.
						WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setStyle(style.getId());
						WordMLParser.ParaStatus.getCharPara(WordMLParser.getParaStatus(parser)).assign(style.getRunProps());
						WordMLParser.applyParaStyle(parser);
					}
				}
			}
		}

		/// <summary>
		/// Handles a positional tab, which differs from a plain run tab by being absolute and
		/// optionally anchored to margin or indent.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class ptabControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Builds TabAttributes from a fixed position of 720, the alignment parsed by
			/// parseDocxTabStop and the leader parsed by parseDocxLeader. The resulting tab is then
			/// appended to the current body.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				180, 15, 134, 108, 108, 151,
				103, 135, 109, 110, 106, 110,
				136, 114
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// ptab: addRunProps is called before the tab is built, as in r_tabControl, so pending
				// state is handled before the tab joins the body.
				WordMLParser.addRunProps(parser);
				string leader = attrs.getValue("w:leader");
				string alignment = attrs.getValue("w:alignment");
				TabAttributes tabAttributes = new TabAttributes(720, TabAttributes.parseDocxTabStop(alignment), TabAttributes.parseDocxLeader(leader));
				ElementTab elementTab = new ElementTab(tabAttributes);
				// setAbsolute(true) is the step that sets this tab apart from the default
				// ElementTab that r_tabControl adds.
				elementTab.setAbsolute(true);
				string relativeTo = attrs.getValue("w:relativeTo");
				// Only the exact strings "margin" and "indent" set an anchor ('m' or 'i'); any
				// other relativeTo value leaves the tab's default anchor in place.
				if (String.instancehelper_equals(relativeTo, "margin"))
				{
					elementTab.setRelativeTo('m');
				}
				else
				{
					if (String.instancehelper_equals(relativeTo, "indent"))
					{
						elementTab.setRelativeTo('i');
					}
				}
				// The tab is appended to getBodyOn without a null check, unlike p_permEndControl,
				// which asserts that the body exists first.
				WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).@add(elementTab);
			}

			[LineNumberTable(5245)]
			[Modifiers(Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining)]
			internal ptabControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[LineNumberTable(5245)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private ptabControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Adds one point to the path of the shape under construction, so the order of pt elements
		/// in the XML is the order of points on the path.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class ptControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// For example, x="10" and y="20" append Point(10, 20) to
			/// getShape(parser).currentPath(); earlier points on that path are left as they are.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				208, 36, 181, 113, 117, 20,
				199
			})]
			[Throws(new string[] {
				"net.obteren.env.xml.TinyException",
				"net.obteren.format.TemplateParseException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// Shape point: x and y must be integer strings; a missing or non-numeric attribute
				// throws from Integer.valueOf, and the point goes on the current path of getShape.
				WordMLParser.getShape(parser).currentPath().addOpPoint(new ElementShape.Path.Point(Integer.valueOf(attrs.getValue("x")).intValue(), Integer.valueOf(attrs.getValue("y")).intValue()));
			}

			[Modifiers(Modifiers.Synthetic), LineNumberTable(9508)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ptControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(9508)]
			private ptControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Adds a permission-range end marker to the current paragraph body.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class p_permEndControl : WordMLParser.WordMLControl
		{
			[Modifiers(Modifiers.Synthetic), LineNumberTable(7106)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal p_permEndControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(7106)]
			private p_permEndControl() : base(null)
			{
			}

			/// <summary>
			/// Builds the marker from the element's attributes with buildPermEnd, then checks that
			/// a body list exists before appending.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				187, 84, 104, 108, 117, 104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// The second argument 1 is passed to buildPermEnd, as it is to buildPermStart in
				// p_permStartControl.
				ElementPermEnd element = WordMLParser.buildPermEnd(attrs, 1);
				ListBody listBody = WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser));
				// permEnd requires a list body, otherwise the assertion
				// fails; permStart has no such check and appends directly.
				bool condition = listBody != null;
				AssertException._assert(condition);
				listBody.@add(element);
			}
		}

		/// <summary>
		/// Adds a permission-range start marker to the current paragraph body.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class p_permStartControl : WordMLParser.WordMLControl
		{
			[Modifiers(Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(7020)]
			internal p_permStartControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(7020)]
			private p_permStartControl() : base(null)
			{
			}

			/// <summary>
			/// Builds the marker with buildPermStart and appends it to getBodyOn in one step, with
			/// no null check on the body.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
			{
				186, 253, 104, 114
			})]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				ElementPermStart element = WordMLParser.buildPermStart(attrs, 1);
				WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).@add(element);
			}
		}

		/// <summary>
		/// Marks the style currently being defined as primary; the element's attributes are not
		/// read.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class qFormatControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(new byte[]
			{
				190, 20, 109
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// qFormat assumes a named handler is active; with none, getCurrentStyle returns null and this
				// call throws.
				WordMLParser.getCurrentStyle(parser).setPrimary();
			}

			[LineNumberTable(7811), Modifiers(Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining)]
			internal qFormatControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(7811)]
			private qFormatControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Starts a run element, unless the parser is inside a link tag.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class rControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Steps run in a fixed order: the paragraph style is applied if not yet applied,
			/// startRun is called, child handling switches to getRMap, and then the two run flags
			/// are reset.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				179, 35, 104, 161, 114, 134,
				134, 107, 109, 109
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// rControl: runs inside a link tag skip all setup; otherwise the paragraph style
				// is applied lazily on the first run when not yet applied, before startRun and the
				// control switch.
				if (!parser.onLinkTag)
				{
					if (!WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).isStyleApplied())
					{
						WordMLParser.applyParaStyle(parser);
					}
					WordMLParser.startRun(parser);
					// From here on, child elements of the run are dispatched through the run-level
					// map returned by getRMap.
					WordMLParser.setChildControls(parser, WordMLParser.getRMap());
					// Each new run clears the run-props-seen flag and sets setHitRunInPara, so a run without
					// its own rPr does not inherit that state from the previous run.
					WordMLParser.ParaStatus.setHaveRunChar(WordMLParser.getParaStatus(parser), false);
					WordMLParser.ParaStatus.setHitRunInPara(WordMLParser.getParaStatus(parser), true);
				}
			}

			[LineNumberTable(5010), MethodImpl(MethodImplOptions.NoInlining), Modifiers(Modifiers.Synthetic)]
			internal rControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[LineNumberTable(5010), MethodImpl(MethodImplOptions.NoInlining)]
			private rControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Stores the rFonts attributes on the paragraph status instead of resolving fonts right
		/// away.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class rFontsControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// rPrControl.endElement later passes the stored attributes to readRunFonts and clears
			/// them. Fonts are therefore resolved once, at the end of the enclosing rPr, after its
			/// other children have been seen.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				173, 237, 109
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				WordMLParser.ParaStatus.setFontThemeAttrs(WordMLParser.getParaStatus(parser), attrs);
			}

			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(3676)]
			[Modifiers(Modifiers.Synthetic)]
			internal rFontsControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[LineNumberTable(3676), MethodImpl(MethodImplOptions.NoInlining)]
			private rFontsControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Sets horizontal alignment on the properties of the table row being read.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class row_jcControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// The w:val text is mapped by parseDocxJustify, wrapped in a HorzAlignProperty and set
			/// on getRowPropsOn. No null check is made on the row props.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				190, 119, 108, 127, 3
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string value = attrs.getValue("w:val");
				ElementRowProps elementRowProps = WordMLParser.ParaStatus.getRowPropsOn(WordMLParser.getParaStatus(parser));
				elementRowProps.setAlign(new HorzAlignProperty(HorzAlignProperty.parseDocxJustify(value)));
			}

			[Modifiers(Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(7910)]
			internal row_jcControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(7910)]
			private row_jcControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Sets cell spacing on the current row props, but only for widths measured in dxa.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class row_tblCellSpacingControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// "dxa" is the receiver of the equality test, so a missing w:type compares as not
			/// equal and traps, just like any other unit.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				190, 94, 108, 109, 103, 129,
				108, 127, 3
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string value = attrs.getValue("w:type");
				if (!String.instancehelper_equals("dxa", value))
				{
					TRAP.trap();
				}
				else
				{
					string width = attrs.getValue("w:w");
					// The width is parsed as a float and truncated to an int. For example,
					// w:w="360.7" gives 360.7f, then 360, which is boxed as an Integer for
					// setCellSpacing.
					WordMLParser.ParaStatus.getRowPropsOn(WordMLParser.getParaStatus(parser)).setCellSpacing(Integer.valueOf(Float.valueOf(width).intValue()));
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining), Modifiers(Modifiers.Synthetic), LineNumberTable(7884)]
			internal row_tblCellSpacingControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[LineNumberTable(7884), MethodImpl(MethodImplOptions.NoInlining)]
			private row_tblCellSpacingControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Opens a run-properties block by choosing which ElementChar the following child handlers
		/// write into.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class rPrControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// The target is chosen in this order: inside a style, the run props of the table style
			/// or of the named style. Otherwise, the sub-list's char props. Otherwise, in doc
			/// defaults, the header's char props. Otherwise, the paragraph's own run target. Inside
			/// a link tag the whole method does nothing, as endElement also does.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				173, 122, 104, 193, 104, 119,
				156, 156, 104, 121, 104, 222,
				109, 113, 173, 109
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				if (!parser.onLinkTag)
				{
					if (WordMLParser.getCurrentStyle(parser) != null)
					{
						// Inside a style definition the run-prop target depends on the first entry
						// of getBorderStack: a TableStyle routes run props to getTableStyleOn's run props, any other
						// style to getStyleOn's own.
						if (WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).getFirst() is TableStyle)
						{
							WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(parser), WordMLParser.getTableStyleOn(parser).getRunProps());
						}
						else
						{
							WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(parser), WordMLParser.getCurrentStyle(parser).getRunProps());
						}
					}
					else
					{
						if (WordMLParser.getSubListOn(parser) != null)
						{
							WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(parser), WordMLParser.getSubListOn(parser).getChar());
						}
						else
						{
							if (WordMLParser.isInDocDefaults(parser))
							{
								WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(parser), parser.getDocument().getHeader().getCharProps());
							}
							else
							{
								// Outside any style, a fresh ElementChar is only created when getInParaProps
								// reports false; otherwise the existing run-prop target is kept,
								// and the flag set next marks that run props were seen.
								if (!WordMLParser.ParaStatus.getInParaProps(WordMLParser.getParaStatus(parser)))
								{
									WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(parser), new ElementChar());
								}
								WordMLParser.ParaStatus.setHaveRunChar(WordMLParser.getParaStatus(parser), true);
							}
						}
					}
					// Child handlers for rPr (fonts, spacing, rtl, rStyle and so on) are looked up
					// in getRPrMap from this point on.
					WordMLParser.setChildControls(parser, WordMLParser.getRPrMap());
				}
			}

			/// <summary>
			/// Finishes a run-properties block in two phases: pending rFonts attributes are
			/// resolved first, then the target is either dropped or kept.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[]
			{
				173, 149, 104, 193, 109, 113,
				173, 112, 109, 161, 104, 161,
				109, 135, 109, 157
			})]
			internal override void endElement(WordMLParser parser, string name)
			{
				if (!parser.onLinkTag)
				{
					// The font attributes stored by rFontsControl are resolved against the target
					// that is still set and then cleared, so a later rPr without rFonts does not
					// reuse them.
					if (WordMLParser.ParaStatus.getFontThemeAttrs(WordMLParser.getParaStatus(parser)) != null)
					{
						WordMLParser.readRunFonts(parser, WordMLParser.ParaStatus.getFontThemeAttrs(WordMLParser.getParaStatus(parser)));
						WordMLParser.ParaStatus.setFontThemeAttrs(WordMLParser.getParaStatus(parser), null);
					}
					// Inside a style or getSubListOn context the run-prop target is dropped, so later run
					// elements do not write into the style's run props.
					if (WordMLParser.getCurrentStyle(parser) != null || WordMLParser.getSubListOn(parser) != null)
					{
						WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(parser), null);
					}
					else
					{
						if (!WordMLParser.isInDocDefaults(parser))
						{
							if (!WordMLParser.ParaStatus.getInParaProps(WordMLParser.getParaStatus(parser)))
							{
								// This is reached only for run props outside styles, sub-lists and
								// doc defaults, and only when not inside paragraph props.
								WordMLParser.setInText(parser, false);
							}
							// When a field is open and has its own formatting object, that object
							// takes a copy of the run props just finished through assign.
							if (WordMLParser.FieldStatus.getFieldCharFormatting(WordMLParser.getFieldStatusOn(parser)) != null)
							{
								// assign copies from getCharOn into the field formatting, so the
								// field keeps these values even after getCharOn is later replaced.
								WordMLParser.FieldStatus.getFieldCharFormatting(WordMLParser.getFieldStatusOn(parser)).assign(WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)));
							}
						}
					}
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(3561), Modifiers(Modifiers.Synthetic)]
			internal rPrControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[LineNumberTable(3561), MethodImpl(MethodImplOptions.NoInlining)]
			private rPrControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Handles the document-default run properties block.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class rPrDefaultControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(new byte[]
			{
				169, 247, 109
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// Children of rPrDefault are dispatched through getDefaultPrMap instead of the map
				// used for ordinary rPr.
				WordMLParser.setChildControls(parser, WordMLParser.getDefaultPrMap());
			}

			[LineNumberTable(new byte[]
			{
				169, 251, 108, 168, 109, 143
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void endElement(WordMLParser parser, string name)
			{
				// Reads whatever target getCharOn holds at the end of the block; getFontSize is
				// called on it without a null check.
				ElementChar charProps = WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser));
				// The fallback applies only when no child set a font size. For example, an
				// rPrDefault with no size child ends with both sizes at 20; one that did set a
				// size keeps both of its values as they were.
				if (charProps.getFontSize() == null)
				{
					charProps.setFontSize(Integer.valueOf(20));
					charProps.setFontSizeCs(Integer.valueOf(20));
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(2662), Modifiers(Modifiers.Synthetic)]
			internal rPrDefaultControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(2662)]
			private rPrDefaultControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Sets character spacing on the current run-prop target.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class rPr_spacingControl : WordMLParser.WordMLControl
		{
			[LineNumberTable(new byte[]
			{
				175, 100, 108, 108, 125
			}), Throws(new string[]
			{
				"net.obteren.env.xml.TinyException"
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				// A null or empty w:val leaves spacing untouched. Otherwise the value goes through
				// Integer.parseInt, so "-20" gives -20 and a decimal such as "1.5" throws
				// NumberFormatException.
				string value = attrs.getValue("w:val");
				if (value != null && String.instancehelper_length(value) > 0)
				{
					WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).setSpacing(Integer.valueOf(Integer.parseInt(value)));
				}
			}

			[LineNumberTable(4051), Modifiers(Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining)]
			internal rPr_spacingControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(4051)]
			private rPr_spacingControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Links a run to a character style by id.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class rStyleControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Unlike pStyleControl, an unknown id is ignored without a warning. Only the style id
			/// is written to getCharOn; the style's run props are not copied.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				173, 226, 108, 114, 99, 120
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string value = attrs.getValue("w:val");
				ParaStyle style = parser.doc.getHeader().getStyle(value);
				if (style != null)
				{
					WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).setStyle(style.getId());
				}
			}

			[Modifiers(Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(3665)]
			internal rStyleControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(3665)]
			private rStyleControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Sets the ltr field on the current run-prop target from the rtl element's w:val.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class rtlControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// The value is stored as a boxed Boolean directly on the ltr field of getCharOn, with
			/// no null check on the target.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				175, 159, 108, 99, 159, 22,
				118
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				string value = attrs.getValue("w:val");
				if (value != null)
				{
					// rtl is a toggle and ltr its inverse: an off value ("off", "0", "false") sets ltr
					// to true, any other val sets it to false, and so does a missing val.
					WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).ltr = Boolean.valueOf(!WordMLParser.isOnValue(value));
				}
				else
				{
					WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser)).ltr = Boolean.valueOf(false);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(4110), Modifiers(Modifiers.Synthetic)]
			internal rtlControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[LineNumberTable(4110), MethodImpl(MethodImplOptions.NoInlining)]
			private rtlControl() : base(null)
			{
			}
		}

		/// <summary>
		/// Handles a plain tab inside a run.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class r_tabControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// addRunProps runs before the tab is added, so pending run state is settled before the
			/// tab joins the body of getBodyOn.
			/// </summary>
			[LineNumberTable(new byte[]
			{
				180, 4, 134, 118
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal override void startElement(WordMLParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				WordMLParser.addRunProps(parser);
				// A plain tab adds a default ElementTab after the same addRunProps step used for ptab.
				WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).@add(new ElementTab());
			}

			[MethodImpl(MethodImplOptions.NoInlining), Modifiers(Modifiers.Synthetic), LineNumberTable(5234)]
			internal r_tabControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}

			[LineNumberTable(5234), MethodImpl(MethodImplOptions.NoInlining)]
			private r_tabControl() : base(null)
			{
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal partial class schemeClrControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Passes through to this class's parameterless constructor; its SyntheticAccess
			/// argument is not used.
			/// </summary>
			[Modifiers(Modifiers.Synthetic), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(9062)]
			internal schemeClrControl(WordMLParser.SyntheticAccess valueType) : this()
			{
			}
		}
	}
}
