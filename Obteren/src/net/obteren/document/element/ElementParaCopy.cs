/*
 * Represents a paragraph that IElementCopy marks as a copy; it adds no state, and each constructor
 * passes its input straight to the matching ElementPara constructor.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document.atweb;

namespace net.obteren.document.element
{
	[Implements(new[] { "net.obteren.document.element.IElementCopy" })]
	[Serializable]
	public class ElementParaCopy : ElementPara, IElementCopy
	{
		// Hands the source paragraph to ElementPara with 1 for both integer arguments, so
		// ElementPara alone decides what gets copied.
		[LineNumberTable(new byte[] { 159, 166, 107 })]
		public ElementParaCopy(ElementPara src)
			: base(src, 1, 1)
		{
		}

		[HideFromJava]
		protected ElementParaCopy(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public static void __clinit()
		{
		}

		[HideFromJava]
		static ElementParaCopy()
		{
			ElementPara.__clinit();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 170, 105 })]
		public ElementParaCopy(ElementParaCopyFields fields) : base(fields) {
		}
	}
}
