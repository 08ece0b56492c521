/*
 * Marks the end of a content control in an element list and refers back to the control that opened
 * it. getStartElement and getControl both return that control. isMatch pairs an end with a start
 * by object identity, and a duplicate points to the same start control rather than to a copy.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.document.element.content_control
{
    [Serializable]
    public partial class ElementContentControlEnd : net.obteren.document.element.ElementPsuedoEnd
    {
        /// <summary>
        /// The start control this end belongs to; within this class only the constructor assigns
        /// it.
        /// </summary>
        internal net.obteren.document.element.content_control.ElementContentControl control;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 173, 104, 103
        })]
        public ElementContentControlEnd(net.obteren.document.element.content_control.ElementContentControl control)
        {

            this.control = control;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(44)]
        public virtual net.obteren.document.element.content_control.ElementContentControlEnd duplicate(int copyProps, int copyBody)
        {
            // copyProps and copyBody are ignored, and the new end shares the same control
            // reference.
            return new net.obteren.document.element.content_control.ElementContentControlEnd(this.control);
        }

        [global::IKVM.Attributes.LineNumberTable(58)]
        public override bool equals(object obj)
        {
            // Equality is by type alone, so any two ElementContentControlEnd objects are equal
            // even when they close different controls. isMatch is the test that tells them apart.
            return obj is net.obteren.document.element.content_control.ElementContentControlEnd;
        }

        public virtual net.obteren.document.element.content_control.ElementContentControl getControl()
        {
            return this.control;
        }

        public override net.obteren.document.element.Element getStartElement()
        {
            return this.control;
        }

        public virtual bool isMatch(net.obteren.document.element.content_control.ElementContentControl ctrlStart)
        {
            // This is a reference comparison, so a duplicated start control does not match an end
            // that points to the original.
            return ctrlStart == control;
        }

        public override int getType()
        {
            return TYPE_CONTENT_CONTROL_END;
        }

        public override string toString()
        {
            return "ElementContentControlEnd";
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic), global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never), global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            22
        })]
        public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int copyProps, int copyBody)
        {
            return this.duplicate(copyProps, copyBody);
        }

        [global::IKVM.Attributes.HideFromJava]
        protected ElementContentControlEnd(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
