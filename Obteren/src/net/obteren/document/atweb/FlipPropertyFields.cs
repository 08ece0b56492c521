/*
 * Declares FlipPropertyFields as a subclass of BytePropertyFields that adds no slots, so it
 * carries exactly what that base declares.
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
	public class FlipPropertyFields : BytePropertyFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FlipPropertyFields()
		{
		}
	}
}
