/*
 * Holds a footnote's boxed id and type and its ListBody, layered on the status and links inherited
 * from ElementFields; all three start null.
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
	public class ElementFootnoteFields : ElementFields
	{
		public java.lang.Integer id;
		public java.lang.Integer type;
		public ListBody body;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFootnoteFields()
		{
		}
	}
}
