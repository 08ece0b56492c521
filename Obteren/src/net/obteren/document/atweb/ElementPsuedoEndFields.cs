/*
 * Abstract base for the end-marker records here, such as ElementParaEndFields and
 * ElementTableEndFields, which each add one back-reference; it adds no slots itself.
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
	public abstract class ElementPsuedoEndFields : ElementFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPsuedoEndFields()
		{
		}
	}
}
