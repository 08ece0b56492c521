/*
 * Closes an ElementChoice in the element sequence and keeps a reference to that choice for
 * getStartElement. The copy constructor and duplicate share that reference, and the fields
 * constructor takes the choice from fields when it is present. Equality tests only the runtime
 * type, and toString always returns "choiceEnd".
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;

namespace net.obteren.document.element.word
{
    [Serializable]
    public partial class ElementChoiceEnd : net.obteren.document.element.ElementPsuedoEnd
    {
        /// <summary>
        /// The choice this end closes; it is null when built from fields that carry no choice.
        /// </summary>
        internal net.obteren.document.element.word.ElementChoice choice;

        [LineNumberTable(new byte[]
        {
            159, 173, 104,
            103
        })]
        public ElementChoiceEnd(net.obteren.document.element.word.ElementChoice choice)
        {
            this.choice = choice;
        }

        [LineNumberTable(new byte[]
        {
            159, 183, 105,
            108
        })]
        public ElementChoiceEnd(net.obteren.document.element.word.ElementChoiceEnd src) : base(src)
        {
            // The copy shares the source's choice instead of creating a new one.
            choice = src.choice;
        }

        [LineNumberTable(54)]
        public virtual net.obteren.document.element.word.ElementChoiceEnd duplicate(int copyProps, int copyBody)
        {
            // copyProps and copyBody are both ignored.
            return new net.obteren.document.element.word.ElementChoiceEnd(this);
        }

        public override net.obteren.document.element.Element getStartElement()
        {
            return choice;
        }

        [LineNumberTable(77)]
        public override bool equals(object obj)
        {
            // The choice is never compared, so ends of different choices are equal.
            return obj is net.obteren.document.element.word.ElementChoiceEnd;
        }

        public override int getType()
        {
            return TYPE_CHOICE_END;
        }

        public override string toString()
        {
            return "choiceEnd";
        }

        [LineNumberTable(new byte[]
        {
            49, 105, 116
        })]
        public ElementChoiceEnd(net.obteren.document.atweb.ElementChoiceEndFields fields) : base(
            fields)
        {
            // A null choice in fields leaves the reference at its default of null.
            if (fields.choice != null)
                choice = fields.choice;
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
        protected ElementChoiceEnd(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(
            a, b)
        {
        }
    }
}
