/*
 * Holds the text a field stands for and an optional format name. The copy constructor takes both
 * values from the source. duplicate checks that copyBody is zero before it copies. getText and
 * getFormat return the stored values as they are, and the hidden bridge routes Element-typed
 * duplicate calls here.
 */
using System;
using System.ComponentModel;
using net.obteren.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.element.field
{
	[Serializable]
	public partial class ElementFieldText : ElementField
	{
		public ElementFieldText(ElementFieldText src, int copyMode) : base((ElementField) src, copyMode)
		{
			text = src.text;
			this.format = src.format;
		}

		[LineNumberTable(new byte[] {54, 108})]
		public virtual ElementFieldText duplicate(int copyProps, int copyBody)
		{
			// The asserted value is true only when copyBody is 0: 0 passes, while 1 fails.
			AssertException._assert((copyBody != 0 ? 0 : 1) != 0);
			// copyProps is not read at all.
			return new ElementFieldText(this, copyBody);
		}

		public virtual string getText()
		{
			return text;
		}

		public virtual string getFormat()
		{
			return format;
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFieldText(global::System.Runtime.Serialization.SerializationInfo a0, global::System.Runtime.Serialization.StreamingContext a1)
			: base(a0, a1)
		{
		}
	}
}
