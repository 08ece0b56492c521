/*
 * Marks the end of an alternate-content block and points back to the ElementAlternateContent that
 * opened it, which getStartElement returns. Copies made by the copy constructor or by duplicate
 * share that same start element. Equality checks only the kind of element, so any two such end
 * markers compare equal.
 */
namespace net.obteren.document.element.word {
    [System.Serializable]
    public class ElementAlternateContentEnd : net.obteren.document.element.ElementPsuedoEnd {
        /// <summary>
        /// The start element this marker closes. It is set by the constructors and shared, not
        /// duplicated, when the marker is copied.
        /// </summary>
        internal net.obteren.document.element.word.ElementAlternateContent content;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 173, 104, 103})]
        public ElementAlternateContentEnd(net.obteren.document.element.word.ElementAlternateContent content) {
            ElementAlternateContentEnd alternateContentEnd = this;
            this.content = content;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {159, 183, 105, 108})]
        public ElementAlternateContentEnd(net.obteren.document.element.word.ElementAlternateContentEnd src) : base(src) {
            ElementAlternateContentEnd alternateContentEnd = this;
            this.content = src.content;
        }

        /// <summary>
        /// copyProps and copyBody are ignored. The copy points at the same start element as this
        /// one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(54)]
        public override net.obteren.document.element.Element duplicate(int copyProps, int copyBody) {
            return new net.obteren.document.element.word.ElementAlternateContentEnd(this);
        }

        public override net.obteren.document.element.Element getStartElement() {
            return this.content;
        }

        /// <summary>
        /// Any two end markers are equal whatever their content, and the is test also accepts
        /// subclasses.
        /// </summary>
        [IKVM.Attributes.LineNumberTableAttribute(77)]
        public override bool equals(object obj) {
            return obj is net.obteren.document.element.word.ElementAlternateContentEnd;
        }

        public override int getType() {
            return TYPE_ALTERNATE_CONTENT_END;
        }

        public override string toString() {
            return "alternateContentEnd";
        }

        /// <summary>
        /// Passes straight to the base deserialization constructor and assigns nothing itself.
        /// </summary>
        [IKVM.Attributes.HideFromJavaAttribute]
        protected ElementAlternateContentEnd(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
        }
    }
}
