/*
 * The same rich-text structure as `RichTextBody`, mapped under the root element name "txBody".
 */
namespace net.obteren.format.drawingml.text
{
    [javax.xml.bind.annotation.XmlRootElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlRootElement;", "name", "txBody" })]
    public class TextBody : net.obteren.format.drawingml.text.RichTextBody
    {
        public TextBody()
        {
        }
    }
}
