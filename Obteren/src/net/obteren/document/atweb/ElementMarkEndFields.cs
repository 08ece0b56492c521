/*
 * Declares ElementMarkEndFields, which adds nothing to ElementFields and holds no reference to any
 * ElementMarkFields record.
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
	public class ElementMarkEndFields : ElementFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementMarkEndFields()
		{
		}
	}
}
