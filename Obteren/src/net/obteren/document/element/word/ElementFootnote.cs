/*
 * Represents a footnote, made of an integer id, a nullable Integer type code, a marker string, a
 * claimed flag and a ListBody of children. getDocxType and setDocxType convert between the codes 1
 * to 4 and their text names, and call TRAP.trap() when a value is missing or unmatched. The id
 * constructor sets code 3 and a marker taken from the id, while the fields constructor sets only
 * id, type and the body. createElementEnd produces the matching end element that points back to
 * this footnote.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using java.lang;
using net.obteren.env;

namespace net.obteren.document.element.word
{
    [Serializable]
    [Implements(new string[] { "net.obteren.document.IElementBody" })]
    public partial class ElementFootnote : net.obteren.document.element.Element, net.obteren.document.IElementBody
    {
        // Children of the footnote, owned by this element.
        internal global::net.obteren.document.ListBody body;
        // The footnote number; the marker is taken from it only by the id constructor.
        internal int id;
        // Code 1 to 4 read by getDocxType; null or any other value is reported as "normal" after
        // TRAP.trap().
        internal global::java.lang.Integer type;
        // The reference mark text, and whether a reference has claimed this footnote.
        internal string marker;
        internal bool claimed;

        public virtual bool isClaimed()
        {
            return claimed;
        }

        public virtual void setClaimed(bool claimed)
        {
            this.claimed = claimed;
        }

        public virtual int getId()
        {
            return id;
        }

        [LineNumberTable(81)]
        public virtual net.obteren.document.element.word.ElementFootnote duplicate(int copyProps, int copyBody)
        {
            // copyProps is ignored; copyBody is used as the copy mode.
            return new net.obteren.document.element.word.ElementFootnote(this, copyBody);
        }

        public virtual void setId(int id)
        {
            this.id = id;
        }

        public virtual net.obteren.document.ListBody getElementBody()
        {
            return body;
        }

        [LineNumberTable(new byte[]
        {
            15, 105, 108, 108, 115,
            108
        })]
        public ElementFootnote(
            net.obteren.document.element.word.ElementFootnote src,
            int copyMode) : base(src)
        {
            id = src.id;
            type = src.type;
            body = net.obteren.document.element.Element.copyBody(this, src.body, copyMode);
            // claimed is not copied, so a copy starts unclaimed.
            marker = src.marker;
        }

        [LineNumberTable(new byte[]
        {
            2, 104, 103, 108,
            108, 108
        })]
        public ElementFootnote(int id)
        {
            this.id = id;
            // Code 3 maps to "normal" in getDocxType.
            type = Integer.valueOf(3);
            body = new net.obteren.document.ListBody(this);
            // For example, id 12 gives the marker "12"; setId later leaves the marker unchanged.
            marker = Integer.toString(id);
        }

        public virtual string getMarker()
        {
            return marker;
        }

        public virtual void setMarker(string marker)
        {
            this.marker = marker;
        }

        public virtual Integer getFootnoteType()
        {
            return type;
        }

        public virtual void setType(Integer type)
        {
            this.type = type;
        }

        [LineNumberTable(new byte[]
        {
            97, 104, 159, 5, 134,
            134, 134, 134, 101
        })]
        public virtual string getDocxType()
        {
            // Codes 1 to 4 each map to one name; for example, code 2 returns
            // "continuationSeparator".
            if (type != null)
            {
                switch (type.intValue())
                {
                    case 1:
                        return "continuationNotice";
                    case 2:
                        return "continuationSeparator";
                    case 3:
                        return "normal";
                    case 4:
                        return "separator";
                }
            }

            // Reached for a null type or an unknown code, such as 0 or 5, which are then reported
            // as "normal".
            TRAP.trap();
            return "normal";
        }

        [LineNumberTable(new byte[]
        {
            113, 107, 97, 109, 110,
            109, 110, 109, 110, 109,
            110, 103
        })]
        public virtual void setDocxType(string _type)
        {
            // Null or empty input leaves type unchanged and skips TRAP.trap().
            if (_type == null || _type.Length == 0)
                return;
            // string.Equals is ordinal and case-sensitive; an unknown name reaches TRAP.trap() and
            // leaves type unchanged.
            if (_type.Equals("normal"))
                type = Integer.valueOf(3);
            else if (_type.Equals("continuationNotice"))
                type = Integer.valueOf(1);
            else if (_type.Equals("continuationSeparator"))
                type = Integer.valueOf(2);
            else if (_type.Equals("separator"))
                type = Integer.valueOf(4);
            else
                TRAP.trap();
        }

        public override string queryableName()
        {
            return "footnote";
        }

        public override int getType()
        {
            return TYPE_FOOTNOTE;
        }

        [LineNumberTable(205)]
        public virtual net.obteren.document.element.Element createElementEnd()
        {
            // The end element refers back to this footnote.
            return new
                net.obteren.document.element.word.ElementFootnoteEnd(this);
        }

        public virtual bool isDynamic()
        {
            return false;
        }

        [LineNumberTable(new byte[]
        {
            160, 104, 105, 121,
            148, 108
        })]
        public ElementFootnote(net.obteren.document.atweb.ElementFootnoteFields fields) : base(
            fields)
        {
            // fields.id is a nullable Integer that is unboxed only when present; otherwise id
            // stays 0.
            if (fields.id != null)
                id = fields.id.intValue();
            // Without a type in fields, type stays null and getDocxType reports "normal" after
            // TRAP.trap().
            if (fields.type != null)
                type = fields.type;
            // The body starts empty, and marker is not set by this constructor, so it stays null.
            body = new net.obteren.document.ListBody(this);
        }

        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(22)]
        public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Returns duplicate's result typed as Element.
            return duplicate(i1, i2);
        }

        [HideFromJava]
        protected ElementFootnote(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) :
            base(a, b)
        {
        }
    }
}
