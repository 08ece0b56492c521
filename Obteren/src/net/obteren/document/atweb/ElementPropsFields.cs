/*
 * Abstract base, deriving from java.lang.Object rather than ElementFields, that gives subclasses
 * such as ElementRowPropsFields a TableWidthProperty width and an IPropParent link.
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
	public abstract class ElementPropsFields : j.lang.Object
	{
		public net.obteren.document.element.table.TableWidthProperty width;
		public IPropParent propParent;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPropsFields()
		{
		}
	}
}
