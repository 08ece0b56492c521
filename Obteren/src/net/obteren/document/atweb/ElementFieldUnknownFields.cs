/*
 * Declares ElementFieldUnknownFields, which adds no slots to ElementFieldFields and so carries
 * only what that base declares.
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
	public class ElementFieldUnknownFields : ElementFieldFields
	{
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldUnknownFields()
		{
		}
	}
}
