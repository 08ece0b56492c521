/*
 * Holds a PageHeader reference and a boxed headerInd integer, both null until assigned, on top of
 * the status and links from ElementFields.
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
	public class ElementHeaderFields : ElementFields
	{
		public PageHeader header;
		public java.lang.Integer headerInd;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementHeaderFields()
		{
		}
	}
}
