/*
 * Abstract base for the numeric field records in this package, giving each subclass a boxed
 * numFormat and a format string, both null until other code assigns them.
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
	public abstract class ElementFieldNumberFields : ElementFieldFields
	{
		public java.lang.Integer numFormat;
		public string format;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldNumberFields()
		{
		}
	}
}
