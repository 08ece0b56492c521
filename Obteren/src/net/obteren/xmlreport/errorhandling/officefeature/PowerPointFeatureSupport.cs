/*
 * Registers PowerPoint XML markup as features, nearly all marked unsupported, each with a display
 * label and an array of ErrorInfo detection codes. A plain entry names one element. The context
 * forms add one enclosing element, or a Java list of them, and may also give an attribute with a
 * required value, where '*' stands in place of a specific value. The constructor does nothing;
 * initializeFeatureSupportMap, an override of FeatureSupport, calls the private init groups in a
 * fixed order, and every group writes through inherited add and composite helpers. Composite
 * features are created first, given one message per support status, then bound to one or more
 * element triggers.
 */
using System;
using IKVM.Runtime;

namespace net.obteren.xmlreport.errorhandling.officefeature
{
    /// <summary>
    /// Error and Feature Support Map
    /// This mapping contains a subset of those features, ranges, and error messages
    /// for PowerPoint Report's New Feature Code Support.
    ///
    /// As we expand our list of supported features, we will add other features, errors,
    /// and error ranges to this mapping.
    /// </summary>
    public class PowerPointFeatureSupport : FeatureSupport
    {
        /// <summary>
        /// Does no registration itself; every entry in this class is added by
        /// initializeFeatureSupportMap.
        /// </summary>
        public PowerPointFeatureSupport()
        {
        }


