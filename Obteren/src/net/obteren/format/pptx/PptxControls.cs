/*
 * Element handlers for a PresentationML parser, plus simple holders for table content. Each
 * control subclass reacts to the start and end of one XML element and can replace the parser's
 * current map with `setProcessControl`, so that element's children go to their own handlers.
 * Several controls call `startFragment` in `startElement` and `endFragment` in `endElement`, so
 * one element's subtree is captured as a `TinyDocument`. The two calls must stay paired across the
 * element. All state lives on the `PptxParser` passed in (`colorOn`, `shapeOn`, `pictOn`,
 * `shapeTreeOn`, `sectOn` and others), which is how one handler passes values to another. `Table`,
 * `TableRow`, `TableCell` and `TableGrid` hold captured XML, and all but `TableGrid` return it
 * unchanged as their PresentationML.
 */
using System;
using System.Text;
using System.Collections;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Collections.Generic;
using net.obteren.env.xml;

namespace net.obteren.format.pptx
{
    /// <summary>
    /// Handles a solid fill. The whole fill element is captured as a fragment, and on close the
    /// result is applied to whatever the parser's element stack shows it belongs to.
    /// </summary>
    [SourceFile("PptxControl.java")]
    internal class solidFillControl : PptxControl
    {
        [LineNumberTable(3308)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal solidFillControl()
            : base()
        {
        }

        /// <summary>
        /// The capture starts before the map switch, so the captured fragment includes the fill's
        /// child elements, which `ppt_solidFillMap` routes.
        /// </summary>
        [LineNumberTable(new byte[] { 172, 124, 135, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "net.obteren.format.TemplateParseException"})]
        internal override void startElement(PptxParser xmlIn, string tag, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            startFragment(xmlIn);
            xmlIn.setProcessControl(PptxParser.ppt_solidFillMap);
        }

        [LineNumberTable(new byte[] {
            172, 130, 136, 118, 159, 162, 54, 127, 
            27, 133, 108, 133, 240, 73, 109, 144, 
            114, 181, 127, 7, 105, 223, 19, 113, 
            226, 79
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "net.obteren.format.TemplateParseException"})]
        internal override void endElement(PptxParser xmlIn, string tag)
        {
            // Closes the capture opened in `startElement`; skipping this call would leave the
            // parser's fragment capture unbalanced.
            TinyDocument doc = endFragment(xmlIn);
            // The tag of the last element on the parser's element stack picks the branch below;
            // any tag not listed falls through the switch with no effect.
            string s = ((net.obteren.util.xml.XmlElement)xmlIn.pptxElemStack.getLast()).getTagName();
            switch (s)
            {
                // For a table cell, copies the cell's calculated background and overrides only the
                // colour with `xmlIn.colorOn`; the five null arguments keep the other properties
                // from the calculated background.
                case "a:tcPr":
                    xmlIn.posOn().cellOn.getProps().setBackground(xmlIn.posOn().cellOn.getProps().getCalculatedBackground().dupWithOverrides(null, xmlIn.colorOn, null, null, null, null));
                    break;
                // In a theme's background fill list, `null` is appended in place of a fill value,
                // so the list still gets one entry for this fill.
                case "a:bgFillStyleLst":
                    xmlIn.themeOn.appendBackgroundFill(null);
                    break;
                case "p:bgPr":
                    // Slide backgrounds are applied only for `SlideNormal`; for any other slide
                    // base this case does nothing.
                    if (xmlIn.slideBaseOn is SlideNormal)
                    {
                        // Both backgrounds are created empty when missing, because
                        // `dupWithOverrides` below is called on them and needs an existing object.
                        if (xmlIn.sectOn.background == null)
                        {
                            xmlIn.sectOn.background = new net.obteren.document.Background();
                        }
                        if (xmlIn.doc.getHeader().background == null)
                        {
                            xmlIn.doc.getHeader().background = new net.obteren.document.Background();
                        }
                        // The section background is replaced by a copy that differs only in
                        // colour, so other background settings already on the section are kept.
                        xmlIn.sectOn.background = xmlIn.sectOn.background.dupWithOverrides(null, xmlIn.colorOn, null, null, null, null);
                        // Only while `slideCount` is 1 does the same colour also become the
                        // document header's background. For example, a background on slide 1 sets
                        // both, but one on slide 3 changes only that slide's section.
                        if (xmlIn.slideCount == 1)
                        {
                            xmlIn.doc.getHeader().background = xmlIn.doc.getHeader().background.dupWithOverrides(null, xmlIn.colorOn, null, null, null, null);
                        }
                    }
                    break;
                case "p:spPr":
                    // For shape properties, the captured fill is not turned into a colour; the
                    // fragment's root element is stored on the current shape as raw XML.
                    xmlIn.shapeOn.setNdSpPr(doc.getRootElement());
                    break;
                // The line, run-property and fill-list cases below are recognised but do nothing,
                // so the fragment captured for them is discarded.
                case "a:lnB":
                    break;
                case "a:lnT":
                    break;
                case "a:lnR":
                    break;
                case "a:lnL":
                    break;
                case "a:lnBlToTr":
                    break;
                case "a:lnTlToBr":
                    break;
                case "a:defRPr":
                    break;
                case "a:rPr":
                    break;
                case "a:endParaRPr":
                    break;
                case "a:ln":
                    break;
                case "a:fill":
                    break;
                case "a:fillStyleLst":
                    break;
            }
        }
    }

