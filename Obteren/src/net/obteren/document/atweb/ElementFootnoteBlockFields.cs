/*
 * Gives a footnote block record a ListBody slot, null until assigned, on top of the status, id and
 * link fields inherited from ElementFields.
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
	public class ElementFootnoteBlockFields : ElementFields
	{
		public ListBody body;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnoteBlockFields()
		{
		}
	}
}
