/*
 * Declares the footnotes-document record, which adds no slots and carries only the status,
 * referenceId and link fields of ElementFields.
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
	public class ElementFootnotesDocFields : ElementFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnotesDocFields()
		{
		}
	}
}
