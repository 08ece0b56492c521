/*
 * A text field for the document subject that adds only copying to ElementFieldText. Two hidden
 * bridge methods, one typed ElementFieldText and one typed Element, both route to duplicate.
 * duplicate ignores copyProps and hands copyBody to the copy constructor as the copy mode.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.element.field
{
	[Serializable]
	public class ElementFieldSubject : ElementFieldText
	{

		public ElementFieldSubject(ElementFieldSubject src, int copyMode) : base((ElementFieldText) src, copyMode)
		{
		}

		[LineNumberTable(49)]
		public virtual ElementFieldSubject duplicate(int copyProps, int copyBody)
		{
			// copyProps is unused; copyBody becomes the copy mode.
			return new ElementFieldSubject(this, copyBody);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual ElementFieldText __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Both bridge signatures return the same typed copy.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFieldSubject(global::System.Runtime.Serialization.SerializationInfo a0, global::System.Runtime.Serialization.StreamingContext a1)
			: base(a0, a1)
		{
		}
	}
}
