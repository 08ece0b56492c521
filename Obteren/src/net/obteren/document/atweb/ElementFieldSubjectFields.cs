/*
 * Declares a subject field record that adds no slots of its own and carries only the text and
 * format strings inherited from ElementFieldTextFields.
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
	public class ElementFieldSubjectFields : ElementFieldTextFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldSubjectFields()
		{
		}
	}
}