        /// <summary>
        /// Features related to supporting *NEW* RGB Colors and Text Font Effects
        /// </summary>
        private void initFontSupport()
       {
            // Attribute form is (element, attribute, value, label, codes). Here a:rPr is the
            // element and u its attribute, with '*' in the value slot where later calls name one
            // exact value such as sngStrike or small. Every font entry in this group carries only
            // DETECT_ERRORWARN.
            addUnsupportedAttributeFeature("a:rPr", "u", "*", "Text Underline",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // Context form: the first string is the enclosing element, a:rPr, and the second is
            // the element flagged, a:uFill; in the underline entry above, by contrast, a:rPr is
            // itself the element.
            addContextUnsupportedFeature("a:rPr", "a:uFill", "Text Underline Color",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // Strike-through is split by value: sngStrike and dblStrike are two separate
            // registrations with their own labels rather than one '*' entry.
            addUnsupportedAttributeFeature("a:rPr", "strike", "sngStrike", "Text Strike-Through",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addUnsupportedAttributeFeature("a:rPr", "strike", "dblStrike", "Text Double Strike-Through",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // a:outerShdw is registered here with a:rPr as context, keeping text shadow apart from
            // the table and chart shadow entries that use a:tbl and c:chartSpace as context.
            addContextUnsupportedFeature("a:rPr", "a:outerShdw", "Text Shadow",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // Context plus attribute form: context p:sld, element a:rPr, attribute baseline with
            // '*', so superscript and subscript share one entry and one label.
            addContextUnsupportedAttributeFeature("p:sld", "a:rPr", "baseline", "*", "Superscript/Subscript Text",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // The cap attribute gets one entry per value, small and all, each with its own label.
            addUnsupportedAttributeFeature("a:rPr", "cap", "small", "Small Caps",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addUnsupportedAttributeFeature("a:rPr", "cap", "all", "All Caps",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // Only the value 1 of normalizeH is registered.
            addUnsupportedAttributeFeature("a:rPr", "normalizeH", "1", "Equalize Character Heights",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // spc and kern both pass '*', so they are not tied to a particular spacing or kerning
            // value.
            addUnsupportedAttributeFeature("a:rPr", "spc", "*", "Character Spacing (Condensed/Expanded)",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addUnsupportedAttributeFeature("a:rPr", "kern", "*", "Font Kerning",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
        }

        /// <summary>
        /// Features related to supporting *NEW* Text
        /// </summary>
        private void initTextSupport()
        {
            // a:buChar and a:buBlip share the label Bullets under p:sld, while a:buAutoNum below
            // is registered with no context.
            addContextUnsupportedFeature("p:sld", "a:buChar", "Bullets",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedFeature("p:sld", "a:buBlip", "Bullets",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addUnsupportedFeature("a:buAutoNum", "Numbering",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // Six entries for the vert attribute of a:bodyPr, one per listed value, all with the
            // label Text Direction and p:sld as context.
            addContextUnsupportedAttributeFeature("p:sld", "a:bodyPr", "vert", "vert", "Text Direction",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedAttributeFeature("p:sld", "a:bodyPr", "vert", "vert270", "Text Direction",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedAttributeFeature("p:sld", "a:bodyPr", "vert", "wordArtVert", "Text Direction",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedAttributeFeature("p:sld", "a:bodyPr", "vert", "eaVert", "Text Direction",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedAttributeFeature("p:sld", "a:bodyPr", "vert", "mongolianVert", "Text Direction",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedAttributeFeature("p:sld", "a:bodyPr", "vert", "wordArtVertRtl", "Text Direction",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // Slide-number and date placeholders are matched through the type attribute of p:ph,
            // and are the only entries in this group that also carry DETECT_ERRORWARNTOPDF.
            addContextUnsupportedAttributeFeature("p:sld", "p:ph", "type", "sldNum", "Slide Numbers",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF });
            addContextUnsupportedAttributeFeature("p:sld", "p:ph", "type", "dt", "Dates",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF });
        }

        /// <summary>
        /// Features related to PowerPoint multimedia
        /// </summary>
        private void initMultiMediaSupport()
        {
            // Both multimedia entries carry the same two codes, listing DETECT_ERRORWARNTOPDF
            // first; elsewhere in this class the two codes appear in either order.
            addUnsupportedFeature("p:video", "Embedded Videos",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addUnsupportedFeature("a:audioFile", "Embedded Audio Files",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
        }

        /// <summary>
        /// Features related to Power BI
        /// </summary>
        private void initPowerBISupport()
        {
            // Besides web extensions, this group also registers zoom elements, external
            // relationships, hyperlink actions and comments.
            addUnsupportedFeature("we:webextensionref", "Web Extensions (i.e. Power BI, Forms, etc.)",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // The same three zoom elements are registered again by initZoomSupport, which
            // initializeFeatureSupportMap calls later and which adds DETECT_ERRORWARNTOPDF; here
            // they carry DETECT_ERRORWARN alone.
            addUnsupportedFeature("psuz:summaryZm", "Summary Zoom",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addUnsupportedFeature("psez:sectionZm", "Section Zoom",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addUnsupportedFeature("pslz:sldZm", "Slide Zoom",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // Context is Relationships and the element is Relationship with TargetMode equal to
            // External, so this entry is keyed to a relationships document rather than to p:sld.
            addContextUnsupportedAttributeFeature("Relationships", "Relationship", "TargetMode", "External",
                "External Document Links", new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // Passes '*' for the action attribute of a:hlinkClick, so the entry is not tied to one
            // action value.
            addUnsupportedAttributeFeature("a:hlinkClick", "action", "*", "Linked Actions", new int[]
                { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // Comments via p188:cm carry both the general and the PDF detection code.
            addUnsupportedFeature("p188:cm", "Comments", new int[]
                { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF });
        }

        /// <summary>
        /// Features related to supporting *NEW* Tables
        /// </summary>
        private void initTableSupport()
        {
            // Delegates to two narrower groups, borders first and effects second.
            initTableBorderSupport();
            initTableEffectSupport();
        }

        /// <summary>
        /// Features related to supporting *NEW* Charts
        /// </summary>
        private void initChartSupport()
        {
            // Every chart entry pairs DETECT_ERRORWARN with DETECT_ERRORWARNTOPNG instead of the
            // PDF code used by slide-level entries.
            initChartAreaFillAndOutlineSupport();
            initChartAreaEffectsSupport();
            initChartSeriesEffectsSupport();
        }

        /// <summary>
        /// Features related to supporting *NEW* transitions
        /// </summary>
        private void initTransitionSupport()
        {
            // The same composite feature carries two support statuses, each with its own message
            // and output types: the PARTIALLY_SUPPORTED entry holds the softer "Some ... are not supported" text
            // and applies only to PDF output, while the UNSUPPORTED entry applies to general output. Keep
            // both entries on this one feature object, since the trigger registered below is
            // attached to it.
            CompositeFeature transitionFeature = createCompositeFeature("Slide Transitions", "Slide Transition Effects");
            setCompositeFeatureSupport(transitionFeature, FeatureSupportResult.SupportStatus.PARTIALLY_SUPPORTED,
                "Some Slide Transition Effects are not supported",
                new int[] { ErrorInfo.DETECT_ERRORWARNTOPDF });
            setCompositeFeatureSupport(transitionFeature, FeatureSupportResult.SupportStatus.UNSUPPORTED,
                "Slide Transition Effects are not supported",
                new int[] { ErrorInfo.DETECT_ERRORWARN });
            // One trigger binds the feature to p:transition, with p:sld as context.
            addContextCompositeFeatureTrigger(transitionFeature, "p:sld", "p:transition");
        }

        /// <summary>
        /// Features related to supporting *NEW* animations
        /// </summary>
        private void initAnimationSupport()
        {
            // This mirrors the transition feature: PARTIALLY_SUPPORTED goes with the PDF message and UNSUPPORTED with
            // the general message.
            CompositeFeature animFeature = createCompositeFeature("Slide Animations", "Slide Animation Effects");
            setCompositeFeatureSupport(animFeature, FeatureSupportResult.SupportStatus.PARTIALLY_SUPPORTED,
                "Some Slide Animation Effects are not supported",
                new int[] { ErrorInfo.DETECT_ERRORWARNTOPDF });
            setCompositeFeatureSupport(animFeature, FeatureSupportResult.SupportStatus.UNSUPPORTED,
                "Slide Animation Effects are not supported",
                new int[] { ErrorInfo.DETECT_ERRORWARN });
            // Bound to p:timing under p:sld, the PresentationML element that holds a slide's
            // animation timing.
            addContextCompositeFeatureTrigger(animFeature, "p:sld", "p:timing");
        }

        /// <summary>
        /// Features related to supporting *NEW* Shapes
        /// </summary>
        private void initPptxShapeSupport()
        {
            // The only supported-feature entry in this class: a:prstGeom with prst equal to rect
            // and p:sp as context. The '*' entry that follows uses the two-name context list
            // p:sld, p:sp instead.
            addContextSupportedAttributeFeature("p:sp", "a:prstGeom", "prst", "rect", "PowerPoint Shapes",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // java.util.Arrays.asList builds a Java List of context names through IKVM; this
            // overload is used wherever a chain of enclosing elements is given rather than one
            // context string.
            addContextUnsupportedAttributeFeature(java.util.Arrays.asList(new string[] { "p:sld", "p:sp" }),
                "a:prstGeom", "prst", "*", "Complex PowerPoint Shapes (Stars, Arrows, etc)",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // Connectors are registered by element, p:cxnSp, under p:sld, with DETECT_ERRORWARN
            // alone.
            addContextUnsupportedFeature("p:sld", "p:cxnSp", "Lines / Connectors",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // p:contentPart and a:custGeom under p:spPr, registered further down, share the label
            // PowerPoint Custom Geometry/Freeform Drawings, but only this entry carries the PDF
            // code.
            addUnsupportedFeature("p:contentPart", "PowerPoint Custom Geometry/Freeform Drawings",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // Rotation passes '*' for rot under p:sld, while the two flips below require the value
            // 1 and use p:sp as context.
            addContextUnsupportedAttributeFeature("p:sld", "a:xfrm", "rot", "*", "Shape Rotation",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedAttributeFeature("p:sp", "a:xfrm", "flipH", "1", "Shape Horizontal Flip",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedAttributeFeature("p:sp", "a:xfrm", "flipV", "1", "Shape Vertical Flip",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // Gradient and pattern fills are keyed to p:sp; the chart group registers a:gradFill
            // separately with a:ln as context.
            addContextUnsupportedFeature("p:sp", "a:gradFill", "Shape Gradient Fills",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedFeature("p:sp", "a:pattFill", "Shape Pattern Fill",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // Only the dbl compound line is registered for shapes; the chart group registers four
            // cmpd values.
            addContextUnsupportedAttributeFeature("p:sp", "a:ln", "cmpd", "dbl", "Shape Double Compound Outline",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedFeature("p:spPr", "a:custGeom", "PowerPoint Custom Geometry/Freeform Drawings",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // a:effectLst is registered with the two-name context p:sld, p:spPr rather than a
            // single enclosing element.
            addContextUnsupportedFeature(java.util.Arrays.asList(new string[] { "p:sld", "p:spPr" }), "a:effectLst", "Shape Effects",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // dgm:relIds is registered here in addition to the dgm:* entry added at the start of
            // initializeFeatureSupportMap, with a different label and DETECT_ERRORWARN only.
            addUnsupportedFeature("dgm:relIds", "SmartArt", new int[]
                { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
        }

        /// <summary>
        /// Features related to supporting *NEW* Themes
        /// </summary>
        private void initThemeSupport()
        {
        }

        /// <summary>
        /// Features related to supporting *NEW* Equation markup
        /// </summary>
        private void initEquationSupport()
        {
            // m:oMathPara and m:oMath are two elements under one label, each with both the PDF and
            // the general code.
            addUnsupportedFeature("m:oMathPara", "Mathematical Equations", new int[]
                { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addUnsupportedFeature("m:oMath", "Mathematical Equations", new int[]
                { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
        }

        /// <summary>
        /// Features related to supporting *NEW* zooms
        /// </summary>
        private void initZoomSupport()
        {
            // These repeat the three zoom elements from initPowerBISupport, this time with both
            // codes; initializeFeatureSupportMap calls this method after that one.
            addUnsupportedFeature("psuz:summaryZm", "Summary Zoom", new int[]
                { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF });
            addUnsupportedFeature("psez:sectionZm", "Section Zoom", new int[]
                { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF });
            addUnsupportedFeature("pslz:sldZm", "Slide Zoom", new int[]
                { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF });
        }

        /// <summary>
        /// Features related to line spacing
        /// </summary>
        private void initParagraphSpacingSupport()
        {
            // Spacing before and after a paragraph use the same two-name context, p:sld then
            // a:pPr.
            addContextUnsupportedFeature(java.util.Arrays.asList(new string[] { "p:sld", "a:pPr" }), "a:spcBef", "Paragraph Line Spacing Before",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedFeature(java.util.Arrays.asList(new string[] { "p:sld", "a:pPr" }), "a:spcAft", "Paragraph Line Spacing After",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
        }

        /// <summary>
        /// Features related to supporting *NEW* Table Border Styles
        /// </summary>
        private void initTableBorderSupport()
        {
            // Each dash preset is a separate entry on the val attribute of a:prstDash under a:lnB,
            // with one label per value; the chart group instead registers a:prstDash as a whole
            // element under c:chartSpace.
            addContextUnsupportedAttributeFeature("a:lnB", "a:prstDash", "val", "sysDash", "Table Border Dash Style",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedAttributeFeature("a:lnB", "a:prstDash", "val", "sysDot", "Table Border Dot Style",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedAttributeFeature("a:lnB", "a:prstDash", "val", "sysDashDot", "Table Border Dash-Dot Style",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedAttributeFeature("a:lnB", "a:prstDash", "val", "sysDashDotDot", "Table Border Dash-Dot-Dot Style",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // dot and dash get the Spaced labels, while sysDot and sysDash above carry the plain
            // Dot and Dash labels.
            addContextUnsupportedAttributeFeature("a:lnB", "a:prstDash", "val", "dot", "Table Border Spaced Dot Style",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedAttributeFeature("a:lnB", "a:prstDash", "val", "dash", "Table Border Spaced Dash Style",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            addContextUnsupportedAttributeFeature("a:lnB", "a:prstDash", "val", "lgDash", "Table Border Long Dash Style",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // dashDot is labelled Long Dash-Dot, which keeps it apart from sysDashDot above.
            addContextUnsupportedAttributeFeature("a:lnB", "a:prstDash", "val", "dashDot", "Table Border Long Dash-Dot Style",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
        }

        /// <summary>
        /// Features related to supporting *NEW* Table Effect Properties
        /// </summary>
        private void initTableEffectSupport()
        {
            // Bevel and reflection on tables are plain context entries under a:tbl; only shadow
            // uses a composite.
            addContextUnsupportedFeature("a:tbl", "a:bevel", "Table Bevel Effect",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // The composite lets two different shadow elements report as one feature with one
            // message; its only status is UNSUPPORTED, with DETECT_ERRORWARN.
            CompositeFeature tableShadowFeature = createCompositeFeature("Table Shadow", "Table Shadow Effect");
            setCompositeFeatureSupport(tableShadowFeature, FeatureSupportResult.SupportStatus.UNSUPPORTED,
                "Table Shadow Effects are not supported",
                new int[] { ErrorInfo.DETECT_ERRORWARN });
            // Two triggers on the same feature object: a:outerShdw and a:innerShdw, each with
            // a:tbl as context.
            addContextCompositeFeatureTrigger(tableShadowFeature, "a:tbl", "a:outerShdw");
            addContextCompositeFeatureTrigger(tableShadowFeature, "a:tbl", "a:innerShdw");
            addContextUnsupportedFeature("a:tbl", "a:reflection", "Table Reflection Effect",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
        }

        /// <summary>
        /// Features related to supporting *NEW*  Chart Area Fill and Outline marks
        /// </summary>
        private void initChartAreaFillAndOutlineSupport()
        {
            // Only the value 1 of c:roundedCorners val is registered, with c:chartSpace as
            // context.
            addContextUnsupportedAttributeFeature("c:chartSpace", "c:roundedCorners", "val", "1", "Chart Rounded Corners",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            // Picture or texture fill is keyed to a:blipFill inside c:spPr.
            addContextUnsupportedFeature("c:spPr", "a:blipFill", "Chart Picture/Texture Fill",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            // These two use a:ln alone as context, without c:chartSpace, while the compound and
            // cap entries below name c:chartSpace.
            addContextUnsupportedFeature("a:ln", "a:gradFill", "Chart Gradient Outline",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            addContextUnsupportedFeature("a:ln", "a:alpha", "Chart Outline Transparency",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            // The compound-line types dbl, thickThin, thinThick and tri each get their own entry
            // under c:chartSpace; sng is not among them.
            addContextUnsupportedAttributeFeature("c:chartSpace", "a:ln", "cmpd", "dbl", "Chart Double Compound-Type Outline",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            addContextUnsupportedAttributeFeature("c:chartSpace", "a:ln", "cmpd", "thickThin", "Chart Thick-Thin Compound-Type Outline",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            addContextUnsupportedAttributeFeature("c:chartSpace", "a:ln", "cmpd", "thinThick", "Chart Thin-Thick Compound-Type Outline",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            addContextUnsupportedAttributeFeature("c:chartSpace", "a:ln", "cmpd", "tri", "Chart Triple Compound-Type Outline",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            // Line caps rnd and sq are registered individually; flat is not among them.
            addContextUnsupportedAttributeFeature("c:chartSpace", "a:ln", "cap", "rnd", "Chart Round Cap Type Outline",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            addContextUnsupportedAttributeFeature("c:chartSpace", "a:ln", "cap", "sq", "Chart Square Cap Type Outline",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            addContextUnsupportedFeature("c:chartSpace", "a:prstDash", "Chart Dash Outlines",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            // Join entries use the two-name list c:chartSpace, a:ln; the a:bevel entry in the
            // table group is keyed to a:tbl instead.
            addContextUnsupportedFeature(java.util.Arrays.asList(new string[] { "c:chartSpace", "a:ln" }), "a:bevel", "Chart Join Type: Bevel",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            addContextUnsupportedFeature(java.util.Arrays.asList(new string[] { "c:chartSpace", "a:ln" }), "a:miter", "Chart Join Type: Miter",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
        }

        /// <summary>
        /// Features related to supporting *NEW* Chart Area Effect marks
        /// </summary>
        private void initChartAreaEffectsSupport()
        {
            // Area effects glow, outer shadow and 3D scene are each a single element under
            // c:chartSpace.
            addContextUnsupportedFeature("c:chartSpace", "a:glow", "Chart Area Glow Effect",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            addContextUnsupportedFeature("c:chartSpace", "a:outerShdw", "Chart Area Shadow Effect",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            addContextUnsupportedFeature("c:chartSpace", "a:scene3d", "Chart Area 3D Format Effect",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            // Name and description are the same string here. The composite gathers the top and
            // bottom bevels, a:bevelT and a:bevelB, into one entry with one message under both
            // codes.
            CompositeFeature areaBevelFeature = createCompositeFeature("Chart Area Bevel Effect", "Chart Area Bevel Effect");
            setCompositeFeatureSupport(areaBevelFeature, FeatureSupportResult.SupportStatus.UNSUPPORTED,
                "Chart Area Bevel Effect is not supported",
                new int[] { ErrorInfo.DETECT_ERRORWARN, ErrorInfo.DETECT_ERRORWARNTOPNG });
            addContextCompositeFeatureTrigger(areaBevelFeature, "c:chartSpace", "a:bevelT");
            addContextCompositeFeatureTrigger(areaBevelFeature, "c:chartSpace", "a:bevelB");
        }

        /// <summary>
        /// Features related to supporting *NEW* Chart Series Effect marks
        /// </summary>
        private void initChartSeriesEffectsSupport()
        {
            // The series group reuses element names from the area group, such as a:scene3d, so
            // only the c:ser context tells the two apart.
            addContextUnsupportedFeature("c:ser", "a:scene3d", "Chart Series 3D Format Effect",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            addContextUnsupportedFeature("c:ser", "a:lightRig", "Chart Series 3D Lighting Effect",
                new int[] { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPNG });
            // Same composite pattern as the area bevel, but triggered with c:ser as context.
            CompositeFeature serBevelFeature = createCompositeFeature("Chart Series Bevel Effect", "Chart Series Bevel Effect");
            setCompositeFeatureSupport(serBevelFeature, FeatureSupportResult.SupportStatus.UNSUPPORTED,
                "Chart Series Bevel Effect is not supported",
                new int[] { ErrorInfo.DETECT_ERRORWARN, ErrorInfo.DETECT_ERRORWARNTOPNG });
            addContextCompositeFeatureTrigger(serBevelFeature, "c:ser", "a:bevelT");
            addContextCompositeFeatureTrigger(serBevelFeature, "c:ser", "a:bevelB");
        }

        /// <summary>
        /// Fills the map with two prefix-wide entries first, then the groups in a fixed order. The
        /// zoom elements are registered twice, by initPowerBISupport and later by initZoomSupport,
        /// so reordering these calls changes which of those registrations comes last.
        /// </summary>
        public override void initializeFeatureSupportMap()
        {
            // Unsupported Top Level Content Parts
            addUnsupportedFeature("dgm:*", "Smart Art", new int[]
                { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });
            // dgm:* and am3d:* pass a namespace prefix followed by '*' as the element name, unlike
            // every other entry, which names one element.
            addUnsupportedFeature("am3d:*", "3D Models", new int[]
                { net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARNTOPDF,
                    net.obteren.xmlreport.errorhandling.ErrorInfo.DETECT_ERRORWARN });

            // Phase II Docx Support, Font Support
            initFontSupport();

            // Phase II Docx Support, *NEW* Text Related
            initTextSupport();

            // Phase II Docx Support, *NEW* Multimedia Related
            initMultiMediaSupport();

            // Power BI Related
            initPowerBISupport();

            // Phase III Docx Support, *NEW* Table Related
            initTableSupport();
            
            // Phase III Docx Support, *NEW* Chart Related
            initChartSupport();

            // PowerPoint Specific Support
            initTransitionSupport();
            initAnimationSupport();
            initPptxShapeSupport();
            initThemeSupport();
            initEquationSupport();
            initZoomSupport();
            initParagraphSpacingSupport();
        }
    }
}
