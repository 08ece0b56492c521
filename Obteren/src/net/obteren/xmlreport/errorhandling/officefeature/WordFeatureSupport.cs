/*
 * Builds the table of Word document markup that the FeatureSupport base class reports as
 * unsupported or partially supported. Each rule names an element, sometimes inside a context
 * element or carrying a given attribute value, along with a user-facing label, a message for
 * partial support, and the format codes it applies to. initializeFeatureSupportMap is the entry
 * point: it registers a few standalone elements, then calls the private init methods, some of
 * which fan out into further helpers for charts and underlines. Composite features let several
 * trigger elements share one label, status and message. The constructor registers nothing itself,
 * so these rules exist only after initializeFeatureSupportMap runs.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using java.util;
using Modifiers = IKVM.Attributes.Modifiers;

namespace net.obteren.xmlreport.errorhandling.officefeature
{
	public class WordFeatureSupport : global::net.obteren.xmlreport.errorhandling.officefeature.FeatureSupport
	{
		/// <summary>
		/// Empty body; every rule in this class is added by initializeFeatureSupportMap, not here.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 163, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WordFeatureSupport()
		{
		}

		/// <summary>
		/// Registers WordArt inside text boxes. The 3D scene, 3D properties and shadow elements are
		/// triggers of one composite, so they share its code-specific statuses. Text fill and
		/// outline are instead split per code: partially supported for code 2 and unsupported for
		/// code 3, with code 8 absent from both lists.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			18,
			113,
			155,
			159,
			0,
			113,
			113,
			177,
			159,
			5,
			191,
			0,
			159,
			5,
			127,
			2
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initWordArtSupport()
		{
			FeatureSupport.CompositeFeature compositeFeature = this.createCompositeFeature("WordArt", "WordArt Styles");
			// Status PARTIALLY_SUPPORTED is applied only for the format codes in this array. The same composite
			// is given UNSUPPORTED for a different set of codes just below, so each code receives exactly
			// one status.
			this.setCompositeFeatureSupport(compositeFeature, FeatureSupportResult.SupportStatus.PARTIALLY_SUPPORTED, "Some WordArt styles may not render correctly.", new int[]
			{
				8
			});
			// Codes 2 and 3 take UNSUPPORTED, while code 8 keeps PARTIALLY_SUPPORTED from the previous call. Moving a
			// code between these two arrays changes which message users see for that format.
			this.setCompositeFeatureSupport(compositeFeature, FeatureSupportResult.SupportStatus.UNSUPPORTED, "WordArt styles are not supported", new int[]
			{
				2,
				3
			});
			// Each trigger is tied to w:txbxContent as its context, so these registrations cover
			// the three elements only within text box content.
			this.addContextCompositeFeatureTrigger(compositeFeature, "w:txbxContent", "w14:scene3d");
			this.addContextCompositeFeatureTrigger(compositeFeature, "w:txbxContent", "w14:props3d");
			this.addContextCompositeFeatureTrigger(compositeFeature, "w:txbxContent", "w14:shadow");
			// The same element and context are registered twice with disjoint code lists: this
			// call carries the partial-support message for code 2, and the next one marks code 3
			// unsupported without a message.
			this.addContextPartiallySupportedFeature("w:txbxContent", "w14:textFill", "Text Fill Effects", "Only solid color fill is supported", new int[]
			{
				2
			});
			this.addContextUnsupportedFeature("w:txbxContent", "w14:textFill", "Text Fill Effects", new int[]
			{
				3
			});
			this.addContextPartiallySupportedFeature("w:txbxContent", "w14:textOutline", "Text Outline Effects", "Only solid outline color is supported", new int[]
			{
				2
			});
			this.addContextUnsupportedFeature("w:txbxContent", "w14:textOutline", "Text Outline Effects", new int[]
			{
				3
			});
		}

		// Shapes
		[LineNumberTable(new byte[]
		{
			39,
			122,
			186,
			191,
			0,
			191,
			0,
			191,
			0,
			127,
			10,
			127,
			10,
			127,
			10,
			191,
			10,
			191,
			0,
			191,
			5,
			159,
			0,
			159,
			11
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initShapeSupport()
		{
			// The element name is a wildcard over the wps prefix, and the v:shape rule below gives
			// VML shape markup the same label; both apply to code 3 only, while the fill, outline
			// and effect rules that follow target code 2.
			addUnsupportedFeature("wps:*", "Word Shape", new int[]
			{
				3
			});
			addUnsupportedFeature("v:shape", "Word Shape", new int[]
			{
				3
			});
			// Fill types are matched only with wps:wsp as context; charts get their own fill rules
			// in initChartAreaFillAndOutlineSupport.
			addContextUnsupportedFeature("wps:wsp", "a:gradFill", "Word Shape Gradient Fills", new int[]
			{
				2
			});
			addContextUnsupportedFeature("wps:wsp", "a:blipFill", "Word Shape Picture/Texture Fill", new int[]
			{
				2
			});
			addContextUnsupportedFeature("wps:wsp", "a:pattFill", "Word Shape Pattern Fill", new int[]
			{
				2
			});
			// Attribute rules match one specific value, so an a:ln is flagged only when cmpd
			// equals dbl, thickThin, thinThick or tri; any other cmpd value is not matched by
			// these four rules.
			addContextUnsupportedAttributeFeature("wps:wsp", "a:ln", "cmpd", "dbl", "Word Shape Double Compound-Type Outline", new int[]
			{
				2
			});
			addContextUnsupportedAttributeFeature("wps:wsp", "a:ln", "cmpd", "thickThin", "Word Shape Thick-Thin Compound-Type Outline", new int[]
			{
				2
			});
			addContextUnsupportedAttributeFeature("wps:wsp", "a:ln", "cmpd", "thinThick", "Word Shape Thin-Thick Compound-Type Outline", new int[]
			{
				2
			});
			addContextUnsupportedAttributeFeature("wps:wsp", "a:ln", "cmpd", "tri", "Word Shape Triple Compound-Type Outline", new int[]
			{
				2
			});
			addContextUnsupportedFeature("wps:wsp", "a:effectLst", "Word Shape Effects (Glow, Reflection, Shadow, etc)", new int[]
			{
				2
			});
			// Inside w:pict the VML shape is partially supported for code 2, while the bare
			// v:shape rule above marks it unsupported for code 3; the message refers users to
			// documentation instead of listing the shapes.
			addContextPartiallySupportedFeature("w:pict", "v:shape", "Specialized Word Shapes", "Certain Specialized Word Shapes/Drawings are not supported. Refer to documentation.", new int[]
			{
				2
			});
			// This is the only rule in this method that uses code 8.
			addContextUnsupportedFeature("a:graphicData", "w14:contentPart", "Custom Drawing", new int[]
			{
				8
			});
			// Group shapes get a single partial-support entry shared by codes 2 and 3, unlike the
			// per-code splits used for other elements.
			addContextPartiallySupportedFeature("a:graphicData", "wpg:wgp", "Group Shape", "Positioning of Group Shapes may not be preserved", new int[]
			{
				2,
				3
			});
		}

		/// <summary>
		/// Groups the chart rules into three helpers: area fill and outline, area effects, and
		/// series effects. Every chart rule in them applies to codes 2 and 3 together, and none
		/// uses code 8.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			71,
			102,
			102,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initChartSupport()
		{
			initChartAreaFillAndOutlineSupport();
			initChartAreaEffectsSupport();
			initChartSeriesEffectsSupport();
		}

		/// <summary>
		/// Six paragraph-property elements are folded into one composite that is unsupported for
		/// codes 8, 2 and 3. The document-wide w:settings switches are registered one by one, each
		/// with its own label.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160,
			78,
			113,
			159,
			4,
			113,
			113,
			113,
			113,
			113,
			177,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			8,
			127,
			18,
			127,
			20
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initAsianTypographySupport()
		{
			FeatureSupport.CompositeFeature compositeFeature = createCompositeFeature("Asian Typography", "Asian Typography Settings");
			setCompositeFeatureSupport(compositeFeature, FeatureSupportResult.SupportStatus.UNSUPPORTED, "Asian Typography settings are not supported", new int[]
			{
				8,
				2,
				3
			});
			addContextCompositeFeatureTrigger(compositeFeature, "w:pPr", "w:kinsoku");
			addContextCompositeFeatureTrigger(compositeFeature, "w:pPr", "w:overflowPunct");
			addContextCompositeFeatureTrigger(compositeFeature, "w:pPr", "w:topLinePunct");
			addContextCompositeFeatureTrigger(compositeFeature, "w:pPr", "w:autoSpaceDE");
			addContextCompositeFeatureTrigger(compositeFeature, "w:pPr", "w:autoSpaceDN");
			addContextCompositeFeatureTrigger(compositeFeature, "w:pPr", "w:wordWrap");
			addContextUnsupportedFeature("w:settings", "w:noPunctuationKerning", "Asian Typography Latin Text and Punctuation Kerning", new int[]
			{
				8,
				2,
				3
			});
			addContextUnsupportedFeature("w:settings", "w:strictFirstAndLastChars", "Asian Typography First and Last Character Settings 'Strict'", new int[]
			{
				8,
				2,
				3
			});
			// w:noLineBreaksAfter and w:noLineBreaksBefore share one label, so a document using
			// either element reports the same 'Custom' setting text.
			addContextUnsupportedFeature("w:settings", "w:noLineBreaksAfter", "Asian Typography First and Last Character Settings 'Custom'", new int[]
			{
				8,
				2,
				3
			});
			addContextUnsupportedFeature("w:settings", "w:noLineBreaksBefore", "Asian Typography First and Last Character Settings 'Custom'", new int[]
			{
				8,
				2,
				3
			});
			// Only the two compress values of w:val are flagged; w:characterSpacingControl with
			// any other value is not matched by these rules.
			addContextUnsupportedAttributeFeature("w:settings", "w:characterSpacingControl", "w:val", "compressPunctuation", "Asian Typography Character Control 'Compress punctuation'", new int[]
			{
				8,
				2,
				3
			});
			addContextUnsupportedAttributeFeature("w:settings", "w:characterSpacingControl", "w:val", "compressPunctuationAndJapaneseKana", "Asian Typography Character Control 'Compress punctuation and Japanese kana'", new int[]
			{
				8,
				2,
				3
			});
		}

		/// <summary>
		/// Drawing grid settings are split by code. The four spacing and interval elements are
		/// partially supported for code 8 and unsupported for codes 2 and 3. The three origin
		/// elements are unsupported for all three codes.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160,
			99,
			159,
			5,
			159,
			5,
			159,
			5,
			191,
			5,
			127,
			4,
			127,
			4,
			127,
			4,
			191,
			4,
			127,
			8,
			127,
			8,
			127,
			10
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initGridAndGuideSupport()
		{
			// These four rules share one message and apply to code 8 alone; their code 2 and 3
			// counterparts are the unsupported calls that follow.
			addContextPartiallySupportedFeature("w:settings", "w:drawingGridHorizontalSpacing", "Drawing Grid Horizontal Spacing", "Drawing Grid only supports default settings", new int[]
			{
				8
			});
			addContextPartiallySupportedFeature("w:settings", "w:drawingGridVerticalSpacing", "Drawing Grid Vertical Spacing", "Drawing Grid only supports default settings", new int[]
			{
				8
			});
			addContextPartiallySupportedFeature("w:settings", "w:displayHorizontalDrawingGridEvery", "Display Drawing Grid Horizontal Interval", "Drawing Grid only supports default settings", new int[]
			{
				8
			});
			addContextPartiallySupportedFeature("w:settings", "w:displayVerticalDrawingGridEvery", "Display Drawing Grid Vertical Interval", "Drawing Grid only supports default settings", new int[]
			{
				8
			});
			addContextUnsupportedFeature("w:settings", "w:drawingGridHorizontalSpacing", "Drawing Grid Horizontal Spacing", new int[]
			{
				2,
				3
			});
			addContextUnsupportedFeature("w:settings", "w:drawingGridVerticalSpacing", "Drawing Grid Vertical Spacing", new int[]
			{
				2,
				3
			});
			addContextUnsupportedFeature("w:settings", "w:displayHorizontalDrawingGridEvery", "Display Drawing Grid Horizontal Interval", new int[]
			{
				2,
				3
			});
			addContextUnsupportedFeature("w:settings", "w:displayVerticalDrawingGridEvery", "Display Drawing Grid Vertical Interval", new int[]
			{
				2,
				3
			});
			// Origin settings have no partial form, so each is registered once with all three
			// codes.
			addContextUnsupportedFeature("w:settings", "w:doNotUseMarginsForDrawingGridOrigin", "Drawing Grid Origin Margins", new int[]
			{
				8,
				2,
				3
			});
			addContextUnsupportedFeature("w:settings", "w:drawingGridHorizontalOrigin", "Drawing Grid Horizontal Origin", new int[]
			{
				8,
				2,
				3
			});
			addContextUnsupportedFeature("w:settings", "w:drawingGridVerticalOrigin", "Drawing Grid Vertical Origin", new int[]
			{
				8,
				2,
				3
			});
		}

		// Reviewing

		[LineNumberTable(new byte[]
		{
			160,
			121,
			191,
			3,
			113,
			159,
			4,
			108,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initReviewSupport()
		{
			// Review comments are matched on w:commentReference by element name alone, with no
			// context, for all three codes.
			addUnsupportedFeature("w:commentReference", "Review Comments", new int[]
			{
				8,
				2,
				3
			});
			// Insertions and deletions become triggers of one Track Changes composite, added
			// without a context element, unlike the context triggers used for WordArt and Asian
			// typography.
			FeatureSupport.CompositeFeature compositeFeature = createCompositeFeature("Track Changes", "Track Changes");
			setCompositeFeatureSupport(compositeFeature, FeatureSupportResult.SupportStatus.UNSUPPORTED, "Track Changes settings are not supported", new int[]
			{
				8,
				2,
				3
			});
			addCompositeFeatureTrigger(compositeFeature, "w:ins");
			addCompositeFeatureTrigger(compositeFeature, "w:del");
		}

		// Fonts

		[LineNumberTable(new byte[]
		{
			160,
			133,
			166,
			191,
			0,
			191,
			0,
			191,
			8,
			191,
			8,
			191,
			8,
			191,
			8,
			191,
			26,
			127,
			32
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initFontSupport()
		{
			// Underline rules come from their own helper; the rest of this method covers other run
			// properties.
			initUnderlineSupport();
			// Double strikethrough and font scaling apply to code 3 only, while the w14 number and
			// style settings below apply to codes 8, 2 and 3.
			addContextUnsupportedFeature("w:rPr", "w:dstrike", "Double Strikethrough", new int[]
			{
				3
			});
			addContextUnsupportedFeature("w:rPr", "w:w", "Font Scaling", new int[]
			{
				3
			});
			addContextUnsupportedFeature("w:rPr", "w14:numSpacing", "Number Spacing", new int[]
			{
				8,
				2,
				3
			});
			addContextUnsupportedFeature("w:rPr", "w14:numForm", "Number Forms", new int[]
			{
				8,
				2,
				3
			});
			addContextUnsupportedFeature("w:rPr", "w14:styleSet", "Stylistic Sets", new int[]
			{
				8,
				2,
				3
			});
			addContextUnsupportedFeature("w:rPr", "w14:cntxtAlts", "Use Contextual Alternates", new int[]
			{
				8,
				2,
				3
			});
			// This overload takes a java.util list of two context names, w:document and w:rPr,
			// instead of one string. Kerning is flagged for codes 2 and 3, and ligatures for all
			// three codes.
			addContextUnsupportedFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:kern", "Font Kerning", new int[]
			{
				2,
				3
			});
			addContextUnsupportedFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w14:ligatures", "Font Ligatures", new int[]
			{
				8,
				2,
				3
			});
		}

		/// <summary>
		/// Columns, line numbering and vertical alignment are read from section properties.
		/// Rotation is detected through the style attribute of the VML shape kinds inside w:pict,
		/// with one rule per element name.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160,
			184,
			191,
			10,
			191,
			4,
			191,
			8,
			127,
			10,
			127,
			10,
			127,
			10,
			127,
			10,
			127,
			10,
			127,
			10,
			127,
			10,
			127,
			10,
			127,
			12
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initLayoutSupport()
		{
			// The value pattern is a bare wildcard, so any w:num on w:cols is flagged, for code 3
			// only.
			addContextUnsupportedAttributeFeature("w:sectPr", "w:cols", "w:num", "*", "Multiple Columns", new int[]
			{
				3
			});
			addContextUnsupportedFeature("w:sectPr", "w:lnNumType", "Line Numbers", new int[]
			{
				2,
				3
			});
			addContextUnsupportedFeature("w:sectPr", "w:vAlign", "Page Vertical Alignment", new int[]
			{
				8,
				2,
				3
			});
			// The style pattern wraps rotation: in wildcards, so a rotation property anywhere in
			// the inline style string matches. For example, style="width:10pt;rotation:45" is
			// flagged, while a style without rotation is not.
			addContextUnsupportedAttributeFeature("w:pict", "v:shape", "style", "*rotation:*", "Object Rotation", new int[]
			{
				2
			});
			addContextUnsupportedAttributeFeature("w:pict", "v:rect", "style", "*rotation:*", "Object Rotation", new int[]
			{
				2
			});
			addContextUnsupportedAttributeFeature("w:pict", "v:oval", "style", "*rotation:*", "Object Rotation", new int[]
			{
				2
			});
			addContextUnsupportedAttributeFeature("w:pict", "v:roundrect", "style", "*rotation:*", "Object Rotation", new int[]
			{
				2
			});
			addContextUnsupportedAttributeFeature("w:pict", "v:line", "style", "*rotation:*", "Object Rotation", new int[]
			{
				2
			});
			addContextUnsupportedAttributeFeature("w:pict", "v:polyline", "style", "*rotation:*", "Object Rotation", new int[]
			{
				2
			});
			addContextUnsupportedAttributeFeature("w:pict", "v:arc", "style", "*rotation:*", "Object Rotation", new int[]
			{
				2
			});
			addContextUnsupportedAttributeFeature("w:pict", "v:image", "style", "*rotation:*", "Object Rotation", new int[]
			{
				2
			});
			addContextUnsupportedAttributeFeature("w:pict", "v:shape", "style", "*rotation:*", "Object Rotation", new int[]
			{
				2
			});
		}

		/// <summary>
		/// Every rule here targets codes 2 and 3. Outline compound and cap styles are matched by
		/// attribute value on a:ln within c:chartSpace, and join types are matched through a
		/// two-name context list.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			78,
			191,
			14,
			191,
			4,
			191,
			4,
			191,
			4,
			127,
			14,
			127,
			14,
			127,
			14,
			191,
			14,
			127,
			14,
			191,
			14,
			191,
			4,
			127,
			26,
			127,
			28
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initChartAreaFillAndOutlineSupport()
		{
			// Only val="1" is flagged, so c:roundedCorners with any other val is not matched.
			addContextUnsupportedAttributeFeature("c:chartSpace", "c:roundedCorners", "val", "1", "Chart Rounded Corners", new int[]
			{
				2,
				3
			});
			addContextUnsupportedFeature("c:spPr", "a:blipFill", "Chart Picture/Texture Fill", new int[]
			{
				2,
				3
			});
			// Both of these outline rules use a:ln as their context element rather than
			// c:chartSpace.
			addContextUnsupportedFeature("a:ln", "a:gradFill", "Chart Gradient Outline", new int[]
			{
				2,
				3
			});
			addContextUnsupportedFeature("a:ln", "a:alpha", "Chart Outline Transparency", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature("c:chartSpace", "a:ln", "cmpd", "dbl", "Chart Double Compound-Type Outline", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature("c:chartSpace", "a:ln", "cmpd", "thickThin", "Chart Thick-Thin Compound-Type Outline", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature("c:chartSpace", "a:ln", "cmpd", "thinThick", "Chart Thin-Thick Compound-Type Outline", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature("c:chartSpace", "a:ln", "cmpd", "tri", "Chart Triple Compound-Type Outline", new int[]
			{
				2,
				3
			});
			// Only the cap values rnd and sq are flagged; other cap values are not matched by
			// these rules.
			addContextUnsupportedAttributeFeature("c:chartSpace", "a:ln", "cap", "rnd", "Chart Round Cap Type Outline", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature("c:chartSpace", "a:ln", "cap", "sq", "Chart Square Cap Type Outline", new int[]
			{
				2,
				3
			});
			addContextUnsupportedFeature("c:chartSpace", "a:prstDash", "Chart Dash Outlines", new int[]
			{
				2,
				3
			});
			// Join types use the list overload, with c:chartSpace and a:ln as the context names.
			addContextUnsupportedFeature(Arrays.asList(new string[]
			{
				"c:chartSpace",
				"a:ln"
			}), "a:bevel", "Chart Join Type: Bevel", new int[]
			{
				2,
				3
			});
			addContextUnsupportedFeature(Arrays.asList(new string[]
			{
				"c:chartSpace",
				"a:ln"
			}), "a:miter", "Chart Join Type: Miter", new int[]
			{
				2,
				3
			});
		}

		/// <summary>
		/// Glow, shadow and 3D format each get their own rule, while the top and bottom bevel
		/// elements share one composite and so report under a single label.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			109,
			191,
			4,
			191,
			4,
			191,
			4,
			113,
			159,
			0,
			113,
			115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initChartAreaEffectsSupport()
		{
			addContextUnsupportedFeature("c:chartSpace", "a:glow", "Chart Area Glow Effect", new int[]
			{
				2,
				3
			});
			addContextUnsupportedFeature("c:chartSpace", "a:outerShdw", "Chart Area Shadow Effect", new int[]
			{
				2,
				3
			});
			addContextUnsupportedFeature("c:chartSpace", "a:scene3d", "Chart Area 3D Format Effect", new int[]
			{
				2,
				3
			});
			FeatureSupport.CompositeFeature compositeFeature = createCompositeFeature("Chart Area Bevel Effect", "Chart Area Bevel Effect");
			setCompositeFeatureSupport(compositeFeature, FeatureSupportResult.SupportStatus.UNSUPPORTED, "Chart Area Bevel Effect is not supported", new int[]
			{
				2,
				3
			});
			// Either bevel element within c:chartSpace triggers the composite.
			addContextCompositeFeatureTrigger(compositeFeature, "c:chartSpace", "a:bevelT");
			addContextCompositeFeatureTrigger(compositeFeature, "c:chartSpace", "a:bevelB");
		}

		/// <summary>
		/// Mirrors initChartAreaEffectsSupport at series level, using c:ser as the context, and
		/// adds a lighting rule for a:lightRig.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			127,
			191,
			4,
			191,
			4,
			113,
			159,
			0,
			113,
			115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initChartSeriesEffectsSupport()
		{
			addContextUnsupportedFeature("c:ser", "a:scene3d", "Chart Series 3D Format Effect", new int[]
			{
				2,
				3
			});
			addContextUnsupportedFeature("c:ser", "a:lightRig", "Chart Series 3D Lighting Effect", new int[]
			{
				2,
				3
			});
			// This composite is separate from the chart area bevel composite, so series bevels and
			// area bevels report under different labels.
			FeatureSupport.CompositeFeature compositeFeature = createCompositeFeature("Chart Series Bevel Effect", "Chart Series Bevel Effect");
			setCompositeFeatureSupport(compositeFeature, FeatureSupportResult.SupportStatus.UNSUPPORTED, "Chart Series Bevel Effect is not supported", new int[]
			{
				2,
				3
			});
			addContextCompositeFeatureTrigger(compositeFeature, "c:ser", "a:bevelT");
			addContextCompositeFeatureTrigger(compositeFeature, "c:ser", "a:bevelB");
		}

		/// <summary>
		/// Underline colour uses the single w:rPr context and a wildcard value, while each
		/// underline style is matched on its exact w:val with the w:document and w:rPr context
		/// list. Double and thick apply to code 3 only; the dotted, dashed, dash-dot and wave
		/// styles apply to codes 2 and 3.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			160,
			162,
			191,
			10,
			127,
			32,
			127,
			32,
			127,
			36,
			127,
			36,
			127,
			36,
			127,
			36,
			127,
			36,
			127,
			36,
			127,
			36,
			127,
			36,
			127,
			36,
			127,
			36,
			127,
			36,
			127,
			36,
			127,
			38
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initUnderlineSupport()
		{
			// Any w:color on w:u is flagged, whatever colour it names.
			addContextUnsupportedAttributeFeature("w:rPr", "w:u", "w:color", "*", "Underline Color", new int[]
			{
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "double", "Double Underline Type", new int[]
			{
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "thick", "Thick Underline Type", new int[]
			{
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "dotted", "Dotted Underline Type", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "dottedHeavy", "Dotted Heavy Underline Type", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "dash", "Dash Underline Type", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "dashedHeavy", "Dashed Heavy Underline Type", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "dashLong", "Dash Long Underline Type", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "dashLongHeavy", "Dash Long Heavy Underline Type", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "dotDash", "Dot Dash Underline Type", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "dashDotHeavy", "Dash Dot Heavy Underline Type", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "dotDotDash", "Dot Dot Dash Underline Type", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "dashDotDotHeavy", "Dash Dot Dot Heavy Underline Type", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "wave", "Wave Underline Type", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "wavyHeavy", "Wavy Heavy Underline Type", new int[]
			{
				2,
				3
			});
			addContextUnsupportedAttributeFeature(Arrays.asList(new string[]
			{
				"w:document",
				"w:rPr"
			}), "w:u", "w:val", "wavyDouble", "Wavy Double Underline Type", new int[]
			{
				2,
				3
			});
		}

		/// <summary>
		/// Public entry point: registers five features by element name alone, with no context, then
		/// delegates to the grouped init methods.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			169,
			190,
			186,
			191,
			3,
			191,
			3,
			191,
			3,
			166,
			166,
			166,
			166,
			166,
			166,
			166,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void initializeFeatureSupportMap()
		{
			// dgm:* and am3d:* are wildcard patterns over their prefixes; the other three rules
			// here each name a single element.
			addUnsupportedFeature("dgm:*", "Smart Art", new int[]
			{
				2,
				3
			});
			addUnsupportedFeature("w:pgBorders", "Page Borders", new int[]
			{
				3
			});
			addUnsupportedFeature("am3d:*", "3D Models", new int[]
			{
				8,
				2,
				3
			});
			addUnsupportedFeature("wp15:webVideoPr", "Online Video", new int[]
			{
				8,
				2,
				3
			});
			addUnsupportedFeature("m:oMath", "Office Math Equations", new int[]
			{
				8,
				2,
				3
			});
			// Each helper registers its own group of rules; the chart and font helpers fan out
			// into further helpers of their own.
			initWordArtSupport();
			initShapeSupport();
			initChartSupport();
			initAsianTypographySupport();
			initGridAndGuideSupport();
			initReviewSupport();
			initFontSupport();
			initLayoutSupport();
		}
	}
}