    /// <summary>
    /// Accepts the element but neither switches the map nor records anything.
    /// </summary>
    [SourceFile("PptxControl.java")]
    internal class spLocksControl : PptxControl
    {
        [LineNumberTable(2544)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal spLocksControl()
            : base()
        {
        }

        internal override void startElement(PptxParser xmlIn, string tag, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
        }
    }

    [SourceFile("PptxControl.java")]
    internal class spPrControl : PptxControl
    {
        [LineNumberTable(2576)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal spPrControl()
            : base()
        {
        }

        /// <summary>
        /// Routes the children of shape properties through `ppt_spPrMap` without capturing a
        /// fragment; a nested fill does its own capture via `solidFillControl`.
        /// </summary>
        [LineNumberTable(new byte[] { 169, 160, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(PptxParser xmlIn, string tag, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            xmlIn.setProcessControl(PptxParser.ppt_spPrMap);
        }
    }

    [SourceFile("PptxControl.java")]
    internal class spTreeControl : PptxControl
    {
        [LineNumberTable(3064)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal spTreeControl()
            : base()
        {
        }

        /// <summary>
        /// Captures a shape tree. During the element, `xmlIn.shapeTreeOn` points at the current
        /// slide's root shape tree, so child handlers can reach it.
        /// </summary>
        [LineNumberTable(new byte[] { 171, 136, 135, 145, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "net.obteren.format.TemplateParseException"})]
        internal override void startElement(PptxParser xmlIn, string tag, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            startFragment(xmlIn);
            // `slideBaseOn` must already be set by an enclosing slide handler; the tree is taken
            // from it, not created here.
            xmlIn.shapeTreeOn = xmlIn.slideBaseOn.getRootShapeTree();
            xmlIn.setProcessControl(PptxParser.ppt_spTreeMap);
        }

        [LineNumberTable(new byte[] { 171, 144, 136, 140, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "net.obteren.format.TemplateParseException"})]
        internal override void endElement(PptxParser xmlIn, string tag)
        {
            // The captured subtree becomes the tree's content document, and the pointer is cleared
            // so later elements cannot write into this tree.
            TinyDocument doc = endFragment(xmlIn);
            xmlIn.shapeTreeOn.setContentDoc(doc);
            xmlIn.shapeTreeOn = null;
        }
    }

    [SourceFile("PptxControl.java")]
    internal class stretchControl : PptxControl
    {
        [LineNumberTable(703)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal stretchControl()
            : base()
        {
        }

        /// <summary>
        /// Only switches to `ppt_stretchMap`, so the stretch's child elements are handled by their
        /// own controls.
        /// </summary>
        [LineNumberTable(new byte[] { 162, 79, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "net.obteren.format.TemplateParseException"})]
        internal override void startElement(PptxParser xmlIn, string tag, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            xmlIn.setProcessControl(PptxParser.ppt_stretchMap);
        }

        [LineNumberTable(new byte[] { 162, 84, 117, 115 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "net.obteren.env.xml.TinyException",
            "net.obteren.format.TemplateParseException"})]
        internal override void endElement(PptxParser xmlIn, string tag)
        {
            // A default stretch is set only when a picture is being parsed and none is set yet, so
            // a stretch set by a child handler is kept. Outside a picture the element has no
            // effect.
            if (xmlIn.pictOn != null && xmlIn.pictOn.getStretch() == null)
            {
                xmlIn.pictOn.setStretch(new net.obteren.document.element.ElementPict.ElementStretch(null));
            }
        }
    }

    [SourceFile("PptxControl.java")]
    internal class SubjectControl : PptxControl
    {
        [LineNumberTable(430)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SubjectControl()
            : base()
        {
        }

        /// <summary>
        /// The subject text can arrive in several chunks; each call appends the chunk to the
        /// subject already stored on the document header.
        /// </summary>
        [LineNumberTable(new byte[] { 161, 62, 127, 24 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void addText(PptxParser xmlIn, string par, string txt)
        {
            xmlIn.doc.getHeader().setSubject((new java.lang.StringBuilder()).append(xmlIn.doc.getHeader().getSubject()).append(txt).toString());
        }
    }

    [SourceFile("PptxControl.java")]
    internal class svgBlipControl : PptxControl
    {
        [LineNumberTable(779)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal svgBlipControl()
            : base()
        {
        }

        [LineNumberTable(new byte[] { 162, 155, 108, 99, 129, 105 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void startElement(PptxParser xmlIn, string tag, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            // The relationship id from `r:embed` names the embedded image part. Without it there
            // is nothing to record and the element is ignored.
            string rEmbed = attrs.getValue("r:embed");
            if (rEmbed == null)
            {
                return;
            }
            // The same routine as the bitmap picture handler is used, so an SVG reference is
            // stored the same way as an ordinary blip.
            picBlipControl.saveBlipEmbed(xmlIn, rEmbed);
        }
    }

    /// <summary>
    /// Accepts the element without any action or map switch.
    /// </summary>
    [SourceFile("PptxControl.java")]
    internal class sxControl : PptxControl
    {
        [LineNumberTable(2932)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal sxControl()
            : base()
        {
        }

        internal override void startElement(PptxParser xmlIn, string tag, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
        }
    }

    /// <summary>
    /// Accepts the element without any action or map switch.
    /// </summary>
    [SourceFile("PptxControl.java")]
    internal class syControl : PptxControl
    {
        [LineNumberTable(2937)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal syControl()
            : base()
        {
        }

        internal override void startElement(PptxParser xmlIn, string tag, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
        }
    }

    /// <summary>
    /// Holds a table's rows and its captured XML. Output is the captured document as is; the row
    /// list is only for building rows during parsing.
    /// </summary>
    [Implements(new string[] {
        "net.obteren.format.pptx.PptxObject"})]
    [Serializable]
    public class Table : java.lang.Object, PptxObject, IPresentationMLGenerator, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
    {
        private net.obteren.env.xml.TinyDocument contentDoc;

        [Signature("Ljava/util/LinkedList<Lnet/obteren/format/pptx/TableRow;>;")]
        private java.util.LinkedList rows;

        [LineNumberTable(new byte[] { 159, 165, 232, 76 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Table()
            : base()
        {
            // Starts with no rows, so `getLastRow` needs at least one `addRow` first.
            rows = new java.util.LinkedList();
        }

        public virtual void setContentDoc(net.obteren.env.xml.TinyDocument doc)
        {
            contentDoc = doc;
        }

        [LineNumberTable(42)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TableRow getLastRow()
        {
            // Returns the row most recently added. On an empty list,
            // `java.util.LinkedList.getLast` throws `NoSuchElementException`.
            return (TableRow)rows.getLast();
        }

        [LineNumberTable(new byte[] { 159, 180, 113 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addRow()
        {
            // Each call appends a new empty row, which `getLastRow` returns until the next call.
            rows.@add(new TableRow());
        }

        public virtual net.obteren.env.xml.TinyDocument generatePresentationML()
        {
            // Returns whatever `setContentDoc` stored, or null if it was never called.
            return contentDoc;
        }

        [HideFromJava]
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Serialization goes through the runtime's Java-style helper, which writes this
            // object's fields into `info`.
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }

        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1)
        {
            this.GetObjectData(p0, p1);
        }

        [HideFromJava]
        protected Table(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base()
        {
            // Restores the fields written by `GetObjectData`. The base constructor runs first, so
            // the fields are filled by `readObject`, not by the normal constructor.
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
    }

    /// <summary>
    /// Holds one cell's captured XML; `getContent` and `generatePresentationML` both return the
    /// same stored document.
    /// </summary>
    [Implements(new string[] {
        "net.obteren.format.pptx.PptxObject"})]
    [Serializable]
    public class TableCell : java.lang.Object, PptxObject, IPresentationMLGenerator, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
    {
        private net.obteren.env.xml.TinyDocument contentDoc;

        public virtual void setContentDoc(net.obteren.env.xml.TinyDocument doc)
        {
            contentDoc = doc;
        }

        [LineNumberTable(20)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableCell()
            : base()
        {
        }

        public virtual net.obteren.env.xml.TinyDocument getContent()
        {
            return contentDoc;
        }

        public virtual net.obteren.env.xml.TinyDocument generatePresentationML()
        {
            // Null until `setContentDoc` has been called.
            return contentDoc;
        }

        [HideFromJava]
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }

        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1)
        {
            this.GetObjectData(p0, p1);
        }

        [HideFromJava]
        protected TableCell(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base()
        {
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
    }

    /// <summary>
    /// Collects the table's grid column elements in the order they are added.
    /// </summary>
    [Implements(new string[] {
        "net.obteren.format.pptx.PptxObject"})]
    [Serializable]
    public class TableGrid : java.lang.Object, PptxObject, IPresentationMLGenerator, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
    {
        // Grid column elements in the order `addGridCol` received them; the list accepts
        // duplicates and nulls as given.
        [Signature("Ljava/util/List<Lnet/obteren/util/xml/XmlElement;>;")]
        internal java.util.List ndlsGridCol;

        [LineNumberTable(new byte[] { 159, 164, 136 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableGrid()
            : base()
        {
            ndlsGridCol = new java.util.ArrayList();
        }

        [LineNumberTable(new byte[] { 159, 169, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addGridCol(net.obteren.util.xml.XmlElement ndGridCol)
        {
            ndlsGridCol.@add(ndGridCol);
        }

        public virtual net.obteren.env.xml.TinyDocument generatePresentationML()
        {
            // The grid adds no PresentationML of its own and always returns null.
            return null;
        }

        [HideFromJava]
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }

        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1)
        {
            this.GetObjectData(p0, p1);
        }

        [HideFromJava]
        protected TableGrid(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base()
        {
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
    }

    /// <summary>
    /// Holds one row's cells and its captured XML, in the same way `Table` holds rows.
    /// </summary>
    [Implements(new string[] {
        "net.obteren.format.pptx.PptxObject"})]
    [Serializable]
    public class TableRow : java.lang.Object, PptxObject, IPresentationMLGenerator, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
    {
        private net.obteren.env.xml.TinyDocument contentDoc;

        [Signature("Ljava/util/LinkedList<Lnet/obteren/format/pptx/TableCell;>;")]
        private java.util.LinkedList cells;

        [LineNumberTable(new byte[] { 159, 186, 113 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addCell()
        {
            // Appends a new empty cell; `getLastCell` returns it until the next call.
            cells.@add(new TableCell());
        }

        [LineNumberTable(48)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TableCell getLastCell()
        {
            // Throws `NoSuchElementException` if no cell has been added yet.
            return (TableCell)cells.getLast();
        }

        public virtual void setContentDoc(net.obteren.env.xml.TinyDocument doc)
        {
            contentDoc = doc;
        }

        [LineNumberTable(new byte[] { 159, 167, 232, 80 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TableRow()
            : base()
        {
            // The cell list is created here, so `addCell` works on a new row without further
            // setup.
            cells = new java.util.LinkedList();
        }

        public virtual net.obteren.env.xml.TinyDocument getContentDoc()
        {
            return contentDoc;
        }

        public virtual net.obteren.env.xml.TinyDocument generatePresentationML()
        {
            // Same document as `getContentDoc`; null until `setContentDoc` is called.
            return contentDoc;
        }

        [HideFromJava]
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            global::ikvm.@internal.Serialization.writeObject(this, info);
        }

        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo p0, System.Runtime.Serialization.StreamingContext p1)
        {
            this.GetObjectData(p0, p1);
        }

        [HideFromJava]
        protected TableRow(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base()
        {
            global::ikvm.@internal.Serialization.readObject(this, info);
        }
    }

    /// <summary>
    /// Captures the presentation's table style list and stores its root element on the
    /// presentation.
    /// </summary>
    [SourceFile("PptxControl.java")]
    internal class TableStylesControl : PptxControl
    {
        [LineNumberTable(156)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal TableStylesControl()
            : base()
        {
        }

        [LineNumberTable(new byte[] { 109, 137, 135, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "net.obteren.format.TemplateParseException"})]
        internal override void startElement(PptxParser xmlIn, string tag, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            // The base handler runs first; the capture and the switch to `ppt_tblStyleLstMap`
            // follow, so the style elements inside are both routed and recorded.
            base.startElement(xmlIn, tag, attrs);
            startFragment(xmlIn);
            xmlIn.setProcessControl(PptxParser.ppt_tblStyleLstMap);
        }

        [LineNumberTable(new byte[] { 117, 104, 135, 110 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "net.obteren.env.xml.TinyException",
            "net.obteren.format.TemplateParseException"})]
        internal override void endElement(PptxParser xmlIn, string tag)
        {
            // The capture opened in `startElement` is closed here. Its root element is handed to
            // `presentationOn` as is, without interpreting the styles.
            TinyDocument pdoc = endFragment(xmlIn);
            TinyElement ptblStyleLst = pdoc.getRootElement();
            xmlIn.presentationOn.setTblStyleLst(ptblStyleLst);
        }
    }

    [SourceFile("PptxControl.java")]
    internal class TagsControl : PptxControl
    {
        [LineNumberTable(147)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal TagsControl()
            : base()
        {
        }

        [LineNumberTable(new byte[] { 100, 137, 109 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {
            "net.obteren.format.TemplateParseException"})]
        internal override void startElement(PptxParser xmlIn, string tag, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
            // After the base handler, children are routed through `ppt_tagLstMap`; no fragment is
            // captured.
            base.startElement(xmlIn, tag, attrs);
            xmlIn.setProcessControl(PptxParser.ppt_tagLstMap);
        }
    }

    [SourceFile("PptxControl.java")]
    internal class tailEndControl : PptxControl
    {
        [LineNumberTable(3383)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal tailEndControl()
            : base()
        {
        }

        /// <summary>
        /// Line end decorations are accepted and ignored.
        /// </summary>
        internal override void startElement(PptxParser xmlIn, string tag, OfficeMLParserBase.OfficeMLAttributes attrs)
        {
        }
    }
}
