/*
 * Declares ElementFieldSectionNumPagesFields, which adds no slots and carries only the numFormat
 * and format values inherited from ElementFieldNumberFields.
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
	public class ElementFieldSectionNumPagesFields : ElementFieldNumberFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldSectionNumPagesFields()
		{
		}
	}
}
