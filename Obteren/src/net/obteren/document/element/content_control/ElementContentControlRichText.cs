/*
 * A rich-text content control built on the plain-text control that adds a text field. The copy
 * constructor carries that text over, and duplicate returns a new copy through it. The
 * generated-name override forwards the Element-typed copy call to duplicate, so callers holding a
 * plain Element get this subclass back.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace net.obteren.document.element.content_control
{
	[Serializable]
	public class ElementContentControlRichText : ElementContentControlPlainText
	{
		/// <summary>
		/// Left null by the main constructor and only filled by copying from another instance.
		/// </summary>
		internal string text;

		/// <summary>
		/// Creates a rich-text control around the given body.
		/// </summary>
		public ElementContentControlRichText(int mode, bool multiLine, string sdtPr, string sdtEndPr, global::net.obteren.document.ListBody body) :
			base(mode, multiLine, sdtPr, sdtEndPr, body)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(39)]
		public virtual ElementContentControlRichText duplicate(int copyProps, int copyBody)
		{
			// copyProps is not used; only copyBody reaches the base copy constructor.
			return new ElementContentControlRichText(this, copyBody);
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
		public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}
		
		public override int getTextFormat()
		{
			// Fixed for every instance, whatever the text or body holds.
			return 1;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 168, 106, 108
		})]
		public ElementContentControlRichText(ElementContentControlRichText src, int copyBody) : 
			base(src, copyBody)
		{
			// Runs after the base copy, so the body is handled by the base before the text
			// reference is taken over.
			this.text = src.text;
		}
		
		[HideFromJava]
		protected ElementContentControlRichText(global::System.Runtime.Serialization.SerializationInfo a, global::System.Runtime.Serialization.StreamingContext b) : 
			base(a, b)
		{
		}
	}
}
