/*
 * Holds one choice branch of alternate content: a body of child elements, the requirement token in
 * choiceRequires, an xml string, and a map from id strings to Relationship entries. addId fills
 * that map, and getAllIds hands out the same map, so callers see and can change the live entries.
 * isRecognizedChoice tests the requirement token against two fixed values. Copies made through
 * duplicate or the copy constructor get a new body from copyBody and a new map that holds the same
 * Relationship objects. Relationship records a target's type, target, mode and image index.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;

namespace net.obteren.document.element.word
{
    [Serializable]
    [Implements(new string[] { "net.obteren.document.IElementBody" })]
    public partial class ElementChoice : net.obteren.document.element.Element, net.obteren.document.IElementBody
    {
        // Defaults are empty strings and an empty map, so the getters and addId work before
        // anything is set. An empty choiceRequires does not count as a recognized choice.
        [LineNumberTable(new byte[]
        {
            159, 173, 104,
            107, 108, 107, 107
        })]
        public ElementChoice()
        {
            choiceRequires = "";
            body = new net.obteren.document.element.ListBody((net.obteren.document.element.Element) this);
            this.xml = "";
            mapIds = new java.util.HashMap();
        }

        [LineNumberTable(new byte[] { 159, 186, 105, 115, 108, 108, 113 })]
        public ElementChoice(
            net.obteren.document.element.word.ElementChoice src,
            int copyMode) : base((net.obteren.document.element.Element) src)
        {
            body = net.obteren.document.element.Element.copyBody((net.obteren.document.element.Element) this, src.body, copyMode);
            choiceRequires = src.choiceRequires;
            this.xml = src.xml;
            // A new HashMap keeps ids added to the copy out of the source, though both maps point
            // at the same Relationship objects.
            mapIds = new java.util.HashMap(src.mapIds);
        }

        [LineNumberTable(60)]
        public virtual net.obteren.document.element.word.ElementChoice duplicate(int copyProps, int copyBody)
        {
            return new net.obteren.document.element.word.ElementChoice(this, copyBody);
        }

        [LineNumberTable(69)]
        public virtual net.obteren.document.element.Element createElementEnd()
        {
            return (net.obteren.document.element.Element) new
                net.obteren.document.element.word.ElementChoiceEnd((net.obteren.document.element.word.ElementChoice) this);
        }

        [LineNumberTable(new byte[] { 23, 110 })]
        public virtual void addId(
            string id,net.obteren.document.element.word.ElementChoice.Relationship relationship)
        {
            // put replaces any Relationship already stored under the same id, so a duplicate id
            // keeps only the last one.
            mapIds.put(id, relationship);
        }

        [Signature("()Ljava/util/Map<Ljava/lang/String;Lnet/obteren/document/element/word/ElementChoice$Relationship;>;")]
        public virtual java.util.Map getAllIds()
        {
            return mapIds;
        }

        public virtual string getChoiceRequires()
        {
            return choiceRequires;
        }

        public virtual void setChoiceRequires(string choiceRequires)
        {
            this.choiceRequires = choiceRequires;
        }

        [LineNumberTable(141)]
        public virtual bool isRecognizedChoice()
        {
            // The comparison is exact and case-sensitive. Because the literal is the receiver, a
            // null choiceRequires yields false instead of throwing.
            return "wpg".Equals(choiceRequires) || "wps".Equals(choiceRequires);
        }

        public override int getType()
        {
            return 41;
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

        public override string queryableName()
        {
            return "choice";
        }

        [LineNumberTable(new byte[]
        {
            160, 74, 105, 116,
            116, 148, 108
        })]
        public ElementChoice(net.obteren.document.atweb.ElementChoiceFields fields) : base(
            (net.obteren.document.atweb.ElementFields) fields)
        {
            // Each value is taken from fields only when it is not null. mapIds then refers to the
            // very map held by fields, and the body always starts empty whatever fields contains.
            if (fields.choiceRequires != null)
                choiceRequires = fields.choiceRequires;
            if (fields.xml != null)
                xml = fields.xml;
            if (fields.mapIds != null)
                mapIds = fields.mapIds;
            body = new net.obteren.document.element.ListBody((net.obteren.document.element.Element) this);
        }

        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(24)]
        public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Forwards to duplicate, so copying through an Element reference yields an
            // ElementChoice.
            return (net.obteren.document.element.Element) duplicate(i1, i2);
        }

        [HideFromJava]
        protected ElementChoice(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) :
            base(a, b)
        {
        }

        public partial class Relationship : java.lang.Object
        {
            public virtual string getType() => type;

            public virtual string getTarget() => target;

            public virtual string getTargetMode() => mode;

            public virtual int getImageIndex() => imageIndex;

            /// <summary>
            /// Two-argument relationships are marked External with imageIndex -1. The
            /// three-argument constructor is the only way to set an index, and it marks the target
            /// Internal.
            /// </summary>
            [LineNumberTable(new byte[] { 53, 136, 103, 103, 107, 103 })]
            public Relationship(string type, string target)
            {
                this.type = type;
                this.target = target;
                mode = "External";
                imageIndex = -1;
            }

            [LineNumberTable(new byte[] { 61, 136, 103, 103, 107, 103 })]
            public Relationship(string type, string target, int imageIndex)
            {
                this.type = type;
                this.target = target;
                mode = "Internal";
                this.imageIndex = imageIndex;
            }
        }
    }
}
