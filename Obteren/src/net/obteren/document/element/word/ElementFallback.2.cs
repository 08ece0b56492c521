/*
 * Holds the fallback branch of alternate content: a body of child elements, an xml string, and a
 * map from id strings to ElementChoice.Relationship entries. It mirrors ElementChoice but has no
 * requirement token. addId fills the map and getAllIds returns that same map. duplicate goes
 * through the copy constructor, which copies the body with the caller's mode and copies the map
 * into a new HashMap.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;

namespace net.obteren.document.element.word
{
    [Serializable]
    [Implements(new string[] { "net.obteren.document.IElementBody" })]
    public partial class ElementFallback : net.obteren.document.element.Element, net.obteren.document.IElementBody
    {
        [LineNumberTable(new byte[]
        {
            159, 170, 104,
            108, 107, 107
        })]
        public ElementFallback()
        {
            // Empty xml and an empty map let getXml, addId and getAllIds work on a freshly built
            // fallback.
            body = new net.obteren.document.element.ListBody((net.obteren.document.element.Element) this);
            this.xml = "";
            mapIds = new java.util.HashMap();
        }

        [LineNumberTable(new byte[]
        {
            159, 182, 105,
            115, 108, 113
        })]
        public ElementFallback(
            net.obteren.document.element.word.ElementFallback src,
            int copyMode) : base((net.obteren.document.element.Element) src)
        {
            body = net.obteren.document.element.Element.copyBody((net.obteren.document.element.Element) this, src.body, copyMode);
            this.xml = src.xml;
            // The copy gets its own map, so ids added later stay separate, but the Relationship
            // objects are shared with src.
            mapIds = new java.util.HashMap(src.mapIds);
        }

        [LineNumberTable(55)]
        public virtual net.obteren.document.element.word.ElementFallback duplicate(int copyProps, int copyBody)
        {
            return new net.obteren.document.element.word.ElementFallback(this, copyBody);
        }

        [LineNumberTable(64)]
        public virtual net.obteren.document.element.Element createElementEnd()
        {
            return (net.obteren.document.element.Element) new
                net.obteren.document.element.word.ElementFallbackEnd(this);
        }

        public override int getType()
        {
            return 43;
        }

        public virtual string getXml()
        {
            return xml;
        }

        public virtual void setXml(string xml)
        {
            this.xml = xml;
        }

        public virtual net.obteren.document.element.ListBody getElementBody()
        {
            return body;
        }

        public virtual bool isDynamic()
        {
            return false;
        }

        [LineNumberTable(new byte[] { 58, 110 })]
        public virtual void addId(
            string id,net.obteren.document.element.word.ElementChoice.Relationship rel)
        {
            // An id that is already present is overwritten by the new relationship.
            mapIds.put(id, rel);
        }

        [Signature("()Ljava/util/Map<Ljava/lang/String;Lnet/obteren/document/element/word/ElementChoice$Relationship;>;")]
        public virtual java.util.Map getAllIds()
        {
            return mapIds;
        }

        public override string queryableName()
        {
            return "fallback";
        }

        [LineNumberTable(new byte[]
        {
            71, 105, 148, 108
        })]
        public ElementFallback(net.obteren.document.atweb.ElementFallbackFields fields) : base(
            (net.obteren.document.atweb.ElementFields) fields)
        {
            // Only xml is read from fields, and only when it is not null; the body starts empty.
            if (fields.xml != null)
                xml = fields.xml;
            body = new net.obteren.document.element.ListBody((net.obteren.document.element.Element) this);
        }

        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(22)]
        public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Forwards to duplicate, so a copy made through an Element reference keeps the
            // fallback type.
            return (net.obteren.document.element.Element) duplicate(i1, i2);
        }

        [HideFromJava]
        protected ElementFallback(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) :
            base(a, b)
        {
        }
    }
}
