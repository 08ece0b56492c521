/*
 * A text field whose shown text is fixed at construction; it adds only copying to
 * ElementFieldText. duplicate ignores copyProps and passes copyBody to the copy constructor as the
 * copy mode. The hidden bridge method sends calls made through the Element-typed signature to that
 * duplicate.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.element.field
{
	[Serializable]
	public class ElementFieldPrint : ElementFieldText
	{
		/// <summary>
		/// Creates the field showing the given text.
		/// </summary>
		public ElementFieldPrint(bool isSimple, ElementChar charField, string instrText, ListBody body, string text)
			: base(isSimple, charField, instrText, body, text)
		{
		}


		public ElementFieldPrint(ElementFieldPrint src, int copyMode) : base(src, copyMode)
		{
		}

		[LineNumberTable(64)]
		public virtual ElementFieldPrint duplicate(int copyProps, int copyBody)
		{
			// copyProps is not used; only copyBody decides how the base classes copy.
			return new ElementFieldPrint(this, copyBody);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Calls made through an Element reference end up here and get an ElementFieldPrint
			// back.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFieldPrint(global::System.Runtime.Serialization.SerializationInfo a0, global::System.Runtime.Serialization.StreamingContext a1)
			: base(a0, a1)
		{
		}
	}
}
