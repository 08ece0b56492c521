/*
 * A text field for the document title that adds only copying to ElementFieldText. The copy
 * constructor accepts any ElementFieldText and keeps its text and format. Two hidden bridge
 * methods, typed ElementFieldText and Element, route to duplicate, which ignores copyProps.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.element.field
{
	[Serializable]
	public class ElementFieldTitle : ElementFieldText
	{

		/// <summary>
		/// Taking the base type means a title can be built from any other text field.
		/// </summary>
		public ElementFieldTitle(ElementFieldText src, int copyMode)
			: base(src, copyMode)
		{
		}

		[LineNumberTable(49)]
		public virtual ElementFieldTitle duplicate(int copyProps, int copyBody)
		{
			// copyBody becomes the copy mode.
			return new ElementFieldTitle(this, copyBody);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
		public virtual ElementFieldText __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Both bridges return the same typed copy.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFieldTitle(global::System.Runtime.Serialization.SerializationInfo a0, global::System.Runtime.Serialization.StreamingContext a1)
			: base(a0, a1)
		{
		}
	}
}
