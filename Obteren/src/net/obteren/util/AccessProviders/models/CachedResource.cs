/*
 * Holds one cached resource as a plain data record whose public fields map to XML elements and
 * JSON properties with the same capitalized names, and which supports Java serialization.
 */
namespace net.obteren.util.AccessProviders.models
{
    /// <summary>
    /// The root element is named CachedResource, and field access makes JAXB read and write the
    /// public fields directly rather than through getters or setters.
    /// </summary>
    [javax.xml.bind.annotation.XmlRootElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlRootElement;", "name", "CachedResource" })]
    [System.Serializable]
    [javax.xml.bind.annotation.XmlAccessorTypeAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlAccessorType;", "value", new object[] { (byte)101, "Ljavax/xml/bind/annotation/XmlAccessType, IKVM/OpenJDK/XML/Bind, Version=8/5/0/2, Culture=neutral, PublicKeyToken=00d957d768bec828;", "FIELD" } })]
    [IKVM.Attributes.NonNestedInnerClassAttribute("com.fasterxml.jackson.databind.PropertyNamingStrategy$UpperCamelCaseStrategy")]
    [IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Lcom/fasterxml/jackson/databind/annotation/JsonNaming;", "value", new object[] { (byte)99, "Lcom/fasterxml/jackson/databind/PropertyNamingStrategy$UpperCamelCaseStrategy;" } })]
    [IKVM.Attributes.ImplementsAttribute(new string[] { "java.io.Serializable" })]
    public class CachedResource : java.lang.Object, java.io.Serializable.__Interface
    {
        // Nothing is initialized here, so every field stays null until a deserializer or caller
        // assigns it.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(41)]
        public CachedResource() // line 41
        {
        }

        // Element names equal the field names, and upper-camel-case naming leaves these already
        // capitalized names unchanged in JSON.
        [javax.xml.bind.annotation.XmlElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlElement;", "name", "ResourceID" })]
        public string ResourceID;

        [javax.xml.bind.annotation.XmlElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlElement;", "name", "ConnectionString" })]
        public string ConnectionString;

        // JAXB writes a byte array as base64 text in XML.
        [javax.xml.bind.annotation.XmlElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlElement;", "name", "Data" })]
        public byte[] Data;

        [javax.xml.bind.annotation.XmlElementAttribute(new object[] { (byte)64, "Ljavax/xml/bind/annotation/XmlElement;", "name", "FileType" })]
        public string FileType;
    }
}
