/*
 * Adds a boxed id to the fields inherited from ElementDisplayFields, so a footnote ref record
 * carries an id that starts null until assigned.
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
	public class ElementFootnoteRefFields : ElementDisplayFields
	{
		public java.lang.Integer id;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnoteRefFields()
		{
		}
	}
}
