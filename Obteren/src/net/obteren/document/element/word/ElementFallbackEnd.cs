/*
 * Closes an ElementFallback in the element sequence and keeps a reference to it for
 * getStartElement. The copy constructor and duplicate share that reference, and the fields
 * constructor takes the fallback from fields when one is present. Equality tests only the runtime
 * type, and toString always returns "fallbackEnd".
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;

namespace net.obteren.document.element.word
{
    [Serializable]
    public partial class ElementFallbackEnd : net.obteren.document.element.ElementPsuedoEnd
    {
        /// <summary>
        /// The fallback this end closes; it is null when built from fields that carry no fallback.
        /// </summary>
        internal net.obteren.document.element.word.ElementFallback fallback;

        [LineNumberTable(new byte[]
        {
            159, 173, 104,
            103
        })]
        public ElementFallbackEnd(net.obteren.document.element.word.ElementFallback fallback)
        {
            this.fallback = fallback;
        }

        [LineNumberTable(new byte[]
        {
            159, 183, 105,
            108
        })]
        public ElementFallbackEnd(net.obteren.document.element.word.ElementFallbackEnd src) : base(src)
        {
            // The copy shares the source's fallback instead of creating a new one.
            fallback = src.fallback;
        }

        [LineNumberTable(54)]
        public virtual net.obteren.document.element.word.ElementFallbackEnd duplicate(int copyProps, int copyBody)
        {
            // copyProps and copyBody are both ignored.
            return new net.obteren.document.element.word.ElementFallbackEnd(this);
        }

        public override net.obteren.document.element.Element getStartElement()
        {
            return fallback;
        }

        [LineNumberTable(77)]
        public override bool equals(object obj)
        {
            // The fallback is never compared, so ends of different fallbacks are equal.
            return obj is net.obteren.document.element.word.ElementFallbackEnd;
        }

        public override int getType()
        {
            return TYPE_FALLBACK_END;
        }

        public override string toString()
        {
            return "fallbackEnd";
        }

        [LineNumberTable(new byte[]
        {
            49, 105, 116
        })]
        public ElementFallbackEnd(net.obteren.document.atweb.ElementFallbackEndFields fields) : base(
            fields)
        {
            // A null fallback in fields leaves the reference at its default of null.
            if (fields.fallback != null)
                fallback = fields.fallback;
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
        protected ElementFallbackEnd(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) :
            base(a, b)
        {
        }
    }
}
