/*
 * Maps a "txPr" element: body properties plus a single paragraph. The paragraph's default run
 * properties serve as the text formatting. The getter and setter reach through that paragraph's
 * properties, and the constructor builds both objects so they work on a new instance.
 */
namespace net.obteren.format.drawingml.text
{
    [javax.xml.bind.annotation.XmlRootElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlRootElement;", "name", "txPr" })]
    public class TextProperties : net.obteren.document.xml.BaseXmlProperty
    {
        [javax.xml.bind.annotation.XmlElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlElement;", "name", "bodyPr" })]
        internal net.obteren.format.drawingml.text.BodyProperties bodyProperties;
        [javax.xml.bind.annotation.XmlElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlElement;", "name", "p" })]
        internal net.obteren.format.drawingml.text.RichTextBody.RichParagraph paragraph;

        public virtual net.obteren.format.drawingml.shape.TextRunProperties getRunProperties()
        {
            return paragraph.paragraphProperties.defaultProperties;
        }

        public virtual net.obteren.format.drawingml.text.BodyProperties getBodyProperties()
        {
            return bodyProperties;
        }

        public TextProperties()
        {
            bodyProperties = new net.obteren.format.drawingml.text.BodyProperties();
            paragraph = new net.obteren.format.drawingml.text.RichTextBody.RichParagraph();
        }

        // Replaces the paragraph's "defRPr" object by reference, so the caller's object is the one
        // that later gets serialized and changed.
        public virtual void setRunProperties(net.obteren.format.drawingml.shape.TextRunProperties properties)
        {
            paragraph.paragraphProperties.defaultProperties = properties;
        }
    }
}
