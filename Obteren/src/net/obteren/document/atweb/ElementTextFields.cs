/*
 * Holds a text run's characters in a mutable java.lang.StringBuilder, plus an isVolatile flag and
 * a comment string, on top of ElementDisplayFields, so the text can be changed in place through
 * buf.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public class ElementTextFields : ElementDisplayFields
	{
		public java.lang.StringBuilder buf;
		public java.lang.Boolean isVolatile;
		public string comment;

		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementTextFields()
		{
		}
	}
}
