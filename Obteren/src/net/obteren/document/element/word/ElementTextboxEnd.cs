/*
 * End marker for a textbox in the element stream. It holds a reference to its starting
 * ElementTextbox, reports TYPE_TEXTBOX_END and returns that textbox from getStartElement, so code
 * that reaches the end can get back to the box.
 */
using System;
using System.Runtime.Serialization;

namespace net.obteren.document.element.word {
	[Serializable]
	public partial class ElementTextboxEnd : ElementPsuedoEnd {
		internal ElementTextbox textbox;


		public ElementTextboxEnd(ElementTextbox textbox) {
			this.textbox = textbox;
		}

		public ElementTextboxEnd(ElementTextboxEnd src) : base(src) {
			textbox = src.textbox;
		}

		public virtual ElementTextboxEnd duplicate(int copyProps, int copyBody) {
			return new ElementTextboxEnd(this);
		}

		public override bool equals(object obj) {
			// Equality ignores which textbox is referenced.
			return (obj is ElementTextboxEnd);
		}

		public virtual ElementTextbox getTextbox() {
			return textbox;
		}

		public override Element getStartElement() {
			return textbox;
		}

		public override int getType() {
			return TYPE_TEXTBOX_END;
		}

		public override string toString() {
			return "textBoxEnd";
		}

		/// <summary>
		/// Takes the textbox from the fields only when they carry one; otherwise this constructor
		/// leaves textbox unassigned.
		/// </summary>
		public ElementTextboxEnd(net.obteren.document.atweb.ElementTextboxEndFields fields) : base(fields) {
			if (fields.textbox != null) {
				textbox = fields.textbox;
			}
		}

		/// <summary>
		/// Forwards both arguments to duplicate.
		/// </summary>
		public override Element __nc300ce21ddeb9bdf232e1829(int i1,int i2) { return duplicate(i1,i2); }
		protected ElementTextboxEnd(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
