/*
 * Represents a field that shows a given text; beyond its text-field base it adds only typed
 * duplication. duplicate asserts that copyBody is 0 before copying. The untyped duplicate entry
 * point forwards to it, so every copy goes through that check.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using net.obteren.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.element.field
{
	[Serializable]
	public class ElementFieldKeywords : ElementFieldText
	{
		/// <summary>
		/// Creates the field showing the given text.
		/// </summary>
		public ElementFieldKeywords(bool isSimple, ElementChar charField, string instrText, ListBody body, string text)
			: base(isSimple, charField, instrText, body, text)
		{
		}

		[LineNumberTable(new byte[] { 159, 181, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldKeywords(ElementFieldText src, int copyMode)
			: base(src, copyMode)
		{
		}

		[LineNumberTable(new byte[] { 1, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementFieldKeywords duplicate(int copyProps, int copyBody)
		{
			// Copies are made only with copyBody 0; any other value fails this assertion before a
			// copy exists.
			AssertException._assert(copyBody == 0);
			return new ElementFieldKeywords(this, copyBody);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTable(13)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			// Forwards, so a copy requested through the Element type also passes the copyBody
			// assertion.
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementFieldKeywords(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
