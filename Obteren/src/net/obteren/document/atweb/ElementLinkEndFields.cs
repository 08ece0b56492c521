/*
 * Declares ElementLinkEndFields, which adds nothing to ElementFields and holds no reference to any
 * ElementLinkFields record.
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
	public class ElementLinkEndFields : ElementFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementLinkEndFields()
		{
		}
	}
}
