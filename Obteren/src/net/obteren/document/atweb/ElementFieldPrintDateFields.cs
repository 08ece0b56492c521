/*
 * Adds a single format string to the fields inherited from ElementFieldDateBaseFields; like every
 * record here, its constructor assigns nothing, so format starts null.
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
	public class ElementFieldPrintDateFields : ElementFieldDateBaseFields
	{
		public string format;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFieldPrintDateFields()
		{
		}
	}
}
