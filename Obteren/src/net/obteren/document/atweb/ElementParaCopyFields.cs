/*
 * Declares ElementParaCopyFields as a subclass of ElementParaFields that adds no slots, so a copy
 * record has exactly the paragraph and line fields.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public class ElementParaCopyFields : ElementParaFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementParaCopyFields()
		{
		}
	}
}
