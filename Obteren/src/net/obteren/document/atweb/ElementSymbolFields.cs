/*
 * Adds a boxed symbol code and a display flag to ElementDisplayFields; the symbol is an Integer
 * rather than a character, and both start null.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public class ElementSymbolFields : ElementDisplayFields
	{
		public java.lang.Integer symbol;
		public java.lang.Boolean display;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementSymbolFields()
		{
		}
	}
}
