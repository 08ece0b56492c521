/*
 * Models DrawingML rich text for JAXB mapping: a body has body properties and a list of
 * paragraphs, and each paragraph has default run properties and a list of text runs. Text is read
 * by joining the paragraph's runs. Each run applies a caps setting, taken from its own character
 * properties or else from its paragraph's defaults. When runs are unmarshalled, `afterUnmarshal`
 * links each run to its paragraph's defaults. The constructors set up empty lists and fresh
 * property objects, so the getters do not return null on a new body.
 */
using System;

namespace net.obteren.format.drawingml.text
{
    /// <summary>
    /// Field access means JAXB maps the annotated fields directly, not the getters and setters.
    /// </summary>
    [javax.xml.bind.annotation.XmlRootElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlRootElement;", "name", "rich" })]
    [javax.xml.bind.annotation.XmlAccessorTypeAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlAccessorType;", "value", new object[] { (byte)101, "Ljavax/xml/bind/annotation/XmlAccessType, IKVM/OpenJDK/XML/Bind, Version=8/5/0/2, Culture=neutral, PublicKeyToken=00d957d768bec828;", "FIELD" } })]
    public class RichTextBody : net.obteren.document.xml.BaseXmlProperty
    {
        [javax.xml.bind.annotation.XmlElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlElement;", "name", "bodyPr" })]
        internal net.obteren.format.drawingml.text.BodyProperties bodyProperties;
        [javax.xml.bind.annotation.XmlElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlElement;", "name", "p" })]
        [IKVM.Attributes.Signature("Ljava/util/List<Lnet/obteren/format/drawingml/text/RichTextBody$RichParagraph;>;")]
        internal global::java.util.List paragraphs;

        public virtual net.obteren.format.drawingml.text.BodyProperties getBodyProperties()
        {
            return bodyProperties;
        }

        public virtual global::java.util.List getParagraphs()
        {
            return paragraphs;
        }

        public virtual void setBodyProperties(net.obteren.format.drawingml.text.BodyProperties bodyProperties)
        {
            this.bodyProperties = bodyProperties;
        }

        // Sets the size on each paragraph's default run properties; with no paragraphs nothing
        // changes. Paragraphs that share one properties object are updated once per paragraph, all
        // to the same value.
        public virtual void setAppDefaultFontSize(double fontSize)
        {
            global::java.util.Iterator iterator = getParagraphs().iterator();
            for (; ; )
            {
                if (!iterator.hasNext())
                {
                    break;
                }

                RichTextBody.RichParagraph paragraph = (RichTextBody.RichParagraph)iterator.next();
                paragraph.getDefaultProperties().setFontSizePts(fontSize);
            }
        }

        // Builds one paragraph with one run. The paragraph keeps a reference to `runProps`, not a
        // copy, so later changes through this body, for example `setAppDefaultFontSize`, also
        // change the caller's object. The run's own `defaultProperties` stays null, because it is
        // set only by `afterUnmarshal`, so its caps type comes from its character properties
        // alone.
        public static net.obteren.format.drawingml.text.RichTextBody createBodyWithText(string text, net.obteren.format.drawingml.shape.TextRunProperties runProps)
        {
            net.obteren.format.drawingml.text.RichTextBody richTextBody = new net.obteren.format.drawingml.text.RichTextBody();
            RichTextBody.RichParagraph richParag = new RichTextBody.RichParagraph();

            richParag.paragraphProperties.defaultProperties = runProps;
            richParag.runs.add(net.obteren.format.drawingml.text.RichTextBody.RichRun.createWithText(text));

            richTextBody.paragraphs.add(richParag);
            return richTextBody;
        }

        public RichTextBody()
        {
            paragraphs = new global::java.util.ArrayList();
            bodyProperties = new net.obteren.format.drawingml.text.BodyProperties();
        }

        // Maps a "p" element: optional "pPr" paragraph properties followed by "r" runs.
        public class RichParagraph : java.lang.Object
        {
            [javax.xml.bind.annotation.XmlElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlElement;", "name", "pPr" })]
            public net.obteren.format.drawingml.text.RichTextBody.RichParagraphProperties paragraphProperties;
            [javax.xml.bind.annotation.XmlElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlElement;", "name", "r" })]
            [IKVM.Attributes.Signature("Ljava/util/List<Lnet/obteren/format/drawingml/text/RichTextBody$RichRun;>;")]
            internal global::java.util.List runs;

            public virtual global::java.util.List getRuns()
            {
                return runs;
            }

            /// <summary>
            /// Joins the runs' `getText` results, so caps applies to each run. No runs gives "".
            /// </summary>
            public virtual string getText()
            {
                global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
                global::java.util.Iterator iterator = runs.iterator();
                for (; ; )
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }

                    net.obteren.format.drawingml.text.RichTextBody.RichRun richRun = (RichTextBody.RichRun)iterator.next();
                    stringBuilder.append(richRun.getText());
                }
                return stringBuilder.toString();
            }

            public virtual net.obteren.format.drawingml.shape.TextRunProperties getDefaultProperties()
            {
                return paragraphProperties.defaultProperties;
            }

            public RichParagraph()
            {
                runs = new global::java.util.ArrayList();
                paragraphProperties = new net.obteren.format.drawingml.text.RichTextBody.RichParagraphProperties();
            }
        }

        // Wraps the "defRPr" element, the run properties that runs in the paragraph inherit; it is
        // never null on a new instance.
        public class RichParagraphProperties : java.lang.Object
        {
            [javax.xml.bind.annotation.XmlElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlElement;", "name", "defRPr" })]
            public net.obteren.format.drawingml.shape.TextRunProperties defaultProperties;

            public RichParagraphProperties()
            {
                defaultProperties = new net.obteren.format.drawingml.shape.TextRunProperties();
            }
        }

        public class RichRun : java.lang.Object
        {
            [javax.xml.bind.annotation.XmlElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlElement;", "name", "rPr" })]
            public net.obteren.format.drawingml.shape.TextRunProperties.CharProperties charProperties;
            [javax.xml.bind.annotation.XmlElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlElement;", "name", "t" })]
            private string text;
            /// <summary>
            /// Not mapped to XML; it is set from the enclosing paragraph after unmarshalling.
            /// </summary>
            [javax.xml.bind.annotation.XmlTransientAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlTransient;" })]
            private net.obteren.format.drawingml.shape.TextRunProperties defaultProperties;

            /// <summary>
            /// For example, "Total" gives "TOTAL" for both SMALL and ALL; with NONE it is returned
            /// unchanged.
            /// </summary>
            public virtual string getText()
            {
                net.obteren.format.drawingml.shape.TextRunProperties.TextCapsType capsType = getCapsType();
                if (capsType == net.obteren.format.drawingml.shape.TextRunProperties.TextCapsType.SMALL)
                {
                    return global::java.lang.String.instancehelper_toUpperCase(this.text);
                }
                if (capsType == net.obteren.format.drawingml.shape.TextRunProperties.TextCapsType.ALL)
                {
                    return global::java.lang.String.instancehelper_toUpperCase(this.text);
                }
                return this.text;
            }

            public virtual net.obteren.format.drawingml.shape.TextRunProperties getDefaultProperties()
            {
                return defaultProperties;
            }

            public static net.obteren.format.drawingml.text.RichTextBody.RichRun createWithText(string text)
            {
                net.obteren.format.drawingml.text.RichTextBody.RichRun richRun = new net.obteren.format.drawingml.text.RichTextBody.RichRun();
                richRun.text = text;
                return richRun;
            }

            /// <summary>
            /// The run's own setting wins unless it is NONE, so an explicit NONE on a run does not
            /// override the paragraph default. With no paragraph link the result is NONE.
            /// </summary>
            public virtual net.obteren.format.drawingml.shape.TextRunProperties.TextCapsType getCapsType()
            {
                if (charProperties != null && charProperties.getCapsType() != net.obteren.format.drawingml.shape.TextRunProperties.TextCapsType.NONE)
                {
                    return charProperties.getCapsType();
                }
                if (defaultProperties != null)
                {
                    return defaultProperties.getCapsType();
                }
                return global::net.obteren.format.drawingml.shape.TextRunProperties.TextCapsType.NONE;
            }

            public RichRun()
            {
            }

            /// <summary>
            /// JAXB calls this after it fills in a run, passing the enclosing object. It stores the
            /// paragraph's default properties object as it stands at that moment; if the
            /// paragraph's properties are replaced later, the run still points to the old object.
            /// </summary>
            public virtual void afterUnmarshal(javax.xml.bind.Unmarshaller u, object parent)
            {
                if (parent is net.obteren.format.drawingml.text.RichTextBody.RichParagraph)
                {
                    net.obteren.format.drawingml.text.RichTextBody.RichParagraph richParagraph = (RichTextBody.RichParagraph)parent;
                    this.defaultProperties = richParagraph.getDefaultProperties();
                }
            }
        }
    }
}
