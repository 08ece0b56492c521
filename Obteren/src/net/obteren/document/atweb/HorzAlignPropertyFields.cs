/*
 * Declares HorzAlignPropertyFields, a subclass of AlignPropertyFields with no slots of its own, so
 * it holds only what AlignPropertyFields declares.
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
	public class HorzAlignPropertyFields : AlignPropertyFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HorzAlignPropertyFields()
		{
		}
	}
}
