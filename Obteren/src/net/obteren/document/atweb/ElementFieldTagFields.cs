/*
 * Keeps a field's tag text in a java.lang.StringBuffer, a mutable buffer whose methods
 * synchronize, so the text can be appended to or edited in place.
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
	public class ElementFieldTagFields : ElementFieldFields
	{
		public java.lang.StringBuffer tag;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldTagFields()
		{
		}
	}
}
