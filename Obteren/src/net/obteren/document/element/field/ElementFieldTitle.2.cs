/*
 * Title field that keeps the text and format of the plain text field it inherits from, adding only
 * copies typed as ElementFieldTitle.
 */
using System;

namespace net.obteren.document.element.field
{
    [Serializable]
    public class ElementFieldTitle : net.obteren.document.element.field.ElementFieldText
	{
		/// <summary>
		/// Accepts any ElementFieldText, so a title can be built from a subject or plain text
		/// field.
		/// </summary>
		public ElementFieldTitle(net.obteren.document.element.field.ElementFieldText src, int copyMode) : base(src, copyMode)
		{
		}

		public virtual net.obteren.document.element.field.ElementFieldTitle duplicate(int copyProps, int copyBody)
		{
			return new net.obteren.document.element.field.ElementFieldTitle(this, copyBody);
		}
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		protected ElementFieldTitle(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
		{
		}

	}

}
