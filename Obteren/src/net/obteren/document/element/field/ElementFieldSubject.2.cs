/*
 * Subject field that reuses the plain text field's stored text and format unchanged, adding only
 * copies that keep the subject type.
 */
using System;

namespace net.obteren.document.element.field
{
    [Serializable]
    public class ElementFieldSubject : net.obteren.document.element.field.ElementFieldText
	{
		public ElementFieldSubject(net.obteren.document.element.field.ElementFieldSubject src, int copyMode) : base((net.obteren.document.element.field.ElementFieldText)src, copyMode)
		{
		}
		
		public virtual net.obteren.document.element.field.ElementFieldSubject duplicate(int copyProps, int copyBody)
		{
			// Builds an ElementFieldSubject rather than the base text type, passing copyBody
			// through as the copy mode.
			return new net.obteren.document.element.field.ElementFieldSubject(this, copyBody);
		}
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Overrides the text field's forwarder so copies made through it stay
			// ElementFieldSubject.
			return duplicate(i1, i2);
		}

		protected ElementFieldSubject(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
		{
		}

	}

}
