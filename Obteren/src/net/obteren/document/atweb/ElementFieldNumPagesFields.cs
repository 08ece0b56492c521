/*
 * Declares a page-count field record with no slots of its own; it carries only the numFormat and
 * format values inherited from ElementFieldNumberFields.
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
	public class ElementFieldNumPagesFields : ElementFieldNumberFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldNumPagesFields()
		{
		}
	}
}
