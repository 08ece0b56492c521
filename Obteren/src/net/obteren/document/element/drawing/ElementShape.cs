/*
 * Reads a word-processing shape's drawing settings from the XML text of its shape-properties and
 * style parts and turns them into values for layout and drawing: offset, drawn size, line width,
 * cap, join, dash, arrows, line and fill colours, flips and geometry guides. Each XML-backed
 * getter calls selectElement or selectElements, which parse the given XML string afresh and run an
 * XPath with the prefixes from the static namespace map, so nothing parsed is kept between calls.
 * When the shape's own properties do not state a value, several getters fall back to the style
 * part and resolve outline indexes and scheme colours through the Theme given to setTheme, which
 * must therefore be set first. Inside a group, width and height are scaled by the ratio of the
 * group's outer extent to its child extent. Custom geometry is built through startPath,
 * currentPath and endPath, and each finished Path holds PathOp objects that replay themselves onto
 * a java.awt Path2D.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using net.obteren.chart;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.xmlreport;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.lang;
using java.util;
using Object = java.lang.Object;
using net.obteren.document;


namespace net.obteren.document.element.drawing
{
    [Serializable]
    [Implements(new string[] { "net.windward.document.IElementBody" })]
    [Modifiers(Modifiers.Public | Modifiers.Super)]
    public partial class ElementShape : ElementPict, IElementBody
    {
        // The namespace prefixes the XPaths below use, and the class logger.
        private static HashMap expectedNamespaces;
        private static net.obteren.env.Logger log;

        // Null when the eaVert flow was never given.
        internal java.lang.Boolean normalEAFlow;
        // The shape's child elements. Every constructor except the serialization one creates it
        // with this shape as owner, getElementBody hands out this same instance, getTextbox
        // searches it, and equals and hashCode include it.
        internal ListBody body;
        // The seven part objects from here down stay null until a setter or the copy constructor
        // fills them; each has method tests its field for null, and equals and hashCode visit them
        // in this same order.
        internal NVProperties nvProperties;
        internal NVShapeProperties nvShapeProperties;
        internal NVConnectorProperties nvConnectorProperties;
        // Its XML, read under /wps:style, is the fallback source for line width, line cap, line
        // colour and fill colour when the shape's own properties give none; with style null those
        // fallbacks are skipped.
        internal ShapeStyle style;
        // Holds the XML of the shape's own properties, read under /wps:spPr. Most getters read it
        // through properties.getXml() with no null check of their own, so it must be set before
        // any of them runs.
        internal ShapeProperties properties;
        internal ExtensionList extensionList;
        internal BodyProperties bodyProperties;
        // The finished custom-geometry paths (Path), and the stack of paths being read.
        internal java.util.List customGeometry;
        internal LinkedList paths;
        // Set only through setTheme and never filled from the document here; the scheme-colour and
        // outline lookups read it through getTheme.
        internal Theme theme;

        // Shared setup for the two constructors that do not copy a shape: stores the flow flag
        // exactly as given, null included, and gives the shape a new empty body owned by this
        // instance.
        [LineNumberTable(new byte[] {
             27, 103, 108
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        private void ctor(java.lang.Boolean __normalEAFlow)
        {
            // Kept as a boxed Boolean so that "never given" (null) stays distinct from an explicit
            // false.
            normalEAFlow = __normalEAFlow;
            body = new ListBody(this);
        }

        [LineNumberTable(49)]
        [HideFromJava]
        public virtual bool hasNormalEastAsianFlow()
        {
            // A null normalEAFlow means the setting was never given, which is different from
            // false; getNormalEastAsianFlow treats both as false.
            return normalEAFlow != null;
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             162, 230, 159, 1, 136, 135,
             98
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual net.obteren.document.element.word.ElementTextbox getTextbox()
        {
            // Returns the first textbox in the body, or null if the body has none.
            Iterator iterator = body.iterator();
            // The body is walked in its own iteration order and the loop stops at the first match,
            // so later textboxes are never examined.
            while (iterator.hasNext())
            {
                Object obj = (Object)iterator.next();
                // The is test also matches subclasses of ElementTextbox, so those count as
                // textboxes here.
                if (!(obj is net.obteren.document.element.word.ElementTextbox))
                {
                    continue;
                }
                return (net.obteren.document.element.word.ElementTextbox)obj;
            }
            return null;
        }


        [Modifiers(Modifiers.Private | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             162, 188, 130, 104, 114, 255,
             11, 69, 229, 60, 98, 191,
             33, 2, 98, 159, 33
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        private TinyElement selectElement(string content, string xpath)
        {
            // Every call parses the whole XML string again, so each getter costs a full parse. On
            // encoding or parse failure a warning is logged and null is returned, which callers
            // treat as "element absent".
            TinyElement tinyElement = null;
            try
            {
                net.obteren.env.xml.TinyDocument tinyDocument = loadXML(content);
                // The XPath prefixes resolve through expectedNamespaces; when nothing matches,
                // selectSingleNode's result is null and null is returned.
                TinyNode tinyNode = tinyDocument.selectSingleNode(expectedNamespaces, xpath);
                if (tinyNode != null)
                {
                    // The cast assumes the path selects an element; each XPath passed in by the
                    // methods here ends in an element name.
                    tinyElement = (TinyElement)tinyNode;
                }
            }
            catch (java.io.UnsupportedEncodingException ex)
            {
                // The warning carries the whole XML text and the path, so a failed lookup can be
                // traced back to its input.
                log.warn("selectElement(" + content + ", " + xpath + ")", ex);
            }
            catch (TinyException ex)
            {
                log.warn("selectElement(" + content + ", " + xpath + ")", ex);
            }
            return tinyElement;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             161, 44, 98, 108, 102, 105,
             131, 209, 99, 102, 105, 131,
             210
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual double getScaleX(ElementGroupShape group)
        {
            int extWidth = 0;
            // The XML is taken from the group's properties, not from this shape's, because the
            // scale belongs to the group transform.
            string xml = group.getProperties().getXml();
            string xpath = "/wpg:grpSpPr/a:xfrm/a:ext";
            TinyElement tinyElement = selectElement(xml, xpath);
            if (tinyElement != null)
            {
                // parseInt is used on cx, so an ext element without a cx attribute, or with a
                // non-numeric one, throws instead of leaving the width at 0.
                extWidth = Integer.parseInt(tinyElement.getAttribute("cx"));
            }
            int childExtWidth = 0;
            xpath = "/wpg:grpSpPr/a:xfrm/a:chExt";
            tinyElement = selectElement(xml, xpath);
            if (tinyElement != null)
            {
                childExtWidth = Integer.parseInt(tinyElement.getAttribute("cx"));
            }
            // Group scale is the group's outer extent divided by its child extent. Example: ext cx
            // 2000000 over chExt cx 1000000 gives 2.0, so a child 500000 wide draws 1000000 wide.
            // If chExt is missing the divisor stays 0, and the floating division yields infinity
            // or NaN rather than throwing.
            return extWidth / (double)childExtWidth;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             161, 69, 98, 108, 102, 105,
             131, 209, 99, 102, 105, 131,
             210
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual double getScaleY(ElementGroupShape group)
        {
            int extHeight = 0;
            // Both lookups reparse this same string, since selectElement keeps no parsed document
            // between calls.
            string xml = group.getProperties().getXml();
            string xpath = "/wpg:grpSpPr/a:xfrm/a:ext";
            TinyElement tinyElement = selectElement(xml, xpath);
            if (tinyElement != null)
            {
                extHeight = Integer.parseInt(tinyElement.getAttribute("cy"));
            }
            int childExtHeight = 0;
            xpath = "/wpg:grpSpPr/a:xfrm/a:chExt";
            tinyElement = selectElement(xml, xpath);
            if (tinyElement != null)
            {
                // As in getScaleX, a chExt element that lacks cy throws in parseInt instead of
                // leaving the divisor 0.
                childExtHeight = Integer.parseInt(tinyElement.getAttribute("cy"));
            }
            // Same ratio as getScaleX but on the cy attributes. Example: ext cy 900000 over chExt
            // cy 300000 gives 3.0; a missing chExt leaves the divisor 0 and the result is infinity
            // or NaN.
            return extHeight / (double)childExtHeight;
        }


        // Returns whatever setTheme last stored, or null if it was never called; a copy made with
        // the copy constructor starts with null here too.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(53)]
        [HideFromJava]
        public virtual Theme getTheme()
        {
            return theme;
        }

        // Reads a flip flag named by key, such as flipH or flipV, from the xfrm element of the
        // shape's own properties. A missing xfrm element or a missing attribute both count as not
        // flipped.
        [Modifiers(Modifiers.Private | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             162, 100, 119, 108, 104, 191,
             0
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        private bool isFlip(string key)
        {
            TinyElement tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:xfrm");
            // containsAttribute is checked first so that getAttribute is only read when the
            // attribute is present.
            if (tinyElement != null && tinyElement.containsAttribute(key))
            {
                string attribute = tinyElement.getAttribute(key);
                // Accepts both "1" and "true", the two truthy forms an xsd:boolean attribute can
                // take; any other value counts as not flipped.
                if (attribute.Equals("1") || attribute.Equals("true"))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        // arrowId is an XPath rather than an identifier: the two callers pass the headEnd or
        // tailEnd path under the line element, and both ends share this same type check.
        [Modifiers(Modifiers.Private | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             162, 167, 108, 105, 99, 108,
             100, 109, 103, 162
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        private TinyElement getArrowElement(string arrowId)
        {
            string xml = properties.getXml();
            TinyElement tinyElement = selectElement(xml, arrowId);
            if (tinyElement != null)
            {
                string attribute = tinyElement.getAttribute("type");
                // A missing, empty or "none" type means the line has no arrow at that end, so null
                // is returned.
                if (attribute != null && attribute.Length != 0 && !attribute.Equals("none"))
                {
                    return tinyElement;
                }
            }
            return null;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             161, 139, 119, 112, 152, 104,
             119, 112, 118, 180
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual int getLineWidth()
        {
            // An explicit w on the shape's own line takes precedence. Otherwise the width comes
            // from the theme outline selected by the style's lnRef idx, and 0 is returned when
            // neither is present.
            TinyElement tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:ln");
            if (tinyElement != null && tinyElement.containsAttribute("w"))
            {
                // Example: w="12700" is returned as 12700 unchanged; no unit conversion happens in
                // this method.
                return Integer.valueOf(tinyElement.getAttribute("w")).intValue();
            }
            // Only reached when the shape's own line has no w, so an explicit width always wins
            // over the style.
            if (style != null)
            {
                tinyElement = selectElement(style.getXml(), "/wps:style/a:lnRef");
                if (tinyElement != null && tinyElement.containsAttribute("idx"))
                {
                    int outlineIndex = Integer.valueOf(tinyElement.getAttribute("idx")).intValue();
                    // getTheme returns whatever setTheme stored, so a shape that has a style with
                    // an lnRef must have a theme set before this call.
                    return getTheme().getOutline(outlineIndex).getLineWidth();
                }
            }
            // Also reached when the style exists but has no lnRef element or no idx attribute on
            // it.
            return 0;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             161, 159, 119, 99, 159, 23,
             119, 102, 118, 119, 99, 156,
             119, 99, 156, 119, 99, 156,
             149, 119, 99, 130, 107, 119,
             102, 118, 119, 99, 156, 119,
             99, 156, 119, 99, 156, 181
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual Color getColor()
        {
            // Line colour lookup order: explicit RGB, then scheme colour with shade, lumMod and
            // lumOff, then noFill, which gives null, then the style's lnRef scheme colour. Black
            // is the fallback when nothing matches.
            TinyElement tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:ln/a:solidFill/a:srgbClr");
            if (tinyElement != null)
            {
                RgbColor.__clinit();
                // The hex value gets a "0x" prefix before RgbColor parses it.
                return new RgbColor("0x" + tinyElement.getAttribute("val")).getJavaColor();
            }
            // Reached only when no srgbClr was found, so an explicit RGB line colour always wins
            // over a scheme colour.
            tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:ln/a:solidFill/a:schemeClr");
            if (tinyElement != null)
            {
                // Each dup call's result is assigned back, so every modifier found is applied on
                // top of the previous one, in the order shade, lumMod, lumOff.
                DrawingColorProperty drawingColorProperty = new DrawingColorProperty().dupThemeColor(tinyElement.getAttribute("val"));
                tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:ln/a:solidFill/a:schemeClr/a:shade");
                if (tinyElement != null)
                {
                    drawingColorProperty = drawingColorProperty.dupSetDrawingMLThemeShade(Integer.valueOf(tinyElement.getAttribute("val")).intValue());
                }
                tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:ln/a:solidFill/a:schemeClr/a:lumMod");
                if (tinyElement != null)
                {
                    drawingColorProperty = drawingColorProperty.dupSetLumosityMod(Integer.valueOf(tinyElement.getAttribute("val")).intValue());
                }
                tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:ln/a:solidFill/a:schemeClr/a:lumOff");
                if (tinyElement != null)
                {
                    drawingColorProperty = drawingColorProperty.dupSetLumosityOffset(Integer.valueOf(tinyElement.getAttribute("val")).intValue());
                }
                // The scheme name and its modifiers are resolved against the shape's theme to a
                // concrete RGB value and then turned into a java.awt Color.
                return drawingColorProperty.getRgbColor(getTheme(), null).getJavaColor();
            }
            // noFill is tested only after both solid-fill forms, so a line carrying a solid fill
            // as well reports that colour instead of null.
            tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:ln/a:noFill");
            if (tinyElement != null)
            {
                return null;
            }
            if (style != null)
            {
                // The style branch repeats the scheme lookup and the three modifiers, this time
                // under lnRef, for shapes whose line has no fill of its own.
                tinyElement = selectElement(style.getXml(), "/wps:style/a:lnRef/a:schemeClr");
                if (tinyElement != null)
                {
                    DrawingColorProperty drawingColorProperty = new DrawingColorProperty().dupThemeColor(tinyElement.getAttribute("val"));
                    tinyElement = selectElement(style.getXml(), "/wps:style/a:lnRef/a:schemeClr/a:shade");
                    if (tinyElement != null)
                    {
                        drawingColorProperty = drawingColorProperty.dupSetDrawingMLThemeShade(Integer.valueOf(tinyElement.getAttribute("val")).intValue());
                    }
                    tinyElement = selectElement(style.getXml(), "/wps:style/a:lnRef/a:schemeClr/a:lumMod");
                    if (tinyElement != null)
                    {
                        drawingColorProperty = drawingColorProperty.dupSetLumosityMod(Integer.valueOf(tinyElement.getAttribute("val")).intValue());
                    }
                    tinyElement = selectElement(style.getXml(), "/wps:style/a:lnRef/a:schemeClr/a:lumOff");
                    if (tinyElement != null)
                    {
                        drawingColorProperty = drawingColorProperty.dupSetLumosityOffset(Integer.valueOf(tinyElement.getAttribute("val")).intValue());
                    }
                    return drawingColorProperty.getRgbColor(getTheme(), null).getJavaColor();
                }
            }
            // Unlike getFillColor, which ends with null, the line colour falls back to a real
            // colour, so callers see null only for an explicit noFill.
            return Color.BLACK;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             162, 141, 108, 102, 127, 12,
             127, 5, 127, 0, 102, 236,
             60, 225, 70
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual LineArrow getTailArrow()
        {
            // getArrowElement returns an element only when its type is set, non-empty and not
            // none, so a non-null result here always has a type.
            TinyElement arrowElement = getArrowElement("/wps:spPr/a:ln/a:tailEnd");
            if (arrowElement != null)
            {
                LineArrow.__clinit();
                // A missing len or w falls back to the default size. The arrow also carries the
                // line's width and colour, so both are read again for each call.
                return new LineArrow((arrowElement.getAttribute("type") == null) ? null : LineArrow.Type.valueOf(arrowElement.getAttribute("type")), (arrowElement.getAttribute("len") == null) ? LineArrow.Size.basg : LineArrow.Size.valueOf(arrowElement.getAttribute("len")), (arrowElement.getAttribute("w") == null) ? LineArrow.Size.basg : LineArrow.Size.valueOf(arrowElement.getAttribute("w")), getLineWidth(), getColor());
            }
            // With no arrow at this end the shared basa instance is returned rather than a new
            // object, which hasLineArrow depends on.
            return LineArrow.basa;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             162, 124, 108, 102, 127, 12,
             127, 5, 127, 0, 102, 236,
             60, 225, 70
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual LineArrow getHeadArrow()
        {
            // Mirrors getTailArrow for the headEnd of the line. The len and w size names go
            // through valueOf, so an unknown name throws.
            TinyElement arrowElement = getArrowElement("/wps:spPr/a:ln/a:headEnd");
            if (arrowElement != null)
            {
                LineArrow.__clinit();
                return new LineArrow((arrowElement.getAttribute("type") == null) ? null : LineArrow.Type.valueOf(arrowElement.getAttribute("type")), (arrowElement.getAttribute("len") == null) ? LineArrow.Size.basg : LineArrow.Size.valueOf(arrowElement.getAttribute("len")), (arrowElement.getAttribute("w") == null) ? LineArrow.Size.basg : LineArrow.Size.valueOf(arrowElement.getAttribute("w")), getLineWidth(), getColor());
            }
            return LineArrow.basa;
        }

        [Modifiers(Modifiers.Private | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             162, 224, 113
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        private net.obteren.env.xml.TinyDocument loadXML(string xml)
        {
            // The text is encoded as UTF-8 bytes because TinyDocument loads from a byte stream.
            java.io.ByteArrayInputStream inputStream = new java.io.ByteArrayInputStream(java.lang.String.instancehelper_getBytes(xml, "UTF-8"));
            // Encoding and parse failures from here reach selectElement and selectElements, which
            // log them and return their empty result.
            return net.obteren.env.xml.TinyDocument.load(inputStream);
        }

        // Copy constructor: passes false to the base copy, then rebuilds each non-null part
        // through that part type's own copy constructor, while null parts stay null. theme and the
        // open-path stack are not carried over, so setTheme must be called again on the copy
        // before the theme-based getters run.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             38, 106, 108, 108, 104, 113,
             104, 113, 104, 113, 121, 104,
             113, 104, 113, 104, 113, 136,
             107, 146
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementShape(ElementShape src)
            : base(src, false)
        {
            // The Boolean reference itself is shared, so the reference comparison in equals
            // matches on this field between the source and the copy.
            normalEAFlow = src.normalEAFlow;
            // The body is not copied; the duplicate starts with an empty ListBody of its own.
            body = new ListBody(this);
            if (src.nvProperties != null)
            {
                nvProperties = new NVProperties(src.nvProperties);
            }
            if (src.nvShapeProperties != null)
            {
                nvShapeProperties = new NVShapeProperties(src.nvShapeProperties);
            }
            if (src.nvConnectorProperties != null)
            {
                nvConnectorProperties = new NVConnectorProperties(src.nvConnectorProperties);
            }
            if (src.style != null)
            {
                style = new ShapeStyle(src.style);
            }
            if (src.properties != null)
            {
                properties = new ShapeProperties(src.properties);
            }
            if (src.extensionList != null)
            {
                extensionList = new ExtensionList(src.extensionList);
            }
            if (src.bodyProperties != null)
            {
                bodyProperties = new BodyProperties(src.bodyProperties);
            }
            // The new list holds the same Path objects as the source, so the copy and the source
            // share them.
            if (src.customGeometry != null)
            {
                customGeometry = new LinkedList();
                customGeometry.addAll(src.customGeometry);
            }
        }

        [Modifiers(Modifiers.Private | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             162, 203, 139, 104, 255, 17,
             71, 229, 59, 98, 223, 33,
             2, 98, 159, 33
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        private TinyList selectElements(string content, string xpath)
        {
            // The list starts out empty, so a parse failure returns an empty list rather than
            // null.
            TinyList tinyList = TinyList.newTinyList(new ArrayList());
            try
            {
                net.obteren.env.xml.TinyDocument tinyDocument = loadXML(content);
                // On success the empty starting list is replaced by whatever selectNodes returns
                // for the path.
                tinyList = tinyDocument.selectNodes(expectedNamespaces, xpath);
            }
            catch (TinyException ex)
            {
                // Both failure kinds log under the "selectElement" label even though this is
                // selectElements.
                log.warn("selectElement(" + content + ", " + xpath + ")", ex);
            }
            catch (java.io.UnsupportedEncodingException ex)
            {
                log.warn("selectElement(" + content + ", " + xpath + ")", ex);
            }
            return tinyList;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(957)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual ElementShape duplicate(int copyProps, int copyBody)
        {
            // copyProps and copyBody are ignored, and a full copy is always made.
            return new ElementShape(this);
        }

        // This override of the base member forwards its two int arguments to duplicate, so a call
        // made through the base type also yields a full ElementShape copy.
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
        public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
        	return duplicate(i1, i2);
        }

        // Builds a fresh shape with every part null and no theme. Pass null for normalEAFlow when
        // the flow was never given.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
            10, 104, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementShape(java.lang.Boolean normalEAFlow)
        {
            ctor(normalEAFlow);
        }

        // Builds a shape on top of an existing picture element, passing false to the base copy as
        // the copy constructor does; all shape-specific parts start null.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
            21, 106, 105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ElementShape(ElementPict src, java.lang.Boolean normalEAFlow) 
              : base(src, false)
        {
            ctor(normalEAFlow);
        }

        // Must run before getLineWidth or getLineCap follow a style's lnRef, and before colour
        // lookups that resolve scheme colours.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(49)]
        [HideFromJava]
        public virtual void setTheme(Theme __theme)
        {
            theme = __theme;
        }

        // Example: null gives false, false gives false and true gives true; the has check stops
        // booleanValue from being called on null.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             86, 98
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual bool getNormalEastAsianFlow()
        {
            return hasNormalEastAsianFlow() && normalEAFlow.booleanValue();
        }


        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             96, 103, 113, 103, 109, 171
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public override RectangleInt getBlockPosition()
        {
            RectangleInt rectangleInt = base.getBlockPosition();
            // Only shapes that contain a textbox and for which getParentOfType(2) is non-null are
            // adjusted; all others keep the base rectangle as returned.
            if (getTextbox() != null && getParentOfType(2) != null)
            {
                net.obteren.document.element.word.ElementTextbox textbox = getTextbox();
                // getTextbox is called again here and scans the body a second time, returning the
                // same first textbox as in the check above.
                if (textbox.getFitShapeToText().getValue())
                {
                    // When the textbox fits the shape to its text and the shape sits under a
                    // parent of type 2, int.MinValue marks the height as not fixed, leaving it to
                    // follow the text.
                    rectangleInt.height = int.MinValue;
                }
            }
            return rectangleInt;
        }

        // The has, get and set methods from here to setBodyProperties are plain field access: each
        // has method is true exactly when its field is non-null, and each setter accepts null to
        // clear a part.
        [LineNumberTable(55)]
        [HideFromJava]
        public virtual bool hasNVProperties()
        {
            return nvProperties != null;
        }

        [LineNumberTable(59)]
        [HideFromJava]
        public virtual NVProperties getNVProperties()
        {
            return nvProperties;
        }

        [LineNumberTable(64)]
        [HideFromJava]
        public virtual void setNVProperties(NVProperties v)
        {
            nvProperties = v;
        }

        [LineNumberTable(68)]
        [HideFromJava]
        public virtual bool hasNVShapeProperties()
        {
            return nvShapeProperties != null;
        }

        [LineNumberTable(72)]
        [HideFromJava]
        public virtual NVShapeProperties getNVShapeProperties()
        {
            return nvShapeProperties;
        }

        [LineNumberTable(77)]
        [HideFromJava]
        public virtual void setNVShapeProperties(NVShapeProperties v)
        {
            nvShapeProperties = v;
        }

        [LineNumberTable(81)]
        [HideFromJava]
        public virtual bool hasNVConnectorProperties()
        {
            return nvConnectorProperties != null;
        }

        [LineNumberTable(85)]
        [HideFromJava]
        public virtual NVConnectorProperties getNVConnectorProperties()
        {
            return nvConnectorProperties;
        }

        [LineNumberTable(90)]
        [HideFromJava]
        public virtual void setNVConnectorProperties(NVConnectorProperties v)
        {
            nvConnectorProperties = v;
        }

        [LineNumberTable(94)]
        [HideFromJava]
        public virtual bool hasStyle()
        {
            return style != null;
        }

        [LineNumberTable(98)]
        [HideFromJava]
        public virtual ShapeStyle getStyle()
        {
            return style;
        }

        // Setting style to null removes the style fallbacks in getLineWidth, getLineCap, getColor
        // and getFillColor.
        [LineNumberTable(103)]
        [HideFromJava]
        public virtual void setStyle(ShapeStyle v)
        {
            style = v;
        }

        [LineNumberTable(107)]
        [HideFromJava]
        public virtual bool hasProperties()
        {
            return properties != null;
        }

        [LineNumberTable(113)]
        [HideFromJava]
        public virtual ShapeProperties getProperties()
        {
            return properties;
        }

        // Replacing properties changes what every XML-backed getter reads on its next call,
        // because nothing parsed is cached.
        [LineNumberTable(118)]
        [HideFromJava]
        public virtual void setProperties(ShapeProperties v)
        {
            properties = v;
        }

        [LineNumberTable(122)]
        [HideFromJava]
        public virtual bool hasExtensionList()
        {
            return extensionList != null;
        }

        [LineNumberTable(126)]
        [HideFromJava]
        public virtual ExtensionList getExtensionList()
        {
            return extensionList;
        }

        [LineNumberTable(131)]
        [HideFromJava]
        public virtual void setExtensionList(ExtensionList v)
        {
            extensionList = v;
        }

        [LineNumberTable(135)]
        [HideFromJava]
        public virtual bool hasBodyProperties()
        {
            return bodyProperties != null;
        }

        [LineNumberTable(139)]
        [HideFromJava]
        public virtual BodyProperties getBodyProperties()
        {
            return bodyProperties;
        }

        [LineNumberTable(144)]
        [HideFromJava]
        public virtual void setBodyProperties(BodyProperties v)
        {
            bodyProperties = v;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             160, 237, 130, 119, 112, 152
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual int getX()
        {
            int offsetX = 0;
            // The offset defaults to 0 when the xfrm off element or its attribute is missing.
            TinyElement tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:xfrm/a:off");
            if (tinyElement != null && tinyElement.containsAttribute("x"))
            {
                // Example: off x="914400" returns 914400. This is the shape's own offset, and no
                // group scale or child origin is applied to it, unlike getWidth.
                offsetX += Integer.valueOf(tinyElement.getAttribute("x")).intValue();
            }
            return offsetX;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             160, 252, 130, 119, 112, 120
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual int getY()
        {
            int offsetY = 0;
            // Reads the same off element as getX but its y attribute; a missing element or
            // attribute leaves the result at 0.
            TinyElement tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:xfrm/a:off");
            if (tinyElement != null && tinyElement.containsAttribute("y"))
            {
                offsetY += Integer.valueOf(tinyElement.getAttribute("y")).intValue();
            }
            return offsetY;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             161, 6, 172, 141, 172, 169,
             138
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public override int getWidth()
        {
            int drawnWidth = getExtent().getWidth();
            // Only a direct parent that is a group scales the width, and only its own scale is
            // used. Example: width 1000000 under a group with scale 0.5 gives 500000.
            if (getParent() is ElementGroupShape)
            {
                ElementGroupShape group = (ElementGroupShape)getParent();
                double groupScale = getScaleX(group);
                // Child extents are in the group's child coordinate space, so they are multiplied
                // by the group scale to get the drawn width. d2i truncates toward zero, so 333.9
                // becomes 333.
                drawnWidth = ByteCodeHelper.d2i(drawnWidth * groupScale);
            }
            return drawnWidth;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             161, 24, 172, 141, 172, 169,
             170
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public override int getHeight()
        {
            int drawnHeight = getExtent().getHeight();
            if (getParent() is ElementGroupShape group)
            {
                // Example: height 400000 under a group whose Y scale is 2.5 gives 1000000.
                double groupScale = getScaleY(group);
                // Scales the child-space height into the group's outer space; d2i truncates toward
                // zero, so a NaN scale gives 0.
                drawnHeight = ByteCodeHelper.d2i(drawnHeight * groupScale);
            }
            return drawnHeight;
        }

        // Reads the x of the group's chOff, the origin of the group's child coordinate space, or 0
        // when the group has no chOff element.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             161, 93, 98, 108, 102, 105,
             99, 182
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual int getChildX(ElementGroupShape group)
        {
            int childX = 0;
            string xml = group.getProperties().getXml();
            string xpath = "/wpg:grpSpPr/a:xfrm/a:chOff";
            TinyElement tinyElement = selectElement(xml, xpath);
            if (tinyElement != null)
            {
                // A chOff element without an x attribute makes parsing fail and throw.
                childX = Integer.valueOf(tinyElement.getAttribute("x")).intValue();
            }
            return childX;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             161, 106, 98, 108, 102, 105,
             99, 182
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual int getChildY(ElementGroupShape group)
        {
            int childY = 0;
            string xml = group.getProperties().getXml();
            string xpath = "/wpg:grpSpPr/a:xfrm/a:chOff";
            TinyElement tinyElement = selectElement(xml, xpath);
            if (tinyElement != null)
            {
                // As in getChildX, a chOff element without a y attribute throws in valueOf rather
                // than giving 0.
                childY = Integer.valueOf(tinyElement.getAttribute("y")).intValue();
            }
            return childY;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             161, 123, 134, 119, 112, 140
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual string getGeometry()
        {
            string text = "";
            // An empty string is returned when the shape has no preset geometry.
            TinyElement tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:prstGeom");
            if (tinyElement != null && tinyElement.containsAttribute("prst"))
            {
                // The preset name is returned as written, such as rect or ellipse, with no check
                // against any list of known names.
                text = tinyElement.getAttribute("prst");
            }
            return text;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             161, 217, 119, 99, 127, 16,
             136, 119, 99, 118, 136, 98,
             230, 69, 102, 127, 13, 99,
             156, 127, 13, 99, 156, 127,
             13, 99, 156, 127, 13, 102,
             172, 109, 112, 138, 143, 220,
             245, 103, 119, 99, 130, 107,
             119, 102, 118, 119, 102, 101,
             172, 109, 112, 138, 111, 145,
             156, 181
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual Color getFillColor()
        {
            // Fill lookup order: an explicit RGB fill, then a scheme fill, then noFill, which
            // gives null, then the style's fillRef scheme colour, otherwise null. An explicit
            // setting on the shape always wins over the style.
            TinyElement tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:solidFill/a:srgbClr");
            DrawingColorProperty drawingColorProperty;
            string text;
            if (tinyElement != null)
            {
                // Unlike getColor, the RGB value is wrapped in a DrawingColorProperty, so the same
                // modifier steps below also apply to an RGB fill; it gets the same 0x prefix.
                drawingColorProperty = new DrawingColorProperty().dupRgb("0x" + tinyElement.getAttribute("val"));
                // Remembers which colour element matched, so the modifier paths below are built
                // under that element.
                text = "/wps:spPr/a:solidFill/a:srgbClr/";
            }
            else
            {
                tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:solidFill/a:schemeClr");
                if (tinyElement != null)
                {
                    drawingColorProperty = new DrawingColorProperty().dupThemeColor(tinyElement.getAttribute("val"));
                    text = "/wps:spPr/a:solidFill/a:schemeClr/";
                }
                else
                {
                    // No solid fill on the shape: the null property skips the modifier block, and
                    // the search moves on to noFill and then to the style.
                    drawingColorProperty = null;
                    text = "";
                }
            }
            if (drawingColorProperty != null)
            {
                // text ends with "/" so the modifier paths resolve under whichever colour element
                // was found. Shade, then lumMod, then lumOff, then alpha are each applied to the
                // result of the step before, so this order decides the final colour.
                tinyElement = selectElement(properties.getXml(), text + "a:shade");
                if (tinyElement != null)
                {
                    drawingColorProperty = drawingColorProperty.dupSetDrawingMLThemeShade(Integer.valueOf(tinyElement.getAttribute("val")).intValue());
                }
                tinyElement = selectElement(properties.getXml(), text + "a:lumMod");
                if (tinyElement != null)
                {
                    drawingColorProperty = drawingColorProperty.dupSetLumosityMod(Integer.valueOf(tinyElement.getAttribute("val")).intValue());
                }
                tinyElement = selectElement(properties.getXml(), text + "a:lumOff");
                if (tinyElement != null)
                {
                    drawingColorProperty = drawingColorProperty.dupSetLumosityOffset(Integer.valueOf(tinyElement.getAttribute("val")).intValue());
                }
                tinyElement = selectElement(properties.getXml(), text + "a:alpha");
                if (tinyElement != null)
                {
                    string alphaValue = tinyElement.getAttribute("val");
                    float alphaPercent;
                    if (alphaValue.EndsWith("%"))
                    {
                        alphaValue = alphaValue.Substring(0, alphaValue.Length - 1);
                        alphaPercent = Float.parseFloat(alphaValue);
                    }
                    else
                    {
                        alphaPercent = Float.parseFloat(alphaValue) / 1000f;
                    }
                    // Alpha is read either as a percentage with "%" or in thousandths of a
                    // percent, then mapped onto 0..255. Example: "50%" gives 50, and "50000" gives
                    // 50000/1000 = 50; both become round(50*255/100) = 128.
                    drawingColorProperty = drawingColorProperty.dupSetAlpha(java.lang.Math.round(num * 255f / 100f));
                }
                // The final property, with every modifier applied, is resolved against the theme
                // and turned into a java.awt Color.
                return drawingColorProperty.getRgbColor(getTheme(), null).getJavaColor();
            }
            // noFill is checked only after both solid forms, so a shape that carries a solid fill
            // as well reports the solid colour.
            tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:noFill");
            if (tinyElement != null)
            {
                return null;
            }
            if (style != null)
            {
                tinyElement = selectElement(style.getXml(), "/wps:style/a:fillRef/a:schemeClr");
                if (tinyElement != null)
                {
                    // Only alpha is read under the style's fillRef; shade and luminance modifiers
                    // there are not applied, unlike those on the shape's own fill.
                    drawingColorProperty = new DrawingColorProperty().dupThemeColor(tinyElement.getAttribute("val"));
                    tinyElement = selectElement(style.getXml(), "/wps:style/a:fillRef/a:schemeClr/a:alpha");
                    if (tinyElement != null)
                    {
                        TRAP.trap();
                        string alphaValue = tinyElement.getAttribute("val");
                        float alphaPercent;
                        if (alphaValue.EndsWith("%"))
                        {
                            alphaValue = alphaValue.Substring(0, alphaValue.Length - 1);
                            alphaPercent = Float.parseFloat(alphaValue);
                        }
                        else
                        {
                            alphaPercent = Float.parseFloat(alphaValue) / 1000f;
                        }
                        TRAP.trap(alphaPercent != 0f);
                        // Same percentage-to-byte mapping as for the direct fill: 100000 gives
                        // 100, which becomes 255.
                        drawingColorProperty = drawingColorProperty.dupSetAlpha(java.lang.Math.round(alphaPercent * 255f / 100f));
                    }
                    return drawingColorProperty.getRgbColor(getTheme(), null).getJavaColor();
                }
            }
            // With no fill anywhere the result is null, the same value an explicit noFill gives,
            // so callers cannot tell the two apart.
            return null;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             162, 74, 119, 99, 147
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual LineElements.Dash getDash()
        {
            // Only the preset dash element under the line is read.
            TinyElement tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:ln/a:prstDash");
            if (tinyElement != null)
            {
                // An unknown dash name makes valueOf throw, and a missing prstDash gives the
                // default dash.
                return LineElements.Dash.valueOf(tinyElement.getAttribute("val"));
            }
            return LineElements.Dash.basx;
        }

        // True when the xfrm flipH flag is set; isFlip decides which attribute values count as
        // set.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(713)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual bool isFlipH()
        {
            return isFlip("flipH");
        }

        // True when the xfrm flipV flag is set, using the same value rules as isFlipH.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(722)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual bool isFlipV()
        {
            return isFlip("flipV");
        }

        // Returns the fixed batl alignment for every shape; no XML is read.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(741)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual PenAlignment getPenAlignment()
        {
            return PenAlignment.batl;
        }

        // Building each arrow also reads the line width and colour, so this check parses the
        // properties XML many times over.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(779)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual bool hasLineArrow()
        {
            // Compares against the shared no-arrow instance by reference, which relies on
            // getTailArrow and getHeadArrow always returning that same instance when there is no
            // arrow.
            return getTailArrow() != LineArrow.basa || getHeadArrow() != LineArrow.basa;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             162, 241, 102, 119, 112, 115,
             104, 119, 112, 118, 178, 159,
             2, 130, 130, 130, 101
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual int getLineCap()
        {
            // The cap is taken from the shape's own line first, then from the theme outline named
            // by the style's lnRef idx. It is mapped to the codes 0, 1 or 2; any other value falls
            // through to 0.
            LineElements.Cap cap = OutlineStyle.DEFAULT_CAP;
            // The default cap stays in place when neither the line nor the style gives one, and
            // the mapping below then runs on that default.
            TinyElement tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:ln");
            if (tinyElement != null && tinyElement.containsAttribute("cap"))
            {
                // A cap value that is not the name of a known constant makes valueOf throw.
                cap = LineElements.Cap.valueOf(tinyElement.getAttribute("cap"));
            }
            else if (style != null)
            {
                tinyElement = selectElement(style.getXml(), "/wps:style/a:lnRef");
                if (tinyElement != null && tinyElement.containsAttribute("idx"))
                {
                    int outlineIndex = Integer.valueOf(tinyElement.getAttribute("idx")).intValue();
                    // As in getLineWidth, a theme must already be set on the shape.
                    cap = getTheme().getOutline(outlineIndex).getCap();
                }
            }
            // Example: a cap parsed as bast returns 1, and a theme outline whose cap is basu
            // returns 2.
            if (cap == LineElements.Cap.bass)
            {
                return 0;
            }
            if (cap == LineElements.Cap.bast)
            {
                return 1;
            }
            if (cap == LineElements.Cap.basu)
            {
                return 2;
            }
            TRAP.trap();
            return 0;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             163, 10, 119, 99, 130, 119,
             99, 130
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual int getLineMiter()
        {
            // Bevel is checked before round, so if both are present the result is 2; when neither
            // is present the result is 0.
            TinyElement tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:ln/a:bevel");
            // Only the presence of the join element matters; none of its attributes are read.
            if (tinyElement != null)
            {
                return 2;
            }
            tinyElement = selectElement(properties.getXml(), "/wps:spPr/a:ln/a:round");
            if (tinyElement != null)
            {
                return 1;
            }
            return 0;
        }

        // Returns the live list rather than a copy, so later endPath calls show up in it; it stays
        // null until the first endPath.
        [Signature("()Ljava/util/List<Lnet/windward/document/element/drawing/ElementShape$Path;>;")]
        [LineNumberTable(910)]
        [HideFromJava]
        public virtual java.util.List getCustomGeometry()
        {
            return customGeometry;
        }

        // width and height set the new path's own coordinate space; they are boxed Integers and
        // may be null.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             163, 33, 104, 139, 116
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual void startPath(Integer width, Integer height)
        {
            // The stack is created on the first startPath.
            if (paths == null)
            {
                paths = new LinkedList();
            }
            // Paths nest like a stack: startPath pushes to the front, and endPath pops that same
            // front entry, so each endPath must pair with the most recent startPath.
            paths.addFirst(new Path(width, height));
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             163, 41, 136, 139, 119
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual void endPath()
        {
            if (customGeometry == null)
            {
                customGeometry = new LinkedList();
            }
            // Moves the innermost open path to the end of customGeometry, so finished paths keep
            // their closing order. Calling this with no open path throws, because paths is null or
            // empty.
            customGeometry.add(paths.removeFirst());
        }

        // Callers add ops and points to the path returned here, which is the same path the next
        // endPath will move into customGeometry.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(932)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual Path currentPath()
        {
            // Returns null when paths is empty; throws if startPath has never been called, because
            // paths is still null.
            return (Path)paths.peekFirst();
        }

        // Returns the body the shape owns, so changes made through it alter this shape's children
        // and also its equals and hashCode.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(938)]
        [HideFromJava]
        public virtual ListBody getElementBody()
        {
            return body;
        }

        // Each call builds a new ElementShapeEnd and passes this shape to it.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(942)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual Element createElementEnd()
        {
            return new ElementShapeEnd(this);
        }

        // Always false for shapes.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(951)]
        [HideFromJava]
        public virtual bool isDynamic()
        {
            return false;
        }

        // Reports TYPE_SHAPE for every shape, whatever its geometry or content.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(955)]
        [HideFromJava]
        public override int getType()
        {
            return TYPE_SHAPE;
        }

        // Returns "shapes" for every instance.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(1005)]
        [HideFromJava]
        public override string queryableName()
        {
            return "shapes";
        }

        // Only id and name are printed, so two different shapes with the same id and name look the
        // same in logs.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(967)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public override string toString()
        {
            return "ElementShape{id=" + getId() + ", name=" + getName() + "}";
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             163, 90, 104, 130, 100, 130,
             103, 110, 98, 115, 98, 104,
             104, 98, 115, 98, 104, 104,
             98, 115, 98, 104, 104, 98,
             115, 98, 104, 104, 98, 115,
             98, 104, 104, 98, 115, 98,
             104, 104, 98, 115, 98, 104,
             104, 98, 115, 98
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public override bool equals(object obj)
        {
            // The type test comes first, so null and non-shape objects give false before the
            // identity check runs.
            if (obj as ElementShape == null)
            {
                return false;
            }
            if (this == obj)
            {
                return true;
            }
            ElementShape elementShape = (ElementShape)obj;
            // The two Boolean values are compared by reference, not by value.
            if (normalEAFlow != elementShape.normalEAFlow)
            {
                return false;
            }
            // Bodies are compared by value through ListBody.equals, so shapes with different
            // children are unequal.
            if (!body.equals(elementShape.body))
            {
                return false;
            }
            // Every part pair from here on follows the same rule: both null counts as equal, one
            // null as different, and otherwise the part's own equals decides.
            if (nvProperties == null)
            {
                if (elementShape.nvProperties != null)
                {
                    return false;
                }
            }
            else if (!nvProperties.equals(elementShape.nvProperties))
            {
                return false;
            }
            if (nvShapeProperties == null)
            {
                if (elementShape.nvShapeProperties != null)
                {
                    return false;
                }
            }
            else if (!nvShapeProperties.equals(elementShape.nvShapeProperties))
            {
                return false;
            }
            if (nvConnectorProperties == null)
            {
                if (elementShape.nvConnectorProperties != null)
                {
                    return false;
                }
            }
            else if (!nvConnectorProperties.equals(elementShape.nvConnectorProperties))
            {
                return false;
            }
            if (style == null)
            {
                if (elementShape.style != null)
                {
                    return false;
                }
            }
            else if (!style.equals(elementShape.style))
            {
                return false;
            }
            if (properties == null)
            {
                if (elementShape.properties != null)
                {
                    return false;
                }
            }
            else if (!properties.equals(elementShape.properties))
            {
                return false;
            }
            if (extensionList == null)
            {
                if (elementShape.extensionList != null)
                {
                    return false;
                }
            }
            else if (!extensionList.equals(elementShape.extensionList))
            {
                return false;
            }
            if (bodyProperties == null)
            {
                if (elementShape.bodyProperties != null)
                {
                    return false;
                }
            }
            else if (!bodyProperties.equals(elementShape.bodyProperties))
            {
                return false;
            }
            // theme, customGeometry and the open paths take no part in this comparison, so shapes
            // that differ only there compare equal.
            return true;
        }

        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             163, 141, 99, 98, 127, 0,
             124, 124, 124, 124, 124, 124,
             124, 124
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public override int hashCode()
        {
            int hash = 1;
            // 1231 and 1237 are the values Java's Boolean.hashCode uses for true and false. The
            // fields follow the same order as in equals, so equal shapes hash the same.
            hash = 31 * hash + (getNormalEastAsianFlow() ? 1231 : 1237);
            // Null parts add 0, which matches equals treating two nulls as equal. Example: flow
            // false gives 31*1 + 1237 = 1268, and the body's hash is then added to 31*1268 =
            // 39308.
            hash = 31 * hash + ((body != null) ? body.hashCode() : 0);
            hash = 31 * hash + ((nvProperties != null) ? nvProperties.hashCode() : 0);
            hash = 31 * hash + ((nvShapeProperties != null) ? nvShapeProperties.hashCode() : 0);
            hash = 31 * hash + ((nvConnectorProperties != null) ? nvConnectorProperties.hashCode() : 0);
            hash = 31 * hash + ((style != null) ? style.hashCode() : 0);
            hash = 31 * hash + ((properties != null) ? properties.hashCode() : 0);
            hash = 31 * hash + ((extensionList != null) ? extensionList.hashCode() : 0);
            // int arithmetic wraps silently on overflow, which is expected when building a hash.
            return 31 * hash + ((bodyProperties != null) ? bodyProperties.hashCode() : 0);
        }

        // Reads the guides in the preset geometry's avLst into a map from guide name to Guide;
        // without any gd elements the map is empty.
        [Modifiers(Modifiers.Public | Modifiers.Super)]
        [LineNumberTable(new byte[] {
             163, 157, 119, 102, 111, 108,
             104, 104, 110, 110, 107, 139,
             101
        })]
        [Signature("()Ljava/util/Map<Ljava/lang/String;Lnet/windward/document/element/drawing/ElementShape$Guide;>;")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HideFromJava]
        public virtual Map getGuides()
        {
            string xml = properties.getXml();
            string xpath = "/wps:spPr/a:prstGeom/a:avLst/a:gd";
            // A parse failure gives an empty list here, so the method then returns an empty map
            // rather than null.
            TinyList tinyList = selectElements(xml, xpath);
            HashMap hashMap = new HashMap();
            Iterator iterator = tinyList.iterator();
            while (iterator.hasNext())
            {
                TinyNode tinyNode = (TinyNode)iterator.next();
                // Nodes that are not elements are skipped.
                if (tinyNode is TinyElement tinyElement)
                {
                    string guideName = tinyElement.getAttribute("name");
                    string formula = tinyElement.getAttribute("fmla");
                    Guide value = new Guide(guideName, formula);
                    // Guides are keyed by name; when two have the same name, the later one
                    // replaces the earlier.
                    hashMap.put(guideName, value);
                }
            }
            return hashMap;
        }


        [LineNumberTable(new byte[] {
             159, 134, 101, 106, 117, 117,
             245, 81
        })]
        static ElementShape()
        {
            ElementPict.__clinit();
            // The prefixes "a", "wps" and "wpg" used in every XPath here resolve through this map,
            // so every prefix used in an XPath must be registered here.
            expectedNamespaces = new HashMap();
            expectedNamespaces.put("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
            expectedNamespaces.put("wps", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
            expectedNamespaces.put("wpg", "http://schemas.microsoft.com/office/word/2010/wordprocessingGroup");
            // The logger is bound to this class; selectElement and selectElements write their
            // warnings through it.
            log = net.obteren.env.Logger.getLogger(ClassLiteral<ElementShape>.Value);
        }

        // Serialization constructor. Its empty body means none of this class's own setup, such as
        // creating the body list, runs on this path.
        [Modifiers(Modifiers.Protected)]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [HideFromJava]
        protected ElementShape(SerializationInfo obj0, StreamingContext obj1) : base(obj0, obj1)
        {
        }

        public partial class Guide : Object
        {
            /// <summary>
            /// The guide's name, which getGuides uses as the map key.
            /// </summary>
            internal string name;
            /// <summary>
            /// The formula text that getValue interprets.
            /// </summary>
            internal string fmla;

            [LineNumberTable(new byte[] {
                163, 177, 232, 60, 107, 203,
                103, 103
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public Guide(string name, string fmla)
            {
                // These initial empty values are overwritten at once, so a null argument still
                // ends up stored as null.
                this.name = "";
                this.fmla = "";
                this.name = name;
                this.fmla = fmla;
            }

            [LineNumberTable(new byte[] {
                163, 184, 114, 159, 11
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [HideFromJava]
            public virtual double getValue()
            {
                // Only formulas of the form "val N" yield a number: the text after the first space
                // is parsed as a double. Example: "val 25000" gives 25000.0, and any other formula
                // gives 0.0.
                if (fmla.StartsWith("val", StringComparison.Ordinal))
                {
                    // Example: "val 5" gives 5.0. Without a space, IndexOf returns -1, so the
                    // whole text from "val" on is parsed and valueOf throws.
                    return java.lang.Double.valueOf(fmla.Substring(fmla.IndexOf(' ') + 1)).doubleValue();
                }
                return 0.0;
            }
        }

        [Implements(new string[] { "java.io.Serializable" })]
        [Serializable]
        public partial class Path : Object, java.io.Serializable.__Interface, ISerializable
        {
            // The operations (PathOp) in drawing order, and the path's own coordinate space.
            internal LinkedList ops;
            // A path's width and height are boxed and may be null when startPath was given null.
            internal Integer width;
            internal Integer height;

            // A new path starts with no operations; add appends them in the order given.
            [LineNumberTable(new byte[] {
                163, 206, 104, 107, 103, 103
            })]
            [HideFromJava]
            public Path(Integer width, Integer height)
            {
                ops = new LinkedList();
                this.width = width;
                this.height = height;
            }

            
            [Modifiers(Modifiers.Public | Modifiers.Super)]
            [HideFromJava]
            public virtual Integer getWidth()
            {
                return width;
            }

            [LineNumberTable(219)]
            [Modifiers(Modifiers.Public | Modifiers.Super)]
            [HideFromJava]
            public virtual Integer getHeight()
            {
                return height;
            }

            // Appends at the end, so replay order matches the order the ops were added.
            [Modifiers(Modifiers.Public | Modifiers.Super)]
            [LineNumberTable(new byte[] {
                163, 234, 110
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [HideFromJava]
            public virtual void add(PathOp op)
            {
                ops.addLast(op);
            }

            // Adds the point to the most recently added op; called before any add it throws, since
            // getLast on an empty LinkedList throws NoSuchElementException.
            [LineNumberTable(new byte[] {
                163, 239, 120
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [Modifiers(Modifiers.Public | Modifiers.Super)]
            [HideFromJava]
            public virtual void addOpPoint(Point pt)
            {
                ((PathOp)ops.getLast()).addPoint(pt);
            }

            
            // The live deque is returned, so changes made through it alter this path.
            [Signature("()Ljava/util/Deque<Lnet/windward/document/element/drawing/ElementShape$Path$PathOp;>;")]
            [LineNumberTable(new byte[] {
                163, 244
            })]
            [Modifiers(Modifiers.Public | Modifiers.Super)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [HideFromJava]
            public virtual Deque getOps()
            {
                return ops;
            }

            
            // Hands .NET serialization to ikvm's Serialization.writeObject, which writes the
            // object the Java serialization way.
            [LineNumberTable(new byte[] {
                163, 254, 107
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SecurityCritical]
            [EditorBrowsable(EditorBrowsableState.Never)]
            [HideFromJava]
            protected virtual void GetObjectData(SerializationInfo @object, StreamingContext context)
            {
                ikvm.@internal.Serialization.writeObject(this, @object);
            }

            
            // Explicit interface member forwarding to the virtual GetObjectData, so an override in
            // a subclass is the one that runs.
            [LineNumberTable(new byte[] {
                163, 254, 158
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SecurityCritical]
            [EditorBrowsable(EditorBrowsableState.Never)]
            void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo obj0, StreamingContext obj1)
            {
                this.GetObjectData(obj0, obj1);
            }

            // Deserialization counterpart: readObject fills the fields from the stored data, and
            // the field initialisers of the normal constructor do not run.
            [EditorBrowsable(EditorBrowsableState.Never)]
            [HideFromJava]
            protected Path(SerializationInfo obj0, StreamingContext obj1)
            {
                ikvm.@internal.Serialization.readObject(this, obj0);
            }

            // Closes the current subpath back to its starting point; any points stored in this op
            // are ignored.
            [Serializable]
            public class CloseOp : PathOp
            {
                [Modifiers(Modifiers.Public | Modifiers.Super)]
                [LineNumberTable(1217)]
                [HideFromJava]
                public CloseOp()
                {
                }

                [LineNumberTable(new byte[] {
                    164, 84, 104
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [Modifiers(Modifiers.Public | Modifiers.Super)]
                public override void execute(Path2D path2D)
                {
                    path2D.closePath();
                }

                [Modifiers(Modifiers.Protected)]
                [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
                [HideFromJava]
                protected CloseOp(SerializationInfo obj0, StreamingContext obj1) : base(obj0, obj1)
                {
                }
            }

            // Draws a cubic Bézier; it needs three points, two control points followed by the end
            // point.
            [Serializable]
            public class CubicBezToOp : PathOp
            {
                [Modifiers(Modifiers.Public | Modifiers.Super)]
                [LineNumberTable(1176)]
                [HideFromJava]
                public CubicBezToOp()
                {
                }

                [LineNumberTable(new byte[] {
                    164, 41, 103, 127, 21, 127,
                    21, 159, 21, 97, 108, 108,
                    108, 178, 107
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [Modifiers(Modifiers.Public | Modifiers.Super)]
                public override void execute(Path2D path)
                {
                    // Path2D.getCurrentPoint returns null on an empty path, so a curve that comes
                    // before any move fails on the null point.
                    Point2D currentPoint = path.getCurrentPoint();

                    // The stored int coordinates are widened to doubles here, and any points past
                    // the third are ignored.
                    Point2D.Double pt1 = new Point2D.Double(((Point)getPoints().get(0)).x(), ((Point)getPoints().get(0)).y());
                    Point2D.Double pt2 = new Point2D.Double(((Point)getPoints().get(1)).x(), ((Point)getPoints().get(1)).y());
                    Point2D.Double pt3 = new Point2D.Double(((Point)getPoints().get(2)).x(), ((Point)getPoints().get(2)).y());

                    // A cubic Bézier runs from the path's current point through two control points
                    // to the third point, so the op must hold at least three points and the path
                    // must already have a current point, for example from a MoveToOp.
                    CubicCurve2D.Double curve = new CubicCurve2D.Double(currentPoint.getX(), currentPoint.getY(), pt1.getX(), pt1.getY(), pt2.getX(), pt2.getY(),
                                          pt3.getX(), pt3.getY());
                    // Passing true connects the curve to the current point, so no extra move is
                    // inserted and the subpath stays continuous.
                    path.append(curve, true);
                }

                [Modifiers(Modifiers.Protected)]
                [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
                [HideFromJava]
                protected CubicBezToOp(SerializationInfo obj0, StreamingContext obj1) : base(obj0, obj1)
                {
                }
            }

            // Draws a straight segment from the current point to this op's first point.
            [Serializable]
            public class LnToOp : PathOp
            {
                [Modifiers(Modifiers.Public | Modifiers.Super)]
                [LineNumberTable(1195)]
                [HideFromJava]
                public LnToOp()
                {
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                [Modifiers(Modifiers.Public | Modifiers.Super)]
                [LineNumberTable(new byte[] {
                    164, 62, 98, 63, 14, 167
                })]
                public override void execute(Path2D path2D)
                {
                    // Only the first point is used, and the op must hold at least one point.
                    path2D.lineTo(((Point)this.getPoints().get(0)).x(), ((Point)this.getPoints().get(0)).y());
                }

                [Modifiers(Modifiers.Protected)]
                [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
                [HideFromJava]
                protected LnToOp(SerializationInfo obj0, StreamingContext obj1) : base(obj0, obj1)
                {
                }
            }

            // Moves the pen without drawing, giving later line and curve ops a current point to
            // start from.
            [Serializable]
            public class MoveToOp : PathOp
            {
                [Modifiers(Modifiers.Public | Modifiers.Super)]
                [LineNumberTable(1206)]
                [HideFromJava]
                public MoveToOp()
                {
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                [Modifiers(Modifiers.Public | Modifiers.Super)]
                [LineNumberTable(new byte[] {
                    164, 73, 98, 63, 14, 167
                })]
                public override void execute(Path2D path2D)
                {
                    // Starts a new subpath at the op's first point; later line and curve ops draw
                    // from here.
                    path2D.moveTo(((Point)this.getPoints().get(0)).x(), ((Point)this.getPoints().get(0)).y());
                }

                [Modifiers(Modifiers.Protected)]
                [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
                [HideFromJava]
                protected MoveToOp(SerializationInfo obj0, StreamingContext obj1) : base(obj0, obj1)
                {
                }
            }

            
            [Implements(new string[] { "java.io.Serializable" })]
            [Serializable]
            public partial class PathOp : Object, java.io.Serializable.__Interface, ISerializable
            {
                // The op's points in the order added; each subclass reads as many as it needs from
                // the front of the list.
                internal java.util.List points;

                [Modifiers(Modifiers.Public | Modifiers.Super)]
                [LineNumberTable(new byte[] {
                    164, 18, 104, 107
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [HideFromJava]
                public PathOp()
                {
                    points = new ArrayList();
                }

                // Points are appended without any check, so an op can hold more points, or fewer,
                // than its execute uses.
                [Modifiers(Modifiers.Public | Modifiers.Super)]
                [LineNumberTable(new byte[] {
                    164, 24, 109
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [HideFromJava]
                public virtual void addPoint(Point pt)
                {
                    points.add(pt);
                }

                
                [LineNumberTable(1199)]
                [Modifiers(Modifiers.Public | Modifiers.Super)]
                [Signature("()Ljava/util/List<Lnet/windward/document/element/drawing/ElementShape$Path$Point;>;")]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [HideFromJava]
                public virtual java.util.List getPoints()
                {
                    return points;
                }

                // The base op draws nothing; subclasses override this, so a plain PathOp added to
                // a path has no effect when replayed.
                [Modifiers(Modifiers.Public | Modifiers.Super)]
                [LineNumberTable(1208)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [HideFromJava]
                public virtual void execute(Path2D path2D)
                {
                }

                // Same serialization hand-off as Path: the fields, including the points list, go
                // through ikvm's writeObject.
                [LineNumberTable(new byte[] {
                    164, 18, 107
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [SecurityCritical]
                [EditorBrowsable(EditorBrowsableState.Never)]
                [HideFromJava]
                protected virtual void GetObjectData(SerializationInfo @object, StreamingContext context)
                {
                    ikvm.@internal.Serialization.writeObject(this, @object);
                }

                
                [EditorBrowsable(EditorBrowsableState.Never)]
                [LineNumberTable(1)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [SecurityCritical]
                void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo obj0, StreamingContext obj1)
                {
                    this.GetObjectData(obj0, obj1);
                }


                // Restores the points list through readObject; the ArrayList set up by the public
                // constructor is not created on this path.
                [EditorBrowsable(EditorBrowsableState.Never)]
                [HideFromJava]
                protected PathOp(SerializationInfo obj0, StreamingContext obj1)
                {
                    ikvm.@internal.Serialization.readObject(this, obj0);
                }
            }

            [Implements(new string[] { "java.io.Serializable" })]
            [Serializable]
            public partial class Point : Object, java.io.Serializable.__Interface, ISerializable
            {
                // x and y, under the hashed names the accessors read.
                private int barx;
                private int bary;

                // Read-only accessors; nothing shown sets the coordinates after construction.
                public virtual int x()
                {
                    return barx;
                }

                public virtual int y()
                {
                    return bary;
                }

                // Coordinates are ints: CubicBezToOp widens them to doubles, while LnToOp and
                // MoveToOp pass them straight to Path2D.
                [LineNumberTable(new byte[] {
                    163, 253, 104, 103, 103
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [Modifiers(Modifiers.Public | Modifiers.Super)]
                [HideFromJava]
                public Point(int x, int y)
                {
                    barx = x;
                    bary = y;
                }

                // Same serialization hand-off as Path and PathOp, writing both coordinates through
                // ikvm's writeObject.
                [EditorBrowsable(EditorBrowsableState.Never)]
                [LineNumberTable(new byte[] {
                    163, 253, 107
                })]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [SecurityCritical]
                [HideFromJava]
                protected virtual void GetObjectData(SerializationInfo @object, StreamingContext context)
                {
                    ikvm.@internal.Serialization.writeObject(this, @object);
                }

                [EditorBrowsable(EditorBrowsableState.Never)]
                [LineNumberTable(163)]
                [MethodImpl(MethodImplOptions.NoInlining)]
                [SecurityCritical]
                void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo obj0, StreamingContext obj1)
                {
                    this.GetObjectData(obj0, obj1);
                }

                // Restores both coordinates through readObject without running the public
                // constructor.
                [EditorBrowsable(EditorBrowsableState.Never)]
                [HideFromJava]
                protected Point(SerializationInfo obj0, StreamingContext obj1)
                {
                    ikvm.@internal.Serialization.readObject(this, obj0);
                }
            }
        }
    }
}
