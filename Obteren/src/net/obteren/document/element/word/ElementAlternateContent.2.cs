/*
 * Models an alternate-content element whose body is laid out with a choice at index 0 and a
 * fallback at index 1. addChoice and addFallback append new children to that body. getChoice and
 * getFallback read those children back by position, and when the body is empty or short they call
 * TRAP.trap() and create the missing child, so the caller gets an element of the type it asked
 * for. createElementEnd builds the matching end marker, and duplicate copies the element through
 * the copy constructor using the caller's body copy mode.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using net.obteren.env;

namespace net.obteren.document.element.word
{
    [Serializable]
    [Implements(new string[] { "net.obteren.document.IElementBody" })]
    public partial class ElementAlternateContent : net.obteren.document.element.Element, net.obteren.document.IElementBody
    {
        // Base copies the shared element state from src, and Element.copyBody then rebuilds the
        // body with this element as its new owner, so copyMode decides how src's children are
        // carried over.
        [LineNumberTable(new byte[]
        {
            159, 190, 105, 115
        })]
        public ElementAlternateContent(
            net.obteren.document.element.word.ElementAlternateContent src,
            int copyMode) : base((net.obteren.document.element.Element) src)
        {
            body = net.obteren.document.element.Element.copyBody((net.obteren.document.element.Element) this, src.body, copyMode);
        }

        // The choice is appended rather than inserted, so it lands at index 0 only when the body
        // is empty; on a filled body it goes after any existing fallback.
        [LineNumberTable(new byte[]
        {
            36, 102, 109
        })]
        public virtual net.obteren.document.element.word.ElementChoice addChoice()
        {
            net.obteren.document.element.word.ElementChoice elementChoice = new net.obteren.document.element.word.ElementChoice();
            body.add((net.obteren.document.element.Element) elementChoice);
            return elementChoice;
        }

        [LineNumberTable(new byte[]
        {
            46, 102, 109
        })]
        public virtual net.obteren.document.element.word.ElementFallback addFallback()
        {
            net.obteren.document.element.word.ElementFallback elementFallback = new net.obteren.document.element.word.ElementFallback();
            body.add((net.obteren.document.element.Element) elementFallback);
            return elementFallback;
        }

        [LineNumberTable(61)]
        public virtual net.obteren.document.element.word.ElementAlternateContent duplicate
            (int copyProps, int copyBody)
        {
            return new net.obteren.document.element.word.ElementAlternateContent(this, copyBody);
        }

        // Starts with an empty ListBody owned by this element, so getChoice and getFallback create
        // the children on first use.
        [LineNumberTable(new byte[]
        {
            159, 180, 104,
            108
        })]
        public ElementAlternateContent()
        {
            body = new net.obteren.document.element.ListBody((net.obteren.document.element.Element) this);
        }

        [LineNumberTable(70)]
        public virtual net.obteren.document.element.Element createElementEnd()
        {
            return (net.obteren.document.element.Element) new
                net.obteren.document.element.word.ElementAlternateContentEnd(this);
        }

        public override int getType()
        {
            return 39;
        }

        [LineNumberTable(new byte[]
        {
            56, 109, 101, 137
        })]
        public virtual net.obteren.document.element.word.ElementChoice getChoice()
        {
            // An empty body gets a fresh choice, which is returned. Otherwise the first child is
            // cast, and that cast throws if the first entry is not an ElementChoice.
            if (body.size() == 0)
            {
                TRAP.trap();
                return addChoice();
            }

            return (net.obteren.document.element.word.ElementChoice) body.getFirst();
        }

        [LineNumberTable(new byte[]
        {
            68, 109, 101, 135,
            110, 101, 137
        })]
        public virtual net.obteren.document.element.word.ElementFallback getFallback()
        {
            // Traced through: an empty body first gets a choice (size 1) and falls through to
            // addFallback, which appends at index 1 and returns the new fallback. A body holding a
            // choice and a fallback has size 2, so get(1) is returned directly.
            if (body.size() == 0)
            {
                TRAP.trap();
                addChoice();
            }

            // Any size other than 1 reads index 1, so the cast throws when that child is not an
            // ElementFallback.
            if (body.size() != 1)
            {
                return (net.obteren.document.element.word.ElementFallback) body.get(1);
            }

            TRAP.trap();
            return addFallback();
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
            return "altcontents";
        }

        [LineNumberTable(new byte[]
        {
            101, 137, 108
        })]
        public ElementAlternateContent(net.obteren.document.atweb.ElementAlternateContentFields fields) : base(
            (net.obteren.document.atweb.ElementFields) fields)
        {
            body = new net.obteren.document.element.ListBody((net.obteren.document.element.Element) this);
        }

        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(31)]
        public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
        {
            // Forwards to duplicate, so a copy made through an Element reference keeps the
            // alternate-content type.
            return (net.obteren.document.element.Element) duplicate(i1, i2);
        }

        [HideFromJava]
        protected ElementAlternateContent(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
        {
        }
    }
}
