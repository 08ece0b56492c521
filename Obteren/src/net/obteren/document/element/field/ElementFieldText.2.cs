/*
 * Text field storing a text value and a format string; the copy constructor copies both, and the
 * subject and title fields inherit them for their own duplicates.
 */
using System;

namespace net.obteren.document.element.field
{
    [Serializable]
    public class ElementFieldText : net.obteren.document.element.field.ElementField
	{
		public ElementFieldText(net.obteren.document.element.field.ElementFieldText src, int copyMode) : base((net.obteren.document.element.field.ElementField)src, copyMode)
		{
			text = src.text;
			this.format = src.format;
		}
		
		public virtual net.obteren.document.element.field.ElementFieldText duplicate(int copyProps, int copyBody)
		{
			// Copying requires copyBody to be 0; any other body copy mode fails the assertion
			// before a copy is made.
			net.obteren.util.AssertException._assert(copyBody == 0);
			return new net.obteren.document.element.field.ElementFieldText(this, copyBody);
		}
		
		public virtual string getText()
		{
			return text;
		}
		
		public virtual string getFormat()
		{
			return this.format;
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}
		protected ElementFieldText(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
		{
		}

	}

}
